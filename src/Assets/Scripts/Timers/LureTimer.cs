/*
 * Lure countdown that persists across sessions through StaticData.gameInfo.lureTimerInfo. Pause
 * saves the tick count and the server time, Run resumes by adding the time elapsed since then, and
 * Stop clears the saved state. Each UpdateInfo call advances one tick and redraws the remaining
 * time as minutes and seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class LureTimer : BaseTimer
{
    [SerializeField]
    private Text timerText;
    private long currMin;
    private long currSec;
    
    public override void Run()
    {
        // A non-positive saved time means there is no paused run, so the count starts fresh.
        if (StaticData.gameInfo.lureTimerInfo.lastTimeChecked <= 0)
        {
            currTick = 0;
        }
        else
        {
            // For example, 100 saved ticks paused at server time 5000 and resumed at 5030 give
            // currTick 130.
            currTick = StaticData.gameInfo.lureTimerInfo.currTimerTick + ConnectionManager.GetTime() - StaticData.gameInfo.lureTimerInfo.lastTimeChecked;
        }

        BaseTimerManager.GetInstance().RegisterTimer(this);
    }

    public override void Stop()
    {
        currTick = 0;
        lastTimeChecked = 0;

        // Zeroing the saved time makes WasRunning return false afterward.
        StaticData.gameInfo.lureTimerInfo.currTimerTick = 0;
        StaticData.gameInfo.lureTimerInfo.lastTimeChecked = 0;

        Decoy.GetInstance().EndLure();

        if (OnCompleted != null)
        {
            OnCompleted();
        }

        BaseTimerManager.GetInstance().UnRegisterTimer(this);
        StaticData.SaveData();
    }

    public override void Pause()
    {
        // Run and IsExpiredWhenOffline later use these two values to add the time spent offline.
        StaticData.gameInfo.lureTimerInfo.currTimerTick = currTick;
        StaticData.gameInfo.lureTimerInfo.lastTimeChecked = ConnectionManager.GetTime();

        Decoy.GetInstance().PauseLure();

        BaseTimerManager.GetInstance().UnRegisterTimer(this);
        StaticData.SaveData();
    }

    public override bool IsExpired()
    {
        return currTick >= totalTime;
    }

    public override bool WasRunning()
    {
        return StaticData.gameInfo.lureTimerInfo.lastTimeChecked > 0;
    }

    /// <summary>
    /// With totalTime 300, currTick 179 becomes 180, leaving 120 and showing "2:00", while 65 left
    /// shows "1:05".
    /// </summary>
    public override void UpdateInfo()
    {
        currTick++;

        currMin = (totalTime - currTick) / 60;
        currSec = (totalTime - currTick) % 60;

        if (timerText != null)
        {
            timerText.gameObject.SetActive(true);
            timerText.text = currMin + ":" + (currSec < 10 ? "0" + currSec : currSec.ToString());
        }
    }

    /// <summary>
    /// Reads only the saved values and not currTick, so the result reflects the state stored by the
    /// last Pause.
    /// </summary>
    public override bool IsExpiredWhenOffline()
    {
        var timeToExpire = StaticData.gameInfo.lureTimerInfo.currTimerTick + (ConnectionManager.GetTime() - StaticData.gameInfo.lureTimerInfo.lastTimeChecked);
        return timeToExpire >= totalTime;
    }
}
