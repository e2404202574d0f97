/*
 * Fills map tiles with cats, balls and coins, and spawns single cats and lures on request. On the
 * first visit to a tile, it splits the tile into a grid of cells and scatters random points in
 * each cell. Points that crowd each other are dropped, and the survivors are given item types by
 * index, with counts taken from the player's level. The created items' info is saved in
 * spawnedItemsList under the tile key, and later visits rebuild the tile from it. Run must come
 * before Generate, which reads mFilledTiles first.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class ObjectGenerator : MonoBehaviour 
{
	static private ObjectGenerator _instance;

	[SerializeField]
	private ObjectFactory objectFactory;

	[SerializeField]
	private int catCountForSquare;

	[SerializeField]
	private int ballsCountForSquare;

	[SerializeField]
	private int coinsCountForSquare;

	[SerializeField]
	private float border;

	[SerializeField]
	private float distance;

	public int cellCount;

	private List<int> filledTiles;
	private List<Vector2> _objectPosList;
	private List<SpawnItemInfo> _objectList;

	private bool isInited = false;

	private List<Vector2> mFilledTiles;

	private void Awake()
	{
		if (_instance == null) 
		{			
			_instance = this;
		} 
		else 
		{
			Destroy (this.gameObject);
		}
	}

	public void Run()
	{
		if (!isInited) 
		{		
			isInited = true;
			mFilledTiles = new List<Vector2>();
		}
	}

	static public ObjectGenerator GetInstance()
	{
		return _instance;
	}

	public void Generate(Vector2 tileTms)
	{				
		// Nothing spawns during the tutorial or on a tile already filled since Run.
		if (!mFilledTiles.Contains (tileTms) && isInited && !StaticData.tutorial) 
		{
			if (!StaticData.gameInfo.spawnedItemsList.ContainsKey (tileTms) )
			{
				_objectList = new List<SpawnItemInfo> ();
				_objectPosList = new List<Vector2> ();
				int cellsTotalCount = cellCount * cellCount;
				// Levels above 6 use the level-6 counts, and levels below 1 use the level-1
				// counts.
				int lvl = Mathf.Clamp(Player.Instance.GetInfo().level, 1, 6);
				int catsCount = StaticData.MapItemsBalanceInfo[lvl].cats;
				int ballsCount = StaticData.MapItemsBalanceInfo[lvl].balls;
				int coinsCount = StaticData.MapItemsBalanceInfo[lvl].coins;
				int itemsCount = catsCount + ballsCount + coinsCount;
				// Each cell gets three times as many candidate points as items, which leaves room
				// for points dropped as too close.
				var spawnGrid = GeneratePosForItems (DivideTileToCells (World.GetInstance ().tileSize), World.GetInstance ().tileSize, 3 * itemsCount);

				for (int k = 0; k < spawnGrid.Count; k++) 
				{
					List<Vector2> cell = spawnGrid [k];
					for (int j = 0; j < cell.Count; j++) 
					{						
						// Surviving points are used in order. With 2 cats, 1 ball and 3 coins,
						// indices 0-1 become cats, 2 a ball, 3-5 coins, and the rest stay empty;
						// when fewer points survive, coins are the first to run short.
						if (j >= catsCount + ballsCount && j < itemsCount) 
						{
							_objectList.Add (objectFactory.CreateItem (cell [j], World.GetInstance ().GetCenterTile ().transform, SpawnItemType.MONEY).GetSpawnInfo ());
						} 
						else if (j >= catsCount && j < catsCount+ballsCount) 
						{
							_objectList.Add (objectFactory.CreateItem (cell [j], World.GetInstance ().GetCenterTile ().transform, SpawnItemType.BALL).GetSpawnInfo ());
						} 
						else if (j >= 0 && j < catsCount) 
						{
							_objectList.Add (objectFactory.CreateItem (cell [j], World.GetInstance ().GetCenterTile ().transform, SpawnItemType.CAT).GetSpawnInfo ());
						}
					}
				}

				StaticData.gameInfo.spawnedItemsList.Add (tileTms, _objectList);
				mFilledTiles.Add (tileTms);
			} 
			else 
			{
				List<SpawnItemInfo> _oldObjectList = StaticData.gameInfo.spawnedItemsList[tileTms];

				for (int i = 0; i < _oldObjectList.Count; i++)
				{
					// The saved position's x and z become the 2D spawn position.
					Vector2 pos = new Vector2(_oldObjectList [i].itemPos.x, _oldObjectList [i].itemPos.z);
					objectFactory.CreateItem(pos, World.GetInstance().GetCenterTile().transform, _oldObjectList[i].itemType, _oldObjectList[i]);
				}
				mFilledTiles.Add (tileTms);
			}
		}
	}

	public List<Vector2> RemoveNearbyPoints(List<Vector2> list, float dist)
	{
		List<Vector2> result = new List<Vector2> ();
		for (int i = 0; i < list.Count; i++) 
		{
			int count = 0;
			for (int k = 0; k < list.Count; k++) 
			{
				// A point is kept only if it lies farther than dist from every other point, so
				// both points of a close pair are dropped. A single point is always kept, and an
				// empty list gives an empty result.
				if (i != k && Vector2.Distance(list[i], list[k]) > dist) 
				{
					count++;
				}
			}

			if (count == list.Count-1) 
			{
				result.Add (list [i]);
			}
		}

		return result;
	}

	private Vector2 DivideTileToCells(Vector2 tileSize)
	{
		float x = tileSize.x / cellCount;
		float y = tileSize.y / cellCount;

		return new Vector2 (x, y);
	}

	private List<List<Vector2>> GeneratePosForItems(Vector2 cellSize, Vector2 tileSize, int itemCountOnCell)
	{
		List<List<Vector2>> result = new List<List<Vector2>> ();

		for (int x = 0; x < cellCount; x++) 
		{
			for (int y = 0; y < cellCount; y++) 
			{
				Vector2 begin;
				Vector2 end;
				// Cells are laid out with the tile centred on the origin: for a tile 30 wide and
				// cellCount 3, x spans -15..-5, -5..5 and 5..15.
				begin.x = x * tileSize.x / cellCount - tileSize.x/2.0f;
				begin.y = y * tileSize.y / cellCount - tileSize.y/2.0f;
				end.x = (x+1) * tileSize.x / cellCount - tileSize.x/2.0f;
				end.y = (y+1) * tileSize.y / cellCount - tileSize.y/2.0f;

				result.Add (GeneratePoints (begin, end, itemCountOnCell));
			}
		}

		return result;
	}

	private List<Vector2> GeneratePoints(Vector2 beginPoint, Vector2 endPoint, int quantity)
	{
		List<Vector2> result = new List<Vector2> ();
		Vector2 point;
		for (int i = 0; i < quantity; i++) 
		{
			point.x = Random.Range (beginPoint.x, endPoint.x);
			point.y = Random.Range (beginPoint.y, endPoint.y);
			result.Add (point);
		}

		return RemoveNearbyPoints(result, distance);
	}

	public SpawnedItem GenerateBeginCat(Vector2 pos)
	{
		SpawnItemInfo catInfo = new SpawnItemInfo ();

		catInfo.itemId = 1;
		catInfo.itemPos = (Vector3)pos;
		catInfo.itemType = SpawnItemType.CAT;

		return objectFactory.CreateItem (catInfo.itemPos, World.GetInstance().GetCenterTile().transform, SpawnItemType.CAT, catInfo);
	}

	public SpawnedItem GenerateCatAtPos(Rarity rare, Vector2 pos)
	{
		// If no available cat has the requested rarity, a rare cat is chosen instead.
		if(StaticData.CatParams.Where(x => x.rarity == rare && x.available).Count() <= 0)
		{
			rare = Rarity.RARE;
		}

		CatInfo[] cats = StaticData.CatParams.Where(x => x.rarity == rare && x.available).ToArray();

		int catId = cats[Random.Range(0,cats.Length)].id;

		SpawnItemInfo catInfo = new SpawnItemInfo ();

		catInfo.itemId = catId;
		catInfo.itemPos = (Vector3)pos;
		catInfo.itemType = SpawnItemType.CAT;

		return objectFactory.CreateItem (catInfo.itemPos, World.GetInstance().GetCenterTile().transform, SpawnItemType.CAT, catInfo);
	}

	public SpawnedItem GenerateLure(Vector2 tileTms, Vector2 pos)
	{
		SpawnItemInfo lureInfo;
		lureInfo = new SpawnItemInfo ();

		SpawnedItem lure;

		lureInfo.itemId = 1;
		lureInfo.itemPos = (Vector3)pos;
		lureInfo.itemType = SpawnItemType.LURE;

		lure = objectFactory.CreateItem (lureInfo.itemPos, World.GetInstance ().GetCenterTile ().transform, SpawnItemType.LURE, lureInfo);

		World.GetInstance ().decoy = lure.gameObject;

		// Outside the tutorial the lure is saved with the tile, so spawnedItemsList must already
		// hold tileTms.
		if (!StaticData.tutorial) 
		{
			StaticData.gameInfo.spawnedItemsList [tileTms].Add (lure.GetSpawnInfo());
		}

		return lure;
	}
}
