/*
 * Receives the event dungeon list in relay packets. SetData keeps the packet's array, count and
 * relay state. Update clears the stored list on a relay start packet and adds each live entry. On
 * a relay end packet it records the list size as the progress count and refreshes the shop slide
 * or the content event list popup.
 */
using UnityEngine;


public class alnoDex_Packet_EventDungeonInfoListAck : fcGameMessage 
{
	int					event_dungeon_info_cnt;
	byte				relay_packet_state;
	EventDungeonInfo[] 	event_dungeon_info = new EventDungeonInfo[15];

	public alnoDex_Packet_EventDungeonInfoListAck()
	{}

	public override void SetData(byte[] pData)
	{
		var packet = new fcPacket_EventDungeonInfoListAck();
		packet.ByteToPacket(pData);

		event_dungeon_info = packet.event_dungeon_info;
		event_dungeon_info_cnt = packet.event_dungeon_info_cnt;
		relay_packet_state = packet.relay_packet_state;
	}

	public override bool Update()
	{
		if (IsRelayStart(relay_packet_state))
		{
			fcSingleton<fcPlayerInfo>.Instance.ClearEventDungeonInfo();
		}

		// Entries are skipped, not stopped at, when null, numbered 0 or already ended by server
		// time; the array length caps the count.
		for (int i = 0; i < event_dungeon_info_cnt; ++i)
		{
			if (event_dungeon_info.Length <= i)
				break;

			if (event_dungeon_info[i] == null)
				continue;

			if (event_dungeon_info[i]._event_no == 0)
				continue;

			if (fcSingleton<fcPlayerInfo>.Instance.GetCurServerTime () > event_dungeon_info[i]._event_end_time)
				continue;
			
			fcSingleton<fcPlayerInfo>.Instance.AddEventDungeonInfo(event_dungeon_info[i]);
		}

		if (IsRelayEnd(relay_packet_state))
		{
			fcSingleton<fcPlayerInfo>.Instance.p_eventDungeonProgressCount = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeon.Count;

			fcUIBase ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUIBase>(fcE_UI_Type.Slide_Shop_List5);
			// With the shop slide active only a sync notice goes out; otherwise the popup is
			// refreshed if showing or opened on its event dungeon tab.
			if (ui != null && ui.IsActive)
			{
				var syncinfo = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_EventCostumeList_Update);
				fcSyncSendInfoExtend.Notify(syncinfo);
			}
			else
			{
				fcUIBase popup_ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUIBase>(fcE_UI_Type.Popup_ContentsEventList);
				if (popup_ui != null && popup_ui.IsActiveSelf)
					fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ContentsEventList, (int)fcUI_ContentEventListPopup.fcE_Sub_Type.EventDungeon_Refresh, true);
				else
					fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_ContentsEventList, (int)fcUI_ContentEventListPopup.TabType.EventDungeon);
			}
		}

		return false;
	}
}
