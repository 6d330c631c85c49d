/*
 * Sets or clears the reserved skill from the server reply.
 */
using UnityEngine;

public class alnoDex_Packet_ReserveSkillAck : fcGameMessage
{
	ushort battle_id;
	int skill_key;

	public alnoDex_Packet_ReserveSkillAck()
	{
	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_ReserveSkillAck pPacket = new fcPacket_ReserveSkillAck();
		pPacket.ByteToPacket(pData);

		battle_id = pPacket.battle_id;
		skill_key = pPacket.skill_key;
	}

	public override bool Update()
	{
		// A zero battle id or a zero skill key means no reservation. In that case the reservation
		// is reset and the skill buttons get a cancel state with zeros; otherwise both values are
		// reserved.
		if (battle_id == 0 || skill_key == 0)
		{
			fcBattleManager.Instance.ResetReserveUseSkill();
			fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_BattleSkillButtonState(0, 0, fcBattleUI_SkillButton.fcE_Sub_Type.SkillReserveCancel));
		}
		else
		{
			fcBattleManager.Instance.SetReserveUseSkill(battle_id, skill_key);
		}
		return false;
	}
}
