/*
 * Holds the game's shared state and its scene references, with no behaviour of its own in this
 * file. Most data is static, so any script can read or change it through the class name without
 * holding a reference to this component: the current screen and its sub-phase, device and screen
 * facts, the audio and how-to settings, shop prices and upgrade levels, counts of consumables, and
 * mission progress. Screens are numbered 0–9 as listed in the comment below, and each one steps
 * through enter, update and exit sub-phases. The public instance fields are references wired in
 * the Inspector. The private ones get no Inspector value and stay null or default until code
 * assigns them.
 */
using UnityEngine;

[System.Serializable]
public partial class LoopHandler : MonoBehaviour
{
	// 0. Splash - SPLASH_STATE / ENTER_STATE / PLAY_STATE / EXIT_STATE - MENU_STATE
	// 1. Main - MAIN_STATE / ENTER_STATE / PLAY_STATE / EXIT_STATE - CHAR_STATE or MENU_STATE
	// 2. Credits - CREDITS_STATE / ENTER_STATE / PLAY_STATE / EXIT_STATE - MAIN_STATE
	// 3. Stage - STAGE_STATE / ENTER_STATE / PLAY_STATE / EXIT_STATE 1 - PLAY_STATE or MAIN_STATE
	// 4. Shop Items - SHOP_ITEMS_STATE / ENTER_STATE / PLAY_STATE / EXIT_STATE 1 - PLAY_STATE or MAIN_STATE
	// 5. Shop Coins - SHOP_COINS_STATE / ENTER_STATE / PLAY_STATE / EXIT_STATE 1 - PLAY_STATE or MAIN_STATE
	// 6. Play - PLAY_STATE / ENTER_STATE / PLAY_STATE / EXIT_STATE 1 - PAUSE_STATE or GAMEOVER_STATE or STAGE_STATE or MAIN_STATE
	// 7. Pause - PAUSE_STATE / ENTER_STATE / PLAY_STATE / EXIT_STATE - PLAY_STATE or STAGE_STATE or MAIN_STATE
	// 8. Gameover - GAMEOVER_STATE / ENTER_STATE / PLAY_STATE / EXIT_STATE - PLAY_STATE or STAGE_STATE or MAIN_STATE
	// 9. Missions - MISSIONS_STATE / ENTER_STATE / PLAY_STATE / EXIT_STATE - MAIN_STATE

	// General Settings
	[System.NonSerialized]
	public static int loopMainState = SPLASH_STATE;
	/// <summary>
	/// Static initializers run in text order, so loopMainState above and loopSubState here read
	/// SPLASH_STATE and ENTER_STATE before those fields' own initializers have run, and get the
	/// default 0. That matches, because both constants are 0. If either constant is changed to a
	/// nonzero value, the start state will not follow it.
	/// </summary>
	[System.NonSerialized]
	public static int loopSubState = ENTER_STATE;
	/// <summary>
	/// -1 is outside the state ids 0–9, so a stored -1 never equals a real screen. These fields are
	/// declared above NONE and use the literal, but it is the same value.
	/// </summary>
	[System.NonSerialized]
	public static int loopPrevState = -1;
	[System.NonSerialized]
	public static int loopNewState = -1;
	/// <summary>
	/// Platform ids are plain ints; the values jump from 2 to 5. Compare devicePlatform against
	/// these names rather than against literals.
	/// </summary>
	[System.NonSerialized]
	public static int PLATFORM_IOS = 0;
	[System.NonSerialized]
	public static int PLATFORM_ANDROID = 1;
	[System.NonSerialized]
	public static int PLATFORM_WINDOWS = 2;
	[System.NonSerialized]
	public static int PLATFORM_EDITOR = 5;
	/// <summary>
	/// Screen ids match the numbered list at the top of the class. They are public static int, not
	/// const, so any script can overwrite them at runtime, and they cannot be used as switch case
	/// labels, which need compile-time constants.
	/// </summary>
	[System.NonSerialized]
	public static int SPLASH_STATE = 0;
	[System.NonSerialized]
	public static int MAIN_STATE = 1;
	[System.NonSerialized]
	public static int CREDITS_STATE = 2;
	[System.NonSerialized]
	public static int STAGE_STATE = 3;
	[System.NonSerialized]
	public static int SHOP_ITEMS_STATE = 4;
	[System.NonSerialized]
	public static int SHOP_COINS_STATE = 5;
	[System.NonSerialized]
	public static int PLAY_STATE = 6;
	[System.NonSerialized]
	public static int PAUSE_STATE = 7;
	[System.NonSerialized]
	public static int GAMEOVER_STATE = 8;
	[System.NonSerialized]
	public static int MISSIONS_STATE = 9;
	/// <summary>
	/// Sub-phase ids for loopSubState: enter is 0, update is 1 and exit is 2. The ids restart at 0,
	/// so a screen id and a sub-phase id can hold equal numbers; keep them in their own fields.
	/// </summary>
	[System.NonSerialized]
	public static int ENTER_STATE = 0;
	[System.NonSerialized]
	public static int UPDATE_STATE = 1;
	[System.NonSerialized]
	public static int EXIT_STATE = 2;
	/// <summary>
	/// NONE is -1. currentHowToPlayState is declared after it, so its initializer does get -1,
	/// unlike the state fields above.
	/// </summary>
	[System.NonSerialized]
	public static int NONE = -1;
	/// <summary>
	/// HOW_TO_ON is 0 and HOW_TO_OFF is 1, the reverse of the 1-means-on convention used by
	/// enableMusic and enableSound. Compare against these names instead of treating nonzero as on.
	/// </summary>
	[System.NonSerialized]
	public static int HOW_TO_OFF = 1;
	[System.NonSerialized]
	public static int HOW_TO_ON = 0;
	[System.NonSerialized]
	public static int HOW_TO_COUNT = 12;
	[System.NonSerialized]
	public static float BALOON_BTN_MAX_SCALE = 1.0f;
	[System.NonSerialized]
	public static float xWidth;
	[System.NonSerialized]
	public static float yHeight;
	[System.NonSerialized]
	public static int devicePlatform;
	[System.NonSerialized]
	public static int gameGfxQuality = 4;
	/// <summary>
	/// deviceScreenAR, xWidth and yHeight stay 0 until written, so any division by them before that
	/// gives infinity or NaN.
	/// </summary>
	[System.NonSerialized]
	public static float deviceScreenAR;
	/// <summary>
	/// Aspect ratios are stored to two decimals. 16/9 is 1.777…, stored as 1.77, and 5/3 is 1.666…,
	/// stored as 1.66, so an exact equality test against a computed width/height ratio fails for
	/// those. 3/2 = 1.50, 16/10 = 1.60 and 9/5 = 1.80 are exact.
	/// </summary>
	[System.NonSerialized]
	public static float SCREEN_AR_3_2 = 1.50f;
	[System.NonSerialized]
	public static float SCREEN_AR_4_3 = 1.33f;
	[System.NonSerialized]
	public static float SCREEN_AR_5_3 = 1.66f;
	[System.NonSerialized]
	public static float SCREEN_AR_5_3_B = 1.70f;
	[System.NonSerialized]
	public static float SCREEN_AR_16_9 = 1.77f;
	[System.NonSerialized]
	public static float SCREEN_AR_16_10 = 1.60f;
	[System.NonSerialized]
	public static float SCREEN_AR_9_5 = 1.80f;
	/// <summary>
	/// gameInPause is static, so the paused flag is the same for every script that reads it,
	/// whichever LoopHandler instance set it.
	/// </summary>
	[System.NonSerialized]
	public static bool gameInPause = false;

	//HOW TO PLAY
	[System.NonSerialized]
	public static int currentHowToPlayState = NONE;
	/// <summary>
	/// enableHowToPlay starts at 1, which equals HOW_TO_OFF's value; read it together with the
	/// HOW_TO_ON and HOW_TO_OFF constants.
	/// </summary>
	[System.NonSerialized]
	public static int enableHowToPlay = 1;
	/// <summary>
	/// howToTextsNeededList has no initializer and is null until an array is assigned, so index it
	/// only after that. HOW_TO_COUNT above is 12.
	/// </summary>
	[System.NonSerialized]
	public static int[] howToTextsNeededList;
	[System.NonSerialized]
	public static bool startStageNow = false;
	/// <summary>
	/// These need/showing flags are static bools, so a script can set one without a reference to
	/// this component. Each starts false.
	/// </summary>
	[System.NonSerialized]
	public static bool needGamePauseState = false;
	[System.NonSerialized]
	public static bool needGameOverState = false;
	[System.NonSerialized]
	public static bool needHowToPlayPause = false;
	[System.NonSerialized]
	public static bool needEnemyScoreText = false;
	[System.NonSerialized]
	public static bool needGirlScoreText = false;
	[System.NonSerialized]
	public static bool needPlaytimeScoreText = false;
	[System.NonSerialized]
	public static bool needBossScoreText = false;
	[System.NonSerialized]
	public static bool needCurrentMissionText = false;
	[System.NonSerialized]
	public static bool needLifeUpButton = false;
	[System.NonSerialized]
	public static bool needInvincibilityButton = false;
	[System.NonSerialized]
	public static bool needMegabombButton = false;
	[System.NonSerialized]
	public static bool needWpnUIUpdate = false;
	[System.NonSerialized]
	public static bool showingInvincibilityButton = false;
	[System.NonSerialized]
	public static bool showingMegabombButton = false;
	[System.NonSerialized]
	public static bool isInGameShopping = false;

	//Audio
	[System.NonSerialized]
	public static int enableMusic = 1;
	[System.NonSerialized]
	public static int enableSound = 1;

	//GamePad
	[System.NonSerialized]
	public static bool isTiltEnabled = true;
	/// <summary>
	/// Tilt starts enabled. isTablet and isGamepadConnected default to false until set.
	/// </summary>
	[System.NonSerialized]
	public static bool isTablet;
	[System.NonSerialized]
	public static bool isGamepadConnected;

	//Animation
	private float timer1;
	/// <summary>
	/// Unlike the statics above, these animation timers and phases belong to each instance and
	/// start at 0.
	/// </summary>
	private float lifeUpOfferTimer;
	private float signInCheckTimer;
	private float pulseAngle;
	private float scaleValue;
	private int startGlowPhase;

	//Resize
	[System.NonSerialized]
	public static Vector2 scaleFactors;
	/// <summary>
	/// Default button scales start as Vector3.zero. Until the real scale is stored, scaling back to
	/// "default" would shrink the button to nothing.
	/// </summary>
	private Vector3 defaultRemoveAdsButtonScale = Vector3.zero;
	private Vector3 defaultBuyCoinsButtonScale = Vector3.zero;
	private bool needInGameFadeIn;
	/// <summary>
	/// -1 differs from any count of zero or more, so the first comparison against a real shot count
	/// always sees a change.
	/// </summary>
	private int lastShootCount = -1;

	//Google Play Store
	private bool isAppLicensed = true;
	private bool isInAppBillingSupported;

	//IAD
	private string IOS_APP_ID = "IOS_APP_ID_PLACEHOLDER";

	//ADS
	private bool isBannerCreated;
	/// <summary>
	/// CHARTBOOST (1) and STANDARD (0) are static ints with distinct values, usable as selectors
	/// between ad kinds.
	/// </summary>
	[System.NonSerialized]
	public static int CHARTBOOST = 1;
	private bool isIADAvailable;
	[System.NonSerialized]
	public static bool adsRemoved;
	[System.NonSerialized]
	public static int STANDARD = 0;
	private bool requestInterstitial;
	private bool requestMoreApps;
	private bool requestVideo;
	/// <summary>
	/// interstitialTimer starts equal to INTERSTITIAL_TTL, both 180, so a countdown from it begins
	/// at a full period.
	/// </summary>
	private float interstitialTimer = 180f;
	private float INTERSTITIAL_TTL = 180f;
	/// <summary>
	/// Ad network ids are kept per platform, with separate Android and iOS values for each network
	/// and a single id for Windows.
	/// </summary>
	private string ADMOB_BANNER_ID_ANDROID = "ADMOB_BANNER_ID_ANDROID_PLACEHOLDER";
	private string ADMOB_INTERSTITIAL_ID_ANDROID = "ADMOB_INTERSTITIAL_ID_ANDROID_PLACEHOLDER";
	private string ADMOB_BANNER_ID_IOS = "ADMOB_BANNER_ID_IOS_PLACEHOLDER";
	private string ADMOB_INTERSTITIAL_ID_IOS = "ADMOB_INTERSTITIAL_ID_IOS_PLACEHOLDER";
	private string CHARTBOOST_APP_ID_ANDROID = "CHARTBOOST_APP_ID_ANDROID_PLACEHOLDER";
	private string CHARTBOOST_APP_SIGN_ANDROID = "CHARTBOOST_APP_SIGN_ANDROID_PLACEHOLDER";
	private string CHARTBOOST_APP_ID_IOS = "CHARTBOOST_APP_ID_IOS_PLACEHOLDER";
	private string CHARTBOOST_APP_SIGN_IOS = "CHARTBOOST_APP_SIGN_IOS_PLACEHOLDER";
	private string VUNGLE_APP_ID_WINDOWS = "VUNGLE_APP_ID_WINDOWS_PLACEHOLDER";

	//IAP
	private int purchasedCoinsAmount;
	private bool needFetchingCoins;
	/// <summary>
	/// Five coin-pack product ids, one for each of the five buttonCoinsPurchaseNN renderers and the
	/// five entries of coinsTexList.
	/// </summary>
	private string PURCHASE_ID_01 = "braveknight_buy.coins.01";
	private string PURCHASE_ID_02 = "braveknight_buy.coins.02";
	private string PURCHASE_ID_03 = "braveknight_buy.coins.03";
	private string PURCHASE_ID_04 = "braveknight_buy.coins.04";
	private string PURCHASE_ID_05 = "braveknight_buy.coins.05";
	/// <summary>
	/// Shop prices, in coins. The weapon upgrades rise by 100 from spear (200) to sword (600), and
	/// removing ads costs 30000.
	/// </summary>
	private int REMOVE_ADS_COST = 30000;
	private int COINS_LVL_UP_COST = 250;
	private int STARS_FREQ_UP_COST = 750;
	private int MAGNET_DURATION_UP_COST = 500;
	private int INVINCIBILITY_DURATION_UP_COST = 1000;
	private int MEGABOMB_UP_COST = 200;
	private int LIFE_UP_COST = 400;
	private int WPN_SPEAR_UP_COST = 200;
	private int WPN_DAGGER_UP_COST = 300;
	private int WPN_ARROWS_UP_COST = 400;
	private int WPN_WATER_UP_COST = 500;
	private int WPN_SWORD_UP_COST = 600;
	/// <summary>
	/// Request codes 1–12 are unique and each pairs with the cost of the same name. Codes 2–12 make
	/// eleven item purchases, the same count as buttonItemPurchase01–11 and eItemsRendererList's 11
	/// entries.
	/// </summary>
	[System.NonSerialized]
	private static int REMOVE_ADS_REQUEST = 1;
	[System.NonSerialized]
	private static int COINS_LVL_UP_REQUEST = 2;
	[System.NonSerialized]
	private static int STARS_FREQ_UP_REQUEST = 3;
	[System.NonSerialized]
	private static int MAGNET_DURATION_UP_REQUEST = 4;
	[System.NonSerialized]
	private static int INVINCIBILITY_DURATION_UP_REQUEST = 5;
	[System.NonSerialized]
	private static int MEGABOMB_UP_REQUEST = 6;
	[System.NonSerialized]
	private static int LIFE_UP_REQUEST = 7;
	[System.NonSerialized]
	private static int WPN_SPEAR_UP_REQUEST = 8;
	[System.NonSerialized]
	private static int WPN_DAGGER_UP_REQUEST = 9;
	[System.NonSerialized]
	private static int WPN_ARROWS_UP_REQUEST = 10;
	[System.NonSerialized]
	private static int WPN_WATER_UP_REQUEST = 11;
	[System.NonSerialized]
	private static int WPN_SWORD_UP_REQUEST = 12;

	//Coins
	[System.NonSerialized]
	public static int availableCoins;
	/// <summary>
	/// availableCoins and lastAvailableCoins are kept apart, so a change can be detected by
	/// comparing the two.
	/// </summary>
	[System.NonSerialized]
	public static int lastAvailableCoins;
	/// <summary>
	/// Upgrade levels start at 1. There are nine of them (coins, stars frequency, magnet,
	/// invincibility and five weapons), matching MAX_ITEM_COUNT and textItem01–09Cost.
	/// </summary>
	[System.NonSerialized]
	public static int coinsLevel = 1;
	[System.NonSerialized]
	public static int starsFrequencyLevel = 1;
	[System.NonSerialized]
	public static int magnetDurationLevel = 1;
	[System.NonSerialized]
	public static int invincibilityDurationLevel = 1;
	[System.NonSerialized]
	public static int wpnSpearLevel = 1;
	[System.NonSerialized]
	public static int wpnDaggerLevel = 1;
	[System.NonSerialized]
	public static int wpnArrowsLevel = 1;
	[System.NonSerialized]
	public static int wpnHolyWaterLevel = 1;
	[System.NonSerialized]
	public static int wpnSwordLevel = 1;
	/// <summary>
	/// Levels run from 1 up to MAX_POW_LEVEL 6, leaving five steps above the start, the same as the
	/// five entries in each eItemNNLevelsRendererList.
	/// </summary>
	private int MAX_POW_LEVEL = 6;
	private int MAX_ITEM_COUNT = 9;
	[System.NonSerialized]
	public static int megabombCount;
	[System.NonSerialized]
	public static int lifeCount;
	/// <summary>
	/// buttonLabels holds one string and button2Labels holds two; the arrays exist with null
	/// entries until filled.
	/// </summary>
	private string[] buttonLabels = new string[1];
	private string[] button2Labels = new string[2];

	//Missions
	[System.NonSerialized]
	public static int[] missionsGlobalStatus = new int[40];
	/// <summary>
	/// The typed mission arrays add up to 4+4+4+3+3+12+5+5 = 40, the size of missionsGlobalStatus
	/// above. These arrays are public and serialized, so sizes saved in the Inspector replace these
	/// initializers when the component loads.
	/// </summary>
	public int[] killSkeletonsTypeMissions = new int[4];
	public int[] killDevilsTypeMissions = new int[4];
	public int[] killCyclopsTypeMissions = new int[4];
	public int[] killDevilBossTypeMissions = new int[3];
	public int[] killDragonBossTypeMissions = new int[3];
	public int[] runForMilesTypeMissions = new int[12];
	public int[] killInDragonModeTypeMissions = new int[5];
	public int[] blastWithFireballsTypeMissions = new int[5];

	//MeshRenderers
	public MeshRenderer eGameTitleRenderer;
	/// <summary>
	/// Public renderers are Inspector references; each stays null unless assigned there.
	/// </summary>
	public MeshRenderer eGameOverFrame01Renderer;
	public MeshRenderer eGameOverFrame02Renderer;
	public MeshRenderer eGameOverFrame03Renderer;
	public MeshRenderer eGameOverFrame04Renderer;
	public MeshRenderer eGameOverFrame05Renderer;
	public MeshRenderer eGameOverCoinRenderer;
	public MeshRenderer eGameOverStarRenderer;
	public MeshRenderer eCoin01Renderer;
	public MeshRenderer eCoin02Renderer;
	public MeshRenderer eCoin03Renderer;
	public MeshRenderer eCoin04Renderer;
	public MeshRenderer eCoinInGameRenderer;
	public MeshRenderer eCurrentWpnRenderer;
	//
	public MeshRenderer[] eItemsRendererList = new MeshRenderer[11];
	/// <summary>
	/// Nine level-renderer arrays, one per upgrade item. As serialized public arrays, their stored
	/// Inspector size replaces the 5 or 11 given here once the component has been saved.
	/// </summary>
	public MeshRenderer[] eItem01LevelsRendererList = new MeshRenderer[5];
	public MeshRenderer[] eItem02LevelsRendererList = new MeshRenderer[5];
	public MeshRenderer[] eItem03LevelsRendererList = new MeshRenderer[5];
	public MeshRenderer[] eItem04LevelsRendererList = new MeshRenderer[5];
	public MeshRenderer[] eItem05LevelsRendererList = new MeshRenderer[5];
	public MeshRenderer[] eItem06LevelsRendererList = new MeshRenderer[5];
	public MeshRenderer[] eItem07LevelsRendererList = new MeshRenderer[5];
	public MeshRenderer[] eItem08LevelsRendererList = new MeshRenderer[5];
	public MeshRenderer[] eItem09LevelsRendererList = new MeshRenderer[5];
	//
	public MeshRenderer eMissionFrameInGameRenderer;
	public MeshRenderer eMissionFrame02InGameRenderer;
	public MeshRenderer eMissionFrame03InGameRenderer;
	public MeshRenderer eMissionFrame04InGameRenderer;
	//
	public MeshRenderer bgStaticRenderer;
	public MeshRenderer bgBlackRenderer;
	//
	public MeshRenderer buttonStartRenderer;
	/// <summary>
	/// Each menu button has a renderer here and, below, a matching private collider and handler
	/// script of the same name. The three sets must stay in step when a button is added or removed.
	/// </summary>
	public MeshRenderer buttonMoreGamesRenderer;
	public MeshRenderer buttonSocialGamingRenderer;
	public MeshRenderer buttonCreditsRenderer;
	public MeshRenderer buttonQuitRenderer;
	public MeshRenderer buttonClearDataRenderer;
	public MeshRenderer buttonMenu01Renderer;
	public MeshRenderer buttonMenu02Renderer;
	public MeshRenderer buttonResume01Renderer;
	public MeshRenderer buttonResume02Renderer;
	public MeshRenderer buttonResume03Renderer;
	public MeshRenderer buttonRetryRenderer;
	public MeshRenderer buttonPauseRenderer;
	public MeshRenderer buttonBack01Renderer;
	public MeshRenderer buttonBack02Renderer;
	public MeshRenderer buttonBack03Renderer;
	public MeshRenderer buttonBack04Renderer;
	public MeshRenderer buttonRunBeginnerRenderer;
	public MeshRenderer buttonRunAdvancedRenderer;
	public MeshRenderer buttonShopRenderer;
	public MeshRenderer buttonShop02Renderer;
	public MeshRenderer buttonFreeCoinsRenderer;
	public MeshRenderer buttonRemoveAdsRenderer;
	public MeshRenderer buttonBuyCoinsRenderer;
	public MeshRenderer buttonShopExtenderRenderer;
	public MeshRenderer buttonItemPurchase01Renderer;
	public MeshRenderer buttonItemPurchase02Renderer;
	public MeshRenderer buttonItemPurchase03Renderer;
	public MeshRenderer buttonItemPurchase04Renderer;
	public MeshRenderer buttonItemPurchase05Renderer;
	public MeshRenderer buttonItemPurchase06Renderer;
	public MeshRenderer buttonItemPurchase07Renderer;
	public MeshRenderer buttonItemPurchase08Renderer;
	public MeshRenderer buttonItemPurchase09Renderer;
	public MeshRenderer buttonItemPurchase10Renderer;
	public MeshRenderer buttonItemPurchase11Renderer;
	public MeshRenderer buttonCoinsPurchase01Renderer;
	public MeshRenderer buttonCoinsPurchase02Renderer;
	public MeshRenderer buttonCoinsPurchase03Renderer;
	public MeshRenderer buttonCoinsPurchase04Renderer;
	public MeshRenderer buttonCoinsPurchase05Renderer;
	public MeshRenderer buttonLifeUpInGameRenderer;
	public MeshRenderer buttonInvincibilityInGameRenderer;
	public MeshRenderer buttonMegabombInGameRenderer;
	public MeshRenderer buttonActionJumpRenderer;
	public MeshRenderer buttonActionShootRenderer;
	public MeshRenderer buttonActionMoveLeftRenderer;
	public MeshRenderer buttonActionMoveRightRenderer;
	public MeshRenderer buttonHowToOnRenderer;
	public MeshRenderer buttonMusicOnRenderer;
	public MeshRenderer buttonSoundOnRenderer;
	public MeshRenderer buttonHowToOffRenderer;
	public MeshRenderer buttonMusicOffRenderer;
	public MeshRenderer buttonSoundOffRenderer;
	//
	private Transform eGameTitleTransform;
	/// <summary>
	/// These cached transforms are private, so they are null until code stores them.
	/// defaultRemoveAdsButtonScale and defaultBuyCoinsButtonScale pair with the two button
	/// transforms.
	/// </summary>
	private Transform buttonRemoveAdsTransform;
	private Transform buttonBuyCoinsTransform;
	//

	//Colliders
	public Collider buttonGPlusCloseCollider;
	/// <summary>
	/// Only these two colliders are public and set in the Inspector. The rest below are private and
	/// get no Inspector value.
	/// </summary>
	public Collider buttonGPlusSignInCollider;
	//
	private Collider buttonStartCollider;
	/// <summary>
	/// These private colliders stay null until assigned in code, so touching any of them before
	/// that throws a null reference.
	/// </summary>
	private Collider buttonMoreGamesCollider;
	private Collider buttonSocialGamingCollider;
	private Collider buttonCreditsCollider;
	private Collider buttonQuitCollider;
	private Collider buttonClearDataCollider;
	private Collider buttonHowToOnCollider;
	private Collider buttonMusicOnCollider;
	private Collider buttonSoundOnCollider;

	private Collider buttonBack01Collider;
	private Collider buttonBack02Collider;
	private Collider buttonBack03Collider;
	private Collider buttonBack04Collider;
	private Collider buttonMenu01Collider;
	private Collider buttonMenu02Collider;
	private Collider buttonResume01Collider;
	private Collider buttonResume02Collider;
	private Collider buttonResume03Collider;
	private Collider buttonRetryCollider;
	private Collider buttonPauseCollider;
	private Collider buttonRunBeginnerCollider;
	private Collider buttonRunAdvancedCollider;
	private Collider buttonShopCollider;
	private Collider buttonShop02Collider;
	private Collider buttonFreeCoinsCollider;
	private Collider buttonRemoveAdsCollider;
	private Collider buttonBuyCoinsCollider;
	private Collider buttonShopExtenderCollider;
	private Collider buttonItemPurchase01Collider;
	private Collider buttonItemPurchase02Collider;
	private Collider buttonItemPurchase03Collider;
	private Collider buttonItemPurchase04Collider;
	private Collider buttonItemPurchase05Collider;
	private Collider buttonItemPurchase06Collider;
	private Collider buttonItemPurchase07Collider;
	private Collider buttonItemPurchase08Collider;
	private Collider buttonItemPurchase09Collider;
	private Collider buttonItemPurchase10Collider;
	private Collider buttonItemPurchase11Collider;
	private Collider buttonCoinsPurchase01Collider;
	private Collider buttonCoinsPurchase02Collider;
	private Collider buttonCoinsPurchase03Collider;
	private Collider buttonCoinsPurchase04Collider;
	private Collider buttonCoinsPurchase05Collider;
	private Collider buttonLifeUpInGameCollider;
	private Collider buttonInvincibilityInGameCollider;
	private Collider buttonMegabombInGameCollider;
	private Collider buttonActionJumpCollider;
	private Collider buttonActionShootCollider;
	private Collider buttonActionMoveLeftCollider;
	private Collider buttonActionMoveRightCollider;

	//Transition Handlers
	public ScreenTransition mainScreenTransitionScript;
	/// <summary>
	/// One transition component per screen except splash and play, eight in all, matching the eight
	/// non-splash menu-style states.
	/// </summary>
	public ScreenTransition creditsScreenTransitionScript;
	public ScreenTransition stagesScreenTransitionScript;
	public ScreenTransition shopItemsScreenTransitionScript;
	public ScreenTransition shopCoinsScreenTransitionScript;
	public ScreenTransition pauseScreenTransitionScript;
	public ScreenTransition gameoverScreenTransitionScript;
	public ScreenTransition missionsScreenTransitionScript;
	public LogoEffectHandler logoEffectScript;
	public BounceEffect frameCurrentMissionScript;

	//UI Handlers
	private ButtonStandardHandler buttonStartScript;
	/// <summary>
	/// Handler scripts for the buttons, private and null until assigned. The three in-game power-up
	/// buttons use BounceEffect instead of ButtonStandardHandler.
	/// </summary>
	private ButtonStandardHandler buttonMoreGamesScript;
	private ButtonStandardHandler buttonSocialGamingScript;
	private ButtonStandardHandler buttonCreditsScript;
	private ButtonStandardHandler buttonQuitScript;
	private ButtonStandardHandler buttonClearDataScript;
	private ButtonStandardHandler buttonHowToOnScript;
	private ButtonStandardHandler buttonMusicOnScript;
	private ButtonStandardHandler buttonSoundOnScript;

	private ButtonStandardHandler buttonBack01Script;
	private ButtonStandardHandler buttonBack02Script;
	private ButtonStandardHandler buttonBack03Script;
	private ButtonStandardHandler buttonBack04Script;
	private ButtonStandardHandler buttonMenu01Script;
	private ButtonStandardHandler buttonMenu02Script;
	private ButtonStandardHandler buttonResume01Script;
	private ButtonStandardHandler buttonResume02Script;
	private ButtonStandardHandler buttonResume03Script;
	private ButtonStandardHandler buttonRetryScript;
	private ButtonStandardHandler buttonPauseScript;
	private ButtonStandardHandler buttonRunBeginnerScript;
	private ButtonStandardHandler buttonRunAdvancedScript;
	private ButtonStandardHandler buttonShopScript;
	private ButtonStandardHandler buttonShop02Script;
	private ButtonStandardHandler buttonFreeCoinsScript;
	private ButtonStandardHandler buttonRemoveAdsScript;
	private ButtonStandardHandler buttonBuyCoinsScript;
	private ButtonStandardHandler buttonShopExtenderScript;
	private ButtonStandardHandler buttonItemPurchase01Script;
	private ButtonStandardHandler buttonItemPurchase02Script;
	private ButtonStandardHandler buttonItemPurchase03Script;
	private ButtonStandardHandler buttonItemPurchase04Script;
	private ButtonStandardHandler buttonItemPurchase05Script;
	private ButtonStandardHandler buttonItemPurchase06Script;
	private ButtonStandardHandler buttonItemPurchase07Script;
	private ButtonStandardHandler buttonItemPurchase08Script;
	private ButtonStandardHandler buttonItemPurchase09Script;
	private ButtonStandardHandler buttonItemPurchase10Script;
	private ButtonStandardHandler buttonItemPurchase11Script;
	private ButtonStandardHandler buttonCoinsPurchase01Script;
	private ButtonStandardHandler buttonCoinsPurchase02Script;
	private ButtonStandardHandler buttonCoinsPurchase03Script;
	private ButtonStandardHandler buttonCoinsPurchase04Script;
	private ButtonStandardHandler buttonCoinsPurchase05Script;
	private ButtonStandardHandler buttonActionJumpScript;
	private ButtonStandardHandler buttonActionShootScript;
	private BounceEffect buttonLifeUpScript;
	private BounceEffect buttonInvincibilityScript;
	private BounceEffect buttonMegabombScript;
	//
	private SimpleTextHandler textPauseScript;
	/// <summary>
	/// Text handlers wrap some of the public TextMesh fields below, for example textPause with
	/// textPauseScript and textEnemyScore with textEnemyScoreScript. They are private, so code must
	/// fetch them.
	/// </summary>
	private SimpleTextHandler textGameOverScript;
	private SimpleTextHandler textMissionsScript;
	private SimpleTextHandler textGirlsCountScript;
	private SimpleTextHandler textEnemyCountScript;
	private SimpleTextHandler textShootLeftScript;
	private SimpleTextHandler textPlaytimeMsgScript;
	private SimpleTextHandler textPlaytimeScoreScript;
	private SimpleTextHandler textBossMsgScript;
	private SimpleTextHandler textBossScoreScript;
	private ScoreOnScreenHandler textEnemyScoreScript;
	private ScoreOnScreenHandler textGirlScoreScript;
	//
	public TextMesh textLoading;
	/// <summary>
	/// TextMesh references set in the Inspector, covering loading, credits, shop costs and counts,
	/// pause and game-over stats, in-game HUD and mission texts.
	/// </summary>
	public TextMesh textGamePadConnected;
	public TextMesh textCoinsAvailable01;
	public TextMesh textCoinsAvailable02;
	public TextMesh textCoinsAvailable03;
	public TextMesh textDevelopedBy;
	public TextMesh textDevelopedBy_LANBEVIA;
	public TextMesh textDevelopedBy_LANBEVIAWeb;
	public TextMesh textGameVersion;
	public TextMesh textSpecialThanks;
	public TextMesh textThankYou_1;
	public TextMesh textThankYou_2;
	public TextMesh textThankYou_3;
	public TextMesh textThankYou_4;
	public TextMesh textItem01Cost;
	public TextMesh textItem02Cost;
	public TextMesh textItem03Cost;
	public TextMesh textItem04Cost;
	public TextMesh textItem05Cost;
	public TextMesh textItem06Cost;
	public TextMesh textItem07Cost;
	public TextMesh textItem08Cost;
	public TextMesh textItem09Cost;
	public TextMesh textShopMegabombCost;
	public TextMesh textShopLifeUpCost;
	public TextMesh textShopMegabombCount;
	public TextMesh textShopLifeUpCount;
	public TextMesh textPause;
	public TextMesh textGameOver;
	public TextMesh textMissions;
	public TextMesh textStatBonusPlaytime;
	public TextMesh textStatEnemiesKilled;
	public TextMesh textStatStarsPicked;
	public TextMesh textStatCoinsCollected;
	public TextMesh textStatTotalScore;
	public TextMesh textPlayScore;
	public TextMesh textGirlsCount;
	public TextMesh textEnemyCount;
	public TextMesh textShootLeft;
	public TextMesh textPlaytimeMsg;
	public TextMesh textPlaytimeScore;
	public TextMesh textBossMsg;
	public TextMesh textBossScore;
	public TextMesh textEnemyScore;
	public TextMesh textGirlScore;
	public TextMesh textCoinsCount;
	public TextMesh textLifeUpMsg;
	public TextMesh textLifeUpCount;
	public TextMesh textInvincibilityCount;
	public TextMesh textMegabombCount;
	public TextMesh textCurrentMission;
	public TextMesh textCurrentMission02;
	public TextMesh textMissionInfoMsg;
	public TextMesh textMissionRewardMsg;
	public TextMesh textMissionCoinsCount;

	//Images
	private Texture2D[] coinsTexList = new Texture2D[5];
	/// <summary>
	/// coinsTexList has five slots, one per coin pack. Its entries and the other textures are
	/// private and null until loaded in code.
	/// </summary>
	private Texture2D gplayControllerTex;
	private Texture2D gplaySignInTex;
	private Texture2D buttonRunAdvancedTex;
	private Texture2D buttonRunAdvancedOffTex;

	//Game Objects
	public StageHandler stageScript;
	/// <summary>
	/// Scene objects set in the Inspector, each referenced once here, so any script needing them
	/// goes through this component.
	/// </summary>
	public HowToPlayManager howToManagerScript;
	public ParticleSystem gameTitleParticleFX;
	public GameObject shopExtenderExtraText;
	public Transform splashScreenTransform;
	public Transform missionScreenTransform;
	public Transform missionMsgTransform;
	/// <summary>
	/// Camera and transform caches are private and start null.
	/// </summary>
	private Camera mainCamera;
	private Transform cameraTransform;
	private Transform objectTransform;

	//Energy Bar
	public MeshRenderer energyBarBackgroundRenderer;
	/// <summary>
	/// The energy bar has a background and a foreground, each with a renderer and mesh filter, plus
	/// the foreground's transform.
	/// </summary>
	public MeshRenderer energyBarForegroundRenderer;
	public Transform energyBarForegroundTransform;
	public MeshFilter energyBarBackgroundMeshFilter;
	public MeshFilter energyBarForegroundMeshFilter;
}
