// Stand-in for the Unity Ads package, namespace UnityEngine.Advertisements: no network; once initialised a video is
// ready, prints that it shows and reports Finished (watched to the end) to the show options' callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool mInitialized;

        // The phone is an Android device, where Unity Ads runs.
        public static bool isSupported
        {
            get { return true; }
        }

        public static void Initialize(string gameId, bool testMode)
        {
            mInitialized = true;
            Debug.Log("Unity Ads initialised: " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady()
        {
            return mInitialized;
        }

        public static void Show()
        {
            Show(new ShowOptions());
        }

        public static void Show(ShowOptions options)
        {
            if (!mInitialized)
                return;
            Debug.Log("Unity Ads video shows");
            if (options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
