using UnityEngine;

[System.Serializable]
public class ElementHandler : MonoBehaviour
{
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/// CONSTANTS ////////////////////////////////////////////////////////////////////////////////////////
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/*************************************************************/
	/*************************************************************/
	// States
	
	[System.NonSerialized] public static int NONE = -1;				// El mínimo número para inicializar los estados del elemento(NONE, BORN, LIVE, DEAD, etc)
	[System.NonSerialized] public static int BORN = 0;				// Instanciando
	[System.NonSerialized] public static int LIVE = 1;				// Vivo/Activo
	[System.NonSerialized] public static int DEAD = 2;				// Muerto
	
	
	/***************************************/
	// Tipos de elementos
	
	[System.NonSerialized] public static float BASE_SPEED = 5.0f;	// Velocidad base del elemento
	
	/// <summary>
	/// TYPE_TREE is 0 while these start at 1, so a tree's type must be 0 and its value must not
	/// clash with them. NONE (-1) marks an element that has no type yet.
	/// </summary>
	[System.NonSerialized] public static int TYPE_WALL = 1;			// Tipo Muro
	[System.NonSerialized] public static int TYPE_WALL_FULL = 2;		// Tipo Muro(aparece de final a final por completo)
	[System.NonSerialized] public static int TYPE_ROCKSMALL = 3;		// Tipo Roca pequeña
	[System.NonSerialized] public static int TYPE_HANDCART = 4;		// Tipo carreta
	[System.NonSerialized] public static int TYPE_BARREL = 5;		// Tipo barril
	[System.NonSerialized] public static int TYPE_TOTEM = 6;			// Tipo tótem
	[System.NonSerialized] public static int TYPE_IGNIS_FATUS = 7;	// Tipo ignis fatuo
	
	
	/***************************************/
	// Tipos de ignis fatus
	
	[System.NonSerialized] public static int TYPE_TREE = 0;			// Tipo árbol
	/// <summary>
	/// TYPE_IGNIS_01..03 must stay consecutive, because InitElement picks a subtype with
	/// Random.Range(TYPE_IGNIS_01, TYPE_IGNIS_03 + 1), which gives 0, 1 or 2.
	/// </summary>
	[System.NonSerialized] public static int TYPE_IGNIS_01 = 0;		// Tipo ignis fatuus 01
	[System.NonSerialized] public static int TYPE_IGNIS_02 = 1;		// Tipo ignis fatuus 02
	[System.NonSerialized] public static int TYPE_IGNIS_03 = 2;		// Tipo ignis fatuus 03
	
	
	
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/// PUBLIC VARS /////////////////////////////////////////////////////////////////////////////////////
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/*************************************************************/
	/*************************************************************/
	// Common
	
	[HideInInspector] public bool isFree;				// Indica si el elemento está libre(en la piscina de objetos y sin ser usado)
	[HideInInspector] public bool isVisible;			// Indica si el elemento es visible
	
	public int type;									// Tipo de elemento generado
	[HideInInspector] public int state;					// Estado en el que se encuentra
	[HideInInspector] public int subState;				// Subestado en el que se encuentra(normalmente es utilizado para controlar variables del state LIVE del elemento)
	
	
	/*************************************************************/
	// Solo algunos elementos
	
	private int subType;								// Tipo concreto del elemento(por ejemplo el tipo de IgnisFatus)
	private bool animationPlayed;						// Indica si una animación ya se ha lanzado
	private int rotDir;									// Dirección de rotación
	private float yRotAcc;								// Rotación
	private float baseXValue;							// El valor 'x' donde se ha generado el elemento
	private float baseYValue;							// El valor 'y' donde se ha generado el elemento
	private Vector3 rotVec;								// Vector para rotar
	private Vector3 tmpVec;								// Vector temporal
	
	
	
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/// PUBLIC VARS /////////////////////////////////////////////////////////////////////////////////////
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/*************************************************************/
	/*************************************************************/
	// Common
	
	private Renderer objectRenderer;							// Renderer del elemento
	private Transform objectTransform;							// Transform del elemento
	private Transform objectParent;								// Objeto o elemento al que pertenece este elemento
	private AudioSource objectAudioSource;					// AudioSource del elemento
	private Rigidbody objectRigidbody;							// Rigidbody del elemento
	private Collider objectCollider;							// Collider del elemento
	
	public BoxCollider avoidGenCollider;						// Collider para evitar el spawn de elementos juntos y overbatching
	public Transform shadowTransform;							// Referencia a la sombra del elemento
	
	public Animation animationA;								// Componente Animation 01(se usa cuando aparece el elemento)
	public Animation animationB;								// Componente Animation 02(se usa cuando aparece el elemento)
	public ParticleSystem particleFx01;							// Partículas a usar cuando destruye el enemigo
	
	[HideInInspector] public ElementsGenerator generatorScript;	// Script con el generador de elementos
	
	public Transform destroy01FXPrefab;							// FX a generar cuando destruye un elemento
	
	/*************************************************************/
	// Constructor de la clase
	public ElementHandler()
	{
		// Common
		isFree = true;
		type = NONE;
		state = NONE;
		subState = NONE;
		
		// Solo algunos elementos
		subType = NONE;
		rotVec = new Vector3(0, 180.0f, 0);
		tmpVec = Vector3.zero;
	}
	
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/// PUBLIC FUNCTIONS /////////////////////////////////////////////////////////////////////////////////
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	public virtual void LoadInGameAssets()
	{
	}
	
	/*************************************************************/
	public virtual void UnloadInGameAssets()
	{
	}

	/*************************************************************/
	// Mete el componente otra vez en la pila para ser usado de nuevo(así alivianamos la carga para el procesador)
	public virtual void FreeElement()
	{
		// Common
		
		isFree = true;
		isVisible = false;
		
		// Solo algunos elementos
		
		// Si el elemento es un barril le activamos el trigger, activamos kinematic y desactivamos la gravedad
		if(type == TYPE_BARREL)
		{
			// Restores the barrel to a still trigger, undoing the physics OnTriggerEnter turned on
			// when it was knocked, so the next spawn does not fall.
			objectCollider.isTrigger = true;
			objectRigidbody.isKinematic = true;
			objectRigidbody.useGravity = false;
		}
		
		// Si tiene un AudioSource con clip le paramos el sonido y eliminamos el clip
		if(objectAudioSource != null)
		{
			objectAudioSource.Stop();
			// The clip is cleared so that Update's pause/resume logic, which checks for a clip,
			// ignores a pooled element.
			objectAudioSource.clip = null;
		}
		
		// Desactivamos la shadowTransform
		if(shadowTransform != null)
		{
			if(shadowTransform.gameObject.activeSelf == true)
			{
				shadowTransform.gameObject.SetActive(false);
			}
		}
		
		// Deactivating stops Update and trigger events until InitElement calls SetActive(true).
		gameObject.SetActive(false);
	}

	/*************************************************************/
	// Inicializa el elemento con nuestros valores por defecto
	public virtual void InitElement(Vector3 pos)
	{
		// Common
		
		// Por si se inicia antes el Start()
		if(objectTransform == null)
		{
			// Start returns early once objectTransform is set, so calling it here only caches
			// components when InitElement runs before Unity has called Start. It also calls
			// FreeElement, which deactivates the object; the SetActive(true) at the end of this
			// method undoes that.
			Start();
		}        
		
		isFree = false;
		state = BORN;
		subState = NONE;
		
		// Solo algunos elementos
		subType = NONE;
		animationPlayed = false;
		rotDir = 0;
		yRotAcc = 0.0f;
		baseXValue = 0.0f;
		baseYValue = 0.0f;
		// rotVec is reset to zero on every reuse, so the (0,180,0) value set by the constructor
		// does not survive the first InitElement.
		rotVec = Vector3.zero;
		tmpVec = Vector3.zero;
		
		// ¿Cambio de eje?
		if(PlayerHandler.currentDir == PlayerHandler.DIR_UP)
		{
			rotVec.y = 0;
		}
		
		objectTransform.position = pos;
		
		// Barril
		if(type == TYPE_BARREL)
		{
			objectTransform.localEulerAngles = new Vector3(0.0f, Random.Range(0, 360), 0.0f);
		}
		// Carreta
		else if(type == TYPE_HANDCART)
		{
			if(Random.Range(0, 2) == 1)
			{
				objectTransform.localEulerAngles = new Vector3(-14.46f, 90.0f, 0.0f);
			}
			else
			{
				objectTransform.localEulerAngles = new Vector3(-14.46f, -90.0f, 0.0f);
			}
		}
		// El resto
		else
		{
			// Árbol
			if(type == TYPE_TREE)
			{
				if(Random.Range(0, 2) == 1)
				{
                    objectTransform.localEulerAngles = new Vector3(55.73862f, 22.3866f, 296.4905f);
                    objectTransform.localPosition = new Vector3(-8.77f, objectTransform.localPosition.y, objectTransform.localPosition.z);
                    // The avoid-generation box is pushed to z=+11 or z=-11 to match the side
                    // (x=-8.77 or x=+8.77) the tree leans toward.
                    avoidGenCollider.center = new Vector3(avoidGenCollider.center.x, avoidGenCollider.center.y, 11);
				}
				else
				{
                    objectTransform.localEulerAngles = new Vector3(55.73862f, 202.3866f, 296.4905f);
					objectTransform.localPosition = new Vector3(8.77f, objectTransform.localPosition.y, objectTransform.localPosition.z);
                    avoidGenCollider.center = new Vector3(avoidGenCollider.center.x, avoidGenCollider.center.y, -11);
				}
			}
			// Pared
			else if(type == TYPE_WALL)
			{
				if(Random.Range(0, 2) == 1)
				{
					objectTransform.localPosition = new Vector3(-3.4f, objectTransform.localPosition.y, objectTransform.localPosition.z);
				}
				else
				{
					objectTransform.localPosition = new Vector3(3.4f, objectTransform.localPosition.y, objectTransform.localPosition.z);
				}
			}
			// Tótem
			else if(type == TYPE_TOTEM)
			{
				animationA["EvilTotem"].time = 0.0f;
				animationB["EvilTotemGround"].time = 0.0f;
				// The totem starts tagged OBSTACLE_SMALL; Update retags it "Untagged" when it
				// rises, so shots only give the metal-hit sound once it has risen.
				gameObject.tag = StageHandler.OBSTACLE_SMALL;
			}
			// Ignis fatus
			else if(type == TYPE_IGNIS_FATUS)
			{
				// The int overload of Random.Range excludes its max, hence the +1, which makes the
				// subtype uniform over 0..2.
				subType = Random.Range(TYPE_IGNIS_01, TYPE_IGNIS_03 + 1);
				
				// Arriba-abajo
				if(subType == TYPE_IGNIS_01)
				{
					// The +0.2 lift is baked into the base, so the wisp bobs between base-1.3 and
					// base+1.7 around its spawn height.
					baseYValue = objectTransform.position.y + 0.2f;
				}
				// Vuelta a la izquierda
				else if(subType == TYPE_IGNIS_02)
				{
					baseXValue = objectTransform.position.x;
				}
				// Circle
				else if(subType == TYPE_IGNIS_03)
				{
					baseXValue = objectTransform.position.x;
					baseYValue = objectTransform.position.y + 0.2f;
					// yRotAcc was just reset to 0, so this places the wisp at base + (1.5, 0), the
					// start of its circle, without a jump on the first Update.
					objectTransform.position = new Vector3		(
																	 baseXValue + (Mathf.Cos(yRotAcc * 2) * 1.5f),
																	 baseYValue + (Mathf.Sin(yRotAcc * 2) * 1.5f),
																	 objectTransform.position.z
																 );
				}
				
				if(Random.Range(0, 2) == 0)
				{
					rotDir = 1;
				}
				else
				{
					rotDir = -1;
				}
				
				// Resets the shadow offset that Update moves in world space while the wisp is
				// alive.
				shadowTransform.localPosition = new Vector3(0.0f, 0.03f, 0.0f);
			}
		}
		
		// Activamos la shadowTransform
		if(StageHandler.enableFakeShadows == true && shadowTransform != null)
		{
			if(shadowTransform.gameObject.activeSelf == false)
			{
				shadowTransform.gameObject.SetActive(true);
			}
		}
		
		gameObject.SetActive(true);
	}

	/*************************************************************/
	// Se ejecuta en el primer frame de este script
	public virtual void Start()
	{
		// Si el transform del objeto es diferente de null es porque ya se han cargado antes los recursos de este script
		if(objectTransform != null)
		{
			return;
		}
		
		// Obtenemos la referencia al componente renderer
		objectRenderer = (Renderer)GetComponent(typeof(Renderer));
		// Obtenemos el transform
		objectTransform = (Transform)GetComponent(typeof(Transform));
		// Obtenemos el rigidbody
		objectRigidbody = (Rigidbody)GetComponent(typeof(Rigidbody));
		// Obtenemos el collider
		objectCollider = (Collider)GetComponent(typeof(Collider));
		// Obtenemos el audiosource
		objectAudioSource = (AudioSource)GetComponent(typeof(AudioSource));
		
		/*************************************/
		LoadInGameAssets();
		
		/*
		*	Dejamos libre el elemento(lo metemos en la piscina de elementos) para
		*	el primer uso y lo desactivamos hasta que lo necesitemos usar
		*/
		FreeElement();
	}

	/*************************************************************/
	// Actualiza toda la lógica del componente y los estados dependiendo del momento
	public virtual void Update()
	{
		if(LoopHandler.gameInPause == true)
		{
			if(objectAudioSource != null)
			{
				if(objectAudioSource.clip != null)
				{
					if(objectAudioSource.isPlaying == true)
					{
						objectAudioSource.Pause();
						objectAudioSource.mute = true;
					}
				}
			}
		}
		else
		{
			if(objectAudioSource != null)
			{
				if(objectAudioSource.clip != null)
				{
					if(objectAudioSource.isPlaying == false)
					{
						// Only a source muted by the pause branch is resumed, so clips that ended
						// on their own are not replayed.
						if(objectAudioSource.mute == true)
						{
							objectAudioSource.Play();
							objectAudioSource.mute = false;
						}
					}
				}
			}
			float dt = Time.deltaTime;
			// deltaTime is clamped to 1/16 s, so after a hitch the wisp motion advances at most
			// 0.0625 s in one frame (about 0.125 rad of phase).
			if(dt > 0.0625f)
			{
				dt = 0.0625f;
			}
			
			// Nacimiento del elemento(el componente ya esta inicializado)
			if(state == BORN)
			{
				// Detenemos las animaciones
				if(type == TYPE_TOTEM)
				{
					animationA.Stop();
					animationB.Stop();
				}
				
				// BORN lasts a single frame: the totem animations are stopped, which freezes them
				// at the time 0 set in InitElement, and then the element goes LIVE.
				state = LIVE;
			}
			// Vivo(puede interactuar con los otros elementos)
			else if(state == LIVE)
			{
				// Tótem
				if(type == TYPE_TOTEM)
				{
					// Comprobamos la posición del tótem respecto al jugador para lanzar una animación
					// con la que el tótem salga de la tierra
					float dist = Vector3.Distance(StageHandler.playerObjectTransform.position, objectTransform.position);
					
					// Si estamos a la distancia buena, mostramos el tótem hacía arriba
					if(dist <= 22)
					{
						if(animationPlayed == false)
						{
							animationPlayed = true;
							
							// Lanzamos el Particle System
							if(particleFx01 != null)
							{
								particleFx01.Play();
							}
							
							// Lanzamos las animaciones del tótem
							if(animationA != null)
							{
								animationA.Play();
							}
							if(animationB != null)
							{
								animationB.Play();
							}
							
							// Lo dejamos invulnerable a la acción del jugador
							gameObject.tag = "Untagged";
							
							// Lanzamos el sonido del tótem al salir de la tierra
							AudioManager.PlaySoundFX(AudioManager.TOTEM_RISE);
						}
					}
				}
				// Ignis fatus
				else if(type == TYPE_IGNIS_FATUS)
				{
					// Arriba-abajo
					if(subType == TYPE_IGNIS_01)
					{
						yRotAcc += dt;
						// rotDir of -1 only reverses the phase, so the range stays base±1.5.
						tmpVec = objectTransform.position;
						tmpVec.y = baseYValue + (Mathf.Sin(yRotAcc * 2 * rotDir) * 1.5f);
						objectTransform.position = tmpVec;
						
						// The shadow is kept on the generation ground height, 0.01 above it, while
						// the wisp moves.
						tmpVec = shadowTransform.position;
						tmpVec.y = ElementsGenerator.currentYGenPos + 0.01f;
						shadowTransform.position = tmpVec;
					}
					// Hacia izquierda
					else if(subType == TYPE_IGNIS_02)
					{
						yRotAcc += dt;
						
						tmpVec = objectTransform.position;
						tmpVec.x = baseXValue + (Mathf.Sin(yRotAcc * 2 * rotDir) * 1.5f);
						objectTransform.position = tmpVec;
						
						// Sombra falsa
						// Actualizamos la coordenada x de la sombra
						tmpVec = shadowTransform.position;
						tmpVec.x = objectTransform.position.x;
						shadowTransform.position = tmpVec;
						
						// Vemos si hay un enemigo detrás de la sombra para ocultarla
						// Serían 1.0f
                        if(GameUtility.SphereCast(shadowTransform.position, 1.0f, 0.75f, Vector3.forward, 1 << StageHandler.ENEMY_03) == true)
						{
							shadowTransform.gameObject.SetActive(false);
						}
						else
						{
							if(StageHandler.enableFakeShadows == true)
							{
								shadowTransform.gameObject.SetActive(true);
							}
						}
					}
					// Circle
					else if(subType == TYPE_IGNIS_03)
					{
						yRotAcc += dt;
						objectTransform.position = new Vector3		(
																		 baseXValue + (Mathf.Cos(yRotAcc * 2 * rotDir) * 1.5f),
																		 baseYValue + (Mathf.Sin(yRotAcc * 2 * rotDir) * 1.5f),
																		 objectTransform.position.z
																	 );
					
						tmpVec = shadowTransform.position;
						tmpVec.y = ElementsGenerator.currentYGenPos + 0.01f;
						shadowTransform.position = tmpVec;
						
						// Sombra falsa
						// Vemos si hay un enemigo detrás de la sombra para ocultarla
						// Serían 1.0f
                        if(GameUtility.SphereCast(shadowTransform.position, 1.0f, 0.75f, Vector3.forward, 1 << StageHandler.ENEMY_03) == true)
						{
							shadowTransform.gameObject.SetActive(false);
						}
						else
						{
							if(StageHandler.enableFakeShadows == true)
							{
								shadowTransform.gameObject.SetActive(true);
							}
						}
					}
				}
				
			}
			// Muerto
			else if(state == DEAD)
			{
				// DEAD elements go back to the pool on the first unpaused frame after the kill.
				FreeElement();
			}
		}
	}

	/*************************************************************/
	// Called when this renderer becomes visible by a camera (OnBecameInvisible, OnDisable && OnEnable are Unity3D functions)
	public virtual void OnBecameVisible()
	{
		// Si no éramos visibles
		if(isVisible == false)
		{
			// Es porque el objeto acaba de entrar en el plano de visión de la cámara
			if(type != TYPE_TOTEM && type != TYPE_IGNIS_FATUS)
			{
				isVisible = true;
				// Entering the camera view resets the element to BORN, so its first visible frame
				// runs the BORN step.
				state = BORN;
			}
		}
	}
	
	/*************************************************************/
	// Called when this renderer is not visible by a camera
	public virtual void OnBecameInvisible()
	{
		// Si salimos del plano de la cámara y ya era visible el objeto, es porque el objeto ya no se ve
		if(type != TYPE_TOTEM && type != TYPE_IGNIS_FATUS)
		{
			if(isVisible == true)
			{
				// Freeing only after the element was seen keeps elements spawned off-screen from
				// being recycled before they appear.
				FreeElement();
			}
		}
	}
	
	/*************************************************************/
	// Called when script is removed or components in "GameObject" are removed
	public virtual void OnDestroy()
	{
		UnloadInGameAssets();
	}
	
	/*************************************************************/
	// Called when this GameObject needs to check collision with another
	public virtual void OnTriggerEnter(Collider other)
	{
		// Si el elemento está vivo, podemos interactuar con el resto
		if(state == LIVE)
		{
			// Obtenemos el id de la capa
			int otherID = other.gameObject.layer;
	
			float shootVolumeValue;
			int randomBarrelSound;
			Vector3 posFX;
			Transform objectAux;
		
			// Si es el avión
			if(otherID == StageHandler.PLAYER)
			{
				// Si golpeamos un árbol, pared, roca pequeña, carreta, barril, tótem o ignis fatuo
				if(type == TYPE_TREE || type == TYPE_WALL || type == TYPE_WALL_FULL || type == TYPE_ROCKSMALL || type == TYPE_HANDCART || type == TYPE_BARREL || type == TYPE_TOTEM || type == TYPE_IGNIS_FATUS)
				{
					// Si el elemento es un barril le desactivamos el trigger, desactivamos kinematic y activamos la gravedad, desactivamos la sombra
					if(type == TYPE_BARREL)
					{
						// The barrel becomes a solid falling body so the knock can move it;
						// shadowTransform must be assigned for barrels.
						objectCollider.isTrigger = false;
						objectRigidbody.isKinematic = false;
						objectRigidbody.useGravity = true;
						shadowTransform.gameObject.SetActive(false);
						
						// Y lanzamos el barril
						if(PlayerHandler.enableInvincibility == false)
						{
							shootVolumeValue = Random.Range(-1.0f, 1.0f);
							randomBarrelSound = Random.Range(0, 2);
							
							objectRigidbody.AddForce(((Transform)other.gameObject.GetComponent(typeof(Transform))).forward * 500.0f);
							objectRigidbody.AddTorque(Vector3.up * 100.0f * shootVolumeValue);
						}
					}
					
					// Si estamos bajo los efectos del dragón, destruimos el elemento
					if(PlayerHandler.enableDragon == true)
					{
						state = DEAD;
						
						// Efecto de partículas
						posFX = objectTransform.position;
						
						// Para == TYPE_TOTEM, sumamos por la posición del objeto en 'y' 1.75f, porque es que es la mitad del tótem
						if(type == TYPE_TOTEM)
						{
							posFX.y += 1.75f;
						}
						else
						{
							// Both tree branches do the same thing: the effect goes to x=0 and
							// 1.75 up whichever side the tree is on.
							if((type == TYPE_TREE) && (objectTransform.localPosition.x < 0))
							{
                                posFX.x = 0.0f;
								posFX.y += 1.75f;
							}
							
							else if((type == TYPE_TREE) && (objectTransform.localPosition.x > 0))
							{
                                posFX.x = 0.0f;
								posFX.y += 1.75f;
							}
							
							else
							{
								posFX.y += 1.0f;
							}
						}
						
						objectAux = Instantiate(destroy01FXPrefab, posFX, destroy01FXPrefab.rotation) as Transform;
						objectAux.parent = objectTransform.parent;
						
						// The effect instance is destroyed after 3 s, since it is not pooled.
						Destroy(objectAux.gameObject, 3.0f);
						
						// Sonido del obstáculo al ser destruido
						AudioManager.PlaySoundFX(AudioManager.OBSTACLE_DESTROY);
					}
				}
			}
			// El área de invencibilidad del avión, la explosión o el enemigo_01
			else if(otherID == StageHandler.INVINCIBILITY_FIELD || otherID == StageHandler.EXPLOSION || otherID == StageHandler.ENEMY_01)
			{
				// Si golpeamos un árbol, pared, roca pequeña, carreta, barril, tótem o ignis fatuo
				if(type == TYPE_TREE || type == TYPE_WALL || type == TYPE_WALL_FULL || type == TYPE_ROCKSMALL || type == TYPE_HANDCART || type == TYPE_BARREL || type == TYPE_TOTEM || type == TYPE_IGNIS_FATUS)
				{
					state = DEAD;
					
					// Si el elemento es un barril le desactivamos el trigger, desactivamos kinematic y activamos la gravedad, desactivamos la sombra
					if(type == TYPE_BARREL)
					{
						objectCollider.isTrigger = false;
						objectRigidbody.isKinematic = false;
						objectRigidbody.useGravity = true;
						shadowTransform.gameObject.SetActive(false);
					}
					
					// Generamos un bonus aleatorio
					if(type == TYPE_BARREL)
					{
						// Only barrels drop a bonus; other obstacles just break.
						generatorScript.GenerateRandomBonus(type, objectTransform.position);
					}
					
					// Efecto de partículas
					posFX = objectTransform.position;
					
					// Para == TYPE_TOTEM, sumamos por la posición del objeto en 'y' 1.75f, porque es que es la mitad del tótem
					if(type == TYPE_TOTEM)
					{
						posFX.y += 1.75f;
					}
					else
					{
						if((type == TYPE_TREE) && (objectTransform.localPosition.x < 0))
						{
                            posFX.x = 0.0f;
							posFX.y += 1.75f;
						}
						
						else if((type == TYPE_TREE) && (objectTransform.localPosition.x > 0))
						{
                            posFX.x = 0.0f;
							posFX.y += 1.75f;
						}
						
						else
						{
							posFX.y += 1.0f;
						}
					}
					
					objectAux = Instantiate(destroy01FXPrefab, posFX, destroy01FXPrefab.rotation) as Transform;
					objectAux.parent = objectTransform.parent;
					
					Destroy(objectAux.gameObject, 3.0f);
					
					// Sonido del obstáculo al ser destruido
					AudioManager.PlaySoundFX(AudioManager.OBSTACLE_DESTROY);
				}
			}
			// Los disparos del avión
			else if(otherID == StageHandler.PLAYER_SHOOT)
			{
				// Si es un barril, generamos el bonus, paramos el elemento,
				// y lanzamos el efecto al punto de colisión
				if(type == TYPE_BARREL)
				{
					// Setting DEAD first blocks further hits on this barrel, and Update frees it
					// on the next frame.
					state = DEAD;
					
					// Generamos un bonus aleatorio
					generatorScript.GenerateRandomBonus(type, objectTransform.position);
					
					// Efecto de partículas
					posFX = objectTransform.position;
					posFX.y += 1.0f;			// Al centro del barril
					objectAux = Instantiate(destroy01FXPrefab, posFX, destroy01FXPrefab.rotation) as Transform;
					objectAux.parent = objectTransform.parent;
					
					Destroy(objectAux.gameObject, 3.0f);
					
					// Sonido del barril al ser destruido
					AudioManager.PlaySoundFX(AudioManager.BOX_WOOD_SHATTER);
				}
				// El resto de elementos que no son de tag 'obstaculoSmall' generan sonido de rebote
				else if(!gameObject.CompareTag(StageHandler.OBSTACLE_SMALL))
				{
					AudioManager.PlaySoundFX(AudioManager.BOX_METAL_HIT);
				}
			}
		}
	}
}
