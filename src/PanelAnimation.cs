using UnityEngine;

/// <summary>
/// Shows a panel by growing it from nothing to its full scale, and hides it by shrinking it and
/// then making it inactive.
/// </summary>
public class PanelAnimation : MonoBehaviour
{
	public float Duration = 0.2f;

	private Vector3 FullScale;

	// 0 hidden, 1 shown.
	private float Shown = 1;

	// 1 growing, -1 shrinking, 0 still.
	private int Direction;

	void Awake ()
	{
		FullScale = transform.localScale;
	}

	public void AnimateIn ()
	{
		if (Direction == 1 || (Direction == 0 && gameObject.activeSelf)) {
			return;
		}
		if (!gameObject.activeSelf) {
			Shown = 0;
			gameObject.SetActive (true);
		}
		Direction = 1;
		ApplyScale ();
	}

	public void AnimateOut ()
	{
		if (Direction == -1 || !gameObject.activeSelf) {
			return;
		}
		Direction = -1;
	}

	void Update ()
	{
		if (Direction == 0) {
			return;
		}
		Shown = Mathf.Clamp (Shown + Direction * Time.deltaTime / Duration, 0, 1);
		ApplyScale ();
		if (Shown == 1) {
			Direction = 0;
		} else if (Shown == 0) {
			Direction = 0;
			gameObject.SetActive (false);
		}
	}

	void ApplyScale ()
	{
		transform.localScale = new Vector3 (FullScale.x * Shown, FullScale.y * Shown, FullScale.z);
	}
}
