/*
 * Plays background music and one-shot sound effects through two AudioSources that Awake copies
 * into static fields, so every other method is static and can be called from anywhere once an
 * instance has woken. Clips are loaded from Resources in two groups, menu and in-game, by the Load
 * methods and dropped by the matching Unload methods. PlaySoundFX maps an integer ID to one clip.
 * Music changes are not applied at once: PlayMusic, ResumeMusic, PauseMusic and StopMusic only set
 * fadeState and currentMusic, and Update ramps the music volume each frame, swapping the clip and
 * starting, pausing or stopping playback when the fade ends. Update also advances two timers that
 * rate-limit repeated effects.
 */
using System;
using UnityEngine;

/// <summary>
/// Every field except the two AudioSource references is static and NonSerialized, so state is
/// shared across instances and the last instance to run Awake decides which sources are used.
/// </summary>
[Serializable]
public class AudioManager : MonoBehaviour
{
    public AudioManager()
    {
    }

    /// <summary>
    /// Music IDs are only compared inside PlayMusic and Update, so they may reuse numbers that
    /// sound IDs also use, such as 0 and 1.
    /// </summary>
    [NonSerialized]
    public static int MENU_MUSIC = 0;
    [NonSerialized]
    public static int INGAME_MUSIC = 1;
    /// <summary>
    /// PlaySoundFX matches sound IDs in an if-else chain where the first equal branch wins, so each
    /// ID here must stay distinct from the others. The numbering need not be contiguous, as 50, 51,
    /// 52 and 70 show. An ID with no branch plays nothing.
    /// </summary>
    [NonSerialized]
    public static int UI_BUTTON_PRESSED = 0;
    [NonSerialized]
    public static int UI_BUTTON_SP_PRESSED = 1;
    [NonSerialized]
    public static int UI_PAUSE = 2;
    [NonSerialized]
    public static int UI_SHOW_TITLE = 3;
    [NonSerialized]
    public static int UI_TOUCH_TO_START = 4;
    [NonSerialized]
    public static int UI_CLEAR_DATA = 5;
    [NonSerialized]
    public static int UI_MISSION_COMPLETE = 6;
    [NonSerialized]
    public static int BONUS_COIN = 7;
    [NonSerialized]
    public static int BONUS_STAR = 8;
    [NonSerialized]
    public static int BONUS_MAGNET = 9;
    [NonSerialized]
    public static int BONUS_WEAPON = 10;
    [NonSerialized]
    public static int PLAYER_CALL = 52;
    [NonSerialized]
    public static int PLAYER_DAMAGE = 51;
    [NonSerialized]
    public static int PLAYER_CRASH = 11;
    [NonSerialized]
    public static int PLAYER_JUMP = 12;
    [NonSerialized]
    public static int PLAYER_FOOTSTEP = 13;
    [NonSerialized]
    public static int PLAYER_INVINCIBILITY = 14;
    [NonSerialized]
    public static int PLAYER_FIREBALL = 15;
    [NonSerialized]
    public static int PLAYER_SPLASH = 50;
    [NonSerialized]
    public static int SPECIAL_MODE_ENTER = 16;
    [NonSerialized]
    public static int SPECIAL_MODE_FOOTSTEP = 17;
    [NonSerialized]
    public static int WPN_DAGGER_SHOT = 18;
    [NonSerialized]
    public static int WPN_SWORD_SHOT = 19;
    [NonSerialized]
    public static int WPN_SPEAR_SHOT = 20;
    [NonSerialized]
    public static int WPN_WATER_SHOT = 21;
    [NonSerialized]
    public static int WPN_ARROWS_SHOT = 22;
    [NonSerialized]
    public static int WPN_DISARMED = 23;
    [NonSerialized]
    public static int OBSTACLE_DESTROY = 24;
    [NonSerialized]
    public static int BOX_WOOD_SHATTER = 25;
    [NonSerialized]
    public static int BOX_METAL_HIT = 26;
    [NonSerialized]
    public static int BOX_EXPLOSION = 27;
    [NonSerialized]
    public static int ENEMY_SMASH = 28;
    [NonSerialized]
    public static int ENEMY_SHOOT_01 = 29;
    [NonSerialized]
    public static int ENEMY_SHOOT_02 = 30;
    [NonSerialized]
    public static int ENEMY_DEATH_01 = 31;
    [NonSerialized]
    public static int ENEMY_DEATH_02 = 32;
    [NonSerialized]
    public static int ENEMY_DEATH_03 = 33;
    [NonSerialized]
    public static int ENEMY_DEVIL_ENTER = 70;
    [NonSerialized]
    public static int ENEMY_DRAGON_ENTER = 34;
    [NonSerialized]
    public static int ENEMY_HARD_WALK = 35;
    [NonSerialized]
    public static int ENEMY_DEVIL_BOSS_ATTACK = 36;
    [NonSerialized]
    public static int ENEMY_DRAGON_BOSS_BREATH = 37;
    [NonSerialized]
    public static int ENEMY_SHIELD = 38;
    [NonSerialized]
    public static int TOTEM_RISE = 39;
    /// <summary>
    /// Sentinel for both fadeState, meaning no fade is running, and currentMusic, meaning keep the
    /// clip already on the music source.
    /// </summary>
    [NonSerialized]
    public static int NONE = -1;

    /// <summary>
    /// Fade states read by Update. MUSIC_FADE_IN is 0 but shares no meaning with MENU_MUSIC or
    /// UI_BUTTON_PRESSED. NONE means Update leaves the volume alone.
    /// </summary>
    [NonSerialized]
    public static int MUSIC_FADE_OUT_THEN_PLAY = 1;
    [NonSerialized]
    public static int MUSIC_FADE_OUT_THEN_PAUSE = 2;
    [NonSerialized]
    public static int MUSIC_FADE_OUT_THEN_STOP = 3;
    [NonSerialized]
    public static int MUSIC_FADE_IN = 0;

    // Assets
    [NonSerialized]
    private static AudioSource aSourceMusic;
    /// <summary>
    /// Static copies of ASMusic and ASSounds, set in Awake. Any static call made before an instance
    /// has woken uses whatever these held before, which is null on a first run.
    /// </summary>
    [NonSerialized]
    private static AudioSource aSourceSounds;

    /// <summary>
    /// Assigned in the Inspector. Awake reads ASMusic.volume as the level that fade-ins return to,
    /// so the volume set here at load time is the music ceiling.
    /// </summary>
    public AudioSource ASMusic;
    public AudioSource ASSounds;

    /// <summary>
    /// Menu and in-game music are held separately so PlayMusic can tell, by reference, whether the
    /// source already carries the requested clip.
    /// </summary>
    [NonSerialized]
    private static AudioClip menuMusicClip;
    [NonSerialized]
    private static AudioClip inGameMusicClip;

    /// <summary>
    /// Some of these fields hold the same clip as another field, set by the Load methods: title,
    /// touch-to-start and clear-data share one clip; dagger and water share one; sword and arrows
    /// share one.
    /// </summary>
    [NonSerialized]
    private static AudioClip uiButtonPressedSFX;
    [NonSerialized]
    private static AudioClip uiButtonSpPressedSFX;
    [NonSerialized]
    private static AudioClip uiPauseSFX;
    [NonSerialized]
    private static AudioClip uiShowTitleSFX;
    [NonSerialized]
    private static AudioClip uiTouchToStartSFX;
    [NonSerialized]
    private static AudioClip uiClearDataSFX;
    [NonSerialized]
    private static AudioClip uiMissionCompleteSFX;
    [NonSerialized]
    private static AudioClip bonusCoinSFX;
    [NonSerialized]
    private static AudioClip bonusStarSFX;
    [NonSerialized]
    private static AudioClip bonusMagnetSFX;
    [NonSerialized]
    private static AudioClip bonusWeaponSFX;
    [NonSerialized]
    private static AudioClip playerCallSFX;
    [NonSerialized]
    private static AudioClip playerCrashSFX;
    [NonSerialized]
    private static AudioClip playerDamageSFX;
    [NonSerialized]
    private static AudioClip playerJumpSFX;
    [NonSerialized]
    private static AudioClip playerFootstepSFX;
    [NonSerialized]
    private static AudioClip playerInvincibilitySFX;
    [NonSerialized]
    private static AudioClip playerFireballSFX;
    [NonSerialized]
    private static AudioClip playerSplashSFX;
    [NonSerialized]
    private static AudioClip specialModeEnterSFX;
    [NonSerialized]
    private static AudioClip specialModeFootstepSFX;
    [NonSerialized]
    private static AudioClip wpnDaggerShotSFX;
    [NonSerialized]
    private static AudioClip wpnSwordShotSFX;
    [NonSerialized]
    private static AudioClip wpnSpearShotSFX;
    [NonSerialized]
    private static AudioClip wpnWaterShotSFX;
    [NonSerialized]
    private static AudioClip wpnArrowsShotSFX;
    [NonSerialized]
    private static AudioClip wpnDisarmedSFX;
    [NonSerialized]
    private static AudioClip obstacleDestroySFX;
    [NonSerialized]
    private static AudioClip boxWoodShatterSFX;
    [NonSerialized]
    private static AudioClip boxMetalHitSFX;
    [NonSerialized]
    private static AudioClip boxExplodeSFX;
    [NonSerialized]
    private static AudioClip enemySmash01SFX;
    [NonSerialized]
    private static AudioClip enemySmash02SFX;
    [NonSerialized]
    private static AudioClip enemySmash03SFX;
    [NonSerialized]
    private static AudioClip enemyShoot01SFX;
    [NonSerialized]
    private static AudioClip enemyShoot02SFX;
    [NonSerialized]
    private static AudioClip enemyDeath01SFX;
    [NonSerialized]
    private static AudioClip enemyDeath02SFX;
    [NonSerialized]
    private static AudioClip enemyDeath03SFX;
    [NonSerialized]
    private static AudioClip enemyDeath04SFX;
    [NonSerialized]
    private static AudioClip enemyDeath05SFX;
    [NonSerialized]
    private static AudioClip enemyDevilEnterSFX;
    [NonSerialized]
    private static AudioClip enemyDragonEnterSFX;
    [NonSerialized]
    private static AudioClip enemyHardWalkSFX;
    [NonSerialized]
    private static AudioClip enemyDevilBossAtkSFX;
    [NonSerialized]
    private static AudioClip enemyDragonBossBreathSFX;
    [NonSerialized]
    private static AudioClip enemyShieldedSFX;
    [NonSerialized]
    private static AudioClip totemRiseSFX;

    // Timers
    [NonSerialized]
    private static float timerArrowHit;
    /// <summary>
    /// Shared minimum gap in seconds for the arrow sound. The heavy walk sound uses this plus 0.2,
    /// giving 0.3 seconds, so changing it at run time changes both limits.
    /// </summary>
    [NonSerialized]
    public static float MIN_SFX_INTERVAL = 0.1f;
    /// <summary>
    /// Update counts both timers up only until they pass their limit, so they never grow without
    /// bound. PlaySoundFX resets a timer to zero each time its sound plays.
    /// </summary>
    [NonSerialized]
    private static float timerCyclopeWalk;

    // Control
    [NonSerialized]
    public static int fadeState = NONE;
    /// <summary>
    /// currentMusic holds the music ID to load onto the source when the next fade-out ends, or NONE
    /// to keep the current clip. It is not cleared after use, so later pause and stop fades assign
    /// the same clip again.
    /// </summary>
    [NonSerialized]
    private static int currentMusic = NONE;
    /// <summary>
    /// Captured from the music source in Awake. MUSIC_FADE_IN stops rising at this value and snaps
    /// to it.
    /// </summary>
    [NonSerialized]
    private static float defaultMusicVolume = 1f;

    /// <summary>
    /// Resets the shared fade and timer state, since static fields keep their values across scene
    /// loads while instances do not, then binds the Inspector sources to the statics. The volume
    /// read must come after aSourceMusic is set.
    /// </summary>
    public virtual void Awake()
    {
        fadeState = NONE;
        currentMusic = NONE;

        aSourceMusic = ASMusic;
        aSourceSounds = ASSounds;

        defaultMusicVolume = aSourceMusic.volume;
        timerArrowHit = 0;
        timerCyclopeWalk = 0;
    }

    /// <summary>
    /// Loads the menu group. The music and both UI clips are fetched only when their field is null,
    /// so repeated calls are cheap. Touch-to-start and clear-data are not loaded separately; they
    /// always point at the show-title clip.
    /// </summary>
    public static void LoadMenuAssets()
    {
        if (menuMusicClip == null)
        {
            // Random.Range with int bounds returns 1 to 100 here, so the check below passes for
            // every draw and the clip is loaded whenever it was null.
            int randomValue = UnityEngine.Random.Range(1, 101);
            if (randomValue <= 100)
                menuMusicClip = (AudioClip)Resources.Load("Audio/diode_full_loop");
        }

        if (uiButtonPressedSFX == null)
            uiButtonPressedSFX = (AudioClip)Resources.Load("Audio/SFX/ui_button_pressed");

        if (uiShowTitleSFX == null)
            uiShowTitleSFX = (AudioClip)Resources.Load("Audio/SFX/ui_show_title");

        // These two aliases are reassigned on every call, after uiShowTitleSFX is certain to be
        // loaded, so they recover after UnloadMenuAssets has cleared them.
        uiTouchToStartSFX = uiShowTitleSFX;
        uiClearDataSFX = uiShowTitleSFX;
    }

    /// <summary>
    /// Loads the in-game group. Only the music is guarded by a null check; every effect is fetched
    /// again on each call and overwrites its field.
    /// </summary>
    public static void LoadInGameAssets()
    {
        if (inGameMusicClip == null)
        {
            int randomValue = UnityEngine.Random.Range(1, 101);
            if (randomValue <= 100)
                inGameMusicClip = (AudioClip)Resources.Load("Audio/diode_full_loop");
        }

        uiButtonSpPressedSFX = (AudioClip)Resources.Load("Audio/SFX/ui_button_special_pressed");
        // The pause sound uses the same resource path as the show-title sound.
        uiPauseSFX = (AudioClip)Resources.Load("Audio/SFX/ui_show_title");
        uiMissionCompleteSFX = (AudioClip)Resources.Load("Audio/SFX/ui_mission_complete");
        bonusCoinSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_coin");
        bonusStarSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_star");
        bonusMagnetSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_magnet");
        bonusWeaponSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_weapon");
        playerCallSFX = (AudioClip)Resources.Load("Audio/SFX/player_call");
        playerCrashSFX = (AudioClip)Resources.Load("Audio/SFX/player_crash");
        playerDamageSFX = (AudioClip)Resources.Load("Audio/SFX/player_damage");
        playerJumpSFX = (AudioClip)Resources.Load("Audio/SFX/player_jump");
        playerInvincibilitySFX = (AudioClip)Resources.Load("Audio/SFX/player_invincibility");
        playerFireballSFX = (AudioClip)Resources.Load("Audio/SFX/player_fireball");
        playerSplashSFX = (AudioClip)Resources.Load("Audio/SFX/player_splash");
        specialModeEnterSFX = (AudioClip)Resources.Load("Audio/SFX/special_mode_enter");
        wpnDaggerShotSFX = (AudioClip)Resources.Load("Audio/SFX/wpn_dagger_shot");
        wpnSwordShotSFX = (AudioClip)Resources.Load("Audio/SFX/wpn_sword_shot");
        wpnSpearShotSFX = (AudioClip)Resources.Load("Audio/SFX/wpn_spear_shot");
        // These aliases copy the dagger and sword fields, so they must come after those two loads.
        // Moved earlier, they would copy the previous value, which is null after
        // UnloadInGameAssets.
        wpnWaterShotSFX = wpnDaggerShotSFX;
        wpnArrowsShotSFX = wpnSwordShotSFX;
        wpnDisarmedSFX = (AudioClip)Resources.Load("Audio/SFX/wpn_disarmed");
        obstacleDestroySFX = (AudioClip)Resources.Load("Audio/SFX/obstacle_destroy");
        boxWoodShatterSFX = (AudioClip)Resources.Load("Audio/SFX/box_wood_shatter");
        boxMetalHitSFX = (AudioClip)Resources.Load("Audio/SFX/box_metal_hit");
        boxExplodeSFX = (AudioClip)Resources.Load("Audio/SFX/box_explode");
        enemySmash01SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_smash_01");
        enemySmash02SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_smash_02");
        enemySmash03SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_smash_03");
        enemyShoot01SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_shoot_01");
        enemyShoot02SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_shoot_02");
        enemyDeath01SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_death_01");
        enemyDeath02SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_death_02");
        enemyDeath03SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_death_03");
        enemyDeath04SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_death_04");
        enemyDeath05SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_death_05");
        enemyDevilEnterSFX = (AudioClip)Resources.Load("Audio/SFX/enemy_devil_enter");
        enemyDragonEnterSFX = (AudioClip)Resources.Load("Audio/SFX/enemy_dragon_enter");
        enemyHardWalkSFX = (AudioClip)Resources.Load("Audio/SFX/enemy_hard_walk");
        enemyDevilBossAtkSFX = (AudioClip)Resources.Load("Audio/SFX/enemy_devil_boss_atk");
        enemyDragonBossBreathSFX = (AudioClip)Resources.Load("Audio/SFX/boss_dragon_breath");
        enemyShieldedSFX = (AudioClip)Resources.Load("Audio/SFX/enemy_shielded");
        totemRiseSFX = (AudioClip)Resources.Load("Audio/SFX/totem_rise");
    }

    /// <summary>
    /// Clears only the music and the two aliases. uiButtonPressedSFX and uiShowTitleSFX stay set,
    /// so button and title sounds still play after unloading, and LoadMenuAssets skips reloading
    /// them.
    /// </summary>
    public static void UnloadMenuAssets()
    {
        menuMusicClip = null;
        uiTouchToStartSFX = null;
        uiClearDataSFX = null;
    }

    /// <summary>
    /// Drops every in-game reference, including the aliases. Until LoadInGameAssets runs again,
    /// PlaySoundFX passes a null clip to PlayOneShot for these IDs, and PlayMusic compares against
    /// a null in-game clip.
    /// </summary>
    public static void UnloadInGameAssets()
    {
        inGameMusicClip = null;
        uiButtonSpPressedSFX = null;
        uiPauseSFX = null;
        uiMissionCompleteSFX = null;
        bonusCoinSFX = null;
        bonusStarSFX = null;
        bonusMagnetSFX = null;
        bonusWeaponSFX = null;
        playerCallSFX = null;
        playerCrashSFX = null;
        playerDamageSFX = null;
        playerJumpSFX = null;
        playerInvincibilitySFX = null;
        playerFireballSFX = null;
        playerSplashSFX = null;
        specialModeEnterSFX = null;
        wpnDaggerShotSFX = null;
        wpnSwordShotSFX = null;
        wpnSpearShotSFX = null;
        wpnWaterShotSFX = null;
        wpnArrowsShotSFX = null;
        wpnDisarmedSFX = null;
        obstacleDestroySFX = null;
        boxWoodShatterSFX = null;
        boxMetalHitSFX = null;
        boxExplodeSFX = null;
        enemySmash01SFX = null;
        enemySmash02SFX = null;
        enemySmash03SFX = null;
        enemyShoot01SFX = null;
        enemyShoot02SFX = null;
        enemyDeath01SFX = null;
        enemyDeath02SFX = null;
        enemyDeath03SFX = null;
        enemyDeath04SFX = null;
        enemyDeath05SFX = null;
        enemyDevilEnterSFX = null;
        enemyDragonEnterSFX = null;
        enemyHardWalkSFX = null;
        enemyDevilBossAtkSFX = null;
        enemyDragonBossBreathSFX = null;
        enemyShieldedSFX = null;
        totemRiseSFX = null;
    }

    /// <summary>
    /// Runs the music fade state machine once per frame, then advances the rate-limit timers.
    /// </summary>
    public virtual void Update()
    {
        // While the game is paused and no fade is pending, nothing runs, which also freezes the
        // timers. A fade started during a pause, such as one from PauseMusic, still completes.
        if (LoopHandler.gameInPause && fadeState == NONE)
        {
            return;
        }

        // Capping the step at 0.0625 seconds, one frame at 16 fps, keeps one long frame from
        // skipping a fade. For example, a 0.5 second hitch at rate 2 lowers the volume by 0.125,
        // not by the full 1.0.
        float deltaTimeClamped = Time.deltaTime;
        if (deltaTimeClamped > 0.0625f)
        {
            deltaTimeClamped = 0.0625f;
        }

        // Fades out at 2 per second, so from volume 1.0 it takes 0.5 seconds. It then swaps in
        // currentMusic's clip and hands over to MUSIC_FADE_IN. With currentMusic at NONE, the same
        // clip just dips and returns.
        if (fadeState == MUSIC_FADE_OUT_THEN_PLAY)
        {
            aSourceMusic.volume -= deltaTimeClamped * 2;
            if (aSourceMusic.volume <= 0)
            {
                aSourceMusic.volume = 0;
                fadeState = MUSIC_FADE_IN;

                if (currentMusic != NONE)
                {
                    if (currentMusic == MENU_MUSIC)
                        aSourceMusic.clip = menuMusicClip;
                    else if (currentMusic == INGAME_MUSIC)
                        aSourceMusic.clip = inGameMusicClip;
                }

                // Playback starts only if music is enabled and the source is idle. Otherwise the
                // fade-in still raises the volume of whatever state the source is in.
                if (LoopHandler.enableMusic == 1 && !aSourceMusic.isPlaying)
                {
                    aSourceMusic.Play();
                }
            }
        }
        else if (fadeState == MUSIC_FADE_OUT_THEN_PAUSE)
        {
            // Pause and stop fade twice as fast as the play fade-out, at 4 per second, so from 1.0
            // they finish in 0.25 seconds. They leave the volume at 0 for the next ResumeMusic or
            // PlayMusic to raise.
            aSourceMusic.volume -= deltaTimeClamped * 4;
            if (aSourceMusic.volume <= 0)
            {
                aSourceMusic.volume = 0;
                fadeState = NONE;

                // The pending clip is assigned here too, so a PlayMusic request interrupted by
                // PauseMusic or StopMusic still ends with the requested clip on the source.
                if (currentMusic != NONE)
                {
                    if (currentMusic == MENU_MUSIC)
                        aSourceMusic.clip = menuMusicClip;
                    else if (currentMusic == INGAME_MUSIC)
                        aSourceMusic.clip = inGameMusicClip;
                }

                if (aSourceMusic.isPlaying)
                {
                    aSourceMusic.Pause();
                }
            }
        }
        else if (fadeState == MUSIC_FADE_OUT_THEN_STOP)
        {
            // Same as the pause branch, except that the source is stopped rather than paused.
            aSourceMusic.volume -= deltaTimeClamped * 4;
            if (aSourceMusic.volume <= 0)
            {
                aSourceMusic.volume = 0;
                fadeState = NONE;

                if (currentMusic != NONE)
                {
                    if (currentMusic == MENU_MUSIC)
                        aSourceMusic.clip = menuMusicClip;
                    else if (currentMusic == INGAME_MUSIC)
                        aSourceMusic.clip = inGameMusicClip;
                }

                if (aSourceMusic.isPlaying)
                {
                    aSourceMusic.Stop();
                }
            }
        }
        else if (fadeState == MUSIC_FADE_IN)
        {
            // Rises at 2 per second up to the volume captured in Awake. With a default of 0.8,
            // this takes 0.4 seconds from silence.
            aSourceMusic.volume += deltaTimeClamped * 2;
            if (aSourceMusic.volume >= defaultMusicVolume)
            {
                aSourceMusic.volume = defaultMusicVolume;
                fadeState = NONE;

                // Starts the source if it is idle and music is enabled by the time the fade-in
                // ends, for instance when music was switched on during the fade.
                if (LoopHandler.enableMusic == 1 && !aSourceMusic.isPlaying)
                {
                    aSourceMusic.Play();
                }
            }
        }

        // The timers use the unclamped frame time, unlike the fade. For example, at 60 fps, after
        // an arrow sound resets timerArrowHit to 0, the timer passes 0.1 on the seventh frame, at
        // about 0.117 seconds, and the next arrow request then plays.
        float deltaTime = Time.deltaTime;
        if (timerArrowHit <= MIN_SFX_INTERVAL)
            timerArrowHit += deltaTime;
        // The heavy walk timer uses a 0.3 second threshold.
        if (timerCyclopeWalk <= MIN_SFX_INTERVAL + 0.2f)
            timerCyclopeWalk += deltaTime;
    }

    /// <summary>
    /// Requests a music change by fade rather than switching at once. If the source already holds
    /// the requested clip, currentMusic is set to NONE, so Update keeps the clip and only fades it
    /// out and back in. IDs other than the two music IDs are ignored.
    /// </summary>
    public static void PlayMusic(int music)
    {
        if (music == MENU_MUSIC)
        {
            if (aSourceMusic.clip != menuMusicClip)
            {
                fadeState = MUSIC_FADE_OUT_THEN_PLAY;
                currentMusic = music;
            }
            else
            {
                fadeState = MUSIC_FADE_OUT_THEN_PLAY;
                currentMusic = NONE;
            }
        }
        else if (music == INGAME_MUSIC)
        {
            if (aSourceMusic.clip != inGameMusicClip)
            {
                fadeState = MUSIC_FADE_OUT_THEN_PLAY;
                currentMusic = music;
            }
            else if (!LoopHandler.gameInPause)
            {
                // When the in-game clip is already loaded, the dip-and-return fade is skipped
                // while the game is paused, which leaves any running pause fade untouched.
                fadeState = MUSIC_FADE_OUT_THEN_PLAY;
                currentMusic = NONE;
            }
        }
    }

    /// <summary>
    /// Fades out to zero, then fades back in and starts the source if it is idle. After PauseMusic
    /// the volume is already 0, so Update reaches the fade-in on its next frame, even while the
    /// game is paused.
    /// </summary>
    public static void ResumeMusic()
    {
        fadeState = MUSIC_FADE_OUT_THEN_PLAY;
    }

    /// <summary>
    /// Only sets the state. The source keeps playing until Update brings the volume to 0, at most a
    /// quarter second later.
    /// </summary>
    public static void PauseMusic()
    {
        fadeState = MUSIC_FADE_OUT_THEN_PAUSE;
    }

    /// <summary>
    /// Works like PauseMusic, except that the source is stopped at the end of the fade.
    /// </summary>
    public static void StopMusic()
    {
        fadeState = MUSIC_FADE_OUT_THEN_STOP;
    }

    /// <summary>
    /// Plays the clip for one sound ID as a one-shot on the shared effects source, so overlapping
    /// effects mix rather than cut each other off. Returns at once when sound is disabled, without
    /// touching the rate-limit timers.
    /// </summary>
    public static void PlaySoundFX(int sfx)
    {
        if (LoopHandler.enableSound == 0)
        {
            return;
        }

        if (sfx == UI_BUTTON_PRESSED)
        {
            aSourceSounds.PlayOneShot(uiButtonPressedSFX);
        }
        else if (sfx == UI_BUTTON_SP_PRESSED)
        {
            aSourceSounds.PlayOneShot(uiButtonSpPressedSFX);
        }
        else if (sfx == UI_PAUSE)
        {
            aSourceSounds.PlayOneShot(uiPauseSFX);
        }
        else if (sfx == UI_SHOW_TITLE)
        {
            aSourceSounds.PlayOneShot(uiShowTitleSFX);
        }
        else if (sfx == UI_TOUCH_TO_START)
        {
            aSourceSounds.PlayOneShot(uiTouchToStartSFX);
        }
        else if (sfx == UI_CLEAR_DATA)
        {
            aSourceSounds.PlayOneShot(uiClearDataSFX);
        }
        else if (sfx == UI_MISSION_COMPLETE)
        {
            aSourceSounds.PlayOneShot(uiMissionCompleteSFX);
        }
        else if (sfx == BONUS_COIN)
        {
            aSourceSounds.PlayOneShot(bonusCoinSFX);
        }
        else if (sfx == BONUS_STAR)
        {
            aSourceSounds.PlayOneShot(bonusStarSFX);
        }
        else if (sfx == BONUS_MAGNET)
        {
            aSourceSounds.PlayOneShot(bonusMagnetSFX);
        }
        else if (sfx == BONUS_WEAPON)
        {
            aSourceSounds.PlayOneShot(bonusWeaponSFX);
        }
        else if (sfx == PLAYER_CALL)
        {
            aSourceSounds.PlayOneShot(playerCallSFX);
        }
        else if (sfx == PLAYER_DAMAGE)
        {
            // The damage sound is suppressed while PlayerHandler.enableLifeUp is true.
            if (!PlayerHandler.enableLifeUp)
                aSourceSounds.PlayOneShot(playerDamageSFX);
        }
        else if (sfx == PLAYER_CRASH)
        {
            aSourceSounds.PlayOneShot(playerCrashSFX);
        }
        else if (sfx == PLAYER_JUMP)
        {
            aSourceSounds.PlayOneShot(playerJumpSFX);
        }
        else if (sfx == PLAYER_INVINCIBILITY)
        {
            aSourceSounds.PlayOneShot(playerInvincibilitySFX);
        }
        else if (sfx == PLAYER_FIREBALL)
        {
            aSourceSounds.PlayOneShot(playerFireballSFX);
        }
        else if (sfx == PLAYER_SPLASH)
        {
            aSourceSounds.PlayOneShot(playerSplashSFX);
        }
        else if (sfx == SPECIAL_MODE_ENTER)
        {
            aSourceSounds.PlayOneShot(specialModeEnterSFX);
        }
        else if (sfx == WPN_DAGGER_SHOT)
        {
            aSourceSounds.PlayOneShot(wpnDaggerShotSFX);
        }
        else if (sfx == WPN_SWORD_SHOT)
        {
            aSourceSounds.PlayOneShot(wpnSwordShotSFX);
        }
        else if (sfx == WPN_SPEAR_SHOT)
        {
            aSourceSounds.PlayOneShot(wpnSpearShotSFX);
        }
        else if (sfx == WPN_WATER_SHOT)
        {
            aSourceSounds.PlayOneShot(wpnWaterShotSFX);
        }
        else if (sfx == WPN_ARROWS_SHOT)
        {
            // Requests arriving within MIN_SFX_INTERVAL of the last arrow sound are dropped, not
            // queued, so a volley of arrows in one frame yields one sound.
            if (timerArrowHit > MIN_SFX_INTERVAL)
            {
                aSourceSounds.PlayOneShot(wpnArrowsShotSFX);
                timerArrowHit = 0;
            }
        }
        else if (sfx == WPN_DISARMED)
        {
            aSourceSounds.PlayOneShot(wpnDisarmedSFX);
        }
        else if (sfx == OBSTACLE_DESTROY)
        {
            aSourceSounds.PlayOneShot(obstacleDestroySFX);
        }
        else if (sfx == BOX_WOOD_SHATTER)
        {
            aSourceSounds.PlayOneShot(boxWoodShatterSFX);
        }
        else if (sfx == BOX_METAL_HIT)
        {
            aSourceSounds.PlayOneShot(boxMetalHitSFX);
        }
        else if (sfx == BOX_EXPLOSION)
        {
            aSourceSounds.PlayOneShot(boxExplodeSFX);
        }
        else if (sfx == ENEMY_SMASH)
        {
            // Integer Random.Range excludes the upper bound, so this picks 0, 1 or 2 evenly, and
            // the else branch covers 2.
            int random = UnityEngine.Random.Range(0, 3);
            if (random == 0)
                aSourceSounds.PlayOneShot(enemySmash01SFX);
            else if (random == 1)
                aSourceSounds.PlayOneShot(enemySmash02SFX);
            else
                aSourceSounds.PlayOneShot(enemySmash03SFX);
        }
        else if (sfx == ENEMY_SHOOT_01)
        {
            aSourceSounds.PlayOneShot(enemyShoot01SFX);
        }
        else if (sfx == ENEMY_SHOOT_02)
        {
            aSourceSounds.PlayOneShot(enemyShoot02SFX);
        }
        else if (sfx == ENEMY_DEATH_01)
        {
            // Picks 0 or 1 to choose between the first two death clips. ENEMY_DEATH_02 below does
            // the same for the third and fourth clips.
            int random = UnityEngine.Random.Range(0, 2);
            if (random == 0)
                aSourceSounds.PlayOneShot(enemyDeath01SFX);
            else if (random == 1)
                aSourceSounds.PlayOneShot(enemyDeath02SFX);
        }
        else if (sfx == ENEMY_DEATH_02)
        {
            int random = UnityEngine.Random.Range(0, 2);
            if (random == 0)
                aSourceSounds.PlayOneShot(enemyDeath03SFX);
            else if (random == 1)
                aSourceSounds.PlayOneShot(enemyDeath04SFX);
        }
        else if (sfx == ENEMY_DEATH_03)
        {
            aSourceSounds.PlayOneShot(enemyDeath05SFX);
        }
        else if (sfx == ENEMY_DEVIL_ENTER)
        {
            aSourceSounds.PlayOneShot(enemyDevilEnterSFX);
        }
        else if (sfx == ENEMY_DRAGON_ENTER)
        {
            aSourceSounds.PlayOneShot(enemyDragonEnterSFX);
        }
        else if (sfx == ENEMY_HARD_WALK)
        {
            // Heavy walk requests closer together than 0.3 seconds are dropped, not queued, just
            // as with the arrow sound.
            if (timerCyclopeWalk > MIN_SFX_INTERVAL + 0.2f)
            {
                timerCyclopeWalk = 0;
                aSourceSounds.PlayOneShot(enemyHardWalkSFX);
            }
        }
        else if (sfx == ENEMY_DEVIL_BOSS_ATTACK)
        {
            aSourceSounds.PlayOneShot(enemyDevilBossAtkSFX);
        }
        else if (sfx == ENEMY_DRAGON_BOSS_BREATH)
        {
            aSourceSounds.PlayOneShot(enemyDragonBossBreathSFX);
        }
        else if (sfx == ENEMY_SHIELD)
        {
            aSourceSounds.PlayOneShot(enemyShieldedSFX);
        }
        else if (sfx == TOTEM_RISE)
        {
            aSourceSounds.PlayOneShot(totemRiseSFX);
        }
    }
}
