/*
 * Score screen that shows best and last score, animates the coin total up after a game, and
 * triggers an interstitial every gamesBetweenAds games. currentGamesPlayed keeps the
 * TotalGamesPlayed seen at the previous enable, which lets OnEnable tell a finished game from a
 * reopened screen. CheckIfRefreshCoins and the ad check both read it before it is updated. The
 * coin animation is a coroutine that plays a start clip and a looping clip, and keeps the loop's
 * AudioSource in loopCoins so OnDisable can remove it.
 */
using UnityEngine;
using System.Collections;

public class ScoreView : View
{
    [Header("Propiedades de Score View")]
    public UILabel bestScore;
    public UILabel lastScore;
    public UILabel totalCoins;

    [Header("Audio de adquirir monedas")]
    public AudioClip grantCoinsInitAClip;
    public AudioClip grantCoinsLoopAClip;
    AudioSource loopCoins;

    [Header("Share media")]
    public string[] mediaMessage00;
    public string[] mediaMessage01;

    public int gamesBetweenAds;

    int currentGamesPlayed;

    protected override void Awake()
    {
        base.Awake();

        // Subscribed in Awake, so score loads also update the labels while the view is hidden.
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(this.OnScoreLoadedFromGameCenter), NotificationTypes.onscoreloaded);

        currentGamesPlayed = 0;
    }

    public override void OnDisable()
    {
        base.OnDisable();

        if (AppEventHandler.isiOSorAndroid)
        {
            AppEventHandler.FecthAd();
        }

        // Destroys a looping coin sound that is still alive when the view closes.
        if (loopCoins != null)
        {
            loopCoins.volume = 0.4f;
            DestroyImmediate(loopCoins.gameObject);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();

        bestScore.text = string.Empty;
        lastScore.text = string.Empty;

        bestScore.text = GameDataSingleton.GetInstance.BestScore.ToString();
        lastScore.text = GameDataSingleton.GetInstance.LastScore.ToString();

        CheckIfRefreshCoins();

        // Shows an interstitial only when a game has finished since the last enable,
        // TotalGamesPlayed is a positive multiple of gamesBetweenAds, and ads are not removed.
        // With 4, that is after games 4 and 8, but not when the screen is reopened without
        // playing.
        if (currentGamesPlayed != 0 && currentGamesPlayed != GameDataSingleton.GetInstance.TotalGamesPlayed)
        {
            if (GameDataSingleton.GetInstance.TotalGamesPlayed > 0 && GameDataSingleton.GetInstance.TotalGamesPlayed % gamesBetweenAds == 0)
            {
                if (GameDataSingleton.GetInstance.AreAdsRemoved == 0)
                {
                    AlleTro.Bridge.showHZInterstitialAd("score-menu");
                }
            }
        }

        currentGamesPlayed = GameDataSingleton.GetInstance.TotalGamesPlayed;
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            AlleTro.Dialog quitDialog = AlleTro.Dialog.Create("Quit", "Are you sure you want to quit app?", "Yes", "No");
            quitDialog.OnComplete += OnQuitDialogComplete;
        }
    }

    public void AddCoins(int coinsAmount)
    {
        // Stopping all coroutines leaves a single counting animation running.
        StopAllCoroutines();

        StartCoroutine(AddCoinsToGUI(coinsAmount));
    }

    private void CheckIfRefreshCoins()
    {
        // Animates only when arriving from gameplay, not on the first enable, and only when the
        // last game earned coins; otherwise the label jumps straight to the total.
        if (ViewManager.LastView != null && ViewManager.LastView.viewName == ViewManager.ViewNames.gameplay && currentGamesPlayed > 0 && GameDataSingleton.GetInstance.LastGameCoins > 0)
        {
            StartCoroutine(AddCoinsToGUI(GameDataSingleton.GetInstance.LastGameCoins));
        }
        else
        {
            totalCoins.text = GameDataSingleton.GetInstance.TotalCoins.ToString();
        }
    }

    /// <summary>
    /// Counts the label from TotalCoins minus coinsAmount toward TotalCoins, closing 3·deltaTime of
    /// the remaining gap each frame, so it slows near the end. For example, 400 to 500 at 60 fps
    /// first steps to about 405. The loop ends within one coin of the total, and then the exact
    /// total is written.
    /// </summary>
    IEnumerator AddCoinsToGUI(int coinsAmount)
    {
        float finishCoins = GameDataSingleton.GetInstance.TotalCoins;
        float startCoins = finishCoins - coinsAmount;

        GameDataSingleton.GetInstance.audioManager.Play(grantCoinsInitAClip, Vector2.zero, false);
        loopCoins = null;
        // With coinsAmount of 1 or less the loop never runs and only the start clip plays.
        while (startCoins + 1 < GameDataSingleton.GetInstance.TotalCoins)
        {
            if (loopCoins == null)
            {
                loopCoins = GameDataSingleton.GetInstance.audioManager.Play(grantCoinsLoopAClip, Vector2.zero, true);
            }

            startCoins = Mathf.Lerp(startCoins, finishCoins, Time.deltaTime * 3f);
            totalCoins.text = ((int)startCoins).ToString();
            yield return new WaitForEndOfFrame();
        }

        totalCoins.text = GameDataSingleton.GetInstance.TotalCoins.ToString();

        // Lowers the loop sound and destroys it after 0.2 seconds.
        if (loopCoins != null)
        {
            loopCoins.volume = 0.5f;
            DestroyObject(loopCoins.gameObject, 0.2f);
        }
    }

    /// <summary>
    /// One random index picks both the prefix and the suffix around the last score, so
    /// mediaMessage01 needs at least as many entries as mediaMessage00.
    /// </summary>
    public void ShareMedia()
    {
        int selectedMessage = Random.Range(0, mediaMessage00.Length);
        AlleTro.Bridge.startShareIntent("", mediaMessage00[selectedMessage] + GameDataSingleton.GetInstance.LastScore.ToString() + mediaMessage01[selectedMessage]);
    }

    private void OnQuitDialogComplete(bool result)
    {
        if (result == true)
        {
            Application.Quit();
        }
    }

    private void OnScoreLoadedFromGameCenter(Notification note)
    {
        bestScore.text = GameDataSingleton.GetInstance.BestScore.ToString();
        lastScore.text = GameDataSingleton.GetInstance.LastScore.ToString();
    }
}
