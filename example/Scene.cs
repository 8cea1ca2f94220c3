// The Unity player's part, first half: builds the scene the game's code expects (the scene file
// itself is not written). It holds the objects the code looks up by name or tag, the prefabs it
// tells apart by layer and tag (StageHandler.cs:65-124), and the values a scene would hold; all
// else is the engine stand-in's blank placeholders.
using System;
using UnityEngine;

public static class Scene
{
	public static LoopHandler loop;
	public static StageHandler stage;
	public static AudioManager audio;

	public static LoopHandler Build(string prefsFile, int seed)
	{
		Host.Reset(prefsFile, seed);
		// A fresh start of the app: the plug-ins hold nothing from before.
		Prime31.EtceteraAndroid.Reset();
		Prime31.AdMobAndroid.Reset();
		Prime31.ChartboostAndroid.Reset();
		Prime31.GoogleIAB.Reset();
		Prime31.PlayGameServices.Reset();
		AndroidStoreFacade.Reset();

		// The main camera is the "Camera" that follows the player (PlayerHandler.cs:414) and that
		// Camera-UI copies; the menus' buttons sit one unit in front of it.
		GameObject main = Child("Camera", null, 0, "MainCamera");
		main.AddComponent<Camera>();
		main.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
		main.AddComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();
		main.AddComponent<UnityStandardAssets.ImageEffects.SunShafts>();
		new GameObject("StreetPlane").layer = StageHandler.STREET_PLANE;
		audio = new GameObject("AudioManager").AddComponent<AudioManager>();

		GameObject stageRoot = new GameObject("Stage");
		Child("Camera-UI", stageRoot.transform, 0, "Untagged").AddComponent<Camera>().enabled = false;
		GameObject stageObject = Child("StageHandler", stageRoot.transform, 0, "Untagged");
		stageObject.SetActive(false);
		stage = stageObject.AddComponent<StageHandler>();
		// The controllers sit on the stage's own object: ClearFinal destroys its children.
		stage.levelConfigScript = stageObject.AddComponent<LevelsConfigurator>();
		stage.generatorScript = stageObject.AddComponent<ElementsGenerator>();
		stage.scoreScript = stageObject.AddComponent<ScoreHandler>();
		stage.playerPrefab = Player();
		stage.block01APrefab = Block(StageHandler.STAGE_BLOCK_01A, 3, StageHandler.DEFAULT_BLOCK_LENGTH);
		stage.block01BPrefab = Block(StageHandler.STAGE_BLOCK_01B, 8, StageHandler.DEFAULT_BLOCK_LENGTH);
		stage.block02Prefab = Block(StageHandler.STAGE_BLOCK_02, 3, StageHandler.DEFAULT_BLOCK_LENGTH);
		stage.block03APrefab = Block(StageHandler.STAGE_BLOCK_03A, 3, StageHandler.DEFAULT_BLOCK_LENGTH);
		stage.block03BPrefab = Block(StageHandler.STAGE_BLOCK_03B, 8, StageHandler.DEFAULT_BLOCK_LENGTH);
		stage.block02EnterAPrefab = Passage(StageHandler.STAGE_BLOCK_02_ENTER);
		stage.block02EnterBPrefab = Passage(StageHandler.STAGE_BLOCK_02_ENTER);
		stage.block02ExitAPrefab = Passage(StageHandler.STAGE_BLOCK_02_EXIT);
		stage.block02ExitBPrefab = Passage(StageHandler.STAGE_BLOCK_02_EXIT);
		Elements(stage.generatorScript);
		stage.enabled = false;
		// What the stage refers to (its start text, lights, skies) lives beside it, not under it:
		// ClearFinal destroys the stage object's children at the end of every run.
		foreach (Component c in stage.GetComponentsInChildren(typeof(MonoBehaviour), true)) Host.Fill(c);
		foreach (Transform t in stageObject.transform.GetComponentsInChildren(typeof(Transform), true))
			if (t.parent == stageObject.transform) t.parent = stageRoot.transform;

		GameObject loopObject = Child("LoopHandler", main.transform, 0, "Untagged");
		loopObject.transform.localPosition = new Vector3(0, 0, 1);
		loopObject.SetActive(false);
		loop = loopObject.AddComponent<LoopHandler>();
		loop.stageScript = stage;
		Missions(loop);
		// Every screen's art starts hidden; ActivateUI shows what each screen needs.
		Host.Fill(loop);
		loop.howToManagerScript.howToTransformList = new Transform[LoopHandler.HOW_TO_COUNT];
		loop.howToManagerScript.bgRendererList = new MeshRenderer[LoopHandler.HOW_TO_COUNT];
		foreach (Renderer r in loop.GetComponentsInChildren(typeof(Renderer), true)) if (r.transform.parent == loopObject.transform) r.gameObject.SetActive(false);
		foreach (TextMesh t in loop.GetComponentsInChildren(typeof(TextMesh), true)) if (t.transform.parent == loopObject.transform) t.gameObject.SetActive(false);
		loopObject.SetActive(true);
		// Each fading text moves its own text, of the kind the scene sets: the screen titles
		// (pause, game over, missions: their screens take Resume, Retry, Menu and Continue once
		// the title has settled, in LoopHandler.Update) and the ammo count stay shown once faded
		// in; the notices fade out again after a while.
		foreach (SimpleTextHandler t in loop.GetComponentsInChildren(typeof(SimpleTextHandler), true))
		{
			bool notice = t.name != "textPause" && t.name != "textGameOver" && t.name != "textMissions" && t.name != "textShootLeft";
			t.type = notice ? SimpleTextHandler.TYPE_04 : SimpleTextHandler.TYPE_03;
			t.waitTTL = 1.5f;
			t.textTransform = t.transform;
		}
		stageObject.SetActive(true);
		return loop;
	}

	// The mission targets a scene holds (LoopHandler.cs: "A size or values saved in the scene
	// replace these initializers").
	static void Missions(LoopHandler l)
	{
		l.killSkeletonsTypeMissions = new int[] { 10, 25, 50, 100 };
		l.killDevilsTypeMissions = new int[] { 5, 15, 30, 60 };
		l.killCyclopsTypeMissions = new int[] { 3, 10, 20, 40 };
		l.killDevilBossTypeMissions = new int[] { 1, 2, 3 };
		l.killDragonBossTypeMissions = new int[] { 1, 2, 3 };
		l.runForMilesTypeMissions = new int[] { 250, 500, 750, 1000, 1250, 1500, 2000, 2500, 3000, 3500, 4000, 5000 };
		l.killInDragonModeTypeMissions = new int[] { 5, 10, 20, 30, 50 };
		l.blastWithFireballsTypeMissions = new int[] { 5, 10, 20, 30, 50 };
	}

	static GameObject Child(string name, Transform parent, int layer, string tag)
	{
		GameObject g = new GameObject(name);
		g.layer = layer;
		g.tag = tag;
		g.transform.parent = parent;
		g.transform.localPosition = Vector3.zero;
		return g;
	}

	// A prefab is built switched off, so nothing in it wakes, then made an asset.
	static GameObject Prefab(string name, int layer, string tag)
	{
		GameObject g = Child(name, null, layer, tag);
		g.SetActive(false);
		return g;
	}

	static Transform Asset(GameObject g)
	{
		Host.MakeAsset(g);
		g.SetActive(true);
		return g.transform;
	}

	static BoxCollider Box(GameObject g, Vector3 size, Vector3 center)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		box.isTrigger = true;
		return box;
	}

	static Rigidbody Body(GameObject g)
	{
		Rigidbody body = g.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		return body;
	}

	// The hero faces -z, with the gen point ahead of it (StageHandler.cs:367).
	static Transform Player()
	{
		GameObject p = Prefab("Player", StageHandler.PLAYER, "Untagged");
		p.transform.eulerAngles = new Vector3(0, 180, 0);
		Body(p);
		PlayerHandler player = p.AddComponent<PlayerHandler>();
		player.playerBoxCollider = Box(p, new Vector3(1, 2, 1), new Vector3(0, 1, 0));
		Child("GenPoint", p.transform, StageHandler.GEN_POINT, StageHandler.GEN_OBJECT).transform.localPosition = new Vector3(0, 0, 60);
		// The magnet's ring, shown while the magnet is on, is the field that draws the coins in; its
		// own body keeps what it touches from reaching the hero's OnTriggerEnter.
		player.magnetGO1 = Child("MagnetRing", p.transform, StageHandler.MAGNET_FIELD, "Untagged");
		Body(player.magnetGO1);
		Box(player.magnetGO1, new Vector3(20, 4, 20), new Vector3(0, 1, 0));
		player.magnetGO1.SetActive(false);
		// In dragon mode the hero's own box is off (PlayerHandler.cs:1209) and the dragon's box
		// takes its place, with no body of its own, so what it touches reaches the hero. He flies 1
		// to 4.5 above the road: at the lowest the box reaches down to the road, at the highest it
		// clears the enemies and obstacles standing on it.
		player.dragonGO = Child("Dragon", p.transform, StageHandler.PLAYER, "Untagged");
		player.dragonGO.AddComponent<Animation>();
		Box(player.dragonGO, new Vector3(2, 2.5f, 3), new Vector3(0, 0.25f, 0));
		player.dragonGO.SetActive(false);
		// The shield shown after a revival and when the dragon ends; its own body keeps what it
		// touches (and kills) from reaching the hero.
		player.invincibilityGO = Child("Shield", p.transform, StageHandler.INVINCIBILITY_FIELD, "Untagged");
		player.invincibilityGO.AddComponent<MeshRenderer>();
		Body(player.invincibilityGO);
		Box(player.invincibilityGO, new Vector3(2, 2.5f, 2), new Vector3(0, 1, 0));
		player.invincibilityGO.SetActive(false);
		player.spearShootPrefab = Shot(StageHandler.WPN_SPEAR, false, -1);
		player.daggerShootPrefab = Shot(StageHandler.WPN_DAGGER, false, -1);
		player.holyWaterShootPrefab = Shot(StageHandler.WPN_HOLY_WATER, false, -1);
		player.dragonShootPrefab = Shot(StageHandler.WPN_FIREBALL, false, -1);
		player.swordShootPrefab = Shot(StageHandler.WPN_SWORD, false, SeekerHandler.TYPE_SWORD);
		player.arrowsShootPrefab = Shot(StageHandler.WPN_ARROWS, true, SeekerHandler.TYPE_ARROWS);
		player.fireballShootPrefab = Shot(StageHandler.WPN_FIREBALL, true, SeekerHandler.TYPE_SUPER_FIREBALL);
		return Asset(p);
	}

	// A shot is a trigger on the PLAYER_SHOOT layer (the super fireball's is EXPLOSION); arrows
	// and fireballs hang under a root, and a seeking shot carries its seeker's sphere.
	static Transform Shot(string tag, bool underRoot, int seekerType)
	{
		GameObject root = Prefab(tag, StageHandler.PLAYER_SHOOT, tag);
		GameObject shot = underRoot ? Child(tag, root.transform, StageHandler.PLAYER_SHOOT, tag) : root;
		if (seekerType == SeekerHandler.TYPE_SUPER_FIREBALL) shot.layer = StageHandler.EXPLOSION;
		Box(shot, new Vector3(1, 1, 3), Vector3.zero);
		ShootHandler shootScript = shot.AddComponent<ShootHandler>();
		if (seekerType >= 0)
		{
			GameObject seeker = Child("Seeker", shot.transform, StageHandler.SEEKER, "Untagged");
			SeekerHandler seekerScript = seeker.AddComponent<SeekerHandler>();
			seekerScript.type = seekerType;
			seekerScript.shootScript = shootScript;
			seekerScript.sphereCollider = seeker.AddComponent<SphereCollider>();
			seekerScript.sphereCollider.isTrigger = true;
		}
		return Asset(root);
	}

	// A track block: its floor's renderer, and pits whose renderers cover holes that kill
	// (ENEMY_03 triggers, two a pit, four for the first pit of each group of a B block).
	static Transform Block(int type, int pits, float length)
	{
		// The floor is basic scenery, which the distance check never hides (BlockHandler.cs:99).
		GameObject b = Prefab("Block" + type, 0, StageHandler.ENV_BASIC);
		BlockHandler block = b.AddComponent<BlockHandler>();
		block.blockType = type;
		b.AddComponent<MeshRenderer>().enabled = true;
		Host.SetArtSize(b, new Vector3(PlayerHandler.LANE_HALF_WIDTH * 6, 0.2f, length));
		block.pitsRendererList = new MeshRenderer[pits];
		for (int i = 0; i < pits; i++)
		{
			GameObject pit = Child("Pit" + i, b.transform, 0, "Untagged");
			pit.transform.localPosition = new Vector3(0, 0, length * ((i % 4) + 1) / 5 - length / 2);
			block.pitsRendererList[i] = pit.AddComponent<MeshRenderer>();
			int holes = pits == 8 && i % 4 == 0 ? 4 : 2;
			for (int h = 0; h < holes; h++)
			{
				GameObject hole = Child("Hole" + h, pit.transform, StageHandler.ENEMY_03, StageHandler.WATER);
				hole.transform.localPosition = StageHandler.LANE_LEFT_POS * (h % 2 == 0 ? 1 : -1) * (h < 2 ? 1 : 0);
				Box(hole, new Vector3(3, 0.4f, 4), Vector3.zero);
			}
		}
		return Asset(b);
	}

	// A passage into or out of the cave: generation stops at its start and starts again at its
	// end (a new level), and its middle marks the end of the zone.
	static Transform Passage(int type)
	{
		GameObject b = Prefab("Passage" + type, 0, StageHandler.ENV_BASIC);
		BlockHandler block = b.AddComponent<BlockHandler>();
		block.blockType = type;
		b.AddComponent<MeshRenderer>();
		float length = StageHandler.PASSAGE_BLOCK_LENGTH;
		Host.SetArtSize(b, new Vector3(PlayerHandler.LANE_HALF_WIDTH * 6, 0.2f, length));
		// Running toward -z, an exit is placed unturned and an entrance turned half round
		// (StageHandler.SetEndBlockPos), so the entrance holds its triggers the other way round.
		float start = type == StageHandler.STAGE_BLOCK_02_ENTER ? length / 2 : -length / 2;
		Box(Child("StopGen", b.transform, StageHandler.STOP_GEN, "Untagged"), new Vector3(20, 6, 1), new Vector3(0, 0, -start));
		Box(Child("EndOfEnv", b.transform, StageHandler.END_OF_ENV, "Untagged"), new Vector3(20, 6, 1), Vector3.zero);
		Box(Child("StartGen", b.transform, StageHandler.START_GEN, "Untagged"), new Vector3(20, 6, 1), new Vector3(0, 0, start));
		return Asset(b);
	}

	// The generator's prefabs: obstacles (ElementHandler, ENEMY_02), enemies (EnemyHandler,
	// ENEMY_01, tagged monster) and bonuses, by the layers and tags the code reads.
	static void Elements(ElementsGenerator gen)
	{
		gen.treePrefab = Obstacle(0, 2.5f, "Untagged");
		gen.wallPrefab = Obstacle(1, 2.5f, "Untagged");
		gen.wallFullPrefab = Obstacle(2, 10, "Untagged");
		gen.rockSmallPrefab = Obstacle(3, 2.5f, StageHandler.OBSTACLE_SMALL);
		gen.handcartPrefab = Obstacle(4, 2.5f, "Untagged");
		gen.barrelPrefab = Obstacle(5, 2.5f, "Untagged");
		gen.totemPrefab = Obstacle(6, 2.5f, "Untagged");
		gen.ignisFatusPrefab = Obstacle(7, 2.5f, "Untagged");
		gen.skeleton01Prefab = Enemy(EnemyHandler.SKELETON_01, 0);
		gen.skeleton02Prefab = Enemy(EnemyHandler.SKELETON_02, 0);
		gen.skeleton03Prefab = Enemy(EnemyHandler.SKELETON_03, 0);
		gen.devil01Prefab = Enemy(EnemyHandler.DEVIL_01, 1);
		gen.devil02Prefab = Enemy(EnemyHandler.DEVIL_02, 1);
		gen.cyclops01Prefab = Enemy(EnemyHandler.CYCLOPS_01, 0);
		gen.cyclops02Prefab = Enemy(EnemyHandler.CYCLOPS_02, 0);
		gen.cyclops03Prefab = Enemy(EnemyHandler.CYCLOPS_03, 0);
		gen.zombieDragon01Prefab = Enemy(EnemyHandler.ZOMBIE_DRAGON_01, 0);
		gen.devil03BossPrefab = Enemy(EnemyHandler.DEVIL_03_BOSS, 2);
		gen.zombieDragon02BossPrefab = Enemy(EnemyHandler.ZOMBIE_DRAGON_02_BOSS, 2);
		gen.coinPrefab = Bonus(StageHandler.BONUS_COIN, StageHandler.COIN_01);
		gen.starPrefab = Bonus(StageHandler.BONUS_STAR, "Untagged");
		gen.magnetPrefab = Bonus(StageHandler.BONUS_MAGNET, "Untagged");
		gen.wpnSpearPrefab = Bonus(StageHandler.BONUS_WEAPON, StageHandler.WPN_SPEAR);
		gen.wpnDaggerPrefab = Bonus(StageHandler.BONUS_WEAPON, StageHandler.WPN_DAGGER);
		gen.wpnArrowsPrefab = Bonus(StageHandler.BONUS_WEAPON, StageHandler.WPN_ARROWS);
		gen.wpnHolyWaterPrefab = Bonus(StageHandler.BONUS_WEAPON, StageHandler.WPN_HOLY_WATER);
		gen.wpnSwordPrefab = Bonus(StageHandler.BONUS_WEAPON, StageHandler.WPN_SWORD);
	}

	// An obstacle stands on the road; its AVOID_GEN box keeps the next one off its spot (the
	// generator's sphere cast, ElementsGenerator.cs:299).
	static Transform Obstacle(int type, float width, string tag)
	{
		GameObject o = Prefab("Obstacle" + type, StageHandler.ENEMY_02, tag);
		o.AddComponent<MeshRenderer>();
		Body(o);
		Box(o, new Vector3(width, tag == StageHandler.OBSTACLE_SMALL ? 0.6f : 2.5f, 1.5f), new Vector3(0, 1, 0));
		ElementHandler element = o.AddComponent<ElementHandler>();
		element.type = type;
		// Its own body keeps a touch of it from reaching the obstacle as a touch of the obstacle.
		GameObject avoid = Child("AvoidGen", o.transform, StageHandler.AVOID_GEN, "Untagged");
		Body(avoid);
		element.avoidGenCollider = Box(avoid, new Vector3(width, 3, 6), new Vector3(0, 1.5f, 0));
		return Asset(o);
	}

	// An enemy; flying ones hang one level under their root, bosses two (EnemyHandler.cs:300-320).
	// The devils fly 3.5 +/- 0.5 above the road (EnemyHandler.cs:747-756): their box reaches from
	// their body down to the road, where the hero runs and his shots fly.
	static Transform Enemy(int type, int depth)
	{
		GameObject root = Prefab("Enemy" + type, StageHandler.ENEMY_01, StageHandler.MONSTER);
		GameObject e = root;
		for (int i = 0; i < depth; i++) e = Child("Rig" + i, e.transform, StageHandler.ENEMY_01, StageHandler.MONSTER);
		e.AddComponent<MeshRenderer>();
		e.AddComponent<Animation>();
		e.AddComponent<AudioSource>();
		Body(e);
		if (depth == 1) Box(e, new Vector3(2, 6.5f, 1.5f), new Vector3(0, -0.75f, 0));
		else Box(e, new Vector3(2, 2.5f, 1.5f), new Vector3(0, 1.25f, 0));
		EnemyHandler enemy = e.AddComponent<EnemyHandler>();
		enemy.type = type;
		// The walk, run and cyclops' throw play at the clips' own speed (0 would hold them still).
		enemy.basicAnimationSpeed = 1;
		enemy.fireballShootPrefab = EnemyShot();
		enemy.rockShootPrefab = EnemyShot();
		return Asset(root);
	}

	static Transform EnemyShot()
	{
		GameObject s = Prefab("EnemyShot", StageHandler.ENEMY_02, "Untagged");
		Box(s, new Vector3(1, 1, 1), Vector3.zero);
		s.AddComponent<EnemyShootHandler>();
		return Asset(s);
	}

	static Transform Bonus(int layer, string tag)
	{
		GameObject b = Prefab("Bonus" + layer, layer, tag);
		b.AddComponent<MeshRenderer>();
		Box(b, new Vector3(1.5f, 1.5f, 1.5f), new Vector3(0, 1, 0));
		return Asset(b);
	}
}
