/*
 * Posts onplayerdie when the character leaves the gameplay camera's view vertically. This happens
 * more than 1 unit above the top edge or more than 2 below the bottom. The check runs only between
 * onstartlevel and the death, so the notification goes out once per level.
 */
using UnityEngine;

public class CharHealth : MonoBehaviour {

	private Camera gameplayCamera;

	private Notification OnPlayerDie;

	private bool isGameplay;

    private float maxYPosition;
    private float minYPosition;

	void Awake(){
		OnPlayerDie = new Notification (NotificationTypes.onplayerdie);

		NotificationCenter.defaultCenter.addListener (OnStartLevelCallBack, NotificationTypes.onstartlevel);
		NotificationCenter.defaultCenter.addListener (OnPlayerDieCallBack, NotificationTypes.onplayerdie);

		isGameplay = false;

	}
	void Start () {
		gameplayCamera = GamePlayScreen.GetGameplayCamera ();
        // World y of the top and bottom viewport edges, read once in Start. Camera movement after
        // that is not reflected.
        maxYPosition = gameplayCamera.ViewportToWorldPoint(Vector3.one).y;
        minYPosition = gameplayCamera.ViewportToWorldPoint(Vector3.zero).y;
	}

	void Update () {
		if (isGameplay ) {

			CheckIfDie ();

		} 
	}

	private void CheckIfDie(){

        if (transform.position.y > maxYPosition + 1 || transform.position.y < minYPosition - 2) {

				// Clearing the flag before posting stops the next frame from posting again.
				isGameplay = false;
				NotificationCenter.defaultCenter.postNotification (OnPlayerDie);

			} 
	}

	private void OnStartLevelCallBack(Notification note){
		if (gameObject.activeSelf) {
			isGameplay = true;
		}
	}

	private void OnPlayerDieCallBack(Notification note){
		if (gameObject.activeSelf) {
			isGameplay = false;
		}
	}

	void OnDestroy(){
		NotificationCenter.defaultCenter.removeListener (OnStartLevelCallBack, NotificationTypes.onstartlevel);
		NotificationCenter.defaultCenter.removeListener (OnPlayerDieCallBack, NotificationTypes.onplayerdie);
	}
}
