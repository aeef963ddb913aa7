using UnityEngine;

public class FillPercentageLoad : MonoBehaviour {

    private UnityEngine.UI.Image ImageComponent;

	// Use this for initialization
	void Start () {
        ImageComponent = this.GetComponent<UnityEngine.UI.Image>();
	}
	
	// Update is called once per frame
	void Update () {
        // Scene loading progress stops at 0.9 until activation. 0.9 * 1.15 = 1.035, so the bar
        // reads full, since fillAmount clamps to 1.
        ImageComponent.fillAmount = LoadManager.Operation.progress * 1.15f;
	}
}
