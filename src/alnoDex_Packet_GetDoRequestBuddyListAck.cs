/*
 * Loads the players this player has sent friend requests to. On result 0, SetData flags each
 * decoded buddy with _do_request and Update adds them to the DoRequest list. Unlike the other
 * buddy-list replies, this one sends no UI message.
 */
using System.Collections.Generic;

public class alnoDex_Packet_GetDoRequestBuddyListAck : fcGameMessage
{
	private int _result;

	private List<BuddyInfo> _buddy_info = new List<BuddyInfo>();

	public override void SetData(byte[] pData)
	{
		fcPacket_GetDoRequestBuddyListAck packet = new fcPacket_GetDoRequestBuddyListAck();
		packet.ByteToPacket(pData);
		this._result = packet._result;
		if (this._result == 0)
		{
			for (int i = 0; i < packet._buddy_info_cnt; i++)
			{
				// The flag is set on the packet's own entry before it is stored, the same flag
				// DoRequestBuddyAck sets when it moves a player into this list.
				packet._buddy_info[i]._do_request = true;
				this._buddy_info.Add(packet._buddy_info[i]);
			}
		}
	}

	public override bool Update()
	{
		if (this._result == 0)
		{
			for (int i = 0; i < this._buddy_info.Count; i++)
			{
				fcSingleton<fcPlayerInfo>.Instance.p_community_info.AddBuddyInfo(fcE_Buddy_Type.DoRequest, this._buddy_info[i]);
			}
		}
		return false;
	}
}
