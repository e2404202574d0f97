/*
 * Tracks the PvP battle allowance through a cooldown timer and a counter button. Init stores both
 * and creates the timer. Resume then does one of three things: finishes or continues a timer that
 * was running, starts the timer when StaticData requests it, or just shows the current count. The
 * battle count lives in StaticData.gameInfo, and each method that changes it saves immediately.
 */
using UnityEngine;

public class PvPController : MonoBehaviour
{
    private static PvPController _instance;

    BaseTimer pvpTimer;
    CounterButton pvpButton;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public static PvPController GetInstance()
    {
        return _instance;
    }

    public void Init(BaseTimer timer, CounterButton timerButton)
    {
        pvpTimer = timer;
        pvpButton = timerButton;

        // Resume, EndPvpTimer and AddPvPForVideoWatching all use the stored timer and button, so
        // Init has to run before any of them.
        pvpTimer.Create(_define.pvpCoolDownTime, null, null);        
    }

    void Stop()
    {
    }

    public void Resume()
    {
        if (pvpTimer != null && pvpTimer.WasRunning())
        {
            // If the cooldown ran out while the app was closed, the timer is stopped and the
            // button is re-enabled with the current count; otherwise the timer keeps counting.
            if (pvpTimer.IsExpiredWhenOffline())
            {
                pvpTimer.Stop();
                pvpButton.TurnOn();
                pvpButton.UpdateCounter(StaticData.gameInfo.pvpBattlesCount.ToString());
            }
            else
            {
                pvpTimer.Run();
            }
        }
        else if (StaticData.isPvPTimerNeedActivate)
        {
            // A timer that was not running is started once when StaticData flags it, and the flag
            // is cleared so the next Resume does not start it again.
            pvpTimer.Run();
            StaticData.isPvPTimerNeedActivate = false;
        }
        else
        {
            // With no running or requested timer, the button is simply enabled and shows the
            // stored count.
            pvpButton.TurnOn();
            pvpButton.UpdateCounter(StaticData.gameInfo.pvpBattlesCount.ToString());
        }
    }

    public bool NonEmpty()
    {
        return StaticData.gameInfo.pvpBattlesCount > 0;
    }

    public void EndPvpTimer()
    {
        // Ending the cooldown grants 10 battles, so a count of 0 becomes 10 and is saved before
        // the button updates.
        StaticData.gameInfo.pvpBattlesCount += 10;
        StaticData.SaveData();

        pvpButton.TurnOn();
        pvpButton.UpdateCounter(StaticData.gameInfo.pvpBattlesCount.ToString());
    }

    public void AddPvPForVideoWatching()
    {
        // A watched video adds 2 battles. The event is logged, and the map view is resumed after
        // the counter refreshes.
        StaticData.gameInfo.pvpBattlesCount += 2;
        StaticData.SaveData();

        Analytics.LogEvent(_define.pvpAddByWatching, null);

        pvpButton.UpdateCounter(StaticData.gameInfo.pvpBattlesCount.ToString());
        Map.MapViewController.GetInstance().Resume();
    }

}
