/*
 * Checks the daily reward, missions, mission screens, store and free carrots. Some tests run
 * scripted launches of the Game harness and others build mission trackers and managers directly.
 * Player gives a finished first launch, and Prefs rewrites the saved prefs file between launches
 * so dates can be moved back by whole days. Show returns only the log written by its own commands
 * plus a trailing show, while Feed and Finish push progress into active trackers. The mission
 * tests depend on the static IsTutorialCompleted flag and on the tracker file under Configs, so
 * the order of their calls matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Daily reward, missions, missions screens, store and free carrots (jobs 6 to 10), and the rules they rest on.
/// </summary>
public class RewardTests
{
    /// <summary>
    /// Enough waiting for a later launch, which already has the gates passed, to reach the main
    /// menu.
    /// </summary>
    const string Menu = "wait 16";

    /// <summary>
    /// A player who accepted the gates, claimed day 1 and skipped the tutorial on the first launch.
    /// </summary>
    static Game Player()
    {
        Game g = new Game();
        g.Play("wait 15", "click OkButton", "wait 2", "age 20", "click TickBox", "click AcceptBtn", "click ClaimBtn", "wait 2",
            "click PlayBtn", "wait 2", "click Start", "hit TutorialTrigger", "click Skip", "click YesButton", "wait 1");
        // The skip must be saved so that later launches start past the tutorial.
        Assert.Equal(1, g.Pref("Tutorial"));
        return g;
    }

    /// <summary>
    /// Sets prefs as an earlier launch left them (dates are given in days ago).
    /// </summary>
    static void Prefs(Game g, params object[] pairs)
    {
        string path = Path.Combine(g.DataPath, "prefs.json");
        // Starting from the current prefs keeps what an earlier launch saved; a fresh Game has no
        // file yet, so only the given pairs are written.
        Dictionary<string, object> prefs = File.Exists(path) ? g.Prefs : new Dictionary<string, object>();
        // Arguments alternate key and value, and each key must be a string or the cast throws.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            prefs[(string)pairs[i]] = pairs[i + 1];
        }
        Directory.CreateDirectory(g.DataPath);
        File.WriteAllText(path, JsonConvert.SerializeObject(prefs));
    }

    static string DaysAgo(int days)
    {
        // Current Unix seconds minus whole days, returned as text; DaysAgo(1) is 86400 seconds
        // before now.
        return (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - days * 86400L).ToString();
    }

    static string Show(Game g, params string[] commands)
    {
        // Remembers how long the log is now; if 500 characters were logged before, Substring(500)
        // returns only these commands and the final show.
        int from = g.Output.ToString().Length;
        g.Command(commands.Concat(new[] { "show" }).ToArray());
        return g.Output.ToString().Substring(from);
    }

    static void Feed(GameMissionManager m, int carrots, int jumps, long distance)
    {
        // Every active tracker of each type is fed; jumps are reported over wooden logs.
        m.GetActiveMissionTrackersByType<CollectCarrotsTracker>().ForEach(t => t.UpdateTracker(carrots));
        m.GetActiveMissionTrackersByType<JumpOverObstaclesTracker>().ForEach(t => t.UpdateTracker(jumps, EnemyType.e_WoodenLog));
        m.GetActiveMissionTrackersByType<RunDisatnceTracker>().ForEach(t => t.UpdateTracker(distance));
    }

    [Fact]
    public void DailyRewardClaimThenNextDay()
    {
        Game g = new Game();
        // The first show is on the reward screen before claiming, and the second is the menu after
        // ClaimBtn.
        string first = g.Play("wait 15", "click OkButton", "wait 3", "show", "age 20", "click TickBox", "click AcceptBtn", "click ClaimBtn", "show");
        Assert.Contains("TodayDay: TODAY\nTodayCarrots: 50\nLaterDay: DAY 2\nLaterCarrots: 100", first);
        Assert.Contains("LaterDay: DAY 7\nLaterCarrots: 500\n[ClaimBtn]", first);
        Assert.Contains("DAILY REWARD READY!!!", first);
        Assert.Contains("YOUR REWARD EXPIRES SOON", first);
        // Only the last dump is checked, so the reward text shown earlier in the log does not
        // count.
        string after = first.Substring(first.LastIndexOf("== "));
        Assert.Contains("\nCarrots: 50\n", after);
        Assert.DoesNotContain("TodayDay", after);
        Assert.Equal(50, g.Pref("Carrots"));

        // Moving both dates back a day makes the next launch see yesterday's claim, so day 2 is
        // due: 50 + 100 gives 150 carrots.
        Prefs(g, "FIRST_LOGIN_DATE", DaysAgo(1), "LAST_CLAIM_DATE", DaysAgo(1));
        string next = g.Play("wait 15", "show", "click ClaimBtn");
        Assert.Contains("ClaimedDay: DAY 1\nClaimedCarrots: 50\nTodayDay: TODAY\nTodayCarrots: 100\nLaterDay: DAY 3", next);
        Assert.Equal(150, g.Pref("Carrots"));
    }

    [Fact]
    public void DailyRewardSameDayMissedDayAndWrap()
    {
        Game same = new Game();
        same.Play("wait 15", "click OkButton");
        // With a claim made today at index 0, the next launch has nothing to claim.
        Prefs(same, "FIRST_LOGIN_DATE", DaysAgo(0), "LAST_CLAIM_DATE", DaysAgo(0), "CLAIM_INDEX", 0);
        Assert.DoesNotContain("DAILY REWARD", same.Play(Menu, "show"));

        // Two days away starts the row over; so does the day after the seventh.
        foreach (object[] prefs in new[] { new object[] { 3, 2, 1 }, new object[] { 7, 1, 6 } })
        {
            Game g = new Game();
            g.Play("wait 15", "click OkButton");
            // Each array gives days since first login, days since the last claim and the saved
            // claim index, in that order.
            Prefs(g, "FIRST_LOGIN_DATE", DaysAgo((int)prefs[0]), "LAST_CLAIM_DATE", DaysAgo((int)prefs[1]), "CLAIM_INDEX", prefs[2]);
            string shown = g.Play(Menu, "show");
            Assert.Contains("TodayDay: TODAY\nTodayCarrots: 50\nLaterDay: DAY 2", shown);
            Assert.DoesNotContain("ClaimedDay", shown);
        }
    }

    [Fact]
    public void MissionsProgressFromPlayPaysSetOnNextMenu()
    {
        Game g = Player();
        // Forty seconds of play, each hitting one carrot and one jump-over obstacle, is more than
        // the first set's goals need.
        List<string> run = new List<string> { Menu, "click PlayBtn" };
        for (int i = 0; i < 40; i++)
        {
            run.AddRange(new[] { "wait 1", "hit Carrot", "hit JumpOver" });
        }
        g.Play(run.ToArray());
        // The tracker file is read directly, and each finished tracker is stored with isOver true.
        string trackers = File.ReadAllText(Path.Combine(g.DataPath, "Configs", "MissionTracker.txt"));
        Assert.Contains("\"isOver\":true,\"carrotCount\":10", trackers);
        Assert.Contains("\"isOver\":true,\"jumpTimes\":3", trackers);
        Assert.Contains("\"missionType\":3,\"isOver\":true", trackers);
        int carrots = g.Pref("Carrots");

        // The finished set is paid on the next menu rather than during the run: 50 carrots, and
        // the set index moves to 1.
        string menu = g.Play(Menu, "wait 8", "show");
        Assert.Equal(carrots + 50, g.Pref("Carrots"));
        Assert.Equal(1, g.Pref("CurrMissionSetIdx"));
        Assert.Contains("ActiveSet: SET 2", menu);
    }

    [Fact]
    public void MissionScreensSetsBannerAndRewardOnMenu()
    {
        Game g = Player();
        g.Start(Menu, "click MissionsBtn");
        // Only the first set is unlocked and selected; the second set's toggle is off and cannot
        // be used.
        string panel = Show(g);
        Assert.Contains("[SetToggle] on\nSetName: SET 1\n[SetToggle] off (not interactable)\nLockedSetName: SET 2", panel);
        Assert.Contains("ActiveSet: SET 1\nSetReward: 50\nDescription: Collect 10 carrots<color=#FFED00FF> 10 Left</color>", panel);

        GameMissionManager m = GameMissionManager.Instance;
        // Ten carrots finish the first mission while the menu is open. Its completed text shows a
        // second later and is gone after six more seconds.
        Feed(m, 10, 0, 0);
        Assert.Contains("CompletedText: Collect 10 carrots<color=#FFED00FF> \n COMPLETED!</color>", Show(g, "wait 1"));
        Assert.DoesNotContain("CompletedText", Show(g, "wait 6"));

        // The last mission ending on the menu pays the set and animates the reward.
        int carrots = PlayerPrefs.GetInt("Carrots");
        // Three jumps and 50 m finish the other two missions, which pays the set at once.
        Feed(m, 0, 3, 50);
        Assert.Equal(carrots + 50, PlayerPrefs.GetInt("Carrots"));
        // Half a second later the panel still shows set 1 and its reward while the animation
        // plays.
        Assert.Contains("ActiveSet: SET 1\nSetReward: 50", Show(g, "wait 0.5"));
        string end = Show(g, "wait 8");
        // The animation is over: none of the panel's coroutines (the rays' fades among them) still runs.
        IEnumerable<object> running = ((System.Collections.IEnumerable)typeof(PlayerLoop).GetField("coroutines", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Cast<object>();
        Assert.DoesNotContain(running, c => c.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c) is MissionSystemPanel);
        Assert.Contains("[SetToggle] off\nSetName: SET 1\n[SetToggle] on\nSetName: SET 2", end);
        Assert.Contains("Description: Collect ANY power-up 2 times<color=#FFED00FF> 2 Left</color>", end);
        Assert.Contains("\nCarrots: " + (carrots + 50), end);

        // The set toggles keep one on: tapping the one that is on leaves it on.
        string first = Show(g, "click SetToggle");
        Assert.Contains("[SetToggle] on\nSetName: SET 1\n[SetToggle] off\nSetName: SET 2", first);
        Assert.Contains("Description: Collect 10 carrots", first);
        string second = Show(g, "click SetToggle 2", "click SetToggle 2");
        Assert.Contains("[SetToggle] off\nSetName: SET 1\n[SetToggle] on\nSetName: SET 2", second);
        Assert.Contains("Description: Collect ANY power-up", second);
    }

    [Fact]
    public void MissionsTrackerRules()
    {
        // With the tutorial flag false, updates are ignored, so the first carrot never counts.
        GameMissionManager.IsTutorialCompleted = false;
        CollectCarrotsTracker carrots = new CollectCarrotsTracker(new CollectCarrots { missionType = eMissionType.eMission_CollectCarrots, carrotCount = 3 });
        int completed = 0;
        carrots.OnMissionComplete += data => completed++;
        carrots.UpdateTracker(1);
        Assert.Equal(0, carrots.CarrotCount);

        GameMissionManager.IsTutorialCompleted = true;
        // The count stops once the goal is met: 2, then 5 makes 7, which is at least 3, so the
        // mission is over and the last 1 is dropped. The completion event fires only once.
        carrots.UpdateTracker(2);
        carrots.UpdateTracker(5);
        carrots.UpdateTracker(1);
        Assert.True(carrots.IsOver);
        Assert.Equal(7, carrots.CarrotCount);
        Assert.Equal(1, completed);

        // A None power-up type accepts any power-up, while Dash counts only dash pickups.
        CollectPowerupTracker any = new CollectPowerupTracker(new CollectPowerup { powerupCount = 2, powerupType = PowerUp.CurrentPowerupType.None });
        CollectPowerupTracker dash = new CollectPowerupTracker(new CollectPowerup { powerupCount = 2, powerupType = PowerUp.CurrentPowerupType.Dash });
        JumpOverObstaclesTracker log = new JumpOverObstaclesTracker(new JumpOverObstacles { jumpTimes = 1, obstacleType = EnemyType.e_WoodenLog });
        foreach (PowerUp.CurrentPowerupType type in new[] { PowerUp.CurrentPowerupType.Flying, PowerUp.CurrentPowerupType.Dash })
        {
            // Flying and then Dash bring the any tracker to 2 but the dash tracker to 1, and the
            // bear trap does not count toward the log mission.
            any.UpdateTracker(1, type);
            dash.UpdateTracker(1, type);
        }
        log.UpdateTracker(1, EnemyType.e_BearTrap);
        Assert.True(any.IsOver);
        Assert.Equal(1, dash.PowerupCount);
        Assert.Equal(0, log.JumpTimes);

        RunDisatnceTracker run = new RunDisatnceTracker(new RunDisatnce { runDistance = 400 });
        // The readings add up to 330 this way: 100, then 250 adds 150, 0 starts over, and 80 adds
        // 80. That is still short of 400.
        foreach (long reading in new long[] { 100, 250, 0, 80 })
        {
            run.UpdateTracker(reading);
        }
        Assert.Equal(330, run.RunDistance);
        Assert.False(run.IsOver);

        // ResetVars clears the distance crossed in one run, and a reading past the goal is capped
        // at 100.
        CrossDistanceTracker cross = new CrossDistanceTracker(new CrossDistance { crossDistance = 100 });
        cross.UpdateTracker(60);
        Assert.Equal(60, cross.DistanceCrossed);
        cross.ResetVars();
        Assert.Equal(0, cross.DistanceCrossed);
        cross.UpdateTracker(120);
        Assert.True(cross.IsOver);
        Assert.Equal(100, cross.DistanceCrossed);
    }

    [Fact]
    public void MissionsManagerLoadsSavesAndRollsOver()
    {
        Game g = new Game();
        g.Start();
        // Adding the component loads the first set as three active trackers, in this order.
        GameMissionManager m = new GameObject("GameMissionManager").AddComponent<GameMissionManager>();
        Assert.Equal(new[] { typeof(CollectCarrotsTracker), typeof(JumpOverObstaclesTracker), typeof(RunDisatnceTracker) }, m.ActiveMissionsTrackers.Select(t => t.GetType()));
        Assert.Equal("Collect 10 carrots|Jump over ANY obstacle 3 times|Run 50m in total|Collect ANY power-up 2 times|Hit ANY obstacle 3 times|"
            + "Cross 100m in one run|Use ANY power-up 2 times|Collect 5 carrots with SUPER SPEED|Run 10m with SUPER SPEED",
            string.Join("|", m.TierSetData.tierSet[0].missionSet.SelectMany(s => s.missions).Select(m.GetMissionDescription)));

        GameMissionManager.IsTutorialCompleted = true;
        Feed(m, 4, 0, 30);
        // Left is goal minus progress: 10 − 4 = 6 carrots, 3 jumps untouched, and 50 − 30 = 20 m.
        Assert.Equal("6 Left|3 Left|20M Left", string.Join("|", m.ActiveMissionsTrackers.Select(m.GetTrackerLeftDescription)));
        // Save writes the tracker file that the next manager reads back.
        m.Save();

        // A later launch reads the same counts back; a tracker file that does not fit the set gives fresh trackers.
        GameMissionManager later = new GameObject("GameMissionManager").AddComponent<GameMissionManager>();
        Assert.Equal(4, ((CollectCarrotsTracker)later.ActiveMissionsTrackers[0]).CarrotCount);
        Assert.Equal(30, ((RunDisatnceTracker)later.ActiveMissionsTrackers[2]).RunDistance);
        string file = Path.Combine(g.DataPath, "Configs", "MissionTracker.txt");
        // Keeping only the text before the first underscore cuts the saved file short.
        File.WriteAllText(file, File.ReadAllText(file).Split('_')[0]);
        GameMissionManager misfit = new GameObject("GameMissionManager").AddComponent<GameMissionManager>();
        Assert.Equal(3, misfit.ActiveMissionsTrackers.Count);
        Assert.Equal(0, ((CollectCarrotsTracker)misfit.ActiveMissionsTrackers[0]).CarrotCount);

        // A set pays once when all its missions are over; after the last set no missions are active.
        GameMissionManager.IsTutorialCompleted = true;
        int sets = 0;
        later.OnSetOver += () => sets++;
        // The first check finds missions still open and pays nothing. After feeding, one check
        // pays the set and moves on, and the extra check pays nothing more.
        later.CheckAndStartNewSet();
        Feed(later, 6, 3, 50);
        later.CheckAndStartNewSet();
        later.CheckAndStartNewSet();
        Assert.Equal(1, sets);
        Assert.Equal(50, PlayerPrefs.GetInt("Carrots"));
        Assert.Equal(1, later.CurrMissionSetIdx);
        Assert.IsType<CollectPowerupTracker>(later.ActiveMissionsTrackers[0]);
        // Six hits against a goal of three give -3, so the left text can go below zero.
        Assert.Equal("-3 Left", later.GetTrackerLeftDescription(Overshot(later)));
        // Loops over a copy, so finishing a tracker never touches the list being walked.
        foreach (MissionTracker t in later.ActiveMissionsTrackers.ToList())
        {
            Finish(t);
        }
        later.CheckAndStartNewSet();
        later.ActiveMissionsTrackers.ToList().ForEach(Finish);
        later.CheckAndStartNewSet();
        Assert.Equal(300, PlayerPrefs.GetInt("Carrots"));
        // Once the last set is paid, no missions remain active.
        Assert.False(later.AreMissionsActive());
        foreach (GameMissionManager manager in new[] { m, later, misfit })
        {
            // Destroying the three managers and then waiting a frame's worth lets the destruction
            // take effect before the next test.
            UnityEngine.Object.Destroy(manager.gameObject);
        }
        g.Command("wait 0.1");
    }

    static MissionTracker Overshot(GameMissionManager m)
    {
        // Takes the first obstacle-hit tracker and pushes six traffic hits into it, past its goal.
        CollideWithObstaclesTracker hit = m.GetActiveMissionTrackersByType<CollideWithObstaclesTracker>()[0];
        hit.UpdateTracker(6, EnemyType.e_Traffic);
        return hit;
    }

    /// <summary>
    /// Feeds a tracker as the game's own callers do until its mission is over.
    /// </summary>
    static void Finish(MissionTracker t)
    {
        (t as CollectPowerupTracker)?.UpdateTracker(9, PowerUp.CurrentPowerupType.Flying);
        (t as CollideWithObstaclesTracker)?.UpdateTracker(9, EnemyType.e_BearTrap);
        (t as CrossDistanceTracker)?.UpdateTracker(500);
        (t as UsePowerupTimesTracker)?.UpdateTracker(9, PowerUp.CurrentPowerupType.Dash);
        (t as CollectCarrotsWhilePowerupTracker)?.UpdateTracker(9, PowerUp.CurrentPowerupType.Dash);
        (t as PowerupDistanceTracker)?.InitTracker(100, PowerUp.CurrentPowerupType.Dash);
        (t as PowerupDistanceTracker)?.UpdateTracker(120, PowerUp.CurrentPowerupType.Dash);
    }

    [Fact]
    public void StoreListsBuysUnpaidFreePackAndArrows()
    {
        Game g = Player();
        int carrots = g.Pref("Carrots");
        // Each buy opens a failed-payment popup that is closed with Ok, and the three free taps
        // use up the store cap. DownArrow scrolls the list before the store is closed and opened
        // again.
        string shown = g.Play(Menu, "click StoreBtn", "wait 2", "show", "click BuyBtn", "wait 1", "show", "click OkButton",
            "click BuyBtn 2", "wait 1", "click OkButton", "click BuyBtn 3", "wait 1", "click OkButton",
            "click FreeBtn", "wait 1", "show", "click OkButton", "click FreeBtn", "wait 1", "click OkButton", "click FreeBtn", "wait 1",
            "click OkButton", "click DownArrow", "show", "click CloseBtn", "click StoreBtn", "wait 2", "show");
        Assert.Contains("ItemTitle: Get Free Carrots\nItemDesc: Free 50 Carrots\nItemPrice: Free\n[FreeBtn]\nItemTitle: 100 Carrots \n"
            + "ItemDesc: A pack of 100 carrots\nItemPrice: $0.99", shown);
        Assert.Contains("ItemTitle: 1200 Carrots \nItemDesc: A pack of 1200 carrots\nItemPrice: $7.99", shown);
        foreach (string pack in new[] { "carrots100", "carrots500", "carrots1200" })
        {
            Assert.Contains("UnityPurchasing: purchase of " + pack + " not paid", shown);
        }
        Assert.Contains("Title: Purchase Failed", shown);
        Assert.Contains("Title: 50 Carrots Added", shown);
        Assert.Contains("StoreCarrots: " + (carrots + 50), shown);
        // After scrolling down, the up arrow is shown in place of the down arrow.
        Assert.Contains("[UpArrow]\n[CloseBtn]", shown);
        Assert.DoesNotContain("[FreeBtn]", shown.Substring(shown.LastIndexOf("== ")));
        // Three free rewards of 50 make carrots + 150; the unpaid packs add nothing.
        Assert.Equal(carrots + 150, g.Pref("Carrots"));
        Assert.Equal(0, g.Pref("FREE_CARROTS_STORE_COUNT"));
    }

    [Fact]
    public void StoreOfflineAndUninitialised()
    {
        Game g = Player();
        g.Online = false;
        string offline = g.Play(Menu, "click StoreBtn", "wait 2", "show", "click BuyBtn", "wait 3", "click FreeBtn", "wait 1");
        // Offline, the packs show BUY in place of a price.
        Assert.Contains("ItemTitle: 100 Carrots\nItemDesc: A pack of 100 carrots\nItemPrice: BUY", offline);
        // The piece count minus one is how many times the toast appears, which must be exactly
        // twice.
        Assert.Equal(2, offline.Split("Toast: Please check internet connection.").Length - 1);
        Assert.Contains("Toast: Check your internet connection", offline);
        // The offline free tap does not use up the store cap, which stays at 3.
        Assert.Equal(3, g.Pref("FREE_CARROTS_STORE_COUNT"));

        // Online, with a store that did not initialise: the configured packs, and buying reports the error.
        g.Start(Menu);
        // Clearing the private static store controller makes the store behave as if it was never
        // initialised.
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        string shown = Show(g, "click StoreBtn", "wait 2", "click BuyBtn", "wait 1");
        Assert.Contains("ItemTitle: 100 Carrots", shown);
        Assert.Contains("Title: Purchase Failed\nDescription: Error occured while handling purchase. Please try again later.", shown);
    }

    [Fact]
    public void StorePaidPurchaseAddsPack()
    {
        Game g = Player();
        int carrots = g.Pref("Carrots");
        g.Start(Menu, "click StoreBtn", "wait 2");
        // A receipt of {} is not paid, so the purchase fails; a unified receipt with a payload
        // counts as paid and adds 500.
        IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product("carrots500", "{}")));
        Assert.Contains("Title: Purchase Failed", Show(g));
        g.Command("click OkButton");
        IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product("carrots500", JsonUtility.ToJson(new UnifiedReceipt { Payload = "paid" }))));
        string shown = Show(g);
        Assert.Contains("Title: Purchase Successful\nDescription: 500", shown);
        Assert.Contains("StoreCarrots: " + (carrots + 500), shown);
        // The added carrots are read from the saved file after quit.
        g.Command("quit");
        Assert.Equal(carrots + 500, g.Pref("Carrots"));
    }

    [Fact]
    public void FreeCarrotsCapRefillAndOffline()
    {
        Game g = Player();
        int carrots = g.Pref("Carrots");
        List<string> ads = new List<string> { Menu };
        // Three free carrots ads on the home screen use up the whole cap, after which the button
        // is hidden.
        for (int i = 0; i < 3; i++)
        {
            ads.AddRange(new[] { "click FreeCarrotsBtn", "wait 1", "show", "click OkButton" });
        }
        string shown = g.Play(ads.Concat(new[] { "show" }).ToArray());
        Assert.Contains("Title: 50 Carrots Added", shown);
        Assert.DoesNotContain("[FreeCarrotsBtn]", shown.Substring(shown.LastIndexOf("== ")));
        Assert.Contains("\nCarrots: " + (carrots + 150) + "\n", shown.Substring(shown.LastIndexOf("== ")));
        Assert.Equal(carrots + 150, g.Pref("Carrots"));
        Assert.Equal(0, g.Pref("FREE_CARROTS_HOME_COUNT"));

        // The next day the cap refills; offline the ad gives a toast.
        Prefs(g, "LaunchTimeStamp", (long.Parse((string)g.Prefs["LaunchTimeStamp"]) - 86400).ToString());
        g.Online = false;
        string next = g.Play(Menu, "show", "click FreeCarrotsBtn", "wait 1");
        Assert.Contains("[FreeCarrotsBtn]", next);
        Assert.Contains("Toast: Check your internet connection", next);
        Assert.Equal(3, g.Pref("FREE_CARROTS_HOME_COUNT"));
    }
}
