/*
 * Applies a server-sent state to one battle character. Update converts the hero state to a
 * character state and skips invalid states, unknown characters, and the local player's characters
 * while the battle is in MoveNext. For spawns, it either registers a linked spawn group with the
 * Fighting state or plays a spawn effect before SetState.
 */
using System;
using UnityEngine;

public class alnoDex_Packet_HeroStateInfoAck : fcGameMessage
{
	HeroStateInfo info;

	public alnoDex_Packet_HeroStateInfoAck()
	{

	}

	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_HeroStateInfoAck info_packet = new fcPacket_HeroStateInfoAck();
		info_packet.ByteToPacket(pData);

		info = info_packet.info;
	}

	public override bool Update()
	{
		fcE_Character_State stateEnumValue = fcCharacter.GetCharacterState((fcHeroState)info.state);

		// 유효한 상태 체크~
		if (stateEnumValue == fcE_Character_State.Count)
		{
			return false;
		}

		// 캐릭터 정보 확인 후~
		fcCharacter pCharacter = fcBattleManager.Instance.GetCharacter(info.battle_id);
		if (pCharacter != null)
		{
			if (pCharacter.isMyCharacter == true)
			{
				if (fcBattleManager.Instance.p_current_state != null)
				{
					if (fcBattleManager.Instance.p_current_state.p_state == fcE_Battle_State.MoveNext)
					{
						return false;
					}
				}
			}

			// SetState하기전에 SpawnEffect를 출력해야 함 (드래곤 라이더 스킬 딜레이때문에...)
			bool bCheckSetState = true;
			// A spawn whose stage enemy has a link group is handed to AddLinkSpawn on the Fighting
			// state and gets neither SetState nor the spawn effect here.
			if (stateEnumValue == fcE_Character_State.Spawn)
			{
				bool bItselForCheck = true;
				{
					fcDataInfoStage pStageData = fcBattleManager.Instance.selectStageData;

					fcStageSector pSector = fcStageManager.Instance.FindSector(pStageData._sectorIndex);

					if (pSector != null)
					{
						fcStageEnemy pStageEnemy = pSector.GetStageEnemy(pCharacter.characterInfo.p_Hash);
						if (pStageEnemy._link_group != null)
						{
							// 여기에 링크 정보가 입력되어 있으니깐 등록해주자.
							fcBattleStateFighting pFightingState = fcBattleManager.Instance.GetState(fcE_Battle_State.Fighting) as fcBattleStateFighting;
							pFightingState.AddLinkSpawn(pCharacter, pStageEnemy._link_group);
							bCheckSetState = false;
							bItselForCheck = false;
						}
					}
				}

				// The spawn effect is only for enemies without a link group, and only while
				// fcCutsceneManager reports isStop.
				if (bItselForCheck == true && pCharacter.isOurTeam == false && fcCutsceneManager.Instance.isStop == true)
				{
					fcEffectManager.Instance.CreateEffect(fcE_EFFECT_TYPE.Spawn, pCharacter.p_position);
				}
			}

			if (bCheckSetState == true)
			{
				pCharacter.SetState(stateEnumValue, info);
			}
		}

		return false;
	}
}
