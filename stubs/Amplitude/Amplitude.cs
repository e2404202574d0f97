// Stand-in for the Amplitude analytics Unity SDK (class Amplitude): instead of uploading, each event is written as one
// JSON line {"event": name, "properties": values} to the file named by the environment variable AMPLITUDE_LOG,
// else to <Application.persistentDataPath>/analytics.log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public class Amplitude
{
    private static Amplitude _instance;
    private static readonly JsonSerializerOptions mJsonOptions = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };

    private string mApiKey;

    public static Amplitude Instance
    {
        get
        {
            if (_instance == null)
                _instance = new Amplitude();
            return _instance;
        }
    }

    public void init(string apiKey)
    {
        mApiKey = apiKey;
    }

    // As the SDK, nothing is recorded before init.
    public void logEvent(string eventName, IDictionary<string, object> properties)
    {
        if (mApiKey == null)
            return;

        string line = JsonSerializer.Serialize(new Dictionary<string, object> { { "event", eventName }, { "properties", properties } }, mJsonOptions);
        string path = Environment.GetEnvironmentVariable("AMPLITUDE_LOG");
        if (string.IsNullOrEmpty(path))
            path = Path.Combine(Application.persistentDataPath, "analytics.log");
        lock (mJsonOptions)
        {
            File.AppendAllText(path, line + Environment.NewLine);
        }
    }

    public void logRevenue(double amount)
    {
        logEvent("revenue_amount", new Dictionary<string, object> { { "$revenue", amount } });
    }
}
