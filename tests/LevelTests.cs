// Jobs in a level (L1–L4, L6), driven through the example's level scenes.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the core level loop on the level scenes: setup from levels data, edge highlighting and
/// leaps between polygons, collecting by touch and by magnet, losing to an obstacle or by leaving
/// the view, and winning with stars and saved badges. Leaps are timed by waiting for the snake to
/// reach a spot on its circuit and then tapping. Results are read from the managers, the UI texts
/// and the reloaded save.
/// </summary>
public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartSetsUpTheLevelFromLevelsData()
    {
        Start("Level 3");
        Run(0.2f);

        Assert.Equal(3, LevelManager.instance.CurrLevelNum);
        Assert.Equal("Level 3", LevelUIManager.instance.currentLevelText.text);
        // Level 3's entry turns wrap mode on, so the wrap manager and its first-time panel are
        // active.
        Assert.True(LevelManager.instance.WrapMode);
        Assert.True(ScreenWrapManager.instance.gameObject.activeSelf);
        Assert.True(LevelUIManager.instance.ScreenWrapPanel.activeSelf);
        Assert.Equal("0/2", LevelUIManager.instance.jumpScoreText.text);
        // The coin text reads 0/0 because Level 3 sets no coins to collect.
        Assert.Equal("0/0", LevelUIManager.instance.coinScoreText.text);
        Assert.Same(GameObject.FindGameObjectWithTag("Current Polygon"), Snake.currentPolygon);
        WorldClass world = Scenes.worldData.worlds[0];
        LevelBackgroundController background = LevelBackgroundController.instance;
        // The overlay takes the world's main colour at half alpha.
        Assert.Equal(world.mainColor.WithAlpha(0.5f), background.BGOverlayColor.color);
        Assert.Same(world.levelBackground, background.BGSprite.sprite);
        Assert.Same(world.gemIcon, GameObject.FindGameObjectWithTag("Final").GetComponent<SpriteRenderer>().sprite);
        // Worked: 0.6 + 0.4 / 8 × 3 = 0.75, the level number scaling the pitch over eight levels.
        Assert.Equal(0.6f + 0.4f / 8 * 3, AudioManager.instance.musicSource.pitch, 3);

        Click("Confirm Screen Wrap Button");
        Assert.False(LevelUIManager.instance.ScreenWrapPanel.activeSelf);
        Assert.False(LevelUIManager.instance.ScreenWrapArrowsPanel.activeSelf);
        // Confirming hides both panels. The arrows return after 0.35 s, and the first-wrap flag is
        // saved as false.
        Run(0.35f);
        Assert.True(LevelUIManager.instance.ScreenWrapArrowsPanel.activeSelf);
        Assert.False(Save.firstScreenWrap);
    }

    [Fact]
    public void ANonWrapLevelTurnsTheWrapControllerOffAndReadsTheEarnedBadge()
    {
        // Index 1 is Level 2. A saved value of 2 reads back as the complete and coin badges, but
        // not the jump badge.
        Start("Level 2", save => save.levelStars[1] = 2);

        Assert.False(LevelManager.instance.WrapMode);
        Assert.False(LevelManager.instance.screenWrapController.activeSelf);
        Assert.False(LevelUIManager.instance.ScreenWrapArrowsPanel.activeSelf);
        Assert.True(ScoringManager.instance.completeGoalMet);
        Assert.True(ScoringManager.instance.coinGoalMet);
        Assert.False(ScoringManager.instance.jumpGoalMet);
    }

    [Fact]
    public void TheSnakeCirclesHighlightingItsEdgeAndLeapsToAnotherPolygon()
    {
        Start("Level 2");
        GameObject start = Snake.currentPolygon;
        GameObject[] corners = start.GetComponent<PolygonController>().corners;

        // Corner 1 holds the top edge's highlight, shown while the snake is at its middle.
        RunUntil(() => TopMiddle(Snake.transform.position));
        GameObject topEdge = corners[1].transform.Find("EdgeHighlight").gameObject;
        Assert.True(topEdge.activeSelf);
        Assert.Equal(Snake.highlightColor, topEdge.GetComponent<SpriteRenderer>().color);
        // A tap starts the leap at once and plays the shoot clip.
        Tap();
        Assert.True(Snake.isJumping);
        Assert.Equal("shoot", AudioManager.instance.sfxSource.lastPlayedClip.name);
        RunUntil(() => !Snake.isJumping);

        Assert.Equal("Polygon B", Snake.currentPolygon.name);
        Assert.Equal("1/2", LevelUIManager.instance.jumpScoreText.text);
        // Landing counts the jump and plays the cramble clip.
        Assert.Equal("cramble", AudioManager.instance.sfxSource.lastPlayedClip.name);
        // The start polygon crumbles: fragments fly, and it goes about 0.6 s later.
        Explodable explodable = start.GetComponent<Explodable>();
        Assert.NotEmpty(explodable.fragments);
        // The start polygon's eyes are hidden as it breaks apart.
        Assert.False(start.transform.Find("Eyes").gameObject.activeSelf);
        Run(0.65f);
        Assert.True(start == null);
        Assert.Empty(explodable.fragments);

        // Moving on round the new polygon.
        Vector3 before = Snake.transform.position;
        Run(0.1f);
        Assert.NotEqual(before, Snake.transform.position);
    }

    [Fact]
    public void CollectingByTouchAndByTheMagnetCountsAndSavesEachCollectable()
    {
        Start("Level 2");
        LeapWhen(TopMiddle);
        // The leap passes a collectable, so the manager's total goes from 200 to 201.
        RunUntil(() => LevelUIManager.instance.coinScoreText.text == "1/2");
        Assert.Equal(201, CurrencyManager.instance.currency.collectables);

        GameObject touched = GameObject.FindGameObjectsWithTag("Small Collectible").First(c => c.GetComponent<CollectableScript>().eaten);
        // The eaten collectable stays active for a while before it is hidden.
        RunUntil(() => !touched.activeSelf);

        // Space brings out a magnet; after 0.5 s it sits on the snake and pulls in the last
        // collectable.
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.Step();
        GameObject magnet = GameObject.FindGameObjectWithTag("Magnet");
        Assert.NotNull(magnet);
        Run(0.5f);
        Assert.Equal(Snake.transform.position, magnet.transform.position);
        RunUntil(() => LevelUIManager.instance.coinScoreText.text == "2/2");
        // Reloading shows that both collectables were saved: 202.
        SaveManager.instance.Load();
        Assert.Equal(202, Save.currency.collectables);
    }

    [Fact]
    public void HittingAnObstacleLosesOnce()
    {
        Start("Level 2");
        // On the right edge a leap goes right, into the obstacle.
        LeapWhen(p => p.x > 0.99f && p.y < -3.9f);
        RunUntil(() => Snake.isDead);

        // The death is counted once, and Level 2's badge value is saved as 0.
        Assert.Equal(1, LivesManager.instance.deathCount);
        Assert.Equal(0, Save.levelStars[1]);
        Assert.Contains("Saved the level: 2, Count in savedata: 1", Logs);
        Assert.Equal("0/2", LevelUIManager.instance.jumpResultText.text);
        Assert.Equal("0/2", LevelUIManager.instance.coinResultText.text);
        Assert.Equal("200", LevelUIManager.instance.coinText.text);
        // With 200 collectables a coin continue is affordable, so its button is interactable while
        // retry, pause and hint are hidden.
        Assert.True(LevelUIManager.instance.coinContinueButton.interactable);
        Assert.False(LevelUIManager.instance.retryButton.gameObject.activeSelf);
        Assert.False(LevelUIManager.instance.pauseButton.gameObject.activeSelf);
        Assert.False(LevelUIManager.instance.hintButton.gameObject.activeSelf);
        Assert.Equal("die", AudioManager.instance.sfxSource.lastPlayedClip.name);
        // The game-over panel appears only after a delay, within 0.8 s.
        Assert.False(LevelUIManager.instance.gameOverPanel.activeSelf);
        Run(0.8f);
        Assert.True(LevelUIManager.instance.gameOverPanel.activeSelf);

        // The dead snake falls, and dies only once.
        float y = Snake.transform.position.y;
        Run(0.5f);
        Assert.True(Snake.transform.position.y < y);
        Assert.Equal(1, LivesManager.instance.deathCount);
    }

    [Fact]
    public void LeavingTheViewOutsideWrapModeLoses()
    {
        // Only 10 collectables, fewer than the 50 that a coin continue costs in the continue
        // tests.
        Start("Level 2", save => save.currency.collectables = 10);
        // On the left edge a leap goes left, out of the camera's view.
        LeapWhen(p => p.x < -0.99f && p.y > -4.1f && p.y < -3.9f);
        RunUntil(() => Snake.isDead, 2f);

        // The death comes with the snake past the left edge of the viewport, and the coin continue
        // is off for lack of collectables.
        Assert.True(Camera.main.WorldToViewportPoint(Snake.transform.position).x < 0);
        Assert.False(LevelUIManager.instance.coinContinueButton.interactable);
    }

    [Fact]
    public void ReachingTheGoalWinsWithTheStarsAndSavesTheBadge()
    {
        Start("Level 2");
        // Space before the first leap brings out the magnet, so both collectables are taken on the
        // way.
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.Step();
        LeapWhen(TopMiddle);
        RunUntil(() => LevelUIManager.instance.coinScoreText.text == "2/2");
        LeapWhen(p => p.y > 2.99f && p.x > -0.3f && p.x < 0f);
        RunUntil(() => ScoringManager.instance.isWin);

        Assert.Equal("2/2", LevelUIManager.instance.jumpScoreText.text);
        Assert.True(LevelUIManager.instance.levelCompletePanel.activeSelf);
        Assert.False(LevelUIManager.instance.scorePanel.activeSelf);
        Assert.Equal("202", LevelUIManager.instance.coinTextAfterWin.text);
        Assert.Equal("win", AudioManager.instance.sfxSource.lastPlayedClip.name);
        // Meeting every goal saves 4 for Level 2, and the win screen shows 202.
        Assert.Equal(4, Save.levelStars[1]);
        GameObject[] stars = LevelUIManager.instance.stars;
        // Stars appear one at a time: only the first at the win, all of them within 1.2 s, with
        // every hole hidden.
        Assert.True(stars[0].activeSelf);
        Assert.False(stars[1].activeSelf);
        Run(1.2f);
        Assert.True(stars.All(s => s.activeSelf));
        Assert.DoesNotContain(LevelUIManager.instance.starHoles, s => s.activeSelf);
        Assert.Equal(1, Save.totalCompletions);

        // The goal spins with the snake on it.
        Quaternion rotation = Snake.currentPolygon.transform.rotation;
        Run(0.1f);
        Assert.NotEqual(rotation.eulerAngles.z, Snake.currentPolygon.transform.rotation.eulerAngles.z);
        Assert.Same(Snake.currentPolygon.transform, Snake.transform.parent);

        Click("Double Coins Button");
        // Doubling adds 2 more, taking 202 to 204, and hides the button.
        Assert.Equal(204, CurrencyManager.instance.currency.collectables);
        Assert.False(LevelUIManager.instance.adDoubleCoinButton.gameObject.activeSelf);
    }

    [Fact]
    public void MissingTheCoinGoalShowsEmptyStars()
    {
        Start("Level 2");
        LeapWhen(TopMiddle);
        RunUntil(() => Snake.currentPolygon.name == "Polygon B" && !Snake.isJumping);
        LeapWhen(p => p.y > 2.99f && p.x > -0.3f && p.x < 0f);
        RunUntil(() => ScoringManager.instance.isWin);
        // Gives the star sequence its full 1.2 s.
        Run(1.2f);

        Assert.True(LevelUIManager.instance.stars[0].activeSelf);
        Assert.False(LevelUIManager.instance.stars[1].activeSelf);
        // Only the first star shows, and every hole stays visible.
        Assert.All(LevelUIManager.instance.starHoles, s => Assert.True(s.activeSelf));
        // Two leaps meet the jump goal, so the jump badge is saved even without the coins.
        Assert.Equal(3, Save.levelStars[1]);
    }
}
