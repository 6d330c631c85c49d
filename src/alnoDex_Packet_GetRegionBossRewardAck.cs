/// <summary>
/// Handles the reply to a region boss reward claim. Only a zero result does anything: Update
/// creates a region boss reward entry for the boss number, shows the waiting indicator for the
/// reward reply, removes the boss from the player's data, refreshes the boss lists on the minimap
/// and lobby, and closes the stage boss start popup. A nonzero result changes nothing.
/// </summary>
public class alnoDex_Packet_GetRegionBossRewardAck : fcGameMessage
{
	private byte _result;
	private long _region_boss_no;

	public alnoDex_Packet_GetRegionBossRewardAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetRegionBossRewardAck p = new fcPacket_GetRegionBossRewardAck();
		p.ByteToPacket( pData );

        this._result = p._result;
        this._region_boss_no = p._region_boss_no;
	}

	public override bool Update( )
	{
        if (this._result == 0)
        {
            fcContentRewardInfo rewardInfo = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(ContentsRewardType.RegionBoss);
            // The boss number is passed through the reward info's 64-bit parameter.
            rewardInfo._int64_param = this._region_boss_no;

            fcUI_WaitingMessageManager.instance.Show(fcPacketType.Packet_RewardAck, 10f);

            // The boss is removed before the refresh, so the refreshed data and UI no longer
            // include it.
            fcSingleton<fcPlayerInfo>.Instance.RemoveRegionBossData(this._region_boss_no);
            fcSingleton<fcPlayerInfo>.Instance.RefreshRegionBossData();

            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcE_UI_MessageType.RefreshStageBossList);
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_StageBoss, (int)fcE_UI_StageBoss_MessageType.RefreshList);

            fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Common_StageBossStart);
        }

		return false;
	}
}
