using UnityEngine;

public class CountFPS : MonoBehaviour {

	int Count;
	float accTime;
	// Use this for initialization
	void Start () {
		Count = 0;
	}
	
	// Update is called once per frame
	void Update () {
		Count++;
		accTime += Time.deltaTime;
		// Average over the last window of just over one second. For example, 61 frames in 1.01 s
		// shows 60.
		if (accTime > 1) {
			float FPS = Count / accTime;
			this.GetComponent<UnityEngine.UI.Text> ().text = "FPS: " + ((int)FPS).ToString ();
			accTime = 0;
			Count = 0;
		}
	}
}
