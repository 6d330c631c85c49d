/*
 * Writes a world boss reply into the battle manager during SetData itself: the boss info, max
 * damage, current and best ranking, and the reward taken flag. Update then messages the world boss
 * slide and the mission panel's world boss page. It also stores the boss start time under the
 * world boss alarm key.
 */
using UnityEngine;

public class alnoDex_Packet_GetWorldBossInfoAck : fcGameMessage
{
	public alnoDex_Packet_GetWorldBossInfoAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_GetWorldBossInfoAck ack = new fcPacket_GetWorldBossInfoAck();
		ack.ByteToPacket(pData);
		// Update reads worldBossInfo back from the battle manager for the start time, so this
		// assignment has to land before Update runs.
		fcSingleton<fcBattleManager>.Instance.worldBossInfo = ack.world_boss_info;
		fcSingleton<fcBattleManager>.Instance.worldBossMaxDamage = ack.max_damage;
		fcSingleton<fcBattleManager>.Instance.worldBossCurrentRanking = ack.current_ranking;
		fcSingleton<fcBattleManager>.Instance.worldBossReweardGet = ack.complete_reward;
		fcSingleton<fcBattleManager>.Instance.p_worldBossMaxRaning = ack.max_ranking;
	}
	
	public override bool Update()
	{
		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_WorldBoss, 0);
		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Panel, (int)fcE_MissionPanel.Message_NewIcon, (int)fcE_MISSIONPAGE_LIST.WORLDBOSS_SLIDE);
		
		fcGameConfig.Set(fcGameManager.Alarm.Alarm_WorldBoss.ToString(), fcSingleton<fcBattleManager>.Instance.worldBossInfo._worldBoss_start_time.ToBinary());
		fcGameConfig.Save();

		return false;
	}
}
