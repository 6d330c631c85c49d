/*
 * Moves one character along a stage link group, a list of points taken in pairs: each step runs,
 * jumps or warps from point step to point step+1. SetLink resets the walk and starts the first
 * step, and Update is then called each frame. Update checks whether the character has arrived,
 * waits out any delay and starts the next pair. It returns true once the last point is reached or
 * the walk cannot go on, and false while the walk is still under way.
 */
using UnityEngine;

public class fcBattleLinkProcessor
{
	fcStageLinkGroup	_link_group;
	int					_link_step;
	/// <summary>
	/// Delay counted down after arrival before the next step starts; only jumps set it, to 0.25
	/// seconds.
	/// </summary>
	float				_next_link_time;

	fcCharacter			_character;



	public fcBattleLinkProcessor()
	{
	}

	////////////////////////////////////////////////

	public		void	SetLink( fcStageLinkGroup link_group, fcCharacter character )
	{
		_link_group = link_group;
		_link_step = 0;
		_next_link_time = 0.0f;
		_character = character;

		_SetNextLinkGroup();
	}

	void	_SetNextLinkGroup()
	{
		// The current step needs a following point; with fewer than two points left, nothing
		// starts.
		if( _link_group == null || _character == null || (_link_step+1) >= _link_group._linkList.Count ) {
			return;
		}

		int step0 = _link_step+0;
		int step1 = _link_step+1;

		fcStageLink info0 = _link_group._linkList[step0];
		fcStageLink info1 = _link_group._linkList[step1];

		fcCharacter character = _character;

		fcE_SetPosType set_pos_type = info0._set_pos_type;
		// On the first step, a plain Position placement is replaced by the highest terrain point.
		if( set_pos_type == fcE_SetPosType.Position && _link_step == 0 ) {
			set_pos_type = fcE_SetPosType.TerrainMaxHeight;
		}

		switch( info0._type ) {
			case fcStageLink.Type.Run:
				character.SetPositionV3( info0._position, set_pos_type );
				// The path takes only the x and z of the two points as 2D coordinates.
				Vector2[] move_path = new Vector2[2];
				move_path[0].x = info0._position.x;		move_path[0].y = info0._position.z;
				move_path[1].x = info1._position.x;		move_path[1].y = info1._position.z;
				character.SetMovePath( move_path, true, 0, 0f );				
				character.SetState( fcE_Character_State.WaitingMove );
				break;
			case fcStageLink.Type.Jump:
				fcCharacterStateJump jump_state = character.GetState( fcE_Character_State.Jump ) as fcCharacterStateJump;
				if( jump_state != null ) {
					jump_state.SetJump( info0._position, set_pos_type, info1._position, info1._set_pos_type, info0._add_height );
				}
				
				character.SetState( fcE_Character_State.Jump );
				
				_next_link_time = 0.25f;
				break;
			case fcStageLink.Type.Warp:
				// A warp places the character on the destination point at once, so Update finds it
				// within 0.5 units and advances.
				_character.SetState( fcE_Character_State.Wait );
				_character.SetPositionV3( info1._position, fcE_SetPosType.TerrainMaxHeight );
				break;
		}
	}

	public	bool	Update()
	{
		if( _link_group == null || _character == null || (_link_step+1) >= _link_group._linkList.Count ) {
			return true;
		}

		bool arrived = false;

		int step0 = _link_step+0;
		int step1 = _link_step+1;

		fcStageLink info0 = _link_group._linkList[step0];
		fcStageLink info1 = _link_group._linkList[step1];

		switch( info0._type ) {
			case fcStageLink.Type.Run:			
				fcCharacterStateWaitingMove waiting_state = _character.GetState( fcE_Character_State.WaitingMove ) as fcCharacterStateWaitingMove;
				// Returns true, ending the walk, when the expected state cannot be found.
				if( waiting_state == null ) {
					return true;
				}
				arrived = waiting_state.p_arrived;
				break;
			case fcStageLink.Type.Jump:
				fcCharacterStateJump jump_state = _character.GetState( fcE_Character_State.Jump ) as fcCharacterStateJump;
				if( jump_state == null ) {
					return true;
				}
				arrived = jump_state.p_arrived;
				break;
			case fcStageLink.Type.Warp:
				Vector3 my_pos = new Vector3( _character.p_position.x, 0.0f, _character.p_position.z );
				Vector3 next_pos = new Vector3( info1._position.x, 0.0f, info1._position.z );
				// Warp arrival is measured on the ground plane, so points that differ only in
				// height count as the same place.
				if( Vector3.Distance( my_pos, next_pos ) < 0.5f ) {
					arrived = true;	
				}
				break;
		}


		if( arrived == true ) {

			// 도착 시점으로부터 딜레이 설정
			_next_link_time -= Time.deltaTime;
			// Run and warp steps start at 0, so any frame time makes the value negative and the
			// step advances on the first arrived frame, while a jump waits about 0.25 seconds. The
			// value is not reset afterward, so a leftover negative amount lets the next step
			// advance at once.
			if( _next_link_time < 0.0f ) {
				_link_step++;
				// Example: with three points, steps 0 and 1 are walked; when the step becomes 2,
				// 2+1 is not below 3 and the walk ends.
				if( (_link_step+1) >= _link_group._linkList.Count ) {
					return true;
				}

				_SetNextLinkGroup();
			}
		}

		return false;
	}
}
