using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// LoadScene stores the target in static fields and opens the loading screen scene. The instance
/// there loads the target additively, animates the shapes, then merges the two scenes.
/// </summary>
public class LoadingManager : MonoBehaviour {
    [Header("Binding")]
    public static string LoadingScreenSceneName = "Loading Screen"; // no bring of reference, but binded just in case name changes in the future (unlikely).
    static string _sceneNameToLoad = string.Empty;
    /// <summary>
    /// Only one target is set at a time; an empty name or -1 means no target.
    /// </summary>
    static int _sceneIndexToLoad = -1;

    public GameObject[] MaskChunks = new GameObject[NUM_OF_SHAPES];
    public GameObject[] Shapes = new GameObject[NUM_OF_SHAPES];
    public GameObject[] MaskShapes = new GameObject[NUM_OF_SHAPES];
    [Header("Loading Shapes")]
    public GameObject MainCamera;
    public Canvas LoadingCanvas;
    public GameObject BGGroup;
    public GameObject TempBG;

    const int NUM_OF_SHAPES = 4;
    Vector3[] _originalPositions = new Vector3[NUM_OF_SHAPES];
    Vector2 _canvasDimensions = Vector2.zero;

    [Header("Time")]
    public float StartFadeDuration = 0.2f; // how long does it try to fade the image in?
    public float FakeAnimationDuration = 0.5f; // for when loading finished too quickly, what's the length of a simulated loading?
    public float ExitFadeDuration = 0.2f; // how long does it try to fade the image out?
    public float LoadCompleteDelay = 0.5f; // delay before starting the fade after loading is complete
    bool DebugLoad;
    string DebugLoadScene = string.Empty;

    AsyncOperation _asyncOperation;

    public static void LoadScene(string sceneToLoad) {
        // When IsLevelCurrent reports the target, the scene is loaded directly without the loading
        // screen.
        if (Utilities.IsLevelCurrent(sceneToLoad)) {
            SceneManager.LoadScene(sceneToLoad);
        }
        else {
            _sceneNameToLoad = sceneToLoad;
            _sceneIndexToLoad = -1;
            // Raises background loading priority for the upcoming async load.
            Application.backgroundLoadingPriority = ThreadPriority.High;
            if (LoadingScreenSceneName != null) {
                SceneManager.LoadScene(LoadingScreenSceneName);
            }
        }
    }

    public static void LoadScene(int sceneToLoad) {
        if (Utilities.IsLevelCurrent(sceneToLoad)) {
            SceneManager.LoadScene(sceneToLoad);
        }
        else {
            _sceneIndexToLoad = sceneToLoad;
            _sceneNameToLoad = string.Empty;
            Application.backgroundLoadingPriority = ThreadPriority.High;
            if (LoadingScreenSceneName != null) {
                SceneManager.LoadScene(LoadingScreenSceneName);
            }
        }
    }

    void Start() {
        // Original positions are recorded before the first visual update moves the shapes.
        for (int i = 0; i < NUM_OF_SHAPES; i++) {
            _originalPositions[i] = Shapes[i].transform.localPosition;
            MaskChunks[i].SetActive(false);
        }
        // The reference width is used as the offscreen offset for the shapes.
        _canvasDimensions = LoadingCanvas.GetComponent<CanvasScaler>().referenceResolution;
        UpdateLoadingScreenVisual(0f, true);

        if (DebugLoad) {
            _sceneNameToLoad = DebugLoadScene;
        }

        // With no stored target the screen just stays on its first frame.
        if (_sceneNameToLoad != string.Empty || _sceneIndexToLoad != -1 || DebugLoad) {
            StartCoroutine(LoadAsynchronously());
        }
    }

    void UpdateLoadingScreenVisual(float progress, bool goingIn) {
        for (int i = 0; i < NUM_OF_SHAPES; i++) {
            Vector3 originalPos = _originalPositions[i];
            Vector3 sidewaysPos = new Vector3(originalPos.x + _canvasDimensions.x, originalPos.y, originalPos.z);
            // Each of the four shapes uses one quarter of the progress. At 0.6, shapes 0 and 1 are
            // at 1, shape 2 is at 0.4, and shape 3 is at 0.
            float progressForThisShape = Mathf.Clamp(progress - (0.25f * i), 0, 0.25f) * 4;

            // At 0 a shape sits one canvas width to the right; at 1 it is at its original spot.
            Shapes[i].transform.localPosition = new Vector3(LeanTween.easeOutQuart(sidewaysPos.x, originalPos.x, progressForThisShape), originalPos.y, originalPos.z);
            // The masks follow the shapes only while going in, so the shapes slide off the fixed
            // masks on the way out.
            if (goingIn) {
                MaskShapes[i].transform.localPosition = Shapes[i].transform.localPosition;
            }
        }
    }

    /// <summary>
    /// loads scene async and updates UI screen accordingly... need to call after setting values like _sceneNameToLoad in above functions
    /// </summary>
    IEnumerator LoadAsynchronously() {
        //quick hacky bit in case we want to test the loading screen visual and not do the loading at the same time by entering our loading screen straight
        //this can be entered by adding the loading screen scene to the build and calling the function to enter it in the previous scene
        if (DebugLoad && string.IsNullOrEmpty(DebugLoadScene)) {
            while (true) {
                // This value runs from 0 to 1 and starts at 0 when Time.time is 0.
                UpdateLoadingScreenVisual(0.5f + (Mathf.Sin((-Mathf.PI / 2) + Time.time) / 2), true);
                yield return null;
            }
        }

        //################# START ASYNC LOAD ####################//
        Scene nextScene;
        if (_sceneIndexToLoad != -1) {
            // Loaded additively so the loading screen stays on screen during the load.
            _asyncOperation = SceneManager.LoadSceneAsync(_sceneIndexToLoad, LoadSceneMode.Additive);
            nextScene = SceneManager.GetSceneByBuildIndex(_sceneIndexToLoad);
        }
        else if (_sceneNameToLoad != string.Empty) {
            _asyncOperation = SceneManager.LoadSceneAsync(_sceneNameToLoad, LoadSceneMode.Additive);
            nextScene = SceneManager.GetSceneByName(_sceneNameToLoad);
        }
        else {
            Debug.LogError("No scene to load.");
            yield break;
        }

        // While activation is held, Unity stops reporting progress at 0.9.
        _asyncOperation.allowSceneActivation = false; // prevents scene from being automatically activated when load is complete
        yield return new WaitForEndOfFrame();

        //################ KEEP LOADING UNTIL 90% ################//
        if (_asyncOperation.progress == 0.9f) {
            float timer = 0;
            while (timer < FakeAnimationDuration) {
                UpdateLoadingScreenVisual(timer / FakeAnimationDuration, true);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
        }
        else {
            while (_asyncOperation.progress < 0.9f) { // unity cant give us the last 10% precent right away, so we need to wait until the loading is done and give it to the player
                UpdateLoadingScreenVisual(_asyncOperation.progress, true);
                yield return null;
            }
        }

        // Captured before activation, so objects from the new scene are not in the list.
        GameObject[] allLoadingScreenObjects = FindObjectsOfType<GameObject>();


        //################# CHECK FOR COMPLETION #################//
        _asyncOperation.allowSceneActivation = true; // finished loading, allow activation
        UpdateLoadingScreenVisual(1f, true); // make sure the visual is fully loaded in (incase we had to wait for activation above
        for (int i = 0; i < NUM_OF_SHAPES; i++) {
            MaskChunks[i].SetActive(true);
        }
        Destroy(TempBG);

        // Counts progress down from 1 to 0 so the shapes slide back out past the masks.
        float timeCounter = LoadCompleteDelay;
        while (timeCounter > 0) {
            UpdateLoadingScreenVisual(timeCounter / LoadCompleteDelay, false);
            timeCounter -= Time.deltaTime;
            yield return null;
        }

        if (SingletonSerialized<SaveManager>.instance != null) {
            SingletonSerialized<SaveManager>.instance.Save();
        }

        UpdateLoadingScreenVisual(0, false);

        //############### TRANSITION OUT OF SCREEN ###############//
        LTDescr outTween = LeanTween.alphaCanvas(BGGroup.GetComponent<CanvasGroup>(), 0, LoadCompleteDelay);
        outTween.setEaseInCubic();

        // The wait matches the fade duration.
        yield return new WaitForSeconds(LoadCompleteDelay);

        foreach (GameObject loadingScreenObject in allLoadingScreenObjects) {
            // Only loading-screen objects still alive in the active scene are destroyed.
            if (loadingScreenObject != null && loadingScreenObject.scene == SceneManager.GetActiveScene()) {
                Destroy(loadingScreenObject);
            }
        }

        //merges the loading scene into the next scene and makes it active.
        SceneManager.MergeScenes(SceneManager.GetActiveScene(), nextScene);

        // The loading scene has been merged into nextScene, which now becomes the active scene.
        SceneManager.SetActiveScene(nextScene);
    }
}
