// Jobs in a level (L5, L7–L12), driven through the example's level scenes.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays out in-level flows from the level scenes: continues after death, the lives cost of retry
/// and replay, next-level routing through the loading screen, giving up, screen wrap, slow motion,
/// hints and the level 1 tutorial. Shared helpers reach fixed states: a death on Level 2's
/// obstacle, a landing on Polygon B, and a two-leap Level 2 win. Saves are read right after clicks
/// to show which actions spend a life.
/// </summary>
public class LevelPlayTests : GameTest
{
    static LevelUIManager UI { get { return LevelUIManager.instance; } }

    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>
    /// Landed means the leap has ended on Polygon B, not only that the snake is out of the air.
    /// </summary>
    static bool Landed() { return !Snake.isJumping && Snake.currentPolygon.name == "Polygon B"; }

    static void DieOnTheObstacle()
    {
        // A leap from the right edge of the start polygon goes right, into the obstacle; the extra
        // 0.1 s lets the panel settle.
        LeapWhen(p => p.x > 0.99f && p.y < -3.9f);
        RunUntil(() => UI.gameOverPanel.activeSelf, 3f);
        Run(0.1f);
    }

    static void WinLevel2()
    {
        LeapWhen(TopMiddle);
        RunUntil(Landed);
        // The second leap starts from the top middle of Polygon B.
        LeapWhen(p => p.y > 2.99f && p.x > -0.3f && p.x < 0f);
        RunUntil(() => ScoringManager.instance.isWin);
    }

    [Fact]
    public void ContinuingWithCoinsOrAnAdClosesTheGameOverPanel()
    {
        Start("Level 2");
        DieOnTheObstacle();
        Click("Continue Coins Button");
        // The coin continue takes 50 of the 200 collectables.
        Assert.Equal(150, Save.currency.collectables);
        Assert.False(UI.gameOverPanel.activeSelf);
        Assert.True(UI.retryButton.gameObject.activeSelf);

        // 3.5 s in the air loses again; the ad continue charges nothing.
        RunUntil(() => UI.gameOverPanel.activeSelf);
        Click("Continue Ad Button");
        Assert.Equal(150, Save.currency.collectables);
        Assert.False(UI.gameOverPanel.activeSelf);
        Assert.True(UI.retryButton.gameObject.activeSelf);
    }

    [Fact]
    public void RetryAfterAJumpPlaysTheHeartLossSpendsALifeAndReloads()
    {
        EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Start("Level 2");
        LevelManager level = LevelManager.instance;
        Click("Retry Button");
        // Before any leap, Retry plays the shoot clip and, as the later count of 19 shows, costs
        // no life.
        Assert.Equal("shoot", AudioManager.instance.sfxSource.lastPlayedClip.name);

        LeapWhen(TopMiddle);
        RunUntil(Landed);
        Click("Retry Button");
        // Once a retry costs a life, the button can no longer be clicked.
        Assert.False(Program.Click("Retry Button"));
        Assert.True(UI.loseHeartAnimationInGameGO.activeSelf);
        // The life is taken by 0.25 s, and the level reloads by about 1.05 s with a new
        // LevelManager and the jump count back at 0/2.
        Run(0.25f);
        Assert.Equal(19, Save.currentLives);
        Run(0.8f);
        Assert.NotSame(level, LevelManager.instance);
        Assert.Equal("0/2", UI.jumpScoreText.text);
        Assert.Contains("Monetization - Adding restart count...", Logs);
    }

    [Fact]
    public void TheLoseLifeRetrySpendsTheLastLifeThenNoLivesLeadToTheWorldMap()
    {
        // An exit time of now keeps boot from adding lives for time closed, so exactly one life is
        // there to spend.
        Start("Level 2", save => { save.currentLives = 1; save.savedExitTime = DateTime.Now; });
        DieOnTheObstacle();
        Click("Retry Lose Life Button");
        // The lose-life retry disables itself at once, and the life is gone within 1.1 s.
        Assert.False(Find("Retry Lose Life Button").GetComponent<Button>().interactable);
        Run(1.1f);
        Assert.Equal(0, Save.currentLives);

        // With no lives left, Retry shows the no-lives panel and moves to the World Map 0.5 s
        // later.
        Click("Retry Button");
        Assert.True(UI.noLivesPanel.activeSelf);
        Run(0.5f);
        Assert.Equal("World Map", Scene);
    }

    [Fact]
    public void ReplayAfterAWinIsFree()
    {
        Start("Level 3");
        LevelManager level = LevelManager.instance;
        LeapWhen(TopMiddle);
        RunUntil(() => ScoringManager.instance.isWin);
        Click("Replay Button");
        Assert.NotSame(level, LevelManager.instance);
        // Level 3 is won with one leap, and replaying it leaves all 20 lives.
        Assert.Equal(20, Save.currentLives);
    }

    [Fact]
    public void NextLevelGoesThroughTheLoadingScreenToTheNextEntry()
    {
        // firstTimeOpen is cleared so that this win takes the normal route, because the first
        // Level 2 win goes to the World Map instead.
        Start("Level 2", save => save.firstTimeOpen = false);
        WinLevel2();
        Click("Next Level Button");
        Assert.Equal("Level 2", Scene);
        // The loading screen must appear within 0.5 s of the click, before Level 3 loads.
        RunUntil(() => Scene == "Loading Screen", 0.5f);
        RunUntil(() => Scene == "Level 3");

        // The eighth level ends the world: its Next Level goes to the World Map.
        EngineHost.Reset();
        Start("Level 8");
        LeapWhen(TopMiddle);
        RunUntil(() => ScoringManager.instance.isWin);
        Click("Next Level Button");
        RunUntil(() => Scene == "World Map");
    }

    [Fact]
    public void GivingUpAfterAJumpSpendsALife()
    {
        Start("Level 2");
        DieOnTheObstacle();
        Click("Retry Lose Life Button");
        Run(1.1f);
        LeapWhen(TopMiddle);
        RunUntil(Landed);
        Click("Pause Button");
        Click("World Map Button");
        // Two lives are spent: one by the lose-life retry and one by giving up after the landing.
        Assert.Equal(18, Save.currentLives);
        Assert.Contains("[GameAnalytics] design Level:GiveUp:Deaths:World_0:Level_2 = 1", Logs);
        RunUntil(() => Scene == "World Map");
    }

    [Fact]
    public void TheFirstLevel2WinGoesOnToTheWorldMap()
    {
        Start("Level 2");
        WinLevel2();
        Click("Next Level Button");
        RunUntil(() => Scene == "World Map");
        // Taking that route clears firstTimeOpen in the save.
        Assert.False(Save.firstTimeOpen);
    }

    [Fact]
    public void LeavingTheViewInAWrapLevelTeleportsAndLandingBackCounts()
    {
        Start("Level 3");
        Click("Confirm Screen Wrap Button");
        TrailRenderer trail = Snake.trailRend;
        // From the left edge a leap leaves the view; in wrap mode the snake reappears past x = 3.
        LeapWhen(p => p.x < -0.99f && p.y > -4.1f && p.y < -3.9f);
        RunUntil(() => Snake.transform.position.x > 3f);
        Run(0.05f);
        // The teleport destroys the old trail renderer, and the snake then points at the renderer
        // on trailGO.
        Assert.True(trail == null);
        Assert.Same(Snake.trailGO.GetComponent<TrailRenderer>(), Snake.trailRend);

        RunUntil(() => !Snake.isJumping);
        Assert.Equal("Polygon A", Snake.currentPolygon.name);
        // Landing back on the start polygon still counts as a jump.
        Assert.Equal("1/2", UI.jumpScoreText.text);
    }

    [Fact]
    public void SlowMotionSlowsDarkensAndLowersThePitchThenRestores()
    {
        Start("Level 2");
        int fired = 0;
        UnityEngine.Object.FindObjectOfType<SlowMotionPowerUp>().OnSlowMotion.AddListener(() => fired++);
        Image darkener = LevelBackgroundController.instance.BGDarkener;
        Run(0.2f);
        Click("Slow Motion On");
        Run(0.6f);
        // After 0.6 s the snake runs at slowMoSpeed, the scene is darkened to 0.5, the music pitch
        // is 0.4, and the event has fired once.
        Assert.Equal(Snake.slowMoSpeed, Snake.playerSpeed);
        Assert.Equal(0.5f, darkener.color.a);
        Assert.Equal(0.4f, AudioManager.instance.musicSource.pitch, 3);
        Assert.Equal(1, fired);

        Click("Slow Motion Off");
        Run(0.6f);
        Assert.Equal(10f, Snake.playerSpeed);
        Assert.Equal(0f, darkener.color.a);
        // Turning it off restores speed 10, no darkening and the level's own pitch.
        Assert.Equal(AudioPitcherController.instance.currentPitch, AudioManager.instance.musicSource.pitch, 3);
    }

    [Fact]
    public void HintPressesRevealTheirArrowsAndThePowerUpGlowsTheEdge()
    {
        Start("Level 2");
        Transform hints = Find("Hints").transform;
        GameObject[] arrows = { hints.GetChild(0).gameObject, hints.GetChild(1).gameObject };
        Click("Hint Button");
        Run(0.1f);
        Assert.True(arrows[0].activeSelf);
        // Each press reveals the next arrow in child order, at sorting order 0.
        Assert.Equal(0, arrows[0].GetComponent<SpriteRenderer>().sortingOrder);
        Click("Hint Button");
        Run(0.1f);
        Assert.True(arrows[1].activeSelf);
        Assert.Equal(0, arrows[1].GetComponent<SpriteRenderer>().sortingOrder);

        GameObject edge = Snake.currentPolygon.GetComponent<PolygonController>().corners[1].transform.Find("EdgeHighlight").gameObject;
        Click("Hint Glow On");
        Assert.True(edge.activeSelf);
        Assert.Equal(UnityEngine.Object.FindObjectOfType<HintPowerUp>().goldGlowColor, edge.GetComponent<SpriteRenderer>().color);
        // The glow starts below scale 0.1 and reaches full size within 2.1 s.
        Assert.True(edge.transform.localScale.x < 0.1f);
        Run(2.1f);
        Assert.Equal(1f, edge.transform.localScale.x);
        Click("Hint Glow Off");
        Assert.False(edge.activeSelf);

        // With the hierarchy in another order than the tag search, the first press still shows value 0.
        arrows[0].transform.SetParent(null, true);
        // Detaching and reattaching makes the first arrow the last child of Hints.
        arrows[0].transform.SetParent(hints, true);
        HintButton reordered = new GameObject("Reordered Hint Button").AddComponent<HintButton>();
        reordered.hints = hints.gameObject;
        Run(0.1f);
        // A new button, given a frame to start, reveals only the first arrow on its first press.
        reordered.HintsUp();
        reordered.RevealHint();
        Assert.True(arrows[0].activeSelf);
        Assert.False(arrows[1].activeSelf);
    }

    [Fact]
    public void TheLevelTutorialSlowsFromTheSecondSightingAndEndsOnTheFreePolygon()
    {
        Start("Level 1");
        Assert.Contains("[GameAnalytics] design Tutorial:Start:World_0:Level_1 = 1", Logs);
        TutorialManager tutorial = TutorialManager.instance;
        RunUntil(() => Snake.transform.position.x > 0.9f && Snake.transform.position.y > -3.1f);
        // On the first pass the tutorial neither allows a leap nor shows its arrow.
        Assert.False(Snake.canJump);
        Assert.False(tutorial.arrowObject.activeSelf);

        // From the second sighting the snake slows, the scene darkens, and the tutorial shows its
        // text, character, arrow and hand.
        RunUntil(() => Snake.canJump);
        Assert.Equal(Snake.slowMoSpeed, Snake.playerSpeed);
        Run(0.2f);
        Assert.Equal(0.5f, LevelBackgroundController.instance.BGDarkener.color.a);
        Assert.Equal("Tap when the snake slows down!", tutorial.textBox.text);
        Assert.True(tutorial.characterObject.activeSelf);
        Assert.Equal(new Vector3(0, -1.5f, 0), tutorial.arrowObject.transform.position);
        Assert.Equal(new Vector3(2, -6, 0), tutorial.handObject.transform.position);

        // Off the sighting edge everything resets.
        RunUntil(() => !tutorial.arrowObject.activeSelf, 8f);
        Assert.False(Snake.canJump);
        Assert.Equal(10f, Snake.playerSpeed);

        // The leap waits until the tutorial allows it and the snake is at the top middle.
        LeapWhen(p => Snake.canJump && TopMiddle(p));
        RunUntil(Landed);
        Run(0.1f);
        // Once the snake is on Polygon B, leaping stays allowed and the character is hidden.
        Assert.True(Snake.canJump);
        Assert.False(tutorial.characterObject.activeSelf);

        // Restarts on the tutorial level are free.
        LevelManager level = LevelManager.instance;
        Click("Retry Button");
        Assert.NotSame(level, LevelManager.instance);
        Assert.Equal(20, Save.currentLives);
    }
}
