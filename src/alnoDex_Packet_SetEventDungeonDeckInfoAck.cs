/*
 * Applies the reply to saving an event dungeon deck. On result 0, Update stores the hero numbers
 * on the current event dungeon and its detail entry, closes the deck setting popup and refreshes
 * the stage popup; other results show an error box keyed by the code.
 */
using UnityEngine;

public class alnoDex_Packet_SetEventDungeonDeckInfoAck : fcGameMessage 
{
	byte result;
	ulong event_no;
	ulong[] hero_no = new ulong[5];

	public alnoDex_Packet_SetEventDungeonDeckInfoAck()
	{}

	public override void SetData(byte[] pData)
	{
		var packet = new fcPacket_SetEventDungeonDeckInfoAck();
		packet.ByteToPacket(pData);

		result = packet.result;
		event_no = packet.event_no;
		hero_no = packet.hero_no;
	}

	public override bool Update()
	{
		if (result == 0)
		{
			// Both places get the packet's own array, so a later change through one is seen by the
			// other.
			fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo._hero_no = hero_no;
			EventDungeonDetailInfo _detailInfo = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeonDetail.Find(delegate(EventDungeonDetailInfo item){ return item._event_no == event_no;});
			if (_detailInfo != null)
				_detailInfo._hero_no = hero_no;

			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_EventDungeonDeckSettingPopup, (int)fcUI_EventDungeonDeckSettingPopup.fcE_Sub_Type.CloseWindow);
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_EventDungeonStagePopup, (int)fcUI_EventDungeonStagePopup.fcE_Sub_Type.Refresh, fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo);
		}
		else
		{
			string strText = string.Empty;

			Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> eventCallback = null;

			// Only 100, 101 and 102 have their own texts.
			switch (result)
			{
			case 100: strText = "SYSTEM_EVENTDUNGEON_ERR1"; break;
			case 101: strText = "SYSTEM_EVENTDUNGEON_ERR2"; break;
			case 102: strText = "SYSTEM_EVENTDUNGEON_ERR8"; break;

			default:
				strText = "SYSTEM_EVENTDUNGEON_ERR";
				break;
			}

			fcSingleton<fcUIManager>.Instance.ShowMessageBox (fcSingleton<fcGameText>.Instance.GetText (strText, true), fcE_MESSAGEBOX_TYPE.OK, eventCallback);
		}

		return false;
	}
}
