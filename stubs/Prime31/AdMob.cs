// Stand-in for the Prime31 AdMob Android plug-in (banner and interstitial ads). Nothing is drawn
// here: each banner change and each interstitial shown is printed, and the banner's state is kept
// for the host and tests. A requested interstitial arrives on a later frame, as over a network.
using System;
using UnityEngine;

namespace Prime31
{
	public enum AdMobAndroidAd
	{
		banner320x50,
		iabLeaderboard
	}

	public enum AdMobAdPlacement
	{
		BottomCenter
	}

	public static class AdMobAndroid
	{
		/// A banner exists (created and not destroyed since).
		public static bool bannerCreated { get; private set; }
		/// The banner exists and is hidden.
		public static bool bannerHidden { get; private set; }
		/// A banner has been destroyed since the last Reset.
		public static bool bannerDestroyed { get; private set; }

		static bool interstitialReady;

		public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
		{
			bannerCreated = true;
			bannerHidden = false;
			Host.Print("[admob] banner " + type + " shown at " + placement);
		}

		public static void hideBanner(bool hide)
		{
			if (!bannerCreated)
			{
				Host.Print("[admob] no banner to " + (hide ? "hide" : "show"));
				return;
			}
			bannerHidden = hide;
			Host.Print("[admob] banner " + (hide ? "hidden" : "shown"));
		}

		public static void destroyBanner()
		{
			if (!bannerCreated) return;
			bannerCreated = false;
			bannerHidden = false;
			bannerDestroyed = true;
			Host.Print("[admob] banner destroyed");
		}

		// The ad is ready when interstitialReceivedAdEvent arrives, not during this call.
		public static void requestInterstital(string adUnitId)
		{
			AdMobAndroidManager.PostReceived(() => interstitialReady = true);
		}

		public static bool isInterstitalReady()
		{
			return interstitialReady;
		}

		public static void displayInterstital()
		{
			if (!interstitialReady)
			{
				Host.Print("[admob] no interstitial ready");
				return;
			}
			interstitialReady = false;
			Host.Print("[admob] interstitial ad shown");
		}

		/// Forgets the banner, the interstitial and the events' subscribers, for a fresh session
		/// in the same process.
		public static void Reset()
		{
			bannerCreated = false;
			bannerHidden = false;
			bannerDestroyed = false;
			interstitialReady = false;
			AdMobAndroidManager.Clear();
		}
	}

	public static class AdMobAndroidManager
	{
		public static event Action interstitialReceivedAdEvent;
		// Never raised here: a request always succeeds (the pragma quiets "never used").
#pragma warning disable CS0414
		public static event Action<string> interstitialFailedToReceiveAdEvent;
#pragma warning restore CS0414

		// Only this class may raise or clear its events, so the plug-in goes through these.
		internal static void PostReceived(Action arrive)
		{
			Host.Post(() =>
			{
				arrive();
				if (interstitialReceivedAdEvent != null) interstitialReceivedAdEvent();
			});
		}

		internal static void Clear()
		{
			interstitialReceivedAdEvent = null;
			interstitialFailedToReceiveAdEvent = null;
		}
	}
}
