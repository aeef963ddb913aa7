using UnityEngine;

/// <summary>
/// Door that opens and closes by itself on a timer and can knock off players during the middle of
/// its movement.
/// </summary>
public class OpenAndCloseDoor : BasicDoor, KnockOffBehaviour
{
	/// <summary>
	/// The door border.
	/// </summary>
	public Transform DoorBorder;

	/// <summary>
	/// The time of the door open in seconds.
	/// </summary>
	public float TimeOpened = 5f;

	/// <summary>
	/// The time the door is closed in seconds.
	/// </summary>
	public float TimeClosed = 2f;

	/// <summary>
	/// The factor by which the door slides horizontally (in number of scaled horizontal units).
	/// </summary>
	public float TranslateFactor = 0.2f;

	/// <summary>
	/// The border scale factor, in scaled horizontal units (total width of the door *if* fully open).
	/// </summary>
	public float BorderScaleFactor = 3f;

	/// <summary>
	/// The distance from border to frame.
	/// </summary>
	public float DistanceFromBorderToFrame = 1.5f;

	public override void Update ()
	{
		base.Update ();
		AutoOpenClose ();
		UpdateBorderPosition ();
		UpdateTranslate ();
	}

	/// <summary>
	/// Automatic state machine for opening and closing the door
	/// </summary>
	void AutoOpenClose ()
	{
		// Opens after TimeClosed and closes after TimeOpened, both measured from the last change.
		if (IsOpen && TimeSinceLastEvent > TimeOpened) {
			IsOpen = false;
		} else if (!IsOpen && TimeSinceLastEvent > TimeClosed) {
			IsOpen = true;
		}
	}

	/// <summary>
	/// Updates the position of the door (slides it horizontally)
	/// </summary>
	void UpdateTranslate ()
	{
		// A near-zero factor turns off sliding and leaves the parent where it is.
		if (TranslateFactor < 0.0001f) {
			return;
		}
		if (IsOpen) {
			// Sliding follows the progress since the last change; for example a factor of 0.2 at
			// half way gives -0.1.
			transform.parent.localPosition = new Vector3 (-TranslateFactor * PercentageTimeSinceLastEvent, 0, 0);
		} else {
			transform.parent.localPosition = new Vector3 (-TranslateFactor * (1 - PercentageTimeSinceLastEvent), 0,
				0);
		}
	}

	/// <summary>
	/// Updates the position of the border and its size.
	/// </summary>
	void UpdateBorderPosition ()
	{
		if (DoorBorder == null) {
			return;
		}
		Vector3 borderPosition = DoorBorder.position;
		borderPosition.x = transform.position.x;
		borderPosition.x -= transform.localScale.x * DistanceFromBorderToFrame;
		DoorBorder.transform.position = borderPosition;

		Vector3 borderScale = DoorBorder.localScale;
		// The border grows as the door narrows: at scale 1 it has zero width, at scale 0 it is 3.
		borderScale.x = BorderScaleFactor - transform.localScale.x * BorderScaleFactor;
		DoorBorder.localScale = borderScale;
	}

	public bool IsKnockingOff ()
	{
		// Knocks off in the later half of opening and the early half of closing.
		if (IsOpen && (TimeSinceLastEvent > OpeningClosingTime * 0.5f)) {
			return true;
		}
		if (!IsOpen && TimeSinceLastEvent < OpeningClosingTime * 0.5f) {
			return true;
		}
		return false;
	}
}
