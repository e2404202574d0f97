/*
 * Stays hidden from Awake until Init puts the ads library's seeAlsoButton texture on the image
 * material and shows the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class WazzappsAdButton : MonoBehaviour 
{
    [SerializeField]
    private Image buttonImage;

    [SerializeField]
    private Texture2D test;
    private Renderer mRend;

    void Awake()
    {
        mRend = buttonImage.GetComponent<Renderer>();

        gameObject.SetActive(false);
    }

    public void Init()
    {
        buttonImage.material.mainTexture = Wazzapps.WazzappsAds.seeAlsoButton.Texture;
        gameObject.SetActive(true);
    }
}
