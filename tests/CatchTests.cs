/*
 * Drives the game's host process with scripted command strings and checks the printed screens and
 * the saved PlayerPrefs after a win, a miss, an escape and the tutorial. Most tests build a saved
 * player with HostRun.Player and reach the catch view through the Catch prefix; the tutorial test
 * starts from a fresh HostRun. HostRun.Screen slices the output by the n-th screen command, and
 * run.Saved reads back what the game wrote to its prefs file once the process ended.
 */
using System.Net.Http;
using System.Text;
using Xunit;

// The catch and the tutorial driven through the host, and the rules under the catch: which sphere can be
// escaped, the hit radius of each sphere, the cat's escape when the time or the spheres run out.
// Seed 1 puts the first map cat, ROSE, at the catch view's point (291, 1376): a swipe to (209, 1513) hits it.
public class CatchTests
{
	/// <summary>
	/// Shared opening of the scripts: wait for the start, press Play, wait for the map, then tap
	/// the map item Cat_1, which opens the catch view.
	/// </summary>
	const string Catch = "wait 6\nclick Play\nwait 4\ntap Cat_1\n";
	/// <summary>
	/// Regex alternation of the cat's lines after a miss; any one of them passes, and it is used as
	/// a prefix when the panel lines must follow it directly.
	/// </summary>
	const string Misses = "CatSays: (Don't catch me|Stroke me!|You're missed|Missed!)\n";

	[Fact]
	public void ASwipeSpendsTheSphereGoldCatchesTheWinGivesXpALevelAndTheCollectionAndIsShared()
	{
		// 60 xp with 65 needed: the 24 xp of this catch crosses the threshold, which is why a
		// LevelUpPanel appears at screen 6.
		HostRun run = HostRun.Player((_define.goldBallKey, 1), (_define.xpKey, 60), (_define.nextLevelXpKey, 65));
		// Screens in order: 1 the catch view, 2 after a short swipe, 3 after a spent miss, 4 with
		// the golden sphere chosen by two NextSphere clicks, 5 the result, 6 after Share and its
		// Ok, 7 after the level-up Ok, 8 the collection.
		string output = run.Play(Catch + "screen\nswipe 540 960 560 990\nscreen\nswipe 540 960 1000 1500\nwait 0.5\nscreen\nwait 2\n"
			+ "click NextSphere\nclick NextSphere\nscreen\nswipe 540 960 540 1200\nwait 2\nscreen\nclick Ok\nclick Share\nclick Ok\nscreen\n"
			+ "click Ok\nscreen\nclick PlayerMenu\nwait 1\nclick Collection\nwait 1\nscreen\n");
		// The seeded layout: ROSE at (291, 1376), the sphere at (540, 960), 42 seconds, and 30
		// spheres from the wool default of HostRun.Player.
		Assert.Contains("fairy ROSE at (291, 1376)\nsimple sphere at (540, 960)\npanel CatchPanel\n  Time: 42\n  Spheres: 30\n", HostRun.Screen(output, 1));
		// too short a swipe throws nothing; a wide one is spent and missed: the cat speaks
		Assert.Contains("Spheres: 30\n", HostRun.Screen(output, 2));
		// The miss spends exactly one sphere, 30 to 29; the time is matched loosely because it
		// counts down during the waits.
		Assert.Matches(Misses + "  Time: \\d+\n  Spheres: 29\n", HostRun.Screen(output, 3));

		// the golden sphere (the spheres the player has: no further one) catches though thrown past the cat
		string gold = HostRun.Screen(output, 4);
		Assert.Contains("golden sphere at (540, 960)", gold);
		Assert.Contains("Spheres: 1\n  [Back] \n  [PrevSphere] ", gold);
		Assert.DoesNotContain("[NextSphere]", gold);
		Assert.Contains("panel ResultPanel\n  picture: tag_win\n  Result: FAIRY CATCHED\n  picture: fairy ROSE\n  Name: ROSE\n  Xp: + 24 POINTS\n",
			HostRun.Screen(output, 5));
		// Share logs a path inside run.Data, the folder passed with --data, so the test can open
		// the written picture.
		Assert.Contains("> click Share\nlog: Share: " + Path.Combine(run.Data, "share.png") + " Game Fairy GO!", output);
		// The first four bytes of the file are checked against a fixed header, so an image was
		// really written and not only logged.
		Assert.True(File.ReadAllBytes(Path.Combine(run.Data, "share.png")).Take(4).SequenceEqual(new byte[] { 0x89, 0x50, 0x4E, 0x47 }));

		// 60 + 24 xp of 65: level 2 and 2 * 10 coins
		Assert.Contains("panel LevelUpPanel\n  Header: CONGRATULATIONS\n  Title: NEW LEVEL!\n  Level: LEVEL 2\n  Coins: + 20\n", HostRun.Screen(output, 6));
		Assert.Contains("Level: 2\nCoins: 20\n", HostRun.Screen(output, 7));
		Assert.Contains("Caught: 1\n", HostRun.Screen(output, 8));
		Assert.Contains("ROSE 1 fairy ROSE", HostRun.Screen(output, 8));
		// The collection entry 2:1 records one catch of the cat with id 2; the golden sphere count
		// is back to 0 and the level is 2.
		Assert.Equal(new[] { "2:1", "0", "2" }, new[] { _define.playerCatsKey, _define.goldBallKey, _define.levelKey }.Select(run.Saved));
	}

	[Fact]
	public void AWoolSphereCanBeEscapedASilverOneCannotAndItsWiderRadiusHitsWhereWoolMisses()
	{
		// The first throw, to (0, 1513), misses with wool; the second, to (209, 1513), is the
		// hitting point, yet it ends with Ha-Ha and no result: the cat escapes the wool sphere,
		// and both throws are spent (30 to 28).
		string wool = HostRun.Player().Play(Catch + "swipe 540 960 0 1513\nwait 0.5\nscreen\nwait 2\nswipe 540 960 209 1513\nscreen\n");
		Assert.Matches(Misses, HostRun.Screen(wool, 1));
		Assert.Contains("CatSays: Ha-Ha!\n", HostRun.Screen(wool, 2));
		Assert.Contains("Spheres: 28\n", HostRun.Screen(wool, 2));
		Assert.DoesNotContain("ResultPanel", HostRun.Screen(wool, 2));

		// With a silver sphere selected, the same (0, 1513) throw that missed with wool catches at
		// once.
		string silver = HostRun.Player((_define.silverBallKey, 1)).Play(Catch + "click NextSphere\nswipe 540 960 0 1513\nwait 0.5\nscreen\n");
		Assert.Contains("Result: FAIRY CATCHED\n", HostRun.Screen(silver, 1));
	}

	[Fact]
	public void TheCatEscapesWhenItsTimeOrTheCountdownForSpheresRunsOutAndAVideoGivesFiveToGoOn()
	{
		// Loss panel text, shared by both ways the cat escapes.
		string lost = "panel ResultPanel\n  picture: tag_lose\n  Result: FAIRY LOST\n  picture: fairy ROSE\n  Name: ROSE\n  Xp: SORRY, TRY AGAIN\n";
		// With no wool spheres, the catch view offers AddSpheres and no sphere counter.
		HostRun run = HostRun.Player((_define.woolBallKey, 0));
		// The video gives 5 spheres with 41 s left; after 40 s there is still no result, and 3 s
		// more bring the loss.
		string video = run.Play(Catch + "screen\nclick AddSpheres\nscreen\nwait 40\nscreen\nwait 3\nscreen\n");
		Assert.Matches(@"panel CatchPanel\n  \[Back\] \n  \[AddSpheres\] BUY 5 SPHERES \d", HostRun.Screen(video, 1));
		Assert.Contains("simple sphere at (540, 960)\npanel CatchPanel\n  Time: 41\n  Spheres: 5\n", HostRun.Screen(video, 2));
		Assert.DoesNotContain("ResultPanel", HostRun.Screen(video, 3));
		Assert.Contains(lost, HostRun.Screen(video, 4));

		// Without the video, the zero-sphere countdown ends the catch between 8 and 11 s after the
		// tap, long before the 42 s limit.
		string countdown = HostRun.Player((_define.woolBallKey, 0)).Play(Catch + "wait 8\nscreen\nwait 3\nscreen\n");
		Assert.DoesNotContain("ResultPanel", HostRun.Screen(countdown, 1));
		Assert.Contains(lost, HostRun.Screen(countdown, 2));
	}

	[Fact]
	public void TheTutorialChecksTheNameThenACatCaughtFreeTheLureAndTheFinalWindowAndIsSavedDone()
	{
		// Random suffixes keep both names new on every run, as rows from earlier runs stay on the
		// server.
		string taken = "taken-" + Guid.NewGuid().ToString("N"), name = "tutor-" + Guid.NewGuid().ToString("N");
		using (HttpClient http = new HttpClient())
		{
			http.DefaultRequestHeaders.Add("X-Parse-Application-Id", "YOUR_APPLICATION_ID");
			// Creates the taken name as a UserInfoOnline row through the server's REST interface;
			// Result waits for the answer, and a failed status fails the test before the host
			// starts.
			http.PostAsync(Environment.GetEnvironmentVariable("PARSE_SERVER_URL") + "classes/UserInfoOnline",
				new StringContent("{\"name\":\"" + taken + "\"}", Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
		}
		// No saved prefs, so the game starts in the tutorial with the character dialog.
		HostRun run = new HostRun();
		// Screens: 1 the dialog, 2 after the taken name, 3 the map, 4 the catch view, 5 the
		// result, 6 the lure hint, 7 after Lure, 8 the final dialog after 120 s, 9 the map once it
		// is closed.
		string output = run.Play("wait 6\nclick Play\nwait 4\nscreen\ntype Name " + taken + "\nclick Ok\nwait 1\nscreen\nclick Girl\ntype Name " + name
			+ "\nclick Ok\nwait 1\nscreen\ntap Cat_1\nscreen\nswipe 540 960 540 1575\nwait 2\nscreen\nclick Ok\nwait 1\nscreen\nclick Ok\nclick Lure\nscreen\n"
			+ "wait 120\nscreen\nclick Ok\nscreen\n");
		Assert.Contains("dialog ChooseCharacter\n  Title: CHOOSE CHARACTER\n  [Boy] (chosen) \n  [Girl] \n  input Name: \"\" ENTER NAME...\n  [Ok] CHOOSE",
			HostRun.Screen(output, 1));
		Assert.Contains("input Name: \"\" ENTER NAME...\n  Text: ALREADY USED :(\n", HostRun.Screen(output, 2));

		string map = HostRun.Screen(output, 3);
		Assert.DoesNotContain("ChooseCharacter", map);
		Assert.Contains("map item Cat_1: fairy BELL", map);
		Assert.Contains("player " + name, map);
		Assert.DoesNotContain("[PlayerMenu]", map);
		// the catch view without time, counter or back; the catch is won without a sphere spent
		Assert.Contains("fairy BELL at (540, 1376)\nsimple sphere at (540, 960)\npanel CatchPanel", HostRun.Screen(output, 4));
		Assert.DoesNotContain("[Back]", HostRun.Screen(output, 4));
		Assert.Contains("Result: FAIRY CATCHED\n", HostRun.Screen(output, 5));
		Assert.Contains("dialog LureInfo\n  Text: USE DUST TO LURE FAIRIES", HostRun.Screen(output, 6));
		// The lure starts just under two minutes, shown as 1:5 and one more digit.
		Assert.Matches(@"dust \(lure\) at \(540, 960\)[^>]*\[Lure\] \(can't press\) 1:5\d\n", HostRun.Screen(output, 7));
		Assert.Contains("dialog TutorialEnd\n  Text: LET'S FIND ALL FAIRIES!", HostRun.Screen(output, 8));

		string after = HostRun.Screen(output, 9);
		Assert.Contains("[PlayerMenu]", after);
		Assert.Contains("map item Cat_", after);
		// 2 is saved as the sex for the Girl choice, and the entry 1:1 is one catch of cat 1,
		// BELL.
		Assert.Equal(new[] { "1", "30", "1:1", "2", name }, new[] { _define.tutorialKey, _define.woolBallKey, _define.playerCatsKey, _define.sexKey, _define.playerNameKey }.Select(run.Saved));
	}
}
