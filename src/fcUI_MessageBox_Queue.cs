/*
 * Message box variant whose only difference is reporting the queue popup UI type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class	fcUI_MessageBox_Queue : fcUI_MessageBox {

	public override fcE_UI_Type		p_ui_type		{ get { return fcE_UI_Type.Popup_Common_MessageBox_Queue; } }

}
