// What goes through the Android plug-ins: More Games, Social, Quit, Free Coins, Remove Ads,
// the coin shop's billing and the ads, each played by touches and checked against what the game
// computed and what it asked of the plug-in stand-ins.
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

public class PluginTests
{
	// A player who has started the game before (so InitUserData does not seed a new one).
	const string Known = "first_launch=1";
	const string NoAds = "braveknight_content_1_no.ads=1";

	// What the game wrote to its prefs file with PlayerPrefs.Save (null when the key is not there).
	static int? Saved(Game game, string key)
	{
		foreach (string line in File.ReadAllLines(game.prefsFile))
			if (line.StartsWith(key + "=")) return int.Parse(line.Substring(key.Length + 1));
		return null;
	}

	static int Count(string text, string part)
	{
		int n = 0;
		for (int i = text.IndexOf(part); i >= 0; i = text.IndexOf(part, i + 1)) n++;
		return n;
	}

	// The interstitials AdMob and Chartboost showed (AppBrain's are on the quit path only).
	static int Interstitials(Game game)
	{
		return Count(game.Shown, "[admob] interstitial ad shown") + Count(game.Shown, "[chartboost] interstitial ad shown");
	}

	static void ToShopCoins(Game game)
	{
		game.ToStageSelect();
		game.Tap("Shop");
		game.RunTo(LoopHandler.SHOP_ITEMS_STATE);
		game.Tap("BuyCoins");
		game.RunTo(LoopHandler.SHOP_COINS_STATE);
	}

	// Pauses a run once its stage is running (the pause is refused while the run begins).
	static void Pause(Game game)
	{
		for (int i = 0; i < 600 && StageHandler.stageState != StageHandler.UPDATING; i++) game.Frames(1);
		game.Tap("Pause");
		game.RunTo(LoopHandler.PAUSE_STATE);
	}

	[Fact]
	public void MoreGamesShowsTheCachedPageAndCachesTheNext()
	{
		using (Game game = new Game())
		{
			game.ToMainMenu();
			Assert.True(ChartboostAndroid.hasCachedMoreApps("Default"));
			game.Tap("MoreGames");
			Assert.Equal(1, Count(game.Shown, "[chartboost] more apps page shown at Default"));
			game.Frames(1);
			Assert.True(ChartboostAndroid.hasCachedMoreApps("Default"));
			Assert.Null(AndroidStoreFacade.lastUrl);
		}
	}

	[Fact]
	public void MoreGames_CacheFailureOpensTheStore_AndAPageCachedLaterIsShownOnArrival()
	{
		using (Game game = new Game())
		{
			ChartboostAndroid.cacheFails = true;
			game.ToMainMenu();
			// The splash's own cache request failed unasked: no store.
			Assert.Null(AndroidStoreFacade.lastUrl);
			game.Tap("MoreGames");
			game.Frames(1);
			Assert.Equal("market://search?q=pub:\"CyroLin Games\"", AndroidStoreFacade.lastUrl);
			Assert.DoesNotContain("more apps page shown", game.Shown);

			ChartboostAndroid.cacheFails = false;
			game.Run(1);
			game.Tap("MoreGames");
			Assert.DoesNotContain("more apps page shown", game.Shown);
			game.Frames(1);
			Assert.Equal(1, Count(game.Shown, "[chartboost] more apps page shown at Default"));
			// Shown once only: the next page is cached for the next press, not shown.
			game.Run(1);
			Assert.Equal(1, Count(game.Shown, "more apps page shown"));
			Assert.True(ChartboostAndroid.hasCachedMoreApps("Default"));
		}
	}

	[Fact]
	public void SocialSignsInThenShowsLeaderboardsAndAchievements()
	{
		using (Game game = new Game())
		{
			game.ToMainMenu();
			Assert.False(PlayGameServices.isSignedIn());
			game.Tap("SocialGaming");
			game.Frames(1);
			Assert.True(PlayGameServices.isSignedIn());
			Assert.Equal(SocialGaming.CONNECTED, SocialGaming.state);
			Assert.Equal(PlayGameServices.localPlayerId, SocialGaming.playerIdentifier);
			game.Run(1);
			game.Tap("SocialGaming");
			Assert.Contains("[play games] leaderboards: no scores", game.Shown);
			Assert.Contains("[play games] achievements: none unlocked", game.Shown);
		}
	}

	// Back to the main menu by way of the credits: a second arrival in the same start.
	static void ToMainAgain(Game game)
	{
		game.Tap("Credits");
		game.RunTo(LoopHandler.CREDITS_STATE);
		game.Tap("Back01");
		game.RunTo(LoopHandler.MAIN_STATE);
	}

	[Fact]
	public void Social_TheReviewPromptShowsFromTheSecondStart_AndArrivalAtMainKeepsASignedInPlayer()
	{
		using (Game game = new Game())
		{
			game.ToMainMenu();
			game.Tap("SocialGaming");
			game.Run(1);
			ToMainAgain(game);
			// The Google+ check found the player signed in and kept the session.
			Assert.Equal(SocialGaming.CONNECTED, SocialGaming.state);
			Assert.Equal(PlayGameServices.localPlayerId, SocialGaming.playerIdentifier);
			// askForReview(2, 0, 1, ...) on each arrival: two arrivals in one start are one launch.
			Assert.DoesNotContain("[review]", game.Shown);
			using (Game second = game.Restart())
			{
				second.ToMainMenu();
				Assert.Equal(1, Count(second.Shown, "[review]"));
				// At most once an hour.
				ToMainAgain(second);
				Assert.Equal(1, Count(second.Shown, "[review]"));
			}
		}
	}

	[Fact]
	public void QuitWithAdsRemovedAsksAndQuitEndsTheProgram()
	{
		using (Game game = new Game(Known, NoAds))
		{
			game.ToMainMenu();
			game.Tap("Quit");
			Assert.Equal("Quit Game", game.Alert);
			game.Answer("Cancel");
			Assert.False(Host.quitRequested);
			Assert.Equal(LoopHandler.MAIN_STATE, game.Screen);
			game.Key("escape");
			Assert.Equal("Quit Game", game.Alert);
			game.Answer("Quit");
			Assert.True(Host.quitRequested);
			Assert.DoesNotContain("[appbrain]", game.Shown);
		}
	}

	[Fact]
	public void Quit_WhileAdsAreOnShowsTheAppBrainInterstitial_ClosingItEndsTheProgram()
	{
		using (Game game = new Game())
		{
			game.ToMainMenu();
			game.Tap("Quit");
			Assert.Equal(1, Count(game.Shown, "[appbrain] interstitial ad shown"));
			Assert.Null(game.Alert);
			Assert.False(Host.quitRequested);
			// The ad closes on the next frame, and the SDK finishes the app (ShowInterstitial(true)).
			game.Frames(1);
			Assert.True(Host.quitRequested);
		}
	}

	[Fact]
	public void FreeCoinsVideoAddsItsRewardToTheSavedCoins()
	{
		using (Game game = new Game(Known, "availableCoins=100"))
		{
			game.ToStageSelect();
			ChartboostAndroid.rewardedVideoReward = 300;
			game.Tap("FreeCoins");
			game.Frames(2);
			Assert.Contains("[chartboost] rewarded video shown at Default", game.Shown);
			Assert.Equal(400, LoopHandler.availableCoins);
			Assert.Equal(400, Saved(game, "availableCoins"));
			Assert.Equal("400", Scene.loop.textCoinsAvailable01.text);
		}
	}

	[Fact]
	public void FreeCoinsWithNoVideoCachedShowsItOnceItArrives()
	{
		// With the ads removed, entering stage select caches no video: the tap asks for one.
		using (Game game = new Game(Known, NoAds, "availableCoins=100"))
		{
			game.ToStageSelect();
			Assert.False(ChartboostAndroid.hasCachedRewardedVideo("Default"));
			game.Tap("FreeCoins");
			game.Frames(2);
			Assert.Contains("[chartboost] rewarded video shown at Default", game.Shown);
			Assert.Equal(350, LoopHandler.availableCoins);
			Assert.Equal(350, Saved(game, "availableCoins"));
		}
	}

	[Fact]
	public void FreeCoins_AVideoThatFailsToLoadShowsVideoUnavailableAndAddsNothing()
	{
		using (Game game = new Game(Known, "availableCoins=100"))
		{
			ChartboostAndroid.cacheFails = true;
			game.ToStageSelect();
			// The pre-cache on entering failed unasked: no alert.
			Assert.Null(game.Alert);
			game.Tap("FreeCoins");
			game.Frames(1);
			Assert.Equal("Video Unavailable", game.Alert);
			game.Answer("Ok");
			game.Run(1);
			Assert.Equal(100, LoopHandler.availableCoins);
			Assert.Equal(100, Saved(game, "availableCoins"));
		}
	}

	[Fact]
	public void RemoveAdsSpendsTheCoinsSavesTheFlagAndTurnsTheAdsOff()
	{
		using (Game game = new Game(Known, "availableCoins=30000", "howToOn=0"))
		{
			game.ToStageSelect();
			game.Tap("RemoveAds");
			Assert.Equal("Remove All Ads!", game.Alert);
			// Cancel spends nothing; the offer stands.
			game.Answer("Cancel");
			Assert.Equal(30000, LoopHandler.availableCoins);
			Assert.False(LoopHandler.adsRemoved);
			Assert.NotEqual(1, Saved(game, "braveknight_content_1_no.ads"));
			game.Run(1);
			game.Tap("RemoveAds");
			game.Answer("Remove Now!");
			Assert.True(LoopHandler.adsRemoved);
			Assert.Equal(0, LoopHandler.availableCoins);
			Assert.Equal(0, Saved(game, "availableCoins"));
			Assert.Equal(1, Saved(game, "braveknight_content_1_no.ads"));
			Assert.False(game.Shows("RemoveAds"));
			// The next run has no banner and no interstitial, and pausing shows none either.
			game.Tap("RunBeginner");
			game.Answer("Touch");
			game.RunTo(LoopHandler.PLAY_STATE);
			Pause(game);
			Assert.Equal(0, Interstitials(game));
			Assert.DoesNotContain("[admob]", game.Shown);
		}
	}

	[Fact]
	public void RemoveAds_TooFewCoinsOnlyExplains()
	{
		using (Game game = new Game(Known, "availableCoins=29900"))
		{
			game.ToStageSelect();
			game.Tap("RemoveAds");
			Assert.Equal("Remove All Ads?", game.Alert);
			Assert.Equal(new[] { "Ok" }, EtceteraAndroid.openAlertButtons);
			Assert.Contains("Earn 30000 coins", game.Shown);
			game.Answer("Ok");
			Assert.Equal(29900, LoopHandler.availableCoins);
			Assert.False(LoopHandler.adsRemoved);
		}
	}

	[Fact]
	public void CoinPacksGoThroughBilling_UnpaidAddsNothing_PaidIsConsumedAndCredited()
	{
		using (Game game = new Game(Known))
		{
			ToShopCoins(game);
			game.Tap("CoinsPurchase01");
			game.Frames(1);
			Assert.Equal("Purchase Failed", game.Alert);
			game.Answer("Ok");
			Assert.Equal(0, LoopHandler.availableCoins);

			int[] amounts = { 5000, 15000, 50000, 100000, 250000 };
			int total = 0;
			for (int pack = 1; pack <= 5; pack++)
			{
				string id = "braveknight_buy.coins.0" + pack;
				GoogleIAB.MarkPaidForTest(id);
				game.Run(1);
				game.Tap("CoinsPurchase0" + pack);
				game.Frames(2);
				Assert.Equal("Purchase Done", game.Alert);
				game.Answer("Ok");
				Assert.Contains("[billing] consumed " + id, game.Shown);
				total += amounts[pack - 1];
				Assert.Equal(total, LoopHandler.availableCoins);
			}
			Assert.Equal(total, Saved(game, "availableCoins"));
			Assert.Equal(total, Saved(game, "purchasedCoinsAmount"));
			Assert.Equal(total.ToString(), Scene.loop.textCoinsAvailable03.text);
			game.Run(1);
			game.Tap("Back04");
			game.RunTo(LoopHandler.SHOP_ITEMS_STATE);
		}
	}

	[Fact]
	public void ShopCoins_APaidPackNotYetConsumedIsCreditedOnceAtTheNextStart()
	{
		using (Game game = new Game(Known, "availableCoins=100"))
		{
			GoogleIAB.MarkPaidForTest("braveknight_buy.coins.02");
			game.ToMainMenu();
			Assert.Equal(15100, LoopHandler.availableCoins);
			Assert.Equal(15100, Saved(game, "availableCoins"));
			using (Game next = game.Restart())
			{
				next.ToMainMenu();
				Assert.Equal(15100, LoopHandler.availableCoins);
			}
		}
	}

	[Fact]
	public void FirstRunShowsAnInterstitialAndTheBannerInLoadingAndPauseNotInPlay()
	{
		using (Game game = new Game(Known, "howToOn=0"))
		{
			game.ToStageSelect();
			Assert.False(AdMobAndroid.bannerCreated);
			game.Tap("RunBeginner");
			game.Answer("Touch");
			game.RunTo(LoopHandler.PLAY_STATE);
			Assert.True(AdMobAndroid.bannerCreated && !AdMobAndroid.bannerHidden);
			Assert.Equal(1, Interstitials(game));
			game.Run(14);
			Assert.True(AdMobAndroid.bannerHidden);
			Pause(game);
			Assert.False(AdMobAndroid.bannerHidden);
		}
	}

	[Fact]
	public void Ads_BannerHiddenBackInTheMenus_AndDestroyedByRemoveAds()
	{
		using (Game game = new Game(Known, "availableCoins=30000", "howToOn=0"))
		{
			game.StartRun();
			Pause(game);
			game.Tap("Menu01");
			game.RunTo(LoopHandler.MAIN_STATE);
			Assert.True(AdMobAndroid.bannerCreated && AdMobAndroid.bannerHidden);
			game.Tap("Start");
			game.RunTo(LoopHandler.STAGE_STATE);
			game.Tap("RemoveAds");
			game.Answer("Remove Now!");
			Assert.True(AdMobAndroid.bannerDestroyed);
			Assert.False(AdMobAndroid.bannerCreated);
		}
	}

	[Fact]
	public void Ads_InterstitialAtMostEvery180Seconds()
	{
		using (Game game = new Game(Known, "howToOn=0"))
		{
			game.StartRun();
			float shownAt = Time.time;
			for (int run = 2; run <= 3; run++)
			{
				Pause(game);
				game.Tap("Menu01");
				game.RunTo(LoopHandler.MAIN_STATE);
				// The second run comes within 180 s of the first interstitial: none; the third after.
				if (run == 3) game.Run(180 - (Time.time - shownAt));
				game.StartRun();
				Assert.Equal(run - 1, Interstitials(game));
			}
		}
	}
}
