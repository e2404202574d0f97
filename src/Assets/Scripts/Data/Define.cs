/// <summary>
/// Shared constants. Most are names of stored or remote data (PlayerPrefs, progress files,
/// translations, store products, analytics), so changing a value cuts the link to anything already
/// saved or sent under the old one.
/// </summary>
public static class _define
{
	// Common
	public const int	timeStep						= 1;
	public const int	splashScreenTimer				= 5;
	public const int	freeMoneyReward					= 50;
	public const int	timeForAdBalls					= 10;
	/// <summary>
	/// Written as minutes × 60 and hours × 3600, so these count seconds: 1800 (30 min), and below
	/// 300 (5 min) and 86400 (one day).
	/// </summary>
	public const long	pvpCoolDownTime					= 30 * 60;
	public const int	freeMoneyTime					= 5 * 60;
	public const long	dailyQuestTime					= 24 * 3600;
	public const string	androidCode						= "_android";
	public const string	iOSCode							= "_ios";
	public const string	amplKey							= "YOUR_AMPLITUDE_API_KEY";

	// Tags
	public const string	catTag							= "Cat";
	/// <summary>
	/// These must be tags defined in the project; Unity throws when asked for a tag that isn't
	/// defined.
	/// </summary>
	public const string	ballTag							= "Ball";
	public const string	moneyTag						= "Money";
	public const string	lureTag							= "Lure";
	public const string	catCollectionElementTag			= "CatCollectionElement";
	public const string	wonGameImage					= "WonGame";
	public const string	lostGameImage					= "LostGame";

	// Localizator keys
	public const string	dontHaveGPS						= "do_not_have_gps";
	/// <summary>
	/// Keys looked up in the translations; a key renamed here needs its translation entry renamed
	/// too.
	/// </summary>
	public const string	notAvailableGPS					= "no_gps";
	public const string	notAvailableInternet			= "no_internet";
	public const string	notAvailableGPSAndInternet		= "no_gps_internet";
	public const string	notAvailableButtonText			= "turn_on";
	public const string	notAvailableCats				= "not_available_cats";
	public const string	achieveNotAvailable				= "achieve_stub";
	public const string	dailyQuestNotAvailable			= "daily_quest_stub";
	public const string	achieveProgressCompletedText	= "ach_completed";
	public const string	menuWatchAdButtonActive			= "menu_watch_ad";
	public const string	menuWatchAdButtonInactive		= "menu_watch_ad_in";
	public const string	playerMenuWatchAdButtonActive	= "player_menu_watch_ad_title";
	public const string	playerMenuWatchAdButtonInactive	= "player_menu_watch_ad_in";
	public const string	levelText						= "level";
	public const string	shareText						= "share";
	public const string	catchText						= "catch_cat";
	public const string	lostText						= "lost_cat";
	public const string	winXpText						= "win_game_xp";
	public const string	lostXpText						= "lose_game_xp";

	// Store products (ids are the Localizator keys of their descriptions)
	public const string	oneSimpleBallId					= "one_ball";
	/// <summary>
	/// Ids are matched exactly as written, so the differing patterns (one_ball, gold_1, coins_2k,
	/// tikets_5) must stay as they are.
	/// </summary>
	public const string	tenSimpleBallId					= "ten_ball";
	public const string	fiftySimpleBallId				= "fifty_ball";
	public const string	oneSilverBallId					= "one_silver_ball";
	public const string	tenSilverBallId					= "ten_silver_ball";
	public const string	fiftySilverBallId				= "fifty_silver_ball";
	public const string	oneGoldenBallId					= "gold_1";
	public const string	tenGoldenBallId					= "gold_10";
	public const string	fiftyGoldenBallId				= "gold_50";
	public const string	freeCoinsId						= "free_coins";
	public const string	smallCoinsPackId				= "coins_500";
	public const string	middleCoinsPackId				= "coins_2k";
	public const string	largeCoinsPackId				= "coins_10k";
	public const string	lureOneId_free					= "lure_1_free";
	public const string	lureOneId						= "lure_1";
	public const string	lureTenId						= "lure_10";
	public const string	lureFiftyId						= "lure_50";
	public const string	ticketSmallId					= "tikets_5";
	public const string	ticketMiddlelId					= "tikets_30";
	public const string	ticketBigId						= "tikets_100";
	public const string	bundleBeginId					= "pack_1";
	public const string	bundleSmallId					= "pack_2";
	public const string	bundleMiddleId					= "pack_3";
	public const string	bundleLargeId					= "pack_4";
	public const string	noAdsId							= "ad";

	// Progress files (Serializator)
	public const string	achievementsFile				= "achievements";
	/// <summary>
	/// Progress saved under an old name is not read after a rename.
	/// </summary>
	public const string	dailyQuestFile					= "daily_quest";

	// PlayerPrefs keys
	public const string	firstRunKey						= "FirstRun";
	/// <summary>
	/// A renamed key reads as missing (PlayerPrefs gives the default), and the value under the old
	/// name stays unread.
	/// </summary>
	public const string	soundKey						= "Sound";
	public const string	advInitKey						= "AdvInit";
	public const string	playerCatsKey					= "PlayerCats";
	public const string	levelKey						= "Level";
	public const string	moneyKey						= "PlayerMoney";
	public const string	sexKey							= "Sex";
	public const string	woolBallKey						= "WoolBalls";
	public const string	silverBallKey					= "SilverBalls";
	public const string	goldBallKey						= "GoldBalls";
	public const string	lureCountKey					= "LureCount";
	public const string	ticketCountKey					= "TicketCount";
	public const string	totalCatsKey					= "TotalCats";
	public const string	pvpTeamInfoKey					= "PvpTeam";
	public const string	tokenKey						= "Token";
	public const string	playerNameKey					= "PlayerName";
	public const string	timerTickKey					= "FreeMoneyTick";
	public const string	xpKey							= "Xp";
	public const string	ballsCountKey					= "BallsCount";
	public const string	nextLevelXpKey					= "NextLevelXp";
	public const string	lastTimeKey						= "LastTimePlayed";
	/// <summary>
	/// Like the rest of this block, lastActiveTime, questTime, totalSessionCount and the pvp and
	/// lure entries are key names, not values.
	/// </summary>
	public const string	lastActiveTime					= "LastTimeActive";
	public const string	questTime						= "DailyQuestTime";
	public const string	tutorialKey						= "Tutorial";
	public const string	freeCoinsWindowShowedKey		= "FreeCoinsWindowShowed";
	public const string	totalSessionCount				= "SessionCount";
	public const string	notificationCounterKey			= "NotificationCount";
	public const string	catNotificationKey				= "CatNotificationTime";
	public const string	catNotificationIdKey			= "CatNotificationId";
	public const string	stockDialogCounterKey			= "StockDialogCount";
	public const string	pvpFreeBattlesCount				= "PvpFreeBattles";
	public const string	pvpTimerInfo					= "PvpTimer";
	public const string	lureTimerInfo					= "LureTimer";
	public const string	pvpCountKey						= "PvpBattles";

	// Analytics events and their values
	public const string	startSessionKey					= "session_start";
	/// <summary>
	/// Event names as sent to analytics; a renamed one counts as a different event from then on.
	/// </summary>
	public const string	endSessionKey					= "session_end";
	public const string	menuActionKey					= "screen_menu";
	public const string	playerMenuActionKey				= "screen_player_menu";
	public const string	mapActionKey					= "screen_map";
	public const string	gameScreenActionKey				= "screen_catch";
	public const string	playerShopActionKey				= "screen_shop";
	public const string	catCollectionActionKey			= "screen_collection";
	public const string	wheelActionKey					= "screen_wheel";
	public const string	mapSelectItem					= "map_select_item";
	public const string	itemTypeKey						= "item_type";
	public const string	purchaseSucKey					= "purchase_success";
	public const string	showNoAdWindow					= "show_no_ad_window";
	public const string	noGPSWindowShowed				= "no_gps_window";
	public const string	noinetrnetWindowShowed			= "no_internet_window";
	public const string	tryInternetEnable				= "try_internet_enable";
	public const string	tryGPSEnable					= "try_gps_enable";
	public const string	tutorialActionKey				= "tutorial";
	public const string	tutorialBeginKey				= "tutorial_begin";
	public const string	tutorialEndedKey				= "tutorial_ended";
	public const string	levelUpInfoKey					= "level_up";
	/// <summary>
	/// Property names sent with events, separate from the PlayerPrefs keys of similar meaning
	/// (moneyKey, levelKey).
	/// </summary>
	public const string	playerMoneyKey					= "player_money";
	public const string	playerLevelKey					= "player_level";
	public const string	playerLuresKey					= "player_lures";
	public const string	playerBallsKey					= "player_balls";
	public const string	playerCatsCountCollectionKey	= "player_cats_count";
	public const string	playerCatsCollectionKey			= "player_cats_collection";
	public const string	wheelOfFortuneInfo				= "wheel_of_fortune";
	public const string	wheelOfFortuneAdCount			= "wheel_ad_count";
	public const string	wheelOfFortuneGameCount			= "wheel_game_count";
	public const string	pvpModeActivated				= "pvp_mode_activated";
	public const string	pvpBattleBeginned				= "pvp_battle_begin";
	public const string	pvpBattleEnded					= "pvp_battle_end";
	public const string	pvpResult						= "pvp_win";
	public const string	pvpEnemyFinded					= "pvp_enemy_found";
	public const string	pvpAddByWatching				= "pvp_add_by_video";
	public const string	badRandom						= "pvp_bad_random";
}
