/*
 * Stationary enemy that never moves by itself. Each frame while in play, it only checks whether
 * the stairs have carried it more than one unit above the camera's top edge; if so, it clears its
 * path point and returns to the static enemy pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StaticEnemy : PlaceableObject
{
    private bool isGameplay;
    private Camera gameplayCamera;
    private float maxEnemyPos;

    void Start()
    {
        gameplayCamera = GamePlayScreen.GetGameplayCamera();
        maxEnemyPos = gameplayCamera.ViewportToWorldPoint(Vector3.one).y;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(isGameplay)
        {
            CheckIfCanMove(currentPP);
        }
	}

    protected override bool CheckIfCanMove(PathPoint pp)
    {
        if(transform.position.y > maxEnemyPos + 1f)
        {
            isGameplay = false;
            ReturnToPool();
        }

        return false;
    }

    protected override IEnumerator Move(PathPoint _nextPos, float movingTime, bool moveForward, bool isFakeMovement = false)
    {
        yield break;
    }

    public override void ReturnToPool()
    {
        base.ReturnToPool();

        currentPP.currentObject = null;

        objectsPool.SetStaticEnemy(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Pooled objects are reused, so each activation puts the enemy back into play and Update
        // resumes its edge check.
        isGameplay = true;
    }
}
