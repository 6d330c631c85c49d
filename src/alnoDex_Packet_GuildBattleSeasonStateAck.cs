/// <summary>
/// Applies the guild battle season state. The state and the finish and start times go to the guild
/// manager, and a battle state request follows only if the stored season state is
/// SQUAD_WAR_SEASON_PENDING_MATCH. A guild info request is then always sent, and the guild main
/// popup is told to update.
/// </summary>
public class alnoDex_Packet_GuildBattleSeasonStateAck : fcGameMessage
{
	public fcPacket_GuildBattleSeasonStateAck _ack = new fcPacket_GuildBattleSeasonStateAck();
	public alnoDex_Packet_GuildBattleSeasonStateAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		fcSingleton<fcGuildManager>.Instance.SetGuildBattleSeasonState( _ack._guild_battle_season_state);
		fcSingleton<fcGuildManager>.Instance.SetSeason_FinishTime( _ack._finish_season_time_sec );
		fcSingleton<fcGuildManager>.Instance.SetSeason_StartTime( _ack._start_season_time_sec );
		if(fcSingleton<fcGuildManager>.Instance.p_GuildBattle_SeasonState == GUILD_BATTLE_SEASON_STATE.SQUAD_WAR_SEASON_PENDING_MATCH)
        {
			fcSingleton<fcGuildManager>.Instance.GetGuildBattleStateReq();
		}
		fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleGuildInfoReq();

		fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Guild_Main, (int)fcUI_Guild_ReqMsg_Type.GuildBattle_Update);

		return false;
	}
}
