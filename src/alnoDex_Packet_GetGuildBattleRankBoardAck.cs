/// <summary>
/// Keeps the decoded guild battle rank reply and turns it into the guild battle ranking list.
/// Update reads a fixed hundred slots, skips slots whose rank is zero or below, and wraps each kept
/// slot in a NotoriousBossRankingBoardInfo. It then opens the hero ranking popup on the guild
/// battle type, or only refreshes it when the popup is already open and active.
/// </summary>
public class alnoDex_Packet_GetGuildBattleRankBoardAck : fcGameMessage
{
    /// <summary>
    /// Decoded directly in SetData and read in Update, so this one object carries the data between
    /// the two calls.
    /// </summary>
    public fcPacket_GetGuildBattleRankBoardAck _ack = new fcPacket_GetGuildBattleRankBoardAck();

	public alnoDex_Packet_GetGuildBattleRankBoardAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
        _ack.ByteToPacket( pData );
	}

	public override bool Update( )
	{
        fcSingleton<fcPlayerInfo>.Instance.lstGuildBattleRankingBorad.Clear();

        for (int i = 0; i < 100; i++)
        {
            if (_ack._guild_battle_rank_board[i]._guild_rank <= 0) 
                continue;

            fcSingleton<fcPlayerInfo>.Instance.lstGuildBattleRankingBorad.Add(new NotoriousBossRankingBoardInfo(_ack._guild_battle_rank_board[i]));
        }

        // Popup missing or hidden: open it with the guild battle type. Popup already showing: send
        // a refresh message instead.
        fcUI_HeroRankingPopup ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroRankingPopup>(fcE_UI_Type.Popup_Common_HeroRanking);
        if (ui == null || !ui.IsActiveSelf)
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_REWARD_RANKING_TYPE.GUILDBATTLE, fcE_Canvas_SortOrder.Popup);
        else
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_UI_Common_HeroRankingPopup_MessageType.RefreshRankingInfo, (int)fcE_REWARD_RANKING_TYPE.GUILDBATTLE);

		return false;
	}
}
