/*
 * Shakes this object whenever onplayercantmove is posted, moving it back and forth within
 * maxDisplacement of its Awake position for shakeDuration seconds while shakeClip plays. PlayShake
 * cancels any shake in progress and starts a fresh coroutine. Each frame the coroutine runs
 * Xdisplacement and then Ydisplacement, and each of these bounces its axis between two bounds by
 * flipping that axis's sign in dirDisplacement. When no shake is running, Update puts the
 * transform back at initPosition every frame.
 */
using UnityEngine;
using System.Collections;
using System;

public class CameraShake : MonoBehaviour {

	public Vector2 maxDisplacement;
	public Vector2 speedDisplacement;
	public float shakeDuration;

	public AudioClip shakeClip;

	/// <summary>
	/// Sign of travel on each axis, either +1 or -1. It starts at (1,1) and is never reset between
	/// shakes.
	/// </summary>
	private Vector2 dirDisplacement;


	private Vector3 initPosition;
	private Transform myTr;
	private Boolean isShaking;

	private void Awake(){

		NotificationCenter.defaultCenter.addListener (PlayShake, NotificationTypes.onplayercantmove);


		myTr = GetComponent<Transform> ();
		dirDisplacement = Vector2.one;
		initPosition = myTr.position;
		isShaking = false;

	}

	private void MoveCamera(){

		// Moves both axes together. With speedDisplacement (2,1), dirDisplacement (1,-1) and
		// deltaTime 0.02, the step is (0.04,-0.02). Xdisplacement and Ydisplacement each call
		// this, so a frame with both axes in range moves twice.
		Vector2 deltaMove = new Vector2 (speedDisplacement.x * dirDisplacement.x, speedDisplacement.y * dirDisplacement.y) * Time.deltaTime;
		myTr.Translate(deltaMove);

	}

	void Update () {

		if (!isShaking)
			ResetCamPosition ();
	}


	private void PlayShake (Notification note){

		// A stopped coroutine never reaches its own reset at the end, so the flag and the position
		// are restored here before the restart.
		isShaking = false;
		StopAllCoroutines ();
		ResetCamPosition ();
		StartCoroutine (PlayShakeCoroutine ());
	}

	IEnumerator PlayShakeCoroutine(){

		float initTime = Time.timeSinceLevelLoad;
		GameDataSingleton.GetInstance.audioManager.Play (shakeClip, Vector2.zero, false);
		isShaking = true;

		while(Time.timeSinceLevelLoad < initTime + shakeDuration){
			
			Xdisplacement ();
			Ydisplacement ();
			yield return new WaitForEndOfFrame ();
		}

		ResetCamPosition ();
		isShaking = false;

	}

	private void Xdisplacement(){

		// Keeps moving toward the bound on the current side; once past it, only the direction
		// flips and there is no movement this call.
		if (dirDisplacement.x == 1) {

			if (myTr.position.x < initPosition.x + maxDisplacement.x) {
				MoveCamera ();
			} else {
				dirDisplacement = new Vector2 (dirDisplacement.x * -1, dirDisplacement.y);
			}


		} else {

			if (myTr.position.x > initPosition.x - maxDisplacement.x) {	
				MoveCamera ();
			} else {
				dirDisplacement = new Vector2 (dirDisplacement.x * -1, dirDisplacement.y);
			}
		} 
	}

	private void Ydisplacement(){
		if (dirDisplacement.y == 1) {

			if (myTr.position.y < initPosition.y + maxDisplacement.y) {
				MoveCamera ();
			} else {
				dirDisplacement = new Vector2 (dirDisplacement.x, dirDisplacement.y * -1);
			}

		} else {

			if (myTr.position.y > initPosition.y - maxDisplacement.y) {	
				MoveCamera ();
			} else {
				dirDisplacement = new Vector2 (dirDisplacement.x, dirDisplacement.y * -1);
			}
		} 
	}

	private void ResetCamPosition(){
		myTr.position  = initPosition;
	}
}
