/// <summary>
/// Handles the server's guild battle proxy disconnect reply. It closes the waiting message, sets
/// the guild battle season state to 2 with zeroed start and finish times, clears the cached guild
/// battle ranking board, and tells the guild main popup and the hero ranking popup to refresh, the
/// latter on its guild battle tab. The acknowledgement payload is parsed but not read.
/// </summary>
public class alnoDex_Packet_DisconnectGuildBattleProxyAck : fcGameMessage
{
	public fcPacket_DisconnectGuildBattleProxyAck _ack = new fcPacket_DisconnectGuildBattleProxyAck();
	public alnoDex_Packet_DisconnectGuildBattleProxyAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		fcUI_WaitingMessageManager.instance.Close();
		fcSingleton<fcGuildManager>.Instance.SetGuildBattleSeasonState(2);
		fcSingleton<fcGuildManager>.Instance.SetSeason_FinishTime( 0 );
		fcSingleton<fcGuildManager>.Instance.SetSeason_StartTime( 0 );

		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Guild_Main, (int)fcUI_Guild_ReqMsg_Type.GuildBattle_Update );

		fcSingleton<fcPlayerInfo>.Instance.lstGuildBattleRankingBorad.Clear();
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcUI_HeroRanking_ReqMsg_Type.Message_SelectRankingHeroTap, (int)HERO_RANKING_KIND_TAP_TYPE.GUILD_BATTLE);
		return false;
	}
}
