using UnityEngine;
using System.Collections;

/// <summary>
/// Options menu that plays icon tweens forward to open and in reverse order to close.
/// </summary>
public class DropDown : MonoBehaviour
{
    private bool isActived;
    private bool canClick;
    public TweenRotation optionIcon;
    public TweenScale[] optionsIcons;
    private int totalIcons;

    [Header("¿Debemos desactivar el icono de opciones?")]
    public bool hideToolIcon;
    public GameObject toolIcon;

    void Awake()
    {
        isActived = false;
        canClick = true;

        totalIcons = optionsIcons.Length;
    }

    public void OnOptionsClicked()
    {
        if (canClick == true)
        {
            // Stops a half-finished open or close so only one sequence drives the tweens.
            StopAllCoroutines();

            isActived = !isActived;

            if (isActived == true)
            {
                StartCoroutine(EnableIcons());
            }
            else
            {
                StartCoroutine(DisableIcons());
            }

            // The tool icon is hidden on every click, both opening and closing; only Reset shows
            // it again.
            if (hideToolIcon == true)
            {
                toolIcon.SetActive(false);
            }
        }
    }

    IEnumerator EnableIcons()
    {
		// Do not let the player click on the drop down while playing the animation
        canClick = false;

		// Play current options icon animation
        optionIcon.PlayForward();

		// Play the next animations depending on the number of icons
        for (int i = 0; i < totalIcons; i++)
        {
            optionsIcons[i].PlayForward();
            // A zero-second wait still yields one frame, so the icons start one frame apart.
            yield return new WaitForSeconds(0.0f);//DELAY BETWEEN ANIMATIONS
        }		

      	// When we have stopped the animations let us to click again
      	canClick = true;
    }

    IEnumerator DisableIcons()
    {
		// Do not let the player click on the drop down while playing the animation
      	canClick = false;

      	// Play all the icons with the inverse order of activation
        for (int i = totalIcons; i > 0; i--)
        {
            // Indices run from totalIcons-1 down to 0, so the last icon to open is the first to
            // close.
            optionsIcons[i-1].PlayReverse();
            yield return new WaitForSeconds(0.02f);//DELAY BETWEEN ANIMATIONS
        }

        optionIcon.PlayReverse();

      	// When we have stopped the animations let us to click again
        canClick = true;
    }

    /// <summary>
    /// Snaps the icons back without animating, and does so only when the menu is open.
    /// </summary>
    public void Reset()
    {
        StopAllCoroutines();
        canClick = true;

        if (isActived == true)
        {
            isActived = false;

            for (int i = totalIcons; i > 0; i--)
            {
                optionsIcons[i-1].ResetToBeginning();
            }

            if (hideToolIcon == true)
            {
                toolIcon.SetActive(true);
            }
        }
    }
}
