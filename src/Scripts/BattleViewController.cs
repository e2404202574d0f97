/*
 * Drives the battle screen's UI as a single scene instance. It switches between the battle panel
 * and the team-choice panel, and it shows the search-progress, win and lose dialogs over a tint
 * overlay. It also forwards main-button presses to BattleController according to the current
 * battle phase. When a win or lose dialog hides, it removes the tint and asks BattleController to
 * begin preparing again, so every result leads back to the preparation flow. Only one panel is
 * active at a time, tracked in mActivePanel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BattleViewController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later instance destroys its whole GameObject, so
    /// GetInstance returns the first one.
    /// </summary>
    private static BattleViewController _instance;

    [Header("Panels")]
    public BattlePanel battlePanel;
    public ChooseTeamPanel teamChoosePanel;
    public GameObject tintPanel;


    [Header("UI")]
    public Button fightButton;
    public Text fightButtonText;
    public Dialog findPlayerDialog;
    public Dialog winDialog;
    public Dialog loseDialog;

    private GameObject mActivePanel;
    private Dialog mActiveDialog;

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
    }

    private void Start()
    {
        // On scene start the battle panel is initialized, activated and checked for fight
        // availability before the default panel setup runs.
        ShowBattlePanel();
        SetDefaultBattlePanel();
    }

    public static BattleViewController GetInstance()
    {
        return _instance;
    }

    public void ShowBattlePanel()
    {
        battlePanel.Init();
        ShowPanel(battlePanel.gameObject);

        // Runs after the panel is active, so BattleController can update the fight button through
        // MakeEnableFightButton for the panel now on screen.
        BattleController.GetInstance().CheckFoFightAvailability(); 
    }

    public void ShowTeamChoosePanel()
    {
        teamChoosePanel.Init();
        ShowPanel(teamChoosePanel.gameObject);
    }

    private void ShowUIPanel()
    {
        tintPanel.SetActive(true);
    }

    private void HideUIPanel()
    {
        tintPanel.SetActive(false);
    }

    #region BUTTONS HANDLERS

    public void BackToMapButtonClick()
    {
        SceneManager.LoadScene("Map");        
    }

    public void MakeEnableFightButton(bool enable)
    {
        fightButton.interactable = enable;
    }

    public void OnMainBattleButtonClick()
    {
        // The main button's action depends on the phase: FIND starts the opponent search, and
        // READY runs the battle and locks the button. In any other phase a press does nothing.
        if (BattleController.GetInstance().state == BattlePhase.FIND)
        {
            BattleController.GetInstance().FindOpponent();
        }
        else if (BattleController.GetInstance().state == BattlePhase.READY)
        {
          BattleController.GetInstance().DoBattle();
            MakeEnableFightButton(false);
        }
    }

    public void UpdateMainButtonText(string text)
    {
        fightButtonText.text = text;
    }

    #endregion

    private void ShowPanel(GameObject panel)
    {
        // The previous panel is hidden only when it differs from the new one, so showing the same
        // panel again just keeps it active.
        if (mActivePanel != null && mActivePanel != panel)
        {
            mActivePanel.SetActive(false);
        }

        mActivePanel = panel;
        mActivePanel.SetActive(true);
    }

    #region PUBLIC DIALOGS HANDLE

    public void ShowProgressDialog(bool show)
    {
        if(show)
        {
            findPlayerDialog.Show();
        }
        else
        {
            findPlayerDialog.Hide();            
        }
    }

    public void ShowWinnerDialog(RewardInfo baseInfo, bool isAdReward)
    {
        // Runs when the dialog hides: the tint is removed, the controller returns to preparation,
        // and the battle panel is reset to its default.
        winDialog.OnHide += () =>
        {
            HideUIPanel();
            BattleController.GetInstance().BeginPreparing();
            SetDefaultBattlePanel();
        };

        // The won window grants and displays the rewards before the dialog itself is shown.
        winDialog.GetComponent<PlayerWonWindow>().Show(baseInfo, isAdReward);
        ShowDialog(winDialog);
    }

    public void ShowLoserDialog()
    {
        loseDialog.OnHide += () =>
        {
            HideUIPanel();
            BattleController.GetInstance().BeginPreparing();
            SetDefaultBattlePanel();
        };

        ShowDialog(loseDialog);
    }

    private void ShowDialog(Dialog dialog)
    {
        // Every dialog opened here turns the tint on; only the win and lose hide handlers turn it
        // off again.
        ShowUIPanel();
        mActiveDialog = dialog;
        mActiveDialog.Show();
    }

    public void SetDefaultBattlePanel()
    {      
    }
    #endregion
}
