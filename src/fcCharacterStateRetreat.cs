/*
 * Walks the character back toward its move target at a speed from shared battle data, after
 * telling the hero list UI about the retreat and attaching a retreat icon that lasts the data's
 * back-move time.
 */
using UnityEngine;

public class fcCharacterStateRetreat : fcCharacterState
{
	float _backMove_velocity		= 3.0f;

	public override fcE_Character_State p_state{ get{ return fcE_Character_State.Retreat; } }
	
	public fcCharacterStateRetreat(fcCharacter character) : base(character){}
	protected override void _Start ()
	{
		// Sends the character's battle id with a retreat sync notice.
		fcSyncSendInfo_Basic info	= new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_HeroList_Retreat);
		info._data_int1		= _character.characterInfo.p_Battle_id;
		fcSyncSendInfoExtend.Notify(info);
		
		// 후퇴 UI 붙이기
		_character.CreateRetreatIcon(fcSingleton<fcDataManager>.Instance._other_data._battleBackMove_Time);
		// The data value replaces the default of 3.0 on each start.
		_backMove_velocity				= fcSingleton<fcDataManager>.Instance._other_data._battleBackMove_velocity;
		
		// Move 모션 실행
		_character.animation.Play("Move", "BattleIdle");
	}
	public override void Update()
	{
		if(_character.isMove == false)
		{
			return;
		}
		
		// MoveToTarget returns true on arrival, which swaps in the idle clip.
		if(_character.MoveToTarget(false, _backMove_velocity, false))
		{
			_character.animation.Play(_character.GetBattleIdleAnimation(), "BattleIdle");
		}
	}
}
