/*
 * Carries one attack's data: its own AttackInfo filled from the caller's, the reaction, skill and
 * optional bullet data, and the target character looked up once at construction.
 * fcWideAreaAttackInfo wraps these objects, reads the bullet info and extra wait time, and sets
 * _isCalCulated once damage is applied.
 */
using UnityEngine;

public class fcBattleAttackInfo
{
	public static readonly float			MISS_LIVE_TIME_MAX = 1.5f;												// 미싱리스트 유지시간
	public static readonly float			MiSS_LIVE_TIME_ATTACK_START_BULLET_MAX = 2.0f;							// 공격시작한 미싱리스트를 찾기위한 유지시간
	
	/// <summary>
	/// Set true by fcWideAreaAttackInfo.Fire after SetDamage; Fire returns early when its primary
	/// info already has it set.
	/// </summary>
	public bool								_isCalCulated;
	public AttackInfo						_attackInfo = new AttackInfo();
	public ReactionInfo						_reactionInfo;
	public fcBattleAttackInfo.fcBattleAttackMissingBullet	_missingbulletinfo;
	
	public fcDataInfoSkill					_skillData;
	public fcCharacter						_target;
	public fcBulletInfo						_bulletInfo;
	public int								_hashKey;
	public bool								_isBulletAttack;
	public float							_addWait_FrameTime;
	public float							_liveTime;						// 미싱시간
	public string							_AttackInfoId_hash = string.Empty;

	public fcBattleAttackInfo( int hashKey, string hashid, AttackInfo attackinfo, ReactionInfo reactioninfo, fcDataInfoSkill skill, float addwait_FrameTime = 0.0f, fcBulletInfo bulletInfo = null )
	{
		_hashKey = hashKey;
		_AttackInfoId_hash = hashid;
		_reactionInfo = reactioninfo;
		_skillData = skill;
		// Fills the instance created at field initialisation rather than keeping the caller's
		// AttackInfo reference.
		_attackInfo.Copy( attackinfo );
		_addWait_FrameTime = addwait_FrameTime;
		_target = fcBattleManager.Instance.GetCharacter( attackinfo.target_battle_id );
		_bulletInfo = bulletInfo;
	}

	public class fcBattleAttackMissingBullet
	{
		public int		_attackerBattleId;
		public float	_missingLiveTime;
		
		/// <summary>
		/// _missingLiveTime is left at 0 here.
		/// </summary>
		public fcBattleAttackMissingBullet( int attackerBattleId )
		{	
			_attackerBattleId = attackerBattleId;
		}
	}
}
