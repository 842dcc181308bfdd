/*
 * Collects the CognitivePattern items found under this object into patterns. In Awake it adds
 * itself to the scene's CognitiveFlow, which sorts folders by difficulty in its Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class CogPatternFolder : MonoBehaviour {

	/* Set of similar cognitive patterns that forms the difficulty
	 */

	public List<CognitivePattern> patterns;
	private CognitiveFlow cogFlow;

	public enum PatternDifficulty{
		easy,
		medium,
		hard,
		all
	}

	public PatternDifficulty difficulty;

	void Awake(){
		cogFlow = FindObjectOfType<CognitiveFlow> ();

		gameObject.GetAllItems<CognitivePattern, CognitivePattern>(patterns);

	
		cogFlow.currentPatternList.Add (this);
	}
}
