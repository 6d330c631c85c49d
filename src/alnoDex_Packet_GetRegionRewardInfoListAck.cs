/*
 * Replaces the player's region reward list and its reset time with the server's. SetData turns the
 * reset offset into a local time and keeps only entries with a nonzero region. Update sets the
 * reset time, clears the stored rewards, adds each kept entry, and refreshes the minimap's region
 * reward view.
 */
using System;
using System.Collections.Generic;

public class alnoDex_Packet_GetRegionRewardInfoListAck : fcGameMessage
{
	private DateTime _reset_time;
    private List<RegionRewardInfo> _region_reward_info = new List<RegionRewardInfo>();

	public alnoDex_Packet_GetRegionRewardInfoListAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetRegionRewardInfoListAck p = new fcPacket_GetRegionRewardInfoListAck();
		p.ByteToPacket( pData );

        // The reset offset is added to the local clock when the packet is decoded, so 3600 means
        // one hour after SetData ran, however late Update runs.
        this._reset_time = DateTime.Now.AddSeconds(p._reset_time);
        for (int i = 0; i < p._region_reward_info.Length; i++)
        {
            // A region of 0 is taken as an empty slot and skipped.
            if (p._region_reward_info[i]._region == 0)
            {
                continue;
            }

            this._region_reward_info.Add(new RegionRewardInfo(p._region_reward_info[i]));
        }
	}

	public override bool Update( )
	{
        fcSingleton<fcPlayerInfo>.Instance.SetRegionRewardResetTime(this._reset_time);
        
        // Clearing before adding means the stored rewards match this reply exactly.
        fcSingleton<fcPlayerInfo>.Instance.ClearRegionReward();
        for (int i = 0; i < this._region_reward_info.Count; i++)
        {
            fcSingleton<fcPlayerInfo>.Instance.AddRegionReward(this._region_reward_info[i]);
        }

        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcE_UI_MessageType.RefreshRegionReward);
        return false;
	}
}
