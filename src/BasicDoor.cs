/*
 * Animates a door by scaling its x axis over OpeningClosingTime seconds after each IsOpen change.
 * When IsOpen equals FrontFace the scale grows from 0 to 1; otherwise it shrinks from 1 to 0.
 */
using UnityEngine;

public class BasicDoor : MonoBehaviour {
    public bool OpenByDefault = false;
	public bool FrontFace = false;

	public bool isOpen = false;
	public bool IsOpen { 
		get{
			return isOpen;
		}
		set {
			isOpen = value;
			// Setting IsOpen, even to its current value, restarts the animation timer.
			TimeOfLastEvent = Time.timeSinceLevelLoad;
		}
	}

	protected float TimeOfLastEvent = 0;
	public float OpeningClosingTime = 1;

	// Use this for initialization
	public virtual void Start () {
		IsOpen = OpenByDefault;
	}

	public float TimeSinceLastEvent
	{
		get 
		{ 
			return Time.timeSinceLevelLoad - TimeOfLastEvent;
		}
	}

	public float PercentageTimeSinceLastEvent
	{
		get 
		{ 
			return Mathf.Clamp( TimeSinceLastEvent / OpeningClosingTime ,0,1);
		}
	}

	public virtual void Update()
	{
		if (IsOpen == FrontFace) {
			this.transform.localScale = new Vector3 (Mathf.Max (0, PercentageTimeSinceLastEvent ), 1, 1);
		} else {
            this.transform.localScale = new Vector3(Mathf.Max (0, 1-PercentageTimeSinceLastEvent), 1, 1);
		}
	}
}
