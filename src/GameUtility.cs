using UnityEngine;

/// <summary>
/// Small helpers shared by the game's scripts.
/// </summary>
public class GameUtility
{
	/// <summary>
	/// Physics.SphereCast from a point and a direction instead of a Ray: true when a sphere of the
	/// given radius, swept from pos along dir for distance, meets a collider on layerMask.
	/// </summary>
	public static bool SphereCast(Vector3 pos, float radius, float distance, Vector3 dir, int layerMask)
	{
		return Physics.SphereCast(new Ray(pos, dir), radius, distance, layerMask);
	}
}
