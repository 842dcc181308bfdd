/*
 * Holds data for one pattern: the stair speed used while it runs, and the ordered rows that
 * SetObjectsToStair places one per call.
 */
using UnityEngine;

public class CognitivePattern : MonoBehaviour {

	[Space(20f)]
	public float stairSpeed;


	[Space(20f)]
	public CognitiveStepStair[] steps;

}
