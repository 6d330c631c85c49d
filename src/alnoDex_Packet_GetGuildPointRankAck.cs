/*
 * Stores the guild point ranking from the server, then sends sub-message 2 to the guild list
 * popup.
 */
using UnityEngine;

public class alnoDex_Packet_GetGuildPointRankAck : fcGameMessage
{
    public fcPacket_GetGuildPointRankAck _ack	= new fcPacket_GetGuildPointRankAck();

    public alnoDex_Packet_GetGuildPointRankAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
		fcSingleton<fcGuildManager>.Instance.SetGuildPointRank( _ack.info );

		fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Guild_List, 2 );
		return false;
	}
}
