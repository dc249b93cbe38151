// Jobs across scenes (G5–G8): boot routing, the Loading Screen, the World Map with its tutorial, the credits.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneFlowTests : GameTest
{
    /// <summary>
    /// Read again on every access, so each check sees whichever scene is active at that moment.
    /// </summary>
    static string Active { get { return SceneManager.GetActiveScene().name; } }

    [Fact]
    public void BootSendsAFirstTimePlayerToTheTutorialAndAReturningOneToTheWorldMap()
    {
        // With no scene named, boot routing decides: the default save has firstTimeOpen set, so
        // Level 1 opens, while clearing the flag leads to the World Map.
        Start(null);
        Assert.Equal("Level 1", Active);

        EngineHost.Reset();
        Start(null, save => save.firstTimeOpen = false);
        Assert.Equal("World Map", Active);
    }

    [Fact]
    public void TheNextLevelLoadsThroughTheLoadingScreenAndAReloadSkipsIt()
    {
        Start("Level 1");
        LevelManager.instance.LoadNextLevel();
        EngineHost.Step();
        Assert.Equal("Loading Screen", Active);
        Transform shape = Find("Shape 1").transform;
        CanvasGroup group = Find("BG Group").GetComponent<CanvasGroup>();
        // Deleting the file here means its later presence proves the Loading Screen wrote a save.
        File.Delete(GLOBALS.PATH_SAVE_DATA);

        List<float> shapeX = new List<float>();
        bool additive = false, fading = false, saved = false;
        RunUntil(() =>
        {
            shapeX.Add(shape == null ? float.NaN : shape.localPosition.x);
            additive |= Active == "Loading Screen" && SceneManager.GetSceneByName("Level 2").isLoaded;
            // saved is judged only on the first frame the background drops below full alpha, so
            // the file must already exist before the fade begins.
            if (group != null && group.alpha < 1f)
            {
                saved |= !fading && File.Exists(GLOBALS.PATH_SAVE_DATA);
                fading = true;
            }
            return Active == "Level 2";
        });

        // The second sample puts the shape at x 1080; later ones pass between 1080 and 0 and reach
        // 0 somewhere in samples 2 to 11.
        Assert.Equal(1080f, shapeX[1]);
        Assert.Contains(shapeX, x => x > 0f && x < 1080f);
        Assert.Contains(0f, shapeX.GetRange(2, 10));
        Assert.True(additive);
        Assert.True(fading);
        Assert.True(saved);
        Assert.Null(Find("Loading Manager"));
        Assert.Null(Find("Loading Camera"));
        Assert.Equal(2, LevelManager.instance.CurrLevelNum);
        Assert.Equal("Level 2", LevelUIManager.instance.currentLevelText.text);

        // Loading the scene that is already active skips the Loading Screen: one step later Level
        // 2 is active again with a new LevelManager.
        LevelManager before = LevelManager.instance;
        LoadingManager.LoadScene(SceneManager.GetSceneByName("Level 2").buildIndex);
        EngineHost.Step();
        Assert.Equal("Level 2", Active);
        Assert.NotSame(before, LevelManager.instance);
    }

    [Fact]
    public void TheMapSnakeJumpsToTheChosenLevelAndLoadsItOnLanding()
    {
        // With one starred level the snake ends up within 1.2 units of Map Level 2 after a second
        // and is still moving 0.1 seconds later.
        Start("World Map", save => save.levelStars[0] = 1);
        Transform snake = MapPlayerController.instance.transform;
        GameObject map2 = Find("Map Level 2");
        Run(1f);
        Assert.True(Vector2.Distance(snake.position, map2.transform.position) < 1.2f);
        Vector3 before = snake.position;
        Run(0.1f);
        Assert.NotEqual(before, snake.position);

        Click("Level 1 Button");
        GameObject map1 = Find("Map Level 1");
        // Landing means the snake's current polygon is Map Level 1 and it sits exactly on that
        // polygon's corner 1.
        RunUntil(() => MapPlayerController.instance.currentPolygon == map1 && snake.position == map1.GetComponent<PolygonController>().corners[1].transform.position);
        // The switch to the Loading Screen comes between 0.15 and 0.25 seconds after landing.
        Run(0.15f);
        Assert.Equal("World Map", Active);
        Run(0.1f);
        Assert.Equal("Loading Screen", Active);
        RunUntil(() => Active == "Level 1");
        Assert.Equal(1, LevelManager.instance.CurrLevelNum);
    }

    [Fact]
    public void AtLevelThreeTheMapTutorialShowsAfterItsDelayAndATapPressesLevelThree()
    {
        // Two starred levels make level three next; the overlay is still hidden at 0.9 seconds,
        // and until it shows the touch area takes no click.
        Start("World Map", save => { save.levelStars[0] = 1; save.levelStars[1] = 1; });
        TutorialManager tutorial = TutorialManager.instance;
        Run(0.9f);
        Assert.False(tutorial.backgroundBlockGroup.activeSelf);
        Assert.False(Program.Click("Hand Touch Area"));

        Run(0.2f);
        Assert.True(tutorial.backgroundBlockGroup.activeSelf);
        Assert.True(tutorial.handObject.activeSelf);
        Assert.Equal(Find("Map Level 3").transform.position, tutorial.handObject.transform.position);
        Assert.True(tutorial.characterObject.activeSelf);
        Assert.Equal("Tap here for the next level!", tutorial.textBox.text);

        // The tap closes the overlay and starts Level 3 as if its map button were pressed.
        Click("Hand Touch Area");
        Assert.False(tutorial.backgroundBlockGroup.activeSelf);
        Assert.False(tutorial.characterObject.activeSelf);
        RunUntil(() => Active == "Level 3");
        Assert.Equal(3, LevelManager.instance.CurrLevelNum);
    }

    [Fact]
    public void TheCreditsScrollFromTheTopPauseAndHideAfterTheDelayAtTheEnd()
    {
        Start("World Map");
        Click("Credits Button");
        Credits credits = Object.FindObjectOfType<Credits>();
        int finished = 0;
        credits.OnCreditsFinish.AddListener(() => finished++);
        RectTransform content = credits.ContentTransform;
        Assert.Equal(credits.creditsTextFile.text, credits.textUI.text);
        // Scrolling starts at the top and covers about 50 units in one second; pausing then holds
        // the position for a further second.
        Assert.InRange(content.anchoredPosition.y, 0f, 1f);
        Run(1f);
        Assert.InRange(content.anchoredPosition.y, 49f, 51f);
        Click("Credits Pause Button");
        float paused = content.anchoredPosition.y;
        Run(1f);
        Assert.Equal(paused, content.anchoredPosition.y);
        Click("Credits Resume Button");

        RunUntil(() => credits.CreditsScrollbar.verticalNormalizedPosition <= 0f, 6f);
        // After reaching the bottom the credits wait between 1.9 and 2.1 seconds, then raise
        // OnCreditsFinish once and hide themselves.
        Run(1.9f);
        Assert.True(credits.gameObject.activeSelf);
        Assert.Equal(0, finished);
        Run(0.2f);
        Assert.Equal(1, finished);
        Assert.False(credits.gameObject.activeSelf);

        // Opening them again resets the scroll to the top, and it moves past 20 units within half
        // a second.
        Click("Credits Button");
        Assert.InRange(content.anchoredPosition.y, 0f, 1f);
        Run(0.5f);
        Assert.True(content.anchoredPosition.y > 20f);
    }
}
