using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroScript : MonoBehaviour {

    private bool leaving = false;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
		// Runs only after 35 seconds since the scene loaded, while not leaving and with no click
		// this frame.
		if (!leaving && !Input.GetMouseButtonDown (0) && Time.timeSinceLevelLoad > 35) {
		}
	}

	private void Leave(){
	}

	private void ReallyLeave(){
	}
}
