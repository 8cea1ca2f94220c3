using UnityEngine;

/// <summary>
/// One of the player's shots, pooled by PlayerHandler (one pool per weapon). InitElement puts it
/// at the player and sends it along his running direction, turned by its spread slot; it flies
/// until it has covered its range or an enemy or obstacle has taken it, and is then free again.
/// The damage is dealt by EnemyHandler and ElementHandler, which read this object's layer and tag.
/// </summary>
[System.Serializable]
public class ShootHandler : MonoBehaviour
{
	[System.NonSerialized]
	private static int NONE = -1;
	[System.NonSerialized]
	private static int LIVE = 1;
	[System.NonSerialized]
	private static int DEAD = 2;
	// Directions are the slots of a volley: CENTRAL flies straight ahead, the slots after it
	// alternate right and left, each pair one SPREAD_ANGLE wider (arrows pass 0 to 3).
	[System.NonSerialized]
	public static int CENTRAL = 0;
	[System.NonSerialized]
	private static float SPREAD_ANGLE = 8.0f;
	// Sub-states of a shot with a SeekerHandler below it (sword, arrows, super fireball)
	[System.NonSerialized]
	public static int SEARCH_TARGET = 1;
	[System.NonSerialized]
	public static int GO_TO_TARGET = 2;
	[System.NonSerialized]
	private static float SPEED = 35.0f;
	// Ranges are distances flown. The shop's "Range extended" levels get the longer one; the
	// super fireball has to reach what its wide seeker finds.
	[System.NonSerialized]
	private static float RANGE = 60.0f;
	[System.NonSerialized]
	private static float RANGE_EXTENDED = 75.0f;
	[System.NonSerialized]
	private static float FIREBALL_RANGE = 100.0f;
	// Counts the super fireballs of a run (reset by PlayerHandler.Start); they take the first
	// three spread slots in turn, so a burst fans out.
	[System.NonSerialized]
	public static int fireballNumber = 0;

	[HideInInspector]
	public bool isFree = true;
	[HideInInspector]
	public int subState = NONE;
	// Points back along the flight, from the target to the shot, as SeekerHandler sets it
	[HideInInspector]
	public Vector3 dirVec = Vector3.zero;
	// Set by SeekerHandler; runtime only, so never serialized
	[System.NonSerialized]
	public Transform targetTransform;
	[System.NonSerialized]
	public EnemyHandler targetScript;

	private int state = NONE;
	private int hitsLeft;
	private float range;
	private float travelled;
	private Vector3 tmpVec = Vector3.zero;
	private Transform objectTransform;
	private SeekerHandler seekerScript;

	public virtual void Start()
	{
		// Start may be forced by InitElement before the engine calls it; the second call returns
		if (objectTransform != null)
			return;
		objectTransform = (Transform)GetComponent(typeof(Transform));
		Component[] seekers = GetComponentsInChildren(typeof(SeekerHandler), true);
		if (seekers.Length > 0)
			seekerScript = (SeekerHandler)seekers[0];
		FreeElement();
	}

	private void FreeElement()
	{
		isFree = true;
		state = NONE;
		subState = NONE;
		gameObject.SetActive(false);
	}

	public virtual void InitElement(float x, float y, float z, int dir)
	{
		if (objectTransform == null)
			Start();
		// The arrow and fireball pools switch off the object above the shot (PlayerHandler.Start)
		if (objectTransform.parent != null && !objectTransform.parent.gameObject.activeSelf)
			objectTransform.parent.gameObject.SetActive(true);

		isFree = false;
		state = LIVE;
		travelled = 0;
		targetTransform = null;
		targetScript = null;
		objectTransform.position = new Vector3(x, y, z);

		bool superFireball = gameObject.layer == StageHandler.EXPLOSION;
		if (superFireball)
		{
			dir = fireballNumber % 3;
			fireballNumber++;
		}
		float angle = ((dir + 1) / 2) * SPREAD_ANGLE * 0.0174533f;
		if (dir % 2 == 0)
			angle = -angle;
		Vector3 flight = PlayerHandler.objectTransform.forward * Mathf.Cos(angle) + PlayerHandler.objectTransform.right * Mathf.Sin(angle);
		dirVec = flight * -1.0f;

		// What the shop's weapon levels promise (LoopHandler.UnlockItem's messages)
		range = RANGE;
		if ((CompareTag(StageHandler.WPN_SPEAR) && LoopHandler.wpnSpearLevel >= 3) || (CompareTag(StageHandler.WPN_DAGGER) && LoopHandler.wpnDaggerLevel >= 4) || (CompareTag(StageHandler.WPN_ARROWS) && LoopHandler.wpnArrowsLevel >= 4) || (CompareTag(StageHandler.WPN_SWORD) && LoopHandler.wpnSwordLevel >= 4))
			range = RANGE_EXTENDED;
		else if (superFireball)
			range = FIREBALL_RANGE;
		hitsLeft = 1;
		if (CompareTag(StageHandler.WPN_SPEAR) && LoopHandler.wpnSpearLevel >= 6) // pierces 1 enemy
			hitsLeft = 2;
		else if (CompareTag(StageHandler.WPN_SWORD)) // target +1 at levels 3 and 6
		{
			if (LoopHandler.wpnSwordLevel >= 3)
				hitsLeft++;
			if (LoopHandler.wpnSwordLevel >= 6)
				hitsLeft++;
		}

		if (seekerScript != null)
		{
			seekerScript.InitSeeker();
			subState = SEARCH_TARGET;
		}
		else
			subState = NONE;

		gameObject.SetActive(true);
	}

	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
			return;
		if (state == DEAD)
		{
			FreeElement();
			return;
		}
		if (state != LIVE)
			return;

		float dt = Time.deltaTime;
		if (dt > 0.0625f)
			dt = 0.0625f;

		if (subState == GO_TO_TARGET)
		{
			// A target killed or pooled meanwhile is given up, and the seeker looks again
			if (targetScript.isFree || targetScript.state == EnemyHandler.DEAD)
				subState = SEARCH_TARGET;
			else
			{
				// Aims one unit above the enemy's pivot, as SeekerHandler does
				tmpVec = targetTransform.position;
				tmpVec.y += 1;
				dirVec = (objectTransform.position - tmpVec).normalized;
			}
		}

		float step = SPEED * dt;
		objectTransform.position = objectTransform.position - dirVec * step;
		travelled += step;
		if (travelled >= range)
			FreeElement();
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (state != LIVE)
			return;
		int otherLayer = other.gameObject.layer;
		if (otherLayer != StageHandler.ENEMY_01 && otherLayer != StageHandler.ENEMY_02)
			return;

		EnemyHandler enemyScript = (EnemyHandler)other.gameObject.GetComponent(typeof(EnemyHandler));
		if (enemyScript != null)
		{
			// An enemy killed by this very hit may already read DEAD, so only a pooled one is
			// passed through
			if (enemyScript.isFree)
				return;
			hitsLeft--;
			if (hitsLeft > 0)
			{
				// A sword with targets left looks for the next one; a piercing spear flies on
				if (seekerScript != null)
					subState = SEARCH_TARGET;
				return;
			}
		}
		else
		{
			// Obstacles stop a shot, but small ones are flown over (they give no hit sound
			// either, ElementHandler.OnTriggerEnter); enemy shots are ignored
			ElementHandler elementScript = (ElementHandler)other.gameObject.GetComponent(typeof(ElementHandler));
			if (elementScript == null || elementScript.isFree || other.CompareTag(StageHandler.OBSTACLE_SMALL))
				return;
		}
		// Freed on the next Update, so the enemy's or obstacle's own OnTriggerEnter still sees it
		state = DEAD;
	}
}
