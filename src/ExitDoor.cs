/*
 * Spawns the player half a unit above this exit and keeps its door open. Setting IsOpen every
 * frame restarts the door's timer, so with a 10000 s duration the door's scale stays at its
 * starting end.
 */
using UnityEngine;

public class ExitDoor : MonoBehaviour {

    public BasicDoor DoorToOpen = null;

	BoxCollider2D TheCollider;

	Transform ThePlayer;

	Vector3 SpawnPosition;
	// Use this for initialization
	void Start () {
		TheCollider = this.GetComponent<BoxCollider2D> ();

		TheCollider.enabled = true;

		DoorToOpen.IsOpen = true;
		DoorToOpen.OpeningClosingTime = 10000;

		ThePlayer = GameObject.Find ("Player").transform;

		SpawnPosition = this.transform.position + new Vector3(0,0.5f);

		CallPlayer ();

	}

	public void CallPlayer(){
		ThePlayer.position = SpawnPosition;
	}

	// Update is called once per frame
	void Update () {

        DoorToOpen.IsOpen = true;

    }
}
