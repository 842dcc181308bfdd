/*
 * Drives the surprise-box screen as a two-tap sequence. The first space or click starts the box
 * animation and shows the congratulation labels; AnimHasFinished then shows the continue label,
 * and a later tap closes the box and switches to the score view.
 */
using UnityEngine;

public class SurpriseBoxInput : MonoBehaviour
{
    public Animator giftBoxanimator;
    public UILabel continueLabel;
    public UILabel tapLabel;
    public UILabel congratzLabel_00;
    public UILabel congratzLabel_01;

    private bool isTapped;
    private bool isAnimFinished;
	
    /******************
     * UNITY CALLBACKS*
     ******************/
    void Awake()
    {
        isTapped = false;
        isAnimFinished = false;
        continueLabel.enabled = false;
        tapLabel.enabled = true;
    }

    void Update()
    {
        // Taps during the animation are ignored: once isTapped is set, input is read again only
        // after isAnimFinished becomes true.
        if (!isTapped)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
            {
                isTapped = true;
                tapLabel.enabled = false;
                congratzLabel_00.enabled = true;
                congratzLabel_01.enabled = true;
                giftBoxanimator.SetTrigger("ActiveAnim");
            }
        }
        else if (isAnimFinished)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
            {
                DisableView();
            }
        }
    }

    /******************
     * PUBLIC METHODS *
     ******************/
    public void AnimHasFinished()
    {
        continueLabel.enabled = true;
        isAnimFinished = true;
    }

    public void DisableView()
    {
        giftBoxanimator.SetTrigger("DisableAnim");
        congratzLabel_00.enabled = false;
        congratzLabel_01.enabled = false;
        // Both flags are reset so the sequence starts over from the first tap the next time the
        // screen is shown.
        isTapped = false;
        isAnimFinished = false;
        continueLabel.enabled = false;
        tapLabel.enabled = true;
        ButtonsController.SActiveView(ViewManager.ViewNames.score);
    }
}
