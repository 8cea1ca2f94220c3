/*
 * Sets up the game controller when the scene loads. Awake first caches Transform, Collider and
 * handler-script references from the renderer and text fields assigned in the scene. It then
 * reduces the screen size to a landscape width and height, snaps the aspect ratio to a fixed set
 * of constants and derives a uniform UI scale. From the detected platform it sets screen sleep, a
 * graphics quality level, a tablet flag and the social, ad and billing sessions. Only after that
 * does it run user-data setup, UI layout and activation, camera placement and the gamepad check.
 * Start, which Unity calls after Awake, finishes the Android ad setup.
 */
using UnityEngine;

public partial class LoopHandler:MonoBehaviour {

/*    CLASS FUNCTIONS  */
	public virtual void Awake() {
	
		/* PRIMARY INITIALIZATION SECTION */   
		// Get render component references
		eGameTitleTransform = eGameTitleRenderer.GetComponent<Transform>();
		
		// Every renderer and text field read in Awake must be assigned in the scene, or the first
		// unassigned one throws a NullReferenceException and stops the rest of Awake.
		buttonRemoveAdsTransform = buttonRemoveAdsRenderer.GetComponent<Transform>();
		
		buttonBuyCoinsTransform = buttonBuyCoinsRenderer.GetComponent<Transform>();
		
		// Each collider is looked up on the same GameObject as its renderer. Unity's GetComponent
		// returns null if that object has no Collider, so a button without one gets a null
		// reference here.
		buttonStartCollider = buttonStartRenderer.GetComponent<Collider>();
		
		buttonMoreGamesCollider = buttonMoreGamesRenderer.GetComponent<Collider>();
		buttonSocialGamingCollider = buttonSocialGamingRenderer.GetComponent<Collider>();
		buttonCreditsCollider = buttonCreditsRenderer.GetComponent<Collider>();
		buttonQuitCollider = buttonQuitRenderer.GetComponent<Collider>();
		
		buttonClearDataCollider = buttonClearDataRenderer.GetComponent<Collider>();
		buttonHowToOnCollider = buttonHowToOnRenderer.GetComponent<Collider>();
		buttonMusicOnCollider = buttonMusicOnRenderer.GetComponent<Collider>();
		buttonSoundOnCollider = buttonSoundOnRenderer.GetComponent<Collider>();
		
		buttonBack01Collider = buttonBack01Renderer.GetComponent<Collider>();
		buttonBack02Collider = buttonBack02Renderer.GetComponent<Collider>();
		buttonBack03Collider = buttonBack03Renderer.GetComponent<Collider>();
		buttonBack04Collider = buttonBack04Renderer.GetComponent<Collider>();
		buttonMenu01Collider = buttonMenu01Renderer.GetComponent<Collider>();
		buttonMenu02Collider = buttonMenu02Renderer.GetComponent<Collider>();
		buttonResume01Collider = buttonResume01Renderer.GetComponent<Collider>();
		buttonResume02Collider = buttonResume02Renderer.GetComponent<Collider>();
		buttonResume03Collider = buttonResume03Renderer.GetComponent<Collider>();
		buttonRetryCollider = buttonRetryRenderer.GetComponent<Collider>();
		buttonPauseCollider = buttonPauseRenderer.GetComponent<Collider>();
		buttonRunBeginnerCollider = buttonRunBeginnerRenderer.GetComponent<Collider>();
		buttonRunAdvancedCollider = buttonRunAdvancedRenderer.GetComponent<Collider>();
		buttonShopCollider = buttonShopRenderer.GetComponent<Collider>();
		buttonShop02Collider = buttonShop02Renderer.GetComponent<Collider>();
		buttonFreeCoinsCollider = buttonFreeCoinsRenderer.GetComponent<Collider>();
		buttonRemoveAdsCollider = buttonRemoveAdsRenderer.GetComponent<Collider>();
		buttonBuyCoinsCollider = buttonBuyCoinsRenderer.GetComponent<Collider>();
		buttonShopExtenderCollider = buttonShopExtenderRenderer.GetComponent<Collider>();
		buttonItemPurchase01Collider = buttonItemPurchase01Renderer.GetComponent<Collider>();
		buttonItemPurchase02Collider = buttonItemPurchase02Renderer.GetComponent<Collider>();
		buttonItemPurchase03Collider = buttonItemPurchase03Renderer.GetComponent<Collider>();
		buttonItemPurchase04Collider = buttonItemPurchase04Renderer.GetComponent<Collider>();
		buttonItemPurchase05Collider = buttonItemPurchase05Renderer.GetComponent<Collider>();
		buttonItemPurchase06Collider = buttonItemPurchase06Renderer.GetComponent<Collider>();
		buttonItemPurchase07Collider = buttonItemPurchase07Renderer.GetComponent<Collider>();
		buttonItemPurchase08Collider = buttonItemPurchase08Renderer.GetComponent<Collider>();
		buttonItemPurchase09Collider = buttonItemPurchase09Renderer.GetComponent<Collider>();
		buttonItemPurchase10Collider = buttonItemPurchase10Renderer.GetComponent<Collider>();
		buttonItemPurchase11Collider = buttonItemPurchase11Renderer.GetComponent<Collider>();
		buttonCoinsPurchase01Collider = buttonCoinsPurchase01Renderer.GetComponent<Collider>();
		buttonCoinsPurchase02Collider = buttonCoinsPurchase02Renderer.GetComponent<Collider>();
		buttonCoinsPurchase03Collider = buttonCoinsPurchase03Renderer.GetComponent<Collider>();
		buttonCoinsPurchase04Collider = buttonCoinsPurchase04Renderer.GetComponent<Collider>();
		buttonCoinsPurchase05Collider = buttonCoinsPurchase05Renderer.GetComponent<Collider>();
		buttonActionJumpCollider = buttonActionJumpRenderer.GetComponent<Collider>();
		buttonActionShootCollider = buttonActionShootRenderer.GetComponent<Collider>();

		buttonLifeUpInGameCollider = buttonLifeUpInGameRenderer.GetComponent<Collider>();
		buttonInvincibilityInGameCollider = buttonInvincibilityInGameRenderer.GetComponent<Collider>();
		buttonMegabombInGameCollider = buttonMegabombInGameRenderer.GetComponent<Collider>();
		buttonActionMoveLeftCollider = buttonActionMoveLeftRenderer.GetComponent<Collider>();
		buttonActionMoveRightCollider = buttonActionMoveRightRenderer.GetComponent<Collider>();
		
		// Get components scripts
		buttonStartScript = buttonStartRenderer.GetComponent<ButtonStandardHandler>();
		// These three lookups go through the colliders cached above rather than the renderers.
		// Component.GetComponent searches the same GameObject either way, so the result is the
		// same, but these lines must stay after the collider assignments.
		buttonMoreGamesScript = buttonMoreGamesCollider.GetComponent<ButtonStandardHandler>();
		buttonSocialGamingScript = buttonSocialGamingCollider.GetComponent<ButtonStandardHandler>();
		buttonCreditsScript = buttonCreditsCollider.GetComponent<ButtonStandardHandler>();
		buttonQuitScript = buttonQuitRenderer.GetComponent<ButtonStandardHandler>();
		
		buttonClearDataScript = buttonClearDataRenderer.GetComponent<ButtonStandardHandler>();
		buttonHowToOnScript = buttonHowToOnRenderer.GetComponent<ButtonStandardHandler>();
		buttonMusicOnScript = buttonMusicOnRenderer.GetComponent<ButtonStandardHandler>();
		buttonSoundOnScript = buttonSoundOnRenderer.GetComponent<ButtonStandardHandler>();
		
		buttonBack01Script = buttonBack01Renderer.GetComponent<ButtonStandardHandler>();
		buttonBack02Script = buttonBack02Renderer.GetComponent<ButtonStandardHandler>();
		buttonBack03Script = buttonBack03Renderer.GetComponent<ButtonStandardHandler>();
		buttonBack04Script = buttonBack04Renderer.GetComponent<ButtonStandardHandler>();
		buttonMenu01Script = buttonMenu01Renderer.GetComponent<ButtonStandardHandler>();
		buttonMenu02Script = buttonMenu02Renderer.GetComponent<ButtonStandardHandler>();
		buttonResume01Script = buttonResume01Renderer.GetComponent<ButtonStandardHandler>();
		buttonResume02Script = buttonResume02Renderer.GetComponent<ButtonStandardHandler>();
		buttonResume03Script = buttonResume03Renderer.GetComponent<ButtonStandardHandler>();
		buttonRetryScript = buttonRetryRenderer.GetComponent<ButtonStandardHandler>();
		buttonPauseScript = buttonPauseRenderer.GetComponent<ButtonStandardHandler>();
		buttonRunBeginnerScript = buttonRunBeginnerRenderer.GetComponent<ButtonStandardHandler>();
		buttonRunAdvancedScript = buttonRunAdvancedRenderer.GetComponent<ButtonStandardHandler>();
		buttonShopScript = buttonShopRenderer.GetComponent<ButtonStandardHandler>();
		buttonShop02Script = buttonShop02Renderer.GetComponent<ButtonStandardHandler>();
		buttonFreeCoinsScript = buttonFreeCoinsRenderer.GetComponent<ButtonStandardHandler>();
		buttonRemoveAdsScript = buttonRemoveAdsRenderer.GetComponent<ButtonStandardHandler>();
		buttonBuyCoinsScript = buttonBuyCoinsRenderer.GetComponent<ButtonStandardHandler>();
		buttonShopExtenderScript = buttonShopExtenderRenderer.GetComponent<ButtonStandardHandler>();
		buttonItemPurchase01Script = buttonItemPurchase01Renderer.GetComponent<ButtonStandardHandler>();
		buttonItemPurchase02Script = buttonItemPurchase02Renderer.GetComponent<ButtonStandardHandler>();
		buttonItemPurchase03Script = buttonItemPurchase03Renderer.GetComponent<ButtonStandardHandler>();
		buttonItemPurchase04Script = buttonItemPurchase04Renderer.GetComponent<ButtonStandardHandler>();
		buttonItemPurchase05Script = buttonItemPurchase05Renderer.GetComponent<ButtonStandardHandler>();
		buttonItemPurchase06Script = buttonItemPurchase06Renderer.GetComponent<ButtonStandardHandler>();
		buttonItemPurchase07Script = buttonItemPurchase07Renderer.GetComponent<ButtonStandardHandler>();
		buttonItemPurchase08Script = buttonItemPurchase08Renderer.GetComponent<ButtonStandardHandler>();
		buttonItemPurchase09Script = buttonItemPurchase09Renderer.GetComponent<ButtonStandardHandler>();
		buttonItemPurchase10Script = buttonItemPurchase10Renderer.GetComponent<ButtonStandardHandler>();
		buttonItemPurchase11Script = buttonItemPurchase11Renderer.GetComponent<ButtonStandardHandler>();
		buttonCoinsPurchase01Script = buttonCoinsPurchase01Renderer.GetComponent<ButtonStandardHandler>();
		buttonCoinsPurchase02Script = buttonCoinsPurchase02Renderer.GetComponent<ButtonStandardHandler>();
		buttonCoinsPurchase03Script = buttonCoinsPurchase03Renderer.GetComponent<ButtonStandardHandler>();
		buttonCoinsPurchase04Script = buttonCoinsPurchase04Renderer.GetComponent<ButtonStandardHandler>();
		buttonCoinsPurchase05Script = buttonCoinsPurchase05Renderer.GetComponent<ButtonStandardHandler>();
		buttonActionJumpScript = buttonActionJumpRenderer.GetComponent<ButtonStandardHandler>();
		buttonActionShootScript = buttonActionShootRenderer.GetComponent<ButtonStandardHandler>();
		
		// The in-game power-up buttons carry a BounceEffect component instead of
		// ButtonStandardHandler, so their script fields hold that type.
		buttonLifeUpScript = buttonLifeUpInGameRenderer.GetComponent<BounceEffect>();
		buttonInvincibilityScript = buttonInvincibilityInGameRenderer.GetComponent<BounceEffect>();
		buttonMegabombScript = buttonMegabombInGameRenderer.GetComponent<BounceEffect>();	
	
		// Text objects use SimpleTextHandler, except the two floating score texts below, which use
		// ScoreOnScreenHandler.
		textPauseScript = textPause.GetComponent<SimpleTextHandler>();
		textGameOverScript = textGameOver.GetComponent<SimpleTextHandler>();
		textMissionsScript = textMissions.GetComponent<SimpleTextHandler>();
		textEnemyCountScript = textEnemyCount.GetComponent<SimpleTextHandler>();
		textShootLeftScript = textShootLeft.GetComponent<SimpleTextHandler>();
		textPlaytimeMsgScript = textPlaytimeMsg.GetComponent<SimpleTextHandler>();
		textPlaytimeScoreScript = textPlaytimeScore.GetComponent<SimpleTextHandler>();
		textBossMsgScript = textBossMsg.GetComponent<SimpleTextHandler>();
		textBossScoreScript = textBossScore.GetComponent<SimpleTextHandler>();
		textEnemyScoreScript = textEnemyScore.GetComponent<ScoreOnScreenHandler>();
		textGirlScoreScript = textGirlScore.GetComponent<ScoreOnScreenHandler>();
			
		// Assign scene main camera
		mainCamera = Camera.main;
		
		// Camera.main only finds a camera tagged MainCamera. If the scene has none, it is null and
		// this line throws.
		cameraTransform = mainCamera.GetComponent<Transform>();
		
		objectTransform = GetComponent<Transform>();
		
		// Find screen active width and height
		if (Screen.width >= Screen.height) {
			// The larger side is always treated as the width, so the same device gives the same
			// numbers in portrait and landscape. For example, a 1080 by 1920 portrait screen
			// yields xWidth 1920 and yHeight 1080.
			xWidth = Screen.width;
			yHeight = Screen.height;
		} else {
			xWidth = Screen.height;
			yHeight = Screen.width;
		}

		// This logs the raw Screen values, before the swap above, so a portrait device shows its
		// unswapped size.
		print("Screen.width=" + Screen.width + ", Screen.height=" + Screen.height);
		
		// Find device screen aspect ratio
		deviceScreenAR = xWidth / yHeight;
		
		if (deviceScreenAR <= 1.415f) {
			// Standard Device Ratio 4:3
			deviceScreenAR = SCREEN_AR_4_3;
			
		} else if (deviceScreenAR <= 1.550f) {
			// Standard Device Ratio 3:2
			deviceScreenAR = SCREEN_AR_3_2;
		
		} else if (deviceScreenAR <= 1.63f) {
			// Standard iPad Ratio 16:10
			deviceScreenAR = SCREEN_AR_16_10;

		} else if (deviceScreenAR <= 1.68f) {		
			// Standard Device Ratio 5:3
			deviceScreenAR = SCREEN_AR_5_3;
					
		} else if (deviceScreenAR <= 1.735f) {		
			// Standard Device Ratio 5:3B
			deviceScreenAR = SCREEN_AR_5_3_B;		
				
		} else if (deviceScreenAR <= 1.785f) {
			// Standard Device Ratio 16:9
			deviceScreenAR = SCREEN_AR_16_9;

		} else {
			// Standard Device Ratio 9:5
			deviceScreenAR = SCREEN_AR_9_5;		
		}
							
		// Calculate 2D nxAR scale
		scaleFactors = new Vector2((xWidth / 480f), (yHeight / 320f));
		
		// The y factor is overwritten with x, so the scale is uniform and follows the long side
		// only. For example, 1920 by 1080 gives 1920/480 = 4 and 1080/320 = 3.375, and y then
		// becomes 4 as well.
		scaleFactors.y = scaleFactors.x;

		// - Determine which device is using the app
		switch(Application.platform) {		
			// devicePlatform is only written for iOS, Android, the three Windows Store player
			// types and the editor. On any other runtime it keeps whatever value it already had.
			case RuntimePlatform.IPhonePlayer:
				devicePlatform = PLATFORM_IOS;
				break;
			
			case RuntimePlatform.Android: 
				devicePlatform = PLATFORM_ANDROID;
				break;
				
			case RuntimePlatform.WSAPlayerX86:
			case RuntimePlatform.WSAPlayerX64:
			case RuntimePlatform.WSAPlayerARM:
				devicePlatform = PLATFORM_WINDOWS;
				break;
				
			default:
				if (Application.isEditor) {
					devicePlatform = PLATFORM_EDITOR;
				}
				break;
		}
		
		// Android, IOS, Windows
		if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS) {
			// Disable Screen Sleep Mode
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
				
		// Apply device image resolution quality
		if (devicePlatform == PLATFORM_IOS) {
			
			// On iOS, quality follows the core count: 1 core gives 0, 2 give 2, 3 give 3 and 4 or
			// more give 4. Level 1 is never chosen here. A count below 1 matches no branch and
			// leaves gameGfxQuality unchanged.
			if (SystemInfo.processorCount == 1) {
				gameGfxQuality = 0;  // Q.Low
			
			} else if (SystemInfo.processorCount == 2) {
				gameGfxQuality = 2; // Q.High
		
			} else if (SystemInfo.processorCount == 3) {
				gameGfxQuality = 3; // Q.Very High
			
			} else if (SystemInfo.processorCount >= 4) {
				gameGfxQuality = 4; // Q.Ultra	
				
			}
					
		} else if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS) {
			// Determine if Device is Smart Phone or Tablet			
			if (Screen.dpi > 0) {
				// The screen's physical size in inches is pixels divided by dots per inch. For
				// example, 1920 by 1080 at 440 dpi gives about 4.36 by 2.45 inches, and the
				// diagonal below is then about 5.0.
				float mDiagonalHorizontal = xWidth / Screen.dpi;
				float mDiagonalVertical = yHeight / Screen.dpi;
					
				double dDiagonal = Mathf.Sqrt(Mathf.Pow(mDiagonalHorizontal, 2) + Mathf.Pow(mDiagonalVertical, 2));
			
				// Only a diagonal above 6 inches sets isTablet. A smaller screen does not set it
				// back to false here, so it keeps its earlier value.
				if (dDiagonal > 6f) {
					isTablet = true;
				}
			
			} else {
				// Unity's Screen.dpi is 0 when the density cannot be read. In that case the
				// diagonal cannot be computed, and the device is counted as a phone.
				isTablet = false;
			}
			
			// Android and Windows use the same core-count scale as iOS, except that a single core
			// gives 1 instead of 0.
			if (SystemInfo.processorCount == 1) {
				gameGfxQuality = 1; 	// Q.Medium
			
			} else if (SystemInfo.processorCount == 2) {
				gameGfxQuality = 2; 	// Q.High
		
			} else if (SystemInfo.processorCount == 3) {
				gameGfxQuality = 3; 	// Q.Very High
			
			} else if (SystemInfo.processorCount >= 4) {
				gameGfxQuality = 4; 	// Q.Ultra	
				
			}
		}

		// The social service is chosen by platform. Windows, the editor and any other runtime get
		// SocialGaming.NONE.
		if (devicePlatform == PLATFORM_ANDROID) {
			SocialGaming.InitGameSession(SocialGaming.PLAY_GAMES);
		} else if (devicePlatform == PLATFORM_IOS) {
			SocialGaming.InitGameSession(SocialGaming.GAME_CENTER);
		} else {
			SocialGaming.InitGameSession(SocialGaming.NONE);
		}

	// Start Chartboost Session (AD Impressions)
			if (devicePlatform == PLATFORM_ANDROID) {
				
				// Every Android ad and alert event handler is attached before the Chartboost and
				// AppBrain init calls below, so any callback those calls raise already has a
				// listener.
				Prime31.EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClickedEvent;
		
				Prime31.AdMobAndroidManager.interstitialReceivedAdEvent += InterstitialReceivedAdEvent;
				Prime31.AdMobAndroidManager.interstitialFailedToReceiveAdEvent += InterstitialFailedToReceiveAdEvent;
		
				Prime31.ChartboostAndroidManager.didCacheInterstitialEvent += DidCacheInterstitialEvent;
				Prime31.ChartboostAndroidManager.didCacheMoreAppsEvent += DidCacheMoreAppsEvent;
				Prime31.ChartboostAndroidManager.didCacheRewardedVideoEvent += DidCacheRewardedVideoEvent;
				Prime31.ChartboostAndroidManager.didFailToCacheInterstitialEvent += DidFailToCacheInterstitialEvent;
				Prime31.ChartboostAndroidManager.didFailToCacheMoreAppsEvent += DidFailToCacheMoreAppsEvent;
				Prime31.ChartboostAndroidManager.didCompleteRewardedVideoEvent += DidCompleteRewardedVideoEvent;
				Prime31.ChartboostAndroidManager.didFailToLoadRewardedVideoEvent += DidFailToLoadRewardedVideoEvent;
			
				// The third argument is passed as false. This block, together with the matching
				// call in Start, is the only ad-service setup, and it runs only on Android.
				Prime31.ChartboostAndroid.init(CHARTBOOST_APP_ID_ANDROID, CHARTBOOST_APP_SIGN_ANDROID, false);
				AppBrainSdk.AppBrain.Init();
			}
			
				
	// Start Google IAB Session
		string[] tArrPurchase = new string[] {PURCHASE_ID_01, PURCHASE_ID_02, PURCHASE_ID_03, PURCHASE_ID_04, PURCHASE_ID_05};
		
		// Billing handlers are attached before GoogleIAB.init for the same reason as the ad
		// handlers: results that follow init then reach this class.
		if (devicePlatform == PLATFORM_ANDROID) {
			Prime31.GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
			Prime31.GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
			Prime31.GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
			Prime31.GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
			Prime31.GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
			Prime31.GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
			
			// Google billing is started only on Android. On the other platforms none of these
			// purchase events are hooked up in this file.
			Prime31.GoogleIAB.init("YOUR_GOOGLE_IAB_PUBLIC_KEY");
		}

	// Set Systemic Application Parameters
		Application.targetFrameRate = 60;
	
	// Initialize App Variables
		InitUserData();
		
	// Adjust UI to Current Device-
		AdjustUIToCurrentScreen();
	
	// Switch State to GUI State ON (show dialog box)
		ActivateUI();
	
	// Return Main Camera to Main Menu Position
		cameraTransform.position = StageHandler.CAM_MENU_POS;		
		// The camera pose comes from StageHandler's menu constants and uses the cameraTransform
		// cached earlier in Awake. It is set after ActivateUI, so the camera ends Awake at the
		// menu view.
		cameraTransform.eulerAngles = StageHandler.CAM_MENU_ROT;
		
	// Determine if the Game is connecting to the device using an External Gamepad
		if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS || devicePlatform == PLATFORM_EDITOR) {
			// The gamepad check runs as a coroutine with 2.5 passed in. Awake does not wait for it
			// and carries on at once. It is started on Android, Windows and the editor, but not on
			// iOS.
			StartCoroutine(CheckForGamepadConnected(2.5f));
			
			if (isGamepadConnected) print("Gamepad connected: [" + Input.GetJoystickNames()[0] + "]");
			else print ("Gamepad connected: [NONE]");
		}

		byte[][] emRecords = new byte[4096][];
		
		for(int i = 0; i < emRecords.Length; i++) {
			emRecords[i] = new byte[1024];
		}
		emRecords = null;

// - UNLOAD ANY UNUSED CACHED ASSETS
		UnloadUnusedGameAssets();
	}
	
	/// <summary>
	/// Unity calls Start after Awake has run. By then devicePlatform is set and Chartboost has been
	/// initialised, which this call depends on.
	/// </summary>
	public virtual void Start() {
		// Start Chartboost Session (AD Impressions)
		if (devicePlatform == PLATFORM_ANDROID) {

			// This Chartboost setting is applied only on Android, matching the init call in Awake.
			Prime31.ChartboostAndroid.setImpressionsUseActivities(true);
		}
		
	}
}
