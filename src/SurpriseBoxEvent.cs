/*
 * Turns calls timed along the surprise-box animation into effects: it shows and plays two confetti
 * particle systems, plays two clips, asks the view to add coins, and tells the input script when
 * the animation is over.
 */
using UnityEngine;

public class SurpriseBoxEvent : MonoBehaviour {

    public SurpriseBoxInput input;
    public SurpriseBoxView view;

    [Header("Particle Systems")]
    public ParticleSystem confettiPSystem;
    public ParticleSystem snowConfettiPSystem;

    [Header("Audio clips")]
    public AudioClip openBoxAClip;
    public AudioClip labelsAClip;


    /*****************
     * ANIM CALLBACKS*
     *****************/
    public void OnBoxOpen()
    {
        confettiPSystem.gameObject.SetActive(true);
        confettiPSystem.Play();
    }

    public void LaunchSnowConfetti()
    {
        snowConfettiPSystem.gameObject.SetActive(true);
        snowConfettiPSystem.Play();
    }

    public void FinishEvent()
    {
        // Lets SurpriseBoxInput accept the tap that closes the screen.
        input.AnimHasFinished();
    }

    public void AddCoins()
    {
        view.AddCoins();
    }

    public void OnInitAnim()
    {
        // Resets both systems at the start of the animation; stopping with children and clearing
        // removes snow particles left from an earlier run.
        confettiPSystem.gameObject.SetActive(false);
        snowConfettiPSystem.gameObject.SetActive(false);
        snowConfettiPSystem.Stop(true);
        snowConfettiPSystem.Clear();
    }

    /*
     * AUDIO PLAY
     */

    public void PlayOpenBoxClip()
    {
        GameDataSingleton.GetInstance.audioManager.Play(openBoxAClip, Vector2.zero, false);
    }

    public void PlayLabelsClip()
    {
        GameDataSingleton.GetInstance.audioManager.Play(labelsAClip, Vector2.zero, false);
    }
}
