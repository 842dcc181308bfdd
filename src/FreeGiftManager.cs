/*
 * Decides whether a free gift is due by comparing the current time with the stored time of the
 * last gift, which is kept in ticks as a string. The wait required comes from timeBetweenNextGift
 * at the stored FreeGiftIndex, clamped into the array's range.
 */
using UnityEngine;
using System;

public class FreeGiftManager : MonoBehaviour
{
    public int[] timeBetweenNextGift;

	void Awake()
    {
        GameDataSingleton.GetInstance.freeGiftManager = this;
    }

    public bool CanGiveAFreeGift()
    {
        long timeNow = System.DateTime.Now.Ticks;

        long lastFreeGiftTime;
        // An empty or non-numeric stored string makes TryParse leave 0, so the gap is measured
        // from tick 0 and exceeds any wait.
        long.TryParse(GameDataSingleton.GetInstance.LastFreeGiftTime, out lastFreeGiftTime);

        TimeSpan nowSpan = new TimeSpan(timeNow);
        TimeSpan lastFreeSpan = new TimeSpan(lastFreeGiftTime);
        
        // The gap is truncated to whole seconds, so 90.7 s counts as 90.
        float secondsSinceLastGift = (int)nowSpan.Subtract(lastFreeSpan).TotalSeconds;

        // The clamped value is written back, so an index past the end is stored as the last valid
        // index.
        GameDataSingleton.GetInstance.FreeGiftIndex = Mathf.Clamp(GameDataSingleton.GetInstance.FreeGiftIndex, 0, timeBetweenNextGift.Length - 1);

        // Index 0 grants a gift no matter how little time has passed; a granted gift stamps the
        // current time as the new last-gift time.
        if (secondsSinceLastGift > timeBetweenNextGift[GameDataSingleton.GetInstance.FreeGiftIndex] || GameDataSingleton.GetInstance.FreeGiftIndex == 0)
        {
            GameDataSingleton.GetInstance.LastFreeGiftTime = timeNow.ToString();

            return true;
        }

        GameDataSingleton.GetInstance.SaveData();

        return false;
    }
}
