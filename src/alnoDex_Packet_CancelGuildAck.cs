/*
 * On a successful cancel of a guild join request, clears the requested guild in the guild manager
 * and then notifies listeners to update the guild list. A nonzero result returns with no message.
 */
using UnityEngine;

public class alnoDex_Packet_CancelGuildAck : fcGameMessage
{
    public fcPacket_CancelGuildAck _ack	= new fcPacket_CancelGuildAck();

    public alnoDex_Packet_CancelGuildAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        if (_ack.result != 0) // 실패시.
            return false; // 서버 쪽에서 잘못된 값을 내려 올 일은 없음.

        // The reset comes before the notify, so the list refresh follows the cleared state.
        fcSingleton<fcGuildManager>.Instance.ResetRequestedGuild();
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Guild_GuildList_Update));
        
		return false;
	}
}
