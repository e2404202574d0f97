using UnityEngine;

/// <summary>Singleton. The phone's location: the fix from Input.location, the state from the GPS library.</summary>
public class GPSReciever
{
	private static GPSReciever _instance;

	public static GPSReciever GetInstance()
	{
		if (_instance == null)
			_instance = new GPSReciever();
		return _instance;
	}

	/// <summary>The GPS library's code: 0 ready, 1 location off, 2 and 3 no permission.</summary>
	public int GetGPSStatus()
	{
		AndroidJavaClass androidClass = new AndroidJavaClass("com.dordevel.unitylocationlibrary.GPSManager");
		return androidClass.CallStatic<int>("checkGPSStatus");
	}

	/// <summary>True while the location service gives fixes; starts it again when it stopped or failed.</summary>
	public bool IsRunning()
	{
		if (Input.location.status == LocationServiceStatus.Stopped || Input.location.status == LocationServiceStatus.Failed)
			Input.location.Start(1f);
		return Input.location.status == LocationServiceStatus.Running;
	}

	/// <summary>The latest fix: x latitude, y longitude.</summary>
	public Vector2 GetLocation()
	{
		return new Vector2(Input.location.lastData.latitude, Input.location.lastData.longitude);
	}

	public void Stop()
	{
		Input.location.Stop();
	}
}
