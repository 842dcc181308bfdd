using UnityEngine;

/// <summary>
/// The type of GamePlayScreen.screenBounds; the scripts use none of its members.
/// </summary>
[System.Serializable]
public class ScreenBounds {
}
