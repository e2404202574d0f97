/*
 * Sends analytics events and revenue to Amplitude through static methods. The SDK is initialised
 * with _define.amplKey in Awake, or lazily on the first LogEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using Parse;

public class Analytics : MonoBehaviour
{
	private static Amplitude amplitude;

    private static bool isInited = false;
    void Awake()
    {
         Init();
    }
    public static void Init()
    {
        amplitude = Amplitude.Instance;
        amplitude.init(_define.amplKey);
        isInited = true;
    }
    public static void LogEvent(string eventName, Dictionary<string, object> values = null)
    {
        if (!isInited)
        {
            Init();
        }

        amplitude.logEvent(eventName, values);
    }
    /// <summary>
    /// Copies each value as its ToString text; a null value throws.
    /// </summary>
    private static Dictionary<string, string> GetDict(Dictionary<string, object> values)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        foreach (var value in values)
        {
            dict.Add(value.Key, value.Value.ToString());
        }
        return dict;
    }
    public static void Transaction(string productId, decimal price, string currency, string receipt, string signature)
    {
        // Only the price, converted to double, is logged; the other arguments are not sent.
        amplitude.logRevenue((double)price);
    }


}
