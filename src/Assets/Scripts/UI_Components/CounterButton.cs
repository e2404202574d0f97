/*
 * A Button subclass with an active state. TurnOn and TurnOff change interactivity, the background
 * sprite, the optional cooldown text and the quantity field together. Click switches an active
 * button off, and TurnOn must be called to make it usable again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CounterButton : Button
{
    [SerializeField]
    private Text counterText;
    [SerializeField]
    private GameObject quantityField;
    [SerializeField]
    private Image backgroundField;
    [SerializeField]
    private Text cdText;
    public Sprite activeBckg;
    public Sprite inactiveBckg;
    
    bool isActive;

    /// <summary>
    /// Shows the counter text on its first update, and nothing here hides it again.
    /// </summary>
    public void UpdateCounter(string count)
    {
        counterText.gameObject.SetActive(true);
        counterText.text = count;
    }

    public void TurnOn()
    {
        isActive = true;
        interactable = true;

        if (cdText != null)
        {
            cdText.gameObject.SetActive(false);
        }

        backgroundField.sprite = activeBckg;

        if (quantityField != null)
        {
            quantityField.SetActive(true);
        }
    }

    public void TurnOff()
    {
        isActive = false;
        interactable = false;

        if (cdText != null)
        {
            cdText.gameObject.SetActive(true);
        }

        backgroundField.sprite = inactiveBckg;
        if (quantityField != null)
        {
            quantityField.SetActive(false);
        }
    }

    /// <summary>
    /// Has no effect while the button is inactive, so repeated clicks don't repeat TurnOff.
    /// </summary>
    public void Click()
    {
        if (isActive)
        {
            TurnOff();
        }
    }
}
