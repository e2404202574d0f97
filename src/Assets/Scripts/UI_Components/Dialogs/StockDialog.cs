/*
 * An animated variant of AlertDialog that uses Animator triggers instead of toggling visibility
 * directly and fires OnHide from StopMusic.
 */
using UnityEngine;

public class StockDialog : AlertDialog 
{
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private AudioSource music;

    public override void Show()
    {
        gameObject.SetActive(true);

        // A Sound of 0 mutes the music, and any other value plays it at 0.3.
        music.volume = StaticData.Sound == 0 ? 0 : 0.3f;
        anim.SetTrigger("OnShow");
    }

    public override void Hide()
    {
        // Only starts the hide animation, and the object stays active here.
        anim.SetTrigger("OnHide");
    }

    public void PlayMusic()
    {
        music.Play();
    }

    public void StopMusic()
    {
        music.Stop();

        if (OnHide != null)
        {
            OnHide();
        }
        OnHide = null;
    }
}
