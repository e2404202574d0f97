/*
 * Counts down from a given value in coroutine steps of _define.timeStep seconds, showing the whole
 * minutes left and a radial fill. At zero it fires TimeOut and deactivates itself. Run restarts
 * the countdown, and Stop halts it without firing TimeOut.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ImageTimer : MonoBehaviour 
{
    [SerializeField]
    private Image timerImage;
    [SerializeField]
    private Text timerText;

    private int time;
    private int currTime;

    public Action TimeOut;
    bool isWorking;

    WaitForSeconds mWaitForSeconds;
    
    /// <summary>
    /// count is the full duration used for the fill ratio, and currCount is where the countdown
    /// resumes.
    /// </summary>
    public void Run(int currCount, int count)
    {
        isWorking = true;
        time = count;
        currTime = currCount;
        mWaitForSeconds = new WaitForSeconds(_define.timeStep);
        // Stops any earlier countdown so that two coroutines never decrement currTime at once.
        StopAllCoroutines();
        StartCoroutine(Process());
    }

    public void Stop()
    {
        isWorking = false;
        StopAllCoroutines();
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
            // A currCount of 0 times out on the first step without updating the display.
            if (currTime == 0)
            {
                OutOfTime();
                break;
            }

            // Decrements before displaying, so currTime 125 becomes 124 and shows as "2m" by
            // integer division.
            timerText.text = (--currTime / 60) + "m";
            // The fill grows as time runs down: time 200 and currTime 150 give 0.25.
            timerImage.fillAmount = 1.0f - (float)currTime / (float)time;

            yield return mWaitForSeconds;
        }
    }
}
