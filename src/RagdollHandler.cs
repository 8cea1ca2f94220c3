/*
 * Runs a short death animation for a ragdoll chosen by the integer type field. Start applies a
 * one-off impulse (or, for the player, sets spin and speed from PlayerHandler.causeOfDeath).
 * FixedUpdate then moves the body each physics step. The player is turned and pushed for
 * RAGDOLL_TTL seconds, while other types slide along world -z with decaying speed. Once their own
 * ragdollTTL passes, they disable their colliders and emit particles, or shrink to nothing.
 * Setting toDestroy removes the object on the next physics step.
 */
using UnityEngine;

[System.Serializable]
public class RagdollHandler : MonoBehaviour {

	/// <summary>
	/// Only values 2 to 4 get their own impulse in Start; any other value takes the player branch
	/// there, but FixedUpdate moves only value 1.
	/// </summary>
	public static int TYPE_PLAYER = 1;
	public static int TYPE_HUMANOID = 2;
	public static int TYPE_FLYING = 3;
	public static int TYPE_HUGE = 4;

	/// <summary>
	/// Shared duration of the scripted player motion; other types use the per-instance ragdollTTL
	/// instead.
	/// </summary>
	public static float RAGDOLL_TTL = 0.5f;

	public int type;

	float speed = 0.0f;
	float ragdollTimer = 0.0f;
	[HideInInspector]
	public bool isVisible = false;
	
	public float ragdollTTL = 0.0f;
	public float force = 0.0f;
	
	public Rigidbody ragdollRootRigidbody;
	
	private Transform objectTransform;
	public Transform rootTransform;
	
	public Collider rootCollider;
	public Collider headCollider;
	public Collider spineCollider;
	public Collider rightArmCollider;
	public Collider rightForearmCollider;
	public Collider leftArmCollider;
	public Collider leftForearmCollider;
	public Collider rightUplegCollider;
	public Collider rightLegCollider;
	public Collider leftUplegCollider;
	public Collider leftLegCollider;

	private Vector3 currentTorque;
	private float currentRot = 0.0f;
	/// <summary>
	/// Starting slide speed for non-player types, reduced every step until it reaches 0; player
	/// branches may overwrite it in Start.
	/// </summary>
	private float maxSpeed = 30;
	
	[HideInInspector]
	public bool toDestroy = false;
	public ParticleSystem ps;
	
	private Vector3 tmpVec = Vector3.zero;
	

	public virtual void Start () {
		objectTransform = transform;
		// In [-1, 1], so the player spin rate in the MONSTER and OTHER cases lies between -200 and
		// 200 degrees per second.
		float randRot = Random.Range(-1.0f, 1.0f);
		
		if(type == TYPE_HUMANOID) {
			ragdollRootRigidbody.AddForce(objectTransform.up * 10, ForceMode.Impulse);
		} else if(type == TYPE_FLYING) {
			ragdollRootRigidbody.AddForce(objectTransform.forward * 60, ForceMode.Impulse);
		} else if(type == TYPE_HUGE) {
			ragdollRootRigidbody.AddForce(objectTransform.up * force, ForceMode.Impulse);
		} else {
			if(PlayerHandler.causeOfDeath == PlayerHandler.MONSTER) {
				maxSpeed = 10;
				currentRot = 200.0f * randRot;
			} else if(PlayerHandler.causeOfDeath == PlayerHandler.OTHER) {
				currentRot = 200.0f * randRot;
				ragdollRootRigidbody.AddForce(objectTransform.up * 200, ForceMode.Impulse);
			} else if(PlayerHandler.causeOfDeath == PlayerHandler.PIT) {
				// The integer overload excludes the upper bound, so this yields 0 or 1 and the pit
				// spin is +100 or -100.
				int randDir = Random.Range(0, 2);
				if(randDir == 0) {
					currentRot = 100.0f;
				} else {
					currentRot = -100.0f;
				}
				
				// The pit slide starts at the player's speed when it died.
				maxSpeed = PlayerHandler.currentSpeed;
				// Raised so the torque impulse below is not capped by the lower default angular
				// velocity limit.
				ragdollRootRigidbody.maxAngularVelocity = 50f;
				ragdollRootRigidbody.AddTorque((objectTransform.up+objectTransform.right) * currentRot, ForceMode.Impulse);
			}
		}
	}
	
	public virtual void FixedUpdate () {
		// Caps each step at 0.0625 s, so a long stall cannot move or time the ragdoll by a large
		// jump.
		float deltaTime = Time.deltaTime;
		if(deltaTime > 0.0625f) {
			// Equals to 16 fps
			deltaTime = 0.0625f;
		}
		
		// Destruction takes priority; no motion is applied on the step the flag is seen.
		if(toDestroy) {
			Destroy(this.gameObject);
		} else if(type == TYPE_PLAYER) {
			if(PlayerHandler.causeOfDeath == PlayerHandler.MONSTER) {
				if(ragdollTimer < RAGDOLL_TTL) {
					objectTransform.Rotate(0, currentRot * deltaTime, 0);
					// The speed drops by 40 per second and is floored at 0. From 10 at a 0.02 s
					// step it goes to 9.2 and reaches 0 after 0.25 s, which is within RAGDOLL_TTL.
					maxSpeed = Mathf.Clamp((maxSpeed - (deltaTime * 40)), 0, maxSpeed);
					objectTransform.position -= objectTransform.forward * maxSpeed * deltaTime;
					ragdollTimer += deltaTime;
				}
			} else if(PlayerHandler.causeOfDeath == PlayerHandler.OTHER) {
				if(ragdollTimer < RAGDOLL_TTL) {
					objectTransform.Rotate(0, currentRot * deltaTime, 0);
					// Unlike the monster case, the backward push stays at a constant 10 units per
					// second for the whole duration.
					objectTransform.position -= objectTransform.forward * 10 * deltaTime;
					ragdollTimer += deltaTime;
				}
			} else if(PlayerHandler.causeOfDeath == PlayerHandler.PIT) {
				if(ragdollTimer < RAGDOLL_TTL) {
					maxSpeed = Mathf.Clamp((maxSpeed - (deltaTime * 100)), 0, maxSpeed);
					// The pit case moves forward, not backward, losing 100 units per second of
					// speed.
					objectTransform.position += objectTransform.forward * maxSpeed * deltaTime;
					ragdollTimer += deltaTime;
				}
			}
		} else {
			if(type == TYPE_HUMANOID) {
				ragdollTimer += deltaTime;
				
				if(ragdollTimer >= ragdollTTL) {
					// The enabled root collider acts as a latch, so the colliders are switched off
					// and the 10 particles are emitted only once.
					if(rootCollider.enabled) {
						rootCollider.enabled  = false;
						headCollider.enabled  = false;
						spineCollider.enabled  = false;
						rightArmCollider.enabled  = false;
						rightForearmCollider.enabled  = false;
						leftArmCollider.enabled  = false;
						leftForearmCollider.enabled  = false;
						rightUplegCollider.enabled  = false;
						rightLegCollider.enabled  = false;
						leftUplegCollider.enabled  = false;
						leftLegCollider.enabled  = false;
						
						ps.Emit(10);
					}
				}
				
				if(maxSpeed > 0) {
					maxSpeed = Mathf.Clamp((maxSpeed - (deltaTime * 50)), 0, maxSpeed);
					// Moves along world z, not the local forward axis. Starting from 30 and losing
					// 50 per second, the slide stops after 0.6 s.
					objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y,  objectTransform.position.z - (maxSpeed * deltaTime));
				}
			} else if(type == TYPE_FLYING) {
				ragdollTimer += deltaTime;
				
				if(ragdollTimer >= ragdollTTL) {
					tmpVec.x = rootTransform.localScale.x;
					// Shrinks uniformly by 2 per second, based on the x scale. A scale of 1
					// reaches 0 after 0.5 s, and stops changing once x is 0.
					if(rootTransform.localScale.x > 0) {
						tmpVec.x -= deltaTime * 2;
						if(tmpVec.x < 0) {
							
							tmpVec.x = 0;
						}
						
						tmpVec.y = tmpVec.z = tmpVec.x;
						rootTransform.localScale = tmpVec;
					}
				}
				
				if(maxSpeed > 0) {
					maxSpeed = Mathf.Clamp((maxSpeed - (deltaTime * 50)), 0, maxSpeed);
					objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y,  objectTransform.position.z - (maxSpeed * deltaTime));
				}
			} else if(type == TYPE_HUGE) {
				ragdollTimer += deltaTime;
				
				if(ragdollTimer >= ragdollTTL) {
					if(rootCollider.enabled) {
						rootCollider.enabled  = false;
						headCollider.enabled  = false;
						spineCollider.enabled  = false;
						rightArmCollider.enabled  = false;
						rightForearmCollider.enabled  = false;
						leftArmCollider.enabled  = false;
						leftForearmCollider.enabled  = false;
						rightUplegCollider.enabled  = false;
						rightLegCollider.enabled  = false;
						leftUplegCollider.enabled  = false;
						leftLegCollider.enabled  = false;
						
						ps.Emit(10);
					}
				}
				
				if(maxSpeed > 0) {
					// The huge type decelerates more slowly, so the slide from 30 lasts 1 s.
					maxSpeed = Mathf.Clamp((maxSpeed - (deltaTime * 30)), 0, maxSpeed);
					objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y,  objectTransform.position.z - (maxSpeed * deltaTime));
				}
			}
		}
	}
}
