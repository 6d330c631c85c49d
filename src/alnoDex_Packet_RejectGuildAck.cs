/*
 * Handles a guild join rejection; a nonzero result returns with no message. On success, a player
 * with no guild sees the rejection text, has the requested guild cleared and triggers a guild list
 * update. A player in a guild refreshes the member list, but only as master.
 */
using UnityEngine;

public class alnoDex_Packet_RejectGuildAck : fcGameMessage
{
    public fcPacket_RejectGuildAck _ack	= new fcPacket_RejectGuildAck();

    public alnoDex_Packet_RejectGuildAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        if (_ack.result != 0) // 실패시.
            return false; // 서버 쪽에서 잘못된 값을 내려 올 일은 없음.

        if (fcSingleton<fcGuildManager>.Instance.p_Player_guild == null)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Join_Reject"), fcE_MESSAGEBOX_TYPE.OK);
            // The reset runs before the notify, as in the cancel handler, so the list update
            // follows the cleared request.
            fcSingleton<fcGuildManager>.Instance.ResetRequestedGuild();
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Guild_GuildList_Update));
            return false;
        }
		// 멤버 리스트 갱신.
		fcGuildMemberInfo info = fcSingleton<fcGuildManager>.Instance.p_Player_memberInfo;
		// info can be null, so it is checked before p_isMaster.
		if( info != null && info.p_isMaster == true )
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildMemberListReq(false);
        
		return false;
	}
}
