/*
 * Lays out the menu and in-game UI for the current screen shape and platform, runs Android banner
 * and interstitial ads through the Prime31 AdMob and Chartboost plugins, and records coin
 * purchases and ad removal in PlayerPrefs. The layout works from one factor, tabletOffset, built
 * from the screen ratio and an aspect-ratio table; most horizontal positions and many scales are
 * multiplied by it. The ad methods share isBannerCreated, loopMainState and interstitialTimer with
 * the rest of the class. RemoveAds destroys the banner and clears isBannerCreated, and the
 * interstitial path shows only what PreCacheInterstitialAd has already loaded.
 */
using UnityEngine;//imports the standard Unity Engine
using System.Collections;//inports the System .NET tools
using System;

using Prime31;//imports the Prime31 Android plugins


//This class contains features related to the coded game scenario
public partial class LoopHandler : MonoBehaviour
{	
	//adjust UI to current screen
	private void AdjustUIToCurrentScreen()
	{
		// Height over width, so a landscape 720x480 screen gives 0.6667 and a 1280x720 screen
		// gives 0.5625.
		float ratio 		= yHeight/xWidth;
		// Normalised so that a 3:2 landscape ratio (2/3) gives exactly 1; other shapes scale the
		// layout up or down from that baseline.
		float tabletOffset	= ratio/0.6666667f;
		float arOffset		= 1;
		
		// Per-aspect trim factor; a ratio matching none of the listed constants keeps the default
		// of 1.
		if(deviceScreenAR == SCREEN_AR_3_2)
			arOffset 		= 1f;
		else if(deviceScreenAR == SCREEN_AR_4_3)
			arOffset		= 0.9f;
		else if(deviceScreenAR == SCREEN_AR_16_10)
			arOffset		= 0.97f;
		else if(deviceScreenAR == SCREEN_AR_5_3)
			arOffset		= 0.95f;
		else if(deviceScreenAR == SCREEN_AR_5_3_B)
			arOffset		= 0.945f;
		else if(deviceScreenAR == SCREEN_AR_16_9)
			arOffset		= 0.935f;
		else if(deviceScreenAR == SCREEN_AR_9_5)
			arOffset		= 0.93f;
		
		// Worked example for 16:9 at 1280x720: 0.5625 / 0.6667 = 0.84375, times 0.935 gives about
		// 0.789. For 4:3 at 1024x768: 0.75 / 0.6667 = 1.125, times 0.9 gives about 1.0125.
		tabletOffset		*= arOffset;
		
		//game title mesh renderer
		eGameTitleRenderer.transform.localScale				= new Vector3(13.0f*tabletOffset, 6.5f*tabletOffset, 6.5f*tabletOffset);
		//background static mesh renderer
		if(deviceScreenAR != SCREEN_AR_4_3)
		{
			// The background is only ever enlarged, never shrunk below its base scale of 23. With
			// the 16:9 factor of about 0.789, 23 * 0.789 is about 18.1, so it stays at 23.
			if(23 * tabletOffset >= 23)
				bgStaticRenderer.transform.localScale				= new Vector3(23 * tabletOffset, 23 * tabletOffset, 23 * tabletOffset);
			else
				bgStaticRenderer.transform.localScale				= new Vector3(23, 23, 23);
		}
		else
		{
			// Same floor as above, but 4:3 screens use a larger base scale of 26.
			if(26 * tabletOffset >= 26)
				bgStaticRenderer.transform.localScale				= new Vector3(26 * tabletOffset, 26 * tabletOffset, 26 * tabletOffset);
			else
				bgStaticRenderer.transform.localScale				= new Vector3(26, 26, 26);
		}
		
		// Android and the editor share one menu arrangement with four buttons, including quit;
		// only x is scaled by tabletOffset, so y rows stay fixed.
		if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_EDITOR)
		{
			// Credits and more-games sit mirrored at -0.07 and +0.07 on the bottom row; social and
			// quit sit mirrored one row higher.
			buttonCreditsRenderer.transform.localPosition			= new Vector3(-0.07f*tabletOffset, -0.235f, 0);
			buttonMoreGamesRenderer.transform.localPosition			= new Vector3(0.07f*tabletOffset, -0.235f, 0);
			buttonSocialGamingRenderer.transform.localPosition		= new Vector3(0.14f*tabletOffset, -0.14f, 0);
			buttonQuitRenderer.transform.localPosition				= new Vector3(-0.14f*tabletOffset, -0.14f, 0);
		}
		else if(devicePlatform == PLATFORM_IOS)
		{
			// iOS has no quit button; credits is centred with more-games and social on either side
			// at the same height.
			buttonCreditsRenderer.transform.localPosition			= new Vector3(0*tabletOffset, -0.235f, 0);
			buttonMoreGamesRenderer.transform.localPosition			= new Vector3(-0.13f*tabletOffset, -0.235f, 0);
			buttonSocialGamingRenderer.transform.localPosition		= new Vector3(0.13f*tabletOffset, -0.235f, 0);
		}
		else if(devicePlatform == PLATFORM_WINDOWS)
		{
			// Windows shows quit in place of the social button, using the same three-slot row as
			// iOS.
			buttonCreditsRenderer.transform.localPosition			= new Vector3(0*tabletOffset, -0.235f, 0);
			buttonMoreGamesRenderer.transform.localPosition			= new Vector3(-0.13f*tabletOffset, -0.235f, 0);
			buttonQuitRenderer.transform.localPosition				= new Vector3(0.13f*tabletOffset, -0.235f, 0);
		}
		//clear data play button mesh renderer
		buttonClearDataRenderer.transform.localPosition				= new Vector3(0*tabletOffset, 0, 0);
		//how to play on mesh renderer
		buttonHowToOnRenderer.transform.localPosition				= new Vector3(0*tabletOffset, -0.115f, 0);
		//toggle music mesh renderer
		//toggle sound mesh renderer
		
		buttonMusicOnRenderer.transform.localPosition				= new Vector3(-0.117f*tabletOffset, -0.0575f, 0);
		buttonSoundOnRenderer.transform.localPosition				= new Vector3(0.117f*tabletOffset, -0.0575f, 0);
		
		//back01 button mesh renderer
		buttonBack01Renderer.transform.localPosition				= new Vector3(0.12f*tabletOffset, -0.23f, 0);
		//back02 button mesh renderer
		buttonBack02Renderer.transform.localPosition				= new Vector3(0.12f*tabletOffset, -0.23f, 0);
		//back03 button mesh renderer
		buttonBack03Renderer.transform.localPosition				= new Vector3(0.14f*tabletOffset, -0.23f, 0);
		buttonBack04Renderer.transform.localPosition				= new Vector3(0.12f*tabletOffset, -0.23f, 0);
		//remove ads button mesh renderer
		buttonRemoveAdsRenderer.transform.localPosition				= new Vector3(-0.12f*tabletOffset, -0.22f, 0);
		//buy coins button mesh renderer
		buttonBuyCoinsRenderer.transform.localPosition				= new Vector3(-0.14f*tabletOffset, -0.23f, 0);
		
		//beginner run mesh renderer
			buttonRunBeginnerRenderer.transform.localScale				= new Vector3(14.0f*tabletOffset, 3.5f*tabletOffset, 3.5f*tabletOffset);
		//advanced run mesh renderer
			buttonRunAdvancedRenderer.transform.localScale				= new Vector3(14.0f*tabletOffset, 3.5f*tabletOffset, 3.5f*tabletOffset);
		//shop mesh renderer
			buttonShopRenderer.transform.localScale						= new Vector3(14.0f*tabletOffset, 3.5f*tabletOffset, 3.5f*tabletOffset);
		//free coins mesh renderer
			buttonFreeCoinsRenderer.transform.localScale				= new Vector3(14.0f*tabletOffset, 3.5f*tabletOffset, 3.5f*tabletOffset);
		
		// Credits texts get a uniform scale so they grow and shrink with the layout; their
		// positions are left alone here.
		textSpecialThanks.transform.localScale						= new Vector3(1*tabletOffset, 1*tabletOffset, 1*tabletOffset);
		textThankYou_1.transform.localScale							= new Vector3(1*tabletOffset, 1*tabletOffset, 1*tabletOffset);
		textThankYou_2.transform.localScale							= new Vector3(1*tabletOffset, 1*tabletOffset, 1*tabletOffset);
		textThankYou_3.transform.localScale							= new Vector3(1*tabletOffset, 1*tabletOffset, 1*tabletOffset);
		textThankYou_4.transform.localScale							= new Vector3(1*tabletOffset, 1*tabletOffset, 1*tabletOffset);
		
		// The credit lines share one x and step down in y, forming a left-aligned column that
		// moves horizontally with tabletOffset.
		textDevelopedBy.transform.localPosition						= new Vector3(-0.185f*tabletOffset, -0.19f, 0);
		textDevelopedBy_LANBEVIA.gameObject.transform.localPosition		= new Vector3(-0.185f*tabletOffset, -0.218f, 0);
		textDevelopedBy_LANBEVIAWeb.transform.localPosition				= new Vector3(-0.185f*tabletOffset, -0.24f, 0);
		textGameVersion.transform.localPosition						= new Vector3(-0.185f*tabletOffset, -0.268f, 0);
		
		//mission screen
			missionScreenTransform.localScale							= new Vector3(1*tabletOffset, 1*tabletOffset, 1*tabletOffset);
		//mission msg
			missionMsgTransform.localScale								= new Vector3(1*tabletOffset, 1*tabletOffset, 1*tabletOffset);
		
		//in game coins mesh renderer
		if(devicePlatform == PLATFORM_WINDOWS && Input.touchSupported == false)
			eCoinInGameRenderer.transform.localPosition					= new Vector3(-0.3f*tabletOffset, 0.006f, 0);
		else
			eCoinInGameRenderer.transform.localPosition					= new Vector3(-0.12f*tabletOffset, 0.006f, 0);
		
		//current weapon game mode mesh renderer
		if(devicePlatform == PLATFORM_WINDOWS && Input.touchSupported == false)
			eCurrentWpnRenderer.transform.localPosition					= new Vector3(-0.3f*tabletOffset, -0.05f, 0);
		else
			eCurrentWpnRenderer.transform.localPosition					= new Vector3(-0.12f*tabletOffset, -0.05f, 0);
		
		//menu01 button mesh renderer
		buttonMenu01Renderer.transform.localPosition				= new Vector3(0.1f*tabletOffset, -0.15f, 0);
		//menu02 button mesh renderer
		buttonMenu02Renderer.transform.localPosition				= new Vector3(0.13f*tabletOffset, -0.15f, 0);
		
		//resume01 button mesh renderer
		buttonResume01Renderer.transform.localPosition				= new Vector3(-0.1f*tabletOffset, -0.15f, 0);
		//resume02 button mesh renderer
		buttonResume02Renderer.transform.localPosition				= new Vector3(-0.13f*tabletOffset, -0.175f, 0);
		//resume03 button mesh renderer
		buttonResume03Renderer.transform.localPosition				= new Vector3(-0.13f*tabletOffset, -0.175f, 0);
		//retry button mesh renderer
		buttonRetryRenderer.transform.localPosition					= new Vector3(-0.13f*tabletOffset, -0.15f, 0);
		
		//shop02 button mesh renderer
		buttonShop02Renderer.transform.localPosition				= new Vector3(0, -0.15f, 0);
		
		//pause button mesh renderer
		if(devicePlatform == PLATFORM_WINDOWS && Input.touchSupported == false)
			buttonPauseRenderer.transform.localPosition					= new Vector3(0.34f*tabletOffset, 0.26f, 0);
		else
			buttonPauseRenderer.transform.localPosition					= new Vector3(0.17f*tabletOffset, 0.265f, 0);
		
		//life up in game mesh renderer
		buttonLifeUpInGameRenderer.transform.localPosition			= new Vector3(0*tabletOffset, 0.24f, 0);
		//invincibility in game mesh renderer
		buttonInvincibilityInGameRenderer.transform.localPosition	= new Vector3(0*tabletOffset, 0.26f, 0);
		//megabomb in game mesh renderer
		if(devicePlatform == PLATFORM_WINDOWS && Input.touchSupported == false)
			buttonMegabombInGameRenderer.transform.localPosition		= new Vector3(0.3f*tabletOffset, 0.24f, 0);
		else
			buttonMegabombInGameRenderer.transform.localPosition		= new Vector3(0.15f*tabletOffset, 0.26f, 0);
		
		//action jump button mesh renderer
		if(devicePlatform == PLATFORM_WINDOWS && Input.touchSupported == false)
			buttonActionJumpRenderer.transform.localPosition			= new Vector3(-0.3f*tabletOffset, -0.2f, 0);
		else
			buttonActionJumpRenderer.transform.localPosition			= new Vector3(-0.15f*tabletOffset, -0.2f, 0);
		//action shoot button mesh renderer
		if(devicePlatform == PLATFORM_WINDOWS && Input.touchSupported == false)
			buttonActionShootRenderer.transform.localPosition			= new Vector3(-0.3f*tabletOffset, -0.115f, 0);
		else
			buttonActionShootRenderer.transform.localPosition			= new Vector3(-0.15f*tabletOffset, -0.115f, 0);
		//action move left button mesh renderer
		buttonActionMoveLeftRenderer.transform.localPosition			= new Vector3(0.15f*tabletOffset, -0.2f, 0);
		//action move right button mesh renderer
		buttonActionMoveRightRenderer.transform.localPosition		= new Vector3(0.025f*tabletOffset, -0.2f, 0);
		
		//play score mesh renderer
		if(devicePlatform == PLATFORM_WINDOWS && Input.touchSupported == false)
			textPlayScore.transform.localPosition					= new Vector3(-0.35f*tabletOffset, 0.26f, 0);
		else
			textPlayScore.transform.localPosition					= new Vector3(-0.18f*tabletOffset, 0.265f, 0);
		
		//enemy count mesh renderer
		textEnemyCount.transform.localPosition						= new Vector3(0*tabletOffset, -0.018f, 0);
		
		//shoot left mesh renderer
		if(devicePlatform == PLATFORM_WINDOWS && Input.touchSupported == false)
			textShootLeft.transform.localPosition					= new Vector3(-0.318f*tabletOffset, -0.055f, 0);
		else
			textShootLeft.transform.localPosition					= new Vector3(-0.138f*tabletOffset, -0.055f, 0);
		
		//playtime msg mesh renderer
		textPlaytimeMsg.transform.localPosition						= new Vector3(0*tabletOffset, -0.035f, 0);
		
		//playtime score mesh renderer
		textPlaytimeScore.transform.localPosition					= new Vector3(0*tabletOffset, -0.075f, 0);
		
		//coins count mesh renderer
		if(devicePlatform == PLATFORM_WINDOWS && Input.touchSupported == false)
			textCoinsCount.transform.localPosition					= new Vector3(-0.318f*tabletOffset, 0.006f, 0);
		else
			textCoinsCount.transform.localPosition					= new Vector3(-0.138f*tabletOffset, 0.006f, 0);
		
		//life up msg mesh renderer
		textLifeUpMsg.transform.localPosition						= new Vector3(0*tabletOffset, 0.22f, 0);
		
		//life up count renderer
		textLifeUpCount.transform.localPosition						= new Vector3(-0.06f*tabletOffset, 0.24f, 0);
		
		//invincibility count renderer
		textInvincibilityCount.transform.localPosition				= new Vector3(0*tabletOffset, 0.255f, 0);
		
		//megabomb count renderer
		if(devicePlatform == PLATFORM_WINDOWS && Input.touchSupported == false)
			textMegabombCount.transform.localPosition				= new Vector3(0.3f*tabletOffset, 0.205f, 0);
		else
			textMegabombCount.transform.localPosition				= new Vector3(0.15f*tabletOffset, 0.205f, 0);

		// The remove-ads and buy-coins scales are stored as they stand after layout, so other code
		// can return to them.
		defaultRemoveAdsButtonScale									= buttonRemoveAdsRenderer.transform.localScale;
		defaultBuyCoinsButtonScale									= buttonBuyCoinsRenderer.transform.localScale;
		
		// BALOON_BTN_MAX_SCALE is multiplied in place, so each call compounds the factor; on
		// shapes other than 3:2 and 4:3 only half the offset is applied.
		if(deviceScreenAR == SCREEN_AR_3_2 || deviceScreenAR == SCREEN_AR_4_3)
			BALOON_BTN_MAX_SCALE	*= tabletOffset;
		else
			BALOON_BTN_MAX_SCALE	*= tabletOffset*0.5f;	
		
		// On the wider screen shapes these two buttons move slightly left; the new x is computed
		// from the position set earlier in this method, so that assignment must come first.
		if(deviceScreenAR != SCREEN_AR_3_2 && deviceScreenAR != SCREEN_AR_4_3)
		{
			buttonRemoveAdsRenderer.transform.localPosition				= new Vector3(((buttonRemoveAdsRenderer.transform.localPosition.x) - (0.004f*tabletOffset)), buttonRemoveAdsRenderer.transform.localPosition.y, buttonRemoveAdsRenderer.transform.localPosition.z);
			buttonBuyCoinsRenderer.transform.localPosition				= new Vector3(((buttonBuyCoinsRenderer.transform.localPosition.x) - (0.004f*tabletOffset)), buttonBuyCoinsRenderer.transform.localPosition.y, buttonBuyCoinsRenderer.transform.localPosition.z);
		}
		
		// Tablets get smaller, shifted movement and action controls; diffX moves the move-left
		// button and diffY moves the move-right button, both along x.
		if(isTablet)
		{
			float diffX = 0;
			float diffY = 0;
			
			// For 4:3 both move buttons shift right (0.02 and 0.06); for 16:9 and 9:5 move-left
			// shifts left by 0.03.
			if(deviceScreenAR == SCREEN_AR_4_3)
			{
				diffX	= 0.02f;
				diffY	= 0.06f;
			}
			else if(deviceScreenAR == SCREEN_AR_3_2)
			{
				diffX	= 0;
				diffY	= 0.03f;
			}
			else if(deviceScreenAR == SCREEN_AR_16_9 || deviceScreenAR == SCREEN_AR_9_5)
			{
				diffX	= -0.03f;
				diffY	= 0.01f;
			}
			else
			{
				// Any other aspect ratio, including 16:10 and both 5:3 variants, takes this
				// default shift.
				diffX	= 0.01f;
				diffY	= 0.06f;	
			}
			
			// Scales are multiplied rather than set, so running this block twice would shrink the
			// controls to 0.81 of their size.
			buttonActionShootRenderer.transform.localScale				= buttonActionShootRenderer.transform.localScale * 0.9f;
			buttonActionJumpRenderer.transform.localScale				= buttonActionJumpRenderer.transform.localScale * 0.9f;
			buttonActionMoveLeftRenderer.transform.localScale			= buttonActionMoveLeftRenderer.transform.localScale * 0.9f;
			buttonActionMoveRightRenderer.transform.localScale			= buttonActionMoveRightRenderer.transform.localScale * 0.9f;
			
			// Only x changes; y and z are copied from the current position so the row set above is
			// kept.
			buttonActionMoveLeftRenderer.transform.localPosition		= new Vector3(((buttonActionMoveLeftRenderer.transform.localPosition.x) + diffX), buttonActionMoveLeftRenderer.transform.localPosition.y, buttonActionMoveLeftRenderer.transform.localPosition.z);
			buttonActionMoveRightRenderer.transform.localPosition		= new Vector3(((buttonActionMoveRightRenderer.transform.localPosition.x) + diffY), buttonActionMoveRightRenderer.transform.localPosition.y, buttonActionMoveRightRenderer.transform.localPosition.z);
			
			((BoxCollider)buttonActionMoveLeftRenderer.GetComponent(typeof(BoxCollider))).size	= new Vector3(((BoxCollider)buttonActionMoveLeftRenderer.GetComponent(typeof(BoxCollider))).size.x ,
																							   ((BoxCollider)buttonActionMoveLeftRenderer.GetComponent(typeof(BoxCollider))).size.y - 0.01f,
																							   ((BoxCollider)buttonActionMoveLeftRenderer.GetComponent(typeof(BoxCollider))).size.z);
			((BoxCollider)buttonActionMoveRightRenderer.GetComponent(typeof(BoxCollider))).size	= new Vector3(((BoxCollider)buttonActionMoveRightRenderer.GetComponent(typeof(BoxCollider))).size.x ,
																							   ((BoxCollider)buttonActionMoveRightRenderer.GetComponent(typeof(BoxCollider))).size.y - 0.01f,
																							   ((BoxCollider)buttonActionMoveRightRenderer.GetComponent(typeof(BoxCollider))).size.z);
		}
		
		// Reading MeshFilter.mesh gives this renderer its own mesh instance, so the vertex edit
		// below does not alter the shared asset.
		Mesh tmpMesh		= energyBarForegroundMeshFilter.mesh;
          	Vector3[] tmpVerts	= tmpMesh.vertices;	
		
		//Vertices			
          for(int i = 0; i < tmpVerts.Length; i++)
		{	
			// Every vertex is raised by the same amount, shifting the whole energy bar foreground
			// up; repeated calls add the shift again.
			tmpVerts[i].y = tmpVerts[i].y + 0.0113f;
		} 
          
		// The vertex array is a copy, so writing it back is what applies the change to the mesh.
		tmpMesh.vertices		= tmpVerts;
	}
	
	//show banner ad
	IEnumerator ShowBannerAd(bool show, float waitTime)
	{
		// A zero or negative wait acts at once; a positive one delays and may be cancelled.
		if(waitTime > 0)
		{
			// The state is captured before waiting; if the game has moved to another main state by
			// the time the wait ends, the coroutine stops without touching the banner.
			int currentMainState = loopMainState;
			yield return new WaitForSeconds(waitTime);
			//check if this function was called from another scene
			if(currentMainState != loopMainState)
				yield break;
		}
		// Hiding only calls the plugin when a banner exists; hideBanner(true) hides it without
		// destroying it.
		if(show == false)
		{
			if(devicePlatform == PLATFORM_ANDROID && isBannerCreated == true)
				AdMobAndroid.hideBanner(true);
			else if(devicePlatform == PLATFORM_IOS && isBannerCreated == true)
			{
			}
			else if(devicePlatform == PLATFORM_WINDOWS && isBannerCreated == true)
			{
			}
		}
		else
		{
			// Without network reachability a show request does nothing and isBannerCreated stays
			// unchanged, so a later call can still create the banner.
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{
				if(devicePlatform == PLATFORM_ANDROID)
				{
					if(isBannerCreated == false)
					{
						// The flag is set before the create call, so a later show request unhides
						// this banner instead of creating a second one.
						isBannerCreated = true;
						// Phones get a 320x50 banner and tablets the larger leaderboard size, both
						// anchored bottom centre.
						if(isTablet == false)
							AdMobAndroid.createBanner(ADMOB_BANNER_ID_ANDROID, AdMobAndroidAd.banner320x50, AdMobAdPlacement.BottomCenter);
						else
							AdMobAndroid.createBanner(ADMOB_BANNER_ID_ANDROID, AdMobAndroidAd.iabLeaderboard, AdMobAdPlacement.BottomCenter);
					}
					else if(isBannerCreated == true)
						AdMobAndroid.hideBanner(false);
				}
				else if(devicePlatform == PLATFORM_IOS)
				{
					if(isBannerCreated == false)
					{
					}
					else if(isBannerCreated == true)
					{
					}
				}
				else if(devicePlatform == PLATFORM_WINDOWS)
				{
				}
			}
		}
	}
	
	//precache an interstitial ad
	private void PreCacheInterstitialAd()
	{
		// Caching is skipped entirely when the device has no network reachability.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(devicePlatform == PLATFORM_ANDROID)
			{
				// Each network is asked to load only if it has nothing ready, so repeated calls do
				// not queue duplicate requests.
				if(AdMobAndroid.isInterstitalReady() == false)
					AdMobAndroid.requestInterstital(ADMOB_INTERSTITIAL_ID_ANDROID);
			
				// Chartboost uses the location name "Default" here; ShowAnInterstitialAd checks
				// and shows that same location.
				if(ChartboostAndroid.hasCachedInterstitial("Default") == false)
					ChartboostAndroid.cacheInterstitial("Default");
			}
			else if(devicePlatform == PLATFORM_IOS)
			{
			}
			else if(devicePlatform == PLATFORM_WINDOWS)
			{
			}
		}
	}
	
	//show an interstitial ad
	private void ShowAnInterstitialAd()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			// interstitialTimer must reach INTERSTITIAL_TTL before any ad is tried, which spaces
			// ads apart.
			if(interstitialTimer >= INTERSTITIAL_TTL)
			{
				bool isAdShown			= false;
				if(devicePlatform == PLATFORM_ANDROID)
				{
					// Random.Range with integers excludes the upper bound, so it returns 1 to 100;
					// values 1 to 50 pick AdMob first, an even split.
					if(UnityEngine.Random.Range(1, 101) <= 50)
					{
						// Each branch falls back to the other network when its first choice has
						// nothing loaded, so an ad shows if either is ready.
						if(AdMobAndroid.isInterstitalReady())
						{
							AdMobAndroid.displayInterstital();
							isAdShown	= true;
						}
						else if(ChartboostAndroid.hasCachedInterstitial("Default"))
						{
							ChartboostAndroid.showInterstitial("Default");
							isAdShown	= true;
						}
					}
					else
					{
						// Chartboost-first branch, mirroring the one above with the order swapped.
						if(ChartboostAndroid.hasCachedInterstitial("Default"))
						{
							ChartboostAndroid.showInterstitial("Default");
							isAdShown	= true;
						}
						else if(AdMobAndroid.isInterstitalReady())
						{
							AdMobAndroid.displayInterstital();
							isAdShown	= true;
						}
					}
				}
				else if(devicePlatform == PLATFORM_IOS)
				{
				}
				else if(devicePlatform == PLATFORM_WINDOWS)
				{
				}
				// The timer resets only when an ad was actually shown; if neither network was
				// ready, the next call tries again without waiting another full interval.
				if(isAdShown)
					interstitialTimer = 0;
			}
		}
	}
	
	//anti piracy check
	private void AntiPiracyCheck()
	{
	}
	
	//called when the app purchases an item
	private void CompletePurchase(string productId)
        {
            // The coin balance is reloaded from PlayerPrefs before adding, so the stored value,
            // not the in-memory field, is the base; purchasedCoinsAmount is not reloaded and adds
            // to its current field value.
            availableCoins = PlayerPrefs.GetInt("availableCoins", 0);
            // check if the product sku is the same
            if (productId == PURCHASE_ID_01)
            {
                // Worked example: a stored balance of 1200 with PURCHASE_ID_02 becomes 1200 +
                // 15000 = 16200, and the purchased total also grows by 15000.
                availableCoins = availableCoins + 5000;
                purchasedCoinsAmount = purchasedCoinsAmount + 5000;
            }
            else if (productId == PURCHASE_ID_02)
            {
                availableCoins = availableCoins + 15000;
                purchasedCoinsAmount = purchasedCoinsAmount + 15000;
            }
            else if (productId == PURCHASE_ID_03)
            {
                availableCoins = availableCoins + 50000;
                purchasedCoinsAmount = purchasedCoinsAmount + 50000;
            }
            else if (productId == PURCHASE_ID_04)
            {
                availableCoins = availableCoins + 100000;
                purchasedCoinsAmount = purchasedCoinsAmount + 100000;
            }
            else if (productId == PURCHASE_ID_05)
            {
                availableCoins = availableCoins + 250000;
                purchasedCoinsAmount = purchasedCoinsAmount + 250000;
            }

            // Both values are written and saved even when productId matches none of the five ids,
            // in which case the balance is rewritten unchanged.
            PlayerPrefs.SetInt("availableCoins", availableCoins);
            PlayerPrefs.SetInt("purchasedCoinsAmount", purchasedCoinsAmount);
            PlayerPrefs.Save();
        }
	
	//called when the app removes ads
	private void RemoveAds()
	{
		// Ad removal is applied only on Android and in the editor; other platforms leave
		// adsRemoved unchanged.
		if(devicePlatform == PLATFORM_ANDROID)
		{
			// The in-memory flag and the PlayerPrefs key are set together, and Save writes the key
			// to storage straight away.
			adsRemoved							= true;
			PlayerPrefs.SetInt("braveknight_content_1_no.ads", 1);
			PlayerPrefs.Save();
			
			// The banner is destroyed rather than hidden, and isBannerCreated is cleared to match,
			// so no code sees a banner that no longer exists.
			if(isBannerCreated)
			{
				isBannerCreated					= false;
				AdMobAndroid.destroyBanner();
			}
			
			// The remove-ads button is hidden only when the game is in STAGE_STATE; in other
			// states it is left as it is.
			if(loopMainState == STAGE_STATE)
				buttonRemoveAdsRenderer.gameObject.SetActive(false);
		}
		else if(devicePlatform == PLATFORM_IOS)
		{
		}
		else if(devicePlatform == PLATFORM_WINDOWS)
		{
		}
		else if(devicePlatform == PLATFORM_EDITOR)
		{
			// The editor branch repeats the Android steps except for the banner, since no AdMob
			// banner is created there.
			adsRemoved							= true;
			PlayerPrefs.SetInt("braveknight_content_1_no.ads", 1);
			PlayerPrefs.Save();
			
			if(loopMainState == STAGE_STATE)
				buttonRemoveAdsRenderer.gameObject.SetActive(false);
		}
	}
}
