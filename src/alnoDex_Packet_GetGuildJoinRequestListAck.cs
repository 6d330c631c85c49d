/*
 * Passes the pending join requests from the server to the guild manager's request list. Then it
 * sends a member update notification so member views redraw with them.
 */
using UnityEngine;

public class alnoDex_Packet_GetGuildJoinRequestListAck : fcGameMessage
{
    public fcPacket_GetGuildJoinRequestListAck _ack = new fcPacket_GetGuildJoinRequestListAck();

    public alnoDex_Packet_GetGuildJoinRequestListAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        fcSingleton<fcGuildManager>.Instance.GuildJoinRequestListAdd(_ack.guild_join_request_member);
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Guild_Member_Update));

		return false;
	}
}
