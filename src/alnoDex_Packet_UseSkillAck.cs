/*
 * Reports whether a skill cast went ahead or was cancelled for one battle character, using that
 * character's current useSkillKey. Unknown battle ids are ignored.
 */
using UnityEngine;

public class alnoDex_Packet_UseSkillAck : fcGameMessage
{
	ushort battle_id;
	bool is_cancel;

	public alnoDex_Packet_UseSkillAck()
	{

	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_UseSkillAck pPacket = new fcPacket_UseSkillAck();
		pPacket.ByteToPacket(pData);

		battle_id = pPacket.battle_id;
		is_cancel = pPacket.is_cancel;
	}

	public override bool Update()
	{
		fcCharacter pCharacter = fcBattleManager.Instance.GetCharacter(battle_id);
		if (pCharacter != null)
		{
			if ( is_cancel == true )
			{
				// 스킬 시전 취소 메세지!
				AttackInfo info = new AttackInfo();
				// A throwaway AttackInfo carrying only the target id and the SKILL_CANCEL type is
				// built so the damage-text UI can show the cancel.
				info.target_battle_id = battle_id;
				info.damage_type = (int)DAMAGE_TYPE.SKILL_CANCEL;

				fcBattleUIManager.instance.CreateUI_DamageTypeText( pCharacter, info );
				fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_BattleSkillButtonState(pCharacter.battleId, pCharacter.useSkillKey, fcBattleUI_SkillButton.fcE_Sub_Type.SkillBreak));
			}
			else
			{
				// 취소한게아니라면 여기서 스킬 진행상황을 변경시킴.
				fcSingleton<fcUIManager>.Instance._BattleUISkillManager.UseSkill(pCharacter.battleId, pCharacter.useSkillKey);
				// The skill manager is updated before the button is switched to SkillAttack.
				fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_BattleSkillButtonState(pCharacter.battleId, pCharacter.useSkillKey, fcBattleUI_SkillButton.fcE_Sub_Type.SkillAttack));

			}
		}

		return false;
	}
}
