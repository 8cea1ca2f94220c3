/*
 * Animates one TextMesh with a per-frame state machine: Init picks the starting phase, and Update
 * runs a fade-in that shrinks the text from scale 5 to 1 while alpha rises. A full-alpha phase
 * follows, where the type decides whether to stop, hold for waitTTL seconds or shrink to scale 0.
 * A shrink-out ends in Clear, leaving state NONE and the component disabled. Update does not check
 * the pause flag.
 */
using UnityEngine;

[System.Serializable]
public class SimpleTextHandler : MonoBehaviour
{
	public static int START_FADE_IN = 0;
	public static int NONE = -1;
	public static int COMPLETE_FADE_IN = 1;
	public static int START_FADE_OUT = 2;
	public static int COMPLETE_FADE_OUT = 3;
	public static int DONE = 4;
	/// <summary>
	/// TYPE_00 and TYPE_03 stop at DONE once opaque, TYPE_01 and TYPE_04 hold for waitTTL seconds
	/// and then shrink out, and TYPE_02 shrinks out as soon as alpha reaches 1.
	/// </summary>
	public static int TYPE_00 = 0;
	public static int TYPE_01 = 1;
	public static int TYPE_02 = 2;
	public static int TYPE_03 = 3;//same as 0 but keep visible
	public static int TYPE_04 = 4;//fade in wait some time then fade out and invisible
	
	[HideInInspector] public int state;//textFadeState
	public int type;
	public float waitTTL;
	
	private float acceleration;
	private float timer;
	
	public Transform textTransform;
	private MeshRenderer textRenderer;
	
	public SimpleTextHandler ()
	{
		state = NONE;
		type = NONE;
	}
   
    public void Awake ()
	{	
		textRenderer = (MeshRenderer) textTransform.GetComponent(typeof(Renderer));
	}
	
	public void Init (int fadeState)
	{
		enabled = true;
		state = fadeState;
		// Types 01 and 02 start with the renderer off, and no code in this class turns it back on.
		if (type == TYPE_01 || type == TYPE_02) textRenderer.enabled = false; //this way android text color gets set correctly
		else textRenderer.enabled = true;
		
		if (fadeState == START_FADE_IN)
		{
			acceleration = 5;
			textTransform.localScale = new Vector3(5,5,5);
			Color color = textRenderer.material.color;
	        color.a = 0;
	        textRenderer.material.color = color;
		}
		else if (fadeState == START_FADE_OUT)
		{
			acceleration = 1;
			textTransform.localScale = new Vector3(1,1,1);
		}
		else acceleration = 1;
		
		timer = 0;
	}
	
	public void Update ()
	{	 
		float dt = Time.deltaTime;
		if (dt > 0.0625f) dt = 0.0625f;
		
		if (state == START_FADE_IN)
		{
			if (LoopHandler.gameGfxQuality > 0)
			{
				// Scale falls 10 per second and reaches 1 after 0.4 s, while alpha rises only to
				// about 0.3; COMPLETE_FADE_IN then adds 4 per second, about 0.18 s more.
				acceleration -= dt * 10;
				
				Color color = textRenderer.material.color;
		        color.a = textRenderer.material.color.a + dt*0.75f;
		        textRenderer.material.color = color;
				
				textTransform.localScale = new Vector3(acceleration,acceleration,acceleration);
				
				if (textTransform.localScale.x <= 1)
				{
					state = COMPLETE_FADE_IN;
					textTransform.localScale = new Vector3(1,1,1);
					acceleration = 1;
				}
			}
			else
			{
				state = COMPLETE_FADE_IN;
				textTransform.localScale = new Vector3(1,1,1);
				
				Color color = textRenderer.material.color;
		        color.a = 1;
		        textRenderer.material.color = color;
			}
		}		
		else if (state == START_FADE_OUT)
		{
			if (LoopHandler.gameGfxQuality > 0)
			{
				// Scale shrinks 2.5 per second from 1 and reaches 0 after 0.4 s; alpha is left
				// unchanged on this path.
				acceleration -= (dt*2.5f);
				textTransform.localScale = new Vector3(acceleration,acceleration,acceleration);
				
				if (textTransform.localScale.x <= 0)
				{
					state = COMPLETE_FADE_OUT;
					textTransform.localScale = new Vector3(0,0,0);
				}
			}
			else
			{
				state = COMPLETE_FADE_OUT;
				textTransform.localScale = new Vector3(0,0,0);
				
				Color color = textRenderer.material.color;
		        color.a = 0;
		        textRenderer.material.color = color;
			}
		}
		else if (state == COMPLETE_FADE_IN)
		{	
			if (LoopHandler.gameGfxQuality > 0)
			{
				if (textRenderer.material.color.a < 1)
				{
					Color color = textRenderer.material.color;
			        color.a = textRenderer.material.color.a + dt*4;
			        textRenderer.material.color = color;
				}	
				else if (textRenderer.material.color.a != 1)
				{
					Color color01Set = textRenderer.material.color;
			        color01Set.a = 1;
			        textRenderer.material.color = color01Set;
				}
			}

			// These checks read this frame's alpha, so the step that takes alpha to 1 or above
			// also makes the type's transition.
			if (textRenderer.material.color.a >= 1)
			{
				if (type == TYPE_00 || type == TYPE_03) state = DONE;
			}
			
			if (textRenderer.material.color.a >= 1)
			{
				if (type == TYPE_01 || type == TYPE_04)
				{
					timer = timer + dt;
					// A waitTTL of 0 or less starts the shrink on the first frame at full alpha.
					if (timer >= waitTTL) 
					{
						timer = 0;
						state = START_FADE_OUT;
					}
				}
			}
			
			if (textRenderer.material.color.a >= 1)
			{
				if (type == TYPE_02) state = START_FADE_OUT;
			}
		}
		else if (state == COMPLETE_FADE_OUT)
		{
			// Clear then sets state to NONE, so a finished shrink-out leaves NONE rather than
			// DONE.
			state = DONE;
			this.Clear();
		}
	}
	
	public void Clear ()
	{
		enabled = false;
		
		state = NONE;
		
		// Under TYPE_03 the renderer stays on after Clear, so the text remains on screen.
		if (type != TYPE_03) 
		{
			textRenderer.enabled = false;
		}
	}
	
    public void OnDisable ()
	{
		Clear();
	}
}
