/*
 * Replaces the player's list of running content events with the server's list. SetData keeps those
 * of the first 15 packet slots that are non-null with a nonzero event number; Update keeps only
 * events not yet ended by server time and stores their count.
 */
using UnityEngine;

using System.Collections.Generic;

public class alnoDex_Packet_EventContentsInfoListAck : fcGameMessage 
{
	List<EventContentsInfo> _event_contents_infos = new List<EventContentsInfo>();
	public alnoDex_Packet_EventContentsInfoListAck()
	{
	}
	public override void SetData(byte[] pData)
	{
		var packet = new fcPacket_EventContentsInfoListAck();
		packet.ByteToPacket(pData);

		for (int i = 0; i < 15; ++i)
		{
			if (packet.event_contents_info[i] == null)
				continue;

			if (packet.event_contents_info[i]._event_no == 0)
				continue;

			_event_contents_infos.Add (packet.event_contents_info[i]);
		}
	}
	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.p_lstEventContents.Clear ();

		for (int i = 0; i < _event_contents_infos.Count; ++i)
		{
			// An event ending exactly at the current server time is still kept; only a strictly
			// later server time drops it.
			if (fcSingleton<fcPlayerInfo>.Instance.GetCurServerTime () > _event_contents_infos[i]._event_end_time)
				continue;
			
			fcSingleton<fcPlayerInfo>.Instance.p_lstEventContents.Add (_event_contents_infos[i]);
		}

		fcSingleton<fcPlayerInfo>.Instance.p_eventsInProgressCount = fcSingleton<fcPlayerInfo>.Instance.p_lstEventContents.Count;

		fcUIBase slide_ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUIBase>(fcE_UI_Type.Slide_Shop_List5);
		// The popup is touched only when the shop slide is absent or inactive; if the popup is
		// already showing it gets a refresh message instead of being reopened.
		if(slide_ui == null || !slide_ui.IsActive)
		{
			fcUIBase popup_ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUIBase>(fcE_UI_Type.Popup_ContentsEventList);
			if (popup_ui != null && popup_ui.IsActiveSelf)
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ContentsEventList, (int)fcUI_ContentEventListPopup.fcE_Sub_Type.Refresh, 0, true);
			else
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_ContentsEventList, 0);
		}

		return false;
	}
}
