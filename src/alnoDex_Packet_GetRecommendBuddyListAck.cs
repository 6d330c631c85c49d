/*
 * Fills the recommended-player list from one part of the server's reply. On result 0, Update adds
 * each received buddy to the Recommend list unless it is the player themself or already in the
 * Friend list. The friend popup is refreshed once the packet marks the transfer complete, and a
 * failed reply also refreshes it.
 */
using System.Collections.Generic;

public class alnoDex_Packet_GetRecommendBuddyListAck : fcGameMessage
{
	private int _result;

	private List<BuddyInfo> _buddy_info = new List<BuddyInfo>();

	private bool _send_complete;

	public override void SetData(byte[] pData)
	{
		fcPacket_GetRecommendBuddyListAck packet = new fcPacket_GetRecommendBuddyListAck();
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
			// The Friend list is fetched once and then searched by player number for each
			// candidate.
			List<BuddyInfo> buddyInfoList = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList(fcE_Buddy_Type.Friend);
			for (int i = 0; i < this._buddy_info.Count; i++)
			{
				if (this._buddy_info[i]._player_no != fcSingleton<fcPlayerInfo>.Instance.p_player_no)
				{
					// FindIndex returns -1 only when no friend has this number, so only
					// non-friends are recommended. The lambda reads i while FindIndex runs within
					// the same iteration.
					if (buddyInfoList.FindIndex((BuddyInfo item) => item._player_no == this._buddy_info[i]._player_no) == -1)
					{
						fcSingleton<fcPlayerInfo>.Instance.p_community_info.AddBuddyInfo(fcE_Buddy_Type.Recommend, this._buddy_info[i]);
					}
				}
			}
			if (this._send_complete)
			{
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, 0);
			}
		}
		else
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, 0);
		}
		return false;
	}
}
