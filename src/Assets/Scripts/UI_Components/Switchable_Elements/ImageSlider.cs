/*
 * Drives the fill amount and colour of a filled Image, either directly or as a ratio to a stored
 * default value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSlider : MonoBehaviour
{
    public RectTransform backGround;
    public Image fillImage;
    float mDefaultValue;
    float mDefaultWidth;

    void Awake()
    {
       
    }

    void Start()
    {
        
    }

    public void SetDefaultValue(float value)
    {
        mDefaultValue = value;
    }

    public void SetDefault()
    {
        fillImage.fillAmount = 0;
    }

    public void RecalculateValue(float value)
    {
        // A default of 200 and a value of 50 give a fill of 0.25.
        var fillCoef = value / mDefaultValue;

        fillImage.fillAmount = fillCoef;
    }

    public void SetValue(float value)
    {
        fillImage.fillAmount = value;
    }

    public void SetBackgroundColor(string color)
    {
    }

    public void SetFillColor(string color)
    {
        Color c = new Color();

        // Accepts HTML colour strings such as "#FF0000" or "red".
        ColorUtility.TryParseHtmlString(color, out c);
        fillImage.color = c;
    }
}
