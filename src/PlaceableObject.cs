using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for everything that sits on a path point: coins, enemies, cones and the player.
/// </summary>
public abstract class PlaceableObject : MonoBehaviour
{
    public enum PlacebleObjectType
    {
        Coin = 0,
        Enemy,
        Player,
        Cone,
        Total
    };

    public PlacebleObjectType pObjectType;

    public bool isOnLeft;
    
    /// <summary>
    /// The moving times.
    /// </summary>
    public float sideMovingTime;

    public float forwardMovingTime;

    /// <summary>
    /// The current P.
    /// </summary>
    public PathPoint currentPP;

    /// <summary>
    /// Is moving?
    /// </summary>
    public bool isMoving;
    
    /// <summary>
    /// The stair lines.
    /// </summary>
    protected static StairsController stairGen;
    
    /// <summary>
    /// The enemy pool.
    /// </summary>
    protected static PlaceableObjectPools objectsPool;           

    protected abstract IEnumerator Move(PathPoint _nextPos, float movingTime, bool moveForward, bool isFakeMovement = false);
    protected abstract bool CheckIfCanMove(PathPoint pp);

    protected virtual void Awake()    
    {
        // Both references are static and shared; each instance's Awake looks them up again.
        stairGen = FindObjectOfType<StairsController>();
        objectsPool = FindObjectOfType<PlaceableObjectPools>();
    }

    /// <summary>
    /// MonoBehaviour
    /// </summary>
    protected virtual void OnEnable()
    {
        // Pooled objects are reactivated with SetActive, so any move coroutine left from an
        // earlier use is stopped here.
        StopAllCoroutines();
    }

    public virtual void ReturnToPool()
    {

    }
}
