/*
 * Chooses which objects go on the stairs. Each SetObjectsToStair call fills one row of four path
 * points from the current pattern's next step. After a pattern's last step it moves to the next
 * pattern in the folder. After a folder's pattern count is reached, it picks a random folder from
 * the current difficulty list. Every foldersBetweenDifficult folders the list steps up from easy
 * to medium to hard. Each new pattern sets the stair speed, and losing the level resets everything
 * to easy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CognitiveFlow : MonoBehaviour {

	public TextMesh text;


	[Space(30f)]
	public int foldersBetweenDifficult;
	/// <summary>
	/// Counts folders finished since the last reset and decides when difficulty steps up.
	/// </summary>
	public int totalFolderUsed;

	[Space(30f)]
	public List<CogPatternFolder> easyPatternsFold;
	public List<CogPatternFolder> mediumPatternsFold;
	public List<CogPatternFolder> hardPatternsFold;

	public CognitivePattern currentPattern;
	public CogPatternFolder currentPatternFolder;
	/// <summary>
	/// Each folder's Awake fills this list. After Start it refers to whichever difficulty list is
	/// in use.
	/// </summary>
	public List<CogPatternFolder> currentPatternList;


	private CogPatternFolder.PatternDifficulty currentFolderType;
	private int patternIndex;
	private int folderIterator;
	private int stairIterator;
	/// <summary>
	/// Number of patterns finished in the current folder.
	/// </summary>
	public int numPatterns;

	private PlaceableObjectPools objectsPool;
	private StairsController stairsController;


	void Awake(){
		objectsPool = GetComponent<PlaceableObjectPools>();
		stairsController = GetComponent<StairsController> ();





		NotificationCenter.defaultCenter.addListener (OnLoseLevelCallBack,NotificationTypes.onloselevel);
	
		text.text = string.Empty;
	 }


	void Start(){
		// Start runs after every folder's Awake has registered, so all folders are sorted before
		// the first pick.
		GetDifferentPatterns ();

		ResetProperties ();
	}
		
	public void SetObjectsToStair(StairStep botStair, StairStep topStair){
		PlaceObjects (botStair, topStair,currentPattern.steps[stairIterator]);

		// Example with a folder of 3 patterns, 2 steps each: the second call finishes pattern 0,
		// so numPatterns becomes 1 and pattern 1 follows. The sixth call makes numPatterns 3,
		// which equals the count, so a new folder is picked and pattern 0 of it is used.
		if (currentPattern.steps.Length - 1 <= stairIterator) {
			numPatterns++;
			if (numPatterns == currentPatternFolder.patterns.Count) {
				CheckIfChangePatternsDiff ();
				folderIterator = UnityEngine.Random.Range (0, currentPatternList.Count);
				numPatterns = 0;
				currentPatternFolder = currentPatternList [folderIterator];
			} 


			patternIndex = numPatterns % currentPatternFolder.patterns.Count;	

			currentPattern = currentPatternFolder.patterns [patternIndex];
			stairsController.stairSpeed = currentPattern.stairSpeed;
		
			stairIterator = 0;
		} else {
			stairIterator++;

		}

	}


	private void PlaceObjects(StairStep botStair, StairStep topStair, CognitiveStepStair steps){

		// Each step fills the upper pair of points on topStair and the lower pair on botStair.
		GetObject (topStair.rightPP,steps.upperRight);
		GetObject (topStair.leftPP, steps.upperLeft);

		GetObject (botStair.rightPP,steps.downRight);
		GetObject (botStair.leftPP,steps.downLeft);

	}

	private void PlaceCoin(PlaceableObject coin, PathPoint pp){
		// Coins use hasCoin and coin instead of currentObject, so a coin and an enemy can share
		// one point.
		pp.hasCoin = true;
		pp.coin = coin;
		coin.currentPP = pp;
		coin.transform.position = pp.transform.position;
		// Parented to the point's grandparent so the coin moves with the stair.
		coin.transform.SetParent (pp.transform.parent.parent);
	}

	private void PlaceEnemy(PlaceableObject enemy, PathPoint pp){
		pp.currentObject = enemy;
		enemy.currentPP = pp;
		enemy.transform.position = pp.transform.position;
		enemy.transform.SetParent (pp.transform.parent.parent);

	}

	private void GetObject(PathPoint pp, CognitiveStepStair.objectType type){

		switch (type) {
			case CognitiveStepStair.objectType.coin:

				PlaceableObject coin = objectsPool.GetCoin ();
				// When the pool returns null, the point stays empty.
				if (coin != null) {
					PlaceCoin (coin, pp);
				}
				break;
			case CognitiveStepStair.objectType.dynamicEnemy:
				PlaceableObject dynamicEnemy = objectsPool.GetDynamicEnemy ();
				if (dynamicEnemy != null) {
					PlaceEnemy (dynamicEnemy, pp);
				}
				break;
			case CognitiveStepStair.objectType.staticEnemy:
				PlaceableObject staticEnemy = objectsPool.GetStaticEnemy ();
				if (staticEnemy != null) {
					PlaceEnemy (staticEnemy, pp);
				}
				break;
			case CognitiveStepStair.objectType.cone:
				PlaceableObject cone = objectsPool.GetConeStaticEnemy ();
				if (cone != null) {
					PlaceEnemy (cone, pp);
				}
				break;
			case CognitiveStepStair.objectType.none:
			default:
				break;

		}
	}

	private void CheckIfChangePatternsDiff(){

		totalFolderUsed++; //number of folders used

		// With foldersBetweenDifficult 3, the list switches to medium after the 3rd folder and to
		// hard after the 6th, and hard then stays hard. A value of 0 throws DivideByZeroException.
		if (totalFolderUsed % foldersBetweenDifficult == 0) {
			folderIterator = 0;
			ChangePatternFolder ();
		} 

	}

	private void ChangePatternFolder(){

		switch (currentFolderType) {

			case CogPatternFolder.PatternDifficulty.easy:
				currentPatternList = mediumPatternsFold;
				currentFolderType = CogPatternFolder.PatternDifficulty.medium;
				break;
			case CogPatternFolder.PatternDifficulty.medium:
				currentPatternList = hardPatternsFold;
				currentFolderType = CogPatternFolder.PatternDifficulty.hard;
				break;
			case CogPatternFolder.PatternDifficulty.hard:
				currentPatternList = hardPatternsFold;
				currentFolderType = CogPatternFolder.PatternDifficulty.hard;
				break;

		}
	

	}

	private void  GetDifferentPatterns(){
		
		// A folder marked all matches no case and joins no list.
		for (int i = 0; i < currentPatternList.Count; i++) {
			
			switch (currentPatternList [i].difficulty) {
				
				case CogPatternFolder.PatternDifficulty.easy:
					easyPatternsFold.Add(currentPatternList[i]);
				break;
				
				case CogPatternFolder.PatternDifficulty.medium:

					mediumPatternsFold.Add(currentPatternList[i]);
				break;			
	
				case CogPatternFolder.PatternDifficulty.hard:

					hardPatternsFold.Add(currentPatternList[i]);
				break;
			}
		}


	}

	private void ResetProperties(){
		currentFolderType = CogPatternFolder.PatternDifficulty.easy;//SetFolders
		currentPatternList = easyPatternsFold;
	
		totalFolderUsed = 0;
		stairIterator = 0;
		patternIndex = 0;
		numPatterns = 0;
		// The int overload of Range excludes the maximum. The easy list needs at least one folder.
		folderIterator = UnityEngine.Random.Range (0, currentPatternList.Count);
		currentPatternFolder = currentPatternList [folderIterator];
		currentPattern = currentPatternFolder.patterns [patternIndex];

	}

	private void OnLoseLevelCallBack(Notification note){
		ResetProperties ();
	}

}
