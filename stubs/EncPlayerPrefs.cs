// Stand-in for the ads SDK's EncPlayerPrefs store that ValPlayerPrefs writes to: its own file in
// persistentDataPath, apart from PlayerPrefs, so that PlayerPrefs.DeleteAll leaves it as it is.
using UnityEngine;

namespace TabTale.Plugins.Ads
{
	public static class EncPlayerPrefs
	{
		static PrefsFile file = new PrefsFile("EncPlayerPrefs.json");
		public static void SetInt(string key, int value) { file.Set(key, value); }
		public static void SetFloat(string key, float value) { file.Set(key, value); }
		public static void SetString(string key, string value) { file.Set(key, value); }
		public static int GetInt(string key) { return file.Get(key, 0); }
		public static float GetFloat(string key) { return file.Get(key, 0f); }
		public static string GetString(string key) { return file.Get(key, ""); }
		public static bool HasKey(string key) { return file.HasKey(key); }
		public static void DeleteKey(string key) { file.DeleteKey(key); }
		public static void DeleteAll() { file.DeleteAll(); }
		public static void Save() { file.Save(); }
	}
}
