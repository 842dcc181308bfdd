/*
 * Main menu that shows the coin total on each enable, asks for confirmation before quitting on
 * Escape, and shares a randomly chosen message.
 */
using UnityEngine;

public class MainMenuView : View
{
    public string[] mediaMessage;

    public UILabel currentCoins;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            AlleTro.Dialog quitDialog = AlleTro.Dialog.Create("Quit", "Are you sure you want to quit app?", "Yes", "No");
            quitDialog.OnComplete += OnQuitDialogComplete;
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();

        currentCoins.text = GameDataSingleton.GetInstance.TotalCoins.ToString();
    }

    private void OnQuitDialogComplete(bool result)
    {
        if (result == true)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so any entry can be picked; the array must
    /// not be empty.
    /// </summary>
    public void ShareMedia()
    {
        AlleTro.Bridge.startShareIntent("", mediaMessage[Random.Range(0, mediaMessage.Length)]);
    }
}
