/*
 * Places the level root at the origin. On Start it dims every child sprite to 60 percent
 * brightness, except blinking items and doors.
 */
using UnityEngine;

public class LevelRoot : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
		transform.position = Vector3.zero;
	}

	void Start ()
	{
		MakeLevelDarker ();
	}

	void MakeLevelDarker ()
	{
		Color darker = new Color (0.6f, 0.6f, 0.6f);
		SpriteRenderer[] sprites = GetComponentsInChildren<SpriteRenderer> ();
		foreach (SpriteRenderer s in sprites) {
			// Don't do it for fading tiles
			if (s.GetComponent<BlinkItem> () != null) {
				continue;
			}
			if (s.GetComponent<BasicDoor> () != null) {
				continue;
			}
			Color baseColor = s.color;
			baseColor *= darker;
			s.color = baseColor;
		}
		// The background's colour is set rather than multiplied; its texture already holds each
		// cell's tint.
		GameObject.Find ("BackgroundContainer").GetComponent<SpriteRenderer> ().color = darker;
	}
}
