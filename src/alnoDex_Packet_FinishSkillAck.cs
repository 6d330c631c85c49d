/// <summary>
/// A battle message whose Update ends the attacker's skill in the battle manager, using the
/// attacker id and skill key decoded by SetData, with the last argument fixed to true.
/// </summary>
public class alnoDex_Packet_FinishSkillAck : fcGameMessage
{
	public fcPacket_FinishSkillAck _ack = new fcPacket_FinishSkillAck();

	public override bool p_is_battle_message
	{
		get
		{
			return true;
		}
	}

	public override void SetData(byte[] pData)
	{
		this._ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		fcSingleton<fcBattleManager>.Instance.EndAttack(this._ack.attacker_battle_id, this._ack.skill_key, true);
		return false;
	}
}
