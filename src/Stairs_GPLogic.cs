/*
 * Runs the level state machine for the stairs game. EnableLogic resets counters and input, fades
 * the foreground out and starts the countdown, which chains straight into starting and playing. An
 * onplayerdie post switches to loseGame, which disables input, updates play counters, unlocks
 * score achievements, saves and closes the view. While playing, Update writes the score and coin
 * counts to the view, and playing time is measured from the first input. DisableLogic resets
 * everything and returns to nogame.
 */
using UnityEngine.UI;
using UnityEngine;

public class Stairs_GPLogic : GamePlayLogic
{
    // Clips for each action on the game
    [Space(20f)]
    public AudioClip loseGameAClip;
    public TweenAlpha foregroundSprite;

    [Space(30f)]
    //Check if waiting the y position to give points
    private bool canAddPoints;

    protected override void Awake()
    {
        base.Awake();

        NotificationCenter.defaultCenter.addListener(PlayerDead, NotificationTypes.onplayerdie);
        NotificationCenter.defaultCenter.addListener(OnCoinPicked, NotificationTypes.oncoinpicked);

        canAddPoints = false;
    }

    protected override void Start()
    {

    }

    protected override void Update()
    {
        //main process
        switch (currentLevelState)
        {
            case LevelState.playing:
                // startingTime is set by the first oninputdone post after canAddPoints was
                // cleared, so playingTime counts from that input.
                playingTime = (UnityEngine.Time.timeSinceLevelLoad - startingTime);
                gamePlayView.scorePoint.text = currentScore.ToString();
                gamePlayView.coinsPicked.text = currentCoins.ToString();
                break;
            default:
                break;
        }
    }

    public override void DisableLogic()
    {
        base.DisableLogic();

        currentScore = 0;
        currentCoins = 0;
        canAddPoints = false;

        // varBool tells listeners which way the reset goes: false here, true in EnableLogic.
        OnResetGamePlay.varBool = false;
        NotificationCenter.defaultCenter.postNotification(OnResetGamePlay);

        inputController.enabled = false;
        Action(LevelState.nogame);
    }

    public override void EnableLogic()
    {
        base.EnableLogic();
        currentScore = 0;
        currentCoins = 0;

        OnResetGamePlay.varBool = true;
        NotificationCenter.defaultCenter.postNotification(OnResetGamePlay);

        // Registered here and removed again in OnDisable.
        NotificationCenter.defaultCenter.addListener(OnInputDone, NotificationTypes.oninputdone);
        inputController.enabled = true;

        // The tween's to value is set to the sprite's current alpha before playing in reverse, so
        // the fade runs back from the alpha the sprite has now.
        SpriteRenderer sprRend = foregroundSprite.GetComponent<SpriteRenderer>();
        foregroundSprite.to = sprRend.color.a;
        foregroundSprite.PlayReverse();

        Action(LevelState.countDown);
    }

    public override LevelState Next()
    {
        return LevelState.countDown;
    }

    public override void Action(LevelState nextState)
    {
        //main action to change the level state
        currentLevelState = nextState;

        // Each call writes currentLevelState first, so nested calls overwrite it. Trace for
        // countDown: the state becomes countDown and the countdown is posted; Action(starting)
        // sets starting; Action(playing) sets playing; only then is OnStartLevel posted and the
        // counters zeroed. The final state is playing, and start-level listeners already see
        // playing.
        switch (nextState)
        {
            case LevelState.countDown:
                NotificationCenter.defaultCenter.postNotification(OnCountDownStarted);

                Action(LevelState.starting);
                break;

            case LevelState.pause:
                NotificationCenter.defaultCenter.postNotification(OnPauseLevel);

                break;

            case LevelState.starting:
                Action(LevelState.playing);
                NotificationCenter.defaultCenter.postNotification(OnStartLevel);
                currentScore = 0;
                currentCoins = 0;
                break;

            case LevelState.playing:
                break;

            case LevelState.loseGame:
                inputController.enabled = false;
                GameDataSingleton.GetInstance.audioManager.Play(loseGameAClip, Vector2.zero, false);

                //Control general games played
                GameDataSingleton.GetInstance.TotalGamesPlayed++;
                GameDataSingleton.GetInstance.GamesPlayedSession++;
                // The after-free-coins and after-video counters advance only while the matching
                // flag is 0.
                if (GameDataSingleton.GetInstance.CanRecieveFreeCoins == 0)
                {
                    GameDataSingleton.GetInstance.GamesPlayedAfterFreeCoins++;
                }
                if (GameDataSingleton.GetInstance.CanSeeNewVideo == 0)
                {
                    GameDataSingleton.GetInstance.GamesPlayedAfterVideo++;
                }

                // Achievements are checked before SaveData, which ends with the singleton's own
                // save.
                CheckForUnlockAchievements();
                SaveData();

                StartCoroutine(CloseView());

                break;

            default:
                // Any state not handled above, including nogame from DisableLogic, ends up as
                // nogame.
                currentLevelState = LevelState.nogame;
                break;
        }
    }


    private void PlayerDead(Notification note)
    {
        // Switches to loseGame first, then enables the foreground sprite and fades it in.
        Action(LevelState.loseGame);
        foregroundSprite.GetComponent<SpriteRenderer>().enabled = true;
        foregroundSprite.PlayForward();
    }

    private void OnInputDone(Notification note)
    {
        // Only the first input after canAddPoints is cleared sets the start time; later inputs do
        // nothing until DisableLogic clears the flag.
        if(!canAddPoints)
        {
            startingTime = Time.timeSinceLevelLoad;
            canAddPoints = true;
        }
    }

    private void OnCoinPicked(Notification note)
    {
        currentCoins++;
    }

    private void SaveData()
    {
        // LastScore is always written and BestScore only when beaten; the leaderboard report is
        // sent only while the authenticated flag is set. Coins from this run are added to the
        // total.
        GameDataSingleton.GetInstance.LastScore = currentScore;
        if (currentScore > GameDataSingleton.GetInstance.BestScore)
        {
            GameDataSingleton.GetInstance.BestScore = currentScore;
            if(GameDataSingleton.GetInstance.GameCenterAuth)
            {
                Debug.Log("Report Score");
                AlleTro.Bridge.reportScore(GameDataSingleton.GetInstance.BestScore, AppEventHandler.LeaderboardId);
            }
        }

        GameDataSingleton.GetInstance.TotalCoins += currentCoins;
        GameDataSingleton.GetInstance.LastGameCoins = currentCoins;

        GameDataSingleton.GetInstance.SaveData();
    }

    private void OnDisable()
    {
        NotificationCenter.defaultCenter.removeListener(OnInputDone, NotificationTypes.oninputdone);
    }

    private void OnDestroy()
    {
        NotificationCenter.defaultCenter.removeListener(PlayerDead, NotificationTypes.onplayerdie);
        NotificationCenter.defaultCenter.removeListener(OnCoinPicked, NotificationTypes.oncoinpicked);
    }

    private void CheckForUnlockAchievements()
    {
        // Thresholds 50, 100, 300, 500 and 800 are checked independently, so a score of 320
        // unlocks the first three at once. A flag is set only when unlocking while authenticated,
        // so runs without authentication leave the achievement open for later.
        if(!GameDataSingleton.GetInstance.Achievement00 && currentScore >= 50 && GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.UnlockAchievement(AppEventHandler.Achievements[0]);
            GameDataSingleton.GetInstance.Achievement00 = true;
        }
        if (!GameDataSingleton.GetInstance.Achievement01 && currentScore >= 100 && GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.UnlockAchievement(AppEventHandler.Achievements[1]);
            GameDataSingleton.GetInstance.Achievement01 = true;
        }
        if (!GameDataSingleton.GetInstance.Achievement02 && currentScore >= 300 && GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.UnlockAchievement(AppEventHandler.Achievements[2]);
            GameDataSingleton.GetInstance.Achievement02 = true;
        }
        if (!GameDataSingleton.GetInstance.Achievement03 && currentScore >= 500 && GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.UnlockAchievement(AppEventHandler.Achievements[3]);
            GameDataSingleton.GetInstance.Achievement03 = true;
        }
        if (!GameDataSingleton.GetInstance.Achievement04 && currentScore >= 800 && GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.UnlockAchievement(AppEventHandler.Achievements[4]);
            GameDataSingleton.GetInstance.Achievement04 = true;
        }
    }
}
