using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Tutorial()
    {
        Level(true);
    }

    static void Mesa4()
    {
        Level(false);
    }

    /// <summary>
    /// The level the scenes share: Tik, Tak, the camera, the Corgi managers, ScriptCollection, the spawners with
    /// their prefabs, the level restarter, the HUD with the power-up buttons, and the pause screen; the tutorial adds
    /// its steps.
    /// </summary>
    static void Level(bool tutorial)
    {
        SceneBuilder.Object("LevelManager").AddComponent<LevelManager>();
        GameObject camera = SceneBuilder.Object("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>().MinimumZoom = 8f;
        GameObject uiCamera = SceneBuilder.Object("UICamera");
        uiCamera.AddComponent<InputManager>();

        GameObject tik = SceneBuilder.Object("tik");
        tik.tag = "Player";
        tik.transform.localPosition = new Vector3(-65f, -21f, 0f);
        tik.AddComponent<Character>().CharacterType = Character.CharacterTypes.Player;
        tik.AddComponent<Health>();
        tik.AddComponent<CharacterJetpack>();
        tik.AddComponent<CharacterJump>();
        tik.AddComponent<CorgiController>();
        tik.AddComponent<Animator>();
        tik.AddComponent<CircleCollider2D>();
        SceneBuilder.Object("DashParticles", tik).AddComponent<ParticleSystem>();

        GameObject canvas = SceneBuilder.Object("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<BackButton>();
        GameObject hud = SceneBuilder.Object("HUD", canvas);
        Text distance = SceneBuilder.Text("Distance", hud, "0m");
        Text factor = SceneBuilder.Text("Factor", hud);
        Text lower = SceneBuilder.Text("Lower", hud);
        Text higher = SceneBuilder.Text("Higher", hud);
        GameObject bubble = SceneBuilder.Object("TakBubble", hud, false);
        Text takDistance = SceneBuilder.Text("TakDistance", bubble);
        GameObject takFlash = SceneBuilder.Object("TakFlash", hud);
        takFlash.AddComponent<Image>().enabled = false;

        GameObject tak = SceneBuilder.Object("Tak");
        tak.transform.localPosition = new Vector3(-75f, -21f, 0f);
        tak.AddComponent<Animator>();
        tak.AddComponent<CharacterHandleWeapon>();
        Tak takScript = tak.AddComponent<Tak>();
        takScript.Zoomout = 12f;
        takScript.Zoomin = 8f;
        takScript.ZoomSpeed = 0.5f;
        takScript.AbilityStartSfx = new AudioClip();
        takScript.Bubble = bubble;
        takScript.TakFlash = takFlash;
        takScript.Distance = takDistance;

        // The world the spawned things scroll in, and the spawners at its right edge.
        GameObject level = SceneBuilder.Object("Level");
        GameObject[] obstacles =
        {
            Obstacle("BearTrap", EnemyType.e_BearTrap, "Beartrap"), Obstacle("Blaster", EnemyType.e_Blaster, "Obstacle"),
            Obstacle("Traffic", EnemyType.e_Traffic, "Obstacle"), Obstacle("WoodenLog", EnemyType.e_WoodenLog, "Obstacle")
        };
        GameObject carrot = Carrot(null);
        GameObject carrotRow = Prefab("CarrotRow");
        for (int i = 0; i < 3; i++)
        {
            Carrot(carrotRow).transform.localPosition = new Vector3(i * 2f, 0f, 0f);
        }
        GameObject[] pickups =
        {
            Pickup("DashPickup", PowerUp.CurrentPowerupType.Dash, null), Pickup("FlyPickup", PowerUp.CurrentPowerupType.Flying, null),
            Pickup("ThrowPickup", PowerUp.CurrentPowerupType.ThrowingCarrot, null)
        };
        AddSpawner<Spawner>("PlatformSpawner", level).Set("ObjectTobeSpawned", Scenery("Ground", false));
        AddSpawner<BackgroundSpawner>("BackgroundSpawner", level).Set("bgTobeSpawned", Scenery("Bush", false));
        AddSpawner<SecondBackroundSpawner>("SecondBackroundSpawner", level).Set("bgTobeSpawned", Scenery("Mountain", true));
        AddSpawner<SecondBgSpawner>("SecondBgSpawner", level).Set("bgTobeSpawned", Scenery("Hill", true));
        AddSpawner<TreeSpawner>("TreeSpawner", level).Set("bgTobeSpawned", Scenery("Tree", false));
        AddSpawner<CarrotSpawner>("CarrotSpawner", level).Set("carrot", carrot).Set("carrotCollection", new[] { carrotRow });
        AddSpawner<EnemySpawner>("EnemySpawner", level).Set("Enemy", obstacles);
        AddSpawner<ObstacleSpawner>("ObstacleSpawner", level).Set("Obstacle", obstacles);
        PowerupSpawner powerupSpawner = AddSpawner<PowerupSpawner>("PowerupSpawner", level).Set("Powerup", pickups);
        GameObject restarter = SceneBuilder.Object("LevelRestarter");
        restarter.AddComponent<LevelRestarter>();
        restarter.AddComponent<CircleCollider2D>();

        // The power-up buttons (Fly, Dash, Throw), each with its meter as first child; Fly holds the height buttons.
        GameObject scripts = SceneBuilder.Object("ScriptCollection");
        PowerUp powerUp = scripts.AddComponent<PowerUp>();
        Carrot_o_Meter meter = scripts.AddComponent<Carrot_o_Meter>();
        CarrotThrow carrotThrow = scripts.AddComponent<CarrotThrow>();
        TikFly tikFly = scripts.AddComponent<TikFly>();
        FlyUpDown flyUpDown = scripts.AddComponent<FlyUpDown>();
        GameObject powerUps = SceneBuilder.Object("PowerUps", hud);
        Image graphic = SceneBuilder.Object("PowerUpGraphic", powerUps).AddComponent<Image>();
        Button fly = PowerUpButton("Fly", powerUps, tikFly.CallFlyPower);
        SceneBuilder.Button("Up", fly.gameObject, flyUpDown.SetUP);
        SceneBuilder.Button("Down", fly.gameObject, flyUpDown.Setdown);
        Button dash = PowerUpButton("Dash", powerUps, powerUp.Dash);
        Button throwButton = PowerUpButton("Throw", powerUps, carrotThrow.CallShoot);
        GameObject redFlash = SceneBuilder.Object("RedFlash", hud, false);
        redFlash.AddComponent<Image>();
        redFlash.AddComponent<Animator>();
        GameObject[] arc = new GameObject[4];
        for (int i = 0; i < arc.Length; i++)
        {
            arc[i] = SceneBuilder.Object("ThrownCarrot" + i, hud, false);
            arc[i].AddComponent<Image>();
        }

        powerUp.ScriptCollection = scripts;
        powerUp.UICameraRefernce = uiCamera;
        powerUp.PowerUpButtons = new[] { fly.gameObject, dash.gameObject, throwButton.gameObject };
        powerUp.Set("GraphicImage", graphic);
        meter.Set("ScriptCollection", powerUp).Set("BoostButton", dash.image);
        meter.RedFlash = redFlash;
        meter.PowerupSpawnerRefernce = powerupSpawner.gameObject;
        meter.TakRef = tak;
        meter.DashSound = new AudioClip();
        carrotThrow.Carrot = carrot;
        carrotThrow.Parent = level;
        carrotThrow.TakRef = tak;
        carrotThrow.RedFlash = redFlash;
        carrotThrow.CarrotArc = arc;
        carrotThrow.ThrowSound = new AudioClip();
        carrotThrow.ScriptCollectionReference = scripts;
        scripts.AddComponent<LevelHandler>().Set("DistanceCoveredText", distance).Set("FactorText", factor)
            .Set("lowerText", lower).Set("higherText", higher);
        scripts.AddComponent<SpawnerParent>();
        Image face = SceneBuilder.Object("Expression", hud).AddComponent<Image>();
        scripts.AddComponent<CharacterExpression>().Set("MaximumValue", 10).Set("CurrentExpression", face)
            .Set("Expressions", new[] { new Sprite(), new Sprite(), new Sprite() });
        scripts.AddComponent<NewTouchScript>();

        // The Corgi pause button, the pause screen (missions and settings tabs) and the countdown before play resumes.
        Button pause = SceneBuilder.Button("PauseButton", hud);
        PauseButton pauseButton = pause.gameObject.AddComponent<PauseButton>();
        pause.onClick.AddListener(() => pauseButton.PauseButtonAction(true));
        GameObject pauseScreen = SceneBuilder.Object("PauseScreen", canvas, false);
        PauseMenuUI pauseMenu = pauseScreen.AddComponent<PauseMenuUI>();
        pauseScreen.AddComponent<Backdrop>();
        SceneBuilder.Button("Resume", pauseScreen, () => pauseButton.PauseButtonAction(false));
        pauseMenu.settingsToggleBtn = SceneBuilder.Button("SettingsTab", pauseScreen, pauseMenu.OnSettingsToggled);
        pauseMenu.missionsToggleBtn = SceneBuilder.Button("MissionsTab", pauseScreen, pauseMenu.OnMissionsToggled);
        pauseMenu.settingsMenu = SceneBuilder.Object("PauseSettings", pauseScreen);
        SceneBuilder.Text("SettingsTitle", pauseMenu.settingsMenu, "Settings");
        pauseMenu.missionsMenu = SceneBuilder.Object("PauseMissions", pauseScreen);
        pauseMenu.missionDetailsGrid = SceneBuilder.Object("MissionGrid", pauseMenu.missionsMenu).AddComponent<GridLayoutGroup>();
        GameObject row = Prefab("MissionRow");
        MissionObj mission = row.AddComponent<MissionObj>();
        mission.missionDescriptionText = SceneBuilder.Text("MissionDescription", row);
        mission.tick = SceneBuilder.Object("Tick", row);
        pauseMenu.missionDetailsTemplate = mission;
        pauseMenu.defaultSprite = new Sprite();
        pauseMenu.toggledSprite = new Sprite();
        pauseMenu.disabledSprite = new Sprite();
        GameObject unpause = SceneBuilder.Object("UnPauseReady", canvas, false);
        UnPauseReady ready = unpause.AddComponent<UnPauseReady>();
        ready.counterLabel = SceneBuilder.Text("Countdown", unpause);
        ready.countDownFrom = 3;
        pauseMenu.unpauseReady = unpause;
        GUIManager gui = SceneBuilder.Object("GUIManager").AddComponent<GUIManager>();
        gui.HUD = hud;
        gui.PauseScreen = pauseScreen;

        GameObject banner = SceneBuilder.Object("MissionComplete", canvas);
        banner.AddComponent<MissionCompleteNotificationPanel>().missionText = SceneBuilder.Text("CompletedText", banner);

        if (tutorial)
        {
            GameObject steps = TutorialSteps(scripts.AddComponent<Tutorial>(), canvas, pause.gameObject);
            pauseMenu.tutorialObj = steps;
            ready.tutorialObj = steps;
        }
    }

    /// <summary>
    /// The tutorial's full-screen step panels, each closed by its button, the Skip button over them, and the
    /// triggers along the run with the carrot, obstacle and power-ups the steps teach.
    /// </summary>
    static GameObject TutorialSteps(Tutorial tutorial, GameObject canvas, GameObject pauseButton)
    {
        GameObject steps = SceneBuilder.Object("TutorialSteps", canvas);
        tutorial.PauseButton = pauseButton;
        tutorial.GameIntro = Step(steps, "GameIntro", "Help Tik run away from Tak!", "Start", tutorial.CloseGameIntroTut);
        tutorial.Carrottutorial = Step(steps, "CarrotTutorial", "Collect carrots", "CarrotOk", tutorial.CloseCarrot);
        tutorial.JumpTutorial = Step(steps, "JumpTutorial", "Tap to jump", "Jump", tutorial.CloseJump);
        tutorial.DoubleJumpTutorial = Step(steps, "DoubleJumpTutorial", "Tap twice to double jump", "DoubleJump", tutorial.CloseJump);
        tutorial.ObstacleTutorial = Step(steps, "ObstacleTutorial", "Jump over obstacles", "ObstacleOk", tutorial.CloseObstacleTutorial);
        tutorial.TrapTutorial = Step(steps, "TrapTutorial", "Beware of bear traps", "TrapOk", tutorial.CloseTrapTutorial);
        tutorial.DashPowerup = Step(steps, "DashTutorial", "Pick the Dash power-up", "DashOk", tutorial.CloseDashPowerup);
        tutorial.DashpowerupButtonTutorial = Step(steps, "DashButtonTutorial", "Press Dash to boost", "DashButtonOk", tutorial.CloseDashPowerupButton);
        tutorial.FlyPowerTutorial = Step(steps, "FlyTutorial", "Pick the Fly power-up", "FlyOk", tutorial.CloseFlyPowerupButton);
        tutorial.SwipeflyPowerTutorial = Step(steps, "SwipeTutorial", "Swipe up or down to fly higher or lower", "SwipeOk", tutorial.CloseSwipeFlyPowerupButton);
        tutorial.ThrowCarrotTutorial = Step(steps, "ThrowTutorial", "Throw a carrot at Tak", "ThrowOk", tutorial.ClosethrowCarrotPowerupButton);
        tutorial.endOfTutorial = Step(steps, "EndOfTutorial", "Well done! Now the real run begins", "Finish", tutorial.CloseTutorialButton);
        tutorial.SkipButton = SceneBuilder.Button("Skip", steps, tutorial.OnSkipTutorial, false).gameObject;

        GameObject track = SceneBuilder.Object("TutorialTrack");
        for (int i = 0; i < 10; i++)
        {
            Trigger(track, "TutorialTrigger", "Untagged", 10f + i * 40f);
        }
        Trigger(track, "JumpToggle", "pause", 150f);
        Trigger(track, "JumpToggle", "pause", 170f);
        Carrot(track).transform.localPosition = new Vector3(20f, -21f, 0f);
        Obstacle("WoodenLog", EnemyType.e_WoodenLog, "Obstacle", track).transform.localPosition = new Vector3(140f, -22f, 0f);
        Obstacle("BearTrap", EnemyType.e_BearTrap, "Beartrap", track).transform.localPosition = new Vector3(160f, -22f, 0f);
        Pickup("DashPickup", PowerUp.CurrentPowerupType.Dash, track).transform.localPosition = new Vector3(180f, -18f, 0f);
        Pickup("FlyPickup", PowerUp.CurrentPowerupType.Flying, track).transform.localPosition = new Vector3(260f, -18f, 0f);
        Pickup("ThrowPickup", PowerUp.CurrentPowerupType.ThrowingCarrot, track).transform.localPosition = new Vector3(340f, -18f, 0f);
        return steps;
    }

    static GameObject Step(GameObject steps, string name, string text, string button, UnityEngine.Events.UnityAction close)
    {
        GameObject panel = SceneBuilder.Object(name, steps, false);
        panel.AddComponent<Backdrop>();
        SceneBuilder.Text(name + "Text", panel, text);
        SceneBuilder.Button(button, panel, close);
        return panel;
    }

    static void Trigger(GameObject track, string name, string tag, float x)
    {
        GameObject trigger = SceneBuilder.Object(name, track);
        trigger.tag = tag;
        trigger.transform.localPosition = new Vector3(x, -21f, 0f);
        trigger.AddComponent<TutorialCollider>();
        trigger.AddComponent<CircleCollider2D>();
    }

    /// <summary>
    /// An asset outside the scene that the spawners copy.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject go = SceneBuilder.Object(name);
        go.tag = tag;
        return PlayerLoop.Prefab(go);
    }

    static T AddSpawner<T>(string name, GameObject level) where T : Component
    {
        GameObject spawner = SceneBuilder.Object(name);
        spawner.transform.localPosition = new Vector3(10f, -20f, 0f);
        return spawner.AddComponent<T>().Set("parent", level);
    }

    /// <summary>
    /// A piece of scenery; the far ones carry their own BgMover, as their spawners add no mover.
    /// </summary>
    static GameObject[] Scenery(string name, bool mover)
    {
        GameObject piece = Prefab(name);
        piece.AddComponent<SpriteRenderer>();
        if (mover)
        {
            piece.AddComponent<BgMover>();
        }
        return new[] { piece };
    }

    static GameObject Carrot(GameObject parent)
    {
        GameObject carrot = parent == null ? Prefab("Carrot") : SceneBuilder.Object("Carrot", parent);
        carrot.AddComponent<Coin>();
        carrot.AddComponent<CircleCollider2D>();
        return carrot;
    }

    static GameObject Obstacle(string name, EnemyType type, string tag, GameObject parent = null)
    {
        GameObject obstacle = parent == null ? Prefab(name) : SceneBuilder.Object(name, parent);
        obstacle.tag = tag;
        obstacle.AddComponent<MyEnemy>().EnemyType = type;
        obstacle.AddComponent<Animator>().enabled = false;
        obstacle.AddComponent<CircleCollider2D>();
        GameObject jumpOver = SceneBuilder.Object("JumpOver", obstacle);
        jumpOver.AddComponent<JumpOverDetector>().obstacleType = type;
        jumpOver.AddComponent<CircleCollider2D>();
        return obstacle;
    }

    static GameObject Pickup(string name, PowerUp.CurrentPowerupType type, GameObject parent)
    {
        // The tutorial's own pickups are untagged, so that a dash hides only the spawned ones.
        GameObject pickup = parent == null ? Prefab(name, "Powerup") : SceneBuilder.Object(name, parent);
        pickup.AddComponent<FlyPickup>().powerup = type;
        pickup.AddComponent<CircleCollider2D>();
        return pickup;
    }

    static Button PowerUpButton(string name, GameObject parent, UnityEngine.Events.UnityAction onClick)
    {
        Button button = SceneBuilder.Button(name, parent, onClick, false);
        SceneBuilder.Object(name + "Meter", button.gameObject).AddComponent<Image>();
        return button;
    }
}
