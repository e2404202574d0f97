/*
 * Holds a shared list of BaseTimer objects and drives them from a coroutine. Run starts a loop
 * that, every _define.timeStep seconds, updates each timer and stops any that report expiry. Awake
 * creates the list, so it must run before any registration.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class BaseTimerManager : MonoBehaviour
{
	
	private static BaseTimerManager _instance;
	
	private long mCurrTime;
	private List<BaseTimer> mManagedTimers;


	public BaseTimerManager()
	{
	}

	void Awake() 
	{
		// The first instance becomes the shared one; a later copy destroys its GameObject but
		// still builds its own list.
		if (_instance == null)
		{ 
			_instance = this;
		}
		else
		{
			Destroy (gameObject);
		}	

		mManagedTimers = new List<BaseTimer>();
	}

	void OnApplicationPause(bool paused)
	{
		// Only going to the background pauses timers; resuming calls nothing here.
		if (paused)
		{
			this.Pause();
		}
	}

	void OnApplicationQuit()
	{
		this.Pause();
	}
	
	public static BaseTimerManager GetInstance()
	{
		return _instance;
	}

	public bool RegisterTimer(BaseTimer tm)
	{
		// A timer already in the list is refused with false.
		if (mManagedTimers.Where(x => x == tm).Count() != 0)
		{
			return false;
		}
		
		mManagedTimers.Add(tm);

		return true;
	}
	
	public bool UnRegisterTimer(BaseTimer tm)
	{
		return mManagedTimers.Remove(tm);
	}

	public void RemoveAllTimers()
	{
		mManagedTimers.Clear();
	}

	public void Run()
	{
		StartCoroutine(Process());
	}

	public void Stop()
	{
		StopAllCoroutines();
	}

	public void Pause()
	{
		for(int i = mManagedTimers.Count - 1; i >= 0; i--)
		{
			mManagedTimers[i].Pause();
		}
	}

	public void Check()
	{
		for (int i = mManagedTimers.Count - 1; i >= 0; i--)
		{
			if (mManagedTimers[i].IsExpiredWhenOffline())
			{
				mManagedTimers[i].Stop();
			}
		}
	}

	private IEnumerator Process()
	{
		while(true)
		{
			for (int i = 0; i < mManagedTimers.Count; i++)
			{
				mManagedTimers[i].UpdateInfo();

				if (mManagedTimers[i].IsExpired())
				{
					mManagedTimers[i].Stop();
				}
			}

			yield return new WaitForSeconds(_define.timeStep);
		}
	}

}
