/*
 * Holds every game table read from one binary data file as singleton state, and answers lookups
 * from the rest of the game. LoadData reads one sheet per fcE_DATAINFO_TYPE member and builds a
 * typed record for each row through _CreateDataInfo. Each record is stored under its key in
 * _data_list, then after-load passes run over all records and several derived lists are sorted.
 * Most Set/Add methods append a record to a derived index grouped by rarity, group key, continent,
 * week and so on, and the matching Get methods read those indexes, giving null, 0, false or an
 * empty list on a miss. Some indexes need others filled first: break-group reverse lookups read
 * reward groups, and all-region heroes are copied into region lists that already exist. Many
 * getters return the stored list objects themselves, so a caller that edits a result edits the
 * shared table.
 */
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine;

public class fcDataManager : fcSingleton<fcDataManager>
{
	public enum fcE_Define
	{
		MAX_HERO_STACK = 10,
	}

	public const	int										ADD_EVERYWHERE_REGION_KEY = 99;		// 모든 구간에 등장하는 보스 설정을 위한 key

	/// <summary>
	/// Version number read from the binary file; LoadData treats any nonzero value as "already
	/// loaded" and returns early, so it stays 0 until a load has read a version.
	/// </summary>
	public int												_data_version;

	protected int 											_heroDataCount;
	protected int 											_contentRewardPlaceListMax;

	/// <summary>
	/// One dictionary per fcE_DATAINFO_TYPE value, indexed by the enum's int value and keyed by
	/// record key.
	/// </summary>
	public Dictionary<int, fcDataInfoBase>[]				_data_list									= new Dictionary<int, fcDataInfoBase>[(int)fcE_DATAINFO_TYPE.Count];
	/// <summary>
	/// Values from the OtherData sheet; LoadData runs its DoAfterLoad between the two per-record
	/// passes, and level caps, outpost day keys, hero sound rules and cutscene heroes are read from
	/// it.
	/// </summary>
	public fcOtherData										_other_data									= new fcOtherData();
	/// <summary>
	/// Stat records grouped by _groupKey; a group holds one entry per grade, found by a linear
	/// search in GetStatData.
	/// </summary>
	public Dictionary<int, List<fcDataInfoStat>>			_dataStat									= new Dictionary<int, List<fcDataInfoStat>>();
	public Dictionary<int, fcDataInfoMonsterStat>			_monster_stat_list							= new Dictionary<int, fcDataInfoMonsterStat>();
	/// <summary>
	/// Hero level-up rows per rarity, in the order SetLevelUpData received them; searched linearly
	/// by level or by experience range.
	/// </summary>
	public Dictionary<HERO_RARITY_TYPE, List<fcDataInfoHeroLevelUp>>	_dataLevelUp							= new Dictionary<HERO_RARITY_TYPE, List<fcDataInfoHeroLevelUp>>();
	/// <summary>
	/// Highest _heroLevel seen per rarity, kept up to date by SetLevelUpData on every row.
	/// </summary>
	public Dictionary<HERO_RARITY_TYPE, int>				_dataLevelMax								= new Dictionary<HERO_RARITY_TYPE, int>();
	public Dictionary<HERO_RARITY_TYPE, List<fcDataInfoCardLevelUp>>	_dataCardLevelUp						= new Dictionary<HERO_RARITY_TYPE, List<fcDataInfoCardLevelUp>>();
	public Dictionary<HERO_RARITY_TYPE, int>				_dataCardLevelMax							= new Dictionary<HERO_RARITY_TYPE, int>();
	/// <summary>
	/// Reward rows grouped by _rewardGroupKey, in arrival order; the break-group indexes read these
	/// while they are being built.
	/// </summary>
	public Dictionary<int, List<fcDataInfoReward>>			_dataRewardGroup							= new Dictionary<int, List<fcDataInfoReward>>();
	public fcDataInfoStage									_dataTrainingStage;
	public List<fcDataInfoShopCategory>						_dataShopCategory							= new List<fcDataInfoShopCategory>();
	public Dictionary<Shop_Category, List<fcDataInfoShopBase>>			_dataShop									= new Dictionary<Shop_Category, List<fcDataInfoShopBase>>();
	/// <summary>
	/// Two-level index: continent group key, then region group key, then the stage list in arrival
	/// order.
	/// </summary>
	public Dictionary<int, Dictionary<int, List<fcDataInfoStage>>>		_dataWorldMapStage							= new Dictionary<int, Dictionary<int, List<fcDataInfoStage>>>();
	public List<fcDataInfoStage>							_dataArenaStage								= new List<fcDataInfoStage>();
	public List<fcDataInfoStage>							_dataOutpostStage							= new List<fcDataInfoStage>();
	public List<fcDataInfoStage>							_dataWorldBossStage							= new List<fcDataInfoStage>();
	public List<fcDataInfoCompany>							_dataCompany								= new List<fcDataInfoCompany>();		// 영주 정보 리스트
	public Dictionary<int, List<fcDataInfoCompanyProduct>>	_dataCompanyProduct							= new Dictionary<int, List<fcDataInfoCompanyProduct>>();
	public Dictionary<int, int>								_companyKeyByProductKey						= new Dictionary<int, int>();			// 상품 key에 해당하는 영주 key(key: 상품id, value: 영주key)
	public Dictionary<int, int>								_productKeyByPlayerLevel					= new Dictionary<int, int>();			// 상품 key에 해당하는 플레이어 달성 레벨(key: 상품key, value: 플레이어레벨)
	public Dictionary<HERO_RARITY_TYPE, List<fcDataInfoHeroUpgrade>>	_dataHeroUpgrade							= new Dictionary<HERO_RARITY_TYPE, List<fcDataInfoHeroUpgrade>>();
	public Dictionary<int, fcDataInfoHeroRarityRender>		_dataHeroRarityRender						= new Dictionary<int, fcDataInfoHeroRarityRender>();
	public Dictionary<int, List<fcDataInfoStageRegion>>		_dataStageRegion							= new Dictionary<int, List<fcDataInfoStageRegion>>();
	public Dictionary<fcE_HERO_CLASS, Dictionary<HERO_RARITY_TYPE, fcDataInfoLevelUpStatGroup>> _dataLevelUpStat						= new Dictionary<fcE_HERO_CLASS, Dictionary<HERO_RARITY_TYPE, fcDataInfoLevelUpStatGroup>>();
	public Dictionary<EQUIPMENT_TYPE, fcDataInfoEquipmentEnhanceGroupData>	_dataEquipmentEnhance					= new Dictionary<EQUIPMENT_TYPE, fcDataInfoEquipmentEnhanceGroupData>();
	public Dictionary<EQUIPMENT_TYPE, fcDataInfoEquipmentLevelupGroupData>	_dataEquipmentLevelUp					= new Dictionary<EQUIPMENT_TYPE, fcDataInfoEquipmentLevelupGroupData>();
	public Dictionary<EQUIPMENT_TYPE, fcDataInfoEquipmentAddStatGroupData> _dataEquipmentAddStat					= new Dictionary<EQUIPMENT_TYPE, fcDataInfoEquipmentAddStatGroupData>();
	public Dictionary<int, List<fcDataInfoEquipmentStat>>	_dataEquipmentStatGroup						= new Dictionary<int, List<fcDataInfoEquipmentStat>>();
	public Dictionary<int, List<fcDataInfoOutpost>>			_dataOutpostGroup							= new Dictionary<int, List<fcDataInfoOutpost>>();
	public List<fcDataInfoOutpostReward>					_lstOutpostRewardInfo						= new List<fcDataInfoOutpostReward>();
	public List<fcDataInfoAttackSpeedStep>					_dataAttackSpeedStep						= new List<fcDataInfoAttackSpeedStep>();
	/// <summary>
	/// Cache of level-adjusted abnormal records, keyed by a string made of the abnormal key, an
	/// underscore and the skill level; filled by GetAbnormalDataByLevel and emptied by
	/// ClearAbnormalLevelData.
	/// </summary>
	public Dictionary<string, fcDataInfoAbnormal>			_dataAbnormalDataByLevel					= new Dictionary<string, fcDataInfoAbnormal>();
	public Dictionary<fcE_ABNORMAL_TYPE, fcDataInfoSkillAbnormalText>	_dataSkillAbnormalText			= new Dictionary<fcE_ABNORMAL_TYPE, fcDataInfoSkillAbnormalText>();
	public Dictionary<HERO_STAT_TYPE, fcDataInfoSkillParamText>			_dataHeroStatParamText			= new Dictionary<HERO_STAT_TYPE, fcDataInfoSkillParamText>();
	/// <summary>
	/// Heroes per region group key; heroes with ADD_EVERYWHERE_REGION_KEY are not given a list of
	/// their own but appended to every list that exists when AddHeroDataByStageAllRegion runs.
	/// </summary>
	public Dictionary<int, List<fcDataInfoHero>>			_dataHeroByStageRegionKey					= new Dictionary<int, List<fcDataInfoHero>>();
	public List<fcDataInfoItem>								_dataExpItem								= new List<fcDataInfoItem>();			// 경험치 아이템 목록
	public List<fcDataInfoItem>								_dataCardExpItem							= new List<fcDataInfoItem>();			// 카드 경험치 아이템 리스트
	public Dictionary<int, List<fcDataInfoCostume>>			_dataCostumeByHeroKey						= new Dictionary<int, List<fcDataInfoCostume>>();
	/// <summary>
	/// Reverse lookup from costume key to the character key it was registered under; a later
	/// registration of the same costume overwrites the earlier one.
	/// </summary>
	public Dictionary<int, int>								_dataHeroCostumeByCostumeKey				= new Dictionary<int, int>();
	public Dictionary<int, List<fcDataInfoQuest>>			_dataQuest									= new Dictionary<int, List<fcDataInfoQuest>>();
	public Dictionary<int, List<fcDataInfoQuest>>			_dataAchievement							= new Dictionary<int, List<fcDataInfoQuest>>();
	public Dictionary<int, fcDataInfoRegionQuest>			_dataRegionQuest							= new Dictionary<int, fcDataInfoRegionQuest>();
	/// <summary>
	/// Player level-up rows keyed by accumulated experience; GetPlayerLevelUpDataByAccExp scans
	/// these keys to find a level.
	/// </summary>
	public Dictionary<int, fcDataInfoPlayerLevelUp>			_dataPlayerLevelUpByAccExp					= new Dictionary<int, fcDataInfoPlayerLevelUp>();
	public Dictionary<int, fcDataInfoPlayerCostumeLevelUp>	_dataPlayerCostumeLevelUpByAccExp			= new Dictionary<int, fcDataInfoPlayerCostumeLevelUp>();
	public Dictionary<int, int>								_dataStoryBookMaxPage						= new Dictionary<int, int>();
	/// <summary>
	/// Running total of _fixedHeroNum per rarity; each new record's total becomes that record's key
	/// in _dataFixedHeroByFixedHeroNum.
	/// </summary>
	public Dictionary<HERO_RARITY_TYPE, int>				_dataFixedHeroMaxNum						= new Dictionary<HERO_RARITY_TYPE, int>();
	public Dictionary<HERO_RARITY_TYPE, Dictionary<int, fcDataInfoFixedHero>> _dataFixedHeroByFixedHeroNum		= new Dictionary<HERO_RARITY_TYPE, Dictionary<int, fcDataInfoFixedHero>>();
	public Dictionary<fcE_HERO_CLASS, fcDataInfoPlayerTalentGroup> _dataPlayerTalent					= new Dictionary<fcE_HERO_CLASS, fcDataInfoPlayerTalentGroup>();
	public List<fcDataInfoStage>							_dataExistCutSceneStages					= new List<fcDataInfoStage>();
	public List<fcDataInfoStage>							_dataTestStages								= new List<fcDataInfoStage>();
	public List<fcDataInfoStage>							_dataAdventureStages						= new List<fcDataInfoStage>();
	public List<fcDataInfoStage>							_dataGuildBattleStages						= new List<fcDataInfoStage>();
	public Dictionary<int, fcDataInfoNpcMentGroup>		 	_dataNpcMent								= new Dictionary<int, fcDataInfoNpcMentGroup>();
	/// <summary>
	/// Reverse index from a reward item key to the equipment break groups whose reward groups can
	/// drop that item, built by SetEquipmentBreakGroupKey.
	/// </summary>
	public Dictionary<int, List<int>>						_dataEquipmentBreakGroupKeyByItemKey		= new Dictionary<int, List<int>>();
	/// <summary>
	/// Equipment keys per break group key, built by SetEquipmentKeyByBreakGroupKey.
	/// </summary>
	public Dictionary<int, List<int>>						_dataEquipmentKeyByBreakGroupKey			= new Dictionary<int, List<int>>();
	public Dictionary<int, List<fcDataInfoEquipmentBreak>>	_dataEquipmentBreakKeyByBreakGroupKey		= new Dictionary<int, List<fcDataInfoEquipmentBreak>>();
	public Dictionary<int, List<int>>						_dataJewelBreakGroupKeyByItemKey			= new Dictionary<int, List<int>>();
	public Dictionary<int, List<int>>						_dataJewelKeyByBreakGroupKey				= new Dictionary<int, List<int>>();
	public Dictionary<int, List<fcDataInfoJewelBreak>>		_dataJewelBreakByBreakGroupKey				= new Dictionary<int, List<fcDataInfoJewelBreak>>();
	public Dictionary<HERO_RARITY_TYPE, List<int>>			_dataHeroBreakItemKeyByHeroRairty			= new Dictionary<HERO_RARITY_TYPE, List<int>>();
	public Dictionary<int, List<fcDataInfoSkillLevelUp>>	_skill_levelup_list							= new Dictionary<int, List<fcDataInfoSkillLevelUp>>();		// 스킬 강화 리스트. Key = SkillGroupKey
	public List<fcDataInfoMainStory>   						_dataMainStory								= new List<fcDataInfoMainStory>();						// 본편 스토리 (튜토리얼용)
	public Dictionary<int, List<fcDataInfoHeroStory>>	  	_dataHeroStory 								= new Dictionary<int, List<fcDataInfoHeroStory>>();		// 영웅 스토리
	public Dictionary<int, List<fcDataInfoHeroStoryMent>> 	_dataHeroStoryMent							= new Dictionary<int, List<fcDataInfoHeroStoryMent>>();		// 영웅 스토리 멘트
	public Dictionary<ATTEND_TYPE, List<fcDataInfoAttendance>> 	_dataAttendance								= new Dictionary<ATTEND_TYPE, List<fcDataInfoAttendance>>();	// 출석부
	public List<fcDataInfoInGameTimeReward>						_dataIngameTimeReward						= new List<fcDataInfoInGameTimeReward>();
	public List<fcDataInfoCostumeJewel>							_dataCostumeJewel							= new List<fcDataInfoCostumeJewel>();		// 코스튬의 보석 슬롯의 정보
	public Dictionary<int, List<fcDataInfoCostumeJewelLevel>>	_dataCostumeJewelLevel						= new Dictionary<int, List<fcDataInfoCostumeJewelLevel>>();	// 코스튬의 보석 슬롯의 증가 관련 정보
	public Dictionary<int, List<fcDataInfoJewelEnhanceCondition>> _dataJewelEnchanceCondition 				= new Dictionary<int, List<fcDataInfoJewelEnhanceCondition>>();
	public Dictionary<int, List<fcDataInfoStarGate>>			_dataStarGate 								= new Dictionary<int, List<fcDataInfoStarGate>>();	// 보석의 소울 게이트 정보
	public Dictionary<int, Dictionary<int, string>>				_dataJewelIcon 								= new Dictionary<int, Dictionary<int, string>>();	// 보석 아이콘 관련 정보 키 값을 TYPE과 RARITY로 받는다.
	public Dictionary<int, List<fcDataInfoJewelEnhance>>		_dataJewelEnhance 							= new Dictionary<int, List<fcDataInfoJewelEnhance>>();	// 보석 강화 관련 정보

	public int 												_minimumHeroStoryLevel							= 10;
	public Dictionary<int, List<fcDataInfoCostumeShop>>		_dataCostumeShop								= new Dictionary<int, List<fcDataInfoCostumeShop>>();
	/// <summary>
	/// Region boss level bands per group key; read only through GetRegionBossRankingRewardGroupKey
	/// together with the ranking reward groups below.
	/// </summary>
	private Dictionary<int, List<fcDataInfoRegionBossGroup>>	_region_boss_group_list							= new Dictionary<int, List<fcDataInfoRegionBossGroup>>();
	private Dictionary<int, List<fcDataInfoRankingRewardGroup>>	_region_boss_ranking_reward_group_list							= new Dictionary<int, List<fcDataInfoRankingRewardGroup>>();

	public Dictionary<int, List<fcDataInfoStagePlanetInfo>>	_stage_planet_info_list							= new Dictionary<int, List<fcDataInfoStagePlanetInfo>>();	//  스테이지에서 대륙맵을 표현하기 위한 정보 리스트



	/// <summary>
	/// 초기화
	/// </summary>
	public fcDataManager()
	{
		// Every loop in this class walks all fcE_DATAINFO_TYPE slots, and a slot with no
		// dictionary would throw.
		for( int index = 0; index < (int)fcE_DATAINFO_TYPE.Count; ++index )
			_data_list[ index ] = new Dictionary<int, fcDataInfoBase>();	
	}

	public int heroDataCount
	{
		set{ _heroDataCount = value; }
		get{ return _heroDataCount; }
	}

	public int contentRewardPlaceListMax
	{
		set{ _contentRewardPlaceListMax = value; }
		get{ return _contentRewardPlaceListMax; }
	}

	public int minimumHeroStoryLevel
	{
		set { _minimumHeroStoryLevel = value; }
		get { return _minimumHeroStoryLevel; }
	}

	/// <summary>
	/// 외부에서 데이터를 요구할 때
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="iKey"></param>
	/// <param name="dataType"></param>
	/// <returns></returns>
	public T GetDataInfo<T>(int iKey, fcE_DATAINFO_TYPE dataType) where T : fcDataInfoBase
	{
		// Direct cast of the stored record: a missing key gives null, and a record of another type
		// makes the cast throw InvalidCastException rather than return null.
		return (T)_GetDataInfo( iKey, dataType );
	}

	public T GetDataInfoByName<T>(string name, fcE_DATAINFO_TYPE dataType) where T : fcDataInfoBase
	{
		// Linear scan of the whole type dictionary comparing _name exactly; the first match in the
		// dictionary's enumeration order wins, and a record that is not a T makes the cast throw.
		foreach(fcDataInfoBase data in fcSingleton<fcDataManager>.Instance._data_list[(int)dataType].Values)
		{
			if(data._name == name)
			{
				return (T)data;			
			}
		}
		
		return null;
	}

	public fcDataInfoWorldBossData GetWorldBossDataByStageKey(int stageKey) {
		Dictionary<int, fcDataInfoBase> data_list = _data_list[(int)fcE_DATAINFO_TYPE.WorldBossData];
        // The typed foreach casts each stored value to fcDataInfoWorldBossData, so the first
        // record whose _stageKey matches is returned in enumeration order, and null when none
        // does.
        foreach (fcDataInfoWorldBossData data in data_list.Values)
        {
			if (data._stageKey == stageKey)
			{
				return data;
			}
		}
		return null;
	}
	
	

	public Dictionary<int, fcDataInfoBase> GetDataInfoList(fcE_DATAINFO_TYPE dataType)
	{
		// Returns the live per-type dictionary, not a copy; adding or removing entries through it
		// changes what every other lookup sees.
		return _data_list[(int)dataType];
	}

	/// <summary>
	/// 개체의 자료를 얻는 일을 한다.
	/// </summary>
	/// <param name="iKey"></param>
	/// <param name="eDataInfoType"></param>
	/// <param name="bError"></param>
	/// <returns></returns>
	private fcDataInfoBase _GetDataInfo( int iKey, fcE_DATAINFO_TYPE eDataInfoType, bool bError = true )
	{
		fcDataInfoBase outDataInfo;
		// Plain TryGetValue on the dictionary for the type; a missing key gives null and nothing
		// is thrown.
		if( _data_list[(int)eDataInfoType].TryGetValue(iKey, out outDataInfo) == true )
			return outDataInfo;

		return null;
	}

	private void _Clear()
	{
		// Empties only the per-type record dictionaries; the derived lookup collections in the
		// fields above keep whatever they already hold.
		for( int index = 0; index < (int)fcE_DATAINFO_TYPE.Count; ++index )
			_data_list[ index ].Clear();
	}

	/// <summary>
	/// 바이너리 Data를 로딩한다.	ok
	/// </summary>
	/// <returns></returns>
	public bool LoadData( bool load_text = true)
	{
		// 이미 로드된 경우 패스
		if(_data_version != 0)
			return true;

		// Runs before anything is read, so a retry after a version-0 load starts from empty record
		// dictionaries and does not hit the duplicate-key check in _AddDataInfo.
		_Clear();
		
		// The loader owns the parsed sheets for the duration of this call; each sheet is then
		// turned into records by _LoadDataInfo.
		fcDataLoader dataLoader = new fcDataLoader();
		
		// A failed binary read stops the load with _data_version still 0, so a later call tries
		// again.
		if(dataLoader.LoadBinary(AssetName.GameData.GAME_DATA) == false)
			return false;
		
		// The version is recorded before any sheet is parsed, so from here on a repeat call takes
		// the early return even if a later step fails.
		_data_version = dataLoader.p_iDataVersion;
		// The version string is handed to the p_instance singleton only when that instance exists;
		// loading does not depend on it.
		if (fcTapjoy.p_instance != null)
		{
			fcTapjoy.p_instance.SetDataVersion(_data_version.ToString());
		}
		
		// 로드 데이터를 메모리에 올린다.
		for(int index = 0; index < (int)fcE_DATAINFO_TYPE.Count; ++index)
			if(_LoadDataInfo( dataLoader, (fcE_DATAINFO_TYPE)index ) == false )
				return false;	
		
		// 로드 이후 데이터를 조정하는 과정을 가진다.
		for(int index = 0; index < (int)fcE_DATAINFO_TYPE.Count; ++index )
			foreach(fcDataInfoBase dataInfo in _data_list[index].Values)
				if(dataInfo.DoAfterLoad() == false)
					return false;

		// Runs after every record's DoAfterLoad and before any DoSubAfterLoad, so the sub pass can
		// rely on both the records and the OtherData values having finished their first pass.
		if(_other_data.DoAfterLoad() == false)			// OtherData Sheet 전체 처리
			return false;
		
		// Second pass over every record of every type; it starts only when the whole first pass
		// succeeded, and any false return aborts the load.
		for(int index = 0; index < (int)fcE_DATAINFO_TYPE.Count; ++index)
			foreach(fcDataInfoBase dataInfo in _data_list[index].Values)
				if(dataInfo.DoSubAfterLoad() == false)
					return false;	

		// Sorting waits until both after-load passes are done, so every entry added to these
		// collections during those passes is in place first; each shop category list is ordered by
		// _sort_order.
		foreach(List<fcDataInfoShopBase> list in _dataShop.Values)
			list.Sort( (x, y) => { return x._sort_order.CompareTo(y._sort_order); } );
		
		// List.Sort is not stable, so companies with equal sortOrder may come out in any relative
		// order.
		_dataCompany.Sort( (x, y) => { return x.sortOrder.CompareTo(y.sortOrder); } );

		// Skill level-up groups are ordered by _skill_level ascending; lookups such as
		// GetSkillLevelUpDataBySkillLevel still match the level with Find, so they do not depend
		// on this order.
		foreach(List<fcDataInfoSkillLevelUp> list in _skill_levelup_list.Values)
		{
			list.Sort( (x, y) => { return x._skill_level.CompareTo(y._skill_level); } );
		}

		// Costume jewel slots ordered by _sortOrder; p_GrowthGuideinfo on the next line is ordered
		// by _index.
		_dataCostumeJewel.Sort( (x, y) => { return x._sortOrder.CompareTo(y._sortOrder); } );
		_other_data.p_GrowthGuideinfo.Sort( (x, y) => { return x._index.CompareTo(y._index); } );
		
		// Each costume jewel level group is ordered by _jewellevel ascending.
		foreach(List<fcDataInfoCostumeJewelLevel> list in _dataCostumeJewelLevel.Values)
		{
			list.Sort( (x, y) => { return x._jewellevel.CompareTo(y._jewellevel); } );
		}
		
		
		// Reached only when every sheet loaded, every after-load pass returned true and all sorts
		// ran.
		return true;
	}

	private fcDataInfoBase _CreateDataInfo( fcE_DATAINFO_TYPE eDataInfoType )
	{
		// Maps each data type to the concrete record class built for its rows; an unmapped type
		// returns null, which makes _LoadDataInfo fail the whole load at its first row that is not
		// skipped.
		switch( eDataInfoType )
		{
		case fcE_DATAINFO_TYPE.Skill:						return new fcDataInfoSkill();
		case fcE_DATAINFO_TYPE.Abnormal:					return new fcDataInfoAbnormal();
		case fcE_DATAINFO_TYPE.Hero:						return new fcDataInfoHero();
		case fcE_DATAINFO_TYPE.Monster:						return new fcDataInfoMonster();
		case fcE_DATAINFO_TYPE.Stage:						return new fcDataInfoStage();
		case fcE_DATAINFO_TYPE.OtherData:					return new fcDataInfoOtherData();
		case fcE_DATAINFO_TYPE.OtherDataList:				return new fcDataInfoOtherDataList();
		case fcE_DATAINFO_TYPE.Stat:						return new fcDataInfoStat();
		case fcE_DATAINFO_TYPE.MonsterStat:					return new fcDataInfoMonsterStat();
		case fcE_DATAINFO_TYPE.HeroLevelUp:					return new fcDataInfoHeroLevelUp();
		case fcE_DATAINFO_TYPE.CardLevelUp:					return new fcDataInfoCardLevelUp();
		case fcE_DATAINFO_TYPE.Item:						return new fcDataInfoItem();
		case fcE_DATAINFO_TYPE.Reward:						return new fcDataInfoReward();
		case fcE_DATAINFO_TYPE.Shop:						return new fcDataInfoShop();
		case fcE_DATAINFO_TYPE.ShopCategory:				return new fcDataInfoShopCategory();
		case fcE_DATAINFO_TYPE.Company:						return new fcDataInfoCompany();
		case fcE_DATAINFO_TYPE.CompanyProduct:				return new fcDataInfoCompanyProduct();
		case fcE_DATAINFO_TYPE.HeroUpgrade:					return new fcDataInfoHeroUpgrade();
		case fcE_DATAINFO_TYPE.HeroRarityRender:			return new fcDataInfoHeroRarityRender();
		case fcE_DATAINFO_TYPE.StageRegion:					return new fcDataInfoStageRegion();
		case fcE_DATAINFO_TYPE.RegionReward:				return new fcDataInfoRegionReward();
		case fcE_DATAINFO_TYPE.WorldBossData:				return new fcDataInfoWorldBossData();
		case fcE_DATAINFO_TYPE.WorldBossReward:				return new fcDataInfoWorldBossReward();
		case fcE_DATAINFO_TYPE.Equipment:					return new fcDataInfoEquipment();
		case fcE_DATAINFO_TYPE.EquipmentStat:				return new fcDataInfoEquipmentStat();
		case fcE_DATAINFO_TYPE.LevelUpStat:					return new fcDataInfoLevelUpStat();
		case fcE_DATAINFO_TYPE.AttackSpeedStep:				return new fcDataInfoAttackSpeedStep();
		case fcE_DATAINFO_TYPE.SkillLevelUp:				return new fcDataInfoSkillLevelUp();
		case fcE_DATAINFO_TYPE.SkillLevelUpCost:			return new fcDataInfoSkillLevelUpCost();
		case fcE_DATAINFO_TYPE.EquipmentEnhance:			return new fcDataInfoEquipmentEnhance();
		case fcE_DATAINFO_TYPE.EquipmentLevelUp:			return new fcDataInfoEquipmentLevelUp();
		case fcE_DATAINFO_TYPE.EquipmentAddStat:			return new fcDataInfoEquipmentAddStat();
		case fcE_DATAINFO_TYPE.OutpostData:					return new fcDataInfoOutpost();
		case fcE_DATAINFO_TYPE.OutpostReward:				return new fcDataInfoOutpostReward();
		case fcE_DATAINFO_TYPE.SkillAbnormalText:			return new fcDataInfoSkillAbnormalText();
		case fcE_DATAINFO_TYPE.SkillParamText:				return new fcDataInfoSkillParamText();
		case fcE_DATAINFO_TYPE.Costume:						return new fcDataInfoCostume();
		case fcE_DATAINFO_TYPE.HeroCostume:					return new fcDataInfoHeroCostume();
		case fcE_DATAINFO_TYPE.Quest:						return new fcDataInfoQuest();
		case fcE_DATAINFO_TYPE.RegionQuest:					return new fcDataInfoRegionQuest();
		case fcE_DATAINFO_TYPE.PlayerLevelUp:				return new fcDataInfoPlayerLevelUp();
		case fcE_DATAINFO_TYPE.FixedHero:					return new fcDataInfoFixedHero();
		case fcE_DATAINFO_TYPE.RegionBossData:				return new fcDataInfoRegionBossData();
		case fcE_DATAINFO_TYPE.RegionBossGroup:				return new fcDataInfoRegionBossGroup();
		case fcE_DATAINFO_TYPE.RankingRewardGroup:				return new fcDataInfoRankingRewardGroup();
		case fcE_DATAINFO_TYPE.NotoriousBossData:				return new fcDataInfoNotoriousBossData();
		case fcE_DATAINFO_TYPE.NotoriousBossReward:				return new fcDataInfoNotoriousBossReward();
		case fcE_DATAINFO_TYPE.PlayerTalent:					return new fcDataInfoPlayerTalent();
		case fcE_DATAINFO_TYPE.NpcMent:							return new fcDataInfoNpcMent();
		case fcE_DATAINFO_TYPE.EquipmentBreak:					return new fcDataInfoEquipmentBreak();
		case fcE_DATAINFO_TYPE.HeroBreak:						return new fcDatainfoHeroBreak();
		case fcE_DATAINFO_TYPE.CashShop:						return new fcDataInfoCashShop();
		case fcE_DATAINFO_TYPE.PlayerBuff:						return new fcDataInfoPlayerBuff();
		case fcE_DATAINFO_TYPE.MinimapEvent:					return new fcDataInfoMinimapEvent();
		case fcE_DATAINFO_TYPE.GuildLevelUp:					return new fcDataInfoGuild();
		case fcE_DATAINFO_TYPE.GuildBattleReward:				return new fcDataInfoGuildBattleReward();
		case fcE_DATAINFO_TYPE.MainStory:						return new fcDataInfoMainStory();
		case fcE_DATAINFO_TYPE.HeroStory:						return new fcDataInfoHeroStory();
		case fcE_DATAINFO_TYPE.HeroStoryMent:					return new fcDataInfoHeroStoryMent();
		case fcE_DATAINFO_TYPE.Attendance:						return new fcDataInfoAttendance();
		case fcE_DATAINFO_TYPE.InGameTimeReward:				return new fcDataInfoInGameTimeReward();
		case fcE_DATAINFO_TYPE.Tutorial:						return new fcDataInfoTutorial();
		case fcE_DATAINFO_TYPE.PlayerCostumeLevelUp:			return new fcDataInfoPlayerCostumeLevelUp();
		case fcE_DATAINFO_TYPE.CostumeJewel:					return new fcDataInfoCostumeJewel();
		case fcE_DATAINFO_TYPE.CostumeJewelLevel:				return new fcDataInfoCostumeJewelLevel();
		case fcE_DATAINFO_TYPE.Jewel:							return new fcDataInfoJewel();
		case fcE_DATAINFO_TYPE.JewelSkillStat:					return new fcDataInfoJewelSkillStat();
		case fcE_DATAINFO_TYPE.JewelEnhance:					return new fcDataInfoJewelEnhance();
		case fcE_DATAINFO_TYPE.JewelEnhanceCondition:			return new fcDataInfoJewelEnhanceCondition();
		case fcE_DATAINFO_TYPE.JewelBreak:						return new fcDataInfoJewelBreak();
		case fcE_DATAINFO_TYPE.StarGate:						return new fcDataInfoStarGate();
		case fcE_DATAINFO_TYPE.ContentsEvent:					return new fcDataInfoContentsEvent();
		case fcE_DATAINFO_TYPE.SpamInvite:						return new fcDataInfoSpamInvite();
		case fcE_DATAINFO_TYPE.WorldBossStepReward:				return new fcDataInfoWorldBossStepReward();
		case fcE_DATAINFO_TYPE.MonsterCostume:					return new fcDataInfoMonsterCostume();
		case fcE_DATAINFO_TYPE.EventDungeon:					return new fcDataInfoEventDungeon();
		case fcE_DATAINFO_TYPE.CostumeShop:						return new fcDataInfoCostumeShop();
		case fcE_DATAINFO_TYPE.StagePlanetInfo:			return new fcDataInfoStagePlanetInfo();
		default:
			return null;
		}
	}
	
	private bool _LoadDataInfo( fcDataLoader dataLoader, fcE_DATAINFO_TYPE eDataInfoType )
	{
		// The sheet is found by the enum member's name, so every fcE_DATAINFO_TYPE member below
		// Count needs a sheet of exactly that name, or the whole load fails.
		fcDataSheet dataSheet = dataLoader.FindSheet( eDataInfoType.ToString() );
		if(dataSheet == null)
			return false;
		
		// Rows with a positive service group are held back here, keyed by that group, until the
		// whole sheet has been read; at most one service row and one QA row are allowed per group.
		Dictionary<int, fcDataInfoBase> _service_info = new Dictionary<int,fcDataInfoBase>();
		Dictionary<int, fcDataInfoBase> _qa_info = new Dictionary<int,fcDataInfoBase>();
		
		// Begin resets the sheet's row cursor and Next advances it, returning false after the last
		// row.
		dataSheet.Begin();
		while(dataSheet.Next() == true)
		{
			// A base-class probe reads the current row only to get its common fields (_key,
			// _service_group, _currentServiceType) and the load result before a typed record is
			// built.
			fcDataInfoBase dataInfo = new fcDataInfoBase();
			fcE_DATA_LOAD_RESULT result = dataInfo.Load( dataSheet );
			// SKIP rows are dropped without creating a record; FAIL stops the whole sheet and so
			// the whole load.
			if(result == fcE_DATA_LOAD_RESULT.SKIP)
			{
				continue;
			}
			else if(result == fcE_DATA_LOAD_RESULT.FAIL)
			{
				return false;
			}
			
			// A new typed instance per row; when the type has no mapping the load fails here, even
			// for a sheet of valid rows.
			fcDataInfoBase create_dataInfo = _CreateDataInfo(eDataInfoType);
			if(create_dataInfo == null)
				return false;
			
			// service_group에 잡혀있는 경우 QA와 SERVER를 나눠서 처리한다.
			if(dataInfo._service_group > 0)
			{
				// Deferred records get only their key and service group now; the full Load runs
				// later in _AddDataInfo after p_iDataKey has been set.
				create_dataInfo._key = dataInfo._key;
				create_dataInfo._service_group = dataInfo._service_group;
				// ST_ALL rows are the service version of a group and every other service type is
				// treated as QA; a second row of the same kind in one group fails the sheet.
				if(dataInfo._currentServiceType == fcE_SERVICE_TYPE.ST_ALL)
				{
					if(_service_info.ContainsKey(dataInfo._service_group) == true)
						return false;
					_service_info.Add(dataInfo._service_group, create_dataInfo);
				}
				else
				{
					if(_qa_info.ContainsKey(dataInfo._service_group) == true)
						return false;
					_qa_info.Add(dataInfo._service_group, create_dataInfo);
				}
			}
			else
			{
				// Rows with no service group are loaded straight from the current row.
				if(_AddDataInfo(create_dataInfo, dataSheet, eDataInfoType) == false)
					return false;
			}
		}
		
		// Pairs each QA row with the service row of the same group; a QA row whose group has no
		// ST_ALL row fails the load.
		if(_qa_info.Count > 0)
		{
			foreach(fcDataInfoBase data_info in _qa_info.Values)
			{
				fcDataInfoBase service_info = null;
				if( _service_info.TryGetValue(data_info._service_group, out service_info) == false )
				{
					return false;
				}
				else
				{
					// For service group 3 with an ST_ALL row keyed 1001 and a QA row keyed 2001,
					// p_iDataKey is set to 2001 and the record then takes key 1001, so the QA
					// row's data is loaded and stored under the service key 1001.
					dataSheet.p_iDataKey = data_info._key;
					data_info._key = service_info._key;
					
					if(_AddDataInfo(data_info, dataSheet, eDataInfoType) == false)
						return false;
					
					// The service row of a paired group is removed, so only one record per group
					// reaches the dictionary.
					_service_info.Remove(data_info._service_group);
				}
			}
		}
		
		// Service rows with no QA partner are loaded under their own key, with p_iDataKey set to
		// that key first.
		if(_service_info.Count > 0)
		{
			foreach(fcDataInfoBase data_info in _service_info.Values)
			{
				dataSheet.p_iDataKey = data_info._key;
				if(_AddDataInfo(data_info, dataSheet, eDataInfoType) == false)
					return false;
			}
		}
		
		return true;
	}
	
	private bool _AddDataInfo(fcDataInfoBase dataInfo, fcDataSheet dataSheet, fcE_DATAINFO_TYPE eDataInfoType)
	{
		// Fills the record from the sheet; SKIP is not rejected here, only FAIL.
		fcE_DATA_LOAD_RESULT result = dataInfo.Load(dataSheet);
		if(result == fcE_DATA_LOAD_RESULT.FAIL)
			return false;
		
		// Loads the record's translated fields from the sheet; the false argument is passed
		// through to Load_Trans.
		if(dataInfo.Load_Trans(dataSheet, false) == false)
			return false;
		
		// A second record with the same key in one type fails the whole load instead of replacing
		// the first.
		if(_GetDataInfo(dataInfo._key, eDataInfoType, false) != null)
			return false;		// 키 값이 중복된다.
		
		_data_list[(int)eDataInfoType].Add(dataInfo._key, dataInfo );
		
		return true;
	}

	public bool LoadGameDataText()
	{
		// Reloads translated text for every stored record with no sheet and the true flag; the
		// first record returning false stops the pass and later records keep their old text.
		for(int index = 0; index < (int)fcE_DATAINFO_TYPE.Count; ++index)
			foreach(fcDataInfoBase dataInfo in _data_list[index].Values)
				if(dataInfo.Load_Trans(null, true) == false)
					return false;

		return true;
	}	
	
	/// <summary>
	/// 로드된 데이터의 무결성을 체크한다.
	/// </summary>
	/// <returns></returns>
	private bool _CheckData()
	{
		// Runs CheckData on every record and then on _other_data; the first false result ends the
		// check.
		for(int index = 0; index < (int)fcE_DATAINFO_TYPE.Count; ++index)
			foreach(fcDataInfoBase dataInfo in _data_list[index].Values)
				if(dataInfo.CheckData() == false)
					return false;
		
		if(_other_data.CheckData() == false )
			return false;
		
		return true;
	}
	
	/// <summary>
	/// 스탯 테이블을 구축한다.
	/// </summary>
	/// <param name="stat"></param>
	public void SetStatData(fcDataInfoStat stat)
	{
		// Groups stat rows by _groupKey, creating the list on first use; rows are not checked for
		// a repeated grade.
		List<fcDataInfoStat> statList = null;
		if( _dataStat.TryGetValue(stat._groupKey, out statList) == false )
		{
			statList = new List<fcDataInfoStat>();
			_dataStat.Add(stat._groupKey, statList);
		}
		
		statList.Add(stat);
	}
	
	/// <summary>
	/// stat 테이블에서 groupkey에 해당하는 특정 grade에 대한 정보를 얻어온다.
	/// </summary>
	/// <param name="groupKey"></param>
	/// <param name="grade"></param>
	/// <returns></returns>
	public fcDataInfoStat GetStatData(int groupKey, int grade)
	{
		List<fcDataInfoStat> statList = null;
		if( _dataStat.TryGetValue(groupKey, out statList) == false )
			return null;
		
		// With duplicate grades in one group, Find returns the first one added.
		return statList.Find(item => item._grade == grade );
	}

	/// <summary>
	/// 몬스터 스탯 데이터 셋업
	/// </summary>
	/// <param name="stat"></param>
	public void SetMonsterStatData(fcDataInfoMonsterStat stat)
	{
		// Dictionary.Add throws ArgumentException on a second row with the same _group_key, so
		// each monster stat group key must be unique.
		_monster_stat_list.Add(stat._group_key, stat);
	}

	/// <summary>
	/// groupKey에 해당하는 몬스터의 스탯을 반환한다.
	/// </summary>
	/// <param name="groupKey"></param>
	/// <returns></returns>
	public fcDataInfoMonsterStat GetMonsterStatData(int groupKey)
	{
		fcDataInfoMonsterStat monsterStat = null;
		if(_monster_stat_list.TryGetValue(groupKey, out monsterStat) == true)
			return monsterStat;

		return null;
	}

	/// <summary>
	/// 레벨업 table 구축
	/// </summary>
	/// <param name="levelUp"></param>
	public void SetLevelUpData(fcDataInfoHeroLevelUp levelUp)
	{
		List<fcDataInfoHeroLevelUp> levelUpList = null;
		// The list for a rarity is created on its first row; rows are kept in arrival order.
		if( _dataLevelUp.TryGetValue(levelUp._heroRarity, out levelUpList ) == false )
		{
			levelUpList = new List<fcDataInfoHeroLevelUp>();
			_dataLevelUp.Add( levelUp._heroRarity, levelUpList );
		}

		// Keeps the largest level seen so far: rows at levels 1, 5 and 3 leave _dataLevelMax at 5
		// for that rarity.
		int currLevelMax = 0;
		if(_dataLevelMax.TryGetValue(levelUp._heroRarity, out currLevelMax) == false)
			_dataLevelMax.Add(levelUp._heroRarity, levelUp._heroLevel );
		else
		{
			// Remove followed by Add replaces the stored maximum with Mathf.Max of the old and new
			// level.
			_dataLevelMax.Remove(levelUp._heroRarity);
            _dataLevelMax.Add(levelUp._heroRarity, Mathf.Max(currLevelMax, levelUp._heroLevel));
		}

		levelUpList.Add( levelUp );
	}
	
	/// <summary>
	/// 레벨업 table
	/// </summary>
	/// <param name="heroRarity"></param>
	/// <param name="level"></param>
	/// <returns></returns>
	public fcDataInfoHeroLevelUp GetLevelUpData(HERO_RARITY_TYPE heroRarity, int level)
	{
		List<fcDataInfoHeroLevelUp> levelUpList = null;
		if( _dataLevelUp.TryGetValue( heroRarity, out levelUpList ) == false )
			return null;
		
		// Exact level match; null when the rarity has no rows or no row has that level.
		return levelUpList.Find(item =>item._heroLevel == level ); 
	}
	
	// 경험치에 해당하는 레벨업 정보를 얻어온다.
	public fcDataInfoHeroLevelUp GetLevelUpDataExp( HERO_RARITY_TYPE heroRarity, int exp )
	{
		List<fcDataInfoHeroLevelUp> levelUpList = null;
		if( _dataLevelUp.TryGetValue( heroRarity, out levelUpList ) == false )
			return null;
		
		// Each row covers the half-open range from _accExp minus _exp up to _accExp: a row with
		// _accExp 300 and _exp 100 matches 200 to 299, and exp 300 falls to the row starting
		// there; past the last row the result is null.
		return levelUpList.Find(item => exp < item._accExp && exp >= (item._accExp - item._exp) ); 
	}

	/// <summary>
	/// 레벨 최대치 반환
	/// </summary>
	/// <param name="heroRarity"></param>
	/// <returns></returns>
	public int GetLevelMax( HERO_RARITY_TYPE heroRarity )
	{
		// Returns the single _heroMaxLevel from _other_data whatever the rarity; the per-rarity
		// _dataLevelMax is not read here.
		return _other_data._heroMaxLevel;
	}
	
	/// <summary>
	/// 카드 레벨업
	/// </summary>
	/// <param name="levelUp"></param>
	public void SetCardLevelUpData(fcDataInfoCardLevelUp levelUp)
	{
		// Same scheme as SetLevelUpData for card levels: rows grouped per rarity and the highest
		// _cardLevel kept in _dataCardLevelMax.
		List<fcDataInfoCardLevelUp> levelUpList = null;
		if( _dataCardLevelUp.TryGetValue(levelUp._heroRarity, out levelUpList) == false )
		{
			levelUpList = new List<fcDataInfoCardLevelUp>();
			_dataCardLevelUp.Add(levelUp._heroRarity, levelUpList);
		}
		
		int currLevelMax = 0;
		if(_dataCardLevelMax.TryGetValue(levelUp._heroRarity, out currLevelMax) == false)
			_dataCardLevelMax.Add(levelUp._heroRarity, levelUp._cardLevel);
		else
		{
			_dataCardLevelMax.Remove(levelUp._heroRarity);
            _dataCardLevelMax.Add(levelUp._heroRarity, Mathf.Max(currLevelMax, levelUp._cardLevel));
		}
		
		levelUpList.Add(levelUp);
	}
	
	/// <summary>
	/// 카드 레벨업
	/// </summary>
	/// <param name="heroRarity"></param>
	/// <param name="level"></param>
	/// <returns></returns>
	public fcDataInfoCardLevelUp GetCardLevelUpData(HERO_RARITY_TYPE heroRarity, int level)
	{
		List<fcDataInfoCardLevelUp> levelUpList = null;
		if( _dataCardLevelUp.TryGetValue(heroRarity, out levelUpList) == false )
			return null;
		
		return levelUpList.Find(item => item._cardLevel == level);
	}

	/// <summary>
	/// 경험치 레벨
	/// </summary>
	/// <param name="heroRarity"></param>
	/// <param name="exp"></param>
	/// <returns></returns>
	public fcDataInfoCardLevelUp GetCardLevelUpDataExp(HERO_RARITY_TYPE heroRarity, int exp)
	{
		List<fcDataInfoCardLevelUp> levelUpList = null;
		if( _dataCardLevelUp.TryGetValue(heroRarity, out levelUpList) == false )
			return null;
		
		// Same half-open range as GetLevelUpDataExp: a row matches when exp is at least _accExp
		// minus _exp and below _accExp.
		return levelUpList.Find(item => exp < item._accExp && exp >= (item._accExp - item._exp) ); 
	}

	/// <summary>
	/// 최대치 반환
	/// </summary>
	/// <param name="heroRarity"></param>
	/// <returns></returns>
	public int GetCardLevelMax( HERO_RARITY_TYPE heroRarity )
	{
		// Returns _heroMaxCardLevel from _other_data whatever the rarity; _dataCardLevelMax is not
		// read.
		return _other_data._heroMaxCardLevel;
	}
	
	/// <summary>
	/// 어떠한 물건을 획득했을 때 리워드에 대한 정의
	/// </summary>
	/// <param name="reward"></param>
	public void SetRewardGroupData(fcDataInfoReward reward)
	{
		List<fcDataInfoReward> rewardList = null;

		// Appends to the reward group's list, creating it on first use; repeated rows are kept as
		// separate entries.
		if( _dataRewardGroup.TryGetValue(reward._rewardGroupKey, out rewardList ) == false )
		{
			rewardList = new List<fcDataInfoReward>();
			rewardList.Add(reward);
			_dataRewardGroup.Add(reward._rewardGroupKey, rewardList);
		}
		else
		{
			rewardList.Add(reward);
		}
	}
	
	/// <summary>
	/// groupkey에 해당하는 리워드 목록을 반환한다.
	/// </summary>
	/// <param name="groupKey"></param>
	/// <returns></returns>
	public List<fcDataInfoReward> GetRewardGroupData(int groupKey)
	{
		List<fcDataInfoReward> rewardList = null;
		if( _dataRewardGroup.TryGetValue(groupKey, out rewardList) == false )
		{
			return null;
		}
		return rewardList;
	}

	/// <summary>
	/// Same lookup as the overload above in the Try style: target is null and the result false when
	/// the group is missing.
	/// </summary>
	public bool GetRewardGroupData( int groupKey, out List<fcDataInfoReward> target )
	{
		List<fcDataInfoReward> targetList = null;
		if( _dataRewardGroup.TryGetValue( groupKey, out targetList ) ) 
			target = targetList;
		else
			target = null;
		
		return target != null;
	}

	public void SetShopData(Shop_Category shop_category, fcDataInfoShopBase shop)
	{
		List<fcDataInfoShopBase> shopList = null;

		// Shop entries are grouped by the category argument, not by a field of the entry; LoadData
		// later sorts each group by _sort_order.
		if( _dataShop.TryGetValue(shop_category, out shopList) == false )
		{
			shopList = new List<fcDataInfoShopBase>();
			_dataShop.Add(shop_category, shopList);
		}

		shopList.Add(shop);
	}

	/// <summary>
	/// 샵 리스트 반환
	/// </summary>
	/// <param name="category"></param>
	/// <returns></returns>
	public List<fcDataInfoShopBase> GetShopData(Shop_Category category)
	{
		List<fcDataInfoShopBase> shopList = null;
		if( _dataShop.TryGetValue(category, out shopList) == false )
			return new List<fcDataInfoShopBase>();

		return shopList;
	}

	public List<fcDataInfoShopBase> GetShopDataByProfuctCategory(Shop_Category category, Shop_Category productCategory)
	{
		List<fcDataInfoShopBase> shopList = GetShopData(category);
		// FindAll builds a new list, so filtering by product category never changes the stored
		// shop list.
		return shopList.FindAll(x => x.GetProduct_Category() == productCategory);
	}

	/// <summary>
	/// List<fcDataInfoShopCategory> 추가
	/// </summary>
	/// <param name="category"></param>
	public void SetShopCategoryData(fcDataInfoShopCategory category)
	{
		// Categories are kept in arrival order; GetShopCategoryData returns the first whose
		// shopCateroy matches.
		_dataShopCategory.Add(category);
	}
	
	/// <summary>
	/// 상점 카테고리 정보 반환
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public fcDataInfoShopCategory GetShopCategoryData(Shop_Category type)
	{
		return _dataShopCategory.Find(x=> x.shopCateroy == type);
	}

	/// <summary>
	/// 세계지도 스테이지 목록을 구축한다.
	/// </summary>
	/// <param name="stage"></param>
	public void SetWorldMapStageData(fcDataInfoStage stage)
	{
		Dictionary<int,List<fcDataInfoStage>> regionMapList = null;
		// Both levels are created on demand, so a stage always lands in the list for its continent
		// and region group.
		if( _dataWorldMapStage.TryGetValue(stage._continentGroupKey, out regionMapList ) == false )
		{
			regionMapList = new Dictionary<int, List<fcDataInfoStage>>();
			_dataWorldMapStage.Add(stage._continentGroupKey, regionMapList);
		}

		List<fcDataInfoStage> stageList = null;
		if( regionMapList.TryGetValue(stage._regionGroupKey, out stageList) == false )
		{
			stageList = new List<fcDataInfoStage>();
			regionMapList.Add(stage._regionGroupKey, stageList);
		}
		
		stageList.Add(stage);
	}
	
	/// <summary>
	/// WorldMap- 스테이지 정보를 얻어온다.
	/// </summary>
	/// <param name="continent"></param>
	/// <param name="regionGroupKey"></param>
	/// <returns></returns>
	public List<fcDataInfoStage> GetWorldMapStageData(int continent, int regionGroupKey)
	{
		Dictionary<int,List<fcDataInfoStage>> regionMapList = null;
		// Null when either the continent or the region group is unknown.
		if( _dataWorldMapStage.TryGetValue(continent, out regionMapList ) == false )
			return null;
		
		List<fcDataInfoStage> stageList = null;
		if( regionMapList.TryGetValue(regionGroupKey, out stageList) == false )
			return null;
		
		return stageList;
	}

	public void SetCompanyProductData(fcDataInfoCompanyProduct data, int regionKey)
	{
		List<fcDataInfoCompanyProduct> productList = null;
		
		// Products are grouped under the regionKey argument passed by the caller.
		if(_dataCompanyProduct.TryGetValue(regionKey, out productList) == false)
		{
			productList = new List<fcDataInfoCompanyProduct>();
			_dataCompanyProduct.Add(regionKey, productList);
		}
		
		productList.Add(data);
	}

	public List<fcDataInfoCompanyProduct> GetCompanyProductData(int regionKey)
	{
		List<fcDataInfoCompanyProduct> dataInfoList = null;
		// TryGetValue leaves the list null on a miss, so callers get null rather than an empty
		// list.
		_dataCompanyProduct.TryGetValue(regionKey, out dataInfoList);
		return dataInfoList;
	}

	public void SetHeroUpgradeData(fcDataInfoHeroUpgrade data)
	{
		List<fcDataInfoHeroUpgrade> upgradeList = null;
		// Upgrade rows are grouped by rarity; GetHeroUpgradeData then finds the row for a grade
		// within that group.
		if( _dataHeroUpgrade.TryGetValue(data._heroRarity, out upgradeList) == false )
		{
			upgradeList = new List<fcDataInfoHeroUpgrade>();
			_dataHeroUpgrade.Add(data._heroRarity, upgradeList);
		}
		
		upgradeList.Add(data);
	}
	
	public fcDataInfoHeroUpgrade GetHeroUpgradeData(HERO_RARITY_TYPE rarity, HERO_GRADE_TYPE grade)
	{
		List<fcDataInfoHeroUpgrade> upgradeList = null;
		if( _dataHeroUpgrade.TryGetValue(rarity, out upgradeList) == false )
			return null;
		
		// First row in the rarity group with a matching _heroGrade; null when there is none.
		return upgradeList.Find(item=> item._heroGrade == grade);
	}

	public void SetHeroRarityRenderData(fcDataInfoHeroRarityRender data)
	{
		// The first render row per rarity wins; later rows for the same rarity are ignored without
		// error.
		if(_dataHeroRarityRender.ContainsKey((int)data.heroRarity) == true)
			return;
		
		_dataHeroRarityRender.Add((int)data.heroRarity, data);
	}
	
	public fcDataInfoHeroRarityRender GetHeroRarityRenderData(HERO_RARITY_TYPE rarity)
	{
		fcDataInfoHeroRarityRender renderData = null;
		if( _dataHeroRarityRender.TryGetValue((int)rarity, out renderData) == false )
			return null;
		
		return renderData;
	}

	public void AddStageRegionData(fcDataInfoStageRegion data)
	{
		// Regions are grouped by _continent; GetStageRegionData then finds the region key inside
		// that continent.
		List<fcDataInfoStageRegion> regionList = null;
		if( _dataStageRegion.TryGetValue(data._continent, out regionList) == false )
		{
			regionList = new List<fcDataInfoStageRegion>();
			_dataStageRegion.Add(data._continent, regionList);
		}
		
		regionList.Add(data);
	}
	
	public fcDataInfoStageRegion GetStageRegionData(int continent, int regionKey)
	{
		List<fcDataInfoStageRegion> regionList = null;
		if( _dataStageRegion.TryGetValue(continent, out regionList) == false )
			return null;
		
		// Null when the continent has no regions or none has this _regionKey.
		return regionList.Find(item => item._regionKey == regionKey);
	}
	
	public void SetLevelUpStatData(fcDataInfoLevelUpStat data)
	{
		Dictionary<HERO_RARITY_TYPE, fcDataInfoLevelUpStatGroup> rarity = null;
		fcDataInfoLevelUpStatGroup groupData = null;
		// Builds the class-then-rarity map on demand; the group object finally receives the row in
		// either branch.
		if( _dataLevelUpStat.TryGetValue(data._class, out rarity) == false )
		{
			groupData = new fcDataInfoLevelUpStatGroup();
			
			rarity = new Dictionary<HERO_RARITY_TYPE, fcDataInfoLevelUpStatGroup>();
			rarity.Add(data._rarity, groupData);			
			_dataLevelUpStat.Add(data._class, rarity);
		}
		else if( rarity.TryGetValue(data._rarity, out groupData) == false )
		{
			groupData = new fcDataInfoLevelUpStatGroup();
			rarity.Add(data._rarity, groupData);			
		}
		
		groupData.SetLevelUpStatData(data);
	}
	
	public fcDataInfoLevelUpStat GetLevelUpStatData(fcE_HERO_CLASS heroClass, HERO_RARITY_TYPE heroRarity, HERO_ATTACK_TYPE heroAttackType, int heroLevel)
	{
		Dictionary<HERO_RARITY_TYPE, fcDataInfoLevelUpStatGroup> rarity = null;
		fcDataInfoLevelUpStatGroup groupData = null;
		// Both the class and the rarity level must exist; the attack type and level are resolved
		// by the group object.
		if( _dataLevelUpStat.TryGetValue(heroClass, out rarity) == true )
		{
			if( rarity.TryGetValue(heroRarity, out groupData) == true )
				return groupData.GetLevelUpStatData(heroAttackType, heroLevel);
		}
		return null;
	}
	
	/// <summary>
	/// 모든 리스트를 순회하며 AnimationTimeMax와 가장 가까운 오름치를 도출해 낸다.
	/// </summary>
	/// <param name="animationTimeTotal"></param>
	/// <returns></returns>
	public fcDataInfoAttackSpeedStep GetAttackSpeedStep( float animationTimeTotal )
	{
		// On first use the list is filled from the AttackSpeedStep records in the dictionary's
		// enumeration order; with no such records the refill is tried again on every call.
		if( _dataAttackSpeedStep.Count == 0 )
		{
			foreach( fcDataInfoAttackSpeedStep data in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.AttackSpeedStep].Values )
			{
				_dataAttackSpeedStep.Add( data );
			}
		}
		
		// Returns the first step whose _animationTimeMax is at least the given time: with steps at
		// 0.5, 1.0 and 2.0 in list order, 0.8 gives the 1.0 step.
		foreach( fcDataInfoAttackSpeedStep Data in _dataAttackSpeedStep )
		{
			if( animationTimeTotal <= Data._animationTimeMax )
			{
				return Data;
			}
		}
		
		// A time above every step gives the last step in the list, for example 3.0 gives the 2.0
		// step; null only when no steps were loaded.
		if(_dataAttackSpeedStep.Count > 0)
			return _dataAttackSpeedStep[_dataAttackSpeedStep.Count - 1];
		else
			return null;
	}
	
	/// <summary>
	/// 스킬 레벨에 따른 어브노멀 데이터를 얻어온다.
	/// </summary>
	/// <param name="abnormalKey"></param>
	/// <param name="character"></param>
	/// <returns></returns>
	public fcDataInfoAbnormal GetAbnormalDataByLevel(int abnormalKey, fcCharacter character)
	{
  		// The skill level used for scaling; 1 is used when there is no character or the character
  		// has no entry for the skill.
  		int level = 0;
 		// Both the base abnormal record and its skill must exist, otherwise null is returned and
 		// nothing is cached.
 		fcDataInfoAbnormal abnormal = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>(abnormalKey, fcE_DATAINFO_TYPE.Abnormal);
 		if (abnormal == null)
 		{
 			return null;
 		}
 		
 		fcDataInfoSkill skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(abnormal._skill_key, fcE_DATAINFO_TYPE.Skill);
 		if (skill == null)
 		{
 			return null;
 		}
 			
		HeroSkillInfo hero_skill_info = null;
		// Reads the character's level for this skill from its skillInfo, keyed by the skill
		// record's key.
		if( character != null && character.skillInfo.TryGetValue( skill._key, out hero_skill_info ))
 		{
 			level = hero_skill_info.skill_level;
 		}
 		else
 		{
 			level = 1;
 		}
 		
 		// Cache key example: abnormal 501 at skill level 3 gives "501_3"; the entry is shared by
 		// every character with that skill at that level.
 		string levelKey = abnormalKey.ToString() + "_" + level;
 		fcDataInfoAbnormal data = null;
		// A cached entry is returned as is, so later changes to the level-up tables are not seen
		// until ClearAbnormalLevelData runs.
		if (_dataAbnormalDataByLevel.TryGetValue( levelKey, out data) == true)
		{
			return data;
		}
 		
 		// Normal attacks are never scaled; the base record itself, not a copy, is cached and
 		// returned.
 		if (skill._skill_type == fcE_SKILL_TYPE.NormalAttack)
 		{
 			_dataAbnormalDataByLevel.Add(levelKey, abnormal);
 			return abnormal;
 		}
 		
 		List<fcDataInfoSkillLevelUp> levelUpList = null;
		// Without a level-up group the base record is returned and nothing is cached, so this
		// lookup repeats on every call.
		if (_skill_levelup_list.TryGetValue( abnormal._skill_levelup_group_key, out levelUpList) == false)
		{
			return abnormal;
		}
 		
 	 	// Works on a copy so the base record in _data_list keeps its original values.
 	 	data = abnormal.Clone();
 		// When no level-up row matches the level, the unchanged copy is still cached under the
 		// level key.
 		fcDataInfoSkillLevelUp levelUp = levelUpList.Find(item => item._skill_level == level);
 		if (levelUp != null)
 		{
 			// Each field adds its level-up delta to the base value: a base _damage_abs of 100 with
 			// a delta of 20 gives 120.
 			data._time_second = data._time_second + levelUp._time_second;
 			data._time_tick_second = data._time_tick_second + levelUp._time_tick_second;
 			data._damage_abs = data._damage_abs + levelUp._damage_abs;
 			data._damage_percent = data._damage_percent + levelUp._damage_percent;
 			data._param_value_abs = data._param_value_abs + levelUp._param_value_abs;
 			data._param_value_percent = data._param_value_percent + levelUp._param_value_percent;
 		}
 		
 		// Add cannot collide here because the key was checked above, and every scaled result is
 		// cached before it is returned.
 		_dataAbnormalDataByLevel.Add(levelKey, data);
 		return data;
	}

	public fcDataInfoSkillLevelUp GetSkillLevelUpDataBySkillLevel(int groupkey, int skillLevel)
	{
		List<fcDataInfoSkillLevelUp> levelList = null;
		if( _skill_levelup_list.TryGetValue( groupkey, out levelList ) == false )
			return null;
		
		// Null when the group is unknown or has no row for that skill level.
		return levelList.Find( x => x._skill_level == skillLevel);
	}

	public void ClearAbnormalLevelData()
	{
		// Drops every cached level-adjusted abnormal, so the next GetAbnormalDataByLevel call
		// rebuilds them from the current tables.
		_dataAbnormalDataByLevel.Clear();
	}
	
	public void SetEquipmentEnhanceData(fcDataInfoEquipmentEnhance data)
	{
		fcDataInfoEquipmentEnhanceGroupData enhanceGroupData = null;
		// One group object per equipment type; the row is handed to SetData both when the group is
		// created and when it already exists.
		if( _dataEquipmentEnhance.TryGetValue(data._equipmentType, out enhanceGroupData) == false )
		{
			enhanceGroupData = new fcDataInfoEquipmentEnhanceGroupData();
			enhanceGroupData.SetData(data);
			_dataEquipmentEnhance.Add(data._equipmentType, enhanceGroupData);
		}
		else
		{
			enhanceGroupData.SetData(data);
		}
	}
	
	public fcDataInfoEquipmentEnhance GetEquipmentEnhanceData(EQUIPMENT_TYPE equipmentType, ITEM_RARITY_TYPE rarity, int itemGrade)
	{
		fcDataInfoEquipmentEnhance enhance = null;
		fcDataInfoEquipmentEnhanceGroupData enhanceGroupData = null;
		if( _dataEquipmentEnhance.TryGetValue(equipmentType, out enhanceGroupData) == true )
		{
			// The group object resolves rarity and grade; null when the equipment type has no
			// group.
			enhance = enhanceGroupData.GetData(rarity, itemGrade);
		}
		return enhance;
	}

	public void SetEquipmentAddStatData(fcDataInfoEquipmentAddStat data)
	{
		fcDataInfoEquipmentAddStatGroupData addStatData = null;
		// Same per-type grouping as enhance data, for additional stat rows.
		if( _dataEquipmentAddStat.TryGetValue(data._equipmentType, out addStatData) == false )
		{
			addStatData = new fcDataInfoEquipmentAddStatGroupData();
			addStatData.SetData(data);
			_dataEquipmentAddStat.Add(data._equipmentType, addStatData);
		}
		else
		{
			addStatData.SetData(data);
		}
	}

	public List<fcDataInfoEquipmentAddStat> GetEquipmentAddStatDatas(EQUIPMENT_TYPE equipmentType, ITEM_RARITY_TYPE rarity, int itemGrade)
	{
		fcDataInfoEquipmentAddStatGroupData addStatData = null;
		if( _dataEquipmentAddStat.TryGetValue(equipmentType, out addStatData) == true )
		{
			// Null when the equipment type has no group; otherwise whatever list the group returns
			// for rarity and grade.
			return addStatData.GetData(rarity, itemGrade);
		}
		return null;
	}

	public void SetEquipmentLevelData(fcDataInfoEquipmentLevelUp data)
	{
		fcDataInfoEquipmentLevelupGroupData levelUpGroupData = null;
		// Same per-type grouping for equipment level-up rows.
		if( _dataEquipmentLevelUp.TryGetValue(data._equipmentType, out levelUpGroupData) == false )
		{
			levelUpGroupData = new fcDataInfoEquipmentLevelupGroupData();
			levelUpGroupData.SetData(data);
			_dataEquipmentLevelUp.Add(data._equipmentType, levelUpGroupData);
		}
		else
		{
			levelUpGroupData.SetData(data);
		}
	}

	public fcDataInfoEquipmentLevelUp GetEquipmentLevelData(EQUIPMENT_TYPE equipmentType, ITEM_RARITY_TYPE rarity, int itemGrade, int level)
	{
		fcDataInfoEquipmentLevelUp levelUp = null;
		fcDataInfoEquipmentLevelupGroupData levelUpGroupData = null;
		if( _dataEquipmentLevelUp.TryGetValue(equipmentType, out levelUpGroupData) == true )
		{
			// The group resolves rarity, grade and level; null for an unknown equipment type.
			levelUp = levelUpGroupData.GetData(rarity, itemGrade, level);
		}
		return levelUp;
	}

	/// <summary>
	/// 스킬 어브노멀 텍스트 구축
	/// </summary>
	/// <param name="data"></param>
	public void SetSkillAbnormalText(fcDataInfoSkillAbnormalText data)
	{
		// The first text row per abnormal type wins; later rows of that type are ignored.
		if(_dataSkillAbnormalText.ContainsKey(data._abnormalType) == true)
			return;

		_dataSkillAbnormalText.Add(data._abnormalType, data);
	}

	/// <summary>
	/// Abnromal_Type 또는 Hero_Stat_Param 를 사용하여 게임 내에 표시되는 스킬 설명을 반환(우선순위 Hero_Stat_Param)
	/// </summary>
	/// <param name="data"></param>
	/// <returns></returns>
    public fcDataInfoSkillText GetSkillText(fcDataInfoAbnormal data)
    {
        // HERO_STAT_TYPE.Count marks "no stat parameter"; any other value uses the stat parameter
        // text, otherwise the abnormal type text is used.
        if (data._hero_stat_param != HERO_STAT_TYPE.Count)
            return this.GetHeroStatParamText(data._hero_stat_param);
        else
            return this.GetSkillAbnormalText(data._abnormal_type);
    }

	/// <summary>
	/// Abnormal_Type 을 입력 받아 게임 내에 표시할 스킬 설명(SkillAbnormalText) 반환
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public fcDataInfoSkillAbnormalText GetSkillAbnormalText(fcE_ABNORMAL_TYPE type)
	{
		fcDataInfoSkillAbnormalText data = null;
		// Null when no text was registered for the type.
		if(_dataSkillAbnormalText.TryGetValue(type, out data) == true)
			return data;
		
		return null;
	}

	/// <summary>
	/// 능력치 설명 정보 구축
	/// </summary>
	/// <param name="data"></param>
	public void SetHeroStatParamText(fcDataInfoSkillParamText data)
	{
		// The first text row per stat type wins; later rows of that type are ignored.
		if(_dataHeroStatParamText.ContainsKey(data._paramType) == true)
			return;
		
		_dataHeroStatParamText.Add(data._paramType, data);
	}

	/// <summary>
	/// Hero_Stat_Param을 입력 받아 게임 내에 표시될 능력치 변경 설명(SkillParamText) 반환
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public fcDataInfoSkillParamText GetHeroStatParamText(HERO_STAT_TYPE type)
	{
		fcDataInfoSkillParamText data = null;
		if(_dataHeroStatParamText.TryGetValue(type, out data) == true)
			return data;
		
		return null;
	}

	/// <summary>
	/// Outpost 데이터 셋업
	/// </summary>
	/// <param name="data"></param>
	public void SetOutpostData(fcDataInfoOutpost data)
	{
		// Rows are grouped by _week, creating the list on its first row.
		if(!_dataOutpostGroup.ContainsKey(data._week))
			_dataOutpostGroup[data._week] = new List<fcDataInfoOutpost>();

		// Only the first row for a given week and step is kept; later duplicates are ignored.
		if(_dataOutpostGroup[data._week].FindIndex(item=>item._step == data._step) != -1)
			return;
			
		_dataOutpostGroup[data._week].Add(data);
	}

	/// <summary>
	/// 스테드 레벨과 맵 정보를 얻어온다.
	/// </summary>
	/// <param name="week"></param>
	/// <param name="step"></param>
	/// <returns></returns>
	public fcDataInfoOutpost GetOutpostData(int week, int step = 1)
	{
		if(!_dataOutpostGroup.ContainsKey(week))
			return null;
		
		// Step defaults to 1; null when the week is unknown or has no row for that step.
		return _dataOutpostGroup[week].Find(item => item._step == step);
	}

	/// <summary>
	/// 흉내기 스테이지 보상 정보 셋업
	/// </summary>
	/// <param name="rewardData"></param>
	public void SetOutpostRewardData(fcDataInfoOutpostReward rewardData)
	{
        // Rows are kept in arrival order and a repeated _key is ignored; that order is what
        // GetOutpostRewardData indexes by step.
        fcDataInfoOutpostReward outpostRewardInfo = _lstOutpostRewardInfo.Find(item => item._key == rewardData._key);
		if (outpostRewardInfo == null)
        {
            _lstOutpostRewardInfo.Add(rewardData);
        }
	}

	/// <summary>
	/// 흉내기 보상 정보 얻기
	/// </summary>
	/// <param name="week"></param>
	/// <param name="step"></param>
	/// <returns></returns>
	public int GetOutpostRewardData(int week, int step)
	{
		// step counts from 1 and picks a row by list position: step 2 reads the second row. A step
		// past the end returns 0.
		if (_lstOutpostRewardInfo.Count <= (step - 1))
			return 0;

		// week is a 0-based index into that row's lstReward: step 2, week 0 reads the first value
		// of the second row; an index past the end returns 0.
		if (_lstOutpostRewardInfo[step - 1].lstReward.Count <= week)
			return 0;

		return _lstOutpostRewardInfo[step - 1].lstReward[week];
	}

	/// <summary>
	/// 스테이지 지역 그룹별 등장 몬스터 데이터 셋업
	/// </summary>
	/// <param name="heroData"></param>
	public void SetHeroDataByStageRegion(fcDataInfoHero heroData)
	{
		// Heroes flagged for every region are left to AddHeroDataByStageAllRegion and get no list
		// of their own.
		if(heroData._regionGroupKey == ADD_EVERYWHERE_REGION_KEY)
			return;
		
		List<fcDataInfoHero> list = null;
		if(_dataHeroByStageRegionKey.TryGetValue(heroData._regionGroupKey, out list) == false)
		{
			list = new List<fcDataInfoHero>();
			_dataHeroByStageRegionKey.Add(heroData._regionGroupKey, list);	
		}
		list.Add(heroData);
	}

	/// <summary>
	/// 모든 스테이지 영역에 등장하는 보스의 경우 setting
	/// </summary>
	/// <param name="heroData"></param>
	public void AddHeroDataByStageAllRegion(fcDataInfoHero heroData)
	{
		// Only heroes flagged for every region are handled here, and they are appended to every
		// region list that already exists.
		if(heroData._regionGroupKey != ADD_EVERYWHERE_REGION_KEY)
			return;

		// Region lists created after this call do not receive the hero, so the region-specific
		// heroes must all be registered first.
		foreach(List<fcDataInfoHero> list in _dataHeroByStageRegionKey.Values)
		{
			list.Add(heroData);	
		}
	}

	/// <summary>
	///  groupKey에 해당하는 데이터 존재 여부를 확인한다.
	/// </summary>
	/// <param name="continent"></param>
	/// <param name="regionGroupKey"></param>
	/// <returns></returns>
	public bool GetHeroDataListByStageRegion(int continent, int regionGroupKey, ref List<fcDataInfoHero> target)
	{
		List<fcDataInfoHero> list = null;
		// Unknown region group gives false and target is left unchanged.
		if( _dataHeroByStageRegionKey.TryGetValue(regionGroupKey, out list) == true )
		{
			// FindAll returns a new list of the region's heroes on this continent; no match gives
			// false and target is left unchanged.
			List<fcDataInfoHero> findList = list.FindAll(item => item._continent == continent);
			if(findList.Count == 0)
				return false;	
			
			// target receives the filtered copy, so changes to it do not touch the stored region
			// list.
			target = findList;
			return true;
		}
		else
			return false;
	}



	/// <summary>
	/// 장비 스탯 그룹 정보 셋업
	/// </summary>
	/// <param name="equipmentStatData"></param>
	public void SetEquipmentStatGroupData(fcDataInfoEquipmentStat equipmentStatData)
	{
		List<fcDataInfoEquipmentStat> _list = null;
		// Stat rows grouped by _statGroupKey in arrival order, with no check for repeated rows.
		if( _dataEquipmentStatGroup.TryGetValue(equipmentStatData._statGroupKey, out _list) == false )
		{
			_list = new List<fcDataInfoEquipmentStat>();
			_dataEquipmentStatGroup.Add(equipmentStatData._statGroupKey, _list);
		}
		_list.Add(equipmentStatData);
	}

	/// <summary>
	///  groupKey에 해당하는 데이터 존재 여부를 확인한다.
	/// </summary>
	/// <param name="statGroupKey"></param>
	/// <returns></returns>
	public bool GetEquipmentStatGroupData(int statGroupKey, ref List<fcDataInfoEquipmentStat> target)
	{
		List<fcDataInfoEquipmentStat> _list = null;
		// On a hit target receives the stored list itself; on a miss it is left unchanged and
		// false is returned.
		if( _dataEquipmentStatGroup.TryGetValue(statGroupKey, out _list) == true )
		{
			target = _list;
			return true;
		}
		else
		{
			return false;
		}
	}

	public void SetCostumeData(int character_key, fcDataInfoCostume costume_data)
	{
		List<fcDataInfoCostume> list = null;
		// Costumes are grouped under the character key argument, creating the list on first use.
		if(_dataCostumeByHeroKey.TryGetValue(character_key, out list) == false)
		{
			list = new List<fcDataInfoCostume>();
			_dataCostumeByHeroKey.Add(character_key, list);
		}

		list.Add(costume_data);

		// Keeps the reverse lookup from costume to character; the most recent registration wins.
		if(_dataHeroCostumeByCostumeKey.ContainsKey(costume_data._key) == true)
			_dataHeroCostumeByCostumeKey[costume_data._key] = character_key;
		else
			_dataHeroCostumeByCostumeKey.Add(costume_data._key, character_key);
	}

	public bool GetCostumeDataByHeroKey(int heroKey, ref List<fcDataInfoCostume> target)
	{
		List<fcDataInfoCostume> list = null;
		if(_dataCostumeByHeroKey.TryGetValue(heroKey, out list) == true )
		{
			target = list;
			return true;
		}
		else
		{
			return false;
		}
	}




	/// <summary>
	/// 퀘스트 정보 설정
	/// </summary>
	/// <param name="questData"></param>
	public void SetQuestData(fcDataInfoQuest questData)
	{
		List<fcDataInfoQuest> _list = null;
		// Quest rows grouped by _questGroupNum in arrival order.
		if(_dataQuest.TryGetValue(questData._questGroupNum, out _list) == false)
		{
			_list = new List<fcDataInfoQuest>();
			_list.Add(questData);
			_dataQuest.Add(questData._questGroupNum, _list);
		}
		else
		{
			_list.Add(questData);
		}
	}

	/// <summary>
	/// groupKey에 해당하는 데이터 존재 여부를 확인한다.
	/// </summary>
	/// <param name="questGroupNum"></param>
	/// <returns></returns>
	public bool GetQuestData(int questGroupNum, out List<fcDataInfoQuest> target)
	{
		// target is the stored group list or null, and the return value reports which.
		List<fcDataInfoQuest> _list = null;
		if( _dataQuest.TryGetValue(questGroupNum, out _list) == true )
		{
			target = _list;
		}
		else
		{
			target = null;
		}

		return target != null;
	}

	/// <summary>
	/// 업적정보 설정
	/// </summary>
	/// <param name="questData"></param>
	public void SetAchievementData(fcDataInfoQuest questData)
	{
		List<fcDataInfoQuest> _list = null;
		// Same grouping as quests, kept in a separate map for achievements.
		if(_dataAchievement.TryGetValue(questData._questGroupNum, out _list) == false)
		{
			_list = new List<fcDataInfoQuest>();
			_list.Add(questData);
			_dataAchievement.Add(questData._questGroupNum, _list);
		}
		else
		{
			_list.Add(questData);
		}
	}
	
	/// <summary>
	/// groupKey에 해당하는 업적정보를 반환.
	/// </summary>
	/// <param name="questGroupNum"></param>
	/// <returns></returns>
	public bool GetAchievementData(int questGroupNum, out List<fcDataInfoQuest> target)
	{
		List<fcDataInfoQuest> _list = null;
		if( _dataAchievement.TryGetValue(questGroupNum, out _list) == true )
		{
			target = _list;
		}
		else
		{
			target = null;
		}
		
		return target != null;
	}

	/// <summary>
	/// 지역 퀘스트 설정
	/// </summary>
	/// <param name="questData"></param>
	public void SetRegionQuestData(fcDataInfoRegionQuest questData)
	{
		// The indexer overwrites, so a later row with the same _key replaces the earlier one.
		_dataRegionQuest[questData._key] = questData;
	}

	/// <summary>
	/// 지역 퀘스트 정보 반환
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public fcDataInfoRegionQuest GetRegionQuestData(int key)
	{
		// Null when the key was never registered.
		if( _dataRegionQuest.ContainsKey(key) == true )
			return _dataRegionQuest[key];
		
		return null;
	}

	/// <summary>
	/// 플레이어 레벨업 정보 추가(경험치 할당)
	/// </summary>
	public void AddPlayerLevelUpData(fcDataInfoPlayerLevelUp data)
	{
		// A later row with the same accumulated experience replaces the earlier one.
		if(_dataPlayerLevelUpByAccExp.ContainsKey(data._accExp) == true)
			_dataPlayerLevelUpByAccExp.Remove(data._accExp);

		_dataPlayerLevelUpByAccExp.Add(data._accExp, data);
	}

	/// <summary>
	/// 경험치에 따라서 적용될 플레이어 레벨 정보를 반환
	/// </summary>
	public fcDataInfoPlayerLevelUp GetPlayerLevelUpDataByAccExp(int exp)
	{
		// Returns the entry for the first key in the dictionary's enumeration order that is
		// greater than exp; with keys 100, 250 and 400 enumerated in that order, exp 250 gives the
		// 400 entry, and exp 400 or more gives null.
		foreach(int accExp in _dataPlayerLevelUpByAccExp.Keys)
		{
			if(exp < accExp)
				return _dataPlayerLevelUpByAccExp[accExp];
		}
		
		return null;
	}

	/// <summary>
	/// 플레이어 코스튬 레벨업 정보 추가(경험치 할당)
	/// </summary>
	public void AddPlayerCostumeLevelUpData(fcDataInfoPlayerCostumeLevelUp data)
	{
		// Same replace-on-duplicate rule as AddPlayerLevelUpData, keyed by _costumeAccExp.
		if(_dataPlayerCostumeLevelUpByAccExp.ContainsKey(data._costumeAccExp) == true)
			_dataPlayerCostumeLevelUpByAccExp.Remove(data._costumeAccExp);
		
		_dataPlayerCostumeLevelUpByAccExp.Add(data._costumeAccExp, data);
	}
	
	/// <summary>
	/// 경험치에 따라서 적용될 플레이어 코스튬 레벨 정보를 반환
	/// </summary>
	public fcDataInfoPlayerCostumeLevelUp GetPlayerCostumeLevelUpDataByAccExp(int exp)
	{
		// Same scan as GetPlayerLevelUpDataByAccExp: the first key, in enumeration order, that is
		// above exp; null when exp reaches every key.
		foreach(int accExp in _dataPlayerCostumeLevelUpByAccExp.Keys)
		{
			if(exp < accExp)
				return _dataPlayerCostumeLevelUpByAccExp[accExp];
		}
		
		return null;
	}
	
	public int GetStoryBookMaxPage(int book_key)
	{
		int max_page = 0;
		// TryGetValue leaves max_page at 0 for an unknown book.
		_dataStoryBookMaxPage.TryGetValue(book_key, out max_page);
		return max_page;
	}

	public HERO_RARITY_TYPE GetHeroRarity(int hero_key)
	{
		try
		{
			// A missing hero makes GetDataInfo return null, and the field access then throws; the
			// catch turns that into Common.
			return GetDataInfo<fcDataInfoHero>(hero_key, fcE_DATAINFO_TYPE.Hero)._heroRarity;
		}
		catch(Exception)
		{
			return HERO_RARITY_TYPE.Common;
		}
	}

	public ITEM_RARITY_TYPE GetEquipmentRarity(int equipment_key)
	{
		try
		{
			// Same fallback as GetHeroRarity: a missing equipment record or a failed cast gives
			// Common.
			return GetDataInfo<fcDataInfoEquipment>(equipment_key, fcE_DATAINFO_TYPE.Equipment)._itemRarity;
		}
		catch(Exception)
		{
			return ITEM_RARITY_TYPE.Common;
		}
	}

	public ITEM_RARITY_TYPE GetItemRarity(int item_key)
	{
		try
		{
			// Same fallback for items: any exception during the lookup gives Common.
			return GetDataInfo<fcDataInfoItem>(item_key, fcE_DATAINFO_TYPE.Item)._itemRarity;
		}
		catch(Exception)
		{
			return ITEM_RARITY_TYPE.Common;
		}
	}

	public void SetFixedHeroData(fcDataInfoFixedHero data)
	{
		// Adds this row's count to the rarity's running total: rows with counts 5, 3 and 2 give
		// totals 5, 8 and 10.
		if( _dataFixedHeroMaxNum.ContainsKey( data._fixedHeroRarity ) == true )
		{
			_dataFixedHeroMaxNum[ data._fixedHeroRarity ] += data._fixedHeroNum;
		}
		else
		{
			_dataFixedHeroMaxNum.Add(data._fixedHeroRarity, data._fixedHeroNum);
		}
		// Each row is stored under the total just computed, so the rows above are keyed 5, 8 and
		// 10.
		Dictionary<int, fcDataInfoFixedHero> _list = null;
		if( _dataFixedHeroByFixedHeroNum.TryGetValue(data._fixedHeroRarity, out _list) == true )
		{
			// A total that is already a key (a row with a count of 0 gives the same total as the
			// row before) makes Add throw; the exception is swallowed and that row is not stored.
			try
			{
				_list.Add( _dataFixedHeroMaxNum[data._fixedHeroRarity], data );
			}
			catch(System.Exception)
			{
			}
		}
		else
		{
			// First row for a rarity: a new map is created holding this row under its total.
			_list = new Dictionary<int, fcDataInfoFixedHero>();
			_list.Add( _dataFixedHeroMaxNum[data._fixedHeroRarity], data );
			_dataFixedHeroByFixedHeroNum.Add(data._fixedHeroRarity, _list);
		}
	}

	public fcDataInfoFixedHero GetFixedHeroDataByFixedHeroNum(HERO_RARITY_TYPE hero_rarity, int num)
	{
		Dictionary<int, fcDataInfoFixedHero> _list = null;
		fcDataInfoFixedHero _fixed_hero = null;
		// Walks keys in enumeration order and keeps the last visited entry, stopping at the first
		// key above num: with keys 5, 8 and 10, num 6 gives the row at 8, num 0 gives the row at
		// 5, and num 10 or more gives the row at 10.
		if( _dataFixedHeroByFixedHeroNum.TryGetValue( hero_rarity, out _list ) == true )
		{
			foreach(int index in _list.Keys)
			{
				_fixed_hero = _list[index];
				if( num < index )
				{
					break;
				}
			}
		}
		
		return _fixed_hero;
	}

	public int GetFixedHeroMaxNum( HERO_RARITY_TYPE hero_rarity )
	{
		// The running total for the rarity, or 0 when it has no rows.
		if( _dataFixedHeroMaxNum.ContainsKey( hero_rarity ) )
		{
			return _dataFixedHeroMaxNum[ hero_rarity ];
		}
		return 0;
	}

	public void SetPlayerTalentData(fcDataInfoPlayerTalent data)
	{
		fcDataInfoPlayerTalentGroup talentGroup = null;
		// Talent rows grouped per hero class; the group object stores each row and answers level
		// and max-level queries.
		if( _dataPlayerTalent.TryGetValue(data._heroClass, out talentGroup) == true )
		{
			talentGroup.SetData(data);
		}
		else
		{
			talentGroup = new fcDataInfoPlayerTalentGroup(data._heroClass);
			talentGroup.SetData(data);
			_dataPlayerTalent.Add(data._heroClass, talentGroup);
		}
	}

	public fcDataInfoPlayerTalent GetPlayerTalentData(fcE_HERO_CLASS heroClass, HERO_STAT_TYPE statType, int level)
	{
		fcDataInfoPlayerTalentGroup talentGroup = null;
		if( _dataPlayerTalent.TryGetValue(heroClass, out talentGroup) == true )
		{
			// Null when the class has no talent group; otherwise the group resolves stat type and
			// level.
			return talentGroup.GetData(statType, level);
		}
		return null;
	}
	
	public fcDataInfoPlayerTalentGroup GetPlayerTalentGroupData(fcE_HERO_CLASS heroClass)
	{
		fcDataInfoPlayerTalentGroup talentGroup = null;
		// TryGetValue leaves the result null for an unknown class.
		_dataPlayerTalent.TryGetValue(heroClass, out talentGroup);
		return talentGroup;
	}

	public int GetPlayerTalentMaxLevel(fcE_HERO_CLASS heroClass, HERO_STAT_TYPE statType)
	{
		fcDataInfoPlayerTalentGroup talentGroup = null;
		if( _dataPlayerTalent.TryGetValue(heroClass, out talentGroup) == true )
		{
			// 0 when the class has no talent group.
			return talentGroup.GetPlayerTalentMaxLevel(statType);
		}
		return 0;
	}

	/// <summary>
	/// 테스트 모드에서 사용되는 스테이지 데이터 리스트 setting
	/// </summary>
	/// <param name="data"></param>
	public void SetTestStageData(fcDataInfoStage data)
	{
		// Appended in arrival order, with no duplicate check.
		_dataTestStages.Add(data);	
	}




	/// <summary>
	/// 시네마틱(컷신) 스테이지 데이터 리스트 setting
	/// </summary>
	/// <param name="stageData"></param>
	public void SetExistCurSceneStageData(fcDataInfoStage stageData)
	{
		// Appended in arrival order, with no duplicate check.
		_dataExistCutSceneStages.Add(stageData);	
	}



	/// <summary>
	/// 영웅 등장멘트 리스트 setting
	/// </summary>
	/// <param name="data"></param>
	public void SetNpcMentData(fcDataInfoNpcMent data)
	{
		fcDataInfoNpcMentGroup npcMentGroup = null;
		
		// Rows are grouped by _npcMentGroupKey into a group object, which is created on the
		// group's first row.
		if(_dataNpcMent.TryGetValue(data._npcMentGroupKey, out npcMentGroup) == true)
			npcMentGroup.SetData(data);
		else
		{
			npcMentGroup = new fcDataInfoNpcMentGroup();
			npcMentGroup.SetData(data);
			_dataNpcMent.Add(data._npcMentGroupKey, npcMentGroup);
		}
	}
	
	/// <summary>
	/// groupKey에 해당하는 데이터 존재 여부를 확인한다.
	/// </summary>
	/// <param name="npcMentGroupKey"></param>
	/// <returns></returns>
	public bool GetNpcMentGroupData(int npcMentGroupKey, out fcDataInfoNpcMentGroup target)
	{
		fcDataInfoNpcMentGroup npcMentGroup = null;
		// target is the group or null, and the return value reports which.
		if( _dataNpcMent.TryGetValue(npcMentGroupKey, out npcMentGroup) == true )
		{
			target = npcMentGroup;
		}
		else
		{
			target = null;
		}

		return target != null;
	}

	public void SetEquipmentBreakGroupKey(fcDataInfoEquipmentBreak data)
	{
		List<fcDataInfoEquipmentBreak> list = null;
		// The break row is first stored in its break group, creating the list on first use.
		if(_dataEquipmentBreakKeyByBreakGroupKey.TryGetValue(data._breakGroupKey, out list) == false)
		{
			list = new List<fcDataInfoEquipmentBreak>();
			_dataEquipmentBreakKeyByBreakGroupKey.Add(data._breakGroupKey, list);
		}
		
		list.Add(data);
		
		
		
		// The reverse index is built from the row's reward group, so reward groups must already be
		// registered; with none yet the row is stored but no item key points to it.
		List<fcDataInfoReward> rewardList = GetRewardGroupData(data._rewardGroupKey);
		if(rewardList == null)
			return;
		
		foreach(fcDataInfoReward reward in rewardList)
		{
			if(reward._rewardType != fcE_REWARD_TYPE.Item_Key)	// 아이템이 아니면 넘어간다.
				continue;
			
			// Rows with a group rate of 0 or less are left out of the reverse index.
			if(reward._groupRate <= 0f)
				continue;
			
			List<int> breakGroupKeyList= null;
			// item key to break groups: an item dropped by groups 7 and 9 maps to the list 7, 9,
			// each group listed once.
			if(_dataEquipmentBreakGroupKeyByItemKey.TryGetValue(reward._rewardKey, out breakGroupKeyList) == true)
			{
				if(breakGroupKeyList.Contains(data._breakGroupKey) == false)	// 값을 중복해서 할당할 수 있다.
					breakGroupKeyList.Add(data._breakGroupKey);
			}
			else
			{
				breakGroupKeyList = new List<int>();
				breakGroupKeyList.Add(data._breakGroupKey);
				_dataEquipmentBreakGroupKeyByItemKey.Add(reward._rewardKey, breakGroupKeyList);
			}
		}
	}
	
	public bool GetEquipmentBreakGroupKeyList(int item_key, out List<int> target)
	{
		List<int> list = null;
		if(_dataEquipmentBreakGroupKeyByItemKey.TryGetValue(item_key, out list) == true)
			target = list;
		else
			target = null;
		
		return target != null;
	}
	
	public void SetEquipmentKeyByBreakGroupKey(fcDataInfoEquipment data)
	{
		List<int> list = null;
		// Equipment keys are appended per break group in arrival order, with no duplicate check.
		if(_dataEquipmentKeyByBreakGroupKey.TryGetValue(data._breakGroupKey, out list) == true)
		{
			list.Add(data._key);
		}
		else
		{
			list = new List<int>();
			list.Add(data._key);
			_dataEquipmentKeyByBreakGroupKey.Add(data._breakGroupKey, list);
		}
	}
	
	public bool GetEquipmentKeyByBreakGroupKey(int breakGroupKey, out List<int> target)
	{
		List<int> list = null;
		if(_dataEquipmentKeyByBreakGroupKey.TryGetValue(breakGroupKey, out list) == true)
			target = list;
		else
			target = null;
		
		return target != null;
	}

	public void SetJewelBreakGroupKey(fcDataInfoJewelBreak data)
	{
		List<fcDataInfoJewelBreak> list = null;
		// Same scheme as SetEquipmentBreakGroupKey for jewels, grouped by _groupKey.
		if(_dataJewelBreakByBreakGroupKey.TryGetValue(data._groupKey, out list) == false)
		{
			list = new List<fcDataInfoJewelBreak>();
			_dataJewelBreakByBreakGroupKey.Add(data._groupKey, list);
		}
		
		list.Add(data);
		
		
		
		// Reward groups must already be registered, or this row adds nothing to the
		// item-to-break-group index.
		List<fcDataInfoReward> rewardList = GetRewardGroupData(data._rewardGroupkey);
		if(rewardList == null)
			return;
		
		foreach(fcDataInfoReward reward in rewardList)
		{
			if(reward._rewardType != fcE_REWARD_TYPE.Item_Key)	// 아이템이 아니면 넘어간다.
				continue;
			
			if(reward._groupRate <= 0f)
				continue;
			
			List<int> breakGroupKeyList= null;
			if(_dataJewelBreakGroupKeyByItemKey.TryGetValue(reward._rewardKey, out breakGroupKeyList) == true)
			{
				if(breakGroupKeyList.Contains(data._groupKey) == false)	// 값을 중복해서 할당할 수 있다.
					breakGroupKeyList.Add(data._groupKey);
			}
			else
			{
				breakGroupKeyList = new List<int>();
				breakGroupKeyList.Add(data._groupKey);
				_dataJewelBreakGroupKeyByItemKey.Add(reward._rewardKey, breakGroupKeyList);
			}
		}
	}
	
	public bool GetJewelBreakGroupKeyList(int item_key, out List<int> target)
	{
		List<int> list = null;
		if(_dataJewelBreakGroupKeyByItemKey.TryGetValue(item_key, out list) == true)
			target = list;
		else
			target = null;
		
		return target != null;
	}
	
	public void SetJewelKeyByBreakGroupKey(fcDataInfoJewel data)
	{
		List<int> list = null;
		// Jewel keys are appended per break group in arrival order.
		if(_dataJewelKeyByBreakGroupKey.TryGetValue(data._breakGroupKey, out list) == true)
		{
			list.Add(data._key);
		}
		else
		{
			list = new List<int>();
			list.Add(data._key);
			_dataJewelKeyByBreakGroupKey.Add(data._breakGroupKey, list);
		}
	}
	
	public bool GetJewelKeyByBreakGroupKey(int breakGroupKey, out List<int> target)
	{
		List<int> list = null;
		if(_dataJewelKeyByBreakGroupKey.TryGetValue(breakGroupKey, out list) == true)
			target = list;
		else
			target = null;
		
		return target != null;
	}

	public void SetHeroBreakItemKey(fcDatainfoHeroBreak data)
	{
		List<int> list = null;
		// Break item keys are appended per hero rarity in arrival order, with no duplicate check.
		if(_dataHeroBreakItemKeyByHeroRairty.TryGetValue(data._heroRarity, out list) == true)
		{
			list.Add(data._itemKey);
		}
		else
		{
			list = new List<int>();
			list.Add(data._itemKey);
			_dataHeroBreakItemKeyByHeroRairty.Add(data._heroRarity, list);
		}	
	}


	//================ 메인 스토리 ================
	public void SetMainStory(fcDataInfoMainStory data)
	{
		// The field is initialised at construction, so the check passes unless the list has been
		// set to null elsewhere.
		if(_dataMainStory != null)
			_dataMainStory.Add(data);
	}



	//================ 영웅별 스토리 ================
	public void SetHeroStory(fcDataInfoHeroStory data)
	{
		// Stories grouped by _groupKey in arrival order.
		if(_dataHeroStory.ContainsKey(data._groupKey) == false)
			_dataHeroStory[data._groupKey] = new List<fcDataInfoHeroStory>();
		
		_dataHeroStory[data._groupKey].Add(data);
	}

	public void SetheroStoryMent(fcDataInfoHeroStoryMent data)
	{
		if(_dataHeroStoryMent.ContainsKey(data._groupKey) == false)
			_dataHeroStoryMent[data._groupKey] = new List<fcDataInfoHeroStoryMent>();
		
		_dataHeroStoryMent[data._groupKey].Add(data);
	}

	public fcDataInfoHeroStory GetHeroStory(int key, int stageStep)
	{
		// Scans every story group in enumeration order and returns the first row matching both key
		// and stage step; null when none matches.
		foreach(int groupKey in _dataHeroStory.Keys)		// 영웅별 스토리 그룹을 돈다.
		{
			List<fcDataInfoHeroStory> list = GetHeroStoryByGroupKey(groupKey);
			int index = list.FindIndex(item => item._key == key && item._stageStep == stageStep);
			if(index != -1)
				return list[index];
		}
		
		return null;
	}
	public List<fcDataInfoHeroStory> GetHeroStoryByGroupKey(int groupKey)
	{
		// Returns the stored list itself, or null for an unknown group.
		if(_dataHeroStory.ContainsKey(groupKey) == true)
			return _dataHeroStory[groupKey];
		
		return null;
	}
	
	public fcDataInfoHeroStory GetHeroStoryByGroupKeyAndStep(int groupKey, int step)
	{
		// First row of the group with that stage step; null when the group or the step is missing.
		List<fcDataInfoHeroStory> list = GetHeroStoryByGroupKey(groupKey);
		if(list != null)
			return list.Find(item => item._stageStep == step);
		else
			return null;
	}

	public List<fcDataInfoHeroStoryMent> GetHeroStoryMentByGroupKey(int groupKey, int stageStep)
	{
		// FindAll returns a new list of the group's lines for that stage step, possibly empty;
		// null only when the group is unknown.
		if(_dataHeroStoryMent.ContainsKey(groupKey) == true)
			return _dataHeroStoryMent[groupKey].FindAll(item => item._stageStep == stageStep);
		
		return null;
	}
	
	
	
	

	public bool GetHeroBreakItemKeyByHeroRarity(HERO_RARITY_TYPE hero_rarity, out List<int> target)
	{
		List<int> list = null;
		// target is the stored list or null, and the return value reports which.
		if(_dataHeroBreakItemKeyByHeroRairty.TryGetValue(hero_rarity, out list) == true)
			target = list;
		else
			target = null;
		
		return target != null;
	}
	
	/// <summary>
	/// 메인 스토리 정보를 받아온다.
	/// </summary>
	/// <param name="continent"></param>
	/// <param name="difficulty"></param>
	/// <param name="regionKey"></param>
	/// <returns></returns>
	public List<fcDataInfoMainStory> GetMainStoryList(int continent, int difficulty, int regionKey)
	{
		// Continent and difficulty are upper bounds and region must match: continent 2, difficulty
		// 1 and region 5 select stories from continents 1 and 2 at difficulties up to 1 in region
		// 5.
		return _dataMainStory.FindAll(item => item._continentGroupKey <= continent
			&& item._difficultyKey <= difficulty && item._regionKey == regionKey);
	}

	/// <summary>
	/// 해당 정보에 대한 스태미나 기본 최대치를 반환한다.
	/// </summary>
	/// <param name="player_level"></param>
	/// <param name="stamina_type"></param>
	/// <returns></returns>
	public int GetMaxStamina(int player_level, STAMINA_TYPE stamina_type)
	{
		// Looks up the level-up record by player level as its key in _data_list, not through the
		// experience-keyed map; 0 when there is no record for that level.
		fcDataInfoPlayerLevelUp data = GetDataInfo<fcDataInfoPlayerLevelUp>(player_level, fcE_DATAINFO_TYPE.PlayerLevelUp);
		if(data == null)
			return 0;

		// Stamina types without a case here also return 0.
		switch(stamina_type)
		{
			case STAMINA_TYPE.Arena: 			return data._maxStamina_Arena;
			case STAMINA_TYPE.Outpost: 			return data._maxStamina_OutPost;
			case STAMINA_TYPE.Adventure: 		return data._maxStamina_Adventure;
			case STAMINA_TYPE.NotoriousBoss: 	return data._maxStamina_NotoriousBoss;
			case STAMINA_TYPE.WorldBoss: 		return data._maxStamina_WorldBoss;
		}
		
		return 0;
	}

	public void SetAttendance(fcDataInfoAttendance data)
	{
		// Attendance rows grouped by type in arrival order.
		if(_dataAttendance.ContainsKey(data._attendanceType) == false)
			_dataAttendance[data._attendanceType] = new List<fcDataInfoAttendance>();
		
		_dataAttendance[data._attendanceType].Add(data);
	}
	
	public List<fcDataInfoAttendance> GetAttendance(ATTEND_TYPE type)
	{
		if(_dataAttendance.ContainsKey(type) == true)
			return _dataAttendance[type];
		
		return null;
	}

	public void SetInGameTimeRewardData(fcDataInfoInGameTimeReward data)
	{
		// Appended in arrival order, with no duplicate check.
		_dataIngameTimeReward.Add(data);
	}
	

	public void SetCostumeJewelLevel(fcDataInfoCostumeJewelLevel data)
	{
		List<fcDataInfoCostumeJewelLevel> list = null;
		// Jewel level rows grouped by _groupkey; LoadData sorts each group by _jewellevel.
		if(_dataCostumeJewelLevel.TryGetValue(data._groupkey, out list) == false)
		{
			list = new List<fcDataInfoCostumeJewelLevel>();
			_dataCostumeJewelLevel.Add(data._groupkey, list);
		}
		
		list.Add(data);
	}
	
	
	public void SetCostumeJewelDataList(fcDataInfoCostumeJewel data)
	{
		_dataCostumeJewel.Add(data);
	}
	
	public bool TryGetCostumeJewelLevelDataByGroupKey(int groupkey, out List<fcDataInfoCostumeJewelLevel> lst)
	{
		// The out list is null when the group is missing.
		if( _dataCostumeJewelLevel.TryGetValue(groupkey, out lst) == true)
			return true;
		
		return false;
	}


	public void SetJewelEnhanceCondition(fcDataInfoJewelEnhanceCondition data)
	{
		List<fcDataInfoJewelEnhanceCondition> list = null;
		// Enhance condition rows grouped by _groupKey; GetJewelEnhanceCondition finds one by
		// _useGrade.
		if(_dataJewelEnchanceCondition.TryGetValue(data._groupKey, out list) == false)
		{
			list = new List<fcDataInfoJewelEnhanceCondition>();
			_dataJewelEnchanceCondition.Add(data._groupKey, list);
		}
		
		list.Add(data);
	}

	public void SetJewelEnhance(fcDataInfoJewelEnhance data)
	{
		List<fcDataInfoJewelEnhance> list = null;
		// Enhance rows grouped by _groupKey; a row is found by both use grade and group number.
		if(_dataJewelEnhance.TryGetValue(data._groupKey, out list) == false)
		{
			list = new List<fcDataInfoJewelEnhance>();
			_dataJewelEnhance.Add(data._groupKey, list);
		}
		
		list.Add(data);
	}

	public fcDataInfoJewelEnhance GetJewelEnhance(int groupKey, int useGrade, int groupNum )	// 특정 보석에서 보도 사용 등급에 대한 강화 정보를 얻어온다.
	{
		List<fcDataInfoJewelEnhance> list = null;
		if(_dataJewelEnhance.TryGetValue(groupKey, out list) == false)
			return null;

		// Both _useGrade and _groupNum must match; the first such row wins.
		return list.Find( item => item._useGrade == useGrade && item._groupNum == groupNum );
	}
	
	public void SetStarGateData(fcDataInfoStarGate data)
	{
		List<fcDataInfoStarGate> list = null;
		// Star gate rows grouped by _sequenceNum in arrival order.
		if(_dataStarGate.TryGetValue(data._sequenceNum, out list) == false)
		{
			list = new List<fcDataInfoStarGate>();
			_dataStarGate.Add(data._sequenceNum, list);
		}
		
		list.Add(data);
	}

	public List<fcDataInfoStarGate> GetStarGateData(int sequenceNo)
	{
		List<fcDataInfoStarGate> list = null;
		// TryGetValue leaves the result null for an unknown sequence number.
		_dataStarGate.TryGetValue(sequenceNo, out list);
		return list;
	}
	

	public fcDataInfoJewelEnhanceCondition GetJewelEnhanceCondition(int groupkey, int grade)
	{
		List<fcDataInfoJewelEnhanceCondition> list = null;
		if(_dataJewelEnchanceCondition.TryGetValue(groupkey, out list) == false)
			return null;

		// First row of the group with that use grade; null when the group or grade is missing.
		return list.Find( x => x._useGrade == grade);
	}
	
	/// <summary>
	/// 보석 아이콘 정보를 구축한다.
	/// </summary>
	/// <param name="data"></param>
	public void SetJewelIconData(fcDataInfoJewel data )
	{
		Dictionary<int, string> list = null;
		// Icons are indexed by jewel type and then rarity, with the inner map created on demand.
		if(_dataJewelIcon.TryGetValue((int)data._jewel_type, out list) == false)
		{
			list = new Dictionary<int, string>();
			_dataJewelIcon.Add((int)data._jewel_type, list);
		}

		string icon = string.Empty;
		// Only the first jewel of a given type and rarity sets the icon; later ones are ignored.
		if(list.TryGetValue((int)data._rarity, out icon) == false)
		{
			icon = data._iconName;
			list.Add((int)data._rarity, icon);
		}
	}

	/// <summary>
	/// 요일별 KEY에 해당하는 아웃포스트 KEY를 반환
	/// </summary>
	/// <param name="day"></param>
	public int GetStageKeyByOutpost( int day )
	{
		// Day numbers follow System.DayOfWeek, Sunday being 0, and are turned into the short day
		// names used as keys in _dicOutpostStageKey.
		string todayKey = ConvertOutpostStageKeyToDay( day );
			
		// -1 when no stage key was configured for that day.
		if(_other_data._dicOutpostStageKey.ContainsKey(todayKey) == true)
			return _other_data._dicOutpostStageKey[todayKey];
		
		return -1;
	}

	// 지역 보스 소환 레벨 그룹
	public void AddRegionBossGroup( fcDataInfoRegionBossGroup region_boss_group )
	{
		List<fcDataInfoRegionBossGroup> _list = null;
		// Level bands are grouped by _region_boss_group_key in arrival order.
		if( _region_boss_group_list.TryGetValue( region_boss_group._region_boss_group_key, out _list ) == false )
		{
			_list = new List<fcDataInfoRegionBossGroup>();
			_region_boss_group_list.Add( region_boss_group._region_boss_group_key, _list ) ;
		}
		
		_list.Add( region_boss_group );
	}

	// 랭킹에 따른 보상 정보
	public void AddRegionBossRankingRewardGroup( fcDataInfoRankingRewardGroup region_boss_ranking_reward_group )
	{
		List<fcDataInfoRankingRewardGroup> _list = null;
		// Ranking reward rows are grouped by _ranking_group_key in arrival order.
		if( _region_boss_ranking_reward_group_list.TryGetValue( region_boss_ranking_reward_group._ranking_group_key, out _list ) == false )
		{
			_list = new List<fcDataInfoRankingRewardGroup>();
			_region_boss_ranking_reward_group_list.Add( region_boss_ranking_reward_group._ranking_group_key, _list ) ;
		}
		
		_list.Add( region_boss_ranking_reward_group );
	}

	public List<int> GetRegionBossRankingRewardGroupKey( int group_key, int boss_level )
	{
		List<int> reward_group_key_list = new List<int>();
		List<fcDataInfoRegionBossGroup> _list = null;
		// Every miss below returns the same empty list, never null.
		if( _region_boss_group_list.TryGetValue( group_key, out _list ) == false )
		{
			return reward_group_key_list;
		}
		
		// The first band containing the level, bounds inclusive: with bands 1 to 10 and 11 to 20,
		// level 15 picks the second and level 10 the first.
		fcDataInfoRegionBossGroup _data = _list.Find( item => item._min_level <= boss_level && item._max_level >= boss_level );
		if( _data == null )
		{
			return reward_group_key_list;
		}
		
		List<fcDataInfoRankingRewardGroup> _ranking_list = null;
		// The chosen band names the ranking group whose rows supply the reward group keys.
		if( _region_boss_ranking_reward_group_list.TryGetValue( _data._ranking_group_key, out _ranking_list ) == false )
		{
			return reward_group_key_list;
		}
		
		// The result lists reward group keys in the ranking rows' arrival order.
		for( int i = 0; i < _ranking_list.Count; ++i )
		{
			reward_group_key_list.Add( _ranking_list[ i ]._reward_group_key );
		}
		
		return reward_group_key_list;
	}

	/// <summary>
	/// 요일별 아웃포스트 KEY 변환
	/// </summary>
	/// <param name="day"></param>
	/// <returns></returns>
	private string ConvertOutpostStageKeyToDay( int day )
	{
		// Any value outside 0 to 6 gives string.Empty.
		switch( day )
		{
		case 0:	return "Sun";
		case 1:	return "Mon";
		case 2:	return "Tue";
		case 3:	return "Wed";
		case 4:	return "Thu";
		case 5:	return "Fri";
		case 6:	return "Sat";	
		}
		
		return string.Empty;
	}

	/// <summary>
	/// 영웅 상황별 사운드 리소스를 반환한다.
	/// </summary>
	/// <param name="hero_ment_type"></param>
	/// <param name="res_hero_name"></param>
	/// <param name="hero_rarity"></param>
	/// <returns></returns>
	public string GetHeroMentSound(fcE_HeroMentSoundType hero_ment_type, string res_hero_name, HERO_RARITY_TYPE hero_rarity)
	{
		fcHeroMentSound hero_ment_sound = null;
		// Situations with no configured sound give an empty string.
		if( _other_data._hero_ment_sound.TryGetValue(hero_ment_type, out hero_ment_sound) == false)
			return string.Empty;
		
		// Heroes below the situation's minimum rarity get no sound.
		if( hero_rarity < hero_ment_sound._hero_rarity)
			return string.Empty;
		
		// Only the empty string is caught here; the name is then split at its underscores.
		if(res_hero_name == string.Empty)
			return string.Empty;
		
		// A name with no underscore is rejected.
		int start_index = res_hero_name.IndexOf("_");
		if(start_index == -1)
			return string.Empty;
		

		// The hero part lies between the first and last underscore, so "A_B_C_D" yields "B_C".
		int last_index = res_hero_name.LastIndexOf("_");
		if(start_index == last_index)
			return string.Empty;		// _ 문자가 두 개가 있지 않으면(ex : "HSD_Warrior_Common" 식으로 오지 않으면) 영웅 사운드 리소스 명이 아닌 것으로 간주한다.
		
		start_index += 1;	// 출력할 문자열이 시작하는 인덱스로 바꿔준다.
		string hero_sound_name = res_hero_name.Substring(start_index, last_index - start_index);		// 문자열의 시작점부터 두 번째 _가 있는 인덱스 전까지의 문자열만 사용한다.
		
		// Unity's integer Range excludes its upper bound, so this picks from 1 to _random_count
		// inclusive.
		int num = UnityEngine.Random.Range(1, hero_ment_sound._random_count + 1);
		// The template's {Hero_Name} and {Number} placeholders are replaced by the extracted hero
		// part and the random number.
		string res_name = hero_ment_sound._sound_resource.Replace("{Hero_Name}", hero_sound_name);
		res_name = res_name.Replace("{Number}", num.ToString());
		
		return res_name;
	}

	/// <summary>
	/// 컷씬 코스튬 영웅을 반환한다.
	/// </summary>
	/// <param name="actor_name"></param>
	/// <returns></returns>
	public fcDataInfoHero GetCutsceneCostumeHero(string actor_name)
	{
		// Linear search returning the first cutscene costume hero whose _hero_prefab equals the
		// actor name exactly; null when none does.
		for(int i = 0; i < _other_data._cutscene_costume_hero.Count; ++i)
		{
			if(_other_data._cutscene_costume_hero[i]._hero_prefab == actor_name)
				return _other_data._cutscene_costume_hero[i];
		}
		
		return null;
	}

	public void SetCostumeShopData(fcDataInfoCostumeShop data)
	{
		// Costume shop rows grouped by _eventDungeonKey in arrival order.
		if(_dataCostumeShop.ContainsKey(data._eventDungeonKey) == false)
		{
			_dataCostumeShop[data._eventDungeonKey] = new List<fcDataInfoCostumeShop>();	
		}
		
		_dataCostumeShop[data._eventDungeonKey].Add(data);
	}

	/// <summary>
	/// dungeon key에 해당하는 코스튬 샵 목록을 얻어온다.
	/// </summary>
	/// <param name="eventDungeonKey"></param>
	/// <returns></returns>
	public List<fcDataInfoCostumeShop> GetCostumeShopDataList(int eventDungeonKey)
	{
		List<fcDataInfoCostumeShop> listData = null;
		// TryGetValue leaves the result null for an unknown dungeon key.
		_dataCostumeShop.TryGetValue(eventDungeonKey, out listData);
		return listData;
	}
	
	public fcDataInfoCostumeShop GetDataInfoCostumeShopByCostumeKey(int costumeKey)
	{
		fcDataInfoCostumeShop costume = null;
		// Searches each dungeon group in enumeration order and stops at the first row with that
		// costume key; null when none has it.
		foreach(List<fcDataInfoCostumeShop> list in _dataCostumeShop.Values)
		{
			costume = list.Find(x => x._costumeKey == costumeKey);
			if(costume != null)
				break;
		}
		
		return costume;
	}

	/// <summary>
	/// 스테이지에서 대륙맵을 그리기 위한 데이터를 셋업한다.
	/// </summary>
	/// <param name="data"></param>
	public void AddStagePlanetInfo(fcDataInfoStagePlanetInfo data)
	{
		List<fcDataInfoStagePlanetInfo> lst;
		// Planet info rows grouped by _continent in arrival order.
		if(_stage_planet_info_list.TryGetValue(data._continent, out lst) == false)
		{
			lst = new List<fcDataInfoStagePlanetInfo>();
			_stage_planet_info_list.Add(data._continent, lst);
		}
		
		lst.Add(data);
	}

	/// <summary>
	/// 지정한 대륙에 대한 스테이지 대륙맵 정보를 반환한다.
	/// </summary>
	/// <param name="continent"></param>
	/// <returns></returns>
	public List<fcDataInfoStagePlanetInfo> GetStagePlanetInfo(int continent)
	{
		List<fcDataInfoStagePlanetInfo> lst;
		// Returns the stored list itself, or null for an unknown continent.
		if(_stage_planet_info_list.TryGetValue(continent, out lst) == true)
			return lst;
		
		return null;
	}
}
