/*
 * A whole-number countdown shown in a Text, starting from _define.timeForAdBalls and stepping
 * every _define.timeStep seconds. It fires TimeOut and deactivates itself once it gets down to
 * one. Run restarts it, Stop halts it silently, and IsWork reports whether it is counting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextTimer : MonoBehaviour 
{
    [SerializeField]
    private Text timerText;

    private int time;
    private int currTime;
    
    bool isWorking;
    WaitForSeconds mWaitForSeconds;
    public Action TimeOut;
    
    public void Run()
    {
        isWorking = true;
        gameObject.SetActive(true);
        currTime = _define.timeForAdBalls;
        
        mWaitForSeconds = new WaitForSeconds(_define.timeStep);

        StopAllCoroutines();
        StartCoroutine(Process());
    }

    public void Stop()
    {
        isWorking = false;
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    public bool IsWork()
    {
        return isWorking;
    }

    void OutOfTime()
    {
        isWorking = false;
        if (TimeOut != null)
        {
            TimeOut();
        }
        gameObject.SetActive(false);
    }

    IEnumerator Process()
    {
        while (true)
        {
            // A start of 5 shows 4, 3, 2 and 1, then times out one step later, and a start of 1 or
            // less times out at once.
            if (currTime <= 1)
            {
                OutOfTime();
                break;
            }

            timerText.text = (--currTime).ToString();
                        
            yield return mWaitForSeconds;
        }
    }
}
