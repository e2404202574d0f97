/*
 * Switches a Text between two configured colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColoredSwitchText : MonoBehaviour 
{
    private Text mText;
    public Color activeColor;
    public Color inactiveColor;

    void Awake()
    {
        mText = GetComponent<Text>();        
    }

    public void SetActive(bool active)
    {
        // Fetching the Text again here lets the call work even before Awake has run.
        mText = GetComponent<Text>();

        mText.color = active == true ? activeColor : inactiveColor;
    }
}
