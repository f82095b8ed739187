// Stand-ins for the camera's Standard Assets effects (renderers, not on these machines): plain
// behaviours that hold the settings the scripts in src/ change and draw nothing.
namespace UnityStandardAssets.ImageEffects {
	public class Fisheye : UnityEngine.MonoBehaviour {
		public float strengthX, strengthY;
	}

	public class EdgeDetection : UnityEngine.MonoBehaviour { }

	public class ScreenSpaceAmbientOcclusion : UnityEngine.MonoBehaviour { }

	public class BleedBehavior : UnityEngine.MonoBehaviour {
		public float BloodAmount;
	}
}

namespace UnityStandardAssets.Utility {
	public class SimpleMouseRotator : UnityEngine.MonoBehaviour { }
}
