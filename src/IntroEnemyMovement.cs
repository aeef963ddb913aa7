/*
 * Moves an intro enemy on a timeline measured from level load: it waits until 11 s, walks left
 * until 19 s, then walks right with its skeleton flipped.
 */
using UnityEngine;

public class IntroEnemyMovement : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		GetComponent<SkeletonAnimation> ().enabled = false;
		float rand = Random.Range (0f, 1f);
		// Each enemy starts its Spine animation after its own random delay of up to one second.
		Invoke ("EnableAnimation", rand);
		GetComponent<MeshRenderer> ().enabled = true;
	}

	void EnableAnimation(){
		GetComponent<SkeletonAnimation> ().enabled = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Time.timeSinceLevelLoad < 11) {
			//Espera
		} else if (Time.timeSinceLevelLoad < 19) {
			transform.Translate (-1.5f * Time.deltaTime, 0, 0);
		} else {
			transform.Translate (1.5f * Time.deltaTime, 0, 0);
			GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
		}
	}
}
