// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): MobileAds.Initialize; a BannerView raises OnAdLoaded when
// it loads (OnAdFailedToLoad when it has no ad unit id) and Destroy removes it. Nothing is drawn.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public const int FullWidth = -1;

        private readonly int width;

        private AdSize(int width)
        {
            this.width = width;
        }

        public static AdSize GetCurrentOrientationAnchoredAdaptiveBannerAdSizeWithWidth(int width)
        {
            return new AdSize(width);
        }

        public override string ToString()
        {
            return width == FullWidth ? "adaptive full width" : "adaptive width " + width;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; private set; }

        public AdFailedToLoadEventArgs(string message)
        {
            Message = message;
        }
    }

    public static class MobileAds
    {
        public static void SetiOSAppPauseOnBackground(bool pause)
        {
            Debug.Log("MobileAds: iOS app pause on background " + pause);
        }

        public static void Initialize(string appId)
        {
            Debug.Log("MobileAds: initialised with " + appId);
        }
    }

    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdSize size;
        private readonly AdPosition position;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        /// <summary>
        /// LoadAd raises OnAdLoaded at once, before it returns, and fails only on an empty id; the
        /// real SDK requests an ad over the network and raises these events later.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                if (OnAdFailedToLoad != null)
                {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs("No ad unit id"));
                }
                return;
            }
            Debug.Log("MobileAds: banner " + adUnitId + " (" + size + ") loaded at " + position);
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Destroy only logs here, while the real one destroys the banner view.
        /// </summary>
        public void Destroy()
        {
            Debug.Log("MobileAds: banner " + adUnitId + " destroyed");
        }
    }
}
