/*
 * Marks a region boss as defeated when the server reports its death. Update finds the boss by
 * number and ignores unknown ones. It sets the game over flag, marks the reward as claimable when
 * the player dealt damage, and, if details are loaded, sets the boss HP to zero and starts a sixty
 * second reward window. It then refreshes the boss data and the minimap and lobby boss lists.
 */
using System;

public class alnoDex_Packet_NotifyDeadRegionBossAck : fcGameMessage
{
	private long _region_boss_no;

	public alnoDex_Packet_NotifyDeadRegionBossAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_NotifyDeadRegionBossAck p = new fcPacket_NotifyDeadRegionBossAck();
		p.ByteToPacket( pData );

		this._region_boss_no = p._region_boss_no;
	}

	public override bool Update( )
	{
        fcRegionBossData region_boss_data = fcSingleton<fcPlayerInfo>.Instance.FindRegionBossData(this._region_boss_no);
        if (region_boss_data == null)
        {
            return false;
        }

        region_boss_data._game_over = true;
        // A player with total damage of 0 or less is not marked as able to claim the reward.
        if (region_boss_data._region_boss_info._total_damage > 0)
        {
            region_boss_data._region_boss_info._is_able_receive_reward = true;
        }

        // Runs only when details have already been loaded; without them only the game over and
        // reward flags change.
        if (region_boss_data._region_boss_detail_info != null)
        {
            region_boss_data._region_boss_detail_info._boss_hp = 0;
            region_boss_data._region_boss_detail_info._reward_time_sec = 60;
            // The end time counts from the local clock, so the reward window closes sixty seconds
            // after this line runs.
            region_boss_data._region_boss_detail_info._reward_end_time = DateTime.Now.AddSeconds(region_boss_data._region_boss_detail_info._reward_time_sec);
        }

        fcSingleton<fcPlayerInfo>.Instance.RefreshRegionBossData();

        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcE_UI_MessageType.RefreshStageBossList);
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_StageBoss, (int)fcE_UI_StageBoss_MessageType.RefreshList);

		return false;
	}
}
