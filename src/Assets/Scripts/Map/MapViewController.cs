/*
 * Owns the map screen UI: the loading, no-GPS, no-internet and achievement dialogs, the level,
 * money and counter displays, and the player menu, lure and PvP buttons. Init hands the lure and
 * PvP timers and counter buttons to Decoy and PvPController, and Resume restarts both. Button
 * handlers act only once World is inited, and they fall back to a GeneralUIController offer window
 * when no lures or PvP battles are left. A new player's name goes to CloudBattleDataKeeper, and a
 * coroutine waits for the task before accepting the name or reopening the form.
 */
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Map
{
    /// <summary>
    /// Singleton 
    /// </summary>
    public class MapViewController : MonoBehaviour
    {
        private static MapViewController _instance;

        [Header("Dialogs")]
        [SerializeField]
        Dialog loadingDialog;
        [SerializeField]
        Dialog noGPSDialog;
        [SerializeField]
        Dialog noInternetDialog;
        [SerializeField]
        Dialog achieveView;

        [Header("Panels")]
        [SerializeField]
        GameObject dialogPanel;

        [Header("Timers")]
        [SerializeField]
        PvPTimer pvpTimer;
        [SerializeField]
        BaseTimer lureTimer;

        [Header("Player UI")]
        [SerializeField]
        Text playerLevelText;
        [SerializeField]
        ImageSlider playerLevelView;
        [SerializeField]
        Text playerMoneyText;
        [SerializeField]
        FadeText notifyText;
        [SerializeField]
        GameObject playerMenuButton;
        [SerializeField]
        TakeAchieveWindow achieveWindow;
        [SerializeField]
        CounterButton createLureButton;
        [SerializeField]
        CounterButton pvpActivateButton;

        void Awake()
        {
            if (_instance == null)
                _instance = this;
            else
                Destroy(this.gameObject);
        }

        void Start()
        {
            // The displayed values are refreshed once the floating money notice has faded.
            notifyText.OnFaded += UpdatePlayerInfo;
        }

        public void Init()
        {
            Decoy.GetInstance().Init(lureTimer, createLureButton);
            PvPController.GetInstance().Init(pvpTimer, pvpActivateButton);
        }

        public void Resume()
        {
            Decoy.GetInstance().Resume();
            PvPController.GetInstance().Resume();
        }

        public static MapViewController GetInstance()
        {
            return _instance;
        }

        public void BackButtonClick()
        {
            MapController.GetInstance().BackToMenu();
        }

        public void PlayerMenuButtonClick()
        {
            MapController.GetInstance().OpenPlayerMenu();
        }

        public void OnCreateLureButtonClick()
        {
            if (World.GetInstance().isInited)
            {
                // Lure creation is ignored during the tutorial; with no lures left, the add-lure
                // offer opens instead.
                if(!StaticData.tutorial)
                {
                    if (Decoy.GetInstance().IsNonEmpty())
                    {
                        Decoy.GetInstance().CreateLure(false);
                    }
                    else
                    {
                        GeneralUIController.GetInstance().ShowAddLureDialog();
                    }
                }               
            }
        }

        public void AddPvPButtonClick()
        {
            // PvPController.AddPvPForVideoWatching is passed as the callback for the rewarded
            // video.
            Advertise.AdCernel.GetInstance().ShowVideo(AdType.REWARDED_VIDEO, PvPController.GetInstance().AddPvPForVideoWatching);            
        }        

        public void OnChoosePlayerSexButtonClick(Dialog dialog)
        {
            // The callback receives the lookup's Task and hands it to a coroutine that checks each
            // frame until the task completes.
            CloudBattleDataKeeper.CheckAvailableName(Player.Instance.GetInfo().name,
                result =>
                {
                    StartCoroutine(CheckIsPlayerAlreadyExists(result));
                });
        }

        IEnumerator CheckIsPlayerAlreadyExists(Task<int> result)
        {
            yield return new WaitUntil(() => result.IsCompleted);
            // A result of 0 accepts the name: the UI is refreshed and the form is closed. Any
            // other result clears the stored name and reopens the form with the "already used"
            // label.
            bool exists = result.Result != 0;

            if (!exists)
            {
                UpdatePlayerInfo();
                GeneralUIController.GetInstance().ShowChoosePlayerSexWindow(false, false);
            }
            else
            {
                Player.Instance.GetInfo().name = string.Empty;
                GeneralUIController.GetInstance().ShowChoosePlayerSexWindow(true, true);
            }
        }

        public void OnPvPButtonClick()
        {
            if(World.GetInstance().isInited)
            {
                // With battles left, the battle scene loads; otherwise the add-PvP offer opens.
                if(PvPController.GetInstance().NonEmpty())
                {
                    MapController.GetInstance().OpenBattleScene();
                }
                else
                {
                    GeneralUIController.GetInstance().ShowAddPvPCountWindow();
                }
            }
        }

        public void HideLoadingWindow()
        {
            loadingDialog.Hide();
            dialogPanel.SetActive(false);
        }

        public void UpdatePlayerInfo()
        {
            playerLevelText.text = Player.Instance.GetInfo().level.ToString();
            // Money and lure count are stored encoded and are decoded with Base64Xor for display.
            playerMoneyText.text = Base64Xor.Decode(Player.Instance.GetInfo().money);
            // The bar's maximum is set to the next level's XP before the current XP is applied.
            playerLevelView.SetDefaultValue(StaticData.gameInfo.nextLevelXp);
            playerLevelView.RecalculateValue(StaticData.gameInfo.currentXp);
            pvpActivateButton.UpdateCounter(StaticData.gameInfo.pvpBattlesCount.ToString());
            createLureButton.UpdateCounter(Base64Xor.Decode(Player.Instance.GetInfo().lureCount));
        }

        public void ShowPlayerUI(bool isActive)
        {
            // Only the player menu and lure buttons are toggled; the PvP button is left as it is.
            playerMenuButton.SetActive(isActive);
            createLureButton.gameObject.SetActive(isActive);
        }

        public void ShowLoadingDialog()
        {
            // These dialogs share dialogPanel, and HideLoadingWindow switches it off again.
            dialogPanel.SetActive(true);
            loadingDialog.Show();
        }
        
        public void ShowNoInternetDialog()
        {
            // Pressing OK asks ConnectionManager to enable the internet connection.
            dialogPanel.SetActive(true);
            noInternetDialog.Show();
            (noInternetDialog as AlertDialog).OkAction += () => { ConnectionManager.TryEnableInternet(); };
        }

        public void ShowNoGPSDialog()
        {
            dialogPanel.SetActive(true);
            noGPSDialog.Show();
            (noGPSDialog as AlertDialog).OkAction += () => { ConnectionManager.TryEnableGPS(); };
        }

        public void ShowMoneyNotification(string msg, Vector3 pos)
        {
            // The money label's screen position is passed along with pos for the notice.
            notifyText.ShowText(msg, pos, playerMoneyText.transform.position);
        }

        public void ShowNewAchieveDialog(int id)
        {
            // Opens the achievement window for the given id on the shared dialog panel.
            dialogPanel.SetActive(true);
            achieveWindow.Show(id);
            achieveView.Show();
        }
    }
}
