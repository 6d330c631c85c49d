/*
 * Two target-selection replies. The single form points one attacker at one target and plays the
 * target's marker effect. The all form activates the target effect for one character and retargets
 * the local player's characters onto it.
 */
using UnityEngine;

public class alnoDex_Packet_SelectTargetAck : fcGameMessage
{
	ushort attacker_battle_id;
	ushort target_battle_id;

	public alnoDex_Packet_SelectTargetAck()
	{
	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_SelectTargetAck pPacket = new fcPacket_SelectTargetAck();
		pPacket.ByteToPacket(pData);

		attacker_battle_id = pPacket.attacker_batle_id;
		target_battle_id = pPacket.target_battle_id;
	}

	public override bool Update()
	{
		fcCharacter pAttacker = fcBattleManager.Instance.GetCharacter(attacker_battle_id);
		fcCharacter pTarget = fcBattleManager.Instance.GetCharacter(target_battle_id);

		// Nothing changes if either id fails to resolve.
		if(pAttacker != null && pTarget != null)
		{
			pAttacker.targetCharacter = pTarget;
			pTarget.AttackTargetEffect(); // 탕탕~ 해~
		}

		return false;
	}
}


public class alnoDex_Packet_SelectAllTargetAck : fcGameMessage
{
	ushort battle_id;

	public alnoDex_Packet_SelectAllTargetAck()
	{
	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_SelectAllTargetAck pPacket = new fcPacket_SelectAllTargetAck();
		pPacket.ByteToPacket(pData);

		battle_id = pPacket.battle_id;
	}

	public override bool Update()
	{
		fcCharacter pCharacter = fcBattleManager.Instance.GetCharacter(battle_id);

		// An unknown battle id leaves every target and effect unchanged.
		if(pCharacter != null)
		{
			fcBattleManager.Instance.ActiveTargetEffect(battle_id, true);

			// 우리편 캐릭터의 타겟팅을 변경~
			foreach( fcCharacter pAttacker in fcBattleManager.Instance.p_character_list.Values )
			{
				if( pAttacker.isMyCharacter == true )
				{
					// Characters with a Provoke abnormal count above zero keep their current
					// target.
					if( pAttacker.abnormalCount[ (int)fcE_ABNORMAL_TYPE.Provoke ] <= 0 )
					{
						pAttacker.targetCharacter = pCharacter;
					}
				}
			}
		}

		return false;
	}
}
