// Play: a run, its controls, kills and pick-ups, the power-up offers, the
// how-to panels, pause, game over and missions, played with touches on the HUD's buttons; then the
// rules they rest on (levels, death by an enemy or a pit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
	const float Left = 3.2f, Right = -3.2f;

	static Transform Hero { get { return StageHandler.playerObjectTransform; } }

	static List<T> Live<T>() where T : Component
	{
		return Scene.stage.GetComponentsInChildren(typeof(T), false).Cast<T>().ToList();
	}

	static void Until(Game game, Func<bool> done, float seconds, string what)
	{
		for (int i = 0; i < seconds / Host.FrameTime && !done(); i++) game.Frames(1);
		Assert.True(done(), what);
	}

	// A beginner run with the how-to panels off, once the stage has started (the life-up offer
	// that opens it lasts 6 s unless tapped).
	static Game Play(params string[] prefs)
	{
		Game game = new Game(new[] { "howToOn=0" }.Concat(prefs).ToArray());
		game.StartRun();
		Until(game, () => StageHandler.stageState == StageHandler.UPDATING, 8, "the stage starts");
		return game;
	}

	// The move buttons shift the hero half a lane a tap (PlayerHandler.cs:840-876).
	static void ToLane(Game game, float x)
	{
		for (int i = 0; i < 4 && Mathf.Abs(Hero.position.x - x) > 0.1f; i++)
		{
			game.Tap(x > Hero.position.x ? "ActionMoveLeft" : "ActionMoveRight");
			game.Run(0.3f);
		}
		Assert.Equal(x, Hero.position.x, 2);
	}

	// An enemy the generator pooled (the first free of the types given), set on the road ahead.
	static EnemyHandler Ambush(float x, float ahead, params int[] types)
	{
		EnemyHandler enemy = Scene.stage.GetComponentsInChildren(typeof(EnemyHandler), true).Cast<EnemyHandler>().Where(e => e.isFree && types.Contains(e.type)).OrderBy(e => Array.IndexOf(types, e.type)).First();
		enemy.InitElement(new Vector3(x, 0, Hero.position.z - ahead));
		return enemy;
	}

	// A pooled bonus (coin or star) laid in the hero's lane ahead.
	static Transform Drop(int layer, float ahead)
	{
		Transform bonus = Scene.stage.GetComponentsInChildren(typeof(Transform), true).Cast<Transform>().Where(t => t.gameObject.layer == layer).OrderBy(t => t.gameObject.activeSelf).First();
		bonus.position = new Vector3(Hero.position.x, 0, Hero.position.z - ahead);
		bonus.gameObject.SetActive(true);
		return bonus;
	}

	static void UntilShieldFades(Game game, float seconds)
	{
		PlayerHandler hero = (PlayerHandler)Hero.GetComponent(typeof(PlayerHandler));
		Until(game, () => !hero.invincibilityGO.activeSelf, seconds, "the shield fades");
	}

	// Once the hero's shield is down, a pooled enemy runs him down.
	static void DieByAmbush(Game game)
	{
		UntilShieldFades(game, 4);
		Ambush(Hero.position.x, 25, EnemyHandler.SKELETON_01, EnemyHandler.CYCLOPS_01);
		Until(game, () => PlayerHandler.state == PlayerHandler.DEAD, 5, "the skeleton runs the hero down");
	}

	static string Saved(Game game, string key)
	{
		return File.ReadAllLines(game.prefsFile).FirstOrDefault(l => l.StartsWith(key + "="));
	}

	// Shoots what stands in the hero's lane ahead and jumps the pits in it, as a player does.
	static void Guard(Game game)
	{
		bool threat = Live<EnemyHandler>().Any(e => e.state == EnemyHandler.LIVE && e.type != EnemyHandler.DEVIL_03_BOSS && e.type != EnemyHandler.ZOMBIE_DRAGON_02_BOSS && Ahead(e.transform, 35))
			|| Live<ElementHandler>().Any(o => !o.isFree && Ahead(o.transform, 35));
		bool pit = Scene.stage.GetComponentsInChildren(typeof(BoxCollider), false).Any(c => ((Collider)c).enabled && c.gameObject.layer == StageHandler.ENEMY_03 && Ahead(c.transform, 5) && Hero.position.z - c.transform.position.z > 3);
		if (pit) game.Tap("ActionJump");
		else if (threat) game.Tap("ActionShoot");
		else game.Frames(1);
	}

	static bool Ahead(Transform t, float within)
	{
		float d = Hero.position.z - t.position.z;
		return Mathf.Abs(t.position.x - Hero.position.x) < 2.2f && d > 0 && d < within;
	}

	[Fact]
	public void ARunCountsDistanceAndScore_LevelsRiseWithTheirElements_TheBossComes()
	{
		using (Game game = new Game("howToOn=0"))
		{
			game.StartRun();
			// The stage is laid out ahead of the hero, who runs toward -z at 15 units a second.
			Assert.True(Live<BlockHandler>().Count(b => b.transform.position.z < Hero.position.z) >= 3);
			float z = Hero.position.z;
			game.Run(1);
			Assert.InRange(z - Hero.position.z, 14, 16);
			Until(game, () => StageHandler.stageState == StageHandler.UPDATING, 8, "the stage starts");
			Assert.Equal(1, StageHandler.currentLevel);
			// Level 1 places barrels and first skeletons only (LevelsConfigurator.cs:200-278).
			Until(game, () => Live<EnemyHandler>().Any() && Live<ElementHandler>().Any(), 5, "level 1 places an enemy and an obstacle");
			Assert.All(Live<EnemyHandler>(), e => Assert.Equal(EnemyHandler.SKELETON_01, e.type));
			Assert.All(Live<ElementHandler>(), o => Assert.Equal(ElementHandler.TYPE_BARREL, o.type));

			// Score: a point for each 2.5 units run, 5 a skeleton, 250 a zone ended.
			int steps = 0, zones = 0, start = ScoreHandler.currentScore, firstDist = -1, env = StageHandler.actualEnv;
			float firstZ = 0;
			bool levelPlaced = false;
			for (int i = 0; i < 60 / Host.FrameTime && !StageHandler.envBossMode && PlayerHandler.state == PlayerHandler.LIVE; i++)
			{
				int dist = StageHandler.distTraveled;
				Guard(game);
				// The HUD shows the distance of this frame or the one before (by update order).
				Assert.Contains(Scene.loop.textPlayScore.text, new[] { dist + "m", StageHandler.distTraveled + "m" });
				if (StageHandler.distTraveled != dist) steps++;
				if (firstDist < 0 && StageHandler.distTraveled > 0) { firstDist = StageHandler.distTraveled; firstZ = Hero.position.z; }
				if (StageHandler.actualEnv != env) { zones++; env = StageHandler.actualEnv; }
				if (StageHandler.currentLevel == 2 && Live<EnemyHandler>().Any()) levelPlaced = true;
			}
			Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
			Assert.Equal(1, zones);
			Assert.Equal(start + steps + 250 * zones + EnemyHandler.SKELETON_01_SCORE * ScoreHandler.skeletonsKilledCount, ScoreHandler.currentScore);
			// The jungle ended into the cave: level 2, whose elements the generator placed there.
			Assert.Equal(2, StageHandler.currentLevel);
			Assert.True(levelPlaced, "level 2 places enemies");
			// Leaving the cave brings the devil boss, ahead of the hero.
			Until(game, () => Live<EnemyHandler>().Any(e => e.type == EnemyHandler.DEVIL_03_BOSS), 2, "the boss comes");
			Assert.True(Live<EnemyHandler>().First(e => e.type == EnemyHandler.DEVIL_03_BOSS).transform.position.z < Hero.position.z);
			// The HUD's metres are the units run (one unit a metre, as the missions' "Run for 250m").
			Assert.InRange(StageHandler.distTraveled - firstDist, firstZ - Hero.position.z - 3, firstZ - Hero.position.z + 3);
		}
	}

	[Fact]
	public void ObstaclesAndEnemiesKeepComingThroughALevel_NoMoreAtOnceThanItsCounts()
	{
		using (Game game = Play())
		{
			// Level 1 places a barrel and a skeleton every 25 units, at most one and two out ahead;
			// its 20 s run 300 units.
			List<Component> ahead = new List<Component>();
			int placed = 0;
			for (int i = 0; i < 20 / Host.FrameTime; i++)
			{
				Guard(game);
				List<ElementHandler> obstacles = Live<ElementHandler>().Where(o => o.transform.position.z < Hero.position.z).ToList();
				List<EnemyHandler> enemies = Live<EnemyHandler>().Where(e => e.transform.position.z < Hero.position.z).ToList();
				Assert.InRange(obstacles.Count, 0, LevelsConfigurator.OBSTACLE_COUNT);
				Assert.InRange(enemies.Count, 0, LevelsConfigurator.ENEMY_COUNT);
				List<Component> now = obstacles.Cast<Component>().Concat(enemies).ToList();
				placed += now.Count(c => !ahead.Contains(c));
				ahead = now;
			}
			Assert.Equal(1, StageHandler.currentLevel);
			Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
			Assert.True(placed > LevelsConfigurator.OBSTACLE_COUNT + LevelsConfigurator.ENEMY_COUNT, placed + " placed");
		}
	}

	[Fact]
	public void MoveJumpAndShootButtonsDriveTheHero()
	{
		using (Game game = Play())
		{
			Transform camera = Camera.main.transform;
			// Half a lane a tap, to the edge and no further; the camera follows within its bounds.
			game.Tap("ActionMoveLeft");
			game.Run(0.4f);
			Assert.Equal(1.6f, Hero.position.x, 2);
			game.Tap("ActionMoveLeft");
			game.Tap("ActionMoveLeft");
			game.Run(0.4f);
			Assert.Equal(Left, Hero.position.x, 2);
			Assert.Equal(PlayerHandler.LANE_HALF_WIDTH_CAMERA, camera.position.x, 2);
			for (int i = 0; i < 5; i++) game.Tap("ActionMoveRight");
			game.Run(1.2f);
			Assert.Equal(Right, Hero.position.x, 2);
			ToLane(game, 0);

			// A jump rises to the jump height and lands; held, the button jumps again on landing.
			game.Tap("ActionJump");
			float top = 0;
			for (int i = 0; i < 30; i++) { game.Frames(1); top = Math.Max(top, Hero.position.y); }
			Assert.True(top > PlayerHandler.PLAYER_BASE_MAX_Y, "the hero jumps");
			Assert.Equal(0, Hero.position.y, 3);
			int takeOffs = 0;
			bool up = false;
			Vector2 jump = Host.ScreenPoint(Program.Find("ActionJump"));
			for (int i = 0; i < 75; i++)
			{
				Host.SetInput(new[] { new UnityEngine.Touch { phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary, position = jump } }, new string[0]);
				Host.Step();
				if (!up && Hero.position.y > 0.1f) takeOffs++;
				up = Hero.position.y > 0.1f;
			}
			Host.SetInput(new UnityEngine.Touch[0], new string[0]);
			Assert.True(takeOffs >= 2, "a held jump jumps again");
			game.Run(1.5f);

			// A tap on Shoot fires one spear from the pool ahead of the hero; ammo and its HUD count down.
			Assert.Equal(30, PlayerHandler.currentSpearShoots);
			game.Tap("ActionShoot");
			game.Frames(1);
			List<ShootHandler> shots = Live<ShootHandler>();
			Assert.Single(shots);
			Assert.True(shots[0].CompareTag(StageHandler.WPN_SPEAR));
			Assert.Equal(29, PlayerHandler.currentSpearShoots);
			game.Frames(2);
			Assert.Equal("x029", Scene.loop.textShootLeft.text);
			float gap = Hero.position.z - shots[0].transform.position.z;
			game.Run(0.5f);
			Assert.InRange(Hero.position.z - shots[0].transform.position.z - gap, 9, 11);
			// Held, it fires every 0.35 s, reusing the pool's seven spears once they have flown.
			game.Tap("ActionShoot", 3);
			Assert.Equal(29 - 9, PlayerHandler.currentSpearShoots);
			Assert.InRange(Live<ShootHandler>().Count, 4, 7);
			Until(game, () => Live<ShootHandler>().Count == 0, 2, "spent spears go back to the pool");
		}
	}

	[Fact]
	public void ATiltRunSteersByThePhonesTilt()
	{
		using (Game game = new Game("howToOn=0"))
		{
			game.StartRun(controls: "Tilt");
			Until(game, () => StageHandler.stageState == StageHandler.UPDATING, 8, "the stage starts");
			Assert.False(game.Shows("ActionMoveLeft"));
			// Tilted 30 degrees to the right (half a g on x), the hero steers right at 7.5 units/s.
			Host.SetDevice(new Vector3(0.5f, 0, -0.87f), new string[0]);
			game.Run(0.2f);
			Assert.Equal(-1.5f, Hero.position.x, 1);
			// Tilted left, he steers back across the road to its edge.
			Host.SetDevice(new Vector3(-0.5f, 0, -0.87f), new string[0]);
			game.Run(0.8f);
			Assert.Equal(PlayerHandler.PLAYER_LATERAL_LIMIT, Hero.position.x, 2);
		}
	}

	[Fact]
	public void APadConnectedAtStartShootsWithFire1AndPausesWithPause()
	{
		using (Game game = new Game("howToOn=0"))
		{
			Host.SetDevice(new Vector3(0, 0, -1), new[] { "Gamepad" });
			game.ToStageSelect();
			// With a pad the run starts without asking Tilt or Touch, and shows no touch controls.
			game.Tap("RunBeginner");
			Assert.Null(game.Alert);
			game.RunTo(LoopHandler.PLAY_STATE);
			Until(game, () => StageHandler.stageState == StageHandler.UPDATING, 8, "the stage starts");
			Assert.False(game.Shows("ActionShoot"));
			Press(game, "Fire1");
			game.Frames(1);
			Assert.Equal(29, PlayerHandler.currentSpearShoots);
			Press(game, "Pause");
			game.RunTo(LoopHandler.PAUSE_STATE);
		}
	}

	// A pad button pressed for one frame.
	static void Press(Game game, string button)
	{
		Host.SetInput(new UnityEngine.Touch[0], new string[0], new[] { button }, new[] { button });
		game.Frames(1);
	}

	[Fact]
	public void ShotsThatHitCostHp_KillsAndScoreCount_ObstaclesBreak_PickUpsCount()
	{
		using (Game game = Play())
		{
			// The road is left to the test's own enemies, as past a STOP_GEN trigger.
			ElementsGenerator.generationEnabled = false;
			// A shot beside a skeleton misses: it flies its range and is spent, the skeleton lives.
			EnemyHandler skeleton = Ambush(3.5f, 40, EnemyHandler.SKELETON_01);
			game.Tap("ActionShoot");
			Until(game, () => Live<ShootHandler>().Count == 0, 2, "the spear flies its range");
			Assert.Equal(EnemyHandler.LIVE, skeleton.state);
			Assert.Equal(0, ScoreHandler.enemiesKilledCount);
			game.Run(1.5f);

			// A cyclops takes three spears: the first hit leaves it standing, the third kills it.
			EnemyHandler cyclops = Ambush(0, 45, EnemyHandler.CYCLOPS_01);
			game.Frames(2);
			game.Tap("ActionShoot");
			Until(game, () => Live<ShootHandler>().Count == 0, 2, "the spear hits");
			Assert.Equal(EnemyHandler.LIVE, cyclops.state);
			Assert.Equal(0, ScoreHandler.enemiesKilledCount);
			int score = ScoreHandler.currentScore, dist = StageHandler.distTraveled;
			game.Tap("ActionShoot", 0.4f);
			game.Tap("ActionShoot");
			Until(game, () => cyclops.isFree, 2, "the cyclops dies");
			Assert.Equal(1, ScoreHandler.enemiesKilledCount);
			Assert.Equal(1, ScoreHandler.cyclopsKilledCount);
			Assert.InRange(ScoreHandler.currentScore - score, 50, 50 + (StageHandler.distTraveled - dist) / 2.5f + 1);
			game.Frames(1);
			Assert.Equal("Kills x1", Scene.loop.textEnemyCount.text);
			Assert.Equal("+50pts", Scene.loop.textEnemyScore.text);

			// A barrel in the lane breaks under a spear and goes back to the pool.
			ElementHandler barrel = Scene.stage.GetComponentsInChildren(typeof(ElementHandler), true).Cast<ElementHandler>().First(o => o.isFree && o.type == ElementHandler.TYPE_BARREL);
			barrel.InitElement(new Vector3(0, 0, Hero.position.z - 40));
			Until(game, () => barrel.state == ElementHandler.LIVE, 1, "the barrel comes into view");
			game.Tap("ActionShoot");
			Until(game, () => barrel.isFree, 2, "the barrel breaks");

			// Coins and stars the hero runs through are counted, and leave the road.
			game.Run(1);
			int coins = ScoreHandler.coinsCollectedCount;
			Transform coin = Drop(StageHandler.BONUS_COIN, 15);
			Until(game, () => ScoreHandler.coinsCollectedCount == coins + 1, 2, "the coin is picked up");
			Assert.False(coin.gameObject.activeSelf);
			Drop(StageHandler.BONUS_STAR, 15);
			Until(game, () => ScoreHandler.starsPickedCount == 1, 2, "the star is picked up");
			Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
		}
	}

	[Fact]
	public void ABarrelsWeaponDropArmsThatWeapon_TheSpearReturnsWhenItRunsDry()
	{
		using (Game game = Play())
		{
			// The shop's pictures, which the HUD's weapon icon copies, are blank in the scene: each gets its own.
			foreach (MeshRenderer r in Scene.loop.eItemsRendererList) r.material.mainTexture = new Texture2D();
			Func<int, bool> icon = item => Scene.loop.eCurrentWpnRenderer.material.mainTexture == Scene.loop.eItemsRendererList[item].material.mainTexture;
			// The road is left to the test's own barrels, as past a STOP_GEN trigger.
			ElementsGenerator.generationEnabled = false;
			// This level's barrels drop holy water (the shop's item 10), five shots at level 1.
			LevelsConfigurator.RND_NONE_PROB = LevelsConfigurator.RND_COIN_PROB = LevelsConfigurator.RND_WPN_SPEAR_PROB = 0;
			LevelsConfigurator.RND_WPN_WATER_PROB = 100;
			Action pickWater = () =>
			{
				ElementHandler barrel = Scene.stage.GetComponentsInChildren(typeof(ElementHandler), true).Cast<ElementHandler>().First(o => o.isFree && o.type == ElementHandler.TYPE_BARREL);
				barrel.InitElement(new Vector3(Hero.position.x, 0, Hero.position.z - 40));
				Until(game, () => barrel.state == ElementHandler.LIVE, 1, "the barrel comes into view");
				game.Tap("ActionShoot");
				Until(game, () => PlayerHandler.holyWaterEnabled, 3, "the hero runs through the barrel's holy water");
				Assert.False(PlayerHandler.spearEnabled);
				game.Frames(2);
				Assert.Equal("x005", Scene.loop.textShootLeft.text);
				Assert.True(icon(9), "the HUD shows the holy water");
			};
			pickWater();
			int spears = PlayerHandler.currentSpearShoots;
			game.Tap("ActionShoot");
			game.Frames(1);
			Assert.Contains(Live<ShootHandler>(), shot => shot.CompareTag(StageHandler.WPN_HOLY_WATER));
			game.Frames(1);
			Assert.Equal("x004", Scene.loop.textShootLeft.text);
			// Run dry, it gives way to the spear; the next drop fills it again.
			game.Tap("ActionShoot", 2.5f);
			Assert.True(PlayerHandler.spearEnabled && !PlayerHandler.holyWaterEnabled, "the spear returns");
			Assert.True(PlayerHandler.currentSpearShoots < spears, "the spear fires");
			game.Frames(2);
			Assert.Equal("x0" + PlayerHandler.currentSpearShoots, Scene.loop.textShootLeft.text);
			Assert.True(icon(6), "the HUD shows the spear");
			pickWater();
		}
	}

	[Fact]
	public void AMagnetPickedUpDrawsInTheCoinsBesideTheRoad()
	{
		using (Game game = Play())
		{
			Transform magnet = Drop(StageHandler.BONUS_MAGNET, 15);
			Until(game, () => PlayerHandler.enableMagnet, 2, "the magnet is picked up");
			Assert.False(magnet.gameObject.activeSelf);
			int coins = ScoreHandler.coinsCollectedCount;
			Drop(StageHandler.BONUS_COIN, 20).position += Vector3.right * 8;
			Until(game, () => ScoreHandler.coinsCollectedCount == coins + 1, 2, "the magnet draws the coin in");
		}
	}

	[Fact]
	public void ADevilFlyingOverTheHerosLaneFallsToHisSpears()
	{
		using (Game game = Play())
		{
			EnemyHandler devil = Ambush(0, 40, EnemyHandler.DEVIL_01);
			game.Frames(2);
			game.Tap("ActionShoot");
			Until(game, () => devil.isFree, 2, "the devil dies");
			Assert.Equal(1, ScoreHandler.devilsKilledCount);
		}
	}

	[Fact]
	public void LifeUpIsOfferedSpentAndSaved_AndRevivesTheHeroOnce()
	{
		using (Game game = new Game("first_launch=1", "howToOn=0", "lifeCount=1"))
		{
			game.StartRun();
			Assert.True(game.Shows("LifeUpInGame"));
			Assert.Equal("x1", Scene.loop.textLifeUpCount.text);
			game.Tap("LifeUpInGame");
			game.Frames(1);
			Assert.False(game.Shows("LifeUpInGame"));
			Assert.True(PlayerHandler.enableLifeUp);
			Assert.Equal(0, LoopHandler.lifeCount);
			Until(game, () => StageHandler.stageState == StageHandler.UPDATING, 4, "the tap starts the stage");
			game.Run(3);
			// The golden armour takes one death: a new hero runs on, shielded for a moment.
			Transform first = Hero;
			DieByAmbush(game);
			Until(game, () => Hero != first && PlayerHandler.state == PlayerHandler.LIVE, 5, "the hero is revived");
			Assert.False(PlayerHandler.enableLifeUp);
			Assert.True(PlayerHandler.enableInvincibility);
			// The shield he wears for a while kills what it touches.
			int kills = ScoreHandler.enemiesKilledCount;
			EnemyHandler enemy = Ambush(Hero.position.x, 10, EnemyHandler.SKELETON_01, EnemyHandler.CYCLOPS_01);
			Until(game, () => enemy.state == EnemyHandler.DEAD, 1, "the shield kills the enemy");
			Assert.Equal(kills + 1, ScoreHandler.enemiesKilledCount);
			for (int i = 0; i < 4 / Host.FrameTime; i++) Guard(game);
			Assert.Equal(LoopHandler.PLAY_STATE, game.Screen);
			DieByAmbush(game);
			game.RunTo(LoopHandler.GAMEOVER_STATE);
			Assert.Equal("lifeCount=0", Saved(game, "lifeCount"));
			// With no life left, the next run offers none.
			game.Tap("Retry");
			game.RunTo(LoopHandler.PLAY_STATE);
			game.Run(2);
			Assert.False(game.Shows("LifeUpInGame"));
		}
	}

	[Fact]
	public void MegabombAndDragonModeAreOfferedSpentAndSaved()
	{
		// In advanced mode a level forces the dragon's offer at SPECIAL_MODE_PROB (70 at level 1).
		using (Game game = new Game("first_launch=1", "howToOn=0", "lifeCount=0", "megabombCount=1", "invincibilityDurationLevel=1",
			"missionsGlobalStatus-0=1", "missionsGlobalStatus-1=1", "missionsGlobalStatus-2=1", "missionsGlobalStatus-3=1", "missionsGlobalStatus-4=1"))
		{
			game.StartRun("RunAdvanced");
			Until(game, () => game.Shows("MegabombInGame"), 8, "the megabomb is offered at the run's start (LoopHandler.Update)");
			Assert.Equal("x1", Scene.loop.textMegabombCount.text);
			game.Tap("MegabombInGame");
			Assert.True(PlayerHandler.enableFireballs);
			Assert.Equal(0, LoopHandler.megabombCount);
			game.Run(0.5f);
			Assert.Contains(Live<ShootHandler>(), shot => shot.gameObject.layer == StageHandler.EXPLOSION);
			Until(game, () => !PlayerHandler.enableFireballs, 4, "the megabomb's five fireballs are fired");

			Until(game, () => game.Shows("InvincibilityInGame"), 4, "dragon mode is offered (LoopHandler.Update)");
			Assert.Equal("Lv.0", Scene.loop.textInvincibilityCount.text);
			game.Tap("InvincibilityInGame");
			Assert.True(PlayerHandler.enableDragon);
			game.Run(1);
			Assert.True(Hero.position.y > 0.9f, "the dragon flies");
			// Once the shield is down, the dragon runs down an enemy in its way, at 15 of its life,
			// and picks up a coin.
			UntilShieldFades(game, 2);
			float life = PlayerHandler.specialModeLife;
			EnemyHandler cyclops = Ambush(Hero.position.x, 3, EnemyHandler.CYCLOPS_02);
			Drop(StageHandler.BONUS_COIN, 12);
			Until(game, () => cyclops.state == EnemyHandler.DEAD && ScoreHandler.coinsCollectedCount == 1, 0.5f, "the dragon's touch kills and picks up");
			Assert.Equal(1, ScoreHandler.enemiesKilledInDragonModeCount);
			Assert.True(life - PlayerHandler.specialModeLife >= 15, "the crash costs the dragon");
			// A boss it runs into is defeated: it flees still live, and the stage's boss mode ends.
			StageHandler.envBossMode = true;
			EnemyHandler boss = Ambush(0, -47, EnemyHandler.ZOMBIE_DRAGON_02_BOSS);
			Until(game, () => boss.subState == EnemyHandler.RUN_AWAY, 0.5f, "the dragon defeats the boss");
			Assert.Equal(EnemyHandler.LIVE, boss.state);
			Assert.False(StageHandler.envBossMode);
			Assert.Equal(1, ScoreHandler.dragonBossKilledCount);
			Assert.False(game.Shows("ActionShoot"));
			Assert.Contains(Live<ShootHandler>(), shot => shot.CompareTag(StageHandler.WPN_FIREBALL));
			Until(game, () => !PlayerHandler.enableDragon, 8, "dragon mode wears off");
			game.Frames(2);
			Assert.True(game.Shows("ActionShoot"));
			DieByAmbush(game);
			game.RunTo(LoopHandler.GAMEOVER_STATE);
			Assert.Equal("megabombCount=0", Saved(game, "megabombCount"));
		}
	}

	[Fact]
	public void AMegabombSpentStaysSpentWhenTheRunIsLeftByPauseAndMenu()
	{
		using (Game game = new Game("first_launch=1", "howToOn=0", "lifeCount=0", "megabombCount=7"))
		{
			game.StartRun();
			Until(game, () => game.Shows("MegabombInGame"), 8, "the megabomb is offered");
			game.Tap("MegabombInGame");
			Until(game, () => StageHandler.stageState == StageHandler.UPDATING, 8, "the stage starts");
			game.Tap("Pause");
			game.RunTo(LoopHandler.PAUSE_STATE);
			game.Tap("Menu01");
			game.RunTo(LoopHandler.MAIN_STATE);
			using (Game again = game.Restart())
			{
				again.ToMainMenu();
				Assert.Equal(6, LoopHandler.megabombCount);
			}
		}
	}

	[Fact]
	public void FirstRunShowsTheTwelveHowToPanels_EachClosedWithResume()
	{
		using (Game game = new Game())
		{
			game.StartRun();
			for (int i = 0; i < LoopHandler.HOW_TO_COUNT; i++)
			{
				Until(game, () => game.Shows("Resume02"), 8, "how-to panel " + i);
				Assert.Equal(i, Scene.loop.howToManagerScript.currentHowToID);
				Assert.True(Scene.loop.howToManagerScript.howToTransformList[i].gameObject.activeSelf);
				Assert.False(game.Shows("ActionJump"));
				float z = Hero.position.z;
				game.Run(0.5f);
				Assert.Equal(z, Hero.position.z);
				game.Tap("Resume02");
				game.Run(0.5f);
				Assert.False(Scene.loop.howToManagerScript.howToTransformList[i].gameObject.activeSelf);
			}
			Assert.False(game.Shows("Resume02"));
			Assert.True(game.Shows("ActionJump") && game.Shows("Pause"));
			float before = Hero.position.z;
			game.Run(1);
			Assert.True(Hero.position.z < before - 10, "the run goes on");
			// Seen once, they stay off: the next start runs with none.
			using (Game again = game.Restart())
			{
				again.StartRun();
				again.Run(8);
				Assert.False(again.Shows("Resume02"));
				Assert.Equal(0, LoopHandler.enableHowToPlay);
			}
		}
	}

	[Fact]
	public void PauseByButtonBackKeyOrSuspend_ResumeReturnsToPlay_MenuToMain()
	{
		using (Game game = Play())
		{
			Action[] pauses = { () => game.Tap("Pause"), () => game.Key("escape"), () => Host.Pause(true) };
			for (int i = 0; i < pauses.Length; i++)
			{
				pauses[i]();
				game.RunTo(LoopHandler.PAUSE_STATE);
				Assert.True(LoopHandler.gameInPause);
				float z = Hero.position.z;
				game.Run(1);
				Assert.Equal(z, Hero.position.z);
				Assert.True(game.Shows("Resume01") && game.Shows("Menu01"));
				if (i == pauses.Length - 1) break;
				game.Tap("Resume01");
				// Back in play, the label shows the distance at once, not the score.
				Until(game, () => game.Screen == LoopHandler.PLAY_STATE && LoopHandler.loopSubState != LoopHandler.ENTER_STATE, 2, "play resumes");
				Assert.Equal(StageHandler.distTraveled + "m", Scene.loop.textPlayScore.text);
				game.RunTo(LoopHandler.PLAY_STATE);
				Assert.False(LoopHandler.gameInPause);
				game.Run(0.5f);
				Assert.True(Hero.position.z < z - 5, "the run goes on");
			}
			game.Tap("Menu01");
			game.RunTo(LoopHandler.MAIN_STATE);
			Assert.True(Hero == null, "the run's hero is gone");
			Assert.Empty(Live<BlockHandler>());
		}
	}

	[Fact]
	public void GameOverShowsTheRunsStats_SavesCoins_PostsTheScoreWhenSignedIn_RetryShopMenu()
	{
		using (Game game = Play())
		{
			game.Run(3);
			Drop(StageHandler.BONUS_COIN, 15);
			Until(game, () => ScoreHandler.coinsCollectedCount == 1, 2, "a coin is picked up");
			Drop(StageHandler.BONUS_STAR, 15);
			Until(game, () => ScoreHandler.starsPickedCount == 1, 2, "a star is picked up");
			DieByAmbush(game);
			game.RunTo(LoopHandler.GAMEOVER_STATE);
			Assert.Equal("Distance : " + StageHandler.distTraveled + "m", Scene.loop.textStatBonusPlaytime.text);
			Assert.Equal("Enemies Killed : " + ScoreHandler.enemiesKilledCount, Scene.loop.textStatEnemiesKilled.text);
			Assert.Equal(": 1 x 50 coins", Scene.loop.textStatStarsPicked.text);
			Assert.Equal(": +1 coins", Scene.loop.textStatCoinsCollected.text);
			Assert.Equal("Total Score : " + ScoreHandler.currentScore + " pts", Scene.loop.textStatTotalScore.text);
			Assert.True(ScoreHandler.currentScore > 0);
			// A star pays 50 coins.
			Assert.Equal("availableCoins=51", Saved(game, "availableCoins"));
			// Signed out, the score goes nowhere.
			Assert.Empty(Prime31.PlayGameServices.bestScoresByLeaderboard);

			// Retry starts a new run from nothing.
			game.Tap("Retry");
			game.RunTo(LoopHandler.PLAY_STATE);
			Assert.Equal(0, ScoreHandler.currentScore);
			Assert.Equal(0, StageHandler.distTraveled);
			Until(game, () => StageHandler.stageState == StageHandler.UPDATING, 8, "the new run starts");
			// Its first elements come a gap into it: the run through the start offer is no gap.
			game.Frames(1);
			Assert.Equal(0, Live<EnemyHandler>().Count + Live<ElementHandler>().Count);
			DieByAmbush(game);
			game.RunTo(LoopHandler.GAMEOVER_STATE);
			// Shop and back, then Menu.
			game.Tap("Shop02");
			game.RunTo(LoopHandler.SHOP_ITEMS_STATE);
			game.Tap("Back03");
			game.RunTo(LoopHandler.GAMEOVER_STATE);
			game.Tap("Menu02");
			game.RunTo(LoopHandler.MAIN_STATE);
			Assert.True(Hero == null, "the run's hero is gone");

			// Signed in, the run's score is posted to the beginner leaderboard.
			game.Tap("SocialGaming");
			game.Run(1);
			Assert.True(Prime31.PlayGameServices.isSignedIn());
			game.StartRun();
			Until(game, () => StageHandler.stageState == StageHandler.UPDATING, 8, "the run starts");
			game.Run(2);
			DieByAmbush(game);
			game.RunTo(LoopHandler.GAMEOVER_STATE);
			game.Run(1);
			Assert.Equal(ScoreHandler.currentScore, Prime31.PlayGameServices.bestScoresByLeaderboard["CgkIhfTloPAIEAIQAQ"]);
		}
	}

	[Fact]
	public void AMissionMetShowsTheMissionsScreen_NotMetGoesToGameOver_AchievementsUnlock()
	{
		using (Game game = new Game("howToOn=0", "missionsGlobalStatus-0=1"))
		{
			game.ToMainMenu();
			game.Tap("SocialGaming");
			game.Run(1);
			game.StartRun();
			Until(game, () => StageHandler.stageState == StageHandler.UPDATING, 8, "the run starts");
			game.Run(1);
			Assert.Equal("m02: Run for 250m!", Scene.loop.textCurrentMission.text);
			// The mission done before unlocks its achievement (SocialGaming.cs:662).
			Assert.Contains("CgkIhfTloPAIEAIQAw", Prime31.PlayGameServices.unlockedAchievements);
			// Short of 250 m: game over, the mission still open.
			DieByAmbush(game);
			game.RunTo(LoopHandler.GAMEOVER_STATE);
			Assert.True(StageHandler.distTraveled < 250);
			Assert.Equal(0, LoopHandler.missionsGlobalStatus[1]);

			game.Tap("Retry");
			game.RunTo(LoopHandler.PLAY_STATE);
			Until(game, () => StageHandler.stageState == StageHandler.UPDATING, 8, "the run starts");
			for (int i = 0; i < 40 / Host.FrameTime && StageHandler.distTraveled < 250; i++) Guard(game);
			Assert.True(PlayerHandler.LIVE == PlayerHandler.state, "alive at 250 m, not killed by " + PlayerHandler.causeOfDeath);
			DieByAmbush(game);
			game.RunTo(LoopHandler.MISSIONS_STATE);
			Assert.Equal("m02: Run for 250m!", Scene.loop.textCurrentMission02.text);
			Assert.Equal(1, LoopHandler.missionsGlobalStatus[1]);
			Assert.Equal("missionsGlobalStatus-1=1", Saved(game, "missionsGlobalStatus-1"));
			game.Tap("Resume03");
			game.RunTo(LoopHandler.GAMEOVER_STATE);
			// By the next run "Run 250m" is unlocked (SocialGaming.cs:764).
			game.Tap("Retry");
			game.RunTo(LoopHandler.PLAY_STATE);
			Assert.Contains("CgkIhfTloPAIEAIQFg", Prime31.PlayGameServices.unlockedAchievements);
		}
	}

	[Fact]
	public void EachMissionDoneUnlocksTheAchievementOfItsKind()
	{
		// Each mission done unlocks one achievement of its kind: m01-m04 (skeletons, Run for 250m,
		// the devil boss, Run for 500m), then m01-m07 (with cyclops, devils, skeletons again).
		string[][] unlocked = {
			new[] { "KILL_DEVIL_BOSS_01", "KILL_SKELETONS_01", "RUN_MILES_01", "RUN_MILES_02" },
			new[] { "KILL_CYCLOPS_01", "KILL_DEVILS_01", "KILL_DEVIL_BOSS_01", "KILL_SKELETONS_01", "KILL_SKELETONS_02", "RUN_MILES_01", "RUN_MILES_02" } };
		foreach (string[] expected in unlocked)
			using (Game game = new Game(new[] { "howToOn=0" }.Concat(Enumerable.Range(0, expected.Length).Select(i => "missionsGlobalStatus-" + i + "=1")).ToArray()))
			{
				game.ToMainMenu();
				game.Tap("SocialGaming");
				game.Run(1);
				game.StartRun();
				Assert.Equal(expected, typeof(SocialGaming).GetFields().Where(f => typeof(SocialGaming).GetField(f.Name + "_ACH_ID") != null && (int)f.GetValue(null) == 1).Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
			}
	}

	// The nearest open pit hole ahead in a side lane.
	static Collider PitAhead()
	{
		return Scene.stage.GetComponentsInChildren(typeof(BoxCollider), false).Cast<BoxCollider>()
			.Where(c => c.enabled && c.gameObject.layer == StageHandler.ENEMY_03 && Mathf.Abs(c.transform.position.x) > 1 && c.transform.position.z < Hero.position.z - 30)
			.OrderByDescending(c => c.transform.position.z).First();
	}

	static string Cause(int cause)
	{
		return cause == PlayerHandler.PIT ? "PIT" : cause == PlayerHandler.MONSTER ? "MONSTER" : cause == PlayerHandler.OTHER ? "OTHER" : "none";
	}

	[Fact]
	public void Death_APitKillsARunnerOnTheFloorNotOneJumpingIt_AnEnemyKillsAsAMonster()
	{
		string[] causes = new string[2];
		foreach (bool jump in new[] { false, true })
			using (Game game = Play())
			{
				Collider pit = PitAhead();
				float z = pit.transform.position.z;
				Until(game, () => Hero.position.z < z + 25, 20, "near the pit");
				ToLane(game, pit.transform.position.x > 0 ? Left : Right);
				Until(game, () => Hero.position.z < z + 4, 3, "at the pit");
				if (!jump)
				{
					Until(game, () => PlayerHandler.state == PlayerHandler.DEAD, 1, "the hero falls in");
					causes[0] = Cause(PlayerHandler.causeOfDeath);
					continue;
				}
				game.Tap("ActionJump");
				Until(game, () => Hero.position.z < z - 8, 1, "past the pit");
				Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
				DieByAmbush(game);
				causes[1] = Cause(PlayerHandler.causeOfDeath);
			}
		Assert.Equal(new[] { "PIT", "MONSTER" }, causes);
	}

	// A SKELETON_03 throws once the hero is within 36 units, at least 2 s after it came; a
	// DEVIL_02 throws from its flight, about 4.7 up, at a hero who runs on into the shot.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Death_AFireballThrownFromAfarOrFromAboveKillsTheRunningHero_AndTheRunIsOver(bool fromAbove)
	{
		using (Game game = Play())
		{
			ElementsGenerator.generationEnabled = false;
			UntilShieldFades(game, 4);
			EnemyHandler thrower = Ambush(Hero.position.x, 80, fromAbove ? EnemyHandler.DEVIL_02 : EnemyHandler.SKELETON_03);
			Until(game, () => Live<EnemyShootHandler>().Any(), 5, "the enemy throws a fireball");
			Until(game, () => PlayerHandler.state == PlayerHandler.DEAD, 2, "the fireball hits the hero");
			// It is spent on him while its thrower is still yards ahead, out of reach.
			Assert.Empty(Live<EnemyShootHandler>());
			Assert.True(Hero.position.z - thrower.transform.position.z > 5, "the enemy ran him down");
			game.RunTo(LoopHandler.GAMEOVER_STATE);
		}
	}

	static Dictionary<string, object> Settings()
	{
		return typeof(LevelsConfigurator).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
			.Where(f => !f.Name.EndsWith("MAX_LEVEL")).ToDictionary(f => f.Name, f => f.GetValue(null));
	}

	static int Sum(Dictionary<string, object> s, params string[] names) { return names.Sum(n => (int)s[n]); }

	[Fact]
	public void Levels_LevelUpSetsTheTierOfEachLevel_InEveryZoneAndMode()
	{
		using (Game game = new Game("howToOn=0"))
		{
			LevelsConfigurator levels = Scene.stage.levelConfigScript;
			StageHandler.stageMode = StageHandler.BEGINNER_MODE;
			StageHandler.envState = StageHandler.STAGE_01_STATE;
			// Tier 1: barrels, first skeletons, no pits.
			levels.LevelUp(1);
			Dictionary<string, object> tier1 = Settings();
			Assert.Equal(new object[] { 0, 100, 100, 2, 1, 25f, 25f }, new[] { "PIT_PROB", "BARREL_PROB", "SKELETON_01_PROB", "ENEMY_COUNT", "OBSTACLE_COUNT", "ENEMIES_GEN_DIST", "OBSTACLES_GEN_DIST" }.Select(n => tier1[n]));
			// Levels go by threes: 3 is still tier 1, 4 is tier 2 (four enemies, small rocks).
			levels.LevelUp(3);
			Assert.Equal(tier1, Settings());
			levels.LevelUp(4);
			Assert.Equal(4, LevelsConfigurator.ENEMY_COUNT);
			Assert.Equal(20, LevelsConfigurator.SMALLROCK_PROB);
			// Advanced mode starts at tier 7, with pits.
			StageHandler.stageMode = StageHandler.ADVANCED_MODE;
			levels.LevelUp(1);
			Assert.Equal(40, LevelsConfigurator.PIT_PROB);
			// In every level of both modes and every zone the obstacle kinds and a barrel's drops
			// are whole chances (they add up to 100), and something is placed.
			foreach (int mode in new[] { StageHandler.BEGINNER_MODE, StageHandler.ADVANCED_MODE })
				for (int level = 1; level <= 50; level++)
					for (int env = 0; env < 3; env++)
					{
						StageHandler.stageMode = mode;
						StageHandler.envState = env;
						levels.LevelUp(level);
						Dictionary<string, object> s = Settings();
						string at = "mode " + mode + " level " + level + " zone " + env;
						Assert.True(100 == Sum(s, "TREE_PROB", "WALL_PROB", "WALLFULL_PROB", "SMALLROCK_PROB", "HANDCART_PROB", "BARREL_PROB", "TOTEM_PROB", "IGNIS_FATUS_PROB"), at);
						Assert.True(100 == Sum(s, "RND_NONE_PROB", "RND_COIN_PROB", "RND_WPN_SPEAR_PROB", "RND_WPN_DAGGER_PROB", "RND_WPN_ARROWS_PROB", "RND_WPN_WATER_PROB", "RND_WPN_SWORD_PROB"), at);
						Assert.True(LevelsConfigurator.ENEMY_COUNT > 0 && LevelsConfigurator.OBSTACLE_COUNT > 0 && LevelsConfigurator.ENEMIES_GEN_DIST > 0, at);
					}
		}
	}
}
