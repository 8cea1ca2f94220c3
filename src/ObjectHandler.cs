using UnityEngine;

/// <summary>
/// Door requests. PlayerHandler raises them when the player enters an OPEN_DOOR trigger tagged
/// door_enter or door_exit; nothing in the game reads them yet.
/// </summary>
[System.Serializable]
public class ObjectHandler : MonoBehaviour
{
	[System.NonSerialized]
	public static bool needDoorEnterAnim;
	[System.NonSerialized]
	public static bool needDoorExitAnim;
}
