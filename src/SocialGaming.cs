/*
 * Tracks the player's sign-in to a platform game service, turns completed missions into one-time
 * achievement unlocks, and posts leaderboard scores, all through static fields shared by every
 * caller. InitGameSession picks the platform; for Play Games it subscribes the service callbacks
 * and starts a silent sign-in. Those callbacks move state between DISCONNECTED, CONNECTING and
 * CONNECTED and load per-player achievement flags from PlayerPrefs. UpdateSocialGaming compares
 * those flags with LoopHandler.missionsGlobalStatus, then saves and unlocks each newly met one.
 * For Game Center most calls return at once and leave the work to a separate manager object, and
 * once state is DISABLED the sign-in, leaderboard, achievement and helper calls return early.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Every member is static, so one shared copy of the connection state and achievement flags exists
/// however many components carry this script.
/// </summary>
[Serializable]
public class SocialGaming : MonoBehaviour {
	//----Class SocialGaming Constants------------------------
	[NonSerialized] public static int DISABLED				= -1;
	/// <summary>
	/// Values held in state. DISABLED (-1) is set only when InitGameSession gets no supported
	/// platform, and it makes most calls below return early. CONNECTING means a sign-in request is
	/// in flight and only a callback moves it on.
	/// </summary>
	[NonSerialized] public static int DISCONNECTED			= 0;
	[NonSerialized] public static int CONNECTING 			= 1;
	[NonSerialized] public static int CONNECTED 			= 2;
	/// <summary>
	/// Values held in platform. LOCAL shares 0 with DISCONNECTED and NONE shares -1 with DISABLED.
	/// The two sets never collide in this class because each is compared only against its own
	/// field.
	/// </summary>
	[NonSerialized] public static int LOCAL 				= 0;
	[NonSerialized] public static int NONE 					= -1;
	[NonSerialized] public static int GAME_CENTER 			= 1;
	[NonSerialized] public static int PLAY_GAMES			= 2;
	//-------------------------------------------------------
	
	//----Class variables--------------------------------------
	[NonSerialized] public static int platform = NONE;
	/// <summary>
	/// Starts as DISCONNECTED rather than DISABLED, so before InitGameSession runs the calls get
	/// past their DISABLED guards. With platform still NONE, most of them then match no branch and
	/// do nothing.
	/// </summary>
	[NonSerialized] public static int state = DISCONNECTED;
	/// <summary>
	/// Pending stage scores. In this class they are only reset, by ClearSocialGamingData and only
	/// on Game Center.
	/// </summary>
	[NonSerialized] public static int scoreStage01ToPost = 0;
	[NonSerialized] public static int scoreStage02ToPost = 0;
	/// <summary>
	/// Prefix of every PlayerPrefs key for achievement flags, joined with a dash. For example, a
	/// user_id of p1 gives p1-braveknight_kill_skeletons_01. Only a Play Games authentication
	/// success sets it, and sign-out and InitGameSession clear it.
	/// </summary>
	[NonSerialized] public static String playerIdentifier = String.Empty;
	//---------------------------------------------------------

	//----Class Leaderboards IDs----------------------------------
	[NonSerialized] public static String BEGINNER_HIGHSCORES_LB_ID 		= "braveknight_leaderboard_01";
	/// <summary>
	/// Internal leaderboard names. PostScore compares against these strings and swaps each one for
	/// the platform's own leaderboard ID before submitting.
	/// </summary>
	[NonSerialized] public static String ADVANCED_HIGHSCORES_LB_ID 		= "braveknight_leaderboard_02";
	//------------------------------------------------------------

	//----Class Achievements IDs------------------------------------------
	//---Achievement Counter----------------------------------------
	[NonSerialized] public static int ACHIEVEMENTS_COUNT				= 40;
	//--------------------------------------------------------------
	[NonSerialized] public static String KILL_SKELETONS_01_ACH_ID 		= "braveknight_kill_skeletons_01";
	/// <summary>
	/// Each achievement ID string serves as the suffix of its PlayerPrefs key, not as the ID sent
	/// to the service. UpdateSocialGaming sends separate service IDs. The 40 IDs here match
	/// ACHIEVEMENTS_COUNT.
	/// </summary>
	[NonSerialized] public static String KILL_SKELETONS_02_ACH_ID 		= "braveknight_kill_skeletons_02";
	[NonSerialized] public static String KILL_SKELETONS_03_ACH_ID 		= "braveknight_kill_skeletons_03";
	[NonSerialized] public static String KILL_SKELETONS_04_ACH_ID 		= "braveknight_kill_skeletons_04";
	 
	[NonSerialized] public static String KILL_DEVILS_01_ACH_ID 			= "braveknight_kill_devils_01";
	[NonSerialized] public static String KILL_DEVILS_02_ACH_ID 			= "braveknight_kill_devils_02";
	[NonSerialized] public static String KILL_DEVILS_03_ACH_ID 			= "braveknight_kill_devils_03";
	[NonSerialized] public static String KILL_DEVILS_04_ACH_ID 			= "braveknight_kill_devils_04";
	 
	[NonSerialized] public static String KILL_CYCLOPS_01_ACH_ID 		= "braveknight_kill_cyclops_01";
	[NonSerialized] public static String KILL_CYCLOPS_02_ACH_ID 		= "braveknight_kill_cyclops_02";
	[NonSerialized] public static String KILL_CYCLOPS_03_ACH_ID 		= "braveknight_kill_cyclops_03";
	[NonSerialized] public static String KILL_CYCLOPS_04_ACH_ID 		= "braveknight_kill_cyclops_04";
	
	[NonSerialized] public static String KILL_DEVIL_BOSS_01_ACH_ID 		= "braveknight_kill_devilboss_01";
	[NonSerialized] public static String KILL_DEVIL_BOSS_02_ACH_ID 		= "braveknight_kill_devilboss_02";
	[NonSerialized] public static String KILL_DEVIL_BOSS_03_ACH_ID 		= "braveknight_kill_devilboss_03";
	
	[NonSerialized] public static String KILL_DRAGON_BOSS_01_ACH_ID 	= "braveknight_kill_dragonboss_01";
	[NonSerialized] public static String KILL_DRAGON_BOSS_02_ACH_ID 	= "braveknight_kill_dragonboss_02";
	[NonSerialized] public static String KILL_DRAGON_BOSS_03_ACH_ID 	= "braveknight_kill_dragonboss_03";
	
	[NonSerialized] public static String RUN_MILES_01_ACH_ID 			= "braveknight_run_miles_01";
	[NonSerialized] public static String RUN_MILES_02_ACH_ID 			= "braveknight_run_miles_02";
	[NonSerialized] public static String RUN_MILES_03_ACH_ID 			= "braveknight_run_miles_03";
	[NonSerialized] public static String RUN_MILES_04_ACH_ID 			= "braveknight_run_miles_04";
	[NonSerialized] public static String RUN_MILES_05_ACH_ID 			= "braveknight_run_miles_05";
	[NonSerialized] public static String RUN_MILES_06_ACH_ID 			= "braveknight_run_miles_06";
	[NonSerialized] public static String RUN_MILES_07_ACH_ID 			= "braveknight_run_miles_07";
	[NonSerialized] public static String RUN_MILES_08_ACH_ID 			= "braveknight_run_miles_08";
	[NonSerialized] public static String RUN_MILES_09_ACH_ID 			= "braveknight_run_miles_09";
	[NonSerialized] public static String RUN_MILES_10_ACH_ID 			= "braveknight_run_miles_10";
	[NonSerialized] public static String RUN_MILES_11_ACH_ID 			= "braveknight_run_miles_11";
	[NonSerialized] public static String RUN_MILES_12_ACH_ID 			= "braveknight_run_miles_12";
	
	[NonSerialized] public static String KILL_IN_DRAGON_MODE_01_ACH_ID 	= "braveknight_kill_dragonmode_01";
	[NonSerialized] public static String KILL_IN_DRAGON_MODE_02_ACH_ID 	= "braveknight_kill_dragonmode_02";
	[NonSerialized] public static String KILL_IN_DRAGON_MODE_03_ACH_ID 	= "braveknight_kill_dragonmode_03";
	[NonSerialized] public static String KILL_IN_DRAGON_MODE_04_ACH_ID 	= "braveknight_kill_dragonmode_04";
	[NonSerialized] public static String KILL_IN_DRAGON_MODE_05_ACH_ID 	= "braveknight_kill_dragonmode_05";
	 
	[NonSerialized] public static String BLAST_WITH_FIREBALLS_01_ACH_ID = "braveknight_blast_fireballs_01";
	[NonSerialized] public static String BLAST_WITH_FIREBALLS_02_ACH_ID = "braveknight_blast_fireballs_02";
	[NonSerialized] public static String BLAST_WITH_FIREBALLS_03_ACH_ID = "braveknight_blast_fireballs_03";
	[NonSerialized] public static String BLAST_WITH_FIREBALLS_04_ACH_ID = "braveknight_blast_fireballs_04";
	[NonSerialized] public static String BLAST_WITH_FIREBALLS_05_ACH_ID = "braveknight_blast_fireballs_05";
	
	//--Class Achievements Counters---------------------------------------
	[NonSerialized] public static int KILL_SKELETONS_01					= 0;
	/// <summary>
	/// Per-player achievement flags: 0 means locked and 1 means unlocked. They are loaded from
	/// PlayerPrefs on authentication, set by UpdateSocialGaming, zeroed by ClearSocialGamingData
	/// and counted by GetUnlockedAchievementsCount as unlocked when above 0.
	/// </summary>
	[NonSerialized] public static int KILL_SKELETONS_02					= 0;
	[NonSerialized] public static int KILL_SKELETONS_03					= 0;
	[NonSerialized] public static int KILL_SKELETONS_04					= 0;
	 
	[NonSerialized] public static int KILL_DEVILS_01					= 0;
	[NonSerialized] public static int KILL_DEVILS_02					= 0;
	[NonSerialized] public static int KILL_DEVILS_03					= 0;
	[NonSerialized] public static int KILL_DEVILS_04					= 0;
	 
	[NonSerialized] public static int KILL_CYCLOPS_01					= 0;
	[NonSerialized] public static int KILL_CYCLOPS_02					= 0;
	[NonSerialized] public static int KILL_CYCLOPS_03					= 0;
	[NonSerialized] public static int KILL_CYCLOPS_04					= 0;
	
	[NonSerialized] public static int KILL_DEVIL_BOSS_01				= 0;
	[NonSerialized] public static int KILL_DEVIL_BOSS_02				= 0;
	[NonSerialized] public static int KILL_DEVIL_BOSS_03				= 0;
	
	[NonSerialized] public static int KILL_DRAGON_BOSS_01				= 0;
	[NonSerialized] public static int KILL_DRAGON_BOSS_02				= 0;
	[NonSerialized] public static int KILL_DRAGON_BOSS_03				= 0;
	
	[NonSerialized] public static int RUN_MILES_01						= 0;
	[NonSerialized] public static int RUN_MILES_02						= 0;
	[NonSerialized] public static int RUN_MILES_03						= 0;
	[NonSerialized] public static int RUN_MILES_04						= 0;
	[NonSerialized] public static int RUN_MILES_05						= 0;
	[NonSerialized] public static int RUN_MILES_06						= 0;
	[NonSerialized] public static int RUN_MILES_07						= 0;
	[NonSerialized] public static int RUN_MILES_08						= 0;
	[NonSerialized] public static int RUN_MILES_09						= 0;
	[NonSerialized] public static int RUN_MILES_10						= 0;
	[NonSerialized] public static int RUN_MILES_11						= 0;
	[NonSerialized] public static int RUN_MILES_12						= 0;
	
	[NonSerialized] public static int KILL_IN_DRAGON_MODE_01			= 0;
	[NonSerialized] public static int KILL_IN_DRAGON_MODE_02			= 0;
	[NonSerialized] public static int KILL_IN_DRAGON_MODE_03			= 0;
	[NonSerialized] public static int KILL_IN_DRAGON_MODE_04			= 0;
	[NonSerialized] public static int KILL_IN_DRAGON_MODE_05			= 0;

	[NonSerialized] public static int BLAST_WITH_FIREBALLS_01			= 0;
	[NonSerialized] public static int BLAST_WITH_FIREBALLS_02			= 0;
	[NonSerialized] public static int BLAST_WITH_FIREBALLS_03			= 0;
	[NonSerialized] public static int BLAST_WITH_FIREBALLS_04			= 0;
	[NonSerialized] public static int BLAST_WITH_FIREBALLS_05			= 0;
	 
	//--------------------------------------------------------------------
	
	//---------------------Class Methods-------------------------------------
	public static void UnloadUnusedGameAssets() {
		// Keeps the Game Center manager object only while Game Center is the active platform and
		// the session is not DISABLED. With Play Games, for example, the first test is true and
		// the object is destroyed.
		if(platform != GAME_CENTER || state == DISABLED) {
			GameObject gameCenterManager = GameObject.Find("GameCenterManager");
			// GameObject.Find returns null when no active object has that name, so in that case
			// nothing is destroyed.
			if(gameCenterManager != null)
				Destroy(gameCenterManager);
		}
	}

	public static void InitGameSession(int newPlatform)	{
		// Clears the previous player's identifier first, so no key built before the next
		// authentication callback carries the old player's prefix.
		playerIdentifier = String.Empty;
		// Game Center only sets the platform here; its manager object does the rest.
		if(newPlatform == GAME_CENTER) { platform = newPlatform; return; }
		else if(newPlatform == PLAY_GAMES) {
			platform = newPlatform;
			// Play Games always starts from DISCONNECTED here, even if an earlier session had
			// connected.
			state = DISCONNECTED;
			//---------------Subscribe Events-------------------------------------
			GPGManager.authenticationSucceededEvent += AuthenticationSucceededEvent;
		    // These are additive subscriptions. Calling InitGameSession with PLAY_GAMES a second
		    // time adds each handler again, and this class never removes them.
		    GPGManager.userSignedOutEvent += UserSignedOutEvent;
		    GPGManager.authenticationFailedEvent += AuthenticationFailedEvent;
			
		    // fires when a score is successfully submitted
		    GPGManager.submitScoreSucceededEvent += SubmitScoreSucceededEvent;
			
		    // fires when a score fails to submit
		    GPGManager.submitScoreFailedEvent += SubmitScoreFailedEvent;

			//------------------------------------------------------------------
			// The events are subscribed and the service is initialised before silent sign-in is
			// requested. A success callback that arrives during these calls still reaches
			// AuthenticationSucceededEvent.
			PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", true, false, true);
			// The service's own pop-up notifications appear at the top of the screen.
			PlayGameServices.setToastSettings(GPGToastPlacement.Top);
			SilentPlayerAuthentication(); //Try to authenticate silently

			// If a success callback already set CONNECTED during the calls above, that state is
			// kept. Otherwise the session waits in CONNECTING until a success, failure or sign-out
			// callback changes it.
			if(state != CONNECTED) {
				state = CONNECTING;
			}
		}
		else {
			// Any value other than GAME_CENTER or PLAY_GAMES disables the session. After that,
			// only InitGameSession itself can move state away from DISABLED.
			platform = NONE;
			state = DISABLED;
		}
		
	}

	//Non explicit made Public
	public static void PlayerAuthenticatedEvent () {
		// Marks the session connected and reloads every flag under whatever playerIdentifier
		// already holds, because this method does not assign it.
		state = CONNECTED;
		// GetInt returns the default 0 when the key is absent, so a player with no saved entry
		// starts with every achievement locked.
		KILL_SKELETONS_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_SKELETONS_01_ACH_ID, 0);
		KILL_SKELETONS_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_SKELETONS_02_ACH_ID, 0);
		KILL_SKELETONS_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_SKELETONS_03_ACH_ID, 0);
		KILL_SKELETONS_04 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_SKELETONS_04_ACH_ID, 0);

		KILL_DEVILS_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVILS_01_ACH_ID, 0);
		KILL_DEVILS_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVILS_02_ACH_ID, 0);
		KILL_DEVILS_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVILS_03_ACH_ID, 0);
		KILL_DEVILS_04 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVILS_04_ACH_ID, 0);

		KILL_CYCLOPS_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_CYCLOPS_01_ACH_ID, 0);
		KILL_CYCLOPS_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_CYCLOPS_02_ACH_ID, 0);
		KILL_CYCLOPS_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_CYCLOPS_03_ACH_ID, 0);
		KILL_CYCLOPS_04 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_CYCLOPS_04_ACH_ID, 0);

		KILL_DEVIL_BOSS_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVIL_BOSS_01_ACH_ID, 0);
		KILL_DEVIL_BOSS_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVIL_BOSS_02_ACH_ID, 0);
		KILL_DEVIL_BOSS_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVIL_BOSS_03_ACH_ID, 0);

		KILL_DRAGON_BOSS_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DRAGON_BOSS_01_ACH_ID, 0);
		KILL_DRAGON_BOSS_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DRAGON_BOSS_02_ACH_ID, 0);
		KILL_DRAGON_BOSS_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DRAGON_BOSS_03_ACH_ID, 0);

		RUN_MILES_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_01_ACH_ID, 0);
		RUN_MILES_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_02_ACH_ID, 0);
		RUN_MILES_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_03_ACH_ID, 0);
		RUN_MILES_04 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_04_ACH_ID, 0);
		RUN_MILES_05 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_05_ACH_ID, 0);
		RUN_MILES_06 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_06_ACH_ID, 0);
		RUN_MILES_07 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_07_ACH_ID, 0);
		RUN_MILES_08 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_08_ACH_ID, 0);
		RUN_MILES_09 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_09_ACH_ID, 0);
		RUN_MILES_10 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_10_ACH_ID, 0);
		RUN_MILES_11 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_11_ACH_ID, 0);
		RUN_MILES_12 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_12_ACH_ID, 0);
		
		KILL_IN_DRAGON_MODE_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_01_ACH_ID, 0);
		KILL_IN_DRAGON_MODE_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_02_ACH_ID, 0);
		KILL_IN_DRAGON_MODE_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_03_ACH_ID, 0);
		KILL_IN_DRAGON_MODE_04 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_04_ACH_ID, 0);
		KILL_IN_DRAGON_MODE_05 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_05_ACH_ID, 0);
	 	
		BLAST_WITH_FIREBALLS_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_01_ACH_ID, 0);
		BLAST_WITH_FIREBALLS_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_02_ACH_ID, 0);
		BLAST_WITH_FIREBALLS_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_03_ACH_ID, 0);
		BLAST_WITH_FIREBALLS_04 = PlayerPrefs.GetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_04_ACH_ID, 0);
		BLAST_WITH_FIREBALLS_05 = PlayerPrefs.GetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_05_ACH_ID, 0);
	}

	//Non explicit made Public
	public static void PlayerLoggedOutEvent() {
		// Clearing the identifier means no flag is written under the signed-out player's prefix.
		// UpdateSocialGaming also stops writing once state is no longer CONNECTED.
		playerIdentifier = String.Empty;
		state = DISCONNECTED;
	}

	//Non explicit made Public
	public static void PlayerFailedToAuthenticateEvent( String error ) {
		// A failed sign-in drops back to DISCONNECTED from CONNECTING or CONNECTED. The error text
		// is not kept.
		state = DISCONNECTED;
	}

	//Non explicit is public
	public static void ReportScoreFinishedEvent(String leaderBoardId) {
	}

	//Non explicit is public
	public static void ReportScoreFailedEvent ( String error ) {
	}

	//Non explicit made Public
	public static void ReportAchievementFinishedEvent(String id) {
	}
	
	//Prime31 Delegate Action
	public static void AuthenticationSucceededEvent( String user_id ) {
		// Play Games success callback. The identifier is stored before the flags are loaded, so
		// every key below is built with the new player's prefix.
		state = CONNECTED;
		playerIdentifier = user_id;
		// Reads the same 40 keys that UpdateSocialGaming writes. Any key this player has not saved
		// yet reads as 0, meaning locked.
		KILL_SKELETONS_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_SKELETONS_01_ACH_ID, 0);
		KILL_SKELETONS_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_SKELETONS_02_ACH_ID, 0);
		KILL_SKELETONS_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_SKELETONS_03_ACH_ID, 0);
		KILL_SKELETONS_04 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_SKELETONS_04_ACH_ID, 0);

		KILL_DEVILS_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVILS_01_ACH_ID, 0);
		KILL_DEVILS_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVILS_02_ACH_ID, 0);
		KILL_DEVILS_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVILS_03_ACH_ID, 0);
		KILL_DEVILS_04 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVILS_04_ACH_ID, 0);

		KILL_CYCLOPS_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_CYCLOPS_01_ACH_ID, 0);
		KILL_CYCLOPS_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_CYCLOPS_02_ACH_ID, 0);
		KILL_CYCLOPS_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_CYCLOPS_03_ACH_ID, 0);
		KILL_CYCLOPS_04 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_CYCLOPS_04_ACH_ID, 0);

		KILL_DEVIL_BOSS_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVIL_BOSS_01_ACH_ID, 0);
		KILL_DEVIL_BOSS_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVIL_BOSS_02_ACH_ID, 0);
		KILL_DEVIL_BOSS_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DEVIL_BOSS_03_ACH_ID, 0);

		KILL_DRAGON_BOSS_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DRAGON_BOSS_01_ACH_ID, 0);
		KILL_DRAGON_BOSS_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DRAGON_BOSS_02_ACH_ID, 0);
		KILL_DRAGON_BOSS_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_DRAGON_BOSS_03_ACH_ID, 0);

		RUN_MILES_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_01_ACH_ID, 0);
		RUN_MILES_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_02_ACH_ID, 0);
		RUN_MILES_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_03_ACH_ID, 0);
		RUN_MILES_04 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_04_ACH_ID, 0);
		RUN_MILES_05 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_05_ACH_ID, 0);
		RUN_MILES_06 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_06_ACH_ID, 0);
		RUN_MILES_07 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_07_ACH_ID, 0);
		RUN_MILES_08 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_08_ACH_ID, 0);
		RUN_MILES_09 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_09_ACH_ID, 0);
		RUN_MILES_10 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_10_ACH_ID, 0);
		RUN_MILES_11 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_11_ACH_ID, 0);
		RUN_MILES_12 = PlayerPrefs.GetInt(playerIdentifier+"-"+RUN_MILES_12_ACH_ID, 0);
		
		KILL_IN_DRAGON_MODE_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_01_ACH_ID, 0);
		KILL_IN_DRAGON_MODE_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_02_ACH_ID, 0);
		KILL_IN_DRAGON_MODE_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_03_ACH_ID, 0);
		KILL_IN_DRAGON_MODE_04 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_04_ACH_ID, 0);
		KILL_IN_DRAGON_MODE_05 = PlayerPrefs.GetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_05_ACH_ID, 0);
	 	
		BLAST_WITH_FIREBALLS_01 = PlayerPrefs.GetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_01_ACH_ID, 0);
		BLAST_WITH_FIREBALLS_02 = PlayerPrefs.GetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_02_ACH_ID, 0);
		BLAST_WITH_FIREBALLS_03 = PlayerPrefs.GetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_03_ACH_ID, 0);
		BLAST_WITH_FIREBALLS_04 = PlayerPrefs.GetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_04_ACH_ID, 0);
		BLAST_WITH_FIREBALLS_05 = PlayerPrefs.GetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_05_ACH_ID, 0);
	}

	//Prime31 Delegate Action
	public static void UserSignedOutEvent() {
		// Play Games sign-out handler. CheckConnectionToGooglePlus also calls it directly when the
		// service reports no sign-in.
		playerIdentifier = String.Empty;
		state = DISCONNECTED;
	}

	//Prime31 Delegate Action
	public static void AuthenticationFailedEvent( string error )
	{
		// Play Games failure handler. State returns to DISCONNECTED, so a later AuthenticatePlayer
		// or SilentPlayerAuthentication call can try again.
		state = DISCONNECTED;
	}
	
	//Prime31 Delegate Action
	public static void SubmitScoreSucceededEvent(string leaderboardId, Dictionary<string,object> dict)
	{
	}
	
	//Prime31 Delegate Action
	public static void SubmitScoreFailedEvent(string leaderboardId, string error)
	{
	}

	//---------------GLOBAL METHODS------------------
	//------------Player auth section----------------
	public static void AuthenticatePlayer () {
		// Asks for an interactive sign-in. DISABLED sessions and Game Center return without any
		// request.
		if(state == DISABLED)
			return;
		
		if(platform == GAME_CENTER) return;	// Manager part of it
		else if(platform == PLAY_GAMES) {
			// If the service already reports a sign-in, no request is made and state is left as it
			// is.
			if(!PlayGameServices.isSignedIn()) {
				// The result arrives later through the subscribed callbacks. The check below keeps
				// CONNECTED if a callback already set it, and otherwise sets CONNECTING.
				PlayGameServices.authenticate();
				if(state != CONNECTED) {
					state = CONNECTING;
				}
			}
		}
	}

	/*!
	 * \brief SilentPlayerAuthentication
	 * \details Make a silent call for the platform social service to autenticate player.
	 *          It's the same as Authentication, but w/o opening view for the player to loged in.
	 */
	public static void SilentPlayerAuthentication () {
		// Same guards and state handling as AuthenticatePlayer, but it calls the silent sign-in
		// instead. InitGameSession calls it right after subscribing the callbacks.
		if(state == DISABLED)
			return;
		
		if(platform == GAME_CENTER) return;	// Manager part of it
		else if(platform == PLAY_GAMES) {
			if(!PlayGameServices.isSignedIn()) {
				// Any outcome arrives through AuthenticationSucceededEvent or
				// AuthenticationFailedEvent, not through a return value.
				PlayGameServices.attemptSilentAuthentication();
				if(state != CONNECTED) {
					state = CONNECTING;
				}
			}
		}
	}

	//---------Leaderboards Section-------------------
	public static void ShowLeaderboards() {
		// Shows the leaderboard UI, starting a sign-in first when the player is not signed in.
		if(state == DISABLED)
			return;

		if(platform == GAME_CENTER) return;  // Manager part of it.
		else if(platform == PLAY_GAMES) {
			if(PlayGameServices.isSignedIn())
				PlayGameServices.showLeaderboards();
			else {
				// Starts an interactive sign-in when the player is not signed in yet.
				PlayGameServices.authenticate();
				if(state != CONNECTED)
					state = CONNECTING;
				// Rechecks in the same call. The leaderboards open now only if the service already
				// reports a sign-in, so otherwise the player must call ShowLeaderboards again
				// after signing in.
				if(PlayGameServices.isSignedIn())
					PlayGameServices.showLeaderboards();
			}
		}
	}

	//------------Achievements Section----------------
	public static void ShowAchievements () {
		if(state == DISABLED)
			return;
		
		if(platform == GAME_CENTER) return;  // Manager part of it.
		else if(platform == PLAY_GAMES) {
			// Unlike ShowLeaderboards, a player who is not signed in gets no sign-in prompt; the
			// call just does nothing.
			if(PlayGameServices.isSignedIn())
				PlayGameServices.showAchievements();
		}
	}

	//------------Helpers----------------
	public static bool IsPlayerAuthenticated () {
		// Answers from the live service rather than from state. A session in CONNECTED can
		// therefore still read false here if the service has since lost the sign-in.
		if(state == DISABLED)
			return false;

		// Game Center and NONE report false here whatever the manager object's own status is.
		if(platform == GAME_CENTER) return false;
		else if(platform == PLAY_GAMES) return PlayGameServices.isSignedIn();
		else return false;
	}
	
	/// <summary>
	/// Resets only the in-memory flags and leaves the PlayerPrefs keys untouched. The next
	/// authentication callback reloads the saved values, so flags cleared here can come back as 1.
	/// </summary>
	public static void ClearSocialGamingData () {
		if(state == DISABLED)
			return;

		// Pending stage scores are reset only for Game Center. The Play Games branch has no work.
		if(platform == GAME_CENTER) {
			scoreStage01ToPost = 0;
			scoreStage02ToPost = 0;
		} else if(platform == PLAY_GAMES) {
		}
		
		// Zeroing every flag makes GetUnlockedAchievementsCount return 0, and it lets
		// UpdateSocialGaming run each block again for missions that are already complete.
		KILL_SKELETONS_01 = 0;
		KILL_SKELETONS_02 = 0;
		KILL_SKELETONS_03 = 0;
		KILL_SKELETONS_04 = 0;
		
		KILL_DEVILS_01 = 0;		
		KILL_DEVILS_02 = 0;		
		KILL_DEVILS_03 = 0;		
		KILL_DEVILS_04 = 0;		
		
		KILL_CYCLOPS_01 = 0;
		KILL_CYCLOPS_02 = 0;
		KILL_CYCLOPS_03 = 0;
		KILL_CYCLOPS_04 = 0;

		KILL_DEVIL_BOSS_01 = 0;
		KILL_DEVIL_BOSS_02 = 0;
		KILL_DEVIL_BOSS_03 = 0;

		KILL_DRAGON_BOSS_01 = 0;
		KILL_DRAGON_BOSS_02 = 0;
		KILL_DRAGON_BOSS_03 = 0;

		RUN_MILES_01 = 0;
		RUN_MILES_02 = 0;
		RUN_MILES_03 = 0;
		RUN_MILES_04 = 0;
		RUN_MILES_05 = 0;
		RUN_MILES_06 = 0;
		RUN_MILES_07 = 0;
		RUN_MILES_08 = 0;
		RUN_MILES_09 = 0;
		RUN_MILES_10 = 0;
		RUN_MILES_11 = 0;
		RUN_MILES_12 = 0;

		KILL_IN_DRAGON_MODE_01 = 0;
		KILL_IN_DRAGON_MODE_02 = 0;
		KILL_IN_DRAGON_MODE_03 = 0;
		KILL_IN_DRAGON_MODE_04 = 0;
		KILL_IN_DRAGON_MODE_05 = 0;
		
		BLAST_WITH_FIREBALLS_01 = 0;
		BLAST_WITH_FIREBALLS_02 = 0;
		BLAST_WITH_FIREBALLS_03 = 0;
		BLAST_WITH_FIREBALLS_04 = 0;
		BLAST_WITH_FIREBALLS_05 = 0;

	}

	/// <summary>
	/// Submits a score only on Play Games and only while signed in. Otherwise the score is dropped,
	/// not queued.
	/// </summary>
	public static void PostScore (int score, String leaderboardID) {
		if(state == DISABLED)
			return;
		
		if(platform == GAME_CENTER)	return; // Manager part of it
		else if(platform == PLAY_GAMES) {
			// leaderboardID is compared by string value. Any ID other than the two internal
			// leaderboard names matches neither branch, and nothing is submitted.
			if(PlayGameServices.isSignedIn()) {
				//Here you set your score based on your platform service IDs, look up at google dev & apple dev concole
				if(leaderboardID == BEGINNER_HIGHSCORES_LB_ID)
					PlayGameServices.submitScore("CgkIhfTloPAIEAIQAQ", score, String.Empty);
				else if(leaderboardID == ADVANCED_HIGHSCORES_LB_ID)
					PlayGameServices.submitScore("CgkIhfTloPAIEAIQAg", score, String.Empty);
			}
		}
	}
	
	/// <summary>
	/// Returns at once when DISABLED; its Game Center branch has an empty body.
	/// </summary>
	public static void FlushAchievements () {
		if(state == DISABLED)
			return;

		if(platform == GAME_CENTER) {
		} 
	}

	/// <summary>
	/// Checks the live Play Games sign-in without looking at platform, so any session that is not
	/// DISABLED queries the service.
	/// </summary>
	public static bool CheckConnectionToGooglePlus () {
		if(state == DISABLED)
			return false;
		
		// When the service reports no sign-in, this runs the sign-out handler before returning
		// false. That clears playerIdentifier and sets DISCONNECTED, keeping state in step with
		// the service.
		if(PlayGameServices.isSignedIn() == false) {
			UserSignedOutEvent();
			return false;
		}				
		return true;
	}
	
	/// <summary>
	/// Returns 0 when DISABLED. Otherwise it returns a value from 0 to ACHIEVEMENTS_COUNT (40) by
	/// testing each flag once.
	/// </summary>
	public static int GetUnlockedAchievementsCount () {
		if(state == DISABLED)
			return 0;

		// Each flag above 0 adds one. For example, if only KILL_SKELETONS_01 and RUN_MILES_01 are
		// 1, the result is 2.
		int count = 0;
		if (KILL_SKELETONS_01 > 0)
			count++;
		if (KILL_SKELETONS_02 > 0)
			count++;
		if (KILL_SKELETONS_03 > 0)
			count++;
		if (KILL_SKELETONS_04 > 0)
			count++;
		
		if (KILL_DEVILS_01 > 0)
			count++;
		if (KILL_DEVILS_02 > 0)
			count++;
		if (KILL_DEVILS_03 > 0)
			count++;
		if (KILL_DEVILS_04 > 0)
			count++;
		
		if (KILL_CYCLOPS_01 > 0)
			count++;
		if (KILL_CYCLOPS_02 > 0)
			count++;
		if (KILL_CYCLOPS_03 > 0)
			count++;
		if (KILL_CYCLOPS_04 > 0)
			count++;
		
		if (KILL_DEVIL_BOSS_01 > 0)
			count++;
		if (KILL_DEVIL_BOSS_02 > 0)
			count++;
		if (KILL_DEVIL_BOSS_03 > 0)
			count++;

		if (KILL_DRAGON_BOSS_01 > 0)
			count++;
		if (KILL_DRAGON_BOSS_02 > 0)
			count++;
		if (KILL_DRAGON_BOSS_03 > 0)
			count++;

		if (RUN_MILES_01 > 0)
			count++;
		if (RUN_MILES_02 > 0)
			count++;
		if (RUN_MILES_03 > 0)
			count++;
		if (RUN_MILES_04 > 0)
			count++;
		if (RUN_MILES_05 > 0)
			count++;
		if (RUN_MILES_06 > 0)
			count++;
		if (RUN_MILES_07 > 0)
			count++;
		if (RUN_MILES_08 > 0)
			count++;
		if (RUN_MILES_09 > 0)
			count++;
		if (RUN_MILES_10 > 0)
			count++;
		if (RUN_MILES_11 > 0)
			count++;
		if (RUN_MILES_12 > 0)
			count++;
		
		if (KILL_IN_DRAGON_MODE_01 > 0)
			count++;
		if (KILL_IN_DRAGON_MODE_02 > 0)
			count++;
		if (KILL_IN_DRAGON_MODE_03 > 0)
			count++;
		if (KILL_IN_DRAGON_MODE_04 > 0)
			count++;
		if (KILL_IN_DRAGON_MODE_05 > 0)
			count++;
		 
		if (BLAST_WITH_FIREBALLS_01 > 0)
			count++;
		if (BLAST_WITH_FIREBALLS_02 > 0)
			count++;
		if (BLAST_WITH_FIREBALLS_03 > 0)
			count++;
		if (BLAST_WITH_FIREBALLS_04 > 0)
			count++;
		if (BLAST_WITH_FIREBALLS_05 > 0)
			count++;

		// Reflects the in-memory flags only. Before any authentication callback has loaded them,
		// or after ClearSocialGamingData, the count is 0.
		return count;
	}

	//-----------------Triggers an achievements update
	public static void UpdateSocialGaming () {
		// Runs only once CONNECTED, so the keys written use the signed-in playerIdentifier and
		// the unlocks are sent to a signed-in player.
		if(state != CONNECTED)
			return;
		//-----------------------------Map completion Achievements Update-------------------
		//---------Kill all Skeletons 
		if(KILL_SKELETONS_01 == 0 && LoopHandler.missionsGlobalStatus[0] == 1) {
			// Every block below follows one pattern. When the flag is 0 and its mission entry in
			// LoopHandler.missionsGlobalStatus equals 1, the block sets the flag to 1, saves it
			// under the player's key and unlocks it on Play Games. Because the flag is set first,
			// later calls skip that block. Here mission entry 0 drives KILL_SKELETONS_01.
			KILL_SKELETONS_01 = 1;
			// The key matches the one read on authentication, so the unlock survives to the next
			// session for the same player.
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_SKELETONS_01_ACH_ID, KILL_SKELETONS_01);
			if(platform == PLAY_GAMES) {
				// On Game Center the block only updates the local flag and PlayerPrefs, and
				// nothing is sent from this class.
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQAw", true);
			} 
		}
		
		// Mission entry 6 drives KILL_SKELETONS_02. Across the 40 blocks, every index from 0 to 39
		// is read exactly once, so missionsGlobalStatus must hold at least 40 entries.
		if(KILL_SKELETONS_02 == 0 && LoopHandler.missionsGlobalStatus[6] == 1) {
			KILL_SKELETONS_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_SKELETONS_02_ACH_ID, KILL_SKELETONS_02);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQBA", true);
			} 
		}

		if(KILL_SKELETONS_03 == 0 && LoopHandler.missionsGlobalStatus[16] == 1) {
			KILL_SKELETONS_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_SKELETONS_03_ACH_ID, KILL_SKELETONS_03);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQBQ", true);
			} 
		}
		
		if(KILL_SKELETONS_04 == 0 && LoopHandler.missionsGlobalStatus[27] == 1) {
			KILL_SKELETONS_04 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_SKELETONS_04_ACH_ID, KILL_SKELETONS_04);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQBw", true);
			} 
		}
		//---------Kill all Devils 
		if(KILL_DEVILS_01 == 0 && LoopHandler.missionsGlobalStatus[5] == 1) {
			// Devil flags follow mission entries 5, 14, 18 and 32 in turn.
			KILL_DEVILS_01 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_DEVILS_01_ACH_ID, KILL_DEVILS_01);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQCA", true);
			} 
		}

		if(KILL_DEVILS_02 == 0 && LoopHandler.missionsGlobalStatus[14] == 1) {
			KILL_DEVILS_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_DEVILS_02_ACH_ID, KILL_DEVILS_02);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQCQ", true);
			} 
		}

		if(KILL_DEVILS_03 == 0 && LoopHandler.missionsGlobalStatus[18] == 1) {
			KILL_DEVILS_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_DEVILS_03_ACH_ID, KILL_DEVILS_03);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQCg", true);
			} 
		}

		if(KILL_DEVILS_04 == 0 && LoopHandler.missionsGlobalStatus[32] == 1) {
			KILL_DEVILS_04 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_DEVILS_04_ACH_ID, KILL_DEVILS_04);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQCw", true);
			} 
		}
		//---------Kill all Cyclops 
		if(KILL_CYCLOPS_01 == 0 && LoopHandler.missionsGlobalStatus[4] == 1) {
			// Cyclops flags follow mission entries 4, 11, 25 and 34 in turn.
			KILL_CYCLOPS_01 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_CYCLOPS_01_ACH_ID, KILL_CYCLOPS_01);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQDA", true);
			} 
		}

		if(KILL_CYCLOPS_02 == 0 && LoopHandler.missionsGlobalStatus[11] == 1) {
			KILL_CYCLOPS_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_CYCLOPS_02_ACH_ID, KILL_CYCLOPS_02);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQDQ", true);
			} 
		}

		if(KILL_CYCLOPS_03 == 0 && LoopHandler.missionsGlobalStatus[25] == 1) {
			KILL_CYCLOPS_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_CYCLOPS_03_ACH_ID, KILL_CYCLOPS_03);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQDg", true);
			} 
		}

		if(KILL_CYCLOPS_04 == 0 && LoopHandler.missionsGlobalStatus[34] == 1) {
			KILL_CYCLOPS_04 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_CYCLOPS_04_ACH_ID, KILL_CYCLOPS_04);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQDw", true);
			} 
		}
		//-----------------------------------------------------END

		//---------Run miles 
		if(RUN_MILES_01 == 0 && LoopHandler.missionsGlobalStatus[1] == 1) {
			// The twelve distance flags follow mission entries 1, 3, 8, 12, 15, 17, 20, 23, 26,
			// 29, 31 and 35 in order.
			RUN_MILES_01 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+RUN_MILES_01_ACH_ID, RUN_MILES_01);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQFg", true);
			} 
		}

		if(RUN_MILES_02 == 0 && LoopHandler.missionsGlobalStatus[3] == 1) {
			// A flag is saved as soon as its own mission is complete, so the distance flags can
			// unlock in any order.
			RUN_MILES_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+RUN_MILES_02_ACH_ID, RUN_MILES_02);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQFw", true);
			} 
		}

		if(RUN_MILES_03 == 0 && LoopHandler.missionsGlobalStatus[8] == 1) {
			RUN_MILES_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+RUN_MILES_03_ACH_ID, RUN_MILES_03);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQGA", true);
			} 
		}

		if(RUN_MILES_04 == 0 && LoopHandler.missionsGlobalStatus[12] == 1) {
			RUN_MILES_04 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+RUN_MILES_04_ACH_ID, RUN_MILES_04);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQGQ", true);
			} 
		}

		if(RUN_MILES_05 == 0 && LoopHandler.missionsGlobalStatus[15] == 1) {
			RUN_MILES_05 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+RUN_MILES_05_ACH_ID, RUN_MILES_05);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQGg", true);
			} 
		}

		if(RUN_MILES_06 == 0 && LoopHandler.missionsGlobalStatus[17] == 1) {
			RUN_MILES_06 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+RUN_MILES_06_ACH_ID, RUN_MILES_06);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQGw", true);
			} 
		}

		if(RUN_MILES_07 == 0 && LoopHandler.missionsGlobalStatus[20] == 1) {
			RUN_MILES_07 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+RUN_MILES_07_ACH_ID, RUN_MILES_07);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQHA", true);
			} 
		}

		if(RUN_MILES_08 == 0 && LoopHandler.missionsGlobalStatus[23] == 1) {
			RUN_MILES_08 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+RUN_MILES_08_ACH_ID, RUN_MILES_08);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQHQ", true);
			} 
		}

		if(RUN_MILES_09 == 0 && LoopHandler.missionsGlobalStatus[26] == 1) {
			RUN_MILES_09 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+RUN_MILES_09_ACH_ID, RUN_MILES_09);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQHg", true);
			} 
		}

		if(RUN_MILES_10 == 0 && LoopHandler.missionsGlobalStatus[29] == 1) {
			RUN_MILES_10 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+RUN_MILES_10_ACH_ID, RUN_MILES_10);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQHw", true);
			} 
		}

		if(RUN_MILES_11 == 0 && LoopHandler.missionsGlobalStatus[31] == 1) {
			RUN_MILES_11 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+RUN_MILES_11_ACH_ID, RUN_MILES_11);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQIA", true);
			} 
		}

		if(RUN_MILES_12 == 0 && LoopHandler.missionsGlobalStatus[35] == 1) {
			RUN_MILES_12 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+RUN_MILES_12_ACH_ID, RUN_MILES_12);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQIQ", true);
			} 
		}
		//-----------------------------------------------------END
		//---------Kill Devil Boss stage01_level03
		if(KILL_DEVIL_BOSS_01 == 0 && LoopHandler.missionsGlobalStatus[2] == 1) {
			// Devil boss flags follow mission entries 2, 22 and 36.
			KILL_DEVIL_BOSS_01 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_DEVIL_BOSS_01_ACH_ID, KILL_DEVIL_BOSS_01);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQEA", true);
			} 
		}

		//---------Kill Devil Boss stage02_level03
		if(KILL_DEVIL_BOSS_02 == 0 && LoopHandler.missionsGlobalStatus[22] == 1) {
			KILL_DEVIL_BOSS_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_DEVIL_BOSS_02_ACH_ID, KILL_DEVIL_BOSS_02);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQEQ", true);
			} 
		}

		//---------Kill Devil Boss stage03_level03
		if(KILL_DEVIL_BOSS_03 == 0 && LoopHandler.missionsGlobalStatus[36] == 1) {
			KILL_DEVIL_BOSS_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_DEVIL_BOSS_03_ACH_ID, KILL_DEVIL_BOSS_03);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQEg", true);
			} 
		}

		//---------Kill Dragon Boss stage01_level03
		if(KILL_DRAGON_BOSS_01 == 0 && LoopHandler.missionsGlobalStatus[7] == 1) {
			// Dragon boss flags follow mission entries 7, 28 and 39.
			KILL_DRAGON_BOSS_01 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_DRAGON_BOSS_01_ACH_ID, KILL_DRAGON_BOSS_01);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQEw", true);
			} 
		}

		//---------Kill Dragon Boss stage02_level03
		if(KILL_DRAGON_BOSS_02 == 0 && LoopHandler.missionsGlobalStatus[28] == 1) {
			KILL_DRAGON_BOSS_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_DRAGON_BOSS_02_ACH_ID, KILL_DRAGON_BOSS_02);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQFA", true);
			} 
		}

		//--------Kill Dragon Boss stage03_level05
		if(KILL_DRAGON_BOSS_03 == 0 && LoopHandler.missionsGlobalStatus[39] == 1) {
			KILL_DRAGON_BOSS_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_DRAGON_BOSS_03_ACH_ID, KILL_DRAGON_BOSS_03);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQFQ", true);
			} 
		}

		//------Kill all skeletons in DragonMode Achievements
		if(KILL_IN_DRAGON_MODE_01 == 0 && LoopHandler.missionsGlobalStatus[9] == 1) {
			// Dragon-mode flags follow mission entries 9, 19, 24, 33 and 38.
			KILL_IN_DRAGON_MODE_01 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_01_ACH_ID, KILL_IN_DRAGON_MODE_01);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQIg", true);
			} 
		}
		
		//------Kill all cyclops in DragonMode Achievements
		if(KILL_IN_DRAGON_MODE_02 == 0 && LoopHandler.missionsGlobalStatus[19] == 1) {
			KILL_IN_DRAGON_MODE_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_02_ACH_ID, KILL_IN_DRAGON_MODE_02);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQIw", true);
			} 
		}

		//------Kill all Devils in DragonMode Achievements
		if(KILL_IN_DRAGON_MODE_03 == 0 && LoopHandler.missionsGlobalStatus[24] == 1) {
			KILL_IN_DRAGON_MODE_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_03_ACH_ID, KILL_IN_DRAGON_MODE_03);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQJA", true);
			} 
		}

		//------Kill all DevilBoss in DragonMode Achievements
		if(KILL_IN_DRAGON_MODE_04 == 0 && LoopHandler.missionsGlobalStatus[33] == 1) {
			KILL_IN_DRAGON_MODE_04 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_04_ACH_ID, KILL_IN_DRAGON_MODE_04);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQJQ", true);
			} 
		}

		//------KillAll the DragonBoss in DragonMode Achievements
		if(KILL_IN_DRAGON_MODE_05 == 0 && LoopHandler.missionsGlobalStatus[38] == 1) {
			KILL_IN_DRAGON_MODE_05 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+KILL_IN_DRAGON_MODE_05_ACH_ID, KILL_IN_DRAGON_MODE_05);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQJg", true);
			} 
		}

		//------Kill Skeletons in a single fire shot Achievements
		if(BLAST_WITH_FIREBALLS_01 == 0 && LoopHandler.missionsGlobalStatus[10] == 1) {
			// Fireball flags follow mission entries 10, 13, 21, 30 and 37.
			BLAST_WITH_FIREBALLS_01 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_01_ACH_ID, BLAST_WITH_FIREBALLS_01);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQJw", true);
			} 
		}

		//------Kill Devils in a single fire shot Achievements
		if(BLAST_WITH_FIREBALLS_02 == 0 && LoopHandler.missionsGlobalStatus[13] == 1) {
			BLAST_WITH_FIREBALLS_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_02_ACH_ID, BLAST_WITH_FIREBALLS_02);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQKA", true);
			} 
		}
		
		//------Kill Cyclops in a single fire shot Achievements
		if(BLAST_WITH_FIREBALLS_03 == 0 && LoopHandler.missionsGlobalStatus[21] == 1) {
			BLAST_WITH_FIREBALLS_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_03_ACH_ID, BLAST_WITH_FIREBALLS_03);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQKQ", true);
			} 
		}

		//------Kill DevilBoss in a single fire shot Achievements
		if(BLAST_WITH_FIREBALLS_04 == 0 && LoopHandler.missionsGlobalStatus[30] == 1) {
			BLAST_WITH_FIREBALLS_04 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_04_ACH_ID, BLAST_WITH_FIREBALLS_04);
			if(platform == PLAY_GAMES) {
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQKg", true);
			} 
		}
		
		//------Kill DragonBoss in a single fire shot Achievements
		if(BLAST_WITH_FIREBALLS_05 == 0 && LoopHandler.missionsGlobalStatus[37] == 1) {
			// The flag is saved before the platform check, so Game Center players keep it locally
			// just as in the other blocks.
			BLAST_WITH_FIREBALLS_05 = 1;
			PlayerPrefs.SetInt(playerIdentifier+"-"+BLAST_WITH_FIREBALLS_05_ACH_ID, BLAST_WITH_FIREBALLS_05);
			// This is the last check in the method, so returning here for Game Center skips
			// nothing further.
			if(platform == GAME_CENTER) {		
				return;
			} else if(platform == PLAY_GAMES) {
				// As in every other block, only Play Games receives the unlock from this class.
				PlayGameServices.unlockAchievement("CgkIhfTloPAIEAIQKw", true);
			} 
		}
		//--------------------------------------------------------------------------------------
	}
}
