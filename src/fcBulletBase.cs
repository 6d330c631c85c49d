/*
 * Base for projectiles. Init fills targeting, speed and the damage id from the attack and bullet
 * data, places the effect object, then calls the _Init hook. Each Update calls the subclass's
 * _Update until it first returns false, after which p_is_live stays false. Destroy releases the
 * effect and calls _Destroy, and _UpdateTargetPosition gives subclasses the point to move toward
 * on each update.
 */
using UnityEngine;

public class fcBulletBase
{
	public fcBulletBase()
	{
	}

	public ulong p_damage_id		{ get { return _damage_id; } }
	public fcE_Bullet_Type p_bullet_type { get { return _bullet_info._bullet_type; } }
	public fcAttackInfo p_attack_info		{ get { return _attack_info; } }
	public fcBulletInfo p_bullet_info	{ get { return _bullet_info; } }
	public bool p_is_live			{ get { return _is_live; } }
	public fcBattleAttackInfo		 p_BattleAttackInfo { get { return _battleAttackInfo; } }

	/// <summary>
	/// Null is accepted and leaves the bullet without battle info. With info, the bullet marks it
	/// as a bullet attack, zeroes its live time and hides the effect when _missingbulletinfo is
	/// set; the manager calls this after Init, so the effect is already assigned.
	/// </summary>
	public void SetBattleAttackInfo(fcBattleAttackInfo info)
	{
		_battleAttackInfo = info;
		
		if(_battleAttackInfo == null)
			return;
		
		_battleAttackInfo._isBulletAttack = true;
		_battleAttackInfo._liveTime = 0.0f;
		
		if(_battleAttackInfo._missingbulletinfo != null && _effect_object != null)
		{
			_effect_object.gameObject.SetActive(false);
		}
	}

	public void Init(fcAttackInfo attack_info, fcBulletInfo bullet_info)
	{
		_attack_info = attack_info;
		_bullet_info = bullet_info;

		// 속성
		_speed = bullet_info._speed;
		
		// start position
		_start_position = _attack_info.attacker.BulletStartPos();

		// target position
		_target_position = _attack_info.target.p_position;

		// damage id
		_damage_id = fcSingleton<fcBattleManager>.Instance.MakeDamageId(attack_info.skill._key, attack_info.attacker.battleId);

		_is_live = true;

		// 타겟 추적 여부
		_follow_target = bullet_info._follow_target;

		// 특정 노드에 붙어서 진행하는가?
		string attach_bone_name = string.Empty;

		if (bullet_info._attach_bone.Length > 0)
		{
			attach_bone_name = bullet_info._attach_bone;
		}

		Transform attach_bone_tm = null;

		// An attach bone found on the attacker replaces the start position with the bone's world
		// position; a missing bone keeps BulletStartPos.
		if (attach_bone_name.Length > 0)
		{
			var attach_bone_obj = fcUtil.GameObject.FindChild(attack_info.attacker.characterObject, attach_bone_name);
			if (attach_bone_obj != null)
			{
				attach_bone_tm = attach_bone_obj.transform;
				_start_position = attach_bone_tm.position;
			}
		}

		// 투사체 생성
		if (_effect_object != null)
		{
			// Effect placement: the bone position plus _local_position rotated by the bone;
			// otherwise, with a nonzero _local_position, the attacker's position plus that offset
			// rotated by the attacker; otherwise the start position.
			if (attach_bone_tm != null)
			{
				Vector3 start_pos_offset = attach_bone_tm.rotation * bullet_info._local_position;
				_effect_object.gameObject.transform.position = _start_position + start_pos_offset;
			}
			else if (bullet_info._local_position != Vector3.zero)
			{
				_effect_object.gameObject.transform.position = attack_info.attacker.p_transform.position + attack_info.attacker.p_transform.rotation * bullet_info._local_position;
			}
			else
			{
				_effect_object.gameObject.transform.position = _start_position;
			}

			if (bullet_info._mesh_sharing)
			{
				fcMeshSharing[] mesh_sharings = _effect_object.gameObject.GetComponentsInChildren<fcMeshSharing>();
				for (int i = 0; i < mesh_sharings.Length; ++i)
				{
					mesh_sharings[i].SetMeshSharing(attack_info.attacker.characterObject);
				}
			}
			
			// Trails are cleared after repositioning so they don't draw a streak from the effect's
			// previous position.
			EffectObjTrailRenserClear();
		}

		// _Init runs last so subclasses see the start, target and effect already set.
		_Init();
	}

	protected virtual void	_Init()
	{
	}

	public void SetEffect(fcEffectObject effect_object)
	{
		_effect_object = effect_object;
	}
	
	protected void EffectObjTrailRenserClear()
	{
		if(_effect_object == null)
			return;
		
		TrailRenderer[] TrailRenders = _effect_object.gameObject.GetComponentsInChildren<TrailRenderer>(true);
		foreach(var renderer in TrailRenders)
		{
			renderer.Clear();
		}
	}
	
	public void Update()
	{
		// Once _Update returns false the bullet stays dead; the base _Update returns false, so a
		// bare fcBulletBase dies on its first update.
		if (_is_live == false)
			return;

		if (_Update() == false)
		{
			_is_live = false;
		}
	}

	protected virtual bool _Update()
	{
		return false;
	}

	public void Destroy()
	{
		if (_effect_object != null)
		{
			// Nulling the effect makes the subclass _Update return false for any call after
			// Destroy.
			_effect_object.SetDestroyLoop();
			_effect_object = null;
		}

		_Destroy();
	}

	protected virtual void _Destroy()
	{
	}

	protected Vector3 _UpdateTargetPosition()
	{
		Vector3 target_position = _target_position;
		
		if (_follow_target)
		{
			// If the target or its object is gone, a following bullet falls back to the target
			// position stored at launch.
			if (_attack_info.target == null || _attack_info.target.characterObject == null)
				return target_position;

			if (_bullet_info._target_type == fcE_Bullet_Target_Type.Center)
				target_position = _attack_info.target.objectCenter;
			else
				target_position = _attack_info.target.p_position;
			
			Vector3 Terrain_pos = Vector3.zero;
			// With _isTerrainPosition set, the target is snapped to terrain when
			// GetTerrainPosition succeeds.
			if(_bullet_info._isTerrainPosition)
			{
				if(fcSingleton<fcStageManager>.Instance.GetTerrainPosition(target_position, out Terrain_pos, fcE_SetPosType.Terrain))
					target_position = Terrain_pos;
			}
		}
		else
		{
			target_position = _target_position;
			
			// For a fixed Center target, the height comes from the effect's current y so the
			// bullet travels level.
			if(_bullet_info._target_type == fcE_Bullet_Target_Type.Center)
				target_position.y = _effect_object.gameObject.transform.position.y;
		}

		return target_position;
	}

	///////////////////////////////////////////////////
	//
	// Member
	//
	///////////////////////////////////////////////////

	protected ulong _damage_id;

	protected fcAttackInfo _attack_info;

	protected fcEffectObject _effect_object;

	protected fcBulletInfo _bullet_info;

	protected float _speed;

	protected bool _follow_target;

	protected Vector3 _start_position = Vector3.zero;

	protected Vector3 _target_position = Vector3.zero;

	protected bool _is_live = true;

	protected fcBattleAttackInfo	_battleAttackInfo;
}
