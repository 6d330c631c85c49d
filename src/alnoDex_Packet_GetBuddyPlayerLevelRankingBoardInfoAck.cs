/*
 * Rebuilds the adventurer friend ranking list from a buddy player level ranking reply. SetData
 * decodes the bytes and keeps the result code and fifty board entries. Update clears the shared
 * list, refills it from the filled entries and asks the hero ranking popup to refresh with the
 * player level ranking type.
 */
using System;

public class alnoDex_Packet_GetBuddyPlayerLevelRankingBoardInfoAck : fcGameMessage
{
	private Int32 _result;
	private PlayerLevelRankingBoardInfo[] _player_level_ranking_board_info = new PlayerLevelRankingBoardInfo[50];

	public alnoDex_Packet_GetBuddyPlayerLevelRankingBoardInfoAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetBuddyPlayerLevelRankingBoardInfoAck p = new fcPacket_GetBuddyPlayerLevelRankingBoardInfoAck();
		p.ByteToPacket( pData );

		this._result = p.result;
		// Fifty slots are copied, the fixed size of the field array.
		for( int i = 0; i < 50; i++ ) 
			this._player_level_ranking_board_info[i] = p.player_level_ranking_board_info[i];
	}

	public override bool Update( )
	{
		fcSingleton<fcPlayerInfo>.Instance.lstAdventurerFriendRankingBoard.Clear();
		for (int i = 0; i < this._player_level_ranking_board_info.Length; i++)
		{
			// A slot counts as filled only when its player number is above zero; slots at zero are
			// skipped.
			if (this._player_level_ranking_board_info[i]._player_no > 0)
			{
				fcSingleton<fcPlayerInfo>.Instance.lstAdventurerFriendRankingBoard.Add(this._player_level_ranking_board_info[i]);
			}
		}
		
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_UI_Common_HeroRankingPopup_MessageType.RefreshRankingInfo, (int)fcE_REWARD_RANKING_TYPE.PLAYERLEVEL, true);
		return false;
	}
}
