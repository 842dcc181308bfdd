/*
 * Bobs a coin between its path point's height and maxMovement above it. It waits until the coin
 * has a currentPP. OnDisable drops the cached point so a pooled coin reads its new point.
 */
using UnityEngine;

public class CoinMovement : MonoBehaviour {

	public float maxMovement;
	public float speedMovement;

	private bool goingUp;
	private Transform myTr;
	private Transform ppTransform;

	void Awake(){
		goingUp = true;
		myTr = GetComponent<Transform> ();
	}

	private void Update () {

		if (ppTransform == null) {
			GetPP ();
		}else if (goingUp) {

			myTr.Translate (0, speedMovement * Time.deltaTime, 0);

			// Turns down when more than maxMovement above the point, and turns up once at or below
			// it.
			if(myTr.position.y - ppTransform.position.y > maxMovement) goingUp = !goingUp;
		} else {
			myTr.Translate (0, -speedMovement * Time.deltaTime, 0);
			if(myTr.position.y - ppTransform.position.y <= 0) goingUp = !goingUp;


		}

	}

	private void GetPP(){
		PathPoint pp = GetComponent<Coin> ().currentPP;

		if (pp != null) {
			ppTransform = pp.transform;
		}
	}

	void OnDisable(){
	
		ppTransform = null;
	}

}
