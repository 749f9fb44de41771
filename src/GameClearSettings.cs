/*
 * Declares two serializable Inspector setting groups. GameClearSettings holds two sound clips, the
 * game clear and level clear panels, a panel position, the next stage and menu buttons, and the
 * scene index used for the menu. Loading holds a fade image, a loading screen object, progress
 * text, a fade speed of 0.5 by default, and a flag for showing the loading screen.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class GameClearSettings
{
    // audio effect settings
    public AudioClip gameOverSfx;
    public AudioClip clickSfx;

    // panels
    public RectTransform gameClearPanel;
    public RectTransform levelClearPanel;

    public Vector2 normalPosition;

    // buttons
    public UnityEngine.UI.Button nextStageButton;

    public UnityEngine.UI.Button menuButton;

    // scene index for menu
    public int menuSceneIndex;

}

// Loading setting class for game loading
[Serializable]
public class Loading
{
    [Tooltip ("Fade out image, usually its a fullscreen image")]
    public Image fadeOutImage;

    [Tooltip ("Loading screen object, usually it is a background image")]
    public GameObject LoadingScreen;

    [Tooltip ("UI text for displaying loading progress")]
    public Text loadingProgress;

    [Tooltip ("Fade out speed")]
    public float fadeSpeed = 0.5f;

    [Tooltip ("Show loading screen or not")]
    public bool drawLoadingscreen = true;
}
