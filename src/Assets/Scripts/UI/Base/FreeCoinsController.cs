/*
 * Counts down the cooldown of the free coins in StaticData.gameInfo.freeMoneyTick. Start first
 * takes off the seconds spent away since lastTimePlayed. The Process coroutine then takes off
 * _define.timeStep seconds every timeStep seconds until the tick reaches 0. StartTimer sets the
 * tick back to _define.freeMoneyTime and saves it. Each tick change, and each assignment to State,
 * redraws the UI of the screen that State names. That UI shows the button when the cooldown is
 * over, or the minutes and seconds left otherwise.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Singleton. The cooldown of the free coins by video: StaticData.gameInfo.freeMoneyTick seconds left
/// (time away from the game counts too). State picks the UI that shows it: the menu's or the player menu's.
/// </summary>
public class FreeCoinsController : MonoBehaviour
{
    private static FreeCoinsController _instance;

    private GameState mState = GameState.LOADING;

    public GameState State
    {
        get { return mState; }
        set
        {
            mState = value;
            UpdateUI();
        }
    }

    void Awake()
    {
        if (_instance == null)
            _instance = this;
        else
            Destroy(this.gameObject);
    }

    void Start()
    {
        if (StaticData.gameInfo.lastTimePlayed > 0)
        {
            long away = ConnectionManager.GetTime() - StaticData.gameInfo.lastTimePlayed;
            // Both Max calls keep the tick at 0 or above. A clock earlier than lastTimePlayed
            // gives a negative away, which is counted as 0. For example, tick 300 with away 120
            // leaves 180, and away 500 leaves 0.
            StaticData.gameInfo.freeMoneyTick = (int)Math.Max(0, StaticData.gameInfo.freeMoneyTick - Math.Max(0, away));
        }

        StartCoroutine(Process());
    }

    public static FreeCoinsController GetInstance()
    {
        return _instance;
    }

    public bool IsAvailable()
    {
        return StaticData.gameInfo.freeMoneyTick <= 0;
    }

    public void StartTimer()
    {
        StaticData.gameInfo.freeMoneyTick = _define.freeMoneyTime;
        StaticData.SaveData();
        UpdateUI();
    }

    void UpdateUI()
    {
        // Any other state, or a UI that has no instance yet, draws nothing. The state is still
        // stored, so the next tick or State change draws it.
        if (mState == GameState.MENU && FreeCoinsMenuUI.GetInstance() != null)
            UpdateUI(FreeCoinsMenuUI.GetInstance().Activate, FreeCoinsMenuUI.GetInstance().UpdateInfo);
        else if (mState == GameState.PLAYER_MENU && FreeCoinsPlayerUI.GetInstance() != null)
            UpdateUI(FreeCoinsPlayerUI.GetInstance().Activate, FreeCoinsPlayerUI.GetInstance().UpdateInfo);
    }

    void UpdateUI(Action activate, Action<int, int> updateInfo)
    {
        int tick = StaticData.gameInfo.freeMoneyTick;
        // For example, 125 seconds left shows 2 minutes and 5 seconds. At 0 or below, the UI
        // switches to its available look instead.
        if (tick <= 0)
            activate();
        else
            updateInfo(tick / 60, tick % 60);
    }

    IEnumerator Process()
    {
        while (true)
        {
            yield return new WaitForSeconds(_define.timeStep);

            if (StaticData.gameInfo.freeMoneyTick > 0)
            {
                // Max keeps the tick from going below 0 when timeStep exceeds what is left.
                // Redraws happen only while counting, including the step that reaches 0, which
                // shows the button.
                StaticData.gameInfo.freeMoneyTick = Math.Max(0, StaticData.gameInfo.freeMoneyTick - _define.timeStep);
                UpdateUI();
            }
        }
    }
}
