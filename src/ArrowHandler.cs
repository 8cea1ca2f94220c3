/*
 * Makes the object bob back and forth along the line between itself and pointingTransform, around
 * the local position it had at Awake. Init turns on the per-frame Update and restarts with the
 * fast stroke, while Clear turns Update off without moving the object back.
 */
using UnityEngine;

[System.Serializable]
public class ArrowHandler : MonoBehaviour {
	
	public float speed  = 0.0f;
	public float delta = 0.0f;

    /// <summary>
    /// 0 steps against dirVector at three times speed and 1 steps along it at speed. Each phase
    /// flips once the object is more than delta from originalPos.
    /// </summary>
    private int slideDir  = 0;
    private	Vector3 originalPos = Vector3.zero;
	private	Vector3 dirVector = Vector3.zero;
	
	public	Transform pointingTransform;	
	private	Transform eTransform;
	
	public void Awake () 
	{
		this.eTransform = this.transform;
        this.originalPos = this.eTransform.localPosition;
    }

    public void Init () 
	{
        this.enabled = true;    
        this.slideDir = 0;
    }
	
	
	public void Update () 
	{
        float dt = Time.deltaTime;
        // Caps a frame at 0.0625 s so one long frame cannot carry the object far past delta.
        if (dt > 0.0625f) dt = 0.0625f;

        this.dirVector.x = this.eTransform.position.x - this.pointingTransform.position.x;
        this.dirVector.y = this.eTransform.position.y - this.pointingTransform.position.y;
        this.dirVector.z = this.eTransform.position.z - this.pointingTransform.position.z;
        this.dirVector.Normalize();
		
		float distance	= 0;
		
		if (this.slideDir == 0)
        {
            //Translate negative
            this.eTransform.localPosition -= this.dirVector * dt * this.speed * 3;
			
            distance = Vector3.Distance(this.eTransform.localPosition, this.originalPos);

            if (distance > this.delta)
            {
                // Undoing this frame's step puts the object back within delta, so the next phase
                // starts at most delta away.
                this.slideDir = 1;
                //Translate positive
                this.eTransform.localPosition += (this.dirVector * dt * this.speed * 3);
            }
        }
		else if (this.slideDir == 1)
        {
            //Translate positive
            this.eTransform.localPosition += (this.dirVector * dt * this.speed);

            distance = Vector3.Distance(this.eTransform.localPosition, this.originalPos);

            if (distance > this.delta)
            {
                this.slideDir = 0;
                //Translate negative
                this.eTransform.localPosition -= this.dirVector * dt * this.speed;
            }
        }    
    }

    public void Clear ()
    {
        this.enabled = false;    
        this.slideDir = 0;
    }
	
}
