/*
 * Claims a world boss reward. SetData keeps the result and, only on result 0, the carat and gold
 * figures. On success Update applies them, shows the gains and a reward list popup, and marks the
 * reward taken. The slide and mission panel messages go out on every result.
 */
using UnityEngine;

public class alnoDex_Packet_GetWorldBossRewardAck : fcGameMessage
{
	public alnoDex_Packet_GetWorldBossRewardAck()
	{
	}

	private int _result;
	private uint _result_carat;
	private uint _result_gold;
	
	public override void SetData(byte[] pData)
	{				
		fcPacket_GetWorldBossRewardAck ack = new fcPacket_GetWorldBossRewardAck();
		ack.ByteToPacket(pData);	
		_result = ack.result;
		if(_result == 0)
		{
			_result_carat = ack.result_reward_carat;
			_result_gold = ack.result_gold;	
		}
	}	
	
	
	public override bool Update()
	{	
		if(_result == 0)
		{
			uint beforeCarat = fcSingleton<fcPlayerInfo>.Instance.CurrentCarat;
			long beforeGold = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;
			
			// The carat figure goes to p_reward_carat rather than CurrentCarat. The carat gain is
			// therefore measured by reading CurrentCarat before and after this line.
			fcSingleton<fcPlayerInfo>.Instance.p_reward_carat = _result_carat;
			fcSingleton<fcPlayerInfo>.Instance.CurrentGold = _result_gold;
			
			// Example: 500 carats before and 620 after gives 120. The long casts keep the unsigned
			// subtraction from wrapping if the total dropped.
			long deltaCarat = (long)fcSingleton<fcPlayerInfo>.Instance.CurrentCarat - (long)beforeCarat;
			// _result_gold was assigned as the new total, so the shown gain is new minus old. For
			// example, 1000 to 1500 shows 500.
			fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddGold(fcSingleton<fcPlayerInfo>.Instance.CurrentGold - beforeGold);
			fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddCarat(deltaCarat);
			
			fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo(ContentsRewardType.WorldBoss, fcUI_Define.UI_RewardListPopup.RewardType.Carat, REWARD_REASON.WorldBoss_Reward, 1, (int)deltaCarat, 0);
			
			fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(ContentsRewardType.WorldBoss);

			fcSingleton<fcBattleManager>.Instance.worldBossReweardGet = true;
		}
		else
		{
		}

		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_WorldBoss, 1);
		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Panel, (int)fcE_MissionPanel.Message_NewIcon, (int)fcE_MISSIONPAGE_LIST.WORLDBOSS_SLIDE);
		return false;
	}
}
