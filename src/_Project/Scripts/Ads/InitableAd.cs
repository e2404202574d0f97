namespace Advertise
{
    // An ad kernel set up with the networks' keys (AdMob banner and interstitial, Unity Ads).
    public interface InitableAd
    {
        /// <summary>
        /// The three keys are positional; swapped banner and interstitial keys still compile.
        /// </summary>
        void InitAd(string bannerKey, string interstitialKey, string unityKey, bool isTestMode);
    }
}
