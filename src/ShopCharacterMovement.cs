/*
 * Animates a shop character while its index matches GameDataSingleton.FocusedCharacter: depending
 * on rotate, it either bobs within maxDisplacement of its starting local y or spins about the z
 * axis. When it isn't focused, it is set back to its starting y and identity rotation every frame.
 * The index comes from the parent object's name.
 */
using UnityEngine;

public class ShopCharacterMovement : MonoBehaviour 
{
	public float maxDisplacement;
	public float speedDisplacement;
	public float speedRotation;
	public bool rotate;

	// Necessary to know which character is
	private int characterIndex;
	private Transform myTr;
	private float startYPos;
	private bool movingUp;

	void Awake()
	{
		myTr = GetComponent<Transform>();

		startYPos = myTr.localPosition.y;

		movingUp = false;

		GetCharacterIndex();
	}

	void Update()
	{
		if(GameDataSingleton.GetInstance.FocusedCharacter == characterIndex)
		{
			if(rotate == false)
			{
				MoveCharacter();
			}
			else
			{
				RotateCharacter();
			}
		}
		else
		{
			myTr.localPosition = new Vector3(myTr.localPosition.x, startYPos, myTr.localPosition.z);
			myTr.localRotation = Quaternion.identity;
		}
	}

	void RotateCharacter()
	{
		myTr.Rotate(-Vector3.forward * speedRotation * Time.deltaTime);
	}

	void MoveCharacter()
	{
		// The direction flips only after a bound has been passed, so the bob can overshoot by one
		// frame's step.
		if(movingUp == true)
		{
			if(myTr.localPosition.y < startYPos + maxDisplacement)
			{
				myTr.Translate(Vector2.up * speedDisplacement * Time.deltaTime);
			}
			else
			{
				movingUp = false;
			}
		}
		else
		{
			if(myTr.localPosition.y > startYPos - maxDisplacement)
			{
				myTr.Translate(-Vector2.up * speedDisplacement * Time.deltaTime);
			}
			else
			{
				movingUp = true;
			}
		}
	}

	private void GetCharacterIndex()
	{
		// Takes the second space-separated word of the parent's name as the index, so a parent
		// named "Character 2" gives 2; a name with no second word, or a second word that isn't a
		// number, throws here.
		characterIndex = int.Parse(myTr.parent.name.Split(' ')[1]);
	}
}
