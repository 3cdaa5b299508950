// Stand-in for the standard assets' Twirl image effect (a renderer effect, not rebuilt): it keeps its
// angle and draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class Twirl : MonoBehaviour {
		public float angle;
	}
}
