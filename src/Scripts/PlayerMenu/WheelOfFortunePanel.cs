/*
 * Runs the wheel-of-fortune screen around a lucky ticket count kept as an encoded string in the
 * player info. Play spends one ticket, spins the wheel and disables the start button; the wheel's
 * OnStopped event then opens the prize window and re-enables the button. GetReward applies the
 * prize the wheel landed on, and a successful rewarded video adds 1 to 3 tickets. Each ticket or
 * reward change is followed by StaticData.SaveData.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using CatMenu;

public class WheelOfFortunePanel : MonoBehaviour
{
    [SerializeField]
    private WheelOfFortune wheel;

    [SerializeField]
    private Button startButton;

    [SerializeField]
    private Text ticketsCount;

    private void Awake()
    {
        // Subscribed once, in Awake; ShowResults is also what re-enables the start button after a
        // spin.
        wheel.OnStopped += ShowResults;
    }

    private void OnEnable()
    {
        UpdateInfo();
    }

    public void Play()
    {
        // Decodes and then converts with Convert.ToInt32, which throws FormatException if the
        // decoded text is not a number.
        int currCount = Convert.ToInt32(Base64Xor.Decode(Player.Instance.GetInfo().luckyTicketCount));
        if (currCount > 0)
        {
            StaticData.wheelOfFortuneGameCount++;
            currCount--;
            // Re-encodes after the decrement so the stored value stays in the same encoded form
            // that the decode above expects.
            Player.Instance.GetInfo().luckyTicketCount = Base64Xor.Encode(currCount.ToString());
            wheel.Run();
            // Stays disabled so no second spin can start until the wheel raises OnStopped.
            Desactivate();
            UpdateInfo();

            StaticData.SaveData();
        }
        else
        {
            // With no tickets left, the add-tickets dialog opens instead of a spin.
            PlayerMenuViewController.GetInstance().ShowAddTicketsDialog();
        }
    }

    public void GetReward()
    {
        // The wheel's result is an index into StaticData.FortunePrizes; ShowResults passes the
        // same index to the prize window.
        RewardInfo currReward = StaticData.FortunePrizes[wheel.GetResult()];
        currReward.GetReward();
        UpdateInfo();

        StaticData.SaveData();
    }

    public void GetFreeTicketsButtonClick()
    {
        // Success runs GetFreeTickets, failure shows the no-ad dialog, and the third callback is
        // left null.
        Advertise.AdCernel.GetInstance().ShowVideo( AdType.REWARDED_VIDEO, GetFreeTickets, null, PlayerMenuViewController.GetInstance().ShowNoAdDialog);
    }

    public void SetDefault()
    {
        wheel.SetDefault();
    }


    private void UpdateInfo()
    {
        ticketsCount.text = Base64Xor.Decode(Player.Instance.GetInfo().luckyTicketCount);
    }

    private void ShowResults()
    {
        PlayerMenuViewController.GetInstance().ShowPrizeDetailWindow(wheel.GetResult());
        Activate();
    }
    private void Activate()
    {
        startButton.interactable = true;
    }

    private void Desactivate()
    {
        startButton.interactable = false;
    }

    private int CalculateTicketReward()
    {
        // The integer overload of Random.Range excludes its upper bound, so temp is between 0 and
        // 100.
        int temp = UnityEngine.Random.Range(0, 101);
        int reward = 1;

        // The multiple-of-7 test comes first, so 21 gives 3 tickets, 9 gives 2 and 10 gives 1; 0
        // counts as a multiple of 7 and gives 3.
        if (temp % 7 == 0)
        {
            reward = 3;
            return reward;
        }
        if (temp % 3 == 0)
        {
            reward = 2;
            return reward;
        }
        return reward;
    }

    private void GetFreeTickets()
    {
        // The ad counter is incremented before the tickets are added and saved.
        StaticData.wheelOfFortuneAdCounter++;
        int currCount = Convert.ToInt32(Base64Xor.Decode(Player.Instance.GetInfo().luckyTicketCount));
        int freeTickets = CalculateTicketReward();
        currCount += freeTickets;
        Player.Instance.GetInfo().luckyTicketCount = Base64Xor.Encode(currCount.ToString());

        StaticData.SaveData();
        UpdateInfo();
    }
}
