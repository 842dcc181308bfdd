/*
 * Applies a visual theme chosen by the selected character, with thematicChars mapping the
 * character index to an entry of thematics. Start caches shader property IDs and the stair step
 * renderers, then applies the theme. Each oncharacterselected notification hides the previous
 * theme's objects and applies the new one. Applying a theme instantiates its cloud and island
 * prefabs the first time, places them on the point transforms, and writes gradient colors into
 * shared materials, so every renderer using those materials changes together. It also swaps stair
 * and enemy sprites, the logo, the foreground color and the looping ambient sound.
 */
using UnityEngine;
using System;

public class ThematicManager : MonoBehaviour
{
    [Header("Las tematicas")]
    public Thematic[] thematics;
    /// <summary>
    /// Index into thematics of the theme applied last; DisableBeforeThematic uses it to hide that
    /// theme's objects.
    /// </summary>
    int lastThematic;

    [Header("Puntos de los objetos en el gameplay")]
    public Transform[] cloudPoints;
    public Transform[] islandPoints;
    public Transform[] cityPoints;

    public SpriteRenderer[] stairSteps;

    [Header("El sprite que hace de background")]
    public SpriteRenderer backGround;

    [Space(15)]
    public int[] thematicChars;

    public SpriteRenderer foregroundSprite;

    public UISprite positiveLogo;
    public UISprite negativeLogo;

    StairsController stairsControll;
    private PlaceableObjectPools objectsPool;

    /// <summary>
    /// Shader IDs of _TopColor and _BotColor, set in Start; every color write in SetThematic uses
    /// them.
    /// </summary>
    private int _TopColorID;
    private int _BotColorID;

    /// <summary>
    /// Themes with useNormalClouds share one set of cloud copies in normalClouds, created by the
    /// first such theme to be instantiated.
    /// </summary>
    private bool normalCloudsInstantiated;
    private SpriteRenderer[] normalClouds;

    AudioSource environmentSource;

    void Awake()
    {
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(this.SelectNewCharacter), NotificationTypes.oncharacterselected);

        stairsControll = FindObjectOfType<StairsController>();
        objectsPool = FindObjectOfType<PlaceableObjectPools>();
    }

    // Use this for initialization
    void Start()
    {
        _TopColorID = Shader.PropertyToID("_TopColor");
        _BotColorID = Shader.PropertyToID("_BotColor");

        // Stair renderers must be collected before the first SetThematic, which writes sprites
        // into them.
        GetAllStairSteps();

        SetThematic(thematics[thematicChars[GameDataSingleton.GetInstance.SelectedCharacter]]);
    }

    private void SetThematic(Thematic thematic)
    {
        if (!thematic.instantited)
        {
            InstantiteThematic(thematic);
        }

        for (int i = 0; i < thematic.instIslands.Length; i++)
        {
            thematic.instIslands[i].gameObject.SetActive(true);
        }

        // Each island copy i is parented to point i of the chosen pattern at local zero, so that
        // point array needs at least as many entries as the theme has islands. The parent of the
        // first point is toggled as the whole group.
        if (thematic.useCityPattern)
        {
            for (int i = 0; i < thematic.instIslands.Length; i++)
            {
                thematic.instIslands[i].gameObject.SetActive(true);

                thematic.instIslands[i].SetParent(cityPoints[i]);
                thematic.instIslands[i].localPosition = Vector3.zero;
            }

            cityPoints[0].parent.gameObject.SetActive(true);
            islandPoints[0].parent.gameObject.SetActive(false);
        }
        else
        {
            for (int i = 0; i < thematic.instIslands.Length; i++)
            {
                thematic.instIslands[i].gameObject.SetActive(true);
                thematic.instIslands[i].SetParent(islandPoints[i]);
                thematic.instIslands[i].localPosition = Vector3.zero;
            }

            cityPoints[0].parent.gameObject.SetActive(false);
            islandPoints[0].parent.gameObject.SetActive(true);
        }

        SpriteRenderer spriteRenderer = thematic.instIslands[0].GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            // Writing to sharedMaterial recolors every island that uses the first island's
            // material.
            Material islandMat = spriteRenderer.sharedMaterial;
            islandMat.SetColor(_TopColorID, thematic.islandTopColor);
            islandMat.SetColor(_BotColorID, thematic.islandBotColor);
        }

        for (int i = 0; i < stairSteps.Length; i++)
        {
            stairSteps[i].sprite = thematic.stairStepSprite;
        }

        // Colors go into the first step's shared material, so every step sharing it changes
        // together.
        stairSteps[0].sharedMaterial.SetColor(_TopColorID, thematic.stairTopColor);
        stairSteps[0].sharedMaterial.SetColor(_BotColorID, thematic.stairBotColor);

        backGround.sharedMaterial.SetColor(_TopColorID, thematic.topBackColor);
        backGround.sharedMaterial.SetColor(_BotColorID, thematic.botBackColor);

        // Normal-cloud themes reuse the shared clones and other themes show their own copies;
        // either way, the first cloud's material receives the colors.
        if (thematic.useNormalClouds)
        {
            for (int i = 0; i < normalClouds.Length; i++)
            {
                normalClouds[i].gameObject.SetActive(true);
                normalClouds[i].transform.localPosition = Vector3.zero;
            }

            Material cloudMat = normalClouds[0].sharedMaterial;
            cloudMat.SetColor(_TopColorID, thematic.cloudsTopColor);
            cloudMat.SetColor(_BotColorID, thematic.cloudsBotColor);
            cloudPoints[0].parent.gameObject.SetActive(true);
        }
        else
        {
            for (int i = 0; i < thematic.instClouds.Length; i++)
            {
                thematic.instClouds[i].gameObject.SetActive(true);
                thematic.instClouds[i].transform.localPosition = Vector3.zero;
            }

            Material cloudMat = thematic.instClouds[0].GetComponent<SpriteRenderer>().sharedMaterial;
            cloudMat.SetColor(_TopColorID, thematic.cloudsTopColor);
            cloudMat.SetColor(_BotColorID, thematic.cloudsBotColor);
            cloudPoints[0].parent.gameObject.SetActive(true);
        }

        for (int i = 0; i < objectsPool.dynamicEnemies.Count; i++)
        {
            objectsPool.dynamicEnemies[i].GetComponent<SpriteRenderer>().sprite = thematic.dynamicEnemy_00;
        }

        // Static enemies cycle through the theme's sprites by index modulo their count; for
        // example, 5 enemies and 2 sprites get 0, 1, 0, 1, 0. The array must not be empty while
        // the pool holds static enemies.
        for (int i = 0; i < objectsPool.staticEnemies.Count; i++)
        {
            objectsPool.staticEnemies[i].GetComponent<SpriteRenderer>().sprite = thematic.staticEnemies[i % thematic.staticEnemies.Length];
        }

        foregroundSprite.color = thematic.foregroundColor;

        if (thematic.usePosLogo)
        {
            positiveLogo.enabled = true;
            negativeLogo.enabled = false;
        }
        else
        {
            positiveLogo.enabled = false;
            negativeLogo.enabled = true;
        }

        // The first call gets a source from audioManager.Play and keeps it; later calls swap its
        // clip and restart it after 0.5 seconds.
        if (environmentSource == null)
        {
            environmentSource = GameDataSingleton.GetInstance.audioManager.Play(thematic.environmentClip, Vector3.zero, 0.7f, true);
        }
        else
        {
            environmentSource.clip = thematic.environmentClip;
            environmentSource.PlayDelayed(0.5f);
        }

        // Recorded from the selected character, which matches the applied theme because both
        // callers pass the theme for SelectedCharacter.
        lastThematic = thematicChars[GameDataSingleton.GetInstance.SelectedCharacter];
    }

    /// <summary>
    /// Hides the islands and clouds of the theme in lastThematic, so it must run before SetThematic
    /// overwrites that index. Normal clouds are hidden as the shared set.
    /// </summary>
    private void DisableBeforeThematic()
    {
        for (int i = 0; i < thematics[lastThematic].instIslands.Length; i++)
        {
            thematics[lastThematic].instIslands[i].gameObject.SetActive(false);
        }

        if (thematics[lastThematic].useNormalClouds)
        {
            for (int i = 0; i < normalClouds.Length; i++)
            {
                normalClouds[i].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < thematics[lastThematic].instClouds.Length; i++)
            {
                thematics[lastThematic].instClouds[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs once per theme, guarded by instantited. Clouds are cloned at cloud point i, parented
    /// there and hidden, unless the theme uses normal clouds that already exist; in that case its
    /// own instClouds is left as it is. Islands are cloned at their prefab's position and stay
    /// hidden and unparented until SetThematic places them.
    /// </summary>
    private void InstantiteThematic(Thematic thematic)
    {
        if (thematic.instantited)
        {
            return;
        }

        thematic.instantited = true;

        if (!thematic.useNormalClouds || !normalCloudsInstantiated)
        {
            Array.Resize(ref thematic.instClouds, thematic.clouds.Length);
            for (int i = 0; i < thematic.clouds.Length; i++)
            {
                Transform clone = Instantiate(thematic.clouds[i], cloudPoints[i].transform.position, thematic.clouds[i].rotation);

                thematic.instClouds[i] = clone;
                clone.SetParent(cloudPoints[i]);
                clone.gameObject.SetActive(false);

                // For a normal-cloud theme the clones also become the shared normalClouds
                // renderers.
                if (thematic.useNormalClouds)
                {
                    Array.Resize(ref normalClouds, thematic.clouds.Length);
                    normalClouds[i] = clone.GetComponent<SpriteRenderer>();
                }
            }

            if (thematic.useNormalClouds)
            {
                normalCloudsInstantiated = true;
            }
        }

        Array.Resize(ref thematic.instIslands, thematic.islands.Length);
        for (int i = 0; i < thematic.islands.Length; i++)
        {
            Transform clone = Instantiate(thematic.islands[i], thematic.islands[i].transform.position, thematic.islands[i].rotation);
            thematic.instIslands[i] = clone;
            clone.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the inspector contents of stairSteps with the SpriteRenderer of each step in
    /// StairsController's list, in the same order and count.
    /// </summary>
    private void GetAllStairSteps()
    {
        Array.Resize(ref stairSteps, stairsControll.stairStepsList.Count);

        for (int i = 0; i < stairSteps.Length; i++)
        {
            stairSteps[i] = stairsControll.stairStepsList[i].GetComponent<SpriteRenderer>();
        }
    }

    /// <summary>
    /// Reselecting the current theme just hides and re-shows its objects.
    /// </summary>
    private void SelectNewCharacter(Notification note)
    {
        DisableBeforeThematic();

        SetThematic(thematics[thematicChars[GameDataSingleton.GetInstance.SelectedCharacter]]);
    }
}
