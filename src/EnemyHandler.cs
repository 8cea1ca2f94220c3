/*
 * Runs each pooled enemy from spawn to removal. Start caches components, registers the animation
 * clips for the enemy's type and builds any projectiles, then parks the object with FreeElement.
 * InitElement reactivates it at a position with per-type hp, speed and timers. Update drives a
 * BORN, LIVE, DEAD state machine whose LIVE subStates move, animate and fire. OnTriggerEnter
 * applies damage from player shots, explosions or dragon-mode contact, scores kills and spawns
 * effects. Bosses never die directly: they switch to RUN_AWAY and turn DEAD once 100 units from
 * the player, and the next Update frees them. Instances also share the static alternation flags
 * and read several static handler fields.
 */
using UnityEngine;

[System.Serializable]
public class EnemyHandler : MonoBehaviour {
	[System.NonSerialized]
	public static int NONE = -1;
	[System.NonSerialized]
	public static int LIVE = 1;
	[System.NonSerialized]
	public static int DEAD = 2;
	[System.NonSerialized]
	public static int WALK = 1;
	[System.NonSerialized]
	public static int RUN = 2;
	[System.NonSerialized]
	public static int FLOAT = 3;
	[System.NonSerialized]
	public static int JUMP_RISE = 4;
	[System.NonSerialized]
	public static int JUMP_FALL = 5;
	[System.NonSerialized]
	public static int ATTACK = 6;
	[System.NonSerialized]
	public static int DEFENSE = 19;
	[System.NonSerialized]
	public static int HIT = 7;
	[System.NonSerialized]
	public static int GO_DOWN = 17;
	[System.NonSerialized]
	public static int MULTIPLE_ATTACK = 20;
	[System.NonSerialized]
	public static int REACH_PLAYER = 22;
	[System.NonSerialized]
	public static int RUN_AWAY = 23;
	[System.NonSerialized]
	public static int BREATH_ATTACK = 24;
	[System.NonSerialized]
	public static int SKELETON_01 = 0;
	[System.NonSerialized]
	public static int SKELETON_02 = 1;
	[System.NonSerialized]
	public static int SKELETON_03 = 2;
	[System.NonSerialized]
	public static int DEVIL_01 = 3;
	[System.NonSerialized]
	public static int DEVIL_02 = 4;
	[System.NonSerialized]
	public static int DEVIL_03_BOSS = 5;
	[System.NonSerialized]
	public static int CYCLOPS_01 = 6;
	[System.NonSerialized]
	public static int CYCLOPS_02 = 7;
	[System.NonSerialized]
	public static int CYCLOPS_03 = 11;
	[System.NonSerialized]
	public static int ZOMBIE_DRAGON_01 = 8;
	[System.NonSerialized]
	public static int ZOMBIE_DRAGON_02_BOSS = 9;
	[System.NonSerialized]
	public static int BORN = 0;
	[System.NonSerialized]
	public static int STAY = 1;
	[System.NonSerialized]
	public static float WPN_SHOOT_TTL = 1f;
	[System.NonSerialized]
	public static float PLAYER_CHECK_TTL = 0.5f;
	[System.NonSerialized]
	public static float SHOOT_MAX_DISTANCE = 12f;
	[System.NonSerialized]
	public static float SHOOT_MIN_DISTANCE = 5f;
	[System.NonSerialized]
	public static int DEVIL_03_FIREBALL_SHOOTS_POOL_SIZE = 5;
	[System.NonSerialized]
	public static float DRAGON_CHARGE_TTL = 1f;
	[System.NonSerialized]
	public static float BASE_SPEED = 10f;
	[System.NonSerialized]
	public static float DEATH_ROT_SPEED = 300f;
	[System.NonSerialized]
	public static float Y_SPEED = 12f;
	[System.NonSerialized]
	public static int DIR_LEFT = 0;
	[System.NonSerialized]
	public static int DIR_RIGHT = 1;
	[System.NonSerialized]
	public static int LATEST_ENEMY_SCORE = 0;
	[System.NonSerialized]
	public static int SKELETON_01_SCORE = 5;
	[System.NonSerialized]
	public static int SKELETON_02_SCORE = 10;
	[System.NonSerialized]
	public static int SKELETON_03_SCORE = 25;
	[System.NonSerialized]
	public static int DEVIL_01_SCORE = 10;
	[System.NonSerialized]
	public static int DEVIL_02_SCORE = 25;
	[System.NonSerialized]
	public static int CYCLOPS_01_SCORE = 50;
	[System.NonSerialized]
	public static int CYCLOPS_02_SCORE = 100;
	[System.NonSerialized]
	public static int CYCLOPS_03_SCORE = 150;
	[System.NonSerialized]
	public static int ZOMBIE_DRAGON_01_SCORE = 250;
	[System.NonSerialized]
	public static int BOSS_ENEMY_SCORE = 300;
	[System.NonSerialized]
	public static int layerMask1 = 1 << StageHandler.PLAYER;
	[System.NonSerialized]
	public static int layerMask2 = 1 << StageHandler.PLAYER_SHOOT;
	[System.NonSerialized]
	public static bool devilDifferentiator = true;
	[System.NonSerialized]
	public static bool cyclopsDifferentiator = true;

	[HideInInspector]
	public bool isFree = true;
	[HideInInspector]
	public bool isVisible = false;
	[HideInInspector]
	public int state = NONE;
	[HideInInspector]
	public int subState = NONE;
	/// <summary>
	/// Serialized and set on the prefab; it has to be valid before Start runs, because Start
	/// registers clips and builds projectiles based on it.
	/// </summary>
	public int type = NONE;
	/// <summary>
	/// Set in InitElement and reduced in OnTriggerEnter; a kill happens once it reaches zero or
	/// below.
	/// </summary>
	private int hp = NONE;
	/// <summary>
	/// Playback speed of the walk or run clip; Update also restores it after a pause.
	/// </summary>
	public float basicAnimationSpeed = 0f;
	[HideInInspector]
	public float shootTimer = 0f;
	private float tryDefendTimer = 0f;
	/// <summary>
	/// After each defense check that finds a shot, tryDefend stays false for 3 seconds of
	/// tryDefendTimer, so a skeleton rolls for defense at most once per cool-down.
	/// </summary>
	private bool tryDefend = true;
	private float currentSpeed = 0f;
	private int currentDir = NONE;
	/// <summary>
	/// Accumulated seconds that drive the sine bob, roll and yaw sway.
	/// </summary>
	private float yRotAcc = 0f;
	/// <summary>
	/// Fraction of BASE_SPEED; the subStates ramp it up or down and recompute currentSpeed from it.
	/// </summary>
	private float acceleration = 1f;
	private float t = 0f;
	private float t2 = 0f;
	/// <summary>
	/// Spawn rotation: yaw 180, changed to 0 in InitElement when the player faces DIR_UP.
	/// </summary>
	private Vector3 rotVec = new Vector3(0, 180, 0);
	private Vector3 tmpVec = Vector3.zero;
	private float deadTimer = 0f;
	/// <summary>
	/// Reused for every sphere cast, with origin and direction rewritten before each cast.
	/// </summary>
	private Ray ray;
	/// <summary>
	/// Either +1 or -1, set from devilDifferentiator; it flips the phase of the bob and roll.
	/// </summary>
	private float verse;
	/// <summary>
	/// Boss steering targets in the parent's local space. point1 to point5 serve the devil boss,
	/// point6 to point8 the dragon while floating, point9 and point10 during the breath.
	/// </summary>
	private Vector3 point1 = new Vector3(-3.5f, -2, 0);
	private Vector3 point2 = new Vector3(3.5f, -2, 0);
	private Vector3 point3 = new Vector3(0, -2, 0);
	private Vector3 point4 = new Vector3(0, -1, 0);
	private Vector3 point5 = new Vector3(0, -3, 0);
	private Vector3 point6 = new Vector3(-3.5f, -3, 0);
	private Vector3 point7 = new Vector3(3.5f, -3, 0);
	private Vector3 point8 = new Vector3(0, -1, 0);
	private Vector3 point9 = new Vector3(-3.5f, -1, 0);
	private Vector3 point10 = new Vector3(3.5f, -1, 0);
	private Vector3 pointToReach;
	/// <summary>
	/// Seconds of FLOAT between boss attack choices; InitElement lowers them as the kill counts
	/// rise.
	/// </summary>
	private float devilShootTTL = 1f;
	private float dragonShootTTL = 1f;
	/// <summary>
	/// Boss fireball pools. Their size comes from the pool constant, and Start fills only the one
	/// matching the boss type.
	/// </summary>
	private EnemyShootHandler[] devilFireballShootsPool = new EnemyShootHandler[DEVIL_03_FIREBALL_SHOOTS_POOL_SIZE];
	private EnemyShootHandler[] dragonFireballShootsPool = new EnemyShootHandler[DEVIL_03_FIREBALL_SHOOTS_POOL_SIZE];
	/// <summary>
	/// Fireballs fired in the current dragon multi-attack; the burst ends when it reaches 5.
	/// </summary>
	private int fireballNumber = 0;
	/// <summary>
	/// False while the dragon charges its flare, true while the breath beam is out.
	/// </summary>
	private bool onBreath = false;
	/// <summary>
	/// Rises from 0 to 3.5 while the dragon floats, so it takes off before hovering.
	/// </summary>
	private float dragonFlyY = 0f;
	private bool enableDevilMultiShoot = false;
	private bool enableDragonMultiShoot = false;
	private bool enableDragonBreath = false;
	/// <summary>
	/// A boss leaves when runAwayTimer reaches runAwayTTL, even if it is not beaten.
	/// </summary>
	private float runAwayTimer = 0f;
	private float runAwayTTL = 0f;
	private float playerCheckTimer = 0f;
	/// <summary>
	/// Shadow moved under devils and bosses each frame; FreeElement and InitElement switch it off
	/// and on.
	/// </summary>
	public Transform shadowTransform = null;
	/// <summary>
	/// Components cached once by Start; InitElement calls Start first if they are still null.
	/// </summary>
	private Transform objectTransform = null;
	private Transform objectParentTransform = null;
	private AudioSource objectAudioSource = null;
	private Animation objectAnimation = null;
	private Collider objectCollider = null;
	private Rigidbody objectRigidbody = null;
	/// <summary>
	/// The last ragdoll spawned on a kill; OnDestroy destroys it.
	/// </summary>
	private Transform ragdollTransform = null;
	/// <summary>
	/// Controller of the single projectile owned by SKELETON_03, DEVIL_02 or CYCLOPS_03; it stays
	/// null for the other types.
	/// </summary>
	private EnemyShootHandler enemyShootScript = null;
	public Transform shootTransform = null;
	public GameObject fxShootGO = null;
	public AnimationClip skeletonMoveClip = null;
	public AnimationClip skeletonAttackClip = null;
	public AnimationClip skeletonDefendClip = null;
	public AnimationClip devilFlyClip = null;
	public AnimationClip devilReverseFlyClip = null;
	public AnimationClip dragonReverseFlyClip = null;
	public AnimationClip devilAttackClip = null;
	public AnimationClip cyclopsMoveClip = null;
	public AnimationClip cyclopsAttackClip = null;
	public AnimationClip dragonMoveClip = null;
	/// <summary>
	/// The cyclops rock is parented here while held and released from here when thrown.
	/// </summary>
	public Transform cyclopsRightHandJoint;
	public ParticleSystem dragonChargeParticles;
	public Transform dragonFlareTransform;
	public Transform dragonBreathTransform;
	public Renderer dragonBreathRenderer;
	public ParticleSystem defeatBossParticles;
	public Transform ragdollPrefab = null;
	public Transform rockShootPrefab = null;
	public Transform fireballShootPrefab = null;
	public Transform killEnemyFXPrefab = null;
	public Transform splashHitFXPrefab = null;

	/// <summary>
	/// Empty virtual hooks, called from Start and OnDestroy, that subclasses can override.
	/// </summary>
	public virtual void LoadInGameAssets () {
	}

	public virtual void UnloadInGameAssets () {
	}

	/// <summary>
	/// Returns the enemy to the pool: marks it free, stops its looping sound and deactivates it. It
	/// runs at the end of Start and whenever Update finds state DEAD.
	/// </summary>
	public virtual void FreeElement () {
		isFree = true;
		isVisible = false;

		if (objectAudioSource != null) {
			objectAudioSource.Stop ();
		}

		// Devils and bosses have their shadow switched off explicitly here; InitElement turns it
		// back on.
		if (type == DEVIL_01 || type == DEVIL_02 || type == DEVIL_03_BOSS || type == ZOMBIE_DRAGON_02_BOSS) shadowTransform.gameObject.SetActive (false);

		// An inactive object gets no Update or trigger calls until InitElement reactivates it.
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Respawns a pooled enemy at pos. It requires type to be set, and it resets every per-spawn
	/// field so nothing carries over from the previous life.
	/// </summary>
	public virtual void InitElement (Vector3 pos) {
		// InitElement can run before Unity has called Start, so the components are resolved here
		// on demand.
		if (objectTransform == null) Start ();

		isFree = false;
		state = BORN;
		subState = NONE;
		// Hit points by type. Bosses scale with how many times that boss has been beaten; for
		// example a devil boss seen for the second time (count 1) has 12 hp, attacks every 4 s and
		// leaves after 21 s.
		if (type == SKELETON_01) hp = 1;
		else if (type == SKELETON_02) hp = 1;
		else if (type == SKELETON_03) hp = 2;
		else if (type == DEVIL_01) hp = 1;
		else if (type == DEVIL_02) hp = 2;
		else if (type == CYCLOPS_01) hp = 3;
		else if (type == CYCLOPS_02) hp = 6;
		else if (type == CYCLOPS_03) hp = 6;
		else if (type == ZOMBIE_DRAGON_01) hp = 100;
		else if (type == DEVIL_03_BOSS) {
			if (ScoreHandler.devilBossKilledCount == 0) {
				hp = 6;
				devilShootTTL = 5f;
				runAwayTTL = 16f;
			} else if (ScoreHandler.devilBossKilledCount == 1) {
				hp = 12;
				devilShootTTL = 4f;
				runAwayTTL = 21f;
			} else if (ScoreHandler.devilBossKilledCount == 2) {
				// From the third devil boss on it can choose the multiple-fireball attack.
				hp = 18;
				devilShootTTL = 3f;
				enableDevilMultiShoot = true;
				runAwayTTL = 26f;
			} else {
				hp = 25;
				devilShootTTL = 3f;
				runAwayTTL = 27f;
			}
		} else if (type == ZOMBIE_DRAGON_02_BOSS) {
			if (ScoreHandler.dragonBossKilledCount == 0) {
				hp = 15;
				dragonShootTTL = 5f;
				runAwayTTL = 16f;
			} else if (ScoreHandler.dragonBossKilledCount == 1) {
				hp = 25;
				dragonShootTTL = 5f;
				// From the second dragon boss on it can fire five-shot bursts, and from the third
				// on it can use its breath.
				enableDragonMultiShoot = true;
				runAwayTTL = 26f;
			} else if (ScoreHandler.dragonBossKilledCount == 2) {
				hp = 35;
				dragonShootTTL = 4f;
				enableDragonBreath = true;
				runAwayTTL = 31f;
			} else {
				hp = 45;
				dragonShootTTL = 3f;
				runAwayTTL = 32f;
			}
		}

		// Clears the movement and timer fields left over from the previous use of this pooled
		// instance.
		currentSpeed = 0f;
		shootTimer = 0f;
		tryDefendTimer = 0f;
		tryDefend = true;
		playerCheckTimer = 0f;
		currentDir = NONE;
		yRotAcc = 0f;
		acceleration = 1f;
		rotVec = new Vector3(0, 180, 0);
		t = 0f;
		t2 = 0f;
		tmpVec = Vector3.zero;
		deadTimer = 0f;
		// Starts the reusable ray from the current pose; it is repointed before each cast anyway.
		ray = new Ray (objectTransform.position, objectTransform.forward);

		// Devils sit under an extra parent: the parent takes the spawn position and the devil's
		// local position carries the bob.
		if (type == DEVIL_01 || type == DEVIL_02) {
			objectTransform.parent.position = pos;
			objectTransform.localPosition = Vector3.zero;
		} else if (type == DEVIL_03_BOSS || type == ZOMBIE_DRAGON_02_BOSS) {
			// Bosses are centred at x 0, y 0 and placed 50 units back along z; the grandparent
			// takes the position, so the parent can steer inside it and the object can bob inside
			// the parent.
			pos.x = 0;
			pos.y = 0;
			pos.z = pos.z - 50;
			objectParentTransform.parent.position = pos;
			objectParentTransform.localPosition = Vector3.zero;
			objectTransform.localPosition = Vector3.zero;
			pointToReach = point3;
			runAwayTimer = 0f;
			// Stops the defeat particles left running from a previous defeat of this instance.
			if (defeatBossParticles.emissionRate > 0) defeatBossParticles.emissionRate = 0f;
		}
		else objectTransform.position = pos;
		// Enemies spawn with yaw 180, or yaw 0 when the player moves in DIR_UP.
		if (PlayerHandler.currentDir == PlayerHandler.DIR_UP) rotVec.y = 0;
		objectTransform.localEulerAngles = rotVec;

		// Skeletons start at full walking speed: 10 × 0.4 = 4 units per second.
		if (type == SKELETON_01 || type == SKELETON_02 || type == SKELETON_03) {
			acceleration = 0.4f;
			currentSpeed = BASE_SPEED * acceleration;
		} else if (type == DEVIL_01 || type == DEVIL_02 || type == DEVIL_03_BOSS) {
			// Alternates verse between consecutive devils through the shared static flag.
			if (devilDifferentiator) verse = 1;
			else verse = -1;
			devilDifferentiator = !devilDifferentiator;
			acceleration = 0f;
			// Devils start at the 3.5 height around which the FLOAT bob oscillates.
			Vector3 v = objectTransform.localPosition;
			v.y = 3.5f;
			objectTransform.localPosition = v;
			Vector3 sv = shadowTransform.position;
			// The shadow sits 0.05 above the player's base height so it lies just over the ground.
			sv.y = PlayerHandler.PLAYER_BASE_Y + 0.05f;
			shadowTransform.position = sv;
			if (type == DEVIL_03_BOSS) AudioManager.PlaySoundFX (AudioManager.ENEMY_DEVIL_ENTER);
		} else if (type == CYCLOPS_01 || type == CYCLOPS_02 || type == CYCLOPS_03) {
			if (type == CYCLOPS_01) {
				acceleration = 0.6f;
				// CYCLOPS_01 is moved 5 units back along z from the given position.
				Vector3 v = objectTransform.position;
				v.z = objectTransform.position.z - 5;
				objectTransform.position = v;
			} else {
				acceleration = 0.6f;
				// CYCLOPS_02 and CYCLOPS_03 take turns starting their sway to the left or to the
				// right.
				if (cyclopsDifferentiator) currentDir = DIR_LEFT;
				else currentDir = DIR_RIGHT;
				cyclopsDifferentiator = !cyclopsDifferentiator;
				// Prepares the rock, still in the cyclops's hand, for a new throw.
				if (type == CYCLOPS_03) enemyShootScript.SoftInitElement ();
			}
			currentSpeed = BASE_SPEED * acceleration;
		} else if (type == ZOMBIE_DRAGON_01) {
			acceleration = 0.5f;
			currentSpeed = BASE_SPEED * acceleration;
			// The integer Random.Range excludes its upper bound, so this yields DIR_LEFT or
			// DIR_RIGHT.
			currentDir = Random.Range (DIR_LEFT, DIR_RIGHT + 1);
			AudioManager.PlaySoundFX (AudioManager.ENEMY_DRAGON_ENTER);
		} else if (type == ZOMBIE_DRAGON_02_BOSS) {
			acceleration = 0.5f;
			currentSpeed = BASE_SPEED * acceleration;
			currentDir = Random.Range (DIR_LEFT, DIR_RIGHT + 1);
			fireballNumber = 0;
			onBreath = false;
			dragonFlyY = 0f;
			Vector3 sv = shadowTransform.position;
			sv.y = PlayerHandler.PLAYER_BASE_Y + 0.05f;
			shadowTransform.position = sv;
			AudioManager.PlaySoundFX (AudioManager.ENEMY_DRAGON_ENTER);
		}

		// Ordinary devils become kinematic triggers on the ENEMY_01 layer, so shots reach them
		// through OnTriggerEnter and physics does not push them.
		if (type == DEVIL_01 || type == DEVIL_02) {
			objectRigidbody.useGravity = false;
			objectRigidbody.isKinematic = true;
			objectCollider.enabled = true;
			gameObject.layer = StageHandler.ENEMY_01;
			if (type == DEVIL_01 || type == DEVIL_02) {
				((BoxCollider)objectCollider).isTrigger = true;
			}
		}

		// For devils and bosses the shadow stays hidden when GameUtility.SphereCast at its
		// position finds something on the ENEMY_03 layer; otherwise it is shown if fake shadows
		// are on.
		if (type == DEVIL_01 || type == DEVIL_02 || type == DEVIL_03_BOSS || type == ZOMBIE_DRAGON_02_BOSS) {
			if (GameUtility.SphereCast (shadowTransform.position, 1f, 1.25f, Vector3.forward, 1 << StageHandler.ENEMY_03)) {
			}
			else if (StageHandler.enableFakeShadows) shadowTransform.gameObject.SetActive (true);
		}
		else if (StageHandler.enableFakeShadows) shadowTransform.gameObject.SetActive (true);

		// Activated last, so Update and the triggers only run once the state is fully prepared.
		gameObject.SetActive (true);

		// CYCLOPS_03 starts its sound only when it throws and starts running.
		if ((LoopHandler.enableSound == 1) && (objectAudioSource != null) && (objectAudioSource.clip != null) && (type != CYCLOPS_03)) {
			objectAudioSource.Play ();
		}
	}

	/// <summary>
	/// Caches components, registers the clips named in Update for this type and builds the type's
	/// projectiles. The early return makes it run only once, whether Unity or InitElement calls it
	/// first, and FreeElement at the end leaves the object inactive until spawned.
	/// </summary>
	public virtual void Start () {
		if (objectTransform != null) return;
		objectTransform = (Transform)GetComponent (typeof(Transform));
		objectParentTransform = objectTransform.parent;
		objectAudioSource = (AudioSource)GetComponent (typeof(AudioSource));
		objectAnimation = (Animation)GetComponent (typeof(Animation));
		objectCollider = (Collider)GetComponent (typeof(Collider));
		objectRigidbody = (Rigidbody)GetComponent (typeof(Rigidbody));

		if ((type == SKELETON_01) || (type == SKELETON_02) || (type == SKELETON_03)) {
			objectAnimation.AddClip (skeletonMoveClip, "Walk");
			objectAnimation.AddClip (skeletonAttackClip, "Attack");
			objectAnimation.AddClip (skeletonDefendClip, "Defense");
			objectAnimation["Walk"].speed = basicAnimationSpeed;
			objectAnimation["Attack"].speed = 1.3f;
			objectAnimation["Defense"].speed = 1f;
			if (type == SKELETON_03) {
				// SKELETON_03 gets one fireball parented beside it, under the enemy's own parent.
				shootTransform = (Transform)Instantiate (fireballShootPrefab, objectTransform.position, fireballShootPrefab.rotation);
				shootTransform.parent = objectTransform.parent;
				enemyShootScript = (EnemyShootHandler)shootTransform.GetComponent (typeof(EnemyShootHandler));
			}
		} else if (type == DEVIL_01) {
			objectAnimation.AddClip (devilFlyClip, "Fly");
			objectAnimation["Fly"].speed = 1.5f;
		} else if (type == DEVIL_02) {
			objectAnimation.AddClip (devilFlyClip, "Fly");
			objectAnimation["Fly"].speed = 1.5f;
			objectAnimation.AddClip (devilAttackClip, "Attack");
			objectAnimation["Attack"].speed = 1.3f;
			shootTransform = (Transform)Instantiate (fireballShootPrefab, objectTransform.position, fireballShootPrefab.rotation);
			// A devil's container is its parent, so the fireball is placed one level higher.
			shootTransform.parent = objectTransform.parent.parent;
			enemyShootScript = (EnemyShootHandler)shootTransform.GetComponent (typeof(EnemyShootHandler));
		} else if (type == DEVIL_03_BOSS) {
			objectAnimation.AddClip (devilFlyClip, "Fly");
			objectAnimation["Fly"].speed = 1.5f;
			objectAnimation.AddClip (devilReverseFlyClip, "ReverseFly");
			objectAnimation["ReverseFly"].speed = 1.5f;
			objectAnimation.AddClip (devilAttackClip, "Attack");
			objectAnimation["Attack"].speed = 1.5f;
			// The boss sits two container levels deep, so its five pooled fireballs go under the
			// great-grandparent and do not follow the boss's steering.
			for (int i = 0; i < DEVIL_03_FIREBALL_SHOOTS_POOL_SIZE; ++i) {
				Transform poolShootTransform = (Transform)Instantiate (fireballShootPrefab, objectTransform.position, fireballShootPrefab.rotation);
				poolShootTransform.parent = objectTransform.parent.parent.parent;
				devilFireballShootsPool[i] = (EnemyShootHandler)poolShootTransform.GetComponent (typeof(EnemyShootHandler));
			}
		} else if ((type == CYCLOPS_01) || (type == CYCLOPS_02) || (type == CYCLOPS_03)) {
			objectAnimation.AddClip (cyclopsMoveClip, "Run");
			objectAnimation["Run"].speed = basicAnimationSpeed;
			if (type == CYCLOPS_03) {
				objectAnimation.AddClip (cyclopsAttackClip, "Attack");
				objectAnimation["Attack"].speed = basicAnimationSpeed;
				// The cyclops rock starts in the right hand at local offset (0.5, 0.1, 0).
				shootTransform = (Transform)Instantiate (rockShootPrefab, objectTransform.position, rockShootPrefab.rotation);
				shootTransform.parent = cyclopsRightHandJoint;
				tmpVec.x = 0.5f;
				tmpVec.y = 0.1f;
				tmpVec.z = 0f;
				shootTransform.localPosition = tmpVec;
				enemyShootScript = (EnemyShootHandler)shootTransform.GetComponent (typeof(EnemyShootHandler));
			}
		} else if (type == ZOMBIE_DRAGON_01) {
			objectAnimation.AddClip (dragonMoveClip, "Run");
			objectAnimation["Run"].speed = basicAnimationSpeed;
		} else if (type == ZOMBIE_DRAGON_02_BOSS) {
			objectAnimation.AddClip (dragonMoveClip, "Run");
			objectAnimation["Run"].speed = basicAnimationSpeed;
			objectAnimation.AddClip (dragonReverseFlyClip, "ReverseFly");
			objectAnimation["ReverseFly"].speed = 1.5f;
			for (int i = 0; i < DEVIL_03_FIREBALL_SHOOTS_POOL_SIZE; ++i) {
				Transform poolShootTransform = (Transform)Instantiate (fireballShootPrefab, objectTransform.position, fireballShootPrefab.rotation);
				poolShootTransform.parent = objectTransform.parent.parent.parent;
				dragonFireballShootsPool[i] = (EnemyShootHandler)poolShootTransform.GetComponent (typeof(EnemyShootHandler));
			}
		}

		LoadInGameAssets();
		FreeElement();
	}

	/// <summary>
	/// Runs every frame. It freezes the enemy during a pause, restores it on resume, then advances
	/// the state machine with a capped time step.
	/// </summary>
	public virtual void Update() {
		float dT = Time.deltaTime;
		if (dT > 0.0625f) dT = 0.0625f;			// can't go lower than 16 frames per second

		// Pausing pauses and mutes the audio (the mute doubles as a mark for resuming later) and
		// sets the animation speeds to zero; the early return skips all movement and timers.
		if (LoopHandler.gameInPause) {

			if (objectAudioSource != null) {
				if ((objectAudioSource.clip != null) && (objectAudioSource.isPlaying)) {
					objectAudioSource.Pause ();
					objectAudioSource.mute = true;
				}
			}

			if ((type == SKELETON_01) || (type == SKELETON_02) || (type == SKELETON_03)) {
				objectAnimation["Walk"].speed = 0;
				objectAnimation["Attack"].speed = 0;
				objectAnimation["Defense"].speed = 0;
			} else if (type == DEVIL_01) {
				objectAnimation["Fly"].speed = 0;
			} else if (type == DEVIL_02) {
				objectAnimation["Fly"].speed = 0;
				objectAnimation["Attack"].speed = 0;
			} else if (type == DEVIL_03_BOSS) {
				objectAnimation["Fly"].speed = 0;
				objectAnimation["ReverseFly"].speed = 0;
				objectAnimation["Attack"].speed = 0;
			} else if ((type == CYCLOPS_01) || (type == CYCLOPS_02) || (type == CYCLOPS_03)) {
				objectAnimation["Run"].speed = 0;
				if (type == CYCLOPS_03) objectAnimation["Attack"].speed = 0;
			} else if (type == ZOMBIE_DRAGON_01) {
				objectAnimation["Run"].speed = 0;
			} else if (type == ZOMBIE_DRAGON_02_BOSS) {
				objectAnimation["Run"].speed = 0;
				objectAnimation["ReverseFly"].speed = 0;
			}

			return;
		}

		else {

			// Only audio muted by the pause is restarted; CYCLOPS_03 resumes only while running,
			// matching its throw-triggered sound.
			if (LoopHandler.enableSound == 1 && objectAudioSource != null) {
				if ((objectAudioSource.clip != null) && !objectAudioSource.isPlaying && objectAudioSource.mute) {
					if ((type != CYCLOPS_03) || (subState == EnemyHandler.RUN)) {
						objectAudioSource.Play ();
						objectAudioSource.mute = false;
					}
				}
			}

			// Animation speeds below normal can only come from a pause, so they are restored to
			// the values Start set.
			if ((type == SKELETON_01) || (type == SKELETON_02) || (type == SKELETON_03)) {
				if (objectAnimation["Walk"].speed < basicAnimationSpeed) {
					objectAnimation["Walk"].speed = basicAnimationSpeed;
					objectAnimation["Attack"].speed = 1.3f;
					objectAnimation["Defense"].speed = 1f;
				}
			} else if (type == DEVIL_01) {
				if (objectAnimation["Fly"].speed < 1.5f) objectAnimation["Fly"].speed = 1.5f;
			} else if (type == DEVIL_02) {
				if (objectAnimation["Fly"].speed < 1.5f) {
					objectAnimation["Fly"].speed = 1.5f;
					objectAnimation["Attack"].speed = 1.3f;
				}
			} else if (type == DEVIL_03_BOSS) {
				if (objectAnimation["Fly"].speed < 1.5f) {
					objectAnimation["Fly"].speed = 1.5f;
					objectAnimation["ReverseFly"].speed = 1.5f;
					objectAnimation["Attack"].speed = 1.5f;
				}
			} else if ((type == CYCLOPS_01) || (type == CYCLOPS_02) || (type == CYCLOPS_03)) {
				if (objectAnimation["Run"].speed < basicAnimationSpeed) {
					objectAnimation["Run"].speed = basicAnimationSpeed;
					if (type == CYCLOPS_03) objectAnimation["Attack"].speed = basicAnimationSpeed;
				}
			} else if (type == ZOMBIE_DRAGON_01) {
				if (objectAnimation["Run"].speed < basicAnimationSpeed) objectAnimation["Run"].speed = basicAnimationSpeed;
			} else if (type == ZOMBIE_DRAGON_02_BOSS) {
				if (objectAnimation["Run"].speed < basicAnimationSpeed) {
					objectAnimation["Run"].speed = basicAnimationSpeed;
					objectAnimation["ReverseFly"].speed = 1.5f;
				}
			}
		}

		// BORN lasts one frame and picks the opening subState for the type: skeletons walk, devils
		// float, bosses approach, CYCLOPS_03 starts with its throw.
		if (state == BORN) {
			state = LIVE;
			if (type == SKELETON_01 || type == SKELETON_02 || type == SKELETON_03) subState = WALK;
			else if (type == DEVIL_01 || type == DEVIL_02) subState = FLOAT;
			else if (type == DEVIL_03_BOSS || type == ZOMBIE_DRAGON_02_BOSS) subState = REACH_PLAYER;
			else if (type == CYCLOPS_01 || type == CYCLOPS_02) subState = RUN;
			else if (type == CYCLOPS_03) subState = ATTACK;
			else if (type == ZOMBIE_DRAGON_01) subState = RUN;
		}

		else if (state == LIVE) {
			float d = 0f;
			int randomInt = 0;

			if (type == SKELETON_01 || type == SKELETON_02 || type == SKELETON_03) {
				// Skeletons always move forward at currentSpeed; ATTACK and DEFENSE brake it and
				// WALK speeds it back up.
				objectTransform.position += objectTransform.forward * currentSpeed * dT;
				if (subState == WALK) {
					// WALK regains acceleration at 1 per second up to 0.4, so a skeleton stopped
					// by an attack is back at full speed after 0.4 s.
					if (acceleration < 0.4f) {
						acceleration += dT;
						if (acceleration > 0.4f) acceleration = 0.4f;
						currentSpeed = BASE_SPEED * acceleration;
					}
					if (!objectAnimation.IsPlaying ("Walk")) objectAnimation.CrossFade ("Walk", 0.3f);

					// SKELETON_01 starts casting after 2.5 s and keeps casting every frame until
					// the player is within 12 units ahead, then attacks.
					if (type == SKELETON_01) {
						shootTimer += dT;
						if (shootTimer >= WPN_SHOOT_TTL + 1.5f) {
							ray.origin = objectTransform.position;
							ray.direction = objectTransform.forward;
							if (Physics.SphereCast(ray, 1f, SHOOT_MAX_DISTANCE, layerMask1)) {
								shootTimer = 0f;
								subState = ATTACK;
							}
						}
					} else if (type == SKELETON_02) {
						// SKELETON_02 casts from 1 unit up for player shots. A hit gives a
						// one-in-three chance (Random.Range(0,3) == 0) to defend, and either way
						// starts the 3 s cool-down; the attack check runs only on frames without a
						// defense attempt.
						ray.origin = objectTransform.position;
						Vector3 origin = ray.origin;
						origin.y = origin.y + 1f;
						ray.origin = origin;
						ray.direction = objectTransform.forward;
						if (!tryDefend) {
							tryDefendTimer += dT;
							if (tryDefendTimer >= 3f) {
								tryDefendTimer = 0f;
								tryDefend = true;
							}
						}
						if (tryDefend && Physics.SphereCast(ray, 1f, SHOOT_MAX_DISTANCE, layerMask2)) {
							randomInt = Random.Range(0,3);
							if (randomInt == 0) subState = DEFENSE;
							tryDefend = false;
						} else {
						shootTimer += dT;
							if (shootTimer >= WPN_SHOOT_TTL + 1.5f) {
								ray.origin = objectTransform.position;
								ray.direction = objectTransform.forward;
								if (Physics.SphereCast(ray, 1f, SHOOT_MAX_DISTANCE, layerMask1)) {
									shootTimer = 0f;
									subState = ATTACK;
								}
							}
						}
					} else if (type == SKELETON_03) {
						// Same as SKELETON_02, except that the attack check waits 2 s, probes at
						// most every 0.5 s, casts from a fixed height of 1 and reaches 36 units.
						ray.origin = objectTransform.position;
						Vector3 origin = ray.origin;
						origin.y = origin.y + 1f;
						ray.origin = origin;
						ray.direction = objectTransform.forward;
						if (!tryDefend) {
							tryDefendTimer += dT;
							if (tryDefendTimer >= 3f) {
								tryDefendTimer = 0f;
								tryDefend = true;
							}
						}
						if (tryDefend && Physics.SphereCast(ray, 1f, SHOOT_MAX_DISTANCE, layerMask2)) {
							randomInt = Random.Range(0,3);
							if (randomInt == 0) subState = DEFENSE;
							tryDefend = false;
						} else {
							shootTimer += dT;
							playerCheckTimer += dT;
							if ((shootTimer >= WPN_SHOOT_TTL + 1) && (playerCheckTimer >= PLAYER_CHECK_TTL)) {
								playerCheckTimer = 0f;
								ray.origin = objectTransform.position;
								origin = ray.origin;
								origin.y = 1f;
								ray.origin = origin;
								ray.direction = objectTransform.forward;
								if (Physics.SphereCast (ray, 1f, SHOOT_MAX_DISTANCE * 3, layerMask1)) {
									shootTimer = 0f;
									subState = ATTACK;
								}
							}
						}
					}

				} else if (subState == ATTACK) {
					// While attacking, the skeleton brakes by 1 per second, from 0.4 to a stop in
					// 0.4 s, and returns to WALK at 70% of the clip.
					if (acceleration > 0f) {
						acceleration -= dT;
						if (acceleration < 0f) acceleration = 0f;
						currentSpeed = BASE_SPEED * acceleration;
					}
					if (!objectAnimation.IsPlaying ("Attack")) objectAnimation.CrossFade ("Attack", 0.2f);

					if (type == SKELETON_03) {
						// SKELETON_03 releases its fireball at half the clip, 1.2 up and 1 ahead
						// in z of its position.
						if (objectAnimation["Attack"].normalizedTime >= 0.5f) {
							tmpVec = objectTransform.position;
							enemyShootScript.InitElement (tmpVec.x, tmpVec.y + 1.2f, tmpVec.z + 1f, false, null);
							subState = WALK;
						}
					} else if (objectAnimation["Attack"].normalizedTime >= 0.7f) subState = WALK;

				} else if (subState == DEFENSE) {
					// Defending brakes twice as fast as attacking, stopping from 0.4 in 0.2 s.
					if (acceleration > 0f) {
						acceleration -= 2 * dT;
						if (acceleration < 0f) acceleration = 0f;
						currentSpeed = BASE_SPEED * acceleration;
					}
					if (!objectAnimation.IsPlaying ("Defense")) objectAnimation.CrossFade ("Defense", 0.2f);
					if (objectAnimation["Defense"].normalizedTime >= 0.7f) subState = WALK;
				}

			} else if (type == DEVIL_01 || type == DEVIL_02) {
				// The shadow follows the devil in x and z but keeps its own ground height.
				tmpVec = objectTransform.position;
				tmpVec.y = shadowTransform.position.y;
				shadowTransform.position = tmpVec;

				if (subState == FLOAT) {
					if (!objectAnimation.IsPlaying ("Fly")) objectAnimation.CrossFade ("Fly", 0.3f);
					yRotAcc += dT;
					if (type == DEVIL_01 || type == DEVIL_02) {
						// Bob height is 3.5 ± 0.5. For example, at yRotAcc = π/10, sin(π/2) = 1
						// gives 4.0 with verse +1 and 3.0 with verse -1.
						d = 3.5f + Mathf.Sin (yRotAcc * 5f) * 0.5f * verse;
						Vector3 v = objectTransform.localPosition;
						v.y = d;
						objectTransform.localPosition = v;
					}
					// Roll sway: DEVIL_01 swings ±10° at 7 rad/s and DEVIL_02 swings ±5° at 3
					// rad/s.
					if (type == DEVIL_01) objectTransform.localEulerAngles = new Vector3 (0f, 0f, Mathf.Sin (yRotAcc * 7f) * 10f * verse);
					else if (type == DEVIL_02) objectTransform.localEulerAngles = new Vector3 (0f, 0f, Mathf.Sin (yRotAcc * 3f) * 5f * verse);

					if (type == DEVIL_02) {
						shootTimer += dT;
						playerCheckTimer += dT;
						// DEVIL_02 probes at most twice a second once 1 s has passed, and attacks
						// when the player is within 36 units.
						if ((shootTimer >= WPN_SHOOT_TTL) && (playerCheckTimer >= PLAYER_CHECK_TTL)) {
							playerCheckTimer = 0f;
							ray.origin = objectTransform.position;
							Vector3 origin = ray.origin;
							origin.y = 1f;
							ray.origin = origin;
							ray.direction = objectTransform.forward;
							if (Physics.SphereCast (ray, 1f, SHOOT_MAX_DISTANCE * 3, layerMask1)) {
								shootTimer = 0f;
								subState = ATTACK;
							}
						}
					}

				} else if (subState == ATTACK) {
					if (!objectAnimation.IsPlaying ("Attack")) objectAnimation.CrossFade ("Attack", 0.3f);

					// The fireball leaves at 60% of the attack clip, and the devil goes back to
					// floating.
					if (objectAnimation["Attack"].normalizedTime >= 0.6f) {
						tmpVec = objectTransform.position;
						enemyShootScript.InitElement (tmpVec.x, tmpVec.y + 1.2f, tmpVec.z + 1f, false, null);
						subState = FLOAT;
					}
				}
			} else if (type == DEVIL_03_BOSS) {
				int i = 0;
				tmpVec = objectTransform.position;
				tmpVec.y = shadowTransform.position.y;
				shadowTransform.position = tmpVec;

				runAwayTimer += dT;

				// The boss shadow is rechecked every frame, because the boss moves around while on
				// screen.
				if (GameUtility.SphereCast (shadowTransform.position, 1f, 1.25f, Vector3.forward, 1 << StageHandler.ENEMY_03)) shadowTransform.gameObject.SetActive (false);
				else if (StageHandler.enableFakeShadows) shadowTransform.gameObject.SetActive (true);

				// While approaching, the boss advances along z by the player's current speed each
				// frame until it is within 10 units of the player in z.
				if (subState == REACH_PLAYER) {
					if (!objectAnimation.IsPlaying ("Fly")) objectAnimation.CrossFade ("Fly", 0.3f);
					Vector3 v = objectTransform.position;
					v.z = objectTransform.position.z + PlayerHandler.currentSpeed * dT;
					objectTransform.position = v;
					d = Mathf.Abs (objectTransform.position.z - PlayerHandler.objectTransform.position.z);
					if (d < 10) subState = FLOAT;

				} else if (subState == FLOAT) {
					// When the lifetime runs out, the boss ends boss mode and leaves; the rest of
					// this frame's float movement still runs.
					if (runAwayTimer >= runAwayTTL) { StageHandler.envBossMode = false; subState = RUN_AWAY; }
					if (!objectAnimation.IsPlaying ("ReverseFly")) objectAnimation.CrossFade ("ReverseFly", 0.3f);
					yRotAcc += dT;
					d = 3.5f + Mathf.Sin (yRotAcc * 5f) * 0.5f * verse;
					Vector3 v = objectTransform.localPosition;
					v.y = d;
					objectTransform.localPosition = v;
					objectTransform.localEulerAngles = new Vector3 (0f, 0f, Mathf.Sin (yRotAcc * 3f) * 5f * verse);

					// While floating, the boss shifts back along z by the player's speed each
					// frame.
					v = objectTransform.position;
					v.z = objectTransform.position.z - PlayerHandler.currentSpeed * dT;
					objectTransform.position = v;
					// The parent steers in local x and y toward pointToReach at 5 units per
					// second. Once within one step it picks a new target among point1 to point5,
					// since Random.Range(1,6) yields 1 to 5. From point3 to point1 is 3.5 units,
					// about 44 frames at 60 fps.
					tmpVec = objectParentTransform.localPosition;
					tmpVec.z = 0f;
					Vector3 dirVec = pointToReach - tmpVec;
					float speed = 5f * dT;
					randomInt = 0;
					if (dirVec.magnitude >= speed) objectParentTransform.localPosition += dirVec.normalized * speed;
					else {
						randomInt = Random.Range(1, 6);
						if (randomInt == 1) pointToReach = point1;
						else if (randomInt == 2) pointToReach = point2;
						else if (randomInt == 3) pointToReach = point3;
						else if (randomInt == 4) pointToReach = point4;
						else if (randomInt == 5) pointToReach = point5;
					}

					// Every devilShootTTL seconds the boss attacks; before multi-shot is enabled
					// it always chooses the single attack.
					shootTimer += dT;
					if (shootTimer >= devilShootTTL) {
						shootTimer = 0f;
						if (!enableDevilMultiShoot) randomInt = 0;
						else randomInt = Random.Range(0, 2);
						if (randomInt == 0) subState = ATTACK;
						else if (randomInt == 1) subState = MULTIPLE_ATTACK;
					}

				} else if (subState == ATTACK) {
					if (!objectAnimation.IsPlaying ("Attack")) objectAnimation.CrossFade ("Attack", 0.3f);
					if (objectAnimation["Attack"].normalizedTime >= 0.6f) {
						// The single attack uses the first free pooled fireball. If none is free
						// no shot is fired, but the boss still returns to FLOAT.
						for (i = 0; i < devilFireballShootsPool.Length; ++i) if (devilFireballShootsPool[i].isFree) {
							tmpVec = objectTransform.position;
							devilFireballShootsPool[i].InitElement (tmpVec.x, tmpVec.y + 1.2f, tmpVec.z + 1f, false, null);
							break;
						}
						subState = FLOAT;
					}
					Vector3 v = objectTransform.position;
					v.z = objectTransform.position.z - PlayerHandler.currentSpeed * dT;
					objectTransform.position = v;

				} else if (subState == MULTIPLE_ATTACK) {
					if (!objectAnimation.IsPlaying ("Attack")) objectAnimation.CrossFade ("Attack", 0.3f);
					if (objectAnimation["Attack"].normalizedTime >= 0.6f) {
						// The multiple attack launches every free pooled fireball at once, passing
						// true instead of false to InitElement.
						for (i = 0; i < devilFireballShootsPool.Length; ++i) if (devilFireballShootsPool[i].isFree) {
							tmpVec = objectTransform.position;
							devilFireballShootsPool[i].InitElement (tmpVec.x, tmpVec.y + 1.2f, tmpVec.z + 1f, true, null);
						}
						subState = FLOAT;
					}
					Vector3 v = objectTransform.position;
					v.z = objectTransform.position.z - PlayerHandler.currentSpeed * dT;
					objectTransform.position = v;

				} else if (subState == RUN_AWAY) {
					// Leaving at three times the player's speed; at 100 units away the boss turns
					// DEAD and is freed on the next frame.
					if (!objectAnimation.IsPlaying ("ReverseFly")) objectAnimation.CrossFade ("ReverseFly", 0.3f);
					Vector3 v = objectTransform.position;
					v.z = objectTransform.position.z - PlayerHandler.currentSpeed * 3 * dT;
					objectTransform.position = v;
					d = Mathf.Abs (objectTransform.position.z - PlayerHandler.objectTransform.position.z);
					if (d >= 100) state = DEAD;
				}

			} else if (type == CYCLOPS_01) {
				if (subState == RUN) {
					if (!objectAnimation.IsPlaying ("Run")) objectAnimation.CrossFade ("Run", 0.3f);
					// CYCLOPS_01 gains 2 per second toward a cap of 0.8, so it goes from 6 to 8
					// units per second in 0.1 s.
					acceleration += dT * 2f;
					if (acceleration > 0.8f) acceleration = 0.8f;
					currentSpeed = BASE_SPEED * acceleration;
					objectTransform.position += objectTransform.forward * currentSpeed * dT;
				}
			} else if (type == CYCLOPS_02) {
				if (subState == RUN) {
					if (!objectAnimation.IsPlaying ("Run")) objectAnimation.CrossFade ("Run", 0f);
					yRotAcc += dT;
					// CYCLOPS_02 swings its yaw ±30° at 3 rad/s while moving along its forward
					// axis, which makes it zigzag; its alternating currentDir mirrors the zigzag.
					if (currentDir == DIR_LEFT) tmpVec.y = -Mathf.Sin (yRotAcc * 3f) * 30;
					else tmpVec.y = Mathf.Sin (yRotAcc * 3f) * 30;
					tmpVec.x = tmpVec.z = 0f;	
					objectTransform.localEulerAngles = tmpVec;
					acceleration += dT * 2f;
					if (acceleration > 0.8f) acceleration = 0.8f;
					currentSpeed = BASE_SPEED * acceleration;
					objectTransform.position += objectTransform.forward * currentSpeed * dT;
				}
			} else if (type == CYCLOPS_03) {
				if (subState == ATTACK) {
					shootTimer += dT;
					if (!objectAnimation.IsPlaying ("Attack")) objectAnimation.CrossFade ("Attack", 0.3f);
					// The throw clip is held at 20% until shootTimer reaches 1 s, which makes the
					// wind-up last at least a second.
					if ((objectAnimation["Attack"].normalizedTime >= 0.2f) && (shootTimer < 1)) objectAnimation["Attack"].normalizedTime = 0.2f;
					// At 40% the rock is unparented from the hand and launched with the hand joint
					// passed in; the cyclops then runs and starts its sound.
					if (objectAnimation["Attack"].normalizedTime >= 0.4f) {
						tmpVec = objectTransform.position;
						shootTransform.parent = objectTransform.parent;
						enemyShootScript.InitElement (tmpVec.x, 0f, 0f, false, cyclopsRightHandJoint);
						subState = RUN;
						if ((LoopHandler.enableSound == 1) && (objectAudioSource != null) && (objectAudioSource.clip != null))
							objectAudioSource.Play ();
					}
				} else if (subState == RUN) {
					if (!objectAnimation.IsPlaying ("Run")) objectAnimation.CrossFade ("Run", 0.3f);
					acceleration += dT * 2f;
					if (acceleration > 0.8f) acceleration = 0.8f;
					currentSpeed = BASE_SPEED * acceleration;
					objectTransform.position += objectTransform.forward * currentSpeed * dT;
				}
			} else if (type == ZOMBIE_DRAGON_01) {
				if (subState == RUN) {
					// ZOMBIE_DRAGON_01 keeps its spawn speed of 5 and weaves a gentler ±12° at 1.5
					// rad/s.
					if ((type == ZOMBIE_DRAGON_01) && !objectAnimation.IsPlaying ("Run")) objectAnimation.CrossFade ("Run", 0.5f);
					yRotAcc += dT;
					float weaveRate = 1.5f;
					float weaveAngle = 12f;
					if (currentDir == DIR_LEFT) tmpVec.y = -Mathf.Sin (yRotAcc * weaveRate) * weaveAngle;
					else tmpVec.y = Mathf.Sin (yRotAcc * weaveRate) * weaveAngle;
					tmpVec.x = tmpVec.z = 0f;	
					objectTransform.localEulerAngles = tmpVec;
					objectTransform.position += objectTransform.forward * currentSpeed * dT;
				}

			} else if (type == ZOMBIE_DRAGON_02_BOSS) {
				int i = 0;
				tmpVec = objectTransform.position;
				tmpVec.y = shadowTransform.position.y;
				shadowTransform.position = tmpVec;

				runAwayTimer += dT;

				if (GameUtility.SphereCast (shadowTransform.position, 1f, 1.25f, Vector3.forward, 1 << StageHandler.ENEMY_03)) shadowTransform.gameObject.SetActive (false);
				else if (StageHandler.enableFakeShadows) shadowTransform.gameObject.SetActive (true);

				// Outside the breath attack, the flare scale and the beam length each shrink by 2
				// per second down to zero, so a cut-off breath fades out.
				if (subState != BREATH_ATTACK) {
					if (dragonFlareTransform.localScale.x > 0) {
						float delta = 2 * dT;
						dragonFlareTransform.localScale -= new Vector3 (delta, delta, delta);
						if (dragonFlareTransform.localScale.x < 0) dragonFlareTransform.localScale = Vector3.zero;
					}
					if (dragonBreathTransform.localScale.z > 0) {
						Vector3 v = dragonBreathTransform.localScale;
						v.z = dragonBreathTransform.localScale.z - 2 * dT;
						dragonBreathTransform.localScale = v;
						if (dragonBreathTransform.localScale.z < 0) {
							v = dragonBreathTransform.localScale;
							v.z = 0;
							dragonBreathTransform.localScale = v;
						}
					}
				}

				if (subState == REACH_PLAYER) {
					if (!objectAnimation.IsPlaying ("Run")) objectAnimation.CrossFade ("Run", 0.3f);
					Vector3 v = objectTransform.position;
					v.z = objectTransform.position.z + PlayerHandler.currentSpeed * dT;
					objectTransform.position = v;
					d = Mathf.Abs (objectTransform.position.z - PlayerHandler.objectTransform.position.z);
					if (d < 10) subState = FLOAT;

				} else if (subState == FLOAT) {
					// The dragon boss floats like the devil boss, but turns off its charge
					// particles and rises from dragonFlyY 0 to 3.5 at 3 per second, about 1.17 s.
					if (runAwayTimer >= runAwayTTL) { StageHandler.envBossMode = false; subState = RUN_AWAY; }
					if (!objectAnimation.IsPlaying ("ReverseFly")) objectAnimation.CrossFade ("ReverseFly", 0.8f);

					if (dragonChargeParticles.emissionRate > 0) dragonChargeParticles.emissionRate = 0f;

					yRotAcc += dT;

					if (dragonFlyY < 3.5f) {
						dragonFlyY += 3f * dT;
						if (dragonFlyY > 3.5f) dragonFlyY = 3.5f;
					}

					d = dragonFlyY + Mathf.Sin (yRotAcc * 5f) * 0.5f * verse;
					Vector3 v = objectTransform.localPosition;
					v.y = d;
					objectTransform.localPosition = v;

					objectTransform.localEulerAngles = new Vector3 (0f, 0f, Mathf.Sin (yRotAcc * 3f) * 5f * verse);

					v = objectTransform.position;
					v.z = objectTransform.position.z - PlayerHandler.currentSpeed * dT;
					objectTransform.position = v;
					tmpVec = objectParentTransform.localPosition;
					tmpVec.z = 0f;
					Vector3 dirVec = pointToReach - tmpVec;
					float speed = 5f * dT;
					randomInt = 0;
					if (dirVec.magnitude >= speed) objectParentTransform.localPosition += dirVec.normalized * speed;
					else {
						// While floating, the dragon steers among point6 to point8.
						randomInt = Random.Range(1, 4);
						if (randomInt == 1) pointToReach = point6;
						else if (randomInt == 2) pointToReach = point7;
						else if (randomInt == 3) pointToReach = point8;
					}

					shootTimer += dT;
					// The attack choice depends on the flags: with neither flag it always picks
					// ATTACK, with multi-shot only it picks ATTACK or MULTIPLE_ATTACK, and with
					// both it may also pick BREATH_ATTACK.
					if (shootTimer >= dragonShootTTL) {
						shootTimer = 0f;
						if (!enableDragonMultiShoot && !enableDragonBreath) randomInt = 0;
						else if (enableDragonMultiShoot && !enableDragonBreath) randomInt = Random.Range(0, 2);
						else if (enableDragonMultiShoot && enableDragonBreath) randomInt = Random.Range(0, 3);
						if (randomInt == 0) subState = ATTACK;
						else if (randomInt == 1) subState = MULTIPLE_ATTACK;
						else if (randomInt == 2) {
							subState = BREATH_ATTACK;
							AudioManager.PlaySoundFX (AudioManager.ENEMY_DRAGON_BOSS_BREATH);
						}
					}

				} else if (subState == ATTACK) {
					if (!objectAnimation.IsPlaying ("ReverseFly")) objectAnimation.CrossFade ("ReverseFly", 0.3f);

					// The charge particles emit at 50 per second while charging; FLOAT and
					// BREATH_ATTACK turn them off.
					if (dragonChargeParticles.emissionRate == 0) dragonChargeParticles.emissionRate = 50f;

					shootTimer += dT;
					// shootTimer was reset on leaving FLOAT, so it now measures the 1 s charge
					// before one fireball leaves from 2 up and 1 ahead.
					if (shootTimer >= DRAGON_CHARGE_TTL) {
						shootTimer = 0f;
						for (i = 0; i < dragonFireballShootsPool.Length; ++i) if (dragonFireballShootsPool[i].isFree) {
							tmpVec = objectTransform.position;
							dragonFireballShootsPool[i].InitElement (tmpVec.x, tmpVec.y + 2f, tmpVec.z + 1f, false, null);
							break;
						}
						subState = FLOAT;
					} else {
						// While charging, the dragon hovers at a fixed 3.5 ± 0.5 rather than at
						// dragonFlyY, and keeps steering.
						yRotAcc += dT;
						d = 3.5f + Mathf.Sin (yRotAcc * 5f) * 0.5f * verse;
						Vector3 v = objectTransform.localPosition;
						v.y = d;
						objectTransform.localPosition = v;
						objectTransform.localEulerAngles = new Vector3 (0f, 0f, Mathf.Sin (yRotAcc * 3f) * 5f * verse);

						tmpVec = objectParentTransform.localPosition;
						tmpVec.z = 0f;
						Vector3 dirVec = pointToReach - tmpVec;
						float speed = 5f * dT;
						randomInt = 0;
						if (dirVec.magnitude >= speed) objectParentTransform.localPosition += dirVec.normalized * speed;
						else {
							randomInt = Random.Range(1, 4);
							if (randomInt == 1) pointToReach = point6;
							else if (randomInt == 2) pointToReach = point7;
							else if (randomInt == 3) pointToReach = point8;
						}
					}

					Vector3 pos = objectTransform.position;
					pos.z = objectTransform.position.z - PlayerHandler.currentSpeed * dT;
					objectTransform.position = pos;

				} else if (subState == MULTIPLE_ATTACK) {
					if (!objectAnimation.IsPlaying ("ReverseFly")) objectAnimation.CrossFade ("ReverseFly", 0.3f);

					if (dragonChargeParticles.emissionRate == 0) dragonChargeParticles.emissionRate = 50f;

					shootTimer += dT;
					// One fireball per second until five have left. A second with no free pool
					// entry does not count, so the burst stretches until five have actually fired.
					if (shootTimer >= 1) {
						shootTimer = 0f;
						for (i = 0; i < dragonFireballShootsPool.Length; ++i) if (dragonFireballShootsPool[i].isFree) {
							tmpVec = objectTransform.position;
							dragonFireballShootsPool[i].InitElement (tmpVec.x, tmpVec.y + 2f, tmpVec.z + 1f, false, null);
							fireballNumber += 1;
							break;
						}
						if (fireballNumber == 5) {
							shootTimer = 0f;
							fireballNumber = 0;
							subState = FLOAT;
						}
					} else {
						yRotAcc += dT;
						d = 3.5f + Mathf.Sin (yRotAcc * 5f) * 0.5f * verse;
						Vector3 v = objectTransform.localPosition;
						v.y = d;
						objectTransform.localPosition = v;
						objectTransform.localEulerAngles = new Vector3 (0f, 0f, Mathf.Sin (yRotAcc * 3f) * 5f * verse);

						tmpVec = objectParentTransform.localPosition;
						tmpVec.z = 0f;
						Vector3 dirVec = pointToReach - tmpVec;
						float speed = 5f * dT;
						randomInt = 0;
						if (dirVec.magnitude >= speed) objectParentTransform.localPosition += dirVec.normalized * speed;
						else {
							randomInt = Random.Range(1, 4);
							if (randomInt == 1) pointToReach = point6;
							else if (randomInt == 2) pointToReach = point7;
							else if (randomInt == 3) pointToReach = point8;
						}
					}

					Vector3 pos = objectTransform.position;
					pos.z = objectTransform.position.z - PlayerHandler.currentSpeed * dT;
					objectTransform.position = pos;

				} else if (subState == BREATH_ATTACK) {
					if (!objectAnimation.IsPlaying ("ReverseFly")) objectAnimation.CrossFade ("ReverseFly", 0.3f);

					if (dragonChargeParticles.emissionRate > 0) dragonChargeParticles.emissionRate = 0f;

					// Charging: the flare grows by 1 per second, capped at 1.3, for
					// DRAGON_CHARGE_TTL; starting from 0 it is about 1.0 when the beam opens.
					if (!onBreath) {
						if (dragonFlareTransform.localScale.x < 1.3f) {
							float delta = 1f * dT;
							dragonFlareTransform.localScale += new Vector3 (delta, delta, delta);
							if (dragonFlareTransform.localScale.x >= 1.3f) dragonFlareTransform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
						}
						shootTimer += dT;
						if (shootTimer >= DRAGON_CHARGE_TTL) {
							shootTimer = 0f;
							onBreath = true;
						}

					} else if (onBreath) {
						// The beam lengthens by 0.6 per second up to 0.5 (about 0.83 s), its
						// texture scrolls at 3 per second, it turns at 30° per second, and after 3
						// s the dragon returns to FLOAT.
						if (dragonBreathTransform.localScale.z < 0.5f) {
							Vector3 sv = dragonBreathTransform.localScale;
							sv.z = dragonBreathTransform.localScale.z + 0.6f * dT;
							dragonBreathTransform.localScale = sv;
							if (dragonBreathTransform.localScale.z >= 0.5f) {
								sv = dragonBreathTransform.localScale;
								sv.z = 0.5f;
								dragonBreathTransform.localScale = sv;
							}
						}
						Vector2 textureOffset = dragonBreathRenderer.material.mainTextureOffset;
						textureOffset.x = dragonBreathRenderer.material.mainTextureOffset.x - dT * 3;
						dragonBreathRenderer.material.mainTextureOffset = textureOffset;
						if (dragonBreathRenderer.material.mainTextureOffset.x > 1) {
							textureOffset = dragonBreathRenderer.material.mainTextureOffset;
							textureOffset.x = dragonBreathRenderer.material.mainTextureOffset.x - 1;
							dragonBreathRenderer.material.mainTextureOffset = textureOffset;
						}
						dragonBreathTransform.Rotate (0f, 0f, 30f * dT);
						shootTimer += dT;
						if (shootTimer >= 3) {
							shootTimer = 0f;
							onBreath = false;
							subState = FLOAT;
						}
					}

					// During the breath the dragon keeps bobbing and steers only between point9
					// and point10, x ±3.5 at height -1.
					yRotAcc += dT;
					d = 3.5f + Mathf.Sin (yRotAcc * 5f) * 0.5f * verse;
					Vector3 v = objectTransform.localPosition;
					v.y = d;
					objectTransform.localPosition = v;
					objectTransform.localEulerAngles = new Vector3 (0f, 0f, Mathf.Sin (yRotAcc * 3f) * 5f * verse);

					tmpVec = objectParentTransform.localPosition;
					tmpVec.z = 0f;
					Vector3 dirVec = pointToReach - tmpVec;
					float speed = 5f * dT;
					randomInt = 0;
					if (dirVec.magnitude >= speed) objectParentTransform.localPosition += dirVec.normalized * speed;
					else {
						randomInt = Random.Range(1, 3);
						if (randomInt == 1) pointToReach = point9;
						else if (randomInt == 2) pointToReach = point10;
					}

					Vector3 pos = objectTransform.position;
					pos.z = objectTransform.position.z - PlayerHandler.currentSpeed * dT;
					objectTransform.position = pos;

				} else if (subState == RUN_AWAY) {
					// Same exit as the devil boss, with the charge particles kept off.
					if (!objectAnimation.IsPlaying ("ReverseFly")) objectAnimation.CrossFade ("ReverseFly", 0.3f);
					if (dragonChargeParticles.emissionRate > 0) dragonChargeParticles.emissionRate = 0f;
					Vector3 v = objectTransform.position;
					v.z = objectTransform.position.z - PlayerHandler.currentSpeed * 3 * dT;
					objectTransform.position = v;
					d = Mathf.Abs (objectTransform.position.z - PlayerHandler.objectTransform.position.z);
					if (d >= 100) state = DEAD;
				}
			}
		}

		else if (state == DEAD) {
			// DEAD is set by a kill or by a boss getting far enough away; freeing waits for this
			// frame.
			FreeElement();
		}
	}

	/// <summary>
	/// Removes the last ragdoll this enemy spawned, which lives outside its hierarchy, then runs
	/// the unload hook.
	/// </summary>
	public virtual void OnDestroy() {
		if (ragdollTransform != null) Destroy(ragdollTransform.gameObject);
		UnloadInGameAssets();
	}

	/// <summary>
	/// Handles a hit only while LIVE, so BORN and DEAD enemies ignore collisions. Each of the three
	/// branches applies damage or a kill, then scoring and effects.
	/// </summary>
	public virtual void OnTriggerEnter (Collider other) {
		if (state == LIVE) {
			int layer = other.gameObject.layer;
			Transform newElement = null;

			if (layer == StageHandler.PLAYER_SHOOT) {
				// Damage per tag: a spear does 1 below level 4 and 2 from level 4, a fireball does
				// 3, the other weapons 1. A tag not listed does no damage, but the hit effects
				// still play.
				if (subState != RUN_AWAY && subState != DEFENSE && subState != REACH_PLAYER && type != ZOMBIE_DRAGON_01) {
					if (other.CompareTag (StageHandler.WPN_SPEAR) && LoopHandler.wpnSpearLevel < 4) hp -= 1;
					else if (other.CompareTag (StageHandler.WPN_SPEAR) && LoopHandler.wpnSpearLevel >= 4) hp -= 2;
					else if (other.CompareTag (StageHandler.WPN_SWORD)) hp -= 1;
					else if (other.CompareTag (StageHandler.WPN_DAGGER)) hp -= 1;
					else if (other.CompareTag (StageHandler.WPN_HOLY_WATER)) hp -= 1;
					else if (other.CompareTag (StageHandler.WPN_ARROWS)) hp -= 1;
					else if (other.CompareTag (StageHandler.WPN_FIREBALL)) hp -= 3;
				} else if (subState == RUN_AWAY || subState == DEFENSE || subState == REACH_PLAYER || type == ZOMBIE_DRAGON_01) {
					// Shielded states, and ZOMBIE_DRAGON_01 at all times, only play the shield
					// sound and skip the effects.
					AudioManager.PlaySoundFX (AudioManager.ENEMY_SHIELD);
					return;
				}

				if (hp <= 0) {
					// Ordinary enemies die here. A beaten boss instead emits defeat particles,
					// leaves, and raises its kill count, which InitElement reads to make the next
					// boss of that kind tougher.
					if (type != ZOMBIE_DRAGON_02_BOSS && type != DEVIL_03_BOSS) state = DEAD;
					else {
						defeatBossParticles.emissionRate = 30f;
						subState = RUN_AWAY;
						StageHandler.envBossMode = false;
						StageHandler.envBossDefeated = true;
						if (type == DEVIL_03_BOSS) ScoreHandler.devilBossKilledCount++;
						else if (type == ZOMBIE_DRAGON_02_BOSS) ScoreHandler.dragonBossKilledCount++;
						if (type == DEVIL_03_BOSS) AudioManager.PlaySoundFX (AudioManager.ENEMY_DEVIL_ENTER);
						else if (type == ZOMBIE_DRAGON_02_BOSS)AudioManager.PlaySoundFX (AudioManager.ENEMY_DRAGON_ENTER);
					}
					// Marks this enemy's own projectile DEAD as well.
					if (enemyShootScript != null) enemyShootScript.state = DEAD;
					// Devils have one extra container level, so their ragdoll goes one level
					// higher to land in the same space as other ragdolls.
					if (ragdollPrefab != null) {
						if (type == DEVIL_01 || type == DEVIL_02) {
							ragdollTransform = (Transform)Instantiate (ragdollPrefab, objectTransform.position, objectTransform.rotation);
							ragdollTransform.parent = objectTransform.parent.parent;
						} else {
							ragdollTransform = (Transform)Instantiate (ragdollPrefab, objectTransform.position, objectTransform.rotation);
							ragdollTransform.parent = objectTransform.parent;
						}
					}
					// A fireball kill in dragon mode refills specialModeLife by 3, capped at 100;
					// for example 98.5 becomes 100.
					if (PlayerHandler.enableDragon && other.CompareTag (StageHandler.WPN_FIREBALL)) {
						PlayerHandler.specialModeLife += 3f;
						if (PlayerHandler.specialModeLife > 100f) PlayerHandler.specialModeLife = 100f;
					}
					if (type == SKELETON_01) {
						ScoreHandler.ComputeScore (SKELETON_01_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = SKELETON_01_SCORE;
						ScoreHandler.skeletonsKilledCount++;
					} else if (type == SKELETON_02) {
						ScoreHandler.ComputeScore (SKELETON_02_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = SKELETON_02_SCORE;
						ScoreHandler.skeletonsKilledCount++;
					} else if (type == SKELETON_03) {
						ScoreHandler.ComputeScore (SKELETON_03_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = SKELETON_03_SCORE;
						ScoreHandler.skeletonsKilledCount++;
					} else if (type == DEVIL_01) {
						ScoreHandler.ComputeScore (DEVIL_01_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = DEVIL_01_SCORE;
						ScoreHandler.devilsKilledCount++;
					} else if (type == DEVIL_02) {
						ScoreHandler.ComputeScore (DEVIL_02_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = DEVIL_02_SCORE;
						ScoreHandler.devilsKilledCount++;
					} else if (type == CYCLOPS_01) {
						ScoreHandler.ComputeScore (CYCLOPS_01_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = CYCLOPS_01_SCORE;
						ScoreHandler.cyclopsKilledCount++;
					} else if (type == CYCLOPS_02) {
						ScoreHandler.ComputeScore (CYCLOPS_02_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = CYCLOPS_02_SCORE;
						ScoreHandler.cyclopsKilledCount++;
					} else if (type == CYCLOPS_03) {
						ScoreHandler.ComputeScore (CYCLOPS_03_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = CYCLOPS_03_SCORE;
						ScoreHandler.cyclopsKilledCount++;
					} else if (type == ZOMBIE_DRAGON_01) {
					}
					ScoreHandler.enemiesKilledCount++;
					if (other.CompareTag (StageHandler.WPN_FIREBALL)) ScoreHandler.enemiesKilledInDragonModeCount++;
					// Bosses get no floating score text.
					if (type != ZOMBIE_DRAGON_02_BOSS && type != DEVIL_03_BOSS) LoopHandler.needEnemyScoreText = true;
				}
				// The effect height is set per type; these effects play on every damaging hit, not
				// only on kills.
				tmpVec = objectTransform.position;
				if (type == DEVIL_01) tmpVec.y = objectTransform.position.y + 0.5f;
				else if (type == DEVIL_02) tmpVec.y = objectTransform.position.y + 1f;
				else if (type == CYCLOPS_01) tmpVec.y = objectTransform.position.y + 1.5f;
				else if (type == CYCLOPS_02 || type == CYCLOPS_03) tmpVec.y = objectTransform.position.y + 1.85f;
				else tmpVec.y = objectTransform.position.y + 1.25f;
				newElement = (Transform)Instantiate (killEnemyFXPrefab, tmpVec, killEnemyFXPrefab.rotation);
				newElement.parent = objectTransform.parent;
				// The kill effect lasts 3 s; the splash lasts 0.15 s, is enlarged for the cyclops
				// types and gets a random roll.
				Destroy (newElement.gameObject, 3.0f);
				newElement = (Transform)Instantiate (splashHitFXPrefab, tmpVec, splashHitFXPrefab.rotation);
				newElement.parent = objectTransform.parent;
				if (type == CYCLOPS_01) newElement.localScale = newElement.localScale * 1.25f;
				else if (type == CYCLOPS_02 || type == CYCLOPS_03) newElement.localScale = newElement.localScale * 1.5f;
				newElement.localEulerAngles = new Vector3 (0f, 0f, (float)Random.Range(0, 360));
				Destroy (newElement.gameObject, 0.15f);
				AudioManager.PlaySoundFX (AudioManager.ENEMY_SMASH);
				// The death sound depends on the enemy family; bosses and ZOMBIE_DRAGON_01 get
				// none here.
				if (hp <= 0) {
					if ((type == SKELETON_01) || (type == SKELETON_02) || (type == SKELETON_03))
						AudioManager.PlaySoundFX (AudioManager.ENEMY_DEATH_01);
					else if ((type == DEVIL_01) || (type == DEVIL_02))
						AudioManager.PlaySoundFX (AudioManager.ENEMY_DEATH_02);
					else if ((type == CYCLOPS_01) || (type == CYCLOPS_02) || (type == CYCLOPS_03))
						AudioManager.PlaySoundFX (AudioManager.ENEMY_DEATH_03);
				}

			} else if (layer == StageHandler.EXPLOSION || layer == StageHandler.INVINCIBILITY_FIELD) {
				// Explosions and the invincibility field kill every ordinary enemy outright
				// whatever its hp; bosses instead lose 3 hp per contact, and one already running away
				// is shielded as from a shot. Only a kill scores, as in the shot branch above.
				if (subState == RUN_AWAY) { AudioManager.PlaySoundFX (AudioManager.ENEMY_SHIELD); return; }
				// Ordinary enemies have hp forced to 0; bosses lose 3, so a 6 hp devil boss takes
				// two contacts.
				if (type != ZOMBIE_DRAGON_02_BOSS && type != DEVIL_03_BOSS) hp = 0;
				else hp -= 3;
				if (hp <= 0) {
					if (type != ZOMBIE_DRAGON_02_BOSS && type != DEVIL_03_BOSS) state = DEAD;
					else {
						defeatBossParticles.emissionRate = 30f;
						subState = RUN_AWAY;
						StageHandler.envBossMode = false;
						StageHandler.envBossDefeated = true;
						if (type == DEVIL_03_BOSS) ScoreHandler.devilBossKilledCount++;
						else if (type == ZOMBIE_DRAGON_02_BOSS) ScoreHandler.dragonBossKilledCount++;
					}
					if (enemyShootScript != null) enemyShootScript.state = DEAD;
					if (ragdollPrefab != null) {
						if (type == DEVIL_01 || type == DEVIL_02) {
							ragdollTransform = (Transform)Instantiate (ragdollPrefab, objectTransform.position, objectTransform.rotation);
							ragdollTransform.parent = objectTransform.parent.parent;
						} else {
							ragdollTransform = (Transform)Instantiate (ragdollPrefab, objectTransform.position, objectTransform.rotation);
							ragdollTransform.parent = objectTransform.parent;
						}
					}
					if (type == SKELETON_01) {
						ScoreHandler.ComputeScore (SKELETON_01_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = SKELETON_01_SCORE;
						ScoreHandler.skeletonsKilledCount++;
					} else if (type == SKELETON_02) {
						ScoreHandler.ComputeScore (SKELETON_02_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = SKELETON_02_SCORE;
						ScoreHandler.skeletonsKilledCount++;
					} else if (type == SKELETON_03) {
						ScoreHandler.ComputeScore (SKELETON_03_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = SKELETON_03_SCORE;
						ScoreHandler.skeletonsKilledCount++;
					} else if (type == DEVIL_01) {
						ScoreHandler.ComputeScore (DEVIL_01_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = DEVIL_01_SCORE;
						ScoreHandler.devilsKilledCount++;
					} else if (type == DEVIL_02) {
						ScoreHandler.ComputeScore (DEVIL_02_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = DEVIL_02_SCORE;
						ScoreHandler.devilsKilledCount++;
					} else if (type == CYCLOPS_01) {
						ScoreHandler.ComputeScore (CYCLOPS_01_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = CYCLOPS_01_SCORE;
						ScoreHandler.cyclopsKilledCount++;
					} else if (type == CYCLOPS_02) {
						ScoreHandler.ComputeScore (CYCLOPS_02_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = CYCLOPS_02_SCORE;
						ScoreHandler.cyclopsKilledCount++;
					} else if (type == CYCLOPS_03) {
						ScoreHandler.ComputeScore (CYCLOPS_03_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = CYCLOPS_03_SCORE;
						ScoreHandler.cyclopsKilledCount++;
					} else if (type == ZOMBIE_DRAGON_01) {
						ScoreHandler.ComputeScore (ZOMBIE_DRAGON_01_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = ZOMBIE_DRAGON_01_SCORE;
					}
					ScoreHandler.enemiesKilledCount++;
					if (other.CompareTag (StageHandler.WPN_FIREBALL)) ScoreHandler.enemiesKilledByFireballModeCount++;
					if (type != ZOMBIE_DRAGON_02_BOSS && type != DEVIL_03_BOSS) LoopHandler.needEnemyScoreText = true;
				}
				// Explosion hits play the kill effect and sound but no splash.
				tmpVec = objectTransform.position;
				if (type == DEVIL_01) tmpVec.y = objectTransform.position.y + 0.5f;
				else if (type == DEVIL_02) tmpVec.y = objectTransform.position.y + 1f;
				else if (type == CYCLOPS_01) tmpVec.y = objectTransform.position.y + 1.5f;
				else if (type == CYCLOPS_02 || type == CYCLOPS_03) tmpVec.y = objectTransform.position.y + 1.85f;
				else tmpVec.y = objectTransform.position.y + 1.25f;
				newElement = (Transform)Instantiate (killEnemyFXPrefab, tmpVec, killEnemyFXPrefab.rotation);
				newElement.parent = objectTransform.parent;
				Destroy (newElement.gameObject, 3.0f);
				AudioManager.PlaySoundFX (AudioManager.ENEMY_SMASH);

			} else if (layer == StageHandler.PLAYER && PlayerHandler.enableDragon) {
				// While the player is in dragon mode, touching any enemy kills it on the spot,
				// with no hp check and no shield states; a boss is defeated as by the shots above,
				// and one already running away is shielded.
				if (subState == RUN_AWAY) { AudioManager.PlaySoundFX (AudioManager.ENEMY_SHIELD); return; }
				// A boss touched in dragon mode is beaten at once, whatever hp it has left.
				if (type != ZOMBIE_DRAGON_02_BOSS && type != DEVIL_03_BOSS) state = DEAD;
				else {
					defeatBossParticles.emissionRate = 30f;
					subState = RUN_AWAY;
					StageHandler.envBossMode = false;
					StageHandler.envBossDefeated = true;
					if (type == DEVIL_03_BOSS) ScoreHandler.devilBossKilledCount++;
					else ScoreHandler.dragonBossKilledCount++;
				}
				if (enemyShootScript != null) enemyShootScript.state = DEAD;
				if (ragdollPrefab != null) {
					if (type == DEVIL_01 || type == DEVIL_02) {
						ragdollTransform = (Transform)Instantiate (ragdollPrefab, objectTransform.position, objectTransform.rotation);
						ragdollTransform.parent = objectTransform.parent.parent;
					} else {
						ragdollTransform = (Transform)Instantiate (ragdollPrefab, objectTransform.position, objectTransform.rotation);
						ragdollTransform.parent = objectTransform.parent;
					}
				}
				if (type == SKELETON_01) {
					ScoreHandler.ComputeScore (SKELETON_01_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = SKELETON_01_SCORE;
					ScoreHandler.skeletonsKilledCount++;
				} else if (type == SKELETON_02) {
					ScoreHandler.ComputeScore (SKELETON_02_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = SKELETON_02_SCORE;
					ScoreHandler.skeletonsKilledCount++;
				} else if (type == SKELETON_03) {
					ScoreHandler.ComputeScore (SKELETON_03_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = SKELETON_03_SCORE;
					ScoreHandler.skeletonsKilledCount++;
				} else if (type == DEVIL_01) {
					ScoreHandler.ComputeScore (DEVIL_01_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = DEVIL_01_SCORE;
					ScoreHandler.devilsKilledCount++;
				} else if (type == DEVIL_02) {
					ScoreHandler.ComputeScore (DEVIL_02_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = DEVIL_02_SCORE;
					ScoreHandler.devilsKilledCount++;
				} else if (type == CYCLOPS_01) {
					ScoreHandler.ComputeScore (CYCLOPS_01_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = CYCLOPS_01_SCORE;
					ScoreHandler.cyclopsKilledCount++;
				} else if (type == CYCLOPS_02) {
					ScoreHandler.ComputeScore (CYCLOPS_02_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = CYCLOPS_02_SCORE;
					ScoreHandler.cyclopsKilledCount++;
				} else if (type == CYCLOPS_03) {
					ScoreHandler.ComputeScore (CYCLOPS_03_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = CYCLOPS_03_SCORE;
					ScoreHandler.cyclopsKilledCount++;
				} else if (type == ZOMBIE_DRAGON_01) {
					ScoreHandler.ComputeScore (ZOMBIE_DRAGON_01_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = ZOMBIE_DRAGON_01_SCORE;
				}
				ScoreHandler.enemiesKilledCount++;
				// Every contact kill in dragon mode also counts toward the dragon-mode kill tally.
				ScoreHandler.enemiesKilledInDragonModeCount++;
				if (type != ZOMBIE_DRAGON_02_BOSS && type != DEVIL_03_BOSS) LoopHandler.needEnemyScoreText = true;
				// The same kill effect and sound as the explosion branch, placed at the type's
				// height.
				tmpVec = objectTransform.position;
				if (type == DEVIL_01) tmpVec.y = objectTransform.position.y + 0.5f;
				else if (type == DEVIL_02) tmpVec.y = objectTransform.position.y + 1f;
				else if (type == CYCLOPS_01) tmpVec.y = objectTransform.position.y + 1.5f;
				else if (type == CYCLOPS_02 || type == CYCLOPS_03) tmpVec.y = objectTransform.position.y + 1.85f;
				else tmpVec.y = objectTransform.position.y + 1.25f;
				newElement = (Transform)Instantiate (killEnemyFXPrefab, tmpVec, killEnemyFXPrefab.rotation);
				newElement.parent = objectTransform.parent;
				Destroy (newElement.gameObject, 3.0f);
				AudioManager.PlaySoundFX (AudioManager.ENEMY_SMASH);
			}
		}
	}
}
