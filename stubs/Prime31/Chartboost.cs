// Stand-in for the Prime31 Chartboost Android plug-in (interstitials, the "more apps" page and
// rewarded videos). Nothing is drawn here: caching succeeds on a later frame, as over a network,
// unless the host or a test sets cacheFails; showing prints the ad and uses the cache up; a
// rewarded video shown completes with rewardedVideoReward coins.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class ChartboostAndroid
	{
		/// The coins a completed rewarded video gives. Chartboost's dashboard sets this for a real
		/// app; 250 lets one video pay for any of a new player's cheapest upgrades (200-250 coins).
		public static int rewardedVideoReward = 250;

		/// When true, every cache request fails (on a later frame) instead of caching, as when no
		/// ad is to be had.
		public static bool cacheFails;

		// Locations whose ad has arrived and not been shown yet.
		static HashSet<string> interstitials = new HashSet<string>();
		static HashSet<string> moreApps = new HashSet<string>();
		static HashSet<string> rewardedVideos = new HashSet<string>();

		const string noAd = "no ad to be had";

		// The app's id and signature only matter to Chartboost's servers.
		public static void init(string appId, string appSignature, bool option)
		{
		}

		public static void setImpressionsUseActivities(bool useActivities)
		{
		}

		public static void cacheInterstitial(string location)
		{
			if (cacheFails)
				ChartboostAndroidManager.PostFailedToCacheInterstitial(location, noAd);
			else
				ChartboostAndroidManager.PostCachedInterstitial(location, () => interstitials.Add(location));
		}

		public static bool hasCachedInterstitial(string location)
		{
			return interstitials.Contains(location);
		}

		public static void showInterstitial(string location)
		{
			Show(interstitials, location, "interstitial ad");
		}

		public static void cacheMoreApps(string location)
		{
			if (cacheFails)
				ChartboostAndroidManager.PostFailedToCacheMoreApps(location, noAd);
			else
				ChartboostAndroidManager.PostCachedMoreApps(location, () => moreApps.Add(location));
		}

		public static bool hasCachedMoreApps(string location)
		{
			return moreApps.Contains(location);
		}

		public static void showMoreApps(string location)
		{
			Show(moreApps, location, "more apps page");
		}

		public static void cacheRewardedVideo(string location)
		{
			if (cacheFails)
				ChartboostAndroidManager.PostFailedToLoadRewardedVideo(location, noAd);
			else
				ChartboostAndroidManager.PostCachedRewardedVideo(location, () => rewardedVideos.Add(location));
		}

		public static bool hasCachedRewardedVideo(string location)
		{
			return rewardedVideos.Contains(location);
		}

		// The player watches it to the end, so it completes with the reward.
		public static void showRewardedVideo(string location)
		{
			if (Show(rewardedVideos, location, "rewarded video"))
				ChartboostAndroidManager.PostCompletedRewardedVideo(rewardedVideoReward);
		}

		// Prints the ad and uses up its cache; false (and a note) when nothing was cached there.
		static bool Show(HashSet<string> cache, string location, string what)
		{
			if (!cache.Remove(location))
			{
				Host.Print("[chartboost] no " + what + " cached at " + location);
				return false;
			}
			Host.Print("[chartboost] " + what + " shown at " + location);
			return true;
		}

		/// Forgets the caches and the events' subscribers and puts the settings back, for a fresh
		/// session in the same process.
		public static void Reset()
		{
			rewardedVideoReward = 250;
			cacheFails = false;
			interstitials.Clear();
			moreApps.Clear();
			rewardedVideos.Clear();
			ChartboostAndroidManager.Clear();
		}
	}

	public static class ChartboostAndroidManager
	{
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string> didCacheMoreAppsEvent;
		public static event Action<string> didCacheRewardedVideoEvent;
		public static event Action<string, string> didFailToCacheInterstitialEvent;
		public static event Action<string, string> didFailToCacheMoreAppsEvent;
		public static event Action<string, string> didFailToLoadRewardedVideoEvent;
		public static event Action<int> didCompleteRewardedVideoEvent;

		// Only this class may raise or clear its events, so the plug-in goes through these. A
		// cache is filled on the frame its event arrives.
		internal static void PostCachedInterstitial(string location, Action fill)
		{
			Host.Post(() => { fill(); if (didCacheInterstitialEvent != null) didCacheInterstitialEvent(location); });
		}

		internal static void PostCachedMoreApps(string location, Action fill)
		{
			Host.Post(() => { fill(); if (didCacheMoreAppsEvent != null) didCacheMoreAppsEvent(location); });
		}

		internal static void PostCachedRewardedVideo(string location, Action fill)
		{
			Host.Post(() => { fill(); if (didCacheRewardedVideoEvent != null) didCacheRewardedVideoEvent(location); });
		}

		internal static void PostFailedToCacheInterstitial(string location, string error)
		{
			Host.Post(() => { if (didFailToCacheInterstitialEvent != null) didFailToCacheInterstitialEvent(location, error); });
		}

		internal static void PostFailedToCacheMoreApps(string location, string error)
		{
			Host.Post(() => { if (didFailToCacheMoreAppsEvent != null) didFailToCacheMoreAppsEvent(location, error); });
		}

		internal static void PostFailedToLoadRewardedVideo(string location, string error)
		{
			Host.Post(() => { if (didFailToLoadRewardedVideoEvent != null) didFailToLoadRewardedVideoEvent(location, error); });
		}

		internal static void PostCompletedRewardedVideo(int reward)
		{
			Host.Post(() => { if (didCompleteRewardedVideoEvent != null) didCompleteRewardedVideoEvent(reward); });
		}

		internal static void Clear()
		{
			didCacheInterstitialEvent = null;
			didCacheMoreAppsEvent = null;
			didCacheRewardedVideoEvent = null;
			didFailToCacheInterstitialEvent = null;
			didFailToCacheMoreAppsEvent = null;
			didFailToLoadRewardedVideoEvent = null;
			didCompleteRewardedVideoEvent = null;
		}
	}
}
