/// <summary>
/// Adds a newly created region boss to the player's list and announces it. Update builds an
/// fcRegionBossData from the reply, adds it by boss number, fills in its table data and damage,
/// posts a chat message and refreshes the boss data. If the creator's name matches the player's
/// name, it opens the stage boss battle popup. The boss lists on the minimap and lobby are
/// refreshed at the end.
/// </summary>
public class alnoDex_Packet_NotifyCreateRegionBossAck : fcGameMessage
{
	private RegionBossInfo _region_boss_info;

	public alnoDex_Packet_NotifyCreateRegionBossAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_NotifyCreateRegionBossAck p = new fcPacket_NotifyCreateRegionBossAck();
		p.ByteToPacket( pData );

		this._region_boss_info = p._region_boss_info;
	}

	public override bool Update( )
	{
        fcRegionBossData region_boss_data = new fcRegionBossData();
        region_boss_data._region_boss_no = this._region_boss_info._region_boss_no;
        region_boss_data._region_boss_info = this._region_boss_info;
        // The buddy name arrives in packet form and is converted to text; it is later compared
        // with the player's own name.
        region_boss_data._user_name = fcNetManager.ConvertString(this._region_boss_info._buddy_name);
        region_boss_data.CheckGameOver();

        // The object is stored before its table data is filled in; the fields set afterwards go on
        // the same stored object.
        fcSingleton<fcPlayerInfo>.Instance._region_boss_info_list.Add(region_boss_data._region_boss_no, region_boss_data);

        region_boss_data._data_region_boss = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoRegionBossData>(this._region_boss_info._region_boss_data_key, fcE_DATAINFO_TYPE.RegionBossData);
        // The monster lookup uses the monster key of the region boss table entry loaded just
        // before, so the two lines must stay in this order.
        region_boss_data._data_monster = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(region_boss_data._data_region_boss._monster_key, fcE_DATAINFO_TYPE.Monster);
        region_boss_data._result_point = this._region_boss_info._total_damage;

        fcSingleton<fcChatManager2>.Instance.AddRegionBossMessage(region_boss_data._user_name, region_boss_data._region_boss_info._region_boss_data_key);

        fcSingleton<fcPlayerInfo>.Instance.RefreshRegionBossData();

        // Compares names, not player numbers: the popup opens only when the converted creator name
        // equals the player's stored name.
        if (fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name == region_boss_data._user_name)
        {
	        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Battle_StageBoss, region_boss_data, fcE_Canvas_SortOrder.Popup);
        }

        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcE_UI_MessageType.RefreshStageBossList);
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_StageBoss, (int)fcE_UI_StageBoss_MessageType.RefreshList);

		return false;
	}
}
