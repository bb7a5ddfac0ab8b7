/*
 * Decides when to show the rate popup, using satisfaction points kept in PlayerPrefs.
 * AddSatisfactionPoints adds points and then tries to show the popup. ShowRateItPopup requires all
 * of these: the never-show flag unset, 360 s since the last showing in this session, the tutorial
 * finished, a network connection, and at least 2 points. Showing the popup resets the points to
 * zero. Init clears the never-show flag whenever the app version changes.
 */
using UnityEngine;
using Prime31;

public class RateItHandler : MonoBehaviour
{
	/// <summary>
	/// This starts at 0, so no popup appears in the first 360 s of real time. For example, at 100 s
	/// the check 100 &lt; 0 + 360 returns early.
	/// </summary>
	private static float lastShown;

	public static void Init()
	{
		string version = PlayerPrefs.GetString("RateVersion", string.Empty);
		if (version != Application.version)
		{
			PlayerPrefs.SetString("RateVersion", Application.version);
			PlayerPrefs.DeleteKey("RateNeverShow");
			PlayerPrefs.Save();
		}
	}
	
	public static void AddSatisfactionPoints(int p)
	{
		Init();
		
		int v = PlayerPrefs.GetInt("RateSatisfactionPoints") + p;
		PlayerPrefs.SetInt("RateSatisfactionPoints", v);
		PlayerPrefs.Save();
		
		ShowRateItPopup();
	}
	
	public static int GetSatisfactionPoints()
	{
		return PlayerPrefs.GetInt("RateSatisfactionPoints", 0);
	}
	
	public static void ResetSatisfactionPoints()
	{
		PlayerPrefs.SetInt("RateSatisfactionPoints", 0);
		PlayerPrefs.Save();
	}
	
	public static void ShowRateItPopup()
	{
		if (PlayerPrefs.GetInt("RateNeverShow", 0) != 0)
		{
			return;
		}
		
		if (Time.realtimeSinceStartup < lastShown + 360f)
		{
			return;
		}

		if (TutorialStageSelectScreen.IsTutorialFinished() == false)
		{
			return;
		}
		
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		
		if (GetSatisfactionPoints() < 2)
		{
			return;
		}

		GameObject RateItWidget = (GameObject)Resources.Load("Panel - Rate");
		RateItWidget = NGUITools.AddChild(GameObject.FindGameObjectWithTag("Root"), RateItWidget);
		RateItWidget.SetActive(true);

		lastShown = Time.realtimeSinceStartup;
		ResetSatisfactionPoints();
	}

	public static void NeverShowPopupClicked ()
	{
		// Unlike the other writes here, this one is not followed by PlayerPrefs.Save.
		PlayerPrefs.SetInt("RateNeverShow", 1);
	}
}
