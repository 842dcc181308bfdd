/*
 * Inspector data for one visual theme: gradient colors for background, clouds, islands and stairs;
 * step and enemy sprites; cloud and island prefabs; menu foreground color; logo choice; and
 * ambient clip.
 */
using UnityEngine;

[System.Serializable]
public class Thematic
{
    public string name;

    public bool instantited;

    [Header("Color de fondo")]
    public Color topBackColor;
    public Color botBackColor;

    public Color cloudsTopColor = Color.yellow;
    public Color cloudsBotColor = Color.blue;
    [Header("Nubes")]
    public bool useNormalClouds;
    public Transform[] clouds;
    /// <summary>
    /// ThematicManager fills this with instantiated copies of the prefabs when it instantiates the
    /// theme; instantited records that this was done.
    /// </summary>
    public Transform[] instClouds;
    public Color islandTopColor = Color.green;
    public Color islandBotColor = Color.grey;
    [Header("Islas")]
    public bool useCityPattern;
    public Transform[] islands;
    public Transform[] instIslands;
    [Header("Escalera")]
    public Color stairTopColor = Color.red;
    public Color stairBotColor = Color.green;
    public Sprite stairStepSprite;
    [Header("Enemigos")]
    public Sprite dynamicEnemy_00;
    public Sprite[] staticEnemies;
    [Header("Fondo para los menus")]
    public Color foregroundColor;
    [Header("¿Usa logo en positivo?")]
    public bool usePosLogo;
    [Header("Environment audio")]
    public AudioClip environmentClip;
}
