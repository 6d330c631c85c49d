using UnityEngine;

/// <summary>
/// Decodes the opponent's AI defense deck but keeps nothing, like the match registration reply.
/// </summary>
public class alnoDex_Packet_SetAiHeroDefenseDeckAck : fcGameMessage
{
	public alnoDex_Packet_SetAiHeroDefenseDeckAck() { }

	public override void SetData(byte[] pData)
	{
		fcPacket_SetAiHeroDefenseDeckAck ack = new fcPacket_SetAiHeroDefenseDeckAck();
		ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		return false;
	}
}
