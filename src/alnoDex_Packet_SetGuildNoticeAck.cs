/*
 * Follows the same pattern as the intro handler, for the guild notice. Failure sends sub-message 0
 * to the guild option popup. Success updates the notice in the guild manager and notifies a guild
 * info update.
 */
using UnityEngine;

public class alnoDex_Packet_SetGuildNoticeAck : fcGameMessage
{
    public fcPacket_SetGuildNoticeAck _ack	= new fcPacket_SetGuildNoticeAck();

    public alnoDex_Packet_SetGuildNoticeAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        if (_ack.result != 0) // 실패시.
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Guild_Option, 0);
            return false;
        }

		fcSingleton<fcGuildManager>.Instance.GuildNoticeUpdate();
        
		//Notify
		fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic( fcE_SyncSpecific.Guild_Info_Update ) );

		return false;
	}
}
