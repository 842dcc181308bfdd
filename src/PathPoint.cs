/*
 * A node in the stair path graph. It holds forward and side links, a lane flag, the occupying
 * object, and a separate coin slot. StepOwner comes from the parent StairStep.
 */
using UnityEngine;

public class PathPoint : MonoBehaviour {

	public bool leftSide;

	public PathPoint forwardPoint;
	public PathPoint sidePoint;

	public PlaceableObject currentObject;
	public PlaceableObject coin;
	public bool hasCoin;

	public StairStep StepOwner{ get; private set;}

	void Awake(){
		StepOwner = transform.parent.GetComponent<StairStep> ();
	}

	public PathPoint GetForwardPoint(){

		// Unity's bool conversion also treats a destroyed point as absent, so this returns null
		// for it.
		if (forwardPoint)
			return forwardPoint;
		else
			return null;
	}

	public PathPoint GetSidePathPoint(){

		if (sidePoint)
			return sidePoint;
		else
			return null;
	}
}
