/*
 * Runs one stage of play. It preallocates pools of track blocks, moves one off-screen block per
 * frame to a placement cursor ahead of the player, and rotates the scene through the jungle, cave
 * and canyon pools under a day, sunset and night cycle. Init arms Update, whose stageState goes
 * INITIALIZING, WAITING, UPDATING; Clear sets CLEARING so the next Update disables the component,
 * and ClearFinal destroys everything spawned. In UPDATING a timed envSubState machine closes each
 * environment with a passage block, spawns a boss in the cave and swaps liveBlocksList. Some steps
 * wait on public statics this class only resets (reachedEndOfEnv) or sets and waits to see cleared
 * (envBossMode).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Public instance fields are assigned in the scene, while the NonSerialized public statics hold
/// the stage's shared state; a second instance of this class would read and overwrite the same
/// statics.
/// </summary>
[System.Serializable]
public class StageHandler : MonoBehaviour
{
	
	
	   // controllers
	    public Simple2TextHandler startGameTextScript;
	    /// <summary>
	    /// Helper controllers: all three get Init when play starts in WAITING and Clear in
	    /// ClearFinal; levelConfigScript and generatorScript also get LevelUp calls at each level
	    /// and environment step.
	    /// </summary>
	    public LevelsConfigurator levelConfigScript;
	    public ElementsGenerator generatorScript;
	    public ScoreHandler scoreScript;

		// scene objects
	    public GameObject dayLight;
	    /// <summary>
	    /// One light object per time of day; SetupEnvRenderSettings switches on the one matching
	    /// envTime, and the cave branch there and ClearFinal switch all three off.
	    /// </summary>
	    public GameObject sunsetLight;
	    public GameObject nightLight;
	    public Transform skyDayTransform;
	    /// <summary>
	    /// Sky objects per time of day; they are only ever switched on when
	    /// LoopHandler.gameGfxQuality is above 0.
	    /// </summary>
	    public Transform skySunsetTransform;
	    public Transform skyNightTransform;
	    /// <summary>
	    /// playerTransform is the live player instance; the static copy lets other classes reach it
	    /// and is rewritten each time CreatePlayer builds a new player.
	    /// </summary>
	    Transform playerTransform;
	    [NonSerialized] public static Transform playerObjectTransform;
	    /// <summary>
	    /// cameraTransform is the main camera and cameraUITransform the UI camera found by Awake;
	    /// Init and ClearFinal always move the two together to the same pose.
	    /// </summary>
	    Transform cameraTransform;
	    [NonSerialized] public static Transform cameraUITransform;

	    /// <summary>
	    /// Parent of every spawned block and of the player, which lets ClearFinal and CleanUpScene
	    /// find them by walking its children.
	    /// </summary>
	    Transform objectTransform;

		// env prefabs
	    public Texture2D dayTimeLightmap;
	    /// <summary>
	    /// Far lightmap textures, one per time of day, written into every entry of
	    /// LightmapSettings.lightmaps according to envTime.
	    /// </summary>
	    public Texture2D sunsetTimeLightmap;
	    public Texture2D nightTimeLightmap;
	    public Texture2D undergroundLightmap;

	    /// <summary>
	    /// Prefabs are instantiated at their own stored position and rotation; BlocksPreallocation
	    /// then overrides the position of each block.
	    /// </summary>
	    public Transform playerPrefab;
	    
	    public Transform block01APrefab;
	    public Transform block01BPrefab;
	    public Transform block01CrossPrefab;
	    
	    /// <summary>
	    /// The four passage prefabs are instantiated once each, in the order EnterA, ExitA, EnterB,
	    /// ExitB, which fixes their indexes 0 to 3 in cavePassageBlocksList.
	    /// </summary>
	    public Transform block02Prefab;
	    public Transform block02EnterAPrefab;
	    public Transform block02EnterBPrefab;
	    public Transform block02ExitAPrefab;
	    public Transform block02ExitBPrefab;
	    
	    public Transform block03APrefab;
	    public Transform block03BPrefab;
	    public Transform block03CrossPrefab;

		// Image Effects
	    UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignettePPEffect;
	    /// <summary>
	    /// Image effects taken from the main camera in Awake; Awake enables them per platform and
	    /// SetupEnvRenderSettings sets bloom intensity per environment.
	    /// </summary>
	    UnityStandardAssets.ImageEffects.BloomOptimized bloomPPEffect;
	    UnityStandardAssets.ImageEffects.SunShafts sunShaftsPPEffect;
	    
		// dynamic vars
	    [NonSerialized] public static int INITIALIZING = 0;
	    
	    /// <summary>
	    /// Z base of the track; the first block sits 0.2 block lengths (19.99) beyond it.
	    /// </summary>
	    [NonSerialized] public static float STAGE_Z_POS;
	    
	    [NonSerialized] public static int PLAYER = 8;
	    [NonSerialized] public static int ENEMY_01 = 9;
	    [NonSerialized] public static int ENEMY_02 = 10;
	    [NonSerialized] public static int ENEMY_03 = 11;
	    [NonSerialized] public static int AVOID_GEN = 12;
	    [NonSerialized] public static int SEEKER = 13;
	    [NonSerialized] public static int BONUS_WEAPON = 14;
	    [NonSerialized] public static int BONUS_COIN = 15;
	    [NonSerialized] public static int BONUS_STAR = 16;
	    [NonSerialized] public static int BONUS_MAGNET = 17;
	    [NonSerialized] public static int MAGNET_FIELD = 18;
	    [NonSerialized] public static int INVINCIBILITY_FIELD = 19;
	    [NonSerialized] public static int STREET_PLANE = 20;
	    [NonSerialized] public static int RAGDOLL = 21;
	    [NonSerialized] public static int END_OF_ENV = 22;
	    [NonSerialized] public static int NEAR_GALLERY = 23;
	    [NonSerialized] public static int GALLERY = 24;
	    [NonSerialized] public static int GEN_POINT = 25;
	    [NonSerialized] public static int START_GEN = 26;
	    [NonSerialized] public static int STOP_GEN = 27;
	    [NonSerialized] public static int EXPLOSION = 28;
	    [NonSerialized] public static int OPEN_DOOR = 29;
	    [NonSerialized] public static int PLAYER_SHOOT = 30;
	    [NonSerialized] public static int CHANGE_FOOTSTEP = 31;
	    
	    /// <summary>
	    /// NEED_DESTROY and GEN_OBJECT are used here as GameObject tags, by CleanUpScene and
	    /// CreatePlayer respectively.
	    /// </summary>
	    [NonSerialized] public static string NEED_DESTROY = "need_destroy";
	    [NonSerialized] public static string LIGHT_OBJECT = "light_object";
	    [NonSerialized] public static string LIGHT_FX = "light_fx";
	    [NonSerialized] public static string LIGHT_FX_2 = "light_fx_2"; // cave passage block
	    [NonSerialized] public static string ENV_BASIC = "env_basic";
	    
	    [NonSerialized] public static string GEN_OBJECT = "gen_object";
	    
	    [NonSerialized] public static string COIN_01 = "coin_01";
	    [NonSerialized] public static string COIN_02 = "coin_02";
	    [NonSerialized] public static string COIN_03 = "coin_03";
	    [NonSerialized] public static string COIN_04 = "coin_04";
	    [NonSerialized] public static string COIN_05 = "coin_05";
	    [NonSerialized] public static string MONSTER = "monster";
	    
	    [NonSerialized] public static string DOOR_ENTER = "door_enter";
	    [NonSerialized] public static string DOOR_EXIT = "door_exit";
	    
	    [NonSerialized] public static string WPN_SPEAR = "wpn_spear";
	    [NonSerialized] public static string WPN_SWORD = "wpn_sword";
	    [NonSerialized] public static string WPN_DAGGER = "wpn_dagger";
	    [NonSerialized] public static string WPN_HOLY_WATER = "wpn_holy_water";
	    [NonSerialized] public static string WPN_ARROWS = "wpn_arrows";
	    [NonSerialized] public static string WPN_FIREBALL = "wpn_fireball";
	    
	    [NonSerialized] public static string JUNGLE_FOOTSTEP = "jungle_footstep";
	    [NonSerialized] public static string CAVE_FOOTSTEP = "cave_footstep";
	    [NonSerialized] public static string OBSTACLE_SMALL = "obstacle_small";
	    
	    [NonSerialized] public static string WATER = "water";
	    [NonSerialized] public static string LAVA = "lava";
	    
	    [NonSerialized] public static string LAVA_PRO_01 = "LavaProDaytime01";
	    [NonSerialized] public static string LAVA_PRO_02 = "LavaProDaytime02";
	    [NonSerialized] public static string LAVA_PRO_03 = "LavaProDaytime03";
	    
	    /// <summary>
	    /// Values of stageState together with INITIALIZING (0). NONE (-1) is also what Clear writes
	    /// into levels, env states, counters and block ids.
	    /// </summary>
	    [NonSerialized] public static int NONE = -1;
	   	[NonSerialized] public static int WAITING = 1;
	   	[NonSerialized] public static int UPDATING = 2;
	   	[NonSerialized] public static int CLEARING = 3;
	    
	    // camera positions
	    [NonSerialized] public static Vector3 CAM_MENU_POS = new Vector3 (0, 0, 5.0f);
	    /// <summary>
	    /// The MENU pose is applied by ClearFinal and the INGAME pose by Init.
	    /// </summary>
	    [NonSerialized] public static Vector3 CAM_MENU_ROT = new Vector3 (0, -180, 0);
	    [NonSerialized] public static Vector3 CAM_INGAME_POS = new Vector3 (0, 4, 0);
	    [NonSerialized] public static Vector3 CAM_INGAME_ROT = new Vector3 (20, 180, 0);
	    
	    // character lane positions
	    [NonSerialized] public static Vector3 LANE_LEFT_POS = new Vector3 (3.5f, 0, 0);
	    /// <summary>
	    /// The in-game camera is yawed 180 degrees and so looks down -Z, which puts screen left at
	    /// +X; hence the left lane at +3.5 and the right one at -3.5.
	    /// </summary>
	    [NonSerialized] public static Vector3 LANE_MIDDLE_POS = new Vector3 (0, 0, 0);
	    [NonSerialized] public static Vector3 LANE_RIGHT_POS = new Vector3 (-3.5f, 0, 0);
	    /// <summary>
	    /// How far the placement cursor steps after a block of each kind: 99.95 after a straight
	    /// (A, B or block 02), 49.95 after a cross and 24.95 after a passage entrance.
	    /// </summary>
	    [NonSerialized] public static float DEFAULT_BLOCK_LENGTH = 99.95f;
	    [NonSerialized] public static float CROSS_BLOCK_LENGTH = 49.95f;
	    [NonSerialized] public static float PASSAGE_BLOCK_LENGTH = 24.95f;
	    
	    /// <summary>
	    /// stageState, the levels and stageMode start at -1 (NONE); stageMode selects the
	    /// leaderboard in SaveData.
	    /// </summary>
	    [NonSerialized] public static int stageState = -1;
	    [NonSerialized] public static int currentLevel = -1;
	    [NonSerialized] public static int lastLevel = -1;
	    [NonSerialized] public static int stageMode = -1;
	    
	    /// <summary>
	    /// Init sets stageStartLevel to 1; needLevelUp is a one-shot request consumed by the next
	    /// UPDATING frame.
	    /// </summary>
	    [NonSerialized] public static int stageStartLevel;
	    [NonSerialized] public static bool needLevelUp;
	    
	    /// <summary>
	    /// Set true after each respawn and reset only by Clear.
	    /// </summary>
	    [NonSerialized] public static bool playerRecreated;
	    
	    /// <summary>
	    /// Last point at which the player was sampled for distance scoring; Clear puts it back to
	    /// the origin.
	    /// </summary>
	    [NonSerialized] public static Vector3 lastPlayerPos = Vector3.zero;
	    
	    /// <summary>
	    /// distTraveled is always exactDistTraveled cut to an int; both go back to 0 in Clear.
	    /// </summary>
	    [NonSerialized] public static int distTraveled;
	    [NonSerialized] public static float exactDistTraveled;
	    [NonSerialized] public static int lastDistTraveled;
	    
	    /// <summary>
	    /// Size of one distance step and the points it earns.
	    /// </summary>
	    [NonSerialized] public static float MIN_DIST_FOR_SCORE = 2.5f;
	    [NonSerialized] public static int DIST_SCORE = 1;
	    [NonSerialized] public static int destroyedBossCount;
	    
	    /// <summary>
	    /// Points given once each time the player reaches the end of an environment change.
	    /// </summary>
	    [NonSerialized] public static int ENV_SCORE = 250;
	    
	    [NonSerialized] public static int needMessageType = -1;
	    [NonSerialized] public static int MSG_NONE = -1;
	    
	    /// <summary>
	    /// envBossMode is set true when the boss step starts and the machine waits until it is
	    /// false again; envBossDefeated decides the boss bonus; envBossCounter parity picks which
	    /// boss spawns.
	    /// </summary>
	    [NonSerialized] public static bool envBossMode;
	    [NonSerialized] public static bool envBossDefeated;
	    [NonSerialized] public static int envBossCounter;
	    [NonSerialized] public static int envBossLevel = 1;

	    [NonSerialized] public static bool enableFakeShadows = true;
	    
	    /// <summary>
	    /// Values of envState and actualEnv: 0 is the jungle pool, 1 the cave pool, 2 the canyon
	    /// pool.
	    /// </summary>
	    [NonSerialized] public static int STAGE_01_STATE = 0;
	    [NonSerialized] public static int STAGE_02_STATE = 1;
	    [NonSerialized] public static int STAGE_03_STATE = 2;
	    
	    /// <summary>
	    /// envState is the pool blocks are now generated from and switches as soon as a passage
	    /// block is placed; actualEnv only catches up when reachedEndOfEnv is seen, so it names the
	    /// environment still around the player and picks which entrance passage is used.
	    /// </summary>
	    [NonSerialized] public static int envTime = -1;
	    [NonSerialized] public static int envState = -1;
	    [NonSerialized] public static int actualEnv = -1;
	    /// <summary>
	    /// Seconds of capped play time before an environment starts to close: 12 for the jungle and
	    /// canyon pools, 6 for the cave. stageUpTTL holds the active one and stageUpTimer counts
	    /// toward it.
	    /// </summary>
	    [NonSerialized] public static float STAGE_01_TTL = 12.0f;
	    [NonSerialized] public static float STAGE_02_TTL = 6.0f;
	    [NonSerialized] public static float STAGE_03_TTL = 12.0f;
	    float stageUpTimer;
	    float stageUpTTL;
	    
	    /// <summary>
	    /// NONE while the environment timer runs; otherwise one of the step codes below.
	    /// </summary>
	    int envSubState = -1;
	    
	    /// <summary>
	    /// Step order: NONE, then 0, 1, then 4 and 5 only when leaving the cave, then 2, 3 and back
	    /// to NONE.
	    /// </summary>
	    [NonSerialized] public static int WAIT_ENV_CROSS_DISABLE_STATE = 1;
	    [NonSerialized] public static int GEN_END_ENV_BLOCK_STATE = 2;
	    [NonSerialized] public static int WAIT_END_ENV_STATE = 3;
	    [NonSerialized] public static int GEN_ENV_BOSS_STATE = 4;
	    [NonSerialized] public static int WAIT_ENV_BOSS_DEFEAT_STATE = 5;
	    
	    [NonSerialized] public static int STOP_GEN_ENV_CROSS_STATE = 0;
	    
	    /// <summary>
	    /// Block type ids compared with BlockHandler.blockType and stored in nextNeededBlock and
	    /// lastPlacedBlock.
	    /// </summary>
	    [NonSerialized] public static int STAGE_BLOCK_01A = 0;
	    [NonSerialized] public static int STAGE_BLOCK_01B = 1;	    
	    [NonSerialized] public static int STAGE_BLOCK_01_CROSS = 2;
	    [NonSerialized] public static int STAGE_BLOCK_02 = 3;
	    [NonSerialized] public static int STAGE_BLOCK_02_ENTER = 4;
	    [NonSerialized] public static int STAGE_BLOCK_02_EXIT = 5;
	    [NonSerialized] public static int STAGE_BLOCK_03A = 6;
	    [NonSerialized] public static int STAGE_BLOCK_03B = 7;	    
	    [NonSerialized] public static int STAGE_BLOCK_03_CROSS = 8;
	    
	    /// <summary>
	    /// envTime advances day, sunset, night and back to day each time the cave leads into the
	    /// jungle pool.
	    /// </summary>
	    [NonSerialized] public static int ENV_DAY = 0;
	    [NonSerialized] public static int ENV_SUNSET = 1;
	    [NonSerialized] public static int ENV_NIGHT = 2;
	    
	    /// <summary>
	    /// stopEnvCrossGen is raised while an environment winds down and lowered when the change
	    /// completes; reachedEndOfEnv is the signal the last step waits for.
	    /// </summary>
	    [NonSerialized] public static bool stopEnvCrossGen;
	    [NonSerialized] public static bool reachedEndOfEnv;
	    /// <summary>
	    /// 0 while in or just after the jungle pool, 1 while in or just after the canyon pool; read
	    /// in the cave to choose which pool follows.
	    /// </summary>
	    int envCounter = -1;
	    /// <summary>
	    /// Block type BlocksPlacement searches for next.
	    /// </summary>
	    int nextNeededBlock = -1;
	    /// <summary>
	    /// Type of the block at the cursor; it decides how far the cursor steps before the next
	    /// block.
	    /// </summary>
	    int lastPlacedBlock = -1;
	    /// <summary>
	    /// Position where the next block goes. This initializer reads STAGE_Z_POS when the instance
	    /// is created; BlocksPreallocation and Clear compute it again.
	    /// </summary>
	    float currentBlockZPos = STAGE_Z_POS + (DEFAULT_BLOCK_LENGTH * 0.2f);
	    float currentBlockXPos = 0;
	    /// <summary>
	    /// Keeps ChangeBlocksPosDir from running again on each frame between a turn and the next
	    /// block placement.
	    /// </summary>
	    bool dirChangeManaged;
	    /// <summary>
	    /// liveBlocksList refers to one of the four pool objects rather than a copy, so its
	    /// RemoveAt and Push reorder that pool.
	    /// </summary>
	    UnityScript.Lang.Array liveBlocksList;
	    UnityScript.Lang.Array jungleBlocksList;
	    UnityScript.Lang.Array canyonBlocksList;
	    UnityScript.Lang.Array caveBlocksList;
	    UnityScript.Lang.Array cavePassageBlocksList;
	    
	    /// <summary>
	    /// Values of stageMode, each tied to one leaderboard in SaveData.
	    /// </summary>
	    [NonSerialized] public static int BEGINNER_MODE = 0;
	    [NonSerialized] public static int ADVANCED_MODE = 1;
	    
	    
	    /// <summary>
	    /// Caches transforms, the UI camera and the image effects and creates the empty pools that
	    /// BlocksPreallocation fills, so it must run before Init. Needs Camera.main and a child
	    /// named "Camera-UI" under this object's parent.
	    /// </summary>
	    public void Awake()
		{   
		    // Set components
		    objectTransform = base.GetComponent(typeof(Transform)) as Transform;
		    cameraTransform = Camera.main.GetComponent(typeof(Transform)) as Transform;
		    cameraUITransform = objectTransform.parent.Find("Camera-UI");
		    
		    // The UI camera is switched on here and is not switched off anywhere in this class.
		    var tempCameraCompUI = cameraUITransform.GetComponent(typeof(Camera)) as Camera;
		    tempCameraCompUI.enabled = true;

			// elements (prefabs only)
		    liveBlocksList = new UnityScript.Lang.Array ();
		    // Pools start empty; CreatePlayer and ClearFinal loop over them and do nothing until
		    // BlocksPreallocation has filled them.
		    jungleBlocksList = new UnityScript.Lang.Array ();
		    canyonBlocksList = new UnityScript.Lang.Array ();
		    caveBlocksList = new UnityScript.Lang.Array ();
		    cavePassageBlocksList = new UnityScript.Lang.Array ();
		    
		    
	       // Post Process - FX 
	       // :::::::::::::::::::::::::::::::::::::::
		    vignettePPEffect = (cameraTransform.GetComponent(typeof(UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration)) as UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration);
		    bloomPPEffect = (cameraTransform.GetComponent(typeof(UnityStandardAssets.ImageEffects.BloomOptimized)) as UnityStandardAssets.ImageEffects.BloomOptimized);
		    sunShaftsPPEffect = (cameraTransform.GetComponent(typeof(UnityStandardAssets.ImageEffects.SunShafts)) as UnityStandardAssets.ImageEffects.SunShafts);
		    // Without image effect support nothing is changed. In the editor all three effects are
		    // turned on; on iOS their stored states are left alone. On Android only a device whose
		    // model or name contains "SHIELD", and on Windows only without touch input, gets all
		    // three; other Android and Windows devices keep only sun shafts.
		    if(SystemInfo.supportsImageEffects){
		        if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS || LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR){
		            if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR){
		                vignettePPEffect.enabled = true;
		                bloomPPEffect.enabled = true;
		                sunShaftsPPEffect.enabled = true;
		            }
		        }else if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID || LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS){
		            if((LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID && (SystemInfo.deviceModel.Contains("SHIELD") || SystemInfo.deviceName.Contains("SHIELD"))) || 
		                (LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS && !Input.touchSupported)){
		                vignettePPEffect.enabled = true;
		                bloomPPEffect.enabled = true;
		                sunShaftsPPEffect.enabled = true;
		            }else{
		               	vignettePPEffect.enabled = false;
		                bloomPPEffect.enabled = false;
		                sunShaftsPPEffect.enabled = true;
		            } 
		        }
		    }
	       
		
		    AdjustUIToCurrentScreen();
		}

	
		//=======================================
		// AJUSTA A TELA PARA A RESOLUÇÃO ATUAL
		// :::::::::::::::::::::::::::::::::::::::
		public void AdjustUIToCurrentScreen(){
		//>>>>>> screen aspect ratio defs...
		// iPod Touch H.P.		2.133
		// iPod Touch H.P.		1.777
		// iPhone 3G		1.5
		// iPhone 4S		1.5
		// iPhone 5			1.77
		// Samsung Galaxy S6	1.777
		// Google Glass		1.777
		// iPad Air			1.333
		// MacBook Pro		1.6
		// ASUS Vivo Book	2.7
		// Xbox 360			1.777
		// Play station 4	1.777
		// Samsung Galaxy III 1.6
			var aspRatio = LoopHandler.yHeight/LoopHandler.xWidth;
			
			// The scale is the height-to-width ratio measured against 2/3, so a ratio of 2/3 gives
			// 1. A 16:9 landscape screen has ratio 0.5625, base scale 0.84375 and, after the 16:9
			// factor below, about 0.789.
			var hudNewScale = aspRatio/0.6666667f;
			
			//>>> correct hud scale for different aspect ratios and devices....
			   float tHandlerValue = 1;
			   // Per-aspect correction factor; an aspect constant not listed here keeps the factor
			   // 1.
			   if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_3_2) 			tHandlerValue = 1;
			   else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3) 	tHandlerValue = 0.9f;
			   else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10) 	tHandlerValue = 0.97f;
			   else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3) 	tHandlerValue = 0.95f;
			   else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B) 	tHandlerValue = 0.945f;
			   else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9) 	tHandlerValue = 0.935f;
			   else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_9_5) 	tHandlerValue = 1;
			   
			   hudNewScale *= tHandlerValue;
		    
		}
		//___________%_______________
		
		
		//::: ASSETS
		//===================================
		// CARREGAR ASSETS IN GAME
		// :::::::::::::::::::::::::::::::::::::::
		
		public void LoadInGameAssets(){
		}
		
		
		//==================================
		// DESCARREGAR ASSETS IN GAME
		// :::::::::::::::::::::::::::::::::::::::
		
		public void UnloadInGameAssets(){
		}
		
		//:: OUTROS
		//::::::::::::::::::::::::::::::::::::::::::
		
		
		
		//==================================
		// PRÉ AQUECIMENTO
		// :::::::::::::::::::::::::::::::::::::::
		public void WarmUp(){
		    // Forwards to the generator; Init calls it before the block pools are built.
		    generatorScript.WarmUp();
		}
		
		
		//==================================
		// CRIAR PLAYER
		// :::::::::::::::::::::::::::::::::::::::
		public System.Collections.IEnumerator CreatePlayer(){
		    // prefab
		    playerTransform = (Transform)Instantiate (playerPrefab, playerPrefab.position, playerPrefab.rotation);
            // Parenting under this object lets ClearFinal's child sweep destroy the player as
            // well. The static copy is updated so other classes see the new instance.
            playerTransform.parent = objectTransform;
            playerObjectTransform = playerTransform;
            // Resumes on the next frame, so the generation point lookup runs after the new player
            // has existed for one frame.
            yield return null;
            
            // localiza object gen point in game...
            GameObject genPointObject = GameObject.FindWithTag(GEN_OBJECT);
            // Needs an active object tagged GEN_OBJECT; without one FindWithTag returns null and
            // the GetComponent call on it fails.
            generatorScript.SetGenPoint((Transform)genPointObject.GetComponent(typeof(Transform))); 
            
            // Every pooled block, in use or parked, gets the new player transform, so this must
            // follow BlocksPreallocation; on a respawn it replaces the destroyed player's
            // transform.
            int i;
            BlockHandler newBlockScript;

            for(i = 0; i < jungleBlocksList.length; ++i){
                newBlockScript = (BlockHandler)jungleBlocksList[i];
                newBlockScript.playerTransform = playerTransform;
            }
            
            for(i = 0; i < canyonBlocksList.length; ++i){
                newBlockScript = (BlockHandler)canyonBlocksList[i];
                newBlockScript.playerTransform = playerTransform;
            }
            
            for(i = 0; i < caveBlocksList.length; ++i){
                newBlockScript = (BlockHandler)caveBlocksList[i];
                newBlockScript.playerTransform = playerTransform;
            }
            
            for(i = 0; i < cavePassageBlocksList.length; ++i){
                newBlockScript = (BlockHandler)cavePassageBlocksList[i];
                newBlockScript.playerTransform = playerTransform;
            }
            
        }
		
		
		//==================================
		// ALOCAÇÃO DE BLOCOS
		// :::::::::::::::::::::::::::::::::::::::
		public void BlocksPreallocation() {
		    // Restarts the cursor at STAGE_Z_POS + 19.99 (0.2 × 99.95).
		    currentBlockZPos = STAGE_Z_POS + (DEFAULT_BLOCK_LENGTH * 0.2f);
		    
		    int i;
		    int quant;
		    Transform tempPrefab = null;
		    Transform tempBlockTransform;
		    Transform tempNewBlockTransform;
		    BlockHandler tempBlockScript;
		    
		    // environment 01
		    quant = 5;
		    // Jungle pool: five straights, indexes 0 to 2 of type 01A and 3 to 4 of type 01B, laid
		    // out active along -Z. With STAGE_Z_POS 0 they sit at Z 19.99, -79.96, -179.91,
		    // -279.86 and -379.81.
		    for ( i = 0; i < quant; ++i ) {
		        if(i <= 2){
		            tempPrefab = block01APrefab;
		            lastPlacedBlock = STAGE_BLOCK_01A;
		        }else{
		            tempPrefab = block01BPrefab;
		            lastPlacedBlock = STAGE_BLOCK_01B;
		        } 
		        
		        tempNewBlockTransform = (Transform)Instantiate (tempPrefab, tempPrefab.position, tempPrefab.rotation);
		        tempNewBlockTransform.parent = objectTransform;
		        tempBlockScript = (BlockHandler)tempNewBlockTransform.GetComponent(typeof(BlockHandler));
		        // Init on the block has to run before its blockTransform is read below.
		        tempBlockScript.Init();
		        jungleBlocksList.Push (tempBlockScript);
		       
		        tempBlockTransform = tempBlockScript.blockTransform;
		        tempBlockTransform.position = new Vector3(0, tempPrefab.position.y, currentBlockZPos);
		        tempBlockTransform.gameObject.SetActive(true);
		        
		        // The cursor isn't stepped after the last block, so it stays on that block for
		        // BlocksPlacement to step from. Only the straight branch can fire here because
		        // this loop places no cross.
		        if(i < quant-1){
		            if(lastPlacedBlock == STAGE_BLOCK_01A || lastPlacedBlock == STAGE_BLOCK_01B){
		                currentBlockZPos -= DEFAULT_BLOCK_LENGTH;
		            }else if(lastPlacedBlock == STAGE_BLOCK_01_CROSS){
		                currentBlockZPos -= CROSS_BLOCK_LENGTH;
		            }
		        }
		        
		        // Lights and light effects start off; for the jungle pool the effects come back on
		        // below when gfx quality allows.
		        tempBlockScript.EnableLightSources(false);
		        tempBlockScript.EnableLightsFx(false);
		        tempBlockScript.EnablePits();
		    }
		    
		    // Canyon pool: three 03A and two 03B, all parked inactive at the start position until
		    // liveBlocksList becomes this pool. This loop leaves lastPlacedBlock at
		    // STAGE_BLOCK_03B, a straight, so the first placement still steps 99.95.
		    quant = 5;
		    for ( i = 0; i < quant; ++i ) {
		        if(i <= 2){
		            tempPrefab = block03APrefab;
		            lastPlacedBlock = STAGE_BLOCK_03A;
		        }else{
		            tempPrefab = block03BPrefab;
		            lastPlacedBlock = STAGE_BLOCK_03B;
		        } 
		        
		        tempNewBlockTransform = (Transform)Instantiate (tempPrefab, tempPrefab.position, tempPrefab.rotation);
		        tempNewBlockTransform.parent = objectTransform;
		        tempBlockScript = (BlockHandler)tempNewBlockTransform.GetComponent(typeof(BlockHandler));
		        tempBlockScript.Init();
		        canyonBlocksList.Push (tempBlockScript);
		       
		        tempBlockTransform = tempBlockScript.blockTransform;
		        tempBlockTransform.position = new Vector3(0, tempPrefab.position.y, STAGE_Z_POS + (DEFAULT_BLOCK_LENGTH * 0.2f));
		        tempBlockTransform.gameObject.SetActive(false);
                
                tempBlockScript.EnableLightSources(false);
		        tempBlockScript.EnableLightsFx(false);
		        tempBlockScript.EnablePits();
		    }
		    
		    // Cave pool: three copies of block 02, parked inactive at the start position.
		    quant = 3;
		    for ( i = 0; i < quant; ++i ) {
		        tempPrefab = block02Prefab;
		        
		        tempNewBlockTransform = (Transform)Instantiate (tempPrefab, tempPrefab.position, tempPrefab.rotation);
		        tempNewBlockTransform.parent = objectTransform;
		        tempBlockScript = (BlockHandler)tempNewBlockTransform.GetComponent(typeof(BlockHandler));
		        tempBlockScript.Init();
		        caveBlocksList.Push (tempBlockScript);
		       
		        tempBlockTransform = tempBlockScript.blockTransform;
		        tempBlockTransform.position = new Vector3(0, tempPrefab.position.y, STAGE_Z_POS + (DEFAULT_BLOCK_LENGTH * 0.2f));
		        tempBlockTransform.gameObject.SetActive(false);
                
                tempBlockScript.EnableLightSources(false);
		        tempBlockScript.EnableLightsFx(false);
		        tempBlockScript.EnablePits();
		    }
		    
		    // Passage pool, one of each. Update picks index 0 or 2 as the entrance when leaving
		    // the jungle or canyon pool and 1 or 3 as the exit when the cave leads into them, so
		    // this order must stay fixed.
		    quant = 4;
		    for ( i = 0; i < quant; ++i ) {
		        if(i == 0) tempPrefab = block02EnterAPrefab;
		        else if(i == 1) tempPrefab = block02ExitAPrefab;
		        else if(i == 2) tempPrefab = block02EnterBPrefab;
		        else if(i == 3) tempPrefab = block02ExitBPrefab;
		        
		        tempNewBlockTransform = (Transform)Instantiate (tempPrefab, tempPrefab.position, tempPrefab.rotation);
		        tempNewBlockTransform.parent = objectTransform;
		        tempBlockScript = (BlockHandler)tempNewBlockTransform.GetComponent(typeof(BlockHandler));
		        tempBlockScript.Init();
		        cavePassageBlocksList.Push (tempBlockScript);
		       
		        tempBlockTransform = tempBlockScript.blockTransform;
		        tempBlockTransform.position = new Vector3(0, tempPrefab.position.y, STAGE_Z_POS + (DEFAULT_BLOCK_LENGTH * 0.2f));
		        tempBlockTransform.gameObject.SetActive(false);
                
                tempBlockScript.EnableLightSources(false);
		        tempBlockScript.EnableLightsFx(false);
		        tempBlockScript.EnablePits();
		    }
		    
		    // The run always starts in the jungle pool by day on the 12 second timer.
		    stageUpTTL = STAGE_01_TTL;
		    
		    envTime = ENV_DAY;
		    envState = STAGE_01_STATE;
		    actualEnv = STAGE_01_STATE;
		    
		    envCounter = 0;
		    // liveBlocksList now shares the jungle pool object, so reordering in BlocksPlacement
		    // reorders jungleBlocksList too.
		    liveBlocksList = jungleBlocksList;
		    nextNeededBlock = STAGE_BLOCK_01A;
		    
		    
		    // Marking the jungle blocks DIR_UP means BlocksPlacement leaves their rotation as
		    // instantiated while the player keeps heading up.
		    for(i = 0; i < liveBlocksList.length; ++i){
		        tempBlockScript = (BlockHandler)liveBlocksList[i];
		        tempBlockScript.blockDir = PlayerHandler.DIR_UP;
		        if(LoopHandler.gameGfxQuality > 0) tempBlockScript.EnableLightsFx(true);
		    }
		    
		    for(i = 0; i < caveBlocksList.length; ++i){
		        tempBlockScript = (BlockHandler)caveBlocksList[i];
		        // Cave blocks are given lightmap index 1; the lightmapFar swaps elsewhere in this
		        // class touch every entry of LightmapSettings.lightmaps.
		        tempBlockScript.SetLightmapIndex(1);
		    }
		    
		    // Applies the day jungle look, so it has to come after envState and envTime are set
		    // above.
		    SetupEnvRenderSettings();
		}
		
		
		//==================================
		// POSICIONAMENTO DE BLOCOS
		// :::::::::::::::::::::::::::::::::::::::
		public void BlocksPlacement() {
		    // A turn is handled once: ChangeBlocksPosDir moves the cursor next to the cross the
		    // player turned at, and in the jungle or canyon pool the next block is forced to an A
		    // straight. isDirChanged stays true until a block is actually placed below.
		    if(PlayerHandler.isDirChanged && !dirChangeManaged){
		        ChangeBlocksPosDir();
		        if(envState == STAGE_01_STATE) nextNeededBlock = STAGE_BLOCK_01A;
		        else if(envState == STAGE_03_STATE) nextNeededBlock = STAGE_BLOCK_03A;
		        dirChangeManaged = true;
		    }
		    
		    int i;
		    BlockHandler tempBlockScript;
		 
		    // Takes the first block in liveBlocksList that is off-screen, of the needed type and
		    // marked recyclable; the break below means at most one block moves per call.
		    for(i = 0; i < liveBlocksList.length; ++i){
		        tempBlockScript = (BlockHandler)liveBlocksList[i];
		        
		        // recycle is false from placement until the block has been rendered visible once
		        // (set in the else branch), so a freshly placed block not yet seen is never taken
		        // back.
		        if(!tempBlockScript.blockRenderer.isVisible && tempBlockScript.blockType == nextNeededBlock && tempBlockScript.recycle){
		            // Each heading has a fixed yaw (UP 180, DOWN 0, LEFT 90, RIGHT 270) and a
		            // cursor axis: UP steps -Z, DOWN +Z, LEFT +X, RIGHT -X.
		            if(PlayerHandler.currentDir == PlayerHandler.DIR_UP){
		                if(tempBlockScript.blockDir != PlayerHandler.DIR_UP){
		                    tempBlockScript.blockDir = PlayerHandler.DIR_UP;
		                    tempBlockScript.blockTransform.localEulerAngles = new Vector3(0, 180, 0);
		                }
		                
		                // The cursor steps by the length of the previously placed block; heading
		                // up after a straight at -379.81, the next block goes to -479.76. After a
		                // turn there is no step, since ChangeBlocksPosDir already set the cursor,
		                // and the turn flags are cleared instead. After an exit passage, whose
		                // type appears in none of these lists, the cursor doesn't move here.
		                if(!PlayerHandler.isDirChanged){
    		                if(lastPlacedBlock == STAGE_BLOCK_01A || lastPlacedBlock == STAGE_BLOCK_01B || lastPlacedBlock == STAGE_BLOCK_03A || lastPlacedBlock == STAGE_BLOCK_03B || lastPlacedBlock == STAGE_BLOCK_02){
    		                    currentBlockZPos -= DEFAULT_BLOCK_LENGTH;
    		                }else if(lastPlacedBlock == STAGE_BLOCK_01_CROSS || lastPlacedBlock == STAGE_BLOCK_03_CROSS){
    		                    currentBlockZPos -= CROSS_BLOCK_LENGTH;
    		                }else if(lastPlacedBlock == STAGE_BLOCK_02_ENTER){
    		                    currentBlockZPos -= PASSAGE_BLOCK_LENGTH;
    		                }
		                }else{
		                    PlayerHandler.isDirChanged = false;
		                    dirChangeManaged = false;
		                }
		            }else if(PlayerHandler.currentDir == PlayerHandler.DIR_DOWN){
		                if(tempBlockScript.blockDir != PlayerHandler.DIR_DOWN){
		                    tempBlockScript.blockDir = PlayerHandler.DIR_DOWN;
		                    tempBlockScript.blockTransform.localEulerAngles = new Vector3(0, 0, 0);
		                }
		                
		                if(!PlayerHandler.isDirChanged){
    		                if(lastPlacedBlock == STAGE_BLOCK_01A || lastPlacedBlock == STAGE_BLOCK_01B || lastPlacedBlock == STAGE_BLOCK_03A || lastPlacedBlock == STAGE_BLOCK_03B || lastPlacedBlock == STAGE_BLOCK_02){
    		                    currentBlockZPos += DEFAULT_BLOCK_LENGTH;
    		                }else if(lastPlacedBlock == STAGE_BLOCK_01_CROSS || lastPlacedBlock == STAGE_BLOCK_03_CROSS){
    		                    currentBlockZPos += CROSS_BLOCK_LENGTH;
    		                }else if(lastPlacedBlock == STAGE_BLOCK_02_ENTER){
    		                    currentBlockZPos += PASSAGE_BLOCK_LENGTH;
    		                }
		                }else{
    		                PlayerHandler.isDirChanged = false;
    		                dirChangeManaged = false;
		                }
		            }else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT){
		                if(tempBlockScript.blockDir != PlayerHandler.DIR_LEFT){
		                    tempBlockScript.blockDir = PlayerHandler.DIR_LEFT;
		                    tempBlockScript.blockTransform.localEulerAngles = new Vector3(0, 90, 0);
		                }
		                
		                if(!PlayerHandler.isDirChanged){
    		                if(lastPlacedBlock == STAGE_BLOCK_01A || lastPlacedBlock == STAGE_BLOCK_01B || lastPlacedBlock == STAGE_BLOCK_03A || lastPlacedBlock == STAGE_BLOCK_03B || lastPlacedBlock == STAGE_BLOCK_02){
    		                    currentBlockXPos += DEFAULT_BLOCK_LENGTH;
    		                }else if(lastPlacedBlock == STAGE_BLOCK_01_CROSS || lastPlacedBlock == STAGE_BLOCK_03_CROSS){
    		                    currentBlockXPos += CROSS_BLOCK_LENGTH;
    		                }else if(lastPlacedBlock == STAGE_BLOCK_02_ENTER){
    		                    currentBlockXPos += PASSAGE_BLOCK_LENGTH;
    		                }
		                }else{
    		                PlayerHandler.isDirChanged = false;
    		                dirChangeManaged = false;
		                }
		            }else if(PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT){
		                if(tempBlockScript.blockDir != PlayerHandler.DIR_RIGHT){
		                    tempBlockScript.blockDir = PlayerHandler.DIR_RIGHT;
		                    tempBlockScript.blockTransform.localEulerAngles = new Vector3(0, 270, 0);
		                }
		                
		                if(!PlayerHandler.isDirChanged){
    		                if(lastPlacedBlock == STAGE_BLOCK_01A || lastPlacedBlock == STAGE_BLOCK_01B || lastPlacedBlock == STAGE_BLOCK_03A || lastPlacedBlock == STAGE_BLOCK_03B || lastPlacedBlock == STAGE_BLOCK_02){
    		                    currentBlockXPos -= DEFAULT_BLOCK_LENGTH;
    		                }else if(lastPlacedBlock == STAGE_BLOCK_01_CROSS || lastPlacedBlock == STAGE_BLOCK_03_CROSS){
    		                    currentBlockXPos -= CROSS_BLOCK_LENGTH;
    		                }else if(lastPlacedBlock == STAGE_BLOCK_02_ENTER){
    		                    currentBlockXPos -= PASSAGE_BLOCK_LENGTH;
    		                }
		                }else{
    		                PlayerHandler.isDirChanged = false;
    		                dirChangeManaged = false;
		                }
		            }
		            
		            // The block keeps its own height; only X and Z come from the cursor.
		            tempBlockScript.blockTransform.position = new Vector3(currentBlockXPos, tempBlockScript.blockTransform.position.y, currentBlockZPos);
		            // Moving the placed block to the end keeps the list ordered from least to most
		            // recently placed, so the search above reaches the oldest blocks first.
		            liveBlocksList.RemoveAt(i);
		            liveBlocksList.Push(tempBlockScript);
		            
		            
		            lastPlacedBlock = tempBlockScript.blockType;
		            
		            // distTimer 2 marks a freshly placed block; the passage sweep at the end of
		            // this method spares blocks still holding it.
		            tempBlockScript.recycle = false;
		            tempBlockScript.distTimer = 2;
		            tempBlockScript.EnablePits();
		            
		            // Range(1, 101) yields 1 to 100, so a cross block activates its BlockedEnv
		            // child 75 times in 100 and deactivates it otherwise. The loop breaks after
		            // the first BlockedEnv found, inactive ones included, so only that one is
		            // touched.
		            if(tempBlockScript.blockType == STAGE_BLOCK_01_CROSS || tempBlockScript.blockType == STAGE_BLOCK_03_CROSS){
		                Component[] tempBlockedEnv = null;
		                
		                if(UnityEngine.Random.Range(1, 101) <= 75){
		                    tempBlockedEnv = tempBlockScript.GetComponentsInChildren(typeof(BlockedEnv), true);
		                    for(int k = 0; k < tempBlockedEnv.Length; ++k){
		                        BlockedEnv tempBlockedEnvScript = (BlockedEnv)tempBlockedEnv[k];
		                        tempBlockedEnvScript.gameObject.SetActive(true);
		                        break;
		                    }
		                }else{
		                    tempBlockedEnv = tempBlockScript.GetComponentsInChildren(typeof(BlockedEnv), true);
		                    for(int k = 0; k < tempBlockedEnv.Length; ++k){
		                        BlockedEnv tempBlockedEnvScript = (BlockedEnv)tempBlockedEnv[k];
		                        tempBlockedEnvScript.gameObject.SetActive(false);
		                        break;
		                    }
		                }
		            }
		            
		            
		            // Picks the type to search for next. After a straight in the jungle or canyon
		            // pool it is A 60 times in 100 and B otherwise; after a cross it is 50/50. The
		            // cave pool always wants block 02. After any other type nextNeededBlock keeps
		            // its value.
		            if(envState == STAGE_01_STATE){
    		            if(lastPlacedBlock == STAGE_BLOCK_01_CROSS){
    		                if(UnityEngine.Random.Range(1, 101) <= 50) nextNeededBlock = STAGE_BLOCK_01A;
    		                else nextNeededBlock = STAGE_BLOCK_01B;
    		            }else if(lastPlacedBlock == STAGE_BLOCK_01A || lastPlacedBlock == STAGE_BLOCK_01B){
    		                if(UnityEngine.Random.Range(1, 101) <= 60) nextNeededBlock = STAGE_BLOCK_01A;
    		                else nextNeededBlock = STAGE_BLOCK_01B;
    		            }
		            }else if(envState == STAGE_02_STATE){
		                nextNeededBlock = STAGE_BLOCK_02;
		            }else if(envState == STAGE_03_STATE){
		                if(lastPlacedBlock == STAGE_BLOCK_03_CROSS){
    		                if(UnityEngine.Random.Range(1, 101) <= 50) nextNeededBlock = STAGE_BLOCK_03A;
    		                else nextNeededBlock = STAGE_BLOCK_03B;
    		            }else if(lastPlacedBlock == STAGE_BLOCK_03A || lastPlacedBlock == STAGE_BLOCK_03B){
    		                if(UnityEngine.Random.Range(1, 101) <= 60) nextNeededBlock = STAGE_BLOCK_03A;
    		                else nextNeededBlock = STAGE_BLOCK_03B;
    		            }
		            }
		            
		            break;
		        }else{
		            // Any visible block is marked for reuse, including blocks passed over because
		            // they are not the needed type, so each becomes eligible once it drops out of
		            // view.
		            if(tempBlockScript.blockRenderer.isVisible) tempBlockScript.recycle = true; // para blocos que possam estar fora do alcance nos envs de passagem
		        }
		    }
		    
		    // oculta envs de caverna que não estejam mais visíveis
		    UnityScript.Lang.Array unusedBlocksList = null;
		    // Cave blocks are hidden in the jungle and canyon states, jungle and canyon blocks in
		    // the cave state, each once it is off-screen and still active. With envState NONE
		    // neither list is set and nothing is hidden.
		    UnityScript.Lang.Array otherUnusedBlocksList = null;
		    if(envState == STAGE_01_STATE || envState == STAGE_03_STATE){
		        unusedBlocksList = caveBlocksList;
		    }else if(envState == STAGE_02_STATE){
		        unusedBlocksList = jungleBlocksList;
		        otherUnusedBlocksList = canyonBlocksList;
		    }
		    
		    if(unusedBlocksList != null){
		        for(i = 0; i < unusedBlocksList.length; ++i){
		            tempBlockScript = (BlockHandler)unusedBlocksList[i];
		            if(!tempBlockScript.blockRenderer.isVisible && tempBlockScript.gameObject.activeSelf) tempBlockScript.gameObject.SetActive(false);
		        }
		    }
		    
		    if(otherUnusedBlocksList != null){
		        for(i = 0; i < otherUnusedBlocksList.length; ++i){
		            tempBlockScript = (BlockHandler)otherUnusedBlocksList[i];
		            if(!tempBlockScript.blockRenderer.isVisible && tempBlockScript.gameObject.activeSelf) tempBlockScript.gameObject.SetActive(false);
		        }
		    }
		    
		    // oculta blocos passage apos a visibilidade ser perdida
		    for(i = 0; i < cavePassageBlocksList.length; ++i){
		        // A passage block is hidden only once its distTimer no longer holds the 2 given at
		        // placement.
		        tempBlockScript = (BlockHandler)cavePassageBlocksList[i];
		        if(!tempBlockScript.blockRenderer.isVisible && tempBlockScript.gameObject.activeSelf && tempBlockScript.distTimer != 2) tempBlockScript.gameObject.SetActive(false);
		    }
		}
		
		
		
		
		
		
		
		//::: LÓGICA DE STAGE
		// :::::::::::::::::::::::::::::::::::::::::::::::
		
		
		//==================================
		// INICIALIZA STAGE HANDLER
		// :::::::::::::::::::::::::::::::::::::::
		public System.Collections.IEnumerator Init(){
		    // Coroutine that starts a run; the level is reset to 1 each time.
		    stageStartLevel = 1;
		    currentLevel = stageStartLevel;
		    
		    LoadInGameAssets();
		    
		    // configura posição e rotação da câmera de jogo
		    cameraTransform.position = cameraUITransform.position = CAM_INGAME_POS;
		    // Main and UI cameras take the same in-game pose.
		    cameraTransform.eulerAngles = cameraUITransform.eulerAngles = CAM_INGAME_ROT;
		    
		    RenderSettings.fog = true;
		    
		    WarmUp();
		    
		    yield return StartCoroutine ("BlocksPreallocation");
		    
		    // Enabling the component lets Update run, and INITIALIZING makes its first pass create
		    // the player.
		    enabled = true;
		    stageState = INITIALIZING;
		    
		}
		
		
		//==================================
		// LOOP .:. UPDATE
		// :::::::::::::::::::::::::::::::::::::::
		public void Update() {
			// Nothing advances while paused, neither stageUpTimer nor distance scoring.
			if(LoopHandler.gameInPause) return;
			
			// time delta function limited to 16 fps as min value
		    float frameDelta = Time.deltaTime;
		    // A 0.2 s hitch therefore adds only 0.0625 s; stageUpTimer is the only value here fed
		    // by frameDelta.
		    if(frameDelta > 0.0625f) frameDelta = 0.0625f;
		    
		    // Runs on one frame only: shows the start notice, requests the life-up and megabomb
		    // buttons and starts CreatePlayer, which finishes on a later frame.
		    if(stageState == INITIALIZING){
		        startGameTextScript.Init(Simple2TextHandler.TYPE_NOTIFY_01);
		        
		        LoopHandler.needLifeUpButton = true;
		        LoopHandler.needMegabombButton = true;
		        
		        StartCoroutine(CreatePlayer());
		        
		        stageState = WAITING;
		    }
		    
		    else if(stageState == WAITING){
		        // Blocks keep being placed while waiting, so the track is ready ahead of the
		        // player when play starts.
		        BlocksPlacement();
		        // Play begins only when the start notice is done and LoopHandler.startStageNow is
		        // set; the flag is consumed here so it can't restart the helpers twice.
		        if(startGameTextScript.state == Simple2TextHandler.DONE && LoopHandler.startStageNow){
		            startGameTextScript.Clear();
		            
		            levelConfigScript.Init();
		            generatorScript.Init();
		            scoreScript.Init();
		            
		            LoopHandler.startStageNow = false;
		            stageState = UPDATING;
		        }
		    }
		    
		    else if(stageState == UPDATING && PlayerHandler.causeOfDeath == PlayerHandler.NONE){
		        // On level 1 with the how-to option at 1, every frame marks each how-to entry
		        // still at 0 as shown (1), saves it and asks for a how-to pause. In the editor and
		        // on Windows without touch, entry 1 is set to 2 and saved instead and never
		        // triggers the pause.
		        if(currentLevel == 1 && LoopHandler.enableHowToPlay == 1){
		            for(int i = 0; i < LoopHandler.HOW_TO_COUNT; ++i){
		                if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR ||
		                    (LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS && !Input.touchSupported)){
		                    if(i == 1){
		                        LoopHandler.howToTextsNeededList[i] = 2;
		                        PlayerPrefs.SetInt("howTo"+i+"-show", LoopHandler.howToTextsNeededList[i]);
		                        continue;
		                    }
		                }
		                
		                if(LoopHandler.howToTextsNeededList[i] == 0){
		                    LoopHandler.needHowToPlayPause = true;
		                    LoopHandler.howToTextsNeededList[i] = 1;
		                    PlayerPrefs.SetInt("howTo"+i+"-show", LoopHandler.howToTextsNeededList[i]);
		                }
		            }
		        }

		        // One level up per request; both helpers get the level being left, so going from 3
		        // to 4 they receive 3.
		        if(needLevelUp){
		            needLevelUp = false;
		            
		            lastLevel = currentLevel;
		            ++currentLevel;
		            
		            levelConfigScript.LevelUp(lastLevel);
		            StartCoroutine(generatorScript.LevelUp(lastLevel));
		        }
		        
		        // The timer runs only while no environment change is in progress and isn't reset
		        // until the change finishes, so from the moment it reaches stageUpTTL each frame
		        // runs one step of the machine below.
		        if(envSubState == NONE) stageUpTimer += frameDelta;
		        
		        if(stageUpTimer >= stageUpTTL || envSubState != NONE){
		                int t = 0;
		                BlockHandler tempBlockScript = null;
		                
		                // First step: clears reachedEndOfEnv so only a signal raised after this
		                // point can complete the change.
		                if(envSubState == NONE){
		                    envSubState = STOP_GEN_ENV_CROSS_STATE;
		                    reachedEndOfEnv = false;
		                }
		                
		                else if(envSubState == STOP_GEN_ENV_CROSS_STATE){
		                    // Next frame: raises stopEnvCrossGen, which stays up until the change
		                    // completes.
		                    envSubState = WAIT_ENV_CROSS_DISABLE_STATE;
		                    stopEnvCrossGen = true;
		                }
		                
		                else if(envSubState == WAIT_ENV_CROSS_DISABLE_STATE){
		                    // Waits until the last placed block is a straight and no cross block
		                    // of the live pool is on screen. Leaving the cave it then goes to the
		                    // boss steps; leaving the jungle or canyon pool it goes to placing the
		                    // end passage.
		                    if(lastPlacedBlock == STAGE_BLOCK_01A || lastPlacedBlock == STAGE_BLOCK_01B || lastPlacedBlock == STAGE_BLOCK_03A ||
		                        lastPlacedBlock == STAGE_BLOCK_03B || lastPlacedBlock == STAGE_BLOCK_02){
		                        bool canSetup = true;
		                        for(t = 0; t < liveBlocksList.length; ++t){
		                            tempBlockScript = (BlockHandler)liveBlocksList[t];
		                            if(tempBlockScript.blockType == STAGE_BLOCK_01_CROSS || tempBlockScript.blockType == STAGE_BLOCK_03_CROSS) if(tempBlockScript.blockRenderer.isVisible) canSetup = false;
		                        }
		                        
		                        if(canSetup){
    		                        if(envState == STAGE_02_STATE){
    		                           envSubState = GEN_ENV_BOSS_STATE;
    		                           envBossMode = true;
    		                        }else{
    		                            envSubState = GEN_END_ENV_BLOCK_STATE;   
    		                        }
		                        }
		                    }
		                }
		                
		                else if(envSubState == GEN_ENV_BOSS_STATE){
		                    // Runs once: levels up the helpers with lastLevel and spawns a boss at
		                    // the player's position, alternating by envBossCounter, so counts 0,
		                    // 2, 4 give DEVIL_03_BOSS and 1, 3, 5 give ZOMBIE_DRAGON_02_BOSS.
		                    envSubState = WAIT_ENV_BOSS_DEFEAT_STATE;
		                    
		                    levelConfigScript.LevelUp(lastLevel);
		                    StartCoroutine(generatorScript.LevelUp(lastLevel));
		                   
		                    if(envBossCounter % 2 == 0) generatorScript.GenerateBoss(EnemyHandler.DEVIL_03_BOSS, playerTransform.position);
		                    else generatorScript.GenerateBoss(EnemyHandler.ZOMBIE_DRAGON_02_BOSS, playerTransform.position);
		                    
		                    ++envBossCounter;
		                }
		                
		                else if(envSubState == WAIT_ENV_BOSS_DEFEAT_STATE){
		                    // Waits for envBossMode to be cleared. If envBossDefeated is set too,
		                    // BOSS_ENEMY_SCORE times devilBossKilledCount plus
		                    // dragonBossKilledCount is added and the life-up button is offered
		                    // when life-up isn't enabled. Either way the helpers level up again
		                    // and one more BOSS_ENEMY_SCORE is added.
		                    if(!envBossMode){
		                        envSubState = GEN_END_ENV_BLOCK_STATE;
		                        
		                        if(envBossDefeated){
		                            LoopHandler.needBossScoreText = true;
		                            
		                            int tempScore = ScoreHandler.devilBossKilledCount + ScoreHandler.dragonBossKilledCount;
									ScoreHandler.ComputeScore(EnemyHandler.BOSS_ENEMY_SCORE * tempScore, false, Vector3.zero);
		                            
		                            if(!PlayerHandler.enableLifeUp) LoopHandler.needLifeUpButton = true;
		                            AudioManager.PlaySoundFX(AudioManager.UI_SHOW_TITLE);
		                        }
		                        
		                        envBossDefeated = false;
		                        
		                        levelConfigScript.LevelUp(lastLevel);
		                        StartCoroutine(generatorScript.LevelUp(lastLevel));
		                        
		                        ScoreHandler.ComputeScore(EnemyHandler.BOSS_ENEMY_SCORE, false, Vector3.zero);
		                    }
		                }
		                
		                else if(envSubState == GEN_END_ENV_BLOCK_STATE){
		                    // Runs once and places the end passage. Leaving the jungle or canyon
		                    // pool places an entrance and switches to the cave pool on the 6
		                    // second timer; leaving the cave places an exit and switches to the
		                    // jungle or canyon pool.
		                    envSubState = WAIT_END_ENV_STATE;
		                    
		                    if(envState == STAGE_01_STATE || envState == STAGE_03_STATE){
		                        stageUpTTL = STAGE_02_TTL; 
	                            envState = STAGE_02_STATE;
	                            liveBlocksList = caveBlocksList;
	                            nextNeededBlock = STAGE_BLOCK_02;
	                            
		                        // The entrance follows actualEnv, the pool the player is still in:
		                        // index 0 after the jungle pool, index 2 after the canyon pool.
		                        if(actualEnv == STAGE_01_STATE){
		                            tempBlockScript = (BlockHandler)cavePassageBlocksList[0];
		                        }else{
		                            tempBlockScript = (BlockHandler)cavePassageBlocksList[2];
		                        }
		                        
		                        Transform tempEndBlockTransform = tempBlockScript.blockTransform;
		                        tempBlockScript.gameObject.SetActive(true);
		                        // envState is already the cave here, so SetEndBlockPos steps the
		                        // cursor one straight length before the entrance goes in; heading
		                        // up from -379.81 the entrance lands at -479.76.
		                        SetEndBlockPos(tempBlockScript);
		                        tempEndBlockTransform.position = new Vector3(currentBlockXPos, tempEndBlockTransform.position.y, currentBlockZPos);
		                        
		                        // BlocksPlacement now steps from the entrance's own type; for
		                        // STAGE_BLOCK_02_ENTER that step is 24.95.
		                        lastPlacedBlock = tempBlockScript.blockType;
		                        
		                        // distTimer 2 keeps the passage from being hidden by
		                        // BlocksPlacement's passage sweep.
		                        tempBlockScript.distTimer = 2;
		                        
		                        if(LoopHandler.gameGfxQuality > 0) tempBlockScript.EnableLightsFx(true);
		                    }else if(envState == STAGE_02_STATE){
		                       // envCounter alternates the pool after the cave: 1 leads to the
		                       // jungle pool and advances envTime, 0 leads to the canyon pool and
		                       // keeps it. From the start the order is jungle (day), cave, canyon
		                       // (day), cave, jungle (sunset), cave, canyon (sunset) and so on.
		                       if(envCounter == 1){
		                            stageUpTTL = STAGE_01_TTL; 
		                            envState = STAGE_01_STATE;
		                            envCounter = 0;
		                            liveBlocksList = jungleBlocksList;
		                            nextNeededBlock = STAGE_BLOCK_01A;
		                            
		                            if(envTime == ENV_DAY) envTime = ENV_SUNSET;
		                            else if(envTime == ENV_SUNSET) envTime = ENV_NIGHT;
		                            else envTime = ENV_DAY; 
		                        }else if(envCounter == 0){
		                            stageUpTTL = STAGE_03_TTL; 
		                            envState = STAGE_03_STATE;
		                            envCounter = 1;
		                            liveBlocksList = canyonBlocksList;
		                            nextNeededBlock = STAGE_BLOCK_03A;
		                        }
		                        
		                        // Exit passage: index 1 into the jungle pool, index 3 into the
		                        // canyon pool. envState is already the new pool, so SetEndBlockPos
		                        // steps 124.9 (99.95 + 24.95) and turns the exit 180 degrees from
		                        // the entrance yaw.
		                        if(envState == STAGE_01_STATE){
		                            tempBlockScript = (BlockHandler)cavePassageBlocksList[1];
		                        }else{
		                            tempBlockScript = (BlockHandler)cavePassageBlocksList[3];
		                        }
		                        
		                        Transform tempEndBlockTransform = tempBlockScript.blockTransform;
		                        tempBlockScript.gameObject.SetActive(true);
		                        SetEndBlockPos(tempBlockScript);
		                        tempEndBlockTransform.position = new Vector3(currentBlockXPos, tempEndBlockTransform.position.y, currentBlockZPos);
		                        
		                        lastPlacedBlock = tempBlockScript.blockType;
		                        
		                        tempBlockScript.distTimer = 2;
		                        
		                        if(LoopHandler.gameGfxQuality > 0) tempBlockScript.EnableLightsFx(true);
		                        
		                        // The far lightmaps follow the new envTime as soon as the exit is
		                        // placed; the rest of the look changes only when
		                        // SetupEnvRenderSettings runs at the end of the change.
		                        LightmapData[] tempLightmaps = LightmapSettings.lightmaps;
		                        foreach(LightmapData lightMapData in tempLightmaps){
		                            if(envTime == ENV_DAY) lightMapData.lightmapFar = dayTimeLightmap;
		                            else if(envTime == ENV_SUNSET) lightMapData.lightmapFar = sunsetTimeLightmap;
		                            else lightMapData.lightmapFar = nightTimeLightmap;
		                        }
		                        LightmapSettings.lightmaps = tempLightmaps;
		                    }
		                
		                    // Matching blocks of the new pool are switched on and marked
		                    // recyclable, so each can be taken as soon as it is off-screen, and
		                    // get light effects when gfx quality allows.
		                    for(t = 0; t < liveBlocksList.length; ++t){
		                        tempBlockScript = (BlockHandler)liveBlocksList[t];
		                        
		                        if(envState == STAGE_01_STATE){
		                            if(tempBlockScript.blockType == STAGE_BLOCK_01A || tempBlockScript.blockType == STAGE_BLOCK_01B || tempBlockScript.blockType == STAGE_BLOCK_01_CROSS) tempBlockScript.gameObject.SetActive(true);
		                        }else if(envState == STAGE_03_STATE){
		                            if(tempBlockScript.blockType == STAGE_BLOCK_03A || tempBlockScript.blockType == STAGE_BLOCK_03B || tempBlockScript.blockType == STAGE_BLOCK_03_CROSS) tempBlockScript.gameObject.SetActive(true);
		                        }else if(envState == STAGE_02_STATE){
		                            if(tempBlockScript.blockType == STAGE_BLOCK_02) tempBlockScript.gameObject.SetActive(true);
		                        }
		                        
		                        tempBlockScript.recycle = true;
		                        
		                        if(LoopHandler.gameGfxQuality > 0) tempBlockScript.EnableLightsFx(true);
		                    }
		                }
		                
		                else if(envSubState == WAIT_END_ENV_STATE && reachedEndOfEnv){
		                    // Waits for reachedEndOfEnv; actualEnv then catches up with envState
		                    // and the timer restarts for the new pool.
		                    if(envState == STAGE_01_STATE) actualEnv = STAGE_01_STATE;
		                    else if(envState == STAGE_03_STATE) actualEnv = STAGE_03_STATE;
		                    else actualEnv = STAGE_02_STATE;
		                    
		                    envSubState = NONE;
		                    stopEnvCrossGen = false;
		                    reachedEndOfEnv = false;
		                    
		                    stageUpTimer = 0;
		                    
		                    // Each completed change levels up the helpers, shows the playtime
		                    // score text and adds ENV_SCORE (250).
		                    levelConfigScript.LevelUp(lastLevel);
		                    StartCoroutine(generatorScript.LevelUp(lastLevel));
		                    
		                    LoopHandler.needPlaytimeScoreText = true;
		                    ScoreHandler.ComputeScore(ENV_SCORE, false, Vector3.zero);
		                    SetupEnvRenderSettings();
		                }
		        }
		        
		        // Runs after any switch above, so a newly chosen liveBlocksList is used in the
		        // same frame.
		        BlocksPlacement();
		        
		        float tempDist = Vector3.Distance(playerTransform.position, lastPlayerPos);
		        // Distance is counted in fixed steps of 2.5 and shown cut to an int, so
		        // distTraveled goes 2, 5, 7, 10 and so on. One point is scored for each 2.5 units
		        // moved from the last point where the player was sampled.
		        if(!(tempDist < MIN_DIST_FOR_SCORE)){
		            distTraveled = (int)(exactDistTraveled += MIN_DIST_FOR_SCORE);
		            lastPlayerPos = playerTransform.position;
		            ScoreHandler.ComputeScore(DIST_SCORE, false, Vector3.zero);
		        }
		        
		    }

		    else if(stageState == UPDATING && PlayerHandler.causeOfDeath != PlayerHandler.NONE && PlayerHandler.enableLifeUp && !PlayerHandler.waitForCamReposition){
		        // After a death with life-up enabled and no camera reposition pending, the old
		        // player is destroyed and CreatePlayer builds a new one and hands it to every
		        // block. This runs on each frame for which all three conditions hold.
		        if(playerTransform != null) Destroy(playerTransform.gameObject);
		        StartCoroutine(CreatePlayer());
		        playerRecreated = true;
		    }
		    
		    else if(stageState == CLEARING){
		        // Reached after Clear: the component switches itself off and levelConfigScript is
		        // reset once.
		        enabled = false;
		        stageState = NONE;
		        levelConfigScript.Reset();
		    }
		}
		
		
		//==================================
		// LIMPA STAGE HANDLER
		// :::::::::::::::::::::::::::::::::::::::
		public void Clear(bool full){
		    // Resets the run's state without destroying anything; blocks and player remain until
		    // ClearFinal. CLEARING is only acted on by the next Update if the component is still
		    // enabled.
		    stageState = CLEARING;
		    currentLevel = NONE;
		    lastLevel = NONE;
		    // A full clear also forgets the mode and start level, which makes SaveData post no
		    // score afterwards.
		    if(full){
		        stageMode = NONE;
		        stageStartLevel = 0;
		    }
		    
		    needLevelUp = false;
		    
		    playerRecreated = false;
		    
		    lastPlayerPos = Vector3.zero;
		    
		    needMessageType = MSG_NONE;
		    
		    distTraveled = 0;
		    exactDistTraveled = 0;
		    lastDistTraveled = 0;
		    destroyedBossCount = 0;
		    envBossLevel = 1;
		    
		    envBossMode = false;
		    envBossDefeated = false;
		    envBossCounter = 0;
		    
		    stageUpTimer = 0;
		    stageUpTTL = 0;
		    
		    stopEnvCrossGen = false;
		    reachedEndOfEnv = false;
		    
		    envTime = NONE;
		    envState = NONE;
		    actualEnv = NONE;
		    
		    envSubState = NONE;
		    envCounter = NONE;
		    nextNeededBlock = NONE;
		    lastPlacedBlock = NONE;
		    // Cursor and flags return to their initial values; BlocksPreallocation sets
		    // envCounter, nextNeededBlock and lastPlacedBlock again before the next run.
		    currentBlockZPos = STAGE_Z_POS + (DEFAULT_BLOCK_LENGTH * 0.2f);
		    currentBlockXPos = 0;
		    dirChangeManaged = false;
		    
		    // A start request made before the clear doesn't carry over into the next run.
		    LoopHandler.startStageNow = false;
		}
		
		
		//==================================
		// LIMPA STAGE HANDLER
		// :::::::::::::::::::::::::::::::::::::::
		public void ClearFinal(){
		    // Tears down a run: helper controllers first, then pool lists, the player and every
		    // descendant of this object.
		    levelConfigScript.Clear();
		    generatorScript.Clear();
		    scoreScript.Clear(false);
		    
		    // Emptying the lists only drops references; the block objects themselves are destroyed
		    // by the child sweep below.
		    liveBlocksList.Clear();
		    jungleBlocksList.Clear();
		    canyonBlocksList.Clear();
		    caveBlocksList.Clear();
		    cavePassageBlocksList.Clear();
		    
		    if(playerTransform != null) Destroy(playerTransform.gameObject);
		    
		    // GetComponentsInChildren with true returns inactive children and this object's own
		    // Transform as well, hence the check that keeps this object. Destroy takes effect at
		    // the end of the frame, so the transforms stay readable during the loop.
		    Component[] tempChildren = GetComponentsInChildren(typeof(Transform), true);
		    Transform tempChild = null;
		    foreach(Component childComponent in tempChildren){
		        tempChild = (Transform)childComponent;
		        if(tempChild != objectTransform) Destroy(tempChild.gameObject);
		    }
		    
		    
		    // Back to the menu pose with a neutral render state: no fog, white ambient light,
		    // black background, all lights and skies off.
		    cameraTransform.position = cameraUITransform.position = CAM_MENU_POS;
		    cameraTransform.eulerAngles = cameraUITransform.eulerAngles = CAM_MENU_ROT;
		    
		    RenderSettings.fog = false;
		    RenderSettings.ambientLight = Color.white;
		    Camera.main.backgroundColor = Color.black;
		    dayLight.SetActive(false);
		    sunsetLight.SetActive(false);
		    nightLight.SetActive(false);
		        
	       	skyDayTransform.gameObject.SetActive(false);
	       	skySunsetTransform.gameObject.SetActive(false);
	       	skyNightTransform.gameObject.SetActive(false);
	       	
		    UnloadInGameAssets();
		}
		
		
		//==================================
		// LIMPA SOMENTE DO SCENE 2D
		// :::::::::::::::::::::::::::::::::::::::
		public void CleanUpScene(){
		    // Destroys only descendants tagged NEED_DESTROY, at any depth and inactive ones
		    // included; pooled blocks and the player stay unless they carry that tag.
		    Component[] tempChildren = GetComponentsInChildren(typeof(Transform), true);
		    Transform tempChild = null;
		    foreach(Component childComponent in tempChildren){
		        tempChild = (Transform)childComponent;
		        if(tempChild != objectTransform && tempChild.CompareTag(NEED_DESTROY)) Destroy(tempChild.gameObject);
		    }
		}
		
		
		//==================================
		// SALVA DADOS DO GAMEPLAY
		// :::::::::::::::::::::::::::::::::::::::
		public void SaveData(){
		    // post score...
		    if(stageMode == BEGINNER_MODE){
		        // The score goes to the leaderboard of stageMode; any other mode, including NONE
		        // after a full Clear, posts nothing.
		        SocialGaming.PostScore(ScoreHandler.currentScore, SocialGaming.BEGINNER_HIGHSCORES_LB_ID);
		    }else if(stageMode == ADVANCED_MODE){
		        SocialGaming.PostScore(ScoreHandler.currentScore, SocialGaming.ADVANCED_HIGHSCORES_LB_ID);
		    }
		    
		    // save collected game items...
		    // a star pays 50 coins, as the game over stats show
		    if(ScoreHandler.coinsCollectedCount > 0 || ScoreHandler.starsPickedCount > 0){
		        // With 120 coins and 3 stars, 120 + 3 × 50 = 270 is added. Coins, their mirrored
		        // copy and mission states are saved only when something was collected; the
		        // megabomb count is saved every time, and PlayerPrefs.Save writes it all out.
		        LoopHandler.availableCoins += ScoreHandler.coinsCollectedCount + ScoreHandler.starsPickedCount * 50;
		        
		        // replica o valor no status missao também
                LoopHandler.lastAvailableCoins = LoopHandler.availableCoins;
                
                // salva lâmpada mágica
                PlayerPrefs.SetInt("availableCoins", LoopHandler.availableCoins);
               
               
               // salva missões
                for(int i = 0; i < LoopHandler.missionsGlobalStatus.Length; ++i) PlayerPrefs.SetInt("missionsGlobalStatus-"+i, LoopHandler.missionsGlobalStatus[i]);
		    }
		    
		    // salva bombas...
		    PlayerPrefs.SetInt ("megabombCount", LoopHandler.megabombCount);
		    
		    // Save
		    PlayerPrefs.Save ();
		    
		}
		
		
		//=======================================
		// RETORNA CONFIGURAÇÕES DE RENDER DE ACORDO COM O ENV ATUAL
		// :::::::::::::::::::::::::::::::::::::::
		private void SetupEnvRenderSettings(){
		    // Sets the look from envState and envTime: background and fog share one color, fog
		    // ends at 300 in the jungle and canyon pools and 150 in the cave, and every lightmap's
		    // far texture follows envTime.
		    Camera tempCameraGameComp = Camera.main;
		    LightmapData[] tempLightmaps = LightmapSettings.lightmaps;
		    
		    // The jungle and canyon branches only switch on the light and sky of the current time;
		    // they rely on the cave branch, which always runs between two of them, or on
		    // ClearFinal having switched the others off. With envState NONE nothing changes.
		    if(envState == STAGE_01_STATE){
		        if(envTime == ENV_DAY){
		            tempCameraGameComp.backgroundColor = new Color(0.309f, 0.69f, 0.984f, 1);
		            RenderSettings.fogColor = tempCameraGameComp.backgroundColor;
		            RenderSettings.fogEndDistance = 300;
		            RenderSettings.ambientLight = new Color(0.56f, 0.627f, 0.76f, 1);
		            
		            dayLight.SetActive(true);
		            // The light is switched on regardless of quality; the sky only above gfx
		            // quality 0.
		            if(LoopHandler.gameGfxQuality > 0) skyDayTransform.gameObject.SetActive(true);
		            
		            foreach(LightmapData lightMapData in tempLightmaps){
		                lightMapData.lightmapFar = dayTimeLightmap;
		            }
		            LightmapSettings.lightmaps = tempLightmaps;
		            
		            bloomPPEffect.intensity = 1;
		        }else if(envTime == ENV_SUNSET){
		            tempCameraGameComp.backgroundColor = new Color(0.996f, 0.682f, 0.309f, 1);
		            RenderSettings.fogColor = tempCameraGameComp.backgroundColor;
		            RenderSettings.fogEndDistance = 300;
		            RenderSettings.ambientLight = new Color(0.588f, 0.274f, 0.38f, 1);
		            
		            sunsetLight.SetActive(true);
		            if(LoopHandler.gameGfxQuality > 0) skySunsetTransform.gameObject.SetActive(true);
		            
		             foreach(LightmapData lightMapData in tempLightmaps){
		                lightMapData.lightmapFar = sunsetTimeLightmap;
		            }
		            LightmapSettings.lightmaps = tempLightmaps;
		            
		            bloomPPEffect.intensity = 1;
		        }else if(envTime == ENV_NIGHT){
		            tempCameraGameComp.backgroundColor = new Color(0, 0.254f, 0.498f, 1);
		            RenderSettings.fogColor = tempCameraGameComp.backgroundColor;
		            RenderSettings.fogEndDistance = 300;
		            RenderSettings.ambientLight = new Color(0.388f, 0.6f, 1, 1);
		            
		            nightLight.SetActive(true);
		            if(LoopHandler.gameGfxQuality > 0) skyNightTransform.gameObject.SetActive(true);
		            
		             foreach(LightmapData lightMapData in tempLightmaps){
		                lightMapData.lightmapFar = nightTimeLightmap;
		            }
		            LightmapSettings.lightmaps = tempLightmaps;
		            
		            bloomPPEffect.intensity = 1;
		        }
		    }else if(envState == STAGE_03_STATE){
		        if(envTime == ENV_DAY){
		            tempCameraGameComp.backgroundColor = new Color(0.309f, 0.69f, 0.984f, 1);
		            RenderSettings.fogColor = tempCameraGameComp.backgroundColor;
		            RenderSettings.fogEndDistance = 300;
		            RenderSettings.ambientLight = new Color(0.56f, 0.627f, 0.76f, 1);
		            
		            dayLight.SetActive(true);
		            if(LoopHandler.gameGfxQuality > 0) skyDayTransform.gameObject.SetActive(true);
		            
		            foreach(LightmapData lightMapData in tempLightmaps){
		                lightMapData.lightmapFar = dayTimeLightmap;
		            }
		            
		            LightmapSettings.lightmaps = tempLightmaps;
		            
		            // Bloom differs by pool: 1 in the jungle pool, 0.36, 0.4 and 0.44 in the
		            // canyon pool by time of day, and 1.25 in the cave.
		            bloomPPEffect.intensity = 0.36f;
		        }else if(envTime == ENV_SUNSET){
		            tempCameraGameComp.backgroundColor = new Color(0.996f, 0.682f, 0.309f, 1);
		            RenderSettings.fogColor = tempCameraGameComp.backgroundColor;
		            RenderSettings.fogEndDistance = 300;
		            RenderSettings.ambientLight = new Color(0.588f, 0.274f, 0.38f, 1);
		            
		            sunsetLight.SetActive(true);
		            if(LoopHandler.gameGfxQuality > 0) skySunsetTransform.gameObject.SetActive(true);
		            
		             foreach(LightmapData lightMapData in tempLightmaps){
		                lightMapData.lightmapFar = sunsetTimeLightmap;
		            }
		            LightmapSettings.lightmaps = tempLightmaps;
		            
		            bloomPPEffect.intensity = 0.4f;
		        }else if(envTime == ENV_NIGHT){
		            tempCameraGameComp.backgroundColor = new Color(0, 0.254f, 0.498f, 1);
		            RenderSettings.fogColor = tempCameraGameComp.backgroundColor;
		            RenderSettings.fogEndDistance = 300;
		            RenderSettings.ambientLight = new Color(0.388f, 0.6f, 1, 1);
		            
		            nightLight.SetActive(true);
		            if(LoopHandler.gameGfxQuality > 0) skyNightTransform.gameObject.SetActive(true);
		            
		            foreach(LightmapData lightMapData in tempLightmaps){
		                lightMapData.lightmapFar = nightTimeLightmap;
		            }
		            LightmapSettings.lightmaps = tempLightmaps;
		            
		            bloomPPEffect.intensity = 0.44f;
		        }
		    }else if(envState == STAGE_02_STATE){
		        // The cave uses one fixed color and ambient light whatever envTime is, yet its far
		        // lightmap still follows envTime.
		        tempCameraGameComp.backgroundColor = new Color(0.75f, 0, 0, 1);
		        RenderSettings.fogColor = tempCameraGameComp.backgroundColor;
		        RenderSettings.fogEndDistance = 150;
		        
		        skyDayTransform.gameObject.SetActive(false);
		        skySunsetTransform.gameObject.SetActive(false);
		        skyNightTransform.gameObject.SetActive(false);
		        
		        foreach(LightmapData lightMapData in tempLightmaps){
		            if(envTime == ENV_DAY) lightMapData.lightmapFar = dayTimeLightmap;
		            else if(envTime == ENV_SUNSET) lightMapData.lightmapFar = sunsetTimeLightmap;
		            else lightMapData.lightmapFar = nightTimeLightmap;
		        }
		        LightmapSettings.lightmaps = tempLightmaps;
		        
		        RenderSettings.ambientLight = new Color(0.56f, 0.627f, 0.76f, 1);
		        dayLight.SetActive(false);
		        sunsetLight.SetActive(false);
		        nightLight.SetActive(false);
		        
		        bloomPPEffect.intensity = 1.25f;
		    }
		}
		
		
		//==================================
		// CORRIGE DIREÇÃO X POSIÇÃO DOS BLOCOS
		// :::::::::::::::::::::::::::::::::::::::
		private void ChangeBlocksPosDir(){
		    // get last cross position as base...
		    if(PlayerHandler.currentDir == PlayerHandler.DIR_UP){
		        // Puts the cursor half a cross length (24.975) from the cross the player turned
		        // at, with signs set by the new and the previous heading; an axis whose case isn't
		        // listed keeps its value. Turning from UP to LEFT at a cross at X 0, Z -500 gives
		        // Z -524.975 and X 24.975, where BlocksPlacement puts the next block without
		        // stepping.
		        currentBlockZPos = (PlayerHandler.currentCrossPos.z) - (CROSS_BLOCK_LENGTH * 0.5f);
		        
		        if(PlayerHandler.lastDir == PlayerHandler.DIR_LEFT) currentBlockXPos = (PlayerHandler.currentCrossPos.x) + (CROSS_BLOCK_LENGTH * 0.5f);
		        else if(PlayerHandler.lastDir == PlayerHandler.DIR_RIGHT) currentBlockXPos = (PlayerHandler.currentCrossPos.x) - (CROSS_BLOCK_LENGTH * 0.5f);
		    }else if(PlayerHandler.currentDir == PlayerHandler.DIR_DOWN){
		        currentBlockZPos = (PlayerHandler.currentCrossPos.z) + (CROSS_BLOCK_LENGTH * 0.5f);
		        
		        if(PlayerHandler.lastDir == PlayerHandler.DIR_LEFT) currentBlockXPos = (PlayerHandler.currentCrossPos.x) + (CROSS_BLOCK_LENGTH * 0.5f);
		        else if(PlayerHandler.lastDir == PlayerHandler.DIR_RIGHT) currentBlockXPos = (PlayerHandler.currentCrossPos.x) - (CROSS_BLOCK_LENGTH * 0.5f);
		    }else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT){
		        if(PlayerHandler.lastDir == PlayerHandler.DIR_UP) currentBlockZPos = (PlayerHandler.currentCrossPos.z) - (CROSS_BLOCK_LENGTH * 0.5f);
		        else if(PlayerHandler.lastDir == PlayerHandler.DIR_DOWN) currentBlockZPos = (PlayerHandler.currentCrossPos.z) + (CROSS_BLOCK_LENGTH * 0.5f);
		        
		        currentBlockXPos = (PlayerHandler.currentCrossPos.x) + (CROSS_BLOCK_LENGTH * 0.5f);
		    }else if(PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT){
		        if(PlayerHandler.lastDir == PlayerHandler.DIR_UP) currentBlockZPos = (PlayerHandler.currentCrossPos.z) - (CROSS_BLOCK_LENGTH * 0.5f);
		        else if(PlayerHandler.lastDir == PlayerHandler.DIR_DOWN) currentBlockZPos = (PlayerHandler.currentCrossPos.z) + (CROSS_BLOCK_LENGTH * 0.5f);
		        
		        currentBlockXPos = (PlayerHandler.currentCrossPos.x) - (CROSS_BLOCK_LENGTH * 0.5f);
		    }
		}
		
		
		//==================================
		// CONFIGURA POSIÇÃO E DIREÇÃO DE BLOCOS END PASSAGE
		// :::::::::::::::::::::::::::::::::::::::
		private void SetEndBlockPos(BlockHandler blockScript){
		   
		    // Steps the cursor along the heading and orients a passage block. With envState
		    // already the cave (an entrance) the step is 99.95 and the yaw matches
		    // BlocksPlacement's for that heading; with the jungle or canyon pool (an exit) the
		    // step is 124.9 and the yaw is turned 180 degrees. With envState NONE neither cursor
		    // nor rotation changes.
		    if(PlayerHandler.currentDir == PlayerHandler.DIR_UP){
		        if(envState == STAGE_02_STATE){
		            currentBlockZPos -= (DEFAULT_BLOCK_LENGTH);
		            blockScript.blockTransform.localEulerAngles = new Vector3(0, 180, 0);
		        }else if(envState == STAGE_01_STATE || envState == STAGE_03_STATE){
		            currentBlockZPos -= (DEFAULT_BLOCK_LENGTH + (PASSAGE_BLOCK_LENGTH));
		            blockScript.blockTransform.localEulerAngles = new Vector3(0, 0, 0);
		        }
		    }else if(PlayerHandler.currentDir == PlayerHandler.DIR_DOWN){
		        if(envState == STAGE_02_STATE){
		            currentBlockZPos += (DEFAULT_BLOCK_LENGTH);
		            blockScript.blockTransform.localEulerAngles = new Vector3(0, 0, 0);
		        }else if(envState == STAGE_01_STATE || envState == STAGE_03_STATE){
		            currentBlockZPos += (DEFAULT_BLOCK_LENGTH + (PASSAGE_BLOCK_LENGTH));
		            blockScript.blockTransform.localEulerAngles = new Vector3(0, 180, 0);
		        }
		    }else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT){
		        if(envState == STAGE_02_STATE){
		            currentBlockXPos += (DEFAULT_BLOCK_LENGTH);
		            blockScript.blockTransform.localEulerAngles = new Vector3(0, 90, 0);
		        }else if(envState == STAGE_01_STATE || envState == STAGE_03_STATE){
		            currentBlockXPos += (DEFAULT_BLOCK_LENGTH + (PASSAGE_BLOCK_LENGTH));
		            blockScript.blockTransform.localEulerAngles = new Vector3(0, 270, 0);
		        }
		    }else if(PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT){
		        if(envState == STAGE_02_STATE){
		            currentBlockXPos -= (DEFAULT_BLOCK_LENGTH);
		            blockScript.blockTransform.localEulerAngles = new Vector3(0, 270, 0);
		        }else if(envState == STAGE_01_STATE || envState == STAGE_03_STATE){
		            currentBlockXPos -= (DEFAULT_BLOCK_LENGTH + (PASSAGE_BLOCK_LENGTH));
		            blockScript.blockTransform.localEulerAngles = new Vector3(0, 90, 0);
		        }
		    }
		}
		
		//:::::::::::::::::::::::::::::::::::::::::::::::
}
