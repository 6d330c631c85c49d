/// <summary>
/// Stores the guild's battle point score and win/lose counts from the guild info reply in the guild
/// manager, then tells the squad war apply popup to update.
/// </summary>
public class alnoDex_Packet_GetGuildBattleGuildInfoAck : fcGameMessage
{
	public fcPacket_GetGuildBattleGuildInfoAck _ack = new fcPacket_GetGuildBattleGuildInfoAck();
	public alnoDex_Packet_GetGuildBattleGuildInfoAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		fcSingleton<fcGuildManager>.Instance.SetGuildBattleScore(_ack._battle_point );
		fcSingleton<fcGuildManager>.Instance.SetWinRate(_ack._win_count, _ack._lose_count );

		fcUIManager.SendUIMessage( fcE_UI_Type.Popup_GuildBattle_GuildSquadWarApplyPopup, (int)fcUI_GuildSquadWarApply_ReqMsg_Type.Update );
		return false;
	}
}
