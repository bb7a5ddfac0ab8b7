/*
 * Connects the Unibill store plugin to saved purchase flags. PurchaseProduct starts a purchase.
 * The completion handler maps the product id to one or more PlayerPrefs keys, which Game's
 * Is...Purchased checks read by key presence. After recording, it closes the unlock popup if one
 * is open, raises the static onPurchaseCompleteEvent so screens can refresh, hides banner ads when
 * no-ads is owned, and saves game settings. In testing mode, DummyPurchase runs the same flag
 * logic after a delay without contacting the store.
 */
using UnityEngine;
using Unibill;

public class InAppController : MonoBehaviour
{
	#region productIDs/stores/handlers

	// Unlock Mystery
	public static string unlockMysteryPackInAppIdentifier = "com.selterex.cheerleader.mystery";

	// Unlock AllPlayers
	public static string unLockAllPlayersInAppIdentifier = "com.selterex.cheerleader.cheerleaders";

	// Unlock AllMoves
	public static string unlockAllMovesInAppIdentifier = "com.selterex.cheerleader.moves";

	// Unlock Uniform
	public static string unlockUniformInAppIdentifier = "com.selterex.cheerleader.uniforms";

	// Unlock Everything
	public static string unlockEverythingInAppIdentifier = "com.selterex.cheerleader.fullversion";

	// Remove Ads
	public static string removeAdsInAppIdentifier = "com.selterex.cheerleader.noads";

	//Event Handler
	public delegate void PurchaseMade();

	/// <summary>
	/// A static event keeps its subscribers alive, so listeners must unsubscribe; MainMenuScreen
	/// does this in OnDisable.
	/// </summary>
	public static event PurchaseMade onPurchaseCompleteEvent;


	#endregion

	public static InAppController instance;
	/// <summary>
	/// Awake only ever clears this flag.
	/// </summary>
	internal bool isTesting = false;
	[HideInInspector]
	public string lastStoreName = "UNKNOWN STORE";


	private void Awake()
	{
		instance = this;
		if (Game.isReadyForAppStore)
		{
			isTesting = false;
		}
	}

	private void OnEnable()
	{
		// Store callbacks are handled only while this component is enabled.
		Unibiller.onPurchaseCompleteEvent += HandleonPurchaseCompleteEvent;
		Unibiller.onPurchaseFailed += HandleonPurchaseFailed;
	}

	private void OnDisable()
	{
		Unibiller.onPurchaseCompleteEvent -= HandleonPurchaseCompleteEvent;
		Unibiller.onPurchaseFailed -= HandleonPurchaseFailed;
	}

	private void HandleonPurchaseCompleteEvent (PurchaseEvent obj)
	{
		if (obj.PurchasedItem == null)
		{
			return;
		}
		string product = obj.PurchasedItem.Id;

		// Flags are written as 1, but Game checks only HasKey, so any stored value counts as
		// owned.
		if (product == removeAdsInAppIdentifier)
		{
			PlayerPrefs.SetInt("NoAds Purchased", 1);
		}
		else if (product == unLockAllPlayersInAppIdentifier)
		{
			PlayerPrefs.SetInt("Players Purchased", 1);
		}
		else if (product == unlockAllMovesInAppIdentifier)
		{
			PlayerPrefs.SetInt("Move Purchased", 1);
		}
		else if (product == unlockUniformInAppIdentifier)
		{
			PlayerPrefs.SetInt("Uniform Purchased", 1);
		}
		else if (product == unlockMysteryPackInAppIdentifier)
		{
			PlayerPrefs.SetInt("Mystery Purchased", 1);
		}
		else if (product == unlockEverythingInAppIdentifier)
		{
			// The full version writes all five ownership keys at once.
			PlayerPrefs.SetInt("Uniform Purchased", 1);
			PlayerPrefs.SetInt("Players Purchased", 1);
			PlayerPrefs.SetInt("Move Purchased", 1);
			PlayerPrefs.SetInt("Mystery Purchased", 1);
			PlayerPrefs.SetInt("NoAds Purchased", 1);
		}

		if (UnlockMovesPopup.instance)
		{
			UnlockMovesPopup.instance.CloseButtonClicked();
		}

		if (InAppController.onPurchaseCompleteEvent != null)
		{
			InAppController.onPurchaseCompleteEvent();
		}

		// GetInt returns 0 for a missing key, so banners stay unless no-ads was recorded.
		if (PlayerPrefs.GetInt("NoAds Purchased") == 1)
		{
			PSDKWrapper.Instance.HideBannerAds();
		}

		// This also returns early without saving when Game.starsAwarded is still null.
		Game.SaveGameSettings();
	}

	private void HandleonPurchaseFailed(PurchaseFailedEvent obj)
	{
		// Failures that arrive within 2 seconds of the last one are ignored until EnablePopup
		// clears the guard.
		if (popupJustShown)
		{
			return;
		}
		Invoke("EnablePopup", 2);
		popupJustShown = true;
		if (TimeManager.instance)
		{
			TimeManager.instance.StartUpdatingTime();
		}
	}

	private void EnablePopup ()
	{
		popupJustShown = false;
	}

	#region Dummy Purchase

	private float dummyTestingTime = 2;

	private string currentDummyIdentifier = string.Empty;

	/// <summary>
	/// Mirrors the real completion handler, but does not hide banners.
	/// </summary>
	private void DummyPurchase()
	{
		string product = currentDummyIdentifier;
		
		if (product == removeAdsInAppIdentifier)
		{
			PlayerPrefs.SetInt("NoAds Purchased", 1);
		}
		else if (product == unLockAllPlayersInAppIdentifier)
		{
			PlayerPrefs.SetInt("Players Purchased", 1);
		}
		else if (product == unlockAllMovesInAppIdentifier)
		{
			PlayerPrefs.SetInt("Move Purchased", 1);
		}
		else if (product == unlockUniformInAppIdentifier)
		{
			PlayerPrefs.SetInt("Uniform Purchased", 1);
		}
		else if (product == unlockMysteryPackInAppIdentifier)
		{
			PlayerPrefs.SetInt("Mystery Purchased", 1);
		}
		else if (product == unlockEverythingInAppIdentifier)
		{
			PlayerPrefs.SetInt("Uniform Purchased", 1);
			PlayerPrefs.SetInt("Players Purchased", 1);
			PlayerPrefs.SetInt("Move Purchased", 1);
			PlayerPrefs.SetInt("Mystery Purchased", 1);
			PlayerPrefs.SetInt("NoAds Purchased", 1);
		}
		
		if (UnlockMovesPopup.instance)
		{
			UnlockMovesPopup.instance.CloseButtonClicked();
		}

		if (InAppController.onPurchaseCompleteEvent != null)
		{
			InAppController.onPurchaseCompleteEvent();
		}

		Game.SaveGameSettings();
	}

	#endregion

	public void PurchaseProduct(string productIdentifier, string storeName)
	{
		print("productid :" + productIdentifier);
		lastStoreName = storeName;

		if (isTesting)
		{
			currentDummyIdentifier = productIdentifier;
			// The product is read when the delayed call fires, so a second call within
			// dummyTestingTime (2 s) replaces the first product.
			Invoke("DummyPurchase", dummyTestingTime);
		}
		else
		{
			Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(productIdentifier), string.Empty);
		}
	}

	private bool popupJustShown;
}
