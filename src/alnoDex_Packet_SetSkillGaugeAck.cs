/// <summary>
/// A battle message that sets one character's skill gauge. Update looks up the character by the
/// decoded battle id and sets its gauge count to the decoded byte, which ranges from 0 to 255; an
/// unknown id is ignored.
/// </summary>
public class alnoDex_Packet_SetSkillGaugeAck : fcGameMessage
{
	private ushort battle_id;

	private byte gauge;

	public override bool p_is_battle_message
	{
		get
		{
			return true;
		}
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_SetSkillGaugeAck packet = new fcPacket_SetSkillGaugeAck();
		packet.ByteToPacket(pData);
		this.battle_id = packet._battle_id;
		this.gauge = packet._gauge;
	}

	public override bool Update()
	{
		fcCharacter character = fcSingleton<fcBattleManager>.Instance.GetCharacter(this.battle_id);
		if (character != null)
		{
			character.SetSkillGaugeCount((int)this.gauge);
		}
		return false;
	}
}
