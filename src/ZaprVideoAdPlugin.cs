/*
 * Wraps an Android Java video-ad plugin through Unity's JNI bridge classes. The setters only store
 * options in fields. loadVideoAd sends the non-default options to the Java object, then requests
 * an ad and passes this GameObject's name. The private on… methods take string messages sent to
 * that name and forward them to the video listener or to the status listener. Options therefore
 * have to be set before loadVideoAd and apply again on every load, while cacheVideoAd, showVideoAd
 * and destroy call straight through.
 */
using UnityEngine;
using System;

public class ZaprVideoAdPlugin : MonoBehaviour
{
    private AndroidJavaObject activityContext;
    private AndroidJavaObject zaprVideoAdPlugin;
    /// <summary>
    /// Defaults to true, and only a false value is sent to the Java side.
    /// </summary>
    private bool isPreCachingEnabled = true;
    private bool isTestMode;
    private IZaprVideoAdListener listener;
    private IZaprAdStatusListener mAdStatusListener;
    private string customAdServerUrl;
    private bool isCloseButtonEnabled;
    /// <summary>
    /// -1 means unset; user info is sent only when the age is positive or a gender was given.
    /// </summary>
    private int userAge  = -1;
    private bool permissionRequestEnabled;
    private string userGender;

    /// <summary>
    /// Gets the current activity from UnityPlayer and creates the Java plugin object, so it needs
    /// an Android player where those Java classes exist.
    /// </summary>
    public ZaprVideoAdPlugin()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activityContext = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        zaprVideoAdPlugin = new AndroidJavaObject("com.redbricklane.zapr.unity.video.ZaprVideoPlugin");
    }

    public void loadVideoAd(string adUnitId, IZaprVideoAdListener videoAdListener)
    {           
        listener = videoAdListener;
        // A null ad unit ID makes no Java call and reports the error to the given listener at
        // once; an empty string is still passed on.
        if (adUnitId != null)
        {
            string gameObjectName = gameObject.name;
            if (isTestMode)
            {
                zaprVideoAdPlugin.Call("setTestModeEnabled", isTestMode);
            }

            if (!isPreCachingEnabled)
            {
                zaprVideoAdPlugin.Call("setPreCachingEnabled", isPreCachingEnabled);
            }

            if (customAdServerUrl != null)
            {
                zaprVideoAdPlugin.Call("setAdServerUrl", customAdServerUrl);
            }

            if (permissionRequestEnabled)
            {
                zaprVideoAdPlugin.Call("setPermissionRequestEnabled", permissionRequestEnabled);
            }

            if (userAge > 0 || userGender != null)
            {
                zaprVideoAdPlugin.Call("setUserInfo", userAge, userGender);
            }
            // Unlike the other options, the close-button flag is sent on every load, and it is
            // false unless it was enabled.
            zaprVideoAdPlugin.Call("enableVideoAdCloseButton", isCloseButtonEnabled);
            zaprVideoAdPlugin.Call("loadVideoAd", activityContext, adUnitId, gameObjectName);
        }
        else
        {
            Debug.Log("AdUnit Id is invalid");
            if (videoAdListener != null)
            {
                videoAdListener.onVideoAdError("AdUnitId is invalid");
            }
        }
    }

    public void setAdStatusListener(IZaprAdStatusListener adStatusListener)
    {
        mAdStatusListener = adStatusListener;
    }

    public void cacheVideoAd()
    {
        zaprVideoAdPlugin.Call("cacheVideoAd");
    }

    public void showVideoAd()
    {
        zaprVideoAdPlugin.Call("showVideoAd");
    }

    public void destroy()
    {
        if (null != zaprVideoAdPlugin)
        {
            zaprVideoAdPlugin.Call("destroyVideoAd");
        }
    }

    /// <summary>
    /// The level is lower-cased and sent only if it is one of the six listed names; any other
    /// value, or null, is ignored.
    /// </summary>
    public void setLogLevel(string logLevel)
    {
        if (logLevel != null)
        {
            logLevel = logLevel.ToLower();
            if (logLevel.Equals("verbose") || logLevel.Equals("debug") || logLevel.Equals("info") || logLevel.Equals("warn") || logLevel.Equals("error") || logLevel.Equals("none"))
            {
                zaprVideoAdPlugin.Call("setLogLevel", logLevel);
            }
        }
    }

    public void setPreCachingEnabled(bool enablePreCaching)
    {
        isPreCachingEnabled = enablePreCaching;
    }

    public void setTestModeEnabled(bool enableTestMode)
    {
        isTestMode = enableTestMode;
    }

    public void setAdServerUrl(string adServerUrl)
    {
        customAdServerUrl = adServerUrl;
    }

    public void enableVideoAdCloseButton(bool enable)
    {
        isCloseButtonEnabled = enable;
    }

    public void enableRuntimePermissionRequest(bool enable)
    {
        permissionRequestEnabled = enable;
    }

    /// <summary>
    /// Only ages from 1 to 119 are kept, and a null gender is ignored, so invalid input leaves the
    /// earlier values in place.
    /// </summary>
    public void setUserInfo(int age, string gender)
    {
        if (age > 0 && age < 120)
        {
            userAge = age;
        }
        if (gender != null)
        {
            userGender = gender;
        }
    }

    private void onZaprVideoAdResponseReceived(string vastXml)
    {
        if (listener != null)
        {
            listener.onResponseReceived(vastXml);
        }
    }

    private void onZaprVideoAdReady(string vastXml)
    {
        if (listener != null)
        {
            listener.onVideoAdReady(vastXml);
        }
    }

    private void onZaprVideoAdStarted(string message)
    {
        if (listener != null)
        {
            listener.onVideoAdStarted();
        }
    }

    private void onZaprVideoAdClicked(string message)
    {
        if (listener != null)
        {
            listener.onVideoAdClicked();
        }
    }

    private void onZaprVideoAdFinished(string message)
    {
        if (listener != null)
        {
            listener.onVideoAdFinished();
        }
    }

    private void onZaprVideoPlayerClosed(string message)
    {
        if (listener != null)
        {
            listener.onVideoPlayerClosed();
        }
    }

    private void onZaprVideoAdError(string error)
    {
        if (listener != null)
        {
            listener.onVideoAdError(error);
        }
    }

    /// <summary>
    /// Status events go to the separate listener set by setAdStatusListener, not to the video
    /// listener.
    /// </summary>
    private void onZaprVideoAdAlreadyLoaded(string adUnitId)
    {
        if (mAdStatusListener != null)
        {
            mAdStatusListener.onAdAlreadyLoaded(adUnitId);
        }
    }

    private void onZaprVideoAdRequestBlocked(string response)
    {
        if (mAdStatusListener != null)
        {
            // The message is expected as a code and a text joined by a pipe: "3|limit" becomes (3,
            // "limit").
            string[] args = response.Split('|');
            mAdStatusListener.onAdRequestBlocked(int.Parse(args[0]), args[1]);
        }
    }
}
