/*
 * Spins its object each frame about one local axis chosen by rotationType, at rotationSpeed
 * degrees per second. RotationType maps the enum values 0 to 2 onto the x, y and z unit vectors.
 */
using UnityEngine;

[System.Serializable]
public class RotationType
{
	public enum Type { Roll_X = 0, Yaw_Y = 1, Pitch_Z = 2 };
	public Type currenRotType;

	public Vector3[] rotations = new Vector3[3];

	public RotationType()
	{
		rotations[0] = new Vector3(1,0,0);
		rotations[1] = new Vector3(0,1,0);
		rotations[2] = new Vector3(0,0,1);
	}
}

public class GUIRotate : MonoBehaviour
{
	public float rotationSpeed;
	public RotationType.Type rotationType;
	private RotationType rotType;

	private Transform myTr;

	void Awake()
	{
		rotType = new RotationType();

		myTr = GetComponent<Transform>();
	}

	void Update()
	{
		// The enum value indexes the rotations array directly, which relies on Roll_X, Yaw_Y and
		// Pitch_Z being 0, 1 and 2.
		myTr.Rotate(rotType.rotations[(int)rotationType] * rotationSpeed * Time.deltaTime);
	}
}
