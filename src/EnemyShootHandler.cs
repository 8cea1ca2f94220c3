using UnityEngine;

/// <summary>
/// An enemy's shot: the fireball of a skeleton, a devil or a boss, or the rock a cyclops carries
/// and throws (EnemyHandler owns and fires them). InitElement launches it at the player; it is
/// free again once it has reached him, covered its range, or its enemy has died (EnemyHandler sets
/// state to DEAD). The harm is dealt by PlayerHandler.OnTriggerEnter, which reads its layer.
/// </summary>
[System.Serializable]
public class EnemyShootHandler : MonoBehaviour
{
	[System.NonSerialized]
	private static float SPEED = 10.0f;
	[System.NonSerialized]
	private static float RANGE = 60.0f;

	[HideInInspector]
	public bool isFree = true;
	[HideInInspector]
	public int state = EnemyHandler.NONE;

	private float travelled;
	private Vector3 dirVec = Vector3.zero;
	private Vector3 tmpVec = Vector3.zero;
	private Transform objectTransform;
	// Where a cyclops' rock is carried until thrown: EnemyHandler.Start puts it in the hand
	private Transform holderTransform;
	private Vector3 holdPosition;

	public virtual void Start()
	{
		// Start may be forced by InitElement or SoftInitElement; the engine's call then returns
		if (objectTransform != null)
			return;
		objectTransform = (Transform)GetComponent(typeof(Transform));
		holderTransform = objectTransform.parent;
		holdPosition = objectTransform.localPosition;
		FreeElement();
	}

	private void FreeElement()
	{
		isFree = true;
		state = EnemyHandler.NONE;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the shot back where it is carried, not flying: a cyclops' rock returns to the hand
	/// it left when last thrown.
	/// </summary>
	public virtual void SoftInitElement()
	{
		if (objectTransform == null)
			Start();
		isFree = false;
		state = EnemyHandler.NONE;
		objectTransform.parent = holderTransform;
		objectTransform.localPosition = holdPosition;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Launches the shot from (x, y, z), or from follow (the thrower's hand, keeping the thrower's
	/// x), at the player's middle where he will be when it meets him; a multiple shot aims anywhere
	/// across his lanes, so a volley spreads.
	/// </summary>
	public virtual void InitElement(float x, float y, float z, bool multipleShoot, Transform follow)
	{
		if (objectTransform == null)
			Start();
		isFree = false;
		state = EnemyHandler.LIVE;
		travelled = 0;

		if (follow != null)
		{
			tmpVec = follow.position;
			tmpVec.x = x;
		}
		else
			tmpVec = new Vector3(x, y, z);
		objectTransform.position = tmpVec;

		if (PlayerHandler.objectTransform != null)
		{
			tmpVec = PlayerHandler.objectTransform.position;
			tmpVec.y += 1;
			// He runs on into the shot: it aims where he will be once it has closed the gap, so a
			// shot from a devil's height comes down on him instead of passing over his head
			tmpVec.z += PlayerHandler.objectTransform.forward.z * PlayerHandler.currentSpeed * Vector3.Distance(tmpVec, objectTransform.position) / (SPEED + PlayerHandler.currentSpeed);
			if (multipleShoot)
				tmpVec.x += Random.Range(-PlayerHandler.LANE_HALF_WIDTH, PlayerHandler.LANE_HALF_WIDTH);
			dirVec = (tmpVec - objectTransform.position).normalized;
		}
		else
			dirVec = Vector3.forward;

		gameObject.SetActive(true);
	}

	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
			return;
		if (state == EnemyHandler.DEAD)
		{
			FreeElement();
			return;
		}
		// A carried rock rides its holder
		if (state != EnemyHandler.LIVE)
			return;

		float dt = Time.deltaTime;
		if (dt > 0.0625f)
			dt = 0.0625f;
		float step = SPEED * dt;
		objectTransform.position = objectTransform.position + dirVec * step;
		travelled += step;
		if (travelled >= RANGE)
			FreeElement();
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (state != EnemyHandler.LIVE)
			return;
		int otherLayer = other.gameObject.layer;
		// Spent on the player or on his invincibility field; freed on the next Update, so that
		// PlayerHandler's own OnTriggerEnter still sees it
		if (otherLayer == StageHandler.PLAYER || otherLayer == StageHandler.INVINCIBILITY_FIELD)
			state = EnemyHandler.DEAD;
	}
}
