/// <summary>
/// Rebuilds the notorious boss ranking list from a hundred-slot reply. SetData copies the result
/// code and the slots. Update clears the shared list, keeps only slots with a positive rank, and
/// asks the hero ranking popup to refresh with the notorious boss ranking type.
/// </summary>
public class alnoDex_Packet_GetNotoriousBossRankingBoardInfoAck : fcGameMessage
{
	public byte _result;
	public NotoriousBossRankingBoardInfo[] _notorious_boss_ranking_board_info = new NotoriousBossRankingBoardInfo[100];

	public alnoDex_Packet_GetNotoriousBossRankingBoardInfoAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetNotoriousBossRankingBoardInfoAck p = new fcPacket_GetNotoriousBossRankingBoardInfoAck();
		p.ByteToPacket( pData );

		this._result = p.result;
		for( int i = 0; i < 100; i++ ) 
			this._notorious_boss_ranking_board_info[i] = p.notorious_boss_ranking_board_info[i];
	}

	public override bool Update( )
	{
		fcSingleton<fcPlayerInfo>.Instance.lstNotoriousBossRankingBoard.Clear();
		for (int i = 0; i < this._notorious_boss_ranking_board_info.Length; i++)
		{
			// This board filters on rank, not player number, so a slot with rank 0 is dropped even
			// if other fields are set.
			if (this._notorious_boss_ranking_board_info[i]._rank > 0)
			{
				fcSingleton<fcPlayerInfo>.Instance.lstNotoriousBossRankingBoard.Add(this._notorious_boss_ranking_board_info[i]);
			}
		}
		
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_UI_Common_HeroRankingPopup_MessageType.RefreshRankingInfo, (int)fcE_REWARD_RANKING_TYPE.NOTORIOUSBOSS, true);
		return false;
	}
}
