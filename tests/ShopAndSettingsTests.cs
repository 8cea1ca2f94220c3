// Stage select, the item shop, the credits' settings and the progress kept between starts,
// played with touches and alert answers.
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a Game from "key=value" preference strings and drives it with taps, timed runs
/// and alert answers. It then checks the static LoopHandler and StageHandler fields, the scene's
/// renderers and audio, and the saved preferences.
/// </summary>
public class ShopAndSettingsTests
{
	// A player who has played before: no first-launch seeding, so these prefs are kept.
	const string Played = "first_launch=1";

	/// <summary>
	/// Missing keys read as -1, so -1 in an assertion means the key was deleted or never written,
	/// unlike 0, which is a stored "off".
	/// </summary>
	static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }

	/// <summary>
	/// Goes through stage select, then waits until the loop reaches the shop's item screen; every
	/// ItemPurchase tap in these tests comes after this.
	/// </summary>
	static void ToShop(Game game)
	{
		game.ToStageSelect();
		game.Tap("Shop");
		game.RunTo(LoopHandler.SHOP_ITEMS_STATE);
	}

	/// <summary>
	/// Follows the same pattern for the credits screen, where the music, sound, how-to and
	/// clear-data buttons are.
	/// </summary>
	static void ToCredits(Game game)
	{
		game.ToMainMenu();
		game.Tap("Credits");
		game.RunTo(LoopHandler.CREDITS_STATE);
	}

	// A tap that lets the button's press play out; a "Level Up!" note is closed with Ok.
	static void Press(Game game, string button)
	{
		game.Tap(button);
		// Half a second of run time lets the press and any screen change finish before the caller
		// checks results.
		game.Run(0.5f);
		// Purchases can raise this note; closing it here leaves no alert open for the caller's
		// next tap or Alert check.
		if (game.Alert == "Level Up!") game.Answer("Ok");
	}

	// The last sound effect heard since the previous call (null: none).
	static AudioClip HeardEffect()
	{
		// Reads the non-public lastOneShot field of the effects source through reflection, then
		// clears it, so each call reports only effects played after the previous call.
		FieldInfo f = typeof(AudioSource).GetField("lastOneShot", BindingFlags.Instance | BindingFlags.NonPublic);
		AudioClip clip = (AudioClip)f.GetValue(Scene.audio.ASSounds);
		f.SetValue(Scene.audio.ASSounds, null);
		return clip;
	}

	static bool AdvancedLooksLocked()
	{
		// Lock state is judged from the texture shown on the advanced-run button rather than from
		// a flag.
		return Scene.loop.buttonRunAdvancedRenderer.material.mainTexture.name == "UI_WideButton_Run_02_Off";
	}

	[Fact]
	public void StartOpensStageSelectWithTheCoinBalance()
	{
		using (Game game = new Game(Played, "availableCoins=480"))
		{
			game.ToStageSelect();
			// Stage select shows both run buttons, the shop, free coins and back, while the main
			// menu's Start is gone.
			Assert.True(game.Shows("RunBeginner") && game.Shows("RunAdvanced") && game.Shows("Shop") && game.Shows("FreeCoins") && game.Shows("Back02"));
			Assert.False(game.Shows("Start"));
			Assert.Equal("480", Scene.loop.textCoinsAvailable01.text);
		}
	}

	[Fact]
	public void MusicAndSoundSwitchesAreSavedStopMusicAndMuteEffects()
	{
		using (Game game = new Game())
		{
			ToCredits(game);
			Assert.True(Scene.audio.ASMusic.isPlaying);
			// Turning music off writes 0, stops the music source and shows the off overlay; a
			// second press restores all three.
			Press(game, "MusicOn");
			Assert.Equal(0, Pref("musicOn"));
			Assert.False(Scene.audio.ASMusic.isPlaying);
			Assert.True(Scene.loop.buttonMusicOffRenderer.gameObject.activeSelf);
			Press(game, "MusicOn");
			Assert.Equal(1, Pref("musicOn"));
			Assert.True(Scene.audio.ASMusic.isPlaying);
			Assert.False(Scene.loop.buttonMusicOffRenderer.gameObject.activeSelf);

			// Discards effects from earlier presses so the next check sees only this press.
			HeardEffect();
			Press(game, "SoundOn");
			// The press that turns sound off still plays its effect.
			Assert.NotNull(HeardEffect());
			Assert.Equal(0, Pref("soundOn"));
			Assert.True(Scene.loop.buttonSoundOffRenderer.gameObject.activeSelf);
			Press(game, "HowToOn");
			// With sound off, a press plays nothing.
			Assert.Null(HeardEffect());
			Press(game, "SoundOn");
			Assert.Equal(1, Pref("soundOn"));
			Press(game, "HowToOn");
			// With sound back on, the same button is heard again.
			Assert.NotNull(HeardEffect());
		}
	}

	[Fact]
	public void HowToSwitchSavesHowToOnAndEveryPanelFlag()
	{
		using (Game game = new Game())
		{
			ToCredits(game);
			Press(game, "HowToOn");
			Assert.Equal(0, Pref("howToOn"));
			Assert.True(Scene.loop.buttonHowToOffRenderer.gameObject.activeSelf);
			// Turning how-to off writes 2 to each panel's show flag, from howTo0-show through
			// howTo(HOW_TO_COUNT-1)-show; turning it back on writes 0 to each.
			for (int i = 0; i < LoopHandler.HOW_TO_COUNT; i++) Assert.Equal(2, Pref("howTo" + i + "-show"));
			Press(game, "HowToOn");
			Assert.Equal(1, Pref("howToOn"));
			Assert.False(Scene.loop.buttonHowToOffRenderer.gameObject.activeSelf);
			for (int i = 0; i < LoopHandler.HOW_TO_COUNT; i++) Assert.Equal(0, Pref("howTo" + i + "-show"));
		}
	}

	[Fact]
	public void ClearDataAsksFirstAndClearResetsTheSettings()
	{
		using (Game game = new Game(Played, "musicOn=0", "soundOn=0", "howToOn=0", "howTo3-show=2", "availableCoins=1234", "coinsLevel=3",
			"wpnSwordLevel=5", "lifeCount=7", "megabombCount=2", "missionsGlobalStatus-1=1", "braveknight_content_1_no.ads=1"))
		{
			ToCredits(game);
			Assert.False(Scene.audio.ASMusic.isPlaying);
			Press(game, "ClearData");
			// Clear Data first asks for confirmation; "No" leaves both the saved preference and
			// the static setting at 0.
			Assert.Equal("Clear Data", game.Alert);
			game.Answer("No");
			Assert.Equal(0, Pref("musicOn"));
			Assert.Equal(0, LoopHandler.enableMusic);

			Press(game, "ClearData");
			game.Answer("Clear");
			// One second lets the clearing finish before the checks.
			game.Run(1);
			// The settings keys read back -1, so they were deleted; the static flags return to 1,
			// music restarts, the off overlays hide and the screen stays on credits.
			Assert.Equal(-1, Pref("musicOn"));
			Assert.Equal(-1, Pref("howTo3-show"));
			Assert.Equal(1, LoopHandler.enableMusic);
			Assert.Equal(1, LoopHandler.enableSound);
			Assert.Equal(1, LoopHandler.enableHowToPlay);
			Assert.True(Scene.audio.ASMusic.isPlaying);
			Assert.False(Scene.loop.buttonMusicOffRenderer.gameObject.activeSelf);
			Assert.False(Scene.loop.buttonSoundOffRenderer.gameObject.activeSelf);
			Assert.False(Scene.loop.buttonHowToOffRenderer.gameObject.activeSelf);
			Assert.Equal(LoopHandler.CREDITS_STATE, game.Screen);
			// Coins, levels, counts, missions and the ads flag are kept, and no new player is seeded.
			Assert.Equal(new[] { 1234, 3, 5, 7, 2, 1 }, new[] { LoopHandler.availableCoins, LoopHandler.coinsLevel, LoopHandler.wpnSwordLevel, LoopHandler.lifeCount, LoopHandler.megabombCount, LoopHandler.missionsGlobalStatus[1] });
			Assert.True(LoopHandler.adsRemoved);
		}
	}

	[Fact]
	public void RunBeginnerAsksTiltOrTouchAndTheAnswerStartsTheRun()
	{
		using (Game game = new Game())
		{
			game.ToStageSelect();
			Press(game, "RunBeginner");
			Assert.Equal("Controls", game.Alert);
			// The alert offers exactly these two buttons, in this order.
			Assert.Equal(new[] { "Tilt", "Touch" }, Prime31.EtceteraAndroid.openAlertButtons);
			// No run starts until the alert is answered.
			Assert.Equal(LoopHandler.STAGE_STATE, game.Screen);
			game.Answer("Touch");
			game.RunTo(LoopHandler.PLAY_STATE);
			// "Touch" leaves tilt off; the advanced test checks that "Tilt" turns it on.
			Assert.False(LoopHandler.isTiltEnabled);
			Assert.Equal(StageHandler.BEGINNER_MODE, StageHandler.stageMode);
		}
	}

	[Fact]
	public void RunAdvancedOnceMissionsZeroToFourAreDone()
	{
		using (Game game = new Game("missionsGlobalStatus-0=1", "missionsGlobalStatus-1=1", "missionsGlobalStatus-2=1", "missionsGlobalStatus-3=1", "missionsGlobalStatus-4=1"))
		{
			game.ToStageSelect();
			Assert.False(AdvancedLooksLocked());
			Press(game, "RunAdvanced");
			Assert.Equal("Controls", game.Alert);
			game.Answer("Tilt");
			game.RunTo(LoopHandler.PLAY_STATE);
			Assert.True(LoopHandler.isTiltEnabled);
			Assert.Equal(StageHandler.ADVANCED_MODE, StageHandler.stageMode);
		}
	}

	[Fact]
	public void RunAdvanced_LockedWhileOneOfMissionsZeroToFourIsOpen()
	{
		// Five missions done, but mission 4 is not among them.
		using (Game game = new Game("missionsGlobalStatus-0=1", "missionsGlobalStatus-1=1", "missionsGlobalStatus-2=1", "missionsGlobalStatus-3=1", "missionsGlobalStatus-5=1"))
		{
			game.ToStageSelect();
			// Five finished missions are not enough when one of missions 0 to 4 is missing, and
			// the button shows its off texture.
			Assert.True(AdvancedLooksLocked());
			Press(game, "RunAdvanced");
			// Pressing the locked button opens an "Advanced Mode" note instead of the controls
			// question. After Ok, the screen stays on stage select and the mode is not advanced.
			Assert.Equal("Advanced Mode", game.Alert);
			game.Answer("Ok");
			game.Run(2);
			Assert.Equal(LoopHandler.STAGE_STATE, game.Screen);
			Assert.NotEqual(StageHandler.ADVANCED_MODE, StageHandler.stageMode);
		}
	}

	[Fact]
	public void EveryShopItemIsBoughtWithCoinsAndSavedAndThePagesToggle()
	{
		using (Game game = new Game(Played, "availableCoins=5100"))
		{
			ToShop(game);
			// The shop opens on the page with items 01 to 06; ShopExtender swaps to the page with
			// items 07 to 11, and a second press swaps back.
			Assert.False(game.Shows("ItemPurchase07"));
			for (int i = 1; i <= 6; i++) Press(game, "ItemPurchase0" + i);
			Press(game, "ShopExtender");
			Assert.False(game.Shows("ItemPurchase01"));
			for (int i = 7; i <= 11; i++) Press(game, "ItemPurchase" + i.ToString("00"));
			// 250 + 750 + 500 + 1000 + 400 + 200 at level or count 1, weapons 200 to 600: the last
			// item takes the exact coins left.
			Assert.Equal(0, LoopHandler.availableCoins);
			Assert.Equal(0, Pref("availableCoins"));
			// After one purchase each, every level reads 2 and the counts read 6 and 7, in the
			// statics and the saved preferences alike.
			foreach (string level in new[] { "coinsLevel", "starsFrequencyLevel", "magnetDurationLevel", "invincibilityDurationLevel", "wpnSpearLevel", "wpnDaggerLevel", "wpnArrowsLevel", "wpnHolyWaterLevel", "wpnSwordLevel" })
				Assert.Equal(2, Pref(level));
			Assert.Equal(2, LoopHandler.coinsLevel);
			Assert.Equal(2, LoopHandler.wpnSwordLevel);
			Assert.Equal(6, LoopHandler.lifeCount);
			Assert.Equal(6, Pref("lifeCount"));
			Assert.Equal(7, LoopHandler.megabombCount);
			Assert.Equal(7, Pref("megabombCount"));
			Press(game, "ShopExtender");
			Assert.True(game.Shows("ItemPurchase01"));
			Assert.False(game.Shows("ItemPurchase11"));
			// Back03 returns from the shop to stage select.
			game.Tap("Back03");
			game.RunTo(LoopHandler.STAGE_STATE);
		}
	}

	[Fact]
	public void Shop_TooFewCoinsForTheLevelsPriceOpenTheCoinShop()
	{
		// With no coin balance set, coins level 4 costs 1000. The tap opens the coin prompt with
		// the shortfall text and leaves the level at 4.
		using (Game game = new Game(Played, "coinsLevel=4"))
		{
			ToShop(game);
			Press(game, "ItemPurchase01");
			Assert.Equal("Need more Coins?", game.Alert);
			Assert.Contains("Earn 1000 coins to upgrade.", game.Shown);
			Assert.Equal(4, LoopHandler.coinsLevel);
			// Lives at 5 cost 400, and the count stays unchanged.
			Press(game, "ItemPurchase05");
			Assert.Contains("Earn 400 coins to upgrade.", game.Shown);
			Assert.Equal(5, LoopHandler.lifeCount);
			// "Get Coins!" leads to the coin shop screen.
			game.Answer("Get Coins!");
			game.RunTo(LoopHandler.SHOP_COINS_STATE);
		}
	}

	[Fact]
	public void Shop_LevelsStopAtSixAndCountsAtNine()
	{
		using (Game game = new Game(Played, "availableCoins=100000", "coinsLevel=5", "lifeCount=8", "megabombCount=8", "wpnSwordLevel=5"))
		{
			ToShop(game);
			foreach (string item in new[] { "ItemPurchase01", "ItemPurchase05", "ItemPurchase06" })
			{
				// Each item starts one step below its cap. The first press reaches level 6 or
				// count 9; the second is ignored, with no charge and no coin prompt.
				Press(game, item);
				Press(game, item);
			}
			Press(game, "ShopExtender");
			Press(game, "ItemPurchase11");
			Press(game, "ItemPurchase11");
			Assert.Equal(6, LoopHandler.coinsLevel);
			Assert.Equal(9, LoopHandler.lifeCount);
			Assert.Equal(9, LoopHandler.megabombCount);
			Assert.Equal(6, LoopHandler.wpnSwordLevel);
			// Only the first press of each item is charged: 1250 for coins level 5, 400 and 200
			// for the two counts at 8, and 3000 for sword level 5. That leaves 100000 minus 4850,
			// which is 95150.
			Assert.Equal(100000 - 1250 - 400 - 200 - 3000, LoopHandler.availableCoins);
			Assert.Equal(LoopHandler.availableCoins, Pref("availableCoins"));
			Assert.DoesNotContain("Need more Coins?", game.Shown);
		}
	}

	[Fact]
	public void CoinsLevelsCountsSettingsAndMissionsAreReadBackAtTheNextStart()
	{
		using (Game game = new Game(Played, "availableCoins=1000", "missionsGlobalStatus-0=1", "missionsGlobalStatus-1=1", "missionsGlobalStatus-2=1", "missionsGlobalStatus-3=1", "missionsGlobalStatus-4=1"))
		{
			ToShop(game);
			Press(game, "ItemPurchase01");
			Press(game, "ItemPurchase05");
			game.Tap("Back03");
			game.RunTo(LoopHandler.STAGE_STATE);
			game.Tap("Back02");
			game.RunTo(LoopHandler.MAIN_STATE);
			game.Tap("Credits");
			game.RunTo(LoopHandler.CREDITS_STATE);
			Press(game, "MusicOn");
			Press(game, "SoundOn");
			Press(game, "HowToOn");
			// The restarted game reads everything back from the preferences the first game saved.
			using (Game again = game.Restart())
			{
				again.ToStageSelect();
				// 1000 minus 250 for the coins level and 400 for lives at 5 leaves 350, which is
				// also shown as text.
				Assert.Equal(1000 - 250 - 400, LoopHandler.availableCoins);
				Assert.Equal("350", Scene.loop.textCoinsAvailable01.text);
				Assert.Equal(2, LoopHandler.coinsLevel);
				Assert.Equal(6, LoopHandler.lifeCount);
				Assert.Equal(0, LoopHandler.enableMusic);
				Assert.False(Scene.audio.ASMusic.isPlaying);
				Assert.Equal(0, LoopHandler.enableSound);
				Assert.Equal(0, LoopHandler.enableHowToPlay);
				// The five finished missions still unlock advanced mode after the restart.
				Assert.False(AdvancedLooksLocked());
			}
		}
	}
}
