using UnityEngine;

public class Game
{
	public static bool isReadyForAppStore = true;

	// Number of Players. Increment this when you add more.
	// Make sure you also make changes in appropriate scripts and prefabs.
	public static int totalNumberOfPlayers = 4;
	// Number of Stages. Increment this when you add more.
	// Make sure you also add prefabs for new stage as well
	public static int totalNumberOfStages = 14;

	/// <summary>
	/// Shared global play state, read and written from other scripts.
	/// </summary>
	public enum GameState
	{
		None,
		Start,
		Playing,
		Pause,
		GameOver,
		Finish
	}
	public static GameState gameState;

	/// <summary>
	/// Saved progress such as stars and the unlock count depends on this order, so append new
	/// stages at the end.
	/// </summary>
	public enum StageType
	{
		// Make sure you correctly add new stages in correct order
		// Otherwise you will have to mess with every PlayerPrefs variables
		PracticeStudio,
		FreshManTryouts,
		FM1,
		FM2,
		FM3,
		JVTryouts,
		JV1,
		JV2,
		JV3,
		VarsityTryouts,
		V1,
		V2,
		V3,
		Finals
	}
	public static StageType currentStage = StageType.FreshManTryouts;

	/// <summary>
	/// Status of each uniform, by index.
	/// If there needs to be removed any uniforms after release, you must mess with player prefs cuz they use index to keep track.
	/// </summary>
	public static string[] uniformStatus = new string[] {
		"free", "rv", "mystery", "paid",
		"free", "rv", "mystery", "paid",
		"freshman", "rv", "mystery", "paid",
		"jv", "rv", "mystery", "paid",
		"v", "rv", "mystery", "paid"
	};

	#region Saved Stuff
	public static int currentPlayerIndex = 0;
	public static int currentLevelIndex = 0;
	public static int currentOutfitIndex = 0;

	public static int noOfStagesUnlocked = 1;

	public static bool isTutorialOn = true;

	#endregion

	#region Game Functions
	public static void Reset ()
	{
		// This wipes every key, including purchase flags and audio and rating settings, not only
		// stage progress.
		PlayerPrefs.DeleteAll();
		noOfStagesUnlocked = 1;
		starsAwarded = new int[totalNumberOfStages];
		// Writes the cleared stars and the unlock count straight back so later loads do not fall
		// back to stale defaults.
		SaveGameSettings();
	}

	public static void LoadGameSettings ()
	{
		// Saved arrays of a different length are resized to totalNumberOfStages, with missing
		// entries set to 0.
		starsAwarded = PlayerPrefsX.GetIntArray("Stars Awarded", 0, totalNumberOfStages);
		noOfStagesUnlocked = PlayerPrefs.GetInt("levelUnlocked", noOfStagesUnlocked);
	}

	public static void SaveGameSettings ()
	{
		// Nothing is saved before LoadGameSettings or Reset has created the array.
		if (starsAwarded ==  null)
		{
			return;
		}
		PlayerPrefsX.SetIntArray("Stars Awarded", starsAwarded);
		PlayerPrefs.SetInt("levelUnlocked", noOfStagesUnlocked);
	}

	public static bool IsEverythingAvailable()
	{
		if (IsMovePurchased() && IsPlayersPurchased() && IsMysteryPurchased() && IsNoAdsPurchased() && IsUniformPurchased())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Purchase checks test only whether the key exists, so any stored value, even 0, counts as
	/// bought.
	/// </summary>
	public static bool IsUniformPurchased()
	{
		if (PlayerPrefs.HasKey("Uniform Purchased"))
		{
			return true;
		}
		return false;
	}

	public static bool IsMovePurchased()
	{
		if (PlayerPrefs.HasKey("Move Purchased"))
		{
			return true;
		}
		return false;
	}

	public static bool IsMysteryPurchased()
	{
		if (PlayerPrefs.HasKey("Mystery Purchased"))
		{
			return true;
		}
		return false;
	}
	
	public static bool IsNoAdsPurchased()
	{
		if (PlayerPrefs.HasKey("NoAds Purchased"))
		{
			return true;
		}
		return false;
	}

	public static bool IsPlayersPurchased()
	{
		if (PlayerPrefs.HasKey("Players Purchased"))
		{
			return true;
		}
		return false;
	}

	#endregion

	#region Static Data
	public static int[] starsAwarded;

	#endregion
}
