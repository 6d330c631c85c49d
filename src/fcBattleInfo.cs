/*
 * Plain data holders for battle, plus AttackTargetEffect, which keeps marker effects on whichever
 * character an attacker is aiming at. It remembers that character's battle ID. It clears the
 * effects from the previous target before marking the new one, and it uses ID 0 for no target.
 */
using UnityEngine;

	// 주변 인원들의 위치를 전송.
	public class MovePositionInfo
	{
		public ushort battleId;
		public float position_x;
		public float position_z;
		public bool isAttack;
		
		public MovePositionInfo(ushort id , float pos_x , float pos_z, bool attack)
		{
			battleId = id;
			position_x = pos_x;
			position_z = pos_z;
			isAttack = attack;
		}
	}

	public class ReserveUseSkillInfo
	{
		public int battleID;
		public int skillKey;					// 스킬 번호
		public ReserveUseSkillInfo(){}
		
		public void Reset()
		{
			battleID = 0;
			skillKey = 0;
		}
	}

	public class AttackDamageInfo
	{
		public float updateTime;
		public ulong _damage_id;
		public AttackInfo		attackInfo = new AttackInfo();
		public ReactionInfo		reactionInfo = new ReactionInfo();
		
		public AttackDamageInfo () {}
	}


	public class AttackTargetEffect
	{
		/// <summary>
		/// 0 means no target is marked; SetTargetEffect falls back to it when the new target is
		/// missing or dead.
		/// </summary>
		ushort _attacterTargetBattleID = 0;
		
		string _str_targetEffect = string.Empty;
		string _str_targetBottomEffect = string.Empty;
		
		public AttackTargetEffect(string targetEffect, string targetBottomEffect)
		{
			_str_targetEffect = targetEffect;
			_str_targetBottomEffect = targetBottomEffect;	
		}
		
		public void SetTargetEffect(ushort targetBattleID = 0)
		{
			// The old target is cleaned up before the ID changes, since DestroyTargetEffect acts
			// only on the character whose ID is still stored.
			fcCharacter character_old = fcSingleton<fcBattleManager>.Instance.GetCharacter(_attacterTargetBattleID);
			DestroyTargetEffect(character_old);
			
			_attacterTargetBattleID = targetBattleID;		// 스킬로 인해 변할수 있으므로..
			
			fcCharacter character = fcSingleton<fcBattleManager>.Instance.GetCharacter(_attacterTargetBattleID);			
			if(character == null || !character.isLive)
			{
				_attacterTargetBattleID = 0;
				return;
			}
			
			// Passing true also finds markers on inactive child objects; each marker receives
			// every effect whose name is not empty.
			fcEffectMarker[] markers = character.characterObject.GetComponentsInChildren<fcEffectMarker>(true);
			foreach(fcEffectMarker marker in markers)
			{
				if(_str_targetEffect != string.Empty) {
					marker.ExecuteEffectMarker(32, _str_targetEffect);		// 중심 이펙트 id 32
				}
				
				if(_str_targetBottomEffect != string.Empty)	{
					marker.ExecuteEffectMarker(64, _str_targetBottomEffect);	// 발밑 이펙트 id 64
				}
			}
		}
		
		/// <summary>
		/// Does nothing for a null character, one without an object, or one that is not the tracked
		/// target, so an unrelated character keeps its markers.
		/// </summary>
		public void DestroyTargetEffect(fcCharacter character)
		{
			if(character == null)
				return;
			
			if(character.characterObject == null)
				return;
			
			// 이펙트는 타겟이 바뀌지 않으면 삭제하지 않는다.
			if(_attacterTargetBattleID != character.battleId)
				return;
			
			fcEffectMarker[] markers = character.characterObject.GetComponentsInChildren<fcEffectMarker>(true);
			foreach(fcEffectMarker marker in markers)
			{
				if(_str_targetEffect != string.Empty) {
					marker.DestroyEffectMarker(32, _str_targetEffect);		// 중심 이펙트 id 32
				}
				
				if(_str_targetBottomEffect != string.Empty)	{
					marker.DestroyEffectMarker(64, _str_targetBottomEffect);	// 발밑 이펙트 id 64
				}
			}
		}
	}
