/*
 * A Dialog with a localized message, localized button captions and three one-shot callbacks. OK
 * and Cancel each run their action, clear it and hide the dialog, while OnClick runs its action
 * without hiding.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AlertDialog : Dialog 
{
    [SerializeField]
    private LocalizedText selfText;
    [SerializeField]
    private LocalizedText buttonOkText;
    [SerializeField]
    private LocalizedText buttonCancelText;

    public Action OkAction;
    public Action CancelAction;
    public Action OnClickAction;

    /// <summary>
    /// text is a localization key that is looked up through Localizator.
    /// </summary>
    public void SetText(string text)
    {
        selfText.text = Localizator.GetTextValue(text);
    }

    /// <summary>
    /// Missing caption fields are skipped, so dialogs without a cancel button can still call this.
    /// </summary>
    public void SetButtonsText(string okText, string cancelText)
    {
        if (buttonOkText != null)
        {
            buttonOkText.text = Localizator.GetTextValue(okText);
        }

        if (buttonCancelText != null)
        {
            buttonCancelText.text = Localizator.GetTextValue(cancelText);
        }
    }

    public void OnOkClick()
    {
        if (OkAction != null)
        {
            OkAction();
        }
        // Cleared after running so that reusing the dialog does not repeat the action.
        OkAction = null;

        Hide();
    }

    public void OnCancelClick()
    {
        if (CancelAction != null)
        {
            CancelAction();           
        }
        CancelAction = null;

        Hide();
    }

    public void OnClick()
    {
        if (OnClickAction != null)
        {
            OnClickAction();
        }
        // The dialog stays open here.
        OnClickAction = null;        
    }

    /// <summary>
    /// Does not call base, so OnShowed, OnHide and OnClickAction keep their handlers.
    /// </summary>
    public override void SetDefault()
    {
        CancelAction = null;
        OkAction = null;
    }
}
