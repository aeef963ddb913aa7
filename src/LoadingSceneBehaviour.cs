using UnityEngine;

public class LoadingSceneBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Has to run before any progress display reads LoadManager.Operation.
		LoadManager.LoadNextLevel ();
	}
	
}
