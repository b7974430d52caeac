// Stand-in for the RG ad mediation plugin (RGPlugins.AdMediation): AdMediationManager, RGAdMediationManager and
// ToastMessage. Video and interstitial ads are always available and shown at once; a video reports success with
// its reward. Toasts are printed.
using System;
using AgeGate;
using UnityEngine;

namespace RGPlugins.AdMediation
{
    public enum AdSdk
    {
        GDPR
    }

    public class AdRequestInfo
    {
        public bool IsRequestSuccessfull { get; private set; }
        public bool ShouldReleaseReward { get; private set; }

        public AdRequestInfo(bool isRequestSuccessfull, bool shouldReleaseReward)
        {
            IsRequestSuccessfull = isRequestSuccessfull;
            ShouldReleaseReward = shouldReleaseReward;
        }
    }

    public static class AdMediationManager
    {
        public static bool IsVideoAdAvailable(string placement)
        {
            return true;
        }

        public static bool IsInterstitialAdAvailable(string placement)
        {
            return true;
        }

        public static void ShowVideoAd(string placement, Action<AdRequestInfo> onResult)
        {
            Debug.Log("AdMediation: video ad shown at " + placement + ", reward granted");
            if (onResult != null)
            {
                onResult(new AdRequestInfo(true, true));
            }
        }

        public static void ShowInterstitialAd(string placement, Action<AdRequestInfo> onResult = null)
        {
            Debug.Log("AdMediation: interstitial ad shown at " + placement);
            if (onResult != null)
            {
                onResult(new AdRequestInfo(true, false));
            }
        }

        /// <summary>
        /// The GDPR consent SDK applies to players old enough to give consent.
        /// </summary>
        public static bool IsSDkEnabled(AdSdk sdk, int age)
        {
            return sdk == AdSdk.GDPR && age >= AgeGateManager.LegalAge;
        }
    }

    public static class RGAdMediationManager
    {
        public static void Initialize(int age)
        {
            Debug.Log("AdMediation: initialised for age " + age);
        }
    }

    public class ToastMessage
    {
        public static readonly ToastMessage Instance = new ToastMessage();

        public void ShowToastOnUiThread(string message)
        {
            Debug.Log("Toast: " + message);
        }
    }
}
