/*
 * Abstract base for a level's gameplay loop; subclasses must implement Next, Action, Start and
 * Update. Awake registers the instance on GameDataSingleton, builds the notifications that
 * subclasses post, finds the GamePlayView and disables the InputController. The base also counts
 * score from onincreasescore notifications. CloseView waits timeToShowScoreView seconds, then
 * posts onloselevel and switches to the current view's next default view.
 */
using UnityEngine;
using System.Collections;

public abstract class GamePlayLogic : MonoBehaviour
{
    public enum LevelState {nogame, countDown, starting, playing, loseGame, pause}
    public LevelState currentLevelState;

    protected float startingTime;
    protected float playingTime;

    protected GamePlayView gamePlayView;
    [Range(0f, 10)]
    public float timeToShowScoreView;
    [Header("Las vistas disponibles para cuando acabe la partida")]
    public ViewManager.ViewNames freeGiftView;
    public ViewManager.ViewNames shopView;

    //Obtenemos los inputs del gameplay (mirar la documentacion de inputController.cs)
    protected InputController inputController;

    //Notification launchers
    protected Notification OnCountDownStarted;
    protected Notification OnStartLevel;
    protected Notification OnLoseLevel;
    protected Notification OnPauseLevel;
    //Highscore notifications
    protected Notification OnHighScoreReached;
    //Indicar si queremos que se resetee la partida completamente. (Instanciar componentes de nuevo).
    protected BoolNotification OnResetGamePlay;

    public abstract LevelState Next ();

    public abstract void Action (LevelState nextState);

    protected abstract void Start ();

    protected abstract void Update ();

    protected GamePlayLogic()
    {

    }
    
	/// <summary>
	/// A subclass that overrides Awake has to call base.Awake, or the notifications stay null and
	/// the score listener is never added.
	/// </summary>
	protected virtual void Awake()
	{
		GameDataSingleton.GetInstance.gameplayLogic = this;

        OnCountDownStarted = new Notification(NotificationTypes.oncountdownstarted);
        OnStartLevel = new Notification(NotificationTypes.onstartlevel);
        OnLoseLevel = new Notification(NotificationTypes.onloselevel);
        OnPauseLevel = new Notification(NotificationTypes.onpauselevel);

        OnHighScoreReached = new Notification(NotificationTypes.onhighscorereached);

        OnResetGamePlay = new BoolNotification(NotificationTypes.onresetgameplay, false);

        NotificationCenter.defaultCenter.addListener(OnIncreaseScore, NotificationTypes.onincreasescore);

        gamePlayView = GameObject.FindObjectOfType<GamePlayView>();
        inputController = this.GetComponent<InputController>();
        // Input starts disabled and stays off until something sets enabled back to true.
        inputController.enabled = false;
	}

    public virtual void DisableLogic()
    {
        this.enabled = false;
    }

    public virtual void EnableLogic()
    {
        this.enabled = true;
    }

    protected void OnIncreaseScore(Notification note)
    {
        // Posts OnHighScoreReached only when the score first reaches one above the stored best:
        // with a best of 12 it fires at 13 and not at 14, as long as BestScore doesn't change
        // during the run.
        currentScore++;

        if(currentScore == GameDataSingleton.GetInstance.BestScore + 1)
        {
            NotificationCenter.defaultCenter.postNotification(OnHighScoreReached);
        }
    }

    protected IEnumerator CloseView()
    {
        // timeSinceLevelLoad is scaled time, so this wait stretches or shrinks with
        // Time.timeScale.
        float time = Time.timeSinceLevelLoad + timeToShowScoreView;

        while(Time.timeSinceLevelLoad < time)
        {
            yield return new WaitForSeconds(0f);
        }

        // Listeners of onloselevel run before the view switch.
        NotificationCenter.defaultCenter.postNotification(OnLoseLevel);
        ButtonsController.SActiveView(ViewManager.CurrentView.nextDefaultView);
    }

    /// <summary>
    /// Anyone can read these values, but only this class and its subclasses can set them; this
    /// class changes only currentScore.
    /// </summary>
    public int currentScore { get; protected set; }

    public int currentCoins { get; protected set; }
}
