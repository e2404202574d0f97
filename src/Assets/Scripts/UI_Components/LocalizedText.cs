using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Text that shows the Localizator text of its key, unless the code already gave it a text.
/// </summary>
public class LocalizedText : Text
{
    [SerializeField]
    private string key;

    void Start()
    {
        if (string.IsNullOrEmpty(text))
            text = Localizator.GetTextValue(key);
    }
}
