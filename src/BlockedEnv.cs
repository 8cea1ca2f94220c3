/*
 * Holds a direction value that stays -1 until assigned elsewhere.
 */
using UnityEngine;

public class BlockedEnv : MonoBehaviour {

	[HideInInspector]
	public int objectDir = -1;
}
