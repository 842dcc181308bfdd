/*
 * Shows at most one banner each time the screen opens, skips the first opening, and hides every
 * banner on close.
 */
using UnityEngine;

public class ScoreBannerView : View
{
    [Space(30)]
    public Banner[] banners;

    int currentGamesPlayed;

    protected override void Awake()
    {
        base.Awake();

        currentGamesPlayed = 0;
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void OnDisable()
    {
        base.OnDisable();

        for (int i = 0; i < banners.Length; i++)
        {
            banners[i].gameObject.SetActive(false);
        }
    }

    public override void OnEnable()
    {
        // Banners are checked in array order and the loop stops at the first available one, so
        // CheckIfIsAvailable, which can have side effects, is not called on the banners after it.
        if (currentGamesPlayed > 0)
        {
            for (int i = 0; i < banners.Length; i++)
            {
                if (banners[i].CheckIfIsAvailable())
                {
                    banners[i].gameObject.SetActive(true);
                    break;
                }
            }
        }

        currentGamesPlayed++;
    }
}
