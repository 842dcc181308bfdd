/*
 * Cone obstacle that stays on its path point: Move does nothing and CheckIfCanMove always returns
 * false. While in play it only recycles itself into the cone pool once the stairs lift it more
 * than one unit above the camera's top edge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ConeStaticEnemy : PlaceableObject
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
            // Cleared before returning so Update stops checking; OnEnable sets it again when the
            // pool reuses this cone.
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

        objectsPool.SetConeStaticEnemy(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        isGameplay = true;
    }
}
