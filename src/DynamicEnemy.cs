/*
 * Moves an enemy step by step along linked path points. Each frame, when it is idle, free to move
 * and in play, it asks CheckIfCanMove for a target; the Move coroutine then claims that point and
 * slides onto it, after which timeBetweenMov must pass before the next step. It goes forward when
 * the way is free, stops in front of a cone, sidesteps past a blocked enemy, and posts the
 * player's death when stepping onto the player. It returns to the dynamic enemy pool when it
 * leaves the screen, and after an onplayerdie post it makes one final move and then stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DynamicEnemy : PlaceableObject
{
    //Tweaked by their owners
    public float timeBetweenMov;
    
    /// <summary>
    /// Cleared when a move starts and set again in Update once timeBetweenMov seconds have passed
    /// since timeWhenStopMoving.
    /// </summary>
    private bool canMove;
    private float timeWhenStopMoving;

    /// <summary>
    /// Target chosen by CheckIfCanMove; it keeps its previous value when no new target is chosen.
    /// </summary>
    private PathPoint nextPp;
    private float nextMovingTime;

    private bool isGameplay;
    /// <summary>
    /// Set by the onplayerdie listener; when true, the end of the current move takes the enemy out
    /// of play.
    /// </summary>
    private bool isLastMovement;

    private Camera gameplayCamera;
    /// <summary>
    /// World y of the camera's bottom and top edges, computed once in Awake. The enemy is recycled
    /// 2 units below the bottom edge or 1 unit above the top edge.
    /// </summary>
    private float minEnemyPos;
    private float maxEnemyPos;

    private Notification OnPlayerDie;
    /// <summary>
    /// False until the enemy has been at least 2 units below the top edge. Only then does the
    /// top-edge despawn apply, so an enemy placed above the top is not recycled before it is seen.
    /// </summary>
    private bool hasEnteredOnScreen;

    /// <summary>
    /// Read by the enemy behind this one: a dynamic enemy stuck behind another only sidesteps when
    /// the one ahead is blocked by a cone.
    /// </summary>
    public bool facingCone;
    private TweenScale tweenScale;

    protected override void Awake()
    {
        base.Awake();

        OnPlayerDie = new Notification(NotificationTypes.onplayerdie);
        NotificationCenter.defaultCenter.addListener(OnPlayerDieCallBack, NotificationTypes.onplayerdie);

        tweenScale = GetComponent<TweenScale>();

        gameplayCamera = GamePlayScreen.GetGameplayCamera();

        minEnemyPos = gameplayCamera.ViewportToWorldPoint(Vector3.zero).y;
        maxEnemyPos = gameplayCamera.ViewportToWorldPoint(Vector3.one).y;

        canMove = true;
        isMoving = false;
        facingCone = false;

        timeWhenStopMoving = 0f;

        hasEnteredOnScreen = false;
    }

    private void Update()
    {
        // Idle and free to move. StopAllCoroutines clears any leftover coroutine before a new Move
        // starts, and sidesteps use forwardMovingTime as well.
        if(!isMoving && canMove && isGameplay)
        {
            StopAllCoroutines();
            if(CheckIfCanMove(currentPP))
            {
                StartCoroutine(Move(nextPp, forwardMovingTime, false, false));
            }
        }
        else if (!isMoving && !canMove && isGameplay)
        {
            // Waiting out the pause after a move. Example: a move that ends at 3.0 s with
            // timeBetweenMov 0.5 allows the next move once timeSinceLevelLoad passes 3.5.
            CanKillPlayer();
            if (Time.timeSinceLevelLoad > timeWhenStopMoving + timeBetweenMov)
            {                
                canMove = true;
                timeWhenStopMoving = 0f;
            }
        }

        //Should return when going off the screen
        if(!hasEnteredOnScreen)
        {
            if (transform.position.y < maxEnemyPos - 2f)
            {
                hasEnteredOnScreen = true;
            }
        }
        else
        {
            if (transform.position.y > maxEnemyPos + 1f)
            {
                isGameplay = false;
                ReturnToPool();                
            }
        }
    }

    /// <summary>
    /// Checks the if can move.
    /// </summary>
    /// <returns><c>true</c>, if can move was moveed, <c>false</c> otherwise.</returns>
    /// <param name="pp">Pp.</param>
    protected override bool CheckIfCanMove(PathPoint pp)
    {
        // Decision order: more than 2 units below the bottom edge the enemy is recycled; with no
        // forward point it stays; a free forward point is taken; a cone ahead sets facingCone and
        // stays; the player ahead is killed and its point taken; an enemy ahead leads to the
        // sidestep checks. Any other occupant type leaves couldMove false.
        bool couldMove = false;

        if(transform.position.y < minEnemyPos - 2f)
        {
           isGameplay = false;
           ReturnToPool();            

            couldMove = false;                        
        }
        else
        {
            // if in front is free
            if (pp.forwardPoint != null)
            {
                if (pp.forwardPoint.currentObject == null)
                {
                    nextPp = pp.forwardPoint;
                    couldMove = true;
                }
                else
                {
                    if(pp.forwardPoint.currentObject.pObjectType == PlacebleObjectType.Cone)
                    {
                        facingCone = true;
                        couldMove = false;
                    }
                    else if(pp.forwardPoint.currentObject.pObjectType == PlacebleObjectType.Player)
                    {
                        facingCone = false;
                        nextPp = pp.forwardPoint;
                        NotificationCenter.defaultCenter.postNotification(OnPlayerDie);
                        couldMove = true;
                    }
                    else if(pp.forwardPoint.currentObject.pObjectType == PlacebleObjectType.Enemy)
                    {
                        facingCone = false;
                        // A null result means the enemy ahead is not a DynamicEnemy, so it will
                        // not move out of the way and the side point is tried at once. These
                        // branches read pp.sidePoint without a null check, so the path point must
                        // have one.
                        DynamicEnemy e = pp.forwardPoint.currentObject.GetComponent<DynamicEnemy>();
                        if (e == null)
                        {
                            if (pp.sidePoint.currentObject == null)
                            {
                                nextPp = pp.sidePoint;
                                couldMove = true;
                            }
                            else if (pp.sidePoint.currentObject.pObjectType == PlacebleObjectType.Player)
                            {                                                                
                                NotificationCenter.defaultCenter.postNotification(OnPlayerDie);
                                nextPp = pp.sidePoint;
                                couldMove = true;
                            }
                            else
                            {
                                couldMove = false;
                            }
                        }
                        else
                        {
                            // Behind a dynamic enemy, this one sidesteps only when that enemy is
                            // stopped by a cone; otherwise it waits, because the enemy ahead moves
                            // forward by itself. Both early returns skip the coin step below.
                            if(e.facingCone)
                            {
                                if (pp.sidePoint.currentObject == null)
                                {
                                    nextPp = pp.sidePoint;
                                    couldMove = true;
                                }
                                else if (pp.sidePoint.currentObject.pObjectType == PlacebleObjectType.Player)
                                {
                                    NotificationCenter.defaultCenter.postNotification(OnPlayerDie);
                                    nextPp = pp.sidePoint;
                                    couldMove = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
        }       


        // The coin on nextPp is sent back to its pool, so an enemy walking over a coin removes it.
        if (nextPp != null)
        {
            if(nextPp.hasCoin) nextPp.coin.ReturnToPool();
        }        

        return couldMove;
    }

    /// <summary>
    /// Move the object to the next pathpoint.
    /// </summary>
    /// <param name="_nextPos">N pp.</param>
    protected override IEnumerator Move(PathPoint _nextPos, float movingTime, bool moveForward, bool isFakeMovement = false)
    {
        // The old point is released and the new one claimed before the slide starts, so other
        // movers see the target as taken for the whole movement.
        isMoving = true;
        canMove = false;

        currentPP.currentObject = null;
        currentPP = _nextPos;
        currentPP.currentObject = this;        

        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();

        // rate turns movingTime into a fraction per second: with movingTime 0.25, rate is 4 and i
        // reaches 1 after about 0.25 s of frames. Each Lerp starts from the current position, so
        // the enemy covers most of the distance early and snaps to the target once within 0.02
        // units, which ends the loop.
        float rate = 1.0f / movingTime;

        for (float i = 0f; i < 1f;)
        {
            i += Time.deltaTime * rate;

            transform.position = Vector3.Lerp(transform.position, _nextPos.transform.position, i);

            if((_nextPos.transform.position - transform.position).magnitude < 0.02f)
            {
                transform.position = _nextPos.transform.position;
                i = 1f;
            }

            yield return new WaitForEndOfFrame();
        }

        isMoving = false;
        timeWhenStopMoving = Time.timeSinceLevelLoad;

        // After an onplayerdie post this is the last move; isGameplay false stops Update from
        // starting another.
        if(isLastMovement)
        {
            isGameplay = false;
        }       
    }

    public override void ReturnToPool()
    {
        base.ReturnToPool();

        // Clears the occupied point and drops the reference, which CanKillPlayer checks for null,
        // before the pool deactivates the object.
        currentPP.currentObject = null;
        currentPP = null;

        objectsPool.SetDynamicEnemy(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Pooled enemies are reused, so each time the pool activates this one, every flag that
        // steers Update is reset.
        facingCone = false;
        hasEnteredOnScreen = false;
        isGameplay = true;
        isLastMovement = false;

        canMove = true;
        isMoving = false;
    }

    private void CanKillPlayer()
    {
        // Runs during the pause between moves and checks the occupant of the enemy's own current
        // point.
        if(currentPP != null)
        {
            if (currentPP.currentObject.pObjectType == PlacebleObjectType.Player)
            {
                NotificationCenter.defaultCenter.postNotification(OnPlayerDie);
            }
        }
    }

    private void OnPlayerDieCallBack(Notification note)
    {
        // Only enemies active when the death is posted get the final-move flag; inactive ones are
        // left unchanged.
        if (gameObject.activeSelf)
            isLastMovement = true;
    }
}
