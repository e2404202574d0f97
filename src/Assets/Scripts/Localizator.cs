/*
 * Serves localized display data for two languages: UI strings, fairy names, rarity labels,
 * sprites, achievement names and descriptions, and daily quest names. The static constructor
 * builds every table once, before the first use of any member, and loads the localized sprites
 * during that same step. All getters work the same way: they index first by the shared
 * `activeLanguage` field and then by the key, and return an empty string (or null for sprites)
 * when either level is missing. Setting `activeLanguage` switches every later lookup at once, with
 * no reload. Because the constructor calls Unity's `Resources.Load`, the first touch of this class
 * should happen on Unity's main thread.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class Localizator
{
	/// <summary>
	/// Shared by every getter and never assigned here, so it starts at the enum's zero value until
	/// a caller sets it. If that value has no entry in a table, every lookup from that table falls
	/// back to its empty result.
	/// </summary>
	public static Language activeLanguage;

	/// <summary>
	/// Outer key is the language; inner key is a string id. Some ids are built by appending
	/// `_define.androidCode` or `_define.iOSCode` to a base id such as "no_gps", so one base id can
	/// hold a separate text for each platform. Callers must build the same concatenated id to reach
	/// them.
	/// </summary>
	private static Dictionary<Language, Dictionary<string, string>> _localizedTexts;
	/// <summary>
	/// Fairy display names keyed by integer id. Id 0 holds a placeholder name, and ids 1 to 20 are
	/// filled in both languages.
	/// </summary>
	private static Dictionary<Language, Dictionary<int, string>> _localizedCats;
	/// <summary>
	/// One label per listed `Rarity` member. Any other `Rarity` value has no entry and resolves to
	/// an empty string.
	/// </summary>
	private static Dictionary<Language, Dictionary<Rarity, string>> _localizedRarity;
	/// <summary>
	/// Holds sprites rather than strings. The assets are loaded once in the static constructor and
	/// reused on every lookup.
	/// </summary>
	private static Dictionary<Language, Dictionary<string, Sprite>> _localizedSprites;
	/// <summary>
	/// Shares its integer ids 0 to 15 with `_localizedAchivesText`, so one id gives both the title
	/// and the description of the same achievement.
	/// </summary>
	private static Dictionary<Language, Dictionary<int, string>> _localizedAchiveNames;
	/// <summary>
	/// Paired with `_localizedAchiveNames` by id; an id present in one table and not the other
	/// yields an empty string from the missing side.
	/// </summary>
	private static Dictionary<Language, Dictionary<int, string>> _localizedAchivesText;
	/// <summary>
	/// Quest names by integer id, with 0 as a placeholder and 1 to 5 filled. Entries are written
	/// out of numeric order, which has no effect on keyed lookups.
	/// </summary>
	private static Dictionary<Language, Dictionary<int, string>> _localizedDailyQuestNames;

	/// <summary>
	/// Runs once, before the first access to any member. Collection initializers and `Add` throw
	/// `ArgumentException` on a duplicate key. That covers a repeated string id, and also two
	/// concatenated ids that end up equal, for example if `androidCode` and `iOSCode` held the same
	/// value. A throw here makes every later use of the class fail with
	/// `TypeInitializationException`. The getters cannot catch this, because the type initializer
	/// runs when the call is made, outside their try blocks.
	/// </summary>
	static Localizator ()
	{
		// The Russian table is created through the initializer, and English is attached afterwards
		// with `Add`. Adding a language that is already present would throw and abort the
		// constructor. The "show_ad" entry embeds `_define.freeMoneyReward` as text when the
		// constructor runs; lookups return that stored string and do not recompute it.
		_localizedTexts = new Dictionary<Language, Dictionary<string, string>> {
			{ Language.RUSSIAN, new Dictionary<string, string>{
					{ "play", "ИГРАТЬ" },
					{ "ad", "ОТКЛЮЧЕНИЕ РЕКЛАМЫ" },
					{ "restore", "ВОССТАНОВИТЬ ПОКУПКИ" },
					{ "buy_ad", "ВЫ ХОТИТЕ ОТКЛЮЧИТЬ РЕКЛАМУ"},
					{ "more_games", "БОЛЬШЕ ИГР" },
					{ "no_stars", "Недостаточно звезд" },
					{ "no_level", "Этот уровень недоступен, хотите открыть его?" },
					{ "go", "Вперед!" },
					{ "no_inet", "ПРОВЕРЬТЕ СВОЕ ИНТЕРНЕТ-СОЕДИНЕНИЕ" },
					{ "reward", "НАГРАДА"},
					{ "get_reward", "ПОЛУЧИТЬ НАГРАДУ"},
					{ "loading", "ИЩЕМ ФЕЕЧЕК"},
					{ "catch_cat", "ФЕЕЧКА ПОЙМАНА"},
					{ "lost_cat", "ФЕЕЧКА УЛЕТЕЛА"},
					{ "single_wool_ball", "ОБЫЧНАЯ СФЕРА"},
					{ "many_wool_balls", "ОБЫЧНЫЕ СФЕРЫ"},
					{ "one_ball", "ОБЫЧНАЯ СФЕРА"},
					{ "ten_ball", "10 ОБЫЧНЫХ СФЕР"},
					{ "fifty_ball", "50 ОБЫЧНЫХ СФЕР"},
					{ "single_silver_ball", "СЕРЕБРЯНАЯ СФЕРА"},
					{ "many_silver_balls", "СЕРЕБРЯНЫЕ СФЕРЫ"},
					{ "one_silver_ball", "СЕРЕБРЯНАЯ СФЕРА, ИМЕЕТ ДВОЙНУЮ ВЕРОЯТНОСТЬ ПОПАДАНИЯ"},
					{ "ten_silver_ball", "10 СЕРЕБРЯНЫХ СФЕР, ИМЕЮТ ДВОЙНУЮ ВЕРОЯТНОСТЬ ПОПАДАНИЯ"},
					{ "fifty_silver_ball", "50 СЕРЕБРЯНЫХ СФЕР, ИМЕЮТ ДВОЙНУЮ ВЕРОЯТНОСТЬ ПОПАДАНИЯ"},
					{ "single_gold_ball", "ЗОЛОТАЯ СФЕРА"},
					{ "many_gold_balls", "ЗОЛОТЫЕ СФЕРЫ"},
					{ "gold_1", "ЗОЛОТАЯ СФЕРА, ГАРАНТИРОВАННО ПОПАДАЕТ В ЦЕЛЬ"},
					{ "gold_10", "5 ЗОЛОТЫХ СФЕР, ГАРАНТИРОВАННО ПОПАДАЕТ В ЦЕЛЬ"},
					{ "gold_50", "25 ЗОЛОТЫХ СФЕР, ГАРАНТИРОВАННО ПОПАДАЕТ В ЦЕЛЬ"},
					{ "many_coins", "МОНЕТКИ"},
					{ "coins_500", "500 МОНЕТОК"},
					{ "coins_2k", "2000 МОНЕТОК"},
					{ "coins_10k", "10000 МОНЕТОК"},
					{ "single_lure", "ОБЫЧНАЯ ПЫЛЬЦА"},
					{ "many_lures", "ОБЫЧНАЯ ПЫЛЬЦА"},
					{ "lure_1", "ПЫЛЬЦА ДЛЯ ФЕЙ. ДЕЙСТВУЕТ 2 МИНУТЫ"},
					{ "lure_1_free", "ПЫЛЬЦА ДЛЯ ФЕЙ. ДЕЙСТВУЕТ 2 МИНУТЫ"},
					{ "lure_10", "10 МЕШОЧКОВ ПЫЛЬЦЫ, ДЕЙСТВУЕТ 2 МИНУТЫ"},
					{ "lure_50", "50 МШОЧКОВ ПЫЛЬЦЫ, ДЕЙСТВУЕТ 2 МИНУТЫ"},
					{ "single_ticket", "СЧАСТЛИВЫЙ БИЛЕТ"},
					{ "many_tickets", "СЧАСТЛИВЫЕ БИЛЕТЫ"},
					{ "tikets_5", "СЧАСТЛИВЫЙ БИЛЕТ. ПОТРАТЬТЕ ЕГО ДЛЯ ИГРЫ В БЕСПРОИГРЫШНУЮ ЛОТЕРЕЮ"},
					{ "tikets_30", "30 СЧАСТЛИВЫХ БИЛЕТОВ"},
					{ "tikets_100", "100 СЧАСТЛИВЫХ БИЛЕТОВ"},
					{ "pack_1_title", "СТАРТОВЫЙ ПАКЕТ"},
					{ "pack_2_title", "СТАНДАРТ ПАКЕТ"},
					{ "pack_3_title", "ПРЕМИУМ ПАКЕТ"},
					{ "pack_4_title", "МЕГА ПАКЕТ"},
					{ "pack_1", "СТАРТОВЫЙ: 500 МОНЕТОК, 5 ЗОЛОТЫХ СФЕР, 2 МЕШОЧКА"},
					{ "pack_2", "СТАНДАРТ: 1000 МОНЕТОК, 10 ЗОЛОТЫХ СФЕР, 5 МЕШОЧКОВ"},
					{ "pack_3", "ПРЕМИУМ: 5000 МОНЕТОК, 20 ЗОЛОТЫХ СФЕР, 10 МЕШОЧКОВ"},
					{ "pack_4", "МЕГАПАК: 20000 МОНЕТОК, 50 ЗОЛОТЫХ СФЕР, 50 МЕШОЧКОВ"},
					{ "no_gps" + _define.androidCode, "ДЛЯ ИГРЫ НУЖНО ВКЛЮЧИТЬ GPS" },
					{ "no_internet" + _define.androidCode, "ДЛЯ ИГРЫ НУЖНО ВКЛЮЧИТЬ ИНТЕРНЕТ"},
					{ "no_gps_internet" + _define.androidCode, "ДЛЯ ИГРЫ НУЖНО ВКЛЮЧИТЬ GPS И ИНТЕРНЕТ"},
					{ "turn_on" + _define.androidCode, "ВКЛЮЧИТЬ"},
					{ "no_gps" + _define.iOSCode, "ВКЛЮЧИТЕ GPS" },
					{ "no_internet" + _define.iOSCode, "ВКЛЮЧИТЕ ИНТЕРНЕТ"},
					{ "no_gps_internet" + _define.iOSCode, "ВКЛЮЧИТЕ GPS И ИНТЕРНЕТ"},
					{ "turn_on" + _define.iOSCode, "ПРОВЕРИТЬ"},
					{ "no_coins", "НЕДОСТАТОЧНО МОНЕТOK ДЛЯ ПОКУПКИ, ХОТИТЕ ПРИОБРЕСТИ?"},
					{ "coming_soon", "ДОСТУПНО С 5 УРОВНЯ"},
					{ "cat_1", "Ха-Ха!"},
					{ "cat_2", "Не поймаешь"},
					{ "cat_3", "Погладь меня!"},
					{ "cat_4", "Промазал"},
					{ "miss", "Мимо!"},
					{ "map_1", "Ищем карту в страну фей..." },
					{ "map_2", "Добываем пыльцу..." },
					{ "map_3", "Кормим феечек..." },
					{ "map_4", "Готовимся к смене времен года..." },
					{ "map_5", "Рассказываем истории..." },
					{ "map_6", "Ищем потеряшки..." },
					{ "map_7", "Мастерим крутые вещи..." },
					{ "map_8", "Смешиваем пыльцу..." },
					{ "map_9", "Дружим со зверьками..." },
					{ "map_10", "Бежим от коршуна..." },
					{ "show_ad", "ХОТИТЕ ПОСМОТРЕТЬ ВИДЕО И ПОЛУЧИТЬ " + _define.freeMoneyReward.ToString() + " МОНЕТОК?" },
					{ "my_cats", "МОИ ФЕЕЧКИ" },
					{ "lose_game_xp", "ПОПЫТАЙТЕСЬ СНОВА" },
					{ "win_game_xp", "ОПЫТА" },
					{ "level", "УРОВЕНЬ" },
					{ "lvl_up_header", "ПОЗДРАВЛЯЕМ" },
					{ "lvl_up_title", "НОВЫЙ УРОВЕНЬ!" },
					{ "detail_cat_count", "ТАКИХ ФЕЕЧЕК У ВАС:" },
					{ "free_coins", "БЕСПЛАТНЫЕ МОНЕТКИ" },
					{ "buy_balls", "5 СФЕР" },
					{ "splash_1", "Не забудь\nвключить\nинтернет!" },
					{ "splash_2", "Он нужен\nдля игры!" },
					{ "splash_3", "И не забудь\nвключить\nGPS!" },
					{ "splash_4", "Чтобы\nнайти\nменя!" },
					{ "share", "Игра Fairy GO! Ходить по городу и ловить феечек!\n#gamedev #indiedev #selrarel #fairygo" },
					{ "common_cat", "Рядом с вами летает феечка!" },
					{ "rare_cat", "Рядом с вами летает редкая феечка!" },
					{ "epic_cat", "Возле вас летает очень редкая феечка!" },
					{ "legend_cat", "Рядом с вами гуляет неуловимая феечка!" },
					{ "app_name", "Игра Fairy GO! Ходить по городу и ловить феечек!" },
					{ "menu_watch_ad", "за просмотр рекламы" },
					{ "menu_watch_ad_in", "ДОСТУПНО ЧЕРЕЗ " },
					{ "menu_watch_ad_title", "ПОЛУЧИТЬ МОНЕТКИ" },
					{ "player_menu_watch_ad_in", "ОСТАЛОСЬ " },
					{ "player_menu_watch_ad_title", "ПОЛУЧИТЬ БЕСПЛАТНЫЕ МОНЕТКИ!" },
					{ "achieve_detail_title", "НОВОЕ ДОСТИЖЕНИЕ" },
					{ "achieve_detail_reward", "НАГРАДА" },
					{ "achieve_panel_title", "ДОСТИЖЕНИЯ" },
					{ "ach_completed", "ЗАВЕРШЕНО" },
					{ "achieve_stub", "ДОСТУПНО С УРОВНЯ 5" },
					{ "daily_quest", "ЗАДАНИЯ" },
					{ "daily_quest_title", "НОВОЕ ЗАДАНИЕ" },
					{ "daily_quest_param", "НЕОБХОДИМО" },
					{ "daily_quest_stub", "ДОСТУПНО С УРОВНЯ 3" },
					{ "quest_get_reward", "ЗАБРАТЬ НАГРАДУ" },
					{ "quest_time_progress", "ОСТАЛОСЬ ВРЕМЕНИ" },
					{ "quest_value_progress", "ОСТАЛОСЬ ВЫПОЛНИТЬ" },
					{ "fin_tutorial", "ТЕПЕРЬ НАЙДИ ВСЕХ ФЕЕЧЕК! ВЫХОДИ НА УЛИЦУ И ЛОВИ ФЕЕЧЕК В СВОЕМ ГОРОДЕ" },
					{ "not_available_cats", "БОЛЬШЕ ФЕЕЧЕК НА УРОВНЕ " },
					{ "no_available_quests", "СЛЕДУЮЩЕЕ ЗАДАНИЕ ЧЕРЕЗ " },
					{ "lure_window", "ИСПОЛЬЗУЙТЕ ПЫЛЬЦУ, ЧТОБЫ ПРИМАНИТЬ ФЕЕЧЕК" },
					{ "lure_add_title", "УПС!" },
					{ "lure_add_text", "У ВАС НЕДОСТАТОЧНО ТАКИХ ПРЕДМЕТОВ.\nХОТИТЕ ПЕРЕЙТИ В МАГАЗИН ДЛЯ ПОКУПКИ?" },
					{ "watch_ad_fail", "НЕ УДАЛОСЬ ЗАГРУЗИТЬ ВИДЕО, ПРОВЕРЬТЕ СОЕДИНЕНИЕ И ПОПЫТАЙТЕСЬ СНОВА" },
					{ "title_balls", "СФЕРЫ" },
					{ "title_coins", "МОНЕТКИ" },
					{ "title_lures", "ПЫЛЬЦА" },
					{ "title_tickets", "СЧАСТЛИВЫЕ БИЛЕТЫ" },
					{ "title_bundles", "НАБОРЫ" },
					{ "prize_window_title", "ПОЗДРАВЛЯЕМ"},
					{ "prize_window_text", "ВЫ ВЫИГРАЛИ:"},
					{ "fortune_title", "КОЛЕСО ФОРТУНЫ"},
					{ "free_tickets", "БЕСПЛАТНЫЕ БИЛЕТИКИ!"},
					{ "tickets_add_text", "У ВАС НЕДОСТАТОЧНО ТАКИХ ПРЕДМЕТОВ.\nХОТИТЕ ПЕРЕЙТИ В МАГАЗИН ДЛЯ ПОКУПКИ?"},
					{ "halloween_text", "НА ХЕЛЛОУИН 5 НАШИХ ФЕЕЧЕК ПЕРЕОДЕЛИСЬ В СТРАШНЫЕ КОСТЮМЫ! УСПЕЙ ПОЙМАТЬ ВСЕХ ДО 11 НОЯБРЯ!"},
					{ "choose_player", "ВЫБЕРИ ПЕРСОНАЖА"},
					{ "choose", "ВЫБРАТЬ"},
					{ "tutorial_title", "ОБУЧЕНИЕ"},
					{ "cat_frolic", "ОЗОРСТВО:"},
					{ "pvp_find", "ПОИСК"},
					{ "pvp_fight", "МАТЧ!" },
					{ "user_name_stub", "ВВЕДИТЕ ИМЯ..." },
					{ "user_win_label", "ВЫ ПОБЕДИЛИ!" },
					{ "user_lose_label", "ВЫ ПРОИГРАЛИ:(" },
					{ "name_check", "ПРОВЕРКА ИМЕНИ" },
					{ "name_check_error", "УЖЕ ИСПОЛЬЗУЕТСЯ :(" },
					{ "find_enemy_text", "ПОИСК ПРОТИВНИКА" },
					{ "pvp_add_text", "ВЫ ИСЧЕРПАЛИ ПОПЫТКИ НА АРЕНЕ, ПОДОЖДИТЕ, ИЛИ ПОСМОТРИТЕ ВИДЕО И ПОЛУЧИТЕ +2 ПОПЫТКИ" },
					{ "choose_team_title", "НАБОР КОМАНДЫ" },
					{ "do_not_have_gps", "К сожалению ваше устройство не поддерживает GPS.\nСкачать Cats GO: Offline?"},
					{ "download", "Скачать" },
					{ "christmas_text", "НОВОГОДНИЕ ФЕЕЧКИ УЖЕ ЖДУТ ТЕБЯ, СОБЕРИ ИХ ВСЕХ!!!"},
					{ "agreex2coins", "ДА, УДВОИТЬ"},
					{ "match3again", "ИГРАТЬ ЕЩЕ"},
					{ "match3over", "ИГРА ЗАВЕРШЕНА"},
					{ "match3youwin", "ВЫИГРАНО:"},
					{ "match3doublevideo", "УДВОИТЬ СЧЕТ ЗА ПРОСМОТР ВИДЕО?"},
				}
			}
		};

		// Besides the platform-suffixed ids, the English table also has the bare ids "no_gps",
		// "no_internet" and "no_gps_internet", which the Russian table lacks. A lookup of a bare
		// id while Russian is active therefore returns an empty string, while the same id in
		// English returns text.
		_localizedTexts.Add (Language.ENGLISH, new Dictionary<string, string> {
			{ "play", "PLAY" },
			{ "ad", "TURN OFF AD" },
			{ "restore", "RESTORE PURCHASES" },
			{ "buy_ad", "DO YOU WANT TURN OFF AD" },
			{ "more_games", "MORE GAMES" },
			{ "no_stars", "Not enough stars" },
			{ "no_level", "This level is not available, do you want to open it?" },
			{ "go", "Go!" },
			{ "no_inet", "CHECK YOUR INTERNET CONNECTION" },
			{ "reward", "YOUR REWARD"},
			{ "get_reward", "GET REWARD"},
			{ "loading", "FIND FAIRIES"},
			{ "catch_cat", "FAIRY CATCHED"},
			{ "lost_cat", "FAIRY LOST"},
			{ "single_wool_ball", "SIMPLE SPHERE"},
			{ "many_wool_balls", "SIMPLE SPHERS"},
			{ "one_ball", "SIMPLE SPHERE"},
			{ "ten_ball", "10 SIMPLE SPHERS"},
			{ "fifty_ball", "50 SIMPLE SPHERS"},
			{ "single_silver_ball", "SILVER SPHERE"},
			{ "many_silver_balls", "SILVER SPHERS"},
			{ "one_silver_ball", "1 SILVER SPHERE, EFFICIENCY BETTER FOR 50%"},
			{ "ten_silver_ball", "10 SILVER SPHERS, EFFICIENCY BETTER FOR 50%"},
			{ "fifty_silver_ball", "50 SILVER SPHERS, EFFICIENCY BETTER FOR 50%"},
			{ "single_gold_ball", "GOLDEN SPHERE"},
			{ "many_gold_balls", "GOLDEN SPHERS"},
			{ "gold_1", "1 GOLDEN SPHERE, HIT GUARANTEE 100%!"},
			{ "gold_10", "5 GOLDEN SPHERS, HIT GUARANTEE 100%!"},
			{ "gold_50", "25 GOLDEN SPHERS, HIT GUARANTEE 100%!"},
			{ "many_coins", "COINS"},
			{ "coins_500", "500 COINS"},
			{ "coins_2k", "2000 COINS"},
			{ "coins_10k", "10000 COINS"},
			{ "single_lure", "SIMPLE DUST"},
			{ "many_lures", "SIMPLE DUST"},
			{ "lure_1", "BAG OF DUST LURES FAIRIES, EXPIRATION TIME 2 MINUTES"},
			{ "lure_1_free", "BAG OF DUST LURES FAIRIES, EXPIRATION TIME 2 MINUTES"},
			{ "lure_10", "10 BAGS OF DUST LURES FAIRIES, EXPIRATION TIME 2 MINUTES"},
			{ "lure_50", "50 BAGS OF DUST LURES FAIRIES, EXPIRATION TIME 2 MINUTES"},
			{ "single_ticket", "LUCKY TICKET"},
			{ "many_tickets", "LUCKY TICKETS"},
			{ "tikets_5", "LUCKY TICKET. USED TO PLAY IN WHEEL OF FORTUNE"},
			{ "tikets_30", "30 LUCKY TICKETS"},
			{ "tikets_100", "100 LUCKY TICKETS"},
			{ "pack_1_title", "BEGINNER BUNDLE"},
			{ "pack_2_title", "STANDART BUNDLE"},
			{ "pack_3_title", "PREMIUM BUNDLE"},
			{ "pack_4_title", "AWESOME BUNDLE"},
			{ "pack_1", "BEGIINER: 500 COINS, 5 GOLDEN SPHERS, 2 BAGS OF DUST"},
			{ "pack_2", "STANDART: 1000 COINS, 10 GOLDEN SPHERS, 5 BAGS OF DUST"},
			{ "pack_3", "PREMIUM: 5000 COINS, 20 GOLDEN SPHERS, 10 BAGS OF DUST"},
			{ "pack_4", "AWESOME: 20000 COINS, 50 GOLDEN SPHERS, 50 BAGS OF DUST"},
			{ "no_gps", "TURN ON GPS TO PLAY THE GAME" },
			{ "no_internet", "TURN ON INTERNET TO PLAY THE GAME"},
			{ "no_gps_internet", "TURN ON GPS AND INTERNET TO PLAY THE GAME"},
			{ "no_coins", "YOU DON'T HAVE ENOUGH COINS, DO YOU WANNA BUY COINS?"},
			{ "no_gps" + _define.androidCode, "TURN ON GPS TO PLAY THE GAME" },
			{ "no_internet" + _define.androidCode, "TURN ON INTERNET TO PLAY THE GAME"},
			{ "no_gps_internet" + _define.androidCode, "TURN ON GPS AND INTERNET TO PLAY THE GAME"},
			{ "turn_on" + _define.androidCode, "TURN ON"},
			{ "no_gps" + _define.iOSCode, "TURN ON GPS" },
			{ "no_internet" + _define.iOSCode, "TURN ON INTERNET"},
			{ "no_gps_internet" + _define.iOSCode, "TURN ON GPS AND INTERNET"},
			{ "turn_on" + _define.iOSCode, "TRY AGAIN"},
			{ "coming_soon", "AVAILABLE SINCE LEVEL 5"},
			{ "cat_1", "Ha-Ha!"},
			{ "cat_2", "Don't catch me"},
			{ "cat_3", "Stroke me!"},
			{ "cat_4", "You're missed"},
			{ "miss", "Missed!"},
			{ "map_1", "Find a way to fairy's country..." },
			{ "map_2", "Making dust..." },
			{ "map_3", "Feeding fairies..." },
			{ "map_4", "Ready to season's change..." },
			{ "map_5", "Telling stories..." },
			{ "map_6", "Find a cool thing..." },
			{ "map_7", "Doing handmade..." },
			{ "map_8", "Mixing dust..." },
			{ "map_9", "Keepeing company with animals..." },
			{ "map_10", "Runiing away from kite..." },
			{ "show_ad", "DO YOU WANNA SHOW VIDEO AD AND TAKE " + _define.freeMoneyReward.ToString() + " COINS?" },
			{ "my_cats", "MY FAIRIES" },
			{ "lose_game_xp", "SORRY, TRY AGAIN" },
			{ "win_game_xp", "POINTS" },
			{ "level", "LEVEL" },
			{ "lvl_up_header", "CONGRATULATIONS" },
			{ "lvl_up_title", "NEW LEVEL!" },
			{ "detail_cat_count", "QUANTITY OF THIS FAIRY:" },
			{ "free_coins", "FREE COINS" },
			{ "buy_balls", "BUY 5 SPHERES" },
			{ "splash_1", "Don't forget\nturn on\ninternet!" },
			{ "splash_2", "It needs\nfor the game!" },
			{ "splash_3", "And don't forget\nturn on\nGPS!" },
			{ "splash_4", "To find\nme!" },
			{ "share", "Game Fairy GO! Walk around town and catch the fairies!\n#gamedev #indiedev #selrarel #fairygo" },
			{ "common_cat", "Next to you is walking a fairy!" },
			{ "rare_cat", "Next to you is walking a rare fairy!" },
			{ "epic_cat", "Next to you is walking a very rare fairy!" },
			{ "legend_cat", "Next to you is walking a elusive fairy!" },
			{ "app_name", "Game Fairy GO! Walk around town and catch the fairies!" },
			{ "menu_watch_ad", "FOR AD WATCHING" },
			{ "menu_watch_ad_in", "AVAILABLE THROUGH " },
			{ "menu_watch_ad_title", "FREE COINS" },
			{ "player_menu_watch_ad_in", "AVAILABLE THROUGH " },
			{ "player_menu_watch_ad_title", "GET FREE COINS!" },
			{ "achieve_detail_title", "NEW ACHIEVMENT" },
			{ "achieve_detail_reward", "REWARD" },
			{ "achieve_panel_title", "ACHIEVMENTS" },
			{ "ach_completed", "COMPLETED" },
			{ "achieve_stub", "AVAILABLE SINCE LEVEL 5" },
			{ "daily_quest", "DAILY QUESTS" },
			{ "daily_quest_title", "NEW DAILY QUEST" },
			{ "daily_quest_param", "NECESSARY COUNT" },
			{ "daily_quest_stub", "AVAILABLE SINCE LEVEL 3" },
			{ "quest_get_reward", "GET REWARD" },
			{ "quest_time_progress", "TIME LEFT" },
			{ "quest_value_progress", "ITEMS LEFT" },
			{ "fin_tutorial", "LET'S FIND ALL FAIRIES! TAKE YOUR PHONE, WALK AND CATCH ALL THE FAIRIES IN THE CITY" },
			{ "not_available_cats", "MORE FAIRIES SINCE LEVEL " },
			{ "no_available_quests", "NEXT DAILY QUEST AFTER " },
			{ "lure_window", "USE DUST TO LURE FAIRIES" },
			{ "lure_add_title", "OOOPS!" },
			{ "lure_add_text", "YOU DON'T HAVE ENOUGH DUST.\nDO YOU WANNA GO TO THE SHOP AND BY IT?" },
			{ "watch_ad_fail", "SORRY, VIDEO DOESN'T LOADED, PLEASE CHECK YOUR INTERNET CONNECTION AND TRY AGAIN" },
			{ "title_balls", "SPHERES" },
			{ "title_coins", "COINS" },
			{ "title_lures", "DUST" },
			{ "title_tickets", "LUCKY TICKETS" },
			{ "title_bundles", "BUNDLES" },
			{ "prize_window_title", "CONGRATULATIONS"},
			{ "prize_window_text", "YOU WON:"},
			{ "fortune_title", "WHEEL OF FORTUNE"},
			{ "free_tickets", "GET FREE TICKETS!"},
			{ "tickets_add_text", "YOU DON'T HAVE ENOUGH TICKETS.\nDO YOU WANNA GO TO THE SHOP AND BY IT?"},
			{ "halloween_text", "ON HALLOWEEN 5 CATS DRESSED IN SCARY COSTUMES! SEIZE YOUR CHANCE TO CATCH THEM ALL BEFORE NOVEMBER 11th!"},
			{ "choose_player", "CHOOSE CHARACTER"},
			{ "choose", "CHOOSE"},
			{ "tutorial_title", "TUTORIAL"},
			{ "cat_frolic", "JOVIALITY:"},
			{ "pvp_find", "FIND"},
			{ "pvp_fight", "MATCH!" },
			{ "user_name_stub", "ENTER NAME..." },
			{ "user_win_label", "YOU WON!" },
			{ "user_lose_label", "YOU LOSE:(" },
			{ "name_check", "CHECK YOUR NAME" },
			{ "name_check_error", "ALREADY USED :(" },
			{ "find_enemy_text", "FIND ENEMY" },
			{ "pvp_add_text", "YOU DON'T HAVE ARENA'S EVENTS, WAIT FOR COLLECT OR WATCH VIDEO AND COOLECT 2 EVENTS" },
			{ "choose_team_title", "CHOOSE FAIRY" },
			{ "do_not_have_gps", "Sorry, your device doesn't have GPS.\nDownload Cats GO: Offline?"},
			{ "download", "Download" },
			{ "christmas_text", "CHRISTMAS CATS ALREADY HERE, COLLECT THEM ALL!!!"},
			{ "agreex2coins", "GET A LOT OF COINS!"},
			{ "match3again", "PLAY MORE!"},
			{ "match3over", "GAME COMPLETE!"},
			{ "match3youwin", "GET:"},
			{ "match3doublevideo", "WATCH THE VIDEO FOR A DOUBLING OF COINS!"},
		});

		// Ids 0 to 20 map to fairy names; `GetCatName` returns an empty string for any id outside
		// that range.
		_localizedCats = new Dictionary<Language, Dictionary<int, string>> {
			{ Language.RUSSIAN, new Dictionary<int, string> {
					{ 0, "НЕИЗВЕСТНЫЙ" },
					{ 1, "ДИНЬ" },
					{ 2, "РОУЗ" },
					{ 3, "МЭРИ" },
					{ 4, "ЖАСМИН" },
					{ 5, "ЛЕЯ" },
					{ 6, "КАРОЛИНА" },
					{ 7, "АВРОРА" },
					{ 8, "ИРЭН" },
					{ 9, "ИЗЗИ" },
					{ 10, "МОЛЛИ" },
					{ 11, "МАЙЯ" },
					{ 12, "ЭММА" },
					{ 13, "ФИОНА" },
					{ 14, "ХЛОЯ" },
					{ 15, "ЗАРА" },
					{ 16, "ЛИЛУ" },
					{ 17, "ПЕРЛА" },
					{ 18, "ЧИЧИ" },
					{ 19, "ТИФФАНИ" },
					{ 20, "ГАБРИЭЛЛА" },
				}
			}
		};

		// Uses the same id set as the Russian table, so switching language never turns a known id
		// into an empty result.
		_localizedCats.Add (Language.ENGLISH, new Dictionary<int, string> {
			{ 0, "HIDDEN" },
			{ 1, "BELL" },
			{ 2, "ROSE" },
			{ 3, "MARY" },
			{ 4, "JASMINE" },
			{ 5, "LEI" },
			{ 6, "CAROLINE" },
			{ 7, "AURORA" },
			{ 8, "IRENE" },
			{ 9, "IZZY" },
			{ 10, "MOLLY" },
			{ 11, "MAYAN" },
			{ 12, "EMMA" },
			{ 13, "FIONA" },
			{ 14, "CHLOE" },
			{ 15, "ZARA" },
			{ 16, "LISLE" },
			{ 17, "PEARL" },
			{ 18, "CHICHI" },
			{ 19, "TIFFANY" },
			{ 20, "GABRIELLA" },
		});

		// Russian rarity labels for the same six `Rarity` members that the English table lists.
		_localizedRarity = new Dictionary<Language, Dictionary<Rarity, string>> {
			{ 
				Language.RUSSIAN, 
				new Dictionary<Rarity, string> {
					{ Rarity.COMMON, "ОБЫЧНАЯ" },
					{ Rarity.RARE, "РЕДКАЯ" },
					{ Rarity.EPIC, "ОЧЕНЬ РЕДКАЯ" },
					{ Rarity.LEGENDARY, "НЕУЛОВИМАЯ" },
					{ Rarity.UNIQUE, "УНИКАЛЬНАЯ" },
					{ Rarity.PROMO, "ПРОМО" },
				} 
			}
		};

		// English labels keyed by the same `Rarity` members as the Russian table above.
		_localizedRarity.Add (Language.ENGLISH, new Dictionary<Rarity, string> {
			{ Rarity.COMMON, "BASE" },
			{ Rarity.RARE, "RARE" },
			{ Rarity.EPIC, "VERY RARE" },
			{ Rarity.LEGENDARY, "ELUSIVE" },
			{ Rarity.UNIQUE, "UNIQUE" },
			{ Rarity.PROMO, "PROMO" },
		});

		// `Resources.Load` returns null when no sprite exists at the path. The dictionary then
		// stores null under "wheel_start", and `GetSpriteValue` returns null just as it would for
		// a missing key. The Russian asset path carries a "_ru" suffix.
		_localizedSprites = new Dictionary<Language, Dictionary<string, Sprite>> {
			{ 
				Language.RUSSIAN, 
				new Dictionary<string, Sprite> {
					{ "wheel_start", Resources.Load<Sprite>("Images/fortune_wheel/wheel_start_ru")}
				} 
			}
		};

		// The English sprite comes from the unsuffixed path, so each language loads its own asset
		// under the same "wheel_start" key.
		_localizedSprites.Add (Language.ENGLISH, new Dictionary<string, Sprite> {
			{ "wheel_start", Resources.Load<Sprite>("Images/fortune_wheel/wheel_start")}
		});

		// Achievement titles; id 0 is the placeholder for an unknown achievement.
		_localizedAchiveNames = new Dictionary<Language, Dictionary<int, string>> {
			{ 
				Language.RUSSIAN, 
				new Dictionary<int, string> {
					{ 0, "НЕИЗВЕСТНО" },
					{ 1, "ПЕРВОЕ ЗОЛОТО" },
					{ 2, "ПЕРВОЕ СЕРЕБРО" },
					{ 3, "А МОГ БЫТЬ ШАРФИК..." },
					{ 4, "А МОГ БЫТЬ СВИТЕР..." },
					{ 5, "МНОГО СВИТЕРОВ" },
					{ 6, "КОТЕЙКА" },
					{ 7, "ЭТО ЦЕЛАЯ КОЛЛЕКЦИЯ!" },
					{ 8, "НЕ ОСТАНАВЛИВАЙСЯ!.." },
					{ 9, "СНАЙПЕР" },
					{ 10, "ВИРОТУОЗ" },
					{ 11, "НЕВЕРОЯТНЫЙ" },
					{ 12, "ЛЮБИТЕЛЬ" },
					{ 13, "ИССЛЕДОВАТЕЛЬ" },
					{ 14, "ПУТЕШЕСТВЕННИК" },
					{ 15, "НЕУДЕРЖИМЫЙ" },
				} 
			}
		};

		// Same id set 0 to 15 as the Russian titles.
		_localizedAchiveNames.Add (Language.ENGLISH, new Dictionary<int, string> {
			{ 0, "UNKNOWN" },
			{ 1, "THE FIRST GOLD!" },
			{ 2, "THE FIRST SILVER!" },
			{ 3, "A SCHARF CAN BE" },
			{ 4, "COULD BE A SWEATER" },
			{ 5, "TOO MUCH SWEATERS" },
			{ 6, "KITTY!" },
			{ 7, "IT'S THE WHOLE COLLECTION!" },
			{ 8, "DON'T STOP!.." },
			{ 9, "SNIPER" },
			{ 10, "VIRTUOSO" },
			{ 11, "INCREDIBLE" },
			{ 12, "NEWBIE" },
			{ 13, "RESEARCHER" },
			{ 14, "TRAVELER" },
			{ 15, "IRREPRESSIBLE" },
		});

		// Descriptions matching the titles by id; for example, id 9 pairs the Russian title above
		// with its description here.
		_localizedAchivesText = new Dictionary<Language, Dictionary<int, string>> {
			{ 
				Language.RUSSIAN, 
				new Dictionary<int, string> {
					{ 0, "Неизвестно" },
					{ 1, "Используйте золотой клубок" },
					{ 2, "Используйте серебряный клубок" },
					{ 3, "Потратьте 30 клубков" },
					{ 4, "Потратьте 500 клубков" },
					{ 5, "Потратьте 2000 клубков" },
					{ 6, "Поймайте кота" },
					{ 7, "Поймайте 40 котов" },
					{ 8, "Поймайте 200 котов" },
					{ 9, "Поймайте котика с первого раза" },
					{ 10, "Поймайте котика с 10го раза" },
					{ 11, "Изловите 50 котиков зa день" },
					{ 12, "Пройдите 10 км" },
					{ 13, "Пройдите 100 км" },
					{ 14, "Пройдите 500 км" },
					{ 15, "Пройдите 20 км за день" },
				} 
			}
		};

		// English descriptions with the same ids 0 to 15, paired with `_localizedAchiveNames` by
		// id.
		_localizedAchivesText.Add (Language.ENGLISH, new Dictionary<int, string> {
			{ 0, "Unknown" },
			{ 1, "Use the golden ball" },
			{ 2, "Use the silver ball" },
			{ 3, "Spend 30 any balls" },
			{ 4, "Spend 500 any balls" },
			{ 5, "Spend 2000 any balls" },
			{ 6, "Catch a cat" },
			{ 7, "Catch 40 cats" },
			{ 8, "Catch 200 cats" },
			{ 9, "Catch a cat with first attempt" },
			{ 10, "Catch a cat with 10th attempt" },
			{ 11, "Catch 50 cats per one day" },
			{ 12, "Pass 10 km" },
			{ 13, "Pass 100 km" },
			{ 14, "Pass 500 km" },
			{ 15, "Pass 20 km per one day" },
		});

		// Ids 0 to 5 are present, written as 0, 2, 3, 1, 4, 5. Dictionary lookups do not depend on
		// this order.
		_localizedDailyQuestNames = new Dictionary<Language, Dictionary<int, string>> {
			{ 
				Language.RUSSIAN, 
				new Dictionary<int, string> {
					{ 0, "Неизвестно" },
					{ 2, "СОБЕРИ КЛУБКИ" },
					{ 3, "СОБЕРИ МОНЕТЫ" },
					{ 1, "ПОТРАТЬ КЛУБКИ" },
					{ 4, "ИЗЛОВИ КОТИКОВ" },
					{ 5, "ПРОЙДИ ДИСТАНЦИЮ" },
				} 
			}
		};

		// Same id set as the Russian quest names, so every quest id resolves in both languages.
		_localizedDailyQuestNames.Add (Language.ENGLISH, new Dictionary<int, string> {
			{ 0, "Unknown" },
			{ 2, "COLLECT BALLS" },
			{ 3, "COLLECT COINS" },
			{ 1, "SPEND BALLS" },
			{ 4, "CATCH CATS" },
			{ 5, "WALK" },
		});
	}
		

	/// <summary>
	/// Indexes `_localizedTexts` by `activeLanguage`, then by `key`. A missing language or key
	/// throws `KeyNotFoundException`, a null key throws `ArgumentNullException`, and both are
	/// swallowed, leaving the empty default. For example, with ENGLISH active, "play" returns
	/// "PLAY"; with RUSSIAN active, "no_gps" returns "". Callers cannot tell a missing entry from
	/// an empty string.
	/// </summary>
	public static string GetTextValue(string key) {
		// The value returned whenever the lookup below throws.
		string value = string.Empty;

		try {
			// The first indexer selects the language table and the second selects the entry. A
			// failure at either level jumps to the empty catch, so the value stays `string.Empty`.
			value = _localizedTexts [activeLanguage] [key];
		} catch (Exception) {
		}

		return value;
	}

	/// <summary>
	/// Returns null for a missing language or key, and also for a key whose sprite `Resources.Load`
	/// could not find. Callers should null-check the result before assigning it to a renderer or
	/// image.
	/// </summary>
	public static Sprite GetSpriteValue(string key) {
		try {
			// Returns straight from inside the try; only a throwing lookup falls through to the
			// final null.
			return _localizedSprites [activeLanguage] [key];
		} catch (Exception) {
		}

		return null;
	}

	/// <summary>
	/// With ENGLISH active, id 1 gives "BELL" and id 0 gives the placeholder "HIDDEN". An id such
	/// as 21, or a negative id, has no entry and gives an empty string.
	/// </summary>
	public static string GetCatName (int id)
	{
		string value = string.Empty;

		try {
			// The two-level lookup uses the same order as the other getters: language first, then
			// fairy id.
			value = _localizedCats [activeLanguage] [id];
		} catch (Exception) {
		}

		return value;
	}

	/// <summary>
	/// Any `Rarity` value without an entry, or an unset language, resolves to an empty string
	/// rather than throwing.
	/// </summary>
	public static string GetRarityText (Rarity type)
	{
		string value = string.Empty;

		try {
			// The `Rarity` enum value is used directly as the key, so no conversion to int or
			// string happens.
			value = _localizedRarity [activeLanguage] [type];
		} catch (Exception) {
		}

		return value;
	}

	/// <summary>
	/// Reads the title table. Calling `GetAchiveText` with the same id gives the matching
	/// description, for example id 12 gives "NEWBIE" and "Pass 10 km" in English.
	/// </summary>
	public static string GetAchiveName(int id) {
		string value = string.Empty;

		try {
			// A missing language or an id outside 0 to 15 throws inside the try, so the empty
			// default is returned.
			value = _localizedAchiveNames [activeLanguage] [id];
		} catch (Exception) {
		}

		return value;
	}

	/// <summary>
	/// Reads `_localizedAchivesText`; it has the same fallback as `GetAchiveName`, so an unknown id
	/// gives an empty string.
	/// </summary>
	public static string GetAchiveText(int id) {
		string value = string.Empty;

		try {
			// Indexes by language, then by achievement id, in the same order as `GetAchiveName`.
			value = _localizedAchivesText [activeLanguage] [id];
		} catch (Exception) {
		}

		return value;
	}

	/// <summary>
	/// Reads `_localizedDailyQuestNames`. With ENGLISH active, id 4 returns "CATCH CATS"; id 6 or
	/// higher returns an empty string.
	/// </summary>
	public static string GetQuestText(int id) {
		string value = string.Empty;
		try {
			// Same two-level lookup as the other getters; any exception is swallowed and the empty
			// default is kept.
			value = _localizedDailyQuestNames[activeLanguage] [id];
		} catch (Exception) {
		}
		return value;
	}
}
