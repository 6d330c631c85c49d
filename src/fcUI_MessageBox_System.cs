/*
 * Message box variant whose only difference is reporting the system popup UI type.
 */
using UnityEngine;

public class fcUI_MessageBox_System : fcUI_MessageBox {

	public override fcE_UI_Type		p_ui_type		{ get { return fcE_UI_Type.Popup_Common_MessageBox_System; } }

}
