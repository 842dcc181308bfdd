/*
 * Ties a stair step to its left and right path points and empties them when asked. Any occupant
 * and any coin on either point is returned to its pool, the references are dropped, and hasCoin is
 * cleared along with the coin.
 */
using UnityEngine;

public class StairStep : MonoBehaviour
{
    public Transform endPoint;
    public PathPoint leftPP;
    public PathPoint rightPP;

    public int numberPosition;

    public void RemoveObjectsReference()
    {
        if (leftPP.currentObject != null)
        {
            leftPP.currentObject.ReturnToPool();
            leftPP.currentObject = null;
        }

        if (rightPP.currentObject != null)
        {
            rightPP.currentObject.ReturnToPool();
            rightPP.currentObject = null;
        }

        if (leftPP.coin != null)
        {
            leftPP.coin.ReturnToPool();
            leftPP.coin = null;
            leftPP.hasCoin = false;
        }

        if (rightPP.coin != null)
        {
            rightPP.coin.ReturnToPool();
            rightPP.coin = null;
            rightPP.hasCoin = false;
        }
    }
}
