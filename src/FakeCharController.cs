/*
 * Runs random fake moves on CharController while enabled, which is before a level starts and after
 * a loss. It moves only while the character is higher than 3 units below the screen centre, and
 * each move is flagged as fake.
 */
using UnityEngine;

public class FakeCharController : MonoBehaviour {

	public int numOfFakeMovements;

	private int currentMovement;
	private bool isMoving;
	private Camera gameplayCamera;
	private CharController charControll;
	
	private Vector3 centerPosition;

	void Awake(){
		gameplayCamera = GamePlayScreen.GetGameplayCamera ();
		charControll = GetComponent<CharController> ();

		centerPosition = gameplayCamera.ViewportToWorldPoint (new Vector3(0.5f,0.5f,0f));

	}



	void Update () {

		if (gameObject.activeSelf && transform.position.y > centerPosition.y - 3 && (int)Time.timeSinceLevelLoad % 1 == 0) {
			PerformMovement ();
		}


	}

	private void PerformMovement(){

		// Range(0,50) returns 0 to 49. Of these, 31 values move forward (62%), 10 move left (20%)
		// and 9 move right (18%).
		int ran = Random.Range (0, 50);
			
		if (ran >= 0 && ran <= 30) { //Forward
			charControll.MoveForward (true);
		} else if (ran >= 31 && ran <= 40) { // Left
			charControll.MoveSide (true,true);
		} else { //Right
			charControll.MoveSide (false,true);
		}

	}



}
