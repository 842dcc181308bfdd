/*
 * Gameplay screen that clears its score labels when hidden, turns the GamePlayLogic off or on as
 * it is shown, and runs a short input tutorial during the first games of a session. The tutorial
 * listens for oninputdone notifications carrying a direction vector: a tap arrives as
 * Vector3.zero, slides as Vector3.left or Vector3.right. A state machine in
 * DisablePressToPlayLabel moves tutSprites from the tap hint to the slide hints and then hides
 * them. The listener is added in OnEnable only while the tutorial applies, and OnDisable removes
 * it every time.
 */
using UnityEngine;

public class GamePlayView : View
{
    [Header("Propiedades de GamePlay View")]
    public GamePlayLogic gamePlayLogic;

    [Header("GUI Labels")]
    public UILabel scorePoint;
    public UILabel coinsPicked;

    /// <summary>
    /// Number of games per session that still show the tutorial; compared with GamesPlayedSession.
    /// </summary>
    public int numberOfTimesTut;
    public TutState tutorialState;
    /// <summary>
    /// Tutorial hints: index 0 is the tap hint, while 1 and 2 are the slide hints. At least three
    /// entries are needed whenever the tutorial runs.
    /// </summary>
    public GameObject[] tutSprites;
    /// <summary>
    /// Taps needed before the tap hint gives way to a slide hint; 0 and 1 both advance on the first
    /// tap.
    /// </summary>
    public int tapsToQuit;

    int numberOfTaps;

    /// <summary>
    /// True until the first OnEnable, so the first showing keeps the logic disabled.
    /// </summary>
    bool firstTimeActivate;

    public enum TutState
    {
        Click,
        SlideRight,
        SlideLeft
    }

    protected override void Awake()
    {
        base.Awake();

        firstTimeActivate = true;
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        if (gamePlayLogic == null)
        {
            Debug.LogWarning("There is no GamePlayLogic component attached here...");
        }
    }

    /// <summary>
    /// Removes the listener even when this enable never added it.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();

        scorePoint.text = string.Empty;
        coinsPicked.text = string.Empty;

        if (gamePlayLogic != null)
        {
            gamePlayLogic.DisableLogic();
        }

        NotificationCenter.defaultCenter.removeListener(new OnNotificationDelegate(this.DisablePressToPlayLabel), NotificationTypes.oninputdone);
    }

    public override void OnEnable()
    {
        base.OnEnable();

        if (gamePlayLogic != null)
        {
            // The first enable leaves the logic disabled; every later enable starts it.
            if (firstTimeActivate)
            {
                gamePlayLogic.DisableLogic();
                firstTimeActivate = false;
            }
            else
            {
                gamePlayLogic.EnableLogic();
            }
        }

        // The tutorial runs while fewer than numberOfTimesTut games have been played this session;
        // with 2, it shows while GamesPlayedSession is 0 or 1. It starts in the Click state with
        // only the tap hint visible and the counter reset.
        if (GameDataSingleton.GetInstance.GamesPlayedSession < numberOfTimesTut)
        {
            NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(this.DisablePressToPlayLabel), NotificationTypes.oninputdone);
            tutSprites[0].SetActive(true);
            for (int i = 1; i < tutSprites.Length; i++)
            {
                tutSprites[i].SetActive(false);
            }
            numberOfTaps = 0;
            tutorialState = TutState.Click;
        }
        else
        {
            for (int i = 0; i < tutSprites.Length; i++)
            {
                tutSprites[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Advances the tutorial by one input notification, which must be a Vector3Notification. Inputs
    /// that don't match the current state are ignored.
    /// </summary>
    private void DisablePressToPlayLabel(Notification note)
    {
        Vector3 side = ((Vector3Notification)note).varVector3;

        switch (tutorialState)
        {
            case TutState.Click:

                if (side.Equals(Vector3.zero))
                {
                    numberOfTaps++;
                    // After tapsToQuit taps the hint depends on the character's side. On the left
                    // it shows sprite 2 and waits for a right slide (SlideLeft); otherwise it
                    // shows sprite 1 and waits for a left slide.
                    if (numberOfTaps >= tapsToQuit)
                    {
                        tutSprites[0].SetActive(false);
                        if (GameDataSingleton.GetInstance.Character.GetComponent<CharController>().isOnLeft)
                        {
                            numberOfTaps = 0;
                            tutSprites[2].SetActive(true);
                            tutorialState = TutState.SlideLeft;
                        }
                        else
                        {
                            numberOfTaps = 0;
                            tutSprites[1].SetActive(true);
                            tutorialState = TutState.SlideRight;
                        }
                    }
                }

                break;

            case TutState.SlideLeft:

                if (side.Equals(Vector3.right))
                {
                    // The counter was reset to 0 on leaving Click, so the first slide (count 1)
                    // swaps to the other hint and the second (count 2) hides both. Later slides
                    // keep alternating states with the hints hidden. For example, starting on the
                    // left, a right slide shows sprite 1 and the following left slide hides
                    // everything.
                    numberOfTaps++;
                    if (numberOfTaps < 2)
                    {
                        tutSprites[2].SetActive(false);
                        tutSprites[1].SetActive(true);
                    }
                    else
                    {
                        tutSprites[2].SetActive(false);
                        tutSprites[1].SetActive(false);
                    }

                    tutorialState = TutState.SlideRight;
                }

                break;

            case TutState.SlideRight:

                if (side.Equals(Vector3.left))
                {
                    numberOfTaps++;

                    if (numberOfTaps < 2)
                    {
                        tutSprites[2].SetActive(true);
                        tutSprites[1].SetActive(false);
                    }
                    else
                    {
                        tutSprites[2].SetActive(false);
                        tutSprites[1].SetActive(false);
                    }

                    tutorialState = TutState.SlideLeft;
                }

                break;

            default:
                break;
        }
    }
}
