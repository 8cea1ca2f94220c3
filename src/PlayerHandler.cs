/*
 * Moves a player character down a lane each frame in Unity, with its camera, lane changes, jumps,
 * dragon flight, gallery climbs between two floor heights, firing from pooled shots and the
 * visuals of timed power-ups. Most state sits in public static fields that outlive a recreated
 * player; the execute… input flags and several enable… power-up flags are only read or cleared
 * here, so they are raised outside this class. Start must run first: it builds the shot pools,
 * resets or keeps the lane and height state, and loads ammo limits from the upgrade levels. Update
 * then steps state from BORN to LIVE, while OnTriggerEnter sets DEAD or the gallery subStates,
 * collects bonuses and raises stage flags, and OnTriggerExit marks the end of a gallery.
 * CalibrateAccelerometer stores a rotation that FixAcceleration applies to tilt input.
 */
using UnityEngine;

/// <summary>
/// Almost every field is a public static marked NonSerialized, so it is shared with other classes
/// and keeps its value when the player object is destroyed and created again; Start decides which
/// to reset. The public instance fields without that mark are the object, material, prefab and
/// audio references the code expects to be filled before Start.
/// </summary>
[System.Serializable]
public class PlayerHandler : MonoBehaviour
{
	// ***********************************************************
	// GENERIC PURPOSE VARIABLES
	// ***********************************************************
	[System.NonSerialized]
	public static int NONE = -1; // MUST BE -- 
	[System.NonSerialized]
	public static int LIVE = 1; // MUST BE ++ 
	[System.NonSerialized]
	public static int DEAD = 2; // MUST BE ++ 
	/// <summary>
	/// BORN has no initializer and so holds 0. Start puts state here, and the next Update picks the
	/// footstep clip and moves on to LIVE.
	/// </summary>
	[System.NonSerialized]
	public static int BORN;
	[System.NonSerialized]
	public static int JUMP_RISE = 7; // MUST BE ++ 
	[System.NonSerialized]
	public static int JUMP_FALL = 8; // MUST BE ++ 
	[System.NonSerialized]
	public static int ON_FLOOR = 9; // MUST BE ++ 
	[System.NonSerialized]
	public static int FLY = 10; // MUST BE ++ 
	[System.NonSerialized]
	public static int ON_CROSS = 10; // MUST BE ++ 
	[System.NonSerialized]
	public static int ON_GALLERY = 11; // MUST BE ++
	[System.NonSerialized]
	public static int NEAR_GALLERY = 12; // MUST BE ++
	[System.NonSerialized]
	public static int GO_LEFT = 13; 
	[System.NonSerialized]
	public static int GO_RIGHT = 14; 
	/// <summary>
	/// DIR_UP, like BORN, WING_UP and MONSTER, has no initializer and is 0. Only DIR_UP is stored
	/// in currentDir here, so the lateral, camera and gallery code guarded by currentDir == DIR_UP
	/// runs as long as currentDir keeps that value.
	/// </summary>
	[System.NonSerialized]
	public static int DIR_UP; 
	[System.NonSerialized]
	public static int WING_DOWN = 1;
	/// <summary>
	/// WING_UP is 0 and WING_DOWN 1; flyState swaps between them to rock the dragon's Flight1 clip
	/// back and forth in the Fly block of Update.
	/// </summary>
	[System.NonSerialized]
	public static int WING_UP;
	/// <summary>
	/// Life cycle: NONE until Start sets BORN, LIVE from the first Update after that, DEAD from a
	/// fatal trigger in OnTriggerEnter. Trigger handling acts only in LIVE.
	/// </summary>
	[System.NonSerialized]
	public static int state = NONE;
	/// <summary>
	/// NONE on open road, NEAR_GALLERY after a near-gallery trigger, ON_GALLERY while moving
	/// between floors. Any value other than NONE blocks jumping, shoot input and steering in
	/// Update.
	/// </summary>
	[System.NonSerialized]
	public static int subState = NONE;
	[System.NonSerialized]
	public static float DELTA_ERROR = 1.0f; 
	[System.NonSerialized]
	public static float DELTA_ERROR_2 = 0.1f;
	/// <summary>
	/// Hard x bound applied after every steering step while subState is NONE: a position of 3.9 is
	/// pulled back to 3.5 and -4.0 to -3.5, just beyond the outer lane points at ±3.2.
	/// </summary>
	[System.NonSerialized]
	public static float PLAYER_LATERAL_LIMIT = 3.5f; // MUST BE ++ (max limit = -lane_half_width / lane_half_width)
	[System.NonSerialized]
	public static float PLAYER_LATERAL_LIMIT_HALF = PLAYER_LATERAL_LIMIT * 0.5f;
	[System.NonSerialized]
	public static float LANE_HALF_WIDTH = 3.2f;
	/// <summary>
	/// 0.7 of the lane half width, 2.24; the camera's x follows the player but is clamped to ±2.24
	/// through cameraRightPoint and cameraLeftPoint.
	/// </summary>
	[System.NonSerialized]
	public static float LANE_HALF_WIDTH_CAMERA = LANE_HALF_WIDTH * 0.7f;
	[System.NonSerialized]
	public static float MAX_Y_ROT = 20.0f; // MUST BE ++ 
	[System.NonSerialized]
	public static float X_SPEED = 15.0f; 
	[System.NonSerialized]
	public static float Y_SPEED = 12.0f; 
	/// <summary>
	/// Forward speed is Z_SPEED times zAccelerationFactor, which stays between Z_MIN_ACC and
	/// Z_MAX_ACC, so the player runs at 15 to 21 units a second.
	/// </summary>
	[System.NonSerialized]
	public static float Z_SPEED = 30.0f; // SPEED MIN = 30.0f / SPEED MAX = 50.0f 
	/// <summary>
	/// Units per second at which minY and maxY travel between floor and ship heights on a gallery,
	/// times 1.3 while invincible: the 9.65 climb from 0 takes about 1.64 s, or about 1.26 s
	/// invincible.
	/// </summary>
	[System.NonSerialized]
	public static float DESCENT_SPEED = 5.9f; 
	[System.NonSerialized]
	public static float Z_MIN_ACC = 0.5f; 
	[System.NonSerialized]
	public static float Z_MAX_ACC = 0.7f; 
	[System.NonSerialized]
	public static float PLAYER_ROT_SPEED = 100.0f; 
	/// <summary>
	/// CAMERA_ROT_SPEED is 60; the skate pair below scale PLAYER_ROT_SPEED by Z_MAX_ACC / Z_MIN_ACC
	/// = 1.4, giving 140 and, at 0.6 of that, 84.
	/// </summary>
	[System.NonSerialized]
	public static float CAMERA_ROT_SPEED = PLAYER_ROT_SPEED * 0.6f; 
	[System.NonSerialized]
	public static float PLAYER_ROT_SPEED_SKATE = PLAYER_ROT_SPEED * (Z_MAX_ACC / Z_MIN_ACC); 
	[System.NonSerialized]
	public static float CAMERA_ROT_SPEED_SKATE = PLAYER_ROT_SPEED_SKATE * 0.6f; 
	[System.NonSerialized]
	public static float CAMERA_X_SPEED = 8.0f;
	[System.NonSerialized]
	public static float CAMERA_DIST_FROM_PLAYER = 5.0f;
	[System.NonSerialized]
	public static float CAMERA_BASE_Y = 4.0f; 
	[System.NonSerialized]
	public static float CAMERA_BASE_Y_SPECIAL_MODE = 5.5f;
	[System.NonSerialized]
	public static float CAMERA_SHIP_Y_SPECIAL_MODE = 6f;
	[System.NonSerialized]
	public static float CAMERA_Z_SPECIAL_MODE = 9f;
	/// <summary>
	/// PLAYER_BASE_Y has no initializer, so the floor height is 0 and the values built from it are
	/// PLAYER_BASE_MAX_Y = 1.8, minY = 0 and maxY = 1.8.
	/// </summary>
	[System.NonSerialized]
	public static float PLAYER_BASE_Y;
	[System.NonSerialized]
	public static float PLAYER_SHIP_Y = 9.65f;
	/// <summary>
	/// Camera height over the upper floor: 9.65 + 4 = 13.65.
	/// </summary>
	[System.NonSerialized]
	public static float CAMERA_SHIP_Y = PLAYER_SHIP_Y + CAMERA_BASE_Y;
	[System.NonSerialized]
	public static float PLAYER_BASE_MAX_Y = PLAYER_BASE_Y + 1.8f; 
	/// <summary>
	/// Jump ceiling on the upper floor, 9.65 + 1.8 = 11.45; with PLAYER_BASE_MAX_Y it bounds maxY
	/// while a gallery moves the player between floors.
	/// </summary>
	[System.NonSerialized]
	public static float PLAYER_SHIP_MAX_Y = PLAYER_SHIP_Y + 1.8f;
	[System.NonSerialized]
	public static float BASE_PIXEL_DELTA_ACTION = 50.0f;
	[System.NonSerialized]
	public static float FLY_SPEED = 10f;
	[System.NonSerialized]
	public static float DIRECTION_CHANGE_SPEED_UP = 2.5f;
	[System.NonSerialized]
	public static float DIRECTION_CHANGE_SPEED_DOWN = 4f;
	[System.NonSerialized]
	public static float FX_BONUS_TTL = 0.5f;
	[System.NonSerialized]
	public static float DOWN_ACTION_TTL = 0.8f;
	[System.NonSerialized]
	public static float BASE_DPI = 218.1045f;
	[System.NonSerialized]
	public static int DIR_DOWN = 1;
	[System.NonSerialized]
	public static int DIR_RIGHT = 2;
	[System.NonSerialized]
	public static int DIR_LEFT = 3;
	[System.NonSerialized]
	public static bool isDirChanged;
	[System.NonSerialized]
	public static int currentDir = DIR_UP;
	[System.NonSerialized]
	public static int lastDir = NONE;
	[System.NonSerialized]
	public static float currentSpeed;
	[System.NonSerialized]
	public static Vector3 currentCrossPos = Vector3.zero;
	/// <summary>
	/// Grows by 0.5 a second while invincible or flying the dragon and shrinks at the same rate
	/// otherwise, clamped to 0.5..0.7, so a full swing takes 0.4 s.
	/// </summary>
	[System.NonSerialized]
	public static float zAccelerationFactor = Z_MIN_ACC;
	[System.NonSerialized]
	public static float cameraAcc = 1.0f;
	[System.NonSerialized]
	public static int causeOfDeath = NONE;
	[System.NonSerialized]
	public static int MONSTER;
	[System.NonSerialized]
	public static int OTHER = 1;
	[System.NonSerialized]
	public static int PIT = 2;
	[System.NonSerialized]
	public static float WAIT_GAMEOVER_TTL = 2.0f; 
	/// <summary>
	/// Lane anchors: right lies at negative x and left at positive x, so a move left raises x. The
	/// slot targets are built from these and LANE_HALF_WIDTH, and Start rebuilds them on a fresh
	/// run.
	/// </summary>
	[System.NonSerialized]
	public static Vector3 rightPoint = new Vector3(-LANE_HALF_WIDTH, 0.0f, 0.0f);
	[System.NonSerialized]
	public static Vector3 centerPoint = Vector3.zero;
	[System.NonSerialized]
	public static Vector3 leftPoint = new Vector3(LANE_HALF_WIDTH, 0.0f, 0.0f);
	/// <summary>
	/// Camera lane points at x 0 and ±2.24; Start overwrites their z with the player's z less 5
	/// along the camera's forward, and the dead-state recentring aims at cameraCenterPoint.x.
	/// </summary>
	[System.NonSerialized]
	private static Vector3 cameraCenterPoint = new Vector3(0f, 0f, CAMERA_DIST_FROM_PLAYER);
	[System.NonSerialized]
	private static Vector3 cameraRightPoint = new Vector3(-LANE_HALF_WIDTH_CAMERA, 0f, CAMERA_DIST_FROM_PLAYER); 
	[System.NonSerialized]
	private static Vector3 cameraLeftPoint = new Vector3(LANE_HALF_WIDTH_CAMERA, 0f, CAMERA_DIST_FROM_PLAYER);
	/// <summary>
	/// True while the player is on the lower floor and false on the upper one, flipped by each
	/// gallery trigger. Update uses it to pick which way minY and maxY move on a gallery, the
	/// shadow height off a gallery and whether the dragon camera follows in y.
	/// </summary>
	[System.NonSerialized]
	public static bool descentGallery = true;
	/// <summary>
	/// minY is the ground the player lands on and maxY the top of the jump rise; they move together
	/// between 0/1.8 and 9.65/11.45 during a gallery and keep their values across a player
	/// recreation.
	/// </summary>
	[System.NonSerialized]
	public static float minY = PLAYER_BASE_Y;
	[System.NonSerialized]
	public static float maxY = PLAYER_BASE_MAX_Y;
	/// <summary>
	/// Set true in Start and false in the DEAD state once the camera is back on cameraCenterPoint.x
	/// with armor on.
	/// </summary>
	[System.NonSerialized]
	public static bool waitForCamReposition = true;
	/// <summary>
	/// Rotation applied to Input.acceleration by FixAcceleration; identity until
	/// CalibrateAccelerometer runs, so readings are used as reported until then.
	/// </summary>
	[System.NonSerialized]
	public static Quaternion calibrationQuaternion = Quaternion.identity;
	[System.NonSerialized]
	public static Vector3 acc = Vector3.zero;
	
	// MOVEMENTS
	private float xToReach;
	/// <summary>
	/// GO_LEFT or GO_RIGHT while a step toward xToReach is under way, NONE once it lands; set only
	/// by the discrete left and right actions.
	/// </summary>
	private int lateralMoveState = NONE;
	/// <summary>
	/// Slot index from -2 to 2 for discrete moves: 2 gives x = -3.2, 1 gives -1.6, 0 gives 0, -1
	/// gives 1.6 and -2 gives 3.2. A left move lowers it, a right move raises it.
	/// </summary>
	private int playerCurrentPosID;
	// There are 3 available positions to travel to. 
	// -2 = left point, -1 = mid left point,  0 = center point, 1 = mid right point, 2 = right point
	private Vector3 pointToReach = Vector3.zero;
	
	// JUMP
	private int jumpState = ON_FLOOR; 
	/// <summary>
	/// Vertical speed factor of the jump: 1 while rising, then lowered by 4 a second while falling
	/// down to -2, so the player slows, stops and drops; reset to 1 on landing.
	/// </summary>
	private float jumpAcc = 1.0f;
	
	// ACTIONS
	private bool startLateralMove = true; // useful to find a single gallery relative to the actual lane
	
	// MAGNET BEHAVIOUR
	[System.NonSerialized]
	public static float magnetTimer = 0; 
	/// <summary>
	/// Fallback duration; when the magnet turns on it is replaced by 6 to 16 s from
	/// magnetDurationLevel, and stays 5 for a level outside 1 to 6.
	/// </summary>
	private float magnetTTL = 5.0f; 
	
	// INVINCIBILITY
	private float invincibilityTimer = 0; 
	/// <summary>
	/// One second of invincibility, after which the shield fades at 0.4 alpha a second from 0.6,
	/// about 1.5 s more.
	/// </summary>
	private float invincibilityTTL = 1.0f; 
	private float specialInvincibilityTTL = 2.0f;
	
	// FXBONUS
	private float fxBonusParticlesTimer = 0;
	
	// FLY
	private int flyState = NONE;
	/// <summary>
	/// Dragon vertical steering in -1..1: holding the jump action raises it 2.5 a second, letting
	/// go lowers it 4 a second, and the y step is FLY_SPEED times it.
	/// </summary>
	private float flyDir = 0;
	
	// ARMOR
	private bool goldArmorEnabled = false;
	
	// INPUT
	private int currentFingerId = -1;
	private Vector2 startTouchPos = Vector2.zero;
	private Vector2 endTouchPos = Vector2.zero;
	/// <summary>
	/// Set by OnTriggerExit when a gallery trigger is left; Update ends ON_GALLERY only when this
	/// is set and both minY and maxY have reached the new floor.
	/// </summary>
	private bool endGallery;
	/// <summary>
	/// Input requests read by Update and cleared once acted on; the jump flag is also dropped
	/// whenever a jump can't start, except in dragon mode, where it is read as a held button for
	/// flyDir.
	/// </summary>
	[System.NonSerialized]
	public static bool executeJumpAction = false;
	[System.NonSerialized]
	public static bool executeShootAction = false;
	[System.NonSerialized]
	public static bool executeMoveLeftAction = false;
	[System.NonSerialized]
	public static bool executeMoveRightAction = false;
	
	// WEAPONS
	[System.NonSerialized]
	public static bool enableMagnet = false;
	[System.NonSerialized]
	public static bool enableFireballs = false;
	[System.NonSerialized]
	public static bool enableDragon = false;
	[System.NonSerialized]
	public static bool enableLifeUp = false;
	[System.NonSerialized]
	public static bool enableInvincibility = false;
	[System.NonSerialized]
	public static bool enableSpecialMode = false;
	/// <summary>
	/// True while the dragon entry block is armed: the first LIVE frame with enableDragon runs it
	/// and sets this false, and the dragon's life running out sets it true again.
	/// </summary>
	private bool justEnabledSpecialMode = true;
	[System.NonSerialized]
	public static bool spearEnabled = false;
	[System.NonSerialized]
	public static bool arrowsEnabled = false;
	[System.NonSerialized]
	public static bool swordEnabled = false;
	[System.NonSerialized]
	public static bool holyWaterEnabled = false;
	[System.NonSerialized]
	public static bool daggerEnabled = false;
	/// <summary>
	/// Per-weapon edge flags: Update compares each with its enabled flag and, on the frame a weapon
	/// turns on, presets shootTimer to that weapon's delay so its first shot can leave at once;
	/// they clear when the weapon turns off.
	/// </summary>
	[System.NonSerialized]
	private static bool spearJustEnabled = false;
	[System.NonSerialized]
	private static bool arrowsJustEnabled = false;
	[System.NonSerialized]
	private static bool swordJustEnabled = false;
	[System.NonSerialized]
	private static bool holyWaterJustEnabled = false;
	[System.NonSerialized]
	private static bool daggerJustEnabled = false;
	private float shootTimer = 0.0f;
	/// <summary>
	/// Dagger delay for the dagger level: 0.22 s at levels 1-2, 0.19 s at 3-5, 0.16 s at 6.
	/// </summary>
	private float shootTTL = 0.0f; // only for daggers
	private float fireballsTimer = 0.0f;
	
	// POOL OF SHOOTS
	[System.NonSerialized]
	public static int SPEAR_SHOOTS_POOL_SIZE = 7; 
	[System.NonSerialized]
	public static int ARROWS_SHOOTS_POOL_SIZE = 20; 
	[System.NonSerialized]
	public static int SWORD_SHOOTS_POOL_SIZE = 15; 
	[System.NonSerialized]
	public static int HOLY_WATER_SHOOTS_POOL_SIZE = 6; 
	[System.NonSerialized]
	public static int DAGGER_SHOOTS_POOL_SIZE = 20; 
	[System.NonSerialized]
	public static int DRAGON_SHOOTS_POOL_SIZE = 10; 
	[System.NonSerialized]
	public static int FIREBALL_SHOOTS_POOL_SIZE = 50; 
	/// <summary>
	/// Fixed pools filled in Start. A shot takes the first element whose isFree is set; when none
	/// is free nothing fires and no ammo or timer is spent.
	/// </summary>
	private ShootHandler[] spearShootsPool = new ShootHandler[SPEAR_SHOOTS_POOL_SIZE];
	private ShootHandler[] arrowsShootsPool = new ShootHandler[ARROWS_SHOOTS_POOL_SIZE];
	private ShootHandler[] swordShootsPool = new ShootHandler[SWORD_SHOOTS_POOL_SIZE];
	private ShootHandler[] holyWaterShootsPool = new ShootHandler[HOLY_WATER_SHOOTS_POOL_SIZE];
	private ShootHandler[] daggerShootsPool = new ShootHandler[DAGGER_SHOOTS_POOL_SIZE];
	private ShootHandler[] dragonShootsPool = new ShootHandler[DRAGON_SHOOTS_POOL_SIZE];
	private ShootHandler[] fireballShootsPool = new ShootHandler[FIREBALL_SHOOTS_POOL_SIZE];
	private bool isShooting = false;
	[System.NonSerialized]
	public static float DAGGER_SHOOT_TTL = 0.22f; 
	[System.NonSerialized]
	public static float DAGGER_SHOOT_LV3_TTL = 0.19f; 
	[System.NonSerialized]
	public static float DAGGER_SHOOT_LV6_TTL = 0.16f; 
	[System.NonSerialized]
	public static float ARROWS_SHOOT_TTL = 0.6f; 
	[System.NonSerialized]
	public static float SWORD_SHOOT_TTL = 0.5f; 
	[System.NonSerialized]
	public static float BOOMERANG_SHOOT_LV3_TTL = 0.45f; 
	[System.NonSerialized]
	public static float BOOMERANG_SHOOT_LV6_TTL = 0.4f; 
	[System.NonSerialized]
	public static float HOLY_WATER_SHOOT_TTL = 0.5f; 
	[System.NonSerialized]
	public static float SPEAR_SHOOT_TTL = 0.35f; 
	[System.NonSerialized]
	public static float SPECIAL_MODE_SHOOT_TTL = 0.4f; 
	[System.NonSerialized]
	public static float FIREBALL_SHOOT_TTL = 0.5f; 
	/// <summary>
	/// Remaining ammo; for sword, arrows, holy water and dagger, reaching 0 swaps back to the spear
	/// at once.
	/// </summary>
	[System.NonSerialized]
	public static int currentSpearShoots = 0;
	[System.NonSerialized]
	public static int currentArrowsShoots = 0;
	[System.NonSerialized]
	public static int currentSwordShoots = 0;
	[System.NonSerialized]
	public static int currentDaggerShoots = 0;
	[System.NonSerialized]
	public static int currentHolyWaterShoots = 0;
	[System.NonSerialized]
	public static int currentFireballShoots = 0;
	/// <summary>
	/// Capacities from the upgrade levels, set in Start and used to refill when a weapon bonus is
	/// picked up.
	/// </summary>
	[System.NonSerialized]
	public static int maxSpearShoots = 0;
	[System.NonSerialized]
	public static int maxSwordShoots = 0;
	[System.NonSerialized]
	public static int maxArrowsShoots = 0;
	[System.NonSerialized]
	public static int maxDaggerShoots = 0;
	[System.NonSerialized]
	public static int maxHolyWaterShoots = 0;
	private float attackAnimTimer = 0.0f;
	
	// SPECIAL MODE (SAME AS DRAGON MODE)
	[System.NonSerialized]
	public static float specialModeLife = 0.0f;
	private float specialModeTimer = 0;
	/// <summary>
	/// Seconds between each 3-point drop of specialModeLife, 0.15 to 0.4 by the invincibility
	/// duration level.
	/// </summary>
	private float deltaDuration = 1f;
	
	// SHADER PROPERTIES ID
	private int attackId;
	private int jumpId;
	private Color colorInvincibility;
	private Color colorMagnet;
	
	// GENERAL PURPOSE
	[System.NonSerialized]
	public static Transform objectTransform;
	private Transform cameraTransform; 
	public Transform playerShadowTransform;
	public GameObject playerSkinnedGO;
	public GameObject dragonPlayerSkinnedGO;
	public GameObject playerHips;
	public BoxCollider playerBoxCollider;
	public Animator playerAnimator;
	public Transform ragdollPrefab;
	private Transform ragdollTransform;
	private Vector3 rotVec = Vector3.zero;
	private Vector3 tmpVec = Vector3.zero;
	public GameObject magnetGO1;
	public GameObject magnetGO2;
	public GameObject invincibilityGO;
	public GameObject dragonGO;
	public Material silverArmorMat;
	public Material goldArmorMat;
	[System.NonSerialized]
	public static Transform dragonTransform;
	private Transform streetPlaneTransform;
	private GameObject lastCrossGO;
	/// <summary>
	/// Last gallery trigger entered; a repeated enter from the same object is ignored, and a
	/// NEAR_GALLERY frame clears it so the next gallery counts.
	/// </summary>
	private GameObject lastGalleryGO;
	
	// FX
	public ParticleSystem fxSpecialModeParticles;
	public ParticleSystem fxSuperFireballParticles;
	public ParticleSystem fxSuperFireballParticles02;
	public ParticleSystem fxBonusParticles;
	public ParticleSystem fxBonusSpecialModeParticles;
	public Transform fxBonusSMParticlesTransform;
	public ParticleSystem fxSmokeParticles;
	public ExplosionFXHandler fxMegaBombHandler;
	
	// SHOOTS PREFABS
	public Transform spearShootPrefab;
	public Transform arrowsShootPrefab;
	public Transform swordShootPrefab;
	public Transform holyWaterShootPrefab;
	public Transform daggerShootPrefab;
	public Transform dragonShootPrefab;
	public Transform fireballShootPrefab;
	
	// OTHER
	public Transform waterSplashFxPrefab;
	public Transform lavaSplashFxPrefab;
	
	// AUDIOSOURCE
	public AudioSource footstepASource;
	
	// AUDIOCLIP
	public AudioClip playerFootstep01AClip;
	public AudioClip playerFootstep02AClip;
	public AudioClip dragonFootstepAClip;

	
	///// METHODS /////
	
	public virtual void LoadInGameAssets()
	{
	}
	
	
	public virtual void UnloadInGameAssets()
	{
	}
	
	
	
	/// <summary>
	/// Runs once before the first Update: caches transforms and animator hashes, resets lane,
	/// camera and heights on a fresh run or places a recreated player ahead of the camera, builds
	/// the shot pools, resets per-run flags, loads ammo and dragon drain from the upgrade levels
	/// and calls LoadInGameAssets last.
	/// </summary>
	public virtual void Start ()
	{
		// Setting player
		objectTransform = (Transform)GetComponent(typeof(Transform)); // "transform" is automatically maintained by the engine as root transform of the game object 
		dragonTransform = (Transform)dragonGO.GetComponent(typeof(Transform));
		// The scene must hold objects named Camera and StreetPlane; without one, Find returns null
		// and the GetComponent call throws.
		cameraTransform = (Transform)GameObject.Find("Camera").GetComponent(typeof(Transform));
		streetPlaneTransform = (Transform)GameObject.Find("StreetPlane").GetComponent(typeof(Transform));
		// With exactly two animator layers the second gets full weight; other counts keep the
		// controller's weights.
		if (playerAnimator.layerCount == 2)
			playerAnimator.SetLayerWeight(1, 1);
		
		// Setting shader properties' id
		attackId = Animator.StringToHash("attack");
		jumpId = Animator.StringToHash("jump");
		
		// Setting environment
		if (!StageHandler.playerRecreated)
		{
			// Fresh run (StageHandler.playerRecreated false): lane anchors, camera points, lateral
			// move and floor heights go back to their first values. On a recreation the static
			// values from the run so far are kept.
			cameraCenterPoint = new Vector3(0f, 0f, CAMERA_DIST_FROM_PLAYER);
			cameraRightPoint = new Vector3(-LANE_HALF_WIDTH_CAMERA, 0f, CAMERA_DIST_FROM_PLAYER);
			cameraLeftPoint = new Vector3(LANE_HALF_WIDTH_CAMERA, 0f, CAMERA_DIST_FROM_PLAYER);
			// All three camera points share one z, the player's z moved 5 units back along the
			// camera's forward: with the camera facing +z and the player at z 100 that is 95, and
			// the camera is placed there at once.
			cameraCenterPoint.z = cameraRightPoint.z = cameraLeftPoint.z = objectTransform.position.z - cameraTransform.forward.z * CAMERA_DIST_FROM_PLAYER;
			cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y, cameraCenterPoint.z);
			currentDir = DIR_UP;
			lastDir = NONE;
			rightPoint = new Vector3(-LANE_HALF_WIDTH, 0.0f, 0.0f);
			centerPoint = Vector3.zero;
			leftPoint = new Vector3(LANE_HALF_WIDTH, 0.0f, 0.0f);
			xToReach = 0;
			lateralMoveState = NONE;
			minY = PLAYER_BASE_Y;
			maxY = PLAYER_BASE_MAX_Y;
			descentGallery = true;
			ShootHandler.fireballNumber = 0;
		}
		else
		{
			// Recreation: the player goes to the camera's x and z at the current floor height
			// minY, then 5 units ahead along its own forward, so it resumes where the camera is.
			tmpVec = cameraTransform.position;
			tmpVec.y = minY;
			objectTransform.position = tmpVec;
			objectTransform.position = objectTransform.position + (objectTransform.forward * CAMERA_DIST_FROM_PLAYER);
		}
		// The street plane starts at -3.5; Update keeps it there while minY is at floor height,
		// lifts it to 6.2 once minY is above, and a fatal pit drops it to -10.
		streetPlaneTransform.position = new Vector3(streetPlaneTransform.position.x, -3.5f, streetPlaneTransform.position.z);
		
		// Waiting instantiations
		int i = 0;
		
		// Generating SpearShoots
		i = 0;
		// Each pool is built the same way: instantiate the prefab at the player, parent it to the
		// player's parent so it does not move with the player, and keep its ShootHandler.
		while (i < SPEAR_SHOOTS_POOL_SIZE)
		{
			Transform spearShootTransform = (Transform)Object.Instantiate(spearShootPrefab, objectTransform.position, spearShootPrefab.rotation);
			spearShootTransform.parent = objectTransform.parent;
			spearShootsPool[i] = (ShootHandler)spearShootTransform.GetComponent(typeof(ShootHandler));
			
			// Next
			i++;
		}
		
		// Generating ArrowsShoots
		i = 0;
		while (i < ARROWS_SHOOTS_POOL_SIZE)
		{
			Transform arrowsShootTransform = (Transform)Object.Instantiate(arrowsShootPrefab, objectTransform.position, arrowsShootPrefab.rotation);
			arrowsShootTransform.parent = objectTransform.parent;
			// GetComponentInChildren(Type) skips inactive objects, so the instance is switched on
			// to find its ShootHandler and off again to wait in the pool.
			arrowsShootTransform.gameObject.SetActive(true);
			arrowsShootsPool[i] = (ShootHandler)arrowsShootTransform.GetComponentInChildren(typeof(ShootHandler));
			arrowsShootTransform.gameObject.SetActive(false);
			
			// Next
			i++;
		}
		
		// Generating SwordShoots
		i = 0;
		while (i < SWORD_SHOOTS_POOL_SIZE)
		{
			Transform swordShootTransform = (Transform)Object.Instantiate(swordShootPrefab, objectTransform.position, swordShootPrefab.rotation);
			swordShootTransform.parent = objectTransform.parent;
			swordShootsPool[i] = (ShootHandler)swordShootTransform.GetComponent(typeof(ShootHandler));
			
			// Next
			i++;
		}
		
		// Generating HolyWaterShoots
		i = 0;
		while (i < HOLY_WATER_SHOOTS_POOL_SIZE)
		{
			Transform holyWaterShootTransform = (Transform)Object.Instantiate(holyWaterShootPrefab, objectTransform.position, holyWaterShootPrefab.rotation);
			holyWaterShootTransform.parent = objectTransform.parent;
			holyWaterShootsPool[i] = (ShootHandler)holyWaterShootTransform.GetComponent(typeof(ShootHandler));
			
			// Next
			i++;
		}
		
		// Generating DaggerShoots
		i = 0;
		while (i < DAGGER_SHOOTS_POOL_SIZE)
		{
			Transform daggerShootTransform = (Transform)Object.Instantiate(daggerShootPrefab, objectTransform.position, daggerShootPrefab.rotation);
			daggerShootTransform.parent = objectTransform.parent;
			daggerShootsPool[i] = (ShootHandler)daggerShootTransform.GetComponent(typeof(ShootHandler));
			
			// Next
			i++;
		}
		
		// Generating DragonShoots
		i = 0;
		while (i < DRAGON_SHOOTS_POOL_SIZE)
		{
			Transform shootTransform = (Transform)Object.Instantiate(dragonShootPrefab, objectTransform.position, dragonShootPrefab.rotation);
			shootTransform.parent = objectTransform.parent;
			dragonShootsPool[i] = (ShootHandler)shootTransform.GetComponent(typeof(ShootHandler));
			
			// Next
			i++;
		}
		
		// Generating FireballShoots
		i = 0;
		while (i < FIREBALL_SHOOTS_POOL_SIZE)
		{
			Transform fireballShootTransform = (Transform)Object.Instantiate(fireballShootPrefab, objectTransform.position, fireballShootPrefab.rotation);
			fireballShootTransform.parent = objectTransform.parent;
			fireballShootTransform.gameObject.SetActive(true);
			fireballShootsPool[i] = (ShootHandler)fireballShootTransform.GetComponentInChildren(typeof(ShootHandler));
			fireballShootTransform.gameObject.SetActive(false);
			
			// Next
			i++;
		}
		
		// Setting general vars and states for the first time
		state = BORN;
		// Per-run flags reset here for fresh and recreated players alike, so power-ups and queued
		// inputs don't carry over; only the spear is armed and the HUD is told to redraw.
		subState = NONE;
		isDirChanged = false;
		pointToReach = centerPoint;
		currentCrossPos = Vector3.zero;
		zAccelerationFactor = Z_MIN_ACC;
		cameraAcc = 1.0f;
		currentSpeed = 0;
		causeOfDeath = NONE;
		magnetTimer = 0;
		waitForCamReposition = true;
		flyDir = 0;
		playerCurrentPosID = 0;
		executeJumpAction = false;
		executeShootAction = false;
		executeMoveLeftAction = false;
		executeMoveRightAction = false;
		enableFireballs = false;
		enableLifeUp = false;
		enableMagnet = false;
		enableDragon = false;
		// A recreated player starts with one second of invincibility, and the recreate flag is
		// consumed so the next Start counts as a fresh run.
		if (StageHandler.playerRecreated)
		{
			enableInvincibility = true;
			StageHandler.playerRecreated = false;
		}
		else
			enableInvincibility = false;
		spearEnabled = true;
		swordEnabled = false;
		daggerEnabled = false;
		holyWaterEnabled = false;
		arrowsEnabled = false;
		LoopHandler.needWpnUIUpdate = true;
		
		// Setting weapons ammunition levels
		switch (LoopHandler.wpnSpearLevel) // SPEAR: lv1 {30} - lv2 {35} - lv3 {40} - lv4 {45} - lv5 {50} - lv6 {55} 
		{
		// Each switch maps levels 1 to 6 to a capacity; any other level leaves the static max at
		// what it held, 0 in a new process, and the current count is filled to it.
		case 1: maxSpearShoots = 30; break;
		case 2: maxSpearShoots = 35; break;
		case 3: maxSpearShoots = 40; break;
		case 4: maxSpearShoots = 45; break;
		case 5: maxSpearShoots = 50; break;
		case 6: maxSpearShoots = 55; break;
		}
		currentSpearShoots = maxSpearShoots;
		switch (LoopHandler.wpnSwordLevel) // SWORD: lv1 {15} - lv2 {20} - lv3 {25} - lv4 {30} - lv5 {35} - lv6 {40}
		{
		case 1: maxSwordShoots = 15; break;
		case 2: maxSwordShoots = 20; break;
		case 3: maxSwordShoots = 25; break;
		case 4: maxSwordShoots = 30; break;
		case 5: maxSwordShoots = 35; break;
		case 6: maxSwordShoots = 40; break;
		}
		currentSwordShoots = maxSwordShoots;
		switch (LoopHandler.wpnArrowsLevel) // ARROWS: lv1 {10} - lv2 {15} - lv3 {20} - lv4 {25} - lv5 {30} - lv6 {35}
		{
		case 1: maxArrowsShoots = 10; break;
		case 2: maxArrowsShoots = 15; break;
		case 3: maxArrowsShoots = 20; break;
		case 4: maxArrowsShoots = 25; break;
		case 5: maxArrowsShoots = 30; break;
		case 6: maxArrowsShoots = 35; break;
		}
		currentArrowsShoots = maxArrowsShoots;
		switch (LoopHandler.wpnDaggerLevel) // DAGGER: lv1 {40} - lv2 {50} - lv3 {60} - lv4 {70} - lv5 {80} - lv6 {90}
		{
		// The dagger level also picks shootTTL; for example, level 4 gives 70 daggers at one per
		// 0.19 s.
		case 1: shootTTL = DAGGER_SHOOT_TTL; maxDaggerShoots = 40; break;
		case 2: shootTTL = DAGGER_SHOOT_TTL; maxDaggerShoots = 50; break;
		case 3: shootTTL = DAGGER_SHOOT_LV3_TTL; maxDaggerShoots = 60; break;
		case 4: shootTTL = DAGGER_SHOOT_LV3_TTL; maxDaggerShoots = 70; break;
		case 5: shootTTL = DAGGER_SHOOT_LV3_TTL; maxDaggerShoots = 80; break;
		case 6: shootTTL = DAGGER_SHOOT_LV6_TTL; maxDaggerShoots = 90; break;
		}
		currentDaggerShoots = maxDaggerShoots;
		switch (LoopHandler.wpnHolyWaterLevel) // HOLY WATER: lv1 {5} - lv2 {10} - lv3 {15} - lv4 {20} - lv5 {25} - lv6 {30}
		{
		case 1: maxHolyWaterShoots = 5; break;
		case 2: maxHolyWaterShoots = 10; break;
		case 3: maxHolyWaterShoots = 15; break;
		case 4: maxHolyWaterShoots = 20; break;
		case 5: maxHolyWaterShoots = 25; break;
		case 6: maxHolyWaterShoots = 30; break;
		}
		currentHolyWaterShoots = maxHolyWaterShoots;
		// Fireballs come in fives: five per bonus, refilled to five when a burst ends.
		currentFireballShoots = 5;
		
		// Setting special mode life
		specialModeLife = 100f;
		switch (LoopHandler.invincibilityDurationLevel)
		{
		// Life 100 loses 3 per deltaDuration, so the dragon lasts about 34 ticks: roughly 5.1 s at
		// level 1 and 13.6 s at level 6, less for each 15-point enemy hit. A level outside 1 to 6
		// keeps 1 s per tick.
		case 1: deltaDuration = 0.15f; break;
		case 2: deltaDuration = 0.2f; break;
		case 3: deltaDuration = 0.25f; break;
		case 4: deltaDuration = 0.3f; break;
		case 5: deltaDuration = 0.35f; break;
		case 6: deltaDuration = 0.4f; break;
		}
		
		// FXLayer
		colorInvincibility = ((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.GetColor("_TintColor");
		colorMagnet = ((Renderer)magnetGO2.GetComponent(typeof(Renderer))).material.GetColor("_TintColor");
		
		// GFX quality settings
		if (LoopHandler.gameGfxQuality < 2)
			fxSmokeParticles.gameObject.SetActive(false);
			
		// Setting up camera UI
		StageHandler.cameraUITransform.position = cameraTransform.position;
		StageHandler.cameraUITransform.eulerAngles = cameraTransform.eulerAngles;
		
		// Load assets
		LoadInGameAssets();
	}
	
	
	/// <summary>
	/// Runs each frame. In pause it freezes animation, footsteps and smoke; otherwise it restores
	/// them, caps the frame time and steps BORN, LIVE or DEAD. LIVE handles input, firing, dragon
	/// mode, power-up visuals, jumping, gallery heights and forward motion of player and camera;
	/// DEAD fades effects and either recentres the camera for an armor revival or asks for game
	/// over.
	/// </summary>
	public virtual void Update ()
	{	
		// Pause stops the animator, sets Flight1 speed to 0 and pauses and mutes the footsteps;
		// the mute marks the source as paused here, so the resume branch restarts only a muted
		// source.
		if (LoopHandler.gameInPause)
		{
			if (LoopHandler.enableSound != 0)
				if (footstepASource != null && footstepASource.clip != null && footstepASource.isPlaying)
				{
					footstepASource.Pause();
					footstepASource.mute = true;
				}
			playerAnimator.speed = 0;
			((Animation)dragonGO.GetComponent(typeof(Animation)))["Flight1"].speed = 0;
			if (fxSmokeParticles.emissionRate > 0)
				fxSmokeParticles.emissionRate = 0;
		}
		else
		{
			// A Flight1 speed under 0.8 is read as a pause having just ended: smoke returns when
			// running on the floor, muted footsteps restart and both animations get their normal
			// speed back.
			if (((Animation)dragonGO.GetComponent(typeof(Animation)))["Flight1"].speed < 0.8f)
			{
				if (jumpState == ON_FLOOR && !enableDragon)
					if (fxSmokeParticles.emissionRate <= 0)
						fxSmokeParticles.emissionRate = 31;
				if (LoopHandler.enableSound != 0)
					if (footstepASource != null && footstepASource.clip != null && !footstepASource.isPlaying && footstepASource.mute)
					{
						footstepASource.Play();
						footstepASource.mute = false;
					}
				playerAnimator.speed = 1.0f;
				((Animation)dragonGO.GetComponent(typeof(Animation)))["Flight1"].speed = 0.8f;
			}
			
			////// INPUT
			float deltaT = Time.deltaTime;
			// Frame time is capped at 1/16 s, so after a stall everything moves as if the frame
			// were 0.0625 s long; at 21 units a second that is at most about 1.3 units forward in
			// one frame.
			if (deltaT > 0.0625f)
				deltaT = 0.0625f;
			// BORN
			if (state == BORN)
			{
				// AUDIO
				if (LoopHandler.enableSound != 0)
				{
					if (footstepASource != null)
					{
						// The footstep clip follows the stage: STAGE_01 uses the first clip,
						// STAGE_02 and STAGE_03 the second, both at pitch 1.2; other stages keep
						// the current clip, and nothing plays while it is null.
						if (StageHandler.actualEnv == StageHandler.STAGE_01_STATE)
						{
							footstepASource.clip = playerFootstep01AClip;
							footstepASource.pitch = 1.2f;
						}
						else if (StageHandler.actualEnv == StageHandler.STAGE_02_STATE || StageHandler.actualEnv == StageHandler.STAGE_03_STATE)
						{
							footstepASource.clip = playerFootstep02AClip;
							footstepASource.pitch = 1.2f;
						}
						if (footstepASource.clip != null && !footstepASource.isPlaying)
							footstepASource.Play();
					}
				}
				// BORN lasts one frame; LIVE logic starts on the next Update.
				state = LIVE; 
			}
			// LIVE
			else if (state == LIVE) 
			{
				// Temporary --
				int i = 0;
				
				//** Action **//
				// On. -- NONE
				if (subState == NONE)
				{
					/// Jump /// 
					if (executeJumpAction && jumpState != ON_FLOOR && !enableDragon)
						executeJumpAction = false;
					else if (executeJumpAction && jumpState == ON_FLOOR && !enableDragon)
					{	
						// Global
						executeJumpAction = false;
						
						// Jump
						jumpState = JUMP_RISE;
						// A jump starts only from the floor and outside dragon mode; a request
						// made in the air was dropped above rather than queued for landing.
						jumpAcc = 1.0f;
						
						// Model
						playerAnimator.SetBool(jumpId, true);
						
						// Audio
						AudioManager.PlaySoundFX(AudioManager.PLAYER_JUMP);
						if (LoopHandler.enableSound != 0)
							if (footstepASource != null && footstepASource.isPlaying)
								footstepASource.Stop();
					}
					else if (enableDragon)
					{
						// In dragon mode the jump flag acts as held: from 0, holding for 0.4 s
						// reaches full climb and releasing for 0.25 s reaches full dive.
						if (executeJumpAction)
							flyDir += deltaT * DIRECTION_CHANGE_SPEED_UP;
						else
							flyDir -= deltaT * DIRECTION_CHANGE_SPEED_DOWN;
						flyDir = Mathf.Clamp(flyDir, -1, 1);
					}
					
					/// Shoot /// 
					if (executeShootAction && !enableDragon)
					{
						// Spear out of ammo: the disarmed sound plays on the first frame of a
						// press, the request stays set with isShooting true, and the next frame
						// takes the other branch, which clears the request and keeps the attack
						// animation off.
						if (!isShooting && currentSpearShoots == 0)
							AudioManager.PlaySoundFX(AudioManager.WPN_DISARMED);
						else
						{
							// Global
							executeShootAction = false;
							
							// Shoot
							if (spearEnabled && currentSpearShoots == 0)
								playerAnimator.SetBool(attackId, false);
							else
								playerAnimator.SetBool(attackId, true);
							// Since the request is cleared here, a press leaves isShooting true
							// for this frame only; the firing code below shoots once if the
							// weapon's delay has passed, otherwise the press is lost.
							attackAnimTimer = 0;
						}
						isShooting = true;
					}
					else
					{
						isShooting = false;
						// Keeps the attack animation on for 0.25 s after the last press, then
						// clears the attack bool once.
						if (attackAnimTimer <= 0.25f)
						{
							attackAnimTimer += deltaT;
							if (attackAnimTimer >= 0.25f)
								playerAnimator.SetBool(attackId, false);
						}
					}
					
					/// Move left/right /// 
					// Touch -|- Tilt
					if ((LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS || LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID || LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS) && !LoopHandler.isGamepadConnected && LoopHandler.isTiltEnabled)
					{
						// Steering: tilt on iOS, Android or Windows when tilt is on and no gamepad
						// is connected, moving x by -acc.x × 15 a second; otherwise discrete slot
						// moves. On Android, Windows and the editor the Horizontal axis also moves
						// x, 6 units a second with a gamepad or 12 without, a positive axis
						// lowering x. The result is then clamped to ±PLAYER_LATERAL_LIMIT.
						acc = FixAcceleration(Input.acceleration);
						objectTransform.position = new Vector3(objectTransform.position.x + (-acc.x * X_SPEED * deltaT), objectTransform.position.y, objectTransform.position.z);
					}
					else if (executeMoveLeftAction)
					{
						executeMoveLeftAction = false;
						// The slot is clamped at -2; a left move at the edge sets no move state,
						// and xToReach is rewritten to the same outer point.
						playerCurrentPosID--;
						if (playerCurrentPosID < -2)
							playerCurrentPosID = -2;
						else
							lateralMoveState = GO_LEFT;
						// Trace: from slot 0 a left move gives slot -1 and xToReach = 3.2 - 1.6 =
						// 1.6; the lateral step further down then adds 6 units a second to x until
						// it reaches 1.6.
						if (playerCurrentPosID == 2)
							xToReach = rightPoint.x;
						else if (playerCurrentPosID == 1)
							xToReach = rightPoint.x + (LANE_HALF_WIDTH * 0.5f);
						else if (playerCurrentPosID == 0)
							xToReach = centerPoint.x;
						else if (playerCurrentPosID == -1)
							xToReach = leftPoint.x - (LANE_HALF_WIDTH * 0.5f);
						else if (playerCurrentPosID == -2)
							xToReach = leftPoint.x;
					}
					else if (executeMoveRightAction)
					{
						executeMoveRightAction = false;
						// Mirror of the left move, clamped at slot 2: from slot 1 a right move
						// gives slot 2 and xToReach = -3.2, reached by lowering x at 6 units a
						// second.
						playerCurrentPosID++;
						if (playerCurrentPosID > 2)
							playerCurrentPosID = 2;
						else
							lateralMoveState = GO_RIGHT;
						if (playerCurrentPosID == 2)
							xToReach = rightPoint.x;
						else if (playerCurrentPosID == 1)
							xToReach = rightPoint.x + (LANE_HALF_WIDTH * 0.5f);
						else if (playerCurrentPosID == 0)
							xToReach = centerPoint.x;
						else if (playerCurrentPosID == -1)
							xToReach = leftPoint.x - (LANE_HALF_WIDTH * 0.5f);
						else if (playerCurrentPosID == -2)
							xToReach = leftPoint.x;
					}
					
					// Axis input -- 
					if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID || LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS || LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR) 
						if (LoopHandler.isGamepadConnected)
							objectTransform.position = new Vector3(objectTransform.position.x + (-Input.GetAxis("Horizontal") * X_SPEED * 0.4f * deltaT), objectTransform.position.y, objectTransform.position.z);
						else 
							objectTransform.position = new Vector3(objectTransform.position.x + (-Input.GetAxis("Horizontal") * X_SPEED * 0.8f * deltaT), objectTransform.position.y, objectTransform.position.z);
	
					// Manage border collision
					if (objectTransform.position.x > PLAYER_LATERAL_LIMIT) 
						objectTransform.position = new Vector3(PLAYER_LATERAL_LIMIT, objectTransform.position.y, objectTransform.position.z);
					else if (objectTransform.position.x < -PLAYER_LATERAL_LIMIT)
						objectTransform.position = new Vector3(-PLAYER_LATERAL_LIMIT, objectTransform.position.y, objectTransform.position.z);
				}
				else
					executeJumpAction = false;
				
				/// Acceleration /// 
				if (enableInvincibility || enableDragon)
					zAccelerationFactor = Mathf.Clamp(zAccelerationFactor + deltaT * 0.5f, Z_MIN_ACC, Z_MAX_ACC);
				else
					zAccelerationFactor = Mathf.Clamp(zAccelerationFactor - deltaT * 0.5f, Z_MIN_ACC, Z_MAX_ACC);
				
				// Timers
				shootTimer += deltaT;
				// shootTimer counts up and is capped at the delay of the active weapon, checked in
				// the order dragon, dagger, arrows, sword, holy water, spear, so it can't grow
				// without bound and a shot is ready once it reaches the cap.
				if (enableDragon)
				{
					if (shootTimer >= SPECIAL_MODE_SHOOT_TTL)
						shootTimer = SPECIAL_MODE_SHOOT_TTL;
				}
				else if (daggerEnabled)
				{
					if (shootTimer >= shootTTL)
						shootTimer = shootTTL;
				}
				else if (arrowsEnabled)
				{
					if (shootTimer >= ARROWS_SHOOT_TTL)
						shootTimer = ARROWS_SHOOT_TTL;
				}
				else if (swordEnabled)
				{
					if (shootTimer >= SWORD_SHOOT_TTL)
						shootTimer = SWORD_SHOOT_TTL;
				}
				else if (holyWaterEnabled)
				{
					if (shootTimer >= HOLY_WATER_SHOOT_TTL)
						shootTimer = HOLY_WATER_SHOOT_TTL;
				}
				else if (spearEnabled)
				{
					if (shootTimer >= SPEAR_SHOOT_TTL)
						shootTimer = SPEAR_SHOOT_TTL;
				}
				// The fireball timer is capped only while fireballs are on; when off it keeps
				// counting, so the first fireball of a bonus leaves at once.
				fireballsTimer += deltaT;
				if (enableFireballs && fireballsTimer >= FIREBALL_SHOOT_TTL)
					fireballsTimer = FIREBALL_SHOOT_TTL;
				// Only the first enabled weapon with ammo, in the order spear, arrows, sword, holy
				// water, dagger, fires; the dragon has its own branch below.
				if (isShooting && !enableDragon)
				{
					// SpearShoot
					i = 0;
					if (spearEnabled && currentSpearShoots > 0)
					{
						// BasicAttack SpearShoot
						if (shootTimer >= SPEAR_SHOOT_TTL) 
						{
							// Fires from the first free pooled spear at the player's position: one
							// ammo and a timer reset per shot.
							for (i = 0; i < spearShootsPool.Length; i++)
								if (spearShootsPool[i].isFree)	 
								{
									spearShootsPool[i].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
									currentSpearShoots--;
									shootTimer = 0;
									break;
								}
						}
					}
					// ArrowsShoots
					else if (arrowsEnabled && currentArrowsShoots > 0)
					{
						// Arrows fire a volley per press: 2 below level 3, 3 at levels 3-5, 4 at
						// level 6, each in the next free slot with its index j as the last
						// InitElement argument; the whole volley costs one ammo.
						i = 0;
						int j = 0;
						// Shoots number
						int shootNum = 0;
						if (LoopHandler.wpnArrowsLevel < 3)
							shootNum = 2;
						else if (LoopHandler.wpnArrowsLevel >= 3 && LoopHandler.wpnArrowsLevel < 6)
							shootNum = 3;
						else if (LoopHandler.wpnArrowsLevel == 6)
							shootNum = 4;
						
						// BasicAttack ArrowsShoot
						if (shootTimer >= ARROWS_SHOOT_TTL) 
						{
							for (i = 0; i < arrowsShootsPool.Length; i++)
								if (arrowsShootsPool[i].isFree)	 
								{
									arrowsShootsPool[i].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, j);
									if (j == 0) // remove only one ammo
										currentArrowsShoots--;
									j++;
									// On the last ammo the spear is re-armed with spearJustEnabled
									// already set, so no preset happens and the spear waits its
									// full 0.35 s delay; the rest of the volley still goes out.
									if (currentArrowsShoots == 0) 
									{
										spearEnabled = true;
										spearJustEnabled = true;
										arrowsEnabled = false;
										LoopHandler.needWpnUIUpdate = true;
									}
									shootTimer = 0;
									if (j >= shootNum)	
									{
										break;
									}
								}
						}
					}
					// SwordShoot
					else if (swordEnabled && currentSwordShoots > 0)
					{
						// BasicAttack SwordShoot
						if (shootTimer >= SWORD_SHOOT_TTL) 
						{
							// Sword, holy water and dagger work alike: one shot per ready timer
							// from the first free slot, one ammo each, with the same swap back to
							// the spear at 0.
							for (i = 0; i < swordShootsPool.Length; i++)
								if (swordShootsPool[i].isFree)	 
								{
									swordShootsPool[i].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
									currentSwordShoots--;
									if (currentSwordShoots == 0) 
									{
										spearEnabled = true;
										spearJustEnabled = true;
										swordEnabled = false;
										LoopHandler.needWpnUIUpdate = true;
									}
									shootTimer = 0;
									break;
								}
						}
					}
					// HolyWaterShoot
					else if (holyWaterEnabled && currentHolyWaterShoots > 0)
					{
						// BasicAttack HolyWaterShoot
						if (shootTimer >= HOLY_WATER_SHOOT_TTL) 
						{
							for (i = 0; i < holyWaterShootsPool.Length; i++)
								if (holyWaterShootsPool[i].isFree)	 
								{
									holyWaterShootsPool[i].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
									currentHolyWaterShoots--;
									if (currentHolyWaterShoots == 0) 
									{
										spearEnabled = true;
										spearJustEnabled = true;
										holyWaterEnabled = false;
										LoopHandler.needWpnUIUpdate = true;
									}
									shootTimer = 0;
									break;
								}
						}
					}
					// DaggerShoot
					else if (daggerEnabled && currentDaggerShoots > 0)
					{
						// BasicAttack DaggerShoot
						if (shootTimer >= shootTTL) 
						{
							for (i = 0; i < daggerShootsPool.Length; i++)
								if (daggerShootsPool[i].isFree)	 
								{
									daggerShootsPool[i].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
									currentDaggerShoots--;
									if (currentDaggerShoots == 0) 
									{
										spearEnabled = true;
										spearJustEnabled = true;
										daggerEnabled = false;
										LoopHandler.needWpnUIUpdate = true;
									}
									shootTimer = 0;
									break;
								}
						}
					}
				}
				else if (enableDragon)
				{
					// Manage player persistent effects
					if (justEnabledSpecialMode)
					{
						// First dragon frame: life back to 100, a particle burst, invincibility
						// cancelled with the shield alpha at 0.6 so the invincibility block fades
						// it out, and two sounds.
						justEnabledSpecialMode = false;
						specialModeTimer = 0;
						specialModeLife = 100f;
						fxSpecialModeParticles.Emit(20);
						invincibilityTimer = 0;
						colorInvincibility.a = 0.6f;
						((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.SetColor("_TintColor", colorInvincibility);
						enableInvincibility = false;
						AudioManager.PlaySoundFX(AudioManager.SPECIAL_MODE_ENTER);
						AudioManager.PlaySoundFX(AudioManager.PLAYER_CALL);
					}
						
					/// SpecialMode /// 
					// Manage life
					specialModeTimer += deltaT;
					// The timer restarts at 0 rather than keeping the overshoot, so each tick
					// lasts at least deltaDuration.
					if (specialModeTimer >= deltaDuration)
					{
						specialModeTimer = 0;
						specialModeLife -= 3f;
					}
					// At life 0 the dragon ends: the flag clears, the entry block is re-armed, a
					// second of invincibility is granted and footsteps return, chosen by stage as
					// at birth.
					if (specialModeLife <= 0)
					{
						specialModeLife = 0;
						if (enableDragon)
							enableDragon = false;
						justEnabledSpecialMode = true;
						fxSpecialModeParticles.Emit(20);
						enableInvincibility = true;
						if (LoopHandler.enableSound != 0)
							if (footstepASource != null)
							{
								if (StageHandler.actualEnv == StageHandler.STAGE_01_STATE)
								{
									footstepASource.clip = playerFootstep01AClip;
									footstepASource.pitch = 1.2f;
								}
								else if (StageHandler.actualEnv == StageHandler.STAGE_02_STATE || StageHandler.actualEnv == StageHandler.STAGE_03_STATE)
								{
									footstepASource.clip = playerFootstep02AClip;
									footstepASource.pitch = 1.2f;
								}
								if (footstepASource.clip != null && !footstepASource.isPlaying)
									footstepASource.Play();
							}
					}
					// Dragon shots leave 1.2 units below the player and need no ammo; one goes out
					// every 0.4 s while a pool slot is free.
					if (enableDragon && shootTimer >= SPECIAL_MODE_SHOOT_TTL)
					{
						// BasicAttack DragonShoot
						for (i = 0; i < dragonShootsPool.Length; i++)
							if (dragonShootsPool[i].isFree)	 
							{
								dragonShootsPool[i].InitElement(objectTransform.position.x, objectTransform.position.y - 1.2f, objectTransform.position.z, ShootHandler.CENTRAL);
								shootTimer = 0;
								break;
							}
					}
				}
				// Edge detection runs after firing, so a newly armed weapon's preset takes effect
				// next frame. It is skipped in dragon mode, so weapon changes made then are picked
				// up once the dragon ends.
				if (!enableDragon)
				{
					if (spearEnabled && !spearJustEnabled)
					{
						shootTimer = SPEAR_SHOOT_TTL;
						spearJustEnabled = true;
					}
					else if (!spearEnabled && spearJustEnabled) 
						spearJustEnabled = false;
					if (arrowsEnabled && !arrowsJustEnabled)
					{
						shootTimer = ARROWS_SHOOT_TTL;
						arrowsJustEnabled = true;
					}
					else if (!arrowsEnabled && arrowsJustEnabled) 
						arrowsJustEnabled = false;
					if (daggerEnabled && !daggerJustEnabled)
					{
						shootTimer = DAGGER_SHOOT_TTL;
						daggerJustEnabled = true;
					}
					else if (!daggerEnabled && daggerJustEnabled) 
						daggerJustEnabled = false;
					if (swordEnabled && !swordJustEnabled)
					{
						// The sword preset depends on level: 0.5 s below level 3, 0.45 at 3-5, 0.4
						// at 6. Firing waits for 0.5, so at higher levels the first shot comes
						// 0.05 or 0.1 s after arming.
						if (LoopHandler.wpnSwordLevel < 3)
							shootTimer = SWORD_SHOOT_TTL;
						else if (LoopHandler.wpnSwordLevel >= 3 && LoopHandler.wpnSwordLevel < 6)
							shootTimer = BOOMERANG_SHOOT_LV3_TTL;
						else if (LoopHandler.wpnSwordLevel == 6)
							shootTimer = BOOMERANG_SHOOT_LV6_TTL;
						swordJustEnabled = true;
					}
					else if (!swordEnabled && swordJustEnabled) 
						swordJustEnabled = false;
					if (holyWaterEnabled && !holyWaterJustEnabled)
					{
						shootTimer = HOLY_WATER_SHOOT_TTL;
						holyWaterJustEnabled = true;
					}
					else if (!holyWaterEnabled && holyWaterJustEnabled) 
						holyWaterJustEnabled = false;
				}
				
				// Special mode
				if (enableDragon && !dragonGO.activeSelf)
				{
					// Entering dragon mode swaps the runner model for the dragon, disables the box
					// collider, readies the flight animation and presets the dragon shot delay;
					// the dragon bonus particles are placed 2 up and 1.85 back. Clearing
					// goldArmorEnabled lets the armor block reapply gold next if enableLifeUp is
					// set.
					fxBonusParticles.enableEmission = false;
					dragonGO.SetActive(true);
					playerSkinnedGO.SetActive(false);
					playerHips.SetActive(false);
					shootTimer = SPECIAL_MODE_SHOOT_TTL;
					// localScale returns a copy, so each axis is written back through tmpVec; the
					// three writes end at a shadow scale of (5, 5, 5).
					tmpVec = playerShadowTransform.localScale;
					tmpVec.z = 5f;
					playerShadowTransform.localScale = tmpVec;
					tmpVec = playerShadowTransform.localScale;
					tmpVec.y = 5f;
					playerShadowTransform.localScale = tmpVec;
					tmpVec = playerShadowTransform.localScale;
					tmpVec.x = 5f;
					playerShadowTransform.localScale = tmpVec;
					playerBoxCollider.enabled = false;
					goldArmorEnabled = false;
					flyState = WING_DOWN;
					((Animation)dragonGO.GetComponent(typeof(Animation))).Rewind("Flight1");
					tmpVec.x = objectTransform.position.x;
					tmpVec.y = objectTransform.position.y + 2.0f;
					tmpVec.z = objectTransform.position.z -1.85f;
					fxBonusSMParticlesTransform.position = tmpVec;
				}
				else if (!enableDragon && dragonGO.activeSelf)
				{
					// Leaving dragon mode restores the runner, a 1.5 shadow and the box collider,
					// and drops the player straight onto minY with the jump reset, whatever height
					// the dragon was at.
					fxBonusSpecialModeParticles.enableEmission = false;
					dragonGO.SetActive(false);
					playerSkinnedGO.SetActive(true);
					playerHips.SetActive(true);
					
					tmpVec = playerShadowTransform.localScale;
					tmpVec.z = 1.5f;
					playerShadowTransform.localScale = tmpVec;
					tmpVec = playerShadowTransform.localScale;
					tmpVec.y = 1.5f;
					playerShadowTransform.localScale = tmpVec;
					tmpVec = playerShadowTransform.localScale;
					tmpVec.x = 1.5f;
					playerShadowTransform.localScale = tmpVec;
					playerBoxCollider.enabled = true;
					objectTransform.position = new Vector3(objectTransform.position.x, minY, objectTransform.position.z);
					jumpState = ON_FLOOR;
					jumpAcc = 1.0f;
					playerAnimator.SetBool(jumpId, false);
				}
				
				// UpArmor
				if (enableLifeUp && !goldArmorEnabled)
				{
					// Gold armor follows enableLifeUp: both models get the new material when the
					// flag changes, tracked by goldArmorEnabled so the swap happens once per
					// change.
					goldArmorEnabled = true;
					((Renderer)playerSkinnedGO.GetComponent(typeof(Renderer))).material = goldArmorMat;
					((Renderer)dragonPlayerSkinnedGO.GetComponent(typeof(Renderer))).material = goldArmorMat;
					AudioManager.PlaySoundFX(AudioManager.PLAYER_CALL);
				}
				else if (!enableLifeUp && goldArmorEnabled)
				{
					goldArmorEnabled = false;
					((Renderer)playerSkinnedGO.GetComponent(typeof(Renderer))).material = silverArmorMat;
					((Renderer)dragonPlayerSkinnedGO.GetComponent(typeof(Renderer))).material = silverArmorMat;
				}
				
				// Street plane should always belong to the current floor level
				if (minY <= PLAYER_BASE_Y)
					streetPlaneTransform.position = new Vector3(streetPlaneTransform.position.x, -3.5f, streetPlaneTransform.position.z);
				else if (minY <= PLAYER_SHIP_Y)
					streetPlaneTransform.position = new Vector3(streetPlaneTransform.position.x, 6.2f, streetPlaneTransform.position.z); 
					
				/// Lateral move for NearGallery/OnGallery /// 
				if (subState == NEAR_GALLERY)
				{
					// Reaching NEAR_GALLERY forgets the last gallery so its trigger is accepted
					// again.
					if (lastGalleryGO != null)
						lastGalleryGO = null;
					// Go to a point with lean effect
					if (currentDir == DIR_UP)
						if (objectTransform.position.x > pointToReach.x)
						{
							// The player slides at 15 units a second toward pointToReach, the lane
							// centre, and snaps onto it; this runs only while currentDir is
							// DIR_UP.
							objectTransform.position = new Vector3(objectTransform.position.x - (X_SPEED * deltaT), objectTransform.position.y, objectTransform.position.z);
							if (objectTransform.position.x <= pointToReach.x)
								objectTransform.position = new Vector3(pointToReach.x, objectTransform.position.y, objectTransform.position.z);
						}
						else if (objectTransform.position.x < pointToReach.x)
						{
							objectTransform.position = new Vector3(objectTransform.position.x + (X_SPEED * deltaT), objectTransform.position.y, objectTransform.position.z);
							if (objectTransform.position.x >= pointToReach.x)
								objectTransform.position = new Vector3(pointToReach.x, objectTransform.position.y, objectTransform.position.z);
						}
				}
				// Descent movement after enter a gallery
				else if (subState == ON_GALLERY)
				{
					// On a gallery, minY and maxY move by DESCENT_SPEED a second toward the lower
					// pair 0/1.8 when descentGallery is true or the upper pair 9.65/11.45 when
					// false, each clamped inside that range.
					float speed = DESCENT_SPEED * deltaT;
					if (enableInvincibility)
						speed *= 1.3f;
					if (descentGallery)
					{
						if (minY > PLAYER_BASE_Y)
							minY = Mathf.Clamp(minY - speed, PLAYER_BASE_Y, PLAYER_SHIP_Y);
						if (maxY > PLAYER_BASE_MAX_Y)
							maxY = Mathf.Clamp(maxY - speed, PLAYER_BASE_MAX_Y, PLAYER_SHIP_MAX_Y);
						// The gallery ends only when both values have arrived and the player has
						// left the gallery trigger; until then subState stays ON_GALLERY and input
						// stays blocked.
						if (minY <= PLAYER_BASE_Y && maxY <= PLAYER_BASE_MAX_Y && endGallery)
						{
							subState = NONE;
							endGallery = false;
						}
					}
					else
					{
						if (minY < PLAYER_SHIP_Y)
							minY = Mathf.Clamp(minY + speed, PLAYER_BASE_Y, PLAYER_SHIP_Y);
						if (maxY < PLAYER_SHIP_MAX_Y)
							maxY = Mathf.Clamp(maxY + speed, PLAYER_BASE_MAX_Y, PLAYER_SHIP_MAX_Y);
						if (minY >= PLAYER_SHIP_Y && maxY >= PLAYER_SHIP_MAX_Y && endGallery)
						{
							subState = NONE;
							endGallery = false;
						}
					}
				}
				
				/// Jump /// 
				if (!enableDragon)
					if (jumpState == ON_FLOOR)
					{
						// On the floor, footsteps restart if stopped and smoke emission is set to
						// 31 each frame.
						if (LoopHandler.enableSound != 0)
							if (footstepASource != null && !footstepASource.isPlaying)
								footstepASource.Play();
						fxSmokeParticles.emissionRate = 31;
					}
					else if (jumpState == JUMP_RISE)
					{
						if (fxSmokeParticles.emissionRate > 0)
							fxSmokeParticles.emissionRate = 0;
						// Rising runs at 12 × jumpAcc a second with jumpAcc at 1, so on the lower
						// floor y goes from 0 to maxY 1.8 in 0.15 s before falling begins.
						objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y + Y_SPEED * jumpAcc * deltaT, objectTransform.position.z);
						if (objectTransform.position.y >= maxY)
						{ 
							objectTransform.position = new Vector3(objectTransform.position.x, maxY, objectTransform.position.z);
							jumpState = JUMP_FALL;
						}
					}
					else if (jumpState == JUMP_FALL)
					{
						// Falling first keeps rising while jumpAcc drops from 1 to 0 at 4 a
						// second: over 0.25 s that adds 12 × 0.125 = 1.5, a peak near 3.3 on the
						// lower floor, under the cap of maxY + 3. jumpAcc then goes down to -2, so
						// the drop reaches 24 units a second.
						jumpAcc = Mathf.Clamp(jumpAcc - 4.0f * deltaT, -2.0f, 1.0f);
						objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y + Y_SPEED * jumpAcc * deltaT, objectTransform.position.z);
						if (objectTransform.position.y >= maxY + 3.0f)
							objectTransform.position = new Vector3(objectTransform.position.x, maxY + 3.0f, objectTransform.position.z);
						// Landing snaps to minY, so during a gallery the jump ends on the moving
						// floor height, higher or lower than where it began.
						if (objectTransform.position.y <= minY)
						{
							objectTransform.position = new Vector3(objectTransform.position.x, minY, objectTransform.position.z);
							jumpState = ON_FLOOR;
							jumpAcc = 1.0f;
							playerAnimator.SetBool(jumpId, false);
						}
					}
					
				// Fly
				if (enableDragon)
				{
					if (fxSmokeParticles.emissionRate > 0)
						fxSmokeParticles.emissionRate = 0;
					// Dragon height changes at 10 × flyDir a second and is clamped to 1..4.5;
					// touching either bound zeroes flyDir, so steering builds up again from 0.
					objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y + FLY_SPEED * flyDir * deltaT, objectTransform.position.z);
					if (objectTransform.position.y <= 1.0f)
					{
						objectTransform.position = new Vector3(objectTransform.position.x, 1.0f, objectTransform.position.z);
						flyDir = 0;
					}
					else if (objectTransform.position.y >= 4.5f)
					{
						objectTransform.position = new Vector3(objectTransform.position.x, 4.5f, objectTransform.position.z);
						flyDir = 0;
					}
					// If Flight1 has stopped it is crossfaded back in and the footstep source
					// restarts.
					if (!((Animation)dragonGO.GetComponent(typeof(Animation))).IsPlaying("Flight1"))
					{
						((Animation)dragonGO.GetComponent(typeof(Animation))).CrossFade("Flight1", 0.1f);
						if (LoopHandler.enableSound != 0)
							if (footstepASource != null && !footstepASource.isPlaying)
								footstepASource.Play();
					}
					// Wing beats bounce Flight1 between normalized times 0.3 and 0.55: forward at
					// 0.8 until 0.55, then backward at -0.8 until 0.3.
					if (flyState == WING_DOWN)
					{
						if (((Animation)dragonGO.GetComponent(typeof(Animation)))["Flight1"].speed != 0.8f)
							((Animation)dragonGO.GetComponent(typeof(Animation)))["Flight1"].speed = 0.8f;
						if (((Animation)dragonGO.GetComponent(typeof(Animation)))["Flight1"].normalizedTime >= 0.55f)
						{
							((Animation)dragonGO.GetComponent(typeof(Animation)))["Flight1"].normalizedTime = 0.55f;
							flyState = WING_UP;
						}
					}
					else if (flyState == WING_UP)
					{
						if (((Animation)dragonGO.GetComponent(typeof(Animation)))["Flight1"].speed != -0.8f)
							((Animation)dragonGO.GetComponent(typeof(Animation)))["Flight1"].speed = -0.8f;
						if (((Animation)dragonGO.GetComponent(typeof(Animation)))["Flight1"].normalizedTime <= 0.3f)
						{
							((Animation)dragonGO.GetComponent(typeof(Animation)))["Flight1"].normalizedTime = 0.3f;
							flyState = WING_DOWN;
						}
					}
				}
				
				/// Gallery descent /// 
				if (subState == ON_GALLERY && jumpState == ON_FLOOR)
					objectTransform.position = new Vector3(objectTransform.position.x, minY, objectTransform.position.z);
				
				/// FireballsShoot /// 
				if (enableFireballs && fireballsTimer >= FIREBALL_SHOOT_TTL)
				{
					// BasicAttack FireballShoot
					for (i = 0; i < fireballShootsPool.Length; i++)
						if (fireballShootsPool[i].isFree)	 
						{
							// One fireball every 0.5 s from the first free slot, each with two
							// particle bursts; after five the burst ends and the count refills to
							// 5, so a bonus gives five shots over about 2 s.
							fireballShootsPool[i].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
							currentFireballShoots--;
							fxSuperFireballParticles.Emit(20);
							fxSuperFireballParticles02.Emit(10);
							if (currentFireballShoots == 0) 
							{
								enableFireballs = false;
								currentFireballShoots = 5;
							}
							fireballsTimer = 0;
							break;
						}
				}
				
				/// Magnet /// 
				//** Fx magnet effect spinning
				Transform fxMagnetGM1 = null;
				if (enableMagnet)
				{
					fxMagnetGM1 = (Transform)magnetGO1.GetComponent(typeof(Transform));
					if (!magnetGO1.activeSelf)
					{
						magnetGO1.SetActive(true);
						// The duration is read when the ring first appears: 6 s at level 1 up to
						// 16 s at level 6, two seconds per level.
						switch(LoopHandler.magnetDurationLevel)
						{
						case 1: magnetTTL = 6.0f; break;
						case 2: magnetTTL = 8.0f; break;
						case 3: magnetTTL = 10.0f; break;
						case 4: magnetTTL = 12.0f; break;
						case 5: magnetTTL = 14.0f; break;
						case 6: magnetTTL = 16.0f; break;
						}
					}
					fxMagnetGM1.Rotate(0, 400 * deltaT, 0);
					// The inner ring pulses in scale between 1 and 1.5 (2 and 2.5 on the dragon)
					// and its alpha between 0.1 and 0.4, both driven by Time.time so they run on
					// smoothly across frames.
					float scal = 0f;
					if (!enableDragon)
						scal = 1 + Mathf.PingPong(Time.time * 1.7f, 0.5f);
					else
						scal = 2 + Mathf.PingPong(Time.time * 1.7f, 0.5f);
					((Transform)magnetGO2.GetComponent(typeof(Transform))).localScale = new Vector3(scal, scal, scal);
					colorMagnet.a = 0.1f + Mathf.PingPong(Time.time * 1.5f, 0.3f);
					((Renderer)magnetGO2.GetComponent(typeof(Renderer))).material.SetColor("_TintColor", colorMagnet);
					// Once magnetTimer reaches magnetTTL the magnet turns off and the branch below
					// fades the ring.
					magnetTimer += deltaT;
					if (magnetTimer >= magnetTTL)
					{
						magnetTimer = 0;
						enableMagnet = false;
					}
				}
				else if (magnetGO1.activeSelf)
				{
					// After the magnet ends the ring keeps spinning and fades at 0.6 alpha a
					// second, from at most 0.4, then is hidden; a pickup during the fade resumes
					// the pulse without reading the duration again.
					fxMagnetGM1 = (Transform)magnetGO1.GetComponent(typeof(Transform));
					fxMagnetGM1.Rotate(0, 400 * deltaT, 0);
					colorMagnet.a -= deltaT * 0.6f;
					((Renderer)magnetGO2.GetComponent(typeof(Renderer))).material.SetColor("_TintColor", colorMagnet);
					if (colorMagnet.a <= 0)
					{
						colorMagnet.a = 0;
						magnetGO1.SetActive(false);
					}
				}
				
				/// Invincibility /// 
				if (enableInvincibility)
				{
					// The shield object appears once when invincibility begins, with its two
					// sounds.
					if (!invincibilityGO.activeSelf)
					{
						AudioManager.PlaySoundFX(AudioManager.PLAYER_INVINCIBILITY);
						AudioManager.PlaySoundFX(AudioManager.PLAYER_CALL);
						invincibilityGO.SetActive(true);
					}
					// Shield alpha pulses between 0.1 and 0.6 and its texture scrolls up 3 a
					// second, the offset wrapped back into 0..1 so it stays small.
					colorInvincibility.a = 0.1f + Mathf.PingPong(Time.time * 2.0f, 0.5f);
					((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.SetColor("_TintColor", colorInvincibility);
					((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.mainTextureOffset += new Vector2(0, deltaT * 3.0f);
					if (((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.mainTextureOffset.y > 1)
						((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.mainTextureOffset -= new Vector2(0, 1);
					invincibilityTimer += deltaT;
					// After invincibilityTTL the flag clears and alpha is set to 0.6, so the fade
					// below starts from a known value.
					if (invincibilityTimer >= invincibilityTTL)
					{
						invincibilityTimer = 0;
						colorInvincibility.a = 0.6f;
						((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.SetColor("_TintColor", colorInvincibility);
						enableInvincibility = false;
					}
				}
				else if (invincibilityGO.activeSelf)
				{
					// The shield keeps scrolling while it fades; OnTriggerEnter also treats a
					// visible shield as invincible, so the 1.5 s fade still protects the player.
					colorInvincibility.a -= deltaT * 0.4f;
					((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.SetColor("_TintColor", colorInvincibility);
					if (colorInvincibility.a <= 0)
					{
						colorInvincibility.a = 0;
						invincibilityGO.SetActive(false);
					}
					((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.mainTextureOffset += new Vector2(0, deltaT * 3.0f);
					if (((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.mainTextureOffset.y > 1)
						((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.mainTextureOffset -= new Vector2(0, 1);
				}
					
				//** Movement of ship -|- roll
				if (subState != ON_CROSS)
				{
					// currentSpeed is recomputed here each frame from zAccelerationFactor, 15 to
					// 21 units a second.
					currentSpeed = Z_SPEED * zAccelerationFactor;
					if (currentDir == DIR_UP || currentDir == DIR_DOWN)
					{	
						// Adjust camera along Y-axis
						float deltaYMovement = 0f;
						// The camera's height follows the player at 3 units a second, or 6 during
						// a gallery so it keeps up with the 5.9 a second floor change.
						float cameraDistFromPlayer = 0f;
						if (subState == ON_GALLERY) // higher speed during gallery descending
							deltaYMovement = 6.0f * deltaT;
						else
							deltaYMovement = 3.0f * deltaT;
						if (!enableDragon) // normal camera mode
						{
							// Normal camera: the gap is measured before the player moves. Above 5
							// the camera moves at 1.2 times the player's speed to close it;
							// otherwise it is locked 5 units behind along forward.z.
							cameraDistFromPlayer = Mathf.Abs(objectTransform.position.z - cameraTransform.position.z);
							
							// Adjust position along Z-axis
							objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z + objectTransform.forward.z * currentSpeed * deltaT);
							if (cameraDistFromPlayer > CAMERA_DIST_FROM_PLAYER)
							{
								cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y, cameraTransform.position.z + objectTransform.forward.z * currentSpeed * 1.2f * deltaT);
								if (cameraDistFromPlayer < CAMERA_DIST_FROM_PLAYER)
									cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y, objectTransform.position.z - objectTransform.forward.z * CAMERA_DIST_FROM_PLAYER);
							}
							else
								cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y, objectTransform.position.z - objectTransform.forward.z * CAMERA_DIST_FROM_PLAYER);
							// Height steps toward player y + 4 by deltaYMovement and snaps onto it
							// within one step, so it settles without jitter: camera at 10, target
							// 4 and step 0.2 give 9.8 next frame.
							if (cameraTransform.position.y < objectTransform.position.y + CAMERA_BASE_Y - deltaYMovement)
								cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y + deltaYMovement, cameraTransform.position.z);
							else if (cameraTransform.position.y > objectTransform.position.y + CAMERA_BASE_Y + deltaYMovement)
								cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y - deltaYMovement, cameraTransform.position.z);
							else
								cameraTransform.position = new Vector3(cameraTransform.position.x, objectTransform.position.y + CAMERA_BASE_Y, cameraTransform.position.z);
						}
						else // special mode camera mode
						{
							cameraDistFromPlayer = Mathf.Abs(objectTransform.position.z - cameraTransform.position.z);
							
							// Adjust position along Z-axis
							objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z + objectTransform.forward.z * currentSpeed * deltaT);
							// Dragon camera: it stays put until the player is 9 units ahead, then
							// locks 9 behind; its height tracks player y + 5.5 only while
							// descentGallery is true.
							if (cameraDistFromPlayer >= CAMERA_Z_SPECIAL_MODE)
								cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y, objectTransform.position.z - objectTransform.forward.z * CAMERA_Z_SPECIAL_MODE);
							if (descentGallery)
								if (cameraTransform.position.y < objectTransform.position.y + CAMERA_BASE_Y_SPECIAL_MODE - deltaYMovement)
									cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y + deltaYMovement, cameraTransform.position.z);
								else if (cameraTransform.position.y > objectTransform.position.y + CAMERA_BASE_Y_SPECIAL_MODE + deltaYMovement)
									cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y - deltaYMovement, cameraTransform.position.z);
								else
									cameraTransform.position = new Vector3(cameraTransform.position.x, objectTransform.position.y + CAMERA_BASE_Y_SPECIAL_MODE, cameraTransform.position.z);
						}
					}
					// Change lane with movement effect
					if (currentDir == DIR_UP)
					{
						// Smooth lateral translation
						if (lateralMoveState == GO_RIGHT)
						{
							// Slot moves advance x at 6 units a second (0.4 of X_SPEED) and stop
							// on xToReach; GO_RIGHT lowers x, GO_LEFT raises it.
							objectTransform.position = new Vector3(objectTransform.position.x - X_SPEED * 0.4f * deltaT, objectTransform.position.y, objectTransform.position.z);
							if (objectTransform.position.x <= xToReach)
							{
								objectTransform.position = new Vector3(xToReach, objectTransform.position.y, objectTransform.position.z);
								lateralMoveState = NONE;
							}
						}
						else if (lateralMoveState == GO_LEFT)
						{
							objectTransform.position = new Vector3(objectTransform.position.x + X_SPEED * 0.4f * deltaT, objectTransform.position.y, objectTransform.position.z);
							if (objectTransform.position.x >= xToReach)
							{
								objectTransform.position = new Vector3(xToReach, objectTransform.position.y, objectTransform.position.z);
								lateralMoveState = NONE;
							}
						}
						// The camera copies the player's x, then is clamped to ±2.24, so at the
						// outer slots (±3.2) the player sits off the screen centre.
						cameraTransform.position = new Vector3(objectTransform.position.x, cameraTransform.position.y, cameraTransform.position.z);
						
						// Adjust camera along X-axis
						if (cameraTransform.position.x <= cameraRightPoint.x) 
							cameraTransform.position = new Vector3(cameraRightPoint.x, cameraTransform.position.y, cameraTransform.position.z);
						else if (cameraTransform.position.x >= cameraLeftPoint.x) 
							cameraTransform.position = new Vector3(cameraLeftPoint.x, cameraTransform.position.y, cameraTransform.position.z);
					}
				}
				
				//** Fx layer
				if (fxBonusParticles.enableEmission)
				{
					// Both bonus particle systems share fxBonusParticlesTimer, reset at each
					// pickup, and stop emitting 0.5 s after it.
					fxBonusParticlesTimer += deltaT;
					if (fxBonusParticlesTimer >= FX_BONUS_TTL)
						fxBonusParticles.enableEmission = false;
				}
				if (fxBonusSpecialModeParticles.enableEmission)
				{
					fxBonusParticlesTimer += deltaT;
					if (fxBonusParticlesTimer >= FX_BONUS_TTL)
						fxBonusSpecialModeParticles.enableEmission = false;
				}
				
				//** Shadow height
				if (subState != ON_GALLERY)
					if (descentGallery)
						playerShadowTransform.position = new Vector3(playerShadowTransform.position.x, PLAYER_BASE_Y + 0.05f, playerShadowTransform.position.z);
					else
						playerShadowTransform.position = new Vector3(playerShadowTransform.position.x, PLAYER_SHIP_Y + 0.05f, playerShadowTransform.position.z);
				else if (subState == ON_GALLERY)
					playerShadowTransform.position = new Vector3(playerShadowTransform.position.x, objectTransform.position.y + 0.05f, playerShadowTransform.position.z);
					
			}
			// Dead
			else if (state == DEAD)
			{
				// Disable particle effects
				if (fxSmokeParticles.emissionRate > 0)
					fxSmokeParticles.emissionRate = 0;
				
				// Disable invincibility
				if (invincibilityGO.activeSelf)
				{
					// Dead: the shield fades at 0.5 alpha a second and is hidden at 0.
					colorInvincibility.a -= deltaT * 0.5f;
					((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.SetColor("_TintColor", colorInvincibility);
					if (colorInvincibility.a <= 0)
					{
						colorInvincibility.a = 0;
						invincibilityGO.SetActive(false);
					}
					((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.mainTextureOffset += new Vector2(0, deltaT * 3.0f);
					if (((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.mainTextureOffset.y > 1)
						((Renderer)invincibilityGO.GetComponent(typeof(Renderer))).material.mainTextureOffset -= new Vector2(0, 1);
				}
				
				// Disable magnet
				if (magnetGO1.activeSelf)
				{
					// The magnet ring stays on the player's x and z at its own height, spinning
					// round z here, while it fades.
					tmpVec.x = objectTransform.position.x;
					tmpVec.y = ((Transform)magnetGO1.GetComponent(typeof(Transform))).position.y;
					tmpVec.z = objectTransform.position.z;
					((Transform)magnetGO1.GetComponent(typeof(Transform))).position = tmpVec;
					((Transform)magnetGO1.GetComponent(typeof(Transform))).Rotate(0, 0, 400 * deltaT);
					colorMagnet.a -= deltaT * 0.6f;
					((Renderer)magnetGO2.GetComponent(typeof(Renderer))).material.SetColor("_TintColor", colorMagnet);
					if (colorMagnet.a <= 0)
					{
						colorMagnet.a = 0;
						magnetGO1.SetActive(false);
					}
				}
				
				// Disable fx
				if (fxBonusParticles.enableEmission)
					fxBonusParticles.enableEmission = false;
				if (fxBonusSpecialModeParticles.enableEmission)
					fxBonusSpecialModeParticles.enableEmission = false;
				
				// Armor
				if (enableLifeUp)
				{
					// Wait for camera repositioning on lane (just if player has armor and thus revives)
					if (currentDir == DIR_UP)
						if (cameraTransform.position.x > cameraCenterPoint.x)
						{
							// With armor, the camera slides at 8 units a second along its right
							// axis toward cameraCenterPoint.x, and waitForCamReposition clears on
							// arrival or at once if already there. Without armor, game over is
							// requested once shield and magnet visuals are gone.
							cameraTransform.position = new Vector3(cameraTransform.position.x + cameraTransform.right.x * CAMERA_X_SPEED * deltaT, cameraTransform.position.y, cameraTransform.position.z);
							if (cameraTransform.position.x <= cameraCenterPoint.x)
							{
								waitForCamReposition = false;
								cameraTransform.position = new Vector3(cameraCenterPoint.x, cameraTransform.position.y, cameraTransform.position.z);
							}
						}
						else if (cameraTransform.position.x < cameraCenterPoint.x)
						{
							cameraTransform.position = new Vector3(cameraTransform.position.x - cameraTransform.right.x * CAMERA_X_SPEED * deltaT, cameraTransform.position.y, cameraTransform.position.z);
							if (cameraTransform.position.x >= cameraCenterPoint.x)
							{
								waitForCamReposition = false;
								cameraTransform.position = new Vector3(cameraCenterPoint.x, cameraTransform.position.y, cameraTransform.position.z);
							}
						}
						else
							waitForCamReposition = false;
				}
				// Enter GameOver
				else if (!invincibilityGO.activeSelf && !magnetGO1.activeSelf)
					LoopHandler.needGameOverState = true;
				
				// Audio stop
				if (LoopHandler.enableSound != 0)
					if (footstepASource != null && footstepASource.isPlaying)
					{
						// Footsteps fade at 0.75 a second, about 1.3 s from full; at 0 the source
						// stops and its volume returns to 1 for the next play.
						footstepASource.volume -= deltaT * 0.75f;
						if (footstepASource.volume <= 0)
						{
							footstepASource.volume = 1;
							footstepASource.Stop();
						}
					}
			}
			
			///// Camera UI
			StageHandler.cameraUITransform.position = cameraTransform.position;
			// The UI camera copies the main camera's position and angles each unpaused frame.
			StageHandler.cameraUITransform.eulerAngles = cameraTransform.eulerAngles;
		}
	}
	
	
	/// <summary>
	/// Removes the ragdoll spawned at death together with the player and calls the asset unload
	/// hook.
	/// </summary>
	public virtual void OnDestroy()
	{
		if (ragdollTransform != null)
			Destroy(ragdollTransform.gameObject);
		
		// Unload assets
		UnloadInGameAssets();
	}
	
	
	/// <summary>
	/// Acts only in LIVE, choosing by the other object's layer among enemies and pits, gallery
	/// zones, bonuses and stage markers; the first matching branch wins.
	/// </summary>
	public virtual void OnTriggerEnter (Collider other)
	{
		// Local vars
		if (state == LIVE)
		{
			int otherLayer = other.gameObject.layer;
			EnemyHandler eh = null;
			
			/// Colliding with enemy or trap /// 
			if ((otherLayer == StageHandler.ENEMY_01 || otherLayer == StageHandler.ENEMY_02) && !invincibilityGO.activeSelf && !enableInvincibility || otherLayer == StageHandler.ENEMY_03 && !invincibilityGO.activeSelf && !enableInvincibility)
			{
				// Special mode
				if (enableDragon)
				{
					// A hit counts only when neither the invincibility flag nor a visible shield
					// is on. In dragon mode pits (ENEMY_03) are ignored; other enemies cost 15
					// life, and a ZOMBIE_DRAGON_01 empties it, ending dragon mode in the next
					// Update.
					if (otherLayer != StageHandler.ENEMY_03)
					{
						eh = (EnemyHandler)other.gameObject.GetComponent(typeof(EnemyHandler));
						specialModeLife -= 15.0f;
						if (specialModeLife <= 0)
							specialModeLife = 0;
						if (eh != null && eh.type == EnemyHandler.ZOMBIE_DRAGON_01)
							specialModeLife = 0;
						AudioManager.PlaySoundFX(AudioManager.PLAYER_CRASH);
					}
				}
				// Normal mode
				else
				{
					// On foot, anything tagged MONSTER kills; otherwise an object kills unless its
					// ElementHandler state equals this class's DEAD, and an object without an
					// ElementHandler kills too.
					bool destroyed = false;
					ElementHandler elHand = null;
					if (other.gameObject.tag == StageHandler.MONSTER)
						destroyed = true;
					else
					{
						elHand = (ElementHandler)other.gameObject.GetComponent(typeof(ElementHandler));
						if ((elHand != null && elHand.state != DEAD) || elHand == null)
							destroyed = true;
					}
					if (destroyed)
					{
						// Spawn ragdoll
						ragdollTransform = (Transform)Object.Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
						// The ragdoll sits beside the player in the hierarchy and is kept in
						// ragdollTransform for OnDestroy to remove.
						ragdollTransform.parent = objectTransform.parent;
						state = DEAD;
						// causeOfDeath is PIT for ENEMY_03, with the street plane dropped to -10;
						// MONSTER for the tag; OTHER for anything else.
						if (otherLayer == StageHandler.ENEMY_03)
						{
							streetPlaneTransform.position = new Vector3(streetPlaneTransform.position.x, -10, streetPlaneTransform.position.z);
							causeOfDeath = PIT;
						}
						else if (other.gameObject.tag == StageHandler.MONSTER)
							causeOfDeath = MONSTER;
						else
							causeOfDeath = OTHER;
						// Removing the collider stops further triggers on this body; the shadow
						// and both models are hidden, leaving the ragdoll.
						Object.Destroy((Collider)GetComponent(typeof(Collider)));
						playerShadowTransform.gameObject.SetActive(false);
						goldArmorEnabled = false;
						((Renderer)playerSkinnedGO.GetComponent(typeof(Renderer))).material = silverArmorMat;
						dragonGO.SetActive(false);
						playerSkinnedGO.SetActive(false);
						playerHips.SetActive(false);
				
						// Audio
						if (otherLayer == StageHandler.ENEMY_03 && (other.CompareTag(StageHandler.WATER) || other.CompareTag(StageHandler.LAVA)))
						{
							// Pits tagged WATER or LAVA spawn a splash 1.75 below the player,
							// removed after 3 s.
							Transform splashFx = null;
							if (other.CompareTag(StageHandler.WATER))
								splashFx = (Transform)Object.Instantiate(waterSplashFxPrefab, objectTransform.position - new Vector3(0, 1.75f, 0), waterSplashFxPrefab.rotation);
							else
								splashFx = (Transform)Object.Instantiate(lavaSplashFxPrefab, objectTransform.position - new Vector3(0, 1.75f, 0), lavaSplashFxPrefab.rotation);
							splashFx.parent = objectTransform.parent;
							Destroy(splashFx.gameObject, 3);
							AudioManager.PlaySoundFX(AudioManager.PLAYER_SPLASH);
							AudioManager.PlaySoundFX(AudioManager.PLAYER_DAMAGE);
						}
						else {
							AudioManager.PlaySoundFX(AudioManager.PLAYER_CRASH);
							AudioManager.PlaySoundFX(AudioManager.PLAYER_DAMAGE);
							AudioManager.PlaySoundFX(AudioManager.ENEMY_SHIELD);
						}
					}
				}
			}
			/// Colliding with near gallery ///
			else if (otherLayer == StageHandler.NEAR_GALLERY && subState != ON_GALLERY)
			{
				// Touch tracking resets on devices but not in the editor, and any pending shot is
				// dropped; Update then steers the player to the lane centre.
				if (LoopHandler.devicePlatform != LoopHandler.PLATFORM_EDITOR)
				{
					currentFingerId = -1;
					startTouchPos.x = 0;
					startTouchPos.y = 0;
					endTouchPos.x = 0;
					endTouchPos.y = 0;
				}
				pointToReach = centerPoint;
				subState = NEAR_GALLERY;
				startLateralMove = true;
				isShooting = false;
			}
			/// Colliding with gallery /// 
			else if (otherLayer == StageHandler.GALLERY && descentGallery)
			{
				// Each gallery object counts once: a repeated enter from it returns at once.
				if (lastGalleryGO == other.gameObject)
					return;
				lastGalleryGO = other.gameObject;
				subState = ON_GALLERY;
				descentGallery = false;
				// The player is moved to 13 units back along its forward from the gallery's
				// origin, keeping its height, so each floor change starts from the same spot
				// relative to the gallery. The next branch does the same in the other direction.
				tmpVec = ((Transform)other.gameObject.GetComponent(typeof(Transform))).position - objectTransform.forward * 13;
				tmpVec.y = objectTransform.position.y;
				objectTransform.position = tmpVec;
			}
			else if (otherLayer == StageHandler.GALLERY && !descentGallery)
			{
				if (lastGalleryGO == other.gameObject)
					return;
				lastGalleryGO = other.gameObject;
				subState = ON_GALLERY;
				descentGallery = true;
				tmpVec = ((Transform)other.gameObject.GetComponent(typeof(Transform))).position - objectTransform.forward * 13;
				tmpVec.y = objectTransform.position.y;
				objectTransform.position = tmpVec;
			}
			/// Colliding with bonus /// 
			else if (otherLayer == StageHandler.BONUS_COIN || otherLayer == StageHandler.BONUS_STAR || otherLayer == StageHandler.BONUS_MAGNET || otherLayer == StageHandler.BONUS_WEAPON)
			{
				if (otherLayer == StageHandler.BONUS_COIN)
				{
					// Coins and stars only raise ScoreHandler counts and play a sound.
					ScoreHandler.coinsCollectedCount++;
					AudioManager.PlaySoundFX(AudioManager.BONUS_COIN);
				}
				else if (otherLayer == StageHandler.BONUS_STAR)
				{
					ScoreHandler.starsPickedCount++;
					AudioManager.PlaySoundFX(AudioManager.BONUS_STAR);
				}
				// The magnet's ring and time are run by Update; a new magnet starts its time again
				else if (otherLayer == StageHandler.BONUS_MAGNET)
				{
					enableMagnet = true;
					magnetTimer = 0;
					AudioManager.PlaySoundFX(AudioManager.BONUS_MAGNET);
				}
				// The weapon picked up, told by its tag, is armed with a full load in place of the
				// one in hand; its first shot is armed by Update and the HUD follows
				else
				{
					// Five separate CompareTag results; a pickup of the weapon already held
					// refills it, and Update presets the timer only when that weapon was off
					// before.
					spearEnabled = other.CompareTag(StageHandler.WPN_SPEAR);
					daggerEnabled = other.CompareTag(StageHandler.WPN_DAGGER);
					arrowsEnabled = other.CompareTag(StageHandler.WPN_ARROWS);
					holyWaterEnabled = other.CompareTag(StageHandler.WPN_HOLY_WATER);
					swordEnabled = other.CompareTag(StageHandler.WPN_SWORD);
					if (spearEnabled)
						currentSpearShoots = maxSpearShoots;
					else if (daggerEnabled)
						currentDaggerShoots = maxDaggerShoots;
					else if (arrowsEnabled)
						currentArrowsShoots = maxArrowsShoots;
					else if (holyWaterEnabled)
						currentHolyWaterShoots = maxHolyWaterShoots;
					else if (swordEnabled)
						currentSwordShoots = maxSwordShoots;
					LoopHandler.needWpnUIUpdate = true;
					AudioManager.PlaySoundFX(AudioManager.BONUS_WEAPON);
				}
				// The bonus leaves the road, back to the generator's pool
				other.gameObject.SetActive(false);
				// Restarting the shared timer gives the bonus particles 0.5 s more; the dragon or
				// runner system is chosen by the current mode.
				fxBonusParticlesTimer = 0;
				if (enableDragon && !fxBonusSpecialModeParticles.enableEmission)
					fxBonusSpecialModeParticles.enableEmission = true;
				else if (!enableDragon && !fxBonusParticles.enableEmission)
					fxBonusParticles.enableEmission = true;
			}
			/// Colliding with special gameobjects /// 
			// EndOfEnv
			else if (otherLayer == StageHandler.END_OF_ENV)
				StageHandler.reachedEndOfEnv = true;
			// StartGen
			else if (otherLayer == StageHandler.START_GEN)
			{
				// A START_GEN marker requests a level-up, turns generation on and sets the
				// generator height just above the marker; STOP_GEN turns it off.
				StageHandler.needLevelUp = true;
				ElementsGenerator.generationEnabled = true;
				ElementsGenerator.currentYGenPos = ((Transform)other.GetComponent(typeof(Transform))).position.y + 0.01f;
			}
			// StopGen
			else if (otherLayer == StageHandler.STOP_GEN) 
				ElementsGenerator.generationEnabled = false;
			// OpenDoor
			else if (otherLayer == StageHandler.OPEN_DOOR)
			{
				// Door markers pick the enter or exit animation by tag; other tags do nothing.
				if (other.CompareTag(StageHandler.DOOR_ENTER))
					ObjectHandler.needDoorEnterAnim = true;
				else if (other.CompareTag(StageHandler.DOOR_EXIT))
					ObjectHandler.needDoorExitAnim = true;
			}
			// ChangeFootstep
			else if (otherLayer == StageHandler.CHANGE_FOOTSTEP)
				/// AUDIO
				if (LoopHandler.enableSound != 0)
					if (footstepASource != null)
					{
						// Same stage-based footstep choice as in Update's BORN step.
						if (StageHandler.actualEnv == StageHandler.STAGE_01_STATE)
						{
							footstepASource.clip = playerFootstep01AClip;
							footstepASource.pitch = 1.2f;
						}
						else if (StageHandler.actualEnv == StageHandler.STAGE_02_STATE || StageHandler.actualEnv == StageHandler.STAGE_03_STATE)
						{
							footstepASource.clip = playerFootstep02AClip;
							footstepASource.pitch = 1.2f;
						}
						if (footstepASource.clip != null && !footstepASource.isPlaying)
							footstepASource.Play();
					}
		}
	}
	
	
	/// <summary>
	/// Leaving a gallery trigger in LIVE sets endGallery; once minY and maxY are at their target,
	/// Update returns subState to NONE.
	/// </summary>
	public virtual void OnTriggerExit (Collider other)
	{
		// Local vars
		if (state == LIVE)
		{
			int otherLayer = other.gameObject.layer;
			
			/// Colliding with gallery /// 
			if (otherLayer == StageHandler.GALLERY)
				endGallery = true;
		}
	}
	
	
	/// <summary>
	/// Takes the current gravity reading as the rest pose: FromToRotation maps (0, 0, -1), the
	/// reading of a device lying face up, onto it, and the inverse maps it back, so the same
	/// reading later comes out as (0, 0, -1) with zero x.
	/// </summary>
	public static void CalibrateAccelerometer()
	{
		Vector3 acceleration = Input.acceleration;
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), acceleration);
		calibrationQuaternion = Quaternion.Inverse(rotateQuaternion);
	}
	
	
	/// <summary>
	/// Rotates a raw reading by the stored calibration; Update uses only x of the result, so
	/// tilting away from the calibrated pose steers.
	/// </summary>
	public virtual Vector3 FixAcceleration(Vector3 acceleration)
	{
		Vector3 fixedAcceleration = calibrationQuaternion * acceleration;
		return fixedAcceleration;
	}
}
