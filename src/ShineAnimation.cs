/*
 * Loops a shine effect by easing the object from its starting local position toward that position
 * plus displacement, then waiting disabledTime seconds and jumping back to repeat. Only the x
 * coordinate decides arrival, so movement happens only when displacement.x exceeds 0.5.
 */
using UnityEngine;

public class ShineAnimation : MonoBehaviour
{
	public int disabledTime;
	public Vector3 displacement;
	public float displacementSpeed;
	private Vector3 initPosition;
	private bool isMoving;
	private Transform myTr;
	private float finishTime;

	void Awake()
	{
		myTr = GetComponent<Transform>();
		initPosition = myTr.localPosition;
	}

	void Update()
	{
		if(isMoving == true)
		{
			if(myTr.localPosition.x < (initPosition + displacement).x - 0.5f)
			{
				// Lerp with deltaTime × speed covers a fixed fraction of the remaining gap each
				// frame and slows near the target; stopping 0.5 short lets the phase end.
				myTr.localPosition = Vector3.Lerp(myTr.localPosition, (initPosition + displacement), Time.deltaTime * displacementSpeed);
			}
			else
			{
				isMoving = false;

				finishTime = Time.timeSinceLevelLoad;
			}
		}
		else
		{
			// finishTime starts at 0, so the first pass begins disabledTime seconds after the
			// level loads.
			if(Time.timeSinceLevelLoad >= (finishTime + disabledTime))
			{
				myTr.localPosition = initPosition;
				isMoving = true;
			}
		}
	}
}
