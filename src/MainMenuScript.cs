/*
 * Drives the main menu screen. Start shows or hides buttons based on tutorial completion and
 * more-games availability, fills the carrot and high-score labels from PlayerPrefs, and subscribes
 * SetValues to mission and daily-reward events so the totals refresh; OnDestroy removes those same
 * handlers. Panel open methods activate a panel and push it onto BackButton.StackedObjs, while
 * close and toggle-off paths only deactivate it. ShowRewardedAd checks connectivity, spends one
 * free-carrot ad count, and adds a remotely configured carrot quantity when the ad grants its
 * reward.
 */
using MoreMountains.CorgiEngine;
using RGMoreGames;
using UnityEngine;
using UnityEngine.UI;
using RGPlugins;
using RGPlugins.AdMediation;

public class MainMenuScript : MonoBehaviour
{
	/// <summary>
	/// Start only logs this value; the displayed carrot totals come from the PlayerPrefs key
	/// "Carrots" instead.
	/// </summary>
	public static int carrots;
	[SerializeField]
	private Text HighScoreText;
	[SerializeField]
	private Text CarrotText;
	[SerializeField]
	private Text CarrotTextIAP;
	[SerializeField]
	private Text VersionText;

	public AudioSource SfxSource;
	public GameObject SettingMenu;
	public GameObject AchievmentsMenu;
	public GameObject InfoPanel;
	public GameObject gpgsMenu;

	public string privacyUrl;

	public GameObject PpDescribe;
	public GameObject DisclaimerDescribe;
	public GameObject AboutTheGame;
	public GameObject TermsConditions;
	public GameObject Eula;
	public GameObject miniCanvas;
	public GameObject AdButton;
	public Text freeGoldQty;

	public Button btnMoreGames;


	/// <summary>
	/// Set to 1 by LoadLevel on either branch.
	/// </summary>
	public static int first;

	[Header("FTUE Disabled Buttons")]
	public GameObject MiniGameBtn;
	public GameObject StoreBtn;
	public GameObject MissionsBtn;
	public GameObject UpgradesBtn;
	public GameObject GpgsBtn;
	// Use this for initialization
	void Start()
	{
		// All five buttons follow the same flag, so before the tutorial is completed only the
		// remaining menu entries are usable.
		MiniGameBtn.SetActive(GameMissionManager.IsTutorialCompleted);
		StoreBtn.SetActive(GameMissionManager.IsTutorialCompleted);
		MissionsBtn.SetActive(GameMissionManager.IsTutorialCompleted);
		UpgradesBtn.SetActive(GameMissionManager.IsTutorialCompleted);
		GpgsBtn.SetActive(GameMissionManager.IsTutorialCompleted);

		// Positions are read before any visibility change, so the more-games button can later take
		// the ad button's height.
		Vector2 freeAdBtnPos = AdButton.GetComponent<RectTransform>().anchoredPosition;
		Vector2 moreGamesBtnPos = btnMoreGames.gameObject.GetComponent<RectTransform>().anchoredPosition;

		if (RGMoreGameManger.Instance.bIsMoreGameInitilized)
		{
			RGMoreGameManger.Instance.ShowMoreGamesOnLaunch();
			btnMoreGames.gameObject.SetActive(true);
			SetMoreGameBtnTexture();
		}
		else
		{
			btnMoreGames.gameObject.SetActive(false);
		}


		// Keeps the device screen from dimming while the menu is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		AudioListener.pause = false;

		Debug.LogWarning(carrots);

		SetValues();
		SetVersion();
		// These handlers belong to this instance, so OnDestroy must unsubscribe each one. The
		// daily-reward and more-games events are static and outlive the scene.
		GameMissionManager.Instance.OnSetOver += this.SetValues;
		DailyRewardManager.OnCarrotsAwarded += this.SetValues;
		RGMoreGameManger.OnMoreGameClose += OnMoreGameCloseBtn;
		// The label shows the raw config string, while the reward path parses the same variable to
		// an int.
		freeGoldQty.text = PluginsManager.GetVariableValue("Free_Carrots");

		AdButton.SetActive(AdMonetizationVariables.FREE_CARROTS_HOME_COUNT > 0 && AdMediationManager.IsVideoAdAvailable(AdMonetizationVariables.FREE_CARROTS_HOME));

		// When the ad button is hidden but more-games is shown, more-games moves up to the ad
		// button's y while keeping its own x.
		if (btnMoreGames.gameObject.activeSelf && !AdButton.activeSelf)
		{
			btnMoreGames.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(moreGamesBtnPos.x, freeAdBtnPos.y);
		}
	}

	void OnDestroy()
	{
		GameMissionManager.Instance.OnSetOver -= this.SetValues;
		DailyRewardManager.OnCarrotsAwarded -= this.SetValues;
		RGMoreGames.RGMoreGameManger.OnMoreGameClose -= OnMoreGameCloseBtn;

	}
	public void openSetting()
	{
		SettingMenu.SetActive(true);
		BackButton.StackedObjs.Push(SettingMenu);
	}
	public void closeSetting()
	{
		SettingMenu.SetActive(false);

		// Closing settings may show an interstitial, but only if one is already available for that
		// placement.
		if (AdMediationManager.IsInterstitialAdAvailable(AdMonetizationVariables.SETTING_EXIT))
		{
			AdMediationManager.ShowInterstitialAd(AdMonetizationVariables.SETTING_EXIT, null);
		}
	}
	public void opengpgs()
	{
		gpgsMenu.SetActive(true);
		BackButton.StackedObjs.Push(gpgsMenu);
	}
	public void closegpgs()
	{
		gpgsMenu.SetActive(false);
	}
	public void OpenAcievments()
	{
		AchievmentsMenu.SetActive(true);
		BackButton.StackedObjs.Push(AchievmentsMenu);

	}
	public void CloseAcievments()
	{
		AchievmentsMenu.SetActive(false);
	}
	public void OpenInfoPanel()
	{
		InfoPanel.SetActive(true);
		BackButton.StackedObjs.Push(InfoPanel);
	}
	public void CloseInfoPanel()
	{
		InfoPanel.SetActive(false);
	}


	public void SetVersion()
	{
		// Appends to whatever text the label already holds, so each call adds the version again.
		VersionText.text += Application.version;
	}

	public void PlayMedia(AudioClip SoundEffect)
	{
		SoundManager.Instance.PlaySound(SoundEffect, transform.position);
	}
	public void LoadLevel(string LevelName)
	{
		// A "Tutorial" value of 0, which is also GetInt's result when the key is absent, sends the
		// player to the Tutorial scene whatever LevelName was passed.
		if (PlayerPrefs.GetInt("Tutorial") == 0)
		{
			AudioListener.pause = false;
			LoadingSceneManager.LoadScene("Tutorial");
			first = 1;

		}
		else
		{
			AudioListener.pause = false;
			LoadingSceneManager.LoadScene(LevelName);
			first = 1;
		}
	}
	public void Exit()
	{
		Application.Quit();
	}

	public void SetValues()
	{
		// Reads PlayerPrefs on every call. The high score gets an "m" suffix, so a stored 1200
		// shows as "1200m".
		CarrotText.text = PlayerPrefs.GetInt("Carrots").ToString();
		CarrotTextIAP.text = PlayerPrefs.GetInt("Carrots").ToString();
		HighScoreText.text = PlayerPrefs.GetInt("HighScore").ToString() + "m";
	}

	public void OpenPrivacy()
	{
		Application.OpenURL(privacyUrl);
	}

	public void OpenMinigame()
	{
		miniCanvas.SetActive(true);
		BackButton.StackedObjs.Push(miniCanvas);
	}

	public void TogglePpWindow()
	{
		// Toggles push onto the back stack only when opening, the same as the open methods.
		if (!PpDescribe.activeInHierarchy)
		{
			PpDescribe.SetActive(true);
			BackButton.StackedObjs.Push(PpDescribe);
		}
		else
		{
			PpDescribe.SetActive(false);
		}
	}

	public void ToggleTCWindow()
	{
		if (!TermsConditions.activeInHierarchy)
		{
			TermsConditions.SetActive(true);
			BackButton.StackedObjs.Push(TermsConditions);
		}
		else
		{
			TermsConditions.SetActive(false);
		}
	}

	public void ToggleEulaWindow()
	{
		if (!Eula.activeInHierarchy)
		{
			Eula.SetActive(true);
			BackButton.StackedObjs.Push(Eula);
		}
		else
		{
			Eula.SetActive(false);
		}
	}

	public void ToggleAboutWindow()
	{
		if (!AboutTheGame.activeInHierarchy)
		{
			AboutTheGame.SetActive(true);
			BackButton.StackedObjs.Push(AboutTheGame);
		}
		else
		{
			AboutTheGame.SetActive(false);
		}
	}

	public void ToggleDisclaimerWindow()
	{
		if (!DisclaimerDescribe.activeInHierarchy)
		{
			DisclaimerDescribe.SetActive(true);
			BackButton.StackedObjs.Push(DisclaimerDescribe);
		}
		else
		{
			DisclaimerDescribe.SetActive(false);
		}
	}
	public void ShowMissionUI()
	{
		GameMissionManager.Instance.ShowMissionUI();

	}

	public void OnHyperlinBtnClick(string link)
	{
		Application.OpenURL(link);
	}
	public void ShowRewardedAd()
	{
		// CallAPi runs as a coroutine and hands the connectivity result to this callback.
		StartCoroutine(TestConnection.CallAPi(delegate (bool isConnected) {
			if (isConnected)
			{

				Debug.LogError(AdMonetizationVariables.FREE_CARROTS_HOME_COUNT + " IsVideoAdAvailable>>" + AdMediationManager.IsVideoAdAvailable(AdMonetizationVariables.FREE_CARROTS_HOME));

				if (AdMonetizationVariables.FREE_CARROTS_HOME_COUNT > 0 && AdMediationManager.IsVideoAdAvailable(AdMonetizationVariables.FREE_CARROTS_HOME))
				{
					// The count is spent before the ad plays, so a failed or skipped ad still uses
					// up one of the remaining free-carrot views.
					AdMonetizationVariables.FREE_CARROTS_HOME_COUNT--;
					AdMediationManager.ShowVideoAd(AdMonetizationVariables.FREE_CARROTS_HOME, delegate (AdRequestInfo OnAdRequestResult) {
						// Carrots are granted only when the request succeeded and the reward
						// should be released. For example, a "Free_Carrots" value of "50" with 200
						// stored gives 250. ParseStrToInt is called with 0 as its fallback.
						if (OnAdRequestResult.IsRequestSuccessfull && OnAdRequestResult.ShouldReleaseReward)
						{

							int qty = AdMonetizationVariables.ParseStrToInt(PluginsManager.GetVariableValue("Free_Carrots"), 0);
							PlayerPrefs.SetInt("Carrots", PlayerPrefs.GetInt("Carrots") + qty);
							SetValues();
							PopupManager.Instance.ShowPopupOkBasic(qty + " Carrots Added", string.Empty, null);

						}
						// Button visibility is re-evaluated after every ad result, hiding it once
						// the count reaches zero or no video is ready.
						AdButton.SetActive(AdMonetizationVariables.FREE_CARROTS_HOME_COUNT > 0 && AdMediationManager.IsVideoAdAvailable(AdMonetizationVariables.FREE_CARROTS_HOME));
                    });
				}
				else
				{

					ToastMessage.Instance.ShowToastOnUiThread("No ads available");
				}
			}
			else
			{
				ToastMessage.Instance.ShowToastOnUiThread("Check your internet connection");
			}
        }));
	}

	public void OnBtnMoreGamesPressed()
    {
        RGMoreGameManger.Instance.ShowMoreGames();
    }

	private void SetMoreGameBtnTexture()
    {
        //Set Texture From Preview
        var texture = RGMoreGameManger.Instance.GetMoreGamePreviewImage();
        if (texture != null)
        {
            // Builds a sprite from the whole preview texture, pivoted at its centre.
            btnMoreGames.image.sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }

    /// <summary>
    /// Refreshes the preview image each time the more-games screen closes.
    /// </summary>
    private void OnMoreGameCloseBtn()
    {
        SetMoreGameBtnTexture();
    }

}
