/*
 * Calls the game's cloud and clock code in-process against the running Parse Server and time
 * service, checking the rows it writes and the answers it gives. The constructor finds the
 * solution root, points EngineHost at the game's resources and a new temp folder, then initialises
 * StaticData and the cloud keeper, in that order. Tests share the Player.Instance info; Upload
 * overwrites its name, sex, token and team before each save. Saves are polled for with Eventually,
 * while finds and counts hand their task to a callback that is awaited through Result.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using Parse;
using UnityEngine;
using Xunit;

// Against the services of scripts/services.sh (the Parse Server on PostgreSQL and the time service), whose addresses
// come in PARSE_SERVER_URL and TIME_SERVICE_URL. Names are new on each run, so rows of earlier runs don't matter.
public class CloudTests
{
	/// <summary>
	/// xUnit makes a new instance per test, so this setup runs before each test and fails with a
	/// hint when either address is missing.
	/// </summary>
	public CloudTests()
	{
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PARSE_SERVER_URL")), "PARSE_SERVER_URL unset: start scripts/services.sh");
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TIME_SERVICE_URL")), "TIME_SERVICE_URL unset: start scripts/services.sh");
		string root = AppContext.BaseDirectory;
		// Walks up from the test binary's folder to the one holding CatPvp.sln; the resources path
		// is built from it.
		while (!File.Exists(Path.Combine(root, "CatPvp.sln")))
		{
			root = Path.GetDirectoryName(root);
		}
		string temp = Path.Combine(Path.GetTempPath(), "catpvp-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(temp);
		// StaticData.Init runs only after these paths are set.
		EngineHost.ResourcesRoot = Path.Combine(root, "src", "Assets", "Resources");
		EngineHost.PlayerPrefsPath = Path.Combine(temp, "prefs.txt");
		EngineHost.PersistentDataPath = temp;
		StaticData.Init();
		Assert.True(CloudBattleDataKeeper.Init());
	}

	[Fact]
	public void UpdatePlayerInfoCreatesTheRowThenUpdatesIt()
	{
		string name = NewName();
		string id = Upload(name, 1, 2, 3);
		ParseObject row = Row(id);
		Assert.Equal(name, row.Get<string>("name"));
		Assert.Equal((int)PlayerSex.FEMALE, row.Get<int>("sex"));
		// teamforce is the sum of the members' strengths from StaticData; teamlist holds the ids
		// written by DataParser.WriteIntMass.
		Assert.Equal(Strength(1, 2, 3), row.Get<int>("teamforce"));
		Assert.Equal(DataParser.WriteIntMass(new[] { 1, 2, 3 }), row.Get<string>("teamlist"));

		// A second save with tokenId already set updates the same row: the strength changes, the
		// id stays, and the name is counted once.
		Player.Instance.GetInfo().pvpTeam[2] = Cat(4);
		CloudBattleDataKeeper.UpdatePlayerInfo();
		Eventually(() => Row(id).Get<int>("teamforce") == Strength(1, 2, 4), "the row gets the new team");
		Assert.Equal(DataParser.WriteIntMass(new[] { 1, 2, 4 }), Row(id).Get<string>("teamlist"));
		Assert.Equal(id, Player.Instance.GetInfo().tokenId);
		Assert.Equal(1, CountName(name));
	}

	[Fact]
	public void GetEnemyInfoFindsTheTeamUnderAnotherNameButNeverYourOwn()
	{
		// a random team spreads the rows of repeated runs over many strengths (a find answers 100 rows at most)
		int[] team = StaticData.CatParams.Select(x => x.id).OrderBy(x => Guid.NewGuid()).Take(3).ToArray();
		string name = NewName();
		Upload(name, team);
		int strength = Strength(team);

		// A different name for the searching player, so the uploaded row is not left out as the
		// player's own.
		Player.Instance.GetInfo().name = NewName();
		// Strength plus or minus 1 brackets the team; filtering by name leaves this run's single
		// row.
		List<ParseObject> found = FindEnemies(strength - 1, strength + 1).Where(x => x.Get<string>("name") == name).ToList();
		Assert.Single(found);
		// Given one row, ChooseEnemyForPlayer returns it as a PlayerInfo, with the team ids in
		// uploaded order.
		PlayerInfo enemy = CloudBattleDataKeeper.ChooseEnemyForPlayer(found);
		Assert.Equal(name, enemy.name);
		Assert.Equal(PlayerSex.FEMALE, enemy.sex);
		Assert.Equal(team, enemy.pvpTeam.Select(x => x.id));

		// With the player's own name, the same query must leave the row out.
		Player.Instance.GetInfo().name = name;
		Assert.DoesNotContain(FindEnemies(strength - 1, strength + 1), x => x.Get<string>("name") == name);
	}

	[Fact]
	public void CheckAvailableNameCountsATakenName()
	{
		string name = NewName();
		Upload(name, 1, 2, 3);
		Assert.Equal(1, CountName(name));
		Assert.Equal(0, CountName(NewName()));
	}

	[Fact]
	public void WithTheTimeServiceThereIsInternetAndItsClock()
	{
		Assert.True(ConnectionManager.CheckInternetConnection());
		// The server clock must be within 5 s of local time either way.
		Assert.InRange(ConnectionManager.GetTime(), ConnectionManager.GetLocalTime() - 5, ConnectionManager.GetLocalTime() + 5);
	}

	[Fact]
	public void WithoutTheTimeServiceThereIsNoInternetAndTheClockIsLocal()
	{
		Assert.True(ConnectionManager.CheckInternetConnection());
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// Port 0 lets the OS choose a free port; once the listener stops, nothing listens there.
		int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();

		// ConnectionManager reads TIME_SERVICE_URL once, when the game starts: a fresh copy of the game's assembly is
		// such a start, here with the address of a closed port.
		AssemblyLoadContext game = new AssemblyLoadContext("no-time-service", true);
		// A collectible context loaded from the assembly file gives a second ConnectionManager
		// type, apart from the one the other tests use.
		Type connection = game.LoadFromAssemblyPath(typeof(ConnectionManager).Assembly.Location).GetType("ConnectionManager");
		string address = Environment.GetEnvironmentVariable("TIME_SERVICE_URL");
		// The address is changed only while this copy's class constructor runs, then restored, so
		// the other tests keep the real address.
		Environment.SetEnvironmentVariable("TIME_SERVICE_URL", "http://127.0.0.1:" + closedPort + "/timestamp.php");
		RuntimeHelpers.RunClassConstructor(connection.TypeHandle);
		Environment.SetEnvironmentVariable("TIME_SERVICE_URL", address);

		// Called by reflection on the copy: no connection, and GetTime falls back to local time
		// within 5 s.
		Assert.False((bool)connection.GetMethod("CheckInternetConnection").Invoke(null, null));
		long time = (long)connection.GetMethod("GetTime").Invoke(null, null);
		Assert.InRange(time, ConnectionManager.GetLocalTime() - 5, ConnectionManager.GetLocalTime() + 5);
		// Unloading lets the collectible context and its copy of the assembly be freed.
		game.Unload();
	}

	private static string NewName()
	{
		return "test-" + Guid.NewGuid().ToString("N");
	}

	private static CatInfo Cat(int id)
	{
		return StaticData.CatParams.First(x => x.id == id);
	}

	private static int Strength(params int[] ids)
	{
		return ids.Sum(id => Cat(id).strength);
	}

	// The player with this name and team saves it to the cloud as a new row; gives the row's id (tokenId).
	private static string Upload(string name, params int[] team)
	{
		PlayerInfo info = Player.Instance.GetInfo();
		info.name = name;
		info.sex = PlayerSex.FEMALE;
		// An empty tokenId makes the save create a new row; Eventually waits for the id it sets.
		info.tokenId = "";
		info.pvpTeam = team.Select(Cat).ToList();
		CloudBattleDataKeeper.UpdatePlayerInfo();
		Eventually(() => info.tokenId != "", "UpdatePlayerInfo sets tokenId");
		Assert.False(string.IsNullOrEmpty(info.tokenId));
		return info.tokenId;
	}

	private static ParseObject Row(string id)
	{
		return ParseObject.GetQuery("UserInfoOnline").GetAsync(id).Result;
	}

	private static List<ParseObject> FindEnemies(int low, int high)
	{
		Task<IEnumerable<ParseObject>> result = null;
		// Result is read after the call returns, so the callback must have run by then; Result
		// then blocks until the query answers.
		CloudBattleDataKeeper.GetEnemyInfo(low, high, task => result = task);
		return result.Result.ToList();
	}

	private static int CountName(string name)
	{
		Task<int> result = null;
		CloudBattleDataKeeper.CheckAvailableName(name, task => result = task);
		return result.Result;
	}

	private static void Eventually(Func<bool> done, string what)
	{
		Stopwatch watch = Stopwatch.StartNew();
		// Polls every 50 ms for up to 10 s, then asserts once more so a timeout fails with the
		// given message.
		while (!done() && watch.Elapsed < TimeSpan.FromSeconds(10))
		{
			Thread.Sleep(50);
		}
		Assert.True(done(), what);
	}
}
