/*
 * Applies a world boss power-up notice. Update passes the held packet's berserk step and score to
 * the battle manager and holds the score. It then notifies a world boss recovery sync with data 0.
 */
using UnityEngine;

public class alnoDex_Packet_NotifyWorldBossPowerUpAck : fcGameMessage
{
	fcPacket_NotifyWorldBossPowerUpAck _ack = new fcPacket_NotifyWorldBossPowerUpAck();

	public alnoDex_Packet_NotifyWorldBossPowerUpAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}
	
	public override bool Update()
	{
		fcSingleton<fcBattleManager>.Instance.UpdateWorldBossBerserk(_ack.berserk_step, _ack.world_boss_score);  //	광폭화갱신 + 데미지갱신
		// The start world boss reply sets this hold back to false when a battle begins.
		fcSingleton<fcBattleManager>.Instance.SetWorldBossScroeHold(true);

		fcSyncSendInfo_Basic syncInfo = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_WorldBoss_Recovery);
		syncInfo._data_int1 = 0;
		fcSyncSendInfoExtend.Notify(syncInfo);

		return false;
	}
}
