/*
 * Runs the lifecycle hooks, asset loading and the menu, shop and mission labels for this partial
 * of LoopHandler. Pausing the app during play only raises needGamePauseState, and quitting unloads
 * both asset groups. UpdateStagesUI and UpdateShopUI pick textures and texts from the static
 * levels, coins and mission statuses. A status of 0 marks a mission not yet done and completion
 * writes 1; the first 0 is the current mission, which UpdateCurrentMissionText names and
 * CheckForCompletedMission tests, both using the same mission order and per-kind target arrays.
 * Three methods store lastAvailableCoins whenever they write the coin labels, so UpdateCoinsEarned
 * rewrites them only when the balance changes.
 */
using System;
using UnityEngine;

public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// Unity calls this when the app loses or regains focus on device. It never pauses the game
	/// itself; it only requests a pause through a flag, and a resume (pause false) does nothing
	/// here.
	/// </summary>
	public virtual void OnApplicationPause(bool pause)
	{
		// The request is made only while a run is actually updating, so a pause that happens in
		// menus or during another sub-state is ignored.
		if (LoopHandler.loopMainState == LoopHandler.PLAY_STATE && LoopHandler.loopSubState == LoopHandler.UPDATE_STATE)
		{
			// The request is skipped when a game over or a pause is already pending, or the game
			// is already paused, so one request cannot override another.
			if (pause && !LoopHandler.needGameOverState && !LoopHandler.needGamePauseState && !LoopHandler.gameInPause)
			{
				LoopHandler.needGamePauseState = true;
			}
		}
	}

	public virtual void OnApplicationQuit()
	{
		// Menu assets are unloaded before in-game assets; each call hands off to AudioManager, and
		// the in-game step also goes through howToManagerScript.
		UnloadMenuAssets();
		UnloadInGameAssets();
	}

	/// <summary>
	/// Lets SocialGaming drop its assets first, so the following CleanUp can also reclaim what it
	/// released.
	/// </summary>
	private void UnloadUnusedGameAssets()
	{
		SocialGaming.UnloadUnusedGameAssets();
		LoopHandler.CleanUp();
	}

	/// <summary>
	/// Static, so it can be called without a LoopHandler instance; it asks Unity to unload
	/// resources no longer referenced, then forces a managed garbage collection.
	/// </summary>
	public static void CleanUp()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	public virtual System.Collections.IEnumerator CheckForGamepadConnected(float waitTime)
	{
		// Run as a coroutine: it waits waitTime, then a pad is connected when the first joystick
		// slot holds a name (Unity leaves an empty name in a slot whose pad was unplugged).
		yield return new WaitForSeconds(waitTime);
		// Only slot 0 is checked, so a pad that sits in a later slot is not counted; no names at
		// all also gives false.
		string[] joystickNames = Input.GetJoystickNames();
		LoopHandler.isGamepadConnected = joystickNames.Length > 0 && joystickNames[0] != string.Empty;
	}

	private void LoadMenuAssets()
	{
		// Stays null on any platform other than Android, the editor or iOS, and the social button
		// is then given a null texture.
		Texture2D socialGamingTex = null;
		// Android and the editor load both the Play Games controller texture and the sign-in
		// texture, but the button shows the sign-in one.
		if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID || LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR)
		{
			gplayControllerTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_ButtStandard_SG_PlayGames");
			gplaySignInTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_ButtStandard_SG_Google+");
			socialGamingTex = gplaySignInTex;
		}
		else if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS)
		{
			socialGamingTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_ButtStandard_SG_GameCenter");
		}
		// Both advanced-run textures are kept: the button starts with the active one and
		// UpdateStagesUI swaps in the off one while the first missions are unfinished.
		buttonRunAdvancedTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_WideButton_Run_02_Advanced");
		buttonRunAdvancedOffTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_WideButton_Run_02_Off");
		// Five coin colours, in order from coin level 1 to level 5 and above, which UpdateShopUI
		// maps onto the first shop item.
		coinsTexList[0] = (Texture2D)Resources.Load("Textures/UserInterface/UI_IconBonus_MoneyYellow");
		coinsTexList[1] = (Texture2D)Resources.Load("Textures/UserInterface/UI_IconBonus_MoneyRed");
		coinsTexList[2] = (Texture2D)Resources.Load("Textures/UserInterface/UI_IconBonus_MoneyGreen");
		coinsTexList[3] = (Texture2D)Resources.Load("Textures/UserInterface/UI_IconBonus_MoneyBlue");
		coinsTexList[4] = (Texture2D)Resources.Load("Textures/UserInterface/UI_IconBonus_MoneyPurple");
		buttonSocialGamingRenderer.material.mainTexture = socialGamingTex;
		buttonRunAdvancedRenderer.material.mainTexture = buttonRunAdvancedTex;
		// Audio menu assets load after the textures; UnloadMenuAssets releases only the audio
		// part.
		AudioManager.LoadMenuAssets();
	}

	/// <summary>
	/// Paired with UnloadInGameAssets, which releases the same two groups.
	/// </summary>
	private void LoadInGameAssets()
	{
		AudioManager.LoadInGameAssets();
		howToManagerScript.LoadInGameAssets();
	}

	private void UnloadMenuAssets()
	{
		AudioManager.UnloadMenuAssets();
	}

	private void UnloadInGameAssets()
	{
		AudioManager.UnloadInGameAssets();
		howToManagerScript.UnloadInGameAssets();
	}

	private void UpdateStagesUI()
	{
		// The advanced-run button stays off until the first five missions are done: with statuses
		// of 0 or 1, the sum reaches 5 only when all five are 1. For example, three done gives 3 <
		// 5, so the off texture is shown.
		if (LoopHandler.missionsGlobalStatus[0] + LoopHandler.missionsGlobalStatus[1] + LoopHandler.missionsGlobalStatus[2] + LoopHandler.missionsGlobalStatus[3] + LoopHandler.missionsGlobalStatus[4] < 5)
		{
			buttonRunAdvancedRenderer.material.mainTexture = buttonRunAdvancedOffTex;
		}
		else
		{
			buttonRunAdvancedRenderer.material.mainTexture = buttonRunAdvancedTex;
		}
		textCoinsAvailable01.text = LoopHandler.availableCoins.ToString();
		textCoinsAvailable02.text = LoopHandler.availableCoins.ToString();
		textCoinsAvailable03.text = LoopHandler.availableCoins.ToString();
		// Storing the value just shown keeps UpdateCoinsEarned from rewriting the same labels on
		// the next frame.
		LoopHandler.lastAvailableCoins = LoopHandler.availableCoins;
	}

	private void UpdateShopUI()
	{
		int index = 0;
		textCoinsAvailable01.text = LoopHandler.availableCoins.ToString();
		textCoinsAvailable02.text = LoopHandler.availableCoins.ToString();
		textCoinsAvailable03.text = LoopHandler.availableCoins.ToString();
		LoopHandler.lastAvailableCoins = LoopHandler.availableCoins;
		// Each upgrade costs its unit cost times its current level, shown as "max" once the level
		// reaches MAX_POW_LEVEL. For example, at level 3 the price is three times the unit cost.
		if (LoopHandler.coinsLevel < MAX_POW_LEVEL)
		{
			textItem01Cost.text = (COINS_LVL_UP_COST * LoopHandler.coinsLevel).ToString();
		}
		else
		{
			textItem01Cost.text = "max";
		}
		index = 0;
		while (index < eItem01LevelsRendererList.Length)
		{
			// A pip at position i lights only when i + 1 is below the level, so level 1 lights
			// none and level 3 lights pips 0 and 1: one pip fewer than the level. The same rule
			// repeats for all nine upgrades below.
			if (index + 1 < LoopHandler.coinsLevel)
			{
				eItem01LevelsRendererList[index].enabled = true;
			}
			else
			{
				eItem01LevelsRendererList[index].enabled = false;
			}
			index++;
		}
		if (LoopHandler.starsFrequencyLevel < MAX_POW_LEVEL)
		{
			textItem02Cost.text = (STARS_FREQ_UP_COST * LoopHandler.starsFrequencyLevel).ToString();
		}
		else
		{
			textItem02Cost.text = "max";
		}
		index = 0;
		while (index < eItem02LevelsRendererList.Length)
		{
			if (index + 1 < LoopHandler.starsFrequencyLevel)
			{
				eItem02LevelsRendererList[index].enabled = true;
			}
			else
			{
				eItem02LevelsRendererList[index].enabled = false;
			}
			index++;
		}
		if (LoopHandler.magnetDurationLevel < MAX_POW_LEVEL)
		{
			textItem03Cost.text = (MAGNET_DURATION_UP_COST * LoopHandler.magnetDurationLevel).ToString();
		}
		else
		{
			textItem03Cost.text = "max";
		}
		index = 0;
		while (index < eItem03LevelsRendererList.Length)
		{
			if (index + 1 < LoopHandler.magnetDurationLevel)
			{
				eItem03LevelsRendererList[index].enabled = true;
			}
			else
			{
				eItem03LevelsRendererList[index].enabled = false;
			}
			index++;
		}
		if (LoopHandler.invincibilityDurationLevel < MAX_POW_LEVEL)
		{
			textItem04Cost.text = (INVINCIBILITY_DURATION_UP_COST * LoopHandler.invincibilityDurationLevel).ToString();
		}
		else
		{
			textItem04Cost.text = "max";
		}
		index = 0;
		while (index < eItem04LevelsRendererList.Length)
		{
			if (index + 1 < LoopHandler.invincibilityDurationLevel)
			{
				eItem04LevelsRendererList[index].enabled = true;
			}
			else
			{
				eItem04LevelsRendererList[index].enabled = false;
			}
			index++;
		}
		if (LoopHandler.wpnSpearLevel < MAX_POW_LEVEL)
		{
			textItem05Cost.text = (WPN_SPEAR_UP_COST * LoopHandler.wpnSpearLevel).ToString();
		}
		else
		{
			textItem05Cost.text = "max";
		}
		index = 0;
		while (index < eItem05LevelsRendererList.Length)
		{
			if (index + 1 < LoopHandler.wpnSpearLevel)
			{
				eItem05LevelsRendererList[index].enabled = true;
			}
			else
			{
				eItem05LevelsRendererList[index].enabled = false;
			}
			index++;
		}
		if (LoopHandler.wpnDaggerLevel < MAX_POW_LEVEL)
		{
			textItem06Cost.text = (WPN_DAGGER_UP_COST * LoopHandler.wpnDaggerLevel).ToString();
		}
		else
		{
			textItem06Cost.text = "max";
		}
		index = 0;
		while (index < eItem06LevelsRendererList.Length)
		{
			if (index + 1 < LoopHandler.wpnDaggerLevel)
			{
				eItem06LevelsRendererList[index].enabled = true;
			}
			else
			{
				eItem06LevelsRendererList[index].enabled = false;
			}
			index++;
		}
		if (LoopHandler.wpnArrowsLevel < MAX_POW_LEVEL)
		{
			textItem07Cost.text = (WPN_ARROWS_UP_COST * LoopHandler.wpnArrowsLevel).ToString();
		}
		else
		{
			textItem07Cost.text = "max";
		}
		index = 0;
		while (index < eItem07LevelsRendererList.Length)
		{
			if (index + 1 < LoopHandler.wpnArrowsLevel)
			{
				eItem07LevelsRendererList[index].enabled = true;
			}
			else
			{
				eItem07LevelsRendererList[index].enabled = false;
			}
			index++;
		}
		if (LoopHandler.wpnHolyWaterLevel < MAX_POW_LEVEL)
		{
			textItem08Cost.text = (WPN_WATER_UP_COST * LoopHandler.wpnHolyWaterLevel).ToString();
		}
		else
		{
			textItem08Cost.text = "max";
		}
		index = 0;
		while (index < eItem08LevelsRendererList.Length)
		{
			if (index + 1 < LoopHandler.wpnHolyWaterLevel)
			{
				eItem08LevelsRendererList[index].enabled = true;
			}
			else
			{
				eItem08LevelsRendererList[index].enabled = false;
			}
			index++;
		}
		if (LoopHandler.wpnSwordLevel < MAX_POW_LEVEL)
		{
			textItem09Cost.text = (WPN_SWORD_UP_COST * LoopHandler.wpnSwordLevel).ToString();
		}
		else
		{
			textItem09Cost.text = "max";
		}
		index = 0;
		while (index < eItem09LevelsRendererList.Length)
		{
			if (index + 1 < LoopHandler.wpnSwordLevel)
			{
				eItem09LevelsRendererList[index].enabled = true;
			}
			else
			{
				eItem09LevelsRendererList[index].enabled = false;
			}
			index++;
		}
		// The coin item's icon follows its level: levels 1 to 4 use coin textures 0 to 3, and
		// level 5 or more uses texture 4. A level of 0 or less leaves the current texture in
		// place.
		if (LoopHandler.coinsLevel == 1)
		{
			eItemsRendererList[0].material.mainTexture = coinsTexList[0];
		}
		else if (LoopHandler.coinsLevel == 2)
		{
			eItemsRendererList[0].material.mainTexture = coinsTexList[1];
		}
		else if (LoopHandler.coinsLevel == 3)
		{
			eItemsRendererList[0].material.mainTexture = coinsTexList[2];
		}
		else if (LoopHandler.coinsLevel == 4)
		{
			eItemsRendererList[0].material.mainTexture = coinsTexList[3];
		}
		else if (LoopHandler.coinsLevel >= 5)
		{
			eItemsRendererList[0].material.mainTexture = coinsTexList[4];
		}
		// Consumables show their count in brackets, unlike upgrades, which show level pips.
		textShopMegabombCount.text = "[" + LoopHandler.megabombCount + "]";
		textShopLifeUpCount.text = "[" + LoopHandler.lifeCount + "]";
		// At 9 or more of an item the cost reads "max"; below that the price is a flat constant
		// that does not depend on the count.
		if (LoopHandler.megabombCount >= 9)
		{
			textShopMegabombCost.text = "max";
		}
		else
		{
			textShopMegabombCost.text = MEGABOMB_UP_COST.ToString();
		}
		if (LoopHandler.lifeCount >= 9)
		{
			textShopLifeUpCost.text = "max";
		}
		else
		{
			textShopLifeUpCost.text = LIFE_UP_COST.ToString();
		}
	}

	/// <summary>
	/// Reads the saved statuses rather than the in-memory array, and a missing key counts as 0, so
	/// a fresh install sums to 0.
	/// </summary>
	private void SearchForMissions()
	{
		int savedStatusSum = 0;
		for (int i = 0; i < LoopHandler.missionsGlobalStatus.Length; i++)
		{
			savedStatusSum += PlayerPrefs.GetInt("missionsGlobalStatus-" + i, 0);
		}
		// The 40 missions each save 1 when done, so only a sum of 40 (all done) turns the mission
		// text off. For example, 39 done still gives 39 < 40, so the text is still shown.
		if (savedStatusSum < 40)
		{
			LoopHandler.needCurrentMissionText = true;
		}
		else
		{
			LoopHandler.needCurrentMissionText = false;
		}
	}

	/// <summary>
	/// Shows the first mission whose status is 0. Each kind reads its own target array by how many
	/// missions of that kind came earlier: m04 is the second distance mission, so it uses
	/// runForMilesTypeMissions[1]. This order must match the kinds table in
	/// CheckForCompletedMission. When every status is nonzero the text is left unchanged.
	/// </summary>
	private void UpdateCurrentMissionText()
	{
		if (LoopHandler.missionsGlobalStatus[0] == 0)
		{
			textCurrentMission.text = "m01: Destroy " + killSkeletonsTypeMissions[0] + " skeletons!";
		}
		else if (LoopHandler.missionsGlobalStatus[1] == 0)
		{
			textCurrentMission.text = "m02: Run for " + runForMilesTypeMissions[0] + "m!";
		}
		else if (LoopHandler.missionsGlobalStatus[2] == 0)
		{
			textCurrentMission.text = "m03: Kill " + killDevilBossTypeMissions[0] + " Devil-Boss!";
		}
		else if (LoopHandler.missionsGlobalStatus[3] == 0)
		{
			textCurrentMission.text = "m04: Run for " + runForMilesTypeMissions[1] + "m!";
		}
		else if (LoopHandler.missionsGlobalStatus[4] == 0)
		{
			textCurrentMission.text = "m05: Kill " + killCyclopsTypeMissions[0] + " cyclops!";
		}
		else if (LoopHandler.missionsGlobalStatus[5] == 0)
		{
			textCurrentMission.text = "m06: Kill " + killDevilsTypeMissions[0] + " devils!";
		}
		else if (LoopHandler.missionsGlobalStatus[6] == 0)
		{
			textCurrentMission.text = "m07: Destroy " + killSkeletonsTypeMissions[1] + " skeletons!";
		}
		else if (LoopHandler.missionsGlobalStatus[7] == 0)
		{
			textCurrentMission.text = "m08: Kill " + killDragonBossTypeMissions[0] + " Dragon-Boss!";
		}
		else if (LoopHandler.missionsGlobalStatus[8] == 0)
		{
			textCurrentMission.text = "m09: Run for " + runForMilesTypeMissions[2] + "m!";
		}
		else if (LoopHandler.missionsGlobalStatus[9] == 0)
		{
			textCurrentMission.text = "m10: Kill " + killInDragonModeTypeMissions[0] + " enemies! [Dragon Mode]";
		}
		else if (LoopHandler.missionsGlobalStatus[10] == 0)
		{
			textCurrentMission.text = "m11: Blast " + blastWithFireballsTypeMissions[0] + " enemies! [Fireballs]";
		}
		else if (LoopHandler.missionsGlobalStatus[11] == 0)
		{
			textCurrentMission.text = "m12: Kill " + killCyclopsTypeMissions[1] + " cyclops!";
		}
		else if (LoopHandler.missionsGlobalStatus[12] == 0)
		{
			textCurrentMission.text = "m13: Run for " + runForMilesTypeMissions[3] + "m!";
		}
		else if (LoopHandler.missionsGlobalStatus[13] == 0)
		{
			textCurrentMission.text = "m14: Blast " + blastWithFireballsTypeMissions[1] + " enemies! [Fireballs]";
		}
		else if (LoopHandler.missionsGlobalStatus[14] == 0)
		{
			textCurrentMission.text = "m15: Kill " + killDevilsTypeMissions[1] + " devils!";
		}
		else if (LoopHandler.missionsGlobalStatus[15] == 0)
		{
			textCurrentMission.text = "m16: Run for " + runForMilesTypeMissions[4] + "m!";
		}
		else if (LoopHandler.missionsGlobalStatus[16] == 0)
		{
			textCurrentMission.text = "m17: Destroy " + killSkeletonsTypeMissions[2] + " skeletons!";
		}
		else if (LoopHandler.missionsGlobalStatus[17] == 0)
		{
			textCurrentMission.text = "m18: Run for " + runForMilesTypeMissions[5] + "m!";
		}
		else if (LoopHandler.missionsGlobalStatus[18] == 0)
		{
			textCurrentMission.text = "m19: Kill " + killDevilsTypeMissions[2] + " devils!";
		}
		else if (LoopHandler.missionsGlobalStatus[19] == 0)
		{
			textCurrentMission.text = "m20: Kill " + killInDragonModeTypeMissions[1] + " enemies! [Dragon Mode]";
		}
		else if (LoopHandler.missionsGlobalStatus[20] == 0)
		{
			textCurrentMission.text = "m21: Run for " + runForMilesTypeMissions[6] + "m!";
		}
		else if (LoopHandler.missionsGlobalStatus[21] == 0)
		{
			textCurrentMission.text = "m22: Blast " + blastWithFireballsTypeMissions[2] + " enemies! [Fireballs]";
		}
		else if (LoopHandler.missionsGlobalStatus[22] == 0)
		{
			textCurrentMission.text = "m23: Kill " + killDevilBossTypeMissions[1] + " Devil-Boss!";
		}
		else if (LoopHandler.missionsGlobalStatus[23] == 0)
		{
			textCurrentMission.text = "m24: Run for " + runForMilesTypeMissions[7] + "m!";
		}
		else if (LoopHandler.missionsGlobalStatus[24] == 0)
		{
			textCurrentMission.text = "m25: Kill " + killInDragonModeTypeMissions[2] + " enemies! [Dragon Mode]";
		}
		else if (LoopHandler.missionsGlobalStatus[25] == 0)
		{
			textCurrentMission.text = "m26: Kill " + killCyclopsTypeMissions[2] + " cyclops!";
		}
		else if (LoopHandler.missionsGlobalStatus[26] == 0)
		{
			textCurrentMission.text = "m27: Run for " + runForMilesTypeMissions[8] + "m!";
		}
		else if (LoopHandler.missionsGlobalStatus[27] == 0)
		{
			textCurrentMission.text = "m28: Destroy " + killSkeletonsTypeMissions[3] + " skeletons!";
		}
		else if (LoopHandler.missionsGlobalStatus[28] == 0)
		{
			textCurrentMission.text = "m29: Kill " + killDragonBossTypeMissions[1] + " Dragon-Boss!";
		}
		else if (LoopHandler.missionsGlobalStatus[29] == 0)
		{
			textCurrentMission.text = "m30: Run for " + runForMilesTypeMissions[9] + "m!";
		}
		else if (LoopHandler.missionsGlobalStatus[30] == 0)
		{
			textCurrentMission.text = "m31: Blast " + blastWithFireballsTypeMissions[3] + " enemies! [Fireballs]";
		}
		else if (LoopHandler.missionsGlobalStatus[31] == 0)
		{
			textCurrentMission.text = "m32: Run for " + runForMilesTypeMissions[10] + "m!";
		}
		else if (LoopHandler.missionsGlobalStatus[32] == 0)
		{
			textCurrentMission.text = "m33: Kill " + killDevilsTypeMissions[3] + " devils!";
		}
		else if (LoopHandler.missionsGlobalStatus[33] == 0)
		{
			textCurrentMission.text = "m34: Kill " + killInDragonModeTypeMissions[3] + " enemies! [Dragon Mode]";
		}
		else if (LoopHandler.missionsGlobalStatus[34] == 0)
		{
			textCurrentMission.text = "m35: Kill " + killCyclopsTypeMissions[3] + " cyclops!";
		}
		else if (LoopHandler.missionsGlobalStatus[35] == 0)
		{
			textCurrentMission.text = "m36: Run for " + runForMilesTypeMissions[11] + "m!";
		}
		else if (LoopHandler.missionsGlobalStatus[36] == 0)
		{
			textCurrentMission.text = "m37: Kill " + killDevilBossTypeMissions[2] + " Devil-Boss!";
		}
		else if (LoopHandler.missionsGlobalStatus[37] == 0)
		{
			textCurrentMission.text = "m38: Blast " + blastWithFireballsTypeMissions[4] + " enemies! [Fireballs]";
		}
		else if (LoopHandler.missionsGlobalStatus[38] == 0)
		{
			textCurrentMission.text = "m39: Kill " + killInDragonModeTypeMissions[4] + " enemies! [Dragon Mode]";
		}
		else if (LoopHandler.missionsGlobalStatus[39] == 0)
		{
			textCurrentMission.text = "m40: Kill " + killDragonBossTypeMissions[2] + " Dragon-Boss!";
		}
	}

	private void UpdateCoinsEarned()
	{
		// Called every frame on the screens that show the balance. The labels are rewritten only
		// when the balance has moved since they were last written (a rewarded video, a coin
		// purchase or Remove Ads), which avoids a string allocation every frame.
		if (LoopHandler.availableCoins != LoopHandler.lastAvailableCoins)
		{
			textCoinsAvailable01.text = LoopHandler.availableCoins.ToString();
			textCoinsAvailable02.text = LoopHandler.availableCoins.ToString();
			textCoinsAvailable03.text = LoopHandler.availableCoins.ToString();
			// Storing the value just shown keeps the test above false until the balance moves
			// again.
			LoopHandler.lastAvailableCoins = LoopHandler.availableCoins;
		}
	}

	private void UpdateCurrentWpnUI(bool newRun)
	{
		// The weapon icon takes the picture of the weapon's shop item (purchase buttons 07 to 11:
		// spear, dagger, arrows, holy water, sword), for the first enabled weapon in the order the
		// ammo count is read. A new run starts with the spear (PlayerHandler.Start), whatever the
		// weapon flags still hold from the last run. The ammo text follows by itself, through
		// lastShootCount.
		int item = 6;
		// The spear (item 6) is kept for a new run or while it is enabled; otherwise the first
		// enabled weapon in the order dagger, arrows, holy water, sword is chosen. If none is
		// enabled the spear stays.
		if (!newRun && !PlayerHandler.spearEnabled)
		{
			if (PlayerHandler.daggerEnabled)
			{
				item = 7;
			}
			else if (PlayerHandler.arrowsEnabled)
			{
				item = 8;
			}
			else if (PlayerHandler.holyWaterEnabled)
			{
				item = 9;
			}
			else if (PlayerHandler.swordEnabled)
			{
				item = 10;
			}
		}
		// Copies the texture the shop item already shows, so the weapon icon changes whenever that
		// item's texture does.
		eCurrentWpnRenderer.material.mainTexture = eItemsRendererList[item].material.mainTexture;
		// Clearing needWpnUIUpdate records that the icon now matches the weapon flags.
		LoopHandler.needWpnUIUpdate = false;
	}

	private bool CheckForCompletedMission()
	{
		// Only the current mission can be completed: the first one whose status is 0, as
		// UpdateCurrentMissionText shows it. Its kind, in mission order (0 skeletons, 1 distance,
		// 2 devil bosses, 3 cyclops, 4 devils, 5 dragon bosses, 6 kills in dragon mode, 7 fireball
		// blasts), picks this run's counter and the target array, indexed by how often the kind
		// came before.
		int[] kinds = new int[] { 0, 1, 2, 1, 3, 4, 0, 5, 1, 6, 7, 3, 1, 7, 4, 1, 0, 1, 4, 6, 1, 7, 2, 1, 6, 3, 1, 0, 5, 1, 7, 1, 4, 6, 3, 1, 2, 7, 6, 5 };
		int[][] targets = new int[][] { killSkeletonsTypeMissions, runForMilesTypeMissions, killDevilBossTypeMissions, killCyclopsTypeMissions, killDevilsTypeMissions, killDragonBossTypeMissions, killInDragonModeTypeMissions, blastWithFireballsTypeMissions };
		int[] counts = new int[] { ScoreHandler.skeletonsKilledCount, StageHandler.distTraveled, ScoreHandler.devilBossKilledCount, ScoreHandler.cyclopsKilledCount, ScoreHandler.devilsKilledCount, ScoreHandler.dragonBossKilledCount, ScoreHandler.enemiesKilledInDragonModeCount, ScoreHandler.enemiesKilledByFireballModeCount };
		int index = 0;
		// Finds the current mission: the first status that is 0. When every status is nonzero,
		// index ends at the array length.
		while (index < LoopHandler.missionsGlobalStatus.Length && LoopHandler.missionsGlobalStatus[index] != 0)
		{
			index++;
		}
		// With every mission done there is nothing left to test.
		if (index >= LoopHandler.missionsGlobalStatus.Length)
		{
			return false;
		}
		int kind = kinds[index];
		int slot = 0;
		// The slot counts earlier missions of the same kind. For index 12 (m13, kind 1), kinds 1
		// appear at positions 1, 3 and 8, so slot is 3 and the target is
		// runForMilesTypeMissions[3], the same value the text shows.
		for (int i = 0; i < index; i++)
		{
			if (kinds[i] == kind)
			{
				slot++;
			}
		}
		// This run's counter for the kind must reach the target. Reaching it exactly counts as
		// done.
		if (counts[kind] < targets[kind][slot])
		{
			return false;
		}
		// The missions screen names the mission done, then it is marked and saved at once:
		// StageHandler.SaveData saves the statuses only when coins were collected.
		UpdateCurrentMissionText();
		textCurrentMission02.text = textCurrentMission.text;
		// Only one mission completes per call, even if this run's counts also meet the next
		// target; a later call tests the next mission.
		LoopHandler.missionsGlobalStatus[index] = 1;
		PlayerPrefs.SetInt("missionsGlobalStatus-" + index, 1);
		PlayerPrefs.Save();
		// Returns true only when a mission was completed in this call.
		return true;
	}
}
