/*
 * Shows and hides the menu and HUD objects when the main loop changes state, and loads, seeds and
 * resets the player's saved data in PlayerPrefs. ActivateUI reads loopMainState and loopPrevState,
 * which must both be set before the call. It shows the objects of the new state and then hides
 * those of the old one. InitUserData writes default values on a first launch, then copies each
 * saved setting, upgrade level, count and mission status into fields. ClearUserData wipes
 * PlayerPrefs, writes back the purchases, upgrades and mission progress held in fields, and calls
 * InitUserData, so settings and how-to progress return to their defaults.
 */
using UnityEngine;
public partial class LoopHandler : MonoBehaviour
{
    /// <summary>
    /// Works in two passes: the first chain switches on the objects of loopMainState, the second
    /// switches off the objects of loopPrevState. Objects named in neither branch keep their
    /// current state, so what is visible depends on both values. For example, going from
    /// STAGE_STATE to PLAY_STATE shows the HUD, hides the stage buttons and also hides
    /// bgStaticRenderer, which MAIN_STATE switched on.
    /// </summary>
    private void ActivateUI()
    {
        if (loopMainState == SPLASH_STATE)
        {
            // Splash shows only bgBlackRenderer. Nothing hides it in this method, because a
            // previous state of SPLASH_STATE returns before the hiding pass does anything.
            this.bgBlackRenderer.gameObject.SetActive(true);
        }
        else if (loopMainState == MAIN_STATE)
        {
            this.eGameTitleRenderer.gameObject.SetActive(true);
            this.bgStaticRenderer.gameObject.SetActive(true);
            this.buttonStartRenderer.gameObject.SetActive(true);
            this.buttonMoreGamesRenderer.gameObject.SetActive(true);
            // The social gaming button is shown on every platform except Windows, where it is set
            // inactive explicitly rather than left as it was.
            if (devicePlatform != PLATFORM_WINDOWS)
            {
                this.buttonSocialGamingRenderer.gameObject.SetActive(true);
            }
            else
            {
                this.buttonSocialGamingRenderer.gameObject.SetActive(false);
            }
            this.buttonCreditsRenderer.gameObject.SetActive(true);
            // Quit is shown only on Android, Windows and the editor; any other platform value
            // hides it.
            if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS || devicePlatform == PLATFORM_EDITOR)
            {
                this.buttonQuitRenderer.gameObject.SetActive(true);
            }
            else
            {
                this.buttonQuitRenderer.gameObject.SetActive(false);
            }
        }
        else if (loopMainState == CREDITS_STATE)
        {
            this.buttonClearDataRenderer.gameObject.SetActive(true);
            this.buttonHowToOnRenderer.gameObject.SetActive(true);
            this.buttonMusicOnRenderer.gameObject.SetActive(true);
            this.buttonSoundOnRenderer.gameObject.SetActive(true);
            this.buttonBack01Renderer.gameObject.SetActive(true);
            this.textDevelopedBy.gameObject.SetActive(true);
            this.textDevelopedBy_LANBEVIA.gameObject.SetActive(true);
            this.textDevelopedBy_LANBEVIAWeb.gameObject.SetActive(true);
            this.textGameVersion.gameObject.SetActive(true);
            this.textSpecialThanks.gameObject.SetActive(true);
            this.textThankYou_1.gameObject.SetActive(true);
            this.textThankYou_2.gameObject.SetActive(true);
            this.textThankYou_3.gameObject.SetActive(true);
            this.textThankYou_4.gameObject.SetActive(true);
            // Each Off button is shown exactly when its setting is not 1; for example, enableMusic
            // 0 shows buttonMusicOffRenderer. The three On buttons above are shown whatever the
            // settings hold.
            if (enableHowToPlay == 1)
            {
                this.buttonHowToOffRenderer.gameObject.SetActive(false);
            }
            else
            {
                this.buttonHowToOffRenderer.gameObject.SetActive(true);
            }
            if (enableMusic == 1)
            {
                this.buttonMusicOffRenderer.gameObject.SetActive(false);
            }
            else
            {
                this.buttonMusicOffRenderer.gameObject.SetActive(true);
            }
            if (enableSound == 1)
            {
                this.buttonSoundOffRenderer.gameObject.SetActive(false);
            }
            else
            {
                this.buttonSoundOffRenderer.gameObject.SetActive(true);
            }
        }
        else if (loopMainState == STAGE_STATE)
        {
            this.eCoin01Renderer.gameObject.SetActive(true);
            this.buttonRunBeginnerRenderer.gameObject.SetActive(true);
            this.buttonRunAdvancedRenderer.gameObject.SetActive(true);
            this.buttonShopRenderer.gameObject.SetActive(true);
            this.buttonFreeCoinsRenderer.gameObject.SetActive(true);
            this.buttonBack02Renderer.gameObject.SetActive(true);
            // The remove-ads button is shown only while ads are not removed, and leaving
            // STAGE_STATE hides it under the same test.
            if (!adsRemoved)
            {
                this.buttonRemoveAdsRenderer.gameObject.SetActive(true);
            }
            this.textCoinsAvailable01.gameObject.SetActive(true);
        }
        else if (loopMainState == SHOP_ITEMS_STATE)
        {
            this.eCoin02Renderer.gameObject.SetActive(true);
            this.buttonItemPurchase01Renderer.gameObject.SetActive(true);
            this.buttonItemPurchase02Renderer.gameObject.SetActive(true);
            this.buttonItemPurchase03Renderer.gameObject.SetActive(true);
            this.buttonItemPurchase04Renderer.gameObject.SetActive(true);
            this.buttonItemPurchase05Renderer.gameObject.SetActive(true);
            this.buttonItemPurchase06Renderer.gameObject.SetActive(true);
            this.buttonShopExtenderRenderer.gameObject.SetActive(true);
            // The buy-coins button follows the same Windows rule as the social gaming button on
            // the main screen.
            if (devicePlatform != PLATFORM_WINDOWS)
            {
                this.buttonBuyCoinsRenderer.gameObject.SetActive(true);
            }
            else
            {
                this.buttonBuyCoinsRenderer.gameObject.SetActive(false);
            }
            this.buttonBack03Renderer.gameObject.SetActive(true);
            this.textCoinsAvailable02.gameObject.SetActive(true);
        }
        else if (loopMainState == SHOP_COINS_STATE)
        {
            this.eCoin03Renderer.gameObject.SetActive(true);
            this.buttonCoinsPurchase01Renderer.gameObject.SetActive(true);
            this.buttonCoinsPurchase02Renderer.gameObject.SetActive(true);
            this.buttonCoinsPurchase03Renderer.gameObject.SetActive(true);
            this.buttonCoinsPurchase04Renderer.gameObject.SetActive(true);
            this.buttonCoinsPurchase05Renderer.gameObject.SetActive(true);
            this.buttonBack04Renderer.gameObject.SetActive(true);
            this.textCoinsAvailable03.gameObject.SetActive(true);
        }
        else if (loopMainState == PLAY_STATE)
        {
            this.eCurrentWpnRenderer.gameObject.SetActive(true);
            this.buttonPauseRenderer.gameObject.SetActive(true);
            // Touch path: iOS, Android, or Windows when Input.touchSupported is true. Buttons are
            // only switched on in this branch, never off, so a button already active stays active.
            if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID || (devicePlatform == PLATFORM_WINDOWS && Input.touchSupported))
            {
                // Jump needs no gamepad, and then either tilt off, or tilt on with how-to play
                // enabled. Example: tilt on, enableHowToPlay 0, no gamepad: jump and the move
                // buttons are left as they are, and shoot is shown.
                if ((enableHowToPlay == 1 && isTiltEnabled && !isGamepadConnected) || (!isTiltEnabled && !isGamepadConnected))
                {
                    this.buttonActionJumpRenderer.gameObject.SetActive(true);
                }
                if (!isGamepadConnected)
                {
                    this.buttonActionShootRenderer.gameObject.SetActive(true);
                }
                // The move buttons are switched on only when tilt is off and no gamepad is
                // connected.
                if (!isTiltEnabled && !isGamepadConnected)
                {
                    this.buttonActionMoveLeftRenderer.gameObject.SetActive(true);
                }
                if (!isTiltEnabled && !isGamepadConnected)
                {
                    this.buttonActionMoveRightRenderer.gameObject.SetActive(true);
                }
            }
            else if ((devicePlatform == PLATFORM_WINDOWS && !Input.touchSupported) || devicePlatform == PLATFORM_EDITOR)
            {
                this.buttonActionJumpRenderer.gameObject.SetActive(false);
                if (!isGamepadConnected)
                {
                    this.buttonActionShootRenderer.gameObject.SetActive(true);
                }
                this.buttonActionMoveLeftRenderer.gameObject.SetActive(false);
                this.buttonActionMoveRightRenderer.gameObject.SetActive(false);
            }
            // The HUD texts are shown on every platform.
            this.textPlayScore.gameObject.SetActive(true);
            this.textEnemyCount.gameObject.SetActive(true);
            this.textShootLeft.gameObject.SetActive(true);
            this.textPlaytimeMsg.gameObject.SetActive(true);
            this.textPlaytimeScore.gameObject.SetActive(true);
            this.textBossMsgScript.gameObject.SetActive(true);
            this.textBossScoreScript.gameObject.SetActive(true);
            this.textEnemyScoreScript.gameObject.SetActive(true);
            this.textGirlScoreScript.gameObject.SetActive(true);
        }
        else if (loopMainState == PAUSE_STATE)
        {
            this.buttonMenu01Renderer.gameObject.SetActive(true);
            this.buttonResume01Renderer.gameObject.SetActive(true);
            this.textPause.gameObject.SetActive(true);
        }
        else if (loopMainState == GAMEOVER_STATE)
        {
            this.eGameOverFrame01Renderer.gameObject.SetActive(true);
            this.eGameOverFrame02Renderer.gameObject.SetActive(true);
            this.eGameOverFrame03Renderer.gameObject.SetActive(true);
            this.eGameOverFrame04Renderer.gameObject.SetActive(true);
            this.eGameOverFrame05Renderer.gameObject.SetActive(true);
            this.buttonMenu02Renderer.gameObject.SetActive(true);
            this.buttonRetryRenderer.gameObject.SetActive(true);
            this.buttonShop02Renderer.gameObject.SetActive(true);
            this.textGameOver.gameObject.SetActive(true);
            this.textStatBonusPlaytime.gameObject.SetActive(true);
            this.textStatEnemiesKilled.gameObject.SetActive(true);
            this.textStatStarsPicked.gameObject.SetActive(true);
            this.textStatCoinsCollected.gameObject.SetActive(true);
            this.textStatTotalScore.gameObject.SetActive(true);
        }
        else if (loopMainState == MISSIONS_STATE)
        {
            this.eCoin04Renderer.gameObject.SetActive(true);
            this.eMissionFrame02InGameRenderer.gameObject.SetActive(true);
            this.eMissionFrame03InGameRenderer.gameObject.SetActive(true);
            this.eMissionFrame04InGameRenderer.gameObject.SetActive(true);
            this.buttonResume03Renderer.gameObject.SetActive(true);
            this.textMissions.gameObject.SetActive(true);
            this.textCurrentMission02.gameObject.SetActive(true);
            this.textMissionInfoMsg.gameObject.SetActive(true);
            this.textMissionRewardMsg.gameObject.SetActive(true);
            this.textMissionCoinsCount.gameObject.SetActive(true);
        }
        // Hiding pass. With SPLASH_STATE as the previous state the method returns here, so leaving
        // splash hides nothing.
        if (loopPrevState == SPLASH_STATE)
        {
            return;
        }
        else if (loopPrevState == MAIN_STATE)
        {
            // bgStaticRenderer is not hidden here. The only place this method hides it is when
            // STAGE_STATE hands over to PLAY_STATE.
            this.eGameTitleRenderer.gameObject.SetActive(false);
            this.buttonStartRenderer.gameObject.SetActive(false);
            this.buttonMoreGamesRenderer.gameObject.SetActive(false);
            // These two buttons are hidden whatever the platform; setting an already inactive
            // object inactive changes nothing.
            this.buttonSocialGamingRenderer.gameObject.SetActive(false);
            this.buttonCreditsRenderer.gameObject.SetActive(false);
            this.buttonQuitRenderer.gameObject.SetActive(false);
        }
        else if (loopPrevState == CREDITS_STATE)
        {
            this.buttonClearDataRenderer.gameObject.SetActive(false);
            this.buttonHowToOnRenderer.gameObject.SetActive(false);
            this.buttonMusicOnRenderer.gameObject.SetActive(false);
            this.buttonSoundOnRenderer.gameObject.SetActive(false);
            this.buttonBack01Renderer.gameObject.SetActive(false);
            this.textDevelopedBy.gameObject.SetActive(false);
            this.textDevelopedBy_LANBEVIA.gameObject.SetActive(false);
            this.textDevelopedBy_LANBEVIAWeb.gameObject.SetActive(false);
            this.textGameVersion.gameObject.SetActive(false);
            this.textSpecialThanks.gameObject.SetActive(false);
            this.textThankYou_1.gameObject.SetActive(false);
            this.textThankYou_2.gameObject.SetActive(false);
            this.textThankYou_3.gameObject.SetActive(false);
            this.textThankYou_4.gameObject.SetActive(false);
            // The Off buttons are hidden whatever the settings hold, since entering credits may
            // have shown any of them.
            this.buttonHowToOffRenderer.gameObject.SetActive(false);
            this.buttonMusicOffRenderer.gameObject.SetActive(false);
            this.buttonSoundOffRenderer.gameObject.SetActive(false);
        }
        else if (loopPrevState == STAGE_STATE)
        {
            this.eCoin01Renderer.gameObject.SetActive(false);
            // The background is hidden only when going into play, so going back to main or on to a
            // shop keeps it visible.
            if (loopMainState == PLAY_STATE)
            {
                this.bgStaticRenderer.gameObject.SetActive(false);
            }
            this.buttonRunBeginnerRenderer.gameObject.SetActive(false);
            this.buttonRunAdvancedRenderer.gameObject.SetActive(false);
            this.buttonShopRenderer.gameObject.SetActive(false);
            this.buttonFreeCoinsRenderer.gameObject.SetActive(false);
            this.buttonBack02Renderer.gameObject.SetActive(false);
            if (!adsRemoved)
            {
                this.buttonRemoveAdsRenderer.gameObject.SetActive(false);
            }
            this.textCoinsAvailable01.gameObject.SetActive(false);
        }
        else if (loopPrevState == SHOP_ITEMS_STATE)
        {
            this.eCoin02Renderer.gameObject.SetActive(false);
            this.buttonItemPurchase01Renderer.gameObject.SetActive(false);
            this.buttonItemPurchase02Renderer.gameObject.SetActive(false);
            this.buttonItemPurchase03Renderer.gameObject.SetActive(false);
            this.buttonItemPurchase04Renderer.gameObject.SetActive(false);
            this.buttonItemPurchase05Renderer.gameObject.SetActive(false);
            this.buttonItemPurchase06Renderer.gameObject.SetActive(false);
            // Items 07 to 11 are hidden on leaving, although entering SHOP_ITEMS_STATE never shows
            // them in this method. Any of them shown elsewhere are therefore undone here.
            this.buttonItemPurchase07Renderer.gameObject.SetActive(false);
            this.buttonItemPurchase08Renderer.gameObject.SetActive(false);
            this.buttonItemPurchase09Renderer.gameObject.SetActive(false);
            this.buttonItemPurchase10Renderer.gameObject.SetActive(false);
            this.buttonItemPurchase11Renderer.gameObject.SetActive(false);
            this.buttonShopExtenderRenderer.gameObject.SetActive(false);
            this.buttonBuyCoinsRenderer.gameObject.SetActive(false);
            this.buttonBack03Renderer.gameObject.SetActive(false);
            this.textCoinsAvailable02.gameObject.SetActive(false);
        }
        else if (loopPrevState == SHOP_COINS_STATE)
        {
            this.eCoin03Renderer.gameObject.SetActive(false);
            this.buttonCoinsPurchase01Renderer.gameObject.SetActive(false);
            this.buttonCoinsPurchase02Renderer.gameObject.SetActive(false);
            this.buttonCoinsPurchase03Renderer.gameObject.SetActive(false);
            this.buttonCoinsPurchase04Renderer.gameObject.SetActive(false);
            this.buttonCoinsPurchase05Renderer.gameObject.SetActive(false);
            this.buttonBack04Renderer.gameObject.SetActive(false);
            this.textCoinsAvailable03.gameObject.SetActive(false);
        }
        else if (loopPrevState == PLAY_STATE)
        {
            this.eCurrentWpnRenderer.gameObject.SetActive(false);
            this.buttonPauseRenderer.gameObject.SetActive(false);
            // The in-game item buttons, the energy bar and their count texts are not shown by this
            // method when entering PLAY_STATE. They are all hidden on leaving it, and that
            // includes a move to PAUSE_STATE.
            this.buttonLifeUpInGameRenderer.gameObject.SetActive(false);
            this.buttonInvincibilityInGameRenderer.gameObject.SetActive(false);
            this.buttonMegabombInGameRenderer.gameObject.SetActive(false);
            this.buttonActionJumpRenderer.gameObject.SetActive(false);
            this.buttonActionShootRenderer.gameObject.SetActive(false);
            this.buttonActionMoveLeftRenderer.gameObject.SetActive(false);
            this.buttonActionMoveRightRenderer.gameObject.SetActive(false);
            this.energyBarBackgroundRenderer.gameObject.SetActive(false);
            this.energyBarForegroundRenderer.gameObject.SetActive(false);
            this.textPlayScore.gameObject.SetActive(false);
            this.textEnemyCount.gameObject.SetActive(false);
            this.textShootLeft.gameObject.SetActive(false);
            this.textPlaytimeMsg.gameObject.SetActive(false);
            this.textPlaytimeScore.gameObject.SetActive(false);
            this.textBossMsgScript.gameObject.SetActive(false);
            this.textBossScoreScript.gameObject.SetActive(false);
            this.textEnemyScoreScript.gameObject.SetActive(false);
            this.textGirlScoreScript.gameObject.SetActive(false);
            this.textLifeUpMsg.gameObject.SetActive(false);
            this.textLifeUpCount.gameObject.SetActive(false);
            this.textInvincibilityCount.gameObject.SetActive(false);
            this.textMegabombCount.gameObject.SetActive(false);
        }
        else if (loopPrevState == PAUSE_STATE)
        {
            // Leaving pause hides only the pause overlay; going back to PLAY_STATE shows the HUD
            // again through the first pass.
            this.buttonMenu01Renderer.gameObject.SetActive(false);
            this.buttonResume01Renderer.gameObject.SetActive(false);
            this.textPause.gameObject.SetActive(false);
        }
        else if (loopPrevState == GAMEOVER_STATE)
        {
            this.eGameOverFrame01Renderer.gameObject.SetActive(false);
            this.eGameOverFrame02Renderer.gameObject.SetActive(false);
            this.eGameOverFrame03Renderer.gameObject.SetActive(false);
            this.eGameOverFrame04Renderer.gameObject.SetActive(false);
            this.eGameOverFrame05Renderer.gameObject.SetActive(false);
            this.buttonMenu02Renderer.gameObject.SetActive(false);
            this.buttonRetryRenderer.gameObject.SetActive(false);
            this.buttonShop02Renderer.gameObject.SetActive(false);
            this.textGameOver.gameObject.SetActive(false);
            this.textStatBonusPlaytime.gameObject.SetActive(false);
            this.textStatEnemiesKilled.gameObject.SetActive(false);
            this.textStatStarsPicked.gameObject.SetActive(false);
            this.textStatCoinsCollected.gameObject.SetActive(false);
            this.textStatTotalScore.gameObject.SetActive(false);
        }
        else if (loopPrevState == MISSIONS_STATE)
        {
            this.eCoin04Renderer.gameObject.SetActive(false);
            this.eMissionFrame02InGameRenderer.gameObject.SetActive(false);
            this.eMissionFrame03InGameRenderer.gameObject.SetActive(false);
            this.eMissionFrame04InGameRenderer.gameObject.SetActive(false);
            this.buttonResume03Renderer.gameObject.SetActive(false);
            this.textMissions.gameObject.SetActive(false);
            this.textCurrentMission02.gameObject.SetActive(false);
            this.textMissionInfoMsg.gameObject.SetActive(false);
            this.textMissionRewardMsg.gameObject.SetActive(false);
            this.textMissionCoinsCount.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Loads all saved data into fields, first seeding defaults when no launch has been recorded.
    /// missionsGlobalStatus must already be allocated, since the loop below uses its Length and
    /// writes into it.
    /// </summary>
    private void InitUserData()
    {
        // first_launch defaults to 0, so an absent key counts as a first run. The branch sets the
        // flag to 1, so it runs only once. The values it writes match the GetInt defaults used
        // below, so the later reads give the same numbers whether or not it ran, e.g.
        // megabombCount 6 and lifeCount 5.
        if (PlayerPrefs.GetInt("first_launch", 0) == 0)
        {
            PlayerPrefs.SetInt("first_launch", 1);
            // need_coins 1 makes needFetchingCoins true further down on a first run.
            PlayerPrefs.SetInt("need_coins", 1);
            availableCoins = lastAvailableCoins = 0;
            PlayerPrefs.SetInt("availableCoins", availableCoins);
            PlayerPrefs.SetInt("braveknight_content_1_no.ads", 0);
            PlayerPrefs.SetInt("coinsLevel", 1);
            PlayerPrefs.SetInt("starsFrequencyLevel", 1);
            PlayerPrefs.SetInt("magnetDurationLevel", 1);
            PlayerPrefs.SetInt("invincibilityDurationLevel", 1);
            PlayerPrefs.SetInt("wpnSpearLevel", 1);
            PlayerPrefs.SetInt("wpnDaggerLevel", 1);
            PlayerPrefs.SetInt("wpnArrowsLevel", 1);
            PlayerPrefs.SetInt("wpnHolyWaterLevel", 1);
            PlayerPrefs.SetInt("wpnSwordLevel", 1);
            PlayerPrefs.SetInt("megabombCount", 6);
            PlayerPrefs.SetInt("lifeCount", 5);
        }
        // These three settings read as 1 when their keys are absent, which is the case right after
        // ClearUserData's DeleteAll.
        enableHowToPlay = PlayerPrefs.GetInt("howToOn", 1);
        enableMusic = PlayerPrefs.GetInt("musicOn", 1);
        enableSound = PlayerPrefs.GetInt("soundOn", 1);
        int i = 0;
        bool allHowToFinished = true;
        // The array is allocated again on each call, sized HOW_TO_COUNT, with keys "howTo0-show",
        // "howTo1-show" and so on. Example: with HOW_TO_COUNT 3, stored 2, 2, 1 gives the list 2,
        // 2, 0 and how-to stays on, while stored 2, 2, 2 turns it off.
        howToTextsNeededList = new int[HOW_TO_COUNT];
        for (i = 0; i < howToTextsNeededList.Length; i ++)
        {
            howToTextsNeededList[i] = PlayerPrefs.GetInt("howTo" + i + "-show", 0);
            // A stored 1 is read as 0. This means the entry counts as not done in allHowToFinished
            // below, the same as a missing key.
            if (howToTextsNeededList[i] == 1)
            {
                howToTextsNeededList[i] = 0;
            }
            // allHowToFinished stays true only if every entry holds a value other than 0 or 1. If
            // HOW_TO_COUNT is 0, the loop never runs, allHowToFinished stays true, and how-to is
            // switched off.
            if (howToTextsNeededList[i] == 0)
                allHowToFinished = false;
        }
        // How-to is only ever switched off and saved here, never switched on. A stored howToOn of
        // 0 therefore stays 0 even when some entry is not finished.
        if (allHowToFinished)
        {
            enableHowToPlay = 0;
            PlayerPrefs.SetInt("howToOn", enableHowToPlay);
        }
        // Any nonzero value counts as ads removed; ClearUserData writes back only 1 or 0.
        if (PlayerPrefs.GetInt("braveknight_content_1_no.ads", 0) == 0)
        {
            adsRemoved = false;
        }
        else
        {
            adsRemoved = true;
        }
        coinsLevel = PlayerPrefs.GetInt("coinsLevel", 1);
        starsFrequencyLevel = PlayerPrefs.GetInt("starsFrequencyLevel", 1);
        magnetDurationLevel = PlayerPrefs.GetInt("magnetDurationLevel", 1);
        invincibilityDurationLevel = PlayerPrefs.GetInt("invincibilityDurationLevel", 1);
        wpnSpearLevel = PlayerPrefs.GetInt("wpnSpearLevel", 1);
        wpnDaggerLevel = PlayerPrefs.GetInt("wpnDaggerLevel", 1);
        wpnArrowsLevel = PlayerPrefs.GetInt("wpnArrowsLevel", 1);
        wpnHolyWaterLevel = PlayerPrefs.GetInt("wpnHolyWaterLevel", 1);
        wpnSwordLevel = PlayerPrefs.GetInt("wpnSwordLevel", 1);
        megabombCount = PlayerPrefs.GetInt("megabombCount", 6);
        lifeCount = PlayerPrefs.GetInt("lifeCount", 5);
        // availableCoins is read from storage again, which replaces the 0 set in the first-launch
        // branch; lastAvailableCoins is set only in that branch.
        availableCoins = PlayerPrefs.GetInt("availableCoins", 0);
        // purchasedCoinsAmount is not seeded on a first launch, so it reads as 0 until something
        // stores it.
        this.purchasedCoinsAmount = PlayerPrefs.GetInt("purchasedCoinsAmount", 0);
        // Only 1 means fetching is needed. Both 0 (key absent) and 2 (written by ClearUserData)
        // give false.
        if (PlayerPrefs.GetInt("need_coins", 0) == 1)
            this.needFetchingCoins = true;
        else
            this.needFetchingCoins = false;
        // Each status reads the key "missionsGlobalStatus-" plus its index, with 0 as the default;
        // the array length is not changed here.
        for (i = 0; i < missionsGlobalStatus.Length; i++)
        {
            missionsGlobalStatus[i] = PlayerPrefs.GetInt("missionsGlobalStatus-" + i, 0);
        }
        // Writes the first-launch defaults and any howToOn change made above to disk.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Resets the preferences while keeping progress. After DeleteAll only the keys written back
    /// here survive, so howToOn, musicOn, soundOn, each "howToN-show" key and any other key not
    /// listed are lost. The values written back come from fields, so InitUserData must have loaded
    /// them before this runs.
    /// </summary>
    private void ClearUserData()
    {
        
            // Read before DeleteAll. The default of 1 means an absent key is still written back as
            // 1, so the first-launch branch in InitUserData does not run and reset the kept coins
            // to 0.
            var clearFirstLaunch = PlayerPrefs.GetInt("first_launch", 1);
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("first_launch", clearFirstLaunch);
            // Only 1 or 2 is written, never 0, so InitUserData sets needFetchingCoins back to its
            // current value.
            if (this.needFetchingCoins)
                PlayerPrefs.SetInt("need_coins", 1);
            else
                PlayerPrefs.SetInt("need_coins", 2);
            PlayerPrefs.SetInt("availableCoins", availableCoins);
            PlayerPrefs.SetInt("purchasedCoinsAmount", this.purchasedCoinsAmount);
            if (adsRemoved)
                PlayerPrefs.SetInt("braveknight_content_1_no.ads", 1);
            else
                PlayerPrefs.SetInt("braveknight_content_1_no.ads", 0);
            PlayerPrefs.SetInt("coinsLevel", coinsLevel);
            PlayerPrefs.SetInt("starsFrequencyLevel", starsFrequencyLevel);
            PlayerPrefs.SetInt("magnetDurationLevel", magnetDurationLevel);
            PlayerPrefs.SetInt("invincibilityDurationLevel", invincibilityDurationLevel);
            PlayerPrefs.SetInt("wpnSpearLevel", wpnSpearLevel);
            PlayerPrefs.SetInt("wpnDaggerLevel", wpnDaggerLevel);
            PlayerPrefs.SetInt("wpnArrowsLevel", wpnArrowsLevel);
            PlayerPrefs.SetInt("wpnHolyWaterLevel", wpnHolyWaterLevel);
            PlayerPrefs.SetInt("wpnSwordLevel", wpnSwordLevel);
            PlayerPrefs.SetInt("megabombCount", megabombCount);
            PlayerPrefs.SetInt("lifeCount", lifeCount);
            for (var i = 0; i < missionsGlobalStatus.Length; i++)
            {
                PlayerPrefs.SetInt("missionsGlobalStatus-" + i, missionsGlobalStatus[i]);
            }
            // Reloads the fields from the values just written, while the settings and the how-to
            // list come from their defaults. With those keys gone, enableMusic and enableSound
            // always come back as 1, and enableHowToPlay is 1 unless HOW_TO_COUNT is 0.
            InitUserData();
            SocialGaming.ClearSocialGamingData();
            // The EtceteraAndroid call runs only when devicePlatform is PLATFORM_ANDROID.
            if (devicePlatform == PLATFORM_ANDROID)
            {
            Prime31.EtceteraAndroid.resetAskForReview();
            }
            // After the reload these settings are 1, so the music and sound Off buttons are hidden
            // each time this runs; the On buttons are not touched.
            if (enableHowToPlay == 1)
                this.buttonHowToOffRenderer.gameObject.SetActive(false);
            if (enableMusic == 1)
                this.buttonMusicOffRenderer.gameObject.SetActive(false);
            if (enableSound == 1)
                this.buttonSoundOffRenderer.gameObject.SetActive(false);
            // The menu music and the clear-data effect both play, because both settings are 1
            // after the reset.
            if (enableMusic == 1)
                AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
            if (enableSound == 1)
                AudioManager.PlaySoundFX(AudioManager.UI_CLEAR_DATA);
        
    }

}
