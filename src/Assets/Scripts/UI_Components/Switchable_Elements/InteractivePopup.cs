/*
 * Shows and hides itself through Animator triggers.
 */
using UnityEngine;

public class InteractivePopup : MonoBehaviour 
{
    private Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Rebind resets the Animator so the show animation starts from its default state.
        anim.Rebind();
        anim.SetTrigger("OnShow");
    }

    public void Hide()
    {
        anim.SetTrigger("OnHide");
    }
}
