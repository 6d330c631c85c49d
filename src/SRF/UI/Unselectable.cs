using UnityEngine;
using UnityEngine.EventSystems;

namespace SRF.UI {
	[AddComponentMenu("SRF/UI/Unselectable")]
	public sealed class Unselectable : SRMonoBehaviour, ISelectHandler {

		/// <summary>
		/// This is set by OnSelect and cleared in the next Update, so the focus check runs only
		/// after a select event.
		/// </summary>
		bool _suspectedSelected = false;
		
		public void OnSelect(BaseEventData eventData) {
			_suspectedSelected = true;
		}

		void Update() {
			if(!_suspectedSelected) {
				return;
			}

			// Check to see if we're actually selected (we can't rely
			// on the event system since it may have cleared it already)
			if(EventSystem.current.currentSelectedGameObject == CachedGameObject) {
				UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
			}

			_suspectedSelected = false;

		}
	}
}
