// Engine stand-in: saved preferences, kept in PlayerPrefs.json under the persistent data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> s_Values;	// "i:" or "s:" before the value

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
					s_Values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return s_Values;
			}
		}

		static string Get(string key, string strKind)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.StartsWith(strKind) ? v.Substring(2) : null;
		}

		static void Set(string key, string v)
		{
			Values[key] = v;
			// Every set rewrites the whole file at once in this stub, whereas Unity keeps changes
			// in memory until Save is called or the application quits.
			Save();
		}

		public static int GetInt(string key, int defaultValue) { string v = Get(key, "i:"); return v != null ? int.Parse(v) : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static string GetString(string key, string defaultValue) { return Get(key, "s:") ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
	}
}
