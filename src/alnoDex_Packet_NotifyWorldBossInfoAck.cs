/*
 * Handles a pushed world boss notice. SetData stores the pushed boss info in the battle manager,
 * and Update sends a request for the full world boss info.
 */
using UnityEngine;

public class alnoDex_Packet_NotifyWorldBossInfoAck : fcGameMessage
{
	public alnoDex_Packet_NotifyWorldBossInfoAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_NotifyWorldBossInfoAck ack = new fcPacket_NotifyWorldBossInfoAck();
		ack.ByteToPacket(pData);

		fcSingleton<fcBattleManager>.Instance.worldBossInfo = ack.world_boss_info;
	}
	
	public override bool Update()
	{
		fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.GetWorldBossInfoReq();
		return false;
	}
}
