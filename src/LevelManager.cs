/*
 * Sets up each level scene and moves between levels. Awake spawns any missing UI, player,
 * background and camera prefabs and raises OnInitializeLevel. Start then copies the current
 * level's entry from levelsData into the stat properties, updates the level label and screen-wrap
 * state, and raises OnSetupLevel. Update adds up play time. LoadNextLevel and ReturnToWorldMap
 * reset the death count on LivesManager before handing a scene to LoadingManager.
 */
using Sirenix.OdinInspector;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : SingletonSerialized<LevelManager> {
    [Title("Data", "Important data to put here before running the game.")]
    public LevelsData levelsData;
    public WorldData worldData;

    [Title("References", "Important references to initialize the game.")]
    [InfoBox("The prefabs below are only being spawned if the current scene doesn't contain one of these prefabs.")]
    [SerializeField] GameObject levelsUIPrefab;
    [SerializeField] GameObject playerPrefab;
    [SerializeField] GameObject backgroundPrefab;
    [SerializeField] GameObject cameraPrefab;

    [Title("Events", "Events that are being called by this script.")]
    public GameEvent OnInitializeLevel;
    public GameEvent OnSetupLevel;

    [FoldoutGroup("Debugging"), InfoBox("Allows to override settings from LevelsData.")]
    public bool debugWrapMode = false;

    [FoldoutGroup("Additional Mechanics"), InfoBox("References to child objects that enables certain mechanics.")]
    public GameObject screenWrapController;

    #region Level Stats
    [FoldoutGroup("Level Stats"), InfoBox("Internal Status of the Level."), DisplayAsString, ShowInInspector]
    public int CurrLevelNum { get; private set; }

    [FoldoutGroup("Level Stats"), DisplayAsString, ShowInInspector] public int CurrLevelIndex { get; private set; }

    [FoldoutGroup("Level Stats"), DisplayAsString, ShowInInspector] public int CurrWorldIndex { get; private set; }

    [FoldoutGroup("Level Stats"), DisplayAsString, ShowInInspector] public bool WrapMode { get; private set; }

    [FoldoutGroup("Level Stats"), DisplayAsString, ShowInInspector] public float TimeTaken { get; private set; }
    #endregion

    #region Unity's Built-in Methods
    /// <summary>
    /// Init runs here in Awake so that a LevelUIManager it spawns exists before SetupLevel, called
    /// from Start, writes to its level text.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        Init();
        if (OnInitializeLevel != null) {
            OnInitializeLevel.Invoke();
        }
    }
    void Start() {
        SetupLevel();
        if (OnSetupLevel != null) {
            OnSetupLevel.Invoke();
        }
    }

    void Update() {
        // Uses scaled delta time, so time spent with Time.timeScale at 0 is not counted;
        // SetupLevel resets the total to 0.
        TimeTaken += Time.deltaTime;
    }
    #endregion

    /// <summary>
    /// Initilize all data needed for this level. Is loyal to personal opinion on order of control, so can be much different in someone else's code (and different is OK).
    /// </summary>
    void Init() {
        if (LevelUIManager.instance == null && levelsUIPrefab != null) {
            Instantiate(levelsUIPrefab);
        }
        if (PlayerController.instance == null) {
            Instantiate(playerPrefab);
        }
        if (LevelBackgroundController.instance == null && backgroundPrefab != null) {
            Instantiate(backgroundPrefab);
        }
        if (CameraController.instance == null && cameraPrefab != null) {
            Instantiate(cameraPrefab);
        }
    }

    /// <summary>
    /// Calcually setup for the current level in UI environment by using levelsData's current values.
    /// </summary>
    void SetupLevel() {
        // Takes the first entry that Utilities.IsLevelCurrent accepts; if no entry matches, the
        // stats keep their earlier values.
        for (int i = 0; i < levelsData.levels.Count; i++) {
            if (Utilities.IsLevelCurrent(levelsData.levels[i])) {
                CurrLevelNum = levelsData.levels[i].levelNum;
                CurrWorldIndex = levelsData.levels[i].worldIndex;
                // The index is one less than the level number, e.g. level 3 gives index 2.
                CurrLevelIndex = CurrLevelNum - 1;
                WrapMode = levelsData.levels[i].useScreenWrapping;
                break;
            }
        }

        LevelUIManager.instance.currentLevelText.text = "Level " + CurrLevelNum;

        // The debug toggle can only turn wrapping on, never off.
        if (debugWrapMode) {
            WrapMode = true;
        }
        screenWrapController.SetActive(WrapMode);
        // OnDrawGizmos also calls SetupLevel in edit mode, so the tutorial UI and the save-data
        // checks are kept to play mode.
        if (Application.isPlaying) {
            SetupWrapMode();
        }

        //reset stats
        TimeTaken = 0;
    }

    public void LoadNextLevel() {
        SingletonSerialized<LivesManager>.instance.deathCount = 0;

        // Loads scene index 1, the same scene ReturnToWorldMap loads, after level 2 on first open
        // or after any level number divisible by 8, e.g. level 16. The first-open flag is cleared,
        // so on later runs level 2 leads on to the next level.
        if ((CurrLevelNum == 2 && SingletonSerialized<SaveManager>.instance.saveData.firstTimeOpen) || CurrLevelNum % 8 == 0) {
            SingletonSerialized<SaveManager>.instance.saveData.firstTimeOpen = false;
            LoadingManager.LoadScene(1);
        }
        else {
            // CurrLevelIndex + 1 equals the current level number, so on level 3 this reads
            // levels[3]; the list must be ordered by level number for that entry to be level 4.
            int nextLevel = SingletonSerialized<LevelManager>.instance.CurrLevelIndex + 1;
            LoadingManager.LoadScene(SingletonSerialized<LevelManager>.instance.levelsData.levels[nextLevel].levelName);
        }
    }

    public void ReturnToWorldMap() {
        //Quits Level
        if ((SingletonSerialized<PlayerController>.instance.currentPolygon.tag != "Current Polygon" || SingletonSerialized<ScoringManager>.instance.jumpCount > 0) && !SingletonSerialized<ScoringManager>.instance.isWin) {
            SingletonSerialized<LivesManager>.instance.ChangeCurrentLives(-1);
            Singleton<AnalyticsManager>.instance.LevelLifeUsed(1, "give_up");
        }

        //Analytics Ends the level attempt as Give up.
        if (!SingletonSerialized<ScoringManager>.instance.isWin) {
            // The reported level number is the index plus one.
            Singleton<AnalyticsManager>.instance.LevelGiveUp(
SingletonSerialized<LevelManager>.instance.CurrWorldIndex,
SingletonSerialized<LevelManager>.instance.CurrLevelIndex + 1,
SingletonSerialized<LivesManager>.instance.deathCount,
SingletonSerialized<LevelManager>.instance.TimeTaken);
        }

        SingletonSerialized<LivesManager>.instance.deathCount = 0;
        LoadingManager.LoadScene(1);
    }

    void SetupWrapMode() {
        // On the first wrap level the explanation panel is shown and the arrows stay hidden until
        // the confirm button is pressed; on later wrap levels the arrows panel is left as it is.
        if (SingletonSerialized<SaveManager>.instance.saveData.firstScreenWrap && WrapMode) {
            LevelUIManager.instance.confirmScreenWrapButton.onClick.AddListener(ConfirmScreenWrap);
            LevelUIManager.instance.ScreenWrapPanel.SetActive(true);
            LevelUIManager.instance.ScreenWrapArrowsPanel.SetActive(false);
        }
        if (!WrapMode) {
            LevelUIManager.instance.ScreenWrapArrowsPanel.SetActive(false);
        }
    }
    void ConfirmScreenWrap() {
        // Clearing the flag stops the panel from showing on later wrap levels; the arrows appear
        // 0.3 seconds after confirming.
        SingletonSerialized<SaveManager>.instance.saveData.firstScreenWrap = false;
        StartCoroutine(ScreenWrapPanelRoutine());
    }
    IEnumerator ScreenWrapPanelRoutine() {
        yield return new WaitForSeconds(0.3f);
        LevelUIManager.instance.ScreenWrapArrowsPanel.SetActive(true);
    }

    #region OnDrawGizmo
    void OnDrawGizmos() {
        if (!Application.isPlaying) {
            SetupLevel();
        }
        
    }
    #endregion
}
