/*
 * Slides the bottom-bar indicator sideways to sit under the tab button whose UI type matches the
 * given panel, keeping the indicator's own y and z. Init must run first to supply the buttons, and
 * the first matching button wins.
 */
using UnityEngine;

public class fcUI_Global_Bottom_Indicator : fcMono
{
	[SerializeField] RectTransform _rtIndicator = null;

	fcUI_Global_Bottom.ButtonInfo[] _buttons = null;

	public void Init(fcUI_Global_Bottom.ButtonInfo[] buttons)
	{
		_buttons = buttons;
		if (_rtIndicator == null)
			_rtIndicator = GetComponent<RectTransform>();
	}

	public void SetData(fcUI_MainPanelBase panel)
	{
		if (_buttons == null || panel == null || _rtIndicator == null)
			return;

		for (int i = 0; i < _buttons.Length; i++)
		{
			fcUI_Global_Bottom.ButtonInfo info = _buttons[i];
			if (info._ui_type != panel.p_ui_type || info._tab_button == null)
				continue;

			RectTransform rtButton = info._tab_button.GetComponent<RectTransform>();
			Vector3 pos = _rtIndicator.position;
			// World-space x is copied, so the indicator and the button need not share a parent.
			pos.x = rtButton.position.x;
			_rtIndicator.position = pos;
			return;
		}
	}
}
