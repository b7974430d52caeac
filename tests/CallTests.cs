/*
 * Tests drive game components by direct calls after Game.Start has launched the host in this
 * process, then read live objects, static fields, PlayerPrefs and the console text that Start
 * routes into Game.Output. Every test makes a new Game, so it gets a new data folder, and Game.cs
 * turns off parallel test runs, so no two tests touch these statics at once. Small helpers build
 * what a level would hold: a player with Character, Health, weapon handling and a collider, and
 * pickups with a renderer and a collider. The mission test relaunches the game several times on
 * one data folder, writing the saved tracker file before each start.
 */
using System.Collections.Generic;
using System.IO;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job 19: the calls the rest of the game makes (no caller in these files), made directly on the in-process host.
/// </summary>
public class CallTests
{
    /// <summary>
    /// Commands typed right after launch: fifteen seconds of game time, the OkButton that also
    /// opens LevelTests' launch path, then one more second; tests whose calls need that screen
    /// passed use this, the others start with no commands.
    /// </summary>
    static readonly string[] ToMenu = { "wait 15", "click OkButton", "wait 1" };

    /// <summary>
    /// Records each callback as one string in Calls, in the order it arrives, so the Zapr test can
    /// compare the whole sequence and its argument text in one assertion.
    /// </summary>
    class ZaprListener : IZaprVideoAdListener, IZaprAdStatusListener
    {
        public List<string> Calls = new List<string>();
        public void onResponseReceived(string vastXml) { Calls.Add("response " + vastXml); }
        public void onVideoAdReady(string vastXml) { Calls.Add("ready " + vastXml); }
        public void onVideoAdStarted() { Calls.Add("started"); }
        public void onVideoAdClicked() { Calls.Add("clicked"); }
        public void onVideoAdFinished() { Calls.Add("finished"); }
        public void onVideoPlayerClosed() { Calls.Add("closed"); }
        public void onVideoAdError(string error) { Calls.Add("error " + error); }
        public void onAdAlreadyLoaded(string adUnitId) { Calls.Add("loaded " + adUnitId); }
        /// <summary>
        /// Code and message are joined with spaces, so the test's "3|too many requests" message
        /// must reach this method as 3 and "too many requests".
        /// </summary>
        public void onAdRequestBlocked(int code, string message) { Calls.Add("blocked " + code + " " + message); }
    }

    /// <summary>
    /// The player character as a level holds it: a collider, a player Character, Health and weapon handling.
    /// </summary>
    static Collider2D Player()
    {
        // Health starts at 4 so the later steps of the item test can be traced: Stimpack +3 gives
        // 7, the inventory health item +2 gives 9.
        GameObject tik = new GameObject("player");
        tik.AddComponent<Character>().CharacterType = Character.CharacterTypes.Player;
        tik.AddComponent<Health>().CurrentHealth = 4;
        tik.AddComponent<CharacterHandleWeapon>();
        return tik.AddComponent<CircleCollider2D>();
    }

    /// <summary>
    /// Each pickup gets a SpriteRenderer and a collider beside its own component; the TimeModifier
    /// steps read the renderer's enabled flag.
    /// </summary>
    static T Item<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<CircleCollider2D>();
        return go.AddComponent<T>();
    }

    [Fact]
    public void PowerupLevelsAndCosts()
    {
        Game g = new Game();
        g.Start(ToMenu);
        PowerupData data = PowerupData.Instance;
        PowerUpAttributes dash = data.GetAttribute(PowerUp.CurrentPowerupType.Dash);
        // A new game starts Dash at level 10, with level value 10, next-level cost 100 and maximum
        // level 15.
        Assert.Equal(10, dash.GetLevel());
        Assert.Equal(10, dash.GetLevelValue());
        Assert.Equal(100, dash.GetNextLevelCost());
        Assert.Equal(15, dash.GetMaxLevel());
        dash.SetLevel(15);
        // Sixteen is past the maximum, so the level stays at 15, as the next assertion checks.
        dash.SetLevel(16);
        Assert.Equal(15, dash.GetLevel());
        Assert.True(dash.IsMaxUpgraded());
        // At the maximum level the next cost reads 500.
        Assert.Equal(500, dash.GetNextLevelCost());
        Assert.False(data.HasMaxUpgradedAllPowerups());
        // The check turns true only once Flying and ThrowingCarrot are also at 15; with these
        // three at maximum it holds.
        data.GetAttribute(PowerUp.CurrentPowerupType.Flying).SetLevel(15);
        data.GetAttribute(PowerUp.CurrentPowerupType.ThrowingCarrot).SetLevel(15);
        Assert.True(data.HasMaxUpgradedAllPowerups());
    }

    [Fact]
    public void AdmobBannerIsShownAndDestroyed()
    {
        Game g = new Game();
        g.Start();
        RGAdmobManager.Initialize();
        // A tenth of a second of game time passes between initialising and the banner request.
        g.Command("wait 0.1");
        RGAdmobManager.Instance.ShowAdMobBanner("Banner_Missions", GoogleMobileAds.Api.AdPosition.Bottom);
        RGAdmobManager.Instance.DestroyBannerAd();
        // Start sent the console to Output, so the log lines are checked only for presence there,
        // not for their order.
        string output = g.Output.ToString();
        Assert.Contains("MobileAds: initialised with YOUR_ADMOB_APP_ID", output);
        Assert.Contains("MobileAds: banner YOUR_BANNER_MISSIONS_UNIT_ID (adaptive full width) loaded at Bottom", output);
        Assert.Contains("HandleAdLoaded event received", output);
        Assert.Contains("MobileAds: banner YOUR_BANNER_MISSIONS_UNIT_ID destroyed", output);
    }

    [Fact]
    public void ZaprPassesSettingsOnAndCallbacksReachTheListener()
    {
        Game g = new Game();
        g.Start();
        GameObject go = new GameObject("ZaprAds");
        ZaprVideoAdPlugin zapr = go.AddComponent<ZaprVideoAdPlugin>();
        ZaprListener listener = new ZaprListener();
        zapr.setTestModeEnabled(true);
        zapr.setPreCachingEnabled(false);
        zapr.setUserInfo(25, "female");
        zapr.enableVideoAdCloseButton(true);
        zapr.setAdStatusListener(listener);
        zapr.loadVideoAd("unit-1", listener);
        string output = g.Output.ToString();
        // Each setter prints one ZaprVideoPlugin line with its argument, as the host shows the
        // plugin's calls.
        Assert.Contains("ZaprVideoPlugin.setTestModeEnabled(True)", output);
        Assert.Contains("ZaprVideoPlugin.setPreCachingEnabled(False)", output);
        Assert.Contains("ZaprVideoPlugin.setUserInfo(25, female)", output);
        Assert.Contains("ZaprVideoPlugin.enableVideoAdCloseButton(True)", output);
        // The last argument is the name of the object the plugin was added to, and the callbacks
        // below are sent to that same object as messages.
        Assert.Contains("ZaprVideoPlugin.loadVideoAd(com.unity3d.player.UnityPlayer.currentActivity, unit-1, ZaprAds)", output);
        go.SendMessage("onZaprVideoAdReady", "<VAST/>");
        go.SendMessage("onZaprVideoAdStarted", "");
        go.SendMessage("onZaprVideoAdFinished", "");
        go.SendMessage("onZaprVideoPlayerClosed", "");
        go.SendMessage("onZaprVideoAdAlreadyLoaded", "unit-1");
        // The message carries code and text in one string with a bar between them.
        go.SendMessage("onZaprVideoAdRequestBlocked", "3|too many requests");
        // A null ad unit id makes the plugin report "AdUnitId is invalid" to the listener's error
        // callback, the last entry expected below.
        zapr.loadVideoAd(null, listener);
        // No "response" or "clicked" entry appears, because those messages are never sent; the
        // listener set by setAdStatusListener receives the loaded and blocked calls.
        Assert.Equal(new[] { "ready <VAST/>", "started", "finished", "closed", "loaded unit-1", "blocked 3 too many requests", "error AdUnitId is invalid" }, listener.Calls);
    }

    [Fact]
    public void CorgiItemsGiveTheirEffectToThePlayer()
    {
        Game g = new Game();
        g.Start(ToMenu);
        Collider2D player = Player();
        // Points and carrots are read first so each check is a difference from what the launch
        // left.
        int points = GameManager.Instance.Points;
        int carrots = Achievements.carrotscollectedoverall;

        Coin coin = Item<Coin>("Carrot");
        coin.SendMessage("OnTriggerEnter2D", player);
        // The coin is checked after a tenth of a second of game time; a destroyed Unity object
        // compares equal to null.
        g.Command("wait 0.1");
        Assert.True(coin == null);
        // One carrot pickup adds one point and one to the lifetime carrot count.
        Assert.Equal(points + 1, GameManager.Instance.Points);
        Assert.Equal(carrots + 1, Achievements.carrotscollectedoverall);

        Stimpack stimpack = Item<Stimpack>("Stimpack");
        stimpack.HealthToGive = 3;
        stimpack.SendMessage("OnTriggerEnter2D", player);
        // The player's health goes from 4 to 7 with HealthToGive 3, and the stimpack's object is
        // then inactive.
        Assert.Equal(7, player.GetComponent<Health>().CurrentHealth);
        Assert.False(stimpack.gameObject.activeSelf);

        Weapon gun = new GameObject("gun").AddComponent<Weapon>();
        PickableWeapon weapon = Item<PickableWeapon>("PickableWeapon");
        weapon.WeaponToGive = gun;
        // A collider with no Character, as on this rock, leaves the weapon pickup active and the
        // player unchanged.
        weapon.SendMessage("OnTriggerEnter2D", new GameObject("rock").AddComponent<CircleCollider2D>());
        Assert.True(weapon.gameObject.activeSelf);
        weapon.SendMessage("OnTriggerEnter2D", player);
        Assert.Equal(gun, player.GetComponent<CharacterHandleWeapon>().CurrentWeapon);

        Inventory inventory = new GameObject("inventory").AddComponent<Inventory>();
        // The inventory's Owner is how the items below find the player's Health and
        // CharacterHandleWeapon.
        inventory.Owner = player.gameObject;
        InventoryEngineHealth health = ScriptableObject.CreateInstance<InventoryEngineHealth>();
        health.TargetInventory = inventory;
        health.HealthBonus = 2;
        health.Use();
        // HealthBonus 2 raises health from 7 to 9.
        Assert.Equal(9, player.GetComponent<Health>().CurrentHealth);
        InventoryEnginePoints bonus = ScriptableObject.CreateInstance<InventoryEnginePoints>();
        bonus.Pick();
        // Pick adds ten points to the one from the coin: points + 11.
        Assert.Equal(points + 11, GameManager.Instance.Points);
        InventoryEngineWeapon sword = ScriptableObject.CreateInstance<InventoryEngineWeapon>();
        sword.TargetInventory = inventory;
        sword.EquippableWeapon = new GameObject("sword").AddComponent<Weapon>();
        sword.Equip();
        Assert.Equal(sword.EquippableWeapon, player.GetComponent<CharacterHandleWeapon>().CurrentWeapon);
        InventoryEngineTimeModifier slow = ScriptableObject.CreateInstance<InventoryEngineTimeModifier>();
        slow.Use();
        // The inventory time modifier halves Time.timeScale; about a second later (wait 1.1) it is
        // back to 1.
        Assert.Equal(0.5f, Time.timeScale);
        g.Command("wait 1.1");
        Assert.Equal(1f, Time.timeScale);

        TimeModifier modifier = Item<TimeModifier>("TimeModifier");
        modifier.Effect = SceneBuilder.Prefab("Sparkle");
        modifier.SendMessage("OnTriggerEnter2D", player);
        Assert.Equal(0.5f, Time.timeScale);
        // The pickup instantiates its Effect prefab (the clone's name ends in "(Clone)") and hides
        // its own sprite while the slowdown lasts.
        Assert.NotNull(GameObject.Find("Sparkle(Clone)"));
        Assert.False(modifier.GetComponent<SpriteRenderer>().enabled);
        g.Command("wait 1.1");
        Assert.Equal(1f, Time.timeScale);
        // When the effect ends, the object is deactivated and its renderer enabled again, so it is
        // ready to be reused.
        Assert.False(modifier.gameObject.activeSelf);
        Assert.True(modifier.GetComponent<SpriteRenderer>().enabled);

        MultiplayerGUIManager gui = new GameObject("GUI").AddComponent<MultiplayerGUIManager>();
        // The splash starts inactive (the false argument) so ShowMultiplayerEndgame is what makes
        // it active.
        gui.MPEndGameSplash = SceneBuilder.Object("EndGame", gui.gameObject, false);
        gui.MPEndGameText = SceneBuilder.Text("EndGameText", gui.MPEndGameSplash);
        gui.ShowMultiplayerEndgame();
        gui.SetMultiplayerEndgameText("Player 1 wins");
        Assert.True(gui.MPEndGameSplash.activeInHierarchy);
        Assert.Equal("Player 1 wins", gui.MPEndGameText.text);
        // Adding MultiplayerGUIManager made it the GUIManager singleton.
        Assert.Equal(gui, GUIManager.Instance);
    }

    [Fact]
    public void LevelItemsLoadTheirScene()
    {
        Game g = new Game();
        g.Start();
        StartScreen start = new GameObject("StartScreen").AddComponent<StartScreen>();
        start.NextLevel = "Mesa4";
        // A tenth of a second passes before the button press and 1.1 seconds after it, before the
        // scene name is read.
        g.Command("wait 0.1");
        start.ButtonPressed();
        g.Command("wait 1.1");
        Assert.Equal("Mesa4", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        g.Command("hit LevelRestarter", "wait 0.1");
        Assert.Equal("Mesa3", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("tik"));

        FinishLevel finish = new GameObject("FinishLevel").AddComponent<FinishLevel>();
        finish.LevelName = "MainMenu";
        // A new player object is made here, since the scene changes above replaced the one-off
        // objects of this test.
        finish.SendMessage("OnTriggerEnter2D", Player());
        g.Command("wait 0.1");
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HelpersAnswer()
    {
        Game g = new Game();
        g.Start(ToMenu);
        Achievements.CheckLeaderBoard(1234);
        // The score is printed as sent to the lifetime-distance leaderboard.
        Assert.Contains("PlayGames: score 1234 reported to LEADERBOARD_ID_LIFETIME_DISTANCE", g.Output.ToString());

        TopCarrotSpawner spawner = new GameObject("TopCarrotSpawner").AddComponent<TopCarrotSpawner>();
        GameObject row = SceneBuilder.Object("CarrotRow");
        // Set fills the spawner's private fields by name: its two prefabs and the row it spawns
        // under.
        spawner.Set("carrotCollection", new[] { SceneBuilder.Prefab("TopCarrots10"), SceneBuilder.Prefab("TopCarrots11") });
        spawner.Set("parent", row);
        spawner.TopCarrotSpawnerFunction();
        Transform carrots = row.transform.GetChild(0);
        Assert.Equal("TopCarrots10(Clone)", carrots.name);
        // The test expects the TopCarrots10 prefab, made a child of the row at local y 16.7 and
        // carrying a CarrotScript.
        Assert.Equal(16.7f, carrots.localPosition.y);
        Assert.NotNull(carrots.GetComponent<CarrotScript>());

        // A round trip through Encryption and Decryption gives back the same text.
        Assert.Equal("Tik ran 120m", FileEncryption.Decryption(FileEncryption.Encryption("Tik ran 120m")));
        // Globals.Equals ignores surrounding spaces and letter case: " Tik " matches "tIK".
        Assert.True(Globals.Equals(" Tik ", "tIK"));
        Assert.False(Globals.Equals("Tik", "Tak"));

        CheckNetConnections check = new GameObject("Check").AddComponent<CheckNetConnections>();
        // Start set CONNECTION_TEST_URL to the test's local HTTP server, which answers 200, so the
        // test reports a directly connectable address.
        check.TestConnection(0);
        Assert.Equal("Directly connectable public IP address.", Field(check, "testMessage"));
        // Port 1 on loopback has no listener here, so the connection test fails and reports the
        // NAT problem message.
        System.Environment.SetEnvironmentVariable("CONNECTION_TEST_URL", "http://127.0.0.1:1/");
        check.TestConnection(0);
        Assert.Equal("Problem determining NAT capabilities", Field(check, "testMessage"));
    }

    [Fact]
    public void UnfedTrackersCountThroughTheActiveSet()
    {
        Game g = new Game();
        g.Start(ToMenu);
        // One full first launch, from age check to tutorial skip and quit, leaves prefs and saved
        // data that the relaunches below keep using.
        g.Command("age 20", "click TickBox", "click AcceptBtn", "click ClaimBtn", "click PlayBtn", "wait 2", "click Start", "hit TutorialTrigger", "click Skip", "click YesButton", "wait 1", "quit");
        // Later launches whose saved set (the tracker file Load reads) holds the missions no play here feeds.
        GameMissionManager missions = Launch(g,
            "{\"missionType\":4,\"mData\":{\"missionType\":4,\"maintainDistance\":100}}",
            "{\"missionType\":6,\"mData\":{\"missionType\":6,\"powerupType\":2,\"upgradeTimes\":2}}",
            "{\"missionType\":11,\"mData\":{\"missionType\":11,\"useReviveTimes\":1}}");
        int carrots = PlayerPrefs.GetInt("Carrots");
        // maintainDistance is 100, so 60 leaves "40M Left" and a second 60 finishes it.
        MainTainDistanceTracker maintain = missions.GetActiveMissionTrackersByType<MainTainDistanceTracker>()[0];
        maintain.UpdateTracker(60);
        Assert.Equal("40M Left", missions.GetTrackerLeftDescription(maintain));
        maintain.UpdateTracker(60);
        UpgradePowerupsTracker upgrade = missions.GetActiveMissionTrackersByType<UpgradePowerupsTracker>()[0];
        upgrade.UpdateTracker(1, PowerUp.CurrentPowerupType.Flying);
        upgrade.UpdateTracker(1, PowerUp.CurrentPowerupType.Dash);
        Assert.False(upgrade.IsOver);
        // Two updates with upgradeTimes 2 left it unfinished, so the Flying update did not count
        // toward this tracker; this second Dash update finishes it.
        upgrade.UpdateTracker(1, PowerUp.CurrentPowerupType.Dash);
        // Two of the three missions are done, so no reward is paid yet.
        Assert.Equal(carrots, PlayerPrefs.GetInt("Carrots"));
        missions.GetActiveMissionTrackersByType<UseReviveTracker>()[0].UpdateTracker(1);
        // The set is over: its reward is paid and the next set starts.
        Assert.Equal(carrots + 50, PlayerPrefs.GetInt("Carrots"));
        // The next set starts with one collect-power-up tracker among its active missions.
        Assert.Single(missions.GetActiveMissionTrackersByType<CollectPowerupTracker>());

        g.Command("quit");
        missions = Launch(g,
            "{\"missionType\":12,\"mData\":{\"missionType\":12,\"playGameTimes\":2}}",
            "{\"missionType\":13,\"mData\":{\"missionType\":13,\"getCaughtTimes\":1}}",
            "{\"missionType\":14,\"mData\":{\"missionType\":14,\"jumpTimes\":2}}");
        missions.GetActiveMissionTrackersByType<PlayGamesTimesTracker>()[0].UpdateTracker(2);
        missions.GetActiveMissionTrackersByType<GetCaughtTimesTracker>()[0].UpdateTracker(1);
        missions.GetActiveMissionTrackersByType<JumpTimesTracker>()[0].UpdateTracker(2);
        // This second set pays 100 carrots on top of the first set's 50.
        Assert.Equal(carrots + 150, PlayerPrefs.GetInt("Carrots"));

        g.Command("quit");
        missions = Launch(g,
            "{\"missionType\":15,\"mData\":{\"missionType\":15,\"doubleJumpTimes\":1}}",
            "{\"missionType\":12,\"mData\":{\"missionType\":12,\"playGameTimes\":1}}",
            "{\"missionType\":13,\"mData\":{\"missionType\":13,\"getCaughtTimes\":1}}");
        missions.GetActiveMissionTrackersByType<DoubleJumpTimesTracker>()[0].UpdateTracker(1);
        // One double jump meets doubleJumpTimes 1, so the tracker is over at once.
        Assert.True(missions.GetActiveMissionTrackersByType<DoubleJumpTimesTracker>()[0].IsOver);

        // A power-up already at level 15 when the mission starts counts it done.
        PowerupData.Instance.GetAttribute(PowerUp.CurrentPowerupType.Flying).SetLevel(15);
        // A tracker built while Flying is already at level 15 starts over, whatever upgradeTimes
        // asks.
        Assert.True(new UpgradePowerupsTracker(new UpgradePowerups { powerupType = PowerUp.CurrentPowerupType.Flying, upgradeTimes = 3 }).IsOver);
    }

    static GameMissionManager Launch(Game g, params string[] trackers)
    {
        File.WriteAllText(Path.Combine(g.DataPath, "Configs", "MissionTracker.txt"), string.Join("_", trackers));
        // The same Game keeps its DataPath, so prefs such as Carrots carry over between launches.
        g.Start("wait 15", "wait 5");
        return GameMissionManager.Instance;
    }

    static object Field(object target, string name)
    {
        // Reads a private instance field by reflection, for state such as the connection test's
        // message.
        return target.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(target);
    }
}
