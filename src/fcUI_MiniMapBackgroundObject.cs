/*
 * Drives one clickable minimap background decoration. A serialized action type picks the
 * behaviour. A sprite-UV texture can step through per-click scroll speeds, or an Animation can
 * play. A character prefab can be loaded, possibly asynchronously, placed and posed, or an effect
 * prefab can be spawned at a child anchor. Awake finds the child anchors and prepares the target
 * for the chosen type. Action is the per-click entry point, and Update resets the sprite speed and
 * starts the character's first idle pose. ShowEffect is separate from the action type and keeps at
 * most one minimap effect on the effect anchor, replacing any previous one.
 */
using System.IO;
using UnityEngine;

public class fcUI_MiniMapBackgroundObject : MonoBehaviour 
{
	//--------------------------------------------------------------------------------------------------------
	#region [Enum Define]
	public enum ActionType
	{
		SpriteUV,
		Animation,
		Character,
		Effect,
	}
	#endregion // Enum Define

	//--------------------------------------------------------------------------------------------------------
	private const int MINIMAP_SOUND_FRAME_INDEX		= 100;				// 미니맵 찍는 소리 날 애니메이션 프레임 인덱스

	/// <summary>
	/// Chooses the branch taken in Awake, Action and Update; Effect needs no setup in Awake and has
	/// no per-frame work in Update.
	/// </summary>
	[SerializeField]
	private ActionType	_action_type;

	/// <summary>
	/// For Character the extension is stripped to build preload keys but the full name is
	/// instantiated; for Effect it is the effect name passed to the effect manager.
	/// </summary>
	[SerializeField]
	private string		_prefab_name				= string.Empty;

	[SerializeField]
	private int			_index;

	/// <summary>
	/// Indexed by _current_speed, so entry 0 is the resting speed. With {1, 2, 4}, the first click
	/// sets 2, the second sets 4, and a third leaves 4 because index 3 is out of range.
	/// </summary>
	[SerializeField]
	private float[]		_action_speed				= new float[0];		// 클릭한 횟수에 따른 스피드

	//------------------------------------
	private Animation				_animation;
	private fcTexture_SpriteUV		_sprite_uv;
	/// <summary>
	/// Clicks since the last reset. It is not clamped, so it keeps counting past the array end
	/// while the sprite keeps the last speed applied.
	/// </summary>
	private int						_current_speed;						// 현재 스피드
	/// <summary>
	/// Seconds left before the speed falls back to index 0; each counted click sets it to 3.
	/// </summary>
	private float					_reset_speed_time;					// 스피드를 리셋하기까지 시간

	private GameObject				_effect_position;					// 이펙트 생성 위치
	private fcEffectObject			_effect;

	private GameObject				_speech_position;					// 말풍선 위치

	private fcAnimationController	_character_controller;				// 캐릭터 클라이언트 관련 처리
	private Transform				_character_position;				// 캐릭터 위치

	/// <summary>
	/// Stays true until Update has started MapIdle01 once on an active animator.
	/// </summary>
	private bool					_is_init_pose			= true;		// 초기 포즈 인지


	//--------------------------------------------------------------------------------------------------------
	#region [Property]	
	public ActionType p_action_type
	{
		get { return _action_type; }
	}
	public int p_index
	{
		get { return _index; }
	}
	public Vector3 p_effect_position
	{
		// Reads the anchor found in Awake; if that lookup left the field null, this access throws.
		get{ return _effect_position.transform.position; }
	}
	public Vector3 p_speech_position
	{
		get{ return _speech_position.transform.position; }
	}
	#endregion // Property
	//--------------------------------------------------------------------------------------------------------


	//--------------------------------------------------------------------------------------------------------
	#region [MonoBehaviour Callback]
	void Awake()
	{
		_effect_position = fcUIUtil.FindChild(gameObject, "BtnEffect");
		_speech_position = fcUIUtil.FindChild(gameObject, "SpeechPosition");

		switch ( _action_type )
		{
		case ActionType.SpriteUV:
			_sprite_uv = gameObject.GetComponentInChildren<fcTexture_SpriteUV>();
			// The length check leaves the sprite's own speed untouched when the speed array is
			// empty.
			if ( _sprite_uv != null && _current_speed < _action_speed.Length )
			{
				_sprite_uv._speed = _action_speed[_current_speed];
			}
			break;

		case ActionType.Animation:
			_animation = gameObject.GetComponentInChildren<Animation>();
			break;

		case ActionType.Character:
			_character_position = gameObject.transform.Find( "CharacterPosition" );
			if ( _character_position == null )
			{
				break;
			}

			// The bare name is needed because preload keys and the base-parts and controller names
			// are built from it.
			var no_ext_name = Path.GetFileNameWithoutExtension( _prefab_name );
			// 이미 select캐릭터는 로딩이 되어있다. 아직 기다릴필요없이 지금 만들수 있음!
			if ( !fcResourceManager.IsPreload( no_ext_name + ".prefab" ) ) 
			{
				// When the character is not preloaded, its base parts and animation controller are
				// queued first if missing. The character prefab is queued last, and only its
				// completion callback creates the hero.
				var base_path = fcCombineCharacter.GetBasePartsName( no_ext_name ) + ".prefab";
				if ( !fcResourceManager.IsPreload( base_path ) ) 
				{
					fcResourceManager.AddAsyncLoadData( fcE_Preload_Type.None, base_path,  typeof( GameObject ));
				}

				// The controller name depends on the current game scene type as well as the
				// character name.
				var controller_path = fcCombineCharacter.GetAnimationControllerName( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType, no_ext_name );
				if ( !fcResourceManager.IsPreload( controller_path ) ) 
				{
					fcResourceManager.AddAsyncLoadData( fcE_Preload_Type.None, controller_path,  typeof( RuntimeAnimatorController ) );
				}

				fcResourceManager.AddAsyncLoadData( fcE_Preload_Type.None, no_ext_name + ".prefab",  typeof( GameObject ), (string name, Object obj, object param) => 
				{	
					_CreateHeroObject();
				});
				
			}
			else 
			{
					// Already preloaded, so the hero is created immediately inside Awake.
					_CreateHeroObject();
			}

			break;
		}
	}
	
	//--------------------------------------------------------------------------------------------------------
	private void _CreateHeroObject()
	{
		// Saves the prefab's local scale and rotation before reparenting and restores them
		// afterwards. Assigning transform.parent keeps world values, which would change the local
		// ones under a scaled or rotated anchor. The position is then snapped to the anchor.
		GameObject instancedHero = fcCombineCharacter.LoadCharacterPrefabAndInstantiate( _prefab_name, fcE_Preload_Type.None );
		if( instancedHero != null && _character_position != null)
		{
			Vector3 localScale = instancedHero.transform.localScale;
			Quaternion localRotation = instancedHero.transform.localRotation;

			instancedHero.transform.parent = _character_position;
			fcCharacter.CreateCharacterShadow( instancedHero, true );
			instancedHero.transform.position = _character_position.position;
			instancedHero.transform.localScale = localScale;
			instancedHero.transform.localRotation = localRotation;

			// Reuses a controller already on the prefab; only a newly added one gets Init.
			_character_controller = instancedHero.GetComponent<fcAnimationController>();
			if ( _character_controller == null )
			{
				_character_controller = instancedHero.AddComponent<fcAnimationController>();
				_character_controller.Init();
			}
		}	
	}
	#endregion // MonoBehaviour Callback 
	//--------------------------------------------------------------------------------------------------------
	public void Action()
	{
		switch ( _action_type )
		{
		case ActionType.SpriteUV:
			// With no speeds configured the click is ignored entirely and no reset timer starts.
			if ( _action_speed.Length == 0 )
			{
				break;
			}

			// Example with {1, 2, 4}: at rest the index is 0; one click makes it 1, giving speed
			// 2, and the timer restarts at 3 s.
			_current_speed++;

			if ( _sprite_uv != null && _current_speed < _action_speed.Length )
			{
				_sprite_uv._speed = _action_speed[_current_speed];
			}

			// Every click restarts the full 3 s window, so continuous clicking holds the higher
			// speed.
			_reset_speed_time = 3f;
			break;

		case ActionType.Animation:
			if ( _animation != null )
			{
				_animation.Play();
			}
			break;

		case ActionType.Character:
			if ( _character_controller != null )
			{
				// Plays MapIdle02 with MapIdle01 as the follow-up pose, then jumps straight to the
				// fixed frame index.
				_character_controller.PlayPose( "MapIdle02", true, "MapIdle01", 0.0f );
				_character_controller.SetFrameIndexWithPlay( "MapIdle02", MINIMAP_SOUND_FRAME_INDEX);
			}
			break;

		case ActionType.Effect:
			// A missing anchor skips the click, because the spawned effect is positioned on the
			// anchor and parented under it.
			if ( _effect_position == null )
			{
				break;
			}

			var effect = fcSingleton<fcEffectManager>.Instance.CreateEffect( _prefab_name, 1.0f, true );
			if ( effect != null )
			{
				effect.gameObject.transform.position = _effect_position.transform.position;
				effect.gameObject.transform.parent = _effect_position.transform;
			}
			break;
		}
	}

	//--------------------------------------------------------------------------------------------------------
	void Update()
	{
		if ( _action_type == ActionType.SpriteUV )
		{
			// The countdown only runs after at least one click. At zero it returns to index 0 and
			// stops, because _current_speed is then 0.
			if ( _current_speed > 0 )
			{
				_reset_speed_time -= Time.deltaTime;
				if ( _reset_speed_time <= 0.0f )
				{
					_current_speed = 0;
					if ( _sprite_uv != null && _current_speed < _action_speed.Length )
					{
						_sprite_uv._speed = _action_speed[_current_speed];
					}
				}
			}
		}
		else if ( _action_type == ActionType.Character )
		{
			// The controller may only appear later through the async load callback, so this waits
			// until both it and an active animator exist before the one-time initial pose.
			if ( _is_init_pose && _character_controller != null && _character_controller.p_animator != null && _character_controller.p_animator.isActiveAndEnabled )
			{
				_is_init_pose = false;
				_character_controller.PlayPose( "MapIdle01", true );
			}
		}
	}

	//--------------------------------------------------------------------------------------------------------
	public void ShowEffect( string effect_type, bool is_show )
	{
		// 이펙트 보여줌
		if ( is_show )
		{
			// Destroys any effect already shown so at most one exists at a time.
			if ( _effect != null )
			{
				fcSingleton<fcEffectManager>.Instance.DestroyEffect( _effect );
				_effect = null;
			}

			var e_type = fcE_EFFECT_TYPE.MinimapEffectA;
			// Enum.Parse throws for a name that is not a member of fcE_AppearCondition_Type. Valid
			// names other than EffectA to EffectD keep the MinimapEffectA default.
			switch ( (fcE_AppearCondition_Type)System.Enum.Parse( typeof( fcE_AppearCondition_Type ), effect_type ) )
			{
			case fcE_AppearCondition_Type.EffectA:	e_type = fcE_EFFECT_TYPE.MinimapEffectA; break;
			case fcE_AppearCondition_Type.EffectB:	e_type = fcE_EFFECT_TYPE.MinimapEffectB; break;
			case fcE_AppearCondition_Type.EffectC:	e_type = fcE_EFFECT_TYPE.MinimapEffectC; break;
			case fcE_AppearCondition_Type.EffectD:	e_type = fcE_EFFECT_TYPE.MinimapEffectD; break;
			}

			// Uses the anchor found in Awake; a null anchor makes this line throw.
			_effect = fcSingleton<fcEffectManager>.Instance.CreateEffect( e_type, _effect_position.gameObject, 1.0f );
		}
		// 이펙트 숨김
		else if ( _effect != null )
		{
			// Hiding with no current effect does nothing.
			fcSingleton<fcEffectManager>.Instance.DestroyEffect( _effect );
			_effect = null;
		}
	}
}
