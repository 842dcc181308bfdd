/*
 * Banner offering coins for watching a rewarded video every gamesToNewVideo games; off mobile the
 * coins are granted directly.
 */
using UnityEngine;

public class IncentVideo_Banner : Banner
{
    public int amountOfIncentCoins;
    public int gamesToNewVideo;

    public UILabel coinsLabel;

    TweenPosition tweenPos;

    ScoreView scoreView;

    /// <summary>
    /// Registers itself as GameDataSingleton.videoBanner and caches the ScoreView used to animate
    /// granted coins.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        scoreView = FindObjectOfType<ScoreView>();
        tweenPos = GetComponent<TweenPosition>();
        bannerType = Type.incentVideo;
        coinsLabel.text = amountOfIncentCoins.ToString();

        GameDataSingleton.GetInstance.videoBanner = this;
    }

    /// <summary>
    /// Available when GamesPlayedAfterVideo is a positive multiple of gamesToNewVideo; with 3, that
    /// is at 3, 6 and 9. gamesToNewVideo must be nonzero. It also sets CanSeeNewVideo and restarts
    /// the position tween from its beginning.
    /// </summary>
    public override bool CheckIfIsAvailable()
    {
        if (GameDataSingleton.GetInstance.GamesPlayedAfterVideo > 0 && GameDataSingleton.GetInstance.GamesPlayedAfterVideo % gamesToNewVideo == 0)
        {
            GameDataSingleton.GetInstance.CanSeeNewVideo = 1;

            tweenPos.ResetToBeginning();
            tweenPos.PlayForward();

            return true;
        }

        return false;
    }

    public override void BannerAction()
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            if (AlleTro.Bridge.isAvailableHZIncentivizedAd("free-coins"))
            {
                AlleTro.Bridge.showHZIncentivizedAd("free-coins");
            }
            else
            {
                AlleTro.Message.Create("No videos available", "We are currently out of videos to show you. Please try again later");
            }
        }
        else
        {
            GrantFreeCoins();
        }

        // The counters reset and the banner hides whether or not a video could be shown.
        GameDataSingleton.GetInstance.CanSeeNewVideo = 0;

        GameDataSingleton.GetInstance.GamesPlayedAfterVideo = 0;

        GameDataSingleton.GetInstance.SaveData();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// TotalCoins is raised before AddCoins because the ScoreView animation counts up from
    /// TotalCoins minus the amount.
    /// </summary>
    public void GrantFreeCoins()
    {
        GameDataSingleton.GetInstance.TotalCoins += amountOfIncentCoins;
        GameDataSingleton.GetInstance.SaveData();
        scoreView.AddCoins(amountOfIncentCoins);
    }
}
