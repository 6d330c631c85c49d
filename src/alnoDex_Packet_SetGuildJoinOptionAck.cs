/*
 * On a zero result, writes the new join option onto the player's guild. Then it messages the guild
 * option popup with the GuildJoinOption sub type. Failures return silently.
 */
using UnityEngine;

public class alnoDex_Packet_SetGuildJoinOptionAck : fcGameMessage
{
    public fcPacket_SetGuildJoinOptionAck _ack = new fcPacket_SetGuildJoinOptionAck();

    public alnoDex_Packet_SetGuildJoinOptionAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        if (_ack.result != 0) // 실패시.
            return false; // 서버 쪽에서 잘못된 값을 내려 올 일은 없음.
       
		fcSingleton<fcGuildManager>.Instance.p_Player_guild.Update((GUILD_JOIN_OPTION)_ack.guild_join_option);
		// The sub type enum is cast to int for SendUIMessage.
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Guild_Option, (int)fcUI_GuildOptionPopup.fcE_Sub_Type.GuildJoinOption);
        
		return false;
	}
}
