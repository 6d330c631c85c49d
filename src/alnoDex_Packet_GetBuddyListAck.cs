/*
 * Receives one part of the friend list. SetData keeps the buddies only when the result is 0, and
 * Update appends them to the Friend list. The friend popup is refreshed only when the packet marks
 * the transfer complete, so earlier parts just accumulate.
 */
using System.Collections.Generic;

public class alnoDex_Packet_GetBuddyListAck : fcGameMessage
{
	private int _result;

	private List<BuddyInfo> _buddy_info = new List<BuddyInfo>();

	private bool _send_complete;

	public override void SetData(byte[] pData)
	{
		fcPacket_GetBuddyListAck packet = new fcPacket_GetBuddyListAck();
		packet.ByteToPacket(pData);
		this._result = packet._result;
		if (this._result == 0)
		{
			// Only the first _buddy_info_cnt entries are read, so any entries past that count are
			// ignored.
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
				fcSingleton<fcPlayerInfo>.Instance.p_community_info.AddBuddyInfo(fcE_Buddy_Type.Friend, this._buddy_info[i]);
			}
			if (this._send_complete)
			{
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, 0);
			}
		}
		return false;
	}
}
