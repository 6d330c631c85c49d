/*
 * Switches the attached canvas scaler to a constant pixel scale on high-density screens, checked
 * once when the component starts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SRF.UI {
	[RequireComponent( typeof(CanvasScaler) )]
	[AddComponentMenu( "SRF/UI/Retina Scaler" )]
	public class SRRetinaScaler : SRMonoBehaviour {

		[SerializeField]
		private float _retinaScale = 2f;
		
		[SerializeField]
		private int _thresholdDpi = 250;

		public int ThresholdDpi { get { return _thresholdDpi; } }

		public float RetinaScale { get { return _retinaScale; } }

		void Start() {

			float dpi = UnityEngine.Screen.dpi;

			// Screen.dpi is zero or less when the platform cannot report it, so the scaler is left
			// as configured.
			if(dpi <= 0) {
				return;
			}

			// Example: at 326 dpi with the default 250 threshold, the scaler uses
			// ConstantPixelSize with factor 2.
			if(dpi > ThresholdDpi) {
				CanvasScaler scaler = GetComponent<CanvasScaler>();
				scaler.uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
				scaler.scaleFactor = RetinaScale;
			}
		}
	}
}
