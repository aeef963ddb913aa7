using UnityEngine;

public class ShowPercentageLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // 0.9 * 111.5 = 100.35, which truncates to 100, so the label tops out at 100 while the
        // load waits for activation.
        this.GetComponent<UnityEngine.UI.Text>().text = ((int)(LoadManager.Operation.progress * 111.5f)).ToString();
	}
}
