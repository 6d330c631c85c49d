/*
 * Builds the region boss list from a reply that may come in several parts. SetData keeps the part
 * state and the counted boss entries. For each entry, Update creates an fcRegionBossData, fills it
 * from the entry and the data tables, and adds it to the player's boss list keyed by boss number.
 * The list is cleared on the first part, and the boss data is refreshed on the last.
 */
using System.Collections.Generic;

public class alnoDex_Packet_GetRegionBossInfoListAck : fcGameMessage
{
	private byte _relay_packet_state;
	private List<RegionBossInfo> _region_boss_info = new List<RegionBossInfo>();

	public alnoDex_Packet_GetRegionBossInfoListAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetRegionBossInfoListAck p = new fcPacket_GetRegionBossInfoListAck();
		p.ByteToPacket( pData );

		this._relay_packet_state = p.relay_packet_state;
		// Only the first region_boss_info_list_cnt entries are taken; slots past the count are
		// ignored.
		for( int i = 0; i < p.region_boss_info_list_cnt; i++ ) 
			this._region_boss_info.Add(p._region_boss_info_list[i]);
	}

	public override bool Update( )
	{
        // Clearing only on the first part lets later parts add to the list without wiping entries
        // from earlier parts.
        if (IsRelayStart(_relay_packet_state))
        {
            fcSingleton<fcPlayerInfo>.Instance._region_boss_info_list.Clear();
        }

        for (int i = 0; i < _region_boss_info.Count; i++)
        {
            fcRegionBossData region_boss_data = new fcRegionBossData();
            region_boss_data._region_boss_no = this._region_boss_info[i]._region_boss_no;
            region_boss_data._region_boss_info = this._region_boss_info[i];
            region_boss_data._user_name = fcNetManager.ConvertString(this._region_boss_info[i]._buddy_name);
            // Runs once the boss info is attached, since CheckGameOver is called on the object
            // that now holds it.
            region_boss_data.CheckGameOver();
            region_boss_data._data_region_boss = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoRegionBossData>(this._region_boss_info[i]._region_boss_data_key, fcE_DATAINFO_TYPE.RegionBossData);
            // The monster key comes from the region boss table entry loaded on the line above, so
            // that lookup has to come first.
            region_boss_data._data_monster = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(region_boss_data._data_region_boss._monster_key, fcE_DATAINFO_TYPE.Monster);
            region_boss_data._result_point = this._region_boss_info[i]._total_damage;

            fcSingleton<fcPlayerInfo>.Instance._region_boss_info_list.Add(region_boss_data._region_boss_no, region_boss_data);
        }

        // The refresh waits for the last part, so it runs once on the complete list.
        if (IsRelayEnd(_relay_packet_state))
        {
            fcSingleton<fcPlayerInfo>.Instance.RefreshRegionBossData();
        }
		return false;
	}
}
