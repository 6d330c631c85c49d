using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 기타 데이터.
/// </summary>
public class fcOtherData
{
	/// <summary>
	/// Holds the last stage of a continent as four coordinates and is the value type of
	/// _continent_max_stage. AddContinentMaxStage overwrites all four fields, so the defaults of 1
	/// only matter for instances built some other way.
	/// </summary>
	public class StageData {
		/// <summary>
		/// The defaults are continent 1 and difficulty 1, while region and stage default to 0.
		/// </summary>
		public int _continent = 1;			
		public int _difficulty = 1;
		public int _region;
		public int _stage;
	}
	
	/// <summary>
	/// 전역 쿨타임.
	/// </summary>
	public float _globalCoolTime;

    /// <summary>
    /// 자동 전투시 전역 쿨타임.
    /// </summary>
    public float _globalCoolTime_AutoBattle;

    /// <summary>
    /// 몬스터 전역 쿨타임.
    /// </summary>
    public float _globalCoolTime_Monster;

	/// <summary>
	/// 아레나 최대 플레이 횟수.
	/// </summary>
	public int _arena_MaxTryNumber = 10;

	/// <summary>
	/// 아레나 플레이 기회 회복 시간.
	/// </summary>
	public int _arena_RegenerationTime = 600;

	/// <summary>
	/// 아레나 승리 시 계산되는 점수 값.
	/// </summary>
    public int _arena_WinPoint = 35;

	/// <summary>
	/// 아레나 패배 시 계산되는 점수 값.
	/// </summary>
    public int _arena_LosePoint = -20;

    /// <summary>
    /// 아레나 무승부 시 계산되는 점수 값.
    /// </summary>
    public int _arena_DrawPoint;

	/// <summary>
	/// 아레나 매칭 시 레이팅 최소 값.
	/// </summary>
	public int _arena_MatchMakingPoint_Min = -500;

	/// <summary>
	/// 아레나 매칭 시 레이팅 최대 값.
	/// </summary>
	public int _arena_MatchMakingPoint_Max = 500;

    /// <summary>
    /// 아레나 보상 기준 횟수.
    /// </summary>
    public int _arena_RewardAccValue;

	/// <summary>
	/// 용병 스킬 레벨업 수치
	/// </summary>
	public int _hero_SkillLevelUpCondition = 5;

	/// <summary>
	/// 등급 별 용병 스킬 개방 값.
	/// </summary>
	public List< fcDataSkillPerGrade > _lstHeroSkillPerGrade = new List< fcDataSkillPerGrade >();

	/// <summary>
	/// 즉시 완성 기준 시간.
	/// </summary>
	public int _company_InstantCompleteCaratTime = 300;

	/// <summary>
	/// 즉시 완성 기준 시간 당 캐럿
	/// </summary>
	public int _company_InstantCompleteCarat = 1;

	/// <summary>
	/// 디펜스 전 마나 차는 시간.
	/// </summary>
	public float _heroDefense_CurManaChargingTime = 1f;

	/// <summary>
	/// 디펜스 후 마나 차는 시간.
	/// </summary>
	public float _heroDefense_MaxManaChargingTime = 10f;

	/// <summary>
	/// 디펜스 시작 시 마나 갯수.
	/// </summary>
	public int _heroDefense_DefaultManaNum = 3;

	/// <summary>
	/// 디펜스 영웅 생성 범위.
	/// </summary>
	public float _heroDefense_HeroReleaseRange = 12f;

	/// <summary>
	/// 디펜스 영웅 생성 범위.
	/// </summary>
	public float _heroDefense_HeroReleaseRange_Width = 12f;

	/// <summary>
	/// 디펜스 최대 마나 갯수.
	/// </summary>
	public int _heroDefense_MaxManaNum = 10;

	/// <summary>
	/// 마나 문양과 마나문양 사이 채워지는 시간.
	/// </summary>
	public float _heroDefense_CurManaChargingReduceTime = 1f;

	/// <summary>
	/// 광역몹 PvP 가중치.
	/// </summary>
	public float _heroDefense_ScorePVPRate = 1f;

	/// <summary>
	/// 광역몹 pve 가중치.
	/// </summary>
	public float _heroDefense_ScorePVERate = 1.5f;

	/// <summary>
	/// 월드 보스 리스폰 타임.
	/// </summary>
	public int _worldBoss_RespawnTime = 72;

	/// <summary>
	/// 월드 보스 와치맨 시간.
	/// </summary>
	public int _worldBoss_PlayTime = 4320;

	/// <summary>
	/// 월드 보스 최종 데미지 가중치.
	/// </summary>
	public float _worldBoss_FinalScore = 1f;

	/// <summary>
	/// 월드 보스 최종 스탯 가중치.
	/// </summary>
	public float _worldBoss_StatMulticonstant = 1f;

	/// <summary>
	/// 리플레이 등록 보상.
	/// </summary>
	public int _replay_PublisherReward = 5000;

	/// <summary>
	/// 리플레이 시청 보상.
	/// </summary>
	public int _replay_ViewerReward = 5001;

	/// <summary>
	/// 용병 조각 레어리티 당 소모 조커 카드.
	/// </summary>
	public int _jokerCard = 100;

	/// <summary>
	/// Highest step of the hero story. It defaults to 12 and is replaced by a "HeroStory_MaxStep"
	/// row in SetData.
	/// </summary>
	public int _heroStory_MaxStep = 12;

	/// <summary>
	/// 유저 특성 최대 레벨.
	/// </summary>
	public int _player_talentMaxLevel = 20;

    /// <summary>
    /// 용병 스킬 레벨업 스탯 가중치.
    /// </summary>
    public float _activePassiveRate_levelup;
    
    /// <summary>
    /// 용병 카드개수에 따른 스탯 증가 비율.
    /// </summary>
    public float _heroCardNumAddStatMultiRate;

	/// <summary>
	/// 용병 최대 등급.
	/// </summary>
	public int _heroMaxGrade = 6;
	/// <summary>
	/// Kept in step with _heroMaxGrade: a "Hero_MaxUpgrade" row sets the integer and then casts
	/// that same integer to the enum. The pair stays consistent only when the enum's numeric value
	/// equals the grade number, as the defaults (6 and Grade6) assume.
	/// </summary>
	public HERO_GRADE_TYPE _heroMaxGradeType = HERO_GRADE_TYPE.Grade6;
	
	/// <summary>
	/// 용병 최대 장비 등급.
	/// </summary>
	public int _equipmentMaxUpGrade = 6;

	/// <summary>
	/// 용병 장비 최대 강화 레벨.
	/// </summary>
	public int _equipmentMaxLevelUp = 10;

	/// <summary>
	/// 용병 장비 강화 레벨 합 가중치.
	/// </summary>
	public float _equipment_Enhance_SubStatMulti = 0.5f;

	/// <summary>
	/// 용병 최대 기본 레벨
	/// </summary>
	public int _heroMaxLevel = 200;

	/// <summary>
	/// 용병 최대 강화 레벨
	/// </summary>
	public int _heroMaxCardLevel = 900;

	/// <summary>
	/// Maps a grade to a hero level cap. AddHeroLimitLevelByGrade fills it and keeps the first row
	/// per grade. GetHeroLimitLevelByGrade reads it and returns 0 for a grade that has no row.
	/// </summary>
	private Dictionary< HERO_GRADE_TYPE, int > _dicHeroLevelLimitByGrade = new Dictionary<HERO_GRADE_TYPE, int>();

	/// <summary>
	/// 용병 스킬을 단속할 수 있는 레어도 값.
	/// </summary>
	public HERO_RARITY_TYPE _limit_camera_skill = HERO_RARITY_TYPE.Rare;

	// 점수 계산 식
	private Dictionary< HERO_RARITY_TYPE, float > _dicHeroScoreRarityValue = new Dictionary<HERO_RARITY_TYPE, float>();
	/// <summary>
	/// The rarity, grade and stat maps hold coefficients for hero score, one map per
	/// AddHeroScoreCoef* method. Each uses Dictionary.Add, so a repeated key in the table throws
	/// during load instead of overwriting.
	/// </summary>
	private Dictionary< HERO_GRADE_TYPE, float > _dicHeroScoreGradeValue = new Dictionary<HERO_GRADE_TYPE, float>();
	private Dictionary< HERO_STAT_TYPE, float > _dicHeroScoreStatValue = new Dictionary<HERO_STAT_TYPE, float>();
	/// <summary>
	/// Maps a stage feature type to its icon name and description. Only AddStageFeature fills it,
	/// and a duplicate feature type throws.
	/// </summary>
	private Dictionary< StageFeatureType, fcStageFeatureInfo > _dicStageFeature = new Dictionary<StageFeatureType, fcStageFeatureInfo>();

	/// <summary>
	/// Maps a league rank type to its limit rank and message. AddArenaLeagueRank returns FAIL on a
	/// repeated rank type instead of throwing.
	/// </summary>
	private Dictionary< fcE_ArenaLeagueRankType, fcArenaLeagueRank > _dicArenaLeagueRank = new Dictionary<fcE_ArenaLeagueRankType, fcArenaLeagueRank>();
	/// <summary>
	/// Holds at most one entry per region number, because AddAdventureResData rejects a region that
	/// is already present.
	/// </summary>
	private List<fcAdventureRegionInfo> _lstAdventureRegionImg = new List<fcAdventureRegionInfo>();

	private Dictionary< HERO_STAT_TYPE, float > _dicMinStatValue = new Dictionary<HERO_STAT_TYPE, float>();
	private Dictionary< HERO_STAT_TYPE, float > _dicMaxStatValue = new Dictionary<HERO_STAT_TYPE, float>();
	private Dictionary< HERO_STAT_TYPE, float > _dicMonsterMinStatValue = new Dictionary<HERO_STAT_TYPE, float>();
	private Dictionary< HERO_STAT_TYPE, float > _dicMonsterMaxStatValue = new Dictionary<HERO_STAT_TYPE, float>();

	/// <summary>
	/// These getters hand out the live collections, not copies. Anything a caller adds or removes
	/// changes what every later lookup in this class sees.
	/// </summary>
	public Dictionary< HERO_RARITY_TYPE, float > dicHeroScoreRarityValue{ get{ return _dicHeroScoreRarityValue; } }
	public Dictionary< HERO_GRADE_TYPE, float > dicHeroScoreGradeValue{ get{ return _dicHeroScoreGradeValue; } }
	public Dictionary< HERO_STAT_TYPE, float > dicHeroScoreStatValue{ get{ return _dicHeroScoreStatValue; } }
	public Dictionary< StageFeatureType, fcStageFeatureInfo > dicStageFeature{ get{ return _dicStageFeature; } }
	public Dictionary< fcE_ArenaLeagueRankType, fcArenaLeagueRank > dicArenaLeraRank{ get{ return _dicArenaLeagueRank; } }
	public List<fcAdventureRegionInfo> lstAdventureRegionImg{ get{ return _lstAdventureRegionImg; } }
	public Dictionary< HERO_STAT_TYPE, float > dicMinStatValue{ get{ return _dicMinStatValue; } }
	public Dictionary< HERO_STAT_TYPE, float > dicMaxStatValue{ get{ return _dicMaxStatValue; } }
	public Dictionary< HERO_STAT_TYPE, float > dicMonsterMinStatValue{ get{ return _dicMonsterMinStatValue; } }
	public Dictionary< HERO_STAT_TYPE, float > dicMonsterMaxStatValue{ get{ return _dicMonsterMaxStatValue; } }

    /// <summary>
    /// 유저 용병 최소 공격속도.
    /// </summary>
    public float _minAttackSpeed;

    /// <summary>
    /// 유저 용병 최대 공격속도.
    /// </summary>
    public float _maxAttackSpeed;
	
	/// <summary>
	/// 용병 조작 시간(초).
	/// </summary>
	public float _heroContorlTime = 10f;
	
	/// <summary>
	/// 외부 필드 개방 스테이지 키.
	/// </summary>
	public int _outpost_OpenStage;

	/// <summary>
	/// 레어도 별 용병 디펜스 마나 소모 수치.
	/// </summary>
	public int[] _heroDefenseManaCostByRarity = new int[ 5 ];

	/// <summary>
	/// 디펜스 전투 최대 출전 캐릭터 수.
	/// </summary>
	public int _heroDefenseBattleMaxCharNum = 1;
	
	/// <summary>
	/// 게임 튜토리얼 지역 그룹 키.
	/// </summary>
	public int _tutorialStageRegionGroupKey = 8;

	/// <summary>
	/// Maps an outpost name string (param1 of the row) to a stage key. AddOutpostStageKey refuses a
	/// second row with the same name.
	/// </summary>
	public Dictionary< string, int > _dicOutpostStageKey = new Dictionary< string, int >();
	
	/// <summary>
	/// One shared object that every AddArenaPlayReward row writes into, field by field. A later row
	/// overwrites an earlier one instead of adding a second entry.
	/// </summary>
	public fcArenaPlayReward _arenaPlayReward = new fcArenaPlayReward();

	/// <summary>
	/// 지역별 보상 퀘스트 달성 값 리스트
	/// </summary>
	public List<KeyValuePair<int, int>> _region_reward_goal_point_list = new List<KeyValuePair<int, int>>();
	/// <summary>
	/// 지역별 보상 퀘스트 일일 최대 달성 횟수
	/// </summary>
	public Dictionary<int, int> _region_reward_max_count_list = new Dictionary<int, int>();

	#region 코스튬 효과

	/// <summary>
	/// Maps a costume rarity to the item key needed to obtain that costume. AddCostumeConditionData
	/// fills it and returns FAIL on repeats; TryGetCostumeCouponKey reads it.
	/// </summary>
	private Dictionary<CostumeRarity, int> _costumeCondition = new Dictionary<CostumeRarity, int>();

	/// <summary>
	/// Maps a costume rarity to its rank value. AddCostumeEquipRarityValue fills it with
	/// Dictionary.Add, so a repeated rarity throws; TryGetCostumeEquipRarityValue reads it.
	/// </summary>
	private Dictionary<CostumeRarity, int> _costumeRarityValues = new Dictionary<CostumeRarity, int>();

	#endregion

	/// <summary>
	/// 월드 보스 버서크 시작 체력 수치.
	/// </summary>
	private int _world_boss_berserk_stepUp_HP;
	/// <summary>
	/// Read-only view of the berserk HP value, which only AddWorldBossBerserk writes. It stays 0
	/// until such a row loads.
	/// </summary>
	public int p_World_boss_berserk_stepUp_HP{ get{ return _world_boss_berserk_stepUp_HP; } }
	
    //! 시간차 수정.
	public Dictionary< int, float > _dicTimeLeapDifficulty = new Dictionary<int, float>();

    // 배틀 시 뒤로 가기
    public float _battleBackMove_velocity = 3.0f;
    /// <summary>
    /// All four back-move values are floats. The initializers hold until the matching
    /// BattleBackMove_* rows in SetData replace them.
    /// </summary>
    public float _battleBackMove_Time = 3.0f;
    public float _battleBackMove_CoolTime = 5.0f;
    public float _battleBackMove_GlobalCoolTime = 3.0f;

	/// <summary>
	/// 누적 플레이 시간 보상 기준 시간.
	/// </summary>
	public int _ingameTimeRewardTotalTime = 3600;

	/// <summary>
	/// Group and item keys taken from the "Minimap_SpecialReward", "UserName_ChangeItem" and
	/// "GuildName_ChangeItem" rows. Each stays 0 when the table lacks its row.
	/// </summary>
	public int _minimap_SpecialReward_GroupKey;
	public int _userName_ChangeItemKey;
	public int _guildName_ChangeItemKey;

    // 게임 내 컨텐츠 개방 수치.
    public Dictionary< CONTENT_TYPE, fcOpenContentsLevel > _open_content_level = new Dictionary< CONTENT_TYPE, fcOpenContentsLevel >();

	/// <summary>
	/// 유저 최대 레벨.
	/// </summary>
	public int _playerLevelMax = 60;

	/// <summary>
	/// 레어도 별 용병 레벨업에 따른 유저 경험치.
	/// </summary>
	private Dictionary< HERO_RARITY_TYPE, int > _dicPlayerExpByHeroLevelUp = new Dictionary<HERO_RARITY_TYPE, int>();

	/// <summary>
	/// 레어도 별, 등급별 용병 승급에 따른 유저 경험치.
	/// </summary>
	private Dictionary< HERO_RARITY_TYPE, Dictionary< int, int > > _dicPlayerExpByHeroUpgrade = new Dictionary<HERO_RARITY_TYPE, Dictionary<int, int>>();

	/// <summary>
	/// 레어도 별 용병 스킬 레벨업에 따른 유저 경험치.
	/// </summary>
	private Dictionary< HERO_RARITY_TYPE, int > _dicPlayerExpByHeroSkillUp = new Dictionary<HERO_RARITY_TYPE, int>();

    // PveStamina 수치.
    public Dictionary< STAMINA_TYPE, int > _stamina_recovery_time = new Dictionary<STAMINA_TYPE, int>();
	/// <summary>
	/// Holds, per stamina type, the normal cost and the continue cost. AddStaminaContentUseNumber
	/// keeps the first row per type, and GetStaminaContentUseNumber chooses between the two costs.
	/// </summary>
	public Dictionary< STAMINA_TYPE, fcStaminaContentUseNumber > _stamina_content_use_number = new Dictionary<STAMINA_TYPE, fcStaminaContentUseNumber>();

	/// <summary>
	/// Maps a grade to a skill level cap. AddHeroSkillLevelLimit fills it; GetHeroSkillLevelLimit
	/// and the property read it, and the method gives 0 for a missing grade.
	/// </summary>
	private Dictionary< HERO_GRADE_TYPE, int > _hero_skill_level_limit = new Dictionary<HERO_GRADE_TYPE, int>();
	public Dictionary< HERO_GRADE_TYPE, int > hero_skill_level_limit{ get{ return _hero_skill_level_limit; } }

	/// <summary>
	/// Maps a rarity to an arena join time, parsed with the invariant culture by AddArenaJoinTime.
	/// It is read only through the property below.
	/// </summary>
	private Dictionary< HERO_RARITY_TYPE, float > _arena_joinTime = new Dictionary<HERO_RARITY_TYPE, float>();
	public Dictionary< HERO_RARITY_TYPE, float > arena_joinTime{ get{ return _arena_joinTime; } }

	/// <summary>
	/// Set only by a "GoldenFrogPrefab" row and stays empty until then.
	/// </summary>
	public string _golden_frog_prefap = string.Empty;

	/// <summary>
	/// 장비 제작 최대 횟수.
	/// </summary>
	private int _company_maxCraftNumber = 10;
	/// <summary>
	/// A "Company_MaxCraftNumber" row replaces the default of 10.
	/// </summary>
	public int p_company_maxCraftNumber{ get{ return _company_maxCraftNumber; } }

    /// <summary>
    /// 대륙별 이동 속도.
    /// </summary>
    public Dictionary< StageType, float > _link_moving_speed = new Dictionary< StageType, float >();
	
	/// <summary>
	/// 길드 생성 시 조건 정보.
	/// </summary>
	private fcGuildConditionInfo _guild_condition_info = new fcGuildConditionInfo();
	/// <summary>
	/// AddGuildCondition and AddGuildActivityPoint write different fields of this single instance,
	/// so both kinds of row build up in one shared object.
	/// </summary>
	public fcGuildConditionInfo p_Guild_condition_info{ get{ return _guild_condition_info; } }

	/// <summary>
	/// 자동 추천 길드의 유저 레벨.
	/// </summary>
	private int _guild_recommend_limitlevel = 5;
	/// <summary>
	/// Level used for automatic guild recommendation; a "Guild_Recommend_LimitLevel" row replaces
	/// the default of 5.
	/// </summary>
	public int p_Guild_recommend_limitlevel{ get{ return _guild_recommend_limitlevel; } }

	/// <summary>
	/// 길드 귀염둥이 보스 보상 상수.
	/// </summary>
	private float _guild_notoriousBossReward_constant = 1f;
	/// <summary>
	/// Reward constant, replaced by a "Guild_NotoriusBossReward_Constant" row.
	/// </summary>
	public float p_Guild_notoriousBossReward_constant{ get{ return _guild_notoriousBossReward_constant; } }

	/// <summary>
	/// 던전의 몬스터 조우 조건을 담은 딕셔너리(key : dfficuluty, value : 레어도 그리고 등급) .
	/// </summary>
	private Dictionary<int, fcAdventureCondition> _adventure_condition = new Dictionary<int, fcAdventureCondition>();

	/// <summary>
	/// 광고 보상 데이터.
	/// </summary>
	private Dictionary<fcE_REWARD_TYPE, fcAdvertisementRewardData> _advertisement_reward = new Dictionary<fcE_REWARD_TYPE, fcAdvertisementRewardData>();

	/// <summary>
	/// Tutorial step rows kept in load order until DoAfterLoad sorts them by tutorial key.
	/// GetPregameStageKey and GetPregameTutorialKey search it from the front.
	/// </summary>
	public List< fcPregameData > _pregame_data = new List<fcPregameData>();
	
	/// <summary>
	/// UIList 이펙트 정보( Hero ).
	/// </summary>
	private Dictionary< HERO_RARITY_TYPE, fcUIListEffectInfo > _dicUIListEffect_Hero = new Dictionary< HERO_RARITY_TYPE, fcUIListEffectInfo >();
	
	/// <summary>
	/// UIList 이펙트 정보( Equipment ).
	/// </summary>
	private Dictionary< ITEM_RARITY_TYPE, fcUIListEffectInfo > _dicUIListEffect_Equipment = new Dictionary< ITEM_RARITY_TYPE, fcUIListEffectInfo >();
	
	/// <summary>
	/// UIList 이펙트 정보( Jewel ).
	/// </summary>
	private Dictionary< ITEM_RARITY_TYPE, fcUIListEffectInfo > _dicUIListEffect_Jewel = new Dictionary< ITEM_RARITY_TYPE, fcUIListEffectInfo >();

	/// <summary>
	/// 음성 전조 시작 체력 수치.
	/// </summary>
	public float _critical_hp_ment_condition = 20f;

	/// <summary>
	/// Immutable value for one tip row; only the constructor sets its fields. A stage type of
	/// StageType.Count marks a tip with no stage, which is what AddGameTip stores when param2 is
	/// empty.
	/// </summary>
	private struct fcGameTipInfo
	{
		private int _level;
		public int p_level{ get{ return _level; }}

		private StageType _stage_type;
		public StageType p_stage_type{ get{ return _stage_type; }}

		private string _text_key;
		public string p_text_key{ get{ return _text_key; }}
		
		private string _prefab_name;
		public string p_prefab_name{ get{ return _prefab_name; }}

		private string _title_text_key;
		public string p_title_text_key{ get{ return _title_text_key; }}

		/// <summary>
		/// Copies all five row values at once, so a tip cannot be changed after AddGameTip builds
		/// it.
		/// </summary>
		public fcGameTipInfo( int level, StageType stage_type, string text_key, string prefab_name, string title_text_key )
		{
			_level = level;
			_stage_type = stage_type;
			_text_key = text_key;
			_prefab_name = prefab_name;
			_title_text_key = title_text_key;
		}
	}
	/// <summary>
	/// All tips in load order. GetGameTip builds filtered copies on each call and never changes or
	/// reorders this list.
	/// </summary>
	private List<fcGameTipInfo> _game_tip_list = new List<fcGameTipInfo>();
	private int _game_tip_image_rate = 30;
	
	/// <summary>
	/// 상점 성장 패키지 정보.
	/// </summary>
	private List<fcShopGrowthPackageInfo> _shopGrowthPackageInfo = new List<fcShopGrowthPackageInfo>();
	/// <summary>
	/// Appended by AddShopGrowthPackage in load order, one entry per row.
	/// </summary>
	public List<fcShopGrowthPackageInfo> p_ShopGrowthPackageInfo{ get{ return _shopGrowthPackageInfo; } }

	/// <summary>
	/// 상점 SP 패키지 정보.
	/// </summary>
	private List<fcShopSPPackageInfo> _shopSPPackageInfo = new List<fcShopSPPackageInfo>();
	/// <summary>
	/// Appended by AddShopSPPackage in load order, one entry per row.
	/// </summary>
	public List<fcShopSPPackageInfo> p_ShopSPPackageInfo{ get{ return _shopSPPackageInfo; } }
	
	/// <summary>
	/// 상점 첫 구매 보상 정보.
	/// </summary>
	private fcFirstPaymentInfo _firstPaymentInfo = new fcFirstPaymentInfo();
	/// <summary>
	/// Its reward key and price are written by the "Shop_FirstBuyPresent" row in SetData.
	/// </summary>
	public fcFirstPaymentInfo p_FirstPaymentInfo{ get{ return _firstPaymentInfo; } }	
	
	/// <summary>
	/// 장비 강화 비용 정보 리스트.
	/// </summary>
	private List<fcEquipment_StatChangeInfo> _equipStatChangeInfo = new List<fcEquipment_StatChangeInfo>();
	/// <summary>
	/// Appended by AddEquipment_StatChange. Rows for the same rarity and grade are all kept.
	/// </summary>
	public List<fcEquipment_StatChangeInfo> p_EquipStatChangeInfo{ get{ return _equipStatChangeInfo; } }

	/// <summary>
	/// 성장 가이드 정보 리스트.
	/// </summary>
	private List<fcGrowthGuideInfo> _growthGuideinfo = new List<fcGrowthGuideInfo>();
	/// <summary>
	/// Appended by AddGrowthGuide in load order.
	/// </summary>
	public List<fcGrowthGuideInfo> p_GrowthGuideinfo{ get{ return _growthGuideinfo; } }

	/// <summary>
	/// 인앱 리뷰의 특정 레벨 인정.
	/// </summary>
	private int _app_review_player_level = 10;
	/// <summary>
	/// A level threshold for the in-app review; an "AppReviewPlayerLevel" row replaces the default
	/// of 10.
	/// </summary>
	public int p_app_review_player_level{ get{ return _app_review_player_level; } }
	
	/// <summary>
	/// 별의 문 정보.
	/// </summary>
	private fcStarGateDataInfo _starGateInfo = new fcStarGateDataInfo();
	/// <summary>
	/// AddStarGate fills it piece by piece, each row type writing its own sub-field.
	/// </summary>
	public fcStarGateDataInfo p_StarGateInfo{ get{ return _starGateInfo; } }

//------------------------------------------------------------------------------------//
	#region =========== 상점 관련 데이터

	/// <summary>
	/// 보주 상점 정보.
	/// </summary>
	private fcJewelShopInfo _jewelShopInfo = new fcJewelShopInfo();
	/// <summary>
	/// AddJewelShop fills it, one sub-field per row type.
	/// </summary>
	public fcJewelShopInfo p_JewelShopInfo{ get{ return _jewelShopInfo; } }
	#endregion

	#region =========== 용병 사운드 관련 데이터

	/// <summary>
	/// Maps a ment type to its sound info, filled by AddHeroMentSound. A repeated type throws on
	/// Add.
	/// </summary>
	public Dictionary< fcE_HeroMentSoundType, fcHeroMentSound > _hero_ment_sound = new Dictionary<fcE_HeroMentSoundType, fcHeroMentSound>();

	#endregion
	
	#region =========== NPC 음성 관련 데이터
	
	/// <summary>
	/// Maps an NPC ment group key to its sound info. GetNpcMentSound resolves one numbered variant
	/// from it.
	/// </summary>
	public Dictionary< int, fcNpcMentSound > _npc_ment_sound = new Dictionary< int, fcNpcMentSound >();
	
	#endregion
//------------------------------------------------------------------------------------//

	/// <summary>
	/// 지역 보스 버서크 정보.
	/// </summary>
	private List<fcRegionBossBerserk> _regionBossBerserkInfo = new List<fcRegionBossBerserk>();
	/// <summary>
	/// Berserk steps appended by AddRegionBossBerserk in load order. They are neither deduplicated
	/// nor sorted here.
	/// </summary>
	public List<fcRegionBossBerserk> p_RegionBossBerserkInfo{ get{ return _regionBossBerserkInfo; } }

	/// <summary>
	/// 지역 보스가 열어주는 상자 정보.
	/// </summary>
	private List<fcRegionBossFindKey> _regionBossFindKeyInfo = new List<fcRegionBossFindKey>();
	/// <summary>
	/// Boss name and key pairs appended by AddRegionBossFindKey. The same boss name can appear more
	/// than once.
	/// </summary>
	public List<fcRegionBossFindKey> p_RegionBossFindKeyInfo{ get{ return _regionBossFindKeyInfo; } }

	/// <summary>
	/// 채팅 제한 정보.
	/// </summary>
	private fcChatRestriction _chatRestriction = new fcChatRestriction();
	/// <summary>
	/// Its three limits are set by AddChatRestriction, one row type each.
	/// </summary>
	public fcChatRestriction p_ChatRestriction{ get{ return _chatRestriction; } }

	/// <summary>
	/// 데일리 패키지 팝업 정보.
	/// </summary>
	private fcDailyPackagePopupInfo _dailyPackagePopupInfo = new fcDailyPackagePopupInfo();
	/// <summary>
	/// Both shop keys are overwritten by each AddDailyPackagePopup row.
	/// </summary>
	public fcDailyPackagePopupInfo p_DailyPackagePopupInfo{ get{ return _dailyPackagePopupInfo; } }
	
	/// <summary>
	/// 스킬 레벨업 제한.
	/// </summary>
	private int _SkillLevelMax		= 27;
	/// <summary>
	/// Defaults to 27; a "SkillLevelMax" row replaces it.
	/// </summary>
	public int p_SkillLevelMax{ get{ return _SkillLevelMax; } }
	
	/// <summary>
	/// 특수 스킬 레벨업 제한.
	/// </summary>
	private int _SpecailSkillLevelMax = 20;
	/// <summary>
	/// Defaults to 20; a "SpecialSkillLevelMax" row replaces it.
	/// </summary>
	public int p_SpecailSkillLevelMax{ get{ return _SpecailSkillLevelMax; } }

	// .. : Kakao
	private int _inviteRecommendActive_rewardGroupKey;
	/// <summary>
	/// Reward group key from a "RecommendActive" row; it is 0 until that row loads.
	/// </summary>
	public int p_InviteRecommendActive_rewardGroupKey{ get{ return _inviteRecommendActive_rewardGroupKey; } }
	
	/// <summary>
	/// Recommend reward steps keyed by _recommendIndex. SetRecommendReward keeps only the first row
	/// per index.
	/// </summary>
	private List<fcInviteRecommendReward> _inviteRecommendRewardinfo = new List<fcInviteRecommendReward>();
	public List<fcInviteRecommendReward> p_InviteRecommendRewardinfo{ get{ return _inviteRecommendRewardinfo; }}
	
	/// <summary>
	/// The highest recommendValue seen across all SetRecommendReward rows. It is not a sum of them.
	/// </summary>
	private int _inviterecommendTotalCount;
	public int p_InviterecommendTotalCount{ get{ return _inviterecommendTotalCount; } }
	
	/// <summary>
	/// The highest recommendValue seen across all AddKaKaoFriendReward rows.
	/// </summary>
	private int _kakaoInviteTotalCount;
	/// <summary>
	/// The largest continent number in any AddContinentSequenceNumber row, or 0 before any such
	/// row.
	/// </summary>
	public int _max_continent_number;

	/// <summary>
	/// Invite reward steps keyed by _stepindex. AddKaKaoFriendReward keeps only the first row per
	/// step.
	/// </summary>
	private List<fcKaKaoInviteReward> _kakaoInviteRewardInfo = new List<fcKaKaoInviteReward>();
	public List<fcKaKaoInviteReward> p_KakaoInviteRewardInfo{ get{ return _kakaoInviteRewardInfo; } }

	/// <summary>
	/// 카카오 초대 데이터.
	/// </summary>
	public fcKakaoInviteInfo _kakaoInviteData;
	
	/// <summary>
	/// One event's message tags: an event id fixed at construction, plus key/value pairs added with
	/// AddData.
	/// </summary>
	public class fcKaKaoInviteMessageTagData
	{
		public readonly int _eventId;
		
		private Dictionary<string, string> _tagData = new Dictionary<string, string>();
		public Dictionary<string, string> p_TagData{ get{ return _tagData; }}
		
		public fcKaKaoInviteMessageTagData(int eventId)
		{
			_eventId = eventId;
		}
		
		public void AddData(string key, string value)
		{
			// Dictionary.Add throws ArgumentException on a repeated key, so each tag key may be
			// added once per event.
			_tagData.Add(key, value);
		}
	}

	/// <summary>
	/// GetKaKaoMessageTagData searches this list and returns the first entry with a matching event
	/// id.
	/// </summary>
	private List<fcKaKaoInviteMessageTagData> _kakaoInviteMessageTag = new List<fcKaKaoInviteMessageTagData>();

	//! 플레이어 버프 타임 데이터.
	private Dictionary< int, KeyValuePair< int, int > > _player_buff_time = new Dictionary< int, KeyValuePair< int, int > >();

	
	#region ================================ 훈련 컨텐츠

	/// <summary>
	/// Appended by AddTrainingGrade in load order.
	/// </summary>
	private List< fcTraining_Grade > _lstTrainingGrade = new List< fcTraining_Grade >();
	public List< fcTraining_Grade > p_LstTrainingGrade{ get{ return _lstTrainingGrade; } }

	/// <summary>
	/// Appended by AddTrainingTimer in load order.
	/// </summary>
	private List< fcTraining_Timer > _lstTrainingTimer = new List< fcTraining_Timer >();
	public List< fcTraining_Timer > p_LstTrainingTimer{ get{ return _lstTrainingTimer; } }
	#endregion
	
	
	//! 시간차 사용 아이템 수.
	private Dictionary< StageType, int > _timeLeapUseValue = new Dictionary<StageType, int>();
	/// <summary>
	/// Maps a stage type to a use count. AddTimeLeapUseValue fills it and returns FAIL on a
	/// repeated stage type.
	/// </summary>
	public Dictionary<StageType, int> p_timeLeapUseValue{ get{ return _timeLeapUseValue; } }

	/// <summary>
	/// Percent chance (0–100) that GetGameTip narrows tips to the current stage type. With 30,
	/// Random.Range(0, 100) yields 0–99, and 30 of those values fall below 30. A "GameTipRate" row
	/// replaces it.
	/// </summary>
	private int _game_tip_rate = 30;

	//! 대륙 별 최대 스테이지 정보.
	public Dictionary< int, StageData > _continent_max_stage = new Dictionary< int, StageData >();

	/// <summary>
	/// 대륙표.
	/// 대륙별 > 대륙_순서(키) > 대륙넘버 (3개)
	/// </summary>
	public Dictionary< int, List< int > > _continent_sequence_number = new Dictionary< int, List< int > >();

	/// <summary>
	/// 길드 매칭 기준 정보.
	/// </summary>
	private List<fcGuildBattle_MatchScoreInfo> _lstGuildBattle_MatchScoreInfo = new List<fcGuildBattle_MatchScoreInfo>();

	/// <summary>
	/// Time condition entries, one per condition type.
	/// </summary>
	private List<fcGuildBattle_TimeConditionInfo> _lstGuildBattle_TimeConditionInfo = new List<fcGuildBattle_TimeConditionInfo>();

	/// <summary>
	/// Ranking score entries; AddGuildBattleScore appends them without deduplication.
	/// </summary>
	private List<fcGuildBattle_ScoreInfo> _lstGuildBattle_ScoreInfo = new List<fcGuildBattle_ScoreInfo>();

	/// <summary>
	/// Reward entries, one per reward type.
	/// </summary>
	private List<fcGuildBattle_RewardInfo> _lstGuildBattle_RewardInfo = new List<fcGuildBattle_RewardInfo>();

	/// <summary>
	/// Parsed straight into this field by AddGuildBattleScore. If that parse fails, TryParse leaves
	/// 0 here.
	/// </summary>
	private float _GuildBattle_SurvivorForPersonScore;

	/// <summary>
	/// Set by the "GuildBattleHeroMaxCost" row in SetData.
	/// </summary>
	private int _GuildBattle_HeroMaxCost;

	/// <summary>
	/// Set by the "GuildBattleMaxCount" row in SetData.
	/// </summary>
	private int _GuildBattle_MaxBattleCount;

    /// <summary>
    /// Set by the "GuildBattleNeedMemberDeck" row in SetData.
    /// </summary>
    private int _GuildBattle_NeedMemberDeck;

    /// <summary>
    /// 길드전 시즌 태그 키.
    /// </summary>
    private string _GuildBattleSeasonTagStr_Key = string.Empty;

	public List<fcGuildBattle_TimeConditionInfo> p_LstGuildBattle_TimeConditionInfo{ get{ return _lstGuildBattle_TimeConditionInfo; } }
	public List<fcGuildBattle_ScoreInfo> p_LstGuildBattle_ScoreInfo{ get{ return _lstGuildBattle_ScoreInfo; } }
	public List<fcGuildBattle_RewardInfo> p_LstGuildBattle_RewardInfo{ get{ return _lstGuildBattle_RewardInfo; } }
	
	public int p_GuildBattle_HeroMaxCost{ get{ return _GuildBattle_HeroMaxCost; } }
	public int p_GuildBattle_MaxBattleCount{ get{ return _GuildBattle_MaxBattleCount; } }
	public int p_GuildBattle_NeedMemberDeck{ get{ return _GuildBattle_NeedMemberDeck; } }

	public List<fcGuildBattle_MatchScoreInfo> p_LstGuildBattle_MatchScoreInfo{ get{ return _lstGuildBattle_MatchScoreInfo; } }

    /// <summary>
    /// Stays empty unless a "GuildBattleSeasonTag" row with a nonzero int value loads.
    /// </summary>
    public string p_GuildBattleSeasonTagStr_Key{ get{ return _GuildBattleSeasonTagStr_Key; } }
	
	/// <summary>
	/// .. : 길드전 매칭 기준 정보.
	/// </summary>
	public class fcGuildBattle_MatchScoreInfo
	{
		/// <summary>
		/// Immutable matching band, built only by AddGuildBattleMatchScoreValue: an index plus a
		/// min and max score.
		/// </summary>
		private int	_index;
		private float _min;
		private float _max;
		
		public int p_Index{ get{ return _index; } }
		public float p_Min{ get{ return _min; } }
		public float p_Max{ get{ return _max; } }
		
		public fcGuildBattle_MatchScoreInfo( int index,float min,float max )
		{
			_index 		= index;
			_min 		= min;
			_max 		= max;
		}
	}

	public class fcGuildBattle_TimeConditionInfo
	{
		/// <summary>
		/// The Count default is always replaced in the constructor, which is the only place these
		/// fields are set.
		/// </summary>
		private fcE_GuildBattle_TimeCondition _type = fcE_GuildBattle_TimeCondition.Count;
		private int _time_minuete;
		
		public fcE_GuildBattle_TimeCondition p_Type{get{return _type;}}
		public int p_Time_minuete{ get{ return _time_minuete; } }
		
		public fcGuildBattle_TimeConditionInfo( fcE_GuildBattle_TimeCondition type, int time_minute )
		{
			_type = type;
			_time_minuete = time_minute;
		}
	}

	public class fcGuildBattle_ScoreInfo
	{
		/// <summary>
		/// One instance per GuildBattleRankingScore row, pairing a rank with its score.
		/// </summary>
		private fcE_GuildBattle_Score _type = fcE_GuildBattle_Score.Count;
		private int _rank;
		private int _score;
		
		public fcE_GuildBattle_Score Type{get{return _type;}}
		public int Rank{ get{ return _rank; } }
		public int Score{ get{ return _score; } }
		
		public fcGuildBattle_ScoreInfo( fcE_GuildBattle_Score type, int rank, int score )
		{
			_type = type;
			_rank = rank;
			_score = score;
		}
	}
	
	public class fcGuildBattle_RewardInfo
	{
		/// <summary>
		/// Pairs a reward type with a reward group key. The type comes from an integer cast in
		/// AddGuildBattleReward.
		/// </summary>
		private fcE_GuildBattle_Reward _type = fcE_GuildBattle_Reward.Count;
		private int _rewardGroupKey;
		
		public fcE_GuildBattle_Reward p_Type{get{return _type;}}
		public int p_RewardGroupKey{ get{ return _rewardGroupKey; } }
		
		public fcGuildBattle_RewardInfo( fcE_GuildBattle_Reward type, int rewardGroupKey )
		{
			_type = type;
			_rewardGroupKey = rewardGroupKey;
		}
	}
	
	/// <summary>
	/// Adds one matching band from a row: param1 is the index, param2 the min and param3 the max.
	/// Any parse failure returns FAIL and stores nothing.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddGuildBattleMatchScoreValue( fcDataInfoOtherDataList data )
	{
		int index = 0; float min = 0f; float max = 0f;
		
		if( false == int.TryParse( data._param1, out index ) ) return fcE_DATA_LOAD_RESULT.FAIL;
		// The min and max use the invariant culture and also accept thousands separators, so
		// "1,500.5" parses as 1500.5 on any device locale.
		if( false == float.TryParse( data._param2, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out min ) ) return fcE_DATA_LOAD_RESULT.FAIL;
		if( false == float.TryParse( data._param3, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out max ) ) return fcE_DATA_LOAD_RESULT.FAIL;

		// Only the first row for an index is stored. A later row with the same index is skipped
		// but still returns OK.
		var info = _lstGuildBattle_MatchScoreInfo.Find ( x => x.p_Index == index );
		if( null == info )
		{
			_lstGuildBattle_MatchScoreInfo.Add ( new fcGuildBattle_MatchScoreInfo ( index, min, max ) );
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// Adds a time condition from the condition type in param1 and the minutes in param2.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddGuildBattleTimeCondition( fcDataInfoOtherDataList data )
	{
		int time = 0;
		var type = fcE_GuildBattle_TimeCondition.Count;
		
		// A name in param1 that GetGameDataTypeConver cannot convert returns FAIL before the
		// minutes are read.
		if( false == fcDataType.GetGameDataTypeConver( data._param1, out type ) ) return fcE_DATA_LOAD_RESULT.FAIL;
		if( false == int.TryParse( data._param2, out time ) )  return fcE_DATA_LOAD_RESULT.FAIL;
		
		// The first row per condition type wins; later duplicates are skipped but still count as
		// OK.
		var info = _lstGuildBattle_TimeConditionInfo.Find ( x => x.p_Type == type );
		if( null == info )
		{
			_lstGuildBattle_TimeConditionInfo.Add ( new fcGuildBattle_TimeConditionInfo( type, time ) );
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// Handles two kinds of score row chosen by param1. A converted type that matches neither case
	/// stores nothing and still returns OK.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddGuildBattleScore( fcDataInfoOtherDataList data )
	{
		var type = fcE_GuildBattle_Score.Count;
		
		if( false == fcDataType.GetGameDataTypeConver( data._param1, out type ) ) return fcE_DATA_LOAD_RESULT.FAIL;

		switch( type )
		{
		case fcE_GuildBattle_Score.SurvivorForPersonScore:
			{
				// Parses directly into the field, so a failed parse both returns FAIL and leaves
				// the field at 0.
				if( false == float.TryParse( data._param2, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _GuildBattle_SurvivorForPersonScore ) ) return fcE_DATA_LOAD_RESULT.FAIL;
			}
			break;

		case fcE_GuildBattle_Score.GuildBattleRankingScore:
			{
				int rank = 0;
				int score = 0;

				if( false == int.TryParse( data._param2, out rank ) ) return fcE_DATA_LOAD_RESULT.FAIL;
				if( false == int.TryParse( data._param3, out score ) ) return fcE_DATA_LOAD_RESULT.FAIL;

				// Every ranking row is appended, so two rows with the same rank produce two
				// entries.
				_lstGuildBattle_ScoreInfo.Add ( new fcGuildBattle_ScoreInfo ( type, rank, score ) );
			}
			break;
		}
		
		return fcE_DATA_LOAD_RESULT.OK;
	}	 
	/// <summary>
	/// Adds a reward from a numeric type in param1 and a reward group key in param2.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddGuildBattleReward( fcDataInfoOtherDataList data )
	{
		int indexType = 0; int rewardGroupKey = 0;
		if( false == int.TryParse( data._param1, out indexType ) ) return fcE_DATA_LOAD_RESULT.FAIL;
		if( false == int.TryParse( data._param2, out rewardGroupKey ) ) return fcE_DATA_LOAD_RESULT.FAIL;
		
		// Matches on the integer value of the stored type, so "3" here refers to the reward type
		// whose numeric value is 3.
		var info = _lstGuildBattle_RewardInfo.Find ( x => (int)x.p_Type == indexType );
		if( null == info )
		{
			_lstGuildBattle_RewardInfo.Add ( new fcGuildBattle_RewardInfo ( (fcE_GuildBattle_Reward)indexType, rewardGroupKey ) );
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

    /// <summary>
    /// .. : 길드전 히어로 레어도 갯수 정보.
    /// </summary>
    public class fcHeroRarityCostInfo
    {
        /// <summary>
        /// Pairs a hero rarity with a cost. AddHeroRarityCost creates one per rarity.
        /// </summary>
        private HERO_RARITY_TYPE _rarity;
        private int _cost;

        public HERO_RARITY_TYPE p_Rarity{ get{ return _rarity; } }
        public int p_Cost{ get{ return _cost; } }

        public fcHeroRarityCostInfo( HERO_RARITY_TYPE rarity, int cost )
        {
            _rarity = rarity;
            _cost   = cost;
        }
    }

    private List<fcHeroRarityCostInfo> _lstHeroRarityCostInfo = new List<fcHeroRarityCostInfo>();
    public List<fcHeroRarityCostInfo> p_LstHeroRarityCostInfo{ get{ return _lstHeroRarityCostInfo; } }
    /// <summary>
    /// Adds a rarity cost from the rarity name in param1 and the cost in param2. The first row per
    /// rarity wins, and later rows still return OK.
    /// </summary>
    public fcE_DATA_LOAD_RESULT AddHeroRarityCost( fcDataInfoOtherDataList data )
    {
        int cost = 0;
        var type = HERO_RARITY_TYPE.Count;
        
        if( false == fcDataType.GetGameDataTypeConver( data._param1, out type ) ) return fcE_DATA_LOAD_RESULT.FAIL;
        if( false == int.TryParse( data._param2, out cost ) )  return fcE_DATA_LOAD_RESULT.FAIL;
        
        var info = _lstHeroRarityCostInfo.Find ( x => x.p_Rarity == type );
        if( null == info )
        {
            _lstHeroRarityCostInfo.Add ( new fcHeroRarityCostInfo( type, cost ) );
        }
        
        return fcE_DATA_LOAD_RESULT.OK;
    }
    
	/// <summary>
	/// 데이터 설정.
	/// </summary>
	public void SetData(fcDataInfoOtherData otherData)
	{
		// Each comparison runs in order, and the first exact, case-sensitive name match decides. A
		// name that matches no branch is silently ignored and the field keeps its current value. A
		// row therefore changes at most one setting (two for the attack-speed and max-grade rows),
		// and repeated rows overwrite each other, except the list-appending HeroSkillPerGrade
		// rows.
		if( otherData._name == "GlobalCoolTime" )
		{
			_globalCoolTime = otherData._float_data1;
		}
		else if( otherData._name == "GlobalCoolTime_Auto" )
		{
			_globalCoolTime_AutoBattle = otherData._float_data1;
		}
        else if( otherData._name == "GlobalCoolTime_Monster" )
        {
            _globalCoolTime_Monster = otherData._float_data1;
        }
		else if( otherData._name == "Arena_MaxTryNumber" )
		{
			_arena_MaxTryNumber = otherData._int_data1;
		}
		else if( otherData._name == "Arena_RewardAccValue" )
		{
			_arena_RewardAccValue = otherData._int_data1;
		}
		else if( otherData._name == "Arena_RegenerationTime" )
		{
			_arena_RegenerationTime = otherData._int_data1;
		}
		else if( otherData._name == "Arena_WinPoint" )
		{
			_arena_WinPoint = otherData._int_data1;
		}
		else if( otherData._name == "Arena_LosePoint" )
		{
			_arena_LosePoint = otherData._int_data1;
		}
		else if( otherData._name == "Arena_DrawPoint" )
		{
			_arena_DrawPoint = otherData._int_data1;
		}
		else if( otherData._name == "Arena_MatchMakingPoint_Min" )
		{
			_arena_MatchMakingPoint_Min = otherData._int_data1;
		}
		else if( otherData._name == "Arena_MatchMakingPoint_Max" )
		{
			_arena_MatchMakingPoint_Max = otherData._int_data1;
		}
		else if(otherData._name == "Hero_SkillLevelUpCondition" )
		{
			_hero_SkillLevelUpCondition = otherData._int_data1;
		}
		else if( otherData._name == "HeroSkillPerGrade_2" )
		{
			// The HeroSkillPerGrade_2 to _7 rows append to the list instead of overwriting, so a
			// repeated row adds another entry for the same grade. DoAfterLoad supplies Grade1
			// itself.
			_lstHeroSkillPerGrade.Add( new fcDataSkillPerGrade( HERO_GRADE_TYPE.Grade2, otherData._int_data1 ) );
		}
		else if( otherData._name == "HeroSkillPerGrade_3" )
		{
			_lstHeroSkillPerGrade.Add( new fcDataSkillPerGrade( HERO_GRADE_TYPE.Grade3, otherData._int_data1 ) );
		}
		else if( otherData._name == "HeroSkillPerGrade_4" )
		{
			_lstHeroSkillPerGrade.Add( new fcDataSkillPerGrade( HERO_GRADE_TYPE.Grade4, otherData._int_data1 ) );
		}
		else if( otherData._name == "HeroSkillPerGrade_5" )
		{
			_lstHeroSkillPerGrade.Add( new fcDataSkillPerGrade( HERO_GRADE_TYPE.Grade5, otherData._int_data1 ) );
		}
		else if( otherData._name == "HeroSkillPerGrade_6" )
		{
			_lstHeroSkillPerGrade.Add( new fcDataSkillPerGrade( HERO_GRADE_TYPE.Grade6, otherData._int_data1 ) );
		}
		else if( otherData._name == "HeroSkillPerGrade_7" )
		{
			_lstHeroSkillPerGrade.Add( new fcDataSkillPerGrade( HERO_GRADE_TYPE.Grade7, otherData._int_data1 ) );
		}
		else if( otherData._name == "Company_InstantCompleteCaratTime" )
		{
			_company_InstantCompleteCaratTime = otherData._int_data1;
		}
		else if( otherData._name == "Company_InstantCompleteCarat" )
		{
			_company_InstantCompleteCarat = otherData._int_data1;
		}
		else if( otherData._name == "HeroDefense_CurManaChargingTime" )
		{
			_heroDefense_CurManaChargingTime = otherData._float_data1;
		}
		else if( otherData._name == "HeroDefense_MaxManaChargingTime" )
		{
			_heroDefense_MaxManaChargingTime = otherData._float_data1;
		}
		else if( otherData._name == "HeroDefense_DefaultManaNum" )
		{
			_heroDefense_DefaultManaNum = otherData._int_data1;
		}
		else if( otherData._name == "HeroDefense_MaxManaNum" )
		{
			_heroDefense_MaxManaNum = otherData._int_data1;
		}
		else if( otherData._name == "HeroDefense_HeroReleaseRange" )
		{
			_heroDefense_HeroReleaseRange = otherData._float_data1;
		}
		else if( otherData._name == "HeroDefense_HeroReleaseRange_Width" )
		{
			_heroDefense_HeroReleaseRange_Width = otherData._float_data1;
		}
		else if( otherData._name == "HeroDefense_CurManaChargingReduceTime" )
		{
			_heroDefense_CurManaChargingReduceTime = otherData._float_data1;
		}
		else if( otherData._name == "HeroDefense_ScorePvPRate" )
		{
			_heroDefense_ScorePVPRate = otherData._float_data1;
		}
		else if( otherData._name == "HeroDefense_ScorePvERate" )
		{
			_heroDefense_ScorePVERate = otherData._float_data1;
		}
		else if( otherData._name == "WorldBoss_RespawnTime" )
		{
			_worldBoss_RespawnTime = otherData._int_data1;
		}
		else if( otherData._name == "WorldBoss_PlayTime" )
		{
			_worldBoss_PlayTime = otherData._int_data1;
		}
		else if( otherData._name == "WorldBoss_FinalScore" )
		{
			_worldBoss_FinalScore = otherData._float_data1;
		}
		else if( otherData._name == "WorldBoss_StatMultiConstant" )
		{
			_worldBoss_StatMulticonstant = otherData._float_data1;
		}
		else if( otherData._name == "Replay_PublisherReward" )
		{
			_replay_PublisherReward = otherData._int_data1;
		}
		else if( otherData._name == "Replay_ViewerReward" )
		{
			_replay_ViewerReward = otherData._int_data1;
		}
		else if( otherData._name == "Hero_Upgrade_JokerItem" )
		{
			_jokerCard = otherData._int_data1;
		}
		else if( otherData._name == "Hero_MaxLevel" )
		{
			_heroMaxLevel = otherData._int_data1;
		}
		else if( otherData._name == "Hero_MaxCardLevel" )
		{
			_heroMaxCardLevel = otherData._int_data1;
		}
		else if(otherData._name == "Hero_MaxUpgrade" )
		{
			// The same integer feeds both the count and the enum cast below. For example, a value
			// of 7 sets _heroMaxGrade to 7 and _heroMaxGradeType to whichever grade has numeric
			// value 7.
			_heroMaxGrade = otherData._int_data1;
			_heroMaxGradeType = (HERO_GRADE_TYPE)_heroMaxGrade;
		}
		else if(otherData._name == "Hero_MaxEquipmentUpgrade" )
		{
			_equipmentMaxUpGrade = otherData._int_data1;
		}
		else if (otherData._name =="Equipment_Max_Level")
		{
			_equipmentMaxLevelUp = otherData._int_data1;
		}
		else if (otherData._name =="Equipment_Enhance_SubStatMulti")
		{
			_equipment_Enhance_SubStatMulti = otherData._float_data1;
		}
		else if(otherData._name == "MinAttack" )
		{
			// The Min*, Max*, MonsterMin* and MonsterMax* branches each route one stat type into
			// one of the four bound maps. The helpers overwrite, so the last row for a stat wins.
			_SetMinStatValue( HERO_STAT_TYPE.Attack, otherData._float_data1 );
		}
		else if(otherData._name == "MinMagicAttack" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.MagicAttack, otherData._float_data1 );
		}
		else if(otherData._name == "MinDefense" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.Defense, otherData._float_data1 );
		}
		else if(otherData._name == "MinResMagic" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.ResMagic, otherData._float_data1 );
		}
		else if(otherData._name == "MinHP" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.MaxHp, otherData._float_data1 );
		}
		else if(otherData._name == "MinAttackSpeed" )
		{
			// Attack speed also goes into a plain field so callers can read it without a
			// dictionary lookup.
			_SetMinStatValue( HERO_STAT_TYPE.AttackSpeed, otherData._float_data1 );
			_minAttackSpeed = otherData._float_data1;
		}
		else if(otherData._name == "MinMoveSpeed" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.MoveSpeed, otherData._float_data1 );
		}
		else if(otherData._name == "MinCriticalRate" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.Critical, otherData._float_data1 );
		}
		else if(otherData._name == "MinDodgeRate" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.Dodge, otherData._float_data1 );
		}
		else if(otherData._name == "MinBlockRate" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.Block, otherData._float_data1 );
		}
		else if(otherData._name == "MinCoolDownSpeedRate" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.CoolDownSpeed, otherData._float_data1 );
		}
		else if( otherData._name == "MinResCCRate" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.ResCC, otherData._float_data1 );
		}
		else if(otherData._name == "MinResDebuffRate" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.ResDebuff, otherData._float_data1 );
		}
		else if(otherData._name == "MinResPoisonRate" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.ResPoison, otherData._float_data1 );
		}
		else if(otherData._name == "MinResFireRate" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.ResFire, otherData._float_data1 );
		}
		else if(otherData._name == "MinResIceRate" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.ResIce, otherData._float_data1 );
		}
		else if(otherData._name == "MinResLightningRate" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.ResLightning, otherData._float_data1 );
		}
		else if(otherData._name == "MinRecoveryRate" )
		{
			_SetMinStatValue( HERO_STAT_TYPE.Recovery, otherData._float_data1 );
		}
		else if(otherData._name == "MaxAttack" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.Attack, otherData._float_data1 );
		}
		else if(otherData._name == "MaxMagicAttack" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.MagicAttack, otherData._float_data1 );
		}
		else if(otherData._name == "MaxDefense" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.Defense, otherData._float_data1 );
		}
		else if(otherData._name == "MaxResMagic" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.ResMagic, otherData._float_data1 );
		}
		else if(otherData._name == "MaxHP" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.MaxHp, otherData._float_data1 );
		}
		else if(otherData._name == "MaxAttackSpeed" )
		{
			// Like the minimum row, this fills both the bound map and the plain _maxAttackSpeed
			// field.
			_SetMaxStatValue( HERO_STAT_TYPE.AttackSpeed, otherData._float_data1 );
			_maxAttackSpeed = otherData._float_data1;
		}
		else if(otherData._name == "MaxMoveSpeed" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.MoveSpeed, otherData._float_data1 );
		}
		else if(otherData._name == "MaxCriticalRate" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.Critical, otherData._float_data1 );
		}
		else if(otherData._name == "MaxDodgeRate" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.Dodge, otherData._float_data1 );
		}
		else if(otherData._name == "MaxBlockRate" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.Block, otherData._float_data1 );
		}
		else if(otherData._name == "MaxCoolDownSpeedRate" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.CoolDownSpeed, otherData._float_data1 );
		}
		else if( otherData._name == "MaxResCCRate" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.ResCC, otherData._float_data1 );
		}
		else if(otherData._name == "MaxResDebuffRate" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.ResDebuff, otherData._float_data1 );
		}
		else if(otherData._name == "MaxResPoisonRate" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.ResPoison, otherData._float_data1 );
		}
		else if(otherData._name == "MaxResFireRate" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.ResFire, otherData._float_data1 );
		}
		else if(otherData._name == "MaxResIceRate" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.ResIce, otherData._float_data1 );
		}
		else if(otherData._name == "MaxResLightningRate" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.ResLightning, otherData._float_data1 );
		}
		else if(otherData._name == "MaxRecoveryRate" )
		{
			_SetMaxStatValue( HERO_STAT_TYPE.Recovery, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinAttack" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.Attack, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinMagicAttack" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.MagicAttack, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinDefense" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.Defense, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinResMagic" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.ResMagic, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinHP" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.MaxHp, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinAttackSpeed" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.AttackSpeed, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinMoveSpeed" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.MoveSpeed, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinCriticalRate" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.Critical, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinDodgeRate" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.Dodge, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinBlockRate" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.Block, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinCoolDownSpeedRate" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.CoolDownSpeed, otherData._float_data1 );
		}
		else if( otherData._name == "MonsterMinResCCRate" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.ResCC, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinResDebuffRate" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.ResDebuff, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinResPoisonRate" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.ResPoison, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinResFireRate" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.ResFire, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinResIceRate" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.ResIce, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinResLightningRate" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.ResLightning, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMinRecoveryRate" )
		{
			_SetMonsterMinStatValue( HERO_STAT_TYPE.Recovery, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxAttack" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.Attack, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxMagicAttack" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.MagicAttack, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxDefense" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.Defense, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxResMagic" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.ResMagic, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxHP" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.MaxHp, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxAttackSpeed" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.AttackSpeed, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxMoveSpeed" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.MoveSpeed, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxCriticalRate" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.Critical, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxDodgeRate" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.Dodge, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxBlockRate" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.Block, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxCoolDownSpeedRate" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.CoolDownSpeed, otherData._float_data1 );
		}
		else if( otherData._name == "MonsterMaxResCCRate" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.ResCC, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxResDebuffRate" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.ResDebuff, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxResPoisonRate" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.ResPoison, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxResFireRate" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.ResFire, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxResIceRate" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.ResIce, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxResLightningRate" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.ResLightning, otherData._float_data1 );
		}
		else if(otherData._name == "MonsterMaxRecoveryRate" )
		{
			_SetMonsterMaxStatValue( HERO_STAT_TYPE.Recovery, otherData._float_data1 );
		}
		else if( otherData._name == "MinAttackSpeed" )
		{
			_minAttackSpeed = otherData._float_data1;
		}
		else if( otherData._name == "MaxAttackSpeed" )
		{
			_maxAttackSpeed = otherData._float_data1;
		}
		else if( otherData._name == "LimitCameraSkill" )
		{
			// Enum.Parse throws ArgumentException when the string is not a HERO_RARITY_TYPE name;
			// that exception escapes SetData.
			_limit_camera_skill = (HERO_RARITY_TYPE)Enum.Parse( typeof( HERO_RARITY_TYPE ), otherData._string_data1 );
		}
		else if( otherData._name == "Hero_ControlTime" )
		{
			_heroContorlTime = otherData._float_data1;
		}
		else if( otherData._name == "OutPost_OpenStage" )
		{
			_outpost_OpenStage = otherData._int_data1;
		}
		else if( otherData._name == "HeroDefense_Rarity_Common_Cost" )
		{
			// Each rarity's numeric value is used as the index into the five-slot cost array, so
			// the rarity values must lie between 0 and 4 or the write throws.
			_heroDefenseManaCostByRarity[ (int)HERO_RARITY_TYPE.Common ] = otherData._int_data1;
		}
		else if( otherData._name == "HeroDefense_Rarity_Magic_Cost" )
		{
			_heroDefenseManaCostByRarity[ (int)HERO_RARITY_TYPE.Magic ] = otherData._int_data1;
		}
		else if( otherData._name == "HeroDefense_Rarity_Rare_Cost" )
		{
			_heroDefenseManaCostByRarity[ (int)HERO_RARITY_TYPE.Rare ] = otherData._int_data1;
		}
		else if( otherData._name == "HeroDefense_Rarity_Unique_Cost" )
		{
			_heroDefenseManaCostByRarity[ (int)HERO_RARITY_TYPE.Unique ] = otherData._int_data1;
		}
		else if( otherData._name == "HeroDefense_BattleMaxCharNum" )
		{
			// Maximum number of characters in a defense battle; default 1.
			_heroDefenseBattleMaxCharNum = otherData._int_data1;
		}
		else if( otherData._name == "Player_MaxLevel" )
		{
			_playerLevelMax = otherData._int_data1;
		}
		else if( otherData._name == "Player_TalentMaxLevel" )
		{
			_player_talentMaxLevel = otherData._int_data1;
		}
		else if( otherData._name == "Hero_CardNumAddStatMulti" )
		{
			_heroCardNumAddStatMultiRate = otherData._float_data1;
		}
		else if(otherData._name == "HeroStory_MaxStep" )
		{
			_heroStory_MaxStep = otherData._int_data1;
		}
		else if( otherData._name == "GoldenFrogPrefab" )
		{
			_golden_frog_prefap = otherData._string_data1;
		}
		else if( otherData._name == "Company_MaxCraftNumber" )
		{
			_company_maxCraftNumber = otherData._int_data1;
		}
		else if( otherData._name == "Guild_Recommend_LimitLevel" )
		{
			_guild_recommend_limitlevel = otherData._int_data1;
		}
		else if( otherData._name == "Guild_NotoriusBossReward_Constant" )
		{
			_guild_notoriousBossReward_constant = otherData._float_data1;
		}
        else if( otherData._name == "BattleBackMove_Time" )
        {
            _battleBackMove_Time = otherData._float_data1;
        }
        else if( otherData._name == "BattleBackMove_CoolTime" )
        {
            _battleBackMove_CoolTime = otherData._float_data1;
        }
        else if( otherData._name == "BattleBackMove_GlobalCoolTime" )
        {
            _battleBackMove_GlobalCoolTime = otherData._float_data1;
        }
        else if( otherData._name == "BattleBackMove_Velocity" )
        {
            _battleBackMove_velocity = otherData._float_data1;
        }
		else if( otherData._name == "Minimap_SpecialReward" )
		{
			_minimap_SpecialReward_GroupKey = otherData._int_data1;
		}
		else if( otherData._name == "UserName_ChangeItem" )
		{
			_userName_ChangeItemKey = otherData._int_data1;
		}
		else if( otherData._name == "GuildName_ChangeItem" )
		{
			_guildName_ChangeItemKey = otherData._int_data1;
		}
		else if( otherData._name == "Shop_FirstBuyPresent" )
		{
			// The reward item key and price share one row. The price comes from the float column
			// truncated by the cast, so 1200.0 becomes 1200 and 4.7 becomes 4.
			_firstPaymentInfo._rewardItemKey = otherData._int_data1;
			_firstPaymentInfo._realprice = (int)otherData._float_data1;
		}
		else if( otherData._name == "ActivePassiveRate_LevelUp" )
		{
			_activePassiveRate_levelup = otherData._float_data1;
		}
		else if( otherData._name == "AppReviewPlayerLevel" )
		{
			_app_review_player_level = otherData._int_data1;		
		}
		else if( otherData._name == "CriticalHpMentCondition" )
		{
			_critical_hp_ment_condition = otherData._float_data1;
		}
		else if( otherData._name == "SkillLevelMax" )
		{
			_SkillLevelMax = otherData._int_data1;
		}
		else if( otherData._name == "SpecialSkillLevelMax" )
		{
			_SpecailSkillLevelMax = otherData._int_data1;
		}
		else if( otherData._name == "RecommendActive" )
		{
			_inviteRecommendActive_rewardGroupKey = otherData._int_data1;
		}
		else if( otherData._name == "GameTipRate" )
		{
			_game_tip_rate = otherData._int_data1;
		}
		else if( otherData._name == "KakaoInviteInfo" )
		{
			// Builds a new invite info object on each such row: the float column truncated to int,
			// and the int column turned into a string.
			_kakaoInviteData = new fcKakaoInviteInfo( (int)otherData._float_data1, otherData._int_data1.ToString() );
		}

		// .. : 길드전
		else if( otherData._name == "GuildBattleHeroMaxCost" )
		{
			 _GuildBattle_HeroMaxCost = otherData._int_data1;
		}
		else if( otherData._name == "GuildBattleMaxCount" )
		{
			_GuildBattle_MaxBattleCount = otherData._int_data1;
		}
		else if( otherData._name == "GuildBattleNeedMemberDeck" )
		{
			_GuildBattle_NeedMemberDeck = otherData._int_data1;
		}
		else if( otherData._name == "GuildBattleSeasonTag" && 0 != otherData._int_data1 )
		{
			// A "GuildBattleSeasonTag" row with an int value of 0 matches no branch, so the key
			// keeps its earlier value (empty by default).
			_GuildBattleSeasonTagStr_Key = otherData._string_data1;
		}
	}

	/// <summary>
	/// 지역 제작 보상 퀘스트 수치 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddRegionRewardGoalPoint( fcDataInfoOtherDataList data )
	{
		// Stores (count, required point) pairs in load order. DoAfterLoad later sorts them by
		// count. int.Parse throws on a non-numeric parameter.
		_region_reward_goal_point_list.Add( new KeyValuePair<int, int>( int.Parse( data._param1 ) , int.Parse( data._param2 ) ) );
		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// 지역 제작 보상 퀘스트 일일 최대 횟수 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddRegionRewardNum( fcDataInfoOtherDataList data )
	{
		// Maps a mission level to a daily maximum. Dictionary.Add throws when a mission level
		// repeats.
		_region_reward_max_count_list.Add( int.Parse( data._param1 ) , int.Parse( data._param2 ) );
		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// 지역 제작 보상 퀘스트 달성 횟수 얻기.
	/// </summary>
	public int GetRegionRewardGoalPoint(int count)
	{
		// When no pair has this count, Find returns a default pair whose Value is 0, so a missing
		// count yields 0.
		return _region_reward_goal_point_list.Find( item=>item.Key == count ).Value;
	}

	/// <summary>
	/// 지역 제작 보상 퀘스트 포인트로 달성 횟수 얻기.
	/// </summary>
	public int GetRegionRewardCompleteCountFromPoint(int point)
	{
		int returnValue = 0;

		// Scans from the highest count down and returns the first count whose required point is
		// reached. With pairs (1,100), (2,250), (3,500), point 300 fails at 3, succeeds at 2 and
		// returns 2; point 50 returns 0. The list must be sorted by DoAfterLoad, with thresholds
		// rising as the count rises.
		for(int i = _region_reward_goal_point_list.Count - 1;i >= 0 ; --i)
		{
			KeyValuePair<int,int> value = _region_reward_goal_point_list[i];

			if(point >= value.Value)
			{
				returnValue = value.Key;
				break;
			}
		}

		return returnValue;
	}

	/// <summary>
	/// 지역 제작 보상 퀘스트 일일 최대 반복 횟수 얻기.
	/// </summary>
	public int GetRegionRewardMaxCount(int mission_level)
	{
		int returnValue = 0;

		// TryGetValue leaves 0 when the mission level is missing, and the method returns that 0.
		_region_reward_max_count_list.TryGetValue(mission_level, out returnValue);

		return returnValue;
	}

    /// <summary>
    /// 컨텐츠 개방 레벨 추가.
    /// </summary>
    public fcE_DATA_LOAD_RESULT AddOpenContentLevel( fcDataInfoOtherDataList data )
    {
        // Builds one open condition per content type. The player level comes from param2, and an
        // optional "continent,difficulty,region,stage" goes in param3.
        fcOpenContentsLevel level = new fcOpenContentsLevel();

        // Enum.Parse throws on an unknown content type name.
        level._content_type = (CONTENT_TYPE)Enum.Parse( typeof( CONTENT_TYPE ), data._param1 );
		level._player_level = int.Parse( data._param2 );

		// An empty param3 leaves the stage fields at their defaults (1, 1, 0, 0), which GetDesc
		// treats as a level-only condition.
		if( data._param3.Length > 0 )
		{
			string[] temp = data._param3.Split( ',' );
			// Only exactly four comma-separated parts are applied. For example, "2,1,3,5" sets
			// continent 2, difficulty 1, region 3 and stage 5, while any other count is ignored.
			if(temp.Length == 4)
			{
				level._continent = int.Parse( temp[0] );
				level._difficulty = int.Parse( temp[1] );
				level._region = int.Parse( temp[2] );
				level._stage = int.Parse( temp[3] );
			}
		}

        // Dictionary.Add throws when a content type appears twice in the table.
        _open_content_level.Add( level._content_type, level );

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// 컨텐츠 개방 레벨 정보 얻기.
    /// </summary>
    public fcOpenContentsLevel GetOpenContentLevel( CONTENT_TYPE type )
    {
        // Returns null for a content type with no row, so callers must check before using the
        // result.
        fcOpenContentsLevel info = null;
        if( false == _open_content_level.TryGetValue( type, out info ) )
        {
            return null;
        }
        return info;
    }

	/// <summary>
	/// The open requirement for one content type: a player level, a stage position, or both, with
	/// GetDesc turning it into display text.
	/// </summary>
	public class fcOpenContentsLevel
	{
		public CONTENT_TYPE _content_type = CONTENT_TYPE.Count;
		public int _player_level = 1;
		public int _continent = 1;			
		public int _difficulty = 1;
		public int _region = 0;
		public int _stage = 0;

		public string GetDesc()
		{
			string message = string.Empty;

			// Chooses one of three text templates. If every stage field is at most 1, the
			// condition is treated as level only. Otherwise, if the player level is at most 1, it
			// is treated as stage progress only. Otherwise both apply.
			if(_continent <= 1 && _difficulty <= 1 &&_region <= 1 && _stage <= 1)
			{
				// For example, level 15 with defaults replaces "{Level}" in the level-only text
				// with "15".
				message = fcSingleton<fcGameText>.Instance.GetText( "UI_OpenContentsPlayerLevel" );
				message = message.Replace( "{Level}" , _player_level.ToString() );
			}
			else if(_player_level <= 1)
			{
				// The region name comes from the stage region data and the difficulty text from
				// key "UI_MissionDifficulty" plus the number, for example "UI_MissionDifficulty2".
				// If the region is not found, the placeholders stay in the message.
				message = fcSingleton<fcGameText>.Instance.GetText( "UI_OpenContentsNormalProgress" );
				fcDataInfoStageRegion regionData = fcSingleton<fcDataManager>.Instance.GetStageRegionData( _continent , _region );

				if(regionData != null)
				{
					message = message.Replace( "{Region}" , regionData._name );
					message = message.Replace( "{Difficulty}" , fcSingleton<fcGameText>.Instance.GetText( "UI_MissionDifficulty" + _difficulty.ToString() ) );
				}
			}
			else
			{
				// This combined template fills {Level} first, then {Region} and {Difficulty} in
				// the same way as the progress-only case.
				message = fcSingleton<fcGameText>.Instance.GetText( "UI_OpenContentsPlayerLevelNormalProgress" );
				message = message.Replace( "{Level}" , _player_level.ToString() );

				fcDataInfoStageRegion regionData = fcSingleton<fcDataManager>.Instance.GetStageRegionData( _continent , _region );
				if(regionData != null)
				{
					message = message.Replace( "{Region}" , regionData._name );
					message = message.Replace( "{Difficulty}" , fcSingleton<fcGameText>.Instance.GetText( "UI_MissionDifficulty" + _difficulty.ToString() ) );
				}
			}

			return message;
		}
	}

    /// <summary>
    /// 플레이어 경험치 추가( 영웅 레벨업 ).
    /// </summary>
    public fcE_DATA_LOAD_RESULT AddPlayerExpByHeroLevelUp( fcDataInfoOtherDataList data )
    {
        // The rarity comes from fcDataType.GetHeroRarityType on param1, and the experience amount
        // from param2.
        HERO_RARITY_TYPE heroRarity = fcDataType.GetHeroRarityType( data._param1 );

        // The first row per rarity wins. A later duplicate is skipped before its param2 is parsed,
        // so even a malformed duplicate returns OK.
        if( false == _dicPlayerExpByHeroLevelUp.ContainsKey( heroRarity ) )
        {
            _dicPlayerExpByHeroLevelUp.Add( heroRarity, int.Parse ( data._param2 ) );
        }

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// 플레이어 경험치 가져오기( 영웅 레벨업 ).
    /// </summary>
    public int GetPlayerExpByHeroLevelUp( HERO_RARITY_TYPE rarity )
    {
        // Falls back to 0 when the rarity has no row.
        int exp = 0;
        _dicPlayerExpByHeroLevelUp.TryGetValue( rarity, out exp );

        return exp;
    }
    
    /// <summary>
    /// 플레이어 경험치 추가( 영웅 승급 ).
    /// </summary>
    public fcE_DATA_LOAD_RESULT AddPlayerExpByHeroUpgrade( fcDataInfoOtherDataList data )
    {
        // Builds a two-level map: rarity → grade → experience.
        HERO_RARITY_TYPE heroRarity = fcDataType.GetHeroRarityType( data._param1 );
        int heroGrade = int.Parse ( data._param2 );

        Dictionary< int, int > dicValue = null;
        // The inner map for a rarity is created on its first row. After that, only grades not yet
        // present are added, so the first row per rarity and grade wins.
        if( _dicPlayerExpByHeroUpgrade.TryGetValue( heroRarity, out dicValue ) )
        {
            if( false == dicValue.ContainsKey( heroGrade ) )
            {   
                dicValue.Add( heroGrade, int.Parse ( data._param3 ) );
            }
        }
        else
        {
            dicValue = new Dictionary< int, int >();
            dicValue.Add( heroGrade, int.Parse ( data._param3 ) );

            _dicPlayerExpByHeroUpgrade.Add(heroRarity, dicValue);
        }

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// 플레이어 경험치 가져오기( 영웅 승급 ).
    /// </summary>
    public int GetPlayerExpByHeroUpgrade( HERO_RARITY_TYPE rarity, int grade )
    {
        int exp = 0;

        Dictionary< int, int > dicValue = null;
        // Returns 0 when either the rarity or the grade within it is missing.
        if( _dicPlayerExpByHeroUpgrade.TryGetValue( rarity, out dicValue ) )
        {
            dicValue.TryGetValue( grade, out exp );
        }

        return exp;
    }

    /// <summary>
    /// 플레이어 경험치 추가( 영웅 스킬 레벨업 ).
    /// </summary>
    public fcE_DATA_LOAD_RESULT AddPlayerExpByHeroSkillUp( fcDataInfoOtherDataList data )
    {
        // Same first-row-wins rule as the level-up table, for skill level-ups.
        HERO_RARITY_TYPE heroRarity = fcDataType.GetHeroRarityType( data._param1 );

        if( false == _dicPlayerExpByHeroSkillUp.ContainsKey( heroRarity ) )
        {
            _dicPlayerExpByHeroSkillUp.Add( heroRarity, int.Parse ( data._param2 ) );
        }

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// 플레이어 경험치 가져오기( 영웅 스킬 레벨업 ).
    /// </summary>
    public int GetPlayerExpByHeroSkillUp( HERO_RARITY_TYPE rarity )
    {
        int exp = 0;
        _dicPlayerExpByHeroSkillUp.TryGetValue( rarity, out exp );

        return exp;
    }

	/// <summary>
    /// 스태미너 회복 시간 추가.
    /// </summary>
    public fcE_DATA_LOAD_RESULT AddStaminaRecoveryTime( fcDataInfoOtherDataList data )
    {
        // Enum.Parse and int.Parse throw on bad input; only a duplicate stamina type produces
        // FAIL.
        STAMINA_TYPE stamina_type	= (STAMINA_TYPE)Enum.Parse( typeof( STAMINA_TYPE ), data._param1 );
		int time 					= int.Parse( data._param2 );

        // A second row for the same stamina type is rejected and the first value stays.
        if( _stamina_recovery_time.ContainsKey(stamina_type) )
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        _stamina_recovery_time.Add(stamina_type,time);

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// 스태미너 회복 시간 정보 얻기.
    /// </summary>
    public int GetStaminaRecoveryTime( STAMINA_TYPE stamina_type )
    {
        // Returns 0 for a stamina type with no row.
        int recover_time = 0;
        if( _stamina_recovery_time.TryGetValue( stamina_type, out recover_time ) )
        {
            return recover_time;
        }
        return 0;
    }

	/// <summary>
	/// 스태미너 소모 수치 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddStaminaContentUseNumber( fcDataInfoOtherDataList data )
	{
		// param2 is the normal cost and param3 the cost when continuing. All three parameters are
		// parsed before the duplicate check, so a malformed duplicate throws instead of returning
		// FAIL.
		STAMINA_TYPE stamina_type	= (STAMINA_TYPE)Enum.Parse( typeof( STAMINA_TYPE ), data._param1 );
		int useNumber 				= int.Parse( data._param2 );
		int continue_useNumber 		= int.Parse( data._param3 );

		if( _stamina_content_use_number.ContainsKey(stamina_type) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		fcStaminaContentUseNumber useInfo = new fcStaminaContentUseNumber();
		useInfo._stage_type = stamina_type;
		useInfo._use_stamina = useNumber;
		useInfo._continue_stamina = continue_useNumber;
		
		_stamina_content_use_number.Add(stamina_type, useInfo);
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// 스태미너 소모 수치 정보 얻기.
	/// </summary>
	public int GetStaminaContentUseNumber( STAMINA_TYPE staminaType, bool isContinue = false )
	{
		// Returns the continue cost only when isContinue is true, the normal cost otherwise, and 0
		// when the stamina type has no row.
		fcStaminaContentUseNumber contentUseNumver = null;
		if( _stamina_content_use_number.TryGetValue( staminaType, out contentUseNumver ) )
		{
			if(isContinue == false)
			{
				return contentUseNumver._use_stamina;
			}

			return contentUseNumver._continue_stamina;
		}
		return 0;
	}

    /// <summary>
    /// 스테이지 키 추가( 외부 필드 ).
    /// </summary>
    public fcE_DATA_LOAD_RESULT AddOutpostStageKey( fcDataInfoOtherDataList data )
    {
        // The stage key is validated first, so a non-numeric param2 fails even for a new name.
        int stageKey = 0;
        if( false == int.TryParse( data._param2, out stageKey ) )
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        // Names are matched exactly and case-sensitively, as the dictionary uses default string
        // comparison.
        if( _dicOutpostStageKey.ContainsKey( data._param1 ) )
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        _dicOutpostStageKey.Add( data._param1, stageKey );

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// 용병 레벨제한 추가.
    /// </summary>
    public fcE_DATA_LOAD_RESULT AddHeroLimitLevelByGrade( fcDataInfoOtherDataList data )
    {
		// The grade is read as a number and cast to the enum, so param1 must be the grade's
		// numeric value, not its name.
		HERO_GRADE_TYPE heroGrade = (HERO_GRADE_TYPE)int.Parse( data._param1 );

        if( _dicHeroLevelLimitByGrade.ContainsKey( heroGrade ) )
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        _dicHeroLevelLimitByGrade.Add( heroGrade, int.Parse( data._param2 ) );

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// 용병 레벨제한 정보 얻기.
    /// </summary>
    public int GetHeroLimitLevelByGrade( HERO_GRADE_TYPE hero_grade )
    {
        int limit_level = 0;
        _dicHeroLevelLimitByGrade.TryGetValue( hero_grade, out limit_level );
        return limit_level;
    }

	public fcE_DATA_LOAD_RESULT AddHeroSkillLevelLimit( fcDataInfoOtherDataList data )
	{
		// Same numeric-cast rule as the level limit: param1 holds the grade's number and param2
		// the skill level cap.
		HERO_GRADE_TYPE hero_grade = (HERO_GRADE_TYPE)int.Parse( data._param1 );
		
		if( _hero_skill_level_limit.ContainsKey( hero_grade ) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		_hero_skill_level_limit.Add( hero_grade, int.Parse( data._param2 ) );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	public fcE_DATA_LOAD_RESULT AddArenaJoinTime( fcDataInfoOtherDataList data )
	{
		// Unlike the grade tables, the rarity here is parsed from its enum name.
		HERO_RARITY_TYPE hero_rarity = (HERO_RARITY_TYPE)Enum.Parse( typeof (HERO_RARITY_TYPE) , data._param1 );

		if( _arena_joinTime.ContainsKey( hero_rarity ) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		// Uses the invariant culture so "1.5" reads the same regardless of device locale.
		_arena_joinTime.Add( hero_rarity, float.Parse( data._param2, CultureInfo.InvariantCulture ) );

		return fcE_DATA_LOAD_RESULT.OK;
	}

	public fcE_DATA_LOAD_RESULT AddArenaPlayReward( fcDataInfoOtherDataList data )
	{
		// Each TryParse writes straight into the shared reward object. If a later parameter fails,
		// the earlier fields keep their new values, the failing field is left at 0, and FAIL is
		// returned.
		if( false == int.TryParse( data._param1 , out _arenaPlayReward._completeGoalValue ) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if( false == int.TryParse( data._param2 , out _arenaPlayReward._winValue ) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if( false == int.TryParse( data._param3 , out _arenaPlayReward._loseValue ) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if( false == int.TryParse( data._param4 , out _arenaPlayReward._rewardGroupKey ) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	public fcE_DATA_LOAD_RESULT AddWorldBossBerserk( fcDataInfoOtherDataList data )
	{
		// Only param2 of the row is used. A failed parse leaves the value at 0 and returns FAIL.
		if( false == int.TryParse( data._param2 , out _world_boss_berserk_stepUp_HP ) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	//! 용병의 스킬 레벨 제한을 얻을 수 있다.
	public int GetHeroSkillLevelLimit( HERO_GRADE_TYPE hero_grade )
	{
		// Returns 0 for a grade with no row.
		int limit_level = 0;
		_hero_skill_level_limit.TryGetValue( hero_grade, out limit_level );
		return limit_level;
	}
	
	/// <summary>
	/// 대륙별 이동 속도 정보( 모험 제작 ).
	/// </summary>
    public fcE_DATA_LOAD_RESULT AddLinkMovingSpeed( fcDataInfoOtherDataList data )
    {
        // param1 is a StageType name and param2 a speed parsed with the invariant culture.
        StageType stageType = (StageType)Enum.Parse( typeof( StageType ), data._param1 );
        float moveSpeed = float.Parse( data._param2, CultureInfo.InvariantCulture );

        // Dictionary.Add throws on a repeated stage type.
        _link_moving_speed.Add( stageType, moveSpeed );

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// 대륙별 이동 속도 정보 리턴( 모험 제작 ).
    /// </summary>
    public float GetLinkMovingSpeed( StageType stage_type )
    {
        // Falls back to a speed of 5 when the stage type has no row.
        float moveSpeed = 5;
        if( _link_moving_speed.TryGetValue( stage_type, out moveSpeed ) )
        {
            return moveSpeed;
		}
        return 5;
	}

	/// <summary>
	/// 던전의 몬스터 조우 조건 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddAdventureCondition( fcDataInfoOtherDataList data )
	{
		// Builds the encounter condition for one difficulty from param1, with a rarity name in
		// param2 and a grade number in param3.
		fcAdventureCondition info = new fcAdventureCondition();

		info._dfficulty = int.Parse( data._param1 );
		info._rarity = (HERO_RARITY_TYPE)Enum.Parse( typeof( HERO_RARITY_TYPE ) , data._param2 );
		info._grade = int.Parse( data._param3 );

		// Keyed by difficulty, so a repeated difficulty throws on Add.
		_adventure_condition.Add( info._dfficulty, info );

		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// 던전의 몬스터 조우 조건 정보 리턴( 모험 제작 ).
	/// </summary>
	public fcAdventureCondition GetAdventureCondition( int difficulty )
	{
		// Returns null when the difficulty has no row.
		fcAdventureCondition condition = null;
		if( _adventure_condition.TryGetValue( difficulty, out condition ) )
		{
			return condition;
		}
		
		return null;
	}

	/// <summary>
	/// 길드 조건.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddGuildCondition( fcDataInfoOtherDataList data )
	{
		// Enum.Parse throws on an unknown condition name. A known name without a case below stores
		// nothing and returns OK.
		fcE_GuildCondition conditionType = (fcE_GuildCondition)Enum.Parse(typeof(fcE_GuildCondition), data._param1);
		switch( conditionType )
		{
		case fcE_GuildCondition.CreateCondition:
			{
				// The create condition row carries two values, the required user level and the
				// gold, which are written into the shared guild info in that order.
				if( false == int.TryParse(data._param2, out _guild_condition_info._create_user_level) )
				{
					return fcE_DATA_LOAD_RESULT.FAIL;
				}
				
				if( false == int.TryParse(data._param3, out _guild_condition_info._create_need_gold) )
				{
					return fcE_DATA_LOAD_RESULT.FAIL;
				}
			}
			break;
			
		case fcE_GuildCondition.AttendanceReward:
			{
				if( false == int.TryParse(data._param2, out _guild_condition_info._attendance_reward_groupKey) )
				{
					return fcE_DATA_LOAD_RESULT.FAIL;
				}
			}
			break;
			
		case fcE_GuildCondition.Authorize:
			{
				if( false == int.TryParse(data._param2, out _guild_condition_info._authorize_second) )
				{
					return fcE_DATA_LOAD_RESULT.FAIL;
				}
			}
			break;
		}
				
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// 길드 활동 포인트.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddGuildActivityPoint( fcDataInfoOtherDataList data )
	{
		// Activity point rows write into the same shared guild info object as AddGuildCondition.
		fcE_GuildActivityPoint conditionType = (fcE_GuildActivityPoint)Enum.Parse(typeof(fcE_GuildActivityPoint), data._param1);
		switch( conditionType )
		{
		case fcE_GuildActivityPoint.Attendance:
			{
				if( false == int.TryParse(data._param2, out _guild_condition_info._attendance_point) )
				{
					return fcE_DATA_LOAD_RESULT.FAIL;
				}
			}
			break;
			
		case fcE_GuildActivityPoint.NotoriousBoss:
			{
				if( false == int.TryParse(data._param2, out _guild_condition_info._notoriousBoss_point) )
				{
					return fcE_DATA_LOAD_RESULT.FAIL;
				}
			}
			break;
		}
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// 스코어 점수 계산용.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddHeroScoreCoefRarity( fcDataInfoOtherDataList data )
	{
		// Rarity name and coefficient. The coefficient uses the invariant culture.
		HERO_RARITY_TYPE rarityType = (HERO_RARITY_TYPE)Enum.Parse(typeof(HERO_RARITY_TYPE), data._param1);
		float value = float.Parse( data._param2, CultureInfo.InvariantCulture );
		
		// A rarity that appears twice throws here.
		_dicHeroScoreRarityValue.Add( rarityType, value );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	public fcE_DATA_LOAD_RESULT AddHeroScoreCoefGrade( fcDataInfoOtherDataList data )
	{
		// The grade is parsed from its enum name, unlike AddHeroLimitLevelByGrade, which takes a
		// number.
		HERO_GRADE_TYPE gradeType = (HERO_GRADE_TYPE)Enum.Parse(typeof(HERO_GRADE_TYPE), data._param1);
		float value = float.Parse( data._param2, CultureInfo.InvariantCulture );
		
		_dicHeroScoreGradeValue.Add( gradeType, value );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	public fcE_DATA_LOAD_RESULT AddHeroScoreCoefStat( fcDataInfoOtherDataList data )
	{
		// The stat type comes from fcDataType.GetHeroStatType, not Enum.Parse.
		HERO_STAT_TYPE statType = fcDataType.GetHeroStatType( data._param1 );
		float value = float.Parse( data._param2, CultureInfo.InvariantCulture );
		
		_dicHeroScoreStatValue.Add( statType, value );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// 스테이지 특성 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddStageFeature( fcDataInfoOtherDataList data )
	{
		// The feature type comes from fcDataType.GetStageFeatureType; param2 is the icon name and
		// param3 the description.
		StageFeatureType stageFeatureType = fcDataType.GetStageFeatureType( data._param1 ); 
		
		fcStageFeatureInfo info = new fcStageFeatureInfo();
		info._iconName = data._param2;
		info._description = data._param3;
		
		_dicStageFeature.Add( stageFeatureType, info );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// 광고 보상 데이터 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddAdvertisementRewardData( fcDataInfoOtherDataList data )
	{
		fcAdvertisementRewardData advertisementRewardData = new fcAdvertisementRewardData();

		// The reward type comes from param1 by name, with a multiplier in param2 and an added
		// amount in param3.
		advertisementRewardData._reward_type = (fcE_REWARD_TYPE)System.Enum.Parse( typeof(fcE_REWARD_TYPE) , data._param1 );
		advertisementRewardData._multi = float.Parse( data._param2, CultureInfo.InvariantCulture );
		advertisementRewardData._plus = float.Parse( data._param3, CultureInfo.InvariantCulture );
		
		// Keyed by reward type, so a repeated type throws.
		_advertisement_reward.Add( advertisementRewardData._reward_type , advertisementRewardData );

		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// 광고 보상 데이터 리턴.
	/// </summary>
	public fcAdvertisementRewardData GetAdvertisementRewardData( fcE_REWARD_TYPE reward_type )
	{
		// Returns null for a reward type with no row.
		fcAdvertisementRewardData data = null;
		if( true == _advertisement_reward.TryGetValue( reward_type, out data ) )
		{
			return data;
		}
		
		return null;
	}

	#region 코스튬

	/// <summary>
	/// 코스튬 획득을 위한 조건 아이템 데이터 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddCostumeConditionData(fcDataInfoOtherDataList data)
	{
		// A repeated costume rarity returns FAIL, and the first item key stays.
		CostumeRarity costumeRarity = (CostumeRarity)Enum.Parse( typeof ( CostumeRarity ), data._param1);

		if( _costumeCondition.ContainsKey( costumeRarity ) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		_costumeCondition.Add(costumeRarity, int.Parse(data._param2));
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	public bool TryGetCostumeCouponKey(CostumeRarity rarity,out int itemkey)
	{
		return _costumeCondition.TryGetValue(rarity, out itemkey);
	}

	/// <summary>
	/// 코스튬 장비 랭크 값 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddCostumeEquipRarityValue(fcDataInfoOtherDataList data)
	{
		CostumeRarity costumeRarity = (CostumeRarity)Enum.Parse( typeof ( CostumeRarity ), data._param1);

		// Unlike the condition table, a repeated rarity here throws instead of returning FAIL.
		_costumeRarityValues.Add(costumeRarity, int.Parse(data._param2));
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// 코스튬 장비 등급값 가져오기.
	/// </summary>
	public bool TryGetCostumeEquipRarityValue(CostumeRarity rarity,out int gradeValue)
	{
		return _costumeRarityValues.TryGetValue(rarity, out gradeValue);
	}

	#endregion

	//! 튜토리얼 스텝 데이터 추가.
	public fcE_DATA_LOAD_RESULT AddPreGame_BattleStep( fcDataInfoOtherDataList data )
	{
		// Each row becomes one step, with tutorial key, hero key, slot number and stage key taken
		// from params 1–4. Nothing is deduplicated.
		fcPregameData step_data = new fcPregameData();
		step_data._tutorial_key = int.Parse( data._param1 );
		step_data._hero_key = int.Parse( data._param2 );
		step_data._slot_num = int.Parse( data._param3 );
		step_data._stage_key = int.Parse( data._param4 );
		_pregame_data.Add( step_data );

		return fcE_DATA_LOAD_RESULT.OK;
	}

	//! 튜토리얼 키로 스테이지 키를 얻을 수 있다.
	public int GetPregameStageKey( int tutorial_key )
	{
		// Returns the stage key of the first step with this tutorial key, or 0 when there is none.
		// After DoAfterLoad, "first" means the first in sorted order.
		fcPregameData step_data = _pregame_data.Find( item => item._tutorial_key == tutorial_key );
		if( step_data == null ) return 0;
		return step_data._stage_key;
	}

	//! 스테이지 키로 프리 튜토리얼 키를 얻을 수 있다.
	public int GetPregameTutorialKey( int stage_key )
	{
		// The reverse lookup. If several steps share a stage key, the first in the list supplies
		// the tutorial key.
		fcPregameData step_data = _pregame_data.Find( item => item._stage_key == stage_key );
		if( step_data == null ) return 0;
		return step_data._tutorial_key;
	}
	
	
	#region ================ UIList 이펙트 정보 추가

	/// <summary>
	/// UIList 이펙트 정보 추가( Hero ).
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddUIListEffect_Hero( fcDataInfoOtherDataList data )
	{
		// Hero effects keyed by hero rarity name, with a grade and an effect resource. A repeated
		// rarity throws.
		HERO_RARITY_TYPE rarity = (HERO_RARITY_TYPE)Enum.Parse( typeof( HERO_RARITY_TYPE ), data._param1 );

		fcUIListEffectInfo info = new fcUIListEffectInfo();
		info._grade = int.Parse( data._param2 );
		info._resEff = data._param3;
		
		_dicUIListEffect_Hero.Add(rarity, info);

		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// UIList 이펙트 정보 추가( Equipment ).
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddUIListEffect_Equipment( fcDataInfoOtherDataList data )
	{
		// Equipment effects use the item rarity enum, with the grade in param2 and the resource in
		// param3.
		ITEM_RARITY_TYPE rarity = (ITEM_RARITY_TYPE)Enum.Parse( typeof( ITEM_RARITY_TYPE ), data._param1 );
		
		fcUIListEffectInfo info = new fcUIListEffectInfo();
		info._grade = int.Parse( data._param2 );
		info._resEff = data._param3;
		
		_dicUIListEffect_Equipment.Add(rarity, info);
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// UIList 이펙트 정보 추가( Jewel ).
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddUIListEffect_Jewel( fcDataInfoOtherDataList data )
	{
		ITEM_RARITY_TYPE rarity = (ITEM_RARITY_TYPE)Enum.Parse( typeof( ITEM_RARITY_TYPE ), data._param1 );
		
		fcUIListEffectInfo info = new fcUIListEffectInfo();
		// Jewel rows carry only the resource, in param2, so _grade keeps its default.
		info._resEff = data._param2;
		
		_dicUIListEffect_Jewel.Add(rarity, info);
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// UIList Effect 정보 얻기 ( Hero ).
	/// </summary>
	public bool TryGetUIListEffectInfo_Hero( HERO_RARITY_TYPE rarity, out fcUIListEffectInfo info ){return _dicUIListEffect_Hero.TryGetValue( rarity, out info );}
	
	/// <summary>
	/// UIList Effect 정보 얻기 ( Equipment ).
	/// </summary>
	public bool TryGetUIListEffectInfo_Equipment( ITEM_RARITY_TYPE rarity, out fcUIListEffectInfo info ){return _dicUIListEffect_Equipment.TryGetValue( rarity, out info );}

	/// <summary>
	/// UIList Effect 정보 얻기 ( Jewel ).
	/// </summary>
	public bool TryGetUIListEffectInfo_Jewel( ITEM_RARITY_TYPE rarity, out fcUIListEffectInfo info ){return _dicUIListEffect_Jewel.TryGetValue( rarity, out info );}
	
	#endregion
	
	
	/// <summary>
	/// Builds one tip from a row: param1 is the minimum level, param2 an optional stage type name,
	/// and params 3–5 the text key, prefab name and title key.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddGameTip( fcDataInfoOtherDataList data )
	{
		int level = 0;
		StageType stage_type = StageType.Count;

		try
		{
			// Convert.ToInt32 returns 0 for a null string but throws on an empty or non-numeric
			// one; the catch below turns that into FAIL.
			level = Convert.ToInt32( data._param1 );
			// An empty param2 keeps StageType.Count, so the tip applies to no particular stage.
			if( data._param2.Length > 0)
			{
				stage_type = (StageType)Enum.Parse( typeof( StageType ), data._param2 );
			}
		}
		catch
		{
			// The error is reported through the row object, then the tip is dropped.
			data.PrintError ( "Param value is error", true );
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		_game_tip_list.Add( new fcGameTipInfo( level, stage_type, data._param3, data._param4, data._param5 ) );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	public bool GetGameTip( int level, StageType stage_type, ref string text_key, ref string prefab_name, ref string title_text_key )
	{
		List<fcGameTipInfo> temp_list = null;

		// The stage type is used only when it is set and the roll hits, for example 30 times in
		// 100 with the default rate. Otherwise every tip is a candidate.
		if( stage_type != StageType.Count
		   &&
		    UnityEngine.Random.Range( 0, 100 ) < _game_tip_rate
		   )
		{
			temp_list = _game_tip_list.FindAll( item => item.p_stage_type == stage_type );
		}

		// If narrowing finds no tips for the stage, the search widens back to all tips.
		if( temp_list == null || temp_list.Count == 0 )
		{
			temp_list = _game_tip_list;
		}

		List<fcGameTipInfo> rate_list = null;

		// This flag is always true, so the tips with a prefab are always tried first.
		bool is_image = true;

		if( is_image )
		{
			// Keeps tips that have a prefab name.
			rate_list = temp_list.FindAll( item => item.p_prefab_name.Length > 0 );
		}
		
		if( rate_list == null || rate_list.Count == 0 )
		{
			// If no candidate has a prefab, the search falls back to candidates without one.
			rate_list = temp_list.FindAll( item => item.p_prefab_name.Length == 0 );
		}
		
		// A tip qualifies when its minimum level is at or below the given level. For example,
		// level 5 keeps tips with levels 0–5.
		List<fcGameTipInfo> level_list = rate_list.FindAll( item => item.p_level <= level );
		
		// The ref outputs are left untouched when nothing qualifies.
		if( level_list.Count == 0 ) return false;

		// Unity's integer Random.Range excludes the upper bound, so each qualifying tip has an
		// equal chance.
		int index = UnityEngine.Random.Range( 0, level_list.Count );		
		
		text_key = level_list[ index ].p_text_key;
		title_text_key = level_list[ index ].p_title_text_key;
		
		if( is_image )
		{
			// The prefab name is copied even when the tip came from the no-prefab fallback, in
			// which case it is the empty string.
			prefab_name = level_list[ index ].p_prefab_name;
		}
		
		return true;
	}
	
	/// <summary>
	/// 상점 성장 패키지 데이터 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddShopGrowthPackage( fcDataInfoOtherDataList data )
	{
		fcShopGrowthPackageInfo info = new fcShopGrowthPackageInfo();
		// Step, level and reward group key come from params 1–3. int.Parse throws on bad input.
		info._step = int.Parse( data._param1 );
		info._level = int.Parse( data._param2 );
		info._rewardGroupKey = int.Parse( data._param3 );
		
		_shopGrowthPackageInfo.Add( info );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// 상점 SP 패키지 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddShopSPPackage( fcDataInfoOtherDataList data )
	{
		fcShopSPPackageInfo info = new fcShopSPPackageInfo();
		info._normalkey = int.Parse( data._param1 );
		info._premiumkey = int.Parse( data._param2 );
		info._ribboncolor = data._param3;
		info._characterImage = data._param4;
		
		_shopSPPackageInfo.Add( info );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// 장비 강화 비용 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddEquipment_StatChange( fcDataInfoOtherDataList data )
	{
		fcEquipment_StatChangeInfo info = new fcEquipment_StatChangeInfo();
		// Rarity by name, then grade and cost as integers.
		info._rarity = (ITEM_RARITY_TYPE)Enum.Parse(typeof(ITEM_RARITY_TYPE), data._param1);
		info._grage = int.Parse ( data._param2 );
		info._cost = int.Parse ( data._param3 );
		
		_equipStatChangeInfo.Add( info  );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// 성장 가이드 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddGrowthGuide( fcDataInfoOtherDataList data )
	{
		fcGrowthGuideInfo info = new fcGrowthGuideInfo();
		info._index = int.Parse( data._param1 );
		info._TipObjName = data._param2;
		info._topTextKey = data._param3;
		info._bottumTextkey = data._param4;
		
		_growthGuideinfo.Add( info  );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// 아레나 랭크 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddArenaLeagueRank( fcDataInfoOtherDataList data )
	{
		fcE_ArenaLeagueRankType leagueRankType = (fcE_ArenaLeagueRankType)Enum.Parse(typeof(fcE_ArenaLeagueRankType), data._param1);
		
		// A repeated rank type returns FAIL and keeps the first entry.
		if( _dicArenaLeagueRank.ContainsKey( leagueRankType ) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		fcArenaLeagueRank info = new fcArenaLeagueRank();
		
		int value = 0;
		// A non-numeric param2 leaves limitRank at the class default instead of failing the row.
		if( true == int.TryParse( data._param2, out value ) )
		{
			info.limitRank = value;
		}
		
		info.msg = data._param3;
		
		_dicArenaLeagueRank.Add( leagueRankType, info );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// 별의문 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddStarGate( fcDataInfoOtherDataList data )
	{	
		// param1 picks which star gate value this row sets. A type with no case is ignored and the
		// row still returns OK.
		switch( fcDataType.GetStarGateType( data._param1 ) )
		{
		case fcE_StarGateType.HeroPerStamina:
			{
				_starGateInfo._heroPerStamina = int.Parse( data._param2 );
			}
			break;
			
		case fcE_StarGateType.DailyPlayTime:
			{
				_starGateInfo._dailyPlayTime.Add(
												int.Parse(data._param2), // key( 동시 실행 각 별의 문 시간에 해당 ).
												new KeyValuePair<int, int>( int.Parse(data._param3), int.Parse( data._param4 ) ) ); // [0]:스태미너 소모값, [1]:던전 단속 티켓 소모값.
			}
			break;
			
		case fcE_StarGateType.Grade:
			{
				_starGateInfo._gradeScoreValue.Add( int.Parse( data._param2 ), int.Parse( data._param3 ) );
			}
			break;
			
		case fcE_StarGateType.Rarity:
			{
				HERO_RARITY_TYPE rarity = (HERO_RARITY_TYPE)Enum.Parse (typeof( HERO_RARITY_TYPE ), data._param2 );
				// Rarity rows are keyed by the rarity's numeric value, parsed from its name.
				_starGateInfo._rarityScoreValue.Add( (int)rarity, int.Parse( data._param3 ) );
			}
			break;
		case fcE_StarGateType.SendPerCharacter:
			{
				_starGateInfo._sendPerCharacterScore = int.Parse( data._param2 );
			}
			break;
		}
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	#region =========== 상점 관련 데이터

	/// <summary>
	/// 보주 상점 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddJewelShop( fcDataInfoOtherDataList data )
	{
		// param1 picks which jewel shop value to set. A type without a case stores nothing.
		switch( fcDataType.GetJewelShopType( data._param1 ) )
		{
		case fcE_JewelShopType.RefreshJewelCarat:
			{
				_jewelShopInfo.refreshJewelCarat = int.Parse( data._param2 );
			}
			break;
			
		case fcE_JewelShopType.AutoRefreshTime:
			{
				_jewelShopInfo.autoRefreshTime = int.Parse( data._param2 );
			}
			break;
			
		case fcE_JewelShopType.CostGold:
			{
				// Cost rows are keyed by the rarity's numeric value. Dictionary.Add throws on a
				// repeated rarity.
				HERO_RARITY_TYPE rarity = (HERO_RARITY_TYPE)Enum.Parse (typeof ( HERO_RARITY_TYPE ), data._param2 );
				_jewelShopInfo._dicCost.Add( (int)rarity, int.Parse( data._param3 ) );
			}
			break;
		}
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	#endregion
	
	/// <summary>
	/// 모험동굴 재료용 이미지 추가( 캐릭터, 던전 ).
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddAdventureResData( fcDataInfoOtherDataList data )
	{
		int region = int.Parse( data._param1 );
		
		// A region already present returns FAIL, so the first row per region wins.
		if( _lstAdventureRegionImg.FindIndex( item => item.region == region ) > -1 )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		_lstAdventureRegionImg.Add( new fcAdventureRegionInfo( region, data._param2, data._param3, data._param4 ) );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	#region =========== 용병 사운드 관련 데이터

	/// <summary>
	/// 용병 멘트 사운드 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddHeroMentSound( fcDataInfoOtherDataList data )
	{
		fcHeroMentSound info = new fcHeroMentSound();
		
		// Each parse has its own try/catch, so any bad field returns FAIL before the entry is
		// added.
		try
		{
			fcE_HeroMentSoundType sound_type = (fcE_HeroMentSoundType)Enum.Parse ( typeof( fcE_HeroMentSoundType ), data._param1 );
			info._ment_type = sound_type;
		}
		catch
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		info._sound_resource = data._param2;
		
		try
		{
			info._random_count = int.Parse( data._param3 );
		}
		catch
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		try
		{
			info._hero_rarity = (HERO_RARITY_TYPE)Enum.Parse( typeof( HERO_RARITY_TYPE ), data._param4 );
		}
		catch
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		// The Add sits outside the try blocks, so a repeated ment type throws instead of returning
		// FAIL.
		_hero_ment_sound.Add( info._ment_type, info );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	#endregion
	
	#region =========== NPC 음성 관련 데이터
	
	/// <summary>
	/// NPC 멘트 사운드 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddNpcMentSound( fcDataInfoOtherDataList data )
	{
		fcNpcMentSound info = new fcNpcMentSound();

		try
		{
			// A non-numeric group key fails the row.
			info._npc_ment_group_key = int.Parse( data._param1 );
		}
		catch
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		info._sound_resource = data._param2;
		
		try
		{
			info._random_count = int.Parse( data._param3 );
		}
		catch
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		// A repeated group key throws on Add.
		_npc_ment_sound.Add( info._npc_ment_group_key, info );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// NPC 멘트 사운드 정보 얻기.
	/// </summary>
	public string GetNpcMentSound( int npc_ment_group_key )
	{
		fcNpcMentSound sound_info = null;
		if( false == _npc_ment_sound.TryGetValue( npc_ment_group_key, out sound_info ) )
		{
			return string.Empty;
		}

		// Picks a variant number from 1 to _random_count inclusive, since the upper bound passed
		// in is one past the count. With a count of 3, the result is 1, 2 or 3.
		int random = UnityEngine.Random.Range( 1, sound_info._random_count + 1 );

		// The number fills "{Number}" in the resource name. For example, "npc_{Number}" with 2
		// becomes "npc_2".
		return sound_info._sound_resource.Replace( "{Number}", random.ToString() );
	}
	
	#endregion

	/// <summary>
	/// 지역보스 버서크 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddRegionBossBerserk( fcDataInfoOtherDataList data )
	{
		fcRegionBossBerserk info = new fcRegionBossBerserk();
		
		// Step, start time and added attack come from params 1–3, in load order.
		info._step 				= int.Parse( data._param1 );
		info._berserkStartTime 	= int.Parse( data._param2 );
		info._addAttack			= int.Parse( data._param3 );
		
		_regionBossBerserkInfo.Add( info );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// 채팅 제한 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddChatRestriction( fcDataInfoOtherDataList data )
	{		
		// param1 selects which of the three chat limits param2 sets. Other types are ignored.
		switch (fcDataType.GetChatRestrictionType(data._param1))
		{
		case fcE_ChatRestrictionType.ChatCondition_Time:
			{
				_chatRestriction._checkTime = int.Parse(data._param2);
			}
			break;
			
		case fcE_ChatRestrictionType.ChatCondition_Num:
			{
				_chatRestriction._checkCount = int.Parse(data._param2);
			}
			break;
			
		case fcE_ChatRestrictionType.ChatCondition_KeepTime:
			{
				_chatRestriction._restriction_KeepTime = int.Parse(data._param2);
			}
			break;
		}
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// 지역보스 찾기 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddRegionBossFindKey( fcDataInfoOtherDataList data )
	{
		fcRegionBossFindKey info = new fcRegionBossFindKey();
		
		info._boss_name 		= data._param1;
		// Boss name in param1, key in param2. Entries are appended without checks.
		info._boss_key			= int.Parse( data._param2 );
		
		_regionBossFindKeyInfo.Add( info );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// 데일리 패키지 팝업 키 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddDailyPackagePopup( fcDataInfoOtherDataList data )
	{
		// A row sets both shop keys together, and a later row replaces both.
		_dailyPackagePopupInfo._shopDataKey1 = int.Parse( data._param1 );
		_dailyPackagePopupInfo._shopDataKey2 = int.Parse( data._param2 );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// 시간차 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddTimeLeapCondition( fcDataInfoOtherDataList data )
	{
		int difficulty = 0;
		if( false == int.TryParse( data._param1, out difficulty ) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		float occurrenceProbability = 0f;
		if( false == float.TryParse( data._param2, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out occurrenceProbability ) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		// Unlike most tables here, a repeated difficulty overwrites, so the last row wins.
		if( false == _dicTimeLeapDifficulty.ContainsKey( difficulty ) )
		{
			_dicTimeLeapDifficulty.Add ( difficulty, occurrenceProbability );
		}
		else
		{
			_dicTimeLeapDifficulty[ difficulty ] = occurrenceProbability;
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	#region ================================ 훈련 컨텐츠

	public fcE_DATA_LOAD_RESULT AddTrainingGrade( fcDataInfoOtherDataList data )
	{
		// The grade name is parsed case-insensitively, so "gold" and "Gold" give the same value.
		fcTraining_Grade.TrainingGrade grade = (fcTraining_Grade.TrainingGrade)Enum.Parse( typeof( fcTraining_Grade.TrainingGrade ), data._param1 , true );
		int monster_key = int.Parse( data._param2 );

		// One entry per row: a grade paired with a monster key.
		_lstTrainingGrade.Add( new fcTraining_Grade() { _grade = grade, _monsterKey = monster_key } );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	public fcE_DATA_LOAD_RESULT AddTrainingTimer( fcDataInfoOtherDataList data )
	{
		// Set index and duration in seconds, appended in load order.
		int index = int.Parse( data._param1 );
		int time_second = int.Parse( data._param2 );

		_lstTrainingTimer.Add( new fcTraining_Timer() { _setIndex = index, _timeSecond = time_second } );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	#endregion


	/// <summary>
	/// 컷씬에서 사용하는 코스튬 용병 키.
	/// </summary>
	public List<int> _cutscene_costume_hero_key = new List<int>()
	{
		125, // .. : 레이
		87, // .. : 루시
		88, // .. : 베어
	};

	//! 컷씬에서 사용하는 용병 데이터.
	public List<fcDataInfoHero> _cutscene_costume_hero = new List<fcDataInfoHero>();

	/// <summary>
	/// Adds an invite reward step from a step index, a required count and a reward group key. All
	/// three must be integers, or the row fails.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddKaKaoFriendReward( fcDataInfoOtherDataList data )
	{
		int index = 0; int recommendValue = 0; int rewardGroupKey2 = 0;
		if( !int.TryParse( data._param1, out index ) ) { return fcE_DATA_LOAD_RESULT.FAIL; }
		if( !int.TryParse( data._param2, out recommendValue ) ) { return fcE_DATA_LOAD_RESULT.FAIL; }
		if( !int.TryParse( data._param3, out rewardGroupKey2 ) ) { return fcE_DATA_LOAD_RESULT.FAIL; }

		// The first row per step index is stored; a later duplicate is skipped.
		var friendRewardStepInfo = p_KakaoInviteRewardInfo.Find( x => x._stepindex == index );
		if( null == friendRewardStepInfo )
		{
			p_KakaoInviteRewardInfo.Add( new fcKaKaoInviteReward( index, recommendValue, rewardGroupKey2 ) );
		}

		// Runs even for a skipped duplicate, so the total tracks the largest required count of any
		// row. For example, steps needing 3, 5 and 10 leave 10.
		if( _kakaoInviteTotalCount < recommendValue )
		{
			_kakaoInviteTotalCount = recommendValue;
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// Returns null when no tag set has this event id.
	/// </summary>
	public fcKaKaoInviteMessageTagData GetKaKaoMessageTagData( int eventId )
	{
		return _kakaoInviteMessageTag.Find( x => x._eventId == eventId );
	}

	/// <summary>
	/// The recommend counterpart of AddKaKaoFriendReward, with the same parse, first-wins and
	/// maximum rules.
	/// </summary>
	public fcE_DATA_LOAD_RESULT SetRecommendReward( fcDataInfoOtherDataList data )
	{
		int index = 0; int recommendValue = 0; int rewardGroupKey = 0;
		if( !int.TryParse( data._param1, out index ) ) { return fcE_DATA_LOAD_RESULT.FAIL; }
		if( !int.TryParse( data._param2, out recommendValue ) ) { return fcE_DATA_LOAD_RESULT.FAIL; }
		if( !int.TryParse( data._param3, out rewardGroupKey ) ) { return fcE_DATA_LOAD_RESULT.FAIL; }

		// The first row per recommend index wins; later duplicates change only the running maximum
		// below.
		var recommendRewardInfo = _inviteRecommendRewardinfo.Find( x => x._recommendIndex == index );
		if( null == recommendRewardInfo )
		{
			_inviteRecommendRewardinfo.Add( new fcInviteRecommendReward( index, recommendValue, rewardGroupKey ) );
		}

		if( _inviterecommendTotalCount < recommendValue )
		{
			_inviterecommendTotalCount = recommendValue;
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// Returns null when no step has this index.
	/// </summary>
	public fcInviteRecommendReward GetRecommendReward( int step )
	{
		return _inviteRecommendRewardinfo.Find( x => x._recommendIndex == step );
	}

	/// <summary>
	/// Maps an index to a pair of two ids. All three values must parse as integers.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddPlayerBuffTimeKey( fcDataInfoOtherDataList data )
	{
		int index = 0; int id1 = 0; int id2 = 0;
		if( !int.TryParse( data._param1, out index ) ) return fcE_DATA_LOAD_RESULT.FAIL;
		if( !int.TryParse( data._param2, out id1 ) ) return fcE_DATA_LOAD_RESULT.FAIL;
		if( !int.TryParse( data._param3, out id2 ) ) return fcE_DATA_LOAD_RESULT.FAIL;

		// A repeated index returns FAIL and keeps the first pair.
		if( _player_buff_time.ContainsKey( index ) ) return fcE_DATA_LOAD_RESULT.FAIL;

		_player_buff_time.Add( index, new KeyValuePair<int, int>( id1, id2 ) );

		return fcE_DATA_LOAD_RESULT.OK;
	}

	public fcE_DATA_LOAD_RESULT AddTimeLeapUseValue( fcDataInfoOtherDataList data )
	{
		// Rejects a null or empty name before Enum.Parse, which would throw on it. Any other
		// unknown name still throws.
		if( data._param1 == null || data._param1 == string.Empty )
			return fcE_DATA_LOAD_RESULT.FAIL;

		int value = 0;
		StageType stageType = (StageType)Enum.Parse( typeof( StageType ), data._param1 );
		if( !int.TryParse( data._param2, out value ) )
		{ 
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		// The first row per stage type wins; a duplicate returns FAIL.
		if( _timeLeapUseValue.ContainsKey( stageType ) )
		{ 
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		_timeLeapUseValue.Add( stageType, value );
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// Returns false and a default pair when the index has no row.
	/// </summary>
	public bool GetPlayerBuffTimeKey( int index, out KeyValuePair<int, int> buff_value )
	{
		return _player_buff_time.TryGetValue( index, out buff_value );
	}

	/// <summary>
	/// Insert or overwrite, so SetData can receive the same stat row twice and keep the last value.
	/// The other three helpers follow the same rule.
	/// </summary>
	private void _SetMinStatValue( HERO_STAT_TYPE type, float value )
	{
		if( _dicMinStatValue.ContainsKey( type ) )
			_dicMinStatValue[ type ] = value;
		else
			_dicMinStatValue.Add( type, value );
	}

	private void _SetMaxStatValue( HERO_STAT_TYPE type, float value )
	{
		if( _dicMaxStatValue.ContainsKey( type ) )
			_dicMaxStatValue[ type ] = value;
		else
			_dicMaxStatValue.Add( type, value );
	}

	private void _SetMonsterMinStatValue( HERO_STAT_TYPE type, float value )
	{
		if( _dicMonsterMinStatValue.ContainsKey( type ) )
			_dicMonsterMinStatValue[ type ] = value;
		else
			_dicMonsterMinStatValue.Add( type, value );
	}

	private void _SetMonsterMaxStatValue( HERO_STAT_TYPE type, float value )
	{
		if( _dicMonsterMaxStatValue.ContainsKey( type ) )
			_dicMonsterMaxStatValue[ type ] = value;
		else
			_dicMonsterMaxStatValue.Add( type, value );
	}

	/// <summary>
	/// 대륙 별 최대 스테이지 정보 추가.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddContinentMaxStage( fcDataInfoOtherDataList data ) 
	{
		// All four parameters are parsed before the duplicate check, so a malformed duplicate
		// throws instead of returning FAIL.
		int continent = int.Parse( data._param1 );
		int difficulty = int.Parse( data._param2 );
		int region = int.Parse( data._param3 );
		int stage = int.Parse( data._param4 );

		// The first row per continent wins.
		if( _continent_max_stage.ContainsKey( continent ) )
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		StageData info = new StageData();

		info._continent = continent;
		info._difficulty = difficulty;
		info._region = region;
		info._stage = stage;

		_continent_max_stage.Add( continent , info );

		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// 대륙 별 최대 스테이지 정보 얻기.
	/// </summary>
	public StageData GetContinentMaxStage( int continent )
	{
		// Returns null for a continent with no row.
		StageData data = null;
		if( _continent_max_stage.TryGetValue( continent , out data ) )
		{
			return data;
		}

		return null;
	}

	/// <summary>
	/// Builds the continent list of one sequence from params 2–5. Empty or non-numeric parameters
	/// are skipped. For example, "1", "2", "3", "" gives [1, 2, 3] and raises _max_continent_number
	/// to at least 3.
	/// </summary>
	public fcE_DATA_LOAD_RESULT AddContinentSequenceNumber( fcDataInfoOtherDataList data )
	{
		int sequenceIndex = int.Parse( data._param1 );

		List<int> continent = new List<int>();

		int temp = 0;

		// The same temp variable is reused. It is only added when its TryParse succeeds, so a
		// failed parse never adds a stale value.
		if( int.TryParse(data._param2 , out temp) )
		{
			continent.Add( temp );
			_max_continent_number = Mathf.Max( _max_continent_number , temp );
		}
		if( int.TryParse(data._param3 , out temp) )
		{
			continent.Add( temp );
			_max_continent_number = Mathf.Max( _max_continent_number , temp );
		}
		if( int.TryParse(data._param4 , out temp) )
		{
			continent.Add( temp );
			_max_continent_number = Mathf.Max( _max_continent_number , temp );
		}
		if( int.TryParse(data._param5 , out temp) )
		{
			continent.Add( temp );
			_max_continent_number = Mathf.Max( _max_continent_number , temp );
		}

		// A repeated sequence index throws on Add.
		_continent_sequence_number.Add( sequenceIndex , continent  );

		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// Returns the stored list itself (null when the sequence is missing), so changes made by the
	/// caller are seen by later lookups.
	/// </summary>
	public List<int> GetContinentListFromSequence( int sequence )
	{
		List<int> data = null;

		if( _continent_sequence_number.TryGetValue( sequence , out data ) )
		{
			return data;
		}

		return null;
	}

	/// <summary>
	/// Linear search over every sequence's list. It returns the key of the first sequence
	/// containing the continent, or 0 if none does.
	/// </summary>
	public int GetSequenceFromContinent( int continent )
	{
		// Dictionary enumeration order is not specified, so if a continent appears in two
		// sequences, which key is returned is not fixed.
		foreach( var pair in _continent_sequence_number )
		{
			for( int i = 0; i < pair.Value.Count; ++i )
			{
				if( pair.Value[i] == continent )
				{
					return pair.Key;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Must run once after every row has loaded. It appends a Grade1 entry with value 1 to the
	/// skill-per-grade list, so calling it twice adds a second Grade1 entry. It also sorts the
	/// lists that later lookups read in order.
	/// </summary>
	public bool DoAfterLoad()
	{		
		// ================ Grade 1 스킬 레벨 제한 추가.
		_lstHeroSkillPerGrade.Add( new fcDataSkillPerGrade( HERO_GRADE_TYPE.Grade1, 1 ) );
		// Sorts steps by tutorial key so the pregame lookups meet them in ascending order.
		_pregame_data.Sort( ( x , y ) => x._tutorial_key.CompareTo( y._tutorial_key ) );

		// Sorts the goal pairs by count. GetRegionRewardCompleteCountFromPoint scans from the end
		// and needs the highest count last.
		_region_reward_goal_point_list.Sort( (x , y) => x.Key.CompareTo( y.Key ) );

		return true;
	}

	/// <summary>
	/// Always reports success; nothing is validated here.
	/// </summary>
	public bool CheckData()
	{
		return true;
	}

	/// <summary>
	/// Base version does nothing and returns false; a subclass can override it to report load
	/// errors.
	/// </summary>
	public virtual bool PrintError( string strError, bool print_name = true ) { return false; }
}
