// Stand-in for the AppBrain SDK (ads on the quit path). Nothing is shown here, so the
// interstitial is printed, and closed on the next frame.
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
		// Nobody watches the ad here: it closes on the next frame, as the SDK's callback would
		// come. With finishOnExit (the game passes true, on its quit path) the SDK then finishes
		// the app, as Application.Quit does.
		public void ShowInterstitial(bool finishOnExit)
		{
			Host.Print("[appbrain] interstitial ad shown");
			Host.Post(() =>
			{
				Host.Print("[appbrain] interstitial ad closed");
				if (finishOnExit) Application.Quit();
			});
		}
	}
}
