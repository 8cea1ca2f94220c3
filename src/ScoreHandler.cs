using UnityEngine;

/// <summary>
/// The run's score and counters. They are static because the enemies, the stage and the HUD all
/// read and write them without a reference to this component; StageHandler resets them through
/// its scoreScript when a run starts and when the stage is torn down.
/// </summary>
[System.Serializable]
public class ScoreHandler : MonoBehaviour
{
	// Kills, counted by EnemyHandler; the missions and the game-over stats read them
	[System.NonSerialized]
	public static int skeletonsKilledCount;
	[System.NonSerialized]
	public static int devilsKilledCount;
	[System.NonSerialized]
	public static int cyclopsKilledCount;
	[System.NonSerialized]
	public static int enemiesKilledCount;
	[System.NonSerialized]
	public static int enemiesKilledInDragonModeCount;
	[System.NonSerialized]
	public static int enemiesKilledByFireballModeCount;
	/// <summary>
	/// EnemyHandler.InitElement also reads the two boss counts to make each boss tougher the more
	/// often it has been beaten in this run.
	/// </summary>
	[System.NonSerialized]
	public static int devilBossKilledCount;
	[System.NonSerialized]
	public static int dragonBossKilledCount;

	// Pick-ups, counted by PlayerHandler; StageHandler.SaveData adds the coins to availableCoins
	[System.NonSerialized]
	public static int coinsCollectedCount;
	[System.NonSerialized]
	public static int starsPickedCount;

	[System.NonSerialized]
	public static int currentScore;


	/// <summary>
	/// A new run starts from zero.
	/// </summary>
	public virtual void Init()
	{
		ResetCounters();
	}

	/// <summary>
	/// Every counter here belongs to one run, so a clear of either kind resets them all; the one
	/// caller, StageHandler.ClearFinal, passes false once the game-over stats have been shown and
	/// SaveData has taken the coins.
	/// </summary>
	public virtual void Clear(bool full)
	{
		ResetCounters();
	}

	/// <summary>
	/// Adds points to the run's score. The flag and position would place a score text on screen;
	/// every caller passes false and Vector3.zero, and the HUD's kill and boss texts are raised
	/// through LoopHandler's need*ScoreText flags instead, so nothing is shown from here.
	/// </summary>
	public static void ComputeScore(int score, bool showOnScreen, Vector3 screenPos)
	{
		currentScore += score;
	}

	/// <summary>
	/// Called before the game-over stats are written. Every kill, pick-up and point is added to its
	/// counter as it happens, so no combo is held back and there is nothing left to add here.
	/// </summary>
	public static void FlushComboStats()
	{
	}

	private static void ResetCounters()
	{
		skeletonsKilledCount = 0;
		devilsKilledCount = 0;
		cyclopsKilledCount = 0;
		enemiesKilledCount = 0;
		enemiesKilledInDragonModeCount = 0;
		enemiesKilledByFireballModeCount = 0;
		devilBossKilledCount = 0;
		dragonBossKilledCount = 0;
		coinsCollectedCount = 0;
		starsPickedCount = 0;
		currentScore = 0;
	}
}
