using System.Text.RegularExpressions;
using Dordevel.Purchasing;
using UnityEngine;
using Xunit;

// Played through the host from a saved player: the store, the collection, the achievements,
// the daily quests and the wheel of fortune of the player menu; then the rules they rest on.
public class PlayerMenuTests
{
	/// <summary>
	/// 6 s passes both splashes (the menu is up by 5 s), then 4 s for the map to come up.
	/// </summary>
	const string Start = "wait 6\nclick Play\nwait 4\n";

	[Fact]
	public void TheStoreSellsForCoinsAndBillingLeavesEverythingUnpaid()
	{
		// 0 coins and no dust, so every change below is one of this test's steps.
		HostRun run = HostRun.Player((_define.moneyKey, 0), (_define.freeCoinsWindowShowedKey, 1), (_define.lureCountKey, 0));
		string output = run.Play(Start + "click PlayerMenu\nclick Store\nclick FreeCoins\nscreen\nclick Ok\nclick FreeCoins\nclick one_ball\nscreen\nclick Ok\nscreen\n"
			+ "click gold_1\nclick Ok\nscreen\nclick Ok\nclick pack_1\nscreen\nclick Ok\nclick ad\nclick lure_1\nclick Ok\nscreen\n");

		Assert.Contains("DO YOU WANNA SHOW VIDEO AD AND TAKE 50 COINS?", HostRun.Screen(output, 1));
		string detail = HostRun.Screen(output, 2);
		Assert.Contains("Coins: 50", detail);
		// The 5-minute cooldown has just started, so it shows 4:5x.
		Assert.Contains("[FreeCoins] (can't press) AVAILABLE THROUGH  4:5", detail);
		Assert.Contains("error: button FreeCoins can't be pressed", output);
		Assert.Contains("Description: SIMPLE SPHERE", detail);
		Assert.Contains("Price: 10", detail);
		string bought = HostRun.Screen(output, 3);
		// The sphere cost 10 of the 50 coins, and the 30 starting wool spheres become 31.
		Assert.Contains("Coins: 40", bought);
		Assert.Contains("WoolSpheres: 31", bought);

		// 1000 coins for a golden sphere: the not-enough dialog, whose OK asks billing for a coin pack
		Assert.Contains("YOU DON'T HAVE ENOUGH COINS", HostRun.Screen(output, 4));
		Assert.Contains("BuyProductID FAIL: coins_500", output);
		// a real-money bundle: no price known, billing answers unpaid; so do no-ads and dust for money
		Assert.DoesNotContain("Price:", HostRun.Screen(output, 5));
		foreach (string id in new[] { "pack_1", "ad", "lure_1" })
			Assert.Contains("BuyProductID FAIL: " + id + " was not paid", output);
		string after = HostRun.Screen(output, 6);
		Assert.Contains("Coins: 40", after);
		Assert.Contains("GoldSpheres: 0", after);
		// The unpaid dust purchase leaves the saved count at 0.
		Assert.Equal("0", run.Saved(_define.lureCountKey));
	}

	[Fact]
	public void TheCollectionShowsCaughtFairiesWithTheirCountsAndTheRestAsEmptyFrames()
	{
		// 2 + 1500 are caught; 1500 shows as 1k.
		HostRun run = HostRun.Player((_define.playerCatsKey, DataParser.WriteDictionaryIntInt(new Dictionary<int, int> { { 1, 2 }, { 6, 1500 } })));
		string output = run.Play(Start + "click PlayerMenu\nclick Collection\nscreen\nclick HIDDEN\nclick CAROLINE\nscreen\n");

		string list = HostRun.Screen(output, 1);
		Assert.Contains("Caught: 1502", list);
		Assert.Contains("BELL 2 fairy BELL", list);
		Assert.Contains("CAROLINE 1k fairy CAROLINE", list);
		// Exactly 18 empty frames: one for each fairy that isn't caught, so one per caught fairy
		// fewer.
		Assert.Equal(18, Regex.Matches(list, @"\(can't press\) HIDDEN empty frame").Count);
		Assert.Contains("error: button HIDDEN can't be pressed", output);
		// every fairy opens at level 1: no "more fairies since level N"
		Assert.DoesNotContain("MORE FAIRIES", list);
		string detail = HostRun.Screen(output, 2);
		foreach (string line in new[] { "dialog CatDetail", "Name: CAROLINE", "Rarity: RARE", "Quantity: 1500", "Joviality: 42" })
			Assert.Contains(line, detail);
	}

	// Level 4: the panel isn't open yet. A golden sphere catches on the first throw, which levels up to 5 and completes
	// three achievements (50 + 5 + 10 wool spheres); a second such catch completes nothing again.
	[Fact]
	public void CatchesCompleteAchievementsWhoseRewardComesOnce()
	{
		// 30 xp short of level 5, and two golden spheres, one for each catch.
		HostRun run = HostRun.Player((_define.levelKey, 4), (_define.goldBallKey, 2), (_define.nextLevelXpKey, 30));
		string catchWithGold = "wait 2\nclick NextSphere\nclick NextSphere\nswipe 540 960 540 1600\nwait 3\nscreen\n";
		string output = run.Play(Start + "click Ok\nclick PlayerMenu\nclick Achievements\nscreen\nclick Ok\nclick Back\nwait 3\ntap Cat_1\n" + catchWithGold
			+ "click Ok\nclick Ok\nwait 2\nclick Ok\ntap Cat_2\n" + catchWithGold + "click Ok\nwait 2\nclick Ok\nclick PlayerMenu\nclick Achievements\nclick Achievement3\nscreen\n");

		// Level 4 is below the level the panel opens at.
		Assert.Contains("AVAILABLE SINCE LEVEL 5", HostRun.Screen(output, 1));
		string done = HostRun.Screen(output, 2);
		Assert.Contains("dialog AchievementDone", done);
		Assert.Contains("Name: SNIPER", done);
		Assert.Contains("Count: x10", done);
		// The second catch reaches the catch dialog, and no achievement dialog follows.
		string again = HostRun.Screen(output, 3);
		Assert.Contains("FAIRY CATCHED", again);
		Assert.DoesNotContain("AchievementDone", again);
		string panel = HostRun.Screen(output, 4);
		// 30 + 50 + 5 + 10 = 95 wool spheres; "Count: 2/30" counts the two golden spheres thrown.
		foreach (string line in new[] { "WoolSpheres: 95", "THE FIRST GOLD! COMPLETED", "KITTY! COMPLETED", "SNIPER COMPLETED", "IT'S THE WHOLE COLLECTION! 2/40",
			"dialog AchievementDetail", "Description: Spend 30 any balls", "Count: 2/30" })
			Assert.Contains(line, panel);
	}

	[Fact]
	public void FromLevelThreeADailyQuestOpensAdvancesCompletesAndTheNextComesADayLater()
	{
		// Level 2 is below the quest level, so no quest opens at the start.
		HostRun run = HostRun.Player((_define.levelKey, 2));
		string soon = run.Play(Start + "screen\nclick PlayerMenu\nclick DailyQuests\nscreen\n");
		Assert.DoesNotContain("NewQuest", HostRun.Screen(soon, 1));
		Assert.Contains("AVAILABLE SINCE LEVEL 3", HostRun.Screen(soon, 2));

		run.Save((_define.levelKey, 3));
		Assert.Contains("dialog NewQuest", HostRun.Screen(run.Play(Start + "screen\n"), 1));
		// The quest time is saved in Unix seconds, within a minute before now.
		long opened = Convert.ToInt64(run.Saved(_define.questTime));
		Assert.InRange(opened, Now() - 60, Now());

		// the quest "collect 10 spheres" at 9: one sphere found completes it (+3 silver); no new quest within the day
		File.WriteAllText(Path.Combine(run.Data, _define.dailyQuestFile + ".progress"), "[2,9]");
		string output = run.Play(Start + "screen\ntap Ball_3\nscreen\nclick Ok\nclick PlayerMenu\nclick DailyQuests\nscreen\n");
		Assert.DoesNotContain("NewQuest", HostRun.Screen(output, 1));
		string done = HostRun.Screen(output, 2);
		Assert.Contains("dialog QuestDone", done);
		Assert.Contains("Quest: COLLECT BALLS", done);
		Assert.Contains("Count: x3", done);
		string panel = HostRun.Screen(output, 3);
		Assert.Contains("SilverSpheres: 3", panel);
		Assert.Contains("Count: COMPLETED", panel);
		// Counted from the quest time, a day less the minutes spent shows as 23:5x.
		Assert.Contains("Time: NEXT DAILY QUEST AFTER 23:5", panel);

		// Moving the quest time back one full quest period makes the day over without waiting.
		run.Save((_define.questTime, (opened - _define.dailyQuestTime).ToString()));
		string next = run.Play(Start + "screen\nclick Ok\nclick PlayerMenu\nclick DailyQuests\nscreen\n");
		Assert.Contains("dialog NewQuest", HostRun.Screen(next, 1));
		// A new quest starts without the last one's progress.
		Assert.Contains("bar Progress: 0%", HostRun.Screen(next, 2));
	}

	// No tickets: the add-tickets dialog leads to the store; a video gives 1–3; a spin spends one and its prize is given once.
	[Fact]
	public void TheWheelSpendsATicketPerSpinAndGivesItsPrizeOnce()
	{
		// No tickets, so Spin opens the add-tickets dialog instead of spinning.
		HostRun run = HostRun.Player((_define.ticketCountKey, 0), (_define.lureCountKey, 0));
		string output = run.Play(Start + "click PlayerMenu\nclick Wheel\nclick Spin\nscreen\nclick Ok\nscreen\nclick Back\nclick Wheel\nclick FreeTickets\nscreen\n"
			+ "click Spin\nscreen\nwait 4\nscreen\nclick GetReward\nclick GetReward\nscreen\n");

		Assert.Contains("dialog AddTickets", HostRun.Screen(output, 1));
		Assert.Contains("panel StorePanel", HostRun.Screen(output, 2));
		// The video gives a random 1 to 3 tickets, read back from the screen.
		int tickets = int.Parse(Regex.Match(HostRun.Screen(output, 3), @"Tickets: (\d+)").Groups[1].Value);
		Assert.InRange(tickets, 1, 3);
		string spinning = HostRun.Screen(output, 4);
		Assert.Contains("Tickets: " + (tickets - 1), spinning);
		// The spin takes its ticket at once, and Spin stays disabled while the wheel turns.
		Assert.Contains("[Spin] (can't press)", spinning);

		Match prize = Regex.Match(HostRun.Screen(output, 5), @"dialog Prize[\s\S]*picture: popup_(\w+)\s+Quantity: x(\d+)");
		Assert.True(prize.Success);
		// The prize dialog closes on the first GetReward, so the second click finds no button.
		Assert.Contains("error: no visible button GetReward", output);
		Assert.DoesNotContain("Prize", HostRun.Screen(output, 6));
		(string key, int had) = prize.Groups[1].Value switch
		{
			"ball1" => (_define.woolBallKey, 30), "ball2" => (_define.silverBallKey, 0), "ball3" => (_define.goldBallKey, 0),
			"tickets" => (_define.ticketCountKey, tickets - 1), "food" => (_define.lureCountKey, 0), _ => (_define.moneyKey, 0)
		};
		// The saved count is the count before the spin plus the prize quantity.
		Assert.Equal((had + int.Parse(prize.Groups[2].Value)).ToString(), run.Saved(key));
	}

	// Billing answers unpaid in the host; here the test's own call makes it paid, in-process through the game's purchase code.
	[Fact]
	public void APaidBundleGivesAllItsParts()
	{
		// An in-process engine, with a fresh temp folder so no saved prefs from other runs are
		// loaded.
		EngineHost.ResourcesRoot = Path.Combine(HostRun.Root, "src", "Assets", "Resources");
		EngineHost.PersistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "catpvp-test-" + Guid.NewGuid().ToString("N"))).FullName;
		EngineHost.PlayerPrefsPath = Path.Combine(EngineHost.PersistentDataPath, "prefs.txt");
		StaticData.Init();
		// The shop object is created only when none exists yet in this process.
		if (ShopController.GetInstance() == null)
			new GameObject("Shop").AddComponent<ShopController>();
		PlayerInfo info = Player.Instance.GetInfo();
		// The encoded values as they were, put back in finally.
		string money = info.money, lure = info.lureCount, gold = info.playerBalls[BallType.GOLD];
		try
		{
			Purchaser.TestPaid = true;
			ShopController.GetInstance().MakePurchase(_define.bundleBeginId);
			// The bundle adds 500 coins, 5 golden spheres and 2 dust; the values are stored
			// encoded, hence Decode.
			Assert.Equal(int.Parse(money.Decode()) + 500, int.Parse(info.money.Decode()));
			Assert.Equal(int.Parse(gold.Decode()) + 5, int.Parse(info.playerBalls[BallType.GOLD].Decode()));
			Assert.Equal(int.Parse(lure.Decode()) + 2, int.Parse(info.lureCount.Decode()));
		}
		finally
		{
			// StaticData is shared by the tests of this process: leave the player as it was
			Purchaser.TestPaid = false;
			info.money = money;
			info.lureCount = lure;
			info.playerBalls[BallType.GOLD] = gold;
		}
	}

	/// <summary>
	/// Unix seconds, the unit of the saved times.
	/// </summary>
	static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}
}
