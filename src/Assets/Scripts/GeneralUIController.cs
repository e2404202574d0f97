/*
 * Shows the pop-up windows for achievements, daily quests, tutorial messages, the add-lure and
 * add-PvP offers, and the player name and sex form on top of a shared panel. Each Show method
 * activates generalUIPanel when it opens a window and subscribes HideUIPanel to the dialog's
 * OnHide, so the panel closes with the dialog. Most windows are reached through the AlertDialog
 * component or by casting the serialized Dialog to AlertDialog. Their OK or click actions hand
 * control to MapController, MapViewController or TutorialManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton
/// </summary>
public class GeneralUIController : MonoBehaviour
{
    private static GeneralUIController _instance;

    [SerializeField]
    GameObject generalUIPanel;
    [SerializeField]
    TakeAchieveWindow completeAchieveDialog;
    [SerializeField]
    CompleteDailyQuestWindow completeQuestDialog;
    [SerializeField]
    TakeDailyQuestWindow getNewQuestWindow;
    [SerializeField]
    Dialog lureTutorialInfoWindow;
    [SerializeField]
    Dialog tutorialEndedWindow;
    [SerializeField]
    Dialog addLureDialog;
    [SerializeField]
    Dialog playerSexWindow;
    [SerializeField]
    Dialog pvpAddCountWindow;
    [SerializeField]
    Text playerNameFieldText;
    [SerializeField]
    InputField playerNameField;
    [SerializeField]
    GameObject alreadyUsedNameLabel;

    void Awake()
    {
        if (_instance == null)
            _instance = this;
        else
            Destroy(this.gameObject);
    }

    public static GeneralUIController GetInstance()
    {
        return _instance;
    }

    public void ShowAchieveCompleteWindow(Achieve ach)
    {
        ShowUIPanel();
        completeAchieveDialog.Show(ach.id);
        completeAchieveDialog.GetComponent<AlertDialog>().Show();
        // The subscription is made after Show, so it applies when this dialog is next hidden.
        completeAchieveDialog.GetComponent<AlertDialog>().OnHide += HideUIPanel;
    }

    public void ShowQuestCompleteWindow(DailyQuest dc)
    {
        ShowUIPanel();
        completeQuestDialog.Show(dc);
        completeQuestDialog.GetComponent<AlertDialog>().Show();
        completeQuestDialog.GetComponent<AlertDialog>().OnHide += HideUIPanel;
    }

    public void ShowTutorialLureInfo()
    {
        (lureTutorialInfoWindow as AlertDialog).OnHide += () => { TutorialManager.GetInstance().CheckState(); HideUIPanel(); };
        ShowUIPanel();
        (lureTutorialInfoWindow as AlertDialog).Show();
    }

    public void ShowTutorialEndedWindow()
    {
        (tutorialEndedWindow as AlertDialog).OnHide += () => { TutorialManager.GetInstance().CheckState(); HideUIPanel(); };
        ShowUIPanel();
        (tutorialEndedWindow as AlertDialog).Show();
    }

    public void ShowNewQuestWindow(DailyQuest dc)
    {
        ShowUIPanel();
        getNewQuestWindow.Show(dc);
        getNewQuestWindow.GetComponent<AlertDialog>().Show();
        getNewQuestWindow.GetComponent<AlertDialog>().OnHide += HideUIPanel;
    }

    /// <summary>
    /// With show true, the form opens with a placeholder name label, and the click action stores
    /// the typed name on the player and passes the dialog to MapViewController for the name check.
    /// With show false, the dialog is only hidden. isUsed marks a rejected name: the "already used"
    /// label is shown and the input is emptied.
    /// </summary>
    public void ShowChoosePlayerSexWindow(bool show, bool isUsed)
    {
        (playerSexWindow as AlertDialog).OnHide += HideUIPanel;

        if (show)
        {
            ShowUIPanel();
            playerNameFieldText.text = Localizator.GetTextValue("user_name_stub");
            (playerSexWindow as AlertDialog).OnClickAction += () =>
            {
                Player.Instance.GetInfo().name = playerNameField.text;
                Map.MapViewController.GetInstance().OnChoosePlayerSexButtonClick(playerSexWindow);
            };
            alreadyUsedNameLabel.SetActive(isUsed);

            // The "already used" label is switched off again two seconds later by
            // HidePlayerNameLabel, which Invoke calls by name.
            Invoke("HidePlayerNameLabel", 2);

            if (isUsed)
                playerNameField.text = string.Empty;
            (playerSexWindow as AlertDialog).Show();
        }
        else
        {
            (playerSexWindow as AlertDialog).Hide();
        }
    }

    /// <summary>
    /// Target of the delayed Invoke above; it hides the label and leaves the input as it is.
    /// </summary>
    public void HidePlayerNameLabel()
    {
        alreadyUsedNameLabel.SetActive(false);
    }

    public void ShowAddLureDialog()
    {
        // Pressing OK opens the shop through MapController.OpenShop, which loads the player menu
        // scene.
        ShowUIPanel();
        (addLureDialog as AlertDialog).Show();
        (addLureDialog as AlertDialog).OnHide += HideUIPanel;
        (addLureDialog as AlertDialog).OkAction += Map.MapController.GetInstance().OpenShop;
    }

    public void ShowAddPvPCountWindow()
    {
        // Pressing OK hands over to MapViewController.AddPvPButtonClick, which plays a rewarded
        // video for extra PvP battles.
        ShowUIPanel();
        (pvpAddCountWindow as AlertDialog).OnHide += HideUIPanel;
        (pvpAddCountWindow as AlertDialog).Show();
        (pvpAddCountWindow as AlertDialog).OkAction += Map.MapViewController.GetInstance().AddPvPButtonClick;
    }

    void ShowUIPanel()
    {
        generalUIPanel.SetActive(true);
    }

    void HideUIPanel()
    {
        generalUIPanel.SetActive(false);
    }
}
