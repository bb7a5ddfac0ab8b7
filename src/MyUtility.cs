using UnityEngine;
using System.Linq;

public class MyUtility
{
	/// <summary>
	/// A random entry of values that is not in excluded.
	/// </summary>
	public static int GetRandomNumber(int[] values, int[] excluded)
	{
		int[] allowed = values.Except(excluded).ToArray();
		return allowed[Random.Range(0, allowed.Length)];
	}
}
