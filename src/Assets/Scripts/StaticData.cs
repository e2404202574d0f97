/*
 * Builds and keeps the game's global state: the fixed tables for cats, balls, store items,
 * achievements, daily quests and fortune-wheel prizes; the assets loaded from Resources; and the
 * player's saved progress. Init runs the whole chain once. It checks whether this is the first
 * run, builds the fixed tables and a fresh gameInfo, then fills the player and gameInfo either
 * with defaults or from PlayerPrefs. After that it works out which cats are open for the player's
 * level and loads sprites, prefabs, materials, audio and colours. SaveData writes the same
 * PlayerPrefs keys that LoadData reads, so the encoding on both sides must stay in step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using Advertise;

/// <summary>
/// Everything here is static and lasts as long as the app, so any scene can read these tables once
/// Init has run.
/// </summary>
public static class StaticData
{
	/// <summary>
	/// Set before loading starts, so a second Init call does nothing; a second run would throw,
	/// because every table below is filled with Dictionary.Add or List.Add.
	/// </summary>
	private static bool						sIsInited						= false;

	/// <summary>
	/// Audio clips keyed by short names such as "click"; filled by LoadAudio.
	/// </summary>
	public static readonly Dictionary<string, AudioClip>					Audio							= new Dictionary<string, AudioClip>();
	/// <summary>
	/// Prefabs keyed by the _define tag strings; filled by LoadPrefab.
	/// </summary>
	public static readonly Dictionary<string, GameObject>					Prefab							= new Dictionary<string, GameObject>();
	public static readonly Dictionary<Rarity, Material>						CatMaterial						= new Dictionary<Rarity, Material>();
	/// <summary>
	/// Map materials keyed by "Map", "Road", "Building" and "Water"; filled by LoadMaterial.
	/// </summary>
	public static readonly Dictionary<string, Material>						MapMaterial						= new Dictionary<string, Material>();
	/// <summary>
	/// Cat sprites keyed by cat id 1 to 20, plus key -1 for the ball-with-cat picture.
	/// </summary>
	public static readonly Dictionary<int, Sprite>							CatImages						= new Dictionary<int, Sprite>();
	public static readonly Dictionary<int, Sprite>							CatCollectionEmptyImages		= new Dictionary<int, Sprite>();
	public static readonly Dictionary<int, Sprite>							CatCollectionImages				= new Dictionary<int, Sprite>();
	/// <summary>
	/// Shop sprite for each of the three ball types.
	/// </summary>
	public static readonly Dictionary<BallType, Sprite>						BallImages						= new Dictionary<BallType, Sprite>();
	public static readonly Dictionary<int, Sprite>							AchievementImages				= new Dictionary<int, Sprite>();
	/// <summary>
	/// Hex colour strings keyed by achievement image index 1 to 15, the same keys as
	/// AchievementImages.
	/// </summary>
	public static readonly Dictionary<int, string>							AchieveColors					= new Dictionary<int, string>();
	public static readonly Dictionary<int, Sprite>							DailyQuestImage					= new Dictionary<int, Sprite>();
	public static readonly Dictionary<string, Sprite>						ShopItemImages					= new Dictionary<string, Sprite>();
	public static readonly Dictionary<string, Sprite>						UIImages						= new Dictionary<string, Sprite>();
	public static readonly Dictionary<PlayerSex, Sprite>					PlayerIconImages				= new Dictionary<PlayerSex, Sprite>();
	/// <summary>
	/// Store catalogue keyed by the same _define product ids used in PurchasesId and
	/// ShopItemImages; filled in InitParams.
	/// </summary>
	public static readonly Dictionary<string, PurchaseInfo>					PurchaseItemInfo				= new Dictionary<string, PurchaseInfo> ();
	/// <summary>
	/// Per-key counts of cats, balls and coins, filled for keys 1 to 6 in InitParams.
	/// </summary>
	public static readonly Dictionary<int, MapItemInfo>						MapItemsBalanceInfo				= new Dictionary<int, MapItemInfo> ();
	/// <summary>
	/// Not readonly and not filled in this class, so other code may replace the whole map.
	/// </summary>
	public static		  Dictionary<Vector2, string>						TilesData						= new Dictionary<Vector2, string> ();
	/// <summary>
	/// The twenty cat definitions built by LoadCatInfo; CheckOutCatInfo later rewrites each entry's
	/// available flag, and LoadData looks up the saved PvP team here by id.
	/// </summary>
	public static 		  List<CatInfo>										CatParams						= new List<CatInfo>();
	/// <summary>
	/// Catch settings per ball type, one entry each for WOOL, SILVER and GOLD.
	/// </summary>
	public static readonly Dictionary<BallType, BallInfo>					BallParams						= new Dictionary<BallType, BallInfo>();
	/// <summary>
	/// Maps each StorePositionID, cast to int, to its _define product id, so code that knows only a
	/// store slot can find the key into PurchaseItemInfo and ShopItemImages.
	/// </summary>
	public static readonly Dictionary<int, string>							PurchasesId						= new Dictionary<int, string>()
	{
		{(int)StorePositionID.ONE_SIMPLE_BALL, 		_define.oneSimpleBallId},
		{(int)StorePositionID.TEN_SIMPLE_BALL, 		_define.tenSimpleBallId},
		{(int)StorePositionID.FIFTY_SIMPLE_BALL, 	_define.fiftySimpleBallId},
		{(int)StorePositionID.ONE_SILVER_BALL, 		_define.oneSilverBallId},
		{(int)StorePositionID.TEN_SILVER_BALL, 		_define.tenSilverBallId},
		{(int)StorePositionID.FIFTY_SILVER_BALL,	_define.fiftySilverBallId},
		{(int)StorePositionID.ONE_GOLD_BALL, 		_define.oneGoldenBallId},
		{(int)StorePositionID.TEN_GOLD_BALL, 		_define.tenGoldenBallId},
		{(int)StorePositionID.FIFTY_GOLD_BALL, 		_define.fiftyGoldenBallId},
		{(int)StorePositionID.FREE_COINS,     		_define.freeCoinsId},
		{(int)StorePositionID.SMALL_COINS_PACK,		_define.smallCoinsPackId},
		{(int)StorePositionID.MIDDLE_COINS_PACK, 	_define.middleCoinsPackId},
		{(int)StorePositionID.LARGE_COINS_PACK, 	_define.largeCoinsPackId},
		{(int)StorePositionID.LURE_ONE_FREE, 		_define.lureOneId_free},
		{(int)StorePositionID.LURE_ONE, 			_define.lureOneId},
		{(int)StorePositionID.LURE_TEN, 			_define.lureTenId},
		{(int)StorePositionID.LURE_FIFTY, 			_define.lureFiftyId},
		{(int)StorePositionID.TICKET_SMALL, 		_define.ticketSmallId},
		{(int)StorePositionID.TICKET_MIDDLE, 		_define.ticketMiddlelId},
		{(int)StorePositionID.TICKET_BIG, 			_define.ticketBigId},
		{(int)StorePositionID.BUNDLE_BEGIN, 		_define.bundleBeginId},
		{(int)StorePositionID.BUNDLE_SMALL, 		_define.bundleSmallId},
		{(int)StorePositionID.BUNDLE_MIDDLE,		_define.bundleMiddleId},
		{(int)StorePositionID.BUNDLE_LARGE, 		_define.bundleLargeId},
		{(int)StorePositionID.NO_ADS, 				_define.noAdsId}
	};
	/// <summary>
	/// Fixed pool of seven display names.
	/// </summary>
	public static readonly string[]   										AINames							= new string[] { "Alice", "Bob",  "Charlie",  "David", "Ethan", "Fred", "George" };
	/// <summary>
	/// Wheel prizes keyed 1 to 10; the same keys index WheelItemImages and PopupPrizeItemImages,
	/// whose extra key 0 holds the "unknown" picture.
	/// </summary>
	public static readonly Dictionary<int, RewardInfo>						FortunePrizes					= new Dictionary<int, RewardInfo>();
	public static readonly Dictionary<int, Sprite>							WheelItemImages					= new Dictionary<int, Sprite>();
	public static readonly Dictionary<int, Sprite>							PopupPrizeItemImages			= new Dictionary<int, Sprite>();

	/// <summary>
	/// One slot per cat notification, saved and restored through DataParser as a delimited string;
	/// -1 is the starting value of each slot.
	/// </summary>
	public static 	   	   long[]												catPushTime					= new long[] { -1, -1, -1, -1 };
	/// <summary>
	/// Notification ids paired with catPushTime by index, saved the same way.
	/// </summary>
	public static	   	   int[]												catPushId					= new int[] { -1, -1, -1, -1 };
	/// <summary>
	/// Set in InitParams to 12 * 3600 = 43200, that is 12 hours counted in seconds.
	/// </summary>
	public static	   	   long   												notifyRepeatTime			= -1;
	/// <summary>
	/// Delay per cat rarity, in seconds; InitParams adds keys for COMMON, RARE and EPIC only.
	/// </summary>
	public static readonly Dictionary<Rarity, long>								catPushTimeValues			= new Dictionary<Rarity, long>();

	/// <summary>
	/// Achievement definitions, built once in InitParams with ids 1 to 11.
	/// </summary>
	public static	    List<Achieve>										AchieveStore				= new List<Achieve> ();
	/// <summary>
	/// Daily quest definitions, ids 1 to 4, built in InitParams.
	/// </summary>
	public static 	    List<DailyQuestInfo>								QuestStore					= new List<DailyQuestInfo> ();

	/// <summary>
	/// Saved as 1 or 0; LoadData treats a missing key as true, and LoadDefaultData also starts it
	/// at true.
	/// </summary>
	public static bool															availableAd					= false;
	public static bool															firstRun					= false;
	public static bool															levelUp						= false;
	/// <summary>
	/// Stored inverted: true is written as 0, and LoadData reads 0 back as true, so a missing key
	/// also means the tutorial is on.
	/// </summary>
	public static bool															tutorial					= false;
	public static bool															playing						= false;
	/// <summary>
	/// Stored inverted like tutorial: true is written as 0 and read back as true.
	/// </summary>
	public static bool															isAdvWindowShowed			= false;
	public static bool															isLureStanded				= false;
	/// <summary>
	/// Kept as a long and saved as a string, because PlayerPrefs offers only int, float and string
	/// values; 0 means no time is known and is not saved.
	/// </summary>
	public static long															lastDailyQuestTime			= 0;

	/// <summary>
	/// Volume read in InitParams with a default of 1 and saved as a float by SaveData.
	/// </summary>
	public static float															Sound						= 1;
	public static float															tutorialBallRad				= 2.5f;

	/// <summary>
	/// Replaced with a new GameInfo in InitParams, so it must not be read before Init has run.
	/// </summary>
	public static GameInfo														gameInfo;

	/// <summary>
	/// Of these counters only stockDialogCounter, sessionCount and notifyCount are saved; the
	/// others start at zero on every launch.
	/// </summary>
	public static int															playerMenuBannerCounter		= 0;
	public static int															gameWinBannerCounter		= 0;
	public static int															mapBannerCounter			= 0;
	public static int															stockDialogCounter			= 0;
	/// <summary>
	/// Set to 1 on a first run and otherwise read from PlayerPrefs.
	/// </summary>
	public static int															sessionCount				= 0;
	public static int	    													notifyCount					= 0;
	public static int	 													    luredCatsCount				= 0;
	public static int															wheelOfFortuneGameCount		= 0;
	public static int															wheelOfFortuneAdCounter		= 0;
	public static bool															isRewarded					= false;
	/// <summary>
	/// Reset to -1 in InitParams on every launch.
	/// </summary>
	public static int															currReward					= -1;
	public static bool                                                          isPvPTimerNeedActivate      = false;
	public static bool                                                          isShopNeedActivate          = false;

	/// <summary>
	/// Entry point for all loading; safe to call from several places, because only the first call
	/// does any work.
	/// </summary>
	public static void Init()
	{
		// The flag is set before LoadInfo runs, so a call made while loading is still in progress
		// also returns at once.
		if (!sIsInited)
		{
			sIsInited = true;
			LoadInfo();
		}
	}

	/// <summary>
	/// Steps run in a fixed order, and each one depends on the step before it.
	/// </summary>
	private static void LoadInfo()
	{
		// Must come first, because IsFirstRun writes its marker key and decides which loader runs.
		firstRun = IsFirstRun ();
		// Builds gameInfo, an empty playerBalls map and CatParams; both loaders write into these,
		// and LoadData looks up PvP team members in CatParams.
		InitParams ();

		// A first run gets default values; any later run restores the values SaveData wrote.
		if (firstRun)
			LoadDefaultData ();
		else
			LoadData ();

		// Runs after loading because it compares each cat's levelOpen with the player's restored
		// level.
		CheckOutCatInfo ();

		// Assets and colours do not depend on player data, so they load last.
		LoadResoures();
		LoadUtils ();
	}


	//Data
	public static void SaveData()
	{
		// Sound is saved as a float; availableAd is saved as 1 or 0 and read back with ==1.
		PlayerPrefs.SetFloat (_define.soundKey, Sound);
		PlayerPrefs.SetInt   (_define.advInitKey,     availableAd?1:0);
		Player player = Player.Instance;

		// The cat map is written only when it holds at least one entry, so an empty map leaves
		// whatever the key held before.
		if(player.GetInfo().playerCatsList != null)
			if (player.GetInfo().playerCatsList.Count >= 1)
				PlayerPrefs.SetString(_define.playerCatsKey, DataParser.WriteDictionaryIntInt(player.GetInfo().playerCatsList));

		PlayerPrefs.SetInt(_define.levelKey,         player.GetInfo().level);
		// Money, balls, lures and tickets are kept through Encode and Decode; each is decoded and
		// converted to int here, and LoadData encodes the int again on the way back in.
		PlayerPrefs.SetInt(_define.moneyKey,         Convert.ToInt32(player.GetInfo().money.Decode()));
		// NONE is never written, so a missing sexKey is what makes LoadData fall back to NONE.
		if(player.GetInfo().sex != PlayerSex.NONE)
			PlayerPrefs.SetInt(_define.sexKey, (int)player.GetInfo().sex);

		// Indexes all three ball types directly, so playerBalls must already hold WOOL, SILVER and
		// GOLD; both loaders add all three.
		PlayerPrefs.SetInt(_define.woolBallKey,      Convert.ToInt32(player.GetInfo().playerBalls[BallType.WOOL].Decode()));
		PlayerPrefs.SetInt(_define.silverBallKey,    Convert.ToInt32(player.GetInfo().playerBalls[BallType.SILVER].Decode()));
		PlayerPrefs.SetInt(_define.goldBallKey,      Convert.ToInt32(player.GetInfo().playerBalls[BallType.GOLD].Decode()));

		PlayerPrefs.SetInt(_define.lureCountKey,     Convert.ToInt32(player.GetInfo().lureCount.Decode()));
		PlayerPrefs.SetInt(_define.ticketCountKey,   Convert.ToInt32(player.GetInfo().luckyTicketCount.Decode()));

		PlayerPrefs.SetInt(_define.totalCatsKey,	 player.GetInfo().totalCatsCount);

		// Only the cat ids are saved, for example "3", "7" and "12" for a three-cat team; LoadData
		// turns each id back into the matching CatParams entry.
		if (Player.Instance.GetInfo().pvpTeam != null)
		if (Player.Instance.GetInfo().pvpTeam.Count > 0)
			{
				List<int> tmpData = new List<int>();
				for (int i = 0; i < Player.Instance.GetInfo().pvpTeam.Count; i++)
				{
					tmpData.Add(Player.Instance.GetInfo().pvpTeam[i].id);
				}
				PlayerPrefs.SetString(_define.pvpTeamInfoKey, DataParser.WriteIntMass(tmpData.ToArray()));
			}
		

		// Token and name are written only when they are not empty.
		if (!Player.Instance.GetInfo().tokenId.Equals(""))
			PlayerPrefs.SetString(_define.tokenKey,        Player.Instance.GetInfo().tokenId);
		if (!Player.Instance.GetInfo().name.Equals(""))
			PlayerPrefs.SetString(_define.playerNameKey,   Player.Instance.GetInfo().name);

		// Plain ints go straight to PlayerPrefs.
		PlayerPrefs.SetInt(_define.timerTickKey,     gameInfo.freeMoneyTick);
		PlayerPrefs.SetInt(_define.xpKey,            gameInfo.currentXp);
		PlayerPrefs.SetInt(_define.ballsCountKey,    gameInfo.ballsCount);
		PlayerPrefs.SetInt(_define.nextLevelXpKey,   gameInfo.nextLevelXp);

		// Times are longs, so they are saved as strings and parsed back with Convert.ToInt64; a
		// value of 0 is skipped, which leaves the old stored time in place.
		if (gameInfo.lastTimePlayed != 0)
			PlayerPrefs.SetString(_define.lastTimeKey, gameInfo.lastTimePlayed.ToString());

		if (gameInfo.lastTimeActive != 0)
			PlayerPrefs.SetString(_define.lastActiveTime, gameInfo.lastTimeActive.ToString());
		
		if (lastDailyQuestTime != 0)
			PlayerPrefs.SetString(_define.questTime, lastDailyQuestTime.ToString());

		// Inverted encoding: true becomes 0, false becomes 1, to match the ==0 reads in LoadData.
		PlayerPrefs.SetInt (_define.tutorialKey, 				tutorial? 0:1);
		PlayerPrefs.SetInt (_define.freeCoinsWindowShowedKey,   isAdvWindowShowed? 0:1);
		PlayerPrefs.SetInt (_define.totalSessionCount,			sessionCount);
		PlayerPrefs.SetInt (_define.notificationCounterKey,     notifyCount);

		// The two notification arrays go through DataParser as strings, because PlayerPrefs cannot
		// store arrays.
		PlayerPrefs.SetString (_define.catNotificationKey,    DataParser.WriteInt64Mass(catPushTime));
		PlayerPrefs.SetString (_define.catNotificationIdKey,  DataParser.WriteIntMass  (catPushId));
		PlayerPrefs.SetInt (_define.stockDialogCounterKey,    stockDialogCounter);

		PlayerPrefs.SetInt (_define.pvpFreeBattlesCount, 	gameInfo.pvpFreeBattlesCount);
		// Each timer is written as "lastTimeChecked;currTimerTick", for example "120;45"; LoadData
		// splits on ';' and reads index 0 and index 1, so the order must stay the same.
		PlayerPrefs.SetString (_define.pvpTimerInfo, 		 gameInfo.pvpTimerInfo.lastTimeChecked.ToString() + ";" + gameInfo.pvpTimerInfo.currTimerTick.ToString());
		PlayerPrefs.SetString (_define.lureTimerInfo, 		 gameInfo.lureTimerInfo.lastTimeChecked.ToString() + ";" + gameInfo.lureTimerInfo.currTimerTick.ToString());
		PlayerPrefs.SetInt (_define.pvpCountKey, 			  gameInfo.pvpBattlesCount);

		// Flushes all the values set above in one go.
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Restores what SaveData wrote. It expects InitParams to have run already, so gameInfo exists,
	/// playerBalls is empty and CatParams is filled.
	/// </summary>
	private static void LoadData()
	{
		// A missing key means ads are available.
		if (PlayerPrefs.HasKey(_define.advInitKey))
			availableAd	= PlayerPrefs.GetInt(_define.advInitKey)==1;
		else
			availableAd = true;

		// GetInt returns 0 for a missing key, so a save without these keys starts with the
		// tutorial on and the window flag set.
		tutorial      		    = PlayerPrefs.GetInt(_define.tutorialKey) == 0;
		isAdvWindowShowed       = PlayerPrefs.GetInt (_define.freeCoinsWindowShowedKey) == 0;
		Player player           = Player.Instance;

		// If the cat map is present, the total is recomputed from it instead of being read from
		// totalCatsKey.
		if (PlayerPrefs.HasKey(_define.playerCatsKey))
		{
			player.GetInfo().playerCatsList = DataParser.ReadDictionaryIntInt (PlayerPrefs.GetString(_define.playerCatsKey));
			// The total is the sum of the map's values; for example {3:2, 7:1} gives 3.
			if (player.GetInfo().playerCatsList.Values.Count >= 1)
				player.GetInfo().totalCatsCount = player.GetInfo().playerCatsList.Sum(x => x.Value);
			else
				player.GetInfo().totalCatsCount = 0;
		}
		else
		{
			player.GetInfo().playerCatsList   = new Dictionary<int, int> ();
			player.GetInfo().totalCatsCount   = 0;
		}

		// Without a saved level, the level keeps whatever value the player info already has.
		if (PlayerPrefs.HasKey(_define.levelKey))
			player.GetInfo().level = PlayerPrefs.GetInt(_define.levelKey);

		if (PlayerPrefs.HasKey(_define.sexKey))
			player.GetInfo().sex   = (PlayerSex)PlayerPrefs.GetInt(_define.sexKey);
		else
			player.GetInfo().sex   = PlayerSex.NONE;

		// Money defaults to 0, then is turned back into a string and encoded, as the player info
		// keeps it.
		int money = PlayerPrefs.GetInt (_define.moneyKey, 0);
		player.GetInfo().money = money.ToString().Encode();

		// Without a saved value, the lure count starts at 1 here, not at the 0 that
		// LoadDefaultData uses.
		if (PlayerPrefs.HasKey (_define.lureCountKey))
		{
			int lureCount = PlayerPrefs.GetInt (_define.lureCountKey);
			player.GetInfo().lureCount = lureCount.ToString().Encode();
		}
		else
			player.GetInfo().lureCount = ("1").Encode();

		// Without a saved value, the lucky ticket count starts at 3.
		if (PlayerPrefs.HasKey(_define.ticketCountKey))
		{
			int ticketCount = PlayerPrefs.GetInt (_define.ticketCountKey);
			player.GetInfo().luckyTicketCount   = ticketCount.ToString().Encode();
		} 
		else
			player.GetInfo().luckyTicketCount   = ("3").Encode();

		// Missing ball keys read as 0, and Add needs the map that InitParams left empty; a second
		// Add for the same type would throw.
		int woolBall   = PlayerPrefs.GetInt(_define.woolBallKey);
		int silverBall = PlayerPrefs.GetInt(_define.silverBallKey);
		int goldBall   = PlayerPrefs.GetInt(_define.goldBallKey);
		player.GetInfo().playerBalls.Add(BallType.WOOL,   woolBall.ToString().Encode());
		player.GetInfo().playerBalls.Add(BallType.SILVER, silverBall.ToString().Encode());
		player.GetInfo().playerBalls.Add(BallType.GOLD,   goldBall.ToString().Encode());

		// Read without a HasKey check, so a missing key yields PlayerPrefs' default string.
		player.GetInfo().name  = PlayerPrefs.GetString(_define.playerNameKey);

		// Each saved id is matched against CatParams; First throws if no cat has that id, so saved
		// ids must stay within the ids that LoadCatInfo defines.
		if (PlayerPrefs.HasKey(_define.pvpTeamInfoKey))
		{
			List<int> tmpData = DataParser.ReadIntMass(PlayerPrefs.GetString(_define.pvpTeamInfoKey)).ToList();
			for (int i = 0; i < tmpData.Count; i++)
			{
				// Copies tmpData[i] into the lambda through the loop variable; the query runs at
				// once through First, so each lookup sees the current i.
				player.GetInfo().pvpTeam.Add(CatParams.Where(x => x.id == tmpData[i]).First());
			}
		}

		// The token is replaced only when a saved value exists.
		if (PlayerPrefs.HasKey(_define.tokenKey))
		player.GetInfo().tokenId = PlayerPrefs.GetString(_define.tokenKey);

		if (PlayerPrefs.HasKey(_define.ballsCountKey))
			gameInfo.ballsCount  = PlayerPrefs.GetInt(_define.ballsCountKey);

		if (PlayerPrefs.HasKey(_define.xpKey))
			gameInfo.currentXp   = PlayerPrefs.GetInt(_define.xpKey);

		if (PlayerPrefs.HasKey(_define.nextLevelXpKey))
			gameInfo.nextLevelXp = PlayerPrefs.GetInt(_define.nextLevelXpKey);

		// Times stored as strings are parsed back into longs.
		if (PlayerPrefs.HasKey(_define.lastActiveTime))
			gameInfo.lastTimeActive = Convert.ToInt64(PlayerPrefs.GetString(_define.lastActiveTime));

		if (PlayerPrefs.HasKey(_define.lastTimeKey))
			gameInfo.lastTimePlayed = Convert.ToInt64(PlayerPrefs.GetString(_define.lastTimeKey));

		// Both timers are zeroed first, so a missing key leaves them at 0 and 0.
		gameInfo.lureTimerInfo.lastTimeChecked = 0;
		gameInfo.lureTimerInfo.currTimerTick = 0;
		// The same "lastTimeChecked;currTimerTick" layout that SaveData writes; for "120;45" the
		// values are 120 and 45.
		if (PlayerPrefs.HasKey(_define.lureTimerInfo))
		{
			string[] data = PlayerPrefs.GetString(_define.lureTimerInfo).Split(';');
			gameInfo.lureTimerInfo.lastTimeChecked = Convert.ToInt64(data[0]);
			gameInfo.lureTimerInfo.currTimerTick   = Convert.ToInt64(data[1]);
		}

		// Without saved values, PvP starts at 10 battles and 3 free battles, the same as
		// LoadDefaultData.
		if (PlayerPrefs.HasKey(_define.pvpCountKey))
			gameInfo.pvpBattlesCount  = PlayerPrefs.GetInt (_define.pvpCountKey);
		else
			gameInfo.pvpBattlesCount = 10;

		if (PlayerPrefs.HasKey(_define.pvpFreeBattlesCount))
			gameInfo.pvpFreeBattlesCount  = PlayerPrefs.GetInt (_define.pvpFreeBattlesCount);
		else
			gameInfo.pvpFreeBattlesCount = 3;

		gameInfo.pvpTimerInfo.lastTimeChecked = 0;
		gameInfo.pvpTimerInfo.currTimerTick = 0;
		if (PlayerPrefs.HasKey(_define.pvpTimerInfo))
		{
			string[] data = PlayerPrefs.GetString(_define.pvpTimerInfo).Split(';');
			gameInfo.pvpTimerInfo.lastTimeChecked = Convert.ToInt64(data[0]);
			gameInfo.pvpTimerInfo.currTimerTick   = Convert.ToInt64(data[1]);
		}

		// A missing timer tick or session count reads as 0.
		gameInfo.freeMoneyTick = PlayerPrefs.GetInt(_define.timerTickKey);
		sessionCount		   = PlayerPrefs.GetInt(_define.totalSessionCount);

		if (PlayerPrefs.HasKey(_define.questTime))
			lastDailyQuestTime = Convert.ToInt64(PlayerPrefs.GetString(_define.questTime));

		if (PlayerPrefs.HasKey(_define.notificationCounterKey))
			notifyCount = PlayerPrefs.GetInt(_define.notificationCounterKey);

		// Each array replaces the start value only when its key exists; otherwise the arrays
		// InitParams built stay.
		if (PlayerPrefs.HasKey (_define.catNotificationKey))
			catPushTime = DataParser.ReadInt64Mass(PlayerPrefs.GetString(_define.catNotificationKey));

		if (PlayerPrefs.HasKey (_define.catNotificationIdKey))
			catPushId = DataParser.ReadIntMass(PlayerPrefs.GetString(_define.catNotificationIdKey));

		// The only banner or dialog counter that survives between launches.
		if (PlayerPrefs.HasKey (_define.stockDialogCounterKey))
			stockDialogCounter = PlayerPrefs.GetInt (_define.stockDialogCounterKey);
	}

	/// <summary>
	/// Fills the player and gameInfo for a first run. It replaces playerBalls and the cat map
	/// rather than adding to them, so it does not depend on what InitParams left.
	/// </summary>
	private static void LoadDefaultData()
	{
		availableAd = true;
		// Sets the starting notification arrays, as InitParams also does.
		catPushTime = new long[] { -1, -1, -2 };
		catPushId   = new int[] { -1, -1, -1, -1 };
		notifyCount = 0;
		lastDailyQuestTime = 0;
		sessionCount = 1;
		// A new player starts in the tutorial, which SaveData later writes as 0.
		tutorial = true;

		Player player 	 		   = Player.Instance;
		player.GetInfo().name	   = String.Empty;
		player.GetInfo().sex 	   = PlayerSex.NONE;
		player.GetInfo().level 	   = 1;
		player.GetInfo().money 	   = ("0").Encode();
		player.GetInfo().lureCount = ("0").Encode();
		player.GetInfo().luckyTicketCount   = ("3").Encode();
		// A fresh map with all three ball types, so the direct indexing in SaveData works; a new
		// player gets 30 wool balls.
		player.GetInfo().playerBalls 	    = new Dictionary<BallType, string> ();
		player.GetInfo().playerBalls.Add (BallType.WOOL,   ("30").Encode());
		player.GetInfo().playerBalls.Add (BallType.SILVER, ("0").Encode());
		player.GetInfo().playerBalls.Add (BallType.GOLD,   ("0").Encode());
		player.GetInfo().playerCatsList   = new Dictionary<int, int> ();
		player.GetInfo().totalCatsCount   = 0;

		// Starting gameInfo values; PvP begins with 10 battles, 3 of them free, and both timer
		// fields at 0.
		gameInfo.currentXp        		 = 0;
		gameInfo.lastTimeActive   		 = 0;
		gameInfo.lastTimePlayed   		 = 0;
		gameInfo.freeMoneyTick    		 = 0;
		gameInfo.pvpBattlesCount         = 10;
		gameInfo.pvpFreeBattlesCount     = 3;
		gameInfo.pvpTimerInfo.lastTimeChecked = 0;
		gameInfo.pvpTimerInfo.currTimerTick   = 0;
	}

	/// <summary>
	/// Reports whether the marker key is absent and writes it at once, so later launches are never
	/// first runs again, even if SaveData is never reached.
	/// </summary>
	private static bool IsFirstRun()
	{
		// Only whether the key exists matters; its stored value is never read.
		if (PlayerPrefs.HasKey (_define.firstRunKey))
			return false;

		// Saved straight away, so the marker survives a launch that ends before the next save.
		PlayerPrefs.SetInt (_define.firstRunKey, 0);
		PlayerPrefs.Save ();
		return true;
	}


	//Params
	private static void InitParams()
	{
		// Volume falls back to 1 when it was never saved.
		Sound = PlayerPrefs.GetFloat(_define.soundKey, 1);
		currReward = -1;

		Player player 				= Player.Instance;
		// An empty ball map is needed before LoadData, which adds the three ball types with Add.
		player.GetInfo().playerBalls 	= new Dictionary<BallType, string> ();
		player.GetInfo().lureCount      = ("0").Encode();
		player.GetInfo().energyPotionCount      = ("0").Encode();

		player.GetInfo().playerBalls 	= new Dictionary<BallType, string> ();
		player.GetInfo().lureCount      = ("0").Encode();
		player.GetInfo().energyPotionCount      = ("0").Encode();

		// A new GameInfo every launch; the loaders then overwrite the fields they know about.
		gameInfo 					= new GameInfo ();

		gameInfo.currentCatId    			 = 1;
		gameInfo.currentSelectedCatId   	 = 1;
		gameInfo.currentBall     			 = BallType.WOOL;
		gameInfo.spawnedItemsList 			 = new Dictionary<Vector2, List<SpawnItemInfo>> ();
		gameInfo.playerPos        			 = Vector2.zero;
		gameInfo.energyValue	  			 = 0;
		gameInfo.lastTimeEnergyChecked 		 = 0;
		gameInfo.pvpFreeBattlesCount		 = 0;
		gameInfo.pvpBattlesCount		     = 0;
	    // Both timers need objects before the loaders set lastTimeChecked and currTimerTick on
	    // them.
	    gameInfo.pvpTimerInfo				 = new TimerInfo();
		gameInfo.lureTimerInfo               = new TimerInfo();
		gameWinBannerCounter 				 = 0;
		playerMenuBannerCounter 			 = 0;

		mapBannerCounter					 = 0;
		stockDialogCounter                   = 0;
		notifyCount                          = 0;

		levelUp 							 = false;
		playing 							 = false;
		isAdvWindowShowed                    = false;
		wheelOfFortuneGameCount              = 0;

		// CatParams and BallParams are built here, before the loaders run, because LoadData
		// resolves saved PvP team ids against CatParams.
		LoadCatInfo ();
		LoadBallInfo ();

		// Delays in seconds: COMMON 12 * 3600 = 43200, RARE 86400, EPIC 2 * 24 * 3600 = 172800.
		// There is no LEGENDARY key.
		catPushTimeValues.Add (Rarity.COMMON, 12 * 3600);
		catPushTimeValues.Add (Rarity.RARE,   24 * 3600);
		catPushTimeValues.Add (Rarity.EPIC, 2 * 24 * 3600);
		notifyRepeatTime = 12 * 3600;
		// The starting notification arrays; LoadData replaces them only if saved strings exist.
		catPushTime = new long[] {-1, -1, -2};
		catPushId   = new int[]  {-1, -1, -1, -1};

		// Store catalogue entries; each key is a _define id, and PurchasesId and ShopItemImages
		// refer to these same ids.
		PurchaseItemInfo.Add (_define.oneSimpleBallId,
			new BallPurchaseInfo (CostType.COINS, PurchaseType.BALL, BallType.WOOL, 10, 1));
		PurchaseItemInfo.Add (_define.tenSimpleBallId,
			new BallPurchaseInfo (CostType.COINS, PurchaseType.BALL, BallType.WOOL, 90, 10));
		PurchaseItemInfo.Add (_define.fiftySimpleBallId,
			new BallPurchaseInfo (CostType.COINS, PurchaseType.BALL, BallType.WOOL, 400, 50));

		PurchaseItemInfo.Add (_define.oneSilverBallId,
			new BallPurchaseInfo (CostType.COINS, PurchaseType.BALL, BallType.SILVER, 50, 1));
		PurchaseItemInfo.Add (_define.tenSilverBallId,
			new BallPurchaseInfo (CostType.COINS, PurchaseType.BALL, BallType.SILVER, 450, 10));
		PurchaseItemInfo.Add (_define.fiftySilverBallId,
			new BallPurchaseInfo (CostType.COINS, PurchaseType.BALL, BallType.SILVER, 2000, 50));

		PurchaseItemInfo.Add (_define.oneGoldenBallId,
			new BallPurchaseInfo (CostType.COINS, PurchaseType.BALL, BallType.GOLD, 1000, 1));
		// Entries paid in real money carry 0 in the slot where coin-priced entries carry a number.
		PurchaseItemInfo.Add (_define.tenGoldenBallId,
			new BallPurchaseInfo (CostType.MONEY, PurchaseType.BALL, BallType.GOLD, 0, 	5));
		PurchaseItemInfo.Add (_define.fiftyGoldenBallId,
			new BallPurchaseInfo (CostType.MONEY, PurchaseType.BALL, BallType.GOLD, 0, 25));

		PurchaseItemInfo.Add (_define.smallCoinsPackId,
			new MoneyPurchaseInfo  (CostType.MONEY, 	  PurchaseType.COINS, 0, 500));
		PurchaseItemInfo.Add (_define.middleCoinsPackId,
			new MoneyPurchaseInfo  (CostType.MONEY, 	  PurchaseType.COINS, 0, 2000));
		PurchaseItemInfo.Add (_define.largeCoinsPackId,
			new MoneyPurchaseInfo  (CostType.MONEY, 	  PurchaseType.COINS, 0, 10000));

		// The same item can appear twice under different ids with different cost types:
		// lureOneId_free is priced in coins, while lureOneId is priced in money.
		PurchaseItemInfo.Add (_define.lureOneId_free,
			new CountableItemPurchaseInfo (CostType.COINS, PurchaseType.LURE, 2000, 1));
		PurchaseItemInfo.Add (_define.lureOneId,
			new CountableItemPurchaseInfo (CostType.MONEY, PurchaseType.LURE, 0, 1));
		PurchaseItemInfo.Add (_define.lureTenId,
			new CountableItemPurchaseInfo (CostType.MONEY, PurchaseType.LURE, 0, 10));
		PurchaseItemInfo.Add (_define.lureFiftyId,
			new CountableItemPurchaseInfo (CostType.MONEY, PurchaseType.LURE, 0, 50));
		
		PurchaseItemInfo.Add (_define.ticketSmallId,
			new CountableItemPurchaseInfo (CostType.MONEY, PurchaseType.TICKET, 0, 5));
		PurchaseItemInfo.Add (_define.ticketMiddlelId,
			new CountableItemPurchaseInfo (CostType.MONEY, PurchaseType.TICKET, 0, 30));
		PurchaseItemInfo.Add (_define.ticketBigId,
			new CountableItemPurchaseInfo (CostType.MONEY, PurchaseType.TICKET, 0, 100));
		
		// Each bundle is one money-priced entry that wraps a list of inner entries with
		// CostType.NONE: coins, gold balls and lures.
		PurchaseItemInfo.Add (_define.bundleBeginId,
			new BundleItemPurchaseInfo (CostType.MONEY, PurchaseType.BUNDLE, new List<PurchaseInfo> () {
				new MoneyPurchaseInfo (CostType.NONE, PurchaseType.COINS, 0,  500),
				new BallPurchaseInfo  (CostType.NONE, PurchaseType.BALL, BallType.GOLD, 0, 5),
				new CountableItemPurchaseInfo (CostType.NONE, PurchaseType.LURE, 0, 2)
			}));
		PurchaseItemInfo.Add (_define.bundleSmallId,
			new BundleItemPurchaseInfo (CostType.MONEY, PurchaseType.BUNDLE, new List<PurchaseInfo> () {
				new MoneyPurchaseInfo (CostType.NONE, PurchaseType.COINS, 0,  1000),
				new BallPurchaseInfo  (CostType.NONE, PurchaseType.BALL, BallType.GOLD, 0, 10),
				new CountableItemPurchaseInfo (CostType.NONE, PurchaseType.LURE, 0, 5)
			}));
		PurchaseItemInfo.Add (_define.bundleMiddleId,
			new BundleItemPurchaseInfo (CostType.MONEY, PurchaseType.BUNDLE, new List<PurchaseInfo> () {
				new MoneyPurchaseInfo (CostType.NONE, PurchaseType.COINS, 0,  5000),
				new BallPurchaseInfo  (CostType.NONE, PurchaseType.BALL, BallType.GOLD, 0, 20),
				new CountableItemPurchaseInfo (CostType.NONE, PurchaseType.LURE, 0, 10)
			}));
		PurchaseItemInfo.Add (_define.bundleLargeId,
			new BundleItemPurchaseInfo (CostType.MONEY, PurchaseType.BUNDLE, new List<PurchaseInfo> () {
				new MoneyPurchaseInfo (CostType.NONE, PurchaseType.COINS, 0,  20000),
				new BallPurchaseInfo  (CostType.NONE, PurchaseType.BALL, BallType.GOLD, 0, 50),
				new CountableItemPurchaseInfo (CostType.NONE, PurchaseType.LURE, 0, 50)
			}));
		// These actions are lambdas, so AdManager, AdCernel and ShopController are only called
		// when a purchase runs them, not while the table is built.
		PurchaseItemInfo.Add(_define.noAdsId, 
			new ActionPurchaseInfo(CostType.MONEY, PurchaseType.ACTION, 0, () => { AdManager.GetInstance().TurnOffAdv(); }));
		// Free coins cost an action rather than coins or money: the lambda shows a rewarded video
		// and passes ShopController's GetFreeCoins as the callback.
		PurchaseItemInfo.Add(_define.freeCoinsId, 
			new ActionPurchaseInfo(CostType.ACTION, PurchaseType.ACTION, 0, () => { AdCernel.GetInstance().ShowVideo(AdType.REWARDED_VIDEO, ShopController.GetInstance().GetFreeCoins, null, null); }));
		
		// Keys 1 to 6; the counts shrink as the key rises, for example key 1 has 2 cats, 3 balls
		// and 8 coins, while key 6 has 1, 1 and 4.
		MapItemsBalanceInfo.Add (1, new MapItemInfo () { cats = 2, balls = 3, coins = 8 });
		MapItemsBalanceInfo.Add (2, new MapItemInfo () { cats = 2, balls = 3, coins = 8 });
		MapItemsBalanceInfo.Add (3, new MapItemInfo () { cats = 2, balls = 2, coins = 7 });
		MapItemsBalanceInfo.Add (4, new MapItemInfo () { cats = 2, balls = 2, coins = 6 });
		MapItemsBalanceInfo.Add (5, new MapItemInfo () { cats = 1, balls = 1, coins = 5 });
		MapItemsBalanceInfo.Add (6, new MapItemInfo () { cats = 1, balls = 1, coins = 4 });

		// SimpleAchive entries track a single PlayerAction against a target count, for example id
		// 3 is SPEND_BALL with 30 and a reward of 30 wool balls.
		AchieveStore.Add (new SimpleAchive  (1,  AchieveTimeDelay.BASE, 0, PlayerAction.SPEND_GOLDEN_BALL, 1, new AchieveReward { typeOfBall = BallType.WOOL, ballsCount = 50 }, false));
		AchieveStore.Add (new SimpleAchive  (2,  AchieveTimeDelay.BASE, 0, PlayerAction.SPEND_SILVER_BALL, 1, new AchieveReward { typeOfBall = BallType.WOOL, ballsCount = 10 }, false));
		AchieveStore.Add (new SimpleAchive  (3,  AchieveTimeDelay.BASE, 0, PlayerAction.SPEND_BALL, 30,   new AchieveReward { typeOfBall = BallType.WOOL, ballsCount = 30 }, false));
		AchieveStore.Add (new SimpleAchive  (4,  AchieveTimeDelay.BASE, 0, PlayerAction.SPEND_BALL, 500, new AchieveReward { typeOfBall = BallType.SILVER, ballsCount = 10 }, false));
		AchieveStore.Add (new SimpleAchive  (5,  AchieveTimeDelay.BASE, 0, PlayerAction.SPEND_BALL, 2000, new AchieveReward { typeOfBall = BallType.GOLD,ballsCount = 5 }, false));
		AchieveStore.Add (new SimpleAchive  (6,  AchieveTimeDelay.BASE, 0, PlayerAction.CATCH_CAT, 1, new AchieveReward{ typeOfBall = BallType.WOOL, ballsCount = 5 }, false));
		AchieveStore.Add (new SimpleAchive  (7,  AchieveTimeDelay.BASE, 0, PlayerAction.CATCH_CAT, 40, new AchieveReward{ typeOfBall = BallType.SILVER, ballsCount = 5 }, false));
		AchieveStore.Add (new SimpleAchive  (8,  AchieveTimeDelay.BASE, 0, PlayerAction.CATCH_CAT, 200,   new AchieveReward{ typeOfBall = BallType.GOLD, ballsCount = 5 }, false));
		// ComplexAchive entries carry one map of starting counts at 0 and one map of targets
		// across several actions; id 10, for example, needs 1 CATCH_CAT and 10 CATCH_ATTEMPT.
		AchieveStore.Add (new ComplexAchive (9,  AchieveTimeDelay.BASE,    0, new Dictionary<PlayerAction, int>{{PlayerAction.CATCH_CAT, 0}, 	  {PlayerAction.CATCH_ATTEMPT, 0}}, new Dictionary<PlayerAction, int>{{PlayerAction.CATCH_CAT, 1},   {PlayerAction.CATCH_ATTEMPT, 1}},  1, new AchieveReward{ typeOfBall = BallType.WOOL, ballsCount = 10 }, false));
		AchieveStore.Add (new ComplexAchive (10,  AchieveTimeDelay.BASE,    0, new Dictionary<PlayerAction, int>{{PlayerAction.CATCH_CAT, 0}, 	  {PlayerAction.CATCH_ATTEMPT, 0}}, new Dictionary<PlayerAction, int>{{PlayerAction.CATCH_CAT, 1},   {PlayerAction.CATCH_ATTEMPT, 10}}, 1, new AchieveReward{ typeOfBall = BallType.SILVER, ballsCount = 1 }, false) );
		// The only achievement built with AchieveTimeDelay.TIME, with 12 * 3600 = 43200 seconds.
		AchieveStore.Add (new SimpleAchive  (11,  AchieveTimeDelay.TIME, 12 * 3600, PlayerAction.CATCH_CAT, 50,   new AchieveReward{ typeOfBall = BallType.GOLD, ballsCount = 5 }, false));

		// Four daily quests, each rewarding 3 silver balls; the ids match keys 1 to 4 of
		// DailyQuestImage.
		QuestStore.Add (new DailyQuestInfo
			{ id = 1,act = PlayerAction.SPEND_BALL,    necessCount = 50, reward = new DailyQuestReward { rewardCount = 3, rewardType = BallType.SILVER } });
		QuestStore.Add (new DailyQuestInfo
			{ id = 2,act = PlayerAction.FIND_BALL,     necessCount = 10, reward = new DailyQuestReward { rewardCount = 3, rewardType = BallType.SILVER } });
		QuestStore.Add (new DailyQuestInfo
			{ id = 3,act = PlayerAction.FIND_MONEY,    necessCount = 10, reward = new DailyQuestReward { rewardCount = 3, rewardType = BallType.SILVER } });
		QuestStore.Add (new DailyQuestInfo
			{ id = 4,act = PlayerAction.CATCH_CAT,     necessCount = 10, reward = new DailyQuestReward { rewardCount = 3, rewardType = BallType.SILVER } });

		// Prize keys match the wheel images: 1 to 3 are wool balls using "ball1", 4 is silver
		// using "ball2", and 5 is gold using "ball3".
		FortunePrizes.Add (1, new BallRewardInfo(PurchaseType.BALL,   BallType.WOOL,   1));
		FortunePrizes.Add (2, new BallRewardInfo(PurchaseType.BALL,   BallType.WOOL,   5));
		FortunePrizes.Add (3, new BallRewardInfo(PurchaseType.BALL,   BallType.WOOL,   10));
		FortunePrizes.Add (4, new BallRewardInfo(PurchaseType.BALL,   BallType.SILVER, 1));
		FortunePrizes.Add (5, new BallRewardInfo(PurchaseType.BALL,   BallType.GOLD,   1));
		// Keys 6 to 10 are tickets, a lure, and coins in amounts of 10, 50 and 100; keys 8 to 10
		// all share the "coins" images.
		FortunePrizes.Add (6, new CountableItemRewardInfo(PurchaseType.TICKET, 		   1));
		FortunePrizes.Add (7, new CountableItemRewardInfo(PurchaseType.LURE,   		   1));
		FortunePrizes.Add (8, new CountableItemRewardInfo(PurchaseType.COINS,  		   10));
		FortunePrizes.Add (9, new CountableItemRewardInfo(PurchaseType.COINS,  		   50));
		FortunePrizes.Add (10, new CountableItemRewardInfo(PurchaseType.COINS,  		   100));
	}

	/// <summary>
	/// Marks each cat as available or not from the player's level; public, so it can run again
	/// after a level change.
	/// </summary>
	public static void CheckOutCatInfo()
	{
		for (int i = 0; i < CatParams.Count; i++) 
		{
			CatInfo catInfo = CatParams [i];
			// UNIQUE cats are skipped and keep whatever available value they already had.
			if (catInfo.rarity != Rarity.UNIQUE)
			{
				// For example, a player at level 1 opens every cat defined here, because all of
				// them have levelOpen 1.
				catInfo.available = Player.Instance.GetInfo ().level >= catInfo.levelOpen;
				// The changed copy is written back into the list, so the new flag is stored in
				// CatParams itself.
				CatParams [i] = catInfo;
			}
		}
	}

	/// <summary>
	/// Twenty cats with ids 1 to 20: 1 to 5 COMMON, 6 to 10 RARE, 11 to 15 EPIC and 16 to 20
	/// LEGENDARY. These ids must match the 1 to 20 image loop in LoadImage.
	/// </summary>
	private static void LoadCatInfo()
	{
		// Every entry starts with available set to true; CheckOutCatInfo then sets the flag from
		// the player's level.
		CatParams.Add (new CatInfo { id = 1,  available = true, agility = 1, catchTime = 36, catchCircle = 1.37f, rarity = Rarity.COMMON,    levelOpen = 1, xp = 33,  strength = 14 });
		CatParams.Add (new CatInfo { id = 2,  available = true, agility = 2, catchTime = 43, catchCircle = 1.44f, rarity = Rarity.COMMON,    levelOpen = 1, xp = 24,  strength = 23 });
		CatParams.Add (new CatInfo { id = 3,  available = true, agility = 1, catchTime = 35, catchCircle = 1.40f, rarity = Rarity.COMMON,   levelOpen = 1, xp = 34,  strength = 35 });
		CatParams.Add (new CatInfo { id = 4,  available = true, agility = 2, catchTime = 43, catchCircle = 1.54f, rarity = Rarity.COMMON,   levelOpen = 1, xp = 19,  strength = 19 });
		CatParams.Add (new CatInfo { id = 5,  available = true, agility = 1, catchTime = 41, catchCircle = 1.40f, rarity = Rarity.COMMON,   levelOpen = 1, xp = 25,  strength = 24 });
		CatParams.Add (new CatInfo { id = 6,  available = true, agility = 2, catchTime = 32, catchCircle = 1.37f, rarity = Rarity.RARE,      levelOpen = 1, xp = 42,  strength = 42 });
		CatParams.Add (new CatInfo { id = 7,  available = true, agility = 3, catchTime = 30, catchCircle = 1.30f, rarity = Rarity.RARE,    levelOpen = 1, xp = 66,  strength = 68 });
		CatParams.Add (new CatInfo { id = 8,  available = true, agility = 2, catchTime = 25, catchCircle = 1.17f, rarity = Rarity.RARE,      levelOpen = 1, xp = 63,  strength = 65 });
		CatParams.Add (new CatInfo { id = 9,  available = true, agility = 3, catchTime = 20, catchCircle = 1.30f, rarity = Rarity.RARE,       levelOpen = 1, xp = 44,  strength = 45 });
		CatParams.Add (new CatInfo { id = 10, available = true, agility = 3, catchTime = 18, catchCircle = 1.20f, rarity = Rarity.RARE,       levelOpen = 1, xp = 66,  strength = 69 });
		CatParams.Add (new CatInfo { id = 11, available = true, agility = 4, catchTime = 18, catchCircle = 1.17f, rarity = Rarity.EPIC,       levelOpen = 1, xp = 60,  strength = 61 });
		CatParams.Add (new CatInfo { id = 12, available = true, agility = 5, catchTime = 18, catchCircle = 1.10f, rarity = Rarity.EPIC,     levelOpen = 1, xp = 64,  strength = 66 });
		CatParams.Add (new CatInfo { id = 13, available = true, agility = 6, catchTime = 16, catchCircle = 1.17f, rarity = Rarity.EPIC,        levelOpen = 1, xp = 56,  strength = 59 });
		CatParams.Add (new CatInfo { id = 14, available = true, agility = 7, catchTime = 16, catchCircle = 1.27f, rarity = Rarity.EPIC,       levelOpen = 1, xp = 78,  strength = 78 });
		CatParams.Add (new CatInfo { id = 15, available = true, agility = 8, catchTime = 16, catchCircle = 0.97f, rarity = Rarity.EPIC,       levelOpen = 1, xp = 83,  strength = 92 });
		CatParams.Add (new CatInfo { id = 16, available = true, agility = 10, catchTime = 14, catchCircle = 1.20f, rarity = Rarity.LEGENDARY, levelOpen = 1, xp = 84,  strength = 94 });
		CatParams.Add (new CatInfo { id = 17, available = true, agility = 12, catchTime = 14,  catchCircle = 1.24f, rarity = Rarity.LEGENDARY,levelOpen = 1, xp = 101,  strength = 110 });
		CatParams.Add (new CatInfo { id = 18, available = true, agility = 14, catchTime = 12, catchCircle = 1.17f, rarity = Rarity.LEGENDARY, levelOpen = 1, xp = 101,  strength = 115 });
		CatParams.Add (new CatInfo { id = 19, available = true, agility = 16, catchTime = 12, catchCircle = 1.10f, rarity = Rarity.LEGENDARY, levelOpen = 1, xp = 110,  strength = 125 });
		CatParams.Add (new CatInfo { id = 20, available = true, agility = 18, catchTime = 10, catchCircle = 0.9f, rarity = Rarity.LEGENDARY, levelOpen = 1, xp = 142,  strength = 160 });
	}

	/// <summary>
	/// Wool has the smallest catchRadius at 1.2 and is the only type with isEscapeAble set to true;
	/// silver is 2.8 and gold is 7.0.
	/// </summary>
	private static void LoadBallInfo()
	{
		BallParams.Add (BallType.WOOL,   new BallInfo { ballType = BallType.WOOL,   catchRadius = 1.2f, isEscapeAble = true });
		BallParams.Add (BallType.SILVER, new BallInfo { ballType = BallType.SILVER, catchRadius = 2.8f, isEscapeAble = false });
		BallParams.Add (BallType.GOLD,   new BallInfo { ballType = BallType.GOLD,   catchRadius = 7.0f, isEscapeAble = false });
	}


	//Res
	private static void LoadResoures()
	{
		// Prefabs, materials, audio and then images, each into its own dictionary.
		LoadPrefab ();
		LoadMaterial ();
		LoadAudio ();
		LoadImage ();
	}

	/// <summary>
	/// Resources.Load paths are relative to a Resources folder and have no file extension.
	/// </summary>
	private static void LoadAudio()
	{
		Audio.Add ("click", Resources.Load<AudioClip> ("Audio/button"));
		Audio.Add ("christ_music", Resources.Load<AudioClip>("Audio/christ_music"));
	}
		
	/// <summary>
	/// Loads sprite sheets and picks single sprites by name. Each Where(...).First() throws if a
	/// named sprite is missing, so renaming a sprite breaks startup.
	/// </summary>
	private static void LoadImage()
	{
		// Base names of the three cat sheets; each sprite in a sheet is named as the base, an
		// underscore, and an index.
		string cats_name       = "fairy_pack_1", cats_store_name = "fairy_store_pack_1", cats_store_empty_name = "fairy_store_empty_pack_1";
		Sprite[] cats_store_sprites   = Resources.LoadAll<Sprite>("Images/Art/cats/" + cats_store_name);
		Sprite[] cats_sprites         = Resources.LoadAll<Sprite>("Images/Art/cats/" + cats_name);
		Sprite[] cats_empty_sprites   = Resources.LoadAll<Sprite>("Images/Art/cats/" + cats_store_empty_name);

		// Runs i from 1 to 20, the same ids as CatParams; for example i = 7 picks "fairy_pack_1_7"
		// and "fairy_store_pack_1_7".
		for(int i = 1; i < 21; i++)
		{
			// The lambda reads i during this loop pass, because First runs the query before i
			// changes.
			CatImages.Add							 (i, cats_sprites.Where(x => x.name == cats_name + "_" + i.ToString()).First());
			CatCollectionImages.Add 				 (i, cats_store_sprites.Where(x => x.name == cats_store_name + "_" + i.ToString()).First());
		}
		// The empty collection images use the same name pattern, written out one by one for
		// indexes 1 to 20.
		CatCollectionEmptyImages.Add (1, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_1").First());
		CatCollectionEmptyImages.Add (2, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_2").First());
		CatCollectionEmptyImages.Add (3, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_3").First());
		CatCollectionEmptyImages.Add (4, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_4").First());
		CatCollectionEmptyImages.Add (5, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_5").First());
		CatCollectionEmptyImages.Add (6, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_6").First());
		CatCollectionEmptyImages.Add (7, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_7").First());
		CatCollectionEmptyImages.Add (8, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_8").First());
		CatCollectionEmptyImages.Add (9, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_9").First());
		CatCollectionEmptyImages.Add (10, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_10").First());
		CatCollectionEmptyImages.Add (11, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_11").First());
		CatCollectionEmptyImages.Add (12, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_12").First());
		CatCollectionEmptyImages.Add (13, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_13").First());
		CatCollectionEmptyImages.Add (14, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_14").First());
		CatCollectionEmptyImages.Add (15, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_15").First());
		CatCollectionEmptyImages.Add (16, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_16").First());
		CatCollectionEmptyImages.Add (17, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_17").First());
		CatCollectionEmptyImages.Add (18, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_18").First());
		CatCollectionEmptyImages.Add (19, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_19").First());
		CatCollectionEmptyImages.Add (20, cats_empty_sprites.Where(x => x.name == "fairy_store_empty_pack_1_20").First());
		// Key -1 sits outside the cat ids, so it never clashes with a real cat.
		CatImages.Add (-1, Resources.Load<Sprite>("Images/ui/ball_with_cat"));

		// Fifteen achievement images from one sheet, keyed 1 to 15 like AchieveColors.
		Sprite[] achieve_sprites = Resources.LoadAll<Sprite>("Images/Art/achievs/achievs_1");
		AchievementImages.Add (1, achieve_sprites.Where(x => x.name == "achievs_1_1").First());
		AchievementImages.Add (2, achieve_sprites.Where(x => x.name == "achievs_1_2").First());
		AchievementImages.Add (3, achieve_sprites.Where(x => x.name == "achievs_1_3").First());
		AchievementImages.Add (4, achieve_sprites.Where(x => x.name == "achievs_1_4").First());
		AchievementImages.Add (5, achieve_sprites.Where(x => x.name == "achievs_1_5").First());
		AchievementImages.Add (6, achieve_sprites.Where(x => x.name == "achievs_1_6").First());
		AchievementImages.Add (7, achieve_sprites.Where(x => x.name == "achievs_1_7").First());
		AchievementImages.Add (8, achieve_sprites.Where(x => x.name == "achievs_1_8").First());
		AchievementImages.Add (9, achieve_sprites.Where(x => x.name == "achievs_1_9").First());
		AchievementImages.Add (10, achieve_sprites.Where(x => x.name == "achievs_1_10").First());
		AchievementImages.Add (11, achieve_sprites.Where(x => x.name == "achievs_1_11").First());
		AchievementImages.Add (12, achieve_sprites.Where(x => x.name == "achievs_1_12").First());
		AchievementImages.Add (13, achieve_sprites.Where(x => x.name == "achievs_1_13").First());
		AchievementImages.Add (14, achieve_sprites.Where(x => x.name == "achievs_1_14").First());
		AchievementImages.Add (15, achieve_sprites.Where(x => x.name == "achievs_1_15").First());

		// The same ball sprites are also used for the one-ball shop items and for the ballTag
		// entry in UIImages.
		BallImages.Add (BallType.WOOL, Resources.Load<Sprite>("Images/shop/ball1_1"));
		BallImages.Add (BallType.SILVER, Resources.Load<Sprite>("Images/shop/ball2_1"));
		BallImages.Add (BallType.GOLD, Resources.Load<Sprite>("Images/shop/ball3_1"));

		// Five quest icons, one more than QuestStore defines.
		DailyQuestImage.Add (1, Resources.Load<Sprite> ("Images/daily/icon_1"));
		DailyQuestImage.Add (2, Resources.Load<Sprite> ("Images/daily/icon_2"));
		DailyQuestImage.Add (3, Resources.Load<Sprite> ("Images/daily/icon_3"));
		DailyQuestImage.Add (4, Resources.Load<Sprite> ("Images/daily/icon_4"));
		DailyQuestImage.Add (5, Resources.Load<Sprite> ("Images/daily/icon_5"));

		// UI sprites keyed partly by _define tags and partly by plain strings.
		UIImages.Add (_define.wonGameImage,  Resources.Load<Sprite>("Images/ui/tag_win"));
		UIImages.Add (_define.lostGameImage, Resources.Load<Sprite>("Images/ui/tag_lose"));
		UIImages.Add (_define.ballTag, 	  	 Resources.Load<Sprite>("Images/shop/ball1_1"));
		UIImages.Add (_define.moneyTag, 	 Resources.Load<Sprite>("Images/map/coin"));
		UIImages.Add (_define.lureTag, 	     Resources.Load<Sprite>("Images/map/food"));
		UIImages.Add ("free_btn_light", 	 Resources.Load<Sprite>("Images/shop/b_free_coins"));
		UIImages.Add ("free_btn_dark", 	     Resources.Load<Sprite>("Images/shop/b_free_coins_inactive"));
		UIImages.Add ("free_coin_light", 	 Resources.Load<Sprite>("Images/shop/free_coin_icon"));
		UIImages.Add ("free_coin_dark", 	 Resources.Load<Sprite>("Images/shop/free_coin_icon_inactive"));
		UIImages.Add ("free_field_light", 	 Resources.Load<Sprite>("Images/ui/b_free_coins"));
		UIImages.Add ("free_field_dark", 	 Resources.Load<Sprite>("Images/ui/b_free_coins_inactive"));
		UIImages.Add ("add_battle_cat", 	 Resources.Load<Sprite>("Images/pvp/b_add_fighter"));
		UIImages.Add ("add_enemy_cat", 	     Resources.Load<Sprite>("Images/pvp/b_add_enemy"));
		// Keyed by the enum's name, for example "MALE", because this dictionary uses string keys.
		UIImages.Add (PlayerSex.MALE.ToString(), Resources.Load<Sprite>("Images/player_choose/icon_pers1"));
		UIImages.Add (PlayerSex.FEMALE.ToString(), Resources.Load<Sprite> ("Images/player_choose/icon_pers2"));

		// NONE falls back to the plain map location icon.
		PlayerIconImages.Add (PlayerSex.NONE, Resources.Load<Sprite> ("Images/map/location_user"));
		PlayerIconImages.Add (PlayerSex.MALE, Resources.Load<Sprite> ("Images/player_choose/icon_pers1"));
		PlayerIconImages.Add (PlayerSex.FEMALE, Resources.Load<Sprite> ("Images/player_choose/icon_pers2"));

		// Key 0 is the "unknown" picture; keys 1 to 10 follow FortunePrizes, so several prizes
		// share one picture.
		WheelItemImages.Add (0, Resources.Load<Sprite> ("Images/fortune_wheel/unknown"));
		WheelItemImages.Add (1, Resources.Load<Sprite> ("Images/fortune_wheel/ball1"));
		WheelItemImages.Add (2, Resources.Load<Sprite> ("Images/fortune_wheel/ball1"));
		WheelItemImages.Add (3, Resources.Load<Sprite> ("Images/fortune_wheel/ball1"));
		WheelItemImages.Add (4, Resources.Load<Sprite> ("Images/fortune_wheel/ball2"));
		WheelItemImages.Add (5, Resources.Load<Sprite> ("Images/fortune_wheel/ball3"));
		WheelItemImages.Add (6, Resources.Load<Sprite> ("Images/fortune_wheel/tickets"));
		WheelItemImages.Add (7, Resources.Load<Sprite> ("Images/fortune_wheel/food"));
		WheelItemImages.Add (8, Resources.Load<Sprite> ("Images/fortune_wheel/coins"));
		WheelItemImages.Add (9, Resources.Load<Sprite> ("Images/fortune_wheel/coins"));
		WheelItemImages.Add (10, Resources.Load<Sprite> ("Images/fortune_wheel/coins"));

		// Popup versions follow the same keys and sharing as WheelItemImages.
		PopupPrizeItemImages.Add (0, Resources.Load<Sprite> ("Images/fortune_wheel/unknown"));
		PopupPrizeItemImages.Add (1, Resources.Load<Sprite> ("Images/fortune_wheel/popup_ball1"));
		PopupPrizeItemImages.Add (2, Resources.Load<Sprite> ("Images/fortune_wheel/popup_ball1"));
		PopupPrizeItemImages.Add (3, Resources.Load<Sprite> ("Images/fortune_wheel/popup_ball1"));
		PopupPrizeItemImages.Add (4, Resources.Load<Sprite> ("Images/fortune_wheel/popup_ball2"));
		PopupPrizeItemImages.Add (5, Resources.Load<Sprite> ("Images/fortune_wheel/popup_ball3"));
		PopupPrizeItemImages.Add (6, Resources.Load<Sprite> ("Images/fortune_wheel/popup_tickets"));
		PopupPrizeItemImages.Add (7, Resources.Load<Sprite> ("Images/fortune_wheel/popup_food"));
		PopupPrizeItemImages.Add (8, Resources.Load<Sprite> ("Images/fortune_wheel/popup_coins"));
		PopupPrizeItemImages.Add (9, Resources.Load<Sprite> ("Images/fortune_wheel/popup_coins"));
		PopupPrizeItemImages.Add (10, Resources.Load<Sprite> ("Images/fortune_wheel/popup_coins"));

		// Keyed by the same _define ids as PurchaseItemInfo; freeCoinsId and noAdsId get no image
		// here.
		ShopItemImages.Add (_define.oneSimpleBallId,  Resources.Load<Sprite> ("Images/shop/ball1_1"));
		ShopItemImages.Add (_define.tenSimpleBallId,  Resources.Load<Sprite> ("Images/shop/ball1_10"));
		ShopItemImages.Add (_define.fiftySimpleBallId,  Resources.Load<Sprite> ("Images/shop/ball1_50"));
		ShopItemImages.Add (_define.oneSilverBallId,  Resources.Load<Sprite> ("Images/shop/ball2_1"));
		ShopItemImages.Add (_define.tenSilverBallId,  Resources.Load<Sprite> ("Images/shop/ball2_10"));
		ShopItemImages.Add (_define.fiftySilverBallId,  Resources.Load<Sprite> ("Images/shop/ball2_50"));
		ShopItemImages.Add (_define.oneGoldenBallId,  Resources.Load<Sprite> ("Images/shop/ball3_1"));
		ShopItemImages.Add (_define.tenGoldenBallId,  Resources.Load<Sprite> ("Images/shop/ball3_10"));
		ShopItemImages.Add (_define.fiftyGoldenBallId,  Resources.Load<Sprite> ("Images/shop/ball3_50"));
		ShopItemImages.Add (_define.smallCoinsPackId,  Resources.Load<Sprite> ("Images/shop/shop_category_coins1"));
		ShopItemImages.Add (_define.middleCoinsPackId,  Resources.Load<Sprite> ("Images/shop/shop_category_coins2"));
		ShopItemImages.Add (_define.largeCoinsPackId,  Resources.Load<Sprite> ("Images/shop/shop_category_coins3"));
		ShopItemImages.Add (_define.ticketSmallId,  Resources.Load<Sprite> ("Images/shop/shop_category_ticket1"));
		ShopItemImages.Add (_define.ticketMiddlelId,  Resources.Load<Sprite> ("Images/shop/shop_category_ticket2"));
		ShopItemImages.Add (_define.ticketBigId,  Resources.Load<Sprite> ("Images/shop/shop_category_ticket3"));
		ShopItemImages.Add (_define.lureOneId,  Resources.Load<Sprite> ("Images/shop/shop_category_food1"));
		// The free lure entry reuses the picture of the paid single lure.
		ShopItemImages.Add (_define.lureOneId_free, 	  Resources.Load<Sprite> ("Images/shop/shop_category_food1"));
		ShopItemImages.Add (_define.lureTenId,  Resources.Load<Sprite> ("Images/shop/shop_category_food2"));
		ShopItemImages.Add (_define.lureFiftyId,  Resources.Load<Sprite> ("Images/shop/shop_category_food3"));
		ShopItemImages.Add (_define.bundleBeginId,  Resources.Load<Sprite> ("Images/shop/shop_category_pack1"));
		ShopItemImages.Add (_define.bundleSmallId,  Resources.Load<Sprite> ("Images/shop/shop_category_pack2"));
		ShopItemImages.Add (_define.bundleMiddleId,  Resources.Load<Sprite> ("Images/shop/shop_category_pack3"));
		ShopItemImages.Add (_define.bundleLargeId,  Resources.Load<Sprite> ("Images/shop/shop_category_pack4"));
	}
		
	/// <summary>
	/// Prefabs keyed by the _define tags.
	/// </summary>
	private static void LoadPrefab()
	{
		Prefab.Add (_define.catTag,	    Resources.Load<GameObject>("Prefab/CatPrefab"));
		Prefab.Add (_define.ballTag,    Resources.Load<GameObject>("Prefab/BallPrefab"));
		Prefab.Add (_define.moneyTag,   Resources.Load<GameObject>("Prefab/MoneyPrefab"));
		Prefab.Add (_define.lureTag,    Resources.Load<GameObject>("Prefab/LurePrefab"));
		Prefab.Add (_define.catCollectionElementTag,    Resources.Load<GameObject>("Prefab/CatCollectionPrefab"));
	}
		
	/// <summary>
	/// Four map materials keyed by plain strings.
	/// </summary>
	private static void LoadMaterial()
	{
		MapMaterial.Add ("Map",      Resources.Load<Material>("Textures/Material/Map/Map"));
		MapMaterial.Add ("Road",     Resources.Load<Material>("Textures/Material/Map/Road"));
		MapMaterial.Add ("Building", Resources.Load<Material>("Textures/Material/Map/Building"));
		MapMaterial.Add ("Water",    Resources.Load<Material>("Textures/Material/Map/Water"));
	}
		
	/// <summary>
	/// Colour strings keyed like the achievement images.
	/// </summary>
	private static void LoadUtils()
	{
		// Each value is "#" followed by eight hex digits, red, green, blue and then alpha, with FF
		// as the alpha in every entry.
		AchieveColors.Add (1, "#FEC833FF");
		AchieveColors.Add (2, "#073679FF");
		AchieveColors.Add (3, "#720C28FF");
		AchieveColors.Add (4, "#402831FF");
		AchieveColors.Add (5, "#402831FF");
		AchieveColors.Add (6, "#FFE04BFF");
		AchieveColors.Add (7, "#8AD309FF");
		AchieveColors.Add (8, "#59B203FF");
		AchieveColors.Add (9, "#C83329FF");
		AchieveColors.Add (10, "#5C2C82FF");
		AchieveColors.Add (11, "#C1D800FF");
		AchieveColors.Add (12, "#f4e5b0FF");
		AchieveColors.Add (13, "#9ba462FF");
		AchieveColors.Add (14, "#4d2e10FF");
		AchieveColors.Add (15, "#a3f4f6FF");
	}
}
