/*
 * Drives the level HUD. Child transforms are split into star slots and item rectangles, sized by
 * the level's three star thresholds. Every frame the HUD then sets their alpha from GameManager's
 * robbed and pocketed counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelItemsInfo : MonoBehaviour
{
	List<Transform> Rectangles;

	List<Transform> Stars;

	int[] LevelScores;

	// Use this for initialization
	void Start ()
	{
		LevelScores = new int[] { GameControl.CurrentLevelObject.OneStarScore,
			GameControl.CurrentLevelObject.TwoStarScore,
			GameControl.CurrentLevelObject.ThreeStarScore };

		Rectangles = new List<Transform> ();
		Stars = new List<Transform> ();
		// The result includes this object itself, which is skipped below; the first half of the
		// children become star slots and the rest become rectangles.
		var transforms = GetComponentsInChildren<Transform> ();

		int i = 1;
		int j = 1;
		GetComponent<UnityEngine.UI.GridLayoutGroup> ().constraintCount = GameControl.CurrentLevelObject.ThreeStarScore;
		
		int count = transforms.Length / 2;
		foreach (Transform t in transforms) {
			if (t == transform) {
				continue;
			}
			// A slot is kept visible as a star only when its 1-based index equals a threshold;
			// slots past ThreeStarScore are deactivated.
			if (i <= count) {
				if (i != GameControl.CurrentLevelObject.OneStarScore &&
					i != GameControl.CurrentLevelObject.TwoStarScore &&
					i != GameControl.CurrentLevelObject.ThreeStarScore) {
					t.GetComponent<CanvasRenderer> ().SetAlpha (0);
				} else {
					Stars.Add (t);
				}
				if (GameControl.CurrentLevelObject.ThreeStarScore < i) {
					t.gameObject.SetActive (false);
				}
				i++;
			} else {
				if (GameControl.CurrentLevelObject.ThreeStarScore < j) {
					t.gameObject.SetActive (false);
				} else {
					Rectangles.Add (t);
				}
				j++;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateRobbedItems ();
		UpdateCurrentStars ();
	}

	void UpdateCurrentStars ()
	{
		for (int i = 0; i < 3; i++) {
			CanvasRenderer r = Stars [i].GetComponent<CanvasRenderer> ();
			r.SetAlpha (0.5f);
		}
		for (int i = 0; i < 3; i++) {
			// A star lights up once the delivered items reach its threshold, and otherwise stays
			// at half alpha.
			if (GameManager.RobbedObjects >= LevelScores [i]) {
				CanvasRenderer r = Stars [i].GetComponent<CanvasRenderer> ();
				r.SetAlpha (1f);
			}
		}
	}

	void UpdateRobbedItems ()
	{
		for (int i = 0; i < Rectangles.Count; i++) {
			Transform t = Rectangles [i];
			CanvasRenderer r = t.GetComponent<CanvasRenderer> ();
			// With 2 delivered and 1 pocketed, rectangles 0 and 1 show at full alpha, rectangle 2
			// at 0.6, and the rest at 0.1.
			if (GameManager.RobbedObjects > i) {
				r.SetAlpha (1f);
			} else if (GameManager.RobbedObjects + GameManager.ItemsInPocket > i) {
				r.SetAlpha (0.6f);
			} else {
				r.SetAlpha (0.1f);
			}
		}
	}
}
