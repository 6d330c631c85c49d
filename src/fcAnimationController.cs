/*
 * Wraps the object's Animator so game states can play named states, queue follow-up states, and
 * set speed and start frame per state. Play and PlayPose start a state with CrossFade or Play and
 * fill _next_animations. Update polls CheckAnimation, which plays the next queued name once a
 * non-looping state has finished. fcAnimationStateMachine calls onChangeAnimation through the
 * delegate wired in SetAnimstateMachine. That callback applies the one-shot entries stored by
 * SetSpeed and SetFrameIndexWithPlay, forwards the clip to fcFrameData and sets _changeClip, which
 * CheckAnimation waits for. Init, run from Awake, fills _animator and the clip lookup that later
 * calls rely on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcAnimationController : MonoBehaviour
{
	/// <summary>
	/// Decides how a SetSpeed entry becomes animator speed in onChangeAnimation: Immediately uses
	/// the value as the speed, while ClipToData treats the value as the wanted playing time in
	/// seconds.
	/// </summary>
	public enum fcE_Speed_Type
	{
		Immediately			= 0,
		ClipToData,
	}
	
	/// <summary>
	/// One pending speed request, kept in _speed_list under a state's full path hash and removed
	/// once applied.
	/// </summary>
	private class SpeedInfo
	{
		public fcE_Speed_Type	_speed_type;
		public float			_speed_value	= 1f;
	}
	
    /*
     * Animation Key(Ani Hash(StringID)) 기본 Animation 영어, 키 변경 불가!
     * 필수가 아닌 사항은 Animation의 Clip Name과 동일하게 맞춰주세요.
     */
    public const string BASE_ANI_IDLE 			            = "Idle";
    public const string BASE_ANI_BATTLE_IDLE 	            = "BattleIdle";
	public const string BASE_ANI_C_BATTLE_IDLE 	            = "C_BattleIdle";
	public const string BASE_ANI_DAMAGE		 	            = "Damage";
    public const string BASE_ANI_ATTACK1 		            = "Attack1";
    public const string BASE_ANI_ATTACK2 		            = "Attack2";
	public const string BASE_ANI_C_ATTACK1 		            = "C_Attack1";
    public const string BASE_ANI_SKILL1 		            = "Skill1";
    public const string BASE_ANI_SKILL2 		            = "Skill2";
    public const string BASE_ANI_SKILL3 		            = "Skill3";
    public const string BASE_ANI_SKILL1_ING 	            = "Skill1_ing";
	public const string BASE_ANI_SKILL2_ING 		        = "Skill2_ing";
	public const string BASE_ANI_SKILL3_ING 		        = "Skill3_ing";
    public const string BASE_ANI_SKILL1_E 		            = "Skill1_E";
	public const string BASE_ANI_SKILL2_E 		            = "Skill2_E";
	public const string BASE_ANI_SKILL3_E 		            = "Skill3_E";
	public const string BASE_ANI_C_SKILL1		            = "C_Skill1";
	public const string BASE_ANI_C_SKILL2		            = "C_Skill2";
    public const string BASE_ANI_STUN 			            = "Stun";
	public const string BASE_ANI_FEAR 			            = "Fear";
    public const string BASE_ANI_BIND 			            = "Bind";
    public const string BASE_ANI_MOVE 			            = "Move";
	public const string BASE_ANI_C_MOVE 		            = "C_Move";
	public const string BASE_ANI_JUMP_S		 	            = "Jump_S";
    public const string BASE_ANI_JUMP_ING 		            = "Jump_ing";
    public const string BASE_ANI_JUMP_E 		            = "Jump_E";
    public const string BASE_ANI_DASH 			            = "Dash";
    public const string BASE_ANI_UPPER_A 		            = "Upper_A";
	public const string BASE_ANI_UPPER_B 		            = "Upper_B";
	public const string BASE_ANI_UPPER_C 		            = "Upper_C";
	public const string BASE_ANI_UPPER_D 		            = "Upper_D";
	public const string BASE_ANI_UPPER_E 		            = "Upper_E";
    public const string BASE_ANI_WIN 			            = "Win";
    public const string BASE_ANI_LOSE 			            = "Lose";
    public const string BASE_ANI_DEATH 			            = "Death";
	public const string BASE_ANI_POSE 			            = "Pose1";
	public const string BASE_ANI_SPAWN 			            = "Appear";
	public const string BASE_ANI_BERSERK 		            = "Berserk";

	public const string LOBBY_MAP_IDLE_01		            = "MapIdle01";
	public const string LOBBY_MAP_IDLE_02		            = "MapIdle02";

	/// <summary>
	/// Unlike the hashes below, this one has no "Base Layer." prefix, so it matches a state's short
	/// name hash rather than its full path hash.
	/// </summary>
	public static int	HASH_ANI_IDLE		= Animator.StringToHash( "Idle" );
	/// <summary>
	/// Full path hashes, built the same way ConvertNameHash builds them, for comparison with
	/// AnimatorStateInfo.fullPathHash.
	/// </summary>
	public static int 	HashAttack1			= Animator.StringToHash ("Base Layer.Attack1");
	public static int 	HashAttack2			= Animator.StringToHash ("Base Layer.Attack2");
	public static int 	HashSkill1			= Animator.StringToHash ("Base Layer.Skill1");
	public static int 	HashSkill2			= Animator.StringToHash ("Base Layer.Skill2");
	public static int 	HashSkill3			= Animator.StringToHash ("Base Layer.Skill3");
	public static int	HashMove			= Animator.StringToHash( "Base Layer.Move" );
	public static int	HashBattleIdle		= Animator.StringToHash( "Base Layer.BattleIdle" );
	public static int	HashDash			= Animator.StringToHash( "Base Layer.Dash" );
	public static int	HashJump_S			= Animator.StringToHash( "Base Layer.Jump_S" );
	public static int	HashJump_ing		= Animator.StringToHash( "Base Layer.Jump_ing" );
	public static int	HashJump_E			= Animator.StringToHash( "Base Layer.Jump_E" );

    private string 					    _currentAnimName		= string.Empty;
	/// <summary>
	/// Counted in Init as the clip keys that contain "Att" but not "S-".
	/// </summary>
	private ushort 						_attackAniCount			= 0;
    private bool 						_isEditorLooped;
    private bool 						_isFrameEditor;
    private Animator 					_animator				= null;
	private fcAnimationStateMachine 	_animStateMachine		= null;

	/// <summary>
	/// Clip lookup keyed by GetAnimationNameFromClip; when two clips map to one key, the first one
	/// found is kept.
	/// </summary>
	private Dictionary<string, AnimationClip>			_dicAnimationClips		= new Dictionary<string,AnimationClip>();
	private fcFrameData 								_frameData				= null;
	protected AnimationClip 							_currentAnimationClip	= null;
	private fcCharacter									_character				= null;
	/// <summary>
	/// Set false whenever a new state is started, and true when onChangeAnimation reports a state
	/// change or after the delay in the four-argument PlayPose. CheckAnimation only advances the
	/// queue while it is true, so it does not act on the previous state's finished time before the
	/// switch is seen.
	/// </summary>
	private bool										_changeClip				= false;
	/// <summary>
	/// True when any controller clip name contains "jump_s" in any letter case.
	/// </summary>
	private bool										_findJumpClip			= false;
	/// <summary>
	/// Names to play, in order, each time a non-looping state ends. Play clears it and pushes the
	/// follow-up, and mix animations place their remaining parts ahead of that follow-up.
	/// </summary>
	private Queue<string>								_next_animations	= new Queue<string>();
	private fcMixAnimationData							_mix_animation_data = null;
	/// <summary>
	/// Pending one-shot speed changes keyed by full path hash; onChangeAnimation consumes an entry
	/// when that state is reported.
	/// </summary>
	private Dictionary<int, SpeedInfo>					_speed_list			= new Dictionary<int, SpeedInfo>();
	/// <summary>
	/// Pending start frame indices keyed by full path hash; onChangeAnimation consumes them and
	/// passes them to fcFrameData, and a missing entry means frame 0.
	/// </summary>
	private Dictionary<int, int>						_dicAddframeIndex	= new Dictionary<int, int>();

    public string 			p_CurrentAnimName			{ get { return _currentAnimName; } }
    public ushort 			p_attackAniCount			{ get { return _attackAniCount; } }

    public bool 			p_isEditorLooped
    {
        get { return _isEditorLooped; }
        set { _isEditorLooped = value; }
    }

    public bool 			p_isFrameEditor
    {
        get { return _isFrameEditor; }
        set { _isFrameEditor = value; }
    }

    public Animator 		p_animator					{ get { return _animator; } }
	public fcFrameData		p_frameData					{ get { return _frameData; } }
	public AnimationClip	p_currentAnimationClip		{ get { return _currentAnimationClip; } }
	public fcCharacter		character
	{
		get { return _character; }
		set { _character = value; }
	} // character;
	public bool				findJumpClip				{ get { return _findJumpClip; } }
	public fcMixAnimationData p_mix_animation_data		{ get { return _mix_animation_data; } }


	/// <summary>
	/// Runs only once, because later calls return early when _animator is already set. Besides
	/// filling the clip lookup and the attack count, it seeds the queue with BattleIdle, so the
	/// first finished non-looping state falls back to battle idle.
	/// </summary>
	public void Init()
	{
		if(_animator != null)
			return;

		_animator = gameObject.GetComponent<Animator>();
		string jump_animName = BASE_ANI_JUMP_S.ToLower();
		foreach( AnimationClip clip in _animator.runtimeAnimatorController.animationClips )
		{
			string clip_name = GetAnimationNameFromClip( clip );
			if( clip.name.ToLower().Contains( jump_animName ) == true )
			{
				_findJumpClip = true;
			}
			if( _dicAnimationClips.ContainsKey( clip_name ) == false )
			{
				_dicAnimationClips.Add( clip_name, clip );
			}
			if( clip_name.Contains("Att") && clip_name.Contains("S-")== false)
			{
				_attackAniCount++;
			}
		}
		// May be null when the animator is not active yet; Start tries again.
		_currentAnimationClip = GetCurrentAnimatorClip();
		_next_animations.Clear();
		_next_animations.Enqueue( BASE_ANI_BATTLE_IDLE );
		
		if( _mix_animation_data == null )
		{
			_mix_animation_data = gameObject.GetComponent<fcMixAnimationData>();
		}
	} // Init();

	void Awake()
	{
		Init();
	}
	
    void Start()
    {
        // fcFrameData is fetched once; until then, onChangeAnimation skips frame data and leaves
        // _currentAnimationClip unchanged.
        if (_frameData == null)
        {
            _frameData = gameObject.GetComponent<fcFrameData>();
			if( _currentAnimationClip == null )
			{
				_currentAnimationClip = GetCurrentAnimatorClip();
			}
        }
    }

    void Update()
    {
        CheckAnimation();
    }

	/// <summary>
	/// Holds a pose. The queue is emptied, _changeClip is cleared and any pending
	/// _SetEnableChangeClip is cancelled, so CheckAnimation does not move on until something is
	/// queued again. Replaying the current name is skipped unless immediately is true; in that case
	/// the state is crossfaded over 0.05 seconds from its start on layer 0.
	/// </summary>
	public void PlayPose( string name, bool immediately = false )
	{
		if( name == _currentAnimName && immediately == false )
		{
			return;
		}
		if( name == string.Empty )
		{
			return;
		}
		if( _animator.isActiveAndEnabled == false )
		{
			return;
		}

        if (immediately == true)
        {
            _animator.CrossFade(name, 0.05f, 0, 0);
        }
        else
        {
            _animator.Play(name);
        }
		_currentAnimName = name;

		_next_animations.Clear();
		_changeClip = false;
		CancelInvoke("_SetEnableChangeClip");
	} // PlayPose();

	/// <summary>
	/// Unlike the overload above, this one never replays the current name and checks _animator for
	/// null instead of its enabled state. It queues nextAnimationName as the only follow-up and
	/// uses fade_time for the crossfade.
	/// </summary>
	public void PlayPose( string name, bool immediately, string nextAnimationName, float fade_time = 0.05f )
	{
		if( name == _currentAnimName ||
			name == string.Empty ||
			_animator == null )
		{
			return;
		}

		if( immediately == true )
		{
			_animator.CrossFade( name, fade_time );
		}
		else
		{
			_animator.Play( name );
		}
		_currentAnimName = name;

		_next_animations.Clear();
		_next_animations.Enqueue( nextAnimationName );
		_changeClip = false;

		// _changeClip is forced true after 0.06 seconds, just past the default 0.05 second fade,
		// so the queue can advance whether or not a state exit has been reported by then.
		Invoke("_SetEnableChangeClip", 0.06f );
	} // PlayPose();

	private void		_SetEnableChangeClip()
	{
		_changeClip = true;
	}

	// Animation 실행
	public void Play(string name, string nextAnimationName = BASE_ANI_BATTLE_IDLE )
    {
		// Clearing first drops follow-ups left from earlier calls. Enqueuing after _Play places
		// nextAnimationName behind any mix-animation parts that _Play queued.
		_next_animations.Clear();
		_Play( name );
		_next_animations.Enqueue( nextAnimationName );
	} // Play();

	/// <summary>
	/// Starts a state without queuing a follow-up of its own; CheckAnimation also calls it with the
	/// dequeued name.
	/// </summary>
	private void	_Play( string name )
    {
		if( name == string.Empty || _animator == null )
        {
            return;
        }

		// A dead character may only switch to the Upper_A to Upper_E states or to Death; any other
		// name is ignored.
		if( _character != null &&
			_character.isLive == false )
		{
			switch( name )
			{
				case BASE_ANI_UPPER_A:
				case BASE_ANI_UPPER_B:
				case BASE_ANI_UPPER_C:
				case BASE_ANI_UPPER_D:
				case BASE_ANI_UPPER_E:
				case BASE_ANI_DEATH:
					break;

				default:
					return;
			}
		}

		// A mix animation splits one name into a sequence: the first entry plays now and the rest
		// are queued. For example, if "Skill1" maps to [A, B], A starts and Play then leaves the
		// queue as [B, next].
		if( _mix_animation_data != null )
		{
			List<fcMixAnimationValue> mix_animations = _mix_animation_data.FindMixAnimation( name );
			if( mix_animations.Count > 0 )
			{
				for( int i = 0; i < mix_animations.Count; ++i )
				{
					if( i == 0 )
					{
						name = mix_animations[i].p_Name;
					}
					else
					{
						_next_animations.Enqueue( mix_animations[i].p_Name );
					}
				} // end for()
			}
		}
		
		// While the animator is paused at speed 0, the state is switched directly with Play
		// instead of being crossfaded.
		if( _animator.speed == 0f )
		{
			_animator.Play(name);
		}
		else
		{
			// The crossfade starts the target state from its beginning on layer 0.
			_animator.CrossFade( name, GetTransitionDuration(), 0, 0 );
		}
		_currentAnimName = name;
		_changeClip = false;
	} // _Play();
	
	private float				GetTransitionDuration()
	{
		// The transition is 0.05 seconds normally and 0 while a battle scene is in its Fighting
		// state, so states switch there without blending.
		float transitionDuration = 0.05f;
		if( fcSingleton<fcGameManager>.Instance != null &&
			fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene &&
			fcSingleton<fcBattleManager>.Instance != null &&
			fcSingleton<fcBattleManager>.Instance.p_current_state != null &&
			fcSingleton<fcBattleManager>.Instance.p_current_state.p_state == fcE_Battle_State.Fighting )
		{
			transitionDuration = 0f;
		}
		return transitionDuration;
	} // GetTransitionDuration();

	private string				_GetNextAnimation()
	{
		// Fallback order: the queued name, then the character's battle idle, then the BattleIdle
		// constant when there is no character.
		string result = BASE_ANI_BATTLE_IDLE;
		if( _next_animations.Count > 0 )
		{
			result = _next_animations.Dequeue();
		}
		else if( _character != null )
		{
			result = _character.GetBattleIdleAnimation();
		}
		return result;
	} // GetNextAnimation();
	
	public void	AddNextAnimation( string add_next_animation )
	{
		// Appends after whatever is already queued, without the clearing that Play does.
		_next_animations.Enqueue( add_next_animation );
	} // AddNextAnimation();

    public void PlayInEditorWindow(string name)
    {
        if (_currentAnimName != name)
        {
            _currentAnimName = name;
        }

        PlayNormalizedTime(0);
    }

    /// <summary>
    /// Plays the current name on layer 0 from aniTime, given as a fraction of the state's length;
    /// for example, 0.5 starts halfway.
    /// </summary>
    public void PlayNormalizedTime( float aniTime )
    {
        _animator.Play( _currentAnimName, 0, aniTime );
    }

	public void PlayArrivalActive()
	{
		// Builds the arrival name from the skill in use, so "Skill1" becomes "Skill1_E". It plays
		// that with BattleIdle next, then lets the character's current state, if it is a skill
		// state, set the special-skill start frame.
		fcDataInfoSkill skillData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( character.useSkillKey, fcE_DATAINFO_TYPE.Skill );
		string arrivalAni = skillData._animation_name + "_E";
		Play( arrivalAni, BASE_ANI_BATTLE_IDLE );
		
		fcCharacterState state = character.GetState( character.p_state );
		if( state != null )
		{
			fcCharacterStateSkillBase skillState = state as fcCharacterStateSkillBase;
			if( skillState != null )
			{
				skillState._CheckSpecialSkill_FrameIndex( skillData, arrivalAni );
			}
		}
	}

    public AnimatorStateInfo GetCurrentAnimatorStateInfo()
    {
        return _animator.GetCurrentAnimatorStateInfo(0);
    }

	public AnimationClip GetCurrentAnimatorClip()
	{
		// Returns the first clip on layer 0, or null when the animator is inactive or reports no
		// clip.
		AnimatorClipInfo[] animClips = _animator.isActiveAndEnabled ? _animator.GetCurrentAnimatorClipInfo(0) : new AnimatorClipInfo[0] ;
		if( animClips.Length > 0 )
		{
			return animClips[0].clip;
		}
		return null;
	}

	private string		GetAnimationNameFromClip( AnimationClip anim )
	{
		// Drops everything up to and including the first underscore, so "Hero_Attack1" gives
		// "Attack1". A name with no underscore makes IndexOf return -1, so Substring(0) returns
		// the name whole.
		string anim_name = anim.name;
		int index = anim_name.IndexOf( "_" );
		return anim_name.Substring( index + 1 );
	}

	private void onChangeAnimation( AnimationClip animClip, int ani_name_hash )
	{
		// Every call resets the speed to 1 unless a pending entry for the hash says otherwise, so
		// Pause lasts only until the next reported state change.
		float changed_speed = 1f;
		SpeedInfo info = null;
		if( _speed_list.TryGetValue( ani_name_hash, out info ) == true )
		{
			switch( info._speed_type )
			{
				case fcE_Speed_Type.Immediately:
					changed_speed = info._speed_value;
					break;

				case fcE_Speed_Type.ClipToData:
					if( animClip == null ||
						animClip.wrapMode == WrapMode.Loop )
						break;
					// ClipToData makes the clip last _speed_value seconds: a 2 second clip with
					// value 0.5 gets speed 4. Looping or missing clips keep speed 1.
					changed_speed = animClip.length / info._speed_value;
					break;
			}
			// The entry is removed even when ClipToData fell back to speed 1, so each SetSpeed
			// applies to one state change only.
			_speed_list.Remove( ani_name_hash );
		}
		
		_animator.speed = changed_speed;
		
		// Without fcFrameData, the clip is not recorded and a pending frame index stays stored for
		// a later change.
		if( null != _frameData )
        {
			_currentAnimationClip = animClip;
			int frameIndex;
			if( _dicAddframeIndex.TryGetValue( ani_name_hash, out frameIndex ) == true )
			{
				_dicAddframeIndex.Remove( ani_name_hash );
			}
			else
			{
				frameIndex = 0;
			}
            _frameData.SetChangeAnimation( animClip, frameIndex );
        }

		_changeClip = true;

		// Sounds listed for the previous animation are dropped on every change.
		if( _character != null )
		{
			if( 0 < _character.playSounds.Count )
			{
				_character.playSounds.Clear();
			}
		}
		
	} // onChangeAnimation();

    private void CheckAnimation()
    {
        AnimatorStateInfo animState = GetCurrentAnimatorStateInfo();

		// The queue advances only when layer 0 is not blending, the change was reported, the state
		// does not loop and has played through at least once, the name is set and is not Death,
		// and something is queued. Because of that last test, the fallbacks in _GetNextAnimation
		// are never used here.
		if( _animator.IsInTransition(0) == false &&
			_changeClip == true &&
			animState.loop == false &&
			animState.normalizedTime >= 1f &&
			_currentAnimName != string.Empty && _currentAnimName != BASE_ANI_DEATH &&
			_next_animations.Count > 0)
        {
			_Play( _GetNextAnimation() );
        }
    }

    public void SetAnimstateMachine()
    {
        // Requires an fcAnimationStateMachine behaviour on the controller. The delegate is
        // assigned rather than added, so repeated calls from OnEnable leave a single callback.
        _animStateMachine = _animator.GetBehaviour<fcAnimationStateMachine>();
        _animStateMachine.delegateChangeAnmation = new fcAnimationStateMachine.onChangeAnimation(onChangeAnimation);
    }

	public AnimationClip 	GetAnimationClip(string clipName)
	{
		AnimationClip clip = null;
		_dicAnimationClips.TryGetValue( clipName, out clip );
		return clip;
	}

    void OnEnable()
    {
		
        SetAnimstateMachine();

        // Each _GetNextAnimation argument is evaluated before Play clears the queue. The first
        // takes the old queue's head or the idle fallback; the second takes back the name the
        // first Play just queued, when no mix parts came before it.
        string lastAnimName = _currentAnimName;

        if (lastAnimName != string.Empty)
        {
            _currentAnimName = string.Empty;
            Play(BASE_ANI_IDLE, _GetNextAnimation() );
            Play(lastAnimName, _GetNextAnimation() );
            return;
        }
    }
	
	public static int		ConvertNameHash( string state_name )
	{
		// Same format as the Hash constants: "Attack1" is hashed as "Base Layer.Attack1".
		return Animator.StringToHash( "Base Layer." + state_name );
	}
	
	public void 	Pause()
	{
		// Lasts until onChangeAnimation next resets the speed.
		_animator.speed = 0;
	}
	public void 	SetSpeed( fcE_Speed_Type speed_type, string state_name, float value )
	{
		int name_hash = ConvertNameHash( state_name );
		SetSpeed( speed_type, name_hash, value );
	}
	public void 	SetSpeed( fcE_Speed_Type speed_type, int state_name_hash, float value )
	{
		// A later call for the same hash replaces the pending entry; nothing changes until
		// onChangeAnimation reports that state.
		SpeedInfo info = new SpeedInfo();
		info._speed_type = speed_type;
		info._speed_value = value;
		if( _speed_list.ContainsKey( state_name_hash ) == true )
		{
			_speed_list.Remove( state_name_hash );
		}
		_speed_list.Add( state_name_hash, info );
	}
	public void 	SetFrameIndexWithPlay( string state_name, int index )
	{
		// Stores a start frame for the next time this state is reported, replacing any pending
		// index for it.
		int name_hash = ConvertNameHash( state_name );
		if( _dicAddframeIndex.ContainsKey( name_hash ) == true )
		{
			_dicAddframeIndex.Remove( name_hash );
		}
		_dicAddframeIndex.Add( name_hash, index );
	}
}
