// Stand-in for the PlayerPrefsX helper script: int arrays kept in PlayerPrefs, so that
// PlayerPrefs.DeleteAll clears them too.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join(",", intArray));
		return true;
	}

	/// <summary>Resized to defaultSize, with defaultValue past the saved entries.</summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		string saved = PlayerPrefs.GetString(key, "");
		int[] stored = saved.Length == 0 ? new int[0] : saved.Split(',').Select(int.Parse).ToArray();
		return Enumerable.Range(0, defaultSize).Select(i => i < stored.Length ? stored[i] : defaultValue).ToArray();
	}
}
