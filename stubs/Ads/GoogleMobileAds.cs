// Stand-in for the Google Mobile Ads (AdMob) Unity plugin, namespace GoogleMobileAds.Api: no network; a loaded banner
// or interstitial prints that it shows, and a shown interstitial is closed at once (OnAdClosed), as when the player closes it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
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

    public class BannerView
    {
        private readonly string mAdUnitId;
        private readonly AdPosition mPosition;
        private bool mLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            mAdUnitId = adUnitId;
            mPosition = position;
        }

        /// <summary>
        /// Ignores the request and counts as loaded at once. The plugin loads over the network and
        /// raises load or failure events, which this stub lacks.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            mLoaded = true;
        }

        public void Show()
        {
            if (mLoaded)
                Debug.Log("AdMob banner " + mAdUnitId + " shows at the " + mPosition);
        }

        public void Hide()
        {
            Debug.Log("AdMob banner " + mAdUnitId + " hidden");
        }
    }

    public class InterstitialAd
    {
        private readonly string mAdUnitId;
        private bool mLoaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            mAdUnitId = adUnitId;
        }

        /// <summary>
        /// Loaded at once as well, with no load or failure event.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            mLoaded = true;
        }

        public void Show()
        {
            if (!mLoaded)
                return;
            mLoaded = false;
            Debug.Log("AdMob interstitial " + mAdUnitId + " shows");
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            mLoaded = false;
        }
    }
}
