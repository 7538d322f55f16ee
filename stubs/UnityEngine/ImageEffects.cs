// Stand-in for the standard image effects (UnityStandardAssets.ImageEffects), not rebuilt: the camera
// effect holds the values the scripts set; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : MonoBehaviour
	{
		public float intensity;
		public float blurSpread;
		public float blur;
	}
}
