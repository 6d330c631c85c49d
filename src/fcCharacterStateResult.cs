/*
 * Moves a character to its slot in a stage sector after a battle and then plays the win or lose
 * clip. SetSlot must be called before Start to give the slot, sector and outcome. Each Update
 * walks toward the first link of the slot, or snaps there when the character is far off or lost,
 * and _Arrived ends the walk.
 */
using UnityEngine;

public class fcCharacterStateResult : fcCharacterState
{
	fcStageSector _sector;
	
	int _slot_index;
	int _sector_index;
	
	bool _arrived				= false;
	bool _is_win				= true;
	
	public override fcE_Character_State p_state{ get{ return fcE_Character_State.Result; } }
	
	public bool p_arrived{ get{ return _arrived; } }

	public fcCharacterStateResult(fcCharacter character) : base(character)
	{
		
	}
	
	protected override void _Start ()
	{
		_arrived	= false;
		
		_sector		= fcSingleton<fcStageManager>.Instance.FindSector(_sector_index);
		
		// A negative slot index falls back to the character's own slot.
		if(_slot_index < 0)
		{
			_slot_index	= _character.slotIndex;
		}
		
		// With no sector, no group for the slot or an empty link list, the result clip plays where
		// the character stands and the state counts as arrived.
		if(_sector == null
			|| _sector._linkGroupList.Count <= _slot_index
			|| _sector._linkGroupList[_slot_index]._linkList.Count < 1)
		{
			if(_is_win)
			{
				_character.PlayWinAnimation();
			}
			else
			{
				_character.PlayLoseAnimation();
			}

			_sector	= null;
			_arrived	= true;
		}
		// 이동 모션 실행
		else
		{
			_character.animation.Play("Move", "BattleIdle");
		}
		
		// Removes the character's target effect whatever the outcome.
		fcSingleton<fcBattleManager>.Instance.DestroyTargetEffect(_character);
	}
	
	public override void Update()
	{
		if(_sector == null
			|| _arrived == true)
			
		{
			return;
		}
		
		// 이동시키자!
		Vector3 target_pos		= _sector._linkGroupList[_slot_index]._linkList[0]._position;
		target_pos.y			= 0.0f;
		
		Vector3 pos				= _character.p_position;
		pos.y					= 0.0f;
		
		float distance			= Vector3.Distance(target_pos, pos);
		
		// Beyond 10 units, or on a loss, the character snaps onto the slot instead of walking.
		if(distance > 10.0f || _is_win == false)
		{
			_Arrived(_sector._linkGroupList[_slot_index]._linkList[0]._forward, 
				_sector._linkGroupList[_slot_index]._linkList[0]._position);
			return;
		}
		
		// 도착
		if(distance < 0.1f)
		{
			_Arrived(_sector._linkGroupList[_slot_index]._linkList[0]._forward, pos);
			return;
		}

		Vector3 direction		= target_pos - pos;
		direction.y				= 0.0f;
		
		direction.Normalize();

		
		// Moves 5 units per second on the flat plane; height comes from the terrain when set.
		pos						= Vector3.MoveTowards(pos, target_pos, Time.deltaTime * 5.0f);
		
		_character.SetDirection(direction);
		_character.SetPositionV3(pos, fcE_SetPosType.Terrain);
	}
	
	// 슬롯 포지션 셋팅
	public void SetSlot(int slot_index, int sector_index, bool is_win)
	{
		// Takes effect on the next Start; _slot_index may be negative to use the character's own
		// slot.
		_slot_index		= slot_index;
		_sector_index	= sector_index;
		_is_win			= is_win;
	}
	
	// 슬롯 포지션에 도착했다.
	private void _Arrived(Vector3 direction, Vector3 position)
	{
		_character.SetDirection(direction);
		// The final snap uses TerrainMaxHeight, unlike the Terrain placement used while walking.
		_character.SetPositionV3(position, fcE_SetPosType.TerrainMaxHeight);
		
		if(_is_win)
		{
			_character.PlayWinAnimation();
		}
		else
		{
			_character.PlayLoseAnimation();
		}
		
		// Clearing the sector and setting _arrived stops any further Update work.
		_sector			= null;
		_arrived		= true;
	}
}
