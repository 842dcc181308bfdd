/*
 * Drives a shop character carousel. Each frame, any child within thresholdToCenter pixels of the
 * screen's horizontal centre scales toward maxScale, shows its name label and is stored as
 * FocusedCharacter, while every other child shrinks toward minScale and hides its label. Awake
 * collects the children and their CharacterName labels once, so both arrays follow child order.
 * When audioWhenDrag is set, a child passing within thresholdToPlaySound of the centre plays
 * centerCharAudio through the shared AudioManager.
 */
using UnityEngine;

public class ShopCharacter : MonoBehaviour 
{
    public Transform[] characters;
    public UILabel[] charNames;

    public float maxScale;
    public float minScale;
    public float speedScale;
    public float thresholdToCenter;
    public float thresholdToPlaySound;

    [Header("Audio move characters")]
    public bool audioWhenDrag;
    public AudioClip centerCharAudio;
    [Range(0f, 1f)]
    public float centerCharAudioVolume;

    private AudioSource characterMovingSound;
    private int lastFocusedChar;

	void Awake()
	{
        GetAllCharacters();

        GetAllNames();

        lastFocusedChar = 0;
	}

    void Update()
    {
        if (audioWhenDrag)
        {
            PlayMovingSound();
        }
        FocusCharacter();
    }

    private void GetAllCharacters()
    {
        // Inspector contents are discarded: the array is resized to the child count and refilled
        // in child order.
        System.Array.Resize(ref characters, transform.childCount);

        int i = 0;
        foreach(Transform child in transform)
        {
            characters[i] = child;
            i++;
        }
    }

    private void GetAllNames()
    {
        // A character without a direct child named CharacterName leaves a null entry here.
        System.Array.Resize(ref charNames, characters.Length);

        for (int i = 0; i < charNames.Length; i++)
        {
            foreach (Transform child in characters[i])
            {
                if (child.name == "CharacterName")
                {
                    charNames[i] = child.GetComponent<UILabel>();
                }
            }
        }
    }

    private void FocusCharacter()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            Vector3 posInCamera = Camera.main.WorldToScreenPoint(characters[i].position);

            // Screen.width / 2 is integer division, so a screen 1080 wide gives 540, and with
            // thresholdToCenter 50 a child between x 490 and 590 is focused. If several children
            // are inside the band, the last one in the loop sets FocusedCharacter.
            if (Screen.width / 2 - posInCamera.x < thresholdToCenter && Screen.width / 2 - posInCamera.x > -thresholdToCenter)
            {
                // Lerping toward the target scale eases it over several frames instead of
                // snapping.
                characters[i].localScale = Vector3.Lerp(characters[i].localScale, 
                    new Vector3(maxScale, maxScale, maxScale), Time.deltaTime * speedScale);

                GameDataSingleton.GetInstance.FocusedCharacter = i;

                charNames[i].gameObject.SetActive(true);
            }
            else
            {
                characters[i].localScale = Vector3.Lerp(characters[i].localScale, 
                    new Vector3(minScale, minScale, minScale), Time.deltaTime * speedScale);
                charNames[i].gameObject.SetActive(false);
            }
        }
    }

    private void PlayMovingSound()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            Vector3 posInCamera = Camera.main.WorldToScreenPoint(characters[i].position);

            // A sound starts only while none is alive and the child differs from the last one that
            // played. The reference compares equal to null once the sound object is destroyed
            // after its clip ends, which allows the next sound. lastFocusedChar starts at 0, so
            // child 0 stays silent until another child has played.
            if (Screen.width / 2 - posInCamera.x < thresholdToPlaySound && Screen.width / 2 - posInCamera.x > -thresholdToPlaySound 
                && characterMovingSound == null && i != lastFocusedChar)
            {
                lastFocusedChar = i;
                characterMovingSound = GameDataSingleton.GetInstance.audioManager.Play(
                    centerCharAudio, Vector3.zero, centerCharAudioVolume );
            }
        }
    }
}
