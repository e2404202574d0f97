/*
 * Wraps Google Mobile Ads banners and interstitials and Unity Ads rewarded video behind one lazily
 * created instance. Every InitAd overload funnels into Init, which creates and loads only the ad
 * objects whose ids are non-null. The banner and interstitial sit in static fields, so show and
 * hide calls act on whatever Init last created. Showing is gated by StaticData.availableAd, and
 * video outcomes reach the caller only through the callbacks passed to ShowVideo.
 */
using System;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using Wazzapps;


namespace Advertise
{
    public class AdCernel : TemplateAd<AdType>, InitableAd
    {
        bool isShowed;
        static private BannerView mBanner;
        static private InterstitialAd mInterstitial;

        private static AdCernel _instance;

        /// <summary>
        /// Private so that instances come only from GetInstance.
        /// </summary>
        private AdCernel() { }

        //Init AdMob and Unity3d
        private void Init(string bannerId, string fullScreenId, string unityId, bool testMode)
        {
            if (bannerId != null)
            {
                mBanner = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Bottom);
                AdRequest request = new AdRequest.Builder().Build();
                mBanner.LoadAd(request);
            }
            if (fullScreenId != null)
            {
                mInterstitial = new InterstitialAd(fullScreenId);
                AdRequest interstitialReq = new AdRequest.Builder().Build();
                mInterstitial.LoadAd(interstitialReq);
                //refresh AdMob interstitial item
                EventHandler<EventArgs> onClosed = null;
                // onClosed is declared before assignment so the delegate can refer to itself. Each
                // close destroys the shown interstitial, builds a new one with the same id,
                // re-attaches this handler and loads it, so one loaded interstitial stays ready.
                onClosed = delegate (object sender, EventArgs args)
                {
                    mInterstitial.Destroy();
                    mInterstitial = new InterstitialAd(fullScreenId);
                    mInterstitial.OnAdClosed += onClosed;
                    mInterstitial.LoadAd(new AdRequest.Builder().Build());
                };
                mInterstitial.OnAdClosed += onClosed;
            }
            if (unityId != null)
            {
                // Unity Ads is initialised only where the platform supports it; otherwise only a
                // log message is written.
                if (Advertisement.isSupported)
                {
                    Advertisement.Initialize(unityId, testMode);
                }
                else
                {
                    UnityEngine.Debug.Log("Platform doesn't supported");
                }
            }
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same one afterwards.
        /// </summary>
        public static AdCernel GetInstance()
        {
            if (_instance == null)
                _instance = new AdCernel();
            return _instance;
        }

        public void InitAd(string adKey)
        {
            Init(adKey, null, null, false);
        }

        public void InitAd(string bannerKey, string interstitialKey)
        {
            Init(bannerKey, interstitialKey, null, false);
        }

        public void InitAd(string bannerKey, string interstitialKey, string unityKey)
        {
            Init(bannerKey, interstitialKey, unityKey, false);
        }

        public void InitAd(string bannerKey, string interstitialKey, string unityKey, bool isTestMode)
        {
            Init(bannerKey, interstitialKey, unityKey, isTestMode);
        }

        /// <summary>
        /// Show Banner or Interstitial
        /// </summary>
        public void ShowBanner(AdType type)
        {
            if (StaticData.availableAd)
            {
                if (type == AdType.INTERSTITIAL)
                {
                    try
                    {
                        // The WazzappsAds provider is used when it reports an ad ready; otherwise
                        // the AdMob interstitial is shown.
                        if (WazzappsAds.isAdReady)
                        {
                            WazzappsAds.ShowAd();
                        }
                        else
                        {
                            mInterstitial.Show();
                        }


                    }
                    catch (Exception)
                    {
                        // Any exception in the attempt above falls back to the AdMob interstitial.
                        // The null check covers the case where HideAd has cleared it.
                        if (mInterstitial != null)
                        {
                            mInterstitial.Show();
                        }
                    }
                }
                else
                {
                    mBanner.Show();
                }
            }

        }

        public void HideAd(AdType adtype)
        {
            if (adtype == AdType.INTERSTITIAL)
            {
                if (mInterstitial != null)
                {
                    // Destroying and nulling stops interstitials until Init runs again, because
                    // the close handler that recreates them was attached to the destroyed object.
                    mInterstitial.Destroy();
                    mInterstitial = null;
                }
            }
            else
            {
                if (mBanner != null)
                {
                    mBanner.Hide();
                }
            }
        }

        /// <summary>
        /// If ads are disabled, onFinishedCallback runs at once. If no ad is ready,
        /// onFailedCallBack runs. If an ad is ready but the type is not REWARDED_VIDEO, no callback
        /// runs.
        /// </summary>
        public void ShowVideo(AdType videoType, Action onFinishedCallback, Action onSkippedCallback, Action onFailedCallBack)
        {
            if (StaticData.availableAd)
            {
                if (Advertisement.IsReady())
                {
                    if (videoType == AdType.REWARDED_VIDEO)
                    {
                        ShowVideoForReward(delegate (UnityAdState state)
                        {
                            if (state == UnityAdState.FINISHED)
                                if (onFinishedCallback != null)
                                {
                                    onFinishedCallback();
                                }

                            if (state == UnityAdState.SKIPPED)
                                if (onSkippedCallback != null)
                                {
                                    onSkippedCallback();
                                }

                            if (state == UnityAdState.FAILED)
                                if (onFailedCallBack != null)
                                {
                                    onFailedCallBack();
                                }
                        });
                    }
                }
                else
                {
                    if (onFailedCallBack != null)
                    {
                        onFailedCallBack();
                    }
                }
            }
            else
            {
                if (onFinishedCallback != null)
                {
                    onFinishedCallback();
                }
            }

        }

        /// <summary>
        /// Shows the default Unity Ads placement without any result callback.
        /// </summary>
        void ShowSkippableVideo()
        {
            Advertisement.Show();
        }
        /// <summary>
        /// Maps each Unity Ads ShowResult to a UnityAdState for the callback. If no ad is ready at
        /// this moment, nothing is shown and no callback runs.
        /// </summary>
        void ShowVideoForReward(UnityAdsCallBack<UnityAdState> onVideoPlayed)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = (result) =>
            {
                switch (result)
                {
                    case ShowResult.Failed:
                        onVideoPlayed(UnityAdState.FAILED);
                        break;

                    case ShowResult.Finished:
                        onVideoPlayed(UnityAdState.FINISHED);
                        break;

                    case ShowResult.Skipped:
                        onVideoPlayed(UnityAdState.SKIPPED);
                        break;

                }
            };

            if (Advertisement.IsReady())
            {
                Advertisement.Show(options);
            }
        }
    }
}
