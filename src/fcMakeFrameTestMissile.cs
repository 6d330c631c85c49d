/*
 * Spawns test projectiles and hit effects that fly from an attacker toward a test target, and
 * animates them every frame. Init builds the target character under the scene object "TestTarget"
 * and, in test scenes, matches it to hero or monster data by prefab name. TestAttackAction picks a
 * spawn point and a prefab from the bullet info, then registers the effects through _AddList into
 * _effect_list. Update moves each missile in a straight line or each parabola along a quadratic
 * Bézier arc, marks arrivals through _AddDeleteInfo into _damage_list, spawns hit effects for them
 * and removes expired entries. Init must run before any attack, because _AddList reads _target.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcMakeFrameTestMissile : MonoBehaviour
{
	/// <summary>
	/// Decides how TestAttackAction sets the spawn rotation and how Update moves the spawned
	/// effect.
	/// </summary>
	public fcE_TestEffectAttack_Type	_attack_type;
	public float						_test_effect_scale = 1.0f;

	/// <summary>
	/// Bone used when the bullet info gives no _attach_bone; when this is also empty, the
	/// collider-based spawn point is kept.
	/// </summary>
	public string						_bone_name = string.Empty;
	public GameObject					_test_effect;
	public float						_life		= 2.0f;
	public float						_speed		= 10.0f;
	public fcE_TestEffectDirection_Type _Direction;

	public GameObject					_damage_effect;
	public float						_damage_life = 2.0f;

	/// <summary>
	/// When true, projectiles face away from this object, and the hit effect is spawned at the
	/// attacker at once instead of when the projectile arrives.
	/// </summary>
	public bool							_reverse	= false;

	/// <summary>
	/// _effect_list holds the live effects, and _damage_list collects the arrivals of a single
	/// Update, which clears it before returning.
	/// </summary>
	List<fcInnerTestEffectInfo>			_effect_list = new List<fcInnerTestEffectInfo>();
	List<fcInnerTestEffectInfo>			_damage_list = new List<fcInnerTestEffectInfo>();

	/// <summary>
	/// Elevation angle in degrees that sets the height of the parabola's control point.
	/// </summary>
	public float						_angle = 45.0f;

	GameObject							_target = null;
	fcCharacter							_targetCharacter = null;
	/// <summary>
	/// The assigned object must carry an fcAnimationController, whose character becomes the hit
	/// target for placing damage effects in Update.
	/// </summary>
	public GameObject target
	{
		set
		{
			_target = value;
			_targetCharacter = _target.GetComponent<fcAnimationController>().character;
		}
	}

	public GameObject character
	{
		get
		{
			return _character;
		}
	}

	GameObject _character = null;
	GameObject _attack_character = null;

	CapsuleCollider _target_cap_coll = null;
	fcAnimationController _animController = null;

	/// <summary>
	/// Builds the target character and hides the "Sphere" object; this also sets _target, which
	/// every later _AddList call reads.
	/// </summary>
	public void Init()
	{
		_character = fcCombineCharacter.LoadCharacterPrefabAndInstantiate( "p001_Leo_Base", fcE_Preload_Type.None );

		fcCombineCharacter.AttachAnimatorController( _character, fcE_GAME_SCENE_TYPE.BattleScene );

		_target = GameObject.Find( "TestTarget" );

		// The new character takes the TestTarget's pose and becomes its child, and then replaces
		// it as _target, so target positions follow the character.
		_character.transform.position = _target.transform.position;
		_character.transform.rotation = _target.transform.rotation;
		_character.transform.parent = _target.transform;
		_target = _character;

		_target_cap_coll = _target.GetComponent<Collider>() as CapsuleCollider;

		_animController = _character.AddComponent< fcAnimationController >();

		// An fcCharacter with data is attached only in test scenes; elsewhere _animController
		// keeps whatever character it already has.
		if( fcFrameEdit.GetTestScene() )
		{
			fcCharacter character = new fcCharacter();

			fcDataInfoHero hero_data = null;

			foreach( fcDataInfoBase data in fcSingleton<fcDataManager>.Instance._data_list[ 2 ].Values )
			{
				hero_data = fcSingleton<fcDataManager>.Instance.GetDataInfo< fcDataInfoHero >( data._key, fcE_DATAINFO_TYPE.Hero );

				// The match is a case-insensitive substring test of the prefab path against the
				// instantiated object's name, and the first match wins.
				if( hero_data._hero_prefab.ToLower().Contains( _character.name.ToLower() ) == true )
				{
					BattleRoomHeroInfo info		= new BattleRoomHeroInfo();

					info.hero_key	= data._key;
					info.is_monster	= 0;
					info.team_id	= 1;

					character.characterInfo.Set( info );
					character.characterObject = _character;
					character.capsuleCollider = _target_cap_coll;

					break;
				}
			}

			// Monster data is searched only when p_Data_character is still null after the hero
			// loop.
			if( character.characterInfo.p_Data_character == null)
			{
				fcDataInfoMonster monster_data = null;

				foreach( fcDataInfoBase data in fcSingleton<fcDataManager>.Instance._data_list[ 3 ].Values )
				{
					monster_data = fcSingleton<fcDataManager>.Instance.GetDataInfo< fcDataInfoMonster >( data._key, fcE_DATAINFO_TYPE.Monster );

					if( monster_data._hero_prefab.ToLower().Contains( _character.name.ToLower() ) == true )
					{
						BattleRoomHeroInfo info		= new BattleRoomHeroInfo();

						info.hero_key	= data._key;
						info.is_monster	= 1;
						info.team_id	= 0;

						character.characterInfo.Set( info );
						character.characterObject = _character;
						character.capsuleCollider = _target_cap_coll;

						break;
					}
				}
			}

			// shadow texture renderer
			if( null != _character )
			{
				fcShadowTextureRenderer spr = _character.GetComponentInChildren< fcShadowTextureRenderer >();
				if( null != spr )
				{
					spr.Initialize();
				}
			}

			_animController.character = character;
		}

		GameObject obj = GameObject.Find( "Sphere" );
		obj.SetActive( false );
	}

	/// <summary>
	/// Clears both fallback prefabs, so later attacks spawn only what the bullet info names.
	/// </summary>
	public void Reset()
	{
		_test_effect = null;
		_damage_effect = null;
	}

	/// <summary>
	/// Each entry is checked in turn; arrivals are collected, hit effects are spawned for them, and
	/// the expired entries are then removed.
	/// </summary>
	void Update()
	{
		int													damage_count = 0;
		// Removal is deferred because removing from _effect_list inside the foreach would break
		// its enumerator.
		List< fcInnerTestEffectInfo >						delete_list	= new List< fcInnerTestEffectInfo >();

		foreach( fcInnerTestEffectInfo info in _effect_list )
		{
			if( info._test_effect == null )
			{
				delete_list.Add( info );
				continue;
			}

			// An entry that _AddDeleteInfo set to life 0 goes negative at the end of the same
			// pass, so it is removed here on the next frame.
			if( info._life < 0.0f )
			{
				delete_list.Add( info );
				continue;
			}

			if( info._attack_type == fcE_TestEffectAttack_Type.Missile )
			{
				Vector3	dir		= info._dir;
				Vector3 target	= info._target_pos - info._test_effect.transform.position;

				// Terrain bullets move only in the horizontal plane and are snapped onto the
				// terrain after each step.
				if( info._bullet_info != null && info._bullet_info._isTerrainPosition == true )
				{
					dir.y		= 0.0f;
					target.y	= 0.0f;
				}

				float	dist	= target.magnitude;

				// Follow re-aims at the target every frame; any other direction type keeps the
				// initial _dir.
				if( _Direction == fcE_TestEffectDirection_Type.Follow )
				{
					dir	= target.normalized;
				}

				info._test_effect.transform.position += ( dir * Time.deltaTime * info._speed );

				if( info._bullet_info != null && info._bullet_info._isTerrainPosition == true )
				{
					Vector3 pos;
					if( fcSingleton<fcStageManager>.Instance.GetTerrainPosition( info._test_effect.transform.position, out pos, fcE_SetPosType.Terrain ) == true )
					{
						info._test_effect.transform.position = pos;
					}
				}

				if( dir != Vector3.zero )
				{
					Quaternion rot = Quaternion.LookRotation( dir );
					info._test_effect.transform.rotation = rot;
				}

				// The projectile has arrived when it is within 0.1 units or has passed the target.
				// Example: start z=0, target z=5, _dir (0,0,1); at z=5.2 the target vector is
				// (0,0,-0.2), the dot product is -1, and the hit fires.
				if( dist < 0.1f || Vector3.Dot( info._dir, target.normalized ) < 0.0f )
				{
					if( info._bullet_info._shake_camera != null )
					{
						info._bullet_info._shake_camera.Execute( null, 0, true );
					}

					// _create_damage_effect makes sure each projectile spawns only one hit effect.
					if( _damage_effect != null && info._create_damage_effect == false )
					{
						++damage_count;

						_AddDeleteInfo( info );
					}
				}
			}
			else if( info._attack_type == fcE_TestEffectAttack_Type.Parabola )
			{
				// The control point lies halfway along the horizontal path, raised by tan(_angle).
				// Example: start (0,0,0), target (10,0,0), angle 45: length 10, height 5, cp1
				// (5,5,0); at unit 0.5 the weights are 0.25, 0.5 and 0.25, so pos is (5,2.5,0).
				Vector3 dir = info._target_pos - info._start_pos;
				dir.y = 0.0f;

				float length = dir.magnitude;

				float height = dir.magnitude * 0.5f;

				float tan = Mathf.Tan( _angle * Mathf.Deg2Rad );

				float height2 = height * tan;

				dir = dir.normalized * height;

				Vector3 cp1 = dir + ( Vector3.up * height2 );
				cp1 += info._start_pos;

				Vector3 cur_s = info._test_effect.transform.position - info._start_pos;
				cur_s.y = 0.0f;

				// Progress is the horizontal distance already covered plus this frame's step at
				// the component's _speed, as a fraction of the full length, and it is clamped to 1
				// so the arc ends exactly on the target.
				float unit = ( cur_s.magnitude + ( Time.deltaTime * _speed ) ) / length;
				if( unit > 1.0f )
				{
					unit = 1.0f;
				}

				float t = ( 1.0f - unit ) * ( 1.0f - unit );
				float c = 2.0f * unit * ( 1.0f - unit );
				float s = ( unit * unit );

				Vector3 pos = ( info._start_pos * t ) + ( cp1 * c ) + ( info._target_pos * s );

				// The heading is taken before the move, so the effect faces along the curve.
				Vector3 rot_dir = pos - info._test_effect.transform.position;
				rot_dir.Normalize();

				if( rot_dir != Vector3.zero )
				{
					Quaternion rot = Quaternion.LookRotation( rot_dir );
					info._test_effect.transform.rotation = rot;
				}

				info._test_effect.transform.position = pos;

				if( unit >= 1.0f )
				{
					if( info._bullet_info._shake_camera != null )
					{
						info._bullet_info._shake_camera.Execute( null, 0, true );
					}

					if( _damage_effect != null && info._create_damage_effect == false )
					{
						++damage_count;

						_AddDeleteInfo( info );
					}
				}
			}

			info._life -= Time.deltaTime;
		}

		// In reverse mode the hit effects were already spawned in TestAttackAction.
		if( _reverse == false )
		{
			// damage_count equals the number of entries added to _damage_list this frame, because
			// each increment is paired with an _AddDeleteInfo call.
			for( int i = 0; i < damage_count; ++i )
			{
				Vector3 pos = Vector3.zero;

				// This is the projectile's horizontal heading; the Forward cases pull the hit
				// point back toward the projectile by one collider radius.
				Vector3 dir = _damage_list[i]._test_effect.transform.rotation * Vector3.forward;
				dir.y = 0.0f;
				dir.Normalize();

				switch( _damage_list[i]._bullet_info._hit_target_type )
				{
					case fcE_Bullet_Target_Type.Bottom:			pos = _targetCharacter.p_transform.position;																break;
					case fcE_Bullet_Target_Type.Center:			pos = _targetCharacter.objectCenter;																		break;
					case fcE_Bullet_Target_Type.Forward_Bottom:	pos = _targetCharacter.p_transform.position - ( dir * _target_cap_coll.radius );							break;
					case fcE_Bullet_Target_Type.Forward_Center:	pos = _targetCharacter.objectCenter - ( dir * _targetCharacter.capsuleCollider.radius );					break;
				}

				_AddList( fcE_TestEffectAttack_Type.ShortAttack, _damage_effect, 1, _damage_life, pos, Quaternion.FromToRotation( Vector3.forward, -character.gameObject.transform.forward ), _damage_list[i]._bullet_info._mesh_sharing );
			}
		}

		foreach( fcInnerTestEffectInfo info in delete_list )
		{
			_effect_list.Remove( info );
		}

		delete_list.Clear();

		_damage_list.Clear();
	}

	/// <summary>
	/// Returns early when parent is null, when no prefab resolves or when parent has no capsule
	/// collider. A named hit effect replaces _damage_effect, and that prefab stays for later calls.
	/// </summary>
	public void TestAttackAction( GameObject parent, fcBulletInfo bullet_info )
	{
		if( parent == null )
		{
			return;
		}

		_attack_character = parent;

		GameObject prefab = null;

		if( 0 < bullet_info._effect_name.Length )
		{
			prefab = fcResourceManager.LoadPrefab( bullet_info._effect_name, fcE_Preload_Type.None );
		}
		else
		{
			prefab = _test_effect;
		}

		if( 0 < bullet_info._hit_effect_name.Length )
		{
			_damage_effect = fcResourceManager.LoadPrefab( bullet_info._hit_effect_name, fcE_Preload_Type.None );
		}

		if( prefab == null )
		{
			return;
		}

		CapsuleCollider cap_coll = parent.GetComponent<Collider>() as CapsuleCollider;

		if( cap_coll == null  )
		{
			return;
		}

		fcAnimationController ctrl = parent.GetComponent< fcAnimationController >();

		Vector3	forward = parent.transform.forward * parent.transform.localScale.x;
		if( ctrl.character.characterInfo.p_Data_character != null )
		{
			forward *= ctrl.character.characterInfo.p_Data_character._scale_capsule;
		}

		// Default spawn point: the collider's center pushed forward by the parent's x scale.
		Vector3	pos = ( cap_coll.bounds.center + ( parent.transform.forward * parent.transform.localScale.x ) );
		Transform bone_tf = null;

		string bone = string.Empty;
		if( 0 < bullet_info._attach_bone.Length )
		{
			bone = bullet_info._attach_bone;
		}
		else
		{
			bone = _bone_name;
		}

		if( bone.Length > 0 )
		{
			GameObject obj = fcUtil.GameObject.FindChild( parent, bone );
			if( obj != null )
			{
				pos = obj.transform.position;
				bone_tf = obj.transform;
			}
		}

		// With a bone, _local_position is rotated by the bone and added to it. Without one, a
		// nonzero _local_position is taken relative to the parent's pose and replaces the default
		// point.
		if( bone_tf != null )
		{
			Vector3 offset = ( bone_tf.rotation * bullet_info._local_position );
			pos += offset;
		}
		else
		if( bullet_info._local_position != Vector3.zero )
		{
			pos = parent.transform.position + ( parent.transform.rotation * bullet_info._local_position );
		}

		Quaternion rot = Quaternion.identity;
		switch( _attack_type )
		{
			case fcE_TestEffectAttack_Type.ShortAttack :
				if( _damage_effect != null )
				{
					// The hit effect appears at once, three collider radii in front of the parent,
					// with the collider's local center added as a world offset.
					Vector3 hit_effect_pos = ( parent.transform.position + ( parent.transform.forward * cap_coll.radius * 3.0f ) + cap_coll.center );
					_AddList( fcE_TestEffectAttack_Type.ShortAttack, _damage_effect, 1, _damage_life, hit_effect_pos, Quaternion.identity, bullet_info._mesh_sharing );
				}
				break;

			case fcE_TestEffectAttack_Type.Missile :
			case fcE_TestEffectAttack_Type.Parabola :
				// Aims at this component's object, not at _target.
				Vector3 dir = ( this.gameObject.transform.position - pos ).normalized;

				if( _reverse == true )
				{
					dir = -dir;
				}

				rot = Quaternion.LookRotation( dir );
				break;
		}

		// Life and speed come from the component's fields, not from the bullet info.
		_AddList( _attack_type, prefab, _test_effect_scale, bone, _life, _speed, pos, rot, bullet_info._mesh_sharing, bullet_info );

		if( _reverse == true )
		{
			Vector3 pos2 = Vector3.zero;

			Vector3 hit_dir = parent.transform.rotation * Vector3.forward;
			hit_dir.y = 0.0f;
			hit_dir.Normalize();

			switch( bullet_info._hit_target_type )
			{
				case fcE_Bullet_Target_Type.Bottom:			pos2 = parent.transform.position;											break;
				case fcE_Bullet_Target_Type.Center:			pos2 = cap_coll.bounds.center;												break;
				case fcE_Bullet_Target_Type.Forward_Bottom:	pos2 = parent.transform.position - ( hit_dir * cap_coll.radius );			break;
				case fcE_Bullet_Target_Type.Forward_Center:	pos2 = cap_coll.bounds.center - ( hit_dir * cap_coll.radius );				break;
			}

			_AddList( fcE_TestEffectAttack_Type.ShortAttack, _damage_effect, 1, _damage_life, pos2, Quaternion.FromToRotation( Vector3.forward, -parent.transform.forward ), bullet_info._mesh_sharing );
		}
	}

	/// <summary>
	/// Overload for hit effects: no bone, speed 2 and no bullet info.
	/// </summary>
	void _AddList( fcE_TestEffectAttack_Type attack, GameObject obj_effect, float effect_scale, float life, Vector3 pos, Quaternion rot, bool use_mesh_sharing )
	{
		_AddList( attack, obj_effect, effect_scale, string.Empty, life, 2, pos, rot, use_mesh_sharing );
	}

	/// <summary>
	/// Does nothing when obj_effect is null. The target is _target's position, or its capsule
	/// center for Center bullets; terrain bullets get their start snapped to the ground. _dir is
	/// measured from the unsnapped spawn position.
	/// </summary>
	void _AddList( fcE_TestEffectAttack_Type attack, GameObject obj_effect, float effect_scale, string bone_name, float life, float speed, Vector3 pos, Quaternion rot, bool use_mesh_sharing, fcBulletInfo bullet_info = null )
	{
		if( obj_effect == null )
		{
			return;
		}

		fcInnerTestEffectInfo info	= new fcInnerTestEffectInfo();

		info._attack_type			= attack;
		info._bone_name				= bone_name;
		info._life					= life;
		info._speed					= speed;
		info._start_pos				= pos;
		info._target_pos			= _target.transform.position;
		info._bullet_info			= bullet_info;

		if( bullet_info != null )
		{
			Vector3 vec = Vector3.zero;

			if( bullet_info._target_type == fcE_Bullet_Target_Type.Center )
			{
				CapsuleCollider cap_coll = _target.GetComponent<Collider>() as CapsuleCollider;
				if( cap_coll != null )
				{
					info._target_pos = cap_coll.bounds.center;
				}
			}

			if( bullet_info._isTerrainPosition == true )
			{
				if( fcSingleton<fcStageManager>.Instance.GetTerrainPosition( info._start_pos, out vec, fcE_SetPosType.Terrain ) == true )
				{
					info._start_pos = vec;
				}
			}
		}

		info._dir					= ( info._target_pos - pos ).normalized;

		fcEffectObject effect = fcSingleton<fcEffectManager>.Instance.CreateEffect( obj_effect, pos, rot, effect_scale );
		// The effect is set to destroy itself after the entry's life, so it disappears even if the
		// entry outlives it.
		effect.SetDestroyLoop( info._life );

		info._test_effect			= effect;

		if( use_mesh_sharing == true )
		{
			// Mesh sharing is bound to the last attacker passed to TestAttackAction.
			fcMeshSharing[] mesh_sharing = effect.gameObject.GetComponentsInChildren< fcMeshSharing >();

			for( int i = 0; i < mesh_sharing.Length; ++i )
			{
				mesh_sharing[i].SetMeshSharing( _attack_character );
			}
		}

		_effect_list.Add( info );
	}

	/// <summary>
	/// Marks the projectile as hit, zeroes its life so Update drops it, queues it for a hit effect
	/// and ends its visual at once.
	/// </summary>
	void _AddDeleteInfo( fcInnerTestEffectInfo eff_info )
	{
		eff_info._create_damage_effect	= true;
		eff_info._life					= 0.0f;

		_damage_list.Add( eff_info );

		eff_info._test_effect.SetDestroyLoop( 0.0f );
	}

	/// <summary>
	/// Per-effect state. The default _bullet_info is replaced in _AddList by the argument, which is
	/// null for hit effects.
	/// </summary>
	public class fcInnerTestEffectInfo
	{
		public fcE_TestEffectAttack_Type		_attack_type;

		public string							_bone_name			= string.Empty;
		public fcEffectObject					_test_effect;
		public float							_life				= 2.0f;
		public float							_speed				= 2.0f;
		public Vector3							_dir				= new Vector3( 0.0f, 0.0f, 1.0f );

		public Vector3							_start_pos			= Vector3.zero;
		public Vector3							_target_pos			= Vector3.zero;

		public bool								_create_damage_effect;
		public fcBulletInfo						_bullet_info		= new fcBulletInfo();
	}
}
