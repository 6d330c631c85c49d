/*
 * Unlike most handlers, this one does its work in SetData: the decoded hero battle log, its count
 * and the relay-start state go straight to fcBattleManager, and Update does nothing.
 */
using UnityEngine;

public class alnoDex_Packet_BattleResultLogAck : fcGameMessage
{
	public alnoDex_Packet_BattleResultLogAck()
	{

	}
	public override void SetData(byte[] pData)
	{
		fcPacket_BattleResultLogAck pPacket = new fcPacket_BattleResultLogAck();
		pPacket.ByteToPacket(pData);

		fcBattleManager.Instance.SetBattleResultLog( pPacket._hero_battle_log, pPacket.hero_battle_log_cnt, IsRelayStart( pPacket.relay_packet_state ) );
	}

	public override bool Update()
	{
		return false;
	}
}
