/*
 * A message label reached through a static Instance. ShowMessage sets the text and animates the
 * panel in. Update animates it out once ScreenTime seconds have passed since the last message.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageMessager : MonoBehaviour
{
	public static MessageMessager Instance;

	private PanelAnimation AnimationComponent;
	
	private Text TextComponent;

	public float ScreenTime;

	private float LastUpdateTime;

	void Awake ()
	{
		// A second instance logs a warning but still replaces Instance.
		if (Instance != null) {
			Debug.LogWarning ("Multiple instances of Transition Manager are not Allowed");
		}
		
		Instance = this;
		
		TextComponent = GetComponent<Text> ();
		TextComponent.text = string.Empty;
		
		AnimationComponent = GetComponent<PanelAnimation> ();

		// A negative time means no message has been shown yet, so Update does nothing.
		LastUpdateTime = -1;

	}

	public void ShowMessage (string message)
	{
		LastUpdateTime = Time.timeSinceLevelLoad;
		TextComponent.text = message;
		AnimationComponent.AnimateIn();
	}

	public void Update ()
	{
		if (LastUpdateTime < 0) {
			return;
		}
		// After the timeout AnimateOut is called again every frame until the next ShowMessage.
		if (Time.timeSinceLevelLoad > LastUpdateTime + ScreenTime) {
			AnimationComponent.AnimateOut();
		}
	}

}
