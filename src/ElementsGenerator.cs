using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Places obstacles, enemies and bonuses at the gen point, a child of the player that runs ahead
/// of it. While generation is enabled it places an obstacle every
/// LevelsConfigurator.OBSTACLES_GEN_DIST units the gen point runs and an enemy every
/// ENEMIES_GEN_DIST, as long as fewer than OBSTACLE_COUNT obstacles and ENEMY_COUNT enemies of its
/// own are out ahead of the player; the kind of each is drawn from the *_PROB chances. The objects
/// are pooled under this object: ElementHandler and EnemyHandler ones go back to the pool through
/// FreeElement, bonuses by being deactivated.
/// </summary>
[System.Serializable]
public class ElementsGenerator : MonoBehaviour
{
	// Switched by PlayerHandler at the blocks' START_GEN and STOP_GEN triggers
	[System.NonSerialized]
	public static bool generationEnabled;
	// Floor height to place on, from the last START_GEN trigger
	[System.NonSerialized]
	public static float currentYGenPos;

	// Obstacles, in ElementHandler type order (TYPE_TREE 0 to TYPE_IGNIS_FATUS 7)
	public Transform treePrefab;
	public Transform wallPrefab;
	public Transform wallFullPrefab;
	public Transform rockSmallPrefab;
	public Transform handcartPrefab;
	public Transform barrelPrefab;
	public Transform totemPrefab;
	public Transform ignisFatusPrefab;

	// Enemies, in the order of enemyTypes
	public Transform skeleton01Prefab;
	public Transform skeleton02Prefab;
	public Transform skeleton03Prefab;
	public Transform devil01Prefab;
	public Transform devil02Prefab;
	public Transform cyclops01Prefab;
	public Transform cyclops02Prefab;
	public Transform cyclops03Prefab;
	public Transform zombieDragon01Prefab;
	public Transform devil03BossPrefab;
	public Transform zombieDragon02BossPrefab;

	// Bonuses: what a barrel drops (coin, then the weapons in RND_WPN_* order) and the level's
	// star and magnet
	public Transform coinPrefab;
	public Transform wpnSpearPrefab;
	public Transform wpnDaggerPrefab;
	public Transform wpnArrowsPrefab;
	public Transform wpnHolyWaterPrefab;
	public Transform wpnSwordPrefab;
	public Transform starPrefab;
	public Transform magnetPrefab;

	// Indices of the coin, the star and the magnet among the bonuses above
	[System.NonSerialized]
	private static int COIN = 0;
	[System.NonSerialized]
	private static int STAR = 6;
	[System.NonSerialized]
	private static int MAGNET = 7;

	private int[] enemyTypes = {
		EnemyHandler.SKELETON_01, EnemyHandler.SKELETON_02, EnemyHandler.SKELETON_03,
		EnemyHandler.DEVIL_01, EnemyHandler.DEVIL_02,
		EnemyHandler.CYCLOPS_01, EnemyHandler.CYCLOPS_02, EnemyHandler.CYCLOPS_03,
		EnemyHandler.ZOMBIE_DRAGON_01, EnemyHandler.DEVIL_03_BOSS, EnemyHandler.ZOMBIE_DRAGON_02_BOSS
	};
	private Vector3[] lanes = { StageHandler.LANE_LEFT_POS, StageHandler.LANE_MIDDLE_POS, StageHandler.LANE_RIGHT_POS };

	private List<ElementHandler> obstacles = new List<ElementHandler>();
	private List<EnemyHandler> enemies = new List<EnemyHandler>();
	private List<Transform> bonuses = new List<Transform>();
	private List<int> bonusKinds = new List<int>();

	private Transform genPointTransform;
	private float lastGenZ;

	// Distance run since the last placement of each kind
	private float obstaclesDist;
	private float enemiesDist;
	private bool needStar;
	private bool needMagnet;

	// Time from which each weapon may drop again (RND_WPN_*_TTL is its cooldown)
	private float[] wpnDropTime = new float[5];


	/// <summary>
	/// Creates one of each kind before the run, so no kind is first loaded in the middle of it.
	/// </summary>
	public virtual void WarmUp()
	{
		foreach (Transform prefab in ObstaclePrefabs()) CreateObstacle(prefab);
		foreach (Transform prefab in EnemyPrefabs()) CreateEnemy(prefab);
		for (int i = 0; i < BonusPrefabs().Length; ++i) CreateBonus(i);
	}

	public virtual void SetGenPoint(Transform genPoint)
	{
		genPointTransform = genPoint;
		// A recreated player brings a new gen point; the jump to it is not distance run
		lastGenZ = genPointTransform.position.z;
	}

	public virtual void Init()
	{
		enabled = true;
		// The run starts on open road; the blocks' STOP_GEN and START_GEN triggers take over
		generationEnabled = true;
		// The ground floor, as a START_GEN trigger on it would give
		currentYGenPos = PlayerHandler.PLAYER_BASE_Y + 0.01f;
		for (int i = 0; i < wpnDropTime.Length; ++i) wpnDropTime[i] = 0;
		// After a Retry this was disabled while the player ran through the start offer; that run
		// is not generation distance
		lastGenZ = genPointTransform.position.z;
		StartLevel();
	}

	/// <summary>
	/// StageHandler.ClearFinal destroys the pooled objects along with the rest of its children right
	/// after this, so the pools are only forgotten here.
	/// </summary>
	public virtual void Clear()
	{
		enabled = false;
		generationEnabled = false;
		genPointTransform = null;
		obstacles.Clear();
		enemies.Clear();
		bonuses.Clear();
		bonusKinds.Clear();
	}

	/// <summary>
	/// Runs after LevelsConfigurator.LevelUp has set the new level's values: starts the level's
	/// gaps and its star and magnet, then creates, one a frame, the spare objects each kind the
	/// level can place still lacks, so a new kind does not stall a frame when it is first placed.
	/// </summary>
	public virtual IEnumerator LevelUp(int level)
	{
		StartLevel();

		int[] probs = ObstacleProbs();
		for (int i = 0; i < probs.Length; ++i)
		{
			if (probs[i] == 0) continue;
			for (int n = FreeObstacles(i); n < LevelsConfigurator.OBSTACLE_COUNT; ++n)
			{
				if (!enabled) yield break;
				CreateObstacle(ObstaclePrefabs()[i]);
				yield return null;
			}
		}

		probs = EnemyProbs();
		for (int i = 0; i < probs.Length; ++i)
		{
			if (probs[i] == 0) continue;
			for (int n = FreeEnemies(enemyTypes[i]); n < LevelsConfigurator.ENEMY_COUNT; ++n)
			{
				if (!enabled) yield break;
				CreateEnemy(EnemyPrefabs()[i]);
				yield return null;
			}
		}
	}

	/// <summary>
	/// The boss places itself from the player's position (EnemyHandler.InitElement).
	/// </summary>
	public virtual void GenerateBoss(int enemyType, Vector3 pos)
	{
		GetEnemy(enemyType).InitElement(pos);
	}

	/// <summary>
	/// A broken barrel's drop, drawn from the RND_* chances: nothing, a coin or a weapon. A weapon
	/// that dropped cannot drop again until its RND_WPN_*_TTL has passed.
	/// </summary>
	public virtual void GenerateRandomBonus(int elementType, Vector3 pos)
	{
		int drop = PickKind(new int[] {
			LevelsConfigurator.RND_NONE_PROB, LevelsConfigurator.RND_COIN_PROB,
			LevelsConfigurator.RND_WPN_SPEAR_PROB, LevelsConfigurator.RND_WPN_DAGGER_PROB, LevelsConfigurator.RND_WPN_ARROWS_PROB,
			LevelsConfigurator.RND_WPN_WATER_PROB, LevelsConfigurator.RND_WPN_SWORD_PROB
		});
		// 0 is the "none" outcome; the coin and the weapons follow in bonus order
		if (drop <= 0) return;
		if (drop >= 2)
		{
			float[] ttls = {
				LevelsConfigurator.RND_WPN_SPEAR_TTL, LevelsConfigurator.RND_WPN_DAGGER_TTL, LevelsConfigurator.RND_WPN_ARROWS_TTL,
				LevelsConfigurator.RND_WPN_WATER_TTL, LevelsConfigurator.RND_WPN_SWORD_TTL
			};
			if (Time.time < wpnDropTime[drop - 2]) return;
			wpnDropTime[drop - 2] = Time.time + ttls[drop - 2];
		}
		ShowBonus(drop - 1, pos);
	}

	public virtual void Update()
	{
		// Copies of this component that were never given a gen point stay idle
		if (LoopHandler.gameInPause || genPointTransform == null || StageHandler.playerObjectTransform == null) return;

		float genZ = genPointTransform.position.z;
		float playerZ = StageHandler.playerObjectTransform.position.z;
		FreeLeftBehind(playerZ, genZ - playerZ);
		if (PlayerHandler.enableMagnet && PlayerHandler.state == PlayerHandler.LIVE) DrawCoins();

		float step = Mathf.Abs(genZ - lastGenZ);
		lastGenZ = genZ;
		if (!generationEnabled || PlayerHandler.causeOfDeath != PlayerHandler.NONE) return;

		obstaclesDist += step;
		enemiesDist += step;
		// A placement that finds every lane taken, or the level's count already out ahead, is
		// tried again on the next frame
		int obstaclesAhead = 0, enemiesAhead = 0;
		foreach (ElementHandler element in obstacles)
			if (!element.isFree && IsAhead(element.transform, playerZ, genZ - playerZ)) ++obstaclesAhead;
		foreach (EnemyHandler enemy in enemies)
			if (!enemy.isFree && !IsBoss(enemy) && IsAhead(enemy.transform, playerZ, genZ - playerZ)) ++enemiesAhead;
		if (obstaclesAhead < LevelsConfigurator.OBSTACLE_COUNT && obstaclesDist >= LevelsConfigurator.OBSTACLES_GEN_DIST && PlaceObstacle())
			obstaclesDist = 0;
		if (enemiesAhead < LevelsConfigurator.ENEMY_COUNT && enemiesDist >= LevelsConfigurator.ENEMIES_GEN_DIST && PlaceEnemy())
			enemiesDist = 0;
	}


	private void StartLevel()
	{
		obstaclesDist = 0;
		enemiesDist = 0;
		needStar = Random.Range(1, 101) <= LevelsConfigurator.BONUS_STAR_PROB;
		needMagnet = Random.Range(1, 101) <= LevelsConfigurator.BONUS_MAGNET_PROB;
		// The level may force the offer of the special (dragon) mode
		if (LevelsConfigurator.SPECIAL_MODE_PROB > 0 && Random.Range(1, 101) <= LevelsConfigurator.SPECIAL_MODE_PROB)
			LoopHandler.needInvincibilityButton = true;
	}

	private bool PlaceObstacle()
	{
		int type = PickKind(ObstacleProbs());
		if (type < 0) return true;
		Vector3 pos;
		// The full wall spans the road from side to side, so it stands in the middle
		if (!FindFreeLane(type == ElementHandler.TYPE_WALL_FULL, out pos)) return false;
		ElementHandler element = GetObstacle(type);
		element.generatorScript = this;
		element.InitElement(pos);

		// The level's star and magnet come beside its first obstacle that leaves a lane for them
		if (needStar && PlaceBonus(STAR)) needStar = false;
		if (needMagnet && PlaceBonus(MAGNET)) needMagnet = false;
		return true;
	}

	private bool PlaceEnemy()
	{
		int kind = PickKind(EnemyProbs());
		if (kind < 0) return true;
		Vector3 pos;
		if (!FindFreeLane(false, out pos)) return false;
		GetEnemy(enemyTypes[kind]).InitElement(pos);
		return true;
	}

	private bool PlaceBonus(int kind)
	{
		Vector3 pos;
		if (!FindFreeLane(false, out pos)) return false;
		ShowBonus(kind, pos);
		return true;
	}

	private void ShowBonus(int kind, Vector3 pos)
	{
		Transform bonus = GetBonus(kind);
		bonus.position = pos;
		bonus.gameObject.SetActive(true);
	}

	/// <summary>
	/// A lane at the gen point that no placed element's avoid-gen box covers; the check sweeps down
	/// onto the floor from above, so it stays on this floor.
	/// </summary>
	private bool FindFreeLane(bool middleOnly, out Vector3 pos)
	{
		int first = middleOnly ? 1 : Random.Range(0, lanes.Length);
		int tries = middleOnly ? 1 : lanes.Length;
		for (int i = 0; i < tries; ++i)
		{
			pos = new Vector3(lanes[(first + i) % lanes.Length].x, currentYGenPos, genPointTransform.position.z);
			if (!GameUtility.SphereCast(pos + Vector3.up * 5, 1.0f, 10, Vector3.up * -1, 1 << StageHandler.AVOID_GEN)) return true;
		}
		pos = Vector3.zero;
		return false;
	}

	/// <summary>
	/// Everything the player has run past goes back to its pool once it is behind the camera.
	/// Bosses are left alone: they keep ahead of the player and leave through their own RUN_AWAY.
	/// </summary>
	private void FreeLeftBehind(float playerZ, float ahead)
	{
		foreach (ElementHandler element in obstacles)
			if (!element.isFree && IsBehind(element.transform, playerZ, ahead)) element.FreeElement();
		foreach (EnemyHandler enemy in enemies)
			if (!enemy.isFree && !IsBoss(enemy) && IsBehind(enemy.transform, playerZ, ahead)) enemy.FreeElement();
		foreach (Transform bonus in bonuses)
			if (bonus.gameObject.activeSelf && IsBehind(bonus, playerZ, ahead)) bonus.gameObject.SetActive(false);
	}

	/// <summary>
	/// While the magnet is on, the coins its ring (the hero's MAGNET_FIELD field) covers are drawn
	/// onto the hero, whose own trigger then picks them up. The sweep comes down from above the
	/// coin, as a cast that starts inside the ring does not meet it.
	/// </summary>
	private void DrawCoins()
	{
		for (int i = 0; i < bonuses.Count; ++i)
			if (bonusKinds[i] == COIN && bonuses[i].gameObject.activeSelf && GameUtility.SphereCast(bonuses[i].position + Vector3.up * 10, 1.0f, 20, Vector3.up * -1, 1 << StageHandler.MAGNET_FIELD))
				bonuses[i].position = StageHandler.playerObjectTransform.position;
	}

	private bool IsBehind(Transform t, float playerZ, float ahead)
	{
		float d = t.position.z - playerZ;
		return d * ahead < 0 && Mathf.Abs(d) > PlayerHandler.CAMERA_DIST_FROM_PLAYER;
	}

	private bool IsAhead(Transform t, float playerZ, float ahead)
	{
		return (t.position.z - playerZ) * ahead > 0;
	}

	// A boss is placed by GenerateBoss, not by the gaps, so it takes no place of the level's enemies
	private bool IsBoss(EnemyHandler enemy)
	{
		return enemy.type == EnemyHandler.DEVIL_03_BOSS || enemy.type == EnemyHandler.ZOMBIE_DRAGON_02_BOSS;
	}

	/// <summary>
	/// The index drawn from chances that add up to 100, or -1 when the draw falls past them (all
	/// zero, as after LevelsConfigurator.Reset).
	/// </summary>
	private int PickKind(int[] probs)
	{
		int roll = Random.Range(1, 101);
		int sum = 0;
		for (int i = 0; i < probs.Length; ++i)
		{
			sum += probs[i];
			if (probs[i] > 0 && roll <= sum) return i;
		}
		return -1;
	}


	// Pools: a free object of the kind, or a new one

	private ElementHandler GetObstacle(int type)
	{
		foreach (ElementHandler element in obstacles) if (element.isFree && element.type == type) return element;
		return CreateObstacle(ObstaclePrefabs()[type]);
	}

	private EnemyHandler GetEnemy(int type)
	{
		foreach (EnemyHandler enemy in enemies) if (enemy.isFree && enemy.type == type) return enemy;
		return CreateEnemy(EnemyPrefabs()[System.Array.IndexOf(enemyTypes, type)]);
	}

	private Transform GetBonus(int kind)
	{
		for (int i = 0; i < bonuses.Count; ++i) if (bonusKinds[i] == kind && !bonuses[i].gameObject.activeSelf) return bonuses[i];
		return CreateBonus(kind);
	}

	private int FreeObstacles(int type)
	{
		int count = 0;
		foreach (ElementHandler element in obstacles) if (element.isFree && element.type == type) ++count;
		return count;
	}

	private int FreeEnemies(int type)
	{
		int count = 0;
		foreach (EnemyHandler enemy in enemies) if (enemy.isFree && enemy.type == type) ++count;
		return count;
	}

	// A new object parks itself: its handler's Start frees it, unless InitElement runs first
	private ElementHandler CreateObstacle(Transform prefab)
	{
		ElementHandler element = (ElementHandler)CreateObject(prefab).GetComponent(typeof(ElementHandler));
		element.generatorScript = this;
		obstacles.Add(element);
		return element;
	}

	// Devils and bosses move through the objects above their EnemyHandler, so it may sit deeper
	private EnemyHandler CreateEnemy(Transform prefab)
	{
		EnemyHandler enemy = (EnemyHandler)CreateObject(prefab).GetComponentInChildren(typeof(EnemyHandler));
		enemies.Add(enemy);
		return enemy;
	}

	private Transform CreateBonus(int kind)
	{
		Transform bonus = CreateObject(BonusPrefabs()[kind]);
		bonus.gameObject.SetActive(false);
		bonuses.Add(bonus);
		bonusKinds.Add(kind);
		return bonus;
	}

	private Transform CreateObject(Transform prefab)
	{
		Transform newTransform = (Transform)Instantiate(prefab, prefab.position, prefab.rotation);
		newTransform.parent = transform;
		return newTransform;
	}


	private Transform[] ObstaclePrefabs()
	{
		return new Transform[] { treePrefab, wallPrefab, wallFullPrefab, rockSmallPrefab, handcartPrefab, barrelPrefab, totemPrefab, ignisFatusPrefab };
	}

	private int[] ObstacleProbs()
	{
		return new int[] {
			LevelsConfigurator.TREE_PROB, LevelsConfigurator.WALL_PROB, LevelsConfigurator.WALLFULL_PROB, LevelsConfigurator.SMALLROCK_PROB,
			LevelsConfigurator.HANDCART_PROB, LevelsConfigurator.BARREL_PROB, LevelsConfigurator.TOTEM_PROB, LevelsConfigurator.IGNIS_FATUS_PROB
		};
	}

	private Transform[] EnemyPrefabs()
	{
		return new Transform[] {
			skeleton01Prefab, skeleton02Prefab, skeleton03Prefab, devil01Prefab, devil02Prefab,
			cyclops01Prefab, cyclops02Prefab, cyclops03Prefab, zombieDragon01Prefab, devil03BossPrefab, zombieDragon02BossPrefab
		};
	}

	// The bosses have no chance of their own: only GenerateBoss places them
	private int[] EnemyProbs()
	{
		return new int[] {
			LevelsConfigurator.SKELETON_01_PROB, LevelsConfigurator.SKELETON_02_PROB, LevelsConfigurator.SKELETON_03_PROB,
			LevelsConfigurator.DEVIL_01_PROB, LevelsConfigurator.DEVIL_02_PROB,
			LevelsConfigurator.CYCLOPS_01_PROB, LevelsConfigurator.CYCLOPS_02_PROB, LevelsConfigurator.CYCLOPS_03_PROB,
			LevelsConfigurator.ZOMBIE_DRAGON_01_PROB
		};
	}

	private Transform[] BonusPrefabs()
	{
		return new Transform[] { coinPrefab, wpnSpearPrefab, wpnDaggerPrefab, wpnArrowsPrefab, wpnHolyWaterPrefab, wpnSwordPrefab, starPrefab, magnetPrefab };
	}
}
