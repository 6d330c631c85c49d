/*
 * Holds one battle unit's state and drives its scene object: position and facing, path following,
 * knockback arcs, animation choice, skill cooldowns, and the visuals attached to it. Incoming data
 * arrives through SetPosition, SetRotation, SetMovePath, SetState and SetSkillInfo. That data
 * lands in the server-side fields _serverPosition, _serverRotation and _pathPositions, and
 * SetPosition then writes it to the transform after a terrain height lookup. Update runs once per
 * frame. It advances the current fcCharacterState, which calls back into MoveToTarget,
 * ForceMoveToPosition and the animation helpers, and then ticks the skill cooldowns and moves
 * abnormal effects. CreateGameObject or CreateGameObjectSimple must run before the members that
 * read _transform or _animation. Until then, p_position and the setters fall back to the stored
 * server values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcCharacter
{
	public const int FLIGHT_Y_POSITION = 1;

	/// <summary>
	/// Distance in world units within which SetMovePath snaps a new path's first point to the
	/// character's current spot. For example, a gap of 0.8 is replaced by the current position,
	/// while a gap of 1.5 keeps the received point and the character jumps there.
	/// </summary>
	public const float MAX_SYNC_DISTANCE = 1.2f;

	/// <summary>
	/// Downward acceleration in units per second squared. _SetParabola uses it to solve the launch
	/// speed, and ForceMoveToPosition uses it to bend the vertical velocity each frame.
	/// </summary>
	public const float GRAVITY = 15f;

	private GameObject _characterObject;

	private Transform _transform;

	private fcCharacterComponent _character_component;

	private GameObject _heroStatusUIObject;

	private GameObject _heroLevelUpActionObject;

	private fcEffectObject _teamObject;

	private fcEffectObject _skillObject;

	private fcBattleUI_Emoticon _emoticon;

	public float notFindPathTime;

	/// <summary>
	/// Index of the start point of the segment being walked; that segment ends at _pathIndex + 1.
	/// _pathTime is the distance covered on it (speed times delta time, summed), and _pathLength is
	/// the segment's length. Their ratio is the interpolation factor in UpdatePath.
	/// </summary>
	private int _pathIndex;

	private float _pathTime;

	private float _pathLength;

	private fcEffectMarker _effectMarkerHead;

	private fcEffectMarker _effectMarkerRoot;

	public List<AudioSource> playSounds = new List<AudioSource>();

	private Vector3 _startPosition = Vector3.zero;

	private Vector3 _startDirection = Vector3.zero;

	/// <summary>
	/// Waypoints on the ground plane: Vector2.x maps to world x and Vector2.y to world z.
	/// UpdatePath clears the list when the last point is reached, which stops MoveToTarget from
	/// steering.
	/// </summary>
	private List<Vector2> _pathPositions = new List<Vector2>();

	/// <summary>
	/// Last (x, z) passed to SetPosition, stored even when no GameObject exists. p_position uses it
	/// as a fallback, and LerpPosition uses it as its start point.
	/// </summary>
	protected Vector2 _serverPosition = Vector2.zero;

	private Vector3 _terrain_position = Vector3.zero;

	/// <summary>
	/// Facing as (x, z); the default (0, 1) points along world +z.
	/// </summary>
	protected Vector2 _serverRotation = new Vector2(0f, 1f);

	public const float REACTION_DELAY_TIME = 0.05f;

	/// <summary>
	/// Set to REACTION_DELAY_TIME after each Return push in SetReaction. While it stays above zero,
	/// further Return pushes are skipped.
	/// </summary>
	public float reactionTime;

	/// <summary>
	/// Seconds elapsed in the current knockback arc. ForceMoveToPosition advances it until it
	/// reaches _flightDuration.
	/// </summary>
	public float _parabolaTime;

	public bool _isParabola;

	/// <summary>
	/// Total arc time computed by _SetParabola as horizontal distance divided by horizontal speed.
	/// </summary>
	protected float _flightDuration;

	/// <summary>
	/// Launch velocity of the arc: x is horizontal speed, y is vertical speed. A Down reaction
	/// overwrites y with a negative value.
	/// </summary>
	protected Vector3 _parabolaVelocity = Vector3.zero;

	/// <summary>
	/// Passed as the reverse flag when a non-flight force move turns toward its target, so the
	/// character faces away from where it slides.
	/// </summary>
	public bool _reversForceMove;

	protected float _targetScale = 1f;

	public Vector3 lerpScale = default(Vector3);

	public CapsuleCollider capsuleCollider;

	private fcCharacterState _current_state;

	private fcAnimationController _animation;

	private int _useSkillKey;

	private float _skillCastingTime;

	private HeroInfo _heroinfo;

	/// <summary>
	/// State that a Dead request turns into. Change_After_Dead_State switches it to DieForceMove,
	/// and SetState reads it.
	/// </summary>
	private fcE_Character_State _after_dead_State = fcE_Character_State.Dead;

	/// <summary>
	/// One reusable state object per fcE_Character_State value, indexed by the enum's integer. Any
	/// value without an entry in the constructor stays null.
	/// </summary>
	private fcCharacterState[] _state = new fcCharacterState[(int)fcE_Character_State.Count];

	private Dictionary<int, HeroSkillInfo> _skillInfo = new Dictionary<int, HeroSkillInfo>();

	private fcCharacterInfo _characterInfo = new fcCharacterInfo();

	private fcCharacter _targetCharacter;

	private bool _isLiveInBattle = true;

	private int _slotIndex;

	protected fcAbnormalController _abnormalController;

	/// <summary>
	/// Per abnormal type, the number of active effects of that type; any count above zero counts as
	/// active. AbnormalAnimation and the Get*Animation helpers read these counts to pick clip
	/// names.
	/// </summary>
	private int[] _abnormalCount = new int[(int)fcE_ABNORMAL_TYPE.Count];

	private int[] _characterDisable = new int[(int)fcE_CHARACTER_DISABLE_TYPE.Count];

	private int _skillGaugeCount_Max;

	private int _skillGaugeCount;

	private Dictionary<fcE_ABNORMAL_TYPE, AbnormalEffectInfo> _abnormalEffects = new Dictionary<fcE_ABNORMAL_TYPE, AbnormalEffectInfo>();

	/// <summary>
	/// Destination for a linear force move. Vector3.zero means there is none, and
	/// ForceMoveToPosition resets it to zero on arrival.
	/// </summary>
	private Vector3 _targetPosition = default(Vector3);

	public float[] debugLineX = new float[4];

	public float[] debugLineZ = new float[4];

	/// <summary>
	/// Extra height for flying characters, starting at 1. DeathPosition lowers it at 5 per second
	/// and stops at 0, so the fall takes 0.2 seconds.
	/// </summary>
	private float _flightPosition = 1f;

	public fcTimer_CharacterDead _dead_timer;

	/// <summary>
	/// At most one cooldown record per skill index. AddUsedSkillInfo keeps that rule by resetting
	/// an existing record instead of adding a second.
	/// </summary>
	private List<fcUseSkillInfo> _lstUsedSkill = new List<fcUseSkillInfo>();

	/// <summary>
	/// Tick count of the last death. It starts at construction time until OnDead overwrites it.
	/// </summary>
	private long _dead_timestemp = DateTime.Now.Ticks;

	/// <summary>
	/// Skill keys that have already fired the focus-camera cue. A key stays here until its cooldown
	/// record is released or all records are reset, which blocks repeats.
	/// </summary>
	private List<int> _OnCameraSkillKeys = new List<int>();

	private bool _characerFocus_CriticalSoundOn;

	/// <summary>
	/// Seconds since p_DamageFontCount was last read. Update accumulates it and wraps it to 0 past
	/// 10 seconds.
	/// </summary>
	private float _damage_tick;

	private int _damageFontCount;

	private float _alive_tick;

	public GameObject characterObject
	{
		get
		{
			return _characterObject;
		}
		// Caching the transform here is why object creation assigns through this property and not
		// the field. _transform is left unchanged when the value is null.
		set
		{
			_characterObject = value;
			if (value != null)
			{
				_transform = value.transform;
			}
		}
	}

	public Transform p_transform => _transform;

	public GameObject heroStatusUIObject => _heroStatusUIObject;

	public fcEffectObject teamObject => _teamObject;

	public fcBattleUI_Emoticon p_emoticon => _emoticon;

	public Vector3 p_startPosition
	{
		get
		{
			return _startPosition;
		}
		set
		{
			_startPosition = value;
		}
	}

	public Vector3 p_startDirection
	{
		get
		{
			return _startDirection;
		}
		set
		{
			_startDirection = value;
		}
	}

	public List<Vector2> p_pathPositions => _pathPositions;

	public float p_normalAttackSpeed => characterInfo.p_Stat[(int)HERO_STAT_TYPE.AttackSpeed];

	public float p_moveSpeed => characterInfo.p_Stat[(int)HERO_STAT_TYPE.MoveSpeed];

	public int p_pathIndex => _pathIndex;

	public float p_pathTime => _pathTime;

	public Vector3 p_position
	{
		get
		{
			// Without a scene object, returns the last server position at ground height 0.
			if (_characterObject != null)
			{
				return _transform.position;
			}
			return new Vector3(_serverPosition.x, 0f, _serverPosition.y);
		}
	}

	public Vector3 p_position_head
	{
		get
		{
			// Looked up on first use and cached. World bosses use the spine marker instead of the
			// top marker. If no marker is found, the lookup repeats on the next access and the
			// root position is returned.
			if (_effectMarkerHead == null)
			{
				if (isWorldBoss)
				{
					_effectMarkerHead = fcEffectMarker.GetEffectMarker(_characterObject, fcEffectMarker.eMarkingPosition.Spine);
				}
				else
				{
					_effectMarkerHead = fcEffectMarker.GetEffectMarker(_characterObject, fcEffectMarker.eMarkingPosition.Top);
				}
			}
			if (_effectMarkerHead != null)
			{
				return _effectMarkerHead.transform.position;
			}
			return p_position;
		}
	}

	public Vector3 p_position_root
	{
		get
		{
			// Cached like p_position_head. Falls back to p_position when the object has no root
			// marker.
			if (_effectMarkerRoot == null)
			{
				_effectMarkerRoot = fcEffectMarker.GetEffectMarker(_characterObject, fcEffectMarker.eMarkingPosition.Root);
			}
			if (_effectMarkerRoot != null)
			{
				return _effectMarkerRoot.transform.position;
			}
			return p_position;
		}
	}

	public Vector3 terrainPosition => _terrain_position;

	public Vector2 serverRotation => _serverRotation;

	public Vector3 objectCenter
	{
		get
		{
			if (_characterObject != null)
			{
				// Center of the object's Collider bounds, so it tracks the mesh's middle rather
				// than its feet.
				return _characterObject.GetComponent<Collider>().bounds.center;
			}
			return p_position;
		}
	}

	public Vector3 characterDirection
	{
		get
		{
			if (_characterObject != null)
			{
				return _transform.forward;
			}
			return new Vector3(_serverPosition.x, 0f, _serverPosition.y);
		}
	}

	/// <summary>
	/// Uniform transform scale times the data capsule scale. For example, a scale of 2 and a
	/// capsule scale of 0.5 give 1.
	/// </summary>
	public float radiusSize => scale * _characterInfo.p_Data_character._scale_capsule;

	public float scale
	{
		get
		{
			if (_characterObject != null)
			{
				return _transform.localScale.x;
			}
			return 1f;
		}
	}

	public float targetScale
	{
		get
		{
			return _targetScale;
		}
		set
		{
			_targetScale = value;
		}
	}

	public fcE_Character_State p_state
	{
		get
		{
			// Count stands for "no state yet". Because isLive only tests for Dead and
			// DieForceMove, a character with no state counts as live.
			if (_current_state != null)
			{
				return _current_state.p_state;
			}
			return fcE_Character_State.Count;
		}
	}

	public void Change_After_Dead_State()
	{
		// After this call, the next Dead request from SetState becomes a DieForceMove that slides
		// the body backward.
		_after_dead_State = fcE_Character_State.DieForceMove;
	}

	public fcAnimationController animation => _animation;

	public void SetAnimationCotroller(fcAnimationController ani)
	{
		// Only the first controller is kept. Later calls are ignored while one is set.
		if (_animation == null)
		{
			_animation = ani;
		}
	}

	public int useSkillKey
	{
		get
		{
			return _useSkillKey;
		}
		set
		{
			_useSkillKey = value;
		}
	}

	public float skillCastingTime
	{
		get
		{
			return _skillCastingTime;
		}
		set
		{
			_skillCastingTime = value;
		}
	}

	public Dictionary<int, HeroSkillInfo> skillInfo => _skillInfo;

	public fcCharacterInfo characterInfo => _characterInfo;

	public HeroInfo p_Heroinfo => _heroinfo;

	public bool isLive
	{
		get
		{
			if (p_state != fcE_Character_State.Dead)
			{
				return p_state != fcE_Character_State.DieForceMove;
			}
			return false;
		}
	}

	public bool isLiveInBattle => _isLiveInBattle;

	public fcDataInfoCharacterBase characterData => _characterInfo.p_Data_character;

	public fcCharacter targetCharacter
	{
		get
		{
			return _targetCharacter;
		}
		set
		{
			_targetCharacter = value;
		}
	}

	public uint teamId => _characterInfo.p_Team_id;

	/// <summary>
	/// Compares team types, so a different team id of the same type still counts as our team.
	/// isMyCharacter, by contrast, needs the exact id.
	/// </summary>
	public bool isOurTeam => fcBattleManager.GetTeamType(teamId) == fcBattleManager.GetTeamType(fcSingleton<fcBattleManager>.Instance.myTeamId);

	public bool isMyCharacter => teamId == fcSingleton<fcBattleManager>.Instance.myTeamId;

	public TeamType teamType => fcBattleManager.GetTeamType(teamId);

	public ushort battleId => _characterInfo.p_Battle_id;

	public bool isWorldBoss => _characterInfo.p_IsWorldBoss;

	public int slotIndex
	{
		get
		{
			return _slotIndex;
		}
		set
		{
			_slotIndex = value;
		}
	}

	public int[] abnormalCount => _abnormalCount;

	public int[] characterDisable => _characterDisable;

	public fcAbnormalController abnormalController => _abnormalController;

	public Dictionary<fcE_ABNORMAL_TYPE, AbnormalEffectInfo> abnormalEffects => _abnormalEffects;

	public int p_SkillGaugeCount_Max => _skillGaugeCount_Max;

	public void SetSkillGaugeCount(int count)
	{
		_skillGaugeCount = count;
		// Clamps only from above. For example, with a max of 5, a count of 7 is stored as 5.
		if (_skillGaugeCount > _skillGaugeCount_Max)
		{
			_skillGaugeCount = _skillGaugeCount_Max;
		}
	}

	public float GetSkillGaugeRate()
	{
		// A max of 0 means no gauge passive skill was found, so 0 is returned instead of dividing
		// by zero. Otherwise, for example, 3 of 5 gives 0.6.
		if (_skillGaugeCount_Max == 0)
		{
			return 0f;
		}
		return (float)_skillGaugeCount / (float)_skillGaugeCount_Max;
	}

	public Vector3 targetPosition
	{
		get
		{
			return _targetPosition;
		}
		set
		{
			_targetPosition = value;
		}
	}

	/// <summary>
	/// Each characterDisable slot counts the active blocks of its fcE_CHARACTER_DISABLE_TYPE. Any
	/// count of 1 or more disables that action.
	/// </summary>
	public bool isMove => isLive && _characterDisable[(int)fcE_CHARACTER_DISABLE_TYPE.Move] < 1;

	public bool isUseSkill => isLive && _characterDisable[(int)fcE_CHARACTER_DISABLE_TYPE.Skill] < 1;

	public bool isAttack => isLive && _characterDisable[(int)fcE_CHARACTER_DISABLE_TYPE.Attack] < 1;

	public List<fcUseSkillInfo> _UsedSkills => _lstUsedSkill;

	public long p_Dead_timestemp => _dead_timestemp;

	public List<int> p_OnCameraSkillKeys => _OnCameraSkillKeys;

	public void RemoveCameraSkillKey(int skillkey)
	{
		// Removes only the first matching entry of the key.
		if (_OnCameraSkillKeys.Contains(skillkey))
		{
			_OnCameraSkillKeys.Remove(skillkey);
		}
	}

	public bool p_CharacerFocus_CriticalSoundOn => _characerFocus_CriticalSoundOn;

	/// <summary>
	/// Battle id, an underscore, the name, then the hero number in parentheses.
	/// </summary>
	public string ObjectIDAndName => _characterInfo.p_Battle_id + "_" + _characterInfo.p_Name + "(" + _characterInfo.p_Hero_no + ")";

	public int p_DamageFontCount
	{
		get
		{
			// Gives a rotating slot from 0 to 4 for stacking damage numbers. A read more than 0.5
			// seconds after the previous read restarts at 0, and every read zeroes the timer. For
			// example, reads 0.1 seconds apart return 0, 1, 2, 3, 4, 0; a read after a 0.6-second
			// pause returns 0.
			if (_damage_tick > 0.5f)
			{
				_damageFontCount = 0;
			}
			_damage_tick = 0f;
			int damageFontCount = _damageFontCount;
			_damageFontCount++;
			if (_damageFontCount >= 5)
			{
				_damageFontCount = 0;
			}
			return damageFontCount;
		}
	}

	public float p_Alive_tick => _alive_tick;

	public fcCharacter()
	{
		// Every state object gets this character, so states can call back into movement and
		// animation. ChangeState later picks them by enum index.
		this._state[(int)fcE_Character_State.Move] = new fcCharacterStateMove(this);
		this._state[(int)fcE_Character_State.Wait] = new fcCharacterStateWait(this);
		this._state[(int)fcE_Character_State.SearchMove] = new fcCharacterStateSearchMove(this);
		this._state[(int)fcE_Character_State.Attack] = new fcCharacterStateAttack(this);
		this._state[(int)fcE_Character_State.SkillAttack] = new fcCharacterStateSkillAttack(this);
		this._state[(int)fcE_Character_State.FleeAttack] = new fcCharacterStateFleeAttack(this);
		this._state[(int)fcE_Character_State.ForceMove] = new fcCharacterStateForceMove(this);
		this._state[(int)fcE_Character_State.Dead] = new fcCharacterStateDead(this);
		this._state[(int)fcE_Character_State.WaitingMove] = new fcCharacterStateWaitingMove(this);
		this._state[(int)fcE_Character_State.FearMove] = new fcCharacterStateFearMove(this);
		this._state[(int)fcE_Character_State.Rush] = new fcCharacterStateRush(this);
		this._state[(int)fcE_Character_State.Spawn] = new fcCharacterStateSpawn(this);
		this._state[(int)fcE_Character_State.WorldBossPowerUp] = new fcCharacterStateWorldBossPowerUp(this);
		this._state[(int)fcE_Character_State.Retreat] = new fcCharacterStateRetreat(this);
		this._state[(int)fcE_Character_State.DieForceMove] = new fcCharacterStateDieForceMove(this);
		this._state[(int)fcE_Character_State.Jump] = new fcCharacterStateJump(this);
		this._state[(int)fcE_Character_State.Casting] = new fcCharacterStateCasting(this);
		this._state[(int)fcE_Character_State.Result] = new fcCharacterStateResult(this);
	}

	public void SetAlive_Tick(float aliveTick)
	{
		_alive_tick = aliveTick;
	}

	public void CreateGameObjectSimple(fcDataInfoCharacterBase characterData, fcAbnormal AddAbnormalinfo = null)
	{
		// Lighter setup than CreateGameObject. It skips the character component, costumes, HP bar,
		// collider lookup, emoticon and slot search. Assigning through the property caches
		// _transform, which the next lines use.
		characterObject = fcCombineCharacter.LoadCharacterPrefabAndInstantiate(characterData._hero_prefab, fcE_Preload_Type.None);
		_characterObject.name = characterData._hero_prefab;
		_transform.localScale = new Vector3(characterData._scale, characterData._scale, characterData._scale);
		_animation = _characterObject.AddComponent<fcAnimationController>();
		_abnormalController = new fcAbnormalController(this);
		if (AddAbnormalinfo != null)
		{
			// Registers one abnormal directly under its uid, before any state runs.
			_abnormalController.p_abnormal_list.Add(AddAbnormalinfo.p_abnormal_uid, AddAbnormalinfo);
		}
		_animation.character = this;
		_heroinfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(characterData._key);
		_characterObject.layer = fcLayer.p_character;
		p_transform.parent = fcSingleton<fcBattleManager>.Instance.characterObjectRoot.transform;
		// capsuleCollider is not assigned in this path, so the team ring's size comes from the
		// data capsule scale unless the field was set earlier.
		CreateTeamObject(_characterInfo.p_Team_id);
		CreateCharacterShadow(_characterObject);
		CheckIllusionCharacter();
	}

	public bool CreateGameObject()
	{
		// Repeated calls keep the existing object and report success. It returns false only when
		// there is no data or the prefab fails to load.
		if (_characterObject != null)
		{
			return true;
		}
		if (characterData == null)
		{
			return false;
		}
		characterObject = fcCombineCharacter.LoadCharacterPrefabAndInstantiate(characterData._hero_prefab, fcE_Preload_Type.None);
		if (characterObject == null)
		{
			return false;
		}
		this._character_component = this._characterObject.AddComponent<fcCharacterComponent>();
		this._character_component.p_character = this;
		// Monsters take costumes from their data's key list, and other characters from the
		// per-instance costume array. A key of 0 marks an empty slot and is skipped.
		if (_characterInfo.p_Is_monster)
		{
			fcDataInfoMonster monsterData = _characterInfo.p_Data_character as fcDataInfoMonster;
			if (monsterData != null)
			{
				for (int i = 0; i < monsterData._costume_key_list.Count; i++)
				{
					if (monsterData._costume_key_list[i] == 0)
					{
						continue;
					}
					fcDataInfoCostume dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(monsterData._costume_key_list[i], fcE_DATAINFO_TYPE.Costume);
					if (dataInfo != null)
					{
						fcCombineCharacter.EquipCharacterParts(_characterObject, dataInfo._model, _characterInfo.p_costumeCheck, dataInfo._costume_type);
					}
				}
			}
		}
		else
		{
			for (int j = 0; j < _characterInfo.p_Lst_costume.Length; j++)
			{
				if (_characterInfo.p_Lst_costume[j] == 0)
				{
					continue;
				}
				fcDataInfoCostume dataInfo2 = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(_characterInfo.p_Lst_costume[j], fcE_DATAINFO_TYPE.Costume);
				if (dataInfo2 != null)
				{
					fcCombineCharacter.EquipCharacterParts(_characterObject, dataInfo2._model, _characterInfo.p_costumeCheck, dataInfo2._costume_type);
				}
			}
		}
		this._transform.localScale = new Vector3(characterData._scale, characterData._scale, characterData._scale);
		this._animation = this._characterObject.AddComponent<fcAnimationController>();
		this._abnormalController = new fcAbnormalController(this);
		this._animation.character = this;
		this._heroinfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(characterData._key);
		this._characterObject.layer = fcLayer.p_character;
		this.CreateHeroStatusUIObject();
		// Read before CreateTeamObject, so the team ring is sized from the collider radius times 3
		// instead of the data capsule scale.
		this.capsuleCollider = _characterObject.GetComponent<CapsuleCollider>();
		this.CreateTeamObject(this._characterInfo.p_Team_id);
		CreateCharacterShadow(_characterObject);
		this.CreateEmoticonObject();
		// Stays -1 unless this hero number appears among the first five deck entries of the
		// current stage type.
		this._slotIndex = -1;
		fcSingleton<fcPlayerInfo>.Instance.GetHeroDeckByStageType(fcSingleton<fcBattleManager>.Instance.currentStageType, out var new_heros);
		if (new_heros != null)
		{
			// Indexes the deck up to entry 4, so the deck array needs at least five entries.
			for (int k = 0; k < 5; k++)
			{
				if (new_heros[k] != null && new_heros[k].hero_no == this._characterInfo.p_Hero_no)
				{
					this._slotIndex = k;
					break;
				}
			}
		}
		// Each direct child whose name contains "WEAPON" in any case gets fixed skinned-mesh
		// bounds: a 3 by 3 by 3 box around its local origin.
		for (int l = 0; l < _transform.childCount; l++)
		{
			Transform child = _transform.GetChild(l);
			if (!child.name.ToUpper().Contains("WEAPON"))
			{
				continue;
			}
			SkinnedMeshRenderer skinnedMesh = child.GetComponent<SkinnedMeshRenderer>();
			if (skinnedMesh != null)
			{
				Vector3 size = new Vector3(3f, 3f, 3f);
				Bounds localBounds = new Bounds(Vector3.zero, size);
				skinnedMesh.localBounds = localBounds;
			}
		}
		if (_characterInfo.p_Is_elite)
		{
			fcCharacterFX.EanbleRim(_characterObject, Color.white, 0.7f, 1.3f, 0.2f);
		}
		CheckIllusionCharacter();
		return true;
	}

	private void CheckIllusionCharacter()
	{
		// Resets the alive timer for every character, including those that return early below.
		_alive_tick = 0f;
		// Only illusions on our side get copied costumes and the tint. All other characters stop
		// here.
		if (characterInfo.p_Character_create_type != HERO_CREATE_TYPE.Illusion || !isOurTeam)
		{
			return;
		}
		fcCharacter value = null;
		// Takes the first character in the battle list with the same prefab. Its costumes and
		// costume check are applied to this object.
		foreach (KeyValuePair<ushort, fcCharacter> p_character in fcSingleton<fcBattleManager>.Instance.p_character_list)
		{
			if (p_character.Value.characterData._hero_prefab == characterData._hero_prefab)
			{
				value = p_character.Value;
				break;
			}
		}
		if (value != null)
		{
			int[] p_Lst_costume = value.characterInfo.p_Lst_costume;
			for (int i = 0; i < p_Lst_costume.Length; i++)
			{
				if (p_Lst_costume[i] != 0)
				{
					fcDataInfoCostume dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(p_Lst_costume[i], fcE_DATAINFO_TYPE.Costume);
					if (dataInfo != null)
					{
						fcCombineCharacter.EquipCharacterParts(_characterObject, dataInfo._model, value.characterInfo.p_costumeCheck, dataInfo._costume_type);
					}
				}
			}
		}
		// A translucent blue tint marks the copy.
		fcCharacterFX.IllusionCharacter(_characterObject, new Color(0.56f, 0.75f, 1f, 0.78f));
	}

	public void DestroyGameObject()
	{
		if (_characterObject != null)
		{
			UnityEngine.Object.Destroy(_characterObject);
		}
		if (_heroStatusUIObject != null)
		{
			UnityEngine.Object.Destroy(_heroStatusUIObject);
		}
		DestroyHeroLevelUpUIObject();
		if (_emoticon != null)
		{
			UnityEngine.Object.Destroy(_emoticon.gameObject);
		}
		DestroyEffect();
	}

	public void SetPosition(float pos_x, float pos_y, float pos_z, fcE_SetPosType set_pos_type = fcE_SetPosType.Terrain)
	{
		// Server coordinates are stored first, so p_position stays meaningful before the object
		// exists.
		_serverPosition.Set(pos_x, pos_z);
		if (_characterObject != null)
		{
			Vector3 position = new Vector3(pos_x, pos_y, pos_z);
			if (fcSingleton<fcStageManager>.Instance.GetTerrainPosition(position, out var tposition, set_pos_type))
			{
				_terrain_position = tposition;
				// Flying units float _flightPosition above the terrain, except during ForceMove or
				// the "Upper_A" clip. In those cases the transform keeps the terrain height.
				if (characterData._move_type == MOVE_TYPE.Flight && p_state != fcE_Character_State.ForceMove && animation.p_CurrentAnimName != "Upper_A")
				{
					tposition.y += _flightPosition;
				}
				_transform.position = tposition;
			}
			else
			{
				// When the terrain lookup fails, the out value is used as-is, and flying units get
				// a height of 1.
				if (characterData._move_type == MOVE_TYPE.Flight && p_state != fcE_Character_State.ForceMove && animation.p_CurrentAnimName != "Upper_A")
				{
					tposition.y = 1f;
				}
				_transform.position = tposition;
			}
		}
	}

	public void SetPositionV3(Vector3 position, fcE_SetPosType set_pos_type = fcE_SetPosType.Terrain)
	{
		float y = position.y;
		// Keeps the object's current height unless the caller asks for an exact Position
		// placement. In that case the given y is passed on.
		if (_characterObject != null && set_pos_type != fcE_SetPosType.Position)
		{
			y = _transform.position.y;
		}
		SetPosition(position.x, y, position.z, set_pos_type);
	}

	public void SetPositionV2(Vector2 position, fcE_SetPosType set_pos_type = fcE_SetPosType.Terrain)
	{
		SetPositionV2(position.x, position.y, set_pos_type);
	}

	public void SetPositionV2(float pos_x, float pos_z, fcE_SetPosType set_pos_type = fcE_SetPosType.Terrain)
	{
		// Height defaults to 0 without an object. Otherwise the current height is kept, and
		// SetPosition's terrain lookup settles the final y.
		float y = 0f;
		if (_characterObject != null)
		{
			y = _transform.position.y;
		}
		SetPosition(pos_x, y, pos_z, set_pos_type);
	}

	public void SetRotation(float dir_x, float dir_z)
	{
		_serverRotation.Set(dir_x, dir_z);
		if (_characterObject != null)
		{
			_transform.forward = new Vector3(_serverRotation.x, 0f, _serverRotation.y);
		}
	}

	public virtual bool MoveToTarget(bool bTarget, float move_speed = 0f, bool no_check_agent = false)
	{
		// A speed of 0 means the move speed stat is used.
		if (move_speed == 0f)
		{
			move_speed = p_moveSpeed;
		}
		float path_delta_time = 0f;
		Vector2 dir = Vector2.zero;
		path_delta_time = Time.deltaTime * move_speed;
		// UpdatePath moves the character along the path and returns true when there is nothing
		// left to walk.
		bool result = UpdatePath(path_delta_time, ref dir);
		// While another waypoint remains, the character turns gradually toward it (bDirect false)
		// instead of snapping.
		if (_pathPositions.Count >= 2 && _pathPositions.Count > _pathIndex + 1)
		{
			Vector3 target_position = new Vector3(_pathPositions[_pathIndex + 1].x, 0f, _pathPositions[_pathIndex + 1].y);
			SetTargetPositionDir(target_position, bDirect: false);
		}
		return result;
	}

	public virtual bool UpdatePath(float delta_time, ref Vector2 dir)
	{
		// Fewer than two points, or an index already at the last point, means there is no segment,
		// which counts as finished.
		if (_pathPositions.Count < 2)
		{
			return true;
		}
		if (_pathIndex + 1 >= _pathPositions.Count)
		{
			return true;
		}
		Vector2 position = Vector2.zero;
		_pathTime += delta_time;
		// Example: path (0,0), (3,0), (3,4) with index 0 and length 3. A _pathTime of 3.5 gives t
		// = 1.1667, which moves to index 1. The leftover becomes _pathTime = 0.1667 × 3 = 0.5, and
		// the new length is 4, so t = 0.125. The character is placed at (3, 0.5). Only one segment
		// boundary is crossed per call.
		float t = _pathTime / _pathLength;
		if (t >= 1f)
		{
			int nextSegmentEnd = _pathIndex + 2;
			if (nextSegmentEnd < _pathPositions.Count)
			{
				_pathIndex++;
				_pathTime = (t - 1f) * _pathLength;
				dir = _pathPositions[_pathIndex + 1] - _pathPositions[_pathIndex];
				_pathLength = dir.magnitude;
				if (_pathLength == 0f)
				{
					// A zero-length segment (two equal points) gets a tiny length, so the division
					// above cannot be by zero.
					_pathLength = 1E-06f;
				}
				t = _pathTime / _pathLength;
			}
			else
			{
				// No further segment exists: the character snaps to the final point, the path is
				// cleared, and the call reports completion.
				t = 1f;
				if (_pathIndex + 1 >= _pathPositions.Count - 1)
				{
					position = _pathPositions[_pathPositions.Count - 1];
					SetPositionV2(position, fcE_SetPosType.Terrain);
					_pathPositions.Clear();
					return true;
				}
			}
		}
		// dir goes back to the caller as the unit direction of the current segment. The position
		// is interpolated between the segment's endpoints.
		dir = _pathPositions[_pathIndex + 1] - _pathPositions[_pathIndex];
		dir.Normalize();
		position = Vector2.Lerp(_pathPositions[_pathIndex], _pathPositions[_pathIndex + 1], t);
		SetPositionV2(position, fcE_SetPosType.Terrain);
		return false;
	}

	public void SetDirection(Vector3 direction)
	{
		direction.y = 0f;
		_transform.forward = direction;
	}

	public void SetTargetPositionDir(Vector3 target_position, bool bDirect = true, bool reverse = false)
	{
		// Direction on the ground plane only. When the target is at the same x and z it is zero,
		// and the direct branch leaves facing unchanged.
		Vector3 normalized = (new Vector3(target_position.x, 0f, target_position.z) - new Vector3(_transform.position.x, 0f, _transform.position.z)).normalized;
		if (bDirect)
		{
			if (normalized != Vector3.zero)
			{
				if (reverse)
				{
					_transform.forward = -normalized;
				}
				else
				{
					_transform.forward = normalized;
				}
			}
			return;
		}
		// Gradual turn: Vector3.RotateTowards limits the change to 16 × deltaTime radians per
		// call. The magnitude limit is the remaining angle divided by 360.
		Vector3 flatForward = new Vector3(_transform.forward.x, 0f, _transform.forward.z);
		float maxRadiansDelta = Vector3.Angle(flatForward, normalized);
		_transform.forward = Vector3.RotateTowards(flatForward, normalized, 16f * Time.deltaTime, maxRadiansDelta / 360f);
	}

	public void SetMovePath(Vector2[] path_pos, bool is_start, int path_index, float path_time)
	{
		// A start message with at most one point cancels the current path.
		if (is_start && path_pos.Length <= 1)
		{
			_pathPositions.Clear();
		}
		// A single point cannot form a segment, so nothing is appended.
		if (path_pos.Length <= 1)
		{
			return;
		}
		Vector2 segment = Vector2.zero;
		// When a new path arrives while the character has an object, its first point is adjusted
		// so movement continues from where the character actually stands.
		if (_characterObject != null && is_start)
		{
			Vector2 currentPos = new Vector2(p_position.x, p_position.z);
			if (_pathIndex + 1 < _pathPositions.Count)
			{
				// Mid-walk case: the first point becomes the current position. Leading
				// intermediate points are then dropped while they are within 1 unit and not ahead
				// along the current segment's direction (dot product at or below 0), which
				// prevents stepping backward. After the first point that is kept, all later ones
				// are kept.
				path_pos[0] = new Vector2(p_position.x, p_position.z);
				segment = _pathPositions[_pathIndex + 1] - _pathPositions[_pathIndex];
				segment.Normalize();
				List<Vector2> list = new List<Vector2>();
				list.Add(path_pos[0]);
				bool keepRest = false;
				for (int i = 1; i < path_pos.Length - 1; i++)
				{
					if (keepRest)
					{
						list.Add(path_pos[i]);
						continue;
					}
					Vector2 toPoint = path_pos[i] - currentPos;
					if (toPoint.sqrMagnitude > 1f)
					{
						keepRest = true;
						list.Add(path_pos[i]);
						continue;
					}
					toPoint.Normalize();
					if (Vector2.Dot(toPoint, segment) > 0f)
					{
						keepRest = true;
						list.Add(path_pos[i]);
					}
				}
				// The final destination is kept regardless of the filtering.
				list.Add(path_pos[path_pos.Length - 1]);
				path_pos = list.ToArray();
			}
			else
			{
				// No active segment: only a small gap is absorbed by starting from the current
				// position. For example, a gap of 1.0 is under MAX_SYNC_DISTANCE and snaps.
				float gap = (currentPos - path_pos[0]).magnitude;
				if (gap < MAX_SYNC_DISTANCE)
				{
					path_pos[0] = new Vector2(p_position.x, p_position.z);
				}
			}
		}
		// A start message replaces the list; a non-start message is a continuation chunk that is
		// appended without touching progress.
		if (is_start)
		{
			_pathPositions.Clear();
		}
		_pathPositions.AddRange(path_pos);
		if (!is_start)
		{
			return;
		}
		// Progress comes from the sender. An index with no following point falls back to 0 with a
		// zero length.
		_pathIndex = path_index;
		_pathTime = path_time;
		_pathLength = 0f;
		if (_pathIndex + 1 >= _pathPositions.Count)
		{
			_pathIndex = 0;
			_pathLength = 0f;
		}
		else
		{
			segment = _pathPositions[_pathIndex + 1] - _pathPositions[_pathIndex];
			_pathLength = segment.magnitude;
		}
		// Keeps UpdatePath's division by _pathLength defined.
		if (_pathLength == 0f)
		{
			_pathLength = 1E-06f;
		}
	}

	public void SetState(fcE_Character_State state, HeroStateInfo info = null)
	{
		if (state == fcE_Character_State.Dead && _after_dead_State == fcE_Character_State.DieForceMove)
		{
			// Converted death: the body slides 3 units opposite its facing. For example, facing
			// (1, 0, 0) at (10, 5) gives a target of (7, 5). info is read here, so it must be
			// non-null on this path.
			HeroStateInfo heroStateInfo = new HeroStateInfo();
			heroStateInfo.pos_x = info.pos_x;
			heroStateInfo.pos_z = info.pos_z;
			heroStateInfo.target_pos_x = info.pos_x - characterDirection.x * 3f;
			heroStateInfo.target_pos_z = info.pos_z - characterDirection.z * 3f;
			ChangeState(fcE_Character_State.DieForceMove, heroStateInfo);
		}
		else
		{
			// A Dead request for a character already Dead or in DieForceMove is ignored, so death
			// runs once.
			if (state == fcE_Character_State.Dead && !isLive)
			{
				return;
			}
			ChangeState(state, info);
		}
	}

	public virtual bool ForceMoveToPosition(bool flightMove, float move_speed = 0f)
	{
		Vector3 p_targetPosition = _targetPosition;
		if (_isParabola)
		{
			// While the arc is in progress, this call moves the character one frame along it and
			// returns true once it has landed.
			if (_parabolaTime < _flightDuration)
			{
				Vector3 startPosition = p_position;
				// Moves in local space: upward by the current vertical speed (vy minus GRAVITY ×
				// time) and backward along local z. _SetParabola faced the character away from the
				// target, so moving backward travels toward it.
				_transform.Translate(0f, (_parabolaVelocity.y - GRAVITY * _parabolaTime) * Time.deltaTime, (0f - _parabolaVelocity.x) * Time.deltaTime);
				Vector3 position = Vector3.zero;
				bool landed = false;
				// Landing cases: dropping below the terrain snaps to the target. A spot with no
				// terrain snaps back to where this frame started. Reaching the computed duration
				// also snaps to the target.
				if (fcSingleton<fcStageManager>.Instance.GetTerrainPosition(p_position, out position))
				{
					if (p_position.y < position.y)
					{
						landed = true;
						SetPositionV2(_targetPosition.x, p_targetPosition.z);
					}
				}
				else
				{
					landed = true;
					SetPositionV2(startPosition.x, startPosition.z);
				}
				if (_flightDuration < _parabolaTime + Time.deltaTime)
				{
					landed = true;
					SetPositionV2(_targetPosition.x, p_targetPosition.z);
				}
				if (landed)
				{
					// Live characters play the landing clips and then their idle, which depends on
					// ChangeMode. Dead ones land straight into BattleIdle.
					if (isLive)
					{
						_animation.Play("Upper_C", "Upper_E");
						_animation.AddNextAnimation(GetBattleIdleAnimation());
					}
					else
					{
						_animation.Play("Upper_C", "BattleIdle");
					}
					// Setting the time to the duration ends the arc. Later calls skip the block
					// and return true.
					_parabolaTime = _flightDuration;
					return true;
				}
				_parabolaTime += Time.deltaTime;
				return false;
			}
		}
		else if (p_targetPosition != Vector3.zero)
		{
			if (move_speed == 0f)
			{
				move_speed = p_moveSpeed;
			}
			// Linear force move: a step of speed × deltaTime toward the target on the ground
			// plane.
			float step = Time.deltaTime * move_speed;
			Vector3 p_position = this.p_position;
			p_position.y = 0f;
			Vector3 nextPosition = Vector3.MoveTowards(p_position, p_targetPosition, step);
			float dx = p_targetPosition.x - this.p_position.x;
			float dz = p_targetPosition.z - this.p_position.z;
			float sqrDistance = dx * dx + dz * dz;
			if (!flightMove)
			{
				SetTargetPositionDir(new Vector3(p_targetPosition.x, 0f, p_targetPosition.z), bDirect: true, _reversForceMove);
			}
			else
			{
				SetTargetPositionDir(new Vector3(p_targetPosition.x, 0f, p_targetPosition.z));
			}
			// 0.1 is a squared distance, so the move continues until within about 0.316 units. The
			// final step snaps exactly onto the target.
			if (0.1f < sqrDistance)
			{
				SetPositionV2(nextPosition.x, nextPosition.z);
				return false;
			}
			SetPositionV2(_targetPosition.x, _targetPosition.z);
			// Clearing the target marks the move as done, so later calls return true at once.
			_targetPosition = Vector3.zero;
			if (!flightMove)
			{
				_animation.Play("Upper_C", "Upper_E");
				_animation.AddNextAnimation(GetBattleIdleAnimation());
			}
		}
		return true;
	}

	public void CreateAbnormalEffect(fcAbnormal abn)
	{
	}

	public void RemoveAbnormalEffect(fcAbnormal abn)
	{
	}

	public void AddStatAbnormal(fcDataInfoAbnormal data_abnormal, int skill_level, bool is_set, int stack_count = 1)
	{
	}

	public void CreateHeroStatusUIObject()
	{
		if (_heroStatusUIObject == null && null != fcBattleUIManager.instance)
		{
			// The HP bar is created only once and only when the battle UI exists. World bosses get
			// it hidden.
			fcBattleUIManager.instance.CreateUI_HPBar(this, out _heroStatusUIObject);
			if (isWorldBoss)
			{
				_heroStatusUIObject.SetActive(value: false);
			}
		}
	}

	public void CreateHeroLevelUpUIObject()
	{
		// Created only while the character is in the Result state, and only once until
		// DestroyHeroLevelUpUIObject clears it. A current state must exist.
		if (!(_heroLevelUpActionObject != null) && _current_state.p_state == fcE_Character_State.Result)
		{
			fcBattleUIManager.instance.CreateUI_LevelUpActionBar(this, out _heroLevelUpActionObject);
		}
	}

	public void DestroyHeroLevelUpUIObject()
	{
		if (_heroLevelUpActionObject != null)
		{
			UnityEngine.Object.Destroy(_heroLevelUpActionObject);
		}
		_heroLevelUpActionObject = null;
	}

	public void DeathPosition()
	{
		// Called each frame during death to lower flying bodies onto the stored terrain position.
		// Ground units are simply pinned to it.
		_flightPosition -= Time.deltaTime * 5f;
		_flightPosition = Mathf.Max(_flightPosition, 0f);
		Vector3 terrain_position = _terrain_position;
		if (characterData._move_type == MOVE_TYPE.Flight)
		{
			terrain_position.y += _flightPosition;
		}
		_transform.position = terrain_position;
	}

	public void CreateReverseBullet(fcBulletInfo bulletInfo, fcCharacter target)
	{
		if (target == null)
		{
			return;
		}
		// The skill data comes from the target's current skill key, not this character's.
		fcDataInfoSkill dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(target._useSkillKey, fcE_DATAINFO_TYPE.Skill);
		if (dataInfo == null)
		{
			return;
		}
		// A bullet with an effect name flies from this character to the target. Without one, the
		// blood-sucking and hit effects are applied at once.
		if (bulletInfo._effect_name.Length > 0)
		{
			if (dataInfo != null)
			{
				fcAttackInfo info = new fcAttackInfo(this, target, dataInfo, scale);
				fcSingleton<fcBulletManager>.Instance.CreateBullet(info, bulletInfo);
			}
		}
		else
		{
			fcSingleton<fcEffectManager>.Instance.CreateBloodSuckingEffect(dataInfo, bulletInfo, _targetCharacter, this);
			fcSingleton<fcEffectManager>.Instance.CreateHitEffect(bulletInfo, this, target);
		}
	}

	public Vector3 BulletStartPos()
	{
		// Starts bullets at the collider's center, pushed forward by the capsule radius, so they
		// spawn at the body's surface.
		return objectCenter + characterDirection * radiusSize;
	}

	public void LerpScale()
	{
		float max_speed = 1.5f;
		float value = scale;
		// Moves the uniform scale at most 1.5 per second toward _targetScale, using x as the
		// current value. For example, going from 1 to 2 takes about 0.67 seconds of calls.
		value = Mathf.MoveTowards(value, _targetScale, Time.deltaTime * max_speed);
		lerpScale.Set(value, value, value);
		_transform.localScale = lerpScale;
	}

	public void PlayWinAnimation()
	{
		_animation.Play("Win", "Idle");
	}

	public void PlayLoseAnimation()
	{
		_animation.Play("Lose", "BattleIdle");
	}

	public void LerpPosition(Vector2 lerp_position)
	{
		// Moves at 3 units per second from the stored server position. SetPositionV2 writes the
		// new point back into it, so repeated calls converge on lerp_position.
		Vector2 position = Vector2.MoveTowards(_serverPosition, lerp_position, Time.deltaTime * 3f);
		SetPositionV2(position);
	}

	public void LerpDirection(fcE_LerpDirection_Type direction_type, float lerp_speed)
	{
		if (direction_type == fcE_LerpDirection_Type.None)
		{
			return;
		}
		Vector3 zero = Vector3.zero;
		if (direction_type == fcE_LerpDirection_Type.Target)
		{
			// Target mode does nothing without a live target. Forward mode turns back to the
			// direction recorded at start.
			if (targetCharacter == null || !targetCharacter.isLive)
			{
				return;
			}
			zero = targetCharacter.p_position - p_position;
		}
		else if (direction_type == fcE_LerpDirection_Type.Forward)
		{
			zero = p_startDirection;
		}
		zero.y = 0f;
		zero.Normalize();
		// Moves the forward vector itself, not its angle, by up to deltaTime × lerp_speed.
		// SetDirection then flattens it.
		zero = Vector3.MoveTowards(_transform.forward, zero, Time.deltaTime * lerp_speed);
		SetDirection(zero);
	}

	public void AddUsedSkillInfo(fcCharacter character, int skillIndex, int skillKey, float minuscoolTime = 0f)
	{
		fcUseSkillInfo usedSkillInfo = this.FindUsedSkillInfo(skillIndex);
		if (usedSkillInfo != null)
		{
			// An existing record for the index is reset in place. The character, key and cooldown
			// reduction passed here only apply when the record is first created.
			usedSkillInfo.Reset();
		}
		else
		{
			this._lstUsedSkill.Add(new fcUseSkillInfo(character, skillIndex, skillKey, minuscoolTime));
		}
	}

	public fcUseSkillInfo FindUsedSkillInfo(int skillIndex)
	{
		foreach (fcUseSkillInfo lstUsedSkill in _lstUsedSkill)
		{
			if (lstUsedSkill._skillIndex == skillIndex)
			{
				return lstUsedSkill;
			}
		}
		return null;
	}

	public bool IsEndSkillCoolTime(int skillIndex)
	{
		if (!isLive)
		{
			// A dead character reports no skill as ready. An index with no record counts as ready,
			// because it was never used or its record was already released.
			return false;
		}
		foreach (fcUseSkillInfo lstUsedSkill in _lstUsedSkill)
		{
			if (lstUsedSkill._skillIndex == skillIndex)
			{
				return lstUsedSkill.IsEndCoolTime();
			}
		}
		return true;
	}

	public void UpdateUsedSkillCoolTime()
	{
		foreach (fcUseSkillInfo lstUsedSkill in _lstUsedSkill)
		{
			if (!lstUsedSkill.IsEndCoolTime())
			{
				// Counts down by frame time and stops at 0.
				lstUsedSkill._coolTime = Mathf.Max(0f, lstUsedSkill._coolTime - Time.deltaTime);
			}
		}
	}

	public void ReleaseUsedSkillCoolTimeInfo()
	{
		foreach (fcUseSkillInfo lstUsedSkill in _lstUsedSkill)
		{
			if (lstUsedSkill.IsEndCoolTime())
			{
				// Removes at most one finished record per call and frees its camera cue key. The
				// break is required because removing from the list while the foreach continues
				// would throw.
				_lstUsedSkill.Remove(lstUsedSkill);
				RemoveCameraSkillKey(lstUsedSkill._skillKey);
				break;
			}
		}
	}

	public void ResetUsedSkillCoolTimeInfo()
	{
		// Drops all cooldowns and camera cue keys, as OnDead does, so nothing carries over past
		// death.
		_lstUsedSkill.Clear();
		_OnCameraSkillKeys.Clear();
	}

	public void SetBlowColor(bool isSameTeam)
	{
		fcCharacterBlow blow = _characterObject.GetComponent<fcCharacterBlow>();
		if (null == blow)
		{
			blow = _characterObject.AddComponent<fcCharacterBlow>();
		}
		// The component is added on first use. Other teams glow orange and the same team glows
		// cyan.
		Color color = new Color(1f, 0.5f, 0f, 1f);
		if (isSameTeam)
		{
			color = Color.cyan;
		}
		blow.ChangeColor(_characterObject, 0.2f, color);
	}

	public float GetAnimationSpeed()
	{
		float result = 1f;
		// Only the Attack state scales playback by the attack speed stat. Every other state plays
		// at 1.
		switch (p_state)
		{
		case fcE_Character_State.Attack:
			result = p_normalAttackSpeed;
			break;
		}
		return result;
	}

	public void _SetParabola(float height, float target_pos_x, float target_pos_z, float pos_x, float pos_z)
	{
		_isParabola = true;
		_parabolaTime = 0f;
		Vector3 targetPos = new Vector3(target_pos_x, 0f, target_pos_z);
		// Both ends are raised to terrain height, so the distance includes any height difference.
		fcSingleton<fcStageManager>.Instance.GetTerrainPosition(targetPos, out targetPos, fcE_SetPosType.TerrainMaxHeight);
		Vector3 startPos = new Vector3(pos_x, 0f, pos_z);
		fcSingleton<fcStageManager>.Instance.GetTerrainPosition(startPos, out startPos, fcE_SetPosType.TerrainMaxHeight);
		// Faces away from the target; ForceMoveToPosition then moves backward along local z toward
		// it.
		Vector3 awayDir = startPos - targetPos;
		awayDir.y = 0f;
		awayDir.Normalize();
		if (awayDir != Vector3.zero)
		{
			SetDirection(awayDir);
		}
		float distance = Vector3.Distance(startPos, targetPos);
		float angle = 0f;
		float speedSquared = 0f;
		// The launch angle comes from Atan2(5 × height, distance). The speed comes from the range
		// formula: distance = v² × sin(2θ) / GRAVITY.
		float scaledHeight = height * 5f;
		if (distance == 0f)
		{
			// A zero distance becomes 0.1 with no horizontal speed, giving a near-vertical hop
			// whose duration is still distance over the unsplit horizontal component.
			distance = 0.1f;
			angle = Mathf.Atan2(scaledHeight, distance);
			speedSquared = distance / (Mathf.Sin(2f * angle) / GRAVITY);
			_parabolaVelocity.x = 0f;
			_parabolaVelocity.y = Mathf.Sqrt(speedSquared) * Mathf.Sin(angle);
			_flightDuration = distance / (Mathf.Sqrt(speedSquared) * Mathf.Cos(angle));
		}
		else
		{
			// Example: height 1 and distance 5 give θ = 45°, so v² = 5 × 15 = 75 and v ≈ 8.66.
			// Both components are about 6.12, the flight lasts about 0.82 seconds, and the peak is
			// about 1.25 units up.
			angle = Mathf.Atan2(scaledHeight, distance);
			speedSquared = distance / (Mathf.Sin(2f * angle) / GRAVITY);
			_parabolaVelocity.x = Mathf.Sqrt(speedSquared) * Mathf.Cos(angle);
			_parabolaVelocity.y = Mathf.Sqrt(speedSquared) * Mathf.Sin(angle);
			_flightDuration = distance / _parabolaVelocity.x;
		}
	}

	public void CreateLevelUpEffect()
	{
		// Both effects are placed at the top and root markers and attached to them, and the
		// level-up sound plays.
		fcEffectObject levelUpEffect = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.LevelUp, fcEffectMarker.GetMakerPosition(_characterObject, fcEffectMarker.eMarkingPosition.Top));
		levelUpEffect.SetMakerPosition(ref _characterObject, fcEffectMarker.eMarkingPosition.Top);
		fcEffectObject levelUpAura = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.LevelUpAura, fcEffectMarker.GetMakerPosition(_characterObject, fcEffectMarker.eMarkingPosition.Root));
		levelUpAura.SetMakerPosition(ref _characterObject, fcEffectMarker.eMarkingPosition.Root);
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.BATTLE_HERO_LEVELUP_1, true, 1f, false);
	}

	public string AbnormalAnimation(fcE_Character_State state)
	{
		string result = string.Empty;
		// Knockback states keep their own clips, so no abnormal clip is returned for them.
		if (state == fcE_Character_State.ForceMove || state == fcE_Character_State.DieForceMove)
		{
			return result;
		}
		// Priority: Stun, then Bind, then Fear or Polymorph_Sheep (both use "Fear"). After those,
		// only the move and wait states get a clip name, and other states return empty.
		if (0 < _abnormalCount[(int)fcE_ABNORMAL_TYPE.Stun])
		{
			result = "Stun";
			return result;
		}
		if (0 < _abnormalCount[(int)fcE_ABNORMAL_TYPE.Bind])
		{
			result = "Bind";
			return result;
		}
		if (0 < _abnormalCount[(int)fcE_ABNORMAL_TYPE.Fear] || 0 < _abnormalCount[(int)fcE_ABNORMAL_TYPE.Polymorph_Sheep])
		{
			result = "Fear";
			return result;
		}
		switch (state)
		{
		case fcE_Character_State.Move:
		case fcE_Character_State.SearchMove:
			// ChangeMode selects the C_ variants of the move and idle animations, as in the
			// Get*Animation helpers below.
			if (0 >= _abnormalCount[(int)fcE_ABNORMAL_TYPE.ChangeMode])
			{
				result = "Move";
				break;
			}
			result = "C_Move";
			break;
		case fcE_Character_State.Wait:
			if (0 >= _abnormalCount[(int)fcE_ABNORMAL_TYPE.ChangeMode])
			{
				result = "BattleIdle";
				break;
			}
			result = "C_BattleIdle";
			break;
		}
		return result;
	}

	public void SetReaction(ReactionInfo reactionInfo, AttackInfo attack_info)
	{
		if (_current_state == null)
		{
			return;
		}
		// Reactions apply only while the character is being knocked around (ForceMove or
		// DieForceMove), and only if the attacker can still be found.
		if (_current_state.p_state != fcE_Character_State.ForceMove && _current_state.p_state != fcE_Character_State.DieForceMove)
		{
			return;
		}
		fcCharacter character = fcSingleton<fcBattleManager>.Instance.GetCharacter(attack_info.attacker_battle_id);
		if (character == null)
		{
			return;
		}
		if (reactionInfo.animationName.Length > 0)
		{
			// "Upper_C" chains through "Upper_D" and "Upper_E" into the idle clip. Any other
			// reaction clip falls back to BattleIdle.
			if (reactionInfo.animationName == "Upper_C")
			{
				_animation.Play(reactionInfo.animationName, "Upper_D");
				_animation.AddNextAnimation("Upper_E");
				_animation.AddNextAnimation(GetBattleIdleAnimation());
			}
			else
			{
				_animation.Play(reactionInfo.animationName, "BattleIdle");
			}
		}
		switch (reactionInfo.tpye)
		{
		case ReactionType.Down:
			// A negative vertical speed makes the ongoing arc push the character downward right
			// away.
			_parabolaVelocity.y = 0f - reactionInfo.value;
			break;
		case ReactionType.Return:
			// Pushes the character value units directly away from the attacker, but only onto
			// found terrain. For example, with the attacker at (0,0,0), the character at (2,0,0)
			// and a value of 1, the new spot is (3,0,0).
			if (!(0f < reactionTime))
			{
				Vector3 normalized = (p_position - character.p_position).normalized;
				Vector3 position = p_position + normalized * reactionInfo.value;
				if (fcSingleton<fcStageManager>.Instance.GetTerrainPosition(position, out position))
				{
					SetPositionV3(position);
				}
				reactionTime = REACTION_DELAY_TIME;
			}
			break;
		}
	}

	public void UpdateAbnormalEffectPosition()
	{
		foreach (AbnormalEffectInfo value in _abnormalEffects.Values)
		{
			// Once the character is dead, each effect is told to stop looping. While alive, each
			// effect follows its marker on the body.
			if (!isLive)
			{
				value.effect.SetDestroyLoop();
			}
			else if (value.effect != null)
			{
				value.effect.transform.position = fcEffectMarker.GetMakerPosition(_characterObject, value.markingPosition);
			}
		}
	}

	public void CreateSkillSpeechBox(fcDataInfoSkill skill)
	{
		// Skills with no talk text show no speech box.
		if (!(skill._skill_Talk == string.Empty))
		{
			fcBattleUIManager.instance.CreateUI_SkillSpeechBox(this, out GameObject prefab, skill.IsSpecialSkill());
			fcBattleUI_SkillSpeechBox speechBox = prefab.GetComponent<fcBattleUI_SkillSpeechBox>();
			speechBox.SetData(this, skill, prefab);
			prefab.transform.SetAsLastSibling();
		}
	}

	public void CreateRetreatIcon(float showtime)
	{
		fcBattleUIManager.instance.CreateUI_SkillSpeechBox(this, out GameObject prefab, false);
		fcBattleUI_SkillSpeechBox speechBox = prefab.GetComponent<fcBattleUI_SkillSpeechBox>();
		speechBox.SetDataIcon(this, prefab, showtime);
	}

	private void CreateTeamObject(uint teamId)
	{
		// Ring size is the collider radius times 3 when a collider is known; otherwise it is the
		// data capsule scale.
		float size = ((!(capsuleCollider != null)) ? _characterInfo.p_Data_character._scale_capsule : (capsuleCollider.radius * 3f));
		if (fcBattleManager.GetTeamType(teamId) == fcSingleton<fcBattleManager>.Instance.myTeamType)
		{
			_teamObject = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.Team_Our, _characterObject, size);
		}
		else
		{
			_teamObject = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.Team_Enemy, _characterObject, size);
		}
		if (_teamObject != null)
		{
			// The added component ties the ring to this character, using the character's terrain
			// position.
			fcCharacterTerrainPosition terrainPosition = _teamObject.gameObject.AddComponent<fcCharacterTerrainPosition>();
			terrainPosition.SetCharacter(this);
		}
	}

	public void CreateUseSkillEffect(uint teamId)
	{
		float size = ((!(capsuleCollider != null)) ? _characterInfo.p_Data_character._scale_capsule : (capsuleCollider.radius * 3f));
		// Replaces any previous use-skill ring, so at most one exists at a time.
		if (_skillObject != null)
		{
			UnityEngine.Object.Destroy(_skillObject.gameObject);
		}
		if (fcBattleManager.GetTeamType(teamId) == fcSingleton<fcBattleManager>.Instance.myTeamType)
		{
			_skillObject = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.TEAM_Our_UseSkill, _characterObject, size);
		}
		else
		{
			_skillObject = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.TEAM_Enemy_UseSkill, _characterObject, size);
		}
		if (_skillObject != null)
		{
			fcCharacterTerrainPosition terrainPosition = _skillObject.gameObject.AddComponent<fcCharacterTerrainPosition>();
			terrainPosition.SetCharacter(this);
		}
	}

	public static void CreateCharacterShadow(GameObject character, bool is_minimap = false)
	{
		if (!(character == null))
		{
			fcShadowTextureRenderer shadowRenderer = character.GetComponentInChildren<fcShadowTextureRenderer>();
			if (null != shadowRenderer && shadowRenderer.Initialize())
			{
				shadowRenderer.UpdateScale(character.transform.localScale.x, character.transform.localScale.y);
				// On the minimap, the shadow plane is moved under the character and rescaled by
				// the parent's scale, replacing the scale set just before.
				if (is_minimap && (bool)shadowRenderer.shadow_plane)
				{
					shadowRenderer.shadow_plane.transform.position = character.transform.position;
					if ((bool)character.transform.parent)
					{
						shadowRenderer.UpdateScale(character.transform.parent.transform.localScale.x, character.transform.parent.transform.localScale.y);
					}
				}
			}
		}
	}

	public void DestroyEffect()
	{
		// Abnormal effects are released through their own stop, and the dictionary is emptied so
		// UpdateAbnormalEffectPosition no longer touches them.
		foreach (AbnormalEffectInfo value in _abnormalEffects.Values)
		{
			value.effect.SetDestroyLoop();
		}
		_abnormalEffects.Clear();
		if (_teamObject != null)
		{
			UnityEngine.Object.Destroy(_teamObject.gameObject);
		}
		if (_skillObject != null)
		{
			UnityEngine.Object.Destroy(_skillObject.gameObject);
		}
	}

	private void CreateEmoticonObject()
	{
		if (!(null == fcBattleUIManager.instance))
		{
			// Only built when the battle UI exists. The emoticon is bound to this character's
			// object.
			fcBattleUIManager.instance.CreateUI_Emoticon(out GameObject prefab);
			_emoticon = prefab.GetComponent<fcBattleUI_Emoticon>();
			_emoticon.InitEmoticon(_characterObject);
		}
	}

	public void SetSkillInfo(BattleRoomHeroInfo info)
	{
		// The gauge max comes from the first gauge-passive skill only; without one it stays at its
		// previous value, initially 0.
		List<fcDataInfoSkill> list = _characterInfo.p_Data_character.FindSkillDataList(fcE_SKILL_TYPE.GaugePassive);
		if (list.Count > 0)
		{
			_skillGaugeCount_Max = list[0]._skillGaugePassiveCount;
		}
		for (int i = 0; i < fcE_CONST.MAX_SKILL_COUNT; i++)
		{
			HeroSkillInfo value = null;
			// Key 0 marks an empty slot. Known keys are updated in place and new ones are added.
			// Entries not present in info are never removed.
			if (info.skill_key[i] != 0)
			{
				if (_skillInfo.TryGetValue(info.skill_key[i], out value))
				{
					value.hero_no = info.hero_no;
					value.skill_key = info.skill_key[i];
					value.skill_level = info.skill_level[i];
				}
				else
				{
					value = new HeroSkillInfo();
					value.hero_no = info.hero_no;
					value.skill_key = info.skill_key[i];
					value.skill_level = info.skill_level[i];
					_skillInfo.Add(value.skill_key, value);
				}
			}
		}
	}

	public void AttackTargetEffect()
	{
		fcEffectObject targetEffect = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.AttackTarget, fcEffectMarker.GetMakerPosition(_characterObject, fcEffectMarker.eMarkingPosition.Top));
		targetEffect.SetMakerPosition(ref _characterObject, fcEffectMarker.eMarkingPosition.Top);
		targetEffect.SetDestroyLoop(1f);
		fcEffectObject targetBottomEffect = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.AttackTargetBottom, fcEffectMarker.GetMakerPosition(_characterObject, fcEffectMarker.eMarkingPosition.Root));
		targetBottomEffect.SetMakerPosition(ref _characterObject, fcEffectMarker.eMarkingPosition.Root);
		targetBottomEffect.SetDestroyLoop(1f);
	}

	public void Update()
	{
		_damage_tick += Time.deltaTime;
		// Keeps the timer from growing without bound. p_DamageFontCount only compares it against
		// 0.5.
		if (_damage_tick > 10f)
		{
			_damage_tick = 0f;
		}
		// Alive time counts only while a live character is in an active fighting phase of the
		// battle.
		if (isLive && fcSingleton<fcBattleManager>.Instance.p_current_state != null && fcSingleton<fcBattleManager>.Instance.p_current_state.p_state == fcE_Battle_State.Fighting && fcSingleton<fcBattleManager>.Instance.p_current_state is fcBattleStateFighting && ((fcBattleStateFighting)fcSingleton<fcBattleManager>.Instance.p_current_state).p_Fighting)
		{
			_alive_tick += Time.deltaTime;
		}
		bool updateCooldowns = true;
		if (_current_state != null)
		{
			_current_state.Update();
			// Checked after the state update, so a character that just died skips cooldown
			// handling in the same frame.
			if (_current_state.p_state == fcE_Character_State.Dead)
			{
				updateCooldowns = false;
			}
		}
		if (updateCooldowns)
		{
			UpdateUsedSkillCoolTime();
			ReleaseUsedSkillCoolTimeInfo();
		}
		// Runs every frame, so abnormal effects follow the body and are released on death.
		UpdateAbnormalEffectPosition();
	}

	public void OnDead()
	{
		if (p_emoticon != null)
		{
			p_emoticon.SetEmoticon(fcBattleUI_Emoticon.EmoticonType.None);
		}
		fcCharacterFX.DisableOutLine(characterObject);
		if (abnormalController != null)
		{
			abnormalController.OnDeadAbnoraml();
		}
		fcSingleton<fcBattleManager>.Instance.DestroyTargetEffect(this);
		if (_dead_timer == null)
		{
			// The dead timer is started once and given 4 seconds and the create type. A later
			// OnDead keeps the existing timer.
			_dead_timer = fcTimer_CharacterDead.Begin(characterObject, 4f, characterInfo.p_Character_create_type);
		}
		ResetUsedSkillCoolTimeInfo();
		_dead_timestemp = DateTime.Now.Ticks;
		_isLiveInBattle = false;
		// Only illusions end their force field and outline. Created and summoned units need
		// nothing extra here.
		switch (characterInfo.p_Character_create_type)
		{
		case HERO_CREATE_TYPE.Create:
		case HERO_CREATE_TYPE.Summon:
			break;
		case HERO_CREATE_TYPE.Illusion:
			fcTimer_ForceField.End(_characterObject, 4f);
			fcCharacterFX.DisableOutLine(_characterObject);
			break;
		}
	}

	public void ChangeState(fcE_Character_State state, HeroStateInfo info = null)
	{
		// The old state ends before the new one starts, and the new state receives the old state's
		// value. With no prior state, Wait is passed.
		fcE_Character_State state2 = fcE_Character_State.Wait;
		if (_current_state != null)
		{
			_current_state.End();
			state2 = _current_state.p_state;
		}
		_current_state = GetState(state);
		if (_current_state != null)
		{
			_current_state.Start(info, state2);
		}
	}

	public fcCharacterState GetState(fcE_Character_State state)
	{
		// Count maps to null, which leaves the character with no current state.
		if (state == fcE_Character_State.Count)
		{
			return null;
		}
		return _state[(int)state];
	}

	public static fcE_Character_State GetCharacterState(fcHeroState hero_state)
	{
		switch (hero_state)
		{
		case fcHeroState.HS_MOVE:
			return fcE_Character_State.Move;
		case fcHeroState.HS_WAIT:
			return fcE_Character_State.Wait;
		case fcHeroState.HS_SEARCH_MOVE:
			return fcE_Character_State.SearchMove;
		case fcHeroState.HS_ATTACK:
			return fcE_Character_State.Attack;
		case fcHeroState.HS_SKILL_ATTACK:
			return fcE_Character_State.SkillAttack;
		case fcHeroState.HS_FLEE_ATTACK:
			return fcE_Character_State.FleeAttack;
		case fcHeroState.HS_FORCE_MOVE:
			return fcE_Character_State.ForceMove;
		case fcHeroState.HS_DEAD:
			return fcE_Character_State.Dead;
		case fcHeroState.HS_WAITING_MOVE:
			return fcE_Character_State.WaitingMove;
		case fcHeroState.HS_FEAR_MOVE:
			return fcE_Character_State.FearMove;
		case fcHeroState.HS_RUSH:
			return fcE_Character_State.Rush;
		case fcHeroState.HS_SPAWN:
			return fcE_Character_State.Spawn;
		case fcHeroState.HS_WB_POWERUP:
			return fcE_Character_State.WorldBossPowerUp;
		case fcHeroState.HS_RETREAT:
			return fcE_Character_State.Retreat;
		// Unmapped states, including DieForceMove, Jump, Casting and Result, become Count. Passing
		// Count to ChangeState clears the current state.
		default:
			return fcE_Character_State.Count;
		}
	}

	public string GetAbnormalAnimation()
	{
		// Same priority as AbnormalAnimation, without the state filter, and no fallback clip.
		string result = string.Empty;
		if (0 < _abnormalCount[(int)fcE_ABNORMAL_TYPE.Stun])
		{
			result = "Stun";
			return result;
		}
		if (0 < _abnormalCount[(int)fcE_ABNORMAL_TYPE.Bind])
		{
			result = "Bind";
			return result;
		}
		if (0 < _abnormalCount[(int)fcE_ABNORMAL_TYPE.Fear] || 0 < _abnormalCount[(int)fcE_ABNORMAL_TYPE.Polymorph_Sheep])
		{
			result = "Fear";
			return result;
		}
		return result;
	}

	public string GetMoveAnimaion()
	{
		if (0 < _abnormalCount[(int)fcE_ABNORMAL_TYPE.ChangeMode])
		{
			return "C_Move";
		}
		return "Move";
	}

	public string GetBattleIdleAnimation()
	{
		if (0 < _abnormalCount[(int)fcE_ABNORMAL_TYPE.ChangeMode])
		{
			return "C_BattleIdle";
		}
		return "BattleIdle";
	}

	public string GetNormalAttackAnimation()
	{
		if (0 < _abnormalCount[(int)fcE_ABNORMAL_TYPE.ChangeMode])
		{
			return "C_Attack1";
		}
		return "Attack1";
	}

	public void CameraSkillOneExecute()
	{
		if (fcSingleton<fcBattleManager>.Instance.battleCamera == null)
		{
			return;
		}
		if (fcSingleton<fcBattleManager>.Instance.battleCamera.p_camera_mode != fcBattleCamera.CameraMode.Battle_CharacterFocusView)
		{
			return;
		}
		// Each skill key triggers the cue once until its cooldown record is released or reset.
		if (_OnCameraSkillKeys.Contains(useSkillKey))
		{
			return;
		}
		fcDataInfoHero heroData = characterData as fcDataInfoHero;
		if (heroData != null)
		{
			fcDataInfoSkill dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(useSkillKey, fcE_DATAINFO_TYPE.Skill);
			if (dataInfo == null)
			{
				return;
			}
			_OnCameraSkillKeys.Add(useSkillKey);
			if (dataInfo.IsSpecialSkill())
			{
				string heroMentSound = fcSingleton<fcDataManager>.Instance.GetHeroMentSound(fcE_HeroMentSoundType.AwakeningSkillMent, characterData._hero_prefab, characterData._heroRarity);
				if (heroMentSound.Length > 0)
				{
					fcSingleton<fcSoundManager>.Instance.PlaySound(heroMentSound, true, fcE_SOUND_MIXER_GROUP.Battle_Voice, 1f, true);
				}
			}
			else
			{
				fcE_HeroMentSoundType mentType = fcE_HeroMentSoundType.CriticalMent;
				// The ment type switches to the low-HP line when the HP ratio is at or below the
				// configured percentage divided by 100. For example, a setting of 30 becomes a
				// threshold of 0.3.
				if (characterInfo.p_Hp / characterInfo.p_Max_hp <= fcSingleton<fcDataManager>.Instance._other_data._critical_hp_ment_condition / 100f)
				{
					mentType = fcE_HeroMentSoundType.CriticalHpMent;
				}
				string criticalMentSound = fcSingleton<fcDataManager>.Instance.GetHeroMentSound(mentType, heroData._hero_prefab, heroData._heroRarity);
				if (criticalMentSound.Length > 0)
				{
					fcSingleton<fcSoundManager>.Instance.PlaySoundCharacterCritivalMent(characterObject, criticalMentSound, fcE_SOUND_MIXER_GROUP.Battle_Voice);
					_characerFocus_CriticalSoundOn = true;
				}
			}
		}
		// The cutscene sound and critical-hit UI play after the hero voice branch. Only the
		// focus-view check, the repeat check and a missing skill record return early.
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.SKILL_CUTSCENE_CRITICAL, true, 1f, true);
		fcBattleUIManager.instance.CreateCriticalHitUI();
	}

	public void CameraSkillExecuteEnd()
	{
		// The focus-sound flag is cleared only when a battle camera exists and has left the
		// character focus view.
		if (!(fcSingleton<fcBattleManager>.Instance.battleCamera == null) && fcSingleton<fcBattleManager>.Instance.battleCamera.p_camera_mode != fcBattleCamera.CameraMode.Battle_CharacterFocusView)
		{
			_characerFocus_CriticalSoundOn = false;
		}
	}
}
