/*
 * A popup that hosts the arena panel and forwards work to it. Opening casts the parameter to a
 * Battle or History mode and opens the panel in that mode. Incoming UI messages are mapped by
 * sub-type to panel refresh calls, and the cancel button closes the window.
 */
using UnityEngine;

public class fcUI_Battle_ArenaPopup : fcUI_PopupBase
{
	public enum ArenaPopupType
	{
		Battle = 0,
		History,
		Count
	}

	public enum fcE_Sub_Type
	{
		UpdateBattleScrollList = 0,
		UpdateHistoryScrollList,
		UpdateBattleScrollItem,
		UpdateHistoryScrollItem,
	}

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Mission_Arena_List; } }

	[SerializeField] private fcUI_Battle_ArenaPanel		_arenaPanel = null;
	[SerializeField] private fcUIButton					_btnCancel = null;

	private ArenaPopupType curPopupType = ArenaPopupType.Count;

	protected override void OnAwake()
	{
		if (_btnCancel)
		{
			_btnCancel.onClick.AddListener(_CloseWindow);
		}
	}

	protected override void _OpenUI(object param)
	{
		base._OpenUI(param);

		// The parameter must be a boxed ArenaPopupType or its int value; any other type throws
		// here.
		curPopupType = (ArenaPopupType)param;

		if (_arenaPanel)
		{
			_arenaPanel.OpenArenaPanel(curPopupType);
		}
	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		fcE_Sub_Type sub_type = (fcE_Sub_Type)ui_info._sub_type;

		if (_arenaPanel)
		{
			// Sub-types not listed below are ignored.
			switch (sub_type)
			{
				case fcE_Sub_Type.UpdateBattleScrollList:
				{
					_arenaPanel.UpdateBattleScrollRectList();
				}
				break;
				case fcE_Sub_Type.UpdateHistoryScrollList:
				{
					_arenaPanel.UpdateHistoryScrollRect();
				}
				break;
				case fcE_Sub_Type.UpdateBattleScrollItem:
				{
					_arenaPanel.UpdateBattleScrollRectItem(ui_info._data_int1);
				}
				break;
				// A history item update refreshes the whole history list, the same as
				// UpdateHistoryScrollList.
				case fcE_Sub_Type.UpdateHistoryScrollItem:
				{
					_arenaPanel.UpdateHistoryScrollRect();
				}
				break;
			}
		}
	}
}
