/*
 * Opens the linked door when an object named Player enters this trigger.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour {

	public BasicDoor Door;

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name.Equals ("Player")) {
			Door.IsOpen = true;
		}
	}
}
