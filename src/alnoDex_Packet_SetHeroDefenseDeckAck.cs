using UnityEngine;

/// <summary>
/// Reply to saving the defense deck; on success the saved hero numbers replace the local deck.
/// </summary>
public class alnoDex_Packet_SetHeroDefenseDeckAck : fcGameMessage
{
	fcPacket_SetHeroDefenseDeckAck _ack = new fcPacket_SetHeroDefenseDeckAck();

	public alnoDex_Packet_SetHeroDefenseDeckAck() { }

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		if (_ack.result == 0)
			alnoDex_Packet_GetHeroDefenseDeckAck.SetDeck(_ack.hero_no_list);

		return false;
	}
}
