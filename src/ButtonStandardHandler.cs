using UnityEngine;

[System.Serializable]
public class ButtonStandardHandler : MonoBehaviour {
	
	[HideInInspector]
	public	int	state = RELEASED;
	public static int WAITING = -1;
	public static int PRESSED = 1;
	public static int RELEASED = 0;
	
	private	int	graphicFxType = COLOR_CHANGE;
	public static int FX_NONE = -1;
	public static int COLOR_CHANGE = 0;
	public static int SCALE_DOWN = 1;
	
	public		bool fixColor = false;
	public		Color pressedColor = Color.cyan;
	public		Color	baseColor = Color.white;
	private float	changeColorTimer = 0.0f;
	
	private	Vector3 baseScale = Vector3.zero;
	
	private	MeshRenderer buttonRenderer;
	private Transform buttonTransform;
	
	
	public	void Awake () 
	{
		// The cast throws if the renderer found is not a MeshRenderer.
		this.buttonRenderer = (MeshRenderer)this.GetComponent(typeof(Renderer));
		this.buttonTransform = (Transform)this.GetComponent(typeof(Transform));
		// Read from the shared material before any per-instance copy, so every later reset goes
		// back to the colour the asset had.
		this.baseColor = this.buttonRenderer.sharedMaterial.color;
		this.baseScale = this.buttonTransform.localScale;
	}
	
	
	/***
	 *Launches the handler giving it a feedback effect and a SFX effect
	 *type: 0 plays AudioManager.UI_BUTTON_PRESSED, 1 plays AudioManager.UI_TOUCH_TO_START, anything else plays nothing
	 */
	public void Init (int sfxType) 
	{
        this.enabled = true;
        this.state = PRESSED;
        this.graphicFxType = COLOR_CHANGE;
        this.changeColorTimer = 0.0f;
        // With fixColor set the renderer colour is never touched here or in Clear, so a colour set
        // elsewhere is kept.
        if (!this.fixColor)
            this.buttonRenderer.material.color = this.baseColor;
        
		if (sfxType == 0)
			AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
		else if (sfxType == 1)
			AudioManager.PlaySoundFX(AudioManager.UI_TOUCH_TO_START);
    }

	
	/***
	 *Launches the handler giving it a custom feedback effect and a SFX effect
	 *type: 
	 *AudioManager.UI_BUTTON_PRESSED || AudioManager.UI_TOUCH_TO_START || AudioManager.NO_SFX
	 *ButtonStandardHandler.COLOR_CHANGE || ButtonStandardHandler.SCALE_DOWN || ButtonStandardHandler.FX_NONE
	 */
	public void Init (int gfxType, int sfxType) 
	{
        this.enabled = true;
        this.state = PRESSED;
        this.graphicFxType = gfxType;
        this.changeColorTimer = 0.0f;
        if (!this.fixColor)
            this.buttonRenderer.material.color = this.baseColor;
        
		// The sound id goes straight to the audio manager; unlike the one-argument overload,
		// nothing is filtered here.
		AudioManager.PlaySoundFX(sfxType);

    }
	
	public void Update ()
	{
  		float dt = Time.deltaTime;
        if (dt > 0.0625f) dt = 0.0625f;
		
		//Check the state of the button
		if (this.state == PRESSED)
		{
			//Check which kind of graphic feedback is set up
			if (this.graphicFxType == COLOR_CHANGE)
			{
				//Fade into the color fading.
				this.changeColorTimer += dt * 4;
				
				this.buttonRenderer.material.color = Color.Lerp(this.baseColor, this.pressedColor, this.changeColorTimer);
				
				// Only exact equality moves on, which Lerp reaches once the timer reaches 1.
				if (this.buttonRenderer.material.color == this.pressedColor)
					this.state = WAITING;
			}
			else if (this.graphicFxType == SCALE_DOWN)
			{
				//Fade into the scale fading.
				Vector3 vectorScale  = this.buttonTransform.localScale;
                // Shrinks x and y by 4·dt of their current size; z is left alone.
                this.buttonTransform.localScale -= new Vector3(vectorScale.x * dt * 4, vectorScale.y * dt * 4, 0);
				
				// Stops at 70% of the base size and snaps to that value, so an overshoot never
				// shows.
				if (this.buttonTransform.localScale.x <= this.baseScale.x * 0.7f || this.buttonTransform.localScale.y <= this.baseScale.y * 0.7f)
				{
					this.state = WAITING;
					this.buttonTransform.localScale = this.baseScale * 0.7f;
				}
			}
			else
				this.state = WAITING;
		}
		//Once the feedback has been applied we clear the state vars.
		else if (this.state == WAITING)
		{
			this.Clear();
		}
	}

    public void Clear ()
    {
        this.enabled = false;
        this.state = RELEASED;

        this.changeColorTimer = 0.0f;
        if (!this.fixColor)
            this.buttonRenderer.material.color = this.baseColor;

		this.buttonTransform.localScale = this.baseScale;
    }
	
	public	void OnDisable ()
    {
		// Disabling the component in any way puts colour and scale back.
		this.Clear();
    }
	
}
