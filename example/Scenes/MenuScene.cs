/*
 * Builds the main menu: one root with MenuController, BackTracker and MenuViewController, and a
 * panel of buttons wired to the view controller. An inactive tint and the menu's dialogs,
 * connection, GPS, video, free coins and new quest, are set into the view controller's fields.
 */
using Menu;
using UnityEngine;
using UnityEngine.UI;
using static SceneLoader;

// Scene 1 "Menu": play, sound, free coins, more games, VK group, no-ads, restore, quit, cross-promotion.
public static class MenuScene
{
	public static void Build()
	{
		GameObject root = new GameObject("Menu");
		MenuController mc = root.AddComponent<MenuController>();
		root.AddComponent<BackTracker>();
		MenuViewController mvc = root.AddComponent<MenuViewController>();

		GameObject panel = Panel("MenuPanel", root, true);
		Btn(panel, "Play", "play", mvc.OnPlayButttonClick);
		Button free = Btn(panel, "FreeCoins", "menu_watch_ad_title", mvc.OnWatchVideoButtonClick);
		// FreeMoneyButton takes the button's image and its first child text, and FreeCoinsMenuUI
		// wraps it together with a separate Info text.
		Add<FreeCoinsMenuUI>(free.gameObject, "menuFreeMoneyButton", Add<FreeMoneyButton>(free.gameObject, "backGround", free.image, "buttonText", free.GetComponentInChildren<Text>()),
			"menuFreeCoinsText", Txt(free.gameObject, "Info"));
		// Sound gets no click handler here; the screen command shows its on or muted state from
		// mState.
		SwitchButton sound = Btn<SwitchButton>(panel, "Sound", null);
		Btn(panel, "MoreGames", "more_games", mvc.OnMoreGamesButtonClick);
		Btn(panel, "VkGroup", null, mvc.OnVkGroupButtonClick);
		Button noAds = Btn(panel, "NoAds", "ad", mvc.TurnOffAdButtonClick);
		noAds.gameObject.AddComponent<AdvertiseButton>();
		Btn(panel, "Restore", "restore", mvc.RestorePurchasesButtonClick);
		Btn(panel, "Quit", null, mvc.OnCloseAppButtonClick);
		Button promo = Btn(panel, "MoreFromUs", null, mvc.OnDordevelAdButtonClick);
		WazzappsAdButton wazzapps = Add<WazzappsAdButton>(promo.gameObject, "buttonImage", promo.image);

		GameObject tint = Go("Tint", root, false);
		Set(mvc, "menuPanel", panel, "tint", tint, "turnOffAdButton", noAds.gameObject, "soundButton", sound, "wazzapsAdButton", wazzapps,
			"notConnectionWindow", Dlg(root, "NoConnection", null, null, null, mc.OpenConnectionSettings),
			"noGPSWindow", Dlg(root, "NoGps", null, "download", null),
			"notAdWindow", Dlg(root, "NoVideo", "watch_ad_fail", null, null),
			"freeCoinsWindow", Dlg(root, "FreeCoinsInfo", "show_ad", null, null),
			"newDailyQuestWindow", Windows.NewQuest(root));
	}
}
