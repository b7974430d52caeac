/*
 * Acts as a boot step. It prepares a background image in Awake, and on resume it shows that image
 * and runs a connection check. When the check reports back, it initializes the plugin, more-games
 * and game-balancing managers, whatever the result, and loads the Splash scene four seconds later.
 * It also has a JNI query that tells whether the device is in Android TV mode.
 */
using UnityEngine;
using RGMoreGames;
using RGPlugins.GameBalancing;
using RGPlugins;

using PAPunity;

public class RGPermissionPlugin : MonoBehaviour {

	private void Awake() {
		RGPlugins.UnityBGImageManager.InitializeImage ("unity_bg_image.jpg", null);
	}

	private void OnApplicationPause(bool isPaused)
	{
		// Only the resume call, with isPaused false, starts the chain, and every resume starts it
		// again.
		if (!isPaused)
		{
			Debug.Log ("RGPermissionPlugin Start Before");
			RGPlugins.UnityBGImageManager.ShowImage ("unity_bg_image.jpg");
			StartGame ();
			Debug.Log ("RGPermissionPlugin Start After");
		}
	}
		
	void StartGame(bool result = true)
	{
		Debug.Log ("RGPermissionPlugin StartGame");
		// TestConnection.CallAPi runs as a coroutine on this component and reports back through
		// OnInternet.
		StartCoroutine(TestConnection.CallAPi(OnInternet));
	}

	void OnInternet(bool isConnected)
	{
		Debug.Log ("RGPermissionPlugin OnInternet : isConnected = "+isConnected);
		// isConnected is only logged; initialization continues the same way whether or not a
		// connection was found.
		RGPluginsManager.Initialize ();

		RGMoreGameManger.Initialize (MOREGAMES_ORIENTATION.LANDSCAPE);

		bool isGameBalancingInitialized = false;
		GameBalancingPlugin.Initialize (Application.systemLanguage.ToString (), false, () => {
			isGameBalancingInitialized = true;
			AdMonetizationVariables.Init ();
			Debug.Log ("GameBalancingPlugin Initialised");
		}, false);

		// The scene load is on a fixed four-second timer and does not wait for the game-balancing
		// callback to run.
		Invoke ("LoadNextScene", 4f);
	}

	void LoadNextScene(){
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Splash");
	}

	bool IsAndroidTV(){
		
		// Reads the current activity, asks it for the UI mode service, and compares that service's
		// current mode type with Configuration.UI_MODE_TYPE_TELEVISION. These calls go through
		// Java, so they work only on Android.
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivityObject = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("android.content.Context");
		AndroidJavaObject UI_MODE_SERVICE = pluginClass.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");
		AndroidJavaObject serviceObject = currentActivityObject.Call<AndroidJavaObject>("getSystemService", UI_MODE_SERVICE);
		
		int modeTypeObject = serviceObject.Call<int>("getCurrentModeType");
		
		AndroidJavaClass ConfigurationClass = new AndroidJavaClass("android.content.res.Configuration");
		int UI_MODE_TYPE_TELEVISION = ConfigurationClass.GetStatic<int>("UI_MODE_TYPE_TELEVISION");
		
		if (UI_MODE_TYPE_TELEVISION == modeTypeObject) {
			return true;
		} else {
			return false;

		}
	}
}
