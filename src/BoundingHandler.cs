using UnityEngine;

[System.Serializable]
public class BoundingHandler : MonoBehaviour
{
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/// CONSTANTS ////////////////////////////////////////////////////////////////////////////////////////
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/*************************************************************/
	/*************************************************************/
	// Types
	
	[System.NonSerialized]
	public static int TYPE_UP;						// Indica si el elemento al que pertenece este BoundingHandler debe detectar a los aviones sólo desde arriba o desde arriba y los lados
	
	
	
	
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/// PUBLIC VARS VARS /////////////////////////////////////////////////////////////////////////////////
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/*************************************************************/
	/*************************************************************/
	// Common
	
	public int boundingType;						// Indica si el elemento al que pertenece este BoundingHandler debe detectar a los aviones sólo desde arriba o desde arriba y los lados
	public Transform objectTransform;				// Transform del objeto
	public Transform parentTransform;				// Transform del elemento
	
	public EnemyHandler enemyScript;				// Script del elemento al que pertenece este BoundingHandler
	
	
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/// CLASS CONSTRUCTOR ////////////////////////////////////////////////////////////////////////////////
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	// Constructor de la clase
	/*************************************************************/
	public BoundingHandler()
	{
		// TYPE_UP is never assigned here, so it stays at the int default of 0, and every new
		// handler starts with boundingType 0 unless the Inspector sets another value.
		boundingType = TYPE_UP;
	}
	
	
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/// PUBLIC FUNCTIONS /////////////////////////////////////////////////////////////////////////////////
	/// /////////////////////////////////////////////////////////////////////////////////////////////////
	/*************************************************************/
	public virtual void InitElement()
	{
	}
	
	/*************************************************************/
	public virtual void Start()
	{
		// Get the transform
		objectTransform = (Transform)GetComponent(typeof(Transform));
		// Assumes this bounding object is a child of the element; on a root object parent is null
		// and parentTransform stays null.
		parentTransform = objectTransform.parent;
	}
	
	/*************************************************************/
	public virtual void OnTriggerEnter(Collider other)
	{
		// Obtenemos el id de la capa para ver si es el avión
		int otherID = other.gameObject.layer;
		// Only a player hit on a TYPE_UP bounding switches the owner's subState to RUN; any other
		// layer or boundingType is ignored. enemyScript must be assigned in the Inspector, since
		// nothing here looks it up.
		if(otherID == StageHandler.PLAYER && boundingType == TYPE_UP)
		{
			enemyScript.subState = EnemyHandler.RUN;
		}
	}
}
