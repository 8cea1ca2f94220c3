/*
 * Plays a one-shot intro logo as a per-frame state machine. Init starts it at FADEIN_TEXT_START,
 * and each Update advances it: the two name renderers fade in, then the logo and three notes are
 * started through their BounceEffect components, then all six parts fade out and are destroyed.
 * Awake must run first so the BounceEffect references are cached and every renderer starts hidden.
 * The public state can be read by a caller to detect DONE, and Clear stops the component and
 * resets it to NONE.
 */
using System;
using UnityEngine;

[Serializable]
public class LogoEffectHandler : MonoBehaviour
{
	[NonSerialized]
	public static int FADEIN_TEXT_START;

	public int state;

	/// <summary>
	/// Counts how many of the three notes have been started, from 0 to 3; only FADEIN_LOGO_UPDATE
	/// changes it.
	/// </summary>
	private int bounceCount;

	/// <summary>
	/// Accumulates seconds once the logo bounce has finished and the second name is opaque; it
	/// staggers the note starts at 0, 0.2 and 0.4 seconds.
	/// </summary>
	private float timer;

	public Renderer normeNixLogoRenderer;

	public Renderer normeNixName01Renderer;

	public Renderer normeNixName02Renderer;

	public Renderer normeNixNote01Renderer;

	public Renderer normeNixNote02Renderer;

	public Renderer normeNixNote03Renderer;

	private BounceEffect normeNixLogoScript;

	private BounceEffect normeNixNote01Script;

	private BounceEffect normeNixNote02Script;

	private BounceEffect normeNixNote03Script;

	public LogoEffectHandler()
	{
		state = NONE;
	}

	[NonSerialized]
	public static int NONE = -1;

	[NonSerialized]
	public static int FADEIN_TEXT_UPDATE = 1;

	[NonSerialized]
	public static int FADEIN_TEXT_DONE = 2;

	[NonSerialized]
	public static int FADEIN_LOGO_START = 3;

	[NonSerialized]
	public static int FADEIN_LOGO_UPDATE = 4;

	[NonSerialized]
	public static int FADEIN_LOGO_DONE = 5;

	[NonSerialized]
	public static int DONE = 6;

	public virtual void Awake()
	{
		// Only the logo and the three notes carry a BounceEffect; the two name renderers are
		// animated by alpha alone.
		normeNixLogoScript = normeNixLogoRenderer.GetComponent(typeof(BounceEffect)) as BounceEffect;
		normeNixNote01Script = normeNixNote01Renderer.GetComponent(typeof(BounceEffect)) as BounceEffect;
		normeNixNote02Script = normeNixNote02Renderer.GetComponent(typeof(BounceEffect)) as BounceEffect;
		normeNixNote03Script = normeNixNote03Renderer.GetComponent(typeof(BounceEffect)) as BounceEffect;
		// Hiding all six parts keeps the logo invisible from load until Init starts the sequence.
		normeNixLogoRenderer.enabled = false;
		normeNixName01Renderer.enabled = false;
		normeNixName02Renderer.enabled = false;
		normeNixNote01Renderer.enabled = false;
		normeNixNote02Renderer.enabled = false;
		normeNixNote03Renderer.enabled = false;
	}

	public virtual void Init()
	{
		// Re-enables the component so Update runs again after Clear or the DONE step turned it
		// off.
		enabled = true;
		state = FADEIN_TEXT_START;
	}

	public virtual void Update()
	{
		float frameDelta = Time.deltaTime;
		// Caps the step at 0.0625 s so one long frame cannot push a fade far past its threshold in
		// a single jump.
		if (!(frameDelta <= 0.0625f))
		{
			frameDelta = 0.0625f;
		}
		if (state == FADEIN_TEXT_START)
		{
			// Alpha is zeroed before the first frame is drawn, so the names appear from fully
			// transparent.
			normeNixName01Renderer.enabled = true;
			normeNixName02Renderer.enabled = true;
			Color name01Color = normeNixName01Renderer.material.color;
			name01Color.a = 0;
			normeNixName01Renderer.material.color = name01Color;
			Color name02Color = normeNixName02Renderer.material.color;
			name02Color.a = 0;
			normeNixName02Renderer.material.color = name02Color;
			state = FADEIN_TEXT_UPDATE;
		}
		else if (state == FADEIN_TEXT_UPDATE)
		{
			Color name01Color = normeNixName01Renderer.material.color;
			// The first name gains 0.7 alpha per second; reaching 0.4 takes about 0.57 s, and only
			// then does the second name begin to fade.
			name01Color.a = normeNixName01Renderer.material.color.a + frameDelta * 0.7f;
			normeNixName01Renderer.material.color = name01Color;
			if (!(normeNixName01Renderer.material.color.a < 0.4f))
			{
				state = FADEIN_TEXT_DONE;
			}
		}
		else if (state == FADEIN_TEXT_DONE)
		{
			// Add-then-clamp pattern used for both names in this and the next two states: below 1
			// the alpha grows by 0.7 per second, and an overshoot such as 0.98 + 0.0625 × 0.7 =
			// 1.004 is set back to exactly 1 on the following frame.
			if (!(normeNixName02Renderer.material.color.a >= 1f))
			{
				Color name02Color = normeNixName02Renderer.material.color;
				name02Color.a = normeNixName02Renderer.material.color.a + frameDelta * 0.7f;
				normeNixName02Renderer.material.color = name02Color;
			}
			else if (!(normeNixName02Renderer.material.color.a <= 1f))
			{
				Color name02Color = normeNixName02Renderer.material.color;
				name02Color.a = 1f;
				normeNixName02Renderer.material.color = name02Color;
			}
			if (!(normeNixName01Renderer.material.color.a >= 1f))
			{
				Color name01Color = normeNixName01Renderer.material.color;
				name01Color.a = normeNixName01Renderer.material.color.a + frameDelta * 0.7f;
				normeNixName01Renderer.material.color = name01Color;
			}
			else if (!(normeNixName01Renderer.material.color.a <= 1f))
			{
				Color name01Color = normeNixName01Renderer.material.color;
				name01Color.a = 1f;
				normeNixName01Renderer.material.color = name01Color;
			}
			// The logo starts when the second name is 60% visible, about 0.86 s after it began, so
			// the names are still fading while the logo appears.
			if (!(normeNixName02Renderer.material.color.a < 0.6f))
			{
				state = FADEIN_LOGO_START;
			}
		}
		else if (state == FADEIN_LOGO_START)
		{
			normeNixLogoRenderer.enabled = true;
			// This state lasts a single frame, so the logo's BounceEffect is started once; the
			// name fades continue so they lose no frame.
			normeNixLogoScript.Init();
			if (!(normeNixName02Renderer.material.color.a >= 1f))
			{
				Color name02Color = normeNixName02Renderer.material.color;
				name02Color.a = normeNixName02Renderer.material.color.a + frameDelta * 0.7f;
				normeNixName02Renderer.material.color = name02Color;
			}
			else if (!(normeNixName02Renderer.material.color.a <= 1f))
			{
				Color name02Color = normeNixName02Renderer.material.color;
				name02Color.a = 1f;
				normeNixName02Renderer.material.color = name02Color;
			}
			if (!(normeNixName01Renderer.material.color.a >= 1f))
			{
				Color name01Color = normeNixName01Renderer.material.color;
				name01Color.a = normeNixName01Renderer.material.color.a + frameDelta * 0.7f;
				normeNixName01Renderer.material.color = name01Color;
			}
			else if (!(normeNixName01Renderer.material.color.a <= 1f))
			{
				Color name01Color = normeNixName01Renderer.material.color;
				name01Color.a = 1f;
				normeNixName01Renderer.material.color = name01Color;
			}
			state = FADEIN_LOGO_UPDATE;
		}
		else if (state == FADEIN_LOGO_UPDATE)
		{
			if (!(normeNixName02Renderer.material.color.a >= 1f))
			{
				Color name02Color = normeNixName02Renderer.material.color;
				name02Color.a = normeNixName02Renderer.material.color.a + frameDelta * 0.7f;
				normeNixName02Renderer.material.color = name02Color;
			}
			else if (!(normeNixName02Renderer.material.color.a <= 1f))
			{
				Color name02Color = normeNixName02Renderer.material.color;
				name02Color.a = 1f;
				normeNixName02Renderer.material.color = name02Color;
			}
			if (!(normeNixName01Renderer.material.color.a >= 1f))
			{
				Color name01Color = normeNixName01Renderer.material.color;
				name01Color.a = normeNixName01Renderer.material.color.a + frameDelta * 0.7f;
				normeNixName01Renderer.material.color = name01Color;
			}
			else if (!(normeNixName01Renderer.material.color.a <= 1f))
			{
				Color name01Color = normeNixName01Renderer.material.color;
				name01Color.a = 1f;
				normeNixName01Renderer.material.color = name01Color;
			}
			// The notes wait until the logo's BounceEffect is no longer enabled and the second
			// name is fully opaque.
			if (!normeNixLogoScript.enabled && !(normeNixName02Renderer.material.color.a < 1f))
			{
				timer += frameDelta;
				// The if-else chain starts at most one note per frame: the first at once, the
				// second when timer reaches 0.2 s and the third at 0.4 s.
				if (bounceCount == 0)
				{
					normeNixNote01Renderer.enabled = true;
					normeNixNote01Script.Init();
					bounceCount++;
				}
				else if (!(timer < 0.2f) && bounceCount == 1)
				{
					normeNixNote02Renderer.enabled = true;
					normeNixNote02Script.Init();
					bounceCount++;
				}
				else if (!(timer < 0.4f) && bounceCount == 2)
				{
					normeNixNote03Renderer.enabled = true;
					normeNixNote03Script.Init();
					bounceCount++;
				}
				// Moves on only after all three notes are started and the third note's
				// BounceEffect is no longer enabled.
				if (!normeNixNote03Script.enabled && bounceCount == 3)
				{
					state = FADEIN_LOGO_DONE;
				}
			}
		}
		else if (state == FADEIN_LOGO_DONE)
		{
			// All six parts lose 0.5 alpha per second together, so from full opacity the fade
			// lasts 2 s.
			Color logoColor = normeNixLogoRenderer.material.color;
			logoColor.a = normeNixLogoRenderer.material.color.a - frameDelta * 0.5f;
			normeNixLogoRenderer.material.color = logoColor;
			Color name01Color = normeNixName01Renderer.material.color;
			name01Color.a = normeNixName01Renderer.material.color.a - frameDelta * 0.5f;
			normeNixName01Renderer.material.color = name01Color;
			Color name02Color = normeNixName02Renderer.material.color;
			name02Color.a = normeNixName02Renderer.material.color.a - frameDelta * 0.5f;
			normeNixName02Renderer.material.color = name02Color;
			Color note01Color = normeNixNote01Renderer.material.color;
			note01Color.a = normeNixNote01Renderer.material.color.a - frameDelta * 0.5f;
			normeNixNote01Renderer.material.color = note01Color;
			Color note02Color = normeNixNote02Renderer.material.color;
			note02Color.a = normeNixNote02Renderer.material.color.a - frameDelta * 0.5f;
			normeNixNote02Renderer.material.color = note02Color;
			Color note03Color = normeNixNote03Renderer.material.color;
			note03Color.a = normeNixNote03Renderer.material.color.a - frameDelta * 0.5f;
			normeNixNote03Renderer.material.color = note03Color;
			// Only the logo's alpha decides when this phase ends.
			if (!(normeNixLogoRenderer.material.color.a > 0))
			{
				state = DONE;
			}
		}
		else if (state == DONE)
		{
			// The logo's parts are destroyed once; the component then stops updating and stays
			// DONE until LoopHandler clears it.
			UnityEngine.Object.Destroy(normeNixLogoRenderer.gameObject);
			UnityEngine.Object.Destroy(normeNixName01Renderer.gameObject);
			UnityEngine.Object.Destroy(normeNixName02Renderer.gameObject);
			UnityEngine.Object.Destroy(normeNixNote01Renderer.gameObject);
			UnityEngine.Object.Destroy(normeNixNote02Renderer.gameObject);
			UnityEngine.Object.Destroy(normeNixNote03Renderer.gameObject);
			enabled = false;
		}
	}

	public virtual void Clear()
	{
		// Stops Update and returns to NONE without changing any renderer's visibility.
		enabled = false;
		state = NONE;
	}
}
