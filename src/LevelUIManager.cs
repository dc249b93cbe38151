/*
 * Holds scene references to the level screen's panels, buttons, texts, star images and animators,
 * so other scripts can reach them through the singleton instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelUIManager : Singleton<LevelUIManager> {
    [Header("Panels")]
    public GameObject scorePanel;
    public GameObject pausePanel, levelCompletePanel, gameOverPanel, noLivesPanel, currentLevelPanel;

    [Header("Buttons")]
    public Button hintButton;
    public Button retryButton,
        pauseButton,
        coinContinueButton,
        adDoubleCoinButton;

    [Header("Texts")]
    public Text coinScoreText;
    public Text jumpScoreText,
        worldLevelText,
        heartNum,
        requiredCoinText,
        coinText;

    public Text coinTextAfterWin;
    /// <summary>
    /// LevelManager writes "Level" followed by the level number into currentLevelText.
    /// </summary>
    public Text coinResultText, jumpResultText, currentLevelText;

    [Header("Stars")]
    public GameObject[] starHoles;
    public GameObject[] stars;

    [Header("Animators")]
    public Animator loseHeartAnimation;
    public Animator loseHeartAnimationInGame;
    public GameObject loseHeartAnimationInGameGO;

    /// <summary>
    /// LevelManager's screen-wrap setup toggles these two panels and hooks the confirm button.
    /// </summary>
    [Header("Screen Wrap")]
    public GameObject ScreenWrapPanel;
    public GameObject ScreenWrapArrowsPanel;
    public Button confirmScreenWrapButton;
}
