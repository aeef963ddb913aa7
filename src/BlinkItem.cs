/*
 * Makes an item pulse. InternalValue bounces between 0 and 1 at EffectSpeed per second from a
 * random start, and each frame it drives a grey tint clamped to Minimum..Maximum and a scale
 * clamped to 1..1.15.
 */
using UnityEngine;

public class BlinkItem : MonoBehaviour {

	int Direction;
	public float InternalValue = 0;
	public float Maximum = 1;
	public float Minimum = 0.8f;
	public float EffectSpeed = 0.9f;
	// Use this for initialization
	void Start () {
		Direction = -1;
		InternalValue = Random.Range (0f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
		InternalValue = InternalValue + EffectSpeed * Time.deltaTime * Direction;
		// Reflects the overshoot back into range and reverses, so -0.1 becomes 0.1 and 1.1 becomes
		// 0.9.
		if (InternalValue < 0) {
			InternalValue = -InternalValue;
			Direction = +1;
		}
		else if (InternalValue > 1)
		{
			InternalValue = 2 - InternalValue;
			Direction = -1;
		}
		UpdateColorAlpha ();
		UpdateSize ();
    }

    public void UpdateColorAlpha()
    {
        float v = Mathf.Clamp(InternalValue, Minimum, Maximum);
        Color newColor = this.GetComponent<SpriteRenderer>().color;
        newColor.a = 1;
        newColor.r = v;
        newColor.g = v;
        newColor.b = v;
        this.GetComponent<SpriteRenderer>().color = newColor;
    }
    public void UpdateSize()
    {
		// Scale only rises above 1 once InternalValue passes about 0.77; a value of 1.0 gives 0.5
		// + 0.65 = 1.15.
		float v = 0.5f+InternalValue *0.65f;
		v = Mathf.Clamp (v, 1, 1.15f);
		transform.localScale = new Vector3(v,v,1);
    }
}
