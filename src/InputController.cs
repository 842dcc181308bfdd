/*
 * Turns single-finger touches into a horizontal swipe direction and broadcasts it as an
 * oninputdone notification carrying Vector3.left, Vector3.right or Vector3.zero. A press is
 * recorded at TouchPhase.Began. It is resolved when the finger holds still or lifts, or once
 * timeToReact seconds have passed, and the x offset from the start point picks the direction.
 * Vector2.zero marks "no press" for the stored positions, and all three press fields are cleared
 * after each notification.
 */
using UnityEngine;
using System;

public class InputController : MonoBehaviour
{
    public float timeToReact;
    private float timeWhenPress;

    public float distanceToReact;
    private Vector3Notification OnInputDone;

    private Vector2 initPressPos;
    private Vector2 finalPressPos;
    private Vector2 currentPressPos;

    void Awake()
    {
        OnInputDone = new Vector3Notification(NotificationTypes.oninputdone, Vector3.zero);
        // This overrides any inspector value: with 15, a horizontal move of less than 15 pixels
        // either way counts as a tap and sends zero.
        distanceToReact = 15;//Ahora cuarlquier toque recto lanza la señal a 0
    }

    void Update()
    {
        GetInputFromScreen();
    }
	
    private void GetInputFromScreen()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                timeWhenPress = Time.timeSinceLevelLoad;
                initPressPos = Input.GetTouch(0).position;
            }    
        }

        // Runs only once a press has begun; a stationary or ended phase fixes the finger's
        // position for this frame's check.
        if (!initPressPos.Equals(Vector2.zero) && Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                currentPressPos = Input.GetTouch(0).position;
            }    
        }

        // Fires once the press is older than timeToReact or once the finger stopped moving or
        // lifted; && binds tighter than ||.
        if (!initPressPos.Equals(Vector2.zero) && Time.timeSinceLevelLoad > timeWhenPress + timeToReact || !currentPressPos.Equals(Vector2.zero))
        {
            if (currentPressPos.Equals(Vector2.zero))
            {
                // A lifted finger was already read in its Ended frame above.
                currentPressPos = Input.GetTouch(0).position;
            }
            
            // Only the x offset matters; a start x of 200 and an end x of 150 give -50, beyond
            // -15, so the direction is Vector3.left.
            float distance = currentPressPos.x - initPressPos.x;

            if (distance < distanceToReact && distance > -distanceToReact)
            {
                OnInputDone.varVector3 = Vector3.zero;
                NotificationCenter.defaultCenter.postNotification(OnInputDone);
            }
            else if (distance < 0)
            {
                OnInputDone.varVector3 = Vector3.left;
                NotificationCenter.defaultCenter.postNotification(OnInputDone);
            }
            else
            {
                OnInputDone.varVector3 = Vector3.right;
                NotificationCenter.defaultCenter.postNotification(OnInputDone);   
            }

            // With every field cleared, the next swipe needs a new Began phase, even if the same
            // finger is still down after a timeout.
            currentPressPos = Vector2.zero;
            initPressPos = Vector2.zero;
            timeWhenPress = 0;
        }
    }

    private void GetInputFromKeyboard()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            OnInputDone.varVector3 = Vector3.zero;
            NotificationCenter.defaultCenter.postNotification(OnInputDone);
        }
        else if (Input.GetKeyDown(KeyCode.A))
        {
            OnInputDone.varVector3 = Vector3.left;
            NotificationCenter.defaultCenter.postNotification(OnInputDone);
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            OnInputDone.varVector3 = Vector3.right;
            NotificationCenter.defaultCenter.postNotification(OnInputDone);
        }
    }
}
