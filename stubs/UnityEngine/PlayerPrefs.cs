// Stand-in for Unity's PlayerPrefs: values by key in memory; Save writes them to a file that the next
// start reads, as a phone keeps them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>Where the saves are kept; set it before the first use to keep them elsewhere.</summary>
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MotorRacing", "PlayerPrefs.json");

		private class Store
		{
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
		}

		private static Store store;

		private static Store Data
		{
			get
			{
				if (store == null)
					store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
				return store;
			}
		}

		public static void SetString(string key, string value) { Data.strings[key] = value; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Data.ints[key] = value; }
		public static int GetInt(string key, int defaultValue) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void DeleteAll() { store = new Store(); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, JsonSerializer.Serialize(Data));
		}

		/// <summary>Forgets what is in memory, so the next use reads the file again, as a new start does.</summary>
		internal static void Reset() { store = null; }
	}
}
