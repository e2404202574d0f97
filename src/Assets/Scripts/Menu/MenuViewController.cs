/*
 * Drives the main menu screen. Unity button events land in the public click handlers, which pass
 * game actions to MenuController, ShopController, SocialController or the ad services, while
 * MenuController calls back into the Show...Dialog methods. Every dialog opens through ShowDialog,
 * which turns the tint overlay on, and each is given an OnHide handler that turns it off again.
 * Awake links the sound switch to MenuController, so MenuController's instance must already exist,
 * and it subscribes to the ad-button loaded event, which OnDestroy removes.
 */
using System;
using UnityEngine;

namespace Menu
{
    public class MenuViewController : MonoBehaviour
    {
        private static MenuViewController _instance;
        
        [Header("Panels")]
        [SerializeField]
        private GameObject menuPanel;
        [SerializeField]
        private GameObject tint;

        [Header("UI Elements")]

        [SerializeField]
        private Dialog newDailyQuestWindow;
        [SerializeField]
        private Dialog notConnectionWindow;
        [SerializeField]
        private Dialog noGPSWindow;
        [SerializeField]
        private Dialog notAdWindow;
        [SerializeField]
        private GameObject turnOffAdButton;
        [SerializeField]
        private SwitchButton soundButton;
        [SerializeField]
        private Dialog freeCoinsWindow;
        [SerializeField]
        private WazzappsAdButton wazzapsAdButton;

        /// <summary>
        /// The single panel made visible by ShowPanel; null until the first call.
        /// </summary>
        private GameObject mActivePanel;
        
        private Action OnTest;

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

            // Needs MenuController.GetInstance() to be non-null at this point, otherwise this line
            // throws a NullReferenceException.
            soundButton.OnSwitchState += MenuController.GetInstance().TurnOnOffSound;
            // Paired with the unsubscription in OnDestroy, so a destroyed menu stops receiving
            // events from the static DordevelAds.
            Dordevel.DordevelAds.ButtonLoaded += LoadAdButton;
            // Sets the switch once from the stored sound value so it matches before the user
            // touches it.
            CheckSound();
        }

        private void OnDestroy()
        {
            Dordevel.DordevelAds.ButtonLoaded -= LoadAdButton;
        }

        void Start()
        {
            FreeCoinsController.GetInstance().State = GameState.MENU;
            // Awake runs before Start, so the handler is already subscribed when this load request
            // is made and LoadAdButton runs once the button has loaded.
            Dordevel.DordevelAds.LoadButton();
        }

        public static MenuViewController GetInstance()
        {
            return _instance;
        }

        public void OnPlayButttonClick()
        {
            MenuController.GetInstance().OnPlayGame();
        }

        public void OnMoreGamesButtonClick()
        {
            MenuController.GetInstance().OnMoreGames();
        }

        public void TurnOffAdButtonClick()
        {
            ShopController.GetInstance().MakePurchase(_define.noAdsId);
        }

        public void RestorePurchasesButtonClick()
        {
            ShopController.GetInstance().RestorePurchases();
        }
        public void OnVkGroupButtonClick()
        {
            SocialController.GetInstance().GoToVkGroupPage();
        }

        public void OnWatchVideoButtonClick()
        {
            // Does nothing while FreeCoinsController reports that free coins are not available.
            if(FreeCoinsController.GetInstance().IsAvailable())
            {
                // Until StaticData.isAdvWindowShowed is set, the explanatory dialog comes first,
                // and its OK sets the flag and starts the video. After that, clicks go straight to
                // the video.
                if (!StaticData.isAdvWindowShowed)
                {
                    (freeCoinsWindow as AlertDialog).OkAction += () =>
                    {
                        StaticData.isAdvWindowShowed = true;
                        // Success grants the coins and starts the timer, failure shows the no-ad
                        // window, and the third callback is left null.
                        Advertise.AdCernel.GetInstance().ShowVideo(AdType.REWARDED_VIDEO, SuccessFreeCoinsClick, null, FailFreeCoins);
                    };
                    (freeCoinsWindow as AlertDialog).OnHide += () =>
                    {
                        SetTintPanelVisibility(false);
                    };

                    ShowDialog(freeCoinsWindow);
                }
                else
                {
                    Advertise.AdCernel.GetInstance().ShowVideo(AdType.REWARDED_VIDEO, SuccessFreeCoinsClick, null, FailFreeCoins);
                }

            }
        }
        public void OnCloseAppButtonClick()
        {
            Application.Quit();
        }
        public void OnBackToMenuButtonClick()
        {
            ShowPanel(menuPanel);
        }
        public void OnDordevelAdButtonClick()
        {
            Dordevel.DordevelAds.RunButtonAction();
        }

        /// <summary>
        /// Keeps only one panel visible by hiding the previous one before showing the new one. A
        /// null panel throws at SetActive.
        /// </summary>
        public void ShowPanel(GameObject panel)
        {
            if (mActivePanel != null)
            {
                mActivePanel.SetActive(false);
            }

            mActivePanel = panel;
            mActivePanel.SetActive(true);
        }
        public void SetTintPanelVisibility(bool visible)
        {
            tint.SetActive(visible);
        }
        /// <summary>
        /// Both the message and the first button caption get _define.androidCode appended, and the
        /// second button caption is set empty.
        /// </summary>
        internal void ShowNoConnectionDialog(string errorCode)
        {
            (notConnectionWindow as AlertDialog).SetText(errorCode + _define.androidCode);
            (notConnectionWindow as AlertDialog).SetButtonsText(_define.notAvailableButtonText + _define.androidCode, string.Empty);

            (notConnectionWindow as AlertDialog).OnHide += () =>
            {
                SetTintPanelVisibility(false);
            };

            ShowDialog(notConnectionWindow);
        }
        /// <summary>
        /// OK sends the user to SocialController's GoToCatsOfflinePage.
        /// </summary>
        internal void ShowDontHaveGPSDialog(string errorCode)
        {
            (noGPSWindow as AlertDialog).SetText(errorCode);
            (noGPSWindow as AlertDialog).OkAction += SocialController.GetInstance().GoToCatsOfflinePage;


            (noGPSWindow as AlertDialog).OnHide += () =>
            {
                SetTintPanelVisibility(false);
            };

            ShowDialog(noGPSWindow);
        }
        public void ShowNoAdWindow()
        {
            Analytics.LogEvent(_define.showNoAdWindow);
            (notAdWindow as AlertDialog).OnHide += () =>
            {
                SetTintPanelVisibility(false);
            };

            ShowDialog(notAdWindow);
        }
        /// <summary>
        /// The TakeDailyQuestWindow on the same GameObject fills in the quest content before the
        /// dialog is shown.
        /// </summary>
        public void ShowNewDailyQuestWindow(DailyQuest dc)
        {
            newDailyQuestWindow.GetComponent<TakeDailyQuestWindow>().Show(dc);

            (newDailyQuestWindow as AlertDialog).OnHide += () =>
            {
                SetTintPanelVisibility(false);
            };

            ShowDialog(newDailyQuestWindow);
        }


        //Supporting methods

        private void ShowDialog(Dialog dialog)
        {
            // The tint turns on before the dialog appears; each dialog's OnHide handler turns it
            // off again.
            SetTintPanelVisibility(true);

            dialog.Show();
        }
        private void LoadAdButton()
        {
            wazzapsAdButton.Init();
        }
        private void CheckSound()
        {
            // Only a value of exactly 1 counts as on, matching the 1f and 0f that TurnOnOffSound
            // writes.
            soundButton.SwitchState(StaticData.Sound == 1);
        }

        private void SuccessFreeCoinsClick()
        {
            // Coins are granted first, and then FreeCoinsController's timer is started.
            ShopController.GetInstance().GetFreeCoins();
            FreeCoinsController.GetInstance().StartTimer();
        }
        private void FailFreeCoins()
        {
            ShowNoAdWindow();
        }
        private void Test()
        {
            if (OnTest != null)
            {
                OnTest();
            }
        }
    }
}
