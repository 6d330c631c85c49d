/*
 * Owns the status effects on one character, keyed by unique id. AddAbnormal either refreshes an
 * existing entry or builds a new one through the factory and applies it. RemoveAbnormal takes an
 * effect back at once but only marks it, and the next Update call drops marked entries from the
 * dictionary. The per-type visual effect on the target is created when an effect is added and
 * ended by a removal that leaves that type's count at zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcAbnormalController
{
	protected	fcCharacter					_target = null;
	protected	Dictionary< ulong, fcAbnormal >	_abnormal_list = new Dictionary< ulong, fcAbnormal >();
	/// <summary>
	/// Holds marked entries during Update, because removing from the dictionary while looping over
	/// it would throw.
	/// </summary>
	protected	List< fcAbnormal >			_remove_abnormal_list = new List< fcAbnormal >();

	public	fcAbnormalController( fcCharacter target )
	{
		_target = target;
	}

	public	Dictionary< ulong, fcAbnormal >	p_abnormal_list { get { return _abnormal_list; } }
	
	public	fcAbnormal	AddAbnormal( fcDataInfoAbnormal data_abnormal, ulong abnormal_uid, fcCharacter attacker, float apply_time, float param_value )
	{
		fcAbnormal abnormal = FindAbnormal( abnormal_uid );

		// Runs for new and refreshed effects alike, and returns early if the target already shows
		// a live effect of this type.
		AddAbnormalEffect(attacker, _target,data_abnormal);

		// A refresh restarts the duration from the data row's time, not from apply_time.
		if( abnormal != null ) {
			// refresh
			abnormal.p_time = abnormal.p_data_abnormal._time_second;

			abnormal.SetParamValue(false);

			abnormal.param_value = param_value;

			// The earlier amount is taken off first, so the shield holds only the latest amount.
			abnormal.SetParamValue(true);

			return abnormal;
		}

		// A new entry is stored only when Apply(true) reports success; otherwise the caller gets
		// null.
		abnormal = fcAbnormalFactory.CreateAbnormal( data_abnormal, abnormal_uid, _target, attacker, apply_time, param_value );
		if( abnormal.Apply( true ) == true ) {
			_abnormal_list.Add( abnormal_uid, abnormal );
			return abnormal;
		}

		return null;
	}

	public virtual	void	Update()
	{
		// Marked entries are collected here and taken out of the dictionary after the loop ends.
		foreach( var it in _abnormal_list.Values ) {
			if( it.p_is_remove == false ) {
				it.Update();
			} else {
				_remove_abnormal_list.Add( it );
			}
		}

		_RemoveList();
	}

	protected	void	_RemoveList()
	{
		if( _remove_abnormal_list.Count > 0 ) {
			foreach( var it in _remove_abnormal_list ) {
				if( it != null ) {
					_abnormal_list.Remove( it.p_abnormal_uid );
				}
			}

			_remove_abnormal_list.Clear();
		}
	}

	public	void	RemoveAbnormal( fcAbnormal abnormal )
	{
		// Repeated calls are ignored, so counters and shield amounts are taken back only once.
		if( abnormal.p_is_remove == true ) {
			return;
		}

		abnormal.Apply( false );
		abnormal.p_is_remove = true;

		// 해당 이펙트는 삭제된다.
		AbnormalEffectInfo info;
		// All abnormals of one type share this effect, so it ends only when the count for that
		// type has dropped to zero.
		if( _target.abnormalEffects.TryGetValue( abnormal.p_data_abnormal._abnormal_type, out info ) ) {
			if( _target.abnormalCount[(int)abnormal.p_data_abnormal._abnormal_type] <= 0 ) {
				if( info.effect != null ) {
					info.effect.SetDestroyLoop( 0.0f );
				}
			}
		}
	}

	public	void	RemoveAbnormal( ulong uid )
	{
		fcAbnormal abnormal = FindAbnormal( uid );
		if( abnormal != null ) {
			RemoveAbnormal( abnormal );
		}
	}

	public	void	OnDeadAbnoraml()
	{
		// Looping here works because RemoveAbnormal only marks entries and leaves the dictionary
		// unchanged; the next Update removes them.
		foreach( var it in _abnormal_list.Values ) {
			RemoveAbnormal( it );
		}
	}

	public	fcAbnormal	FindAbnormal( ulong uid )
	{
		fcAbnormal abnormal = null;
		if( _abnormal_list.TryGetValue( uid, out abnormal ) == true ) {
			return abnormal;
		}

		return null;
	}

	public	bool	AppliedAbnormal( fcE_ABNORMAL_TYPE type )
	{
		// Entries already marked for removal but not yet dropped by Update still count as applied.
		foreach( var it in _abnormal_list ) {
			if( it.Value.p_data_abnormal._abnormal_type == type ) {
				return true;
			}
		}

		return false;
	}

	public virtual	void	Reset()
	{
		// Takes back each stored effect with Apply(false) and empties both collections right away
		// instead of waiting for Update.
		foreach( var it in _abnormal_list.Values ) {
			it.Apply( false );
		}
		_abnormal_list.Clear();
		_remove_abnormal_list.Clear();
	}

	/// <summary>
	/// 이펙트 연출
	/// </summary>
	public	void	AddAbnormalEffect( fcCharacter attacker, fcCharacter target, fcDataInfoAbnormal data_abnormal)
	{
		fcAbnormalEffectInfo info = fcSingleton<fcEffectManager>.Instance.FindAbnormalEffectInfo(data_abnormal._abnormal_type, data_abnormal._effect_index);
		if(info != null)
		{
			AbnormalEffectInfo effectInfo;
			Vector3 marker_position = fcEffectMarker.GetMakerPosition( target.characterObject, info.pos );
			// Keeps one visual effect per type and target: an entry with a live effect is kept,
			// and an entry whose effect has gone null is discarded and rebuilt.
			if( target.abnormalEffects.TryGetValue(data_abnormal._abnormal_type, out effectInfo) ) {
				if(effectInfo.effect == null) {
					target.abnormalEffects.Remove(data_abnormal._abnormal_type);
				} else {
					return;
				}
			}

			effectInfo.markingPosition	= info.pos;
			if( string.IsNullOrEmpty(info._buffEffect) == false ) {
				effectInfo.effect = fcSingleton< fcEffectManager >.Instance.CreateEffect( info._buffEffect, marker_position, target.p_transform.rotation, 1.0f, true );
				// The entry is added only when an effect object exists, so a type with no effect
				// name leaves no entry.
				if( effectInfo.effect != null ) {
					target.abnormalEffects.Add( data_abnormal._abnormal_type, effectInfo );
				}
			}
		}
		
	}
}
