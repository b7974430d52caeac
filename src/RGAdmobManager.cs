using System;
using GoogleMobileAds.Api;
using RGPlugins.Utilities;
using UnityEngine;
public class RGAdmobManager : MonoBehaviour {
	
	private static RGAdmobManager _Instance = null;
	private BannerView bannerView;
	public AdPosition bannerPosition;
	
	private string AdmobAndroidKey = "YOUR_ADMOB_APP_ID";

	public static RGAdmobManager Instance
	{
		get
		{
			Initialize ();
			return _Instance;
		}
	}

	public static void Initialize(){
		if (_Instance == null) {
			GameObject AdmobManager = new GameObject ("RGAdmobManager");
			_Instance = AdmobManager.AddComponent<RGAdmobManager> ();
			RGPluginsLogs.Log("RGAdmobManager()->>Initialize End");
			DontDestroyOnLoad(AdmobManager);
		}
	}
	
	
	void Start () {
		#if UNITY_ANDROID
		string appId = AdmobAndroidKey;
		#else
		string appId = "unexpected_platform";
		#endif

		// Initialize the Google Mobile Ads SDK.
		RGPluginsLogs.Log("RGAdmobManager()->>Start()");
		MobileAds.SetiOSAppPauseOnBackground(true);
		MobileAds.Initialize(appId);

	}

	public void ShowAdMobBanner(string Placement,AdPosition postion){

		if (bannerView != null) {
			bannerView.Destroy();
		}

		switch (Placement) {
		case "Banner_DailyChallenge":
			Placement = "YOUR_BANNER_DAILYCHALLENGE_UNIT_ID";
			break;
		case "Banner_Leaderboard":
			Placement = "YOUR_BANNER_LEADERBOARD_UNIT_ID";
			break;
		case "Banner_Missions":
			Placement = "YOUR_BANNER_MISSIONS_UNIT_ID";
			break;
		case "Banner_PopUps":
			Placement = "YOUR_BANNER_POPUPS_UNIT_ID";
			break;
		case "Banner_RaceLeave":
			Placement = "YOUR_BANNER_RACELEAVE_UNIT_ID";
			break;
		case "Banner_Result":
			Placement = "YOUR_BANNER_RESULT_UNIT_ID";
			break;
		}


		RGPluginsLogs.Log("RGAdmobManager()->>Placement"+ Placement);
		AdSize adSize = AdSize.GetCurrentOrientationAnchoredAdaptiveBannerAdSizeWithWidth (AdSize.FullWidth);
		bannerView = new BannerView (Placement, adSize, postion);
		
		bannerView.OnAdLoaded += HandleAdLoaded;
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerView.OnAdOpening += HandleAdOpened;
		bannerView.OnAdClosed += HandleAdClosed;
		bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
		
		RGPluginsLogs.Log("RGAdmobManager()->>ShowAdMobBanner()");
		// Load a banner ad
		bannerView.LoadAd (CreateAdRequest());
	}

	public void DestroyBannerAd(){
		RGPluginsLogs.Log("RGAdmobManager()->>DestroyBannerAd()");
		if (bannerView != null) {
			bannerView.Destroy();
		}
	}
	
	// Returns a plain ad request.
	private AdRequest CreateAdRequest ()
	{
		return new AdRequest.Builder ().Build ();
	}
	
	private void HandleAdLoaded (object sender, EventArgs args)
	{
		RGPluginsLogs.Log("Admob-->HandleAdLoaded()--> HandleAdLoaded event received");
	}
	
	private void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		RGPluginsLogs.Log("Admob-->HandleAdFailedToLoad()--> HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	private void HandleAdOpened (object sender, EventArgs args)
	{
		RGPluginsLogs.Log("Admob-->HandleAdOpened()--> HandleAdOpened event received");
	}

	private void HandleAdClosed (object sender, EventArgs args)
	{
		RGPluginsLogs.Log("Admob-->HandleAdClosed()--> HandleAdClosed event received");
	}

	private void HandleAdLeftApplication (object sender, EventArgs args)
	{
		RGPluginsLogs.Log("Admob-->HandleAdLeftApplication()--> HandleAdLeftApplication event received");
	}
}
