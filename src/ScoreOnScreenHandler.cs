/*
 * Shows a score text that pops in and then floats. Init places it at a small random offset and
 * sets the starting phase; Update shrinks it from scale 4 to 1 while fading it in, then drifts it
 * upward until waitTTL seconds pass, and Clear hides it. OnDisable also calls Clear, so disabling
 * the component hides the text.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreOnScreenHandler : MonoBehaviour
{
	public Transform textTransform;

	private MeshRenderer textRenderer;

	[HideInInspector]
	public int state;

	public float waitTTL;

	private float acceleration;

	private float timer;

	[NonSerialized]
	public static int START_FADE_IN;

	[NonSerialized]
	public static int NONE = -1;

	[NonSerialized]
	public static int FLOAT_UP = 1;

	[NonSerialized]
	public static int DONE = 2;

	public ScoreOnScreenHandler()
	{
		state = NONE;
	}

	public virtual void Awake()
	{
		textRenderer = (MeshRenderer)textTransform.GetComponent(typeof(Renderer));
	}

	public virtual void Init(int fadeState)
	{
		enabled = true;
		state = fadeState;
		// Only START_FADE_IN resets scale and alpha; starting in another phase keeps whatever the
		// text last had.
		if (state == START_FADE_IN)
		{
			acceleration = 4;
			textTransform.localScale = new Vector3(4, 4, 4);
			textRenderer.enabled = true;
			Color color = textRenderer.material.color;
			color.a = 0;
			textRenderer.material.color = color;
		}
		timer = 0;
		// The offset is x in [-0.12, 0.12] and y in [0, 0.085], so each display lands at a
		// slightly different spot.
		Vector2 offset = new Vector2(UnityEngine.Random.Range(-0.12f, 0.12f), UnityEngine.Random.Range(0, 0.085f));
		textTransform.localPosition = new Vector3(offset.x, offset.y, 0);
	}

	public virtual void Update()
	{
		float frameDelta = Time.deltaTime;
		if (!(frameDelta <= 0.0625f))
		{
			frameDelta = 0.0625f;
		}
		if (state == START_FADE_IN)
		{
			if (LoopHandler.gameGfxQuality > 0)
			{
				// Scale falls by 10 per second from 4 and reaches 1 after 0.3 s, while alpha rises
				// by 4 per second and passes 1 after 0.25 s.
				acceleration -= frameDelta * 10;
				Color color = textRenderer.material.color;
				color.a = textRenderer.material.color.a + frameDelta * 4;
				textRenderer.material.color = color;
				textTransform.localScale = new Vector3(acceleration, acceleration, acceleration);
				if (!(textTransform.localScale.x > 1f))
				{
					state = FLOAT_UP;
					textTransform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
			else
			{
				// With gameGfxQuality at 0 or below, the pop-in is skipped and the text appears at
				// full size and opacity at once.
				state = FLOAT_UP;
				textTransform.localScale = new Vector3(1f, 1f, 1f);
				Color color = textRenderer.material.color;
				color.a = 1f;
				textRenderer.material.color = color;
			}
		}
		else if (state == FLOAT_UP)
		{
			timer += frameDelta;
			if (!(timer < waitTTL))
			{
				state = DONE;
			}
			else
			{
				Vector3 localPosition = textTransform.localPosition;
				// Drifts up by 0.01 units per second in local space.
				localPosition.y = textTransform.localPosition.y + frameDelta * 0.01f;
				textTransform.localPosition = localPosition;
			}
		}
		else if (state == DONE)
		{
			state = DONE;
			Clear();
		}
	}

	public virtual void Clear()
	{
		enabled = false;
		state = NONE;
		textRenderer.enabled = false;
	}

	public virtual void OnDisable()
	{
		Clear();
	}
}
