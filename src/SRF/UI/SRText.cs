/*
 * Text component that raises LayoutDirty, passing itself, each time its layout is marked dirty,
 * after the base handling runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SRF.UI {
	[AddComponentMenu("SRF/UI/SRText")]
	public class SRText : Text {

		public event System.Action<SRText> LayoutDirty;

		public override void SetLayoutDirty() {
			base.SetLayoutDirty();
			
			if(this.LayoutDirty != null) {
				this.LayoutDirty(this);
			}
		}
	}
}
