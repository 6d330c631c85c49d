/*
 * Stores the event dungeon count and last closing time the server pushes. SetData keeps the count
 * and the raw end time, which Update converts with CTimeToDate before storing. A content event tag
 * check sync then goes out, and the content event list popup is told to refresh only if it is
 * showing.
 */
using UnityEngine;

public class alnoDex_Packet_NotifyEventDungeonInfoListAck : fcGameMessage 
{
	int					_event_cnt;
	long				_last_event_end_time;

	public alnoDex_Packet_NotifyEventDungeonInfoListAck ()
	{
	}

	public override void SetData (byte[] pData)
	{
		var packet = new fcPacket_NotifyEventDungeonInfoListAck ();
		packet.ByteToPacket(pData);
		_event_cnt = (int)packet.event_cnt;
		_last_event_end_time = packet.last_event_end_time;
	}

	public override bool Update ()
	{
		fcSingleton<fcPlayerInfo>.Instance.p_eventDungeonProgressCount = _event_cnt;
		fcSingleton<fcPlayerInfo>.Instance.p_lastClosingEventDungeonTime = fcUIUtil.CTimeToDate(_last_event_end_time);

		{
			var syncinfo = new fcSyncSendInfo_Basic (fcE_SyncSpecific.ContentsEvent_CheckTag);
			fcSyncSendInfoExtend.Notify (syncinfo);
		}

		fcUI_PopupBase popup_ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_PopupBase> (fcE_UI_Type.Popup_ContentsEventList);
		if (popup_ui != null && popup_ui.IsActiveSelf)
			fcUIManager.SendUIMessage (fcE_UI_Type.Popup_ContentsEventList, (int)fcUI_ContentEventListPopup.fcE_Sub_Type.RefreshByServerReq);

		return false;
	}
}
