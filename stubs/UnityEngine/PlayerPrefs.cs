// Stand-in for UnityEngine's PlayerPrefs (the engine is not rebuilt here): kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static Store s_Store;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Store Data
		{
			get
			{
				if (s_Store != null) return s_Store;
				string p = FilePath;
				s_Store = !string.IsNullOrEmpty(Application.persistentDataPath) && File.Exists(p) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(p)) ?? new Store() : new Store();
				return s_Store;
			}
		}
		internal static void Reset() { s_Store = null; }

		static void Put<T>(Dictionary<string, T> into, string key, T value)
		{
			DeleteKeyOnly(key);
			into[key] = value;
			Save();
		}
		public static void SetInt(string key, int value) { Put(Data.ints, key, value); }
		public static void SetFloat(string key, float value) { Put(Data.floats, key, value); }
		public static void SetString(string key, string value) { Put(Data.strings, key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Data.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
		static void DeleteKeyOnly(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }
		public static void DeleteAll() { s_Store = new Store(); Save(); }
		public static void Save()
		{
			if (string.IsNullOrEmpty(Application.persistentDataPath)) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}
	}
}
