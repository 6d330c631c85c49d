/*
 * Applies one server attack result. Update finds the attacker and defender by battle id and shows
 * only text for the two conversation damage types. It then resolves abnormal and skill data from
 * abnormal_key. When both characters exist, it applies damage, target, facing, shield and the
 * instant effect, in that order.
 */
using UnityEngine;

public class alnoDex_Packet_AttackInfoAck : fcGameMessage
{
	AttackInfo info;

	public alnoDex_Packet_AttackInfoAck()
	{

	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_AttackInfoAck attack_info_packet = new fcPacket_AttackInfoAck();
		attack_info_packet.ByteToPacket(pData);

		info = attack_info_packet.info;
	}

	public override bool Update()
	{
		fcCharacter pAttacker = fcBattleManager.Instance.GetCharacter(info.attacker_battle_id);
		fcCharacter pDefender = fcBattleManager.Instance.GetCharacter(info.target_battle_id);

		fcDataInfoSkill pSkillData = null;
		fcDataInfoAbnormal pAbnormalData = null;

        // 텍스트만 있으면 된다~~~!
		if( info.damage_type == (int)DAMAGE_TYPE.AI_CONVERSATION_1 || info.damage_type == (int)DAMAGE_TYPE.AI_CONVERSATION_2 )
		{
			fcBattleUIManager.instance.CreateUI_DamageTypeText( pDefender , info );
			return false;
		}

        // A zero abnormal_key means no abnormal, and the skill lookup runs only when the abnormal
        // lookup returned data.
        if ( info.abnormal_key != 0)
		{
                pAbnormalData = fcDataManager.Instance.GetAbnormalDataByLevel(info.abnormal_key, pAttacker);
                if ( pAbnormalData != null )
                {
                    pSkillData = fcDataManager.Instance.GetDataInfo<fcDataInfoSkill>(pAbnormalData._skill_key, fcE_DATAINFO_TYPE.Skill);
                }
		}

		// World boss damage is added whenever the defender exists, even if the attacker id did not
		// resolve.
		if ( pDefender != null )
		{
			if( pDefender.isWorldBoss == true )
			{
				fcBattleManager.Instance.AddWorldBossDamageInGame( info.damage );
			}
		}

		// The shield difference must be taken before SetShield below overwrites p_Shield. For
		// example, a previous shield of 100 with current_shield 60 gives damge_shield 40.
		if ( pAttacker != null && pDefender != null )
		{
			// 데미지 쉴드 수치를 구함
			info.damge_shield = (int)(pDefender.characterInfo.p_Shield - info.current_shield);

			// 데미지 계산
			fcBattleManager.Instance.DivisionDamage(pAttacker, pDefender, info, pSkillData);

			// Target설정
			if ( pAttacker.targetCharacter == null )
			{
				pAttacker.targetCharacter = pDefender;
			}

            // Facing turns toward the defender only when the attacker hits someone else and is not
            // a world boss, and the hit is neither a damage-over-time abnormal nor one whose
            // second target is an area.
            if ( pAttacker.characterInfo.p_Battle_id != pDefender.characterInfo.p_Battle_id && pAttacker.isWorldBoss == false
                && ( pAbnormalData == null || ( pAbnormalData._abnormal_type != fcE_ABNORMAL_TYPE.DOT_Damage && pAbnormalData._skill_second_abnormal_target != SECOND_ABNORMAL_TARGET.Area ) ) )
            {
                pAttacker.SetTargetPositionDir( pDefender.p_position );
            }

			// 쉴드 셋팅
			pDefender.characterInfo.SetShield ( info.current_shield );

			// 어빌리티 이펙트를 설정함
			if ( pAbnormalData != null && pAbnormalData._time_second == 0f )
			{
				// Only abnormals with a zero duration get a one-shot effect here, placed at the
				// defender's marker position with the defender's rotation.
				fcAbnormalEffectInfo pEffectInfo = fcEffectManager.Instance.FindAbnormalEffectInfo( pAbnormalData._abnormal_type, pAbnormalData._effect_index );

				if ( pEffectInfo != null )
				{
					Vector3 vPosition = fcEffectMarker.GetMakerPosition( pDefender.characterObject, pEffectInfo.pos );
					fcEffectManager.Instance.CreateEffect( pEffectInfo._buffEffect, vPosition, pDefender.p_transform.rotation );
				}
			}
		}

		return false;
	}
}
