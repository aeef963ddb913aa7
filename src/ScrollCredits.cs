using UnityEngine;

public class ScrollCredits : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Moves up 50 units a second without end; nothing stops it.
		GetComponent<RectTransform>().Translate(0,50f*Time.deltaTime,0);
	}
}
