/*
 * Circles the object at radius 0.03 around its starting local position in the x/y plane. The angle
 * grows by 2 radians per second, with frames capped at 0.0625 s.
 */
using UnityEngine;

[System.Serializable]
public class Finger2Handler : MonoBehaviour {


	private	Vector3 defaultPos;
	private float	angle;
 
	private Transform eTransform;
	
	public	void Awake () 
	{
		
		this.eTransform = this.transform;
		this.defaultPos = this.eTransform.localPosition;
		
	}
	
	
	public	void Start ()
	{
		
	}

	public	void Update () 
	{
		
		float dt = Time.deltaTime;
        if (dt > 0.0625f) dt = 0.0625f;		
		
		this.angle += dt * 2;
		this.eTransform.localPosition = this.defaultPos + new Vector3(Mathf.Cos(this.angle)*0.03f, Mathf.Sin(this.angle)*0.03f, 0);
		
	}

	
}
