/*
 * Represents one status effect that an attacker puts on a target character, and drives what that
 * effect does to the target. SetInfo stores the data row, unique id, both characters and the
 * duration. Apply(true) and Apply(false) are a matched pair that add and take back the disable
 * counters, the per-type count, the visual effect, the idle animation and, for shields, the shield
 * amount. Update counts the remaining time down each frame. Every change is a counter step or an
 * added amount, so each Apply(true) needs one matching Apply(false).
 */
using UnityEngine;

public class fcAbnormal
{
	protected fcDataInfoAbnormal	_data_abnormal = null;
	protected fcCharacter			_target = null;
	protected fcCharacter			_attacker = null;
	protected ulong					_abnormal_uid = 0;
	protected float					_time = 0.0f;
	protected bool					_is_passive = false;
	protected bool					_is_buff = true;
	/// <summary>
	/// The controller sets this once the effect has been taken back, so later removals skip it and
	/// the next controller update drops it from its list.
	/// </summary>
	protected bool					_is_remove;

	protected float _param_value;

	/// <summary>
	/// The effect is a buff only while both characters share a team type, so an effect from an
	/// opponent becomes a debuff; a duration of zero or less marks it as passive.
	/// </summary>
	public		void	SetInfo(fcDataInfoAbnormal data_abn, ulong abnormal_uid, fcCharacter target, fcCharacter attacker, float apply_time, float param_value )
	{
		_data_abnormal = data_abn;
		_abnormal_uid = abnormal_uid;
		_target = target;
		_attacker = attacker;
		_time = apply_time;

		if( fcBattleManager.GetTeamType( target.teamId ) != fcBattleManager.GetTeamType( _attacker.teamId ) ) {
			_is_buff = false;
		}

		if( apply_time <= 0.0f ) {
			_is_passive = true;
		}

		_param_value = param_value;
	}

	/// <summary>
	/// The base version returns true; the controller stores an abnormal only when Apply(true)
	/// returns true.
	/// </summary>
	public virtual bool		Apply( bool is_set )
	{
		_SetAbnormalCount( is_set );
		SetParamValue(is_set);
		return true;
	}

	public virtual bool		Update()
	{
		// Counts down by the frame time and reports whether time remains; a passive effect that
		// starts at 0 reports false on its first call.
		_time -= Time.deltaTime;
		return _time > 0.0f;
	}

	////////////////////////////////////////////////

	void _SetAbnormalCount( bool is_set )
	{
		// Disable counters per category: for example Stun raises Move, Attack and Skill. Motion
		// and any type not listed disable nothing but are still counted below.
		switch( _data_abnormal._abnormal_type ) {
			case fcE_ABNORMAL_TYPE.Stun:
				SetDisable( is_set, fcE_CHARACTER_DISABLE_TYPE.Move );
				SetDisable( is_set, fcE_CHARACTER_DISABLE_TYPE.Attack );
				SetDisable( is_set, fcE_CHARACTER_DISABLE_TYPE.Skill );
				break;
			case fcE_ABNORMAL_TYPE.Silence:
				SetDisable( is_set, fcE_CHARACTER_DISABLE_TYPE.Skill );
				break;
			case fcE_ABNORMAL_TYPE.Blind:
			case fcE_ABNORMAL_TYPE.Fear:
			case fcE_ABNORMAL_TYPE.Polymorph_Sheep:
				SetDisable( is_set, fcE_CHARACTER_DISABLE_TYPE.Attack );
				SetDisable( is_set, fcE_CHARACTER_DISABLE_TYPE.Skill );
				break;
			case fcE_ABNORMAL_TYPE.Bind:
				SetDisable( is_set, fcE_CHARACTER_DISABLE_TYPE.Move );
				break;
			case fcE_ABNORMAL_TYPE.Motion:
				break;
		}

		if( is_set == true ) {
			_target.abnormalCount[(int)p_data_abnormal._abnormal_type]++;
			_target.CreateAbnormalEffect( this );
		} else {
			_target.abnormalCount[(int)p_data_abnormal._abnormal_type]--;
			_target.RemoveAbnormalEffect( this );
		}

		// 상태이상 대기 모션 

		string anim_name = _target.AbnormalAnimation( _target.p_state );
		// This runs on both adding and removing, so the idle animation is looked up again after
		// every change; an empty name leaves the current animation playing.
		if( anim_name != string.Empty ) {
			_target.animation.Play( anim_name, "BattleIdle" );
		}
	}

	protected virtual void	SetDisable( bool is_set, fcE_CHARACTER_DISABLE_TYPE type )
	{
		// Counters let effects overlap: Stun plus Silence puts Skill at 2, and removing Stun
		// leaves it at 1, so the target stays silenced. The clamp stops an extra removal from
		// pushing a counter below zero.
		_target.characterDisable[(int)type] += ( is_set == true ) ? 1 : -1;
		_target.characterDisable[(int)type] = System.Math.Max( 0, _target.characterDisable[(int)type] );
	}

	public void SetParamValue(bool is_set)
	{
		//	파라메터를 깍는 버프류의 상태이상이면 is_set이 false일때 param_value만큼 뺐다준다.
		if(_data_abnormal != null)
		{
			switch(_data_abnormal._abnormal_type)
			{
				case fcE_ABNORMAL_TYPE.Shield:
					//	방어막 상태이상이면 is_set에 따라서 shield를 증감한다.
					{
						// Example: a shield of 100 with a parameter of 30 becomes 130 on set and
						// goes back to 100 on removal.
						_target.characterInfo.SetShield( _target.characterInfo.p_Shield + (is_set?_param_value:-p_param_value) );
					}
					break;
			}
		}
	}


	public		float	param_value { set { _param_value = value; } }
	public		ulong	p_abnormal_uid{ get { return _abnormal_uid; } }
	public		fcDataInfoAbnormal	p_data_abnormal{ get { return _data_abnormal; } }
	public		fcCharacter	p_target{ get { return _target; } }
	public		fcCharacter	p_attacker{ get { return _attacker; } }
	public		float	p_time{ get { return _time; } set { _time = value; } }
	public		bool	p_is_buff{ get { return _is_buff; } }
	public		bool	p_is_passive{ get { return _is_passive; } }
	public		bool	p_is_remove{ get { return _is_remove; } set { _is_remove = value; } }
	public		float	p_param_value{ get { return _param_value; } set { _param_value = value; } }
}
