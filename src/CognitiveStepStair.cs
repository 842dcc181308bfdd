using UnityEngine;

/// <summary>
/// One stair step of a cognitive pattern: what goes in each of its four slots.
/// </summary>
[System.Serializable]
public class CognitiveStepStair {

	public enum objectType {
		none,
		coin,
		staticEnemy,
		dynamicEnemy,
		cone
	}

	public objectType upperLeft;
	public objectType upperRight;
	public objectType downLeft;
	public objectType downRight;
}
