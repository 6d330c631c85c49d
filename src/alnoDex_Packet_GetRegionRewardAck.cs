/// <summary>
/// Handles the reply to a region reward claim. SetData keeps the result code and copies the reward
/// entry into a new RegionRewardInfo. Code 100 asks for the reward list again and shows a reset
/// message, code 101 shows a not enough points message, and any other nonzero code returns quietly.
/// On success the entry is stored, a reward entry is created and the waiting indicator is shown. It
/// then refreshes the minimap and mission result panel.
/// </summary>
public class alnoDex_Packet_GetRegionRewardAck : fcGameMessage
{
	private int _result;
	private RegionRewardInfo _region_reward_info;

	public alnoDex_Packet_GetRegionRewardAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetRegionRewardAck p = new fcPacket_GetRegionRewardAck();
		p.ByteToPacket( pData );

        this._result = p._result;
        this._region_reward_info = new RegionRewardInfo(p._region_reward_info);
	}

	public override bool Update( )
	{
        if (this._result != 0)
        {
            switch (this._result)
            {
                case 100:
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_RegionReward.Packet_Packet_GetRegionRewardInfoListReq();
                    fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_RegionReward_Reset_Time", fcE_MESSAGEBOX_TYPE.OK, null);
                    break;
                case 101:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_RegionReward_Need_Point", fcE_MESSAGEBOX_TYPE.OK, null);
                    break;
            }

            return false;
        }

        // Region goes in the int parameter and continent in the 64-bit one, taken from the entry
        // that was just stored.
        fcSingleton<fcPlayerInfo>.Instance.AddRegionReward(this._region_reward_info);
        fcContentRewardInfo rewardInfo = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(ContentsRewardType.RegionReward);
        rewardInfo._int_param = _region_reward_info._region;
        rewardInfo._int64_param = _region_reward_info._continent;

        fcUI_WaitingMessageManager.instance.Show(fcPacketType.Packet_RewardAck, 10f);

        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcE_UI_MessageType.RefreshRegionReward);
        fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Battle_Result_Mission, (int)fcE_UI_Battle_Panel_Mission_MessageType.RefreshContent);
		return false;
	}
}
