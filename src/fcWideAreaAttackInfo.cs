/*
 * Groups the per-target attack infos of one area attack under the primary fcBattleAttackInfo it is
 * built from, taking attacker id, hash, skill and wait time from it. AddTarget collects targets
 * and their infos; Fire applies damage to each collected info once, or for a bullet attack with
 * AttackClear spawns one bullet instead, and SetFireChainClear marks it fired without damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcWideAreaAttackInfo
{
	private int							_attackerId;
	private AttackInfo					_attackInfo;
	private bool						_fire;
	private bool						_isBullet;
	private fcDataInfoSkill				_skill;
	private float						_attackFrameTime;
	private List<fcCharacter>			_lstTarget		= new List<fcCharacter>();
	private List<fcBattleAttackInfo>	_lstAttackInfo	= new List<fcBattleAttackInfo>();
	private string						_AttackInfoId_hash		= string.Empty;
	private fcBattleAttackInfo			_battleAttackInfo;

	public fcWideAreaAttackInfo( fcBattleAttackInfo battleAttackInfo )
	{
		_battleAttackInfo = battleAttackInfo;
		_attackerId			= _battleAttackInfo._attackInfo.attacker_battle_id;
		_AttackInfoId_hash		= _battleAttackInfo._AttackInfoId_hash;
		_attackInfo			= _battleAttackInfo._attackInfo;
		_fire				= false;
		_skill				= _battleAttackInfo._skillData;
		
		if ( _battleAttackInfo._bulletInfo != null )
		{
			// Counts as a bullet only when bullet info exists and names an effect.
			_isBullet			= _battleAttackInfo._bulletInfo._effect_name.Length > 0 ? true : false;
		}
		
		_attackFrameTime	= battleAttackInfo._addWait_FrameTime;
	}

	public string	p_AttackInfoId_hash	{ get { return _AttackInfoId_hash; } }
	public int		p_AttackerId		{ get { return _attackerId; } }
	public bool 	p_Fire				{ get { return _fire; } }
	public bool		p_IsBullet			{ get { return _isBullet; } }
	public fcDataInfoSkill p_Skill		{ get { return _skill; } }
	public float	p_AttackFrameTime	{ get { return _attackFrameTime; } }

	public void AddTarget( fcCharacter target, fcBattleAttackInfo battleAttackInfo )
	{
		if ( target != null )
			_lstTarget.Add( target );

		if(battleAttackInfo != null)
			_lstAttackInfo.Add( battleAttackInfo );
	}
	
	public void SetFireChainClear()
	{
		_lstTarget.Clear();
		_lstAttackInfo.Clear();
		_fire = true;
	}
	
	public void Fire( bool AttackClear = false )
	{
		// Makes Fire one-shot once either path has set _fire.
		if ( _fire ) return;
		
		if ( _battleAttackInfo._isCalCulated ) return;

		if ( p_IsBullet && AttackClear )
		{
			fcCharacter attacker = fcBattleManager.Instance.GetCharacter(_attackInfo.attacker_battle_id);
			
			if(attacker == null) return;
			
			fcAttackInfo attackInfo = null;
			// Prefers the attacker's current target over the stored one; _reverse swaps shooter
			// and target.
			fcCharacter targetChar = attacker.targetCharacter != null ? attacker.targetCharacter : _battleAttackInfo._target;
			if(_battleAttackInfo._bulletInfo._reverse)
				attackInfo = new fcAttackInfo( targetChar, attacker, _battleAttackInfo._skillData, attacker.scale );
			else
				attackInfo = new fcAttackInfo( attacker, targetChar, _battleAttackInfo._skillData, attacker.scale );
			
			fcBulletManager.Instance.CreateBullet( attackInfo, _battleAttackInfo._bulletInfo, _battleAttackInfo );
			// This path keeps the lists and leaves _fire false, so a later Fire can still apply
			// damage.
			return;
		}
		
		foreach(fcBattleAttackInfo ba in _lstAttackInfo)
		{
			fcCharacter attacker = fcBattleManager.Instance.GetCharacter(ba._attackInfo.attacker_battle_id);
			fcCharacter target = ba._target;

			// A missing attacker stops the remaining entries and leaves _fire unset.
			if(attacker == null) return;

			fcBattleManager.Instance.SetDamage( attacker, target, ba._attackInfo, ba._reactionInfo );
			
			// Marks each entry; only the primary's flag is checked at the start of Fire.
			ba._isCalCulated = true;
		}
		
		_lstTarget.Clear();
		_lstAttackInfo.Clear();
		_fire = true;
	}
}
