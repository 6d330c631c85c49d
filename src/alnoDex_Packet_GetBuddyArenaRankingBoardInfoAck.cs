/*
 * Rebuilds the player's arena friend ranking list from a buddy arena ranking reply. SetData
 * decodes the raw bytes and keeps the result code and fifty board entries. Update later replaces
 * the shared list with the filled entries and asks the hero ranking popup to refresh with the
 * arena ranking type.
 */
using System;

public class alnoDex_Packet_GetBuddyArenaRankingBoardInfoAck : fcGameMessage
{
	private Int32 _result;
	private ArenaRankingBoardInfo[] _arena_ranking_board_info = new ArenaRankingBoardInfo[50];

	public alnoDex_Packet_GetBuddyArenaRankingBoardInfoAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetBuddyArenaRankingBoardInfoAck p = new fcPacket_GetBuddyArenaRankingBoardInfoAck();
		p.ByteToPacket( pData );

		this._result = p.result;
		// Copies exactly fifty slots, matching the size of the field array.
		for( int i = 0; i < 50; i++ ) 
			this._arena_ranking_board_info[i] = p.arena_ranking_board_info[i];
	}

	public override bool Update( )
	{
		/// Initialize
        fcSingleton<fcPlayerInfo>.Instance.lstArenaFriendRankingBoard.Clear();
        for (int i = 0; i < this._arena_ranking_board_info.Length; i++)
        {
            // Only slots with a positive player number are kept, so a reply with 12 filled slots
            // adds 12 entries.
            if (this._arena_ranking_board_info[i]._player_no > 0)
            {
                fcSingleton<fcPlayerInfo>.Instance.lstArenaFriendRankingBoard.Add(this._arena_ranking_board_info[i]);
            }
        }

        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_UI_Common_HeroRankingPopup_MessageType.RefreshRankingInfo, (int)fcE_REWARD_RANKING_TYPE.ARENA, true);
		return false;
	}
}
