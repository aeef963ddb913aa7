/*
 * Counts the ways off a trampoline. The trampoline's world position is mapped to a grid cell,
 * using the same 40 by 24 cell names as the level. The code then scans upward row by row, two
 * columns to each side, for Ground cells with Background directly above.
 */
using UnityEngine;

public class TrampolineCountExits : MonoBehaviour
{
	const float XOFFSET = 19.5f;

	const float YOFFSET = 11.5f;

	public int NumberOfExits;

	// Use this for initialization
	void Start ()
	{
		NumberOfExits = 0;
		// The offsets centre the grid on the origin at one unit per cell; x = 0.5 and y = 0.5 give
		// cell 20, 11.
		int px = (int)(transform.position.x + XOFFSET);
		int py = (int)(YOFFSET - transform.position.y);

		for (int i = py; i > 0; i--) {
			GameObject left = GameObject.Find ("LevelCell_" + (px - 2) + "_" + i);
			GameObject leftBack = GameObject.Find ("LevelCell_" + (px - 2) + "_" + (i - 1));
			GameObject right = GameObject.Find ("LevelCell_" + (px + 2) + "_" + i);
			GameObject rightBack = GameObject.Find ("LevelCell_" + (px + 2) + "_" + (i - 1));
			GameObject me = GameObject.Find ("LevelCell_" + px + "_" + i);
			// The starting row is never tested, so the trampoline's own cell cannot end the scan;
			// a trampoline in a higher row stops it.
			if (i < py) {
				Vector2 occupied = me.transform.position;
				if (CharacterMovement.checkBottomCollisionWithLayer ("Trampoline", occupied)) {
					break;
				}
			}
			// Find returns null for a cell name that does not exist, so cells beyond the grid edge
			// are skipped.
			if (left != null && left.layer == LayerMask.NameToLayer ("Ground") && leftBack.layer == LayerMask.NameToLayer ("Background")) {
				NumberOfExits++;
			}
			if (right != null && right.layer == LayerMask.NameToLayer ("Ground") && rightBack.layer == LayerMask.NameToLayer ("Background")) {
				NumberOfExits++;
			}
		}
	}
}
