using Xunit;

// The start, play, the menu extras and the back key, driven through the host as a player would.
public class StartTests
{
	/// <summary>
	/// Splash 1 shows at 0 s and splash 2 at 2 s; the menu is up by 5 s.
	/// </summary>
	const string Menu = "wait 6\n";

	static int Screens(string output)
	{
		// Each screen command is echoed as "> screen".
		return output.Split("> screen").Length - 1;
	}

	[Fact]
	public void StartShowsTheSplashesThenTheMenuSavesTheDefaultsAndASecondStartLoadsTheSaved()
	{
		HostRun run = new HostRun();
		string first = run.Play("screen\nwait 2\nscreen\nwait 3\nscreen\n");
		Assert.Contains("panel Splash1\n  Text1: Don't forget turn on internet!", HostRun.Screen(first, 1));
		Assert.Contains("panel Splash2\n  Text1: And don't forget turn on GPS!", HostRun.Screen(first, 2));
		Assert.Contains("scene: Menu\npanel MenuPanel\n  [Play] PLAY", HostRun.Screen(first, 3));
		// The defaults saved at the first start: 30 wool spheres, 3 tickets, level 1 and 0 coins.
		Assert.Equal(new[] { "30", "3", "1", "0" }, new[] { _define.woolBallKey, _define.ticketCountKey, _define.levelKey, _define.moneyKey }.Select(run.Saved));

		run.Save((_define.moneyKey, 250), (_define.levelKey, 2));
		string map = HostRun.Screen(run.Play(Menu + "click Play\nwait 2\nscreen\n", "--lang", "ru"), 1);
		Assert.Contains("LevelTitle: УРОВЕНЬ\nLevel: 2\nCoins: 250", map);
		Assert.Contains("Title: ВЫБЕРИ ПЕРСОНАЖА", map);
		// The saved wool count is kept, not reset to the default.
		Assert.Equal("30", run.Saved(_define.woolBallKey));
	}

	[Fact]
	public void PlayNeedsAGpsDeviceInternetAndGpsThenOpensTheMapWithAnInterstitialEveryThirdTime()
	{
		HostRun run = HostRun.Player();
		string noDevice = run.Play(Menu + "click Play\nscreen\nclick Ok\n", "--no-gps-device");
		Assert.Contains("dialog NoGps\n  Text: Sorry, your device doesn't have GPS.", HostRun.Screen(noDevice, 1));
		Assert.Contains("> click Ok\nOpenURL: market://details?id=com.selrarel.cats.go.offline", noDevice);

		// No reachable time service, so the game counts as offline.
		run.Env["TIME_SERVICE_URL"] = "http://127.0.0.1:9/timestamp.php";
		string offline = run.Play(Menu + "click Play\nscreen\nclick Ok\ngps off\nclick Play\nscreen\nclick Ok\n");
		Assert.Contains("dialog NoConnection\n  Text: TURN ON INTERNET TO PLAY THE GAME\n  [Ok] TURN ON", HostRun.Screen(offline, 1));
		Assert.Contains("Text: TURN ON GPS AND INTERNET TO PLAY THE GAME", HostRun.Screen(offline, 2));
		// Three parts means both Ok clicks opened the Wi-Fi settings.
		Assert.Equal(3, offline.Split("> click Ok\nphone: opens the Wi-Fi settings").Length);

		run.Env.Remove("TIME_SERVICE_URL");
		string online = run.Play(Menu + "gps off\nclick Play\nscreen\nclick Ok\ngps on\nclick Play\nwait 2\nclick Back\nclick Play\nwait 2\nclick Back\nclick Play\nwait 2\nscreen\n"
			+ "click Back\nclick Play\nwait 2\nclick Back\nclick Play\nwait 2\nclick Back\nclick Play\nwait 2\n");
		Assert.Contains("dialog NoConnection\n  Text: TURN ON GPS TO PLAY THE GAME", HostRun.Screen(online, 1));
		Assert.Contains("> click Ok\nphone: opens the location settings", online);
		Assert.Contains("scene: Map", HostRun.Screen(online, 2));
		Assert.Contains("[PlayerMenu]", HostRun.Screen(online, 2));
		// the no-GPS try isn't counted; of the six that open the map, the third and the sixth show the interstitial
		Assert.Equal(new[] { false, false, false, true, false, false, true }, online.Split("> click Play").Skip(1).Select(p => p.Split("\n> ")[0].Contains("interstitial")));
	}

	[Fact]
	public void MenuExtrasOpenAddressesLeaveBillingUnpaidGiveFreeCoinsAfterACooldownAndKeepTheSound()
	{
		HostRun run = new HostRun();
		string output = run.Play(Menu + "click MoreGames\nclick VkGroup\nclick NoAds\nclick Restore\nclick FreeCoins\nscreen\nclick Ok\nscreen\n"
			+ "wait 290\nclick FreeCoins\nwait 12\nscreen\nclick FreeCoins\nclick Sound\nclick Quit\nscreen\n");
		Assert.Contains("> click MoreGames\nOpenURL: market://search?q=selrarel&c=apps", output);
		Assert.Contains("> click VkGroup\nOpenURL: https://vk.com/go.cats", output);
		Assert.Contains("BuyProductID FAIL: ad was not paid", output);
		Assert.Contains("dialog FreeCoinsInfo\n  Text: DO YOU WANNA SHOW VIDEO AD AND TAKE 50 COINS?", HostRun.Screen(output, 1));
		Assert.Matches(@"\[FreeCoins\] \(can't press\) FREE COINS AVAILABLE THROUGH +(5:00|4:59)\n", HostRun.Screen(output, 2));
		Assert.Contains("> click FreeCoins\nerror: button FreeCoins can't be pressed", output);
		Assert.Contains("[FreeCoins] FREE COINS FOR AD WATCHING", HostRun.Screen(output, 3));
		Assert.Contains("[NoAds] TURN OFF AD", HostRun.Screen(output, 3));
		// Quit ended the game there and saved: two videos without a second explaining dialog, the sound off, ads still on
		Assert.Equal(3, Screens(output));
		// Two videos, each worth one free-money reward.
		Assert.Equal((2 * _define.freeMoneyReward).ToString(), run.Saved(_define.moneyKey));
		// Sound 0 is muted, and ads are still on because the no-ads purchase went unpaid.
		Assert.Equal(new[] { "0", "1" }, new[] { run.Saved(_define.soundKey), run.Saved(_define.advInitKey) });
		Assert.Contains("[Sound] (muted)", HostRun.Screen(run.Play(Menu + "screen\n"), 1));
	}

	[Fact]
	public void BackKeyLeavesTheCatchViewAndTheLoadedMapForTheMenuAndQuitsFromTheMenu()
	{
		HostRun run = HostRun.Player();
		// Moves the fix away with the GPS off, then waits 80 s so the loading dialog goes through
		// its titles.
		string output = run.Play(Menu + "click Play\nwait 2\ntap Cat_1\nwait 1\nscreen\nback\nscreen\n"
			+ "click Play\ngps off\ngps 55.80 37.70\nwait 80\nback\nscreen\ngps on\nwait 2\nback\nscreen\nback\nscreen\n");
		Assert.Contains("panel CatchPanel", HostRun.Screen(output, 1));
		Assert.Contains("scene: Menu", HostRun.Screen(output, 2));
		// moved off the laid tiles with the GPS off, the map waits for a fix: not loaded, back keeps it
		Assert.Contains("scene: Map", HostRun.Screen(output, 3));
		Assert.Contains("dialog NoGps\n  Text: TURN ON GPS TO PLAY THE GAME", HostRun.Screen(output, 3));
		// its loading dialog keeps changing its title, past the last of them
		Assert.Matches(@"dialog Loading\n  Text: \w", HostRun.Screen(output, 3));
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("scene: Menu", HostRun.Screen(output, 4));
		// The last back quits from the menu, so the fifth screen command never runs.
		Assert.Equal(4, Screens(output));
		// Quitting saves the last time.
		Assert.NotNull(run.Saved(_define.lastTimeKey));
	}
}
