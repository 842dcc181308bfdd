/*
 * Celebrates a new high score: on onhighscorereached, if the current score is at least
 * minScoreToRecord, it plays the position tween, activates and plays each listed particle system,
 * and plays recordScoreSound through the shared AudioManager at the world origin.
 */
using UnityEngine;

public class RecordScoreController : MonoBehaviour
{
	public int minScoreToRecord;
    public AudioClip recordScoreSound;
    public ParticleSystem[] recordScorePSystem;
    public TweenPosition positionTween;
	
    void Awake()
    {
        NotificationCenter.defaultCenter.addListener(OnHighScoreReached, NotificationTypes.onhighscorereached);
    }

    private void OnHighScoreReached(Notification note)
    {
        if (GameDataSingleton.GetInstance.gameplayLogic.currentScore >= minScoreToRecord)
        {
            positionTween.PlayForward();
            
            for (int i = 0; i < recordScorePSystem.Length; i++)
            {
                recordScorePSystem[i].gameObject.SetActive(true);
                recordScorePSystem[i].Play();
            }
            GameDataSingleton.GetInstance.audioManager.Play(recordScoreSound, Vector3.zero);
        }
    }
}
