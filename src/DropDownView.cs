/*
 * Settings drop-down that toggles audio, restores purchases, opens the rate prompt and shows
 * leaderboards through the Bridge calls. The audio choice lives in GameDataSingleton and is saved
 * on every toggle. The mute icons are refreshed from the audio manager's AudioMute flag on enable
 * and after each toggle. A player who is not authenticated gets a confirmation dialog that leads
 * to a login attempt instead of the leaderboard.
 */
using UnityEngine;

public class DropDownView : View
{
    [Header("Propiedades de DropDownView")]
    public UISprite soundOnSprite_Android;
    public UISprite soundOffSprite_Android;

    public UISprite soundOnSprite_iOS;
    public UISprite soundOffSprite_iOS;

    public DropDown dropDownAndroid;
    public DropDown dropDownIOS;

    /// <summary>
    /// Starts with the Android drop-down shown and the iOS one hidden.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        dropDownAndroid.gameObject.SetActive(true);
        dropDownIOS.gameObject.SetActive(false);
    }

    /// <summary>
    /// Flips the persisted IsAudioEnabled flag between 0 and 1. From 0 it calls
    /// SwitchOnOffMusic(false, true) and stores 1; otherwise it calls SwitchOnOffMusic(true, true)
    /// and stores 0.
    /// </summary>
    public void SwitchAudio()
    {
        if (GameDataSingleton.GetInstance.IsAudioEnabled == 0)
        {
            GameDataSingleton.GetInstance.audioManager.SwitchOnOffMusic(false, true);
            GameDataSingleton.GetInstance.IsAudioEnabled = 1;
        }
        else
        {
            GameDataSingleton.GetInstance.audioManager.SwitchOnOffMusic(true, true);
            GameDataSingleton.GetInstance.IsAudioEnabled = 0;
        }

        // The icons are refreshed after this and read AudioMute, so SwitchOnOffMusic must already
        // have run.
        GameDataSingleton.GetInstance.SaveData();

        //Cambia los sprites de audio dependiendo de el estado de Audio mute de el AudioManager
        SwitchAudioSprites();
    }

    /// <summary>
    /// Does nothing off mobile, while the bridge is disconnected, or before the store has loaded;
    /// no message is shown in those cases.
    /// </summary>
    public void RestorePurchases()
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            if (AlleTro.Bridge.IsConnected && AlleTro.Bridge.IsStoreLoaded)
            {
                AlleTro.Bridge.restorePurchases();
            }
        }
    }

    public void RateUs()
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            UniRate.Instance.RateIfNetworkAvailable();
        }
    }

    /// <summary>
    /// Authenticated players go straight to the leaderboard; others get a Yes/No dialog whose
    /// answer is handled by OnDialogComplete.
    /// </summary>
    public void ShowLeaderBoards()
    {
        if (GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.showLeaderboard(AppEventHandler.LeaderboardId);
        }
        else
        {
            AlleTro.Dialog dialog = AlleTro.Dialog.Create("Leaderboard", "You are not logged in Google Play to see the leaderboards. Do you want to login now?", "Yes", "No");
            dialog.OnComplete += OnDialogComplete;
        }
    }

    /// <summary>
    /// Calls Reset on both drop-downs each time the view is disabled, whichever of them is visible.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();

        dropDownAndroid.Reset();
        dropDownIOS.Reset();
    }

    public override void OnEnable()
    {
        base.OnEnable();

        SwitchAudioSprites();
    }

    /// <summary>
    /// On Yes, clears the connection-attempt counter and sets ShouldShowLeaderboard before
    /// initGameCenterManager is called; No changes nothing.
    /// </summary>
    private void OnDialogComplete(bool result)
    {
        if (result)
        {
            GameDataSingleton.GetInstance.PlayerConnectionAttemps = 0;
            GameDataSingleton.GetInstance.ShouldShowLeaderboard = true;
            AlleTro.Bridge.initGameCenterManager();
        }
    }

    /// <summary>
    /// Shows exactly one of the Android on/off icons: muted shows the off icon.
    /// </summary>
    private void SwitchAudioSprites()
    {
        if (GameDataSingleton.GetInstance.audioManager.AudioMute)
        {
            soundOnSprite_Android.gameObject.SetActive(false);
            soundOffSprite_Android.gameObject.SetActive(true);
        }
        else
        {
            soundOnSprite_Android.gameObject.SetActive(true);
            soundOffSprite_Android.gameObject.SetActive(false);
        }
    }
}
