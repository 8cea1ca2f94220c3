// Stand-in for the AppBrain SDK (ads on the quit path). Nothing is shown here, so the
// interstitial is printed.
using UnityEngine;

namespace AppBrainSdk
{
	public static class AppBrain
	{
		static readonly AdService ads = new AdService();

		// The SDK's start-up; there is no network to reach, so nothing to set up.
		public static void Init()
		{
		}

		public static AdService GetAds()
		{
			return ads;
		}
	}

	public class AdService
	{
		// The game passes true and discards any result; the flag changes nothing here.
		public void ShowInterstitial(bool option)
		{
			Host.Print("[appbrain] interstitial ad shown");
		}
	}
}
