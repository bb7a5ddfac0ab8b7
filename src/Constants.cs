/*
 * Holds the store page address that the rate buttons open.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
	public static string storeURL = "https://play.google.com/store/apps/details?id=com.selterex.cheerleaders";
}
