// Stand-in for the Unity engine's PlayerPrefs: keys kept in a file in Application.persistentDataPath,
// written on every change and read back at the next start.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static PrefsFile file = new PrefsFile("PlayerPrefs.json");
		public static void SetInt(string key, int value) { file.Set(key, value); }
		public static void SetString(string key, string value) { file.Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return file.Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return file.Get(key, defaultValue); }
		public static bool HasKey(string key) { return file.HasKey(key); }
		public static void DeleteKey(string key) { file.DeleteKey(key); }
		public static void DeleteAll() { file.DeleteAll(); }
		public static void Save() { file.Save(); }
	}

	// Each value is kept with its type's letter, so that a key read as another type gives the default.
	internal class PrefsFile
	{
		string path;
		Dictionary<string, string> values = new Dictionary<string, string>();

		public PrefsFile(string fileName)
		{
			path = Path.Combine(Application.persistentDataPath, fileName);
			if (File.Exists(path)) values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
		}

		public void Set(string key, object value)
		{
			values[key] = (value is int ? "i" : value is float ? "f" : "s") + ":" + string.Format(CultureInfo.InvariantCulture, "{0}", value);
			Save();
		}

		public T Get<T>(string key, T defaultValue)
		{
			string v;
			if (!values.TryGetValue(key, out v)) return defaultValue;
			object parsed = v[0] == 'i' ? int.Parse(v.Substring(2)) : v[0] == 'f' ? (object)float.Parse(v.Substring(2), CultureInfo.InvariantCulture) : v.Substring(2);
			return parsed is T ? (T)parsed : defaultValue;
		}

		public bool HasKey(string key) { return values.ContainsKey(key); }
		public void DeleteKey(string key) { values.Remove(key); Save(); }
		public void DeleteAll() { values.Clear(); Save(); }

		public void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}
	}
}
