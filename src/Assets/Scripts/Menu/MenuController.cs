/*
 * Handles the main menu's game actions. On play it checks that the device has GPS hardware and
 * that internet and GPS are both on, counts plays so an interstitial ad shows on every third one,
 * and loads the Map scene. MenuViewController forwards its button clicks here and shows the
 * dialogs this class asks for. The connection flags that CheckConnectionState stores are later
 * read by OpenConnectionSettings, so the check has to run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Menu
{
    public class MenuController : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake; any later copy destroys its own GameObject. GetInstance returns
        /// this field, which is null before any Awake has run.
        /// </summary>
        private static MenuController _instance;

        /// <summary>
        /// Written by CheckConnectionState and read by OpenConnectionSettings; both flags stay
        /// false until the first check.
        /// </summary>
        private bool isInternetConnected;
        private bool isGPSConnected;

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                Destroy(gameObject);
            }

            Advertise.AdCernel.GetInstance().ShowBanner(AdType.BANNER_BOTTOM);
        }

        void Start()
        {
            GameAnalyticsManager.GetInstance().State = GameState.MENU;
        }
        public static MenuController GetInstance()
        {
            return _instance;
        }

        internal void OnPlayGame()
        {
            // A device with no GPS hardware is a separate case from GPS being switched off: it
            // gets its own dialog and the connection check is skipped.
            if (!ConnectionManager.HasGPS())
            {
                MenuViewController.GetInstance().ShowDontHaveGPSDialog(_define.dontHaveGPS);
                return;
            }

            if (CheckConnectionState())
            {
                if (Player.Instance.GetInfo().level < 3)
                {
                    StaticData.mapBannerCounter+=1;
                }
                else
                {
                    StaticData.mapBannerCounter+=1;
                }

                // As a static field the counter keeps counting across scene loads, so a count
                // going 2 → 3 shows an interstitial, 4 and 5 do not, and 6 shows one again.
                if (StaticData.mapBannerCounter % 3 == 0)
                {
                    Advertise.AdCernel.GetInstance().ShowBanner(AdType.INTERSTITIAL);
                }

                // The LOADING state is set before the Map scene replaces this one.
                FreeCoinsController.GetInstance().State = GameState.LOADING;
                SceneManager.LoadScene("Map");       
            }

        }
        internal void OnMoreGames()
        {
            SocialController.GetInstance().GoToCompanyAccountPage();
        }
        
        private void OnBackClick()
        {
            Application.Quit();
        }
        internal void TurnOnOffSound(bool enable)
        {
            // Sound is stored as a volume of exactly 1 or 0; MenuViewController.CheckSound treats
            // only 1 as on.
            StaticData.Sound = enable ? 1f : 0f;
        }
        /// <summary>
        /// Returns true only when both internet and GPS are on. Each failure case has its own text
        /// and analytics event: both off, internet off, or GPS off. When no MenuViewController
        /// exists, the dialog and event are skipped but the result is still false.
        /// </summary>
        private bool CheckConnectionState()
        {
            isInternetConnected = ConnectionManager.CheckInternetConnection();
            isGPSConnected = ConnectionManager.CheckGPS();
            if(isInternetConnected && isGPSConnected)
            {
                return true;
            }
            else
            {
                if(!isInternetConnected && !isGPSConnected)
                {
                    if (MenuViewController.GetInstance() != null)
                    {
                        MenuViewController.GetInstance().ShowNoConnectionDialog(_define.notAvailableGPSAndInternet);
                        Analytics.LogEvent(_define.noGPSWindowShowed);
                    }
                    return false;
                }

                if(!isInternetConnected)
                {
                    if (MenuViewController.GetInstance() != null)
                    {
                        MenuViewController.GetInstance().ShowNoConnectionDialog(_define.notAvailableInternet);
                        Analytics.LogEvent(_define.noinetrnetWindowShowed);
                    }
                    return false;
                }

                if(!isGPSConnected)
                {
                    if (MenuViewController.GetInstance() != null)
                    {
                        MenuViewController.GetInstance().ShowNoConnectionDialog(_define.notAvailableGPS);
                        Analytics.LogEvent(_define.noGPSWindowShowed);
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Acts on the flags from the last check. Internet is tried first, and GPS only when
        /// internet was on. If both were on, nothing happens.
        /// </summary>
        public void OpenConnectionSettings()
        {
            if (!isInternetConnected)
            {
                ConnectionManager.TryEnableInternet();
                Analytics.LogEvent(_define.tryInternetEnable);
            }

            else if (!isGPSConnected)
            {
              ConnectionManager.TryEnableGPS();
              Analytics.LogEvent(_define.tryGPSEnable);
            }
        }
    }
}
