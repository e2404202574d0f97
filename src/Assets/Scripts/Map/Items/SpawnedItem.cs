using UnityEngine;

/// <summary>A map item and what is kept of it (kind, id, place on its tile).</summary>
public class SpawnedItem : MonoBehaviour
{
	private SpawnItemInfo mInfo;

	public void Init(SpawnItemInfo info)
	{
		mInfo = info;
	}

	public SpawnItemInfo GetSpawnInfo()
	{
		return mInfo;
	}
}
