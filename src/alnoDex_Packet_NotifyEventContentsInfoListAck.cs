/*
 * Stores the number of running contents events and the end time of the last one from a server
 * notice, converting that time with fcUIUtil.CTimeToDate. It then notifies listeners to recheck
 * event marks and refreshes the event list popup only when it is currently active.
 */
using UnityEngine;

public class alnoDex_Packet_NotifyEventContentsInfoListAck : fcGameMessage
{
	private int _event_cnt = 0;
	private long _last_event_end_time = 0;

	public alnoDex_Packet_NotifyEventContentsInfoListAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{	
		fcPacket_NotifyEventContentsInfoListAck pPacket = new fcPacket_NotifyEventContentsInfoListAck();
		pPacket.ByteToPacket(pData);
		
		this._event_cnt = pPacket.event_cnt;
		this._last_event_end_time = pPacket.last_event_end_time;
	}
	
	public override bool	Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.p_eventsInProgressCount = _event_cnt;

        // 마지막 이벤트가 종료되는 시간
        fcSingleton<fcPlayerInfo>.Instance.p_lastClosingContensEventTime = fcUIUtil.CTimeToDate(_last_event_end_time);

		// 마크 체크
		fcSyncSendInfoExtend.Notify((new fcSyncSendInfo_Basic(fcE_SyncSpecific.ContentsEvent_CheckTag)));

		fcUI_PopupBase uiInstance = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_PopupBase>(fcE_UI_Type.Popup_ContentsEventList);

        // The refresh message is sent only when the popup exists and is active.
        if (uiInstance != null && uiInstance.IsActiveSelf)
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ContentsEventList, (int)fcUI_ContentEventListPopup.fcE_Sub_Type.EventDungeon_Refresh);

		return false;
	}
}
