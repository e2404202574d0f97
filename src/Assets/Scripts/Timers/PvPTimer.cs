/*
 * PvP countdown kept across sessions in StaticData.gameInfo.pvpTimerInfo, with an optional
 * background object shown while it runs. Run resumes from the saved tick count plus the server
 * time elapsed since Pause, and Pause saves both values and hides the background. Stop clears the
 * saved state, tells PvPController the timer ended and fires the completion callback. UpdateInfo
 * advances one tick per call and formats what remains as minutes and zero-padded seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PvPTimer : BaseTimer
{
    [SerializeField]
    private Text timerText;
    [SerializeField]
    private GameObject timerBckg;
    private long currMin;
    private long currSec;

    public override void Run()
    {
        // A zero or negative saved time means no paused session, so counting restarts from zero.
        if (StaticData.gameInfo.pvpTimerInfo.lastTimeChecked <= 0)
        {
            currTick = 0;
        }
        else
        {
            // A saved tick of 40, paused at 1000 and resumed at 1100, gives currTick 140.
            currTick = StaticData.gameInfo.pvpTimerInfo.currTimerTick + ConnectionManager.GetTime() - StaticData.gameInfo.pvpTimerInfo.lastTimeChecked;
        }

        BaseTimerManager.GetInstance().RegisterTimer(this);

        if (timerBckg != null)
        {
            timerBckg.SetActive(true);
        }

        if (timerText != null)
        {
            timerText.gameObject.SetActive(true);
        }
    }

    public override void Stop()
    {
        // Unregistering happens first here, whereas LureTimer unregisters only after its callback
        // runs.
        BaseTimerManager.GetInstance().UnRegisterTimer(this);

        currTick = 0;
        lastTimeChecked = 0;

        // With both saved values at zero, WasRunning reports false and the next Run starts fresh.
        StaticData.gameInfo.pvpTimerInfo.currTimerTick = 0;
        StaticData.gameInfo.pvpTimerInfo.lastTimeChecked = 0;

        PvPController.GetInstance().EndPvpTimer();

        if (timerBckg != null)
        {
            timerBckg.SetActive(false);
        }

        if (OnCompleted != null)
        {
            OnCompleted();
        }

        StaticData.SaveData();
    }

    public override void Pause()
    {
        // Stored so that Run and IsExpiredWhenOffline can measure the time spent paused.
        StaticData.gameInfo.pvpTimerInfo.currTimerTick = currTick;
        StaticData.gameInfo.pvpTimerInfo.lastTimeChecked = ConnectionManager.GetTime();

        BaseTimerManager.GetInstance().UnRegisterTimer(this);

        if (timerBckg != null)
        {
            timerBckg.SetActive(false);
        }

        StaticData.SaveData();
    }

    public override bool IsExpired()
    {
        return currTick >= totalTime;
    }

    public override bool WasRunning()
    {
        return StaticData.gameInfo.pvpTimerInfo.lastTimeChecked > 0;
    }

    public override void UpdateInfo()
    {
        // With totalTime 90, currTick 79 becomes 80, leaving 10 and showing "0:10", while 9 left
        // shows "0:09".
        currTick++;
        
        currMin = (totalTime - currTick) / 60;
        currSec = (totalTime - currTick) % 60;

        if (timerText != null)
        {
            timerText.gameObject.SetActive(true);
            timerText.text =  currMin + ":" + (currSec < 10 ? "0" + currSec : currSec.ToString());
        }   
    }

    /// <summary>
    /// A saved tick of 50 plus 40 units since Pause gives 90, which counts as expired when
    /// totalTime is 90 or less.
    /// </summary>
    public override bool IsExpiredWhenOffline()
    {
        var timeToExpire = StaticData.gameInfo.pvpTimerInfo.currTimerTick + (ConnectionManager.GetTime() - StaticData.gameInfo.pvpTimerInfo.lastTimeChecked);
        return timeToExpire >= totalTime;
    }
}
