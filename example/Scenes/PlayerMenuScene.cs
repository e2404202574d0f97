/*
 * Builds the player menu: a header with coins and the three sphere counts, then one panel each for
 * the menu, store, collection, achievements, daily quests and wheel of fortune, with Back buttons
 * returning to the menu panel. The dialogs for details, coins, ads, tickets and prizes follow. The
 * last Set hands the view controller the displays and windows not already assigned to its fields.
 */
using System.Collections.Generic;
using CatMenu;
using UnityEngine;
using UnityEngine.UI;
using static SceneLoader;

// Scene 3 "PlayerMenu": store, collection, achievements, daily quests, wheel of fortune and their dialogs.
public static class PlayerMenuScene
{
	public static void Build()
	{
		GameObject root = new GameObject("PlayerMenu");
		root.AddComponent<PlayerMenuController>();
		PlayerMenuViewController v = root.AddComponent<PlayerMenuViewController>();

		GameObject header = Go("Header", root);
		Text coins = Txt(header, "Coins");
		PlayerBallInfoBar bar = Add<PlayerBallInfoBar>(header, "woolBallValue", Txt(header, "WoolSpheres"), "silverBallValue", Txt(header, "SilverSpheres"), "goldenBallValue", Txt(header, "GoldSpheres"));

		v.menuPanel = Panel("MenuPanel", root);
		Btn(v.menuPanel, "Store", null, v.StoreButtonClick);
		Btn(v.menuPanel, "Collection", "my_cats", v.CollectionButtonClick);
		Btn(v.menuPanel, "Achievements", "achieve_panel_title", v.AchieveButtonClick);
		Btn(v.menuPanel, "DailyQuests", "daily_quest", v.OnDailyQuestButtonClick);
		Btn(v.menuPanel, "Wheel", "fortune_title", v.WheelFortuneButtonClick);
		Btn(v.menuPanel, "VkGroup", null, v.OnVkGroupButtonClick);
		Btn(v.menuPanel, "Match3", null, v.OnMatch3ButtonClick);
		SwitchButton sound = Btn<SwitchButton>(v.menuPanel, "Sound", null);
		Btn(v.menuPanel, "Back", null, v.BackButtonClick);

		v.storePanel = Panel("StorePanel", root);
		Button free = Btn(v.storePanel, "FreeCoins", null, v.GetFreeCoinsButtonClick);
		Add<FreeCoinsPlayerUI>(v.storePanel, "freeMoneyButton", Add<FreeMoneyButton>(free.gameObject, "backGround", free.image), "freeCoinsText", Txt(free.gameObject, "Label"));
		// The store gets one button per entry in StaticData.PurchasesId, named by its value.
		foreach (KeyValuePair<int, string> p in StaticData.PurchasesId)
		{
			// The key is copied into a local so that each lambda keeps its own ID.
			int id = p.Key;
			// no-ads has no detail picture: its button buys straight away, as the menu's does
			if (id == (int)StorePositionID.NO_ADS)
				Btn(v.storePanel, p.Value, null, () => ShopController.GetInstance().MakePurchase(p.Value));
			else if (id != (int)StorePositionID.FREE_COINS)
				Btn(v.storePanel, p.Value, null, () => v.ShowItemDetailWindow(id));
		}
		Btn(v.storePanel, "Back", null, v.ShowMenuPanel);

		GameObject collection = Panel("CollectionPanel", root);
		Txt(collection, "Title", "my_cats");
		Text caught = Txt(collection, "Caught");
		GameObject grid = Go("Cats", collection);
		Rect(grid);
		GameObject soon = Go("MoreSoon", collection);
		// The grid holds the caught cats, and MoreSoon carries the label for cats not yet
		// available.
		CatCollectionPanel cp = Add<CatCollectionPanel>(collection, "playerCatsContent", grid.AddComponent<GridLayoutGroup>(), "notAvailableCatsLabel", soon, "notAvailableCatsText", Txt(soon, "Text"));
		cp.cellSize = new Vector2(160, 200);
		cp.rowSize = 4;
		Button collectionBack = Btn(collection, "Back", null, v.ShowMenuPanel);

		v.achievePanel = Panel("AchievementsPanel", root);
		Txt(v.achievePanel, "Title", "achieve_panel_title");
		Add<AchivePanel>(v.achievePanel, "playerAchievs", Windows.Achievements(v.achievePanel));
		Btn(v.achievePanel, "Back", null, v.ShowMenuPanel);

		v.dailyQuestPanel = Panel("DailyQuestPanel", root);
		Windows.DailyPanel(v.dailyQuestPanel);
		Btn(v.dailyQuestPanel, "Back", null, v.ShowMenuPanel);

		v.wheelOfFortunePanel = Panel("WheelPanel", root);
		GameObject wp = v.wheelOfFortunePanel;
		Txt(wp, "Title", "fortune_title");
		WheelOfFortunePanel fortune = wp.AddComponent<WheelOfFortunePanel>();
		// Spin calls the panel's Play. The panel is then given its wheel, this button and the
		// tickets text.
		Button spin = Btn(wp, "Spin", null, fortune.Play);
		Set(fortune, "wheel", Go("Wheel", wp).AddComponent<WheelOfFortune>(), "startButton", spin, "ticketsCount", Txt(wp, "Tickets"));
		Btn(wp, "FreeTickets", "free_tickets", fortune.GetFreeTicketsButtonClick);
		Btn(wp, "Back", null, v.ShowMenuPanel);

		v.tintPanel = Go("Tint", root, false);
		v.comingSoonDialog = Dlg(root, "ComingSoon", null, null, null);
		v.enoughMoneyDialog = Dlg(root, "NotEnoughCoins", "no_coins", null, "");
		v.showAdDialog = Dlg(root, "FreeCoinsInfo", "show_ad", null, "");
		v.notAdWindow = Dlg(root, "NoVideo", "watch_ad_fail", null, null);
		v.addTicketsDialog = Dlg(root, "AddTickets", "tickets_add_text", null, "");

		// The cat detail dialog also gets SetCatCollectionBackButtonActive as an extra callback.
		v.catDetailDialog = Dlg(root, "CatDetail", "detail_cat_count", null, null, v.SetCatCollectionBackButtonActive);
		GameObject cd = v.catDetailDialog.gameObject;
		Txt(cd, "JovialityTitle", "cat_frolic");
		CatDetailInfoWindow catDetail = Add<CatDetailInfoWindow>(cd, "catNameText", Txt(cd, "Name"), "catImage", Go("Picture", cd).AddComponent<Image>(),
			"rarityText", Txt(cd, "Rarity"), "quanityText", Txt(cd, "Quantity"), "catFrolicText", Txt(cd, "Joviality"));

		v.shopItemDetailDialog = Dlg(root, "ItemDetail", null, null, "");
		GameObject sd = v.shopItemDetailDialog.gameObject;
		Add<ShopDetailItemWindow>(sd, "itemImage", Go("Picture", sd).AddComponent<Image>(), "coinsIcon", Go("CoinIcon", sd).AddComponent<Image>(),
			"itemDetailText", Txt(sd, "Description"), "itemCostText", Txt(sd, "Price"));

		AlertDialog ad = Dlg(root, "AchievementDetail", null, null, null);
		GameObject a = ad.gameObject;
		AchieveDetailWindow achDetail = Add<AchieveDetailWindow>(a, "achNameText", Txt(a, "Name"), "achImage", Go("Picture", a).AddComponent<Image>(),
			"achProgress", Windows.Bar(a, "Progress"), "achDescrText", Txt(a, "Description"), "progressText", Txt(a, "Count"));

		// The prize dialog is built by hand. Its GetReward button first calls the wheel's
		// GetReward and then closes through OnOkClick.
		GameObject pd = Go("Prize", root, false);
		AlertDialog prize = pd.AddComponent<AlertDialog>();
		Txt(pd, "Title", "prize_window_title");
		Txt(pd, "Text", "prize_window_text");
		Button get = Btn(pd, "GetReward", "get_reward", fortune.GetReward, prize.OnOkClick);
		PrizeDetailWindow prizeDetail = Add<PrizeDetailWindow>(pd, "prizeImage", Go("Picture", pd).AddComponent<Image>(), "quantityText", Txt(pd, "Quantity"), "getRewardButton", get);

		// Passes the view controller the coin text, caught count, sphere bar, detail windows,
		// wheel panel, collection panel, collection Back button and Sound switch.
		Set(v, "playerMoneyText", coins, "allCatsCountInfoLabel", caught, "ballInfoBar", bar, "catDetailInfo", catDetail, "achDetailInfo", achDetail,
			"prizeDetailWindow", prizeDetail, "fortunePanel", fortune, "collectionPanel", cp, "catCollectionBackButton", collectionBack.gameObject, "soundButton", sound);
	}
}
