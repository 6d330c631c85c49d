/*
 * Refreshes the buddy world boss ranking held by the player info singleton. SetData decodes the
 * bytes and keeps the result code, a boss key and fifty board entries. Update clears the stored
 * world boss ranking, adds every entry whose player number is positive through
 * AddWorldBossRankingData, then asks the hero ranking popup to refresh with the world boss ranking
 * type.
 */
using System;

public class alnoDex_Packet_GetBuddyWorldBossRankingBoardInfoAck : fcGameMessage
{
	private	Int32 _result;
	private UInt16 _boss_key;
	private WorldBossRankingBoardInfo[] _world_boss_ranking_board_info = new WorldBossRankingBoardInfo[50];

	public alnoDex_Packet_GetBuddyWorldBossRankingBoardInfoAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetBuddyWorldBossRankingBoardInfoAck p = new fcPacket_GetBuddyWorldBossRankingBoardInfoAck();
		p.ByteToPacket( pData );

		this._result = p.result;
		this._boss_key = p.boss_key;
		for( int i = 0; i < 50; i++ ) 
			this._world_boss_ranking_board_info[i] = p.world_boss_ranking_board_info[i];
	}

	public override bool Update( )
	{
        // Stored data is cleared before the loop so the new reply fully replaces it; the same true
        // flag goes to the clear and add calls.
        fcSingleton<fcPlayerInfo>.Instance.ClearWorldBossRankingData(true);
		for (int i = 0; i < this._world_boss_ranking_board_info.Length; i++)
		{
			if (this._world_boss_ranking_board_info[i]._player_no > 0)
			{
                fcSingleton<fcPlayerInfo>.Instance.AddWorldBossRankingData(this._world_boss_ranking_board_info[i], true);
			}
		}
		
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_UI_Common_HeroRankingPopup_MessageType.RefreshRankingInfo, (int)fcE_REWARD_RANKING_TYPE.WORLDBOSS, true);
		return false;
	}
}
