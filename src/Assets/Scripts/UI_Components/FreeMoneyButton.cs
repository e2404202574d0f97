/*
 * Wraps a Button that switches between an active and an inactive look. TurnOn and TurnOff enable
 * or disable the Button component and swap the background sprite and the coin icon taken from
 * StaticData.UIImages. OnClicked forwards to OnClick only while the button is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FreeMoneyButton : MonoBehaviour 
{
    [SerializeField]
    private Image backGround;
    [SerializeField]
    private Image moneyIcon;
    [SerializeField]
    private Text buttonText;
    [SerializeField]
    private Sprite activeSprite;
    [SerializeField]
    private Sprite inactiveSprite;

    private Button _button;
    public Action OnClick;
    bool isActive;

    void Awake()
    {
        // Needs a Button on the same object, which TurnOn and TurnOff then toggle.
        _button = GetComponent<Button>();
    }

    public void TurnOn()
    {
        isActive = true;
        _button.enabled = true;

        if (backGround != null)
        {
            backGround.sprite = activeSprite;
        }

        if (moneyIcon != null)
        {
            // Icons are looked up by name: the light one for the active state and the dark one for
            // the inactive state.
            moneyIcon.sprite = StaticData.UIImages["free_coin_light"];
        }
    }

    public void TurnOff()
    {
        isActive = false;
        _button.enabled = false;

        if (backGround != null)
        {
            backGround.sprite = inactiveSprite;
        }

        if (moneyIcon != null)
        {
            moneyIcon.sprite = StaticData.UIImages["free_coin_dark"];
        }
    }

    public void OnClicked()
    {
        // Ignores clicks that arrive while the button is inactive.
        if (isActive)
        {
            if (OnClick != null)
            {
                OnClick();
            }
        }
    }
}
