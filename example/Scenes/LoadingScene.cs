using UnityEngine;
using static SceneLoader;

// Scene 0 "Loading": the two splash screens and the object that lives for the whole game (kept by
// LoadingController's DontDestroyOnLoad) with every manager that outlives a scene.
public static class LoadingScene
{
	public static void Build()
	{
		GameObject game = new GameObject("Game");
		GameObject splash = new GameObject("Splash");
		GameObject s1 = Panel("Splash1", splash);
		Txt(s1, "Text1", "splash_1");
		Txt(s1, "Text2", "splash_2");
		GameObject s2 = Panel("Splash2", splash);
		Txt(s2, "Text1", "splash_3");
		Txt(s2, "Text2", "splash_4");

		Add<LoadingController>(game, "splash1", s1, "splash2", s2);
		game.AddComponent<BaseTimerManager>();
		Add<Advertise.AdManager>(game, "bannerId", "ca-app-pub-banner", "fullScreenBannerId", "ca-app-pub-interstitial", "unityAdId", "unity-game-id");
		game.AddComponent<Analytics>();
		game.AddComponent<ShopController>();
		game.AddComponent<SocialController>();
		game.AddComponent<GameAnalyticsManager>();
		game.AddComponent<FreeCoinsController>();
		game.AddComponent<NotificationManager>();
		game.AddComponent<AchievmentManager>();
		game.AddComponent<DailyQuestManager>();
		game.AddComponent<GeneralSharing>();
	}
}
