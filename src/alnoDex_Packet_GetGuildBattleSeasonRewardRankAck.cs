/// <summary>
/// Stores the season reward rank board, the completed reward and the guild's own rank from the
/// reply in the guild manager. It then opens the guild battle result popup, after all three values
/// are set.
/// </summary>
public class alnoDex_Packet_GetGuildBattleSeasonRewardRankAck : fcGameMessage
{
	public fcPacket_GetGuildBattleSeasonRewardRankAck _ack = new fcPacket_GetGuildBattleSeasonRewardRankAck();
	public alnoDex_Packet_GetGuildBattleSeasonRewardRankAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		fcSingleton<fcGuildManager>.Instance.SetGuildBattleRankBoard( _ack._guild_battle_rank_board );
		fcSingleton<fcGuildManager>.Instance.SetGuildBattle_SeasonReward( _ack._complete_reward );
		fcSingleton<fcGuildManager>.Instance.SetGuildBattle_MySeasonRank( _ack._guild_rank );

		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_GuildBattle_ResultGuildPopup);
		return false;
	}
}
