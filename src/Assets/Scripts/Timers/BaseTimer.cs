/*
 * Base for countdown timers. Create stores the total length and the completion callback, and
 * subclasses override the run, pause, stop, update and expiry hooks.
 */
using System;
using UnityEngine;

public class BaseTimer : MonoBehaviour
{
    protected Action OnCompleted;
    protected long totalTime;
    /// <summary>
    /// Elapsed ticks, which subclasses compare against totalTime and GetTime returns.
    /// </summary>
    protected long currTick;
    protected long lastTimeChecked;

    public virtual void Create(long needTime, Action runCallBack, Action completeCallback)
    {
        totalTime = needTime;
        OnCompleted = completeCallback;
    }

    /// <summary>
    /// By default a timer reports that it was running and that it has expired, including when
    /// offline, unless a subclass overrides these.
    /// </summary>
    public virtual bool WasRunning()
    {
        return true;
    }

    public virtual void Run()
    {

    }

    public virtual void Stop()
    {
        
    }

    public virtual void Pause()
    {

    }

    public virtual bool IsExpired()
    {
        return true;
    }

    public virtual void UpdateInfo()
    {

    }

    public virtual bool IsExpiredWhenOffline()
    {
        return true;
    }

    public virtual long GetTime()
    {
        return currTick;
    }
}
