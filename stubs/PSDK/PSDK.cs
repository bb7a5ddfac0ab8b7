// Stand-in for the publisher's ads and analytics SDK (PSDK): its services print what they are asked.
// No ad is ever ready here; the SDK's events are raised only by Setup (ready) and by the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TabTale.Plugins.PSDK
{
	public enum PSDKAudienceMode { CHILDREN }
	public enum AppLifeCycleResumeState { ResumeFromBackground }

	public interface IPsdkService
	{
		bool Setup();
		void psdkStartedEvent();
	}

	public interface IPsdkAudience
	{
		void SetBirthYear(int birthYear);
		int GetAge();
		PSDKAudienceMode GetAudienceMode();
	}

	public interface IPsdkLocationManagerService
	{
		void ReportLocation(string location);
		bool IsLocationReady(string location);
		void Show(string location);
	}

	public interface IPsdkBanners
	{
		bool Show();
		bool IsActive();
		void Hide();
	}

	public interface IPsdkRewardedAds
	{
		bool IsAdReady();
		void ShowAd();
	}

	public interface IPsdkAppsFlyer
	{
		void ReportPurchase(string price, string currency);
	}

	public class PsdkServices : IPsdkLocationManagerService, IPsdkBanners, IPsdkRewardedAds, IPsdkAppsFlyer
	{
		bool bannerShown;

		static void Print(string line) { Engine.Print("[ads] " + line); }
		public void ReportLocation(string location) { Print("report location " + location); }
		public bool IsLocationReady(string location) { return false; }
		public void Show(string location) { Print("show " + location); }
		public bool Show() { Print("banner shown"); return bannerShown = true; }
		public bool IsActive() { return bannerShown; }
		public void Hide() { Print("banner hidden"); bannerShown = false; }
		public bool IsAdReady() { return false; }
		public void ShowAd() { Print("rewarded ad shown"); }
		public void ReportPurchase(string price, string currency) { Print("purchase reported: " + price + " " + currency); }
	}

	public class PsdkAnalytics
	{
		static string Pairs(Dictionary<string, object> p) { return " {" + string.Join(", ", p.Select(e => e.Key + "=" + e.Value)) + "}"; }
		public void LogEvent(int targets, string eventName, Dictionary<string, object> eventParams, bool timed) { Engine.Print("[analytics] " + eventName + Pairs(eventParams)); }
		public void EndLogEvent(string eventName, Dictionary<string, object> eventParams) { Engine.Print("[analytics] end " + eventName + Pairs(eventParams)); }
	}

	public class PsdkAppLifecycleManager
	{
		public void SetConfigParams(int sessionTime, int restartTime, int backgroundTime) { }
	}

	public class PSDKMgr
	{
		static PSDKMgr instance;
		PsdkServices services = new PsdkServices();
		PsdkAnalytics analytics = new PsdkAnalytics();
		PsdkAppLifecycleManager lifecycle = new PsdkAppLifecycleManager();

		public static PSDKMgr Instance { get { return instance ?? (instance = new PSDKMgr()); } }

		public bool Setup(string configJson, string language)
		{
			Engine.Print("[ads] SDK set up");
			Action ready = PsdkEventSystem.Instance.onPsdkReady;
			if (ready != null) ready();
			return true;
		}

		public PsdkAppLifecycleManager GetAppLifecycleManager() { return lifecycle; }
		public IPsdkLocationManagerService GetLocationManagerService() { return services; }
		public PsdkAnalytics GetAnalyticsService() { return analytics; }
		public IPsdkBanners GetBannersService() { return services; }
		public IPsdkRewardedAds GetRewardedAdsService() { return services; }
		public IPsdkAppsFlyer GetAppsFlyerService() { return services; }
		public void AppIsReady() { }
		public bool OnBackPressed() { return false; }
	}

	public class PsdkEventSystem
	{
		static PsdkEventSystem instance;
		public static PsdkEventSystem Instance { get { return instance ?? (instance = new PsdkEventSystem()); } }

		public Action onPsdkReady, onStartAnimationEndedEvent, onConfigurationLoadedEvent;
		public Action<AppLifeCycleResumeState> onResumeEvent;
		public Action<AudioClip> onPlaySoundEvent;
		public Action<string, long> onShownEvent, onClosedEvent, onLocationLoadedEvent;
		public Action<string, string> onLocationFailedEvent;
		public Action onRewardedAdWillShowEvent, onRewardedAdIsNotReadyEvent, onRewardedAdIsReadyEvent;
		public Action<bool> onRewardedAdDidClosedWithResultEvent;
		public Action onBannerShownEvent, onBannerFailedEvent, onBannerConfigurationUpdateEvent;
	}
}
