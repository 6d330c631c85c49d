/*
 * Handles the reply to setting the guild introduction. On success, it updates the intro in the
 * guild manager and sends a guild info update notification.
 */
using UnityEngine;

public class alnoDex_Packet_SetGuildIntroduceAck : fcGameMessage
{
    public fcPacket_SetGuildIntroduceAck _ack	= new fcPacket_SetGuildIntroduceAck();

    public alnoDex_Packet_SetGuildIntroduceAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        if (_ack.result != 0) // 실패시.
        {
            // On failure, only the option popup receives sub-message 1, and guild data stays
            // untouched.
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Guild_Option, 1);
            return false;
        }
        

		fcSingleton<fcGuildManager>.Instance.GuildIntroUpdate();
        
		//Notify
		fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic( fcE_SyncSpecific.Guild_Info_Update ) );

		return false;
	}
}
