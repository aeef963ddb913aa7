using UnityEngine;
using UnityEngine.UI;

public class ButtonNextOnBusted : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    /// <summary>
    /// Checked each time the button is enabled, so it reflects unlock state when the menu appears.
    /// </summary>
    private void OnEnable()
    {
        if (GameControl.HasNextUnlocked ())
        {
            this.GetComponent<Image>().enabled = true;
        }
        else
        {
            this.GetComponent<Image>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update () {
	}
}
