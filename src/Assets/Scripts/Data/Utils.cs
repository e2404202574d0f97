/*
 * Helpers for storing player data. Base64Xor disguises counters as strings, DataParser turns int
 * collections into semicolon lists and back, and Serializator writes and reads one JSON progress
 * file per name under the persistent data path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using UnityEngine;

// Keeps counters unreadable in memory and in PlayerPrefs: XOR with a key, then Base64.
public static class Base64Xor
{
	private static readonly byte[] mKey = Encoding.UTF8.GetBytes("FairyGO_CatPvp");

	public static string Encode(this string value)
	{
		return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(value)));
	}

	public static string Decode(this string value)
	{
		return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(value)));
	}

	/// <summary>
	/// XOR is its own inverse, so Encode and Decode share this step and Decode(Encode(s)) gives s
	/// back. Byte i is paired with key byte i mod the key length.
	/// </summary>
	private static byte[] Xor(byte[] data)
	{
		byte[] result = new byte[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			result[i] = (byte)(data[i] ^ mKey[i % mKey.Length]);
		}
		return result;
	}
}

// Writes collections as strings for PlayerPrefs and the server: "1;2;3", "id:count;id:count".
public static class DataParser
{
	public static string WriteDictionaryIntInt(Dictionary<int, int> data)
	{
		// Example: {3: 2, 7: 1} gives "3:2;7:1". An empty dictionary gives an empty string.
		return string.Join(";", data.Select(x => x.Key + ":" + x.Value));
	}

	public static Dictionary<int, int> ReadDictionaryIntInt(string data)
	{
		// A repeated id makes ToDictionary throw. A token that is not an integer makes Convert
		// throw.
		return Split(data).Select(x => x.Split(':')).ToDictionary(x => Convert.ToInt32(x[0]), x => Convert.ToInt32(x[1]));
	}

	public static string WriteIntMass(int[] data)
	{
		return string.Join(";", data);
	}

	public static int[] ReadIntMass(string data)
	{
		return Split(data).Select(x => Convert.ToInt32(x)).ToArray();
	}

	public static string WriteInt64Mass(long[] data)
	{
		return string.Join(";", data);
	}

	public static long[] ReadInt64Mass(string data)
	{
		return Split(data).Select(x => Convert.ToInt64(x)).ToArray();
	}

	private static string[] Split(string data)
	{
		// Empty entries are dropped, so an empty string or a trailing ';' reads as no values.
		return data.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
	}
}

// Progress files (one JSON file per name) under Application.persistentDataPath.
public static class Serializator
{
	private const string mExtension = ".progress";
	/// <summary>
	/// System.Text.Json skips public fields unless IncludeFields is set, and the saved types use
	/// fields.
	/// </summary>
	private static readonly JsonSerializerOptions mOptions = new JsonSerializerOptions { IncludeFields = true };

	public static void Save<T>(string name, T data)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(GetPath(name), JsonSerializer.Serialize(data, mOptions));
	}

	public static T Load<T>(string name)
	{
		string path = GetPath(name);
		// A missing file gives default(T), which is null for arrays; both managers read null as no
		// saved progress.
		return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), mOptions) : default(T);
	}

	public static void RemoveProgress()
	{
		if (Directory.Exists(Application.persistentDataPath))
		{
			foreach (string file in Directory.GetFiles(Application.persistentDataPath, "*" + mExtension))
			{
				File.Delete(file);
			}
		}
	}

	private static string GetPath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name + mExtension);
	}
}
