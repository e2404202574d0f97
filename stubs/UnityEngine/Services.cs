// Stand-in for the Unity engine: PlayerPrefs, Resources, Input (keys, mouse, location, gyro), Application,
// Screen, scenes and the Android bridge — each backed by what the host set in EngineHost.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	// Kept as JSON in EngineHost.PlayerPrefsPath: { key: [type, value] }.
	public static class PlayerPrefs
	{
		/// <summary>
		/// Backs each service with state held by EngineHost. Player prefs load lazily from a JSON
		/// file on first access and are written only by Save. Resources come from files under the
		/// host's folder or from its registered prefabs. Input, screen, location, language and Java
		/// calls read values the host set.
		/// </summary>
		internal static Dictionary<string, string[]> sData;

		static Dictionary<string, string[]> Data
		{
			get
			{
				if (sData == null)
				{
					string p = EngineHost.PlayerPrefsPath;
					sData = p != null && File.Exists(p) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(p)) : new Dictionary<string, string[]>();
				}
				return sData;
			}
		}

		static void Set(string key, string type, string value) { lock (typeof(PlayerPrefs)) Data[key] = new[] { type, value }; }
		static string Get(string key, string type)
		{
			lock (typeof(PlayerPrefs))
				return Data.TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null;
		}

		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, "float"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "string") ?? defaultValue; }
		public static bool HasKey(string key) { lock (typeof(PlayerPrefs)) return Data.ContainsKey(key); }
		public static void DeleteAll() { lock (typeof(PlayerPrefs)) Data.Clear(); }

		public static void Save()
		{
			string p = EngineHost.PlayerPrefsPath;
			if (p == null)
				return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(p)));
			lock (typeof(PlayerPrefs))
				File.WriteAllText(p, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
		}
	}

	// Assets are the files under EngineHost.ResourcesRoot; prefabs are the objects the host registered.
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();

		static string[] Extensions(Type t)
		{
			if (typeof(AudioClip).IsAssignableFrom(t)) return new[] { ".wav", ".mp3", ".ogg" };
			if (typeof(Material).IsAssignableFrom(t)) return new[] { ".mat" };
			return new[] { ".png", ".jpg" };
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(GameObject))
				return EngineHost.sPrefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
			string dir = Path.Combine(EngineHost.ResourcesRoot ?? "", Path.GetDirectoryName(path) ?? "");
			string file = !Directory.Exists(dir) ? null : Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.FirstOrDefault(f => Match(f, Path.GetFileName(path), systemTypeInstance));
			return file == null ? null : Asset(file, systemTypeInstance);
		}

		static bool Match(string file, string name, Type t)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			return Extensions(t).Contains(ext) && (Path.GetFileNameWithoutExtension(file) == name || Path.GetFileName(file) == name);
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string full = Path.Combine(EngineHost.ResourcesRoot ?? "", path);
			if (!Directory.Exists(full))
			{
				T one = Load<T>(path);
				return one == null ? new T[0] : new[] { one };
			}
			return Directory.GetFiles(full, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
				.Where(f => Extensions(typeof(T)).Contains(Path.GetExtension(f).ToLowerInvariant()))
				.Select(f => (T)Asset(f, typeof(T))).ToArray();
		}

		static Object Asset(string file, Type t)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			string key = file + "|" + t.Name;
			lock (sCache)
			{
				if (sCache.TryGetValue(key, out Object cached))
					return cached;
				Object o;
				if (t == typeof(Material))
					o = new Material();
				else if (t == typeof(AudioClip))
					o = new AudioClip();
				else
				{
					byte[] head = new byte[24];
					using (FileStream fs = File.OpenRead(file))
						fs.ReadAtLeast(head, 24, false);
					// Only a PNG header gives a real size; any other image, JPG included, becomes
					// a 1×1 texture, where Unity keeps the image's dimensions.
					bool png = head[1] == 'P' && head[2] == 'N' && head[3] == 'G';
					Texture2D tex = new Texture2D(png ? BigEndian(head, 16) : 1, png ? BigEndian(head, 20) : 1) { mName = name };
					o = t == typeof(Texture2D) ? tex : new Sprite();
				}
				o.mName = name;
				return sCache[key] = o;
			}
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
	}

	public enum KeyCode { Escape = 27 }

	/// <summary>
	/// Unity also has an Initializing state; here a started service goes straight to Running or
	/// Failed.
	/// </summary>
	public enum LocationServiceStatus { Stopped, Running, Failed }

	public struct LocationInfo
	{
		public float latitude, longitude;
	}

	// The phone's location service: runs when started with location switched on in the phone.
	public class LocationService
	{
		bool mStarted;
		public LocationServiceStatus status
		{
			get { return !mStarted ? LocationServiceStatus.Stopped : EngineHost.LocationEnabled ? LocationServiceStatus.Running : LocationServiceStatus.Failed; }
		}
		public LocationInfo lastData
		{
			get { return new LocationInfo { latitude = EngineHost.sLat, longitude = EngineHost.sLon }; }
		}
		public void Start(float desiredAccuracyInMeters) { mStarted = true; }
		public void Stop() { mStarted = false; }
	}

	// A phone lying still: no rotation.
	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude { get { return Quaternion.identity; } }
		public Vector3 rotationRate { get { return Vector3.zero; } }
	}

	public static class Input
	{
		public static LocationService location = new LocationService();
		public static Gyroscope gyro = new Gyroscope();
		public static Vector3 mousePosition { get { return EngineHost.MousePosition; } }
		public static bool GetKeyUp(KeyCode key) { lock (EngineHost.Sync) return EngineHost.sKeys.Contains(key); }
	}

	public enum SystemLanguage
	{
		English, Russian
	}

	public static class Application
	{
		public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }
		public static string dataPath { get { return EngineHost.DataPath; } }
		public static SystemLanguage systemLanguage { get { return EngineHost.Language; } }

		public static void OpenURL(string url)
		{
			// Only prints the address to standard output; nothing is opened.
			Console.WriteLine("OpenURL: " + url);
		}

		// Every live behaviour gets OnApplicationQuit, PlayerPrefs are written, the loop ends.
		public static void Quit()
		{
			if (EngineHost.QuitRequested)
				return;
			EngineHost.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
			EngineHost.QuitRequested = true;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get { return EngineHost.ScreenWidth; } }
		public static int height { get { return EngineHost.ScreenHeight; } }
		/// <summary>
		/// Fixed at 420 whatever the screen, where Unity reports the device's value.
		/// </summary>
		public static float dpi { get { return 420f; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	// Calls go to the public methods of the object the host registered under the Java class name.
	public class AndroidJavaClass
	{
		readonly object mTarget;

		public AndroidJavaClass(string className)
		{
			if (!EngineHost.sJava.TryGetValue(className, out mTarget))
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
		}

		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args)
		{
			object r = Call(methodName, args);
			return r is T t ? t : (T)Convert.ChangeType(r, typeof(T));
		}

		object Call(string methodName, object[] args)
		{
			MethodInfo mi = mTarget.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (mi == null)
				throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
			return mi.Invoke(mi.IsStatic ? null : mTarget, args);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public Scene(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }
		public int buildIndex { get; }
		public string name { get; }
	}

	// Loads happen at the start of the next frame: roots not kept by DontDestroyOnLoad go, the builder runs.
	public static class SceneManager
	{
		public static Scene GetActiveScene() { return EngineHost.sActive; }
		public static void LoadScene(string sceneName) { EngineHost.RequestScene(s => s.name == sceneName, "Scene '" + sceneName + "'"); }
		public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestScene(s => s.index == sceneBuildIndex, "Scene with build index: " + sceneBuildIndex); }
	}
}
