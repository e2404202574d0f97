using UnityEngine;

/// <summary>A map item the player can tap to take (a cat, a sphere, a coin).</summary>
public class Catchable : MonoBehaviour
{
	private bool isCatched;

	public SpawnItemType itemType
	{
		get { return GetItemInfo().itemType; }
	}

	public bool IsAvailable()
	{
		return !isCatched;
	}

	public SpawnItemInfo GetItemInfo()
	{
		return GetComponent<SpawnedItem>().GetSpawnInfo();
	}

	public void Catch()
	{
		isCatched = true;
		Destroy(gameObject);
	}
}
