/*
 * Receives one part of the list of players who sent this player friend requests. On result 0,
 * Update adds them to the Request list. When the packet marks the transfer complete, it sends
 * messages 0 and 2 to the friend popup and message 0 to the lobby slide.
 */
using System.Collections.Generic;

public class alnoDex_Packet_GetRequestBuddyListAck : fcGameMessage
{
	private int _result;

	private List<BuddyInfo> _buddy_info = new List<BuddyInfo>();

	private bool _send_complete;

	public override void SetData(byte[] pData)
	{
		fcPacket_GetRequestBuddyListAck packet = new fcPacket_GetRequestBuddyListAck();
		packet.ByteToPacket(pData);
		this._result = packet._result;
		if (this._result == 0)
		{
			for (int i = 0; i < packet._buddy_info_cnt; i++)
			{
				this._buddy_info.Add(packet._buddy_info[i]);
			}
			this._send_complete = packet._send_complete;
		}
	}

	public override bool Update()
	{
		if (this._result == 0)
		{
			for (int i = 0; i < this._buddy_info.Count; i++)
			{
				fcSingleton<fcPlayerInfo>.Instance.p_community_info.AddBuddyInfo(fcE_Buddy_Type.Request, this._buddy_info[i]);
			}
			if (this._send_complete)
			{
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, 0);
				// These messages go out only after the last part has arrived, so the popup and the
				// lobby slide both see the full Request list.
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, 2);
				fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_Lobby, 0);
			}
		}
		return false;
	}
}
