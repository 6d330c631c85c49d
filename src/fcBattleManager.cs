/*
 * Holds the state of a single battle as a singleton and runs it frame by frame. StartBattle
 * creates the battle state objects and sets the step to CheckSceneLoaded. Update then waits for
 * the battle scene, enters MoveNext (or Fighting when reconnecting), and afterwards ticks the
 * current state, every character and the bullet manager each frame. Incoming attacks are split
 * across the attacker's animation attack frames into pending fcBattleAttackInfo records, and
 * SetDamage applies HP changes. UpdateFighting ages those records and the cooldown timers, and
 * Clear tears everything down between battles. Mode-specific data for outpost, world boss, arena
 * and training lives in the same object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class fcBattleManager : fcSingleton<fcBattleManager>
{
    #region Private Member Variable

    /// <summary>
    /// State object that receives Update while the step is Run. ChangeState is the only writer, and
    /// it can become null when the requested slot in _state was never created, for example
    /// fcE_Battle_State.None.
    /// </summary>
    fcBattleState                           _current_state;
    /// <summary>
    /// One slot per fcE_Battle_State value, indexed by the enum's integer value. StartBattle fills
    /// only the MoveNext, Cutscene, Fighting and Result slots and never replaces a slot that is
    /// already filled, so these objects are reused across battles.
    /// </summary>
    fcBattleState[]                         _state                          = new fcBattleState[(int)fcE_Battle_State.Count];

    /// <summary>
    /// Every spawned character, keyed by battle id. _hero_list and _monster_list hold the same
    /// objects split by isOurTeam, so any removal has to touch the matching sub-map as well.
    /// </summary>
    Dictionary<ushort, fcCharacter>         _character_list                 = new Dictionary<ushort, fcCharacter>();
    Dictionary<ushort, fcCharacter>         _hero_list                      = new Dictionary<ushort, fcCharacter>();
    Dictionary<ushort, fcCharacter>         _monster_list                   = new Dictionary<ushort, fcCharacter>();
    /// <summary>
    /// Monsters that are no longer live. They have already been taken out of the lookup maps, but
    /// UpdateCharacterState keeps updating them so their death can play out. DestroyMonster
    /// destroys the finished ones, empties this list and refills it on every call.
    /// </summary>
    List<fcCharacter>                       _monster_destroy_list           = new List<fcCharacter>();

    /// <summary>
    /// Abnormal infos waiting for their target character. CreateChacter applies and removes every
    /// entry whose target_uid matches the character it has just created.
    /// </summary>
    List<AbnormalInfo>                      _lstAbnormalInfo                = new List<AbnormalInfo>();
    List<HeroSkillCoolTimeInfo>             _lstHeroSkillCoolTime           = new List<HeroSkillCoolTimeInfo>();

    /// <summary>
    /// Cleared together with the characters in Clear, so it never holds references to destroyed
    /// characters.
    /// </summary>
    List<fcCharacter>                       _lstSelectCharacter             = new List<fcCharacter>();

    Dictionary<ushort, MovePositionInfo>    _dicMoveInfos                   = new Dictionary<ushort, MovePositionInfo>();

    /// <summary>
    /// Difficulty chosen for a mission. It starts at 1 and is only changed through the property.
    /// </summary>
    int                                     _selectMissionDifficulty        = 1;
    int                                     _select_continent               = 1;

    /// <summary>
    /// Drives Update. None does nothing, CheckSceneLoaded polls until the battle scene is loaded,
    /// and Run ticks the battle. StartBattle sets CheckSceneLoaded and Clear sets None.
    /// </summary>
    fcBattleManager.Step                    _step;

    /// <summary>
    /// Holds one reserved battle id and skill key pair. SetReserveUseSkill overwrites it and Reset
    /// clears it, so only the most recent reservation is kept.
    /// </summary>
    ReserveUseSkillInfo                     _reserveUseSkillInfo            = new ReserveUseSkillInfo();

    /// <summary>
    /// Pre-battle snapshot used to compute result deltas. It is created once and refilled through
    /// its Reset and SetDeck methods.
    /// </summary>
    fcBattleManager.BattleResultInfo        _battleResultInfo               = new fcBattleManager.BattleResultInfo();
    /// <summary>
    /// When true, the CheckSceneLoaded step skips MoveNext, starts the battle UI and enters
    /// Fighting directly.
    /// </summary>
    bool                                    _isReConnect                    = false;
    /// <summary>
    /// Damage records keyed by the id that MakeDamageId builds. AddDamageInfo appends copies under
    /// each id and Clear empties the map.
    /// </summary>
    Dictionary<ulong, List<AttackDamageInfo>> _dicDamageInfo                = new Dictionary<ulong, List<AttackDamageInfo>>();

    // 전투 preload 타입.
    fcE_Preload_Type                        _current_preload_type           = fcE_Preload_Type.Battle1;

    const float                             MOVE_SEND_TIME                  = 0.5f;
    /// <summary>
    /// Used both as the hit-colour flash duration in SetDamage and as the exposure drop in
    /// _UseSkillTimer.
    /// </summary>
    const float                             SELECT_DELAY_TIME               = 0.2f;
    const float                             ATAACK_TOUCH_TIME               = 0.5f;

    #endregion Private Member Variable

    #region Character

    /// <summary>
    /// Name given to the GameObject that parents every character object. Destroying that object in
    /// Clear removes all character objects under it at once.
    /// </summary>
    public const string CHARACTER_OBJECT_ROOT_NAME                          = "Root_CharacterObject";
    /// <summary>
    /// Created lazily by CreateCharacterObjectRoot on the first CreateChacter call, then destroyed
    /// and set back to null in Clear.
    /// </summary>
    GameObject                              _characterObjectRoot            = null;

    protected ushort                        _enemySelectId                  = 0;

    #endregion Character

    #region Stage
    /// <summary>
    /// Incremented only when a new character is created whose team type equals that of myTeamId,
    /// and reset to 0 in Clear.
    /// </summary>
    int                                     _ourCharacterCount              = 0;
    /// <summary>
    /// Set only through SetSelectStageKey, which also refreshes _selectStageData and moves the old
    /// key into _previousStageKey.
    /// </summary>
    int                                     _selectStageKey                 = 0;
    fcDataInfoStage                         _selectStageData                = null;
    /// <summary>
    /// Selects which deck, preload list, pause rule, timer formula and damage-score rule apply to
    /// the battle.
    /// </summary>
    StageType                               _currentStageType;
    StageType                               _prevPlayedStageType;

    #endregion Stage

    #region Tutorial
    int                                     _previousStageKey               = 0;
    /// <summary>
    /// While true, _EnemyTarget ignores screen taps before doing any raycast.
    /// </summary>
    bool                                    _bEventIgnore                   = false;
    #endregion Tutorial

    #region Autoplay
    /// <summary>
    /// Loaded from the "AUTO_PLAY" user config entry in StartBattle, which overwrites the field's
    /// current value.
    /// </summary>
    bool                                    _isAutoPlay                     = false;
    #endregion Autoplay

    #region Cutscene

    /// <summary>
    /// SetDamage and SetBattleCameraMode dereference this field without a null check, so it must be
    /// assigned through the property before the first hit or camera mode change.
    /// </summary>
    fcBattleCamera                          _battleCamera                   = null;
    
    #endregion Cutscene

    #region Battle Result

    BattleResult                            _battleResult                   = BattleResult.None;

    #endregion Battle Result

    #region Battle Time
    /// <summary>
    /// Packed team id: the TeamType sits in the upper 16 bits and the team number in the lower 16
    /// bits, as built by CreateTeamId.
    /// </summary>
    uint                                    _myTeamId                       = 0;
    bool                                    _isBattlePause                  = false;
    /// <summary>
    /// Remaining time in seconds. SetBattleTime sets it, and _UpdateBattleTimer lowers it by
    /// Time.deltaTime each Fighting update with a floor of 0.
    /// </summary>
    float                                   _remainBattleTime               = 0f;
    /// <summary>
    /// Elapsed time last reported through SetBattleTime. It is the base of both the remaining-time
    /// formula and _battleTime.
    /// </summary>
    float                                   _serverBattleTime               = 0f;
    bool                                    _isBattleProgress               = false;
    /// <summary>
    /// Elapsed battle time. StartBattle resets it to 0, SetBattleTime overwrites it, and it
    /// advances only while _isBattleProgress is true and _isBattlePause is false.
    /// </summary>
    float                                   _battleTime                     = 0f;
    #endregion Battle Time

    #region BossRush

    // 스킬 카메라 조절시 쓰는 타이머
    float                                   _useSkillTimer                  = 0f;
    /// <summary>
    /// Second exposure phase. _UseSkillTimer raises it back toward the light-map intensity after
    /// _useSkillTimer has dimmed the scene.
    /// </summary>
    float                                   _useSkillTimer2                 = 0f;

    #endregion BossRush

    #region Big Damage

    // 조준 쿨타임 ( 조준 쿨타임동안 스킬 못씀, 10%(조절 가능) 데미지 감소 )
    float                                   _heroControlCoolTime            = 0f;
    // 조준 패킷 딜레이 타임
    float                                   _targetSelectSendTime           = 0f;

    #endregion Big Damage

    #region Attack Target
    /// <summary>
    /// Reset to 0 in Clear together with the other per-battle target state.
    /// </summary>
    ushort                                  _attackTargetBattleId           = 0;
    /// <summary>
    /// Marker controllers built in StartBattle from effect file names. ActiveTargetEffect and
    /// DestroyTargetEffect skip them while they are null.
    /// </summary>
    AttackTargetEffect                      _targetEffect_OurTeam           = null;
    AttackTargetEffect                      _targetEffect_Enemy             = null;
    #endregion Attack Target

    #region Outpost

    /// <summary>
    /// Match entries of both sides. heroDefenseEnemyInfo returns the first entry whose player
    /// number is not the local player's.
    /// </summary>
    List<HeroDefenseMatchInfo>              _heroDefenseMatchInfo           = new List<HeroDefenseMatchInfo>();
    List<HeroInfo>                          _lstHeroDefenseEnemyHeroKey     = new List<HeroInfo>();
    /// <summary>
    /// Starts at 1 and returns to 1 in Clear.
    /// </summary>
    int                                     _outpostStep                    = 1;
    /// <summary>
    /// Refilled by _UpdateHeroDefnseMana each Fighting update, never past the truncated
    /// _maxHeroDefenseMana.
    /// </summary>
    float                                   _currentHeroDefenseMana         = 0f;
    float                                   _maxHeroDefenseMana             = 0f;
    int                                     _outpostDay                     = 0;
    int                                     _outpostPoint                   = 0;
    OutpostResultInfo                       _outpostResultInfo              = new OutpostResultInfo();
    /// <summary>
    /// Running damage scores that SetDamage adds to when the attacker and target belong to
    /// different team types.
    /// </summary>
    protected float                         _playerTeamTotalDamageScore     = 0f;
    protected float                         _enemyTeamTotalDamageScore      = 0f;

    #endregion Outpost

    #region World Boss

    fcDataInfoWorldBossData                 _worldBossData                  = null;
    WorldBossInfo                           _worldBossInfo                  = new WorldBossInfo();
    /// <summary>
    /// Fixed array of 100 slots. The worldBossRankInfos setter fills it lazily and copies into
    /// existing objects, so the array reference itself never changes.
    /// </summary>
    WorldBossRankInfo[]                     _worldBossRankInfos             = new WorldBossRankInfo[100];
    int                                     _worldBossMaxDamage             = 0; // 내가찍은 데미지
    int                                     _worldBossCurrentRanking        = 0; // 내가 찍은 현재 랭킹
    bool                                    _worldBossReweardGet            = false;        
    int                                     _worldBossMaxRaning             = 0;
    /// <summary>
    /// Result of CheckStageClear for the selected stage, captured once in StartBattle.
    /// </summary>
    bool                                    _check_clear                    = false;
    bool                                    isEnableEnemyTargetting         = false;

    /// <summary>
    /// Sums of the attack, defence and heal values of every log passed to SetBattleResultLog since
    /// the last call with is_start set.
    /// </summary>
    float                                   _battle_Attack_total            = 0.0f;
    float                                   _battle_Defence_total           = 0.0f;
    float                                   _battle_Heal_total              = 0.0f;

    #endregion World Boss

    #region Arena
    ArenaEnemyRankInfo                      _selectedArenaEnemy             = new ArenaEnemyRankInfo();
    ArenaEnemyDeck                          _selectArenaEnemyDeck           = new ArenaEnemyDeck();
    #endregion Arena

    #region BattleLog
    /// <summary>
    /// Copies of the hero battle logs. p_Hero_battle_log returns a new array on each read, so
    /// callers cannot modify this list.
    /// </summary>
    List<HeroBattleLog>                     _hero_battle_log_list           = new List<HeroBattleLog>();

    #endregion

    /// <summary>
    /// Maximum and average training DPS. They are set only through UpdateTraingMaxDps and
    /// UpdateTraingAvgDps and reset to 0 in Clear.
    /// </summary>
    int                         _traing_dps_max                 = 0;
    int                         _traing_dps_avg                 = 0;

    /// <summary>
    /// World boss score. StartWorldBoss seeds it from a server total, AddWorldBossDamageInGame adds
    /// scaled damage to it, and UpdateWorldBossBerserk overwrites it.
    /// </summary>
    float                       _worldBossScore_Total           = 0f;
    int                         _worldBoss_berserk_step         = 0;
    /// <summary>
    /// While true, AddWorldBossDamageInGame ignores new damage.
    /// </summary>
    bool                        _worldBossScoreHold             = false;

    public long                 _select_region_boss_no          = 0;

    /// <summary>
    /// Camera mode last requested. SetBattleCameraMode compares against it and skips the camera
    /// call when the mode is unchanged, and the CheckSceneLoaded step resets it to Battle.
    /// </summary>
    fcBattleCamera.CameraMode _battleCameraMode = fcBattleCamera.CameraMode.Battle;


    // 스킬 처리 ( 연속 스킬 처리 )
    Dictionary<int, List<fcBattleAttackInfo>> _dicBattleAttackInfo = new Dictionary<int, List<fcBattleAttackInfo>>();
    // 미스건 처리 ( 참조 하지 않는 스킬 )
    Dictionary<int, List<fcBattleAttackInfoMissing>> _dicBattleAttackInfoMissing = new Dictionary<int, List<fcBattleAttackInfoMissing>>();
    // 체인하고 있는 체인 스킬 카운팅 
    List<fcBattleAttackInfoChain> _lstChainBulletHashKey = new List<fcBattleAttackInfoChain>();
    // 광역 스킬 처리 
    Dictionary<int, List<fcWideAreaAttackInfo>> _dicWideAreaAttackInfo = new Dictionary<int, List<fcWideAreaAttackInfo>>();

    #region Result log
    /// <summary>
    /// Set by SetBattleStep_FinalSlowMotion to record whether the result was requested while the
    /// state was not Fighting. Clear resets it.
    /// </summary>
    bool _alreadyfinish                                                     = false;

    #endregion Result log

    #region Battle Speed Up
    /// <summary>
    /// Current speed multiplier choice. p_Current_Battle_Speed maps it to a float.
    /// </summary>
    BATTLE_SPEED_TYPE                       _current_Battle_Speed_Type      = BATTLE_SPEED_TYPE.BS_1_0X;

    #endregion Battle Speed Up

    #region Target
    /// <summary>
    /// Effect names without extension, read from the effect manager's list in StartBattle and used
    /// to build the two target markers.
    /// </summary>
    string                                  _attackTargetEffect             = string.Empty;
    string                                  _attackTargetBottomEffect       = string.Empty;
    string                                  _attacKTargetEffect_Enemy       = string.Empty;
    #endregion Target
   
    #region Property

    public fcBattleState p_current_state
    {
        get
        {
            return _current_state;
        }
    }

    public bool isReConnect
    {
        get
        {
            return _isReConnect;
        }
        set
        {
            _isReConnect = value;
        }
    }
    public GameObject characterObjectRoot
    {
        get
        {
            return _characterObjectRoot;
        }
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so adding or removing through it bypasses
    /// the hero and monster sub-maps.
    /// </summary>
    public Dictionary<ushort, fcCharacter> p_character_list
    {
        get
        {
            return _character_list;
        }
    }

    public Dictionary<ushort, fcCharacter> p_hero_list
    {
        get
        {
            return _hero_list;
        }
    }

    public Dictionary<ushort, fcCharacter> p_monster_list
    {
        get
        {
            return _monster_list;
        }
    }

    public List<AbnormalInfo> lstAbnormalInfo
    {
        get { return _lstAbnormalInfo; }
    }

    public List<HeroSkillCoolTimeInfo> lstHeroSkillCoolTime
    {
        get { return _lstHeroSkillCoolTime; }
    }

    public List<fcCharacter> lstSelectCharacter
    {
        get
        {
            return _lstSelectCharacter;
        }
    }

    // 미션에서 선택된 난이도
    public int selectMissionDifficulty
    {
        get
        {
            return _selectMissionDifficulty;
        }
        set
        {
            _selectMissionDifficulty = value;
        }
    }

    public int p_select_continent
    {
        get { return _select_continent; }
        set { _select_continent = value; }
    }


    public int SelectStageKey
    {
        get
        {
            return _selectStageKey;
        }
    }

    public fcDataInfoStage selectStageData
    {
        get
        {
            return _selectStageData;
        }
    }

    /// <summary>
    /// Keeps the outgoing key as the previous key and looks up the stage data for the new key.
    /// Later code such as CollectPreloadAssetSecond and SetBattleTime dereferences that data.
    /// </summary>
    public void SetSelectStageKey(int stageKey)
    {
        _previousStageKey = _selectStageKey;
        _selectStageKey = stageKey;
        _selectStageData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(stageKey, fcE_DATAINFO_TYPE.Stage);
    }

    public int previousStageKey
    {
        get
        {
            return _previousStageKey;
        }
        set
        {
            _previousStageKey = value;
        }
    }

    public bool isAutoPlay
    {
        get { return _isAutoPlay; }
        set { _isAutoPlay = value; }
    }

    /// <summary>
    /// The assigned camera must not be null, because the setter immediately reads its components.
    /// The setter removes the camera's AudioListener and moves the sound manager's parent object
    /// under the camera's transform.
    /// </summary>
    public fcBattleCamera battleCamera
    {
        get { return _battleCamera; }
        set
        {
            _battleCamera = value;
            AudioListener audioListener = _battleCamera.GetComponent<AudioListener>();
            if(audioListener != null)
            {
                UnityEngine.Object.Destroy(audioListener);
            }
            fcSingleton<fcSoundManager>.Instance.SetParentSoundObject(_battleCamera.gameObject.transform);
        }
    }

    public BattleResult battleResult
    {
        get { return _battleResult; }
        set { _battleResult = value; }
    }

    public ReserveUseSkillInfo reserveUseSkillInfo
    {  
        get { return _reserveUseSkillInfo; }
    }
    public float useSkillTimer
    {  
        get { return _useSkillTimer; }
        set { _useSkillTimer = value; }
    }
    public float useSkillTimer2
    {
        get { return _useSkillTimer2; }
        set { _useSkillTimer2 = value; }
    }

    public BattleResultInfo battleResultInfo
    {
        get { return _battleResultInfo; }
    }

    public uint myTeamId
    {
        get { return _myTeamId; }
        set { _myTeamId = value; }
    }

    /// <summary>
    /// Derived on every read from the upper 16 bits of myTeamId.
    /// </summary>
    public TeamType myTeamType
    {
        get { return GetTeamType(_myTeamId); }
    }

    public bool isBattlePause
    {
        get { return _isBattlePause; }
        set { _isBattlePause = value; }
    }

    public float RemainBattleTime
    {
        get { return _remainBattleTime; }
        set { _remainBattleTime = value; }
    }

    public float serverBattleTime
    {
        get { return _serverBattleTime; }
        set { _serverBattleTime = value; }
    }

    public bool p_IsBattleProgress
    {
        get { return _isBattleProgress; }
        set { _isBattleProgress = value; }
    }

    public float p_BattleTime
    {
        get { return _battleTime; }
    }

    public fcE_Preload_Type p_current_preload_type
    {
        get
        {
            return _current_preload_type;
        }

        set
        {
            _current_preload_type = value;
        }
    }

    /// <summary>
    /// Concatenates the decimal text of the attacker and the skill key and parses the result. For
    /// example, attacker 12 and skill 3401 give "123401", which becomes 123401. A negative argument
    /// puts a minus sign in the text, which makes ulong.Parse throw.
    /// </summary>
    public ulong MakeDamageId(int skill_key, int attacker)
    {
        return (ulong.Parse(attacker.ToString() + skill_key.ToString()));
    }

    public float heroControlCoolTime
    {
        get { return _heroControlCoolTime; }
        set { _heroControlCoolTime = value; }
    }

    public StageType currentStageType
    {
        get { return _currentStageType; }
        set { _currentStageType = value; }
    }

    public StageType prevPlayedStageType
    {
        get { return _prevPlayedStageType; }
    }

    /// <summary>
    /// Reads the value that SetLastPlayStageKey stores in the user config; nothing is cached here.
    /// </summary>
    public int lastPlayedMissionStage
    {
        get { return fcSingleton<fcUserConfig>.Instance.lastPlayMissionStageKey; }
    }

    public List<HeroDefenseMatchInfo> heroDefenseMatchInfo
    {
        get
        {
            return _heroDefenseMatchInfo;
        }
    }

    public List<HeroInfo> lstHeroDefenseEnemyHeroKey
    {
        get
        {
            return _lstHeroDefenseEnemyHeroKey;
        }
    }

    public int outpostStep
    {
        get { return _outpostStep; }
        set { _outpostStep = value; }
    }

    public int outpostDay
    {
        get { return _outpostDay; }
        set { _outpostDay = value; }
    }

    public int outpostPoint
    {
        get { return _outpostPoint; }
        set { _outpostPoint = value; }
    }

    public OutpostResultInfo outpostResultInfo
    {
        get { return _outpostResultInfo; }
        set { _outpostResultInfo = value; }
    }

    public float playerTeamTotalDamageScore
    {
        get
        {
            return _playerTeamTotalDamageScore;
        }
        set
        {
            _playerTeamTotalDamageScore = value;
        }
    }

    public float enemyTeamTotalDamageScore
    {
        get
        {
            return _enemyTeamTotalDamageScore;
        }
        set
        {
            _enemyTeamTotalDamageScore = value;
        }
    }

    /// <summary>
    /// Linear scan that returns the first match entry whose _player_no differs from the local
    /// player's number, or null when every entry is the local player's or the list is empty.
    /// </summary>
    public HeroDefenseMatchInfo heroDefenseEnemyInfo
    {
        get
        {
            foreach (HeroDefenseMatchInfo item in _heroDefenseMatchInfo)
            {
                if (item._player_no != (long)fcSingleton<fcPlayerInfo>.Instance.p_player_no)
                    return item;
            }
            return null;
        }
    }

    public fcBattleCamera.CameraMode battleCameraMode
    {
        get { return _battleCameraMode; }
    }

    public bool p_check_clear
    {
        get { return _check_clear; }
    }

    public bool p_isEnableEnemyTargetting
    {
        get
        {
            return isEnableEnemyTargetting;
        }

        set
        {
            isEnableEnemyTargetting = value;
        }
    }

    public bool p_Alreadyfinish
    {
        get { return _alreadyfinish; }
    }

    public BATTLE_SPEED_TYPE p_Current_Battle_Speed_Type
    {
        get { return _current_Battle_Speed_Type; }
    }

    /// <summary>
    /// Maps the speed enum to a multiplier. BS_1_0X and any value not listed fall through to 1.0.
    /// </summary>
    public float p_Current_Battle_Speed
    {
        get
        {
            switch(_current_Battle_Speed_Type)
            {
                case BATTLE_SPEED_TYPE.BS_1_5X:
                    return 1.5f;
                case BATTLE_SPEED_TYPE.BS_2_0X:
                    return 2.0f;
                case BATTLE_SPEED_TYPE.BS_3_0X:
                    return 3.0f;
                case BATTLE_SPEED_TYPE.BS_4_0X:
                    return 4.0f;
                default:
                    return 1.0f;
            }
        }
    }

    /// <summary>
    /// The default StageType.Count means the choice only applies to the current battle. Any other
    /// stage type also saves the choice in the user config for that stage type.
    /// </summary>
    public void SetBattleSpeedType(BATTLE_SPEED_TYPE type, StageType stageType = StageType.Count)
    {
        _current_Battle_Speed_Type = type;

        // 선택한 배속을 저장
        if (stageType != StageType.Count)
            fcSingleton<fcUserConfig>.Instance.SetBattleSpeedType(stageType, _current_Battle_Speed_Type);
    }

    /// <summary>
    /// Returns 0 for stage types where speed-up is not available. For other stage types it reads
    /// the saved speed: a speed above 1.5x is returned only when the player has the speed buff,
    /// otherwise 0. A speed of 1.5x or below is returned as its enum byte value.
    /// </summary>
    public byte GetBattleSpeedTypeRequest(StageType stagetype)
    {
        if (IsBattleSpeedBuff_AvailableStage(stagetype) == false)
            return 0;

        // 저장된 배속을 가져와서 1.5배속보다 빠르면 배속 통행권이 있는지 확인한다.
        BATTLE_SPEED_TYPE type = fcSingleton<fcUserConfig>.Instance.GetBattleSpeedType(stagetype);
        if(type > BATTLE_SPEED_TYPE.BS_1_5X)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.GetBattleSpeedBuff_Available())
            {
                 return (byte)type;
            }
            return 0;
        }

        return (byte)type;
    }

    /// <summary>
    /// Tutorial and the Count sentinel are the only stage types excluded.
    /// </summary>
    public bool IsBattleSpeedBuff_AvailableStage( StageType stagetype)
    {
        if (stagetype == StageType.Tutorial || stagetype == StageType.Count)
            return false;

        return true;
    }

    #endregion Property

    #region Character

    /// <summary>
    /// Returns the existing character when battle_id is already known and creates and registers a
    /// new one otherwise. In both cases it then resets position, rotation, state, skills, pending
    /// abnormals and skill gauge from info. It returns null when object creation fails or the hero
    /// state has no character-state mapping.
    /// </summary>
    public fcCharacter CreateChacter(BattleRoomHeroInfo info)
    {
        CreateCharacterObjectRoot();
        
        fcCharacter character = GetCharacter(info.battle_id);
        if (character == null)
        {
            character = new fcCharacter();

            character.characterInfo.Set(info);
            bool isCreate = character.CreateGameObject();
            if (isCreate == false)
                return null;

            character.p_transform.parent = _characterObjectRoot.transform;

            // The earlier GetCharacter miss guarantees this key is new, so Add cannot throw for a
            // duplicate.
            _character_list.Add(info.battle_id, character);
            // Counted only on first creation, so calling this again for a reconnected character
            // does not inflate the count.
            if (GetTeamType(myTeamId) == GetTeamType(info.team_id))
            {
                _ourCharacterCount++;
            }
            if (character.isOurTeam)
                _hero_list.Add(info.battle_id, character);
            else
                _monster_list.Add(info.battle_id, character);
        }

        // 캐릭터를 갱신하기 전에 높이를 높혀 꺼질때 땅에 걸릴 염려를 없앤다.
        Vector3 pos = character.p_transform.position;
        pos.y = 500.0f;
        character.p_transform.position = pos;

        character.SetPositionV2(info.pos_x, info.pos_z, fcE_SetPosType.Terrain);

        character.p_startPosition = new Vector3(info.pos_x, 0.0f, info.pos_z);

        // Direction arrives as an x/z pair; the start direction keeps y at 0 so it stays a
        // horizontal vector.
        character.SetRotation(info.dir_x, info.dir_z);
        character.p_startDirection = new Vector3(info.dir_x, 0.0f, info.dir_z);

        // A state of Count means the server hero state has no mapping. The character stays
        // registered in the lists but is hidden, and the caller receives null.
        fcE_Character_State state = fcCharacter.GetCharacterState((fcHeroState)info.hero_state);
        if (state == fcE_Character_State.Count)
        {
            character.characterObject.SetActive(false);

            return null;
        }

        // A SkillAttack restored from server info gets skill_key -1 in its sub-data instead of a
        // real skill.
        if (state == fcE_Character_State.SkillAttack)
        {
            HeroStateInfo subData = new HeroStateInfo();
            subData.skill_key = -1;
            character.SetState(state, subData);
        }
        else
        {
            character.SetState(state, null);
        }

        if (state == fcE_Character_State.Dead)
        {   
            character.characterObject.SetActive(false);
        }

        // Objects remain hidden while the cutscene manager is not stopped; this method does not
        // turn them back on.
        if (fcSingleton<fcCutsceneManager>.Instance.isStop == false)
        {
            character.characterObject.SetActive(false);
        }

        // 2. 히어로 스킬정보를 설정
        character.SetSkillInfo(info);

        // 3. 버프 스킬을 초기설정
        List<AbnormalInfo> removeAbnormalInfos = new List<AbnormalInfo>();
        // Matching entries are first collected and removed afterwards, because removing by index
        // inside this loop would shift the list and skip the entry that follows.
        for (int i = 0; i < _lstAbnormalInfo.Count; i++)
        {
            AbnormalInfo abnormalinfo = _lstAbnormalInfo[i];

            if (abnormalinfo.target_uid == character.battleId)
            {
                UpdateAbnormalInfo(abnormalinfo);
                removeAbnormalInfos.Add(abnormalinfo);
            }
        }

        for (int i = 0; i < removeAbnormalInfos.Count; i++)
        {
            _lstAbnormalInfo.Remove(removeAbnormalInfos[i]);
        }

        // 4. 스킬 게이지를 셋팅한다
        character.SetSkillGaugeCount(info.skill_gauge);

        return character;
    }

    /// <summary>
    /// Runs in two phases per call. First, the monsters gathered by the previous call get their
    /// objects destroyed if their dead timer exists and has finished, and the list is emptied. Then
    /// every monster that is not live is gathered again and removed from the character and monster
    /// maps. A monster can therefore be destroyed only on a later call than the one that
    /// unregisters it.
    /// </summary>
    public void DestroyMonster()
    {
        // 캐릭터가 Dead Effect가 나면서 몬스터 객체도 사라지게 하자
        for (int i = 0; i < _monster_destroy_list.Count; i++)
        {
            var deadTimer = _monster_destroy_list[i]._dead_timer;
            if (deadTimer != null && deadTimer._is_finish == true)
            {
                _monster_destroy_list[i].DestroyGameObject();
            }
        }
        _monster_destroy_list.Clear();

        // 리스트에서도 삭제
        foreach (var character in _monster_list.Values)
        {
            if (character.isLive == false)
            {
                _monster_destroy_list.Add(character);
            }
        }

        for (int i = 0; i < _monster_destroy_list.Count; i++)
        {
            _character_list.Remove(_monster_destroy_list[i].battleId);
            _monster_list.Remove(_monster_destroy_list[i].battleId);
        }
    }

    #endregion Character

    #region Outpost 관련

    //Hero Stack Defense Mana Bar Current Value
    public float currentHeroDefenseMana
    {
        get
        {
            return _currentHeroDefenseMana;
        }

        set
        {
            _currentHeroDefenseMana = value;
        }
    }

    //Hero Stack Defense Mana Bar Max Value
    public float maxHeroDefenseMana
    {
        get
        {
            return _maxHeroDefenseMana;
        }

        set
        {
            _maxHeroDefenseMana = value;
        }
    }

    // battle_id
    public fcCharacter GetCharacter(ushort battle_id)
    {
        fcCharacter character = null;
        if (_character_list.TryGetValue(battle_id, out character) == false)
            return null;

        return character;
    }

    // hero_id
    public fcCharacter GetCharacterFromHeroNo(ulong hero_no)
    {
        foreach (var character in _character_list.Values)
        {
            if (character.characterInfo.p_Hero_no == hero_no)
                return character;
        }

        return null;
    }

    /// <summary>
    /// Compares only the team type, not the team number. For example, two teams of the same type
    /// with numbers 1 and 2 are counted together.
    /// </summary>
    public int GetTeamLiveCount(uint team_id)
    {
        int count = 0;

        foreach (var character in _character_list.Values)
        {
            if (character.isLive)
            {
                if (GetTeamType(character.teamId) == GetTeamType(team_id))
                    count++;
            }
        }

        return count;
    }

    // battle_id
    public void DestroyCharacter(ushort battle_id)
    {
    }

    // hero_no
    public void DestroyCharacter(ulong hero_no)
    {
        fcCharacter character = GetCharacterFromHeroNo(hero_no);
        if (character != null)
        {
            _hero_list.Remove(character.battleId);
            _character_list.Remove(character.battleId);

            character.DestroyGameObject();
        }
    }

    /// <summary>
    /// Records whether the battle had already left Fighting, or never had a state, before the
    /// Result state is entered. The flag is then exposed through p_Alreadyfinish.
    /// </summary>
    public void SetBattleStep_FinalSlowMotion()
    {
        if (_current_state == null || _current_state.p_state != fcE_Battle_State.Fighting)
        {
            _alreadyfinish = true;
        }
        else
        {
            _alreadyfinish = false;
        }

        ChangeState(fcE_Battle_State.Result);
    }

    #endregion Outpost 관련
    /// <summary>
    /// Per-frame driver. It does nothing until StartBattle sets the step, waits for the battle
    /// scene, and then runs the current state, character updates and bullets in that order every
    /// frame.
    /// </summary>
    public void Update()
    {
        switch (_step)
        {
            case Step.CheckSceneLoaded:
                {
                    if (fcUIUtil.IsSceneLoaded(fcE_GAME_SCENE_TYPE.BattleScene) == false)
                        break;

                    _step = fcBattleManager.Step.Run;

                    // Runs once, on the frame the scene is first seen loaded, because the step
                    // moves to Run just before.
                    fcSingleton<fcStageManager>.Instance.CreateGoldenFrog();

                    _battleCameraMode = fcBattleCamera.CameraMode.Battle;

                    // A reconnect has to go straight to Fighting with the UI started, while a
                    // fresh battle begins with MoveNext.
                    if (_isReConnect)
                    {   
                        if (fcBattleUIManager.instance != null)
                            fcBattleUIManager.instance.StartBattle();
                        ChangeState(fcE_Battle_State.Fighting);
                    }
                    else
                    {
                        ChangeState(fcE_Battle_State.MoveNext);
                    }
                }
                break;

            case Step.Run:
                {
                    // The current state can be null when ChangeState targeted a slot that has no
                    // object, but character and bullet updates still run.
                    if (_current_state != null)
                    {
                        _current_state.Update();
                    }

                    UpdateCharacterState();

                    fcSingleton<fcBulletManager>.Instance.Update();
                }
                break;
        }
    }

    /// <summary>
    /// Resets the manager for the next battle. The current state is ended first, while characters
    /// still exist. Effects, characters, bullets, skill data, pending attack bookkeeping, cutscenes
    /// and UI are then torn down, and the step is set to None so Update stops.
    /// </summary>
    public void Clear()
    {
        if (battleCamera)
            battleCamera.SetCullingMask(false, false);

        // No state object is ever created for None, so this ends the old state and leaves
        // _current_state null.
        ChangeState(fcE_Battle_State.None);
        _alreadyfinish = false;

        #region Battle Effect
        fcSingleton<fcEffectManager>.Instance.Clear();
        #endregion

        #region Character
        // The characters are destroyed through a copy of the values, and the dictionaries are
        // cleared right afterwards.
        List<fcCharacter> characters = new List<fcCharacter>(_character_list.Values);
        for (int i = 0; i < characters.Count; i++)
            characters[i].DestroyGameObject();

        _character_list.Clear();
        _hero_list.Clear();
        _monster_list.Clear();

        // Monsters already removed from the maps are destroyed here too, because the loop above no
        // longer reaches them.
        for (int i = 0; i < _monster_destroy_list.Count; i++)
            _monster_destroy_list[i].DestroyGameObject();
        _monster_destroy_list.Clear();

        // Bullet
        fcSingleton<fcBulletManager>.Instance.Clear();

        _lstSelectCharacter.Clear();

        _ourCharacterCount = 0;
        #endregion
        fcSingleton<fcSkill>.Instance.Clear();

        // Destroying the root also removes any character objects still parented under it.
        if (_characterObjectRoot != null)
            GameObject.Destroy(_characterObjectRoot);
        _characterObjectRoot = null;

        _enemySelectId = 0;

        _reserveUseSkillInfo.Reset();
        _dicDamageInfo.Clear();
        _dicBattleAttackInfo.Clear();
        _dicBattleAttackInfoMissing.Clear();
        _lstChainBulletHashKey.Clear();
        _dicWideAreaAttackInfo.Clear();

        fcSingleton<fcCutsceneManager>.Instance.Clear();

        _attackTargetBattleId = 0;

        _previousStageKey = 0;
        _dicMoveInfos.Clear();

        _lstAbnormalInfo.Clear();
        _lstHeroSkillCoolTime.Clear();

        fcSingleton<fcDataManager>.Instance.ClearAbnormalLevelData();

        _heroControlCoolTime = 0f;

        _outpostStep = 1;
        _traing_dps_max = 0;
        _traing_dps_avg = 0;

        if (fcBattleUI_Result.instance)
            fcBattleUI_Result.instance.CloseResult();

        if (fcBattleUIManager.instance)
        {
            fcBattleUIManager.instance.SetActiveBattleUI(true, true);
            fcBattleUIManager.instance.ClearBuff();
        }

        fcSingleton<fcPlayerInfo>.Instance._lstReconnect_HeroSpawnComplete.Clear();

        _step = Step.None;
    }

    /// <summary>
    /// For example, with a record at difficulty 2, region 3, stage 5, a stage at difficulty 2,
    /// region 3, sector 4 counts as cleared, sector 5 does not, and any difficulty-1 stage does.
    /// </summary>
    public bool CheckStageClear(fcDataInfoStage data_stage)
    {
        if (data_stage == null)
            return true;

        // Records are kept per continent group. The stage counts as cleared when the group is
        // cleared or the record is already past it. A null stage counts as cleared.
        StageRecordInfo stageRecordInfo = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(data_stage._continentGroupKey);
        if (stageRecordInfo == null)
            return false;
        if (stageRecordInfo._is_clear == true)
            return true;
        // The keys are compared in order: difficulty first, then region, then sector.
        if (data_stage._difficulty != stageRecordInfo._difficulty)
            return data_stage._difficulty < stageRecordInfo._difficulty;
        if (data_stage._regionGroupKey != stageRecordInfo._region)
            return data_stage._regionGroupKey < stageRecordInfo._region;
        if (data_stage._sectorIndex < stageRecordInfo._stage)
            return true;

        return false;
    }


    #region Battle

    #region Big Damage 관련
    /// <summary>
    /// Ignores taps while a state other than Fighting is active, or when there is no main camera. A
    /// pending skill that targets a battle id takes the tap; otherwise the tap becomes an enemy
    /// target selection.
    /// </summary>
    public void CharacterPicking()
    {
        if (_current_state != null && _current_state.p_state != fcE_Battle_State.Fighting)
            return;

        if (Camera.main == null)
            return;

        if (fcSingleton<fcSkill>.Instance.battleId != 0)
        {
            fcSingleton<fcSkill>.Instance.Picking();
            return;
        }
        else
        {
            _EnemyTarget();
        }
    }

    /// <summary>
    /// The single Raycast is an early exit when nothing on the character layers is hit. RaycastAll
    /// does not sort its hits by distance, so the first hit in the array that carries an
    /// fcAnimationController with a character is the one returned.
    /// </summary>
    bool _TryGetPickCharacterAll(out fcCharacter pickChracter)
    {
        pickChracter = null;
        // PickAll..
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (!Physics.Raycast(ray, out hit, Mathf.Infinity, fcLayer.p_mask_character_all))
            return false;

        RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, fcLayer.p_mask_character_all);
        if (hits.Length <= 0)
            return false;


        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].transform == null)
                continue;

            fcAnimationController animationController = hits[i].transform.GetComponent<fcAnimationController>();
            if (animationController != null && animationController.character != null)
            {
                pickChracter = animationController.character;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Tap-to-target is blocked while events are ignored, while the one-second send delay is still
    /// running, or during the hero control cooldown. Both timers are counted down in
    /// UpdateFighting.
    /// </summary>
    void _EnemyTarget()
    {
        if (_bEventIgnore)
            return;

        if (_targetSelectSendTime > 0f)
            return;

        if (_heroControlCoolTime > 0f)
            return;

        fcCharacter pickCharacter                   = null;
        if (_TryGetPickCharacterAll(out pickCharacter))
        {
            SelectEnemyTarget(pickCharacter);
        }
    }

    /// <summary>
    /// Only a live character that is not the player's own can be chosen, and only outside the
    /// Result state and in stage types the helper below allows. A successful pick sends the
    /// request, starts the cooldown from data, disables enemy targeting, and blocks further sends
    /// for 1 second.
    /// </summary>
    public void SelectEnemyTarget(fcCharacter target)
    {
        if (target == null)
            return;

        if (!_IscantSelectTartgetStageType(currentStageType))
            return;

        if (p_current_state != null && p_current_state.p_state == fcE_Battle_State.Result)
            return;

        if (target.isLive && !target.isMyCharacter)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.SelectAllTargetReq(target.battleId);
            _heroControlCoolTime = fcSingleton<fcDataManager>.Instance._other_data._heroContorlTime;
            isEnableEnemyTargetting = false;
            _targetSelectSendTime = 1.0f;
        }
    }

    /// <summary>
    /// Returns true when the stage type allows target selection: Arena, Buddy and GuildBattle
    /// return false and every other type returns true.
    /// </summary>
    bool _IscantSelectTartgetStageType(StageType type)
    {
        if (type == StageType.Arena || type == StageType.Buddy || type == StageType.GuildBattle)
            return false;

        return true;
    }
    #endregion


    #region Character Update
    /// <summary>
    /// Characters whose object is missing or inactive are skipped entirely. For the others,
    /// abnormal effects are updated before the character itself. Dead monsters waiting in
    /// _monster_destroy_list get the same treatment.
    /// </summary>
    public void UpdateCharacterState()
    {
        foreach (var character in _character_list.Values)
        {
            if (character.characterObject == null || character.characterObject.activeInHierarchy == false)
                continue;

            character.abnormalController.Update();

            character.Update();
        }

        for (int i = 0; i < _monster_destroy_list.Count; i++)
        {
            fcCharacter monster = _monster_destroy_list[i];
            if (monster.characterObject == null || monster.characterObject.activeInHierarchy == false)
                continue;

            monster.abnormalController.Update();

            monster.Update();
        }
    }
    #endregion Character Update

    /// <summary>
    /// Stores only one reservation; a new call replaces the previous one. A notification tells the
    /// skill button for that hero and skill to show the reserved state.
    /// </summary>
    public void SetReserveUseSkill(int battleID, int skillKey)
    {
        _reserveUseSkillInfo.battleID = battleID;
        _reserveUseSkillInfo.skillKey = skillKey;

        // 예약된 히어로의 스킬버튼의 상태를 예약이라고 변경.
        fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_BattleSkillButtonState(battleID, skillKey, fcBattleUI_SkillButton.fcE_Sub_Type.SkillReserve));
    }

    public bool IsReserveUseSkill(int battleID, int skillKey)
    {   
        return (_reserveUseSkillInfo.battleID == battleID && _reserveUseSkillInfo.skillKey == skillKey);
    }

    public void ResetReserveUseSkill()
    {
        _reserveUseSkillInfo.Reset();
    }

    #region BossRush 카메라 처리
    /// <summary>
    /// Two-phase screen dim driven by exposure. Example with a light-map intensity of 1.0 and
    /// _useSkillTimer at 1.0: each frame lowers the timer by unscaled delta × 0.35, clamped to the
    /// range -0.1 to 1.0. Once it reaches 0.8 (1.0 minus 0.2), phase two starts from that exposure
    /// and climbs at the same rate until it reaches 1.0, where it resets. Unscaled time keeps the
    /// fade independent of Time.timeScale.
    /// </summary>
    void _UseSkillTimer()
    {
        if (_useSkillTimer == 0f && _useSkillTimer2 == 0f)
            return;

        float exposure = 0f;

        float minusValue = SELECT_DELAY_TIME;

        float originValue = 0.1f;

        float time_speedValue = 0.35f;

        // 터치 스킬 시전시 밝기 조절
        if(_useSkillTimer2 != 0)
        {
            _useSkillTimer2 += Time.unscaledDeltaTime * time_speedValue;
            exposure = Mathf.Clamp(_useSkillTimer2, originValue, fcIBL.Instance._intensity_light_map);

            if (fcIBL.Instance._intensity_light_map <= _useSkillTimer2)
            {
                _useSkillTimer2 = 0;
            }

            Shader.SetGlobalFloat(fcShaderSerializable._id_ExposureLM, exposure);
        }

        // 히어로 스킬 시전시 밝기 조절
        if (0 < _useSkillTimer)
        {
            _useSkillTimer -= Time.unscaledDeltaTime * time_speedValue;

            exposure = Mathf.Clamp(_useSkillTimer, (originValue - minusValue), fcIBL.Instance._intensity_light_map);

            if (_useSkillTimer <= fcIBL.Instance._intensity_light_map - minusValue)
            {
                _useSkillTimer2 = exposure;
                _useSkillTimer = 0;
            }

            Shader.SetGlobalFloat(fcShaderSerializable._id_ExposureLM, exposure);
        }
    }
    #endregion

    /// <summary>
    /// Appends a record under damage_id and creates the list on the first use of an id. The attack
    /// info is copied into the new record's own object, and the reaction info is copied only when
    /// one is given.
    /// </summary>
    public void AddDamageInfo(ulong damage_id, AttackInfo attack_info, float updateTime = 0, ReactionInfo reactionInfo = null)
    {
        List<AttackDamageInfo> damageInfos = null;
        if (_dicDamageInfo.TryGetValue(damage_id, out damageInfos) == false)
        {
            damageInfos = new List<AttackDamageInfo>();
            _dicDamageInfo.Add(damage_id, damageInfos);
        }

        AttackDamageInfo damageInfo = new AttackDamageInfo();
        damageInfo.attackInfo.Copy(attack_info);
        damageInfo.updateTime = updateTime;
        damageInfo._damage_id = damage_id;
        if (reactionInfo != null)
            damageInfo.reactionInfo = reactionInfo.Copy();

        damageInfos.Add(damageInfo);
    }

    /// <summary>
    /// Chooses the split strategy from the attacker's frame data. If the skill has both an "_ing"
    /// and an "_E" animation, the damage is spread across both; otherwise the single skill
    /// animation is used. Nothing happens when the attacker has no frame data.
    /// </summary>
    public void DivisionDamage(fcCharacter attacker, fcCharacter target, AttackInfo info, fcDataInfoSkill skill)
    {
        if (attacker.animation == null || attacker.animation.p_frameData == null)
            return;
        
        fcFrameAnim ingFrameAnim = attacker.animation.p_frameData.GetFrameAnim(skill._animation_name + "_ing");
        fcFrameAnim eFrameAnim = attacker.animation.p_frameData.GetFrameAnim(skill._animation_name + "_E");

        if (ingFrameAnim == null || eFrameAnim == null)
            _NormalSkillDamage(attacker, target, info, skill);
        else
            _LoopSkillDamage(attacker, target, info, skill);
    }

    // ================================================================
    // private function
    // ================================================================
    void _NormalSkillDamage(fcCharacter attacker, fcCharacter target, AttackInfo info, fcDataInfoSkill skill)
    {
        if (attacker == null || attacker.animation == null || attacker.animation.p_frameData == null)
            return;

        string animationName = skill._animation_name;
        if (skill._skill_type == fcE_SKILL_TYPE.NormalAttack)
        {
            // A ChangeMode abnormal on the attacker switches normal attacks to the
            // "C_Attack1" frame set, so the hits follow that clip's frames.
            if (0 < attacker.abnormalCount[(int)fcE_ABNORMAL_TYPE.ChangeMode])
                animationName = "C_Attack1";
            else
                animationName = "Attack1";
        }

        fcFrameAnim frameAnim = attacker.animation.p_frameData.GetFrameAnim(animationName);
        List<fcFrameAttack> lstFrameAttack = (frameAnim != null) ? frameAnim.p_attack_list : new List<fcFrameAttack>();
        // Gap between the current animation time and the first attack frame. It is passed on with
        // the immediate flag, but the damage split itself does not depend on it.
        float differenceTime = 0f;
        if (0 < lstFrameAttack.Count)
        {
            differenceTime = (attacker.animation.p_frameData.GetAnimationTime() - lstFrameAttack[0].p_frameTime);
        }
        _AttackFrameDamage(attacker, target, info, skill, frameAnim, lstFrameAttack, differenceTime, true);
    }

    /// <summary>
    /// Splits info.damage between the looping "_ing" frames and the ending "_E" frames in whole
    /// units. Example: damage 103 with 2 ing frames and 3 E frames gives 103 / 5 = 20 per frame
    /// with a remainder of 3. The ing part gets 3 + 40 = 43 and the E part gets 60, which adds back
    /// to 103. Any fraction is lost in the int cast. The caller's AttackInfo is overwritten with
    /// each part, so it holds the E part afterwards.
    /// </summary>
    void _LoopSkillDamage(fcCharacter attacker, fcCharacter target, AttackInfo info, fcDataInfoSkill skill)
    {
        fcFrameAnim ingFrameAnim = attacker.animation.p_frameData.GetFrameAnim(skill._animation_name + "_ing");
        fcFrameAnim eFrameAnim = attacker.animation.p_frameData.GetFrameAnim(skill._animation_name + "_E");
        List<fcFrameAttack> lstIngFrameAttack = ingFrameAnim.p_attack_list;
        List<fcFrameAttack> lstEFrameAttack = eFrameAnim.p_attack_list;

        // attack frame의 개수 
        int frameSize = lstIngFrameAttack.Count + lstEFrameAttack.Count;

        if (0 < frameSize)
        {
            int baseDamage = (int)info.damage;
            float differenceTime = 0f;
            if (0 < lstIngFrameAttack.Count)
            {
                info.damage = ((baseDamage % frameSize) + ((baseDamage / frameSize) * lstIngFrameAttack.Count));
                _AttackFrameDamage(attacker, target, info, skill, ingFrameAnim, lstIngFrameAttack, differenceTime, true);
            }
            if (0 < lstEFrameAttack.Count)
            {
                info.damage = ((baseDamage / frameSize) * lstEFrameAttack.Count);
                differenceTime = (-lstEFrameAttack[0].p_frameTime);
                _AttackFrameDamage(attacker, target, info, skill, eFrameAnim, lstEFrameAttack, differenceTime, false);
            }
        }
        else
            SetDamage(attacker, target, info);
    }

    // 만약 해당실루엣으로 데미지가 적용된 상태이면, 
    bool _CheckBullet(fcFrameAnim frameAnim, AttackInfo info)
    {
        fcDataInfoAbnormal abnormal_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>(info.abnormal_key, fcE_DATAINFO_TYPE.Abnormal);

        switch(abnormal_data._abnormal_type)
        {
            case fcE_ABNORMAL_TYPE.NormalHit:
            case fcE_ABNORMAL_TYPE.Damage:
            case fcE_ABNORMAL_TYPE.Chain:
                return frameAnim.p_is_bullet;
        }
        return false;
    }

    /// <summary>
    /// Returns true for every abnormal type other than the hit, damage, motion, chain,
    /// blood-sucking and rush types, and such attacks skip the per-frame split.
    /// </summary>
    bool _CheckImmediately(AttackInfo info)
    {
        // 잉여 스킬이면 즉발이다.
        fcDataInfoAbnormal _tmp_abnormal_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>(info.abnormal_key, fcE_DATAINFO_TYPE.Abnormal);
        switch (_tmp_abnormal_data._abnormal_type)
        {
            case fcE_ABNORMAL_TYPE.NormalHit:
            case fcE_ABNORMAL_TYPE.Damage:
            case fcE_ABNORMAL_TYPE.Motion:
            case fcE_ABNORMAL_TYPE.Chain:
            case fcE_ABNORMAL_TYPE.DamageBloodSucking:
            case fcE_ABNORMAL_TYPE.Rush:
                return false;
        }
        return true;
    }

    /// <summary>
    /// For immediate types it applies the whole hit with the first frame's reaction. Otherwise it
    /// spreads the damage over the skill's attack frames and registers one pending
    /// fcBattleAttackInfo per frame, unless a missing-attack entry already covers that frame.
    /// Pending records are resolved elsewhere or expire in _RemoveUpdate.
    /// </summary>
    void _AttackFrameDamage(fcCharacter attacker, fcCharacter target, AttackInfo info, fcDataInfoSkill skill, fcFrameAnim frameAnim, List<fcFrameAttack> lstFrameAttack, float differenceTime, bool immediately)
    {
        // 잉여 스킬이면 즉발이다.
        if (_CheckImmediately(info))
        {
            SetDamage(attacker, target, info, lstFrameAttack.Count > 0 ? lstFrameAttack[0].reactionInfo : null);
            return;
        }

        List<fcFrameAttack> lstSkillFrameAttack = GetSkill_FrameAttack(frameAnim, lstFrameAttack, attacker, skill);
        // The count check also keeps the divisions below from dividing by zero; with no frames the
        // damage falls back to one immediate SetDamage.
        if (0 < lstSkillFrameAttack.Count)
        {
            // 총 데미지치를 횟수만큼 나눠준다 - 나머지 값은 1번째에 더한다.
            float baseDamage = info.damage;
            int tempFrameAttackCount = lstSkillFrameAttack.Count;
            int tempBaseDamage = (int)baseDamage;

            int tempBaseShieldDamage = info.damge_shield;

            int tempDealDamage = (tempBaseDamage / tempFrameAttackCount);
            int tempDealShield = (tempBaseShieldDamage / tempFrameAttackCount);

            for (int i = 0; i < lstSkillFrameAttack.Count; i++)
            {
                AttackInfo tmInfo = new AttackInfo();
                tmInfo.Copy(info);

                //나눠준값이랑 총데미지 값이랑 같으면 나머지 값을 더해준다(1회는 고정)
                if(i == 0)
                {
                    // Example: damage 100.5 over 3 frames gives 33 per frame with a remainder of
                    // 1. The first frame gets 33 + 1 + 0.5 = 34.5 and the other two get 33 each,
                    // which adds back to 100.5. Shield damage is split the same way without the
                    // fraction.
                    tmInfo.damage = (tempDealDamage + (tempBaseDamage % tempFrameAttackCount)) + (baseDamage - tempBaseDamage);
                    tmInfo.damge_shield = (tempDealShield + (tempBaseShieldDamage % tempFrameAttackCount));
                }
                else
                {
                    tmInfo.damage = (tempDealDamage);
                    tmInfo.damge_shield = (tempDealShield);
                }

                // 이미 패킷에서 데미지 계산이 된 케이스 확인
                if (_CheckMissingAttackInfo(skill, tmInfo, lstSkillFrameAttack[i]) == false)
                    _AddAttackInfo(attacker.characterData._name, tmInfo, lstSkillFrameAttack[i], skill);
             }
        }
        else
        {
            SetDamage(attacker, target, info, null);
        }
    }

    /// <summary>
    /// Applies one hit or heal to target. Positive damage lowers HP and negative damage heals.
    /// Along the way it flashes the target, updates the team damage score, notifies HP, team and
    /// DPS UI, runs tutorial checks, and handles death or reaction. It also writes a battle log
    /// entry. It reads _battleCamera and fcBattleUIManager.instance, so both must exist.
    /// </summary>
    public void SetDamage(fcCharacter attacker, fcCharacter target, AttackInfo attack_info, ReactionInfo reactionInfo = null)
    {
        if (target == null)
            return;

        #region BigDamage
        if (_battleCamera.p_camera_mode == fcBattleCamera.CameraMode.Battle_ActionView || _battleCamera.p_camera_mode == fcBattleCamera.CameraMode.Battle_CharacterFocusView)
        {       
            // In the zoomed camera modes, hits dealt by the character the camera is following do
            // not flash the target, while every other hit still does.
            if (_battleCamera.p_cam_action_object != null && attacker != null && _battleCamera.p_cam_action_object == attacker.characterObject)
            {   
                // 줌시에는 내가 때려서 캐릭터 0.2초 뜨는것 스킵
            }
            else
            {   
                // 줌시에는 적한테 몬스터한테 맞아도 색깔표시 해준다.
                fcTimer_HitColor.Begin(target.characterObject, SELECT_DELAY_TIME);
            }
        }
        else
        {
            fcTimer_HitColor.Begin(target.characterObject, SELECT_DELAY_TIME);
        }
        #endregion

        // The score uses a clamped HP change. Example: a heal of 100 on a target at 950 of 1000 HP
        // counts as +50, and a hit of 300 on a target with 200 HP counts as -200. A target already
        // at 0 HP counts as 0. SetHp below still receives the unclamped sum.
        float decreaseInfoHp = -attack_info.damage;

        if (decreaseInfoHp > 0.0f && target.characterInfo.p_Hp + decreaseInfoHp > target.characterInfo.p_Stat[(int)fcE_CHARACTER_STAT_TYPE.HP])
        {
            decreaseInfoHp = target.characterInfo.p_Stat[(int)fcE_CHARACTER_STAT_TYPE.HP] - target.characterInfo.p_Hp;
        }
        else if (decreaseInfoHp < 0.0f)
        {
            if (target.characterInfo.p_Hp <= 0.0f)
            {
                decreaseInfoHp = 0.0f;
            }
            else if (target.characterInfo.p_Hp + decreaseInfoHp <= 0.0f)
            {
                decreaseInfoHp = -target.characterInfo.p_Hp;
            }
        }

        #region Battle Data Scroe
        // A score is only added when attacker and target have different team types. Attacks by our
        // team go to the player score and attacks by a non-monster enemy go to the enemy score, at
        // the PVE rate against monsters and the PVP rate otherwise. Monster attackers add nothing.
        if (attacker != null)
        {
            if (attacker.teamType != target.teamType)
            {
                if (attacker.isOurTeam)
                {
                    if (target.teamType == TeamType.MonsterTeam)
                        _playerTeamTotalDamageScore += Mathf.Abs(decreaseInfoHp * fcSingleton<fcDataManager>.Instance._other_data._heroDefense_ScorePVERate);
                    else
                        _playerTeamTotalDamageScore += Mathf.Abs(decreaseInfoHp * fcSingleton<fcDataManager>.Instance._other_data._heroDefense_ScorePVPRate);
                }
                else
                {
                    if (attacker.teamType != TeamType.MonsterTeam)
                    {
                        if (target.teamType == TeamType.MonsterTeam)
                            _enemyTeamTotalDamageScore += Mathf.Abs(decreaseInfoHp * fcSingleton<fcDataManager>.Instance._other_data._heroDefense_ScorePVERate);
                        else
                            _enemyTeamTotalDamageScore += Mathf.Abs(decreaseInfoHp * fcSingleton<fcDataManager>.Instance._other_data._heroDefense_ScorePVPRate);
                    }
                }
            }
        }
        #endregion

        // 팀점수를 변경한다.
        fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_TeamScoreUpdate));
        target.characterInfo.SetHp(target.characterInfo.p_Hp + -attack_info.damage);
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_HeroList_UpdataHP) { _data_int1 = target.battleId});
        fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate));

        // dps 계산하여 UI에 업데이트 한다.
        if (target.isOurTeam == false)
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_DpsUpdate) { _data_object = attack_info });

        fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.Character_HP);
        fcSingleton<fcTutorialManager>.Instance.Run();

        // Death handling here applies only to targets not on our team, and only when the killing
        // abnormal is of Damage type or damage_type is 1.
        if (target.characterInfo.p_Hp <= 0)
        {
            if (target.isOurTeam == false)
            {
                fcDataInfoAbnormal abnormalData = fcSingleton<fcDataManager>.Instance.GetAbnormalDataByLevel(attack_info.abnormal_key, attacker);
                if (abnormalData._abnormal_type == fcE_ABNORMAL_TYPE.Damage || attack_info.damage_type == 1)
                {
                    if (target.p_state == fcE_Character_State.Dead)
                    {
                        HeroStateInfo stateSubData = new HeroStateInfo();
                        stateSubData.pos_x = target.p_position.x;
                        stateSubData.pos_z = target.p_position.z;

                        // A target already in the Dead state is pushed 3 units backwards along its
                        // facing direction.
                        stateSubData.target_pos_x = target.p_position.x - (target.characterDirection.x * 3.0f);
                        stateSubData.target_pos_z = target.p_position.z - (target.characterDirection.z * 3.0f);

                        target.SetState(fcE_Character_State.DieForceMove, stateSubData);
                    }
                    else
                    {
                        // 사망여부 확인 후 
                        // 킥 아웃은 low
                        target.Change_After_Dead_State();
                    }
                }
            }
        }
        else
        {
            // Reactions play only when the target is still alive after the hit.
            if (reactionInfo != null)
                target.SetReaction(reactionInfo, attack_info);
        }

        if ((-attack_info.damage) < 0)
        {
            fcBattleUIManager.instance.SendMessageDamageAction(target.battleId);
        }

        // Battle Log 추가.
        fcBattleUIManager.instance.CreateUI_BattleLog(target, attack_info);
    }

    /// <summary>
    /// Packs the team type into the upper 16 bits and the number into the lower 16. For example, a
    /// type whose value is 2 with number 5 gives 0x00020005, which is 131077.
    /// </summary>
    public static uint CreateTeamId(TeamType team_type, ushort team_no = 0)
    {
        uint team_id = (uint)team_type;
        team_id <<= 16;
        team_id |= team_no;

        return team_id;
    }

    /// <summary>
    /// Inverse of CreateTeamId for the upper half of the id.
    /// </summary>
    public static TeamType GetTeamType(uint team_id)
    {
        return (TeamType)((team_id & 0xffff0000) >> 16);
    }

    public static ushort GetTeamNo(uint team_id)
    {
        return (ushort)(team_id & 0xffff);
    }

    /// <summary>
    /// Same comparison as GetTeamType(team_id) == TeamType.MonsterTeam, done on the raw bits.
    /// </summary>
    public static bool IsMonster(uint team_id)
    {
        return (((team_id & 0xffff0000) >> 16) == (uint)(TeamType.MonsterTeam));
    }
    #endregion Battle

    /// <summary>
    /// Queues preload entries for the current deck: each hero's prefab, base parts, animator,
    /// equipped costumes and skill assets. Empty slots and heroes without data are skipped. The UI
    /// prefabs and digit sprites 0 to 9 are always queued under the None preload type, independent
    /// of the deck.
    /// </summary>
    public void CollectPreloadAsset()
    {
        // 내 히어로의 리소스를 로딩한다.
        HeroInfo[] deck = null;
        if (fcSingleton<fcPlayerInfo>.Instance.GetHeroDeckByStageType(_currentStageType, out deck))
        {
            foreach (var hero in deck)
            {
                if (hero == null || hero.hero_no == 0)
                    continue;

                fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(hero.hero_key, fcE_DATAINFO_TYPE.Hero);
                if (heroData == null)
                    continue;

                AddPreloadCharacter(_current_preload_type, heroData._hero_prefab);


                fcHeroEquipCostumeInfo heroEquipedCostumeInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroEquipCostuemInfo(hero.hero_no);
                AddPreloadCostume(_current_preload_type, heroEquipedCostumeInfo.costume_key_list);


                // 스킬 리소스 로드
                fcStageManager.CollectPreloadAsset_Character(heroData);
            }
        }

        // 항상 로딩한다.
        fcResourceManager.AddPreloadPrefab(fcE_Preload_Type.None, "UIB_SkillSpeechBox");
        fcResourceManager.AddPreloadPrefab(fcE_Preload_Type.None, "UIB_DamageDisplay");
        fcResourceManager.AddPreloadPrefab(fcE_Preload_Type.None, "UIB_DamageTypeText");
        for (int i = 0; i < 10; i++)
        {
            fcResourceManager.AddPreload(fcE_Preload_Type.None, "Number_" + i.ToString() + ".psd", typeof(Sprite));
            fcResourceManager.AddPreload(fcE_Preload_Type.None, "DamageNumber_" + i.ToString() + ".psd", typeof(Sprite));
        }
    }

    /// <summary>
    /// Start and end cutscenes are preloaded only while the stage is still uncleared, and the
    /// appear cutscene is preloaded every time. _selectStageData must be set, because the last
    /// check dereferences it even when CheckStageClear treated null as cleared.
    /// </summary>
    public void CollectPreloadAssetSecond()
    {
        if (CheckStageClear(_selectStageData) == false)
        {
            if (_selectStageData._startCutscene.Length > 0)
                fcSingleton<fcCutsceneManager>.Instance.PreloadCutscene(_selectStageData._startCutscene);

            if (_selectStageData._endCutscene.Length > 0)
                fcSingleton<fcCutsceneManager>.Instance.PreloadCutscene(_selectStageData._endCutscene);
        }

        if (_selectStageData._appearCutscene.Length > 0)
            fcSingleton<fcCutsceneManager>.Instance.PreloadCutscene(_selectStageData._appearCutscene);
    }

    /// <summary>
    /// Hero number 0 is treated as an empty slot and never matches.
    /// </summary>
    public bool IsOnSelectedHeroDeck(ulong hero_no)
    {
        if (hero_no == 0)
            return false;

        HeroInfo[] deck = null;
        if (fcSingleton<fcPlayerInfo>.Instance.GetHeroDeckByStageType(_currentStageType, out deck))
        {
            foreach (var hero in deck)
            {
                if (hero != null)
                {
                    if (hero.hero_no == hero_no)
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// An index outside deckInfo returns 0 instead of throwing. Slots that are null or hold hero
    /// number 0 are not counted.
    /// </summary>
    public int GetSelectedHeroDeckCount(int index)
    {
        if (index < 0 || index >= fcSingleton<fcPlayerInfo>.Instance.deckInfo.Length)
            return 0;

        int countHero = 0;

        foreach (var hero in fcSingleton<fcPlayerInfo>.Instance.deckInfo[index])
        {
            if (hero != null)
            {
                if (hero.hero_no != 0)
                    countHero++;
            }
        }

        return countHero;
    }

    /// <summary>
    /// Characters that are not live or are in the Dead state are explicitly hidden, and all others
    /// are shown.
    /// </summary>
    public void ActivateAllCharacter()
    {
        foreach (fcCharacter character in p_character_list.Values)
        {
            if (!character.isLive || character.p_state == fcE_Character_State.Dead)
            {
                character.characterObject.SetActive(false);
                continue;
            }

            character.characterObject.SetActive(true);
        }

    }

    public void InactivateAllCharacter()
    {
        foreach (fcCharacter character in _character_list.Values)
        {
            character.characterObject.SetActive(false);
        }

    }

    /// <summary>
    /// Enemies are hidden. For our team, any running dead timer is finished before the object is
    /// shown again.
    /// </summary>
    public void BattleEndCharacterActive()
    {
        foreach (fcCharacter character in p_character_list.Values)
        {
            if (!character.isOurTeam)
            {
                character.characterObject.SetActive(false);
                continue;
            }

            if(character._dead_timer)
            {
                character._dead_timer.Finished();
            }

            if (character.characterObject.activeInHierarchy)
            {
                continue;
            }

            character.characterObject.SetActive(true);
        }
    }

    /// <summary>
    /// The focused character always stays on the character layer, and its status and team UI are
    /// set to the opposite of active. All other characters move to the character layer with their
    /// UI shown when active is true. When active is false they move to the disable-render layer
    /// with their UI hidden.
    /// </summary>
    public void CharacterFocusCharacterActive(ushort battleId, bool active)
    {
        int layer = active ? fcLayer.p_character : fcLayer.p_disable_render;

        foreach (fcCharacter character in p_character_list.Values)
        {
            if (character.characterObject == null)
                continue;

            Transform[] transforms = character.characterObject.GetComponentsInChildren<Transform>();

            if (character.battleId == battleId)
            {
                foreach (Transform transform in transforms)
                {
                    transform.gameObject.layer = fcLayer.p_character;
                }

                character.heroStatusUIObject.SetActive(!active);
                if (character.teamObject != null)
                {
                    character.teamObject.gameObject.SetActive(!active);
                }
                continue;
            }

            foreach (Transform transform in transforms)
            {
                transform.gameObject.layer = layer;
            }

            if (character.teamObject != null)
            {
                character.teamObject.gameObject.SetActive(active);
            }

            character.heroStatusUIObject.SetActive(active);
        }
    }

    /// <summary>
    /// The remaining time keeps falling even while paused, with a floor of 0. Elapsed time advances
    /// only while the battle is in progress and not paused.
    /// </summary>
    private void _UpdateBattleTimer()
    {
        _remainBattleTime = Mathf.Max(0f, _remainBattleTime - Time.deltaTime);
        if (_isBattleProgress && !_isBattlePause)
        {
            _battleTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Skips the camera call when the mode has not changed. _battleCamera must already be set.
    /// </summary>
    public void SetBattleCameraMode(fcBattleCamera.CameraMode cameraMode)
    {
        if (_battleCameraMode == cameraMode)
            return;

        _battleCameraMode = cameraMode;
        _battleCamera.SetCameraMode(cameraMode, false);
    }

    #region Arena
    public ArenaEnemyRankInfo selectedArenaEnemy
    {
        get { return _selectedArenaEnemy; }
    }

    public void SetArenaEnemyRankInfo(ArenaEnemyRankInfo info)
    {
        _selectedArenaEnemy = info;
    }

    public ArenaEnemyDeck selectArenaEnemyDeck
    {
        get { return _selectArenaEnemyDeck; }
    }

    /// <summary>
    /// Copies each incoming hero into the existing slot with the same index, so enemyInfo must not
    /// hold more entries than _enemy_info. A null array leaves both the rank and the deck
    /// unchanged.
    /// </summary>
    public void SetArenaEnemyDeck(uint enemyRank, HeroInfo[] enemyInfo)
    {
        if (enemyInfo == null)
            return;

        _selectArenaEnemyDeck._enemy_rank = enemyRank;
        for (int i = 0; i < enemyInfo.Length; i++)
        {
            _selectArenaEnemyDeck._enemy_info[i].Copy(enemyInfo[i]);
        }
    }
    #endregion

    #region Outpost

    /// <summary>
    /// Seconds per mana point shrink as max mana rises above the data default, with a floor of 0.1.
    /// Example: base 5 s, default 3, max 5 and a reduction of 0.5 give 5 - 2 × 0.5 = 4 s, so mana
    /// rises 0.25 per second. The cap is max mana truncated to an int.
    /// </summary>
    public void _UpdateHeroDefnseMana()
    {
        float maxheroChargingTime = fcSingleton<fcDataManager>.Instance._other_data._heroDefense_CurManaChargingTime;

        maxheroChargingTime -= ((_maxHeroDefenseMana - fcSingleton<fcDataManager>.Instance._other_data._heroDefense_DefaultManaNum) * fcSingleton<fcDataManager>.Instance._other_data._heroDefense_CurManaChargingReduceTime);

        if (maxheroChargingTime <= 0.0f)
        {
            maxheroChargingTime = 0.1f;
        }

        _currentHeroDefenseMana = Mathf.Min((int)_maxHeroDefenseMana, _currentHeroDefenseMana + (((1 / maxheroChargingTime) * Time.deltaTime)));
    }

    #endregion Outpost

    #region World Boss

    /// <summary>
    /// The setter copies into the existing info object instead of replacing it, and looks up the
    /// boss data for the new boss key.
    /// </summary>
    public WorldBossInfo worldBossInfo
    {
        get { return _worldBossInfo; }
        set {
            _worldBossInfo.Copy(value);
            _worldBossData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoWorldBossData>(value._boss_key, fcE_DATAINFO_TYPE.WorldBossData);
        }
    }

    public fcDataInfoWorldBossData worldBossData
    {
        get { return _worldBossData; }
    }

    /// <summary>
    /// Copies exactly 100 entries, so the assigned array must hold at least 100 elements. Missing
    /// slots are created before copying.
    /// </summary>
    public WorldBossRankInfo[] worldBossRankInfos
    {
        get { return _worldBossRankInfos; }
        set
        {
            for (int i = 0; i < 100; i++)
            {
                if (_worldBossRankInfos[i] == null)
                    _worldBossRankInfos[i] = new WorldBossRankInfo();
                _worldBossRankInfos[i].Copy(value[i]);
            }
        }
    }

    public int worldBossMaxDamage
    {
        get { return _worldBossMaxDamage; }
        set { _worldBossMaxDamage = value; }
    }

    public int worldBossCurrentRanking
    {
        get { return _worldBossCurrentRanking; }
        set { _worldBossCurrentRanking = value; }
    }

    public int p_worldBossMaxRaning
    {
        get { return _worldBossMaxRaning; }
        set { _worldBossMaxRaning = value; }
    }

    public bool worldBossReweardGet
    {
        get { return _worldBossReweardGet; }
        set { _worldBossReweardGet = value; }
    }
    #endregion

    #region Training Grounds
    public int p_Traing_dps_max
    {
        get { return _traing_dps_max; }
    }

    public int p_Traing_dps_avg
    {
        get { return _traing_dps_avg; }
    }

    #endregion //Training Grounds

    #region Arena BattleClear _UI_ReadyPanel_Lobby
    public float p_battle_Attack_total
    {
        get { return _battle_Attack_total; }
    }

    public float p_battle_Defence_total
    {
        get { return _battle_Defence_total; }
    }

    public float p_battle_Heal_total
    {
        get { return _battle_Heal_total; }
    }

    #endregion

    #region BattleLog
    public HeroBattleLog[] p_Hero_battle_log
    {
        get
        {
            return _hero_battle_log_list.ToArray();
        }
    }
    #endregion

    // 강화 월드 보스 계산 적용 시 계산되는 점수.
    public float worldBossScore_Total
    {
        get { return _worldBossScore_Total; }
    }
    public int p_WorldBoss_berserk_step
    {
        get { return _worldBoss_berserk_step; }
    }
    public bool p_WorldBossScoreHold
    {
        get { return _worldBossScoreHold; }
    }
    /// <summary>
    /// Replaces both the berserk step and the total score, then asks the world boss score text to
    /// refresh.
    /// </summary>
    public void UpdateWorldBossBerserk(int step, float score)
    {
        _worldBoss_berserk_step = step;
        _worldBossScore_Total = score;

        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_Ui_WorldBoss_ScroeText));
    }
    public void SetWorldBossScroeHold(bool scoreHold)
    {
        _worldBossScoreHold = scoreHold;
    }
    bool _worldBossFever = false;
    public void StartWorldBossFever()
    {
        _worldBossFever = true;
    }
    public void EndtWorldBossFever()
    {
        _worldBossFever = false;
    }
    public void UpdateTraingMaxDps(int maxDps)
    {
        _traing_dps_max = maxDps;
    }

    public void UpdateTraingAvgDps(int avgDps)
    {
        _traing_dps_avg = avgDps;
    }


    /// <summary>
    /// With is_start the totals and the log list are reset before adding; without it the entries
    /// are appended. Only the first count entries are copied, so count must not exceed the array
    /// length.
    /// </summary>
    public void SetBattleResultLog(HeroBattleLog[] herobattleLog, int count, bool is_start)
    {
        if(is_start)
        {
            _battle_Attack_total = 0.0f;
            _battle_Defence_total = 0.0f;
            _battle_Heal_total = 0.0f;

            _hero_battle_log_list.Clear();
        }


        for (int i = 0; i < count; i++)
        {
            var hero_log = new HeroBattleLog();
            hero_log.Copy(herobattleLog[i]);
            _hero_battle_log_list.Add(hero_log);

            _battle_Attack_total += hero_log._attack_damage;
            _battle_Defence_total += hero_log._defense_damage;
            _battle_Heal_total += hero_log._heal;
        }
    }

    /// <summary>
    /// Scales damage by the berserk step. For example, damage 1000 at step 2 with a data rate of
    /// 0.1 adds 1000 × 1.2 = 1200. Nothing is added while the score is on hold.
    /// </summary>
    public void AddWorldBossDamageInGame(float damage)
    {
        // Battle UI 에서 입력을 막아놓은상태.
        if (_worldBossScoreHold)
            return;

        float setTotalvalue = damage * ( 1.0f + ( _worldBoss_berserk_step * fcSingleton<fcDataManager>.Instance._other_data._worldBoss_FinalScore ) );

        _worldBossScore_Total += setTotalvalue;

        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_Ui_WorldBoss_ScroeText));
    }

    /// <summary>
    /// Seeds the score from the server's damage total and forces the stage type to WorldBoss.
    /// </summary>
    public void StartWorldBoss(int damageTotal, int stage_key)
    {
        _worldBossData = fcSingleton<fcDataManager>.Instance.GetWorldBossDataByStageKey(stage_key);

        _currentStageType = StageType.WorldBoss;

        _worldBossScore_Total = (float)damageTotal;

        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_Ui_WorldBoss_ScroeText));
    }

    /// <summary>
    /// Counts live characters not on our team, whatever their team type.
    /// </summary>
    public int GetLiveEnemyCount()
    {
        int liveEnemyCount = 0;

        foreach (fcCharacter character in _character_list.Values)
        {
            if (character.isOurTeam)
                continue;

            if (character.isLive)
                liveEnemyCount++;
        }

        return liveEnemyCount;
    }
    /// <summary>
    /// A positive abnormal_key adds an abnormal: both target and attacker must exist and level data
    /// must resolve, otherwise the call silently does nothing. A key of 0 or below removes the
    /// abnormal by uid. Before removal, the incoming param value is copied onto it unless it is a
    /// Shield. Both paths notify the battle UI.
    /// </summary>
    public void UpdateAbnormalInfo(AbnormalInfo abnormalInfo)
    {
        fcCharacter target = GetCharacter(abnormalInfo.target_uid);
        if (target == null)
            return;

        fcCharacter attacker = null;
        fcDataInfoAbnormal abnormalData = null;

        // 0 초과시는 버프 스킬 정보
        if (0 < abnormalInfo.abnormal_key)
        {
            attacker = GetCharacter(abnormalInfo.attacker_uid);
            if (attacker == null)
                return;

            abnormalData = fcSingleton<fcDataManager>.Instance.GetAbnormalDataByLevel(abnormalInfo.abnormal_key, attacker);
            if (abnormalData == null)
                return;
        }

        fcAbnormal addedAbnormal = null;
        if (0 < abnormalInfo.abnormal_key)
        {
            addedAbnormal = target.abnormalController.AddAbnormal(abnormalData, abnormalInfo.abnormal_uid, attacker, abnormalInfo.abnormal_time, abnormalInfo.param_value);

            if (addedAbnormal == null)
                return;
            
            fcBattleUIManager.instance.SendMessageAddAbnromalStatus(new fcBattleUIMessage_AddAbnormal(abnormalData, target.characterInfo.p_Battle_id, abnormalInfo.abnormal_uid, attacker, target, addedAbnormal.p_time));
        }
        else
        {
            addedAbnormal = target.abnormalController.FindAbnormal(abnormalInfo.abnormal_uid);
            if( addedAbnormal != null )
            {
                if(addedAbnormal.p_data_abnormal._abnormal_type != fcE_ABNORMAL_TYPE.Shield )
                    addedAbnormal.p_param_value = abnormalInfo.param_value;
            }

            target.abnormalController.RemoveAbnormal(abnormalInfo.abnormal_uid);

            fcBattleUIManager.instance.SendMessageRemoveAbnormalStatus(target, abnormalInfo.abnormal_uid);
        }
    }


    #region WaveTimer
    /// <summary>
    /// Walks every condition of every event in the sector and returns the largest _float_0 among
    /// conditions of the given type. The result is 0 when the sector is missing or has no such
    /// condition.
    /// </summary>
    float _GetCompareTime(fcStageCondition.Type type, int sectorIndex)
    {
        fcStageSector sector = fcSingleton<fcStageManager>.Instance.FindSector(sectorIndex);
        float time = 0f;
        if (sector != null)
        {
            foreach (fcStageEventGroup eventGroup in sector._eventGroupList)
            {
                foreach (fcStageEvent stageEvent in eventGroup._eventList)
                {
                    foreach (fcStageConditionGroup conditionGroup in stageEvent._conditionGroupList)
                    {
                        foreach (fcStageCondition condition in conditionGroup._conditionList)
                        {
                            if (condition._conditionType == type)
                            {
                                time = Mathf.Max(time, condition._float_0);
                            }
                        }
                    }
                }
            }
        }

        return time;
    }

    public float GetCompareWaveTime(int sectorIndex)
    {
        return _GetCompareTime(fcStageCondition.Type.CompareWaveTime, sectorIndex);
    }

    public float GetCompareStageTime(int sectorIndex)
    {
        return _GetCompareTime(fcStageCondition.Type.CompareStageTime, sectorIndex);
    }
    #endregion
    public void ActiveTargetEffect(ushort target_battle_id = 0, bool fromOurTeam = true)
    {
        if (fromOurTeam)
        {
            if (_targetEffect_OurTeam != null)
                _targetEffect_OurTeam.SetTargetEffect(target_battle_id);
        }
        else
        {
            if (_targetEffect_Enemy != null)
                _targetEffect_Enemy.SetTargetEffect(target_battle_id);
        }
    }

    public void DestroyTargetEffect(fcCharacter character)
    {
        if (character == null)
            return;

        if (_targetEffect_OurTeam != null)
            _targetEffect_OurTeam.DestroyTargetEffect(character);

        if (_targetEffect_Enemy != null)
            _targetEffect_Enemy.DestroyTargetEffect(character);
    }

    #region Battle State Function

    /// <summary>
    /// Creates any missing state objects, records whether the stage was already cleared, and builds
    /// the target markers. The extension is stripped from each effect path, for example
    /// "Fx/Target.prefab" becomes "Target". It then arms Update with CheckSceneLoaded, loads the
    /// autoplay setting, marks the battle in progress and resets elapsed time.
    /// </summary>
    public void StartBattle()
    {
        // 배틀 스테이트 생성
        for (int i = 0; i < (int)fcE_Battle_State.Count; i++)
        {
            if (_state[i] != null)
                continue;

            switch ((fcE_Battle_State)i)
            {
                case fcE_Battle_State.MoveNext:
                    _state[i] = new fcBattleStateMoveNext();
                    break;
                case fcE_Battle_State.Cutscene:
                    _state[i] = new fcBattleStateCutscene();
                    break;
                case fcE_Battle_State.Fighting:
                    _state[i] = new fcBattleStateFighting();
                    break;
                case fcE_Battle_State.Result:
                    _state[i] = new fcBattleStateResult();
                    break;
            }
        }

        // 스테이지를 클리어 했는지 체크
        _check_clear = CheckStageClear(_selectStageData);

        //Repeat Object active
        fcSyncSendInfo_Basic repeatInfo = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_RepeatActive );
        fcSyncSendInfoExtend.Notify(repeatInfo);
        
        _attackTargetEffect = System.IO.Path.GetFileNameWithoutExtension( fcSingleton<fcEffectManager>.Instance.p_lstEffectListInfos[(int)fcEffectManager.fcE_Effect.Target_HaloProjector]._fileName );
        _attackTargetBottomEffect = System.IO.Path.GetFileNameWithoutExtension(fcSingleton<fcEffectManager>.Instance.p_lstEffectListInfos[(int)fcEffectManager.fcE_Effect.Target_MovingArrow]._fileName);
        _attacKTargetEffect_Enemy = System.IO.Path.GetFileNameWithoutExtension(fcSingleton<fcEffectManager>.Instance.p_lstEffectListInfos[(int)fcEffectManager.fcE_Effect.Target_Enermy_MovingArrow]._fileName);
        _targetEffect_OurTeam = new AttackTargetEffect(_attackTargetEffect, _attackTargetBottomEffect);
        _targetEffect_Enemy = new AttackTargetEffect(_attacKTargetEffect_Enemy,string.Empty);

        _step = Step.CheckSceneLoaded;

        fcSingleton<fcUserConfig>.Instance.GetUserConfig("AUTO_PLAY", ref _isAutoPlay);

        fcSingleton<fcBattleManager>.Instance.p_IsBattleProgress = true;
        _battleTime = 0f;
    }

    /// <summary>
    /// Ends the old state before starting the new one and passes the old state's enum, or None when
    /// there was none. Requesting the current state again ends and restarts it. A slot without an
    /// object leaves no current state.
    /// </summary>
    public void ChangeState(fcE_Battle_State state)
    {
        fcE_Battle_State prev = fcE_Battle_State.None;

        if (_current_state != null)
        {
            prev = _current_state.p_state;
            _current_state.End();
        }

        _current_state = _state[(int)state];

        if (_current_state != null)
        {
            _current_state.Start(prev);
        }
    }

    public fcBattleState GetState(fcE_Battle_State state)
    {
        return _state[(int)state];
    }

    public void SetPrevPlayedStageType()
    {
        _prevPlayedStageType = _currentStageType;
    }

    /// <summary>
    /// Per-frame Fighting work: the target-send delay, skill exposure, battle timer and outpost
    /// mana advance, and pending attack records are aged or dropped. The hero control cooldown is
    /// counted down last.
    /// </summary>
    public void UpdateFighting()
    {
        // 전투 중이면서 일시정지 중이 아닐 때!
        _targetSelectSendTime                                   = Mathf.Max(0f, _targetSelectSendTime - Time.deltaTime);

        _UseSkillTimer();
        _UpdateBattleTimer();

        _UpdateHeroDefnseMana();
        _RemoveUpdate();

        _heroControlCoolTime = Mathf.Max(0f, _heroControlCoolTime - Time.deltaTime);
    }
    #endregion Battle State Function

    #region Private Method
    public void CreateCharacterObjectRoot()
    {
        if (null == _characterObjectRoot)
            _characterObjectRoot = new GameObject(CHARACTER_OBJECT_ROOT_NAME);
    }

    /// <summary>
    /// A positive key with stage data sets the continent from that stage and saves the key to the
    /// user config. A key of 0 or below resets the continent to 1. A positive key without data
    /// changes nothing.
    /// </summary>
    public void SetLastPlayStageKey(int last_stage_key)
    {
        if (last_stage_key > 0)
        {
            fcDataInfoStage stage_key = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(last_stage_key, fcE_DATAINFO_TYPE.Stage);
            if (stage_key == null)
                return;

            _select_continent = stage_key._continentGroupKey;

            fcSingleton<fcUserConfig>.Instance.lastPlayMissionStageKey = last_stage_key;
            fcSingleton<fcUserConfig>.Instance.SetUserConfig("LAST_PLAY_MISSION_STAGE_KEY", last_stage_key, true);
        }
        else
        {
            _select_continent = 1;
        }
    }   

    /// <summary>
    /// Queues three assets per character: the prefab, its base-parts prefab, and the animator
    /// controller chosen for the current scene type.
    /// </summary>
    public void AddPreloadCharacter(fcE_Preload_Type preload_type, string prefab_name)
    {
        fcResourceManager.AddPreloadPrefab(preload_type, prefab_name);
        fcResourceManager.AddPreloadPrefab(preload_type, fcCombineCharacter.GetBasePartsName(prefab_name));
        fcResourceManager.AddPreload(preload_type, fcCombineCharacter.GetAnimationControllerName(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType, prefab_name), typeof(RuntimeAnimatorController));
    }

    /// <summary>
    /// Key 0 marks an empty costume slot. Costumes without data or marked as shadow are not
    /// preloaded.
    /// </summary>
    public void AddPreloadCostume(fcE_Preload_Type preload_type, int[] constume_keys)
    {
        for (int i = 0; i < constume_keys.Length; i++)
        {
            if (constume_keys[i] == 0)
                continue;

            fcDataInfoCostume costumeData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(constume_keys[i], fcE_DATAINFO_TYPE.Costume);
            if (costumeData == null || costumeData._is_shadow == true)
                continue;

            fcResourceManager.AddPreloadPrefab(preload_type, costumeData._model);
        }
    }

    /// <summary>
    /// 게임을 플레이 할 때 마치 반복 플레이 해야 하는 스테이지 타입인지 체크한다 (생명)
    /// </summary>
    public bool IsRepeatStageType()
    {
        switch (currentStageType)
        {
            case StageType.Normal:
            case StageType.Adventure:
            case StageType.EventDungeon_Normal:
                return true;
        }

        return false;
    }
    /// <summary>
    /// 일시정지를 해야 하는 스테이지 타입인지 체크
    /// </summary>
    public bool IsPauseStageType()
    {
        switch(currentStageType)
        {
            case StageType.Arena:
            case StageType.WorldBoss:
            case StageType.Tutorial:
            case StageType.Buddy:
            case StageType.GuildBattle:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Stores the server time and derives the remaining time by stage type. Outpost sets it only at
    /// battle start. Training subtracts from a limit picked by time key, for example 180 - 30 =
    /// 150, and an unknown key gives a limit of 0. All other stages subtract from the selected
    /// sector's compare-stage time. The result never goes below 0.
    /// </summary>
    public void SetBattleTime(float time, bool startBattle = false)
	{
		_serverBattleTime = time;

		switch (fcSingleton<fcBattleManager>.Instance.currentStageType)
		{
			case StageType.Outpost:
				if (startBattle==true) _remainBattleTime = _serverBattleTime;
				break;
			case StageType.Training:
				float limitTime = 0.0f;
				int time_key = fcSingleton<fcPlayerInfo>.Instance.p_CurrentTrainingInfo.p_Time;
				if (time_key < fcSingleton<fcDataManager>.Instance._other_data.p_LstTrainingTimer.Count)
				{
					limitTime = fcSingleton<fcDataManager>.Instance._other_data.p_LstTrainingTimer[time_key]._timeSecond;
				}
				_remainBattleTime = limitTime - _serverBattleTime;
				break;
			default:
				_remainBattleTime = fcSingleton<fcBattleManager>.Instance.GetCompareStageTime(fcSingleton<fcBattleManager>.Instance.selectStageData._sectorIndex) - _serverBattleTime;
				break;
		}
		_battleTime = _serverBattleTime;

        _remainBattleTime = Mathf.Max(_remainBattleTime, 0.0f);
    }

    #region Skill_Frame
    // 이펙트 딜레이 타이밍이 0.05이므로 딜레이 타이밍을 체크해서 
    IEnumerator _delayEndAttack(int attackerId, int skillkey)
    {
        yield return new WaitForSeconds(0.05f);
        EndAttack(attackerId, skillkey, false);

    }
    /// <summary>
    /// Closes out one skill use. Wide-area attacks of this skill whose attack frame time has passed
    /// are fired; those with a bullet fire only if at least 0.1 s has passed since their frame.
    /// Matching missing entries are marked calculated so _RemoveUpdate drops them. Attacker id 0 or
    /// an unknown attacker does nothing.
    /// </summary>
    public void EndAttack(int attackerId, int skillKey, bool checkDelay = true)
    {
        if (attackerId != 0)
        {
            fcCharacter attacker = fcSingleton<fcBattleManager>.Instance.GetCharacter((ushort)attackerId);
            if (attacker == null)
                return;
            
            // 스킬 프레임의 끝을 계산 ( 리스트에 스킬 프레임이 남아있어 같은 스킬 프레임이 데미지 계산이 두번돌았다 )
            float animationTime = 0f;
            fcDataInfoSkill dataInfo_skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(skillKey, fcE_DATAINFO_TYPE.Skill);

            // Live frame data is preferred; the skill's total animation time from data is the
            // fallback when the attacker has no frame data.
            if (attacker.animation != null && attacker.animation.p_frameData != null)
            {
                animationTime = attacker.animation.p_frameData.GetAnimationTime();
            }
            else if( dataInfo_skill != null)
            {
                animationTime = dataInfo_skill._anim_time_total;
            }

            if(checkDelay == true && dataInfo_skill != null)
            {
                fcDataInfoAbnormal _tmp_abnormal_data = dataInfo_skill._list_skill_abnormal.Find(x => x._abnormal_type == fcE_ABNORMAL_TYPE.Rush);
                if (_tmp_abnormal_data != null)
                {
                    fcUIUtil.EntrustCorutineToGlobal(_delayEndAttack(attackerId, skillKey));

                    return;
                }
            }


            // 광역 스킬 처리
            List<fcWideAreaAttackInfo> wideAreslist = null;
            if (_dicWideAreaAttackInfo.TryGetValue(attackerId, out wideAreslist))
            {
                List<fcWideAreaAttackInfo> tmpwideAreaAttackInfos = wideAreslist.FindAll(x => x.p_Skill._key == skillKey);
                if (tmpwideAreaAttackInfos != null)
                {
                    foreach (fcWideAreaAttackInfo item in tmpwideAreaAttackInfos)
                    {
                        if (item.p_AttackFrameTime <= animationTime)
                        {
                            // 광역 스킬에 즉발 투사체가 있을 시
                            if (item.p_IsBullet)
                            {
                                float diffTime = animationTime - item.p_AttackFrameTime;

                                // 시간 딜레이되어 바로 데미지 처리를 해준다!
                                if (diffTime >= 0.1f)
                                    item.Fire(true);
                            }
                            else
                                item.Fire(true);
                        }
                    }
                }
            }

            // 미스시에 넘어가야 하는 스킬을 없애는 경우 
            List<fcBattleAttackInfoMissing> tmCheckAttackInfoMissings = null;
            if (_dicBattleAttackInfoMissing.TryGetValue(attackerId, out tmCheckAttackInfoMissings))
            {
                List<fcBattleAttackInfoMissing> tmBattleAttackInfosMissing = tmCheckAttackInfoMissings.FindAll(x => x._missingSkill._key == skillKey);
                if (tmBattleAttackInfosMissing != null)
                {
                    foreach (fcBattleAttackInfoMissing item in tmBattleAttackInfosMissing)
                    {
                        if (item._attackFrameTime <= animationTime)
                        {
                            item._isCalCulated = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Groups wide-area attacks by attacker id and by attack-info hash string, creating one
    /// fcWideAreaAttackInfo per hash. Each call adds the record's target when that character still
    /// exists.
    /// </summary>
    public void AddWideAreaAttack(fcBattleAttackInfo BattleAttackInfo)
    {
        List<fcWideAreaAttackInfo> infoList = null;
        if (_dicWideAreaAttackInfo.TryGetValue(BattleAttackInfo._attackInfo.attacker_battle_id, out infoList) == false)
        {
            infoList = new List<fcWideAreaAttackInfo>();
            _dicWideAreaAttackInfo.Add(BattleAttackInfo._attackInfo.attacker_battle_id, infoList);
        }

        fcWideAreaAttackInfo lastWideAreaAttackInfo = infoList.Find(x => x.p_AttackInfoId_hash == BattleAttackInfo._AttackInfoId_hash);
        if (lastWideAreaAttackInfo == null)
        {
            lastWideAreaAttackInfo = new fcWideAreaAttackInfo(BattleAttackInfo);
            infoList.Add(lastWideAreaAttackInfo);
        }

        fcCharacter target = fcSingleton<fcBattleManager>.Instance.GetCharacter(BattleAttackInfo._target.battleId);
        if (target != null) lastWideAreaAttackInfo.AddTarget(target, BattleAttackInfo);
    }

    public fcWideAreaAttackInfo GetWideAreaAttack(int attackerId, string attackerHash)
    {
        List<fcWideAreaAttackInfo> infoList = null;
        if (_dicWideAreaAttackInfo.TryGetValue(attackerId, out infoList) == false)
            return null;

        fcWideAreaAttackInfo findwideareaAttackInfo = infoList.Find(x => x.p_AttackInfoId_hash == attackerHash);
        if (findwideareaAttackInfo == null)
            return null;

        return findwideareaAttackInfo;
    }

    /// <summary>
    /// Appends an entry per attacker. These entries are matched by skill key and frame hash in
    /// _CheckMissingAttackInfo and ExistMissingNormalAttack, and expire in _RemoveUpdate.
    /// </summary>
    public void AddAttackInfoMissing(fcDataInfoSkill skillData, int attackerId, int hashKey, float attackFrameTime, fcBulletInfo bulletInfo = null)
    {
        List<fcBattleAttackInfoMissing> tmAttackInfosMissing = null;
        if (_dicBattleAttackInfoMissing.TryGetValue(attackerId, out tmAttackInfosMissing) == false)
        {
            tmAttackInfosMissing = new List<fcBattleAttackInfoMissing>();
            _dicBattleAttackInfoMissing.Add(attackerId, tmAttackInfosMissing);
        }

        tmAttackInfosMissing.Add(new fcBattleAttackInfoMissing(skillData, hashKey, attackFrameTime,bulletInfo));
    }

    /// <summary>
    /// Returns true when any uncalculated missing entry of the attacker's normal attack matches the
    /// hash of one of that animation's attack frames. The attacker must have animation frame data.
    /// </summary>
    public bool ExistMissingNormalAttack(fcCharacter attacker)
    {
        List<fcBattleAttackInfoMissing> tmpAttackInfosMissing = null;
        if (_dicBattleAttackInfoMissing.TryGetValue(attacker.battleId, out tmpAttackInfosMissing) == false)
            return false;
        if (tmpAttackInfosMissing.Count == 0)
            return false;

        fcDataInfoSkill data_skill = attacker.characterInfo.p_Data_character._normalAttack;

        fcFrameAnim frameAnim = attacker.animation.p_frameData.GetFrameAnim(data_skill._animation_name);
        if (frameAnim == null)
            return false;

        List<fcFrameAttack> lstAttackFrame = (frameAnim != null) ? frameAnim.p_attack_list : new List<fcFrameAttack>();

        foreach (fcFrameAttack each in lstAttackFrame)
        {
            fcBattleAttackInfoMissing item = tmpAttackInfosMissing.Find(x => x._isCalCulated == false && x._missingSkill._key == attacker.characterInfo.p_Data_character._normalAttack._key
            && x._hashKey == each.GetHashCode());
            if (item != null)
                return true;
        }

        return false;
    }

    // 이미 계산된 특정 시간에 미싱 SKill인지 계산
    bool _CheckMissingAttackInfo(fcDataInfoSkill skilldata, AttackInfo attackinfo, fcFrameAttack frameAttack)
    {
        List<fcBattleAttackInfoMissing> tmpAttackInfosMissing = null;
        if (_dicBattleAttackInfoMissing.TryGetValue(attackinfo.attacker_battle_id, out tmpAttackInfosMissing) == false)
            return false;
        if (tmpAttackInfosMissing.Count == 0)
            return false;

        fcBattleAttackInfoMissing findAttackInfoMissing = tmpAttackInfosMissing.Find(x => x._isCalCulated == false && x._missingSkill._key == skilldata._key &&
        x._hashKey == frameAttack.GetHashCode());

        if (findAttackInfoMissing == null)
            return false;
        else
        {
            fcBulletInfo bulletInfo = findAttackInfoMissing._bulletinfo;
            if (bulletInfo != null && bulletInfo._effect_name.Length > 0)
            {
                fcCharacter attacker_character = GetCharacter(attackinfo.attacker_battle_id);
                fcCharacter target_character = GetCharacter(attackinfo.target_battle_id);

                fcDataInfoAbnormal _tmp_abnormal_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>(attackinfo.abnormal_key, fcE_DATAINFO_TYPE.Abnormal);

                fcAttackInfo blltetAttackInfo = null;
                if (bulletInfo._reverse)
                    blltetAttackInfo = new fcAttackInfo(target_character, attacker_character, skilldata, attacker_character.scale);
                else
                    blltetAttackInfo = new fcAttackInfo(attacker_character, target_character, skilldata, attacker_character.scale);

                if (bulletInfo._bullet_type == fcE_Bullet_Type.Chain)
                {
                    // frameAttack의 hash값을 체인 hash값으로 적용한다.
                    int chainKey = frameAttack.GetHashCode();
                    fcBattleAttackInfoChain findBAttackInfoChain = _lstChainBulletHashKey.Find(x => x._hashKey == chainKey);
                    if (findBAttackInfoChain == null)
                    {
                        _lstChainBulletHashKey.Add(new fcBattleAttackInfoChain(chainKey, 1));
                        fcBattleAttackInfo battleAttackInfo = (_AddAttackInfo(attacker_character.characterData._name, attackinfo, frameAttack, skilldata));
                        fcSingleton<fcBulletManager>.Instance.CreateBullet(blltetAttackInfo, bulletInfo, battleAttackInfo);
                    }
                    else
                    {
                        findBAttackInfoChain.AddCount();
                        return false;
                    }
                }
                else
                {
                    fcBattleAttackInfo battleAttackInfo = (_AddAttackInfo(attacker_character.characterData._name, attackinfo, frameAttack, skilldata));

                    // 일직선 투사체
                    if (skilldata._skill_type == fcE_SKILL_TYPE.NormalAttack)
                        fcSingleton<fcBulletManager>.Instance.CreateBullet(blltetAttackInfo, bulletInfo, battleAttackInfo);
                }
            }
            else
            {
                return false;
            }

        }
        return true;
    }

    fcBattleAttackInfo _AddAttackInfo(string namekey, AttackInfo attackinfo, fcFrameAttack frameAttack, fcDataInfoSkill skill)
    {
        List<fcBattleAttackInfo> tmpAttackInfos = null;
        if (_dicBattleAttackInfo.TryGetValue(attackinfo.attacker_battle_id, out tmpAttackInfos) == false)
        {
            tmpAttackInfos = new List<fcBattleAttackInfo>();
            _dicBattleAttackInfo.Add(attackinfo.attacker_battle_id, tmpAttackInfos);
        }

        // The id string is the frame's hash code followed by the name key. For example, hash 5512
        // and name "A" give "5512A", which GetNonCalculatedAttackInfo and the wide-area lookup
        // search for.
        fcBattleAttackInfo battleAttackInfo = new fcBattleAttackInfo(frameAttack.GetHashCode(),(frameAttack.GetHashCode() + namekey), attackinfo, frameAttack.reactionInfo, skill, frameAttack.p_frameTime, frameAttack.p_bullet_info);
        tmpAttackInfos.Add(battleAttackInfo);

        // 광역 스킬 처리 추가
         AddWideAreaAttack(battleAttackInfo);

        return battleAttackInfo;
    }

    /// <summary>
    /// Returns null when the attacker has no records, and otherwise a possibly empty list of
    /// uncalculated records with that id.
    /// </summary>
    public List<fcBattleAttackInfo> GetNonCalculatedAttackInfos(string namekey, int attackerId)
    {
        List<fcBattleAttackInfo> tmpAttackInfos = null;
        if (_dicBattleAttackInfo.TryGetValue(attackerId, out tmpAttackInfos) == false)
            return null;

        return tmpAttackInfos.FindAll(x => x._isCalCulated == false && x._AttackInfoId_hash == namekey);
    }

    public fcBattleAttackInfo GetNonCalculatedAttackInfo(string namekey, int attackerId)
    {
        List<fcBattleAttackInfo> tmpAttackInfos = null;
        if (_dicBattleAttackInfo.TryGetValue(attackerId, out tmpAttackInfos) == false)
            return null;

        return tmpAttackInfos.Find(x => x._isCalCulated == false && x._AttackInfoId_hash == namekey);
    }

    /// <summary>
    /// Each removed attack or missing record releases one use of its chain hash. The chain entry is
    /// dropped once its count reaches 0.
    /// </summary>
    void _CheckRemoveChain(int hashKey)
    {
        fcBattleAttackInfoChain findAttackInfoChain = _lstChainBulletHashKey.Find(x => x._hashKey == hashKey);
        if (findAttackInfoChain != null)
        {
            findAttackInfoChain.RemoveCount();

            if (findAttackInfoChain._chainCount <= 0)
                _lstChainBulletHashKey.Remove(findAttackInfoChain);
        }
    }

    /// <summary>
    /// Runs three cleanup passes. Calculated attack records are dropped, and the rest age by
    /// deltaTime and time out after MISS_LIVE_TIME_MAX plus their frame wait; bullet records wait
    /// longer first. A record that times out fires its wide-area attack with false. Missing records
    /// expire after their frame time plus MISSING_PROCESS_TIME. Fired wide-area attacks are
    /// removed. Emptied keys are collected and removed after each loop, because changing a
    /// dictionary during foreach throws.
    /// </summary>
    void _RemoveUpdate()
    {
        List<int> removeIndex = new List<int>();

        foreach (KeyValuePair<int, List<fcBattleAttackInfo>> all in _dicBattleAttackInfo)
        {
            List<fcBattleAttackInfo> tmpBattleAttackInfos = all.Value;
            for (int i = 0; i < tmpBattleAttackInfos.Count;)
            {
                if (tmpBattleAttackInfos[i]._isCalCulated == true)
                {
                    _CheckRemoveChain(tmpBattleAttackInfos[i]._hashKey);
                    tmpBattleAttackInfos.RemoveAt(i);
                    continue;
                }
                else
                    tmpBattleAttackInfos[i]._liveTime += Time.deltaTime;

                if (tmpBattleAttackInfos[i]._isBulletAttack == true && fcBattleAttackInfo.MiSS_LIVE_TIME_ATTACK_START_BULLET_MAX + tmpBattleAttackInfos[i]._addWait_FrameTime > tmpBattleAttackInfos[i]._liveTime)
                {
                    ++i;
                    continue;
                }

                // A timed-out record still fires its wide-area group before it is dropped, so area
                // targets are resolved even when the hit was never confirmed.
                if (tmpBattleAttackInfos[i]._liveTime >= fcBattleAttackInfo.MISS_LIVE_TIME_MAX + tmpBattleAttackInfos[i]._addWait_FrameTime)
                {
                    fcWideAreaAttackInfo tmpWideAreaAttackInfo = fcSingleton<fcBattleManager>.Instance.GetWideAreaAttack(tmpBattleAttackInfos[i]._attackInfo.attacker_battle_id,
                        tmpBattleAttackInfos[i]._AttackInfoId_hash);

                    if (tmpWideAreaAttackInfo != null)
                        tmpWideAreaAttackInfo.Fire(false);

                    _CheckRemoveChain(tmpBattleAttackInfos[i]._hashKey);
                    tmpBattleAttackInfos.RemoveAt(i);

                }
                else
                    ++i;
            }
            if (tmpBattleAttackInfos.Count == 0)
                removeIndex.Add(all.Key);
        }

        foreach (int each in removeIndex)
        {
            _dicBattleAttackInfo.Remove(each);
        }
        removeIndex.Clear();


        // 미싱 계산 루틴
        foreach (KeyValuePair<int, List<fcBattleAttackInfoMissing>> all in _dicBattleAttackInfoMissing)
        {
            List<fcBattleAttackInfoMissing> tmpBattleAttackInfosMissing = all.Value;
            for (int i = 0; i < tmpBattleAttackInfosMissing.Count;)
            {
                if (tmpBattleAttackInfosMissing[i]._isCalCulated == true)
                {
                    _CheckRemoveChain(tmpBattleAttackInfosMissing[i]._hashKey);
                    tmpBattleAttackInfosMissing.RemoveAt(i);
                    continue;
                }

                tmpBattleAttackInfosMissing[i]._checkTime += Time.deltaTime;

                if (tmpBattleAttackInfosMissing[i]._checkTime >= tmpBattleAttackInfosMissing[i]._attackFrameTime + fcBattleAttackInfoMissing.MISSING_PROCESS_TIME)
                {
                    _CheckRemoveChain(tmpBattleAttackInfosMissing[i]._hashKey);
                    tmpBattleAttackInfosMissing.RemoveAt(i);
                }
                else
                    ++i;
            }
            if (tmpBattleAttackInfosMissing.Count == 0)
                removeIndex.Add(all.Key);
        }

        foreach (int each in removeIndex)
        {
            _dicBattleAttackInfoMissing.Remove(each);
        }
        removeIndex.Clear();

        foreach (KeyValuePair<int, List<fcWideAreaAttackInfo>> all in _dicWideAreaAttackInfo)
        {
            List<fcWideAreaAttackInfo> tmpWideAreaAttackInfos = all.Value;
            for (int i = 0; i < tmpWideAreaAttackInfos.Count;)
            {
                if (tmpWideAreaAttackInfos[i].p_Fire == true)
                {
                    tmpWideAreaAttackInfos.RemoveAt(i);
                    continue;
                }
                else
                    ++i;
            }
            if (tmpWideAreaAttackInfos.Count == 0)
                removeIndex.Add(all.Key);
        }

        foreach (int each in removeIndex)
        {
            _dicWideAreaAttackInfo.Remove(each);
        }
        removeIndex.Clear();

    }

    /// <summary>
    /// For special skills, narrows the animation's attack frames to those in frame set 0 plus the
    /// set chosen by the first skill abnormal whose level-up data gives a nonzero frame index. The
    /// level comes from the attacker's skill info and defaults to 1. In every other case the
    /// original list comes back unchanged. An empty result makes _AttackFrameDamage apply the whole
    /// hit at once.
    /// </summary>
    List<fcFrameAttack> GetSkill_FrameAttack(fcFrameAnim frameAnim, List<fcFrameAttack> lstOriginAttack, fcCharacter attacker, fcDataInfoSkill skillData)
    {
        if (skillData == null)
            return lstOriginAttack;
        
        if (skillData.IsSpecialSkill() == false)
            return lstOriginAttack;

        if (attacker == null)
            return lstOriginAttack;

        if (frameAnim == null)
            return lstOriginAttack;


        HeroSkillInfo heroSkillInfo = null;

        int level = 1;


        if (attacker.skillInfo.TryGetValue(skillData._key, out heroSkillInfo))
        {
            level = heroSkillInfo.skill_level;
        }



        int findFrameIndex = 0;
        foreach (fcDataInfoAbnormal item in skillData._list_skill_abnormal)
        {

            fcDataInfoSkillLevelUp _data_skill_levelup = fcSingleton<fcDataManager>.Instance.GetSkillLevelUpDataBySkillLevel(item._skill_levelup_group_key, level);

            if (_data_skill_levelup == null)
                continue;
            findFrameIndex = _data_skill_levelup._frameIndex;

            if (findFrameIndex != 0)
                break;
        }

        if (findFrameIndex == 0)
            return lstOriginAttack;

        List<fcFrameAttack> attack_list = new List<fcFrameAttack>();

        List<fcFrameBase> frameBase0 = frameAnim.GetFrameData(0);
        List<fcFrameBase> frameBaseFindIndex = frameAnim.GetFrameData(findFrameIndex);

        List<fcFrameBase> total_frameBase = new List<fcFrameBase>();
        total_frameBase.AddRange(frameBase0);
        total_frameBase.AddRange(frameBaseFindIndex);

        List<fcFrameBase> total_frameAttack = total_frameBase.FindAll(x => x is fcFrameAttack);


        foreach (fcFrameBase item in total_frameAttack)
        {
            foreach (fcFrameAttack originAttack in lstOriginAttack)
            {
                if (item.Equals(originAttack) == true)
                {
                    attack_list.Add(originAttack);
                }
            }
        }
        return attack_list;
    }
    #endregion
    #endregion Private Method

    /// <summary>
    /// Step values for Update: None is idle, CheckSceneLoaded waits for the scene, Run ticks the
    /// battle.
    /// </summary>
    private enum Step
    {
        None = 0,
        CheckSceneLoaded,
        Run,
    }


    #region BattleResult Info Class 배틀의 결과의 정보를 포함하는 클래스
    /// <summary>
    /// Snapshot of player and deck values taken before a battle, plus the rewards reported after
    /// it, so the result screen can show differences. Lookups by hero number scan all
    /// MAX_HERO_STACK slots, and a slot holding hero number 0 is an empty slot.
    /// </summary>
    public class BattleResultInfo
    {
        public int addHeroExp;
        public int addHeroCardExp;
        public bool[] isHeroLevelUp = new bool[(int)fcDataManager.fcE_Define.MAX_HERO_STACK];
        public bool[] isHeroCardLevelUp = new bool[(int)fcDataManager.fcE_Define.MAX_HERO_STACK];

        public ulong[] battleHeroNo = new ulong[(int)fcDataManager.fcE_Define.MAX_HERO_STACK];
        public int[] battleStartHeroLevel = new int[(int)fcDataManager.fcE_Define.MAX_HERO_STACK];
        public int[] battleStartHeroExp = new int[(int)fcDataManager.fcE_Define.MAX_HERO_STACK];

        public int[] battleStartHeroCardLevel = new int[(int)fcDataManager.fcE_Define.MAX_HERO_STACK];
        public int[] battleStartHeroCardExp = new int[(int)fcDataManager.fcE_Define.MAX_HERO_STACK];

        public uint battleStartGold;
        public uint battleStartCarat;
        public int battleStartPlayerLevel;
        public int battleStartPlayerExp;

        public bool _receiveArenaReward;
        public int _arenaBeforeRank;
        public int _arenaAfterRank;
        public int _honor;

        public int _regionRewardPoint;

        public int _heroStorykey;
        public int _heroStoryGroupKey;
        public int _prevHeroStoryStep;
        public int _heroStoryStep;

        public bool _heroStoryAbleReceiveReward;

        public int _eventDungeonPoint;
        // 생성자
        public BattleResultInfo()
        {

        }

        /// <summary>
        /// Recaptures gold, carat, player level and exp, the deck for the current stage type, and
        /// the region reward point. It also clears the flags and arena and honor values. The deck
        /// must not be longer than MAX_HERO_STACK.
        /// </summary>
        public void Reset()
        {
            ResetAddHeroExp();
            battleStartGold = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;
            battleStartCarat = fcSingleton<fcPlayerInfo>.Instance.CurrentCarat;
            battleStartPlayerLevel = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level;
            battleStartPlayerExp = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.exp;

            _heroStoryAbleReceiveReward = false;
            _receiveArenaReward = false;
            for (int i = 0; i < (int)fcDataManager.fcE_Define.MAX_HERO_STACK; i++)
            {
                isHeroLevelUp[i] = false;
                battleHeroNo[i] = 0;
            }
            HeroInfo[] deck = null;
            fcSingleton<fcPlayerInfo>.Instance.GetHeroDeckByStageType(fcSingleton<fcBattleManager>.Instance.currentStageType, out deck);

            ResetRegionRewardPoint();

            // 덱정보 채우기
            if (deck != null)
            {
                for (int i = 0; i < deck.Length; i++)
                {
                    HeroInfo heroInfo = deck[i];
                    battleHeroNo[i] = heroInfo == null ? 0 : heroInfo.hero_no;
                    battleStartHeroLevel[i] = (heroInfo == null ? 1 : heroInfo.level);
                    battleStartHeroExp[i] = (heroInfo == null ? 0 : heroInfo.exp);

                    battleStartHeroCardLevel[i] = (heroInfo == null ? 1 : heroInfo.card_level);
                    battleStartHeroCardExp[i] = (heroInfo == null ? 0 : heroInfo.card_exp);
                }
            }

            _arenaBeforeRank = 0;
            _arenaAfterRank = 0;

            _honor = 0;
        }

        /// <summary>
        /// Normal and Adventure stages read the region reward of the selected stage, so the stage
        /// data must be set. Arena reads the arena reward point, and every other stage type keeps
        /// 0.
        /// </summary>
        public void ResetRegionRewardPoint()
        {
            _regionRewardPoint = 0;

            if(fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.Normal ||
                fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.Adventure)
            {
                RegionRewardInfo regionRewardInfo = fcSingleton<fcPlayerInfo>.Instance.GetRegionReward(fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey,
                    fcSingleton<fcBattleManager>.Instance.selectStageData._regionGroupKey);
                if(regionRewardInfo != null)
                    _regionRewardPoint = regionRewardInfo._point;
            }

            if(fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.Arena)
            {
                _regionRewardPoint = fcSingleton<fcPlayerInfo>.Instance.arenaBasicInfo._arenaRewardPoint;
            }
        }

        /// <summary>
        /// Returns -1 when the hero is not in the snapshot. Passing 0 returns the first empty slot.
        /// </summary>
        public int GetBattleHeroIndex(ulong hero_no)
        {
            for (int i = 0; i < (int)fcDataManager.fcE_Define.MAX_HERO_STACK; i++)
            {
                if (battleHeroNo[i] == hero_no)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Defaults to level 1 when the hero is not found, matching the value Reset stores for
        /// empty slots.
        /// </summary>
        public int GetBattleStartHeroLevel(ulong hero_no)
        {
            for (int i = 0; i < (int)fcDataManager.fcE_Define.MAX_HERO_STACK; i++)
            {
                if (battleHeroNo[i] == hero_no)
                    return battleStartHeroLevel[i];
            }

            return 1;
        }

        public int GetBattleStartHeroExp(ulong hero_no)
        {
            for (int i = 0; i < (int)fcDataManager.fcE_Define.MAX_HERO_STACK; i++)
            {
                if (battleHeroNo[i] == hero_no)
                    return battleStartHeroExp[i];
            }

            return 0;
        }

        public int GetBattleStartHeroCardLevel(ulong hero_no)
        {
            for (int i = 0; i < (int)fcDataManager.fcE_Define.MAX_HERO_STACK; i++)
            {
                if (battleHeroNo[i] == hero_no)
                    return battleStartHeroCardLevel[i];
            }

            return 1;
        }

        public int GetBattleStartHeroCardExp(ulong hero_no)
        {
            for (int i = 0; i < (int)fcDataManager.fcE_Define.MAX_HERO_STACK; i++)
            {
                if (battleHeroNo[i] == hero_no)
                    return battleStartHeroCardExp[i];
            }

            return 0;
        }

        public bool IsHeroLevelUp(ulong hero_no)
        {
            for (int i = 0; i < (int)fcDataManager.fcE_Define.MAX_HERO_STACK; i++)
            {
                if (battleHeroNo[i] == hero_no)
                {
                    return isHeroLevelUp[i];
                }
            }
            return false;
        }
        public bool IsHeroCardLevelUp(ulong hero_no)
        {
            for (int i = 0; i < (int)fcDataManager.fcE_Define.MAX_HERO_STACK; i++)
            {
                if (battleHeroNo[i] == hero_no)
                {
                    return isHeroCardLevelUp[i];
                }
            }
            return false;
        }

        /// <summary>
        /// deckIndex is not range-checked, and the deck must not be longer than MAX_HERO_STACK.
        /// </summary>
        public void SetDeck(int deckIndex)
        {
            HeroInfo[] deck = fcSingleton<fcPlayerInfo>.Instance.deckInfo[deckIndex];
            for (int i = 0; i < deck.Length; i++)
            {
                HeroInfo heroInfo = deck[i];
                battleHeroNo[i] = heroInfo == null ? 0 : heroInfo.hero_no;
                battleStartHeroLevel[i] = (heroInfo == null ? 1 : heroInfo.level);
                battleStartHeroExp[i] = (heroInfo == null ? 0 : heroInfo.exp);

                battleStartHeroCardLevel[i] = (heroInfo == null ? 1 : heroInfo.card_level);
                battleStartHeroCardExp[i] = (heroInfo == null ? 0 : heroInfo.card_exp);
            }
        }

        /// <summary>
        /// Marks a level-up when the new level is higher. addHeroExp keeps the largest gain across
        /// heroes rather than the sum; for example, gains of 150 and 90 leave 150.
        /// </summary>
        public void SetHeroLevelExpInfo(HeroInfo hero_info, HeroLevelExpInfo heroLevelExpInfo)
        {
            if (hero_info.hero_no != heroLevelExpInfo.hero_no)
                return;

            for (int i = 0; i < (int)fcDataManager.fcE_Define.MAX_HERO_STACK; i++)
            {
                if (battleHeroNo[i] == hero_info.hero_no)
                {
                    isHeroLevelUp[i] = hero_info.level < heroLevelExpInfo.level;
                    addHeroExp = Mathf.Max(addHeroExp, heroLevelExpInfo.exp - hero_info.exp);
                }
            }
        }

        /// <summary>
        /// Same rule as the hero version, applied to card level and card exp.
        /// </summary>
        public void SetHeroCardLevelExpInfo(HeroInfo hero_Info, CardLevelExpInfo cardLevelExpInfo)
        {
            if (hero_Info.hero_no != cardLevelExpInfo.hero_no)
                return;

            for (int i = 0; i < (int)fcDataManager.fcE_Define.MAX_HERO_STACK; i++)
            {
                if (battleHeroNo[i] == hero_Info.hero_no)
                {
                    isHeroCardLevelUp[i] = hero_Info.card_level < cardLevelExpInfo.level;
                    addHeroCardExp = Mathf.Max(addHeroCardExp, cardLevelExpInfo.exp - hero_Info.card_exp);
                }
            }
        }


        public void SetArenaRank(int beforeRank, int afterRank)
        {
            _arenaBeforeRank = beforeRank;
            _arenaAfterRank = afterRank;
        }

        public void AddHonor(int honor)
        {
            _honor += honor;
        }

        public void SetPrevHeroStoryStep(int step)
        {
            _prevHeroStoryStep = step;
        }

        public void SetHeroStoryStep(int step)
        {
            _heroStoryStep = step;
        }
        public void SetHeroStoryGroupKey(int groupKey)
        {
            _heroStoryGroupKey = groupKey;
        }
        public void SetHeroStoryKey(int key)
        {
            _heroStorykey = key;
        }

        public void ResetAddHeroExp()
        {
            addHeroExp = 0;
            addHeroCardExp = 0;
        }

        public void SetEventDungeonPoint(int point)
        {
            _eventDungeonPoint = point;
        }
    }
    #endregion BattleResult Info

    #region Outpost BattleResult Info Class 배틀의 결과의 정보를 포함하는 클래스
    /// <summary>
    /// Outpost result totals: accumulated step and time points and the time the battle took, plus
    /// the finish result.
    /// </summary>
    public class OutpostResultInfo
    {
        public BattleResult finish_result;
        // 누적 STEP 포인트
        public int total_step_point;
        // 누적 TIME 포인트
        public int total_time_point;
        // 배틀에 소요된 시간
        public int battle_time;
        public OutpostInfo outpostInfo = new OutpostInfo();
        public OutpostResultInfo()
        {

        }
    }

    #endregion
}
