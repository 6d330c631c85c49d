/*
 * Delivers a movement path for one battle character. SetData builds x/z points from the packet's
 * parallel lists. Update, only while the battle is in the Fighting state, passes the path with its
 * start flag, index and time to SetMovePath.
 */
using System.Collections.Generic;
using UnityEngine;

public class alnoDex_Packet_HeroStateInfoPathAck : fcGameMessage
{
	int info_count;
	HeroStateInfo info;

	List< Vector2 > _move_path_list = new List< Vector2 >();
	bool is_start;

	int _path_index;
	float _path_time;

	public alnoDex_Packet_HeroStateInfoPathAck()
	{
	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}
	public override void SetData(byte[] pData)
	{
		fcPacket_HeroStateInfoPathAck info_packet = new fcPacket_HeroStateInfoPathAck();
		info_packet.ByteToPacket(pData);
		info = info_packet.info;
		info_count = info_packet.info_count;
		for (int i = 0; i < info_count; ++i)
		{
			// Each Vector2 holds the world x in x and the world z in y.
			_move_path_list.Add(new Vector2(info_packet.pos_x_list[i], info_packet.pos_z_list[i])); 
		}
		is_start = info_packet.is_start;
		_path_index = info_packet.path_index;
		_path_time = info_packet.path_time;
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
		if ( fcBattleManager.Instance.p_current_state != null )
		{
			if ( fcBattleManager.Instance.p_current_state.p_state == fcE_Battle_State.Fighting )
			{
				fcCharacter pCharacter = fcBattleManager.Instance.GetCharacter( info.battle_id );
				if ( pCharacter != null )
				{
					pCharacter.SetMovePath( _move_path_list.ToArray(), is_start, _path_index, _path_time );
					// The state change is applied only on the path's start message; later messages
					// just update the path.
					if ( is_start )
					{
						pCharacter.SetState( stateEnumValue, info );
					}
				}
			}
		}
		
		return false;
	}
}
