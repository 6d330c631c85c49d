/// <summary>
/// Applies a server update of region reward points and completions for one continent and region.
/// SetData keeps the four values. Update changes the matching stored reward in place or, when none
/// exists, creates one and adds it to the player's region rewards.
/// </summary>
public class alnoDex_Packet_SetRegionRewardPointAck : fcGameMessage
{
	private int _continent;
	private int _region;
	private int _result_point;
	private byte _result_complete_cnt;

	public alnoDex_Packet_SetRegionRewardPointAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_SetRegionRewardPointAck p = new fcPacket_SetRegionRewardPointAck();
		p.ByteToPacket( pData );

        this._continent = p._continent;
        this._region = p._region;
        this._result_point = p._result_point;
        this._result_complete_cnt = p._result_complete_cnt;
	}

	public override bool Update( )
	{
        // The lookup uses the int values; the new entry made below stores them as bytes instead.
        RegionRewardInfo regionRewardInfo = fcSingleton<fcPlayerInfo>.Instance.GetRegionReward(_continent, _region);
        if (regionRewardInfo != null)
        {
            regionRewardInfo._point = _result_point;
            regionRewardInfo._complete_cnt = _result_complete_cnt;
        }
        else
        {
            regionRewardInfo = new RegionRewardInfo();
            // Narrowing to byte keeps only the low eight bits, so a value of 300 would be stored
            // as 44.
            regionRewardInfo._continent = (byte)_continent;
            regionRewardInfo._region = (byte)_region;
            regionRewardInfo._point = _result_point;
            regionRewardInfo._complete_cnt = _result_complete_cnt;
            fcSingleton<fcPlayerInfo>.Instance.AddRegionReward(regionRewardInfo);
        }

		return false;
	}
}
