using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Through the host: progress kept over a restart (timers going on while away), the cat
// notifications, and the analytics log.
public class ProgressTests
{
	const string Start = "wait 6\nclick Play\nwait 4\n";

	// Play changes the counters (a catch, a lure, a spin, free coins, a purchase), then sound off just before quitting,
	// which saves it all: the next start shows the same.
	[Fact]
	public void QuitSavesAndARestartShowsTheSameProgress()
	{
		// 2 + 1 + 1 fairies, whose team is the same three; the catch below makes 5.
		HostRun run = HostRun.Player((_define.levelKey, 5), (_define.xpKey, 10), (_define.nextLevelXpKey, 1000), (_define.moneyKey, 100),
			(_define.goldBallKey, 1), (_define.lureCountKey, 2), (_define.playerCatsKey, "1:2;6:1;11:1"), (_define.pvpTeamInfoKey, "1;6;11"));
		string first = run.Play(Start + "click Ok\ntap Cat_1\nwait 2\nclick NextSphere\nclick NextSphere\nswipe 540 960 540 1600\nwait 3\nclick Ok\nclick Ok\nwait 2\n"
			+ "click Lure\nwait 2\nscreen\nclick PlayerMenu\nclick Wheel\nclick Spin\nwait 4\nclick GetReward\nscreen\n"
			+ "click Back\nclick Store\nclick FreeCoins\nclick one_ball\nclick Ok\nclick Back\nclick Collection\nscreen\nclick Back\nclick Sound\n");
		// Dust left after the first run's lure, as saved on quit.
		string dust = run.Saved(_define.lureCountKey);
		string second = run.Play(Start + "screen\nwait 120\nscreen\nclick PlayerMenu\nscreen\nclick Wheel\nscreen\nclick Back\nclick Store\nclick Back\nclick Collection\nscreen\n"
			+ "click Back\nclick Store\nscreen\nclick Back\nclick Back\nwait 3\nclick PvP\nwait 2\nscreen\n");

		string map = HostRun.Screen(first, 1), mapAgain = HostRun.Screen(second, 1);
		// The lure has just started; after the restart its timer goes on below 2 minutes.
		Assert.Matches(@"\[Lure\] \(can't press\) 1:5\d", map);
		Assert.Matches(@"\[Lure\] \(can't press\) 1:[0-5]\d", mapAgain);
		foreach (string line in new[] { "Level: ", "bar Xp: ", "[PvP] " })
			Assert.Equal(Line(map, line), Line(mapAgain, line));
		// the lure ends in its time and shows the dust left
		Assert.Contains("[Lure] " + dust, HostRun.Screen(second, 2));
		Assert.Contains("[Sound] (muted)", HostRun.Screen(second, 3));
		// The ticket count after the spin is the same after the restart.
		Assert.Equal(Line(HostRun.Screen(first, 2), "Tickets: "), Line(HostRun.Screen(second, 4), "Tickets: "));
		// coins, spheres and the caught fairies with their counts
		string collection = HostRun.Screen(first, 3);
		Assert.Contains("Caught: 5", collection);
		// The whole collection screen is unchanged by the restart.
		Assert.Equal(collection.Trim(), HostRun.Screen(second, 5).Trim());
		// The 5-minute free-coins cooldown less the 120 s waited and the time the steps take.
		Assert.Matches(@"\[FreeCoins\] \(can't press\) AVAILABLE THROUGH  2:[2-5]\d", HostRun.Screen(second, 6));
		string team = HostRun.Screen(second, 7);
		foreach (string slot in new[] { "[YouSlot1] fairy BELL", "[YouSlot2] fairy CAROLINE", "[YouSlot3] fairy MAYAN" })
			Assert.Contains(slot, team);
	}

	// The free-coins cooldown counts the time the game was closed: it goes on, then it ran out meanwhile.
	[Fact]
	public void TheFreeCoinsCooldownGoesOnWhileAwayAndEndsIfItRanOutMeanwhile()
	{
		// A 100 s cooldown with the game closed 60 s ago: 100 − 60 − 6 = 34 s left, so 0:2x or
		// 0:3x.
		HostRun run = HostRun.Player((_define.timerTickKey, 100), (_define.lastTimeKey, (Now() - 60).ToString()));
		string going = run.Play("wait 6\nscreen\n");
		Assert.Matches(@"\[FreeCoins\] \(can't press\) FREE COINS AVAILABLE THROUGH  0:[23]\d", HostRun.Screen(going, 1));

		// Closed 200 s ago, more than the 100 s the cooldown had.
		run.Save((_define.lastTimeKey, (Now() - 200).ToString()));
		string ended = run.Play("wait 6\nscreen\n");
		Assert.Contains("[FreeCoins] FREE COINS FOR AD WATCHING", HostRun.Screen(ended, 1));
	}

	// The third notification (an epic fairy) came while the game was closed: an epic fairy stands next to the player.
	// The start schedules all three again (12 h, a day, two days on), so the next start has none due.
	[Fact]
	public void ANotificationThatCameWhileAwayPutsAFairyOfItsRarityNextToThePlayer()
	{
		long now = Now();
		// Two notifications an hour ahead and the third 60 s past.
		HostRun run = HostRun.Player((_define.levelKey, 5), (_define.catNotificationKey, DataParser.WriteInt64Mass(new[] { now + 3600, now + 3600, now - 60 })));
		string came = HostRun.Screen(run.Play(Start + "screen\n"), 1);
		long[] scheduled = DataParser.ReadInt64Mass(run.Saved(_define.catNotificationKey));
		// Adding 1800 before dividing rounds to the nearest hour, so a few seconds of start-up
		// don't matter.
		Assert.Equal(new long[] { 12, 24, 48 }, scheduled.Select(x => (x - now + 1800) / 3600));
		string none = HostRun.Screen(run.Play(Start + "screen\n"), 1);

		// Localizator loads its pictures once, when first used in this process: from the game's resources
		EngineHost.ResourcesRoot = Path.Combine(HostRun.Root, "src", "Assets", "Resources");
		Localizator.activeLanguage = Language.ENGLISH;
		// Ids 11 to 15, named in English as the screens show them.
		string[] epic = Enumerable.Range(11, 5).Select(Localizator.GetCatName).ToArray();
		Assert.Contains(FairiesNextToPlayer(came), epic.Contains);
		Assert.DoesNotContain(FairiesNextToPlayer(none), epic.Contains);
	}

	// A first start: the tutorial, the player menu's store (free coins, a sphere bought, a bundle left unpaid), PvP, quit.
	[Fact]
	public void SessionScreensPurchasesPvPAndTutorialReachTheAnalyticsLog()
	{
		// No saved player, so this is a first start with the tutorial.
		HostRun run = new HostRun();
		// A unique name for each run.
		run.Play(Start + "wait 1\nclick Boy\ntype Name p" + Guid.NewGuid().ToString("N") + "\nclick Ok\nwait 3\ntap Cat_1\nwait 2\nswipe 540 960 540 1575\nwait 3\n"
			+ "click Ok\nwait 2\nclick Ok\nclick Lure\nwait 125\nclick Ok\nwait 2\nclick PlayerMenu\nclick Store\nclick FreeCoins\nclick Ok\n"
			+ "click one_ball\nclick Ok\nclick pack_1\nclick Ok\nclick Back\nclick Back\nwait 3\nclick PvP\nwait 2\n");

		string[] events = File.ReadAllLines(Path.Combine(run.Folder, "analytics.log")).Select(l =>
		{
			JsonElement e = JsonDocument.Parse(l).RootElement;
			JsonElement p = e.GetProperty("properties");
			// "event name property names", or the event name alone when properties isn't an
			// object.
			return e.GetProperty("event").GetString() + (p.ValueKind == JsonValueKind.Object ? " " + string.Join(" ", p.EnumerateObject().Select(x => x.Name)) : "");
		}).ToArray();
		string[] expected = { "session_start session_start", "screen_map", "tutorial tutorial_begin", "screen_catch", "map_select_item item_type",
			"tutorial tutorial_ended", "screen_player_menu", "screen_shop", "purchase_success item_type one_ball", "pvp_mode_activated", "session_end session_end" };
		// The expected events must come in this order; other events may come between them.
		int at = 0;
		foreach (string e in events)
			if (at < expected.Length && e == expected[at])
				at++;
		Assert.True(at == expected.Length, "missing " + (at < expected.Length ? expected[at] : "") + " in\n" + string.Join("\n", events));
		// The unpaid bundle logs no event at all.
		Assert.DoesNotContain(events, e => e.Contains("pack_1"));
	}

	static string Line(string screen, string start)
	{
		// Throws when no line starts so, which fails the test.
		return screen.Split('\n').Select(x => x.Trim()).First(x => x.StartsWith(start));
	}

	// The fairies on the map within 250 px of the player (at the centre of the screen).
	static IEnumerable<string> FairiesNextToPlayer(string screen)
	{
		// |dx| and |dy| both under 250: a square around the player, not a circle.
		return Regex.Matches(screen, @"fairy (\w+) at \((\d+), (\d+)\)").Where(m => Math.Abs(int.Parse(m.Groups[2].Value) - 540) < 250
			&& Math.Abs(int.Parse(m.Groups[3].Value) - 960) < 250).Select(m => m.Groups[1].Value);
	}

	static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}
}
