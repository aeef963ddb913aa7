using UnityEngine;

public class AutoRotate : MonoBehaviour {

	public float Speed = 180;

	// Update is called once per frame
	void Update () {
		// Turns at Speed degrees per second, independent of frame rate. The default 180 is half a
		// turn per second.
		transform.Rotate (0, 0, Speed * Time.deltaTime);
	}
}
