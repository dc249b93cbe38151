// Jobs G9–G13: sound, colours, button and camera helpers, goal conditions, editor previews.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Exercises the helpers around play: mute and level-based music pitch, the colour-swap texture and
/// slow-motion darkening, canvas, camera and sorting binding, eye tracking, goal condition
/// comparisons, and the OnDrawGizmos previews that set up a level while the engine is not playing.
/// Most tests boot a level and drive it by timed leaps; the condition test needs no scene at all.
/// </summary>
public class HelperTests : GameTest
{
    [Fact]
    public void MuteSilencesTheGameAndSoundsAndPitchFollowTheLevel()
    {
        Start("World Map");
        Click("Mute Button");
        Assert.False(Find("Unmuted Image").GetComponent<Image>().enabled);
        Assert.True(AudioManager.instance.musicSource.mute && AudioManager.instance.sfxSource.mute);
        Click("Unmute Button");
        Assert.True(Find("Unmuted Image").GetComponent<Image>().enabled);
        Assert.False(AudioManager.instance.musicSource.mute || AudioManager.instance.sfxSource.mute);

        Click("Level 2 Button");
        // Waits up to 10 s for the level's managers to exist and its coin text to read 0/2, so the
        // pitch is read in the level and not on the map.
        RunUntil(() => LevelManager.instance != null && LevelUIManager.instance.coinScoreText.text == "0/2", 10f);
        Run(0.2f);
        // Level 2 pitch: 0.6 + 0.4 / 8 × 2 = 0.7, the same rule that the level-start test checks
        // for level 3.
        Assert.Equal(0.7f, AudioManager.instance.musicSource.pitch, 3);
        LeapWhen(TopMiddle);
        RunUntil(() => LevelUIManager.instance.coinScoreText.text == "1/2");
        Assert.Equal("collectible", AudioManager.instance.sfxSource.lastPlayedClip.name);
        RunUntil(() => !Snake.isJumping);
        LeapWhen(p => p.y > 2.99f && p.x > -0.3f && p.x < 0f);
        RunUntil(() => ScoringManager.instance.isWin);
        Run(0.05f);
        // A win sets the music pitch back to 1 within 0.05 s.
        Assert.Equal(1f, AudioManager.instance.musicSource.pitch);
    }

    [Fact]
    public void ColourSwapperRecoloursTheSpriteAndSlowMotionDarkens()
    {
        Start("Level 2");
        Run(0.1f);
        SpriteRenderer art = Find("Polygon A").GetComponent<SpriteRenderer>();
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        art.GetPropertyBlock(block);
        Color[] pixels = ((Texture2D)block.GetTexture("_MainTex")).GetPixels();
        WorldClass world = Scenes.worldData.worlds[0];
        // The swap texture's first five pixels are the world's main, middle and contrast colours,
        // then white and fully transparent.
        Assert.Equal(new[] { world.mainColor, world.middleColor, world.contrastColor, Color.white, new Color(0, 0, 0, 0) }, pixels.Take(5));

        Image darkener = LevelBackgroundController.instance.BGDarkener;
        Assert.Equal(0f, darkener.color.a);
        Click("Slow Motion On");
        // The darkener reaches alpha 0.5, and later 0, within 0.2 s of each slow-motion click.
        Run(0.2f);
        Assert.Equal(0.5f, darkener.color.a);
        Click("Slow Motion Off");
        Run(0.2f);
        Assert.Equal(0f, darkener.color.a);
    }

    [Fact]
    public void HelpersBindButtonsCameraSortingEyesAndListener()
    {
        Start("Level 2", save => save.currency.collectables = 100);
        Run(0.1f);
        LevelUIManager ui = LevelUIManager.instance;
        // Clicks on the hint button's pixels with alpha below 0.1 do not hit it.
        Assert.Equal(0.1f, ui.hintButton.GetComponent<Image>().alphaHitTestMinimumThreshold);
        Canvas canvas = Find("Canvas").GetComponent<Canvas>();
        Assert.Same(Camera.main, canvas.worldCamera);
        Assert.Equal(10f, Camera.main.orthographicSize);
        TrailRenderer trail = Snake.trailGO.GetComponent<TrailRenderer>();
        Assert.Equal(20, trail.sortingOrder);
        Assert.Equal("Gameplay", trail.sortingLayerName);
        // Exactly one audio listener exists in the scene, and it is not on the main camera.
        Assert.Single(Object.FindObjectsOfType<AudioListener>());
        Assert.Null(Camera.main.GetComponent<AudioListener>());
        Transform eye = Find("Polygon B").transform.Find("Eyes/Eye");
        // The eye's local position is 0.2 units along the direction from (0, 2, 0) to the snake.
        Vector3 look = Vector3.Normalize(Snake.transform.position - new Vector3(0, 2, 0)) * 0.2f;
        Assert.Equal(look, eye.localPosition);

        // Under a moved parent the shake still starts and ends where the camera stood.
        Transform rig = new GameObject("Camera Rig").transform;
        rig.position = Vector3.up;
        Camera.main.transform.SetParent(rig, true);
        LeapWhen(p => p.x > 0.99f && p.y < -3.9f);
        RunUntil(() => Snake.isDead);
        // During the death shake the camera is away from (0, 0, -10); 0.8 s later it is back
        // there, despite the raised rig.
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        Run(0.8f);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        Click("Continue Coins Button");
        // A coin continue costs 50, so 100 becomes 50.
        Assert.Equal(50, Save.currency.collectables);
        Assert.False(ui.gameOverPanel.activeSelf);
        Assert.True(ui.retryButton.gameObject.activeSelf);
        // Reopens the panel and hides retry before each button, so both the ad continue and
        // closing the ad are seen to close the panel and bring retry back.
        foreach (string button in new[] { "Continue Ad Button", "Close Ad Button" })
        {
            ui.gameOverPanel.SetActive(true);
            ui.retryButton.gameObject.SetActive(false);
            Click(button);
            Assert.False(ui.gameOverPanel.activeSelf);
            Assert.True(ui.retryButton.gameObject.activeSelf);
        }

        ui.levelCompletePanel.SetActive(true);
        Assert.False(ui.scorePanel.activeSelf);
        // Next Level does not leave at once: the scene is still Level 2 right after the click, and
        // the loading screen 0.3 s later.
        Click("Next Level Button");
        Assert.Equal("Level 2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Run(0.3f);
        Assert.Equal("Loading Screen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ConditionsCompareCollectablesExactlyJumpsReachedAndTimersStrictlyOver()
    {
        Condition collect = new Condition(ConditionTypes.Collectable, collectableGoal: 3);
        Assert.True(collect.CompareCondition(ConditionTypes.Collectable, collectableGoal: 3));
        Assert.False(collect.CompareCondition(ConditionTypes.Collectable, collectableGoal: 4));
        Condition jump = new Condition(ConditionTypes.Jump, jumpGoal: 2);
        Assert.True(jump.CompareCondition(ConditionTypes.Jump, jumpGoal: 2));
        // Jump goals are met at or above the goal, collectables only at an exact match, and the
        // timer only strictly past 1:30.
        Assert.True(jump.CompareCondition(ConditionTypes.Jump, jumpGoal: 3));
        Assert.False(jump.CompareCondition(ConditionTypes.Jump, jumpGoal: 1));
        Condition timer = new Condition(ConditionTypes.Timer, timerMinGoal: 1, timerSecGoal: 30);
        Assert.True(timer.CompareCondition(ConditionTypes.Timer, timerMinGoal: 1, timerSecGoal: 31));
        Assert.False(timer.CompareCondition(ConditionTypes.Timer, timerMinGoal: 1, timerSecGoal: 30));
    }

    [Fact]
    public void EditorPreviewsSetUpTheLevelWithoutPlaying()
    {
        // With play off, each SendMessage below acts as an editor redraw, and the assertions show
        // what each preview applies.
        EngineHost.IsPlaying = false;
        Start("Level 3");
        LevelManager level = LevelManager.instance;
        level.debugWrapMode = false;
        // Index 2 is Level 3's entry. Its wrap flag turns the wrap controller off, and its jump
        // goal is copied into scoring.
        Scenes.levelsData.levels[2].useScreenWrapping = false;
        Scenes.levelsData.levels[2].jumpsGoal = 5;
        level.gameObject.SendMessage("OnDrawGizmos");
        Assert.False(level.screenWrapController.activeSelf);
        level.gameObject.SendMessage("OnDrawGizmosSelected");
        Assert.Equal(5, ScoringManager.instance.jumpGoal);

        // A scaler on an object named GameObject renames it CameraScaler and applies its manual
        // orthographic size to the main camera.
        CameraScaler scaler = new GameObject("GameObject").AddComponent<CameraScaler>();
        scaler.manualOrthographicSize = 12f;
        scaler.gameObject.SendMessage("OnDrawGizmos");
        Assert.Equal(12f, Camera.main.orthographicSize);
        Assert.Equal("CameraScaler", scaler.name);

        GemGoal goal = Object.FindObjectOfType<GemGoal>();
        // A goal with no sprite is given the world's gem icon.
        goal.spriteRenderer.sprite = null;
        goal.gameObject.SendMessage("OnDrawGizmos");
        Assert.Same(Scenes.worldData.worlds[0].gemIcon, goal.spriteRenderer.sprite);

        GameObject added = new GameObject("GameObject");
        added.AddComponent<HintPowerUp>();
        added.SendMessage("OnDrawGizmos");
        Assert.Equal("Hint Power Up", added.name);
        GameObject canvas = new GameObject("Canvas 2");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<AssignCameraToCanvas>();
        canvas.SendMessage("OnDrawGizmos");
        Assert.Same(Camera.main, canvas.GetComponent<Canvas>().worldCamera);

        // A polygon pushed to z = 3 is put back at z = 0.
        PolygonController polygon = Snake.currentPolygon.GetComponent<PolygonController>();
        polygon.transform.position += new Vector3(0, 0, 3);
        polygon.gameObject.SendMessage("OnDrawGizmos");
        Assert.Equal(0f, polygon.transform.position.z);
    }
}
