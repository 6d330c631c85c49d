/// <summary>
/// Stores a detailed region boss reply on the matching region boss already held by the player info
/// singleton. The detail is ignored when no boss with that number is known. An existing detail
/// object is updated with Copy; when there is none, the received one is attached.
/// </summary>
public class alnoDex_Packet_GetRegionBossInfoAck : fcGameMessage
{
	private RegionBossDetailInfo _region_boss_detail_info;

	public alnoDex_Packet_GetRegionBossInfoAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetRegionBossInfoAck p = new fcPacket_GetRegionBossInfoAck();
		p.ByteToPacket( pData );

		this._region_boss_detail_info = p._region_boss_detail_info;
	}

	public override bool Update( )
	{
        fcRegionBossData region_boss_data = fcSingleton<fcPlayerInfo>.Instance.FindRegionBossData(this._region_boss_detail_info._region_boss_no);
        if (region_boss_data == null)
        {
            return false;
        }

        // Copying into the existing detail keeps the same object attached to the boss and only
        // changes its values.
        if (region_boss_data._region_boss_detail_info != null)
        {
            region_boss_data._region_boss_detail_info.Copy(this._region_boss_detail_info);
        }
        else
        {
            region_boss_data._region_boss_detail_info = this._region_boss_detail_info;
        }

        return false;
	}
}
