using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Singleton. The lure: placed by the player for lureTime seconds (its LureTimer, kept while away);
/// while it stands, cats come to it.
/// </summary>
public class Decoy : MonoBehaviour
{
	private static Decoy _instance;

	private const long lureTime = 2 * 60;

	[SerializeField]
	private float catComingTime = 30f;
	[SerializeField]
	private float catDistance = 20f;

	public Action OnLureExpired;

	private BaseTimer mTimer;
	private CounterButton mButton;

	void Awake()
	{
		if (_instance == null)
			_instance = this;
		else
			Destroy(this.gameObject);
	}

	public static Decoy GetInstance()
	{
		return _instance;
	}

	public void Init(BaseTimer timer, CounterButton button)
	{
		mTimer = timer;
		mButton = button;
		mTimer.Create(lureTime, null, null);
	}

	/// <summary>Back on the map: a lure left running comes back (or ends if it expired meanwhile).</summary>
	public void Resume()
	{
		if (mTimer.WasRunning())
		{
			if (mTimer.IsExpiredWhenOffline())
				mTimer.Stop();
			else
				CreateLure(true);
		}
		else if (!StaticData.isLureStanded)
		{
			mButton.TurnOn();
		}
	}

	public bool IsNonEmpty()
	{
		return Convert.ToInt32(Base64Xor.Decode(Player.Instance.GetInfo().lureCount)) > 0;
	}

	/// <summary>The lure button is on: no lure stands, one can be placed.</summary>
	public bool IsLureActive()
	{
		return !StaticData.isLureStanded;
	}

	/// <summary>Places the lure at the player and runs its timer; a new one (not restored) spends one lure.</summary>
	public void CreateLure(bool isRestored)
	{
		if (!isRestored)
		{
			int count = Convert.ToInt32(Base64Xor.Decode(Player.Instance.GetInfo().lureCount));
			Player.Instance.GetInfo().lureCount = Base64Xor.Encode((--count).ToString());
			StaticData.gameInfo.lureTimerInfo.currTimerTick = 0;
			StaticData.gameInfo.lureTimerInfo.lastTimeChecked = 0;
			StaticData.SaveData();
			Map.MapViewController.GetInstance().UpdatePlayerInfo();
		}

		if (World.GetInstance().decoy == null)
		{
			Vector3 pos = World.GetInstance().GetPlayer().GetTransform().position;
			ObjectGenerator.GetInstance().GenerateLure(World.GetInstance().GetCenterTile().GetInfo().TileTms, new Vector2(pos.x, pos.z));
		}

		StaticData.isLureStanded = true;
		mButton.TurnOff();
		mTimer.Run();
		StopAllCoroutines();
		StartCoroutine(LureCats());
	}

	public void PauseLure()
	{
		StopAllCoroutines();
	}

	public void EndLure()
	{
		StopAllCoroutines();
		if (World.GetInstance().decoy != null)
			Destroy(World.GetInstance().decoy);
		foreach (var items in StaticData.gameInfo.spawnedItemsList.Values)
			items.RemoveAll(x => x.itemType == SpawnItemType.LURE);

		StaticData.isLureStanded = false;
		mButton.TurnOn();
		mButton.UpdateCounter(Base64Xor.Decode(Player.Instance.GetInfo().lureCount));

		if (OnLureExpired != null)
			OnLureExpired();
	}

	IEnumerator LureCats()
	{
		while (true)
		{
			yield return new WaitForSeconds(catComingTime);

			if (!StaticData.tutorial && World.GetInstance().decoy != null)
			{
				Vector3 pos = World.GetInstance().decoy.transform.position;
				float angle = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
				ObjectGenerator.GetInstance().GenerateCatAtPos(ObjectFactory.GetRandomRarity(),
					new Vector2(pos.x + catDistance * Mathf.Cos(angle), pos.z + catDistance * Mathf.Sin(angle)));
				StaticData.luredCatsCount++;
			}
		}
	}
}
