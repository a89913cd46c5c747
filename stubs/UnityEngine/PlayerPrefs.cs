// Stand-in for Unity's engine (UnityEngine, Unity 4): PlayerPrefs kept in a JSON file ($PLAYERPREFS_FILE, else ./playerprefs.json), read at first use, written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>File layout: {"ints":{key:int}, "floats":{key:float}, "strings":{key:string}}; each key lives in one of them, so values keep their type.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string path;

		public static string FilePath { get { string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); return string.IsNullOrEmpty(p) ? "playerprefs.json" : p; } }

		/// <summary>Forgets the cache: the next use reads the file again (and re-reads PLAYERPREFS_FILE).</summary>
		public static void Reload() { data = null; path = null; }

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				path = FilePath;
				data = new Dictionary<string, object>();
				if (!File.Exists(path)) return data;
				try
				{
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
					{
						JsonElement part;
						if (doc.RootElement.TryGetProperty("ints", out part)) foreach (JsonProperty p in part.EnumerateObject()) data[p.Name] = p.Value.GetInt32();
						if (doc.RootElement.TryGetProperty("floats", out part)) foreach (JsonProperty p in part.EnumerateObject()) data[p.Name] = p.Value.GetSingle();
						if (doc.RootElement.TryGetProperty("strings", out part)) foreach (JsonProperty p in part.EnumerateObject()) data[p.Name] = p.Value.GetString() ?? "";
					}
				}
				catch (Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + path + ": " + e.Message); }
				return data;
			}
		}

		static void Write()
		{
			Dictionary<string, int> ints = new Dictionary<string, int>();
			Dictionary<string, float> floats = new Dictionary<string, float>();
			Dictionary<string, string> strings = new Dictionary<string, string>();
			foreach (KeyValuePair<string, object> kv in Data)
			{
				if (kv.Value is int) ints[kv.Key] = (int)kv.Value;
				else if (kv.Value is float) floats[kv.Key] = (float)kv.Value;
				else strings[kv.Key] = (string)kv.Value;
			}
			string json = JsonSerializer.Serialize(new Dictionary<string, object> { { "ints", ints }, { "floats", floats }, { "strings", strings } }, new JsonSerializerOptions { WriteIndented = true });
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			string tmp = path + ".tmp";
			File.WriteAllText(tmp, json);
			File.Move(tmp, path, true);
		}

		/// <summary>
		/// Every Set rewrites the whole file at once. Unity instead keeps changes in memory and
		/// writes them to disk on PlayerPrefs.Save or when the application quits.
		/// </summary>
		static void Set(string key, object value) { if (key == null) return; Data[key] = value; Write(); }
		static T Get<T>(string key, T def) { object v; return key != null && Data.TryGetValue(key, out v) && v is T ? (T)v : def; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool HasKey(string key) { return key != null && Data.ContainsKey(key); }
	}
}
