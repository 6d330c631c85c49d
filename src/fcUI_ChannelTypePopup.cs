/*
 * Popup listing every entry of fcVersionInfo.s_country_list as a toggle row; the rows are built
 * once in OnAwake. Opening it with a type string selects that row and scrolls to it. Closing it
 * sends the selected type, or an empty string when nothing is selected, to the channel input
 * window as a SelectChannel message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_ChannelTypePopup : fcUI_PopupBase
{
	[SerializeField]
	private fcUI_ScrollRect _scroll_rect;
	[SerializeField]
	private fcUIButton _button_close;

	/// <summary>
	/// Y position for the next row; each row goes below the previous one with a 10-unit gap. For
	/// example, rows 40 high are placed at 0, -50 and -100.
	/// </summary>
	private float _start_position = 0.0f;

	private List<fcUI_ChannelTypeItem> _type_list = new List<fcUI_ChannelTypeItem>();

	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Common_Channel_Type; }
	}

	protected override void OnAwake()
	{
		_button_close.onClick.AddListener(() =>
		{
			_CloseWindow();
		});

		for (int i = 0; i < fcVersionInfo.s_country_list.Count; ++i)
		{
			_CreateLanguage(fcVersionInfo.s_country_list[i]);
		}

		_scroll_rect.UpdateContentObjectSize();
	}

	private void _CreateLanguage(string system_type)
	{
		// If the prefab does not load, that type gets no row and the list is shorter.
		GameObject prefab = fcResourceManager.LoadPrefab("UII_ChannelTypeItem",fcE_Preload_Type.None);
		if (prefab != null)
		{
			GameObject obj = null;
			fcUIUtil.CreateUIInstanceObject(out obj, prefab, _scroll_rect.content.gameObject, string.Empty);

			var rect = obj.GetComponent<RectTransform>();
			rect.anchoredPosition3D = new Vector3(rect.anchoredPosition3D.x, _start_position, rect.anchoredPosition3D.z);

			var item = obj.GetComponent<fcUI_ChannelTypeItem>();
			// All rows share the content's ToggleGroup, so selecting one clears the others.
			item.SetLanguage(system_type, _scroll_rect.content.GetComponent<ToggleGroup>());

			_type_list.Add( item );

			_start_position -= (rect.sizeDelta.y + 10.0f);
		}
	}

	protected override void _OpenUI(object param = null)
	{
		base._OpenUI(param);

		string input_type = (string)param;
		for (int i = 0; i < _type_list.Count; ++i)
		{
			// If no row matches, the earlier selection stays as it was.
			if (_type_list[i].p_system_type.ToString() == input_type)
			{
				_type_list[i].Select();
				_scroll_rect.SetFocusChildObject(_type_list[i].gameObject, true);
				break;
			}
		}
	}

	protected override void _CloseWindow()
	{
		base._CloseWindow();

		string country_type = string.Empty;

		for (int i = 0; i < _type_list.Count; ++i)
		{
			if (_type_list[i].IsSelect() == false)
			{
				continue;
			}
			country_type = (_type_list[i].p_system_type);
			break;
		}

		// This is sent on every close, including a close from the close button.
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_Channel_Input, (int)fcUI_ChannelInputWindow.fcE_Sub_Type.SelectChannel, country_type);
	}
}
