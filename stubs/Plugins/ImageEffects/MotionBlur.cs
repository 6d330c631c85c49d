// Stand-in for Unity Standard Assets' MotionBlur image effect (UnityStandardAssets.ImageEffects): nothing is drawn here, so it only keeps its settings.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class MotionBlur : MonoBehaviour
	{
		public float blurAmount = 0.8f;
		public bool extraBlur;
	}
}
