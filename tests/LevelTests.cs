/*
 * Tests replay a player's path from a fresh launch through the tutorial to Mesa4. Play runs the
 * host as a separate process and returns all it printed, which tests search by pattern or split on
 * "== " into the screens each "show" prints; Start runs the host in this process so a test can
 * then inspect live objects, components and static speed fields, adding commands with Command.
 * Path joins the launch commands with a test's own steps, and SkipToMesa4 is the shortest way from
 * the tutorial to Mesa4. Each test builds a new Game, so every run starts with a new data folder.
 */
using System.Linq;
using System.Text.RegularExpressions;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 11 to 15: running, obstacles and Tak, power-ups, the tutorial, pause and resume, in the Tutorial and Mesa4
/// scenes reached from a fresh launch as a player gets there.
/// </summary>
public class LevelTests
{
    // A fresh launch to the end of the tutorial's intro: consent, age, licence, the day's reward, Play, the intro's Start.
    static readonly string[] ToTutorial =
    {
        "wait 15", "click OkButton", "age 30", "click TickBox", "click AcceptBtn", "click ClaimBtn", "click PlayBtn", "wait 1.5", "click Start"
    };
    /// <summary>
    /// Hitting the trigger, choosing Skip, confirming with Yes, then a second of game time lands in
    /// Mesa4.
    /// </summary>
    static readonly string[] SkipToMesa4 = { "hit TutorialTrigger", "click Skip", "click YesButton", "wait 1" };

    /// <summary>
    /// Both arrays go after ToTutorial in order; the split lets a test pass a shared list such as
    /// SkipToMesa4 and then its own steps.
    /// </summary>
    static string[] Path(string[] first, params string[] then)
    {
        return ToTutorial.Concat(first).Concat(then).ToArray();
    }

    static int Count(string text, string line)
    {
        // Counts whole lines equal to line, allowing a trailing \r, since Multiline $ matches only
        // before \n: "Hit" counts a "Hit" line but not "Hit twice".
        return Regex.Matches(text, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
    }

    [Fact]
    public void RunningCountsDistanceSpeedsUpAndPicksCarrots()
    {
        // One carrot picked leaves 9 of the mission's 10, and about 37 seconds of running reads 50
        // to 59 m with factor 8.
        string shown = new Game().Play(Path(SkipToMesa4, "wait 5", "hit Carrot", "wait 32", "show", "click PauseButton", "show"));
        Assert.Contains("== Mesa4", shown);
        Assert.Matches("Distance: 5[0-9]m", shown);
        Assert.Contains("Factor: 8", shown);
        Assert.Contains("Higher: 100", shown);
        Assert.Contains("Lower: 1", shown);
        Assert.Contains("Collect 10 carrots<color=#FFED00FF> 9 Left</color>", shown);
    }

    [Fact]
    public void SpeedStepsByDistanceAndSpawnsScrollAway()
    {
        Game game = new Game();
        game.Start(Path(SkipToMesa4, "wait 30"));
        // Thirty seconds into Mesa4 the level speed factor is 7 and carrots spawn every 4 seconds.
        Assert.Equal(7f, LevelMover.factor);
        Assert.Equal(4f, SpawnerParent.carrotpawnfrequency);
        Assert.Contains(PlayerLoop.AllObjects(), go => go.name == "Ground(Clone)" && go.GetComponent<LevelMover>() != null);
        game.Command("wait 10");
        Assert.Equal(8f, LevelMover.factor);
        Assert.Equal(3.5f, SpawnerParent.carrotpawnfrequency);
        Assert.Equal(3.9f, SpawnerParent.enemyfrequency, 3);
        // The background moves at 1.42 times the level factor: 8 × 1.42 = 11.36.
        Assert.Equal(8f * 1.42f, BgMover.factor, 3);
        game.Command("wait 200");
        Assert.True(LevelMover.factor > 10f);
        // After the long run, no child of Level is further left than x = -201.
        Assert.All(GameObject.Find("Level").transform.Cast<Transform>(), t => Assert.True(t.localPosition.x >= -201f));
    }

    [Fact]
    public void ObstaclesHurtTikAndBringTakCloser()
    {
        Game game = new Game();
        game.Start(Path(SkipToMesa4, "wait 18"));
        GameObject tak = GameObject.Find("Tak");
        float away = tak.transform.localPosition.x;
        // Eighteen seconds into Mesa4 Tak is more than 84.9 left of its origin and the TakDistance
        // text reads 10 to 29 m.
        Assert.True(away < -84.9f);
        Assert.Matches("^[12][0-9]m$", GameObject.Find("TakDistance").GetComponent<Text>().text);
        Assert.True(GameObject.Find("TakFlash").GetComponent<Image>().enabled);
        CameraController camera = Camera.main.GetComponent<CameraController>();
        Assert.Equal(8f, camera.MinimumZoom);
        // Waits up to 60 seconds, one at a time, for a wooden log to be spawned.
        for (int i = 0; i < 60 && PlayerLoop.AllObjects().All(go => go.name != "WoodenLog(Clone)"); i++)
        {
            game.Command("wait 1");
        }
        // Another obstacle running into the log hurts no one; the player does.
        GameObject log = PlayerLoop.AllObjects().First(go => go.name == "WoodenLog(Clone)");
        // The log's own child collider enters its trigger; the single "Hit" line counted below
        // shows that this contact hurts no one.
        log.SendMessage("OnTriggerEnter2D", log.transform.GetChild(0).GetComponent<Collider2D>());
        game.Command("hit WoodenLog", "wait 2");
        Assert.Equal(1, Count(game.Output.ToString(), "Hit"));
        Assert.True(GameObject.Find("tik").GetComponent<Animator>().GetBool("Hurt"));
        Assert.True(tak.transform.localPosition.x > away);
        // A hit widens the camera's minimum zoom from 8 to 12; twelve seconds later it is back to
        // 8.
        Assert.Equal(12f, camera.MinimumZoom);
        game.Command("wait 12");
        Assert.Equal(8f, camera.MinimumZoom);
    }

    [Fact]
    public void BearTrapKillsOnlyWhenNotInvulnerable()
    {
        Game game = new Game();
        game.Start(Path(new string[0], "hit DashPickup", "click Dash", "hit BearTrap"));
        // Right after Dash the player is invulnerable, so the trap does not count as a trap death.
        Assert.False(GameObject.Find("LevelManager").GetComponent<LevelManager>().trapdeath);
        // Thirteen seconds on, past the invulnerability the dash test sees end by 12.5 s, the
        // second trap kills, and "Trap" is printed once.
        game.Command("wait 13", "hit BearTrap");
        Assert.True(GameObject.Find("LevelManager").GetComponent<LevelManager>().trapdeath);
        Assert.Equal(1, Count(game.Output.ToString(), "Trap"));
    }

    [Fact]
    public void PowerUpsShowTheirButtonsAndAct()
    {
        string[] screens = new Game().Play(Path(new string[0], "hit DashPickup", "show", "click Dash", "show", "wait 11",
            "hit FlyPickup", "show", "swipe up", "hit ThrowPickup", "show", "click Throw", "show")).Split("== ");
        // screens[0] is what was printed before the first "show"; a button name followed directly
        // by a newline is listed without "(not interactable)".
        Assert.Contains("[Dash]\n", screens[1]);
        Assert.Contains("[Dash] (not interactable)", screens[2]);
        // Fly brings the Up and Down buttons, listed in this order; the "Up Swipe" line printed by
        // the swipe after this show falls in the same segment.
        Assert.Contains("[Fly]\n[Up]\n[Down]", screens[3]);
        Assert.Contains("Up Swipe", screens[3]);
        Assert.Contains("[Throw]", screens[4]);
        Assert.DoesNotContain("[Fly]", screens[4]);
        Assert.DoesNotContain("[Throw]", screens[5]);
    }

    [Fact]
    public void DashBoostsThenRestoresSpeedAndSpawnIntervals()
    {
        Game game = new Game();
        game.Start(Path(new string[0], "hit DashPickup", "click Dash", "wait 5"));
        Health health = GameObject.Find("tik").GetComponent<Health>();
        Image meter = GameObject.Find("DashMeter").GetComponent<Image>();
        // Five seconds into Dash the level factor is 7 × 1.5 = 10.5 and the background and
        // platform spawn intervals are divided by 1.5.
        Assert.Equal(10.5f, LevelMover.factor, 3);
        Assert.Equal(4.15f / 1.5f, SpawnerParent.bgspawnfrequency, 3);
        Assert.Equal(1f / 1.5f, SpawnerParent.platformspawnfrequency, 3);
        Assert.True(health.Invulnerable);
        Assert.InRange(meter.fillAmount, 0.4f, 0.6f);
        // At 10.5 seconds speeds and intervals are back, the Dash button is gone, and
        // invulnerability lasts until some time in the next 2 seconds.
        game.Command("wait 5.5");
        Assert.Equal(7f, LevelMover.factor);
        Assert.Equal(7f * 1.42f, BgMover.factor, 3);
        Assert.Equal(4.15f, SpawnerParent.bgspawnfrequency, 3);
        Assert.Equal(1f, SpawnerParent.platformspawnfrequency, 3);
        Assert.Null(GameObject.Find("Dash"));
        Assert.True(health.Invulnerable);
        game.Command("wait 2");
        Assert.False(health.Invulnerable);
    }

    [Fact]
    public void FlyRaisesTikToTheHeightSwipesAndButtonsSet()
    {
        Game game = new Game();
        game.Start(Path(new string[0], "hit FlyPickup", "wait 4"));
        GameObject tik = GameObject.Find("tik");
        CharacterJetpack jetpack = tik.GetComponent<CharacterJetpack>();
        // Four seconds into flight the player is between 5 and 6 high.
        Assert.InRange(tik.transform.position.y, 5f, 6f);
        game.Command("swipe up", "wait 1");
        // An up swipe raises the target height to 10, and the Down button sets it back to 6.
        Assert.Equal(10f, jetpack.upperposition);
        Assert.InRange(tik.transform.position.y, 9f, 10f);
        game.Command("click Down", "wait 1");
        Assert.Equal(6f, jetpack.upperposition);
        game.Command("wait 10", "swipe up");
        // Once the flight has ended, a swipe leaves the target height at 6 and the player at y =
        // -21.
        Assert.Equal(-21f, tik.transform.position.y);
        Assert.Equal(6f, jetpack.upperposition);
    }

    [Fact]
    public void TakRecoversAfterTheThrowLevelSeconds()
    {
        Game game = new Game();
        game.Start(Path(new string[0], "hit ThrowPickup", "click Throw", "wait 9"));
        Animator tak = GameObject.Find("Tak").GetComponent<Animator>();
        // Nine seconds after the throw Tak is still caught and not called, and the Throw button is
        // gone; 1.5 seconds later Tak recovers.
        Assert.True(tak.GetBool("Catch"));
        Assert.False(MyEnemy.shouldcalltak);
        Assert.Null(GameObject.Find("Throw"));
        game.Command("wait 1.5");
        Assert.False(tak.GetBool("Catch"));
        Assert.True(MyEnemy.shouldcalltak);
    }

    [Fact]
    public void TutorialWalksItsStepsAndEndsInMesa4()
    {
        Game game = new Game();
        // Each of the ten tutorial triggers is hit and its button clicked in order before the last
        // trigger shows the end text.
        string shown = game.Play(Path(new string[0], "hit TutorialTrigger", "click CarrotOk", "hit TutorialTrigger", "click Jump",
            "hit TutorialTrigger", "click DoubleJump", "hit TutorialTrigger", "click ObstacleOk", "hit TutorialTrigger", "click DashOk",
            "hit TutorialTrigger", "click DashButtonOk", "hit TutorialTrigger", "click FlyOk", "hit TutorialTrigger", "click SwipeOk",
            "hit TutorialTrigger", "click ThrowOk", "hit TutorialTrigger", "show", "click Finish", "show"));
        Assert.Contains("EndOfTutorialText: Well done! Now the real run begins", shown);
        Assert.Contains("== Mesa4", shown);
        // Pref reads prefs.json in the data folder and gives 0 for a missing key, so 1 means the
        // finished tutorial was saved.
        Assert.Equal(1, game.Pref("Tutorial"));
    }

    [Fact]
    public void TutorialStepsComeInOrderSkipAsksAndJumpToggles()
    {
        Game game = new Game();
        // Take(8) stops before "click Start": time is frozen and jumping not yet allowed while the
        // intro is open.
        game.Start(ToTutorial.Take(8).ToArray());
        CharacterJump jump = GameObject.Find("tik").GetComponent<CharacterJump>();
        Assert.False(jump.AbilityPermitted);
        Assert.Equal(0f, Time.timeScale);
        game.Command("click Start", "hit TutorialTrigger");
        Assert.NotNull(GameObject.Find("CarrotTutorial"));
        game.Command("click CarrotOk", "hit TutorialTrigger");
        Assert.NotNull(GameObject.Find("JumpTutorial"));
        Assert.True(jump.AbilityPermitted);
        // Pause, then Resume and four seconds, a longer wait than the three-second countdown the
        // pause test shows, bring the time scale back to 1.
        game.Command("click Jump", "click PauseButton", "click Resume", "wait 4");
        Assert.Equal(1f, Time.timeScale);
        // Hitting JumpToggle turns jumping off and a second hit turns it back on; the toggle
        // object stays in the scene.
        game.Command("hit JumpToggle");
        Assert.False(jump.AbilityPermitted);
        Assert.NotNull(GameObject.Find("JumpToggle"));
        // Skip followed by No keeps the tutorial going at its next step.
        game.Command("hit JumpToggle", "hit TutorialTrigger", "click Skip", "click NoButton");
        Assert.True(jump.AbilityPermitted);
        Assert.NotNull(GameObject.Find("DoubleJumpTutorial"));
        game.Command("click DoubleJump", "hit TutorialTrigger");
        Assert.NotNull(GameObject.Find("ObstacleTutorial"));
        Assert.Equal("Tutorial", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Skip followed by Yes changes the scene to Mesa4 with no wait and marks the tutorial
        // completed.
        game.Command("click Skip", "click YesButton");
        Assert.Equal("Mesa4", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(GameMissionManager.IsTutorialCompleted);
    }

    [Fact]
    public void PauseShowsSettingsBeforeTheTutorialMissionsAfterAndResumesAfterACountdown()
    {
        string[] screens = new Game().Play(Path(new[] { "click PauseButton", "show", "click Resume", "show", "wait 3.5", "show" },
            SkipToMesa4.Concat(new[] { "click PauseButton", "show" }).ToArray())).Split("== ");
        // While the tutorial is paused, the Missions tab cannot be used and the Settings panel is
        // shown with no mission.
        Assert.Contains("[MissionsTab] (not interactable)", screens[1]);
        Assert.Contains("SettingsTitle: Settings", screens[1]);
        Assert.DoesNotContain("MissionDescription", screens[1]);
        // After Resume a countdown from 3 is shown in place of the Resume button, and it is gone
        // 3.5 seconds later.
        Assert.Contains("Countdown: 3", screens[2]);
        Assert.DoesNotContain("[Resume]", screens[2]);
        Assert.DoesNotContain("Countdown", screens[3]);
        // Paused in Mesa4, the Missions tab is usable and shows the carrot mission instead of
        // Settings.
        Assert.Contains("[MissionsTab]\n", screens[4]);
        Assert.Contains("MissionDescription: Collect 10 carrots", screens[4]);
        Assert.DoesNotContain("SettingsTitle", screens[4]);
    }
}
