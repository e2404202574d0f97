/*
 * Runs PvP games through the host against a live Parse Server and checks what the player sees and
 * saves. Before each test, `Clear` deletes every `UserInfoOnline` row whose strength falls in the
 * range the test plays in, and `Enemy` posts the rows the test wants as opponents. A test
 * therefore depends on that server state, and on any row another test writes into an overlapping
 * range. `Battle` fights one round and captures the result dialog.
 */
using System.Net.Http;
using System.Text;
using System.Text.Json;
using Xunit;

// PvP through the host against the Parse Server of PARSE_SERVER_URL. Each test first clears the
// strength range it plays in (rows of earlier runs would be other opponents), then puts its own players there.
public class PvPTests
{
	/// <summary>
	/// Starts the game and waits to reach the map; each PvP script begins with this.
	/// </summary>
	const string ToMap = "wait 6\nclick Play\nwait 3\n";
	const string Battle = "click Fight\nwait 1\nclick Fight\nwait 3.5\nscreen\n";

	/// <summary>
	/// The second player only opens PvP and fills a team, and a saved token shows it registered
	/// online. The first player, with one battle left, then meets it as the opponent.
	/// </summary>
	[Fact]
	public void TwoPlayersMeetInTheArenaAndTheLastBattleStartsTheCooldown()
	{
		// 400 and 395 are within 30 % of each other; the first player has one battle left
		Clear(280, 520);
		HostRun second = HostRun.Player((_define.playerCatsKey, "20:1;19:1;17:1"));
		second.Play(ToMap + "click PvP\nwait 1\nclick YouSlot1\nclick GABRIELLA\nclick YouSlot2\nclick TIFFANY\nclick YouSlot3\nclick PEARL\nwait 1\n");
		Assert.NotNull(second.Saved(_define.tokenKey));

		HostRun first = HostRun.Player((_define.playerCatsKey, "20:1;19:1;18:1;1:1"), (_define.pvpCountKey, 1));
		// With two slots filled, `Fight` can't be pressed. The picker for the third slot lists
		// CHICHI but not TIFFANY, who is already placed. After the one battle the count is 0, so
		// pressing PvP opens the add-battles dialog.
		string output = first.Play(ToMap + "click PvP\nwait 1\nclick YouSlot1\nclick GABRIELLA\nclick YouSlot2\nclick TIFFANY\nclick Fight\nscreen\n"
			+ "click YouSlot3\nscreen\nclick CHICHI\nwait 1\n" + Battle + "click Ok\nwait 1\nscreen\nclick PvP\nscreen\nclick Ok\nwait 1\nscreen\n");
		Assert.Contains("error: button Fight can't be pressed", output);
		Assert.Contains("[Fight] (can't press) FIND", HostRun.Screen(output, 1));
		Assert.Contains("CHICHI 115", HostRun.Screen(output, 2));
		Assert.DoesNotContain("TIFFANY", HostRun.Screen(output, 2));
		string fight = HostRun.Screen(output, 3);
		Assert.Contains("Name: " + second.Saved(_define.playerNameKey), fight);
		Assert.Contains("Strength: 395", fight);
		Assert.Contains("Strength: 400", fight);
		Assert.Contains("dialog Won", fight);
		Assert.Contains("Coins: 98", fight);
		// The last battle starts the cooldown, so the map shows 0 battles and about 29:5x left.
		Assert.Matches(@"scene: Map[\s\S]*\[PvP\] 0 29:5\d", HostRun.Screen(output, 4));
		Assert.Contains("dialog AddBattles", HostRun.Screen(output, 5));
		Assert.Contains("[PvP] 2 ", HostRun.Screen(output, 6));
	}

	[Fact]
	public void OpponentsComeFromWithin30PercentOfTheTeamsStrengthNeverYourselfElseAnAI()
	{
		// the team's 264 ± 30 % = 185…343; the player's own row and the rows just outside are never found
		Clear(184, 344);
		HostRun run = HostRun.Player((_define.playerCatsKey, "3:1;10:1;20:1"), (_define.pvpTeamInfoKey, "3;10;20"));
		Enemy(run.Saved(_define.playerNameKey), 264, "3;10;20");
		Enemy("pvp-weak-" + Guid.NewGuid().ToString("N"), 184, "1;9;19");
		Enemy("pvp-strong-" + Guid.NewGuid().ToString("N"), 344, "10;18;20");
		// The only row inside the range is the player's own, so the opponent must be an AI name
		// with the player's own strength.
		string ai = HostRun.Screen(run.Play(ToMap + "click PvP\nwait 1\nclick Fight\nwait 1\nscreen\n"), 1);
		Assert.Contains("Strength: 264", ai);
		Assert.Contains(StaticData.AINames, name => ai.Contains("Name: " + name + "\n"));

		// A row at 185, the lowest that fits, is then found on the next start.
		string fit = Enemy("pvp-fit-" + Guid.NewGuid().ToString("N"), 185, "1;11;17");
		string found = HostRun.Screen(run.Play(ToMap + "click PvP\nwait 1\nclick Fight\nwait 1\nscreen\n"), 1);
		Assert.Contains("Name: " + fit + "\n", found);
		Assert.Contains("Strength: 185", found);
	}

	[Fact]
	public void FreeBattlesAreWonThenChanceDecidesAndAWinPaysAQuarterOfTheEnemy()
	{
		Clear(280, 520);
		Enemy("pvp-enemy-" + Guid.NewGuid().ToString("N"), 395, "20;19;17");
		HostRun run = HostRun.Player((_define.playerCatsKey, "20:1;19:1;18:1"), (_define.pvpTeamInfoKey, "20;19;18"), (_define.pvpFreeBattlesCount, 1));
		// Three battles with one free battle: the first is won, the second lost, the third won.
		string output = run.Play(ToMap + "click PvP\nwait 1\n" + Battle + "click Ok\nwait 1\n" + Battle + "click Ok\nwait 1\n" + Battle + "click Ok\nwait 1\n");
		string[] results = Enumerable.Range(1, 3).Select(n => HostRun.Screen(output, n).Split("dialog ")[1]).ToArray();
		Assert.Equal(new[] { "Won\n  Text: YOU WON!\n  [Ok] OK\n  Coins: 98", "Lost\n  Text: YOU LOSE:(\n  [Ok] OK", "Won\n  Text: YOU WON!\n  [Ok] OK\n  Coins: 98" }, results);
		// Two wins pay 98 each, a quarter of 395 rounded down, giving 196.
		Assert.Equal("196", run.Saved(_define.moneyKey));
		Assert.Equal("0", run.Saved(_define.pvpFreeBattlesCount));
		Assert.Equal("7", run.Saved(_define.pvpCountKey));
	}

	[Fact]
	public void TheCooldownGoesOnWhileAwayAndAddsTenBattlesWhenItEnds()
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// The cooldown started 1500 s ago, so about five minutes remain (4:xx or 5:xx). Waiting
		// 305 s ends it and the count shows 10.
		HostRun run = HostRun.Player((_define.pvpCountKey, 0), (_define.pvpTimerInfo, (now - 1500) + ";0"));
		string output = run.Play(ToMap + "screen\nwait 305\nscreen\n");
		Assert.Matches(@"\[PvP\] 0 [45]:\d\d", HostRun.Screen(output, 1));
		Assert.Contains("[PvP] 10\n", HostRun.Screen(output, 2));

		// Here the cooldown already ended while away (1860 s ago). The start adds ten more to the
		// saved 10, giving 20.
		run.Save((_define.pvpTimerInfo, (now - 1860) + ";0"));
		Assert.Contains("[PvP] 20\n", HostRun.Screen(run.Play(ToMap + "screen\n"), 1));
	}

	[Fact]
	public void WithTheServerOutOfReachTheTeamCanStillBeChangedAndAnAIPlayerIsTheOpponent()
	{
		HostRun run = HostRun.Player((_define.playerCatsKey, "20:1;19:1;18:1;1:1"));
		// Points the game at an address where the test expects no server to answer. Changing the
		// team and fighting must still work, with no exception and no token saved.
		run.Env["PARSE_SERVER_URL"] = "http://127.0.0.1:9/parse/";
		string output = run.Play(ToMap + "click PvP\nwait 1\nclick YouSlot1\nclick GABRIELLA\nclick YouSlot2\nclick TIFFANY\nclick YouSlot3\nclick CHICHI\nwait 1\n"
			+ "click YouSlot3\nclick BELL\nwait 1\nclick Fight\nwait 2\nscreen\n");
		string ai = HostRun.Screen(output, 1);
		Assert.Contains("[YouSlot3] fairy BELL\n", ai);
		Assert.Contains(StaticData.AINames, name => ai.Contains("Name: " + name + "\n"));
		Assert.Contains("[Fight] MATCH!", ai);
		Assert.DoesNotContain("Exception", output);
		Assert.Null(run.Saved(_define.tokenKey));
	}

	/// <summary>
	/// Request paths in `Clear` and `Enemy` are relative, so they resolve against this base
	/// address.
	/// </summary>
	static readonly HttpClient Cloud = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("PARSE_SERVER_URL")) };

	static PvPTests()
	{
		Cloud.DefaultRequestHeaders.Add("X-Parse-Application-Id", "YOUR_APPLICATION_ID");
	}

	/// <summary>
	/// Lists only the object ids of rows whose `teamforce` lies in [low, high], both ends included,
	/// then deletes each one. `.Result` blocks on every request, and `EnsureSuccessStatusCode`
	/// fails the test on any error status.
	/// </summary>
	static void Clear(int low, int high)
	{
		string where = Uri.EscapeDataString("{\"teamforce\":{\"$gte\":" + low + ",\"$lte\":" + high + "}}");
		JsonElement rows = JsonDocument.Parse(Cloud.GetStringAsync("classes/UserInfoOnline?limit=1000&keys=objectId&where=" + where).Result).RootElement;
		foreach (JsonElement row in rows.GetProperty("results").EnumerateArray())
			Cloud.DeleteAsync("classes/UserInfoOnline/" + row.GetProperty("objectId").GetString()).Result.EnsureSuccessStatusCode();
	}

	// Another player's team on the server, as the game saves it.
	static string Enemy(string name, int strength, string team)
	{
		// `sex` goes as its integer value.
		string row = JsonSerializer.Serialize(new { name, sex = (int)PlayerSex.FEMALE, teamforce = strength, teamlist = team });
		Cloud.PostAsync("classes/UserInfoOnline", new StringContent(row, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
		// Returns the name so tests can look for it on the fight screen.
		return name;
	}
}
