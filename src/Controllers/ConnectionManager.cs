/*
 * Wraps device checks and time lookup as static helpers. GPS status and settings go through an
 * Android Java helper class, while the connectivity check and network time both download from one
 * time-service URL. Network calls block the caller until the download ends or fails. GetTime falls
 * back to the device clock, so it always yields a Unix time in seconds.
 */
using UnityEngine;
using System.Net;
using System;
using System.Text;

public class ConnectionManager{

    private static ConnectionManager _instance;
    private static readonly string timeServiceUrl = Environment.GetEnvironmentVariable("TIME_SERVICE_URL") ?? "http://api.timeservice.example/timestamp.php";

    /// <summary>
    /// Creates the shared instance on the first call. Every other member is static, so the instance
    /// carries no state.
    /// </summary>
    public static ConnectionManager GetInstance()
    {
        if (_instance == null)
            _instance = new ConnectionManager();
        return _instance;
    }

    private static int GetGPSStatus()
    {
        int value = -1;

        AndroidJavaClass androidClass = new AndroidJavaClass("com.dordevel.unitylocationlibrary.GPSManager");

        value =  androidClass.CallStatic<int>("checkGPSStatus");

        return value;
    }

    public static bool CheckGPS()
    {
        int value = GetGPSStatus();

        if (value == 0)
        {
            // A status of 0 is treated as usable and starts Unity's location service with a
            // desired accuracy of 1 metre.
            Input.location.Start(1f);
            return true;
        }

        return false;
    }

    public static bool HasGPS()
    {

        bool value = true;

        AndroidJavaClass androidClass = new AndroidJavaClass("com.dordevel.unitylocationlibrary.GPSManager");
       
        value = androidClass.CallStatic<bool>("hasGPS");

        return value;

    }

    public static bool CheckInternetConnection()
    {
        WebClient webClient = null;
        try
        {
            webClient = new WebClient();
            // Any exception, whether a network failure or a bad URL, counts as no connection. The
            // downloaded bytes are not used.
            byte[] locationData = webClient.DownloadData(timeServiceUrl);
            return true;
        }

        catch (Exception)
        {
            return false;
        }
        finally
        {
            if (webClient != null)
                webClient.Dispose();
        }
    }

    public static long GetTime()
    {
        WebClient webClient = null;
        try
        {
            webClient = new WebClient();
            byte[] locationData = webClient.DownloadData(timeServiceUrl);
            // The response body must be a plain integer; text that fails to parse throws, which
            // also falls back to local time.
            long time = Convert.ToInt64((Encoding.UTF8.GetString(locationData)));
            return time;
        }

        catch (Exception)
        {
            return GetLocalTime();
        }
        finally
        {
            if (webClient != null)
                webClient.Dispose();
        }
    }

    public static long GetLocalTime()
    {
        // Gives whole seconds since the Unix epoch in UTC. The cast truncates, so 90.7 seconds
        // becomes 90.
        return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    public static void TryEnableInternet()
    {
        AndroidJavaClass androidClass = new AndroidJavaClass("com.dordevel.unitylocationlibrary.GPSManager");
        androidClass.CallStatic("goWiFiSettings");
    }

    public static void TryEnableGPS()
    {
        // The status comes from GPSReciever rather than from this class's own query. Statuses 2
        // and 3 lead to a permission prompt, and any other status opens the GPS settings screen.
        int status = GPSReciever.GetInstance().GetGPSStatus();
        AndroidJavaClass androidClass = new AndroidJavaClass("com.dordevel.unitylocationlibrary.GPSManager");
        if (status == 2 || status == 3)
        {
            androidClass.CallStatic("askGPSPermission");
        }
        else
        {
            androidClass.CallStatic("goGPSSettings");
        }
    }
}
