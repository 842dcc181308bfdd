/*
 * A lazy singleton. It finds the object named GameplayCamera on first access and caches its
 * Camera. ChangeCameraRect moves the viewports of both that camera and Camera.main.
 */
using UnityEngine;

public class GamePlayScreen : MonoBehaviour {

	public ScreenBounds screenBounds;

	private static GamePlayScreen instance = null;
	private Camera gameplayCamera;

	private GamePlayScreen (){}

	public static GamePlayScreen GetInstance{
		get{
			if (instance == null) 
				instance = GameObject.Find ("GameplayCamera").GetComponent<GamePlayScreen>();
			
			return instance;
		}
	}

	public static Camera GetGameplayCamera(){
		if (GetInstance.gameplayCamera == null)
			GetInstance.gameplayCamera = GetInstance.GetComponent<Camera>();

		return GetInstance.gameplayCamera;
	}
		
	public static void GetBounds(){
		Debug.Log ("bounds...");


	}


	public void ChangeCameraRect(Rect newCameraRect){
		if (newCameraRect.width <= 0 && newCameraRect.height <= 0) {
			GetGameplayCamera().rect = new Rect(0,0,1,1);
			Camera.main.rect = new Rect(0,0,1,1);
		}else{

			// The height becomes a fraction of the screen: 100 pixels on a 1000-pixel screen sets
			// the viewport y to 0.1.
			float _yPos = newCameraRect.height/Screen.height;
			GetGameplayCamera().rect = new Rect(0,_yPos,1,1);
			Camera.main.rect = new Rect(0,_yPos,1,1);

		}
	}
}
