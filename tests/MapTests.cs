using System.Text.RegularExpressions;
using Xunit;

// The map and the lure driven through the host, and the rules under them: the items a tile gets by level,
// a lure that ran out while the player was away.
public class MapTests
{
	const string Map = "wait 6\nclick Play\nwait 4\n";

	/// <summary>
	/// Counts the fairies, spheres and coins among the map items, in that order.
	/// </summary>
	static int[] Items(string screen)
	{
		return new[] { "fairy", "sphere", "coin" }.Select(x => Regex.Matches(screen, @"map item \w+: " + x).Count).ToArray();
	}

	static string Line(string screen, string start)
	{
		// Throws if no line starts so, which fails the test.
		return screen.Split('\n').First(x => x.StartsWith(start));
	}

	[Fact]
	public void TheMapLaysItemsMovesWithTheGpsKeepsVisitedTilesAndGivesWhatIsTapped()
	{
		HostRun run = HostRun.Player();
		string output = run.Play(Map + "screen\ntap Ball_3\ntap Money_6\nscreen\nwait 3\nscreen\ngps 55.7539 37.6233\nwait 2\nscreen\n"
			+ "gps 55.7539 37.6208\nwait 2\nscreen\ntap Cat_1\nscreen\nclick Back\ntap Cat_1\nscreen\nclick PlayerMenu\nwait 1\nscreen\n");
		string first = HostRun.Screen(output, 1);
		// A level-1 tile gets 2 fairies, 3 spheres and 8 coins.
		Assert.Equal(new[] { 2, 3, 8 }, Items(first));
		Assert.Contains("at (540, 960)", Line(first, "player "));

		// a sphere: +1 wool; a coin: +1 (level 1) floating, then counted
		Assert.Contains("CoinsFound: +1", HostRun.Screen(output, 2));
		Assert.DoesNotContain("Ball_3", HostRun.Screen(output, 2));
		Assert.Contains("Coins: 1\n", HostRun.Screen(output, 3));
		// The 30 wool from Player plus the tapped sphere.
		Assert.Equal("31", run.Saved(_define.woolBallKey));

		// east into the next tile: the player moves, the new tile gets its own 2 cats, 3 spheres, 8 coins
		string east = HostRun.Screen(output, 4);
		Assert.NotEqual(Line(first, "map item Cat_1"), Line(east, "map item Cat_1"));
		// Two tiles: 2+2 fairies, 3−1+3 spheres, 8−1+8 coins. The taken items are not laid again.
		Assert.Equal(new[] { 4, 5, 15 }, Items(east));
		// back: the first tile shows what it kept, where it was, and nothing new is laid
		string back = HostRun.Screen(output, 5);
		Assert.Contains(Line(first, "map item Cat_1"), back);
		// Coming back lays nothing new, so the counts equal those of the two tiles.
		Assert.Equal(new[] { 4, 5, 15 }, Items(back));

		string name = Regex.Match(first, @"map item Cat_1: fairy (\w+)").Groups[1].Value;
		Assert.Contains("fairy " + name + " at", HostRun.Screen(output, 6));
		Assert.Contains("panel CatchPanel", HostRun.Screen(output, 6));
		// the cat taken into the catch view is gone from the map: tapped again, nothing happens
		Assert.Contains("> tap Cat_1\nerror: nothing to tap named Cat_1", output);
		// One fairy fewer once Cat_1 went into the catch view.
		Assert.Equal(new[] { 3, 5, 15 }, Items(HostRun.Screen(output, 7)));
		Assert.Contains("scene: PlayerMenu", HostRun.Screen(output, 8));
	}

	[Fact]
	public void ATileLaidAgainAfterTheMenuIsNotFilledTwiceWhenThePlayerComesBackToIt()
	{
		string output = HostRun.Player().Play(Map + "screen\nback\nwait 2\nclick Play\nwait 4\nscreen\ngps 55.7539 37.6233\nwait 2\nscreen\n"
			+ "gps 55.7539 37.6208\nwait 2\nscreen\n");
		// Laying the map again after the menu keeps each tile's items instead of adding to them.
		Assert.Equal(Items(HostRun.Screen(output, 1)), Items(HostRun.Screen(output, 2)));
		Assert.Equal(Items(HostRun.Screen(output, 3)), Items(HostRun.Screen(output, 4)));
	}

	[Fact]
	public void ItemsPerTileFollowTheLevelCappedAtSixAndACoinGivesUpToHalfTheLevel()
	{
		HostRun run = HostRun.Player((_define.levelKey, 3));
		// At level 3 a tile gets 2, 2 and 7.
		Assert.Equal(new[] { 2, 2, 7 }, Items(HostRun.Screen(run.Play(Map + "screen\n"), 1)));

		run = HostRun.Player((_define.levelKey, 9));
		string output = run.Play(Map + "screen\nclick Ok\ntap Money_3\nscreen\n");
		Assert.Equal(new[] { 1, 1, 4 }, Items(HostRun.Screen(output, 1)));
		int coins = int.Parse(Regex.Match(HostRun.Screen(output, 2), @"CoinsFound: \+(\d+)").Groups[1].Value);
		// At level 9 a coin gives 1 to 9 / 2 = 4.
		Assert.InRange(coins, 1, 4);
		// Player saves no money, so the total is exactly this coin.
		Assert.Equal(coins.ToString(), run.Saved(_define.moneyKey));
	}

	[Fact]
	public void TheLureSpendsDustCallsCatsPausesOffTheMapAndEndsAndWithoutDustOffersTheShop()
	{
		HostRun run = HostRun.Player((_define.lureCountKey, 1));
		string output = run.Play(Map + "click Lure\nscreen\nwait 31\nscreen\nclick Back\nwait 2\nclick Play\nwait 4\nscreen\n"
			+ "wait 90\nscreen\nclick Lure\nscreen\nclick Ok\nwait 1\nscreen\n");
		string placed = HostRun.Screen(output, 1);
		Assert.Contains("dust (lure) at (540, 960)", placed);
		Assert.Matches(@"\[Lure\] \(can't press\) 1:5\d\n", placed);
		// During 31 s of the lure one more fairy came; spheres and coins stay at level-1 counts.
		Assert.Equal(new[] { 3, 3, 8 }, Items(HostRun.Screen(output, 2)));

		// back from the menu the lure stands again and its time goes on from where it was
		string again = HostRun.Screen(output, 3);
		Assert.Contains("dust (lure) at (540, 960)", again);
		// The time went on from before the menu, still over a minute left.
		Assert.Matches(@"\[Lure\] \(can't press\) 1:[12]\d\n", again);

		string over = HostRun.Screen(output, 4);
		Assert.DoesNotContain("dust (lure)", over);
		// The only dust was spent by the first lure.
		Assert.Contains("[Lure] 0\n", over);
		Assert.Contains("dialog AddDust\n  Text: YOU DON'T HAVE ENOUGH DUST. DO YOU WANNA GO TO THE SHOP AND BY IT?", HostRun.Screen(output, 5));
		Assert.Contains("scene: PlayerMenu", HostRun.Screen(output, 6));
		Assert.Contains("panel StorePanel", HostRun.Screen(output, 6));
		Assert.Equal("0", run.Saved(_define.lureCountKey));
	}

	[Fact]
	public void ALureThatRanOutWhileAwayEndsOnTheMapElseItGoesOnWithTheTimeAway()
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// Saved 200 s ago with 40 s already run; 240 s exceeds the lure's 120.
		HostRun run = HostRun.Player((_define.lureCountKey, 1), (_define.lureTimerInfo, (now - 200) + ";40"));
		string expired = HostRun.Screen(run.Play(Map + "screen\n"), 1);
		Assert.DoesNotContain("dust (lure)", expired);
		Assert.Contains("[Lure] 1\n", expired);
		// The expired lure is cleared to 0;0 and the dust is kept.
		Assert.Equal("0;0", run.Saved(_define.lureTimerInfo));

		// 40 s run and 30 s away of its 120: about 50 s left
		run.Save((_define.lureTimerInfo, (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 30) + ";40"));
		string running = HostRun.Screen(run.Play(Map + "screen\n"), 1);
		Assert.Contains("dust (lure) at (540, 960)", running);
		// 120 − 40 − 30 = 50 s left. The range allows for slow starts.
		Assert.Matches(@"\[Lure\] \(can't press\) 0:[3-5]\d\n", running);
	}
}
