/*
 * Hides itself as soon as it is enabled whenever StaticData.availableAd is false.
 */
using UnityEngine;

public class AdvertiseButton : MonoBehaviour 
{
    void OnEnable()
    {
        CheckEnabled();
    }

    void CheckEnabled()
    {
        if (StaticData.availableAd)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
