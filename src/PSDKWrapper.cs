/*
 * Bridges the game to the PSDK ads, analytics and app-lifecycle services and to Unibiller
 * purchases, living on one persistent object. Awake publishes the static Instance, and Start sets
 * up PSDK and billing. OnEnable wires handlers to PsdkEventSystem and Unibiller events, and
 * OnDisable removes the same set. Static LogEvent and EndLogEvent build a parameter dictionary and
 * run a coroutine on Instance that waits for the analytics service. The flags _isInterstitialShown
 * and _isBannerShown are shared by the show/hide helpers and the callbacks: a shown popup or
 * rewarded video mutes every AudioSource and hides the banner, and closing it restores audio per
 * AudioOnOffScript.audioStatus and shows the banner again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using TabTale.Plugins.PSDK;

/// <summary>
/// The AppShelf sound handlers play and stop clips through this object's AudioSource, and Awake
/// adds one if it is missing.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class PSDKWrapper : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the last PSDKWrapper to wake replaces any earlier one. The static helpers
	/// start their coroutines on it.
	/// </summary>
	public static PSDKWrapper Instance;
	private const double minAdDelay = 30f;
	
	public const string kHasPurchasedAdsRemoval = "hasPurchasedAdsRemoval";
	/// <summary>
	/// Location names passed to the PSDK location manager; ShowPopup defaults to kInterstitialKey,
	/// the only location suppressed once no-ads is bought.
	/// </summary>
	public const string kSessionStartKey = "sessionStart";
	public const string kInterstitialKey = "sceneTransitions";
	public const string kMoreAppsKey = "moreApps";

	/// <summary>
	/// Stamped with DateTime.Now each time ShowPopup actually shows a location.
	/// </summary>
	private DateTime lastAdDateTime;

	private bool _isPSDKInitialized;
	/// <summary>
	/// True from a location or rewarded video showing until its close callback; Update reads it to
	/// choose the back-button log message.
	/// </summary>
	private bool _isInterstitialShown;
	/// <summary>
	/// The banner state this wrapper believes is current, so Show and Hide are only called on a
	/// change of state.
	/// </summary>
	private bool _isBannerShown;

	#region Public Properties

	public bool IsPSDKInitialized {
		get { return _isPSDKInitialized; }
	}

	public bool IsInterstitialShown {
		get { return _isInterstitialShown; }
	}

	public bool IsBannerShown {
		get { return _isBannerShown; }
	}
	#endregion

	#region LogEvent
	/// <summary>
	/// Arguments alternate key, value: ("RV", "Menu") gives {RV: "Menu"}. An odd count makes
	/// keyValuePairs[i + 1] fall outside the array, and a repeated key makes Dictionary.Add throw.
	/// </summary>
	public static void LogEvent(string eventName, bool isTimed, params string[] keyValuePairs)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		for (int i = 0; i < keyValuePairs.Length; i += 2)
		{
			dictionary.Add(keyValuePairs[i], keyValuePairs[i + 1]);
		}
		StartSGFCoroutine(LogEventRoutine(eventName, dictionary, isTimed));
	}
	
	/// <summary>
	/// Polls once per frame until the analytics service exists, so events logged before PSDK setup
	/// are sent later instead of failing; the leading 2 is passed through unchanged.
	/// </summary>
	static IEnumerator LogEventRoutine(string eventName, Dictionary<string, object> eventParams, bool isTimed)
	{
		while (PSDKMgr.Instance.GetAnalyticsService() == null) {
			yield return null;
		}
		Debug.Log("<color=white>Logging event = " + eventName + "</color>");
		PSDKMgr.Instance.GetAnalyticsService().LogEvent(2, eventName, eventParams, isTimed);
	}

	public static void EndLogEvent(string eventName, params string[] keyValuePairs)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		for (int i = 0; i < keyValuePairs.Length; i += 2)
			dictionary.Add(keyValuePairs[i], keyValuePairs[i + 1]);
		StartSGFCoroutine(EndLogEventRoutine(eventName, dictionary));
	}

	/// <summary>
	/// Same waiting pattern as LogEventRoutine, but closes a timed event started with isTimed set
	/// to true.
	/// </summary>
	static IEnumerator EndLogEventRoutine (string eventName, Dictionary<string, object> eventParams)
	{
		while (PSDKMgr.Instance.GetAnalyticsService() == null) { yield return null; }
		
		Debug.Log("<color=white>End logging event = " + eventName + "</color>");
		PSDKMgr.Instance.GetAnalyticsService().EndLogEvent(eventName, eventParams);
	}
	#endregion

	#region Utility Coroutine routines	
	/// <summary>
	/// Returns null and runs nothing before any PSDKWrapper has woken, so early calls are lost.
	/// </summary>
	public static SGFCoroutine StartSGFCoroutine (IEnumerator routine)
	{
		if (Instance != null) {
			SGFCoroutine coroutine = new SGFCoroutine (routine);
			// Unity drives the wrapper's Run enumerator on Instance, and the returned handle is
			// stored on the wrapper so callers can reach it.
			coroutine.Coroutine = Instance.StartCoroutine (coroutine.Run ());
			return coroutine;
		}
		return null;
	}
	
	/// <summary>
	/// Typed variant of the method above, returning an SGFCoroutine&lt;T&gt; started on Instance.
	/// </summary>
	public static SGFCoroutine<T> StartSGFCoroutine<T> (IEnumerator routine)
	{
		SGFCoroutine<T> coroutine = new SGFCoroutine<T> (routine);
		coroutine.Coroutine = Instance.StartCoroutine (coroutine.Run ());
		return coroutine;
	}
	#endregion

	#region Unity Functions
	void Awake()
	{
		Instance = this;
		print("The PSDKWrapper script" + name + " instance = " + Instance);
		// Keeps the wrapper and its event subscriptions alive across scene loads, which
		// ShowSessionStartRoutine needs while it waits for a level other than 0.
		DontDestroyOnLoad(gameObject);

		if (GetComponent<AudioSource> () == null) 
		{
			gameObject.AddComponent<AudioSource>();
		}
	}

	void Start() 
	{
		// Lifecycle parameters are set only when Setup reports success, while Unibiller is
		// initialised whatever the result.
		bool success = PSDKMgr.Instance.Setup(null, null);
		if (success)
		{
			PSDKMgr.Instance.GetAppLifecycleManager().SetConfigParams(300,3600,10);

			IPsdkLocationManagerService locationService = PSDKMgr.Instance.GetLocationManagerService();
		}
		Unibiller.Initialise (null);
	}

	void Update()
	{

		// Reacts only to the Android back key; after logging, PSDKMgr.OnBackPressed gets the
		// press.
		if (Application.platform == RuntimePlatform.Android 
		    && Input.GetKeyDown(KeyCode.Escape) 
		   ) { 

			//double check that the app popup is actually visible before sending the Android the signal to close
			if (_isInterstitialShown)
			{
				Debug.Log ("AndroidBackButtonPressed:: AppShelf shown closing it");
			}
			else
			{
				Debug.Log ("AndroidBackButtonPressed:: Closing the app");
			}
			
			if (PSDKMgr.Instance.OnBackPressed ())
				return;
		}
	}

	void OnEnable()
	{
		///PSDK events		
		PsdkEventSystem.Instance.onPsdkReady += 						PSDKReady;
		PsdkEventSystem.Instance.onResumeEvent += 						PSDKResumeEvent;

		//AppShelf events
		PsdkEventSystem.Instance.onPlaySoundEvent += 					HandleAppShelfPlaySound;
		PsdkEventSystem.Instance.onStartAnimationEndedEvent += 			HandleAppShelfStartAnimationEnded;
		
		//LocationManager events
		PsdkEventSystem.Instance.onShownEvent += 						HandleShownEvent;
		PsdkEventSystem.Instance.onClosedEvent += 						HandleClosedEvent;
		PsdkEventSystem.Instance.onConfigurationLoadedEvent += 			HandleConfigurationLoaded;
		PsdkEventSystem.Instance.onLocationFailedEvent += 				HandleLocationFailed;
		PsdkEventSystem.Instance.onLocationLoadedEvent += 				HandleLocationLoaded;
		
		//RewardedAds events
		PsdkEventSystem.Instance.onRewardedAdWillShowEvent += HandleRewardedVideoAdWillShow;
		PsdkEventSystem.Instance.onRewardedAdDidClosedWithResultEvent += HandleRewardedVideoAdDidClose;
		PsdkEventSystem.Instance.onRewardedAdIsNotReadyEvent += HandleRewardedVideoAdIsNotReady;
		PsdkEventSystem.Instance.onRewardedAdIsReadyEvent += HandleRewardedVideoAdIsReady;
		
		//Banners events
		PsdkEventSystem.Instance.onBannerShownEvent += 					HandleBannerShownEvent;
		PsdkEventSystem.Instance.onBannerFailedEvent += 				HandleBannerFailedEvent;
		PsdkEventSystem.Instance.onBannerConfigurationUpdateEvent += 	HandleBannerConfigurationUpdateEvent;
		
		Unibiller.onPurchaseFailed += HandleonPurchaseFailed;
		Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
	}
	
	void OnDisable()
	{
		///PSDK events
		PsdkEventSystem.Instance.onPsdkReady -= 						PSDKReady;
		PsdkEventSystem.Instance.onResumeEvent -= 						PSDKResumeEvent;
		
		//AppShelf events
		PsdkEventSystem.Instance.onPlaySoundEvent -= 					HandleAppShelfPlaySound;
		PsdkEventSystem.Instance.onStartAnimationEndedEvent -= 			HandleAppShelfStartAnimationEnded;
		
		//LocationManager events
		PsdkEventSystem.Instance.onShownEvent -= 						HandleShownEvent;
		PsdkEventSystem.Instance.onClosedEvent -= 						HandleClosedEvent;
		PsdkEventSystem.Instance.onConfigurationLoadedEvent -= 			HandleConfigurationLoaded;
		PsdkEventSystem.Instance.onLocationFailedEvent -= 				HandleLocationFailed;
		PsdkEventSystem.Instance.onLocationLoadedEvent -= 				HandleLocationLoaded;
		
		//RewardedAds events
		PsdkEventSystem.Instance.onRewardedAdWillShowEvent -= HandleRewardedVideoAdWillShow;
		PsdkEventSystem.Instance.onRewardedAdDidClosedWithResultEvent -= HandleRewardedVideoAdDidClose;
		PsdkEventSystem.Instance.onRewardedAdIsNotReadyEvent -= HandleRewardedVideoAdIsNotReady;
		PsdkEventSystem.Instance.onRewardedAdIsReadyEvent -= HandleRewardedVideoAdIsReady;
		
		//Banners events
		PsdkEventSystem.Instance.onBannerShownEvent -= 					HandleBannerShownEvent;
		PsdkEventSystem.Instance.onBannerFailedEvent -= 				HandleBannerFailedEvent;
		PsdkEventSystem.Instance.onBannerConfigurationUpdateEvent -= 	HandleBannerConfigurationUpdateEvent;
		
		Unibiller.onPurchaseFailed -= HandleonPurchaseFailed;
		Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
	}
	#endregion

	#region Helper Methods	
	public void DebugLog(string info)
	{
		// Logs only in development builds and in the editor.
		if (Debug.isDebugBuild) {
			Debug.Log (info);
		}
	}

	public void ShowRewardedVideo()
	{
		IPsdkRewardedAds rewardedAdsService = PSDKMgr.Instance.GetRewardedAdsService();
		// The click is logged as Available_Clicks or Unavailable_Clicks with the current scene
		// name, depending on whether the service exists and has an ad ready.
		if (rewardedAdsService != null && rewardedAdsService.IsAdReady () == true) {
			rewardedAdsService.ShowAd ();
			LogEvent("Available_Clicks", false, "RV", GlobalObject.instance.currentSceneName);
		}
		else
			LogEvent("Unavailable_Clicks", false, "RV", GlobalObject.instance.currentSceneName);
	}
	
	public void ShowPopup(string location = kInterstitialKey)
	{
		// Only the interstitial location is skipped after a no-ads purchase; session-start and
		// more-apps popups still show.
		if (location == kInterstitialKey && Game.IsNoAdsPurchased ()) {
			return;
		}

		IPsdkLocationManagerService locationService = PSDKMgr.Instance.GetLocationManagerService();

		// The location is reported on every call, even when nothing can be shown.
		// ShowPopup("moreApps") when ready shows it, stamps the time, logs More_Apps and hides the
		// banner; when not ready, the banner is shown instead.
		locationService.ReportLocation (location);
		if (locationService.IsLocationReady(location))
		{
			locationService.Show(location);
			lastAdDateTime = DateTime.Now;
			if (location == kMoreAppsKey) {
				LogEvent("More_Apps", false, "Clicked_From_Scene", GlobalObject.instance.currentSceneName);
			}

			HideBannerAds();
		}
		else {
			ShowBannerAds();
		}
	}

	public void ShowBannerAds()
	{
		// PlayerPrefs returns 0 for a missing key, so banners show until this key is set to 1.
		if (PlayerPrefs.GetInt ("NoAds Purchased") == 1) {
			return;
		}
		IPsdkBanners banners = PSDKMgr.Instance.GetBannersService();
		// The flag is set only when Show() returns true, so a failed show is retried on the next
		// call.
		if (!_isBannerShown && banners != null && banners.Show())
			_isBannerShown = true;
	}

	public void HideBannerAds()
	{
		IPsdkBanners banners = PSDKMgr.Instance.GetBannersService();
		// The flag is cleared only after Hide is actually called on an active banner.
		if (_isBannerShown && banners != null && banners.IsActive())
		{
			PSDKMgr.Instance.GetBannersService().Hide();
			_isBannerShown = false;
		}
	}
	#endregion

	#region AppShelf callback events
		
	private void PSDKReady()
	{
		// AppIsReady runs only on the first ready event, but the session-start popup is requested
		// every time the event fires.
		if (!_isPSDKInitialized) {
			DebugLog("PSDK is Ready");
			_isPSDKInitialized = true;
			PSDKMgr.Instance.AppIsReady();
		}

		ShowPopup(kSessionStartKey);
	}
	
	//this will be called only if the app resumed from the background and not first time when the game is launched
	private void PSDKResumeEvent(AppLifeCycleResumeState rs)
	{
		DebugLog("PSDK resumed with state: " + rs);
		// Each resume tells PSDK the app is ready again; unlike PSDKReady, no popup is requested.
		PSDKMgr.Instance.AppIsReady();
	}

	#endregion	

	#region Location Callbacks events

	private void HandleShownEvent(string location, long attributes)
	{
		DebugLog ("Handle Shown Event for location");
		_isInterstitialShown = true;
		
		// FindObjectsOfType finds active sources only; each found source is muted by setting
		// volume to 0, and no earlier volumes are saved.
		AudioSource[] allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource audioS in allAudioSources)
		{
			audioS.volume = 0;
		}
		HideBannerAds();
	}
	
	private void HandleClosedEvent(string location, long attributes)
	{
		DebugLog ("Handle Closed Event for location");
		_isInterstitialShown = false;
		
		// With audioStatus 1 every source goes to volume 1, and with any other value to 0, so
		// per-source volumes below 1 are not kept.
		if(AudioOnOffScript.audioStatus == 1)
		{
			AudioSource[] allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach (AudioSource audioS in allAudioSources)
			{
				audioS.volume = 1;
			}
		}
		else
		{
			AudioSource[] allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach (AudioSource audioS in allAudioSources)
			{
				audioS.volume = 0;
			}			
		}
		ShowBannerAds();
	}
	
	private void HandleConfigurationLoaded()
	{
		DebugLog ("Handle Configuration Loaded");
	}
	
	private void HandleLocationFailed(string location, string psdkError)
	{
		DebugLog ("Handle Location Failed.  Location: " + location + " psdkError: " + psdkError);

		// Only a failed session-start location falls back to the banner; other failures are only
		// logged.
		if (location == kSessionStartKey)
		{
			ShowBannerAds();
		}
	}
	
	private void HandleLocationLoaded(string location, long attributes)
	{
		DebugLog ("Handle Location Loaded.  Location: " + location);
		if (location == kSessionStartKey) {
			StartCoroutine (ShowSessionStartRoutine());
		}

		// A loaded more-apps location stores FirstTimeMoreGames = 1 through ValPlayerPrefs.
		if (location == kMoreAppsKey) {
			ValPlayerPrefs.SetInt("FirstTimeMoreGames", 1);
		}
	}

	IEnumerator ShowSessionStartRoutine()
	{
		// Polls each frame while level 0 is loaded, so the session-start popup never appears over
		// the first scene.
		while (Application.loadedLevel == 0) {
			yield return null;
		}

		ShowPopup (kSessionStartKey);
	}
	#endregion

	#region Rewarded Ads
	void HandleRewardedVideoAdIsReady() 
	{
		DebugLog ("Handle Rewarded Video Ad Is Ready");
	}
	
	void HandleRewardedVideoAdIsNotReady() 
	{
		DebugLog ("Handle Rewarded Video Ad Is Not Ready");
	}
	
	void HandleRewardedVideoAdWillShow() 
	{
		DebugLog ("Handle Rewarded Video Ad Will Show");
		
		// A rewarded video reuses the interstitial flag, so the back button and audio handling
		// treat it like a popup.
		_isInterstitialShown = true;
		HideBannerAds();
		
		AudioSource[] allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource audioS in allAudioSources)
		{
			audioS.volume = 0;
		}
	}
	
	void HandleRewardedVideoAdDidClose(bool rewarded) 
	{
		DebugLog ("Handle Rewarded Video Ad Did Close");
		// Video_Completed is logged only when rewarded is true, but the flag, banner and audio are
		// restored either way.
		if (rewarded) {
			LogEvent("Video_Completed", false, "RV", GlobalObject.instance.currentSceneName);
		}

		_isInterstitialShown = false;
		ShowBannerAds();
		
		if(AudioOnOffScript.audioStatus == 1)
		{
			AudioSource[] allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach (AudioSource audioS in allAudioSources)
			{
				audioS.volume = 1;
			}
		}
		else
		{
			AudioSource[] allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach (AudioSource audioS in allAudioSources)
			{
				audioS.volume = 0;
			}
		}
	}
	#endregion

	#region Banners Callback events
	
	private void HandleBannerConfigurationUpdateEvent()
	{
		DebugLog ("Handle Banner Configuration Update Event.");
	}
	
	private void HandleBannerFailedEvent()
	{
		DebugLog ("Handle Banner Failed Event.");
	}
	
	private void HandleBannerShownEvent()
	{
		DebugLog ("Handle Banner Shown Event");
	}
	#endregion

	#region AppShelf callback events
	private void HandleAppShelfPlaySound(AudioClip ac)
	{
		DebugLog ("Handle App Shelf Play Sound");
		// The clip comes from the AppShelf event and replaces whatever clip this AudioSource held.
		GetComponent<AudioSource>().clip = ac;
		GetComponent<AudioSource>().Play();
	}
	
	private void HandleAppShelfStartAnimationEnded()
	{
		DebugLog ("Handle App Shelf Start Animation Ended");
		GetComponent<AudioSource>().Stop();
	}

	private void HandleonPurchaseFailed(Unibill.PurchaseFailedEvent obj) {

		DebugLog("Handle Purchase Failed");
		// A user cancel logs "Cancelled"; otherwise "Unknown" if the item is available to
		// purchase, or "Invalid Product ID" if it is not.
		if (obj.Reason == Unibill.PurchaseFailureReason.UserCancelled) {
			LogEvent("Failed_Purchase", false, "Failed_Reason", "Cancelled");		
		}
		else {
			LogEvent("Failed_Purchase", false, "Failed_Reason", obj.PurchasedItem.AvailableToPurchase ? "Unknown" : "Invalid Product ID");		
		}
	}

	private void HandlePurchaseCompleteEvent(Unibill.PurchaseEvent purchaseEvent) 
	{
		DebugLog("Handle Purchase Complete Event");
		PurchasableItem purchase = purchaseEvent.PurchasedItem;
		// The purchase goes to AppsFlyer only when both the item and the AppsFlyer service exist.
		if (purchase != null)
		{
			IPsdkAppsFlyer appsflyerService = PSDKMgr.Instance.GetAppsFlyerService();
			if (appsflyerService != null)
			{
				try 
				{
					string value = purchase.localizedPriceString;

					// Keeps only digits and '.', so "$4.99" becomes "4.99" and the currency is
					// sent separately as its ISO code.
					string price = new string(value.Where(itemc => char.IsDigit(itemc) || itemc == '.').ToArray());
					appsflyerService.ReportPurchase(price, purchase.isoCurrencySymbol);

					DebugLog("AppsFlyer::ReportPurchase \u00AD " + price + " " + purchase.isoCurrencySymbol);
				}
				catch (Exception ex) {
					// Exceptions from parsing or reporting are logged here and not rethrown.
					Debug.LogException(ex);
				}
			}
		}
	}
	#endregion
}
