/*
 * Plays a timed notice made of two TextMesh lines, driven by a per-frame state machine in Update.
 * Init, or InitAdvanced after it sets the texts and colors, resets both lines to invisible at
 * double scale and starts the first message. Each message zooms from scale 2 down to 1 while
 * fading in, holds for 1.5 seconds, then grows back to 2 while fading out. Only TYPE_NOTIFY_01
 * chains into the second message; any other type stops at DONE after the first. Clear hides both
 * lines and disables the component, and disabling the component runs Clear.
 */
using UnityEngine;

[System.Serializable]
public class Simple2TextHandler : MonoBehaviour
{
	/// <summary>
	/// State values for the fade machine; Update acts only on the six message phases, so NONE and
	/// DONE leave both lines untouched.
	/// </summary>
	public static int MSG01_FADE_IN = 0;
	public static int NONE = -1;
	public static int MSG01_FADE_WAIT = 1;
	public static int MSG01_FADE_OUT = 2;
	public  static int MSG02_FADE_IN = 3;
	public  static int MSG02_FADE_WAIT = 4;
	public  static int MSG02_FADE_OUT = 5;
	public static int DONE = 6;
	/// <summary>
	/// Only TYPE_NOTIFY_01 is ever compared against, so any other type value plays just the first
	/// message.
	/// </summary>
	public static int TYPE_NOTIFY_01 = 0;
	public static int TYPE_NOTIFY_02 = 1;
	[HideInInspector] public int state;//textFadeState
	
	private int type;	
	
	private float fadeWaitTimer;
	/// <summary>
	/// Holds the current uniform scale during a zoom-in; Init and the end of each hold restart it
	/// at 2.
	/// </summary>
	private float acceleration;
	
	public TextMesh textMsg01;
	public TextMesh textMsg02;
	public Transform textMsg01Transform;
	public Transform textMsg02Transform;
	private MeshRenderer textMsg01Renderer;
	private MeshRenderer textMsg02Renderer;
	
	/// <summary>
	/// Until Init runs, state NONE makes Update do nothing.
	/// </summary>
	public Simple2TextHandler()
	{
		state = NONE;
		type = NONE;
	}
   
    public void Awake ()
	{
		// Renderers are cached here, so Init and Clear work only after Awake has run; the Renderer
		// found on each text transform is cast to MeshRenderer.
		textMsg01Renderer = (MeshRenderer) textMsg01Transform.GetComponent(typeof(Renderer));
		textMsg02Renderer = (MeshRenderer) textMsg02Transform.GetComponent(typeof(Renderer));
	}
	
	public void Init (int textType)
	{
		enabled = true;
		
		state = MSG01_FADE_IN;
		
		type = textType;
		
		fadeWaitTimer = 0;
		
		acceleration = 2;
		
		textMsg01Renderer.gameObject.SetActive(true);
		textMsg01Renderer.enabled = true;
		Color msg01Color = textMsg01Renderer.material.color;
        msg01Color.a = 0;
        textMsg01Renderer.material.color = msg01Color;
		textMsg01Transform.localScale = new Vector3(2,2,2);
		
		
		textMsg02Renderer.gameObject.SetActive(true);
		textMsg02Renderer.enabled = true;
		Color msg02Color = textMsg02Renderer.material.color;
        msg02Color.a = 0;
        textMsg02Renderer.material.color = msg02Color;
		textMsg02Transform.localScale = new Vector3(2,2,2);

	}
	
	/// <summary>
	/// The colors are written before Init, which then zeroes their alpha, so only the RGB of
	/// msgColor01 and msgColor02 carries into the fade.
	/// </summary>
	public void InitAdvanced (int textType, string msgText01, string msgText02, Color msgColor01, Color msgColor02)
	{
		textMsg01.text = msgText01;
		textMsg02.text = msgText02;
		
		textMsg01Renderer.material.color = msgColor01;
		textMsg02Renderer.material.color = msgColor02;
		
		Init(textType);
	}
	
	public void Update ()
	{
		// While paused nothing advances, including the hold timer.
		if (LoopHandler.gameInPause) return;
		
		float dt = Time.deltaTime;
		// A long frame advances the animation by at most 1/16 second, so a single hitch cannot
		// skip most of a phase.
		if (dt > 0.0625f) dt = 0.0625f;
		
		if (state == MSG01_FADE_IN)
		{
			// With graphics quality above 0 the zoom is animated; otherwise the phase snaps to its
			// end values in one frame.
			if (LoopHandler.gameGfxQuality > 0)
			{
				// Scale falls 6 per second from 2 and reaches 1 after about 0.17 s, when alpha,
				// rising 1 per second, is only near 0.17; the hold phase finishes the fade.
				acceleration -= dt * 6;
				
				Color color = textMsg01Renderer.material.color;
		        color.a = textMsg01Renderer.material.color.a + dt;
		        textMsg01Renderer.material.color = color;
				
				textMsg01Transform.localScale = new Vector3(acceleration,acceleration,acceleration);
				
				if (textMsg01Transform.localScale.x <= 1)
				{
					state = MSG01_FADE_WAIT;
					textMsg01Transform.localScale = new Vector3(1,1,1);
				}
			}
			else
			{
				state = MSG01_FADE_WAIT;
				textMsg01Transform.localScale = new Vector3(1,1,1);
				
				Color color = textMsg01Renderer.material.color;
		        color.a = 1;
		        textMsg01Renderer.material.color = color;
			}
		}
		else if (state == MSG01_FADE_WAIT)
		{
			// The hold lasts 1.5 s of unpaused time, and acceleration is reset to 2 so the next
			// zoom starts from double scale.
			fadeWaitTimer = fadeWaitTimer + dt;
			if (fadeWaitTimer >= 1.5f) 
			{
				state = MSG01_FADE_OUT;
				fadeWaitTimer = 0;
				acceleration = 2;
			}
			
			if (LoopHandler.gameGfxQuality > 0)
			{
				// Alpha keeps rising until it reaches 1; if an increment overshoots past 1, the
				// next frame sets it back to exactly 1.
				if (textMsg01Renderer.material.color.a < 1)
				{
					Color color = textMsg01Renderer.material.color;
			        color.a = textMsg01Renderer.material.color.a + dt;
			        textMsg01Renderer.material.color = color;
				}	
				else if (textMsg01Renderer.material.color.a != 1)
				{
					Color color = textMsg01Renderer.material.color;
			        color.a = 1;
			        textMsg01Renderer.material.color = color;
				}
			}
		}				
		else if (state == MSG01_FADE_OUT)
		{
			if (LoopHandler.gameGfxQuality > 0)
			{
				Color color = textMsg01Renderer.material.color;
		        // Alpha falls 3 per second and scale grows 3 per second, so both reach their end
		        // values (alpha 0, scale 2) after about 0.33 s, and are then pinned exactly.
		        color.a = textMsg01Renderer.material.color.a - dt*3;
		        textMsg01Renderer.material.color = color;
				textMsg01Transform.localScale = textMsg01Transform.localScale + new Vector3(dt*3, dt*3,dt*3);
				
				if (textMsg01Transform.localScale.x >= 2)
				{
					if (type == TYPE_NOTIFY_01) state = MSG02_FADE_IN;
					else state = DONE;
						
					Color color01Set = textMsg01Renderer.material.color;
			        color01Set.a = 0;
			        textMsg01Renderer.material.color = color01Set;
			        textMsg01Transform.localScale = new Vector3(2,2,2);
				}
			}
			else
			{
				if (type == TYPE_NOTIFY_01) state = MSG02_FADE_IN;
				else state = DONE;
					
				Color color01Set = textMsg01Renderer.material.color;
		        color01Set.a = 0;
		        textMsg01Renderer.material.color = color01Set;
		        textMsg01Transform.localScale = new Vector3(2,2,2);
			}
			
			
			
			// For two-message notices the second line zooms in during the first line's fade-out,
			// its scale dropping 3 per second from 2 so it reaches 1 as the first line reaches 2.
			// This block also runs in the frame that switches state to MSG02_FADE_IN.
			if (type == TYPE_NOTIFY_01)
			{
				if (LoopHandler.gameGfxQuality > 0)
				{
					acceleration -= dt*3;
				
					Color color = textMsg02Renderer.material.color;
			        color.a = textMsg02Renderer.material.color.a + dt;
			        textMsg02Renderer.material.color = color;
					
					textMsg02Transform.localScale = new Vector3(acceleration,acceleration,acceleration);
					
					if (textMsg02Transform.localScale.x <= 1)
					{
						Color color02Set = textMsg02Renderer.material.color;
				        color02Set.a = 1;
				        textMsg02Renderer.material.color = color02Set;
				        textMsg02Transform.localScale = new Vector3(1,1,1);
					}
				}
				else
				{
					Color color02Set = textMsg02Renderer.material.color;
			        color02Set.a = 1;
			        textMsg02Renderer.material.color = color02Set;
			        textMsg02Transform.localScale = new Vector3(1,1,1);
				}
			}
		}						
		else if (state == MSG02_FADE_IN)
		{
			if (LoopHandler.gameGfxQuality > 0)
			{
				// acceleration carries over from the fade-out block; if the second line already
				// reached scale 1 there, this phase ends on its first frame.
				acceleration -= dt*3;
				
				Color color = textMsg02Renderer.material.color;
		        color.a = textMsg02Renderer.material.color.a + dt;
		        textMsg02Renderer.material.color = color;
				
				textMsg02Transform.localScale = new Vector3(acceleration,acceleration,acceleration);
				
				if (textMsg02Transform.localScale.x <= 1)
				{
					state = MSG02_FADE_WAIT;
					textMsg02Transform.localScale = new Vector3(1,1,1);
				}
			}
			else
			{
				state = MSG02_FADE_WAIT;
				textMsg02Transform.localScale = new Vector3(1,1,1);
				
				Color color = textMsg02Renderer.material.color;
		        color.a = 1;
		        textMsg02Renderer.material.color = color;
			}
		}
		else if (state == MSG02_FADE_WAIT)
		{
			// fadeWaitTimer was zeroed when the first hold ended, so the second line also holds
			// for a full 1.5 s.
			fadeWaitTimer = fadeWaitTimer + dt;
			if (fadeWaitTimer >= 1.5f) 
			{
				state = MSG02_FADE_OUT;
				fadeWaitTimer = 0;
				acceleration = 2;
			}
			
			if (LoopHandler.gameGfxQuality > 0)
			{
				if (textMsg02Renderer.material.color.a < 1)
				{
					Color color = textMsg02Renderer.material.color;
			        color.a = textMsg02Renderer.material.color.a + dt;
			        textMsg02Renderer.material.color = color;
				}	
				else if (textMsg02Renderer.material.color.a != 1)
				{
					Color color = textMsg02Renderer.material.color;
			        color.a = 1;
			        textMsg02Renderer.material.color = color;
				}
			}
		}
		else if (state == MSG02_FADE_OUT)
		{
			if (LoopHandler.gameGfxQuality > 0)
			{
				Color color = textMsg02Renderer.material.color;
		        color.a = textMsg02Renderer.material.color.a - dt*3;
		        textMsg02Renderer.material.color = color;
				textMsg02Transform.localScale = textMsg02Transform.localScale + new Vector3(dt*3, dt*3,dt*3);
				
				if (textMsg02Transform.localScale.x >= 2)
				{
					// DONE stops all animation but leaves the component enabled and both objects
					// active at alpha 0; only Clear, or disabling the component, deactivates them.
					state = DONE;
						
					Color color02Set = textMsg02Renderer.material.color;
			        color02Set.a = 0;
			        textMsg02Renderer.material.color = color02Set;
			        textMsg02Transform.localScale = new Vector3(2,2,2);
				}
			}
			else
			{
				state = DONE;
					
				Color color02Set = textMsg02Renderer.material.color;
		        color02Set.a = 0;
		        textMsg02Renderer.material.color = color02Set;
		        textMsg02Transform.localScale = new Vector3(2,2,2);
			}
		}
	}
	
	public void Clear ()
	{
		enabled = false;
		
		state = NONE;
		
		// Deactivates both text objects and their renderers; Init reactivates them, so one handler
		// can be replayed.
		textMsg01Renderer.gameObject.SetActive(false);
		textMsg01Renderer.enabled = false;
		
		textMsg02Renderer.gameObject.SetActive(false);
		textMsg02Renderer.enabled = false;
	}
	
    public void OnDisable ()
	{
		Clear();
	}
}
