/*
 * On a zero result, stores the new join limit level on the player's guild and sends sub-message 3
 * to the guild option popup. Other results change nothing.
 */
using UnityEngine;

public class alnoDex_Packet_SetGuildJoinLimitLevelAck : fcGameMessage
{
    public fcPacket_SetGuildJoinLimitLevelAck _ack	= new fcPacket_SetGuildJoinLimitLevelAck();

    public alnoDex_Packet_SetGuildJoinLimitLevelAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
		if( _ack.result != 0 )
			return false ;
		
		fcSingleton<fcGuildManager>.Instance.p_Player_guild.UpdateLimitLevel(_ack.limit_level);
		fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Guild_Option, 3 );
		return false;
	}
}
