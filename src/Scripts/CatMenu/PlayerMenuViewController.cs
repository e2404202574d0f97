/*
 * Drives the cat menu screen: it swaps between full panels so that one is active at a time, opens
 * dialogs over a tint layer, and keeps the coin label and ball bar current. Panel changes also
 * tell GameAnalyticsManager and FreeCoinsController which screen is showing, and leaving the wheel
 * of fortune logs its counters. Free coins come through a rewarded video, and the first request
 * shows an explanation dialog instead. The OnHide handlers subscribed here hide the tint when a
 * dialog closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CatMenu
{
    public class PlayerMenuViewController : MonoBehaviour
    {
        private static PlayerMenuViewController _instance;

        [Header("UI elements")]
        [Header("Panels")]
        public GameObject menuPanel;
        public GameObject storePanel;
        public GameObject achievePanel;
        public GameObject dailyQuestPanel;
        public GameObject wheelOfFortunePanel;
        public GameObject tintPanel;
        [Header("Dialog")]
        public Dialog comingSoonDialog;
        public Dialog enoughMoneyDialog;
        public Dialog showAdDialog;
        public Dialog catDetailDialog;
        public Dialog shopItemDetailDialog;
        public Dialog notAdWindow;
        public Dialog addTicketsDialog;

        [Header("Other UI")]
        [SerializeField]
        private Text playerMoneyText;
        [SerializeField]
        private Text allCatsCountInfoLabel;
        [SerializeField]
        private PlayerBallInfoBar ballInfoBar;
        [SerializeField]
        private CatDetailInfoWindow catDetailInfo;
        [SerializeField]
        private AchieveDetailWindow achDetailInfo;
        [SerializeField]
        private PrizeDetailWindow prizeDetailWindow;
        [SerializeField]
        private WheelOfFortunePanel fortunePanel;
        [SerializeField]
        private CatCollectionPanel collectionPanel;
        [SerializeField]
        private GameObject catCollectionBackButton;
        [SerializeField]
        private SwitchButton soundButton;

        private GameObject mActivePanel;
        private Dialog mActiveDialog;

        private void Awake()
        {
            // Keeps the first instance as the singleton for GetInstance; a duplicate destroys its
            // own object.
            if (_instance == null) {
                _instance = this;
            } else {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// The sound toggle handler comes from PlayerMenuController, so that singleton must exist
        /// by Start. The store opens at once when StaticData.isShopNeedActivate is set, and
        /// ShowStorePanel clears that flag.
        /// </summary>
        private void Start()
        {
            ShowMenuPanel();
            UpdatePlayerInfo();

            CheckSound();
            soundButton.OnSwitchState += PlayerMenuController.GetInstance().TurnOnOffSound;

            if (StaticData.isShopNeedActivate) {
                ShowStorePanel();
            }
        }

        public static PlayerMenuViewController GetInstance()
        {
            return _instance;
        }

        public void BackButtonClick()
        {
            PlayerMenuController.GetInstance().BackToMap();
        }

        public void GetFreeCoinsButtonClick()
        {
            // Does nothing while free coins are unavailable. The first time, an explanation dialog
            // is shown and its OK button plays the video; later clicks play the video at once.
            // Success adds the coins, and failure opens the no-ad dialog.
            if (FreeCoinsController.GetInstance().IsAvailable()) {
                if (!StaticData.isAdvWindowShowed) {
                    ShowFirstAdDialog();
                } else {
                    Advertise.AdCernel.GetInstance().ShowVideo(AdType.REWARDED_VIDEO, SuccessFreeCoinsClick, null, ShowNoAdDialog);
                }
            }
        }

        public void StoreButtonClick()
        {
            ShowStorePanel();
        }

        public void CollectionButtonClick()
        {
            ShowCollectionPanel();
        }

        public void AchieveButtonClick()
        {
            ShowAchivePanel();
        }

        public void WheelFortuneButtonClick()
        {
            ShowWheelFortunePanel();
        }

        public void OnVkGroupButtonClick()
        {
            SocialController.GetInstance().GoToVkGroupPage();
        }

        public void OnDailyQuestButtonClick()
        {
            ShowDailyQuestPanel();
        }

        public void OnMatch3ButtonClick()
        {
            PlayerMenuController.GetInstance().LoadMatch3scene();
        }

        /// <summary>
        /// Runs after a completed rewarded video: it credits the coins, refreshes the labels and
        /// starts the free coins timer again.
        /// </summary>
        private void SuccessFreeCoinsClick()
        {
            ShopController.GetInstance().GetFreeCoins();
            UpdatePlayerInfo();
            FreeCoinsController.GetInstance().StartTimer();
        }

        public void ShowMenuPanel()
        {
            GameAnalyticsManager.GetInstance().State = GameState.PLAYER_MENU;
            ShowPanel(menuPanel);
        }

        internal void ShowStorePanel()
        {
            GameAnalyticsManager.GetInstance().State = GameState.SHOP_VIEW;
            StaticData.isShopNeedActivate = false;
            ShowPanel(storePanel);
            UpdatePlayerInfo();

            // Marks the store as the current screen for FreeCoinsController; ShowPanel sets it
            // back to LOADING when the store is left.
            FreeCoinsController.GetInstance().State = GameState.PLAYER_MENU;
        }

        internal void ShowCollectionPanel()
        {
            GameAnalyticsManager.GetInstance().State = GameState.COLLECTION_VIEW;
            // The collection is rebuilt by Init each time before the panel is shown.
            collectionPanel.Init();
            ShowPanel(collectionPanel.gameObject);
            allCatsCountInfoLabel.text = Player.Instance.GetInfo().totalCatsCount.ToString();
        }

        internal void ShowAchivePanel()
        {
            // Achievements open from level 5, and daily quests from level 3 and only while the
            // manager reports them open. Otherwise a coming soon dialog shows the matching notice.
            if (Player.Instance.GetInfo().level < 5) {
                ShowComingSoonDialog(_define.achieveNotAvailable);
            } else {
                ShowPanel(achievePanel);
            }
        }

        internal void ShowDailyQuestPanel()
        {
            if (Player.Instance.GetInfo().level >= 3 && DailyQuestManager.GetInstance().isOpened) {
                // Quests are saved before the panel reads them in Init.
                DailyQuestManager.GetInstance().SaveQuests();
                dailyQuestPanel.GetComponent<DailyQuestPanel>().Init();
                ShowPanel(dailyQuestPanel);
            } else {
                ShowComingSoonDialog(_define.dailyQuestNotAvailable);
            }
        }

        internal void ShowWheelFortunePanel()
        {
            // Both counters start at zero on each visit; ShowPanel logs them when the player
            // leaves this panel.
            StaticData.wheelOfFortuneAdCounter = 0;
            StaticData.wheelOfFortuneGameCount = 0;
            GameAnalyticsManager.GetInstance().State = GameState.WHEEL_OF_FORTUNE;
            fortunePanel.SetDefault();
            ShowPanel(wheelOfFortunePanel);
        }

        private void ShowUIPanel()
        {
            tintPanel.SetActive(true);
        }

        private void HideUIPanel()
        {
            tintPanel.SetActive(false);
        }

        private void ShowPanel(GameObject panel)
        {
            // Showing the panel that is already active skips the leave steps and just keeps it on.
            // On the first call there is no previous panel.
            if (mActivePanel != null && mActivePanel != panel) {
                mActivePanel.SetActive(false);

                if (mActivePanel == storePanel) {
                    FreeCoinsController.GetInstance().State = GameState.LOADING;
                }

                // Logs how many ads and games happened since ShowWheelFortunePanel zeroed the
                // counters.
                if (mActivePanel == wheelOfFortunePanel) {
                    string logName = _define.wheelOfFortuneInfo;
                    Dictionary<string, object> values = new Dictionary<string, object> {
                        { _define.wheelOfFortuneAdCount, StaticData.wheelOfFortuneAdCounter },
                        { _define.wheelOfFortuneGameCount, StaticData.wheelOfFortuneGameCount }
                    };

                    Analytics.LogEvent(logName, values);
                }
            }

            mActivePanel = panel;
            mActivePanel.SetActive(true);
        }

        /// <summary>
        /// Opens the not-enough-coins dialog. Its OK button buys the small coin pack, and closing
        /// it hides the tint and resets the dialog.
        /// </summary>
        public void ShowNotEnoughMoneyDialog()
        {
            (enoughMoneyDialog as AlertDialog).OkAction += () => ShopController.GetInstance().MakePurchase(_define.smallCoinsPackId);
            (enoughMoneyDialog as AlertDialog).OnHide += () => {
                HideUIPanel();
                enoughMoneyDialog.SetDefault();
            };

            ShowDialog(enoughMoneyDialog);
        }

        /// <summary>
        /// Hides the collection back button while the cat detail shows;
        /// SetCatCollectionBackButtonActive turns it back on.
        /// </summary>
        public void ShowCatDetailWindow()
        {
            catCollectionBackButton.SetActive(false);
            catDetailInfo.Show(StaticData.gameInfo.currentSelectedCatId);
            catDetailDialog.OnHide += HideUIPanel;

            ShowDialog(catDetailDialog);
        }

        public void ShowAchiveDetailWindow(int id)
        {
            achDetailInfo.Show(id);
            achDetailInfo.GetComponent<Dialog>().OnHide += HideUIPanel;
            ShowDialog(achDetailInfo.GetComponent<Dialog>());
        }

        public void ShowPrizeDetailWindow(int id)
        {
            prizeDetailWindow.Show(id);
            prizeDetailWindow.GetComponent<AlertDialog>().OnHide += HideUIPanel;
            ShowDialog(prizeDetailWindow.GetComponent<Dialog>());
        }

        public void ShowNoAdDialog()
        {
            Analytics.LogEvent(_define.showNoAdWindow, null);
            (notAdWindow as AlertDialog).OnHide += HideUIPanel;
            ShowDialog(notAdWindow);
        }

        public void SetCatCollectionBackButtonActive()
        {
            catCollectionBackButton.SetActive(true);
        }

        /// <summary>
        /// The tag goes to the dialog's SetText, e.g. the achievement or daily quest notice.
        /// </summary>
        public void ShowComingSoonDialog(string tag)
        {
            (comingSoonDialog as AlertDialog).SetText(tag);
            comingSoonDialog.OnHide += HideUIPanel;
            ShowDialog(comingSoonDialog);
        }

        /// <summary>
        /// OK on the tickets dialog opens the store panel.
        /// </summary>
        public void ShowAddTicketsDialog()
        {
            (addTicketsDialog as AlertDialog).OnHide += HideUIPanel;
            (addTicketsDialog as AlertDialog).OkAction += ShowStorePanel;
            ShowDialog(addTicketsDialog);
        }

        /// <summary>
        /// Marks the explanation as seen before showing it, so later free coin clicks go straight
        /// to the video.
        /// </summary>
        public void ShowFirstAdDialog()
        {
            StaticData.isAdvWindowShowed = true;
            (showAdDialog as AlertDialog).OnHide += () => {
                HideUIPanel();
                showAdDialog.SetDefault();
            };
            (showAdDialog as AlertDialog).OkAction += () =>
                Advertise.AdCernel.GetInstance().ShowVideo(AdType.REWARDED_VIDEO, SuccessFreeCoinsClick, null, ShowNoAdDialog);

            ShowDialog(showAdDialog);
        }

        /// <summary>
        /// The shop button index maps to a purchase id for both the detail view and the OK
        /// purchase.
        /// </summary>
        public void ShowItemDetailWindow(int buttonId)
        {
            shopItemDetailDialog.GetComponent<ShopDetailItemWindow>().Init(buttonId);
            (shopItemDetailDialog as AlertDialog).OnHide += () => {
                HideUIPanel();
                shopItemDetailDialog.SetDefault();
            };
            (shopItemDetailDialog as AlertDialog).OkAction += () => ShopController.GetInstance().MakePurchase(StaticData.PurchasesId[buttonId]);

            ShowDialog(shopItemDetailDialog);
        }

        /// <summary>
        /// Each dialog shown by this class passes through here, which turns the tint on; the OnHide
        /// handlers subscribed above turn it off.
        /// </summary>
        private void ShowDialog(Dialog dialog)
        {
            ShowUIPanel();
            mActiveDialog = dialog;
            mActiveDialog.Show();
        }

        public void UpdatePlayerInfo()
        {
            // Money is stored encoded with Base64Xor and is decoded here only for display.
            playerMoneyText.text = Base64Xor.Decode(Player.Instance.GetInfo().money);
            ballInfoBar.UpdateInfo();
        }

        private void CheckSound()
        {
            // A Sound value of 1 means on; any other value shows the switch off.
            soundButton.SwitchState(StaticData.Sound == 1);
        }
    }
}
