/*
 * Spins the wheel to a random sector. Run draws 1..10, then the Spin coroutine turns the wheel
 * over spinTime seconds, easing out. The turn is three full turns plus 36° for each sector past
 * the first. The coroutine then sets the exact end angle and calls OnStopped. Run or SetDefault
 * during a spin stops it without calling OnStopped.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The wheel of fortune: Run spins it to a random prize sector 1..10, slowing down, then OnStopped.
/// </summary>
public class WheelOfFortune : MonoBehaviour
{
    private const int sectorsCount = 10;

    [SerializeField]
    private float spinTime = 3f;

    public Action OnStopped;

    private int mResult;

    public void Run()
    {
        mResult = UnityEngine.Random.Range(1, sectorsCount + 1);
        StopAllCoroutines();
        // Example: result 4 gives 1080 + 3 × 36 = 1188°, which rests 108° from the start.
        StartCoroutine(Spin(3 * 360f + (mResult - 1) * 360f / sectorsCount));
    }

    public int GetResult()
    {
        return mResult;
    }

    public void SetDefault()
    {
        StopAllCoroutines();
        transform.localRotation = Quaternion.identity;
    }

    IEnumerator Spin(float angle)
    {
        for (float t = 0; t < spinTime; t += Time.deltaTime)
        {
            float k = 1f - t / spinTime;
            // With k going from 1 to 0, angle × (1 − k²) starts fast and slows to zero speed at
            // the end. The last frame can stop short of the full angle, hence the exact set after
            // the loop.
            transform.localRotation = Quaternion.Euler(0, 0, -angle * (1f - k * k));
            yield return null;
        }

        transform.localRotation = Quaternion.Euler(0, 0, -angle);

        if (OnStopped != null)
            OnStopped();
    }
}
