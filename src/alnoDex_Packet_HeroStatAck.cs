/*
 * Sets one stat of one battle character from a server update and keeps HP consistent with a
 * changed MaxHp. Stat types outside 0 to Count-1 and unknown battle ids are ignored, but the team
 * HP bars are refreshed either way.
 */
using UnityEngine;

public class alnoDex_Packet_HeroStatAck : fcGameMessage
{
	ushort battle_id;
	int stat_type;
	float stat;

	public alnoDex_Packet_HeroStatAck()
	{

	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_HeroStatAck pPacket = new fcPacket_HeroStatAck();
		pPacket.ByteToPacket(pData);

		stat = pPacket.hero_stat;
		stat_type = pPacket.hero_stat_type;
		battle_id = pPacket.battle_id;
	}

	public override bool Update()
	{
		fcCharacter pCharacter = fcBattleManager.Instance.GetCharacter(battle_id);

		if (pCharacter != null && 0 <= stat_type && stat_type < (int)HERO_STAT_TYPE.Count)
		{
			float fPrevious = pCharacter.characterInfo.p_Stat[stat_type];
			pCharacter.characterInfo.p_Stat[stat_type] = stat;

			// 스탯 변화 넣어주자!
			HERO_STAT_TYPE hst = (HERO_STAT_TYPE)stat_type;

			switch(hst)
			{
			case HERO_STAT_TYPE.MaxHp:
			{
				// 어빌리티 상에서 최대피를 올렸을 경우 피도 같이 올라감
				if ( pCharacter.abnormalController.AppliedAbnormal( fcE_ABNORMAL_TYPE.Transform ) || pCharacter.abnormalController.AppliedAbnormal( fcE_ABNORMAL_TYPE.Buff_HP ) )
				{
					// While a Transform or Buff_HP abnormal is applied, a raised MaxHp raises HP
					// by the same amount. For example, MaxHp going from 1000 to 1200 with HP 700
					// gives HP 900.
					if( fPrevious < stat )
					{
						pCharacter.characterInfo.SetHp ( pCharacter.characterInfo.p_Hp + ( stat - fPrevious ) ); // Set[Stat|MaxHp]에 의해서 UI업데이트됨.
					}
				}

				// Any MaxHp change then caps HP at p_Max_hp, so a maximum of 800 with HP 900 sets
				// HP to 800.
				if( pCharacter.characterInfo.p_Max_hp < pCharacter.characterInfo.p_Hp )
				{
					pCharacter.characterInfo.SetHp( pCharacter.characterInfo.p_Max_hp );
				}
			} break;
			}
		}

		// 팀 HP바 리플레시!
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic( fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate ));
		return false;
	}

}
