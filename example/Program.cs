/*
 * Stands in for Unity around the game's scripts and drives them from typed commands. Main reads
 * options, finds the solution directory, points EngineHost at the resources and the prefs and data
 * paths, then registers the phone, the prefabs and scenes 0 to 4. It loads scene 0 and reads
 * commands one line at a time. Each command walks the active objects under EngineHost's roots to
 * find its target. A visible Dialog limits clicks to its own buttons and blocks taps and swipes.
 * Most commands then run Settle seconds of frames so the game can react before the next line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host: does Unity's part for the game's scripts — the phone's settings, the scenes and prefabs,
// the frame loop — and reads typed commands (stdin or a file) that act as the player's fingers.
public static class Program
{
	/// <summary>
	/// Game seconds of frames run after loading and after each command that acts. screen, wait,
	/// quit and unknown commands return before this.
	/// </summary>
	const float Settle = 0.5f;

	public static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		// Default paths are relative to the current directory. A null commands path means commands
		// come from stdin.
		string prefs = ".run/prefs.txt", data = ".run/data", commands = null;
		// Each option takes its value with args[++i], so an option given last without a value
		// throws here, outside any catch. Any other argument, an unknown option included, becomes
		// the commands file, and the last one wins.
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--prefs": prefs = args[++i]; break;
				case "--data": data = args[++i]; break;
				// Any value other than "ru" gives English.
				case "--lang": EngineHost.Language = args[++i] == "ru" ? SystemLanguage.Russian : SystemLanguage.English; break;
				case "--seed": EngineHost.SetSeed(int.Parse(args[++i])); break;
				case "--no-gps-device": Phone.HasGps = false; break;
				default: commands = args[i]; break;
			}
		}
		prefs = Path.GetFullPath(prefs);
		data = Path.GetFullPath(data);
		// Only the directory of the prefs file is created, not the file.
		Directory.CreateDirectory(Path.GetDirectoryName(prefs));
		Directory.CreateDirectory(data);

		string root = AppContext.BaseDirectory;
		// Climbs from the build directory toward the root. TrimEnd is needed so that
		// GetDirectoryName returns the parent: "/a/b/bin/" becomes "/a/b/bin" and then "/a/b". At
		// the filesystem root GetDirectoryName gives null, which ends the loop.
		while (root != null && !File.Exists(Path.Combine(root, "CatPvp.sln")))
			root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
		if (root == null)
		{
			Console.Error.WriteLine("CatPvp.sln not found above " + AppContext.BaseDirectory);
			return 2;
		}
		EngineHost.ResourcesRoot = Path.Combine(root, "src", "Assets", "Resources");
		EngineHost.PlayerPrefsPath = prefs;
		EngineHost.PersistentDataPath = data;
		// Both data paths point at the same directory.
		EngineHost.DataPath = data;
		EngineHost.LocationEnabled = true;
		// The starting location is Phone's fixed coordinates; the gps command moves it later.
		EngineHost.SetLocation(Phone.Lat, Phone.Lon);
		// A Phone instance answers the game's calls to this Java class.
		EngineHost.RegisterJavaClass("com.dordevel.unitylocationlibrary.GPSManager", new Phone());

		// Prefabs are registered before any scene is built or loaded.
		Prefabs.Register();
		EngineHost.RegisterScene(0, "Loading", LoadingScene.Build);
		EngineHost.RegisterScene(1, "Menu", MenuScene.Build);
		EngineHost.RegisterScene(2, "Map", MapScene.Build);
		EngineHost.RegisterScene(3, "PlayerMenu", PlayerMenuScene.Build);
		EngineHost.RegisterScene(4, "BattleScene", BattleScene.Build);

		SceneManager.LoadScene(0);
		Frames(Settle, true);

		TextReader input = commands != null ? new StreamReader(commands) : Console.In;
		string line;
		// Reading stops at end of input or once the game has asked to quit.
		while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped without an echo.
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			try
			{
				// An exception from any command, such as a bad number or a missing word, is
				// printed, and the next line is still read.
				Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
			}
		}
		if (!EngineHost.QuitRequested)
			Application.Quit();
		return 0;
	}

	// Runs frames for that much game time; the first frames also give the real world (servers) a moment.
	static void Frames(float seconds, bool settle)
	{
		// The frame count is the seconds divided by the step, rounded and at least 1. With a step
		// of 0.02, Settle's 0.5 gives 25 frames.
		int n = Mathf.Max(1, Mathf.RoundToInt(seconds / EngineHost.FrameStep));
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
		{
			// While settling, every frame first sleeps 20 ms of real time. Otherwise only the
			// first 10 frames do, so a long wait runs mostly at full speed.
			if (settle || i < 10)
				System.Threading.Thread.Sleep(20);
			EngineHost.Step();
		}
	}

	static void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// rest is everything after the first space. For "click Play" it is "Play", and for a lone
		// "click" it is "".
		string rest = w.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
		switch (w[0])
		{
			case "screen":
				Screen();
				return;
			case "click":
				Button b = FindButton(rest);
				if (b == null)
					Console.WriteLine("error: no visible button " + rest + (Cover() != null ? " in the dialog " + Cover().name : ""));
				else if (!b.interactable || !b.enabled)
					Console.WriteLine("error: button " + rest + " can't be pressed");
				else
					b.onClick.Invoke();
				break;
			case "type":
				// For "type Name Bob Smith", rest is "Name Bob Smith", and cutting the field name
				// off leaves "Bob Smith". Without a field name, w[1] throws and Main reports it.
				InputField f = Visible<InputField>().FirstOrDefault(x => x.name == w[1]);
				if (f == null)
					Console.WriteLine("error: no visible input field " + w[1]);
				else
					f.text = rest.Substring(w[1].Length).Trim();
				break;
			case "tap":
				Tap(rest);
				break;
			case "swipe":
				Swipe(w.Skip(1).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray());
				break;
			case "wait":
				// Frames run without the per-frame sleep, and the command returns so no extra
				// settle follows.
				Frames(float.Parse(rest, CultureInfo.InvariantCulture), false);
				return;
			case "gps":
				// "gps on" and "gps off" set LocationEnabled, which Phone.checkGPSStatus reports;
				// anything else is read as latitude and longitude.
				if (w[1] == "on" || w[1] == "off")
					EngineHost.LocationEnabled = w[1] == "on";
				else
					EngineHost.SetLocation(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
				break;
			case "back":
				EngineHost.PressKey(KeyCode.Escape);
				break;
			case "quit":
				Application.Quit();
				return;
			default:
				Console.WriteLine("error: unknown command " + w[0]);
				return;
		}
		Frames(Settle, true);
	}

	// Everything visible: active objects in hierarchy order, from every live root.
	static IEnumerable<GameObject> Walk(GameObject go)
	{
		// Inactive objects prune their whole subtree. A parent comes before its children, depth
		// first.
		if (go == null || !go.activeInHierarchy)
			yield break;
		yield return go;
		foreach (Transform c in go.transform)
			foreach (GameObject x in Walk(c.gameObject))
				yield return x;
	}

	static IEnumerable<GameObject> All()
	{
		// The root list is copied first; the walk of each root stays lazy.
		return EngineHost.RootObjects().ToList().SelectMany(Walk);
	}

	static IEnumerable<T> Visible<T>() where T : Component
	{
		// Disabled Behaviours are dropped, except Buttons, so a disabled button is still found and
		// reported as unpressable. Components that are not Behaviours are always kept.
		return All().SelectMany(g => g.GetComponents<T>()).Where(c => !(c is Behaviour) || (c as Behaviour).enabled || c is Button);
	}

	static IEnumerable<string> Texts(GameObject go)
	{
		// GetComponentsInChildren without true skips inactive children. Only enabled,
		// non-transparent, non-empty texts count.
		return go.GetComponentsInChildren<Text>().Where(t => t.enabled && t.color.a > 0 && !string.IsNullOrEmpty(t.text)).Select(t => t.text.Replace("\n", " "));
	}

	// What a button shows: its texts and pictures.
	static string Label(GameObject go)
	{
		return string.Join(" ", Texts(go).Concat(go.GetComponentsInChildren<Image>().Select(i => Sight.Picture(i.sprite)).Where(p => p != null)));
	}

	// The topmost open dialog: it covers (and blocks) what is behind it, as its tint does on the phone.
	static Dialog Cover()
	{
		// The last one is the dialog reached last in hierarchy order.
		return Visible<Dialog>().LastOrDefault();
	}

	static bool Covered()
	{
		if (Cover() != null)
			Console.WriteLine("error: the dialog " + Cover().name + " covers the screen");
		return Cover() != null;
	}

	static Button FindButton(string name)
	{
		// The exact object name wins first. Failing that, a button is found whose shown texts
		// include one equal to the name. In both cases the last match is taken.
		List<Button> all = Cover() != null ? Cover().GetComponentsInChildren<Button>().ToList() : Visible<Button>().ToList();
		return all.LastOrDefault(b => b.name == name) ?? all.LastOrDefault(b => Texts(b.gameObject).Contains(name));
	}

	static void Screen()
	{
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		foreach (GameObject r in EngineHost.RootObjects().ToList())
			Show(r, 0);
	}

	static void Show(GameObject go, int depth)
	{
		if (!go.activeInHierarchy)
			return;
		string pad = new string(' ', depth * 2);
		// Dialogs and registered panels get a header line, and their contents are indented one
		// level deeper.
		if (go.GetComponent<Dialog>() != null || SceneLoader.Panels.Contains(go))
		{
			Console.WriteLine(pad + (go.GetComponent<Dialog>() != null ? "dialog " : "panel ") + go.name);
			pad += "  ";
			depth++;
		}
		Button b = go.GetComponent<Button>();
		InputField f = go.GetComponent<InputField>();
		Text t = go.GetComponent<Text>();
		string item = Sight.Describe(go);
		if (b != null)
		{
			// A SwitchButton shows its mState field as on or muted. A HighlightButton whose image
			// is fully opaque shows as chosen.
			string state = b is SwitchButton ? ((bool)SceneLoader.Get(b, "mState") ? " (on)" : " (muted)") : go.GetComponent<HighlightButton>() != null && b.image.color.a == 1 ? " (chosen)" : "";
			Console.WriteLine(pad + "[" + go.name + "]" + (b.interactable && b.enabled ? "" : " (can't press)") + state + " " + Label(go));
			// Buttons and input fields print one line and stop; their children appear only through
			// Label.
			return;
		}
		if (f != null)
		{
			Console.WriteLine(pad + "input " + go.name + ": \"" + f.text + "\"" + (f.text == "" ? " " + Label(go) : ""));
			return;
		}
		if (item != null)
			Console.WriteLine(pad + item);
		if (t != null && t.enabled && t.color.a > 0 && !string.IsNullOrEmpty(t.text))
			Console.WriteLine(pad + go.name + ": " + t.text.Replace("\n", " "));
		foreach (Transform c in go.transform)
			Show(c.gameObject, depth);
	}

	static void Tap(string name)
	{
		// Takes the last active object with that name and the first visible ClickController.
		GameObject go = All().LastOrDefault(g => g.name == name);
		ClickController cc = Visible<ClickController>().FirstOrDefault();
		if (go == null || cc == null)
		{
			Console.WriteLine("error: nothing to tap named " + name);
			return;
		}
		if (Covered())
			return;
		// The object's world position is projected through the map camera and becomes the mouse
		// position the click reads.
		EngineHost.MousePosition = cc.mapCamera.WorldToScreenPoint(go.transform.position);
		if (!Sight.Seen(EngineHost.MousePosition))
		{
			Console.WriteLine("error: " + name + " is not on the screen");
			return;
		}
		cc.OnPointerClick(new PointerEventData(null) { position = EngineHost.MousePosition });
	}

	static void Swipe(float[] p)
	{
		ThrowController tc = Visible<ThrowController>().FirstOrDefault();
		if (tc == null)
		{
			Console.WriteLine("error: no throw area");
			return;
		}
		if (Covered())
			return;
		((IPointerDownHandler)tc).OnPointerDown(new PointerEventData(null) { position = new Vector2(p[0], p[1]) });
		// The frames between press and release give the throw its length in time.
		Frames(0.3f, true);
		((IPointerUpHandler)tc).OnPointerUp(new PointerEventData(null) { position = new Vector2(p[2], p[3]) });
	}
}

// The phone's GPS library (Java class com.dordevel.unitylocationlibrary.GPSManager) as the game calls it.
public class Phone
{
	public static bool HasGps = true;
	public const float Lat = 55.7539f, Lon = 37.6208f;

	public bool hasGPS()
	{
		return HasGps;
	}

	public int checkGPSStatus()
	{
		// Returns 0 while location is on and 1 while it is off.
		return EngineHost.LocationEnabled ? 0 : 1;
	}

	public void goWiFiSettings()
	{
		Console.WriteLine("phone: opens the Wi-Fi settings");
	}

	public void goGPSSettings()
	{
		Console.WriteLine("phone: opens the location settings");
	}

	public void askGPSPermission()
	{
		Console.WriteLine("phone: asks for the location permission");
	}
}
