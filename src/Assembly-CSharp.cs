/*
 * Holds client-side state records for the player, the arena, jewels, region bosses, shop entries
 * and UI refresh timers, most of them plain field bags that other code fills. Several classes turn
 * a server "seconds remaining" value into an absolute local deadline by adding it to DateTime.Now,
 * then get a TimeSpan back by subtracting DateTime.Now again. fcJewelInfo resolves its static
 * jewel data, break reward group and owning hero through the fcDataManager and fcPlayerInfo
 * singletons on each Update. ArenaBattleInfo keeps five enemy score slots, and its lookups expect
 * Reset to have filled those slots first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerBasicInfo
{
	public ulong account_no;
	public ulong player_no;
	public string name = string.Empty;
	public ushort level;
	public int exp;
	public uint gold;
	public uint purchase_carat;
	public uint reward_carat;
	public ushort honor;
	public ushort stamina;
	public ushort energy;
	public uint mileage;
	public byte talent_point_index = (byte) 1;
	public int talent_point;
	public long guild_no;
	public byte guild_member_grade;
	public int guild_point;
	public short costume_level;
	public int costume_exp;
	/// <summary>
	/// Defaults to the moment the object is built, not to DateTime.MinValue.
	/// </summary>
	public DateTime preminum_endTime = DateTime.Now;
	public bool first_cashproductBuy;
	public byte visit_view_type;
	public AUTH_LEVEL authlevel;
}

public class CompanyProductClientInfo
{
	private int _key;

	private DateTime _remain_time = DateTime.Now;

	private int _craftTotal_count;

	public CompanyProductClientInfo(CompanyProductInfo original)
	{
		// The key is copied only here; Update refreshes only the deadline and count, so the key
		// stays fixed for the object's life.
		_key = original._key;
		Update(original);
	}

	public void Update(CompanyProductInfo updateInfo)
	{
		// Converts seconds remaining into an absolute deadline. For example, a _remain_time of 90
		// gives now plus 90 s, and p_Remain_time_span read 30 s later yields about 60 s.
		_remain_time = DateTime.Now.AddSeconds((double)updateInfo._remain_time);
		_craftTotal_count = updateInfo._count;
	}

	public int p_Key
	{
		get
		{
			return _key;
		}
	}

	public DateTime p_Remain_time
	{
		get
		{
			return _remain_time;
		}
	}

	public TimeSpan p_Remain_time_span
	{
		get
		{
			// This value is not clamped, so it turns negative once the deadline has passed.
			return _remain_time - DateTime.Now;
		}
	}

	public int p_CraftTotal_count
	{
		get
		{
			return _craftTotal_count;
		}
	}
}

public class ArenaBasicInfo
{
	public int _arenaStamina;
	public int _arenaRanking;
	public int _arenaRewardCarat;
	public int _arenaRewardPoint;
	public bool _arenaReq;
	public bool _isArenaAttackList = true;
}

public class ArenaEnemyScoreInfo
{
	public ulong _enemy_player_no;
	public uint _score;
	/// <summary>
	/// -1 marks a slot with no deck; Reset restores it.
	/// </summary>
	public int _deckIndex = -1;

	public ArenaEnemyScoreInfo()
	{
	}

	public ArenaEnemyScoreInfo(ulong player_no, uint score, int deckIndex)
	{
		_enemy_player_no = player_no;
		_score = score;
		_deckIndex = deckIndex;
	}

	public void Reset()
	{
		// Once reset, a slot holds player number 0, so a lookup for player 0 matches the first
		// reset slot.
		_enemy_player_no = 0uL;
		_score = 0u;
		_deckIndex = -1;
	}

	public void Copy(ArenaEnemyScoreInfo original)
	{
		_enemy_player_no = original._enemy_player_no;
		_score = original._score;
		_deckIndex = original._deckIndex;
	}
}

public class ArenaBattleInfo
{
	public List<ArenaEnemyRankInfo> _arenaEnemiesToAttack = new List<ArenaEnemyRankInfo>();
	public List<ArenaEnemyRankInfo> _arenaHistory = new List<ArenaEnemyRankInfo>();
	public float _arenaPlayerSpawnWaitSeconds;
	public float _arenaEnemySpawnWaitSeconds;
	public int _arenaReconnect_SpawnIndex = 1;
	public ArenaEnemyDeck[] _arenaEnemyDetails = new ArenaEnemyDeck[5];
	/// <summary>
	/// Both arrays start with five null entries; Reset fills every score slot, but detail entries
	/// stay null until assigned elsewhere.
	/// </summary>
	public ArenaEnemyScoreInfo[] _arenaEnemyScores = new ArenaEnemyScoreInfo[5];
	public int _selectedArrayIndex;

	public void Reset()
	{
		_arenaEnemiesToAttack.Clear();
		_arenaHistory.Clear();
		_arenaPlayerSpawnWaitSeconds = 0f;
		_arenaEnemySpawnWaitSeconds = 0f;
		_arenaReconnect_SpawnIndex = 1;
		for (int i = 0; i < _arenaEnemyScores.Length; i++)
		{
			// Missing slots are created here so the lookup loops below can dereference every entry
			// without a null check.
			if (_arenaEnemyScores[i] == null)
			{
				_arenaEnemyScores[i] = new ArenaEnemyScoreInfo();
			}
			_arenaEnemyScores[i].Reset();
		}
	}

	/// <summary>
	/// With reset true the stored wait is used up: a second call for the same side returns 0 until
	/// the field is set again.
	/// </summary>
	public float GetReconnectSpawnWaitSeconds(bool isEnemy, bool reset)
	{
		float seconds = 0f;
		if (isEnemy)
		{
			seconds = _arenaEnemySpawnWaitSeconds;
			if (reset)
			{
				_arenaEnemySpawnWaitSeconds = 0f;
			}
		}
		else
		{
			seconds = _arenaPlayerSpawnWaitSeconds;
			if (reset)
			{
				_arenaPlayerSpawnWaitSeconds = 0f;
			}
		}
		return seconds;
	}

	public uint GetEnemyScore(ulong player_no)
	{
		// A linear search over the five slots in which the first match wins. It dereferences every
		// slot, so Reset must run before any lookup.
		for (int i = 0; i < _arenaEnemyScores.Length; i++)
		{
			if (_arenaEnemyScores[i]._enemy_player_no == player_no)
			{
				return _arenaEnemyScores[i]._score;
			}
		}
		// This is the result when no slot matches, and it cannot be told apart from a real score
		// of zero.
		return 0u;
	}

	public int GetEnemyIndex(ulong player_no)
	{
		for (int i = 0; i < _arenaEnemyScores.Length; i++)
		{
			if (_arenaEnemyScores[i]._enemy_player_no == player_no)
			{
				return _arenaEnemyScores[i]._deckIndex;
			}
		}
		// -1 here means either no matching player or a matching slot that has no deck.
		return -1;
	}

	/// <summary>
	/// Returns the ArenaEnemyDeck entry rather than a score record, and skips null detail slots.
	/// </summary>
	public ArenaEnemyDeck GetEnemyScoreInfo(ulong player_no)
	{
		for (int i = 0; i < _arenaEnemyDetails.Length; i++)
		{
			if (_arenaEnemyDetails[i] != null && _arenaEnemyDetails[i]._enemy_player_no == player_no)
			{
				return _arenaEnemyDetails[i];
			}
		}
		return null;
	}
}

public class fcStarGateInfo
{
	public int sequinceIndex;
	public DateTime _startRemain = DateTime.Now;
	public DateTime _endRemain = DateTime.Now;
}

public class fcHeroEquipCostumeInfo
{
	private ushort _hero_key;

	/// <summary>
	/// Eight costume keys per hero, all zero until assigned.
	/// </summary>
	public int[] costume_key_list = new int[8];

	public fcHeroEquipCostumeInfo(ushort hero_key)
	{
		_hero_key = hero_key;
	}

	public ushort p_Hero_key
	{
		get
		{
			return _hero_key;
		}
	}
}

public class fcJewelInfo
{
	private fcDataInfoHero _herodata = null;
	private fcDataInfoJewel _jewelData;
	private int _hero_key;
	private HeroInfo _heroInfo;
	private ulong _jewel_serial_no;
	private int _currentCostumeKey;
	private ITEM_GRADE_TYPE _grade;
	/// <summary>
	/// Four slots each; the entry at index 3 of _skillLevel is what p_isGetSpecial tests.
	/// </summary>
	private int[] _skillLevel = new int[4];
	private JewelStatInfo[] _statinfo = new JewelStatInfo[4];
	private int _breakRewardGroupKey;

	public fcJewelInfo(JewelInfo info)
	{
		Update(info);
	}

	public HeroInfo p_HeroInfo
	{
		get
		{
			return _heroInfo;
		}
	}

	public fcDataInfoJewel JewelData
	{
		get
		{
			return _jewelData;
		}
	}

	public ulong p_Jewel_serial_no
	{
		get
		{
			return _jewel_serial_no;
		}
	}

	public int p_CurrentCostumeKey
	{
		get
		{
			return _currentCostumeKey;
		}
	}

	public ITEM_GRADE_TYPE p_Grade
	{
		get
		{
			return _grade;
		}
	}

	public int[] p_SkillLevel
	{
		get
		{
			return _skillLevel;
		}
	}

	public bool p_isGetSpecial
	{
		get
		{
			return _skillLevel[3] > 0;
		}
	}

	public JewelStatInfo[] p_Statinfo
	{
		get
		{
			return _statinfo;
		}
	}

	public int p_HeroKey
	{
		get
		{
			return _hero_key;
		}
	}

	public int p_BreakRewardGroupKey
	{
		get
		{
			return _breakRewardGroupKey;
		}
	}

	public string p_JewelName
	{
		get
		{
			// Builds a text key from the jewel type's enum name, so _jewelData must be non-null.
			// When hero data is cached, the result is wrapped in the belong-hero template by
			// replacing {HeroName} and {JewelName}.
			string str = fcSingleton<fcGameText>.Instance.GetText("UI_JewelType_" + _jewelData._jewel_type.ToString(), true);
			if (_herodata != null)
			{
				string text = fcSingleton<fcGameText>.Instance.GetText("UI_Jewel_BelongHero", true);
				text = text.Replace("{HeroName}", _herodata._name);
				text = text.Replace("{JewelName}", str);
				return text;
			}
			return str;
		}
	}

	public Sprite p_JewelIcon
	{
		get
		{
			return fcResourceManager.Load<Sprite>(_jewelData._iconName, fcE_Preload_Type.None, true);
		}
	}

	public Sprite p_JewelSlotIcon
	{
		get
		{
			return fcUIUtil.GetCostumeTypeIconSprite(_jewelData._slot_type);
		}
	}

	/// <summary>
	/// index must be within 0 to 3, the size of _statinfo.
	/// </summary>
	public Sprite GetJewelStatIcon(int index)
	{
		Sprite result = null;
		fcUIUtil.GetEquipment_StatType_Icon((EquipmentStatType)_statinfo[index]._type, out result);
		return result;
	}

	public string GetJewelStatString(int index)
	{
		return fcSingleton<fcGameText>.Instance.GetText("UI_Stat_" + fcUIUtil.GetHeroStatTypeByEquipmentStatType((EquipmentStatType)_statinfo[index]._type).ToString(), true);
	}

	public bool TryGetBelongHeroInfo(out HeroInfo heroinfo)
	{
		heroinfo = _heroInfo;
		return _heroInfo != null;
	}

	public bool TryGetBelongHeroData(out fcDataInfoHero herodata)
	{
		herodata = _herodata;
		return _herodata != null;
	}

	public void Update(JewelInfo info)
	{
		// The stat slots are replaced before the data lookup, so if the jewel key resolves to no
		// data, the stats are blank while every other field keeps its previous value.
		for (int i = 0; i < 4; i++)
		{
			_statinfo[i] = new JewelStatInfo();
		}
		_jewelData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoJewel>(info._jewel_key, fcE_DATAINFO_TYPE.Jewel);
		if (_jewelData != null)
		{
			_hero_key = info._hero_key;
			_jewel_serial_no = info._jewel_no;
			_currentCostumeKey = info._costume_key;
			_grade = (ITEM_GRADE_TYPE)info._grade;
			for (int j = 0; j < 4; j++)
			{
				_skillLevel[j] = info._skill_level[j];
			}
			for (int k = 0; k < 4; k++)
			{
				_statinfo[k].Copy(info._stat_info[k]);
			}
			List<fcDataInfoJewelBreak> breaks = null;
			// Picks the first break entry in the jewel's break group whose _useGrade equals this
			// grade. With no group or no match, _breakRewardGroupKey keeps its previous value,
			// which is 0 on a new object.
			if (fcSingleton<fcDataManager>.Instance._dataJewelBreakByBreakGroupKey.TryGetValue(_jewelData._breakGroupKey, out breaks))
			{
				fcDataInfoJewelBreak matchingBreak = breaks.Find((fcDataInfoJewelBreak x) => x._useGrade == (int)_grade);
				if (matchingBreak != null)
				{
					_breakRewardGroupKey = matchingBreak._rewardGroupkey;
				}
			}
			// Runs last so the cached hero info and data follow the hero key just read from info.
			UpdateHeroKey(info._hero_key);
		}
	}

	public void UpdateHeroKey(int heroKey)
	{
		_hero_key = heroKey;
		// A hero key of zero clears the cached hero info and hero data, so a jewel moved from a
		// hero to zero no longer reports a hero through TryGetBelongHero*.
		if (_hero_key != 0)
		{
			_heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(_hero_key);
			_herodata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_hero_key, fcE_DATAINFO_TYPE.Hero);
		}
		else
		{
			_heroInfo = null;
			_herodata = null;
		}
	}

	public void UpdateCostumeKey(int costuemKey)
	{
		_currentCostumeKey = costuemKey;
	}
}

public class fcRegionBossData
{
	public long _region_boss_no;

	public RegionBossInfo _region_boss_info;

	public RegionBossDetailInfo _region_boss_detail_info;

	public List<RegionBossRank> _region_boss_rank_info = new List<RegionBossRank>();

	public fcDataInfoRegionBossData _data_region_boss;

	public fcDataInfoMonster _data_monster;

	public string _user_name = string.Empty;

	public bool _game_over;

	public int _result_point;

	public TimeSpan Update()
	{
		// Requires _region_boss_info to be set. The remaining time is measured against the local
		// clock.
		TimeSpan timeSpan = _region_boss_info._end_time - DateTime.Now;
		if (timeSpan.TotalSeconds <= 0.0)
		{
			// _game_over is only ever set to true here, never cleared, so a boss that has ended
			// stays over.
			_game_over = true;
		}
		return timeSpan;
	}

	public void CheckGameOver()
	{
		// A reward that can be received ends the game at once; otherwise the clock check in Update
		// decides, and its TimeSpan is discarded.
		if (_region_boss_info._is_able_receive_reward)
		{
			_game_over = true;
		}
		else
		{
			Update();
		}
	}
}

public class fcPresentNoticeUpdateInfo
{
	public DateTime _dtUpdateTime = DateTime.Now;

	private bool _isLock;

	private int _existPresentCount;

	private int _notifyPresentCount;

	private bool _isShowMore;

	public bool isLock
	{
		get
		{
			return _isLock;
		}
		set
		{
			_isLock = value;
		}
	}

	public DateTime dtUpdateTime
	{
		get
		{
			return _dtUpdateTime;
		}
		set
		{
			_dtUpdateTime = value;
		}
	}

	public int existPresentCount
	{
		get
		{
			return _existPresentCount;
		}
		set
		{
			_existPresentCount = value;
		}
	}

	public int notifyPresentCount
	{
		get
		{
			return _notifyPresentCount;
		}
		set
		{
			_notifyPresentCount = value;
		}
	}

	public int presentCount
	{
		get
		{
			// The total of both counters, which IsUpdateTimeInfo uses to decide whether presents
			// are pending.
			return _existPresentCount + _notifyPresentCount;
		}
	}

	public bool isShowMore
	{
		get
		{
			return _isShowMore;
		}
		set
		{
			_isShowMore = value;
		}
	}

	/// <summary>
	/// Returns true only when unlocked, strictly past dtUpdateTime, and with no counted presents.
	/// For example, after the deadline with 0 existing and 2 notified presents, it still returns
	/// false.
	/// </summary>
	public bool IsUpdateTimeInfo()
	{
		if (_isLock)
		{
			return false;
		}
		if (DateTime.Now <= dtUpdateTime)
		{
			return false;
		}
		if (presentCount > 0)
		{
			return false;
		}
		return true;
	}

	public void Reset()
	{
		_isLock = false;
		// Sets the deadline to now, so IsUpdateTimeInfo can return true as soon as the clock moves
		// past it.
		_dtUpdateTime = DateTime.Now;
		_existPresentCount = 0;
		_notifyPresentCount = 0;
		isShowMore = false;
	}
}

public class fcEventConeectInfo
{
	public DateTime _dtUpdateTime = DateTime.Now;

	public DateTime dtUpdateTime
	{
		get
		{
			return _dtUpdateTime;
		}
		set
		{
			_dtUpdateTime = value;
		}
	}

	public bool IsUpdateTimeInfo()
	{
		// Becomes true only once the current time is strictly after the stored time.
		if (DateTime.Now <= dtUpdateTime)
		{
			return false;
		}
		return true;
	}

	public void Reset()
	{
		// Unlike the present notice Reset, this pushes the next allowed update 15 seconds ahead.
		_dtUpdateTime = DateTime.Now.AddSeconds(15.0);
	}
}

public class fcTrainingInfo
{
	private int _mode;
	private int _grade;
	private int _time;

	public int p_Mode
	{
		get
		{
			return _mode;
		}
	}

	public int p_Grade
	{
		get
		{
			return _grade;
		}
	}

	public int p_Time
	{
		get
		{
			return _time;
		}
	}

	/// <summary>
	/// Overwrites all three values together, with no range checks.
	/// </summary>
	public void Update(int mode, int grade, int time)
	{
		_mode = mode;
		_grade = grade;
		_time = time;
	}
}

public class fcLastMiniMapInfo_StageBoss
{
	/// <summary>
	/// Difficulty and scroll rate default to 1 until SetData supplies values.
	/// </summary>
	private int _difficulty = 1;

	private int _lastStageBossStageKey;

	private float _lastMiniMapScroll_rate = 1f;

	public float p_Scroll_rate
	{
		get
		{
			return _lastMiniMapScroll_rate;
		}
	}

	public int p_Difficute
	{
		get
		{
			return _difficulty;
		}
	}

	public int p_LastStageBossStageKey
	{
		get
		{
			return _lastStageBossStageKey;
		}
	}

	public void SetStageKey(int stageKey)
	{
		_lastStageBossStageKey = stageKey;
	}

	public void SetData(float rate, int difficulty)
	{
		_lastMiniMapScroll_rate = rate;
		_difficulty = difficulty;
	}

	/// <summary>
	/// Clears only the stage key; the scroll rate and difficulty survive.
	/// </summary>
	public void Reset()
	{
		_lastStageBossStageKey = 0;
	}
}

public class fcCostumeShopInfo
{
	public ulong _event_no;
	public fcDataInfoCostumeShop _dataCostumeShop = null;
	public fcDataInfoCostume _costumeData = null;
	public fcDataInfoCashShop _cashShopData = null;

	public fcCostumeShopInfo(ulong event_no, fcDataInfoCostumeShop dataCostumeShop)
	{
		_event_no = event_no;
		// The costume is resolved from the shop row's costume key when the object is built;
		// _cashShopData is not set by this constructor.
		_costumeData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(dataCostumeShop._costumeKey, fcE_DATAINFO_TYPE.Costume);
		_dataCostumeShop = dataCostumeShop;
	}

	public void BuyReqPopup()
	{
		// Opens the purchase popup, passing the event number, costume data and shop row together
		// with a true flag.
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_EventCostumePurchasePopup, new fcUI_EventCostumePurchasePopup.BuyCostumeShopReqData(_event_no, _costumeData, _dataCostumeShop, true), fcE_Canvas_SortOrder.Popup);
	}
}
