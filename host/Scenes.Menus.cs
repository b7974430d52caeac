using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The first scene: the start-up plugin and the objects that outlive every scene (engine managers, sound,
    /// notifications, the popups on their canvas).
    /// </summary>
    static void Init()
    {
        SceneBuilder.Object("RGPermissionPlugin").AddComponent<RGPermissionPlugin>();
        SceneBuilder.Object("GameManager").AddComponent<GameManager>();
        SceneBuilder.Object("SoundManager").AddComponent<SoundManager>();
        SceneBuilder.Object("PushNotificationManager").AddComponent<PushNotificationManager>();
        SceneBuilder.Object("Achievements").AddComponent<Achievements>();
        GameObject sound = SceneBuilder.Object("SoundManagerScript");
        SoundManagerScript soundScript = sound.AddComponent<SoundManagerScript>();
        soundScript.menuTheme = SceneBuilder.Object("MenuTheme", sound).AddComponent<AudioSource>();
        soundScript.crowdTheme = SceneBuilder.Object("CrowdTheme", sound).AddComponent<AudioSource>();
        foreach (string clip in new[] { "giftOpen", "trumpet", "whistle", "wooBooDoo", "countdown", "buttonClick", "collision1", "collision2", "crowd", "crowdAction", "gameOver", "touchdown" })
        {
            soundScript.Set(clip, new AudioClip { name = clip });
        }

        GameObject canvas = SceneBuilder.Object("Canvas");
        PopupManager popups = canvas.AddComponent<PopupManager>();
        popups.popupCanvasRef = canvas.AddComponent<Canvas>();
        popups.popupCanvasRef.sortingOrder = 1;
        InitRewards(canvas);
        popups.yesNoPopRef = YesNoPopup("PopupYesNo", canvas);
        popups.yesNoPopAlternatRef = YesNoPopup("PopupYesNoAlternate", canvas);
        popups.okBasicRef = OkPopup("PopupOkBasic", canvas, false, true);
        popups.okDescriptiveRef = OkPopup("PopupOkDescriptive", canvas, true, true);
        popups.okDescriptiveWithoutImageRef = OkPopup("PopupOkDescriptiveNoImage", canvas, false, true);
        popups.interruptRef = OkPopup("PopupInterrupt", canvas, false, false);
    }

    static PopupYesNo YesNoPopup(string name, GameObject canvas)
    {
        GameObject go = SceneBuilder.Object(name, canvas, false);
        PopupYesNo popup = go.AddComponent<PopupYesNo>();
        go.AddComponent<Backdrop>();
        popup.textDescription = SceneBuilder.Text("Description", go);
        SceneBuilder.Button("YesButton", go, popup.OnYesPressed);
        SceneBuilder.Button("NoButton", go, popup.OnNoPressed);
        return popup;
    }

    static PopupOk OkPopup(string name, GameObject canvas, bool image, bool buttons)
    {
        GameObject go = SceneBuilder.Object(name, canvas, false);
        PopupOk popup = go.AddComponent<PopupOk>();
        go.AddComponent<Backdrop>();
        popup.textTitle = SceneBuilder.Text("Title", go);
        if (buttons)
        {
            popup.textDescription = SceneBuilder.Text("Description", go);
            SceneBuilder.Button("OkButton", go, popup.OnOkPressed);
            SceneBuilder.Button("CloseButton", go, popup.OnExitPressed);
        }
        if (image)
        {
            popup.image = SceneBuilder.Object("Image", go).AddComponent<Image>();
        }
        return popup;
    }

    static void Splash()
    {
        GameObject camera = SceneBuilder.Object("Main Camera");
        camera.tag = "MainCamera";
        GameObject canvas = SceneBuilder.Object("Canvas");
        global::Splash splash = canvas.AddComponent<global::Splash>();
        splash.Set("splashCamera", camera.AddComponent<Camera>());
        splash.timebetweensplash = 2;
        splash.scenetoload = "Permission";
        splash.SplashScreen = new[] { SceneBuilder.Object("StudioLogo", canvas), SceneBuilder.Object("GameLogo", canvas) };
        foreach (GameObject screen in splash.SplashScreen)
        {
            screen.AddComponent<Image>().sprite = new Sprite { name = screen.name };
        }
        splash.m_RG_MoreGames = SceneBuilder.Prefab("RG_MoreGames");
    }

    static void Permission()
    {
        GameObject canvas = SceneBuilder.Object("Canvas");
        Permissionmanager permission = canvas.AddComponent<Permissionmanager>();
        canvas.AddComponent<Backdrop>();
        SceneBuilder.Text("Message", canvas, "We use your data to give you the best experience. By tapping OK you accept our Privacy Policy, Terms & Conditions and EULA.");
        permission.okButton = SceneBuilder.Button("OkButton", canvas, permission.OnOk);
    }

    static void MainMenu()
    {
        GameObject canvas = SceneBuilder.Object("Canvas");
        canvas.AddComponent<Canvas>();
        MainMenuScript menu = canvas.AddComponent<MainMenuScript>();
        canvas.AddComponent<BackButton>();
        FirstTime firstTime = canvas.AddComponent<FirstTime>();
        ManageSound sound = canvas.AddComponent<ManageSound>();
        menu.SfxSource = canvas.AddComponent<AudioSource>();
        menu.privacyUrl = "https://example.com/privacy";
        // The music outlives the menu (BackgroundMusic calls DontDestroyOnLoad), so it is a root object.
        SceneBuilder.Object("BgMusicUniformMotionVictory").AddComponent<BackgroundMusic>().SoundClip = new AudioClip { name = "UniformMotionVictory" };

        // The title: tik, tak and tail slide in, grow and swing.
        GameObject title = SceneBuilder.Object("Title", canvas);
        MainMenuAnimation animation = title.AddComponent<MainMenuAnimation>();
        RandomRotation rotation = title.AddComponent<RandomRotation>();
        animation.takWhiteBg = SceneBuilder.Object("TakWhiteBg", title);
        animation.tik = SceneBuilder.Object("Tik", title);
        animation.tak = SceneBuilder.Object("Tak", title);
        animation.tail = SceneBuilder.Object("Tail", title);
        rotation.tik_Char = animation.tik_Char = SceneBuilder.Object("TikChar", animation.tik);
        rotation.tak_Char = animation.tak_Char = SceneBuilder.Object("TakChar", animation.tak);
        rotation.tail_Char = animation.tail_Char = SceneBuilder.Object("TailChar", animation.tail);
        SpriteAnimation carrot = SceneBuilder.Object("CarrotAnimation", title).AddComponent<SpriteAnimation>();
        carrot.targetImage = carrot.gameObject.AddComponent<Image>();
        carrot.sprites = new[] { new Sprite { name = "carrot_1" }, new Sprite { name = "carrot_2" }, new Sprite { name = "carrot_3" } };
        carrot.loop = true;
        carrot.animationSpeed = 0.1f;

        menu.Set("CarrotText", SceneBuilder.Text("Carrots", canvas));
        menu.Set("CarrotTextIAP", SceneBuilder.Text("CarrotsIAP", canvas));
        menu.Set("HighScoreText", SceneBuilder.Text("BestDistance", canvas));
        menu.Set("VersionText", SceneBuilder.Text("Version", canvas, "v"));
        SceneBuilder.Button("PlayBtn", canvas, () => menu.LoadLevel("Mesa4"));
        menu.AdButton = SceneBuilder.Button("FreeCarrotsBtn", canvas, menu.ShowRewardedAd).gameObject;
        menu.freeGoldQty = SceneBuilder.Text("FreeGoldQty", menu.AdButton);
        menu.btnMoreGames = SceneBuilder.Button("MoreGamesBtn", canvas, menu.OnBtnMoreGamesPressed);
        menu.StoreBtn = SceneBuilder.Button("StoreBtn", canvas).gameObject;
        menu.MissionsBtn = SceneBuilder.Button("MissionsBtn", canvas).gameObject;
        menu.UpgradesBtn = SceneBuilder.Button("UpgradesBtn", canvas).gameObject;
        menu.MiniGameBtn = SceneBuilder.Button("MiniGameBtn", canvas, menu.OpenMinigame).gameObject;
        menu.GpgsBtn = SceneBuilder.Button("GpgsBtn", canvas, menu.opengpgs).gameObject;
        GameObject settingsBtn = SceneBuilder.Button("SettingsBtn", canvas, menu.openSetting).gameObject;
        SceneBuilder.Button("InfoBtn", canvas, menu.OpenInfoPanel);
        SceneBuilder.Button("LikeBtn", canvas, () => menu.OnHyperlinBtnClick("https://example.com/tiktaktail"));
        SceneBuilder.Button("ExitBtn", canvas, menu.Exit);
        RepositionItem reposition = canvas.AddComponent<RepositionItem>();
        reposition.LeftAlignedRT = new[] { (RectTransform)settingsBtn.transform };
        reposition.RightAlignedRT = new[] { (RectTransform)menu.StoreBtn.transform };

        // The panels, each closed by its CloseBtn.
        menu.SettingMenu = Panel("SettingMenu", canvas, "Settings", menu.closeSetting);
        sound.SFX = SceneBuilder.Object("SfxSlider", menu.SettingMenu).AddComponent<Slider>();
        sound.Music = SceneBuilder.Object("MusicSlider", menu.SettingMenu).AddComponent<Slider>();
        sound.SfxBg = SceneBuilder.Button("SfxButton", menu.SettingMenu, sound.OnSfxButton).image;
        sound.MusicBg = SceneBuilder.Button("MusicButton", menu.SettingMenu, sound.OnMusicButton).image;
        menu.gpgsMenu = Panel("GpgsMenu", canvas, "Google Play Games", menu.closegpgs);
        SceneBuilder.Button("AchievementsBtn", menu.gpgsMenu, menu.OpenAcievments);
        menu.AchievmentsMenu = Panel("AchievmentsMenu", canvas, "Achievements", menu.CloseAcievments);
        menu.InfoPanel = Panel("InfoPanel", canvas, "Tik Tak Tail: run from Tak, collect carrots!", menu.CloseInfoPanel);
        SceneBuilder.Button("PrivacyLinkBtn", menu.InfoPanel, menu.OpenPrivacy);
        firstTime.PpDescribe = Document("InfoPrivacy", menu.InfoPanel, "Privacy Policy", firstTime.TogglePpWindow);
        firstTime.TermsDecribe = Document("InfoTerms", menu.InfoPanel, "Terms & Conditions", firstTime.ToggleTermsWindow);
        firstTime.EulaDescribe = Document("InfoEula", menu.InfoPanel, "EULA", firstTime.ToggleEulaDescribe);
        menu.PpDescribe = Document("Privacy", menu.SettingMenu, "Privacy Policy", menu.TogglePpWindow, canvas);
        menu.TermsConditions = Document("Terms", menu.SettingMenu, "Terms & Conditions", menu.ToggleTCWindow, canvas);
        menu.Eula = Document("Eula", menu.SettingMenu, "EULA", menu.ToggleEulaWindow, canvas);
        menu.DisclaimerDescribe = Document("Disclaimer", menu.SettingMenu, "Disclaimer", menu.ToggleDisclaimerWindow, canvas);
        menu.AboutTheGame = Document("About", menu.SettingMenu, "About the game", menu.ToggleAboutWindow, canvas);
        ScrollContentHight scroll = menu.AboutTheGame.AddComponent<ScrollContentHight>();
        scroll.contentRect = (RectTransform)menu.AboutTheGame.transform;
        scroll.textRect = (RectTransform)menu.AboutTheGame.transform.GetChild(0);
        menu.miniCanvas = Panel("Minigame", canvas, "Tic-Tac-Toe", null);
        menu.miniCanvas.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() => menu.miniCanvas.SetActive(false));

        MainMenuRewards(canvas, menu);

        // The licence gate with the age gate's screen, drawn over everything else on the menu.
        GameObject gate = SceneBuilder.Object("LicenseAgreement", canvas);
        LicenseAgreement license = gate.AddComponent<LicenseAgreement>();
        gate.AddComponent<Backdrop>();
        firstTime.EulaWindow = gate;
        SceneBuilder.Text("LicenseText", gate, "Please read and accept the Terms & Conditions, Privacy Policy and EULA to play.");
        GameObject tickBox = SceneBuilder.Button("TickBox", gate, license.OnCheckBoxTapped).gameObject;
        license.TickMark = SceneBuilder.Object("TickMark", tickBox, false);
        license.TickMark.AddComponent<Image>();
        license.AcceptBtn = SceneBuilder.Button("AcceptBtn", gate, license.OnEulaAccept);
        license.AcceptBtn.interactable = false;
        license.PpDescribe = Document("License Privacy", gate, "Privacy Policy", license.TogglePpWindow, null, true);
        license.TermsConditions = Document("License Terms", gate, "Terms & Conditions", license.ToggleTCWindow, null, true);
        license.Eula = Document("License Eula", gate, "EULA", license.ToggleEulaWindow, null, true);
        license.DisclaimerDescribe = Document("License Disclaimer", gate, "Disclaimer", license.ToggleDisclaimerWindow, null, true);
        license.AgetGate = SceneBuilder.Object("AgeGate", gate);
    }

    /// <summary>
    /// A full-screen panel, hidden at first, with its title and a CloseBtn calling close.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, string title, UnityAction close)
    {
        GameObject panel = SceneBuilder.Object(name, parent, false);
        panel.AddComponent<Backdrop>();
        SceneBuilder.Text("Title", panel, title);
        SceneBuilder.Button("CloseBtn", panel, close);
        return panel;
    }

    /// <summary>
    /// A document window under windowParent (else beside its button) and the button NAME+"Btn" in buttonParent
    /// that toggles it; the window's CloseBtn toggles it too. A licence window carries LicenseAgreementSubScreen.
    /// </summary>
    static GameObject Document(string name, GameObject buttonParent, string title, UnityAction toggle, GameObject windowParent = null, bool licence = false)
    {
        SceneBuilder.Button(name.Replace(" ", "") + "Btn", buttonParent, toggle);
        GameObject window = Panel(name.Replace(" ", ""), windowParent ?? buttonParent, title, toggle);
        if (licence)
        {
            window.AddComponent<LicenseAgreementSubScreen>();
        }
        return window;
    }
}
