using UnityEngine;

/// <summary>
/// New maximum mana of the defense battle, used by the mana charge rate.
/// </summary>
public class alnoDex_Packet_HeroDefenseUpdateMaxManaAck : fcGameMessage
{
	int _max_mana;

	public alnoDex_Packet_HeroDefenseUpdateMaxManaAck() { }

	public override bool p_is_battle_message { get { return true; } }

	public override void SetData(byte[] pData)
	{
		fcPacket_HeroDefenseUpdateMaxManaAck packet = new fcPacket_HeroDefenseUpdateMaxManaAck();
		packet.ByteToPacket(pData);
		_max_mana = packet.max_mana;
	}

	public override bool Update()
	{
		fcSingleton<fcBattleManager>.Instance.maxHeroDefenseMana = _max_mana;
		return false;
	}
}
