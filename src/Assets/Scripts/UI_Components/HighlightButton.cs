/*
 * Reports its own GameObject through OnSelected when clicked. Select shows the selection state by
 * changing only the image alpha.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HighlightButton : MonoBehaviour 
{
    public int ID;
    private Button selfButton;
    private Image selfImage;
    public Action<GameObject> OnSelected;

    void Awake()
    {
        selfButton = GetComponent<Button>();
        selfImage = GetComponent<Image>();

        selfButton.onClick.AddListener(Notify);
    }

    public void Select(bool active)
    {
        float value;

        if (!active)
        {
            // An unselected button keeps its colour at 60% opacity, and a selected one is fully
            // opaque.
            value = 0.6f;
        }
        else
        {
            value = 1f;
        }

        selfImage.color = new Color(selfImage.color.r, selfImage.color.g, selfImage.color.b, value);
    }

    void Notify()
    {
        if (OnSelected != null)
        {
            OnSelected(this.gameObject);
        }
    }
}
