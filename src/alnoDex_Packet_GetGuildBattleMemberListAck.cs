/*
 * Saves the guild battle member list from the server into the guild manager, then opens the squad
 * war apply popup. The list is stored before the popup opens.
 */
using UnityEngine;

public class alnoDex_Packet_GetGuildBattleMemberListAck : fcGameMessage
{
    public fcPacket_GetGuildBattleMemberListAck _ack	= new fcPacket_GetGuildBattleMemberListAck();

    public alnoDex_Packet_GetGuildBattleMemberListAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        fcSingleton<fcGuildManager>.Instance.SetGuildBattleMemberList(_ack._guild_battle_members);
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_GuildBattle_GuildSquadWarApplyPopup);
		return false;
	}
}
