/*
 * Drives a sphere trigger that looks for an enemy target for a ShootHandler. While the shooter's
 * subState is SEARCH_TARGET, Update grows the radius up to a per-type cap; otherwise it resets it
 * to a per-type base size. OnTriggerStay takes the first suitable enemy it touches during a
 * search, hands it to the shooter and switches the shooter to GO_TO_TARGET.
 */
using UnityEngine;

[System.Serializable]
public class SeekerHandler : MonoBehaviour {

	public static int DISABLED = 0;
	public static int TARGET_SEARCH = 1;
	public static int TARGET_FOUND = 2;
	public static float SCALE_SPEED = 100.0f;
	
	public static int TYPE_SWORD = 3;
	public static int TYPE_ARROWS = 4;
	public static int TYPE_SUPER_FIREBALL = 5;
		
	/// <summary>
	/// Set to TARGET_SEARCH by Update and to TARGET_FOUND on a hit; only TARGET_SEARCH lets
	/// OnTriggerStay pick a target.
	/// </summary>
	private int state = DISABLED;
		
	public int type;
	
	private Vector3 tmpVec;
	
	public ShootHandler shootScript;
	
	public SphereCollider sphereCollider;


	/// <summary>
	/// Restores the idle state and the base radius: 3 for sword, 5 for arrows, 15 for super
	/// fireball.
	/// </summary>
	public virtual void InitSeeker() {
		state = DISABLED;
		
		if(type == TYPE_SWORD) {
			sphereCollider.radius = 3;
		} else if(type == TYPE_ARROWS) {
			sphereCollider.radius = 5;
		} else if(type == TYPE_SUPER_FIREBALL) {
			sphereCollider.radius = 15;
		}
	}
	
	public virtual void Update() 
	{
		// While paused, the radius neither grows nor resets.
		if(LoopHandler.gameInPause) {
			return;
		}
		
		float deltaTime = Time.deltaTime;
		if(deltaTime > 0.0625f) {
			// Equals to 16 fps
			deltaTime = 0.0625f;
		}
		
		if(shootScript.subState == ShootHandler.SEARCH_TARGET) {
			state = TARGET_SEARCH;
			
			// Grows by 20 per second. Arrows starting at 5 reach the cap of 12 after 0.35 s.
			sphereCollider.radius += 20 * deltaTime;
			if(type == TYPE_SWORD) {
				if(sphereCollider.radius > 6) {
					sphereCollider.radius = 6;
				}
			} else if(type == TYPE_ARROWS) {
				if(sphereCollider.radius > 12) {
					sphereCollider.radius = 12;
				}
			} else if(type == TYPE_SUPER_FIREBALL) {
				if(sphereCollider.radius > 70) {
					sphereCollider.radius = 70;
				}
			}
		} else {
			// Reset Sphere to tiny size
			if(type == TYPE_SWORD) {
				sphereCollider.radius = 3;
			} else if(type == TYPE_ARROWS) {
				sphereCollider.radius = 5;
			} else if(type == TYPE_SUPER_FIREBALL) {
				sphereCollider.radius = 15;
			}
		}
	}
	
	public virtual void OnTriggerStay(Collider other) 
	{
		int objectLayer = other.gameObject.layer;
		
		if(objectLayer == StageHandler.ENEMY_01) {
			if(state == TARGET_SEARCH) {
				// A new target is taken only when there is none or it differs from the current
				// one.
				if(shootScript.targetTransform == null ||
					shootScript.targetTransform != other.transform) {
					
					EnemyHandler enemyScript = (EnemyHandler)other.gameObject.GetComponent(typeof(EnemyHandler));
					if(enemyScript != null) {
						// Accepts only enemies whose z is more than 5 below the player's.
						if(other.transform.position.z < PlayerHandler.objectTransform.position.z - 5) {
							// Marking the target as found blocks further picks from other contacts
							// until Update sets the search state again.
							state = TARGET_FOUND;
							shootScript.targetTransform = other.transform;
							shootScript.targetScript = enemyScript;
							
							if(type == TYPE_SWORD) {
								tmpVec = shootScript.targetTransform.position;
								tmpVec.y += 1;
								// The sword aims 1 unit above the target's position. dirVec points
								// from that point toward the shooter.
								shootScript.dirVec = (shootScript.transform.position-tmpVec).normalized;
								shootScript.transform.LookAt(tmpVec);
							}
							
							shootScript.subState = ShootHandler.GO_TO_TARGET;
						}
					}
				}
			}
		}
	}
}
