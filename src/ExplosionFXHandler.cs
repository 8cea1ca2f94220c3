using UnityEngine;

/// <summary>
/// The megabomb's explosion effect on the player prefab (PlayerHandler.fxMegaBombHandler); the
/// game only holds the reference and calls nothing on it.
/// </summary>
[System.Serializable]
public class ExplosionFXHandler : MonoBehaviour
{
}
