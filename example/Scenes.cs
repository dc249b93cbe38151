// The host's part of Unity for this game: a builder for every scene the game loads, making the
// objects, components and field values that the scene files would hold and wiring the inspector's events.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds every scene's objects in code. The level and world data made once in RegisterAll are
/// shared by all the scene builders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer 8 holds the screen-wrap sides, and the wrap manager's mask 1 &lt;&lt; 8 = 256 selects
    /// exactly that layer.
    /// </summary>
    public const int WrapLayer = 8;
    /// <summary>
    /// Layer 9 holds every polygon, and each PolygonController gets the mask 1 &lt;&lt; 9 = 512.
    /// </summary>
    public const int PolygonLayer = 9;

    /// <summary>
    /// These are filled by MakeData and read by LevelScene, WorldMap and Boot, so RegisterAll must
    /// run before any scene is loaded.
    /// </summary>
    public static LevelsData levelsData;
    public static WorldData worldData;

    /// <summary>Registers every scene with its build index; the boot scene starts in startScene when given.</summary>
    public static void RegisterAll(string startScene = null)
    {
        // The data must exist before registering, because the loop below reads the level count and
        // the level names.
        MakeData();
        // The lambda captures startScene, so the value reaches Boot whenever the boot scene is
        // built.
        EngineHost.RegisterScene("Boot", 0, () => Boot(startScene));
        EngineHost.RegisterScene("World Map", 1, WorldMap);
        EngineHost.RegisterScene("Loading Screen", 2, LoadingScreen);
        // Level scenes take build indices from 3 on: with the eight levels made in MakeData, Level
        // 1 is 3 and Level 8 is 10.
        for (int i = 0; i < levelsData.levels.Count; i++)
        {
            // Copying i gives each lambda its own index. Capturing the loop variable itself would
            // leave every level scene building index 8.
            int index = i;
            EngineHost.RegisterScene(levelsData.levels[i].levelName, 3 + i, () => LevelScene(index));
        }
    }

    static void MakeData()
    {
        levelsData = ScriptableObject.CreateInstance<LevelsData>();
        // Each level's collectablesGoal matches the collectibles its layout in LevelScene places:
        // one for index 0, two for index 1, none for the rest.
        levelsData.levels.Add(new Level { levelName = "Level 1", levelNum = 1, worldIndex = 0, jumpsGoal = 2, collectablesGoal = 1 });
        levelsData.levels.Add(new Level { levelName = "Level 2", levelNum = 2, worldIndex = 0, jumpsGoal = 2, collectablesGoal = 2 });
        // Only this level turns on screen wrapping.
        levelsData.levels.Add(new Level { levelName = "Level 3", levelNum = 3, worldIndex = 0, jumpsGoal = 2, collectablesGoal = 0, useScreenWrapping = true });
        // The rest of world 0's eight levels, in the default layout.
        for (int num = 4; num <= 8; num++)
        {
            levelsData.levels.Add(new Level { levelName = "Level " + num, levelNum = num, worldIndex = 0, jumpsGoal = 2, collectablesGoal = 0 });
        }

        // There is a single world, which every level's worldIndex 0 refers to.
        worldData = ScriptableObject.CreateInstance<WorldData>();
        worldData.worlds.Add(new WorldClass
        {
            background = Blank("World 0 Background"), levelBackground = Blank("World 0 Level Background"),
            gemIcon = Blank("World 0 Gem"), innerPicture = Blank("World 0 Picture"),
            mainColor = new Color(0.2f, 0.6f, 0.9f), middleColor = new Color(0.1f, 0.3f, 0.5f), contrastColor = new Color(1f, 0.8f, 0.2f)
        });
    }

    #region Building blocks
    public static Sprite Blank(string name = "Blank")
    {
        // Each call makes a new 4×4 texture with its pivot at the centre. Because of that, writing
        // pixels into one sprite's texture, as LevelScene does, leaves other sprites untouched.
        Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// The parent is set before the position, and SetParent with false keeps local values. The
    /// position is then assigned in world space, so it is a world coordinate whatever the parent.
    /// Activation comes last, so callers still add components to objects created with active false.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, Vector3 position = default, string tag = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.position = position;
        if (tag != null)
        {
            go.tag = tag;
        }
        go.SetActive(active);
        return go;
    }

    static Text UIText(string name, Transform parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Listeners are added in the order given, and onClick invokes them in that order. The Image
    /// gives the button its graphic.
    /// </summary>
    static Button UIButton(string name, Transform parent, params UnityAction[] onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        foreach (UnityAction action in onClick)
        {
            button.onClick.AddListener(action);
        }
        return button;
    }

    static SpriteRenderer AddSprite(GameObject go)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Blank(go.name);
        return renderer;
    }

    /// <summary>
    /// Every circle collider made here is a trigger.
    /// </summary>
    static CircleCollider2D Circle(GameObject go, float radius)
    {
        CircleCollider2D collider = go.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        collider.isTrigger = true;
        return collider;
    }

    static AudioClip Clip(string name)
    {
        // 4410 samples at 44100 Hz make a 0.1-second mono clip.
        return AudioClip.Create(name, 4410, 1, 44100, false);
    }
    #endregion

    #region Boot
    /// <summary>Build index 0: the managers that live for the whole game, and the router to the first scene.</summary>
    public static void Boot(string startScene)
    {
        // Every persistent manager is a child of this root, which carries DontDestroy.
        GameObject managers = Obj("Managers");
        managers.AddComponent<DontDestroy>();
        Obj("Save Manager", managers.transform).AddComponent<SaveManager>();

        GameObject audioGO = Obj("Audio Manager", managers.transform);
        audioGO.AddComponent<AudioListener>();
        AudioManager audio = audioGO.AddComponent<AudioManager>();
        // The first AudioSource added is the looping music source and the second is the effects
        // source. State in Program reads the pitch of the first and the mute flag and last clip of
        // the second.
        audio.musicSource = audioGO.AddComponent<AudioSource>();
        audio.musicSource.loop = true;
        audio.sfxSource = audioGO.AddComponent<AudioSource>();
        audio.shoot = Clip("shoot");
        audio.collectible = Clip("collectible");
        audio.cramble = Clip("cramble");
        audio.win = Clip("win");
        audio.die = Clip("die");
        audioGO.AddComponent<AudioPitcherController>().minPitch = 0.6f;

        LivesManager lives = Obj("Lives Manager", managers.transform).AddComponent<LivesManager>();
        TimeManager time = Obj("Time Manager", managers.transform).AddComponent<TimeManager>();
        // The three listeners run in this order each time OnTimeSetup is invoked: lives, then wait
        // time, then restart count.
        time.OnTimeSetup.AddListener(lives.SetupLives);
        time.OnTimeSetup.AddListener(lives.SetupWaitTime);
        time.OnTimeSetup.AddListener(lives.SetupRestartCount);

        Obj("Currency Manager", managers.transform).AddComponent<CurrencyManager>();
        Obj("Analytics Manager", managers.transform).AddComponent<AnalyticsManager>();
        Obj("Ads Manager", managers.transform).AddComponent<AdsManager>();
        Obj("Purchase Manager", managers.transform).AddComponent<PurchaseManager>();

        // The router is the only object in the boot scene that lies outside the managers' root.
        LoadWorldMap router = Obj("Load World Map").AddComponent<LoadWorldMap>();
        // When a start scene is given, both targets point to it, so boot lands there whichever
        // route it takes. Otherwise the map target is "World Map" and the tutorial target is the
        // first level, "Level 1".
        router.WorldMapSceneName = startScene ?? "World Map";
        router.TutorialSceneName = startScene ?? levelsData.levels[0].levelName;
    }
    #endregion

    #region Level
    /// <summary>The objects every level holds: camera, UI, snake, background, managers.</summary>
    public static void LevelScene(int levelIndex)
    {
        // Camera first: the UI binders and collectibles look up Camera.main when they wake.
        GameObject cameraGO = Obj("Main Camera", null, new Vector3(0, 0, -10), "MainCamera");
        // The camera is orthographic, and the CameraScaler below gives it a manual size of 10.
        Camera camera = cameraGO.AddComponent<Camera>();
        camera.orthographic = true;
        CameraController cameraController = cameraGO.AddComponent<CameraController>();
        cameraGO.AddComponent<AudioListener>();
        cameraGO.AddComponent<AudioListenerKiller>();
        Obj("CameraScaler").AddComponent<CameraScaler>().manualOrthographicSize = 10f;

        Obj("EventSystem").AddComponent<EventSystem>();
        // LevelUI creates the object named "Canvas", which GameObject.Find looks up further down.
        // It must be built first and stay active for that lookup to succeed.
        LevelUIManager ui = LevelUI();

        LevelBackgroundController background = LevelBackground();

        TutorialManager tutorial = Tutorial();

        PlayerController player = Snake();

        GameObject wrap = ScreenWrap();

        // The tutorial sequence starts before the level's setup reads TutorialManager.tutorialEnabled.
        LevelTutorialObject sequence = levelIndex == 0 ? Obj("Level Tutorial").AddComponent<LevelTutorialObject>() : null;
        // ScoringManager and LevelManager share one object.
        GameObject managerGO = Obj("Level Manager");
        ScoringManager scoring = managerGO.AddComponent<ScoringManager>();
        LevelManager level = managerGO.AddComponent<LevelManager>();
        level.levelsData = levelsData;
        level.worldData = worldData;
        // The level manager receives the whole wrap controller object, including its four side
        // colliders.
        level.screenWrapController = wrap;
        Obj("Explosion Force").AddComponent<ExplosionForce>().radius = 3f;

        List<PolygonController> polygons = new List<PolygonController>();
        GemGoal goal = null;
        // For index 0, polygon A sits at y -4 and B at y 2, with the collectible between them at y
        // -1 and the goal above at y 7.
        if (levelIndex == 0)
        {
            polygons.Add(Polygon("Polygon A", new Vector3(0, -4, 0), "Current Polygon"));
            polygons.Add(Polygon("Polygon B", new Vector3(0, 2, 0)));
            Collectible(new Vector3(0, -1, 0));
            goal = Goal(new Vector3(0, 7, 0));

            // The steps follow the polygons in order: the first uses the character, arrow and
            // hand, and the second, on polygon B, frees the player.
            sequence.polygonsOrder = new List<LevelTutorialClass>
            {
                new LevelTutorialClass
                {
                    polygon = polygons[0].gameObject, useCharacter = true, tutorialText = "Tap when the snake slows down!",
                    useArrow = true, arrowLocation = Obj("Arrow Location", null, new Vector3(0, -1.5f, 0)).transform,
                    useHand = true, handLocation = Obj("Hand Location", null, new Vector3(2, -6, 0)).transform
                },
                new LevelTutorialClass { polygon = polygons[1].gameObject, freePlayer = true }
            };
        }
        else if (levelIndex == 1)
        {
            // Only this layout's start polygon can crumble, which gives it an Explodable and a
            // crumble sprite.
            polygons.Add(Polygon("Polygon A", new Vector3(0, -4, 0), "Current Polygon", true));
            polygons.Add(Polygon("Polygon B", new Vector3(0, 2, 0)));
            Collectible(new Vector3(0, -1, 0));
            Collectible(new Vector3(-3, 2, 0));
            // The obstacle sits 4 units right of polygon A. Its 1×1 box is not a trigger, unlike
            // the circles built here.
            GameObject obstacle = Obj("Obstacle", null, new Vector3(4, -4, 0), "Obstacle");
            obstacle.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
            goal = Goal(new Vector3(0, 7, 0));
        }
        else
        {
            // The remaining levels share one layout: a single polygon with the goal 7 units above
            // it.
            polygons.Add(Polygon("Polygon A", new Vector3(0, -4, 0), "Current Polygon"));
            goal = Goal(new Vector3(0, 3, 0));
        }

        // The start polygon's art holds placeholder colours that its ColorSwap asset recolours.
        ColorSwap swap = ScriptableObject.CreateInstance<ColorSwap>();
        // The first two pixels, red and green, map to the world's main and middle colours.
        swap.setWorldColors = swap.setCustomColors = true;
        swap.worldColorsToSwap.Add(new WorldColorSwap { colorType = ColorTypes.Main, colorToSwap = Color.red });
        swap.worldColorsToSwap.Add(new WorldColorSwap { colorType = ColorTypes.Middle, colorToSwap = Color.green });
        // Blue maps to the contrast colour. The custom swap then turns black into white.
        swap.worldColorsToSwap.Add(new WorldColorSwap { colorType = ColorTypes.Contrast, colorToSwap = Color.blue });
        swap.customColorsToSwap.Add(new CustomColorSwap { colorToSwap = Color.black, swapTo = Color.white });
        // Whatever the layout, the swapper always goes on the start polygon, polygons[0].
        SpriteColorSwapper swapper = polygons[0].gameObject.AddComponent<SpriteColorSwapper>();
        swapper.spriteRenderer = polygons[0].GetComponent<SpriteRenderer>();
        // 16 colours, one per pixel of the 4×4 Blank texture. Only the first four are
        // placeholders; the other twelve keep the default clear colour.
        Color[] art = new Color[16];
        new[] { Color.red, Color.green, Color.blue, Color.black }.CopyTo(art, 0);
        swapper.spriteRenderer.sprite.texture.SetPixels(art);
        swapper.colorSwap = swap;

        // Power-ups and hints of the level.
        SlowMotionPowerUp slowMotion = Obj("Slow Motion Power Up").AddComponent<SlowMotionPowerUp>();
        slowMotion.useSlowPitch = true;
        HintPowerUp hintPowerUp = Obj("Hint Power Up").AddComponent<HintPowerUp>();
        hintPowerUp.goldGlowColor = new Color(1f, 0.84f, 0f);
        // Corner 1 is the top-right corner, because Polygon orders corners clockwise from the top
        // left.
        hintPowerUp.edges.Add(new EdgeHighlight { polygon = polygons[0], cornerIndex = 1 });
        // The four power-up buttons hang under the level canvas, which is found by name.
        Transform powerUps = GameObject.Find("Canvas").transform;
        UIButton("Slow Motion On", powerUps, slowMotion.EnableSlowMotion);
        UIButton("Slow Motion Off", powerUps, slowMotion.DisableSlowMotion);
        UIButton("Hint Glow On", powerUps, hintPowerUp.EnableEnableHighlightedEdge);
        UIButton("Hint Glow Off", powerUps, hintPowerUp.DisableHighlightedEdge);

        // The arrows start before the HintButton (Unity: an earlier execution order), so each Hint.Start sets
        // order -101 while still active; started later on reveal, it would undo RevealHint's 0.
        GameObject hints = Obj("Hints");
        List<Hint> arrows = new List<Hint>();
        for (int i = 0; i < 2; i++)
        {
            // The arrows sit 1.5 and 2.5 units above the start polygon. With A at y -4 they land
            // at y -2.5 and -1.5, and each arrow's value is its index.
            GameObject arrow = Obj("Hint Arrow " + i, hints.transform, polygons[0].transform.position + new Vector3(0, 1.5f + i, 0), "Hint");
            Hint hint = arrow.AddComponent<Hint>();
            hint.value = i;
            hint.sprite = AddSprite(arrow);
            arrows.Add(hint);
        }
        HintButton hintButton = ui.hintButton.gameObject.AddComponent<HintButton>();
        hintButton.hints = hints;
        // One click runs HintsUp, then HintButton.RevealHint, then each arrow's RevealHint in
        // creation order.
        ui.hintButton.onClick.AddListener(hintButton.HintsUp);
        ui.hintButton.onClick.AddListener(hintButton.RevealHint);
        foreach (Hint hint in arrows)
        {
            ui.hintButton.onClick.AddListener(hint.RevealHint);
        }

        // The inspector's event wiring.
        level.OnSetupLevel.AddListener(player.PlayerSetup);
        level.OnSetupLevel.AddListener(scoring.SetupScoringManager);
        level.OnSetupLevel.AddListener(background.SetupOverlay);
        // The lambda looks up AudioPitcherController.instance when the event fires rather than
        // while the scene is built. That instance sits on the audio manager made in Boot.
        level.OnSetupLevel.AddListener(() => AudioPitcherController.instance.DelayedSetup());
        level.OnSetupLevel.AddListener(goal.Setup);
        // At a camera edge, the death check runs with false before the screen-wrap handler.
        cameraController.OnCameraEdge.AddListener(() => player.CheckDeath(false));
        cameraController.OnCameraEdge.AddListener(player.ScreenWrap);
        PlayerEvents events = player.GetComponent<PlayerEvents>();
        events.OnObstacle.AddListener(cameraController.StartShake);
        events.OnGoal.AddListener(() => AudioPitcherController.instance.ResetPitch());
        // Confirming the wrap explanation only hides its panel.
        ui.confirmScreenWrapButton.onClick.AddListener(() => ui.ScreenWrapPanel.SetActive(false));
        ui.pauseButton.onClick.AddListener(() => ui.pausePanel.SetActive(true));
        UIButton("Resume Button", ui.pausePanel.transform, () => ui.pausePanel.SetActive(false));
        // The pause panel gets resume and world-map buttons. The level-complete panel gets a
        // delayed next-level button and its own world-map button.
        UIButton("World Map Button", ui.pausePanel.transform, level.ReturnToWorldMap);
        Button next = UIButton("Next Level Button", ui.levelCompletePanel.transform, level.LoadNextLevel);
        next.gameObject.AddComponent<ApplyButtonDelay>().TargetButton = next;
        UIButton("Win World Map Button", ui.levelCompletePanel.transform, level.ReturnToWorldMap);
    }

    static LevelUIManager LevelUI()
    {
        GameObject canvasGO = Obj("Canvas");
        canvasGO.AddComponent<Canvas>();
        canvasGO.AddComponent<CanvasScaler>();
        canvasGO.AddComponent<AssignCameraToCanvas>();
        Transform canvas = canvasGO.transform;
        LevelUIManager ui = canvasGO.AddComponent<LevelUIManager>();

        // The score texts are children of the score panel, which the level-complete panel disables
        // while it is shown.
        ui.scorePanel = Obj("Score Panel", canvas);
        ui.coinScoreText = UIText("Coin Score Text", ui.scorePanel.transform);
        ui.jumpScoreText = UIText("Jump Score Text", ui.scorePanel.transform);
        UIText("Coin Counter", ui.scorePanel.transform).gameObject.tag = "Coin Text";
        // Find returns the counter just created, since it is active. The counter is then moved to
        // world position (120, 1820).
        GameObject.Find("Coin Counter").transform.position = new Vector3(120, 1820, 0);
        ui.worldLevelText = UIText("World Level Text", ui.scorePanel.transform);
        ui.heartNum = UIText("Heart Num", ui.scorePanel.transform);
        ui.currentLevelPanel = Obj("Current Level Panel", canvas);
        ui.currentLevelText = UIText("Current Level Text", ui.currentLevelPanel.transform);
        ui.currentLevelText.gameObject.AddComponent<ShowLevelNumber>();

        ui.retryButton = UIButton("Retry Button", canvas);
        ui.pauseButton = UIButton("Pause Button", canvas);
        ui.hintButton = UIButton("Hint Button", canvas);
        ui.hintButton.gameObject.AddComponent<ButtonIgnoreAlpha>();
        // The pause, game-over, level-complete, no-lives and screen-wrap panels all start
        // inactive. Program's state line lists them only once they are shown.
        ui.pausePanel = Obj("Pause Panel", canvas, default, null, false);

        ui.gameOverPanel = Obj("Game Over Panel", canvas, default, null, false);
        Transform gameOver = ui.gameOverPanel.transform;
        ui.coinText = UIText("Coin Text", gameOver);
        ui.requiredCoinText = UIText("Required Coin Text", gameOver);
        ui.coinResultText = UIText("Coin Result Text", gameOver);
        ui.jumpResultText = UIText("Jump Result Text", gameOver);
        ui.coinContinueButton = UIButton("Continue Coins Button", gameOver);
        ui.coinContinueButton.gameObject.AddComponent<AssignAdButton>().yourButton = ui.coinContinueButton;
        Button adContinue = UIButton("Continue Ad Button", gameOver);
        adContinue.gameObject.AddComponent<assignContinueButton>().yourButton = adContinue;
        Button closeAd = UIButton("Close Ad Button", gameOver);
        closeAd.gameObject.AddComponent<AssignAdsButton>().yourButton = closeAd;
        Button loseLife = UIButton("Retry Lose Life Button", gameOver);
        // There are two restart controllers. The lose-life button on the game-over panel calls
        // RestartGameLoseLife, while the retry button calls RestartGame.
        RestartController restart = loseLife.gameObject.AddComponent<RestartController>();
        loseLife.onClick.AddListener(restart.RestartGameLoseLife);
        RestartController retry = ui.retryButton.gameObject.AddComponent<RestartController>();
        ui.retryButton.onClick.AddListener(retry.RestartGame);
        ui.loseHeartAnimation = Obj("Lose Heart Animation", gameOver).AddComponent<Animator>();

        ui.levelCompletePanel = Obj("Level Complete Panel", canvas, default, null, false);
        Transform complete = ui.levelCompletePanel.transform;
        ui.coinTextAfterWin = UIText("Coin Text After Win", complete);
        ui.adDoubleCoinButton = UIButton("Double Coins Button", complete);
        ui.adDoubleCoinButton.gameObject.AddComponent<AssignDoubleCoin>();
        // Replay reuses the retry button's controller instead of adding a third.
        UIButton("Replay Button", complete, retry.RestartGame);
        // There are three stars but only two empty holes, named for stars 2 and 3, matching
        // StarAppear's two texts.
        ui.stars = new GameObject[] { Obj("Star 1", complete), Obj("Star 2", complete), Obj("Star 3", complete) };
        ui.starHoles = new GameObject[] { Obj("Empty Star 2", complete), Obj("Empty Star 3", complete) };
        ui.levelCompletePanel.AddComponent<LevelCompletePanel>().gameobjectsToDisable = new GameObject[] { ui.scorePanel };
        StarAppear starAppear = canvasGO.AddComponent<StarAppear>();
        starAppear.star2Text = UIText("Star 2 Text", complete);
        starAppear.star3Text = UIText("Star 3 Text", complete);

        ui.noLivesPanel = Obj("No Lives Panel", canvas, default, null, false);
        ui.loseHeartAnimationInGameGO = Obj("Lose Heart In Game", canvas, default, null, false);
        ui.loseHeartAnimationInGame = ui.loseHeartAnimationInGameGO.AddComponent<Animator>();

        ui.ScreenWrapPanel = Obj("Screen Wrap Panel", canvas, default, null, false);
        ui.confirmScreenWrapButton = UIButton("Confirm Screen Wrap Button", ui.ScreenWrapPanel.transform);
        // Unlike the wrap panel, the arrows panel starts active.
        ui.ScreenWrapArrowsPanel = Obj("Screen Wrap Arrows Panel", canvas);
        return ui;
    }

    static LevelBackgroundController LevelBackground()
    {
        GameObject go = Obj("Level Background");
        LevelBackgroundController background = go.AddComponent<LevelBackgroundController>();
        background.BGSprite = Obj("BG Sprite", go.transform).AddComponent<Image>();
        background.BGOverlayColor = Obj("BG Overlay", go.transform).AddComponent<Image>();
        // The overlay is half-transparent white and the darkener is solid black.
        background.BGOverlayColor.color = new Color(1, 1, 1, 0.5f);
        background.BGDarkener = Obj("BG Darkener", go.transform).AddComponent<Image>();
        background.BGDarkener.color = Color.black;
        return background;
    }

    /// <summary>
    /// The same tutorial hierarchy is built for levels and for the world map. The hand touch area
    /// sits in the background block group, and the text box sits in the dialogue box.
    /// </summary>
    static TutorialManager Tutorial()
    {
        GameObject go = Obj("Tutorial Manager");
        TutorialManager tutorial = go.AddComponent<TutorialManager>();
        tutorial.handObject = Obj("Hand", go.transform);
        tutorial.arrowObject = Obj("Arrow", go.transform);
        tutorial.circleMasking = Obj("Circle Masking", go.transform).transform;
        tutorial.backgroundBlockGroup = Obj("Background Block Group", go.transform);
        tutorial.handTouchArea = UIButton("Hand Touch Area", tutorial.backgroundBlockGroup.transform);
        tutorial.dialogueCharacterObject = Obj("Dialogue Character", go.transform);
        tutorial.characterObject = Obj("Character", tutorial.dialogueCharacterObject.transform);
        tutorial.boxObject = Obj("Box", tutorial.dialogueCharacterObject.transform);
        tutorial.textBox = UIText("Text Box", tutorial.boxObject.transform);
        return tutorial;
    }

    static PlayerController Snake()
    {
        GameObject snake = Obj("Snake", null, default, "Player");
        Rigidbody2D body = snake.AddComponent<Rigidbody2D>();
        // With no gravity and a mass of 0.02, the snake moves only under forces applied to it. It
        // has a 0.3 trigger circle for collisions.
        body.gravityScale = 0f;
        body.mass = 0.02f;
        Circle(snake, 0.3f);

        // Child order matters: the trail must be child 1.
        GameObject head = Obj("Head", snake.transform);
        AddSprite(head);
        // Head is child 0, Trail child 1 and RayCastPoint child 2.
        GameObject trail = Obj("Trail", snake.transform);
        TrailRenderer trailRenderer = trail.AddComponent<TrailRenderer>();
        trail.AddComponent<CustomSortingOrder>();
        GameObject rayCastPoint = Obj("RayCastPoint", snake.transform);

        // The magnet is made through the host rather than with Obj. It gets its own gravity-free
        // body and a 2-unit trigger circle.
        GameObject magnet = EngineHost.CreatePrefab("Magnet");
        magnet.tag = "Magnet";
        Circle(magnet, 2f);
        magnet.AddComponent<Rigidbody2D>().gravityScale = 0f;
        magnet.AddComponent<MagnetPowerUp>();

        PlayerController player = snake.AddComponent<PlayerController>();
        player.head = head.transform;
        player.trailRend = trailRenderer;
        player.trailGO = trail;
        player.RayCastPoint = rayCastPoint.transform;
        player.snakeTrailMaterial = new Material("Snake Trail");
        player.trailCurve = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(1, 0f));
        player.MagnetPrefab = magnet;
        // Continuing after a loss asks for 50 collectibles.
        player.requiredCollectiblesToContinue = 50;
        snake.AddComponent<PlayerEvents>();
        return player;
    }

    static GameObject ScreenWrap()
    {
        GameObject go = Obj("Screen Wrap Controller");
        ScreenWrapManager manager = go.AddComponent<ScreenWrapManager>();
        // The mask selects only layer 8, the layer every side below is put on.
        manager.layerMask = 1 << WrapLayer;
        // Each side is a trigger box on the wrap layer with a ScreenWrapCollider. Left and right
        // are 1×40, top and bottom 40×1, and all start at the origin.
        Collider2D Side(string name, Vector2 size)
        {
            GameObject side = Obj(name, go.transform);
            side.layer = WrapLayer;
            BoxCollider2D box = side.AddComponent<BoxCollider2D>();
            box.size = size;
            box.isTrigger = true;
            side.AddComponent<ScreenWrapCollider>();
            return box;
        }
        manager.leftCollider = Side("Left Wrap", new Vector2(1, 40));
        manager.rightCollider = Side("Right Wrap", new Vector2(1, 40));
        manager.topCollider = Side("Top Wrap", new Vector2(40, 1));
        manager.bottomCollider = Side("Bottom Wrap", new Vector2(40, 1));
        return go;
    }

    /// <summary>A square polygon, corners clockwise from the top left, each edge's Line named after the corner it ends at.</summary>
    public static PolygonController Polygon(string name, Vector3 centre, string tag = null, bool crumble = false, float half = 1f)
    {
        GameObject go = Obj(name, null, centre, tag);
        go.layer = PolygonLayer;
        AddSprite(go);
        Circle(go, half);
        go.AddComponent<Animator>();
        // Offsets run clockwise from the top left: 0 top-left, 1 top-right, 2 bottom-right, 3
        // bottom-left.
        Vector3[] offsets = { new Vector3(-half, half), new Vector3(half, half), new Vector3(half, -half), new Vector3(-half, -half) };
        GameObject[] corners = new GameObject[4];
        GameObject[] lines = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            corners[i] = Obj("Corner " + i, go.transform, centre + offsets[i]);
            // Each corner gets an inactive EdgeHighlight sprite at the corner's own position.
            AddSprite(Obj("EdgeHighlight", corners[i].transform, centre + offsets[i], null, false));
        }
        for (int i = 0; i < 4; i++)
        {
            Vector3 from = centre + offsets[(i + 3) % 4];
            Vector3 to = centre + offsets[i];
            lines[i] = Obj(i.ToString(), go.transform, (from + to) / 2, "Line");
            lines[i].transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg);
            BoxCollider2D box = lines[i].AddComponent<BoxCollider2D>();
            // The box lies along the edge: 2·half long, which equals the side length, and 0.2
            // thick.
            box.size = new Vector2(2 * half, 0.2f);
            box.isTrigger = true;
        }
        GameObject eyes = Obj("Eyes", go.transform, centre);
        EyeRolling eye = Obj("Eye", eyes.transform, centre).AddComponent<EyeRolling>();
        eye.Center = go.transform;
        eye.eyesCorrection = 0.2f;
        Obj("mouth", eyes.transform, centre).AddComponent<Animator>();

        PolygonController polygon = go.AddComponent<PolygonController>();
        polygon.corners = corners;
        polygon.lines = lines;
        polygon.eyes = eyes;
        // This layer mask matches go.layer set above, 1 << 9.
        polygon.polygonLayer = 1 << PolygonLayer;
        if (crumble)
        {
            polygon.canCrumble = true;
            go.AddComponent<Explodable>().allowRuntimeFragmentation = true;
            polygon.explodableSprites = new GameObject[] { Obj("Crumble Sprite", go.transform, centre) };
        }
        return polygon;
    }

    /// <summary>
    /// Collectibles are tagged "Small Collectible" and have a 0.4 trigger circle.
    /// </summary>
    static void Collectible(Vector3 position)
    {
        GameObject go = Obj("Collectible", null, position, "Small Collectible");
        AddSprite(go);
        Circle(go, 0.4f);
        go.AddComponent<CollectableScript>().speed = 20f;
    }

    /// <summary>
    /// Goals are tagged "Final" and have a 0.6 trigger circle. The sprite added here is the one
    /// handed to the goal.
    /// </summary>
    static GemGoal Goal(Vector3 position)
    {
        GameObject go = Obj("Goal", null, position, "Final");
        Circle(go, 0.6f);
        GemGoal goal = go.AddComponent<GemGoal>();
        goal.spriteRenderer = AddSprite(go);
        return goal;
    }
    #endregion

    #region Other scenes
    /// <summary>Build index 1: the map snake, a polygon and button per level, the map tutorial, lives, the store, mute and credits.</summary>
    public static void WorldMap()
    {
        GameObject cameraGO = Obj("Main Camera", null, new Vector3(0, 0, -10), "MainCamera");
        cameraGO.AddComponent<Camera>().orthographicSize = 10f;
        Obj("EventSystem").AddComponent<EventSystem>();
        GameObject canvasGO = Obj("Canvas");
        canvasGO.AddComponent<Canvas>();
        canvasGO.AddComponent<CanvasScaler>();
        canvasGO.AddComponent<AssignCameraToCanvas>();
        Transform canvas = canvasGO.transform;
        TutorialManager tutorial = Tutorial();

        GameObject snake = Obj("Map Snake", null, default, "Player");
        snake.AddComponent<Rigidbody2D>().gravityScale = 0f;
        GameObject head = Obj("Head", snake.transform);
        MapPlayerController map = snake.AddComponent<MapPlayerController>();
        map.head = head.transform;
        map.trailRend = Obj("Trail", snake.transform).AddComponent<TrailRenderer>();

        SceneLoadButton sceneButton = Obj("Scene Load Button").AddComponent<SceneLoadButton>();
        WorldManager world = Obj("World Manager").AddComponent<WorldManager>();
        WorldElement element = new WorldElement { levelButtons = new List<LevelButton>() };
        world.worldElements.Add(element);
        // All level buttons and the landing listener share this variable. A button stores its
        // level name, then the snake jumps, and landing loads whichever name was stored last. It
        // stays null until a button is clicked.
        string chosenLevel = null;
        map.OnSnakeLandedButton.AddListener(() => sceneButton.LoadScene(chosenLevel));
        for (int i = 0; i < levelsData.levels.Count; i++)
        {
            string levelName = levelsData.levels[i].levelName;
            // Map polygons step 3 right and 4 up per level: Level 1 at (-3, -4), Level 2 at (0,
            // 0), Level 8 at (18, 24). Their half size is 0.8.
            GameObject polygon = Polygon("Map " + levelName, new Vector3(-3 + 3 * i, -4 + 4 * i, 0), null, false, 0.8f).gameObject;
            // levelName is declared inside the loop body, so each button's lambda keeps its own
            // name.
            Button button = UIButton(levelName + " Button", canvas, () =>
            {
                chosenLevel = levelName;
                map.JumpToNewPolygon(polygon);
                map.SetJumping(true);
            });
            element.levelButtons.Add(new LevelButton { button = button, polygon = polygon });
        }

        WorldMapTutorial mapTutorial = Obj("World Map Tutorial").AddComponent<WorldMapTutorial>();
        mapTutorial.useCharacter = true;
        mapTutorial.characterText = "Tap here for the next level!";
        mapTutorial.useHand = true;
        // The hand points at Level 3's polygon, so this needs at least three levels.
        mapTutorial.handLocation = element.levelButtons[2].polygon.transform;
        mapTutorial.delay = 1f;
        Obj("World Tutorial Controller").AddComponent<WorldTutorialController>().tutorial1 = mapTutorial;

        AddHeart addHeart = Obj("Add Heart").AddComponent<AddHeart>();
        addHeart.heartNum = UIText("Heart Num", canvas);
        UIButton("Add Heart Button", canvas, addHeart.AddHeartWithAD);
        // This finds the Purchase Manager created in Boot, so the world map relies on the boot
        // managers still being loaded.
        PurchaseManager store = Object.FindObjectOfType<PurchaseManager>();
        UIButton("Store Button", canvas, () => store.Purchase100Coins("World Map"));
        UIButton("Restore Purchases Button", canvas, store.RestorePurchases);
        Mute mute = Obj("Mute").AddComponent<Mute>();
        mute.UnmutedImage = Obj("Unmuted Image", canvas).AddComponent<Image>();
        UIButton("Mute Button", canvas, () => mute.MuteAudio(true));
        UIButton("Unmute Button", canvas, () => mute.MuteAudio(false));

        GameObject creditsPanel = Obj("Credits Panel", canvas, default, null, false);
        Credits credits = creditsPanel.AddComponent<Credits>();
        credits.creditsTextFile = new TextAsset("Design, code and art\nby the snake team\n\nThanks for playing!");
        credits.textUI = UIText("Credits Text", creditsPanel.transform);
        GameObject viewport = Obj("Viewport", creditsPanel.transform);
        viewport.AddComponent<RectTransform>().sizeDelta = new Vector2(900, 800);
        GameObject content = Obj("Content", viewport.transform);
        // Content is 900×1100 inside an 800-high viewport, leaving 300 units to scroll.
        credits.ContentTransform = content.AddComponent<RectTransform>();
        credits.ContentTransform.sizeDelta = new Vector2(900, 1100);
        credits.CreditsScrollbar = creditsPanel.AddComponent<ScrollRect>();
        credits.CreditsScrollbar.viewport = viewport.GetComponent<RectTransform>();
        credits.CreditsScrollbar.content = credits.ContentTransform;
        credits.OnCreditsFinish.AddListener(() => creditsPanel.SetActive(false));
        // The panel is activated before OnDisplay runs.
        UIButton("Credits Button", canvas, () => { creditsPanel.SetActive(true); credits.OnDisplay(); });
        UIButton("Credits Pause Button", creditsPanel.transform, () => credits.changeScrollActive(false));
        UIButton("Credits Resume Button", creditsPanel.transform, () => credits.changeScrollActive(true));
    }

    /// <summary>The Loading Screen: four shapes with their masks and chunks over a fading background.</summary>
    public static void LoadingScreen()
    {
        GameObject cameraGO = Obj("Loading Camera", null, new Vector3(0, 0, -10));
        cameraGO.AddComponent<Camera>();
        GameObject canvasGO = Obj("Loading Canvas");
        Canvas canvas = canvasGO.AddComponent<Canvas>();
        // The scaler uses a 1080×1920 reference resolution.
        canvasGO.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 1920);
        GameObject group = Obj("BG Group", canvasGO.transform);
        group.AddComponent<CanvasGroup>();
        GameObject tempBG = Obj("Temp BG", canvasGO.transform);
        LoadingManager loading = Obj("Loading Manager").AddComponent<LoadingManager>();
        loading.MainCamera = cameraGO;
        loading.LoadingCanvas = canvas;
        loading.BGGroup = group;
        loading.TempBG = tempBG;
        for (int i = 0; i < 4; i++)
        {
            // The shapes and their masks stack downward 250 apart: y 400, 150, -100, -350. The
            // chunks stay at the origin.
            loading.Shapes[i] = Obj("Shape " + i, group.transform, new Vector3(0, 400 - 250 * i, 0));
            loading.MaskShapes[i] = Obj("Mask Shape " + i, group.transform, new Vector3(0, 400 - 250 * i, 0));
            loading.MaskChunks[i] = Obj("Mask Chunk " + i, group.transform);
        }
    }
    #endregion
}
