/// <summary>
/// Updates the stored total damage of a region boss after the server reports a new value. Update
/// ignores unknown boss numbers and otherwise overwrites the damage, refreshes the region boss
/// data, and asks the region boss battle result panel to refresh.
/// </summary>
public class alnoDex_Packet_UpdateRegionBossPointAck : fcGameMessage
{
	private long _region_boss_no;
	private int _result_point;

	public alnoDex_Packet_UpdateRegionBossPointAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_UpdateRegionBossPointAck p = new fcPacket_UpdateRegionBossPointAck();
		p.ByteToPacket( pData );

		this._region_boss_no = p._region_boss_no;
		// The reply's total damage field is stored under the name _result_point.
		this._result_point = p._result_total_damage;
	}

	public override bool Update( )
	{
        fcRegionBossData region_boss_data = fcSingleton<fcPlayerInfo>.Instance.FindRegionBossData(this._region_boss_no);
        if (region_boss_data == null)
        {
            return false;
        }

        // The damage is replaced, not added to, so the stored value matches the server's total
        // exactly.
        region_boss_data._region_boss_info._total_damage = this._result_point;
        fcSingleton<fcPlayerInfo>.Instance.RefreshRegionBossData();

        fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Battle_Result_RegionBoss, (int)fcE_UI_Battle_Panel_Regionboss_MessageType.RefreshContent);

		return false;
	}
}
