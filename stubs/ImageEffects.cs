// Stand-in for Unity's Standard Assets image effects on the camera. Nothing is drawn here, so
// they are plain behaviours that keep what the game sets (enabled, the bloom intensity).
namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour
	{
	}

	public class BloomOptimized : UnityEngine.MonoBehaviour
	{
		public float intensity;
	}

	public class SunShafts : UnityEngine.MonoBehaviour
	{
	}
}
