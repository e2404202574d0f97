using System.Diagnostics;
using System.Text.Json;
using UnityEngine;

// Runs the game's start, the host of example/, in a process of its own as a player would: a PlayerPrefs file
// (the phone's saved progress), typed commands, and what the host prints. The services' addresses
// (PARSE_SERVER_URL, TIME_SERVICE_URL) come from the environment of scripts/test.sh.
public class HostRun
{
	public static readonly string Root = FindRoot();

	public readonly string Folder = Path.Combine(Path.GetTempPath(), "catpvp-host-" + Guid.NewGuid().ToString("N"));
	public readonly Dictionary<string, string> Env = new Dictionary<string, string>();
	public string Prefs => Path.Combine(Folder, "prefs.txt");
	public string Data => Path.Combine(Folder, "data");

	public HostRun()
	{
		Directory.CreateDirectory(Data);
		Env["AMPLITUDE_LOG"] = Path.Combine(Folder, "analytics.log");
	}

	// A saved player past the tutorial: the first run's defaults, a name and a character, then the given values.
	public static HostRun Player(params (string key, object value)[] values)
	{
		HostRun run = new HostRun();
		run.Save((_define.firstRunKey, 0), (_define.tutorialKey, 1), (_define.sexKey, (int)PlayerSex.MALE),
			(_define.playerNameKey, "player-" + Guid.NewGuid().ToString("N")), (_define.woolBallKey, 30),
			(_define.levelKey, 1), (_define.ticketCountKey, 3));
		run.Save(values);
		return run;
	}

	// Writes values into the saved PlayerPrefs, as the game would have saved them.
	public void Save(params (string key, object value)[] values)
	{
		Dictionary<string, string[]> prefs = File.Exists(Prefs)
			? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(Prefs))
			: new Dictionary<string, string[]>();
		foreach ((string key, object value) in values)
			prefs[key] = new[] { value is int ? "int" : value is float ? "float" : "string", Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) };
		File.WriteAllText(Prefs, JsonSerializer.Serialize(prefs));
	}

	public string Saved(string key)
	{
		JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(Prefs)).TryGetValue(key, out string[] v);
		return v?[1];
	}

	// Starts the host with these typed commands (one a line) and gives all it printed.
	public string Play(string commands, params string[] options)
	{
		string file = Path.Combine(Folder, "commands.txt");
		File.WriteAllText(file, commands);
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
		start.ArgumentList.Add(Path.Combine(Root, "example", "bin", Configuration, "net10.0", "CatPvp.Host.dll"));
		foreach (string arg in new[] { "--prefs", Prefs, "--data", Data, "--seed", "1" }.Concat(options).Append(file))
			start.ArgumentList.Add(arg);
		foreach (var pair in Env)
			start.Environment[pair.Key] = pair.Value;
		using Process host = Process.Start(start);
		Task<string> errors = host.StandardError.ReadToEndAsync();
		string output = host.StandardOutput.ReadToEndAsync().WaitAsync(TimeSpan.FromMinutes(3)).Result;
		host.WaitForExit();
		return output + errors.Result;
	}

	// What the screen showed at the n-th `screen` command (from 1).
	public static string Screen(string output, int n)
	{
		string[] parts = output.Split("> screen");
		return parts[n].Split("\n> ")[0];
	}

#if DEBUG
	const string Configuration = "Debug";
#else
	const string Configuration = "Release";
#endif

	static string FindRoot()
	{
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "CatPvp.sln")))
			root = Path.GetDirectoryName(root);
		return root;
	}
}
