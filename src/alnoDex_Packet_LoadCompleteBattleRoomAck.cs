/*
 * Acknowledges that the battle room finished loading. SetData decodes the packet but keeps
 * nothing, and Update has no effect.
 */
using UnityEngine;

public class alnoDex_Packet_LoadCompleteBattleRoomAck : fcGameMessage
{
	public alnoDex_Packet_LoadCompleteBattleRoomAck()
	{

	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_LoadCompleteBattleRoomAck pPacket = new fcPacket_LoadCompleteBattleRoomAck();
		pPacket.ByteToPacket(pData);
	}

	public override bool Update()
	{
		return false;
	}
}
