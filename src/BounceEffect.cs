using UnityEngine;

/// <summary>
/// Pops its object in: the scale springs up from nothing, overshoots and settles on the object's
/// own scale in shrinking bounces, then the effect turns itself off (the splash waits for that,
/// LogoEffectHandler.cs). On the logo and its notes, the in-game power-up buttons and the
/// current-mission frame, which nothing else shows or hides: Init shows it, Clear hides it.
/// </summary>
[System.Serializable]
public class BounceEffect : MonoBehaviour
{
	[System.NonSerialized]
	private static int DEFAULT_BOUNCES = 3;
	[System.NonSerialized]
	private static float DEFAULT_SPEED = 3.2f;
	// How much of its overshoot each bounce keeps from the one before
	[System.NonSerialized]
	private static float DAMPING = 0.4f;

	private int bounceCount;
	private float speed;
	private float timer;
	private Vector3 baseScale = Vector3.zero;
	private Transform objectTransform;

	public virtual void Awake()
	{
		// Init may run before the engine's Awake, on an object that is still inactive; the
		// second call then returns so the effect is not switched off under way
		if (objectTransform != null)
			return;
		objectTransform = (Transform)GetComponent(typeof(Transform));
		baseScale = objectTransform.localScale;
		// Idle until Init
		enabled = false;
	}

	public virtual void Init()
	{
		Init(DEFAULT_BOUNCES, DEFAULT_SPEED);
	}

	/// <summary>
	/// bounces: how many times the scale swings past the object's size; bounceSpeed: swings per
	/// second.
	/// </summary>
	public virtual void Init(int bounces, float bounceSpeed)
	{
		if (objectTransform == null)
			Awake();
		enabled = true;
		bounceCount = bounces;
		speed = bounceSpeed;
		timer = 0;
		objectTransform.localScale = Vector3.zero;
		gameObject.SetActive(true);
	}

	public virtual void Update()
	{
		float dt = Time.deltaTime;
		if (dt > 0.0625f)
			dt = 0.0625f;
		timer += dt * speed;
		// 1 - cos starts at 0, reaches full size at each half swing and peaks in between; it ends
		// half a swing after the last peak, where it is back at full size
		if (timer >= bounceCount + 0.5f)
		{
			objectTransform.localScale = baseScale;
			enabled = false;
			return;
		}
		float scale = 1 - Mathf.Cos(timer * 3.14159f) * Mathf.Pow(DAMPING, timer);
		objectTransform.localScale = baseScale * scale;
	}

	public virtual void Clear()
	{
		if (objectTransform == null)
			Awake();
		enabled = false;
		objectTransform.localScale = baseScale;
		gameObject.SetActive(false);
	}
}
