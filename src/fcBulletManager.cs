/*
 * Owns all live projectiles. CreateBullet takes a bullet from the pool for its type, where the
 * pool sets the effect name and scale and then runs Init, and attaches battle info. Update ticks
 * every bullet and, after the loop, destroys those no longer live. Destroying applies damage or
 * fires the wide-area attack, returns the bullet to its pool and, for chain bullets, may spawn the
 * next hop from the last position.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcBulletBasePool<T> : fcObjectPool<T> where T : fcBulletBase, new()
{

	public fcBulletBasePool()
	{
	}
	
	public T Create(fcAttackInfo attack_info, fcBulletInfo bullet_info)
	{
		// Name and scale are stored before Create() because OnCreate reads them to build the
		// effect; the scale is the bullet's effect scale times the attacker scale, for example 1.5
		// × 2 = 3.
		_effect_name = bullet_info._effect_name;
		_effect_scale = bullet_info._effect_scale * attack_info.p_attacker_scale;

		T bullet = Create();
		if (bullet != null)
		{
			bullet.Init(attack_info, bullet_info);
		}

		return bullet;
	}

	protected override void OnCreate(T bullet)
	{
		bullet.SetEffect(fcSingleton<fcEffectManager>.Instance.CreateEffect(_effect_name, _effect_scale, true));
	}

	protected override void OnDestroy(T bullet)
	{
		// Returning a bullet to the pool calls its Destroy, which releases its effect.
		if (bullet != null)
		{
			bullet.Destroy();
		}
	}
	
	private string _effect_name = string.Empty;

	private float _effect_scale = 1.0f;
}

public class fcBulletNormalPool : fcBulletBasePool<fcBulletNormal>
{
};

public class fcBulletParabolaPool : fcBulletBasePool<fcBulletParabola>
{
};

public class fcBulletChainPool : fcBulletBasePool<fcBulletChain>
{
}

public class fcBulletManager : fcSingleton<fcBulletManager>
{
	public fcBulletBase CreateBullet(fcAttackInfo attack_info, fcBulletInfo bullet_info, fcBattleAttackInfo battleAttackinfo  = null)
	{
		fcBulletBase bullet = null;
		switch (bullet_info._bullet_type)
		{
			case fcE_Bullet_Type.Normal:
				bullet = _bullet_normal_pool.Create(attack_info, bullet_info);
				break;
			case fcE_Bullet_Type.Parabola:
				bullet = _bullet_parabola_pool.Create(attack_info, bullet_info);
				break;
			case fcE_Bullet_Type.Chain:
				bullet = _bullet_chain_pool.Create(attack_info, bullet_info);
			
				// For a chain bullet with battle info, the matching wide-area attack is told
				// SetFireChainClear.
				if(battleAttackinfo != null)
				{
					var info = fcSingleton<fcBattleManager>.Instance.GetWideAreaAttack(attack_info.attacker.battleId, battleAttackinfo._AttackInfoId_hash);
					if(info != null)
					{
						info.SetFireChainClear();
					}
				}
				break;
		}

		// Battle info is attached after the pool's Init, so the effect is already in place for
		// SetBattleAttackInfo to hide.
		_bullet_list.Add(bullet);
		
		//info add
		bullet.SetBattleAttackInfo(battleAttackinfo);
		return bullet;
	}

	public void Update()
	{
		for (int i = 0; i < _bullet_list.Count; ++i)
		{
			var bullet = _bullet_list[i];
			
			bullet.Update();

			// Dead bullets are gathered and destroyed after the loop, so _bullet_list isn't
			// altered while it is being indexed.
			if (bullet.p_is_live == false)
			{
				_remove_bullet_list.Add(bullet);
			}
		}

		for (int i = 0; i < _remove_bullet_list.Count; ++i)
		{
			var bullet = _remove_bullet_list[i];
			
			// A camera shake set on the bullet fires on the attacker's object as the bullet ends.
			if(bullet.p_bullet_info._shake_camera != null)
			{
				bullet.p_bullet_info._shake_camera.Execute(bullet.p_attack_info.attacker.characterObject, 0f, true);
			}

			_DestroyBullet(bullet);
		}

		_remove_bullet_list.Clear();
	}

	private void _DestroyBullet(fcBulletBase bullet)
	{
		if (bullet == null)
			return;

		// Damage is applied before the bullet leaves the list and returns to its pool.
		_CheckBulletDamage(bullet);

		_bullet_list.Remove(bullet);

		switch (bullet.p_bullet_type)
		{
			case fcE_Bullet_Type.Normal:
				_bullet_normal_pool.Destroy((fcBulletNormal)bullet);
				break;
			case fcE_Bullet_Type.Parabola:
				_bullet_parabola_pool.Destroy((fcBulletParabola)bullet);
				break;
			case fcE_Bullet_Type.Chain:
				{
					// The last position is read before the bullet goes back to the pool.
					Vector3 last_pos = ((fcBulletChain)bullet).p_last_position;
					_bullet_chain_pool.Destroy((fcBulletChain)bullet);

					// _CheckBulletDamage has already set _isCalCulated on this hop's info. The
					// next uncalculated info for the same hash and attacker, if any, becomes a new
					// hop with the same bullet data, starting at last_pos at a third of the speed.
					// Because it is created inside Update's second loop, the new bullet is first
					// updated on the next Update.
					var nextattakinfo = bullet.p_BattleAttackInfo != null ? fcSingleton<fcBattleManager>.Instance.GetNonCalculatedAttackInfo(bullet.p_BattleAttackInfo._AttackInfoId_hash, bullet.p_attack_info.attacker.battleId) : null;
					if(nextattakinfo != null)
					{	
						fcCharacter target = fcSingleton<fcBattleManager>.Instance.GetCharacter(nextattakinfo._attackInfo.target_battle_id);
						if(target != null)
						{
							fcAttackInfo newattackifno = new fcAttackInfo(bullet.p_attack_info.attacker, target, nextattakinfo._skillData, bullet.p_attack_info.attacker.scale);
							fcBulletChain newbullet = fcSingleton<fcBulletManager>.Instance.CreateBullet(newattackifno, bullet.p_bullet_info, nextattakinfo) as fcBulletChain;
							newbullet.SetLastPosition(last_pos);
							newbullet.SetNextSlowSpeed();
						}
					}
				}
				break;
		}
	}

	public void Clear()
	{
		_bullet_list.Clear();
		_remove_bullet_list.Clear();

		// The damage and miss dictionaries are only cleared here.
		_damage_list.Clear();
		_miss_damage_list.Clear();

		_bullet_normal_pool.Clear();
		_bullet_parabola_pool.Clear();
		_bullet_chain_pool.Clear();
	}

	private void _CheckBulletDamage(fcBulletBase bullet)
	{
		if (bullet != null)
		{
			if(null != bullet.p_BattleAttackInfo)
			{
				AttackInfo attackinfo = bullet.p_BattleAttackInfo._attackInfo;
				fcCharacter attacker = fcSingleton<fcBattleManager>.Instance.GetCharacter(attackinfo.attacker_battle_id);
				fcCharacter target = fcSingleton<fcBattleManager>.Instance.GetCharacter(attackinfo.target_battle_id);
				
				if(bullet.p_bullet_info._bullet_type == fcE_Bullet_Type.Chain)
				{
					// Chain bullets apply their own hop's damage with its reaction info and mark
					// it calculated; other types fire the wide-area attack found by attacker and
					// hash.
					fcSingleton<fcBattleManager>.Instance.SetDamage(attacker, target, attackinfo, bullet.p_BattleAttackInfo._reactionInfo);
					bullet.p_BattleAttackInfo._isCalCulated = true;
				}
				else
				{
					var info = fcSingleton<fcBattleManager>.Instance.GetWideAreaAttack(bullet.p_BattleAttackInfo._attackInfo.attacker_battle_id, bullet.p_BattleAttackInfo._AttackInfoId_hash);
					if(info != null)
					{
						info.Fire();
					}
				}

				if (bullet.p_attack_info.skill != null)
				{
					// A blood-sucking effect takes the place of the hit effect when
					// CreateBloodSuckingEffect succeeds.
					if (!fcSingleton<fcEffectManager>.Instance.CreateBloodSuckingEffect(bullet.p_attack_info.skill, bullet.p_bullet_info, bullet.p_attack_info.target, bullet.p_attack_info.attacker))
					{
						fcSingleton<fcEffectManager>.Instance.CreateHitEffect(bullet.p_bullet_info, bullet.p_attack_info.attacker, bullet.p_attack_info.target);
					}
				}
			}
		}
	}

	// 투사체 목록
	private List<fcBulletBase> _bullet_list = new List<fcBulletBase>();

	// 삭제 될 투사체 목록
	private List<fcBulletBase> _remove_bullet_list = new List<fcBulletBase>();

	// 투사체 Pool
	private fcBulletNormalPool _bullet_normal_pool = new fcBulletNormalPool();
	private fcBulletParabolaPool _bullet_parabola_pool = new fcBulletParabolaPool();
	private fcBulletChainPool _bullet_chain_pool = new fcBulletChainPool();

	// 데미지 목록
	private Dictionary<ulong, List<AttackDamageInfo>> _damage_list = new Dictionary<ulong, List<AttackDamageInfo>>();
	
	// 회피 데미지 목록
	private Dictionary<ulong, List<ulong>> _miss_damage_list = new Dictionary<ulong, List<ulong>>();
}
