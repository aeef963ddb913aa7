/*
 * Each frame resizes the orthographic camera one unit at a time so both marker colliders stay in
 * view. If both are visible it shrinks until one leaves view, then steps back one; otherwise it
 * grows until both are visible.
 */
using UnityEngine;

public class CalibrateCamera : MonoBehaviour {

	public GameObject Mark1;
	public GameObject Mark2;

	Camera TheCamera;
	Plane[] Planes;
	// Use this for initialization
	void Start () {
		TheCamera = this.gameObject.GetComponent<Camera> ();
	}

	bool ICanSee(GameObject Object){
		Planes = GeometryUtility.CalculateFrustumPlanes (TheCamera);
		return GeometryUtility.TestPlanesAABB(Planes,Object.GetComponent<Collider>().bounds);
	}

	void UpdateCamera(){
		if (ICanSee (Mark1) && ICanSee (Mark2)) {
			while (ICanSee (Mark1) && ICanSee (Mark2)) {
				TheCamera.orthographicSize--;
			}
			TheCamera.orthographicSize++;
		} else {
			while (!ICanSee (Mark1) || !ICanSee (Mark2)) {
				TheCamera.orthographicSize++;
			}
		}
	}
	// Update is called once per frame
	void Update () {
		UpdateCamera ();
	}
}
