using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A two-state toggle button: each click flips the state, swaps the sprite and reports the new
/// state through OnSwitchState.
/// </summary>
public class SwitchButton : Button
{
    public Sprite generalState;
    public Sprite pressedState;

    public Action<bool> OnSwitchState;

    private bool mState;

    private void Awake()
    {
        onClick.AddListener(()=> 
        {
            mState = !mState;
            SwitchState(mState);

            if (OnSwitchState != null)
            {
                OnSwitchState(mState);
            }
        });
    }

    /// <summary>
    /// true shows generalState and false shows pressedState. Calling this directly also sets the
    /// stored state without firing OnSwitchState.
    /// </summary>
    public void SwitchState(bool isPressed)
    {
        if (isPressed)
        {
            image.sprite = generalState;
        }
        else
        {
            image.sprite = pressedState;
        }
        mState = isPressed;
    }
}
