/*
 * Base dialog that shows and hides its GameObject and fires OnShowed or OnHide once per
 * subscription, clearing each callback after it runs.
 */
using System;
using UnityEngine;

public class Dialog : MonoBehaviour
{
    public Action OnShowed;
    public Action OnHide;

    public virtual void Show()
    {
        gameObject.SetActive(true);

        if (OnShowed != null)
        {
            OnShowed();
        }
        OnShowed = null;
    }

    public virtual void Hide()
    {
        // Deactivates before invoking OnHide, so the handler sees the dialog already hidden.
        gameObject.SetActive(false);

        if (OnHide != null)
        {
            OnHide();
        }
        OnHide = null;
    }

    public virtual void SetDefault()
    {
        OnShowed = null;
        OnHide = null;
    }

    public virtual void SetTitle(string msg)
    {

    }
}
