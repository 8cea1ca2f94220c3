/*
 * Holds the spawning and drop tuning for a run as public static fields, and rewrites all of them
 * whenever the level changes. LevelUp first zeroes every field through Reset. It then folds the
 * raw level number into a difficulty tier, one tier per group of three levels, and copies that
 * tier's fixed table of obstacle, enemy, bonus, weapon and drop values into the fields. Which
 * tiers exist depends on StageHandler.stageMode, and the obstacle mix within a tier also depends
 * on StageHandler.envState, so both must be set before LevelUp runs. Init applies the first tier
 * and enables the component; Clear only disables it and leaves the last values in place.
 */
using UnityEngine;
using System;

/// <summary>
/// Unity serialization skips static fields, so none of the values below are stored in a scene or
/// prefab; they exist only as set by LevelUp and Reset.
/// </summary>
[Serializable]
public class LevelsConfigurator : MonoBehaviour
{

	/// <summary>
	/// Highest raw level with its own tier in beginner mode: tiers 1 to 15 each take three levels,
	/// and 15 × 3 = 45. Any level above it gets a randomly drawn tier instead.
	/// </summary>
	public static int BEGINNER_MAX_LEVEL = 45;	//MAX_PROC_LVL 15
	/// <summary>
	/// Highest raw level with its own tier in advanced mode: advanced play starts at tier 7, so
	/// tiers 7 to 15 make nine tiers of three levels each, and 9 × 3 = 27.
	/// </summary>
	public static int ADVANCED_MAX_LEVEL = 27;	//MAX_PROC_LVL 15

	/// <summary>
	/// Percentage that LevelUp sets per tier and never per stage; it is 0 in beginner tiers 1 to 4
	/// and between 10 and 40 from tier 5 onward.
	/// </summary>
	public static int PIT_PROB;

	//	OBSTACLES PROB 0 to 100
	public static int TREE_PROB;
	/// <summary>
	/// Together with TREE_PROB above, the eight obstacle weights down to IGNIS_FATUS_PROB are the
	/// only values that LevelUp picks per stage. In every tier and stage set here they add up to
	/// 100; for example, beginner tier 2 on stage 1 gives 20 small rock plus 80 barrel.
	/// </summary>
	public static int WALL_PROB;
	public static int WALLFULL_PROB;
	public static int SMALLROCK_PROB;
	public static int HANDCART_PROB;
	public static int BARREL_PROB;
	public static int TOTEM_PROB;
	public static int IGNIS_FATUS_PROB;
	/// <summary>
	/// Distance for obstacle generation. In beginner mode it goes 25 in tiers 1 to 3, 20 in tiers 4
	/// to 6, 19 in tiers 7 to 10, 18 in tiers 11 to 14 and 12 in tier 15. Advanced tiers use 17,
	/// then 16, then 12.
	/// </summary>
	public static float OBSTACLES_GEN_DIST;
	/// <summary>
	/// Obstacle count per tier, in both modes: 1 up to tier 8, 2 for tiers 9 to 12, and 3 for tiers
	/// 13 to 15.
	/// </summary>
	public static int OBSTACLE_COUNT;

	//	enemies prob 0 to 100
	public static int SKELETON_01_PROB;
	/// <summary>
	/// The enemy weights, one per enemy type from SKELETON_01_PROB to ZOMBIE_DRAGON_01_PROB, are
	/// the same for every stage; LevelUp sets them only by tier.
	/// </summary>
	public static int SKELETON_02_PROB;
	public static int SKELETON_03_PROB;
	public static int DEVIL_01_PROB;
	public static int DEVIL_02_PROB;
	public static int CYCLOPS_01_PROB;
	public static int CYCLOPS_02_PROB;
	public static int CYCLOPS_03_PROB;
	public static int ZOMBIE_DRAGON_01_PROB;
	/// <summary>
	/// Enemy generation distance. Beginner tiers use 25 in tiers 1 to 3, 20 in tiers 4 to 12 and in
	/// tier 15, and 17 in tiers 13 and 14. Advanced tiers use 18, then 15 in tiers 13 and 14 and 20
	/// in tier 15.
	/// </summary>
	public static float ENEMIES_GEN_DIST;
	/// <summary>
	/// Enemy count per tier. It peaks at 5 in tier 14 and falls to 1 in tier 15, where only two
	/// enemy types have a nonzero weight.
	/// </summary>
	public static int ENEMY_COUNT;

	//	HOLLYS prob 0 to 100
	public static int BONUS_STAR_PROB;
	/// <summary>
	/// Both bonus weights stay 0 in beginner tier 1. The magnet weight starts at tier 2, the star
	/// weight starts at tier 3, and both reach 80 in tier 14.
	/// </summary>
	public static int BONUS_MAGNET_PROB;

	//	PLAYER starting weapon prob 0 to 100
	public static int WPN_BASIC_PROB;

	//	RUTA_HOLLYS
	public static int RND_NONE_PROB;
	/// <summary>
	/// With RND_NONE_PROB above, the seven RND_*_PROB weights add to 100 in every tier. Tiers 1 to
	/// 5 use 30 none, 30 coin and 40 for a single weapon. Later beginner tiers use 35 + 30 + 8 + 8
	/// + 7 + 5 + 7, and advanced tiers use 35 + 30 + 5 × 7.
	/// </summary>
	public static int RND_COIN_PROB;
	public static int RND_WPN_SPEAR_PROB;
	public static int RND_WPN_DAGGER_PROB;
	public static int RND_WPN_ARROWS_PROB;
	public static int RND_WPN_WATER_PROB;
	public static int RND_WPN_SWORD_PROB;
	/// <summary>
	/// Timed values for the five drop weapons, set together under the CDs heading in LevelUp. They
	/// are 0 in tiers 1 to 5, where one weapon holds all 40 of the weapon weight, and 10 from tier
	/// 6 on.
	/// </summary>
	public static float RND_WPN_SPEAR_TTL;
	public static float RND_WPN_DAGGER_TTL;
	public static float RND_WPN_ARROWS_TTL;
	public static float RND_WPN_WATER_TTL;
	public static float RND_WPN_SWORD_TTL;

	//	FORCED SPECIAL MODE prob 0 to 100
	public static int SPECIAL_MODE_PROB;


	/// <summary>
	/// Entry point for a run: marks the component enabled and applies the values for raw level 1,
	/// which is tier 1 in beginner mode and tier 7 in advanced mode. StageHandler.stageMode and
	/// StageHandler.envState must already be set, because LevelUp reads them here.
	/// </summary>
	public virtual void Init()
	{
		// Only toggles MonoBehaviour.enabled; the static values are written by the LevelUp call
		// below, not by enabling the component.
		this.enabled = true;
		
		LevelUp(1);
	}
	
	/// <summary>
	/// Rebuilds every static value for a raw level. The parameter is a local copy, so folding it
	/// into a tier does not change the caller's level. A level below 1, or a stageMode that is
	/// neither beginner nor advanced, matches no branch and leaves every field at the zeros that
	/// Reset gives.
	/// </summary>
	public virtual void LevelUp(int currentLevel)
	{
		
		// Zeroing first matters: any field that a branch below does not write keeps 0 instead of
		// the previous tier's value. The obstacle weights rely on this, because they are written
		// only when envState matches one of the three stage states.
		Reset();
		
		// Beginner mode uses tiers 1 to 15, one per three raw levels.
		if(StageHandler.stageMode == StageHandler.BEGINNER_MODE)
		{
			
			// Each group of three raw levels becomes one tier, equal to (level + 2) / 3 in integer
			// division. For example, level 14 gives 16 / 3 = 5, and level 45 gives 47 / 3 = 15.
			if(currentLevel == 1 || currentLevel == 2 || currentLevel == 3)
			{
				currentLevel = 1;
			}	
			else if(currentLevel == 4 || currentLevel == 5 || currentLevel == 6)
			{
				currentLevel = 2;
			}	
			else if(currentLevel == 7 || currentLevel == 8 || currentLevel == 9)
			{
				currentLevel = 3;
			}	
			else if(currentLevel == 10 || currentLevel == 11 || currentLevel == 12)
			{
				currentLevel = 4;
			}	
			else if(currentLevel == 13 || currentLevel == 14 || currentLevel == 15)
			{
				currentLevel = 5;
			}	
			else if(currentLevel == 16 || currentLevel == 17 || currentLevel == 18)
			{
				currentLevel = 6;
			}	
			else if(currentLevel == 19 || currentLevel == 20 || currentLevel == 21)
			{
				currentLevel = 7;
			}	
			else if(currentLevel == 22 || currentLevel == 23 || currentLevel == 24)
			{
				currentLevel = 8;
			}	
			else if(currentLevel == 25 || currentLevel == 26 || currentLevel == 27)
			{
				currentLevel = 9;
			}	
			else if(currentLevel == 28 || currentLevel == 29 || currentLevel == 30)
			{
				currentLevel = 10;
			}	
			else if(currentLevel == 31 || currentLevel == 32 || currentLevel == 33)
			{
				currentLevel = 11;
			}	
			else if(currentLevel == 34 || currentLevel == 35 || currentLevel == 36)
			{
				currentLevel = 12;
			}	
			else if(currentLevel == 37 || currentLevel == 38 || currentLevel == 39)
			{
				currentLevel = 13;
			}	
			else if(currentLevel == 40 || currentLevel == 41 || currentLevel == 42)
			{
				currentLevel = 14;
			}	
			else if(currentLevel == 43 || currentLevel == 44 || currentLevel == 45)
			{
				currentLevel = 15;
			}	
			
			else if(currentLevel > BEGINNER_MAX_LEVEL)
			{
				// Past level 45 a tier from 10 to 15 is drawn at random; UnityEngine.Random.Range
				// with integer arguments excludes its upper bound, hence 15 + 1. A new draw
				// happens on every call, so the same level can yield different tiers on repeated
				// calls.
				currentLevel = UnityEngine.Random.Range(10, 15 + 1);
			}

			// From here currentLevel holds a tier, not a raw level. Tier 1 has no pits, barrels as
			// the only obstacle on every stage, and two enemies of the first skeleton type.
			if(currentLevel == 1)
			{
				PIT_PROB = 0;
				
				// The three stage states share the same tier 1 values here; the stage check still
				// decides whether the obstacle weights get set at all.
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 100;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 0;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 100;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 0;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 100;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 0;
				}
				// This value and the rest of the block do not depend on the stage, so they are set
				// after the stage check.
				OBSTACLES_GEN_DIST = 25;
				OBSTACLE_COUNT = 1;
				
				// Enemy weights use the same 0 to 100 scale; in this tier one type holds the full
				// 100.
				SKELETON_01_PROB = 100;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 0;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 0;
				CYCLOPS_02_PROB = 0;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 25;
				ENEMY_COUNT = 2;

				BONUS_STAR_PROB = 0;
				BONUS_MAGNET_PROB = 0;

				// Starting-weapon weight: 100 through tier 8, then 90 in tiers 9 and 10 and 80
				// from tier 11, with the same steps in advanced mode.
				WPN_BASIC_PROB = 100;

				// Drop mix for tier 1: 30 none, 30 coin and 40 spear, which adds to 100.
				RND_NONE_PROB = 30;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 40;
				RND_WPN_DAGGER_PROB = 0;
				RND_WPN_ARROWS_PROB = 0;
				RND_WPN_WATER_PROB = 0;
				RND_WPN_SWORD_PROB = 0;
				//CDs 
				RND_WPN_SPEAR_TTL = 0;
				RND_WPN_DAGGER_TTL = 0;
				RND_WPN_ARROWS_TTL = 0;
				RND_WPN_WATER_TTL = 0;
				RND_WPN_SWORD_TTL = 0;

				// No forced special mode before tier 4, which is the first tier to set this weight
				// to 20.
				SPECIAL_MODE_PROB = 0;
			}
			else if(currentLevel == 2)
			{
				
				// Compared with tier 1, tier 2 adds small rocks on stage 1, doubles the enemy
				// count to 4, adds a magnet bonus weight and swaps the drop weapon from spear to
				// sword.
				PIT_PROB = 0;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 20;
					HANDCART_PROB = 0;
					BARREL_PROB = 80;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 0;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 100;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 0;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 100;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 0;
				}
				OBSTACLES_GEN_DIST = 25;
				OBSTACLE_COUNT = 1;

				SKELETON_01_PROB = 100;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 0;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 0;
				CYCLOPS_02_PROB = 0;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 25;
				ENEMY_COUNT = 4;

				BONUS_STAR_PROB = 0;
				BONUS_MAGNET_PROB = 20;

				WPN_BASIC_PROB = 100;
				
				RND_NONE_PROB = 30;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 0;
				RND_WPN_DAGGER_PROB = 0;
				RND_WPN_ARROWS_PROB = 0;
				RND_WPN_WATER_PROB = 0;
				RND_WPN_SWORD_PROB = 40;
				//CDs 
				RND_WPN_SPEAR_TTL = 0;
				RND_WPN_DAGGER_TTL = 0;
				RND_WPN_ARROWS_TTL = 0;
				RND_WPN_WATER_TTL = 0;
				RND_WPN_SWORD_TTL = 0;

				SPECIAL_MODE_PROB = 0;
			}
			else if(currentLevel == 3)
			{
				
				// Tier 3 gives each stage its own second obstacle next to barrels at 70: small
				// rock on stage 1, ignis fatus on stage 2 and handcart on stage 3.
				PIT_PROB = 0;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 30;
					HANDCART_PROB = 0;
					BARREL_PROB = 70;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 0;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 70;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 30;
					BARREL_PROB = 70;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 0;
				}
				OBSTACLES_GEN_DIST = 25;
				OBSTACLE_COUNT = 1;

				// Enemies split evenly between the first skeleton type and the first cyclops type,
				// and the count returns to 2.
				SKELETON_01_PROB = 50;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 0;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 50;
				CYCLOPS_02_PROB = 0;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 25;
				ENEMY_COUNT = 2;

				BONUS_STAR_PROB = 15;
				BONUS_MAGNET_PROB = 30;

				WPN_BASIC_PROB = 100;
				
				RND_NONE_PROB = 30;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 0;
				// Dagger is the single drop weapon in this tier.
				RND_WPN_DAGGER_PROB = 40;
				RND_WPN_ARROWS_PROB = 0;
				RND_WPN_WATER_PROB = 0;
				RND_WPN_SWORD_PROB = 0;
				//CDs 
				RND_WPN_SPEAR_TTL = 0;
				RND_WPN_DAGGER_TTL = 0;
				RND_WPN_ARROWS_TTL = 0;
				RND_WPN_WATER_TTL = 0;
				RND_WPN_SWORD_TTL = 0;

				SPECIAL_MODE_PROB = 0;
			}
			else if(currentLevel == 4)
			{
				
				// Tier 4 is the first with a devil enemy weight and the first with a nonzero
				// special mode weight. It also shortens both generation distances from 25 to 20.
				PIT_PROB = 0;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 20;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 20;
					HANDCART_PROB = 0;
					BARREL_PROB = 60;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 0;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 70;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 20;
					BARREL_PROB = 60;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 20;
				}
				OBSTACLES_GEN_DIST = 20;
				OBSTACLE_COUNT = 1;

				SKELETON_01_PROB = 30;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 0;
				DEVIL_01_PROB = 50;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 20;
				CYCLOPS_02_PROB = 0;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 20;
				ENEMY_COUNT = 2;

				BONUS_STAR_PROB = 30;
				BONUS_MAGNET_PROB = 60;

				WPN_BASIC_PROB = 100;
				
				RND_NONE_PROB = 30;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 0;
				RND_WPN_DAGGER_PROB = 0;
				RND_WPN_ARROWS_PROB = 40;
				RND_WPN_WATER_PROB = 0;
				RND_WPN_SWORD_PROB = 0;
				//CDs 
				RND_WPN_SPEAR_TTL = 0;
				RND_WPN_DAGGER_TTL = 0;
				RND_WPN_ARROWS_TTL = 0;
				RND_WPN_WATER_TTL = 0;
				RND_WPN_SWORD_TTL = 0;

				// First nonzero special mode weight. It rises to 70 at tier 7 and falls back to 30
				// by tier 15.
				SPECIAL_MODE_PROB = 20;
			}
			else if(currentLevel == 5)
			{
				
				// Tier 5 is where pits begin, at 30 percent, and where stage 3 gets its first wall
				// weight.
				PIT_PROB = 30;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 20;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 10;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 20;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 60;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 40;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 10;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 20;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 20;
				}
				OBSTACLES_GEN_DIST = 20;
				OBSTACLE_COUNT = 1;

				SKELETON_01_PROB = 30;
				SKELETON_02_PROB = 20;
				SKELETON_03_PROB = 0;
				DEVIL_01_PROB = 30;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 20;
				CYCLOPS_02_PROB = 0;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 20;
				ENEMY_COUNT = 2;

				BONUS_STAR_PROB = 40;
				BONUS_MAGNET_PROB = 80;

				WPN_BASIC_PROB = 100;
				
				RND_NONE_PROB = 30;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 0;
				RND_WPN_DAGGER_PROB = 0;
				RND_WPN_ARROWS_PROB = 0;
				// Water is the single drop weapon in tier 5, the last tier that offers only one
				// weapon.
				RND_WPN_WATER_PROB = 40;
				RND_WPN_SWORD_PROB = 0;
				//CDs 
				RND_WPN_SPEAR_TTL = 0;
				RND_WPN_DAGGER_TTL = 0;
				RND_WPN_ARROWS_TTL = 0;
				RND_WPN_WATER_TTL = 0;
				RND_WPN_SWORD_TTL = 0;

				SPECIAL_MODE_PROB = 50;
			}
			else if(currentLevel == 6)
			{
				
				// Tier 6 opens all five drop weapons at once, gives each a timed value of 10 and
				// raises the enemy count to 3.
				PIT_PROB = 30;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 20;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 10;
					HANDCART_PROB = 10;
					BARREL_PROB = 30;
					TOTEM_PROB = 10;
					IGNIS_FATUS_PROB = 20;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 10;
					WALLFULL_PROB = 10;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 10;
					BARREL_PROB = 30;
					TOTEM_PROB = 20;
					IGNIS_FATUS_PROB = 20;
				}
				OBSTACLES_GEN_DIST = 20;
				OBSTACLE_COUNT = 1;

				SKELETON_01_PROB = 20;
				SKELETON_02_PROB = 20;
				SKELETON_03_PROB = 0;
				DEVIL_01_PROB = 25;
				DEVIL_02_PROB = 15;
				CYCLOPS_01_PROB = 20;
				CYCLOPS_02_PROB = 0;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 20;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 80;

				WPN_BASIC_PROB = 100;
				
				// 35 + 30 + 8 + 8 + 7 + 5 + 7 = 100; every later beginner tier uses the same mix.
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 8;
				RND_WPN_DAGGER_PROB = 8;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 5;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				// From tier 6 on every timed value is 10, starting at the tier where all five
				// weapons become droppable.
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 60;
			}
			else if(currentLevel == 7)
			{
				
				// Tier 7 removes the first skeleton type and gives stages 1 and 3 the same
				// totem-heavy obstacle mix. Its special mode weight of 70 is the highest in
				// beginner mode.
				PIT_PROB = 40;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 30;
					TOTEM_PROB = 50;
					IGNIS_FATUS_PROB = 20;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 30;
					TOTEM_PROB = 50;
					IGNIS_FATUS_PROB = 20;
				}
				OBSTACLES_GEN_DIST = 19;
				OBSTACLE_COUNT = 1;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 20;
				SKELETON_03_PROB = 0;
				DEVIL_01_PROB = 45;
				DEVIL_02_PROB = 15;
				CYCLOPS_01_PROB = 0;
				CYCLOPS_02_PROB = 20;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 20;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 60;
				BONUS_MAGNET_PROB = 70;

				WPN_BASIC_PROB = 100;
				
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 8;
				RND_WPN_DAGGER_PROB = 8;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 5;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 70;
			}
			else if(currentLevel == 8)
			{
				
				// Tier 8 drops every skeleton type and moves most enemy weight to the first
				// cyclops type, at 40.
				PIT_PROB = 40;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 20;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 5;
					HANDCART_PROB = 5;
					BARREL_PROB = 30;
					TOTEM_PROB = 20;
					IGNIS_FATUS_PROB = 20;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 10;
					WALLFULL_PROB = 10;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 10;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 20;
				}
				OBSTACLES_GEN_DIST = 19;
				OBSTACLE_COUNT = 1;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 0;
				DEVIL_01_PROB = 25;
				DEVIL_02_PROB = 15;
				CYCLOPS_01_PROB = 40;
				CYCLOPS_02_PROB = 20;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 20;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 60;
				BONUS_MAGNET_PROB = 60;

				WPN_BASIC_PROB = 100;
				
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 8;
				RND_WPN_DAGGER_PROB = 8;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 5;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 60;
			}
			else if(currentLevel == 9)
			{
				
				// Tier 9 raises the obstacle count to 2, adds the third skeleton type and lowers
				// the starting-weapon weight to 90.
				PIT_PROB = 40;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 20;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 10;
					WALLFULL_PROB = 10;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				OBSTACLES_GEN_DIST = 19;
				OBSTACLE_COUNT = 2;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 20;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 15;
				CYCLOPS_01_PROB = 45;
				CYCLOPS_02_PROB = 20;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 20;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 50;

				WPN_BASIC_PROB = 90;
				
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 8;
				RND_WPN_DAGGER_PROB = 8;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 5;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 50;
			}
			else if(currentLevel == 10)
			{
				
				// Tier 10 spreads enemy weight over five types. It is also the lowest tier that
				// the random draw past level 45 can pick.
				PIT_PROB = 40;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 5;
					HANDCART_PROB = 5;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 10;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				OBSTACLES_GEN_DIST = 19;
				OBSTACLE_COUNT = 2;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 20;
				SKELETON_03_PROB = 20;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 15;
				CYCLOPS_01_PROB = 25;
				CYCLOPS_02_PROB = 20;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 20;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 50;

				WPN_BASIC_PROB = 90;
				
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 8;
				RND_WPN_DAGGER_PROB = 8;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 5;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 50;
			}
			else if(currentLevel == 11)
			{
				
				// Tier 11 keeps only the later skeleton and cyclops types, at 20 each, and lowers
				// the starting-weapon weight to 80.
				PIT_PROB = 30;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 5;
					HANDCART_PROB = 5;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 10;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				OBSTACLES_GEN_DIST = 18;
				OBSTACLE_COUNT = 2;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 20;
				SKELETON_03_PROB = 20;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 0;
				CYCLOPS_02_PROB = 20;
				CYCLOPS_03_PROB = 20;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 20;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 50;

				WPN_BASIC_PROB = 80;
								
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 8;
				RND_WPN_DAGGER_PROB = 8;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 5;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 50;
			}
			else if(currentLevel == 12)
			{
				
				// Tier 12 brings in the zombie dragon at 40 and cuts pits to 10, the lowest
				// nonzero pit value in this class.
				PIT_PROB = 10;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 5;
					HANDCART_PROB = 5;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 5;
					WALL_PROB = 5;
					WALLFULL_PROB = 5;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 5;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				OBSTACLES_GEN_DIST = 18;
				OBSTACLE_COUNT = 2;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 20;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 0;
				CYCLOPS_02_PROB = 20;
				CYCLOPS_03_PROB = 20;
				ZOMBIE_DRAGON_01_PROB = 40;
				ENEMIES_GEN_DIST = 20;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 50;

				WPN_BASIC_PROB = 80;
				
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 8;
				RND_WPN_DAGGER_PROB = 8;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 5;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 40;
			}
			else if(currentLevel == 13)
			{
				
				// Tier 13 raises the obstacle count to 3 and spreads enemies over seven types,
				// with the enemy generation distance down to 17.
				PIT_PROB = 20;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 5;
					HANDCART_PROB = 5;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 10;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				OBSTACLES_GEN_DIST = 18;
				OBSTACLE_COUNT = 3;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 10;
				DEVIL_01_PROB = 10;
				DEVIL_02_PROB = 10;
				CYCLOPS_01_PROB = 10;
				CYCLOPS_02_PROB = 10;
				CYCLOPS_03_PROB = 20;
				ZOMBIE_DRAGON_01_PROB = 30;
				ENEMIES_GEN_DIST = 17;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 50;

				WPN_BASIC_PROB = 80;

				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 8;
				RND_WPN_DAGGER_PROB = 8;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 5;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 40;
			}
			else if(currentLevel == 14)
			{
				
				// Tier 14 returns to skeletons only, with the highest beginner enemy count (5) and
				// both bonus weights at 80. Stage 3 puts 30 on the full wall.
				PIT_PROB = 20;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 30;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 5;
					HANDCART_PROB = 5;
					BARREL_PROB = 10;
					TOTEM_PROB = 20;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 30;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 10;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				OBSTACLES_GEN_DIST = 18;
				OBSTACLE_COUNT = 3;

				SKELETON_01_PROB = 50;
				SKELETON_02_PROB = 30;
				SKELETON_03_PROB = 20;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 0;
				CYCLOPS_02_PROB = 0;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 17;
				ENEMY_COUNT = 5;

				BONUS_STAR_PROB = 80;
				BONUS_MAGNET_PROB = 80;

				WPN_BASIC_PROB = 80;
								
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 8;
				RND_WPN_DAGGER_PROB = 8;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 5;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 40;
			}
			else if(currentLevel == 15)
			{
				
				// Tier 15 removes barrels and keeps only totem and ignis fatus, with ignis fatus
				// alone on stage 2. Obstacles are spaced at 12, and the single enemy's weight is
				// split between the first devil type and the zombie dragon.
				PIT_PROB = 20;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 0;
					TOTEM_PROB = 50;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 0;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 100;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 0;
					TOTEM_PROB = 50;
					IGNIS_FATUS_PROB = 50;
				}
				OBSTACLES_GEN_DIST = 12;
				OBSTACLE_COUNT = 3;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 0;
				DEVIL_01_PROB = 50;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 0;
				CYCLOPS_02_PROB = 0;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 50;
				ENEMIES_GEN_DIST = 20;
				ENEMY_COUNT = 1;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 50;

				WPN_BASIC_PROB = 80;

				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 8;
				RND_WPN_DAGGER_PROB = 8;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 5;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 30;
			}
		}
		else if(StageHandler.stageMode == StageHandler.ADVANCED_MODE)
		{
			// Advanced mode reuses tiers 7 to 15. The tier is (level + 2) / 3 + 6, so level 1
			// gives 7 and level 27 gives 29 / 3 + 6 = 15. Tiers 1 to 6 are never reached in this
			// mode.
			if(currentLevel == 1 || currentLevel == 2 || currentLevel == 3)
			{
				currentLevel = 7;
			}	
			else if(currentLevel == 4 || currentLevel == 5 || currentLevel == 6)
			{
				currentLevel = 8;
			}	
			else if(currentLevel == 7 || currentLevel == 8 || currentLevel == 9)
			{
				currentLevel = 9;
			}	
			else if(currentLevel == 10 || currentLevel == 11 || currentLevel == 12)
			{
				currentLevel = 10;
			}	
			else if(currentLevel == 13 || currentLevel == 14 || currentLevel == 15)
			{
				currentLevel = 11;
			}	
			else if(currentLevel == 16 || currentLevel == 17 || currentLevel == 18)
			{
				currentLevel = 12;
			}	
			else if(currentLevel == 19 || currentLevel == 20 || currentLevel == 21)
			{
				currentLevel = 13;
			}	
			else if(currentLevel == 22 || currentLevel == 23 || currentLevel == 24)
			{
				currentLevel = 14;
			}	
			else if(currentLevel == 25 || currentLevel == 26 || currentLevel == 27)
			{
				currentLevel = 15;
			}	
			else if(currentLevel > ADVANCED_MAX_LEVEL)
			{
				// Past level 27 the random draw covers tiers 11 to 15, one tier higher at the low
				// end than in beginner mode.
				currentLevel = UnityEngine.Random.Range(11, 15 + 1);
			}
			// Advanced tier 7 matches beginner tier 7 in pits and obstacle mixes. It uses shorter
			// generation distances (17 and 18), moves 5 of the first devil type's weight to the
			// second, and spreads drops evenly.
			if(currentLevel == 7)
			{
				
				PIT_PROB = 40;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 30;
					TOTEM_PROB = 50;
					IGNIS_FATUS_PROB = 20;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 30;
					TOTEM_PROB = 50;
					IGNIS_FATUS_PROB = 20;
				}
				OBSTACLES_GEN_DIST = 17;
				OBSTACLE_COUNT = 1;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 20;
				SKELETON_03_PROB = 0;
				DEVIL_01_PROB = 40;
				DEVIL_02_PROB = 20;
				CYCLOPS_01_PROB = 0;
				CYCLOPS_02_PROB = 20;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 18;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 60;
				BONUS_MAGNET_PROB = 60;

				// The starting-weapon weight follows the same 100, 90, 80 steps as in beginner
				// mode for tiers 7 to 15.
				WPN_BASIC_PROB = 100;
				
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				// Advanced tiers give each drop weapon 7 instead of 8, 8, 7, 5, 7; the total is
				// still 35 + 30 + 35 = 100.
				RND_WPN_SPEAR_PROB = 7;
				RND_WPN_DAGGER_PROB = 7;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 7;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 70;
			}
			else if(currentLevel == 8)
			{
				
				// Same obstacle tables as beginner tier 8; the enemy weights move 5 from the first
				// devil type to the second.
				PIT_PROB = 40;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 20;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 5;
					HANDCART_PROB = 5;
					BARREL_PROB = 30;
					TOTEM_PROB = 20;
					IGNIS_FATUS_PROB = 20;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 10;
					WALLFULL_PROB = 10;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 10;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 20;
				}
				OBSTACLES_GEN_DIST = 17;
				OBSTACLE_COUNT = 1;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 0;
				DEVIL_01_PROB = 20;
				DEVIL_02_PROB = 20;
				CYCLOPS_01_PROB = 40;
				CYCLOPS_02_PROB = 20;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 18;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 60;
				BONUS_MAGNET_PROB = 60;

				WPN_BASIC_PROB = 100;
				
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 7;
				RND_WPN_DAGGER_PROB = 7;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 7;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 60;
			}
			else if(currentLevel == 9)
			{
				
				// The obstacle count rises to 2 here, as in beginner tier 9. The second devil type
				// gets 20 instead of 15, and the first cyclops type gets 40 instead of 45.
				PIT_PROB = 40;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 20;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 10;
					WALLFULL_PROB = 10;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				OBSTACLES_GEN_DIST = 17;
				OBSTACLE_COUNT = 2;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 20;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 20;
				CYCLOPS_01_PROB = 40;
				CYCLOPS_02_PROB = 20;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 18;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 50;

				WPN_BASIC_PROB = 90;
				
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 7;
				RND_WPN_DAGGER_PROB = 7;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 7;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 50;
			}
			else if(currentLevel == 10)
			{
				
				// Five enemy types at 20 each. The special mode weight is 40 here, against 50 in
				// beginner tier 10.
				PIT_PROB = 40;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 5;
					HANDCART_PROB = 5;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 10;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				OBSTACLES_GEN_DIST = 17;
				OBSTACLE_COUNT = 2;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 20;
				SKELETON_03_PROB = 20;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 20;
				CYCLOPS_01_PROB = 20;
				CYCLOPS_02_PROB = 20;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 18;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 50;

				WPN_BASIC_PROB = 90;
				
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 7;
				RND_WPN_DAGGER_PROB = 7;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 7;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;


				SPECIAL_MODE_PROB = 40;
			}
			else if(currentLevel == 11)
			{
				
				// Obstacle and enemy weights match beginner tier 11. The distances are 16 and 18
				// instead of 18 and 20, and special mode is 40 instead of 50.
				PIT_PROB = 30;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 5;
					HANDCART_PROB = 5;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 10;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				OBSTACLES_GEN_DIST = 16;
				OBSTACLE_COUNT = 2;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 20;
				SKELETON_03_PROB = 20;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 0;
				CYCLOPS_02_PROB = 20;
				CYCLOPS_03_PROB = 20;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 18;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 50;

				WPN_BASIC_PROB = 80;
				
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 7;
				RND_WPN_DAGGER_PROB = 7;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 7;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 40;
			}
			else if(currentLevel == 12)
			{
				
				// Same as beginner tier 12 apart from the shorter distances and the even drop
				// weapon weights.
				PIT_PROB = 10;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 5;
					HANDCART_PROB = 5;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 5;
					WALL_PROB = 5;
					WALLFULL_PROB = 5;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 5;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				OBSTACLES_GEN_DIST = 16;
				OBSTACLE_COUNT = 2;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 20;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 0;
				CYCLOPS_02_PROB = 20;
				CYCLOPS_03_PROB = 20;
				ZOMBIE_DRAGON_01_PROB = 40;
				ENEMIES_GEN_DIST = 18;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 50;

				WPN_BASIC_PROB = 80;
				
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 7;
				RND_WPN_DAGGER_PROB = 7;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 7;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 40;
			}
			else if(currentLevel == 13)
			{
				
				// The enemy generation distance drops to 15, the shortest enemy distance set
				// anywhere in this class.
				PIT_PROB = 20;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 5;
					HANDCART_PROB = 5;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 10;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 10;
					BARREL_PROB = 20;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				OBSTACLES_GEN_DIST = 16;
				OBSTACLE_COUNT = 3;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 10;
				DEVIL_01_PROB = 10;
				DEVIL_02_PROB = 10;
				CYCLOPS_01_PROB = 10;
				CYCLOPS_02_PROB = 10;
				CYCLOPS_03_PROB = 20;
				ZOMBIE_DRAGON_01_PROB = 30;
				ENEMIES_GEN_DIST = 15;
				ENEMY_COUNT = 3;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 50;

				WPN_BASIC_PROB = 80;


				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 7;
				RND_WPN_DAGGER_PROB = 7;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 7;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 40;
			}
			else if(currentLevel == 14)
			{
				
				// Skeleton-only tier with five enemies and both bonus weights at 80, as in
				// beginner tier 14.
				PIT_PROB = 20;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 30;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 5;
					HANDCART_PROB = 5;
					BARREL_PROB = 10;
					TOTEM_PROB = 20;
					IGNIS_FATUS_PROB = 30;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 50;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 30;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 10;
					TOTEM_PROB = 30;
					IGNIS_FATUS_PROB = 30;
				}
				OBSTACLES_GEN_DIST = 16;
				OBSTACLE_COUNT = 3;

				SKELETON_01_PROB = 50;
				SKELETON_02_PROB = 30;
				SKELETON_03_PROB = 20;
				DEVIL_01_PROB = 0;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 0;
				CYCLOPS_02_PROB = 0;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 0;
				ENEMIES_GEN_DIST = 15;
				ENEMY_COUNT = 5;

				BONUS_STAR_PROB = 80;
				BONUS_MAGNET_PROB = 80;

				WPN_BASIC_PROB = 80;
								
				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 7;
				RND_WPN_DAGGER_PROB = 7;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 7;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				SPECIAL_MODE_PROB = 40;
			}
			else if(currentLevel == 15)
			{
				
				// Shares beginner tier 15's values apart from the drop weapon weights, including
				// the obstacle distance of 12 and the enemy distance of 20.
				PIT_PROB = 20;
				
				if(StageHandler.envState == StageHandler.STAGE_01_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 0;
					TOTEM_PROB = 50;
					IGNIS_FATUS_PROB = 50;
				}
				else if(StageHandler.envState == StageHandler.STAGE_02_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 0;
					TOTEM_PROB = 0;
					IGNIS_FATUS_PROB = 100;
				}
				else if(StageHandler.envState == StageHandler.STAGE_03_STATE)
				{
					TREE_PROB = 0;
					WALL_PROB = 0;
					WALLFULL_PROB = 0;
					SMALLROCK_PROB = 0;
					HANDCART_PROB = 0;
					BARREL_PROB = 0;
					TOTEM_PROB = 50;
					IGNIS_FATUS_PROB = 50;
				}
				OBSTACLES_GEN_DIST = 12;
				OBSTACLE_COUNT = 3;

				SKELETON_01_PROB = 0;
				SKELETON_02_PROB = 0;
				SKELETON_03_PROB = 0;
				DEVIL_01_PROB = 50;
				DEVIL_02_PROB = 0;
				CYCLOPS_01_PROB = 0;
				CYCLOPS_02_PROB = 0;
				CYCLOPS_03_PROB = 0;
				ZOMBIE_DRAGON_01_PROB = 50;
				ENEMIES_GEN_DIST = 20;
				ENEMY_COUNT = 1;

				BONUS_STAR_PROB = 50;
				BONUS_MAGNET_PROB = 50;

				WPN_BASIC_PROB = 80;

				RND_NONE_PROB = 35;
				RND_COIN_PROB = 30;
				RND_WPN_SPEAR_PROB = 7;
				RND_WPN_DAGGER_PROB = 7;
				RND_WPN_ARROWS_PROB = 7;
				RND_WPN_WATER_PROB = 7;
				RND_WPN_SWORD_PROB = 7;
				//CDs 
				RND_WPN_SPEAR_TTL = 10;
				RND_WPN_DAGGER_TTL = 10;
				RND_WPN_ARROWS_TTL = 10;
				RND_WPN_WATER_TTL = 10;
				RND_WPN_SWORD_TTL = 10;

				// Advanced special mode weights run 70, 60 and 50 for tiers 7 to 9, then 40 for
				// tiers 10 to 14 and 30 for tier 15.
				SPECIAL_MODE_PROB = 30;
			}
		}
	}
	
	
	/// <summary>
	/// Disables the component without touching the static values; the last applied tier stays
	/// readable until Reset or LevelUp runs.
	/// </summary>
	public virtual void Clear()
	{
		this.enabled = false;
	}
	
	
	/// <summary>
	/// Sets every static value except the two max level fields back to 0, so no obstacle, enemy,
	/// bonus or drop weight stays nonzero. LevelUp calls it at the start of every call.
	/// </summary>
	public virtual void Reset()
	{
		PIT_PROB = 0;
		TREE_PROB = 0;
		WALL_PROB = 0;
		WALLFULL_PROB = 0;
		SMALLROCK_PROB = 0;
		HANDCART_PROB = 0;
		BARREL_PROB = 0;
		TOTEM_PROB = 0;
		IGNIS_FATUS_PROB = 0;
		// Distances and counts are zeroed too, so a call that matches no tier leaves a count of 0
		// rather than the previous tier's count.
		OBSTACLES_GEN_DIST = 0;
		OBSTACLE_COUNT = 0;

		SKELETON_01_PROB = 0;
		SKELETON_02_PROB = 0;
		SKELETON_03_PROB = 0;
		DEVIL_01_PROB = 0;
		DEVIL_02_PROB = 0;
		CYCLOPS_01_PROB = 0;
		CYCLOPS_02_PROB = 0;
		CYCLOPS_03_PROB = 0;
		ZOMBIE_DRAGON_01_PROB = 0;
		ENEMIES_GEN_DIST = 0;
		ENEMY_COUNT = 0;

		BONUS_STAR_PROB = 0;
		BONUS_MAGNET_PROB = 0;

		WPN_BASIC_PROB = 0;
		
		RND_NONE_PROB = 0;
		RND_COIN_PROB = 0;
		RND_WPN_SPEAR_PROB = 0;
		RND_WPN_DAGGER_PROB = 0;
		RND_WPN_ARROWS_PROB = 0;
		RND_WPN_WATER_PROB = 0;
		RND_WPN_SWORD_PROB = 0;
		//CDs 
		RND_WPN_SPEAR_TTL = 0;
		RND_WPN_DAGGER_TTL = 0;
		RND_WPN_ARROWS_TTL = 0;
		RND_WPN_WATER_TTL = 0;
		RND_WPN_SWORD_TTL = 0;

		SPECIAL_MODE_PROB = 0;
	}

}
