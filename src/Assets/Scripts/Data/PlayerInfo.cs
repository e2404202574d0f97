/*
 * Holds the player's data. A lazily created Player singleton owns one PlayerInfo. AIPlayer builds
 * a separate PlayerInfo for a made-up opponent whose team follows the real player's cat rarities.
 * PlayerInfo keeps its coin, lure, ticket, potion and sphere counts as encoded strings, and its
 * Add helper decodes, sums and re-encodes them. GameInfo and the small info classes are plain
 * field holders for game state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Player
{
	private static Player _instance;

	protected PlayerInfo mInfo = new PlayerInfo();

	/// <summary>
	/// Created on first access. AIPlayer objects are never stored here, so Instance always returns
	/// the real player.
	/// </summary>
	public static Player Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Player();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Protected so that only subclasses such as AIPlayer can create further players.
	/// </summary>
	protected Player()
	{
	}

	public PlayerInfo GetInfo()
	{
		return mInfo;
	}
}

// An opponent made up when the server has no player of a fitting strength.
public class AIPlayer : Player
{
	private const int mTeamSize = 3;

	public AIPlayer()
	{
		mInfo.name = StaticData.AINames[UnityEngine.Random.Range(0, StaticData.AINames.Length)];
		mInfo.sex  = UnityEngine.Random.Range(0, 2) == 0 ? PlayerSex.MALE : PlayerSex.FEMALE;

		// one available cat of the same rarity as each cat of the player's team
		List<CatInfo> playerTeam = Player.Instance.GetInfo().pvpTeam;
		for (int i = 0; i < mTeamSize; i++)
		{
			// The pool is rebuilt for each slot, so the same cat can be picked more than once.
			List<CatInfo> cats = StaticData.CatParams.Where(x => x.available).ToList();
			// Example: with a player team of rarities r1 and r2, slot 0 picks an available r1 cat,
			// slot 1 an available r2 cat if one exists, and slot 2 any available cat.
			if (i < playerTeam.Count && cats.Any(x => x.rarity == playerTeam[i].rarity))
			{
				cats = cats.Where(x => x.rarity == playerTeam[i].rarity).ToList();
			}
			mInfo.pvpTeam.Add(cats[UnityEngine.Random.Range(0, cats.Count)]);
		}
	}
}

public class PlayerInfo
{
	public string						name				= "";
	public string						tokenId				= "";
	public PlayerSex					sex					= PlayerSex.NONE;
	public int							level				= 1;
	public int							totalCatsCount;

	// counters kept encoded with Base64Xor
	public string						money				= "0".Encode();
	public string						lureCount			= "0".Encode();
	public string						luckyTicketCount	= "0".Encode();
	public string						energyPotionCount	= "0".Encode();
	/// <summary>
	/// Values are encoded counts. A sphere type needs an entry here before AddBalls can add to it.
	/// </summary>
	public Dictionary<BallType, string>	playerBalls			= new Dictionary<BallType, string>();

	public Dictionary<int, int>			playerCatsList		= new Dictionary<int, int>();
	public List<CatInfo>				pvpTeam				= new List<CatInfo>();

	public void AddBalls(BallType type, int count)
	{
		playerBalls[type] = Add(playerBalls[type], count);
	}

	public void AddItems(PurchaseType type, int count)
	{
		// Only COINS, LURE and TICKET change anything; any other type leaves the info as it was.
		switch (type)
		{
			case PurchaseType.COINS:
				money = Add(money, count);
				break;
			case PurchaseType.LURE:
				lureCount = Add(lureCount, count);
				break;
			case PurchaseType.TICKET:
				luckyTicketCount = Add(luckyTicketCount, count);
				break;
		}
	}

	private static string Add(string encodedValue, int count)
	{
		// Example: a stored "5" plus 3 is stored again as an encoded "8". A negative count
		// subtracts.
		return (Convert.ToInt32(encodedValue.Decode()) + count).ToString().Encode();
	}
}

public class GameInfo
{
	public int										currentCatId;
	public int										currentSelectedCatId;
	public int										currentSelectedCatPos;
	public BallType									currentBall;
	public float									time;
	public Vector2									playerPos;
	public Dictionary<Vector2, List<SpawnItemInfo>>	spawnedItemsList;

	public int										currentXp;
	public int										nextLevelXp;
	public int										ballsCount;
	public int										freeMoneyTick;
	public int										energyValue;
	public long										lastTimeEnergyChecked;
	public long										lastTimePlayed;
	public long										lastTimeActive;

	public int										pvpBattlesCount;
	public int										pvpFreeBattlesCount;
	public string									lastEnemyName;
	public TimerInfo								pvpTimerInfo;
	public TimerInfo								lureTimerInfo;
}

// A timer's state kept while the game is away: the tick it reached and the time (unix seconds) it was left.
public class TimerInfo
{
	public long		lastTimeChecked;
	public long		currTimerTick;
}

public class SpawnItemInfo
{
	public int				itemId;
	public Vector3			itemPos;
	public SpawnItemType	itemType;
}

/// <summary>
/// CatInfo is a struct, so pvpTeam holds copies, and changing an entry there does not change
/// StaticData.CatParams.
/// </summary>
public struct CatInfo
{
	public int		id;
	public bool		available;
	public int		agility;
	public int		catchTime;
	public float	catchCircle;
	public Rarity	rarity;
	public int		levelOpen;
	public int		xp;
	public int		strength;
}

public class BallInfo
{
	public BallType	ballType;
	public float	catchRadius;
	public bool		isEscapeAble;
}

public class MapItemInfo
{
	public int	cats;
	public int	balls;
	public int	coins;
}
