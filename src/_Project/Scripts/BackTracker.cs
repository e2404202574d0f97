/*
 * When Escape is released, raises the static OnBackClick event, then sends OnBackClick to
 * components on this GameObject.
 */
using UnityEngine;
using UnityEngine.Events;

public class BackTracker : MonoBehaviour
{
    public static event UnityAction OnBackClick;

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (OnBackClick != null)
                OnBackClick();
            SendMessage("OnBackClick");
        }
    }
}
