/*
 * Handles shop upgrades and purchases, alert-button replies, and callbacks from the in-app billing
 * and ad libraries for the game loop. UnlockItem raises one stored level or count, deducts its
 * coin cost when asked, saves it to PlayerPrefs and refreshes the shop. Billing callbacks form a
 * chain: billing support triggers an inventory query, purchased items are consumed, and each
 * successful consume calls CompletePurchase. Ad callbacks use the requestMoreApps and requestVideo
 * flags so cached content is shown only after a request, and only in the matching main-loop state.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// Only the first branch whose id matches, and whose level is below MAX_POW_LEVEL, runs. Level
	/// costs are charged at the level held before the increment. For example, a spear at level 3
	/// costs WPN_SPEAR_UP_COST * 3 and then becomes level 4. When spendCoins is false, the level
	/// still rises but no coins are deducted.
	/// </summary>
	public virtual void UnlockItem(int itemId, bool spendCoins)
	{
		string message = null;

		// A capped item at MAX_POW_LEVEL fails this test and falls through the chain; if no branch
		// matches, nothing changes except the coin save at the end.
		if (itemId == COINS_LVL_UP_REQUEST && coinsLevel < MAX_POW_LEVEL)
		{
			if (spendCoins)
			{
				availableCoins -= COINS_LVL_UP_COST * coinsLevel;
			}
			coinsLevel++;
			PlayerPrefs.SetInt("coinsLevel", coinsLevel);
			PlayerPrefs.Save();
			UpdateShopUI();
		}
		else if (itemId == STARS_FREQ_UP_REQUEST && starsFrequencyLevel < MAX_POW_LEVEL)
		{
			if (spendCoins)
			{
				availableCoins -= STARS_FREQ_UP_COST * starsFrequencyLevel;
			}
			starsFrequencyLevel++;
			PlayerPrefs.SetInt("starsFrequencyLevel", starsFrequencyLevel);
			PlayerPrefs.Save();
			UpdateShopUI();
		}
		else if (itemId == MAGNET_DURATION_UP_REQUEST && magnetDurationLevel < MAX_POW_LEVEL)
		{
			if (spendCoins)
			{
				availableCoins -= MAGNET_DURATION_UP_COST * magnetDurationLevel;
			}
			magnetDurationLevel++;
			PlayerPrefs.SetInt("magnetDurationLevel", magnetDurationLevel);
			PlayerPrefs.Save();
			UpdateShopUI();
		}
		else if (itemId == INVINCIBILITY_DURATION_UP_REQUEST && invincibilityDurationLevel < MAX_POW_LEVEL)
		{
			if (spendCoins)
			{
				availableCoins -= INVINCIBILITY_DURATION_UP_COST * invincibilityDurationLevel;
			}
			invincibilityDurationLevel++;
			PlayerPrefs.SetInt("invincibilityDurationLevel", invincibilityDurationLevel);
			PlayerPrefs.Save();
			UpdateShopUI();

			// The message shows one less than the stored level, so stored level 2 reads "Level 1".
			// Any level outside 2 to 6 leaves message null.
			switch (invincibilityDurationLevel)
			{
				case 2: message = "[Level 1 - Dragon Mode]:\n-Time +1.65 sec"; break;
				case 3: message = "[Level 2 - Dragon Mode]:\n-Time +1.65 sec"; break;
				case 4: message = "[Level 3 - Dragon Mode]:\n-Time +1.65 sec"; break;
				case 5: message = "[Level 4 - Dragon Mode]:\n-Time +1.65 sec"; break;
				case 6: message = "[Level 5 - Dragon Mode]:\n-Time +1.65 sec"; break;
			}

			// The level-up alert appears only on Android; on other platforms the upgrade is
			// applied silently.
			if (devicePlatform == PLATFORM_ANDROID)
			{
				EtceteraAndroid.showAlert("Level Up!", message, "Ok");
			}
		}
		else if (itemId == LIFE_UP_REQUEST)
		{
			if (spendCoins)
			{
				availableCoins -= LIFE_UP_COST;
			}
			lifeCount++;
			PlayerPrefs.SetInt("lifeCount", lifeCount);
			PlayerPrefs.Save();
			UpdateShopUI();
		}
		else if (itemId == MEGABOMB_UP_REQUEST)
		{
			if (spendCoins)
			{
				availableCoins -= MEGABOMB_UP_COST;
			}
			megabombCount++;
			PlayerPrefs.SetInt("megabombCount", megabombCount);
			PlayerPrefs.Save();
			UpdateShopUI();
		}
		else if (itemId == WPN_SPEAR_UP_REQUEST && wpnSpearLevel < MAX_POW_LEVEL)
		{
			if (spendCoins)
			{
				availableCoins -= WPN_SPEAR_UP_COST * wpnSpearLevel;
			}
			wpnSpearLevel++;
			PlayerPrefs.SetInt("wpnSpearLevel", wpnSpearLevel);
			PlayerPrefs.Save();
			UpdateShopUI();

			// The stored level is already incremented here, so case 4 describes the step from
			// level 3 to level 4.
			switch (wpnSpearLevel)
			{
				case 2: message = "[Level 1]:\n-Shots +5 [35]"; break;
				case 3: message = "[Level 2]:\n-Shots +5 [40]\n-Range extended"; break;
				case 4: message = "[Level 3]:\n-Shots +5 [45]\n-Damage +1"; break;
				case 5: message = "[Level 4]:\n-Shots +5 [50]"; break;
				case 6: message = "[Level 5]:\n-Shots +5 [55 max]\n-Pierces 1 enemy!"; break;
			}

			if (devicePlatform == PLATFORM_ANDROID)
			{
				EtceteraAndroid.showAlert("Level Up!", message, "Ok");
			}
		}
		else if (itemId == WPN_DAGGER_UP_REQUEST && wpnDaggerLevel < MAX_POW_LEVEL)
		{
			if (spendCoins)
			{
				availableCoins -= WPN_DAGGER_UP_COST * wpnDaggerLevel;
			}
			wpnDaggerLevel++;
			PlayerPrefs.SetInt("wpnDaggerLevel", wpnDaggerLevel);
			PlayerPrefs.Save();
			UpdateShopUI();

			switch (wpnDaggerLevel)
			{
				case 2: message = "[Level 1]:\n-Shots +10 [50]"; break;
				case 3: message = "[Level 2]:\n-Shots +10 [60]\n-Speed increased"; break;
				case 4: message = "[Level 3]:\n-Shots +10 [70]\n-Range extended"; break;
				case 5: message = "[Level 4]:\n-Shots +10 [80]"; break;
				case 6: message = "[Level 5]:\n-Shots +10 [90 max]\n-Speed increased"; break;
			}

			if (devicePlatform == PLATFORM_ANDROID)
			{
				EtceteraAndroid.showAlert("Level Up!", message, "Ok");
			}
		}
		else if (itemId == WPN_ARROWS_UP_REQUEST && wpnArrowsLevel < MAX_POW_LEVEL)
		{
			if (spendCoins)
			{
				availableCoins -= WPN_ARROWS_UP_COST * wpnArrowsLevel;
			}
			wpnArrowsLevel++;
			PlayerPrefs.SetInt("wpnArrowsLevel", wpnArrowsLevel);
			PlayerPrefs.Save();
			UpdateShopUI();

			switch (wpnArrowsLevel)
			{
				case 2: message = "[Level 1]:\n-Shots +5 [15]"; break;
				case 3: message = "[Level 2]:\n-Shots +5 [20]\n-Arrows +1"; break;
				case 4: message = "[Level 3]:\n-Shots +5 [25]\n-Range extended"; break;
				case 5: message = "[Level 4]:\n-Shots +5 [30]"; break;
				case 6: message = "[Level 5]:\n-Shots +5 [35 max]\n-Arrows +1"; break;
			}

			if (devicePlatform == PLATFORM_ANDROID)
			{
				EtceteraAndroid.showAlert("Level Up!", message, "Ok");
			}
		}
		else if (itemId == WPN_WATER_UP_REQUEST && wpnHolyWaterLevel < MAX_POW_LEVEL)
		{
			if (spendCoins)
			{
				availableCoins -= WPN_WATER_UP_COST * wpnHolyWaterLevel;
			}
			wpnHolyWaterLevel++;
			PlayerPrefs.SetInt("wpnHolyWaterLevel", wpnHolyWaterLevel);
			PlayerPrefs.Save();
			UpdateShopUI();

			switch (wpnHolyWaterLevel)
			{
				case 2: message = "[Level 1]:\n-Shots +5 [10]"; break;
				case 3: message = "[Level 2]:\n-Shots +5 [15]\n-Flames +1"; break;
				case 4: message = "[Level 3]:\n-Shots +5 [20]"; break;
				case 5: message = "[Level 4]:\n-Shots +5 [25]"; break;
				case 6: message = "[Level 5]:\n-Shots +5 [30 max]\n-Flames +1"; break;
			}

			if (devicePlatform == PLATFORM_ANDROID)
			{
				EtceteraAndroid.showAlert("Level Up!", message, "Ok");
			}
		}
		else if (itemId == WPN_SWORD_UP_REQUEST && wpnSwordLevel < MAX_POW_LEVEL)
		{
			if (spendCoins)
			{
				availableCoins -= WPN_SWORD_UP_COST * wpnSwordLevel;
			}
			wpnSwordLevel++;
			PlayerPrefs.SetInt("wpnSwordLevel", wpnSwordLevel);
			PlayerPrefs.Save();
			UpdateShopUI();

			switch (wpnSwordLevel)
			{
				case 2: message = "[Level 1]:\n-Shots +5 [20]"; break;
				case 3: message = "[Level 2]:\n-Shots +5 [25]\n-Target +1"; break;
				case 4: message = "[Level 3]:\n-Shots +5 [30]\n-Range extended"; break;
				case 5: message = "[Level 4]:\n-Shots +5 [35]"; break;
				case 6: message = "[Level 5]:\n-Shots +5 [40 max]\n-Target +1"; break;
			}

			if (devicePlatform == PLATFORM_ANDROID)
			{
				EtceteraAndroid.showAlert("Level Up!", message, "Ok");
			}
		}
		else if (itemId == REMOVE_ADS_REQUEST)
		{
			if (spendCoins)
			{
				availableCoins -= REMOVE_ADS_COST;
			}
			RemoveAds();
		}

		// Coins are written even when no branch ran, which keeps the saved value equal to the
		// in-memory one.
		PlayerPrefs.SetInt("availableCoins", availableCoins);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Dispatches on the pressed button's label, so each string must match the label given when the
	/// alert was shown exactly. Labels that match no case are ignored.
	/// </summary>
	private void AlertButtonClickedEvent(string positiveButton)
	{
		if (positiveButton == "Quit")
		{
			Application.Quit();
		}
		else if (positiveButton == "Retry")
		{
			// The check is run again, then timer1 is reset to 0 so its countdown starts over.
			AntiPiracyCheck();
			timer1 = 0;
		}
		else if (positiveButton == "Clear")
		{
			ClearUserData();
		}
		else if (positiveButton == "Remove Now!")
		{
			UnlockItem(REMOVE_ADS_REQUEST, true);
		}
		else if (positiveButton == "Get Coins!")
		{
			buttonBuyCoinsScript.Init(ButtonStandardHandler.COLOR_CHANGE, AudioManager.UI_BUTTON_PRESSED);
			// The fade-out starts first; setting EXIT_STATE with SHOP_COINS_STATE as the next
			// state lets the loop move to the coin shop after the exit.
			shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 2.5f, 0f);
			loopSubState = EXIT_STATE;
			loopNewState = SHOP_COINS_STATE;
		}
		else if (positiveButton == "Tilt" || positiveButton == "Touch")
		{
			// The pressed label chooses the input mode, and both choices then move on to play.
			isTiltEnabled = positiveButton == "Tilt";
			loopSubState = EXIT_STATE;
			loopNewState = PLAY_STATE;
		}
	}

	/// <summary>
	/// When billing is supported, the inventory of the five product ids is queried. The result
	/// arrives in QueryInventorySucceededEvent.
	/// </summary>
	private void BillingSupportedEvent()
	{
		isInAppBillingSupported = true;
		string[] skus = new string[]
		{
			PURCHASE_ID_01,
			PURCHASE_ID_02,
			PURCHASE_ID_03,
			PURCHASE_ID_04,
			PURCHASE_ID_05
		};
		GoogleIAB.queryInventory(skus);
	}

	private void QueryInventorySucceededEvent(List<GooglePurchase> productList, List<GoogleSkuInfo> skuList)
	{
		// Any product still in the Purchased state is consumed here. Its reward is granted later
		// in ConsumePurchaseSucceededEvent, so a purchase that was paid for but never consumed is
		// credited on the next query.
		foreach (GooglePurchase purchase in productList)
		{
			if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
			{
				GoogleIAB.consumeProduct(purchase.productId);
			}
		}
	}

	/// <summary>
	/// The purchase is only consumed here; coins or items are credited when the consume-success
	/// callback reaches CompletePurchase, which may happen after this alert.
	/// </summary>
	private void PurchaseSucceededEvent(GooglePurchase transaction)
	{
		GoogleIAB.consumeProduct(transaction.productId);
		EtceteraAndroid.showAlert("Purchase Done", "Your recent purchased item has been received!", "Ok");
	}

	private void PurchaseFailedEvent(string error, int response)
	{
		EtceteraAndroid.showAlert("Purchase Failed", "Your recent purchase has failed! Please try later.", "Ok");
	}

	/// <summary>
	/// Both the purchase path and the inventory path end here, which makes this the single place
	/// that credits a product id.
	/// </summary>
	public virtual void ConsumePurchaseSucceededEvent(GooglePurchase transaction)
	{
		CompletePurchase(transaction.productId);
	}

	public virtual void ConsumePurchaseFailedEvent(string error)
	{
	}

	private void DidCacheInterstitialEvent(string location)
	{
	}

	private void DidFailToCacheInterstitialEvent(string location, string error)
	{
	}

	/// <summary>
	/// Cache events that arrive without a pending request are ignored. The flag is cleared before
	/// showing, so a repeat event cannot show the page twice.
	/// </summary>
	private void DidCacheMoreAppsEvent(string location)
	{
		if (!requestMoreApps)
		{
			return;
		}
		requestMoreApps = false;
		if (loopMainState == MAIN_STATE)
		{
			ChartboostAndroid.showMoreApps(location);
		}
		// The page is cached again after each handled event, including when the loop has left
		// MAIN_STATE and nothing was shown.
		ChartboostAndroid.cacheMoreApps(location);
	}

	private void DidCacheRewardedVideoEvent(string location)
	{
		if (!requestVideo)
		{
			return;
		}
		// The request is used up even when the loop is not in STAGE_STATE, so a video cached after
		// leaving the stage is not shown later.
		requestVideo = false;
		if (loopMainState == STAGE_STATE)
		{
			ChartboostAndroid.showRewardedVideo(location);
		}
	}

	private void DidFailToCacheMoreAppsEvent(string location, string error)
	{
		// If the page could not be cached while the user asked from the main state, a store search
		// page opens instead.
		if (requestMoreApps && loopMainState == MAIN_STATE)
		{
			AndroidStoreFacade.OpenAndroidStore("market://search?q=pub:\"CyroLin Games\"");
		}
		requestMoreApps = false;
	}

	private void DidCompleteRewardedVideoEvent(int rewardAmount)
	{
		// The balance is reloaded from PlayerPrefs before the reward is added. For example, a
		// stored 120 plus a reward of 10 saves 130 and overwrites any unsaved in-memory value.
		availableCoins = PlayerPrefs.GetInt("availableCoins", 0);
		availableCoins += rewardAmount;
		PlayerPrefs.SetInt("availableCoins", availableCoins);
		PlayerPrefs.Save();
	}

	private void DidFailToLoadRewardedVideoEvent(string location, string error)
	{
		// The alert appears only for a user-requested video, and the cleared flag stops it from
		// showing again for the same request.
		if (requestVideo)
		{
			requestVideo = false;
			EtceteraAndroid.showAlert("Video Unavailable", "Please try again in a few minutes.", "Ok");
		}
	}

	private void InterstitialReceivedAdEvent()
	{
	}

	private void InterstitialFailedToReceiveAdEvent(string error)
	{
	}

	public virtual void Main()
	{
	}
}
