/*
 * State that walks the character along its path at the stage's link moving speed and switches to
 * battle idle on arrival, which p_arrived then reports.
 */
using UnityEngine;

public class fcCharacterStateWaitingMove : fcCharacterState
{
	private bool				_arrived			= false;
	private float				_moving_speed		= 5f;
	
	public fcCharacterStateWaitingMove( fcCharacter character )
		: base( character ) {}
	
	public override fcE_Character_State	p_state { get { return fcE_Character_State.WaitingMove; } }
	
	public bool					p_arrived { get { return _arrived; } }
	
	protected override void		_Start()
	{
		_arrived = false;
		
		string animationName = string.Empty;
		// Fewer than two path points leave nothing to walk, so idle is shown; an abnormal
		// animation overrides either choice.
		if( _character.p_pathPositions.Count < 2 )
		{
			animationName = _character.GetBattleIdleAnimation();
		}
		else
		{
			animationName = _character.GetMoveAnimaion();
		}
		string abnormal_name = _character.GetAbnormalAnimation();
		if( abnormal_name.Length > 0 )
		{
			animationName = abnormal_name;
		}
		_character.animation.Play( animationName, _character.GetBattleIdleAnimation() );
		
		_moving_speed = fcSingleton<fcDataManager>.Instance._other_data.GetLinkMovingSpeed( fcSingleton<fcBattleManager>.Instance.currentStageType );
	}
	
	public override void		Update()
	{
		if( _arrived == true )
		{
			return;
		}
		
		// Movement waits while isMove is false; after arrival, Update does nothing until _Start
		// runs again.
		if( _character.isMove == false )
		{
			return;
		}
		
		if( _character.MoveToTarget( false, _moving_speed ) == true )
		{
			_character.animation.Play( _character.GetBattleIdleAnimation(), "BattleIdle" );
			_arrived = true;
		}
	}
}
