/*
 * Squash-and-stretch for a trampoline. Animate restarts the cycle. Each FixedUpdate moves the Y
 * scale by 0.1, down until it drops below 0.55, then back up until it passes 1. The scale is then
 * clamped to 1 and the animation stops.
 */
using UnityEngine;

public class TrampolineAnimator : MonoBehaviour
{
	bool IsAnimating;

	float InitialHeight;

	int Direction;

	// Use this for initialization
	void Start()
	{
		Direction = -1;
		IsAnimating = false;
	}
	
	void FixedUpdate()
	{
		if (IsAnimating) {
			Vector3 scale = transform.localScale;

			scale.y += Direction * 0.1f;
			if (scale.y < 0.55f) {
				Direction = 1;
			}
			if (scale.y > 1) {
				scale.y = 1;
				IsAnimating = false;
				Direction = -1;
			}
			transform.localScale = scale;
		}
	}

	public void Animate()
	{
		Direction = -1;
		IsAnimating = true;
	}
}
