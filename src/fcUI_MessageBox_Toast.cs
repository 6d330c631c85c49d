/*
 * Toast message box that finds its child Text named "Text" and, when a cover button is assigned,
 * closes when that button is tapped.
 */
using UnityEngine;

public class fcUI_MessageBox_Toast : fcUI_MessageBox {

	public override fcE_UI_Type		p_ui_type		{ get { return fcE_UI_Type.Popup_Common_MessageBox_Toast; } }

	[SerializeField]
	fcUIButton	_btnCover		= null;

	protected override void	OnAwake()
	{
		fcUIUtil.FindComponent<UnityEngine.UI.Text>( gameObject, "Text", ref _txtMessage, false );

		if ( _btnCover )
		{
			_btnCover.onClick.AddListener(ClickAction_Close);
		}
	}

}
