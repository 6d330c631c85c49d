/*
 * Handles a member list reply that may come in several packets. The boss hunt start and finish
 * times are stored from every packet. The member chunk goes to the guild manager, and only a true
 * return leads to the member update notification and the two UI messages.
 */
using UnityEngine;

public class alnoDex_Packet_GetGuildMemberListAck : fcGameMessage
{
    public fcPacket_GetGuildMemberListAck _ack	= new fcPacket_GetGuildMemberListAck();

    public alnoDex_Packet_GetGuildMemberListAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
		//- 지휘관 토벌전
		fcSingleton<fcGuildManager>.Instance.GuildMemberInfoUpdate_reward_AND_DBTime( _ack.start_notorious_time_sec, _ack.finish_notorious_time_sec );

        // info_cnt, info and send_complete are passed together. A false return ends Update before
        // any notification or UI message.
        if ( !fcSingleton<fcGuildManager>.Instance.GuildMemberInfoUpdate_MemberInfo( _ack.info_cnt, _ack.info, _ack.send_complete ) )
            return false;

        //Notify
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Guild_Member_Update));

        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Guild_RegionBossReward);
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_Lobby);
		
		return false;
	}
}
