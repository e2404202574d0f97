using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Puts map items (cats, spheres, coins, lures) on a tile from their prefabs.</summary>
public class ObjectFactory : MonoBehaviour
{
	private static readonly Dictionary<SpawnItemType, string> mTags = new Dictionary<SpawnItemType, string>
	{
		{ SpawnItemType.CAT,   _define.catTag },
		{ SpawnItemType.BALL,  _define.ballTag },
		{ SpawnItemType.MONEY, _define.moneyTag },
		{ SpawnItemType.LURE,  _define.lureTag }
	};

	private int mCount;

	/// <summary>Places an item at pos (x, z) on the tile; a new one (info null) gets its info, a new cat its kind.</summary>
	public SpawnedItem CreateItem(Vector2 pos, Transform tile, SpawnItemType type, SpawnItemInfo info = null)
	{
		if (info == null)
		{
			info = new SpawnItemInfo();
			info.itemType = type;
			if (type == SpawnItemType.CAT)
			{
				Rarity rarity = GetRandomRarity();
				CatInfo[] cats = StaticData.CatParams.Where(x => x.available && x.rarity == rarity).ToArray();
				info.itemId = cats[Random.Range(0, cats.Length)].id;
			}
		}
		info.itemPos = new Vector3(pos.x, 0f, pos.y);

		GameObject item = Instantiate(StaticData.Prefab[mTags[type]]);
		float height = item.transform.position.y;
		item.name = mTags[type] + "_" + (++mCount);
		item.transform.SetParent(tile);
		item.transform.localPosition = new Vector3(pos.x, height, pos.y);
		item.SetActive(true);

		if (type == SpawnItemType.CAT)
			item.GetComponent<SpriteRenderer>().sprite = StaticData.CatImages[info.itemId];
		if (type == SpawnItemType.LURE)
			World.GetInstance().decoy = item;

		SpawnedItem spawnedItem = item.GetComponent<SpawnedItem>();
		spawnedItem.Init(info);
		return spawnedItem;
	}

	/// <summary>
	/// A rarity among the cats open now, each rarity half as frequent as the one before it
	/// (as StaticData.catPushTimeValues doubles the wait per rarity); UNIQUE and PROMO cats never spawn.
	/// </summary>
	public static Rarity GetRandomRarity()
	{
		List<Rarity> rarities = StaticData.CatParams.Where(x => x.available && x.rarity <= Rarity.LEGENDARY).Select(x => x.rarity).Distinct().ToList();
		int k = Random.Range(0, rarities.Sum(x => 8 >> (int)x));
		int i = 0;
		while ((k -= 8 >> (int)rarities[i]) >= 0)
			i++;
		return rarities[i];
	}
}
