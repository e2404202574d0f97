/*
 * Sets a sprite on whichever of SpriteRenderer or Image the object has, so one script serves both
 * world and UI icons. A missing component is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchableIcon : MonoBehaviour 
{
    private SpriteRenderer selfRend;
    private Image selfImage;

    void Awake()
    {
        selfRend = GetComponent<SpriteRenderer>();
        selfImage = GetComponent<Image>();
    }

    public void ChangeImage(Sprite picture)
    {
        if (selfRend != null)
        {
            selfRend.sprite = picture;
        }

        if (selfImage != null)
        {
            selfImage.sprite = picture;
        }
    }
}
