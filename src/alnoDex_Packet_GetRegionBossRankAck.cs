/*
 * Collects a region boss damage ranking that may come in several parts, then shows it. SetData
 * keeps the counted rank entries, the part state and the boss number. Update finds the boss,
 * clears its rank list on the first part and appends each part's entries. On the last part it
 * sorts the list and opens the stage boss start popup with that boss.
 */
using System;
using System.Collections.Generic;

public class alnoDex_Packet_GetRegionBossRankAck : fcGameMessage
{
	private long _region_boss_no;
	private byte _relay_packet_state;
	private List<RegionBossRank> _region_boss_rank = new List<RegionBossRank>();

	public alnoDex_Packet_GetRegionBossRankAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetRegionBossRankAck p = new fcPacket_GetRegionBossRankAck();
		p.ByteToPacket( pData );

        // Only the counted entries are taken; slots past _region_boss_rank_cnt are ignored.
        for (int i = 0; i < p._region_boss_rank_cnt; i++) 
            this._region_boss_rank.Add(p._region_boss_rank[i]);

        this._relay_packet_state = p.relay_packet_state;
        this._region_boss_no = p._region_boss_no;
	}

	public override bool Update( )
	{
        // A reply for an unknown boss number is dropped; no rank data is stored.
        fcRegionBossData region_boss_data = fcSingleton<fcPlayerInfo>.Instance.FindRegionBossData(this._region_boss_no);
        if (region_boss_data == null)
        {
            return false;
        }

        if(IsRelayStart( this._relay_packet_state ))
            region_boss_data._region_boss_rank_info.Clear();

        region_boss_data._region_boss_rank_info.AddRange(this._region_boss_rank);

        if( IsRelayEnd( this._relay_packet_state ) )
        {
            // y is compared with x, so the sort is by total damage, highest first: damages 500,
            // 1200 and 800 end up as 1200, 800, 500.
            region_boss_data._region_boss_rank_info.Sort((x, y) => { return y._player_total_damage.CompareTo(x._player_total_damage); });

            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_StageBossStart, region_boss_data, fcE_Canvas_SortOrder.Popup);
        }

		return false;
	}
}
