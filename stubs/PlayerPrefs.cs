// Stand-in for Unity's PlayerPrefs: int, float and string values by key, kept in a JSON file so that
// they survive a restart of the program.
using System;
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

		static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity-game", "PlayerPrefs.json");
		static Store store;

		/// <summary>The file that holds the values (a setting); setting it reads them anew.</summary>
		public static string filePath
		{
			get { return path; }
			set { path = value; store = null; }
		}

		static Store Values
		{
			get
			{
				if (store == null) store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
				return store;
			}
		}

		static T Get<T>(Dictionary<string, T> values, string key, T defaultValue)
		{
			T value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		static void Set<T>(Dictionary<string, T> values, string key, T value)
		{
			values[key] = value;
			// Each Set, DeleteKey and DeleteAll writes the whole file at once; Unity's PlayerPrefs
			// keeps changes in memory until Save or quit.
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(Values.ints, key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(Values.floats, key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(Values.strings, key, defaultValue); }
		public static void SetInt(string key, int value) { Set(Values.ints, key, value); }
		public static void SetFloat(string key, float value) { Set(Values.floats, key, value); }
		public static void SetString(string key, string value) { Set(Values.strings, key, value); }

		public static void DeleteKey(string key)
		{
			Values.ints.Remove(key);
			Values.floats.Remove(key);
			Values.strings.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllText(path, JsonSerializer.Serialize(Values));
		}
	}
}
