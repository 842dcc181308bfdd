/*
 * Builds a chain of stair steps and moves the whole chain every frame. When the head step passes
 * upperMaxDist above the camera's top edge, it is recycled behind the last step and the path
 * points are relinked. During play each recycled step gets a running number and is either filled
 * by CognitiveFlow or, near the stored best score, used for the record marker and left empty.
 * Notifications for level start, player death and level end turn play on and off, renumber steps
 * from the player's step, and reset positions and contents.
 */
using UnityEngine;
using System.Collections.Generic;

public class StairsController : MonoBehaviour
{
    // Start and Finish point for instantiating the StairStep.
    // And the rotation where the Stairstep multiply the position *20; 
    #region StairStep Instantiation Direction
    [Header("Instantiating direction")]
    public Transform finishPointStep;
    public Transform initPointStep;
    public Transform cubeStep;
    #endregion

    /// <summary>
    /// Unit vector from initPointStep to finishPointStep; the first step is placed 20 units along
    /// it from the stairs' own position.
    /// </summary>
    private Vector3 stepDirection;

    [Space(15f)]

    // Stair stuffs
    #region StairStep
    public StairStep stairStepPrefab;
    public int stairStepsCount;
    public List<StairStep> stairStepsList;
    #endregion

    [Space(15f)]

    public float upperMaxDist;
    #region rotation
    public float stairSpeed;
    private float initStairSpeed;

    //Stairs transform
    private Transform myTr;
    #endregion

    public StairStepHighScore scoreStepStair;

    //Number given to the next recycled step
    private int nextStepNumber;
    private RecordScoreController recordScoreContrll;
    private bool isGameplay;

    //Gets the object disposition from cognitive information
    private CognitiveFlow cogFlow;

    //Initial
    private Vector3 initPosition;

    /// <summary>
    /// Unit vector from the last step toward the first, set in GenerateStairs and used each frame
    /// with stairSpeed to move the chain.
    /// </summary>
    private Vector3 moveDirection;

    void Awake()
    {
        myTr = GetComponent<Transform>();

        cogFlow = GetComponent<CognitiveFlow>();
        recordScoreContrll = FindObjectOfType<RecordScoreController>();

        initPosition = myTr.position;
        initStairSpeed = stairSpeed;

        Instantiate(cubeStep, finishPointStep.position, cubeStep.transform.rotation);
        Instantiate(cubeStep, initPointStep.position, cubeStep.transform.rotation);

        stepDirection = (finishPointStep.transform.position - initPointStep.transform.position).normalized;

        GenerateStairs();
        isGameplay = false;
        //Player dead dont move anymore
        NotificationCenter.defaultCenter.addListener(StartLevelCallBack, NotificationTypes.onstartlevel);
        NotificationCenter.defaultCenter.addListener(FinishLevelCallBack, NotificationTypes.onloselevel);
        NotificationCenter.defaultCenter.addListener(OnPlayerDieCallBack, NotificationTypes.onplayerdie);
        

        // Replaces the prefab reference with the spawned instance, so later calls act on the scene
        // object.
        scoreStepStair = Instantiate(scoreStepStair, Vector3.zero, scoreStepStair.transform.rotation);
    }

    // Update is called once per frame
    void Update()
    {
        CheckIfReorder();

        myTr.Translate(moveDirection * stairSpeed * Time.deltaTime);
    }

    private void GenerateStairs()
    {        
        // Builds stairStepsCount + 1 steps, one here and one per loop pass, each placed at the
        // previous step's endPoint; stairStepsCount 10 gives 11 steps. Each new step's left and
        // right points become the forward points of the previous step's points, so enemies can
        // walk the chain.
        StairStep auxStep = Instantiate(stairStepPrefab, myTr.position + stepDirection * 20, stairStepPrefab.transform.rotation);

        Vector3 newPos = auxStep.endPoint.position;

        auxStep.transform.SetParent(transform);
        stairStepsList.Add(auxStep);

        for (int i = 0; i < stairStepsCount; i++)
        {
            auxStep = Instantiate(stairStepPrefab, newPos, stairStepPrefab.transform.rotation);

            //Make the forward pp connect        
            stairStepsList[stairStepsList.Count - 1].leftPP.forwardPoint = auxStep.leftPP;
            stairStepsList[stairStepsList.Count - 1].rightPP.forwardPoint = auxStep.rightPP;            

            //Take the endpoint for the next stair
            newPos = auxStep.endPoint.position;

            auxStep.transform.SetParent(transform);
            stairStepsList.Add(auxStep);
        }

        moveDirection = (stairStepsList[0].transform.position - stairStepsList[stairStepsList.Count - 1].transform.position).normalized;
    }

    private void CheckIfReorder()
    {   
        Vector3 upperUp = GamePlayScreen.GetGameplayCamera().ViewportToWorldPoint(Vector3.one);

        // Only the head is checked, and Reorder moves one step, so at most one step is recycled
        // per frame.
        if (stairStepsList[0].transform.position.y > (upperUp.y + upperMaxDist))
        {
            Reorder();
        }
    }

    private void Reorder()
    {
        // The head step is emptied, placed at the tail's endPoint and linked as the tail's forward
        // target. Its own forward links are cleared because nothing follows it yet.
        StairStep auxStep = stairStepsList[0];
        auxStep.RemoveObjectsReference();

        auxStep.transform.position = stairStepsList[stairStepsList.Count - 1].endPoint.position;
        stairStepsList[stairStepsList.Count - 1].leftPP.forwardPoint = auxStep.leftPP;
        stairStepsList[stairStepsList.Count - 1].rightPP.forwardPoint = auxStep.rightPP;

        auxStep.leftPP.forwardPoint = null;
        auxStep.rightPP.forwardPoint = null;

        //Single or several stepStair
        if (isGameplay && !SetRecordArea(ref auxStep))
        {
            // Outside play, or when the step falls in the record area, the step stays empty;
            // otherwise CognitiveFlow fills it and also receives the list's third entry. This
            // needs at least three steps, so stairStepsCount must be at least 2.
            cogFlow.SetObjectsToStair(auxStep, stairStepsList[2]);
        }
        
        // Numbers grow by one per recycled step, and SetRecordArea compares against this value
        // before it is assigned.
        auxStep.numberPosition = nextStepNumber;
        nextStepNumber++;

        stairStepsList.RemoveAt(0);
        stairStepsList.Add(auxStep);
    }

    private bool SetRecordArea(ref StairStep currentStair)
    {
        // Example with BestScore 10 and minScoreToRecord at most 11: step 11 gets the marker,
        // steps 9, 10, 12 and 13 are left empty, and the rest are filled normally. If BestScore +
        // 1 is below minScoreToRecord, no area is made.
        int emptyStepsAroundRecord = 2;
        if(GameDataSingleton.GetInstance.BestScore + 1 < recordScoreContrll.minScoreToRecord)
        {
            return false;
        }

        if(nextStepNumber == (GameDataSingleton.GetInstance.BestScore + 1) )
        {
            scoreStepStair.PlaceOnStairStep(currentStair.transform);
            return true;
        }
        else if (nextStepNumber >= (GameDataSingleton.GetInstance.BestScore + 1 - emptyStepsAroundRecord)
            && nextStepNumber <= (GameDataSingleton.GetInstance.BestScore + 1 + emptyStepsAroundRecord))
        {
            return true;
        }

        //if not any record is here and is a normal stair
        return false;
    }

    private void SetStairStepPositions()
    {
        // Finds the step that owns the character's path point; if no step matches, index 0 is
        // used.
        StairStep charStep = GameDataSingleton.GetInstance.Character.GetComponent<CharController>().currentPP.StepOwner;
        int charStepIndex = 0;

        for (int i = 0; i < stairStepsList.Count; i++)
        {
            if (stairStepsList[i] == charStep)
            {
                charStepIndex = i;
                break;
            }
        }

        // Steps from the player's onward get 0, 1, 2 and so on; steps before it keep their old
        // numbers. Example: 11 steps with the player on index 3 gives steps 3 to 10 the numbers 0
        // to 7 and leaves nextStepNumber at 8.
        nextStepNumber = 0;

        for (int j = charStepIndex; j < stairStepsList.Count; j++)
        {
            stairStepsList[j].numberPosition = nextStepNumber;
            nextStepNumber++;
        }
    }

    private void ResetStairStepPosition()
    {
        // Lays the steps out again in list order from the initial position, each at the previous
        // step's endPoint; path point links are not changed.
        StairStep lastStep = stairStepsList[0];

        stairStepsList[0].transform.position = initPosition + stepDirection*20;
        for (int i = 1; i < stairStepsList.Count; i++)
        {
            stairStepsList[i].transform.position = lastStep.endPoint.position;
            lastStep = stairStepsList[i];
        }
    }

    #region callbacks
    private void StartLevelCallBack(Notification note)
    {
        isGameplay = true;
        // Order matters: steps are repositioned first, then the character is placed on a path
        // point, and only then can the numbering find the character's step.
        ResetStairStepPosition();

        GameDataSingleton.GetInstance.Character.GetComponent<CharController>().LocateOnPathPoint();

        SetStairStepPositions();
    }

    private void OnPlayerDieCallBack(Notification note)
    {
        isGameplay = false;
    }

    private void FinishLevelCallBack(Notification note)
    {
        //Prevents the miss position between good and bad 
        stairSpeed = initStairSpeed;

        // Every step is emptied back into the pools, the record marker is detached, and the steps
        // are laid out from the initial position again.
        for (int i = 0; i < stairStepsList.Count; i++)
        {
            stairStepsList[i].RemoveObjectsReference();
        }

        scoreStepStair.Reset();
        ResetStairStepPosition();
    }
    #endregion
}
