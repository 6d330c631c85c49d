/*
 * Handles the server's reply with one event dungeon's details. SetData copies the packet's detail
 * into this message's own object. On result 0, Update copies it into the current event dungeon,
 * adds or refreshes the matching entry in the player's detail list, and opens the stage popup with
 * it; other results show an error box.
 */
using UnityEngine;

public class alnoDex_Packet_EventDungeonDetailInfoAck : fcGameMessage 
{
	byte result;
	EventDungeonDetailInfo event_dungeon_detail_info = new EventDungeonDetailInfo();

	public alnoDex_Packet_EventDungeonDetailInfoAck()
	{}

	public override void SetData(byte[] pData)
	{
		var packet = new fcPacket_EventDungeonDetailInfoAck();
		packet.ByteToPacket(pData);

		result = packet.result;

		event_dungeon_detail_info.Copy(packet.event_dungeon_detail_info);
	}

	public override bool Update()
	{
		if (result == 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo.Copy(event_dungeon_detail_info);

			EventDungeonDetailInfo _detailInfo = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeonDetail.Find(delegate(EventDungeonDetailInfo item){ return item._event_no == event_dungeon_detail_info._event_no;});
			if (_detailInfo == null)
			{
				// A new event is added as this message's own object, so the list entry and the
				// object handed to the stage popup are the same instance.
				fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeonDetail.Add(event_dungeon_detail_info);
			}
			else
			{
				_detailInfo.Copy(event_dungeon_detail_info);
			}

			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_EventDungeonStagePopup, event_dungeon_detail_info);
		}
		else
		{
			string strText = string.Empty;

			Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> eventCallback = null;

			switch (result)
			{
			case 100: strText = "SYSTEM_EVENTDUNGEON_ERR1"; break;
			case 101: strText = "SYSTEM_EVENTDUNGEON_ERR2"; break;
			default:
				strText = "SYSTEM_EVENTDUNGEON_ERR";
				break;
			}

			fcSingleton<fcUIManager>.Instance.ShowMessageBox (fcSingleton<fcGameText>.Instance.GetText (strText, true), fcE_MESSAGEBOX_TYPE.OK, eventCallback);
		}

		return false;
	}
}
