/*
 * Moves the player between PathPoints in response to oninputdone: a zero vector means forward, and
 * right or left mean a sideways move. Each move runs as a Move coroutine. Input that arrives
 * during a move is cached, with the last request winning, and is replayed when the move ends if
 * gameplay is on and the move was real. CheckIfCanMove lets the move through or blocks it because
 * of an enemy or cone, and collects any coin on the target. FakeCharController calls the same
 * methods with isFakeMovement set before the level starts. Losing re-enables it and resets the
 * position.
 */
using UnityEngine;
using System.Collections;
using System;

public class CharController : PlaceableObject {

	[Space(30f)]
	public AudioClip moveClip;

	/// <summary>
	/// Holds the move requested while another was running. Move clears all three flags when it
	/// starts and replays one when it finishes.
	/// </summary>
	private bool sideRightMoveCached, sideLeftMoveCached, forwardMoveCached;
	 
	private FakeCharController fakecharControll;

	private Notification OnCoinPicked;
	private Notification OnStairStepReached;
	private Notification OnPlayerCantMove;
	private TweenScale tweenScale;
	private bool isGameplay;

	protected override void Awake(){
		base.Awake();

		NotificationCenter.defaultCenter.addListener (OnInputDoneCallBack,NotificationTypes.oninputdone);
		NotificationCenter.defaultCenter.addListener (OnStartLevelCallBack,NotificationTypes.onstartlevel);
		NotificationCenter.defaultCenter.addListener (OnLoseLevelCallBack,NotificationTypes.onloselevel);
		NotificationCenter.defaultCenter.addListener (OnPlayerDieCallBack,NotificationTypes.onplayerdie);

		OnCoinPicked = new Notification (NotificationTypes.oncoinpicked);
		OnStairStepReached = new Notification (NotificationTypes.onincreasescore);
		OnPlayerCantMove = new Notification (NotificationTypes.onplayercantmove);

		tweenScale = GetComponent<TweenScale> ();
		fakecharControll = GetComponent<FakeCharController>();
	}

	public void MoveForward(bool isFakeMovement = false){

		// While busy, forward becomes the queued move and replaces any queued side move.
		if (isMoving) {
			forwardMoveCached = true;
			sideLeftMoveCached = sideRightMoveCached = false;
			return;
		}
		
		if(CheckIfCanMove (currentPP.forwardPoint)){
			StartCoroutine (Move(currentPP.forwardPoint, forwardMovingTime,true, isFakeMovement));
		}
	}

	public void MoveSide(bool toLeft, bool isFakeMovement = false){
		
		// leftSide is the lane of the current point, which is the target of any running move. A
		// request toward that lane is dropped before caching, so it never replaces a queued move.
		if (toLeft && currentPP.leftSide)
			return;

		if (!toLeft && !currentPP.leftSide)
			return;

		if (isMoving) {
			if(toLeft){
				forwardMoveCached = false;
				sideLeftMoveCached = true;
				sideRightMoveCached = false;
			}else{
				forwardMoveCached = false;
				sideLeftMoveCached = false;
				sideRightMoveCached = true;
			}				

			forwardMoveCached = false;				
					
		   return;
		}			

		if(CheckIfCanMove (currentPP.sidePoint)){
			StartCoroutine (Move(currentPP.sidePoint, sideMovingTime,false, isFakeMovement));
		}

	}

	/// <summary>
	/// Used when a queued side move is replayed. It sets both side flags while busy, so either
	/// replay branch in Move comes back here.
	/// </summary>
	public void MoveSide(){ //for triple lane
		if (isMoving) {
			forwardMoveCached = false;
			sideLeftMoveCached = sideRightMoveCached = true;
		}else if(CheckIfCanMove (currentPP.sidePoint)){
			StartCoroutine (Move(currentPP.sidePoint, sideMovingTime,false, false));
		}
	}

	protected override bool CheckIfCanMove(PathPoint pp){

		bool canMove = false;
		// A point with no object is open. A coin object lets the move through. An enemy or cone
		// blocks the move and posts the notification that CameraShake reacts to. Any other type
		// leaves canMove false.
		if (pp.currentObject != null) {

			switch (pp.currentObject.pObjectType) {
	
			case PlaceableObject.PlacebleObjectType.Coin:
				canMove = true;
				break;

			case PlaceableObject.PlacebleObjectType.Enemy:
			case PlaceableObject.PlacebleObjectType.Cone:

				NotificationCenter.defaultCenter.postNotification (OnPlayerCantMove);

				canMove = false;
				break;

			default:
				break;

			}

		} else {
			canMove = true;
		}

		// Coins are kept in hasCoin and coin, apart from currentObject, and are collected here
		// whether or not the move goes ahead, fake moves included.
		if (pp.hasCoin) {
			pp.coin.GetComponent<Coin> ().PlayMiscelania ();
			NotificationCenter.defaultCenter.postNotification (OnCoinPicked);
			pp.coin.ReturnToPool ();
		}


		return canMove;
	}

	void OnInputDoneCallBack(Notification note){
	
		// Assumes every oninputdone note is a Vector3Notification.
		Vector3Notification _note = note as Vector3Notification;

		if (gameObject.activeSelf) {

			if (_note.varVector3.Equals (Vector3.zero)) {
				MoveForward ();
			} else if (_note.varVector3.Equals (Vector3.right)) {
				MoveSide (false);
			} else if (_note.varVector3.Equals (Vector3.left)) {
				MoveSide (true);
			}
		}
	}

	void OnStartLevelCallBack(Notification note){
		fakecharControll.enabled = false;
		isGameplay = true;
	}

	// A dead hero neither scores nor runs a queued move.
	void OnPlayerDieCallBack(Notification note){
		isGameplay = false;
	}

	void OnLoseLevelCallBack(Notification note){
		isGameplay = false;
		fakecharControll.enabled = true;
		ResetPosition ();
	}

	public void ResetPosition(){

		// A move still running would carry the character on toward its old target.
		StopAllCoroutines();

		// The step index is Count/2 - 5, so with 20 steps the character lands on step 5. The list
		// needs at least 10 steps.
		Vector3 newPos = transform.TransformDirection(stairGen.stairStepsList [stairGen.stairStepsList.Count / 2 - 5].leftPP.transform.position);
		transform.position = newPos;
		transform.SetParent (stairGen.transform);
		currentPP = stairGen.stairStepsList [stairGen.stairStepsList.Count / 2 - 5].leftPP;
		// Claims the reset point so the point shows the character as its occupant.
		currentPP.currentObject = this;
		isMoving = false;
	}

	public void LocateOnPathPoint(){
		transform.position = currentPP.transform.position;
	}

	protected override IEnumerator Move(PathPoint _nextPos, float movingTime,bool moveForward, bool isFakeMovement = false){
	
		bool hasChanged = false;
		isMoving = true;
		// Clearing the queue here means only input that arrives during this move gets replayed.
		sideRightMoveCached = sideLeftMoveCached = forwardMoveCached = false;

		// Occupancy moves to the target when the move starts, so a new request checks against the
		// target and not the old point.
		currentPP.currentObject = null;
		currentPP = _nextPos;
		currentPP.currentObject = this;

		tweenScale.ResetToBeginning ();
		tweenScale.PlayForward ();
	
		isOnLeft = _nextPos.leftSide;
		// The movement sound plays only while the fake controller is off.
		if(!fakecharControll.enabled)
		GameDataSingleton.GetInstance.audioManager.Play(moveClip,Vector3.zero,false);

		// Each frame _i grows by deltaTime/movingTime, and the lerp starts from the current
		// position, so the motion eases out. With movingTime 0.25 at 60 fps, _i reaches 1 after
		// about 15 frames. It finishes sooner if the character gets within 0.02 units and snaps.
		float _rate = 1.0f / movingTime;
		float _i = 0.0f;

		while (_i < 1.0f) { 

			_i += Time.deltaTime * _rate;
			transform.position = Vector3.Lerp (transform.position, _nextPos.transform.position, _i);

			if ((_nextPos.transform.position - transform.position).magnitude < 0.02f) {
				transform.position = _nextPos.transform.position;
				_i = 1;
			}

			if (_i > 0.5f && !hasChanged) {
				hasChanged = false;
			}

			yield return new WaitForEndOfFrame ();

		} 

		isMoving = false;

		// Only real forward moves made during gameplay add score.
		if (moveForward && isGameplay && !isFakeMovement) {
			NotificationCenter.defaultCenter.postNotification (OnStairStepReached);
		}

		// Replays the queued move. Nothing is replayed after fake moves or outside gameplay.
		if(isGameplay && !isFakeMovement){
			if (sideLeftMoveCached) {
				MoveSide();
			} else if (sideRightMoveCached) {
				MoveSide();
			} else if (forwardMoveCached) {
				MoveForward();
			}
		}
	}


	void OnDisable(){
		// Frees the point and the busy flag so a disabled character neither occupies a point nor
		// stays stuck as moving.
		isMoving = false;
		if(currentPP != null)
		currentPP.currentObject = null;
	}

	void OnDestroy(){
		NotificationCenter.defaultCenter.removeListener (OnInputDoneCallBack,NotificationTypes.oninputdone);
		NotificationCenter.defaultCenter.removeListener (OnStartLevelCallBack,NotificationTypes.onstartlevel);
		NotificationCenter.defaultCenter.removeListener (OnLoseLevelCallBack,NotificationTypes.onloselevel);
		NotificationCenter.defaultCenter.removeListener (OnPlayerDieCallBack,NotificationTypes.onplayerdie);
	}
}
