/*
 * Drives the game end to end through a Game harness that takes text commands (waits, clicks by
 * object name, taps, key presses, an age entry, show, quit) and returns the printed log. The tests
 * then check scene order, shown texts, logged side effects and saved prefs. Most tests start from
 * ToMenu via Then, so they begin on the main menu with the gates passed. Later Play calls on the
 * same Game see the prefs saved before, which is how behaviour across launches is checked. A few
 * tests also find components through PlayerLoop or singletons and call menu and popup methods
 * directly between commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MoreMountains.CorgiEngine;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1-5, 16-18: start-up, the consent and licence gates, the main menu, the back key, popups, sound,
/// achievements and notifications, driven through the host's scenes; then the rules they rest on.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// A first launch up to the main menu with the gates passed: consent, tick, accept, an age.
    /// </summary>
    static readonly string[] ToMenu = { "wait 15", "click OkButton", "wait 2", "click TickBox", "click AcceptBtn", "age 20", "click ClaimBtn" };

    /// <summary>
    /// Puts the caller's commands after the first-launch script so a test's own steps run from the
    /// main menu; Concat builds a new sequence, so ToMenu itself is left as it is.
    /// </summary>
    static string[] Then(params string[] more)
    {
        return ToMenu.Concat(more).ToArray();
    }

    /// <summary>
    /// Returns the T on the first listed object that has one; First throws when none has it, which
    /// fails the test at once instead of passing a null on.
    /// </summary>
    static T Find<T>() where T : Component
    {
        return PlayerLoop.AllObjects().Select(go => go.GetComponent<T>()).First(c => c != null);
    }

    [Fact]
    public void StartUpRunsSplashThenPermissionOffline()
    {
        Game g = new Game { Online = false };
        // The taps and short waits walk through the splash, and the click on OkButton passes the
        // permission screen; the launch must still reach the main menu while offline.
        string output = g.Play("wait 3.5", "show", "wait 1", "show", "tap", "wait 0.5", "tap", "wait 0.2", "show", "click OkButton", "wait 1", "show");
        Assert.Contains("isConnected = False", output);
        // (?s) lets .* cross line breaks, so this only checks that the four scene headers appear
        // in this order somewhere in the log.
        Assert.Matches("(?s)== Init.*== Splash.*== Permission.*== MainMenu", output);
        Assert.Contains("PlayGames: local player signed in", output);
        Assert.Equal(3, g.Pref("FREE_CARROTS_HOME_COUNT"));
        Assert.Equal(10, g.Pref("Dash"));
    }

    [Fact]
    public void ConsentAndLicenceGatesPassOnceAccepted()
    {
        Game g = new Game();
        // PlayBtn and ClaimBtn are clicked before anything is accepted, so both must be blocked.
        // The first two TickBox clicks tick and then untick, which leaves AcceptBtn disabled; only
        // the third tick lets Accept through.
        string first = g.Play("wait 15", "click OkButton", "wait 2", "click PlayBtn", "click ClaimBtn", "click AcceptBtn", "click LicenseEulaBtn", "show",
            "click LicenseEula/CloseBtn", "click TickBox", "click TickBox", "click AcceptBtn", "show", "click TickBox", "click AcceptBtn", "show");
        // Piece 0 holds the log before the first menu dump, which is where the blocked clicks
        // report. Piece n holds the nth dump and whatever follows it.
        string[] shows = first.Split("== MainMenu");
        Assert.Contains("PlayBtn is covered by LicenseAgreement\nClaimBtn is covered by LicenseAgreement", shows[0]);
        Assert.Contains("Title: EULA", shows[1]);
        Assert.Contains("[AcceptBtn] (not interactable)", shows[2]);
        Assert.DoesNotContain("LicenseText", shows[3]);
        Assert.Equal(1, g.Pref("Key_Accepted"));
        Assert.Equal(1, g.Pref("EULA_ACCEPTED"));
        // The second launch still shows the licence text because no age was entered on the first;
        // entering the age here is what lets the third launch set up ads and skip the gates.
        Assert.Contains("LicenseText", g.Play("wait 13", "show", "age 20"));
        string later = g.Play("wait 13", "show");
        Assert.Contains("AdMediation: initialised for age 20", later);
        Assert.DoesNotContain("LicenseText", later);
        Assert.DoesNotContain("== Permission", later);
    }

    [Fact]
    public void MainMenuShowsValuesOpensPanelsAndPlays()
    {
        Game g = new Game();
        // The first show comes before OkButton, so this log includes the permission screen as well
        // as the menu.
        string first = g.Play("wait 15", "show", "click OkButton", "wait 2", "show", "age 20", "click TickBox", "click AcceptBtn", "click ClaimBtn");
        Assert.Contains("== Permission", first);
        foreach (string line in new[] { "Carrots: 0", "BestDistance: 0m", "Version: v1.0", "[PlayBtn]", "LicenseText" })
        {
            Assert.Contains(line, first);
        }
        // The store button is missing from the first launch's menu; shows[1] further down checks
        // that a later launch has it.
        Assert.DoesNotContain("[StoreBtn]", first);
        // Exiting from the menu must not load another scene, so the log after it holds no header
        // at all.
        Assert.DoesNotContain("== ", g.Play("wait 13", "click ExitBtn", "show"));
        // The script opens and closes About and Settings and follows the privacy, like and
        // more-games buttons. It then starts a run, triggers the tutorial and confirms the skip,
        // which should land in Mesa4.
        string tutorial = g.Play("wait 13", "click SettingsBtn", "click AboutBtn", "show", "click About/CloseBtn", "click SettingMenu/CloseBtn",
            "click InfoBtn", "click PrivacyLinkBtn", "click InfoPanel/CloseBtn", "click LikeBtn", "click MoreGamesBtn", "show",
            "click PlayBtn", "wait 2", "show", "click Start", "hit TutorialTrigger", "click Skip", "click YesButton", "wait 1", "show");
        Assert.Contains("Title: About the game", tutorial);
        Assert.Contains("interstitial ad shown at Setting_Exit", tutorial);
        Assert.Contains("OpenURL: https://example.com/privacy", tutorial);
        Assert.Contains("OpenURL: https://example.com/tiktaktail", tutorial);
        Assert.Contains("more games shown on request", tutorial);
        // The third piece is the dump taken after Settings was closed, so the settings title must
        // not appear there.
        Assert.DoesNotContain("Title: Settings", tutorial.Split("== MainMenu")[2]);
        Assert.Matches("(?s)== Tutorial.*== Mesa4", tutorial);
        string later = g.Play("wait 13", "show", "click GpgsBtn", "click AchievementsBtn", "show", "key escape", "key escape",
            "click MiniGameBtn", "show", "click Minigame/CloseBtn", "show", "click PlayBtn", "wait 1", "show");
        // Splitting on every header gives the text before the first dump as piece 0, then one
        // piece per show in order, each starting with its scene name.
        string[] shows = later.Split("== ");
        Assert.Contains("[StoreBtn]", shows[1]);
        Assert.Contains("Title: Achievements", shows[2]);
        Assert.Contains("Title: Tic-Tac-Toe", shows[3]);
        Assert.DoesNotContain("Tic-Tac-Toe", shows[4]);
        Assert.StartsWith("Mesa4", shows[5]);
    }

    [Fact]
    public void BackKeyClosesPanelThenAsksToQuit()
    {
        Game g = new Game();
        // The first escape closes Settings and shows its exit ad, and the second opens the quit
        // prompt. NoButton dismisses the prompt, then a third escape and YesButton quit with the
        // game exit ad.
        string output = g.Play(Then("click SettingsBtn", "key escape", "key escape", "show", "click NoButton", "show", "key escape", "click YesButton", "show"));
        Assert.Contains("interstitial ad shown at Setting_Exit", output);
        Assert.Contains("interstitial ad shown at Game_Exit", output);
        string[] shows = output.Split("== MainMenu");
        // Two menu dumps give three pieces; an extra dump or a scene reload would change this
        // count.
        Assert.Equal(3, shows.Length);
        Assert.Contains("Description: Do you want to quit?", shows[1]);
        Assert.DoesNotContain("Do you want to quit?", shows[2]);
    }

    [Fact]
    public void PopupsShowAndCloseThroughThePlayer()
    {
        Game g = new Game();
        string output = g.Play(Then("wait 1", "click FreeCarrotsBtn", "wait 1", "show", "click OkButton", "show"));
        Assert.Contains("Title: 50 Carrots Added", output);
        Assert.DoesNotContain("Carrots Added", output.Split("== MainMenu").Last());
        // 100 comes from the day-one reward of 50 claimed in ToMenu plus the 50 from the ad.
        Assert.Equal(100, g.Pref("Carrots"));
    }

    [Fact]
    public void SoundSwitchesAreAppliedSavedAndKeptNextLaunch()
    {
        Game g = new Game();
        // Start and Command keep one launch running, so the live SoundManager can be inspected
        // between steps; Play only returns the log.
        g.Start(Then("wait 1"));
        SoundManager sound = SoundManager.Instance;
        Assert.True(sound._backgroundMusic.isPlaying);
        // SFX goes off, then music goes off and stops the background track. The next music click
        // restarts it and the one after stops it again.
        g.Command("click SettingsBtn", "click SfxButton", "click MusicButton");
        Assert.False(sound._backgroundMusic.isPlaying);
        g.Command("click MusicButton");
        Assert.True(sound._backgroundMusic.isPlaying);
        g.Command("click MusicButton");
        Assert.False(sound.MusicOn || sound.SfxOn);
        // The switch prefs are read after quit, which is when the values are expected in the saved
        // file.
        g.Command("quit");
        Assert.Equal(0, g.Pref("SFX"));
        Assert.Equal(0, g.Pref("Music"));
        Assert.Equal(1, g.Pref("sound"));
        string later = g.Play("wait 13");
        Assert.Contains("Warning: False", later);
        Assert.DoesNotContain("Warning: True", later);
    }

    [Fact]
    public void AchievementTotalsGrowAcrossLaunches()
    {
        Game g = new Game();
        // Both launches play the same five seconds, so the stored total should double instead of
        // starting over.
        g.Play(Then("click PlayBtn", "wait 5"));
        int first = g.Pref("overalldistance");
        g.Play("wait 13", "click PlayBtn", "wait 5");
        Assert.True(first > 0);
        Assert.Equal(2 * first, g.Pref("overalldistance"));
    }

    [Fact]
    public void NotificationsReplacedOnEachPauseAndQuit()
    {
        Game g = new Game();
        // A single pause and quit must cancel all three notifications and schedule them again.
        string output = g.Play("wait 15", "pause", "resume", "quit");
        foreach (string line in new[] { "scheduled 1 in 3600 s", "scheduled 2 in 28800 s", "scheduled 3 in 86400 s", "cancelled 1", "cancelled 2", "cancelled 3" })
        {
            Assert.Contains(line, output);
        }
        Assert.True(g.Prefs.ContainsKey("carrotscollectedoverall"));
    }

    [Fact]
    public void BackKeyBranches()
    {
        Game g = new Game();
        // From here on menu methods are called directly, and each Command acts on the state just
        // set up.
        g.Start(Then("wait 1"));
        MainMenuScript menu = Find<MainMenuScript>();
        // While the interrupt popup is up, escape only shows a toast and leaves the screen as it
        // is.
        PopupManager.Instance.ShowPopupInterrupt("Please Wait!");
        g.Command("key escape");
        Assert.Contains("Toast: Back key will not work on this screen", g.Output.ToString());
        PopupManager.Instance.HidePopupInterrupt();
        menu.OpenInfoPanel();
        g.Command("key escape");
        Assert.False(menu.InfoPanel.activeSelf);
        // In the mini game, escape keeps its canvas open, shows the alternate yes/no popup and an
        // exit ad.
        menu.OpenMinigame();
        g.Command("key escape");
        Assert.True(menu.miniCanvas.activeSelf);
        Assert.True(PopupManager.Instance.yesNoPopAlternatRef.gameObject.activeSelf);
        Assert.Equal("Go back to main menu?", PopupManager.Instance.yesNoPopAlternatRef.textDescription.text);
        Assert.Contains("interstitial ad shown at MiniGame_Exit", g.Output.ToString());
        g.Command("click NoButton");
        // Hiding the mini game canvas by hand returns to the plain menu, where escape brings up
        // the quit question instead.
        menu.miniCanvas.SetActive(false);
        g.Command("key escape");
        Assert.Equal("Do you want to quit?", PopupManager.Instance.yesNoPopRef.textDescription.text);
        g.Command("click NoButton");
        // In the game scene the first escape pauses and sets timeScale to 0; the second resumes,
        // and the wait lets timeScale return to 1.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Mesa4");
        g.Command("wait 1", "key escape");
        Assert.True(GameManager.Instance.Paused);
        Assert.Equal(0f, Time.timeScale);
        g.Command("key escape", "wait 5");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PopupCallbacksGetThePressedButton()
    {
        Game g = new Game();
        g.Start(Then("wait 1"));
        List<PopupManager.PopupBtnStates> pressed = new List<PopupManager.PopupBtnStates>();
        PopupManager popups = PopupManager.Instance;
        // pressed.Add is the callback, so the list records each button state in the order the
        // popups report it.
        popups.ShowPopupYesNo("Sure?", pressed.Add);
        g.Command("click YesButton");
        popups.ShowPopupYesNoAlternate("Leave?", pressed.Add);
        g.Command("click NoButton");
        popups.ShowPopupOkBasic("Done", "", pressed.Add);
        g.Command("click OkButton");
        // A sprite selects the descriptive popup with an image, and a null sprite selects the one
        // without; the two asserts check which one opened.
        popups.ShowPopupOkAdvanced("Bought", "10", new Sprite(), pressed.Add);
        Assert.True(popups.okDescriptiveRef.gameObject.activeSelf);
        // CloseButton reports ExitPressed, which is different from the OkPressed sent by OkButton.
        g.Command("click CloseButton");
        popups.ShowPopupOkAdvanced("Failed", "Try later", null, pressed.Add);
        Assert.True(popups.okDescriptiveWithoutImageRef.gameObject.activeSelf);
        g.Command("click OkButton");
        Assert.Equal(new[] { PopupManager.PopupBtnStates.YesPressed, PopupManager.PopupBtnStates.NoPressed, PopupManager.PopupBtnStates.OkPressed,
            PopupManager.PopupBtnStates.ExitPressed, PopupManager.PopupBtnStates.OkPressed }, pressed);
        // Each popup must have closed after its button, so no active object whose name starts with
        // Popup may remain.
        Assert.DoesNotContain(PlayerLoop.AllObjects(), go => go.activeInHierarchy && go.name.StartsWith("Popup"));
    }

    [Fact]
    public void AdCapsParseAndRefillOnDayChange()
    {
        // ParseStrToInt returns its fallback (the second argument, otherwise 0) for text that is
        // null, not a number, or too large for an int, such as the eleven-digit value.
        Assert.Equal(7, AdMonetizationVariables.ParseStrToInt("seven", 7));
        Assert.Equal(0, AdMonetizationVariables.ParseStrToInt(null));
        Assert.Equal(1, AdMonetizationVariables.ParseStrToInt("99999999999", 1));
        Assert.Equal(0, AdMonetizationVariables.ParseStrToInt64("12a"));
        // A stored launch stamp from today keeps the saved count of 1, while one from yesterday
        // refills the count to 3 on start.
        foreach (int daysAgo in new[] { 0, 1 })
        {
            Game g = new Game();
            Directory.CreateDirectory(g.DataPath);
            long stamp = AdMonetizationVariables.ConvertToUnixTimestamp(DateTime.Now.Date.AddDays(-daysAgo));
            // The prefs file is written before launch, so the game reads these values as an
            // earlier run would have left them; the stamp is stored as a string.
            File.WriteAllText(Path.Combine(g.DataPath, "prefs.json"), "{\"LaunchTimeStamp\":\"" + stamp + "\",\"FREE_CARROTS_HOME_COUNT\":1}");
            g.Play("wait 6");
            Assert.Equal(daysAgo == 0 ? 1 : 3, g.Pref("FREE_CARROTS_HOME_COUNT"));
        }
    }

    [Fact]
    public void AchievementThresholdsReportWhenSignedInAndTotalsPersist()
    {
        Social.Active = null;
        Game g = new Game();
        g.Start("wait 1");
        // The jump update runs before the menu script, and its unlock must still show up in the
        // log.
        Achievements.Jumps = 99;
        Achievements.UpdateJumpsinOneRun();
        g.Command(Then("wait 1"));
        Achievements.carrotscollectedoverall = 998;
        // 998 plus two single carrots makes 1000, which reports the stocking achievement at 100
        // progress and is saved on quit.
        Achievements.UpdateCarrotsCollectedOverall(1);
        Achievements.UpdateCarrotsCollectedOverall(1);
        Achievements.overalldistance = 9998;
        // 9998 plus 3.5 is saved as 10001, with the fraction dropped, while the pro achievement
        // must still not be reported.
        Achievements.UpdateDistanceOverall(3.5f);
        string output = g.Output.ToString();
        Assert.Contains("Achievement Unlocked - Hop like a rabbit", output);
        Assert.DoesNotContain("ACHIEVEMENT_ID_LETS_NOT_STOP_ME", output);
        Assert.Contains("achievement ACHIEVEMENT_ID_STOCKING_CARROT_UP progress 100 reported", output);
        Assert.DoesNotContain("ACHIEVEMENT_ID_I_AM_A_PRO", output);
        g.Command("quit");
        Assert.Equal(1000, g.Pref("carrotscollectedoverall"));
        g.Play("wait 6");
        Assert.Equal(10001, g.Pref("overalldistance"));
    }
}
