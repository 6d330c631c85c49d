/*
 * SetData decodes the defense deck reply, and Update applies its hero numbers to the player's
 * defense deck and returns false. SetDeck is public and static, so it can apply a list without a
 * packet instance.
 */
using UnityEngine;

/// <summary>
/// The stored defense deck; hero number 0 marks an empty slot.
/// </summary>
public class alnoDex_Packet_GetHeroDefenseDeckAck : fcGameMessage
{
	fcPacket_GetHeroDefenseDeckAck _ack = new fcPacket_GetHeroDefenseDeckAck();

	public alnoDex_Packet_GetHeroDefenseDeckAck() { }

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		SetDeck(_ack.hero_no_list);
		return false;
	}

	public static void SetDeck(ulong[] hero_no_list)
	{
		// Clears first, so the deck ends up holding exactly the nonzero numbers of the latest
		// list.
		fcSingleton<fcPlayerInfo>.Instance.lstHeroDefenseDeck.Clear();
		foreach (ulong hero_no in hero_no_list)
		{
			if (hero_no != 0)
				fcSingleton<fcPlayerInfo>.Instance.AddHeroDefenseDeck(hero_no);
		}
	}
}
