/*
 * Shared setup for skill states. _Start clears a matching reserved skill and records the skill
 * key. For non-normal-attack skills it also triggers the use effect, speech box, guide line,
 * action camera, skill-button notice and special camera work, then takes the target and lerp
 * position from _info. Update moves the character toward that position each frame, and
 * _CheckSpecialSkill_FrameIndex picks a start frame for special skills. p_state and _prev_state
 * tell a fresh skill from a continuation.
 */
using UnityEngine;

public class fcCharacterStateSkillBase : fcCharacterState
{
	protected Vector2			_lerp_position		= Vector2.zero;
	private bool				_is_specialSkill_CameraWork;
	
	public fcCharacterStateSkillBase( fcCharacter character )
		: base( character ) {}
	
	public override fcE_Character_State		p_state { get { return fcE_Character_State.SkillBase; } }
	
	public void SetLerp_Pos(Vector2 pos)
	{
		_lerp_position = pos;
	}
	
	public bool					p_is_critical
	{
		get
		{
			// Critical when param1 is exactly 1 or when _Start switched on special camera work;
			// always false without info.
			return( _info != null ) ? ( _info.param1 == 1f ||
										_is_specialSkill_CameraWork == true ) : false;
		}
	}
	
	protected override void		_Start()
	{
		ushort character_id = 0;
		ushort target_character_id = 0;
		// Without _info, the ids and the key stay 0.
		int skill_key = 0;
		if( _info != null )
		{
			character_id = _info.battle_id;
			skill_key = _info.skill_key;
			target_character_id = _info.target_battle_id;
		}
		
		if( fcSingleton<fcBattleManager>.Instance.IsReserveUseSkill( character_id, skill_key ) == true )
		{
			fcSingleton<fcBattleManager>.Instance.ResetReserveUseSkill();
		}
		
		_character.useSkillKey = skill_key;
		_is_specialSkill_CameraWork = false;
		
		fcDataInfoSkill skilldata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( skill_key, fcE_DATAINFO_TYPE.Skill );
		if( skilldata != null && skilldata._skill_type != fcE_SKILL_TYPE.NormalAttack )
		{
			// A skill counts as freshly started unless the previous state was SkillAttack or Rush,
			// so chained attacks skip the start effect and the speech box.
			bool start = ( _prev_state != fcE_Character_State.SkillAttack && _prev_state != fcE_Character_State.Rush );
			if( _character.isMyCharacter == true )
			{
				fcSingleton<fcBattleManager>.Instance.useSkillTimer = fcIBL.Instance._intensity_light_map;
				fcSingleton<fcBattleManager>.Instance.useSkillTimer2 = 0f;
				
				if( start == true )
				{
					fcSingleton<fcEffectManager>.Instance.CreateEffect( fcE_EFFECT_TYPE.UseSkill, _character.p_position );
				}
			}
			if( start == true )
			{
				_character.CreateSkillSpeechBox( skilldata );
				_character.CreateUseSkillEffect(_character.characterInfo.p_Team_id);
			}
			
			_character.targetCharacter = fcSingleton<fcBattleManager>.Instance.GetCharacter( target_character_id );
			
			// The guide line is always drawn in Casting, and otherwise only on a fresh start that
			// does not come from Casting. For example, Casting followed by SkillAttack draws it
			// once, in Casting.
			bool create_guid_line = ( start == true );
			if( p_state == fcE_Character_State.Casting )
			{
				create_guid_line = true;
			}
			else
			{
				if( _prev_state == fcE_Character_State.Casting )
				{
					create_guid_line = false;
				}
			}
			if( create_guid_line == true )
			{
				fcSingleton<fcSkill>.Instance.AbnormalGuidLine( _character, skilldata );
			}
			
			if( fcSingleton<fcBattleManager>.Instance.battleCamera != null && _character.isMyCharacter == true )
			{
				if( _character.targetCharacter != null )
				{
					fcSingleton<fcBattleManager>.Instance.battleCamera.SetBattle_ActionView( _character.characterObject,
																						 _character.targetCharacter.characterObject, skilldata._anim_time_total + 1f );
				}
			}
			
			bool skill_ui_aniFlag = false;
			if( p_state == fcE_Character_State.Casting )
			{
				skill_ui_aniFlag = true;
			}
			else
			{
				// The skill button is told the skill started only in Casting, or when SkillAttack
				// is entered from a state other than SkillAttack, Rush or Casting.
				skill_ui_aniFlag = ( _prev_state != fcE_Character_State.SkillAttack &&
									 _prev_state != fcE_Character_State.Rush &&
									 _prev_state != fcE_Character_State.Casting &&
									 p_state == fcE_Character_State.SkillAttack );
			}
			if( skill_ui_aniFlag == true )
			{
				fcSyncSendInfoExtend.Notify( new fcSyncSendinfo_BattleSkillButtonState( _character.battleId, skill_key, fcBattleUI_SkillButton.fcE_Sub_Type.SkillStart ) );
			}
			
			// Special camera work with the cut-in UI needs a fresh notice, our team, a
			// passive-type skill, a unique hero and the action camera option. Otherwise it is on
			// only for skill keys listed in p_OnCameraSkillKeys. When the outer test passes but
			// the hero or option check fails, the flag stays false from its reset above.
			if( skill_ui_aniFlag == true && _character.isOurTeam == true &&
				( skilldata._skill_type == fcE_SKILL_TYPE.ActivePassive ||
				  skilldata._skill_type == fcE_SKILL_TYPE.GaugePassive ) )
			{
				if( _character.characterData._heroRarity == HERO_RARITY_TYPE.Unique )
				{
					if( fcSingleton<fcUserConfig>.Instance._optionInfo._use_action_camera == true )
					{
						_is_specialSkill_CameraWork = true;
						fcBattleUIManager.instance.ShowSpecialSKill_CutUI( _character.battleId );
					}
				}
			}
			else
			{
				_is_specialSkill_CameraWork = false;
				if( _character.p_OnCameraSkillKeys.Contains( skill_key ) == true )
				{
					_is_specialSkill_CameraWork = true;
				}
			}
		}
		
		fcCharacter target_character = null;
		// Target and lerp position come from _info for every skill type, overriding the target set
		// above; pos_z fills the vector's y.
		if( _info != null )
		{
			target_character = fcSingleton<fcBattleManager>.Instance.GetCharacter( _info.target_battle_id );
			
			_lerp_position.x = _info.pos_x;
			_lerp_position.y = _info.pos_z;
		}
		if( target_character != null )
		{
			_character.targetCharacter = target_character;
			if( _character.isWorldBoss == true && target_character.battleId != _character.battleId )
			{
				fcSingleton<fcBattleManager>.Instance.ActiveTargetEffect( target_character.battleId, false );
			}
		}
	}
	
	public override void		Update()
	{
		if( _info != null )
		{
			_character.LerpPosition( _lerp_position );
		}
	}
	
	protected bool		_IsCasting( fcDataInfoSkill skill )
	{
		// Casting is needed when the skill has a positive casting time and a casting animation,
		// unless the previous state already was Casting.
		return ( _prev_state != fcE_Character_State.Casting &&
				 skill._casting_time > 0f && skill._casting_animation_name.Length > 0 );
	} // _IsCasting();
	
	public void _CheckSpecialSkill_FrameIndex( fcDataInfoSkill skilldata, string aniname )
	{
		if( skilldata == null )
		{
			return;
		}
		if( skilldata._skill_type != fcE_SKILL_TYPE.ActivePassive &&
			skilldata._skill_type != fcE_SKILL_TYPE.GaugePassive )
		{
			return;
		}
		if( skilldata.IsSpecialSkill() == false )
		{
			return;
		}
		if( _character == null )
		{
			return;
		}
		if( _character.animation == null )
		{
			return;
		}
		if( _character.animation.p_frameData == null )
		{
			return;
		}
		
		fcFrameAnim frameAni = _character.animation.p_frameData.GetFrameAnim( aniname );
		if( frameAni == null )
		{
			return;
		}
		int frame_count = frameAni.p_dicFrameDatas.Count;
		// An animation with one frame entry or none offers no later frame to start from.
		if( frame_count <= 1 )
		{
			return;
		}
		
		HeroSkillInfo skill_info = null;
		// The level defaults to 1 when the character has no info for this skill.
		int skill_level = 1;
		if( _character.skillInfo.TryGetValue( skilldata._key, out skill_info ) == true )
		{
			skill_level = skill_info.skill_level;
		}
		int find_frameIndex = 0;
		// Takes the first non-zero frame index among the skill's abnormal entries at that level;
		// entries without level data are skipped.
		foreach( fcDataInfoAbnormal abnormal_data in skilldata._list_skill_abnormal )
		{
			fcDataInfoSkillLevelUp skilllevelup_data = fcSingleton<fcDataManager>.Instance.GetSkillLevelUpDataBySkillLevel( abnormal_data._skill_levelup_group_key, skill_level );
			if( skilllevelup_data == null )
			{
				continue;
			}
			find_frameIndex = skilllevelup_data._frameIndex;
			if( find_frameIndex != 0 )
			{
				break;
			}
		}
		//frameIndex는 1부터 시작하기 때문에 의미가 없어진다.
		//0이면 변경하지 않도록 한다.
		if( find_frameIndex != 0 && frameAni.p_dicFrameDatas.ContainsKey( find_frameIndex ) == true )
		{
			_character.animation.SetFrameIndexWithPlay( aniname, find_frameIndex );
		}
	} // _CheckSpecialSkill_FrameIndex();
}
