/*
 * Turns the arrow keys, or a held left mouse button, into left or right intent. The screen is
 * split at its horizontal midpoint, and the midpoint itself counts as left.
 */
using UnityEngine;

public class InputManager
{

	public static bool IsPressingLeft ()
	{
		if (Input.GetKey (KeyCode.LeftArrow)) {
			return true;
		}
		if (Input.GetMouseButton(0))
		{
			if(Input.mousePosition.x <= Screen.width/2) {
				return true;
			}
		}

		return false;
	}
	
	public static bool IsPressingRight ()
	{
		if (Input.GetKey (KeyCode.RightArrow)) {
			return true;
		}
		if (Input.GetMouseButton(0))
		{
			if(Input.mousePosition.x > Screen.width/2) {
				return true;
			}
		}

		return false;
	}
}
