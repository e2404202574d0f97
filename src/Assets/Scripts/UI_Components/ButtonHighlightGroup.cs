/*
 * Keeps one HighlightButton in a group fully opaque and records its ID as a PlayerSex choice.
 * Approve writes that choice to the player, fires OnApproved and refreshes the map view's player
 * info.
 */
using System;
using UnityEngine;

public class ButtonHighlightGroup : MonoBehaviour 
{
    public HighlightButton[] buttons;
    private PlayerSex tmpSex;
    public Action OnApproved;

    void Awake()
    {
        // Subscribing in Awake means clicks are routed before Start highlights the first button.
        SignButtons();
    }

    void Start()
    {
        // Needs at least one button, and the first one is the default selection.
        Highlight(buttons[0].gameObject);
    }

    void SignButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].OnSelected += Highlight;
        }
    }

    void Highlight(GameObject sender)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].Select(false);
        }

        sender.GetComponent<HighlightButton>().Select(true);
        // ID is cast directly, so button IDs must match PlayerSex values.
        tmpSex = (PlayerSex)sender.GetComponent<HighlightButton>().ID;
    }

    public void Approve()
    {
        Player.Instance.GetInfo().sex = tmpSex;

        if (OnApproved != null)
        {
            OnApproved();
        }

        Map.MapViewController.GetInstance().UpdatePlayerInfo();
    }
}
