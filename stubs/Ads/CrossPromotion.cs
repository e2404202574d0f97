// Stand-ins for the cross-promotion ad libraries Wazzapps (WazzappsAds) and Dordevel (DordevelAds): no network;
// loading the "see also" button gives it a blank texture, and its action prints that the promoted game would open.
// Nothing in the game loads a Wazzapps interstitial, so none is ever ready.
using System;
using UnityEngine;

namespace Wazzapps
{
    public class SeeAlsoButton
    {
        public Texture2D Texture { get; internal set; }
    }

    public static class WazzappsAds
    {
        public static bool isAdReady { get; private set; }

        public static SeeAlsoButton seeAlsoButton { get; private set; }

        public static void ShowAd()
        {
            Debug.Log("Wazzapps interstitial shows");
        }

        internal static void LoadSeeAlsoButton()
        {
            seeAlsoButton = new SeeAlsoButton { Texture = new Texture2D(1, 1) };
        }
    }
}

namespace Dordevel
{
    public static class DordevelAds
    {
        public static event Action ButtonLoaded;

        public static void LoadButton()
        {
            Wazzapps.WazzappsAds.LoadSeeAlsoButton();
            if (ButtonLoaded != null)
                ButtonLoaded();
        }

        public static void RunButtonAction()
        {
            Debug.Log("Cross-promotion: the promoted game's page would open");
        }
    }
}
