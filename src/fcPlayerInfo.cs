/*
 * Holds the client-side state of the player as a singleton: heroes, items, equipment, jewels and
 * costumes, hero decks, quests, stamina, shop and pension purchases, rankings, presents and event
 * data. Server results come in through Add, Set and Update methods. These mostly copy into an
 * existing entry, so objects already handed out see the new values, or else insert a new one, and
 * the getters return the live collections. Heroes are indexed both by hero_no and by hero_key, and
 * AddHeroInfo and RemoveHeroInfo keep those maps and the worn-costume map in step. Initialization
 * must run before any deck method because it allocates the deck rows, and Clear calls it as its
 * first step before emptying collections.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Members also reach this object through fcSingleton&lt;fcPlayerInfo&gt;.Instance. The static
/// IsOpenContents needs that path because it has no this, and the instance methods mix both forms.
/// </summary>
public class fcPlayerInfo : fcSingleton<fcPlayerInfo> 
{
	//////////////////////////////////////////////////////////////////////////////////////////
	// public memebers
	//////////////////////////////////////////////////////////////////////////////////////////
    public PlayerBasicInfo        playerBasicInfo         = new PlayerBasicInfo();
    /// <summary>
    /// Arena rank, reward carat, stamina and the request flag are written by SetArenaInfos and
    /// SetArenaStamina. Clear does not reset this object.
    /// </summary>
    public ArenaBasicInfo         arenaBasicInfo          = new ArenaBasicInfo();
    /// <summary>
    /// Holds the arena target list and the history list. SetArenaEnemies swaps in a new target list
    /// object, and Clear calls Reset on this object.
    /// </summary>
    public ArenaBattleInfo        arenaBattleInfo         = new ArenaBattleInfo();
	public List<ulong>			  _lstReconnect_HeroSpawnComplete = new List<ulong>();

	// 영웅탭 스토리
	private int 				  _shortcutHeroStoryKey = 0;
	/// <summary>
	/// HeroStoryState.Count is the value for no shortcut. Clear puts the key and state back to 0
	/// and Count.
	/// </summary>
	private HeroStoryState		  _shortcutHeroStoryState = HeroStoryState.Count;

	/// <summary>
	/// Read and written only through isJackpotPresent. Clear leaves it unchanged.
	/// </summary>
	private byte 				  _is_jackpot_present = 0; 			// 보상 메일에 첨부된 잭팟 이펙트 표현 관련 값

	private int _eventsInProgressCount = 0;				// 이벤트에 대한 시작과 끝을 특정시점에더 비교하기 힘들기 때문에... 진행중인 이벤트 갯수로 활동중인 이벤트 파악 -> 미니맵 uifx
	private int _eventDungeonProgressCount = 0;						// 진행중인 이벤트던전 갯수 -> 미니맵 uifx
	public bool            _is_developer = false;
	/// <summary>
	/// Matched case-insensitively by Is_Korea_ForKakao and p_is_east_asia. Clear keeps the value.
	/// </summary>
	public string _user_country = "KR";
	public SystemLanguage _user_language = SystemLanguage.Korean;

	/// <summary>
	/// Holds the access key behind p_access_key. Clear zeroes only gamePlayNo here, so the access
	/// key survives a Clear.
	/// </summary>
	private fcGameServerInfo _game_server_info = new fcGameServerInfo();
	
	//////////////////////////////////////////////////////////////////////////////////////////
	//////////////////////////////////////////////////////////////////////////////////////////

	//////////////////////////////////////////////////////////////////////////////////////////
	// membmer variable
	//////////////////////////////////////////////////////////////////////////////////////////	
	//////////////////////////////////////////////////////////////////////////////////////////
	//////////////////////////////////////////////////////////////////////////////////////////

	const float _CHECKTIME = 60f;
	
    /////////////////////////////////////////////////////////////////////////////////////////////
    
	//////////////////////////////////////////////////////////////////////////////////////////
	// 초기화
	public void Initialization ()
	{
		// Each call allocates fresh rows, so any deck contents from before are dropped, and Clear
		// relies on this. Rows below Adventure get 5 slots and the four named deck types get 10.
		// An index above Adventure that matches none of them keeps a null row.
		for (int i = 0; i < _deckInfo.Length; i++)
		{
			// SetHeroDeck writes exactly 5 slots into these rows, which matches this size.
			if(i < (int)HeroDeckType.Adventure)
			{
				_deckInfo[i] = new HeroInfo[5];
			}
			else if(i == (int)HeroDeckType.Adventure)
			{
				_deckInfo[i] = new HeroInfo[10];
			}
			else if(i == (int)HeroDeckType.Arena)
			{
				_deckInfo[i] = new HeroInfo[10];
			}
            else if (i == (int)HeroDeckType.WorldBoss)
            {
                _deckInfo[i] = new HeroInfo[10];
            }
            else if (i == (int)HeroDeckType.GuildBattle)
            {
                _deckInfo[i] = new HeroInfo[10];
            }
		}

		//각 덱 인덱스에 따른 마지막으로 선택한 덱 슬롯 인덱스 초기화
		for (int i = 0; i < (int)StageType.Count; ++i)
		{
			// Removing and re-adding sets every StageType key below Count to deck slot 0. After
			// Initialization each stage type has an entry, and GetContentUseHeroDeckIndex returns
			// 0 for it.
			if (_dicLastContentUseDeckSlotIndex.ContainsKey(i))
				_dicLastContentUseDeckSlotIndex.Remove(i);
			
			_dicLastContentUseDeckSlotIndex.Add(i, 0);
		}
	}

	// 스테이지 기록 정보 추가
	private Dictionary<int, StageRecordInfo> _dicStageRecord = new Dictionary<int, StageRecordInfo>();
	/// <summary>
	/// Upsert keyed by _continent. An existing record is copied into, so callers already holding it
	/// see the update. Otherwise a new StageRecordInfo built from the argument is stored, not the
	/// argument itself.
	/// </summary>
	public void SetStageRecord(StageRecordInfo stage_record)
	{
		StageRecordInfo info = null;
		if (_dicStageRecord.TryGetValue(stage_record._continent, out info))
		{
			info.Copy(stage_record);
		}
		else
		{
			info = new StageRecordInfo(stage_record);
			_dicStageRecord.Add(stage_record._continent, info);
		}
	}

	/// <summary>
	/// Never returns null. An unknown continent yields a default record (Normal difficulty, region
	/// 1, stage 0, not cleared) that is not added to the map, so changes to it are lost and the
	/// next call builds another.
	/// </summary>
	public StageRecordInfo GetStageRecord(int contienet)
	{
		StageRecordInfo stage_record = null;
		if (_dicStageRecord.TryGetValue(contienet, out stage_record))
		{
			return stage_record;
		}
		else
		{
			stage_record		= new StageRecordInfo();
			stage_record._continent	= (byte)contienet;
			stage_record._difficulty	= (byte)StageDifficulty.Normal;
			stage_record._region		= (byte)1;
			stage_record._stage		= (byte)0;
			stage_record._is_clear	= false;
		}

		return stage_record;
	}

	//플레이어가 가장 마지막으로 진행한 스테이지 획득
	public StageRecordInfo GetLastStageRecord()
	{
		// Walks continents 1 through _max_continent_number and returns the first record not yet
		// cleared. Example: with continents 1 and 2 cleared and 3 not, the result is continent 3.
		// If all are cleared, the last continent's record comes back. If the maximum is 0, the
		// loop never runs and continent 1's record is returned.
		StageRecordInfo stageRecord = this.GetStageRecord((int)ContinentType.Continent_1);

		for (int i = 0; i < fcSingleton<fcDataManager>.Instance._other_data._max_continent_number; i++)
		{
			int contienet = i + 1;

			stageRecord = this.GetStageRecord(contienet);

			if (stageRecord._is_clear)
			{
				continue;
			}
			else
			{
				return stageRecord;
			}
		}

		return stageRecord;
	}

    /// <summary>
    /// Primary hero store keyed by hero_no. _dicHeroListByKey maps hero_key to the hero_no stored
    /// here, and _dicHeroEquipCostumeList uses the same keys as this map.
    /// </summary>
    private Dictionary<ulong, HeroInfo> _dicHeroList = new Dictionary<ulong, HeroInfo>();		//[key] index에 해당 hero_no 아이템

    // 장비를 들고 있는 영웅들의 리스트.
    //CSV파일의 key값으로 찾을 일이 잦아 새로 만듦
    private Dictionary<int, ulong> _dicHeroListByKey = new Dictionary<int, ulong>();			//[key] index에 해당 hero_no 아이템 

    // 의상 착용 중인 영웅들.
    private Dictionary<ulong, fcHeroEquipCostumeInfo> _dicHeroEquipCostumeList = new Dictionary<ulong, fcHeroEquipCostumeInfo>();


    /// <summary>
    /// Keyed by skill_key. SetSkillInfo copies into existing entries, and the passive recalculation
    /// methods call CalcStat on entries in place.
    /// </summary>
    private Dictionary<int, HeroSkillInfo> _dicHeroSkillInfo = new Dictionary<int, HeroSkillInfo>();   //[key] 영웅 스킬 

    /// <summary>
    /// Holds one serial number per item key. SetItemKey overwrites, so when two serials share a
    /// key, the last one added is what GetItemInfoByItemKey finds.
    /// </summary>
    private Dictionary<uint, ulong> _dicItemListByKey = new Dictionary<uint, ulong>();  // [key] item_key
    /// <summary>
    /// Keyed by serial number. AddItemInfo ignores entries whose serial or key is 0.
    /// </summary>
    private Dictionary<ulong, ItemInfo> _dicItemList = new Dictionary<ulong, ItemInfo>();		//[key] item_no
    /// <summary>
    /// Keyed by serial_no. An entry with hero_no 0 counts as not worn in the capacity checks.
    /// </summary>
    private Dictionary<ulong, EquipmentInfo> _dicEquipmentList = new Dictionary<ulong, EquipmentInfo>();	//[key] equipment_no



    /// <summary>
    /// Nine decks indexed by HeroDeckType. The inner arrays are created in Initialization, so use
    /// before that sees null rows.
    /// </summary>
    private HeroInfo[][] _deckInfo = new HeroInfo[(int)HeroDeckType.Count][];		//[deckIndex][slotIndex]
	//컨텐츠 덱 맵
	//1차 [각 컨텐츠 타입] 2차 [해당 컨텐츠 타입에서 선택된 덱 슬롯 인덱스]
	private Dictionary<int, int> _dicLastContentUseDeckSlotIndex = new Dictionary<int, int>();	//[key] 컨텐츠타입

    /// <summary>
    /// Hero numbers in the defense deck. AddHeroDefenseDeck allows at most 30, no duplicates, and
    /// each hero must exist in _dicHeroList when it is added.
    /// </summary>
    private List<ulong> _lstHeroDefenseDeck = new List<ulong>();

	/// <summary>
	/// Clear resets this object through its Reset method rather than replacing it.
	/// </summary>
	public fcLastMiniMapInfo_StageBoss _lastMiniMapInfo_StageBoss = new fcLastMiniMapInfo_StageBoss();


    //스테이지에서 선출된 영웅 리스트
    private ulong[] _heroDefenseBattleDeck = new ulong[5];

    //웨이브를 통해 보여질 영웅들
    private List<ulong> _lstHeroDefenseBattleNextCard = new List<ulong>();


    /// <summary>
    /// Exposed with a setter through outpostInfo, so the object can be swapped from outside. Clear
    /// does not touch it.
    /// </summary>
    private OutpostInfo _outpostInfo = new OutpostInfo();


	/////// actvie quest 
	///////////////////////////////////////////////////////////////////////////////////
	protected List<ActiveQuestInfo>			_lstActiveQuestInfo = new List<ActiveQuestInfo>();

    // fav hero
    private Dictionary<int, List<FavoriteHeroRankInfo>> _lstFavoriteHeroRankWorldBoss = new Dictionary<int, List<FavoriteHeroRankInfo>>();       // [key] age
    /// <summary>
    /// Unlike the keyed favorite maps around it, the arena ranking is one flat list.
    /// </summary>
    private List<FavoriteHeroRankInfo> _lstFavoriteHeroRankArena = new List<FavoriteHeroRankInfo>();
    private Dictionary<int, List<FavoriteHeroRankInfo>> _lstFavoriteHeroRankOutpost = new Dictionary<int, List<FavoriteHeroRankInfo>>();		//[key] 성 타입
    private Dictionary<int, List<FavoriteHeroRankInfo>> _lstFavoriteHeroRankAdventure = new Dictionary<int, List<FavoriteHeroRankInfo>>();		//[key] 스테이지 연령

    /// <summary>
    /// The matching IsUpdateFavoriteHeroRank method compares each stamp by day of month only.
    /// </summary>
    private DateTime _dtFavoriteHeroRankWorldBoss = DateTime.Now;
    private DateTime _dtFavoriteHeroRankArena = DateTime.Now;
    private DateTime _dtFavoriteHeroRankOutpost = DateTime.Now;
    private DateTime _dtFavoriteHeroRankAdventure = DateTime.Now;
	
	/// <summary>
	/// Region quests nested by continent, then by region. AddRegionQuestInfo stores the first
	/// object it receives for a pair and copies later data into it.
	/// </summary>
	protected Dictionary<int, Dictionary<int, RegionQuestInfo>>		_dicRegionQuestInfo      = new Dictionary<int, Dictionary<int, RegionQuestInfo> >();
	/// <summary>
	/// Starts as a standalone object. SetCurrrentRegionQuestInfo replaces it with the stored object
	/// from _dicRegionQuestInfo, so both then refer to the same instance.
	/// </summary>
	protected RegionQuestInfo       _curRegionQuestInfo      = new RegionQuestInfo();

    // event
    private fcEventConeectInfo          _eventConeectInfo       = new fcEventConeectInfo();
    /// <summary>
    /// Clear resets this object through its Reset method.
    /// </summary>
    private fcPresentNoticeUpdateInfo   _presentNoticeUpdateInfo = new fcPresentNoticeUpdateInfo();
	
	
	//online contensts depending on ingame time
	private AttendInfo                      _attendanceInfo         = new AttendInfo();
	/// <summary>
	/// GetAbleReceiveIngameTimeRewardCount reads the accumulated in-game time and which rewards
	/// were received from here.
	/// </summary>
	private InGameTimeRewardInfo            _ingameTimeRewardInfo   = new InGameTimeRewardInfo();

	private fcCommunityInfo					_community_info		= new fcCommunityInfo();

	/// <summary>
	/// AddRegionReward keeps at most one entry per continent and region pair by looking it up
	/// through GetRegionReward.
	/// </summary>
	private List<RegionRewardInfo>	_region_reward_list		= new List<RegionRewardInfo>();
	private DateTime 				_region_reward_reset_time = DateTime.Now;
	/// <summary>
	/// UpdateRewardOnCountQuestAndAchievement recomputes these counts from scratch, and Clear sets
	/// them to zero.
	/// </summary>
	protected int					_rewardOnQuestCount;
	protected int					_rewardOnAchievementCount;

	/// <summary>
	/// Ranking pages keyed by a page index. AddOutpostRankingData and ClearOutpostRankingData act
	/// on the page named by _outpostRankingIndex or _outpostFriendRankingIndex.
	/// </summary>
	private Dictionary<int, List<OutpostRankingBoardInfo>> _lstOutpostRankingBoard = new Dictionary<int, List<OutpostRankingBoardInfo>>();
	private Dictionary<int, List<OutpostRankingBoardInfo>> _lstOutpostFriendRankingBoard = new Dictionary<int, List<OutpostRankingBoardInfo>>();

	/// <summary>
	/// Clear does not empty the two adventurer boards.
	/// </summary>
	private List<PlayerLevelRankingBoardInfo> _lstAdventurerRankingBoard = new List<PlayerLevelRankingBoardInfo>();
	private List<PlayerLevelRankingBoardInfo> _lstAdventurerFriendRankingBoard = new List<PlayerLevelRankingBoardInfo>();

	private List<ArenaRankingBoardInfo> _lstArenaRankingBoard = new List<ArenaRankingBoardInfo>();
	private List<ArenaRankingBoardInfo> _lstArenaFriendRankingBoard = new List<ArenaRankingBoardInfo>();

	/// <summary>
	/// Paged like the outpost boards, with _worldBossRankingIndex and _worldBossFriendRankingIndex
	/// choosing the page.
	/// </summary>
	private Dictionary<int, List<WorldBossRankingBoardInfo>> _lstWorldBossRankingBoard = new Dictionary<int, List<WorldBossRankingBoardInfo>>();
	private Dictionary<int, List<WorldBossRankingBoardInfo>> _lstWorldBossFriendRankingBoard = new Dictionary<int, List<WorldBossRankingBoardInfo>>();

	private List<NotoriousBossRankingBoardInfo> _lstNotoriousBossRankingBoard = new List<NotoriousBossRankingBoardInfo>();
	private List<NotoriousBossRankingBoardInfo> _lstGuildBattleRankingBorad = new List<NotoriousBossRankingBoardInfo>();

	/// <summary>
	/// Current page for outpost ranking writes. Set it before calling AddOutpostRankingData so rows
	/// land on the intended page.
	/// </summary>
	private int _outpostRankingIndex;
	private int _outpostFriendRankingIndex;
	private int _worldBossRankingIndex;
	private int _worldBossFriendRankingIndex;
	private int _guildRankingIndex;

	private List<int> _lstCollectNewStoryBook = new List<int>();

	/// <summary>
	/// Raw stored login type. p_login_type can report a different value.
	/// </summary>
	public eLOGIN_TYPE _login_type = eLOGIN_TYPE.NONE;
	
	protected   List<HeroStoryInfo>				 _lstHeroStory = new List<HeroStoryInfo>();

	private PlayerTalentInfo    _playerTalentInfo   = new PlayerTalentInfo();
	/// <summary>
	/// Keyed by region boss number. RefreshRegionBossData rebuilds _region_boss_display_list from
	/// its values.
	/// </summary>
	public Dictionary<long, fcRegionBossData> _region_boss_info_list = new Dictionary<long, fcRegionBossData>();		// 진행중인 리전 보스 정보
	public List<fcRegionBossData> _region_boss_display_list = new List<fcRegionBossData>();		// 진행중인 리전 보스 정보

	/// <summary>
	/// One StaminaInfo per stamina type. SetStaminaInfo copies into an existing entry, so
	/// references returned by GetStaminaInfo stay current.
	/// </summary>
	protected   Dictionary<STAMINA_TYPE, StaminaInfo> _dicStaminaInfo = new Dictionary<STAMINA_TYPE, StaminaInfo>();       // 체력

	/// <summary>
	/// Presents are grouped by the call type that fcUIUtil.GetPresentCallType gives. A group's list
	/// is created when its first present arrives.
	/// </summary>
	private Dictionary<PRESENT_CALL_TYPE, List<PresentInfo>>            _dicPresentInfo = new Dictionary<PRESENT_CALL_TYPE, List < PresentInfo >>();
	private Dictionary<PRESENT_CALL_TYPE, byte>		_dicPresentViewMore = new Dictionary<PRESENT_CALL_TYPE, byte>();
	
	/// <summary>
	/// Null until assigned. Clear sets it back to null.
	/// </summary>
	[HideInInspector]
	public RepeatBattleInfo _repeat_battle_info = null;

    /// <summary>
    /// AddPlayerBuff with one buff keeps a single entry per _key, while the list overload appends
    /// without that check. UpdatePlayerBuff drops expired entries.
    /// </summary>
    private List<PlayerBuffInfo> _player_buff = new List<PlayerBuffInfo>();

    /// <summary>
    /// SetReplayMainStoryList replaces the whole contents.
    /// </summary>
    private List<fcDataInfoStage> _lstReplayMainStory = new List<fcDataInfoStage>();

	// 스타게이트
	private Dictionary<ulong, fcJewelInfo> _dicJewelInfo = new Dictionary<ulong, fcJewelInfo>();
    /// <summary>
    /// AddCostumeInfo appends with no duplicate check, and lookups return the first match.
    /// </summary>
    private List<CostumeInfo> _lstCostumeInfos = new List<CostumeInfo>();
    /// <summary>
    /// Adding through AddCostumeJewelInfo keeps at most one entry per hero key and costume key
    /// pair.
    /// </summary>
    private List<fcCostumeJewelInfo> _lstCostumeJewelInfo = new List<fcCostumeJewelInfo>();

    public List<AdventureInfo> _adventure_info_list = new List<AdventureInfo>();


	// 스타게이트
	public fcStarGateInfo	_starGateInfo = new fcStarGateInfo();	//항상 갱신될 필요가 없을듯함...
	/// <summary>
	/// Hero keys used at the star gate. AddStartGateUseHero skips keys already present.
	/// </summary>
	public List<ushort>		_startGate_useHerokey = new List<ushort>();


	//이벤트 던전 
	private List<EventContentsInfo>		_lstEventContents		= new List<EventContentsInfo>();
	private DateTime					_lastClosingContensEventTime = DateTime.Now;
	private fcTrainingInfo				_currentTrainingInfo = new fcTrainingInfo();
	
	private List<EventDungeonInfo>		_lstEventDungeon		= new List<EventDungeonInfo>();			// 이벤트 던전
	/// <summary>
	/// Shop entries built from data for each event dungeon that had already started when
	/// AddEventDungeonInfo ran.
	/// </summary>
	private List<fcCostumeShopInfo>		_lstCurrentEventDungeonCostumeInfo = new List<fcCostumeShopInfo>();
	private DateTime					_lastClosingEventDungeonTime = DateTime.Now;

	// 이벤트 던전 Detail
	private List<EventDungeonDetailInfo>_lstEventDungeonDetail	= new List<EventDungeonDetailInfo>();
	/// <summary>
	/// Clear replaces this with a new object rather than resetting it, so references obtained
	/// earlier keep the old data.
	/// </summary>
	private EventDungeonDetailInfo		_currentEventDungeonInfo= new EventDungeonDetailInfo();

    // 제조
    protected Dictionary<int, CompanyProductClientInfo> _companyProductInfo = new Dictionary<int, CompanyProductClientInfo>();
	/// <summary>
	/// Count per company key. SetCanMakeProductCount overwrites, and GetCanMakeProductCount reports
	/// whether the key was ever set.
	/// </summary>
	private Dictionary<int, int> _canMakeProductCount = new Dictionary<int, int>();

    // 상점
    protected List<ShopFreeProductInfo> _lstShopFreeProductInfo = new List<ShopFreeProductInfo>();
	
    private ShopFixedHeroProductMainInfo    _shopFixedHeroProductMainInfo = new ShopFixedHeroProductMainInfo();
    /// <summary>
    /// Only accepts products whose _seq_no matches _shopFixedHeroProductMainInfo, so the main info
    /// must be set first.
    /// </summary>
    private Dictionary<int, ShopFixedHeroProductInfo> _dicShopFixedHeroProductInfo = new Dictionary<int, ShopFixedHeroProductInfo>();

	private List<ShopTermInfo>				_lstShop_TermInfo = new List<ShopTermInfo>();
	
    private ShopJewelMainInfo _jewelShopMainInfo = new ShopJewelMainInfo();
    /// <summary>
    /// Same rule as the fixed hero products: UpdateJewelShopProduct drops products whose _seq_no
    /// differs from _jewelShopMainInfo.
    /// </summary>
    private Dictionary<int, ShopJewelProductInfo> _dicShopJewelProduct = new Dictionary<int, ShopJewelProductInfo>();
	
    private List<CashShopAccountPensionInfo> _lstCashShop_AccountPensionInfo = new List<CashShopAccountPensionInfo>();
    /// <summary>
    /// Timers matching _lstCashShop_AccountPensionInfo by product key. UpdateDeltaShopProductInfo
    /// removes a timer once it is exhausted but leaves the account pension entry in place.
    /// </summary>
    private List<CashPensionTimeInfo> _accountPensionTimeInfos = new List<CashPensionTimeInfo>();
    private List<CashShopAccountGrowthInfo> _lstCashShop_AccountGrowthInfo = new List<CashShopAccountGrowthInfo>();
    private List<CashShopTermInfo> _lstCashShop_TermInfo = new List<CashShopTermInfo>();
	
    private List<CashShopTermPensionInfo> _lstCashShop_TermPensionInfo = new List<CashShopTermPensionInfo>();
    /// <summary>
    /// Timers for term pensions. When one is removed, its CashShopTermPensionInfo is removed too.
    /// </summary>
    private List<CashPensionTimeInfo> _TermPensionTimeInfos = new List<CashPensionTimeInfo>();

	/// <summary>
	/// Limits UpdateDeltaShopProductInfo to one pass per _CHECKTIME seconds unless it is called
	/// with immediately set.
	/// </summary>
	private fcSimpleTimer              _shopUpdateCheck = new fcSimpleTimer();
	////////////////////////////////
	
	//초대이벤트 
	private List<fcSpamInviteInfo>				_lstSpamInviteInfo = new List<fcSpamInviteInfo>();
	/// <summary>
	/// One entry per recommend index from One to Three, created on demand by
	/// UpdateRecommendRewardInfo.
	/// </summary>
	private List<fcRecommendPlayerInfo>			_lstRecommendPlayerInfo = new List<fcRecommendPlayerInfo>();

	private List<fcKaKaoInviteAcceptInfo>		_lstKakaoInviteAcceptInfo = new List<fcKaKaoInviteAcceptInfo>();
	/// <summary>
	/// Entries are matched by user id string. AddKaKaoInviteUserInfo can clear the list when a new
	/// listing starts.
	/// </summary>
	private List<fcKakaoInviteUserInfo>			_lstKaKaoInviteUserInfo = new List<fcKakaoInviteUserInfo>();

	private bool		_recommended = false;				//추천인 등록 여부
	private int			_recommednTotalCount = 0;			//추천 받은수
	private int			_canGetRecommendRewardCount = 0;	//추천 받을수 있는 보상수

	//////////////////////////////////////////////////////////////////////////////////////////
	// public methods
	//////////////////////////////////////////////////////////////////////////////////////////
	public void SetJewelInfo(JewelInfo info, bool Initialize = false) // 기본적으로 장비 정보는 한번만 받은 후 이벤트 처리로 리턴 받을 것을 권장함.
	{
		// Upserts by _jewel_no, then brings the hero's jewel slot in line with the jewel's
		// costume. With Initialize set, SetJewelByEquipHero only attaches and never detaches.
		fcJewelInfo target = null;
		if(_dicJewelInfo.TryGetValue(info._jewel_no, out target))
		{
			target.Update(info);
		}
		else
		{
			target = new fcJewelInfo(info);
			_dicJewelInfo.Add(info._jewel_no, target);
		}
		
		SetJewelByEquipHero(target.p_HeroInfo, target, Initialize);	// 영웅이 가지고 있는 의상 정보 갱신처리
	}
	
	/// <summary>
	/// Detaching before the Remove matters. The ulong overload of DetachCostumeJewelByHero looks
	/// the jewel up by serial again; after removal that lookup returns null and the detach does
	/// nothing. A serial that is not present is a no-op.
	/// </summary>
	public void RemoveJewelInfo(ulong serialno)
	{
		//영웅이 가지고 있는 의상 정보중 해당 serial_no를 가진것이 있을 경우 초기화
		if(_dicJewelInfo.ContainsKey(serialno) && _dicJewelInfo[serialno].p_CurrentCostumeKey > 0)
		{
			DetachCostumeJewelByHero(_dicJewelInfo[serialno].p_HeroInfo, serialno);
		}
		_dicJewelInfo.Remove(serialno);
	}
	
	/// <summary>
	/// Returns null for an unknown serial.
	/// </summary>
	public fcJewelInfo GetJewelInfo(ulong serialno)
	{
		fcJewelInfo target = null;
		_dicJewelInfo.TryGetValue(serialno, out target);
		return target;
	}
	
	/// <summary>
	/// 영웅에 착용한 보석 리스트
	/// </summary>
	/// <returns>The hero equip jewel list.</returns>
	/// <param name="herokey">Herokey.</param>
	public List<fcJewelInfo> GetHeroEquipJewelListALL(int herokey)
	{
        // Builds a new list on each call from every nonzero serial in the hero's lstJewel,
        // skipping serials missing from _dicJewelInfo. An unknown hero key gives an empty list.
        List<fcJewelInfo> targetlist = new List<fcJewelInfo>();
		
		HeroInfo info = GetHeroInfoByKey(herokey);
        
        if(info != null)
        {
            foreach(ulong serialno in info.lstJewel.Values)
            {
                if(serialno > 0)
                {
                    fcJewelInfo jewelInfo = GetJewelInfo(serialno);
                    if(jewelInfo != null)   targetlist.Add(jewelInfo);
                }
            }
        }
		
		return targetlist;
	}
	
	/// <summary>
	/// 영웅에 장착중인 보석중 의상 보석 리스트.
	/// </summary>
	/// <returns>The hero current equip costume jewel list.</returns>
	/// <param name="herokey">Herokey.</param>
	public List<fcJewelInfo> GetHeroCurrentEquipCostumeJewelList(int herokey, CostumeType ignoreCostumePart = CostumeType.Count)
	{
		// Returns an empty list when the hero has no worn-costume record.
		fcHeroEquipCostumeInfo equipCostumeInfo = GetHeroEquipCostumeInfoByKey(herokey);
		List<fcJewelInfo> targetlist            = new List<fcJewelInfo>();
		
		if(equipCostumeInfo == null)    return targetlist;
		
		// 착용 보석 전체
		List<fcJewelInfo> hero_equip_jewel_list = GetHeroEquipJewelListALL(herokey);
		HeroInfo heroInfo                     = GetHeroInfoByKey(herokey);
		
		// For each worn costume key, takes the first jewel whose current costume key matches, and
		// drops it if its slot type equals ignoreCostumePart. Example: keys {12, 0, 40} with
		// jewels on costumes 12 and 40 yield both jewels, or only one if the other sits in the
		// ignored slot type. The default CostumeType.Count excludes none unless a slot type equals
		// Count.
		for(int i = 0; i < equipCostumeInfo.costume_key_list.Length; i++)
		{
			if(equipCostumeInfo.costume_key_list[i] == 0)   continue;
			
			int equipjewel_list_index = hero_equip_jewel_list.FindIndex(item => item.p_CurrentCostumeKey == equipCostumeInfo.costume_key_list[i]);
			if(equipjewel_list_index > -1)
			{
				//슬롯 타입 검사를 이곳에서 진행 코스튬 타입에따라 착용 제외할 경우.
				if(hero_equip_jewel_list[equipjewel_list_index].JewelData._slot_type != ignoreCostumePart)	targetlist.Add(hero_equip_jewel_list[equipjewel_list_index]);
			}
		}
		return targetlist;
	}
	// 영웅이 보유한 의상 정보
	public CostumeInfo GetHeroOwnCostumeInfo(int hero_key, int costume_key)
	{
		// Returns the first match only, or null when the hero does not own that costume.
		return _lstCostumeInfos.Find(x => x._hero_key == hero_key && x._costume_key == costume_key);
	}

	public bool TryGetCostumeJewelInfo(int hero_key, int costume_key, out fcCostumeJewelInfo info)
	{
		// True when a jewel record exists for this hero and costume; info is null otherwise.
		info = _lstCostumeJewelInfo.Find(x => x.p_Hero_key == hero_key && x.p_CurrentCostumeKey == costume_key);
		return info != null;
	}

	public void AddCostumeJewelInfo(fcCostumeJewelInfo info)
	{
		// Removing first keeps a single record per hero key and costume key, so the old record is
		// replaced instead of duplicated.
		RemoveCostumeJewelInfo(info.p_Hero_key, info.p_CurrentCostumeKey);
		_lstCostumeJewelInfo.Add(info);
	}

	public void RemoveCostumeJewelInfo(int hero_key, int costume_key)
	{
		_lstCostumeJewelInfo.RemoveAll(x => x.p_Hero_key == hero_key && x.p_CurrentCostumeKey == costume_key);
	}

	public List<CostumeInfo> GetHeroOwnCostumeInfos(int heroKey)
	{
		return _lstCostumeInfos.FindAll(x =>x._hero_key == heroKey);
	}
	public void AddCostumeInfo(CostumeInfo info)
	{
		// Appends without a duplicate check. Adding the same costume twice leaves two entries, and
		// GetHeroOwnCostumeInfo returns the first.
		_lstCostumeInfos.Add(info);
		// 영웅 착용중인 의상 키 리스트 갱신.
		fcHeroEquipCostumeInfo targetHeroEquipCostumeInfo = GetHeroEquipCostumeInfoByKey(info._hero_key);
		if(targetHeroEquipCostumeInfo != null)
		{
			// 장착 정보가 비어있는곳에 넣어줌.
			for(int i = 0; i < (int)CostumeType.Count; i++)
			{
				// Writes the costume key into the first empty slot, but only when info._slot_no is
				// nonzero; with slot 0 the loop passes over every slot and writes nothing.
				// Example: slots {5, 0, 0} and costume 9 with slot_no 2 become {5, 9, 0}. A hero
				// with no worn-costume record is skipped entirely.
				if(targetHeroEquipCostumeInfo.costume_key_list[i] != 0)
				{
					continue;
				}
				
				if(info._slot_no != 0)
				{
					targetHeroEquipCostumeInfo.costume_key_list[i] = info._costume_key;
					break;
				}
			}
		}
	}
	
	//////////////////////////////////////////////////////////////////////////////////////////
	// 영웅 정보
	public void AddHeroInfo(HeroInfo originalInfo)
	{
		HeroInfo targetInfo = null;
		// Runs before the branch so that the key map points at this hero_no on both the update
		// path and the insert path.
		this.SetHeroKey(originalInfo);
		
		// An update merges into the stored object, so deck rows and anything else holding that
		// HeroInfo see the new data. Only the insert path runs CalcStat and CalcCardCountStat.
		if(_dicHeroList.TryGetValue(originalInfo.hero_no, out targetInfo) == true)
		{
			originalInfo.CopyToEquipList(targetInfo);
			targetInfo.CopyWithoutCostumeKey(originalInfo);
		}
		else
		{
			originalInfo.CalcStat();
			originalInfo.CalcCardCountStat();
			
			// The hero map and the worn-costume map gain entries together, and RemoveHeroInfo
			// drops both. While they stay in step, the Dictionary.Add on the costume map below
			// never meets an existing key and so never throws.
			_dicHeroList.Add(originalInfo.hero_no, originalInfo);
			
			//초기화 이긴 하지만 슬롯키가 0이기 때문에 기본 착용중인 코스튬이 착용되어있다고는 볼 수 없습니다.
			_dicHeroEquipCostumeList.Add(originalInfo.hero_no, new fcHeroEquipCostumeInfo(originalInfo.hero_key));
		}
	}
	
	/// <summary>
	/// Keeps one hero_no per hero_key. A second hero with the same key takes over the mapping.
	/// </summary>
	private void SetHeroKey(HeroInfo heroInfo)
	{
		if(_dicHeroListByKey.ContainsKey((int)heroInfo.hero_key) == true)
			_dicHeroListByKey[(int)heroInfo.hero_key] = heroInfo.hero_no;
		else
			_dicHeroListByKey.Add((int)heroInfo.hero_key, heroInfo.hero_no);
	}
	
	/// <summary>
	/// Removes the hero from the number map, the key map and the worn-costume map; an unknown
	/// number does nothing. Deck rows and the defense deck are not touched here;
	/// SetFilterHeroDefenseDeckInvalid prunes the defense deck.
	/// </summary>
	public void RemoveHeroInfo(ulong hero_no)
	{
		if(_dicHeroList.ContainsKey(hero_no))
		{
			if(_dicHeroListByKey.ContainsKey((int)_dicHeroList[hero_no].hero_key))
				_dicHeroListByKey.Remove((int)_dicHeroList[hero_no].hero_key);
			
			_dicHeroList.Remove(hero_no);
			
			_dicHeroEquipCostumeList.Remove(hero_no);
		}
	}

    /// <summary>
    /// Null slots in the array are skipped. The tutorial condition is checked once after the whole
    /// batch, not once per hero.
    /// </summary>
    public void AddHeroInfobyArray(HeroInfo[] infos)
    {
        for (int i = 0; i < infos.Length; i++)
        {
            if (infos[i] != null)
            {
                AddHeroInfo(infos[i]);
            }
        }
		
		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_HasHero);
    }

    /// <summary>
    /// Null when the number is unknown.
    /// </summary>
    public HeroInfo GetHeroInfo(ulong hero_no)
    {
        HeroInfo target = null;
        _dicHeroList.TryGetValue(hero_no, out target);

        return target;
    }

    /// <summary>
    /// Two lookups: hero_key to hero_no, then hero_no to HeroInfo. Returns null when either step
    /// misses.
    /// </summary>
    public HeroInfo GetHeroInfoByKey(int hero_key)
    {
        if(_dicHeroListByKey.ContainsKey(hero_key) == true && _dicHeroList.ContainsKey(_dicHeroListByKey[hero_key]) == true )
        {
            return _dicHeroList[_dicHeroListByKey[hero_key]];
        }
        
        return  null;
    }

    // 영웅 착용 의상 정보 획득 - 영웅 serial_no
    public fcHeroEquipCostumeInfo GetHeroEquipCostuemInfo(ulong hero_no)
    {
        fcHeroEquipCostumeInfo target = null;
        _dicHeroEquipCostumeList.TryGetValue(hero_no, out target);
        return target;
    }

    // 영웅 착용 의상 정보 획득 - 영웅 키
    public fcHeroEquipCostumeInfo GetHeroEquipCostumeInfoByKey(int hero_key)
    {
        if(_dicHeroListByKey.ContainsKey(hero_key) == true && _dicHeroEquipCostumeList.ContainsKey(_dicHeroListByKey[hero_key]) == true)
        {
            return _dicHeroEquipCostumeList[_dicHeroListByKey[hero_key]];
        }
        return null;
    }

    //////////////////////////////////////////////////////////////////////////////////////////
    // 아이템 정보
    public void AddItemInfo(ItemInfo item_info)
    {
		// Items with serial 0 or key 0 are ignored before any lookup, and the tutorial check is
		// skipped for them as well.
		if(item_info._serial_no == 0 || item_info._key == 0)
		{
			return;
		}
		
		ItemInfo target = null;
		if (_dicItemList.TryGetValue(item_info._serial_no, out target))
		{
			target.Copy(item_info);
			// _value is returned as uint elsewhere and so is unsigned, which means this removes
			// the entry only when the count is exactly 0. Only the serial map entry goes. The key
			// map keeps its serial, so GetItemInfoByItemKey then finds no item and returns null.
			if (item_info._value <= 0)	_dicItemList.Remove(item_info._serial_no);
		}
		else
		{
			// New items are stored as given, even with a count of 0.
			SetItemKey(item_info);
			_dicItemList.Add(item_info._serial_no, item_info);
		}
		
		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasItem);
    }
	
	/// <summary>
	/// One serial per key. A later serial with the same key overwrites the mapping.
	/// </summary>
	private void SetItemKey(ItemInfo itemInfo)
	{
		if(_dicItemListByKey.ContainsKey(itemInfo._key) == true)
			_dicItemListByKey[itemInfo._key] = itemInfo._serial_no;
		else
			_dicItemListByKey.Add(itemInfo._key, itemInfo._serial_no);
	}
    public ItemInfo GetItemInfo(ulong item_no)
    {
        ItemInfo target = null;
        _dicItemList.TryGetValue(item_no, out target);

        return target;
    }

    /// <summary>
    /// value is the new remaining count, not an amount to subtract. Example: an item at 5 given
    /// value 3 ends at 3. At 0 the item leaves both the serial map and the key map. An unknown
    /// serial returns before the tutorial check.
    /// </summary>
    public void RemoveItem(ulong item_no, uint value)
    {
        ItemInfo item_data = null;

        if (!_dicItemList.TryGetValue(item_no, out item_data))
        {
            return;
        }

        item_data._value = value;
        if (value <= 0)
        {
			if(_dicItemListByKey.ContainsKey(item_data._key) == true)
			{
				_dicItemListByKey.Remove(item_data._key);
			}
			
			_dicItemList.Remove(item_no);
        }
		
		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasItem);
    }

    /// <summary>
    /// Key 0 is rejected up front. The key is cast to uint to match _dicItemListByKey.
    /// </summary>
    public ItemInfo GetItemInfoByItemKey(int item_key)
    {
        if (item_key == 0)
        {
            return null;
        }

        ulong item_no = 0;
        if (_dicItemListByKey.TryGetValue((uint)item_key, out item_no))
        {
            return GetItemInfo(item_no);
        }

        return null;
    }

    //////////////////////////////////////////////////////////////////////////////////////////
    // 장비 정보
    public void AddEqupmentInfo(EquipmentInfo equipment_info)
    {
        // Existing equipment is copied into and the method returns early, so the passed object is
        // stored only when the serial is new. Both paths run the tutorial check.
        EquipmentInfo target = null;
        if (_dicEquipmentList.TryGetValue(equipment_info.serial_no, out target))
        {
            target.Copy(equipment_info);
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasEquipment);
            return;
        }
        
        _dicEquipmentList.Add(equipment_info.serial_no, equipment_info);
		
		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasEquipment);
    }

    public EquipmentInfo GetEquipmentInfo(ulong equipment_no)
    {
        EquipmentInfo target = null;
        _dicEquipmentList.TryGetValue(equipment_no, out target);

        return target;
    }
	
	//장비 획득 가능 여부 체크
	public bool IsAbleGainEquipment(EQUIPMENT_TYPE equiptype, int addEquipCount = 0)
	{
		List<EquipmentInfo> list = new List<EquipmentInfo>();
		
        foreach (EquipmentInfo item in _dicEquipmentList.Values)
        {
			if(0 != item.hero_no) continue;
			
			fcDataInfoEquipment equipmentInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>((int)item.key, fcE_DATAINFO_TYPE.Equipment);
			if(null == equipmentInfo) continue;
			if(equipmentInfo._equipmentType != equiptype) continue;
			
			list.Add(item);
		}
		
		return (list.Count + addEquipCount > 50) ? (false) : (true);
	}

    //해당 영웅이 착용중인 장비 - 타입으로 찾음
    public EquipmentInfo GetEquipmentInfoByEquipHero(HeroInfo heroInfo, EQUIPMENT_TYPE equipmentType)
    {
        if (heroInfo == null)
        {
            return null;
        }
        
        // A missing type entry or serial 0 means nothing is equipped in that slot.
        if (heroInfo.lstEquip.ContainsKey(equipmentType) && heroInfo.lstEquip[equipmentType] > 0)
        {
            EquipmentInfo target = null;
            _dicEquipmentList.TryGetValue(heroInfo.lstEquip[equipmentType], out target);
            
            return target;
        }

        return null;
    }

    //해당 영웅이 착용중인 장비 - 타입으로 찾음
    public EquipmentInfo GetEquipmentInfoByEquipHero(ulong hero_no, EQUIPMENT_TYPE equipmentType)
    {
		return this.GetEquipmentInfoByEquipHero(this.GetHeroInfo(hero_no), equipmentType);
    }

    //영웅->장비 착용 하였는지 여부
    public bool IsEquipmentByEquipHero(ulong hero_no)
    {
        // Decides on the first equipment found for this hero in dictionary order. It returns true
        // if that item has data and false if not, without looking at further items.
        foreach (EquipmentInfo item in _dicEquipmentList.Values)
        {
			if(item.hero_no != hero_no)
				continue;
			
			fcDataInfoEquipment equipmentInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>((int)item.key, fcE_DATAINFO_TYPE.Equipment);
			return equipmentInfo != null;
        }

        return false;
    }
	
	public EquipmentInfo GetEquipmentInfoByKey(int key)
	{
        // Linear scan that returns the first equipment with the key in dictionary order. Several
        // serials can share a key.
        foreach (EquipmentInfo item in _dicEquipmentList.Values)
        {
			if(item.key != key)
				continue;
			
			return item;
        }

        return null;
	}

    public void RemoveEquipmentInfo(ulong equipment_no)
    {
        // Removing an unknown serial is a no-op, but the tutorial check still runs. A hero's
        // lstEquip entry is not cleared here.
        _dicEquipmentList.Remove(equipment_no);
		
		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasEquipment);
    }


    /// <summary>
    /// Starts with Initialization, which reallocates every deck row and resets each stage type's
    /// last deck slot to 0, then empties the listed collections and counters. Some state is left as
    /// it is, among it playerBasicInfo, arenaBasicInfo, the talent info, the adventurer and
    /// notorious boss boards, the invite and recommend data, _login_type and the shop main infos.
    /// </summary>
    public void Clear()
    {
        //초기화
		this.Initialization();
		
		// Also puts the battle manager back on the normal stage type.
		fcSingleton<fcBattleManager>.Instance.currentStageType = StageType.Normal;

		_dicHeroList.Clear();
		_dicHeroListByKey.Clear();
		_dicHeroEquipCostumeList.Clear();
		_dicItemListByKey.Clear();
        _dicItemList.Clear();
        _dicEquipmentList.Clear();
		
        _lstHeroDefenseDeck.Clear();
        _lstHeroDefenseBattleNextCard.Clear();

        _dicHeroSkillInfo.Clear();
        _lstCostumeInfos.Clear();
        _lstCostumeJewelInfo.Clear();

        _lstActiveQuestInfo.Clear();
        _dicRegionQuestInfo.Clear();
        ClearRegionReward();

        _lstReconnect_HeroSpawnComplete.Clear();
        _dicPresentInfo.Clear();

        // 제조소
        _companyProductInfo.Clear();

        // 스테이지
        _dicStageRecord.Clear();

        _lstHeroStory.Clear();

        _dicStaminaInfo.Clear();		// 체력

        _shortcutHeroStoryKey = 0;
        _shortcutHeroStoryState = HeroStoryState.Count;
        
        fcSingleton<fcUIManager>.Instance.ReleaseContentsRewardInfoAll();
		fcSingleton<fcUIManager>.Instance._open_contents_tab_list.Clear();

		_lastMiniMapInfo_StageBoss.Reset();

		_rewardOnQuestCount = 0;
		_rewardOnAchievementCount = 0;

        _presentNoticeUpdateInfo.Reset();

		// Only the play number is reset; the access key stays.
		_game_server_info.gamePlayNo = 0;

		//덱뷰 초기화
		for (int i = 0; i < (int)HeroDeckType.Adventure; i++)
		{
			if(_deckInfo[i] != null)
			{
				for (int j = 0; j < 5; j++)
				{
					_deckInfo[i][j] = null;
				}
			}
		}

        // arena clear
        arenaBattleInfo.Reset();

        _community_info.ClearAll();

		_repeat_battle_info = null;

        // 리전보스
        _region_boss_info_list.Clear();
        _region_boss_display_list.Clear();

        // 히어로 버프
        _player_buff.Clear();

		fcSingleton<fcMinimapEventManager>.Instance.Clear();

		fcSingleton<fcTutorialManager>.Instance.Clear();

		// shop
		// 제품 리스트
		_dicShopFixedHeroProductInfo.Clear();
		_lstShopFreeProductInfo.Clear();
		_lstShop_TermInfo.Clear();
        _lstCashShop_AccountPensionInfo.Clear();
        _lstCashShop_AccountGrowthInfo.Clear();
        _lstCashShop_TermInfo.Clear();
        _lstCashShop_TermPensionInfo.Clear();
        _accountPensionTimeInfos.Clear();
        _TermPensionTimeInfos.Clear();
        _dicShopJewelProduct.Clear();
		
		// fav hero
        _lstFavoriteHeroRankWorldBoss.Clear();
        _lstFavoriteHeroRankOutpost.Clear();
        _lstFavoriteHeroRankArena.Clear();
        _lstFavoriteHeroRankAdventure.Clear();

		_adventure_info_list.Clear();

		_startGate_useHerokey.Clear();
		_dicJewelInfo.Clear();
        // The star gate info keeps its times; only the sequence index is reset.
        _starGateInfo.sequinceIndex = 0;

		_lstWorldBossRankingBoard.Clear();
		_lstWorldBossFriendRankingBoard.Clear();

		_lstArenaRankingBoard.Clear();
		_lstArenaFriendRankingBoard.Clear();

		_lstOutpostRankingBoard.Clear();
		_lstOutpostFriendRankingBoard.Clear();

		_lstGuildBattleRankingBorad.Clear();

		_lstCollectNewStoryBook.Clear();

		_lstEventContents.Clear();
		_lstEventDungeon.Clear();
		_lstEventDungeonDetail.Clear();

		_lstCurrentEventDungeonCostumeInfo.Clear();
		// Replaced with a new object, so a reference taken earlier from p_currentEventDungeonInfo
		// still holds the old dungeon.
		_currentEventDungeonInfo = new EventDungeonDetailInfo();

		_eventsInProgressCount = 0;
		_eventDungeonProgressCount = 0;
	}

    //////////////////////////////////////////////////////////////////////////////////////////
    // 캠페인 상품 정보 갱신
	public System.Collections.Generic.Dictionary<int, CompanyProductClientInfo> companyProductInfo
	{
		// Returns the live dictionary, not a copy.
		get { return _companyProductInfo; }
	}
	
    /// <summary>
    /// Upserts by _key. New entries are wrapped in CompanyProductClientInfo, and existing ones are
    /// updated in place.
    /// </summary>
    public void AddCompanyProductInfo(CompanyProductInfo original)
    {
		CompanyProductClientInfo target = null;
		
		if(_companyProductInfo.TryGetValue(original._key, out target))
		{
			target.Update(original);
		}
		else
		{
			target = new CompanyProductClientInfo(original);
			_companyProductInfo.Add(original._key, target);
		}
    }

	// 캠페인 상품 정보 획득
	public CompanyProductClientInfo GetCompanyProductInfo(int key)
	{
		CompanyProductClientInfo target = null;
		
		_companyProductInfo.TryGetValue(key, out target);
		
		return target;
	}
    /////////////////////////////////////////////////////////////////////////////////
    // 회사 제품 정보 제거
    public bool RemoveCompanyProductInfo(int product_key)
    {
		CompanyProductClientInfo target = null;
		if(_companyProductInfo.TryGetValue(product_key, out target) == false)
		{
			return false;
		}

        _companyProductInfo.Remove(product_key);
        return true;
    }

	//제조 가능한 상품 개수
	public int GetComplanyProductCompleteCount()
	{
		// Counts products whose remaining time is under one second, that is, finished. Example:
		// 0.4 seconds counts, exactly 1 second does not. Null entries are skipped.
		List<CompanyProductClientInfo> list = new List<CompanyProductClientInfo>(companyProductInfo.Values);

		return list.FindAll(item => item != null && item.p_Remain_time_span.TotalSeconds < 1).Count;
	}

	/// <summary>
	/// Adds and then assigns, so in every case the key ends up holding count.
	/// </summary>
	public void SetCanMakeProductCount(int companyKey, int count)
	{
		if(_canMakeProductCount.ContainsKey(companyKey) == false)
			_canMakeProductCount.Add(companyKey, count);
		
		_canMakeProductCount[companyKey] = count;
	}
	
	public bool GetCanMakeProductCount(int companyKey, out int count)
	{
		return _canMakeProductCount.TryGetValue(companyKey, out count);
	}
	/////////////////////////////////////////////////////////////////////////////////
	//보상 관련
	public uint GetRewardTypeCount(fcE_REWARD_TYPE type, int key)
	{
		switch (type)
		{
		case fcE_REWARD_TYPE.Gold:
			return CurrentGold;
		case fcE_REWARD_TYPE.Carat:
			return CurrentCarat;
		case fcE_REWARD_TYPE.Honor:
			return CurrentHonor;
		case fcE_REWARD_TYPE.Item_Key:
			ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey((int)key);
			if (itemInfo != null)
			{
				return itemInfo._value;
			}
			break;
		case fcE_REWARD_TYPE.Hero_Key:
			HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey((int)key);
			if (heroInfo != null)
			{
				//1개만 넘어갈 수 있으므로
				return 1;
			}
			break;
		}

		return 0;
	}

	//통신 보상에서 획득한 정보 제거
	public void DeleteByRewardType(SourceItemInfo info)
	{
		// Only Item_Key rewards are handled: info._value goes to RemoveItem as the remaining
		// count. Other reward types do nothing.
		fcE_REWARD_TYPE eReward = (fcE_REWARD_TYPE)info._type;

		switch (eReward)
		{
		case fcE_REWARD_TYPE.Item_Key:
			RemoveItem(info._serial_no, info._value);
			break;
		}
	}

	//방어 덱 지정 관련
	public bool AddHeroDefenseDeck(ulong hero_id)
	{
        // Checks run in order: full at 30, already present, hero not owned. Any failure returns
        // false without changes.
        if (_lstHeroDefenseDeck.Count >= 30)
        {
            return false;
        }

        if (_lstHeroDefenseDeck.Contains(hero_id) == true)
        {
            return false;
        }

        if (GetHeroInfo(hero_id) == null)
        {
            return false;
        }
		
		_lstHeroDefenseDeck.Add(hero_id);

        return true;
	}

    public bool RemoveDefenseDeck(ulong hero_id)
    {
		// False when the hero was not in the defense deck.
		return _lstHeroDefenseDeck.Remove(hero_id);
    }

    public void SetFilterHeroDefenseDeckInvalid()
    {
        // Invalid entries are collected first, because removing from the list inside its own
        // foreach would throw.
        List<ulong> removeList = new List<ulong>();
        foreach (ulong hero_no in _lstHeroDefenseDeck)
        {
            if (GetHeroInfo(hero_no) == null)
                removeList.Add(hero_no);
        }

        foreach (ulong hero_no in removeList)
            _lstHeroDefenseDeck.Remove(hero_no);
    }

	//////////////////////////////////////////////////////////////////////////////////////////
	//////////////////////////////////////////////////////////////////////////////////////////
	// 헤로 스킬
	public void SetSkillInfo(HeroSkillInfo original)
	{
		HeroSkillInfo target = null;

		if (original != null)
		{
			original.CalcStat();
		}

		// Stats are calculated before the upsert, so both a copied-into entry and a newly stored
		// object carry fresh values.
		if (_dicHeroSkillInfo.TryGetValue(original.skill_key, out target) == true)
		{
			target.Copy(original);
		}
		else
		{
			_dicHeroSkillInfo.Add(original.skill_key, original);
		}
	}

	// 해당 영웅이 배우고 있는 스킬들을 재계산
	public void CalcPassiveSkillStatusByHeroList(List<ulong> lst_hero_no)
	{
		for (int i = 0; i < lst_hero_no.Count; i++)
		{
			CalcPassiveSkillStatusByHero(lst_hero_no[i]);
		}
	}
	
	// 해당 영웅이 배우고 있는 스킬들을 재계산
	public void CalcPassiveSkillStatusByHero(ulong hero_no)
	{
		// Recalculates only the passive skills listed in the hero's data that also exist in
		// _dicHeroSkillInfo. An unknown hero or missing data does nothing.
		HeroInfo heroInfo = GetHeroInfo(hero_no);
		if (heroInfo != null)
		{
			fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>((int)heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero);
			
			if (heroData != null)
			{
				List<fcDataInfoSkill> lstDataInfoSkill = heroData.FindPassiveSkillDataList();
				for (int i = 0; i < lstDataInfoSkill.Count; i++)
				{
					if (lstDataInfoSkill[i] != null && _dicHeroSkillInfo.ContainsKey(lstDataInfoSkill[i]._key))
					{
						_dicHeroSkillInfo[lstDataInfoSkill[i]._key].CalcStat();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Recalculates every stored skill, whatever hero it belongs to.
	/// </summary>
	public void CalcPassiveSkillStatus()
    {
        foreach (HeroSkillInfo item in _dicHeroSkillInfo.Values)
        {
            item.CalcStat();
        }
    }


	//프리셋인덱스에 따른 패시브 스킬값 재계상
	public void CalcPassiveSkillStatus(int presetindex)
	{
		// Same as the parameterless version, but passes the talent preset index to each skill.
		foreach (HeroSkillInfo item in _dicHeroSkillInfo.Values)
		{
			item.CalcStat(presetindex);
		}
	}
			
	//////////////////////////////////////////////////////////////////////////////////////////
	//////////////////////////////////////////////////////////////////////////////////////////
	// 영웅 덱
    public void SetHeroDeck(int slotIndex, ulong[] hero_no)
    {
        // Only deck indices in [HeroDeckType.Normal1, Adventure) are accepted. Other
        // values are ignored silently.
        if (slotIndex < (int)HeroDeckType.Normal1 || slotIndex >= (int)HeroDeckType.Adventure) //어드벤쳐 덱 슬롯 인덱스
        {
            return;
        }

        // hero_no must hold at least 5 numbers. An unknown number leaves a null slot.
        for (int i = 0; i < 5; i++)
        {
            _deckInfo[slotIndex][i] = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no[i]);
        }
    }

	public void SetAdventureDeck(ulong[] hero_no)
	{
		// hero_no must hold at least 10 numbers, and unknown numbers become null slots. The
		// WorldBoss, GuildBattle and Arena setters follow the same pattern.
		for (int i = 0; i < 10; i++)
		{
			_deckInfo[(int)HeroDeckType.Adventure][i] = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no[i]);
		}
	}

	public void SetWorldBossDeck(ulong[] hero_no)
	{
		for (int i = 0; i < 10; i++)
		{
			_deckInfo[(int)HeroDeckType.WorldBoss][i] = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no[i]);
		}
	}

	public void SetGuildBattleDeck(ulong[] hero_no)
	{
		for (int i = 0; i < 10; i++)
		{
			_deckInfo[(int)HeroDeckType.GuildBattle][i] = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no[i]);
		}
	}

    public bool isExistArenaDeck(int heroDeckIndex)
    {
        // True only when every slot holds a hero with a nonzero hero_no; a single empty slot
        // returns false. It works on whatever deck index is passed.
        for (int i = 0; i < deckInfo[heroDeckIndex].Length; i++)
        {
            if(deckInfo[heroDeckIndex][i] == null || deckInfo[heroDeckIndex][i].hero_no == 0)
            {
                return false;
            }
        }

        return true;
    }
	public void SetArenaHeroDeck(ulong[] hero_no)
	{
		for (int i = 0; i < 10; i++)
		{
			_deckInfo[(int)HeroDeckType.Arena][i] = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no[i]);
		}
	}
	
    public void SetArenaInfos(int ranking, int reward_carat)
    {
        // Receiving the info clears the pending-request flag.
        arenaBasicInfo._arenaReq = false;
        arenaBasicInfo._arenaRanking = ranking;
        arenaBasicInfo._arenaRewardCarat = reward_carat;
    }

    public void SetArenaStamina(int stamina)
    {
        arenaBasicInfo._arenaStamina = stamina;
    }

    public void GetArenaInfos(out int rewardCarat, out int ranking)
    {
        rewardCarat = arenaBasicInfo._arenaRewardCarat;
        ranking = arenaBasicInfo._arenaRanking;
    }

    // 아레나 타격 리스트
    public void SetArenaEnemies(ArenaEnemyRankInfo[] enemies)
    {
        // The old list is cleared and then replaced by a new one. A list obtained earlier from
        // GetArenaEnemies therefore ends up empty rather than refreshed.
        arenaBattleInfo._arenaEnemiesToAttack.Clear();
		arenaBattleInfo._arenaEnemiesToAttack = new List<ArenaEnemyRankInfo>();

		for( int i = 0; i < enemies.Length; i++)
		{
			// Entries with enemy player number 0 are skipped.
			if(enemies[i]._enemy_player_no > 0)
			{
				arenaBattleInfo._arenaEnemiesToAttack.Add(enemies[i]);
			}
		}

		// Sorts ascending by ranking. Example: rankings 12, 3, 7 become 3, 7, 12. List.Sort is not
		// stable, so entries with equal rankings may change order.
		arenaBattleInfo._arenaEnemiesToAttack.Sort((ArenaEnemyRankInfo x, ArenaEnemyRankInfo y) => {
			if(x._ranking > y._ranking)
			{
				return 1;
			}
			else if(x._ranking < y._ranking)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		});
    }

    // 아레나 리스트 교체 (완료 타겟)
    public void SetArenaToAttackEnemy(int index, ArenaEnemyRankInfo enemy)
    {
        // An index at or past the end is ignored. The new enemy is stored as a clone, and the slot
        // keeps its original _index, so _index stays tied to the slot rather than to the incoming
        // enemy.
        if (arenaBattleInfo._arenaEnemiesToAttack.Count > index)
        {
            byte org_index = arenaBattleInfo._arenaEnemiesToAttack[index]._index;
            arenaBattleInfo._arenaEnemiesToAttack[index] = (ArenaEnemyRankInfo)enemy.Clone();
            arenaBattleInfo._arenaEnemiesToAttack[index]._index = org_index;
        }
    }

    //아레나 히스토리
    public void SetArenaHistoryList(ArenaEnemyRankInfo[] historys)
    {
        // Rebuilt in place. A null array leaves it empty, and entries with enemy player number 0
        // are dropped.
        arenaBattleInfo._arenaHistory.Clear();

        if (historys != null)
        {       
            for (int i = 0; i < historys.Length; i++)
            {
                if (historys[i]._enemy_player_no != 0)
                {
                    fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaHistory.Add(historys[i]);
                }
            }
        }
    }

    public List<ArenaEnemyRankInfo> GetArenaHistoryList()
    {
        return arenaBattleInfo._arenaHistory;
    }


    /// <summary>
    /// 플레이어 아레나 타겟 획득
    /// </summary>
    public List<ArenaEnemyRankInfo> GetArenaEnemies()
    {
        // Returns the live target list. GetArenaToAttackEnemies returns the same object.
        return arenaBattleInfo._arenaEnemiesToAttack;
    }
    

    // 공격 완료된 타겟 리스트.
    public List<ArenaEnemyRankInfo> GetArenaToAttackEnemies()
    {
        return arenaBattleInfo._arenaEnemiesToAttack;
    }

	// 선택된 플레이어 타겟 정보
	public ArenaEnemyRankInfo GetSelectedArenaEnemyRankInfo()
	{
		// Indexes the target list with _selectedArrayIndex.
		return GetArenaEnemies()[arenaBattleInfo._selectedArrayIndex];
	}

	// 재화 보유량 체크
	public bool CostCheck(CostType costType, int costValue, int itemkey = 0)
	{
		// Cash always passes, as does any type not listed. The unsigned balance and the int cost
		// are compared after both widen to long, so a negative cost passes. Example: gold 100
		// against cost 150 fails. ItemKey needs the item to be owned with a count of at least
		// costValue.
		switch (costType)
		{
		case CostType.Carat:
			if (CurrentCarat < costValue)
				return false;
			break;
		case CostType.Honor:
			if (CurrentHonor < costValue)
				return false;
			break;
		case CostType.Gold:
			if (CurrentGold < costValue)
				return false;
			break;
		case CostType.Cash:
			break;
		case CostType.Mileage:
			if (CurrentMileage < costValue)
				return false;
			break;
		case CostType.ItemKey:
			ItemInfo itemInfo = GetItemInfoByItemKey(itemkey);
			if (itemInfo == null || itemInfo._value < costValue)
				return false;
			break;
		}

		return true;
	}
    

	//////////////////////////////////////////////////////////////////////////////////////////
	//////////////////////////////////////////////////////////////////////////////////////////

    //영웅 정보 ----------------------------------------------------------------------------------------
    public uint CurrentGold
    {
        get { return playerBasicInfo.gold; }
        // Setting gold also triggers the tutorial gold check.
        set
        {
            playerBasicInfo.gold = value;
			
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasGold);
        }
    }


    public string CurrentGold_String
    {
        get
        {
            // Formats the gold amount with the Big conversion that CurrentGold_NumberConvertType
            // reports.
            return fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, playerBasicInfo.gold);
        }
    }

    public NumberConvertType CurrentGold_NumberConvertType
    {
        get
        {
            return NumberConvertType.Big;
        }
    }
	
	public uint CurrentCarat                    // 유료 재화
    {
        // Sum of purchased and reward carat. Example: 30 purchased plus 20 rewarded gives 50. Only
        // the reward part has a setter.
        get { return playerBasicInfo.purchase_carat + playerBasicInfo.reward_carat; }
    }

    public string CurrentCarat_String
    {
        get
        {
            return fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, playerBasicInfo.purchase_carat + playerBasicInfo.reward_carat);
        }
    }

    public uint p_reward_carat
    {
        get { return playerBasicInfo.reward_carat; }
        set
        {
            playerBasicInfo.reward_carat = value;
			
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasCarat);
        }
    }

    public NumberConvertType currentCarat_NumberConvertType
    {
        get
        {
            return NumberConvertType.Big;
        }
    }
    
	public ushort CurrentHonor                  // 명예
    {
        get { return playerBasicInfo.honor; }
    }
	public string CurrentHonor_String
    {
		get  { return playerBasicInfo.honor.ToString(); }
    }
	
	/// <summary>
	/// Returns 0 on every call.
	/// </summary>
	public ushort MaxHonor
	{
		get
		{
			return 0;
		}
	}

	/// <summary>
	/// 0 when no Normal stamina info is stored yet.
	/// </summary>
	public uint CurrentStamina
	{
		get
		{
			return GetStamina(STAMINA_TYPE.Normal);
		}
	}

	public uint MaxStamina
	{
		get
		{
			// Maximum Normal stamina for the current player level, or 0 when the level has no
			// data.
			return this.GetCurrentPlayerLevelMaxStaminabyType(STAMINA_TYPE.Normal);
		}
	}

    public uint ArenaStamina
	{
        get
        {
            return GetStamina(STAMINA_TYPE.Arena);
        }
    }

    public uint OutpostStamina
	{
        get
        {
            return GetStamina(STAMINA_TYPE.Outpost);
        }
    }
	
	public uint NotoriousStamina
	{
        get
        {
            return GetStamina(STAMINA_TYPE.NotoriousBoss);
        }
	}
    // 리전 보스
	public uint MaxRegionBossStamina
	{
		get
		{
			// Looks up the level table row for the player's level. A missing row yields 0.
			fcDataInfoPlayerLevelUp dataInfoPlayerLevelUp = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerLevelUp>((int)playerBasicInfo.level, fcE_DATAINFO_TYPE.PlayerLevelUp);

			int maxStamina = 0;
			if (dataInfoPlayerLevelUp != null)
			{
				maxStamina = dataInfoPlayerLevelUp._maxStamina_RegionBoss;
			}

			return (uint)maxStamina;
		}
	}

	public uint CurrentMileage                  // 마일리지
        {
            get { return playerBasicInfo.mileage; }
        }

        public string CurrentMileage_String
        {
            get
            {
            return playerBasicInfo.mileage.ToString();
            }
        }

	/// <summary>
	/// The setter swaps the array reference, so anything holding the old array does not see later
	/// writes.
	/// </summary>
	public ulong[] heroDefenseBattleDeck
	{
		get { return _heroDefenseBattleDeck; }
		set { _heroDefenseBattleDeck = value; }
	}

	public List<ulong> lstHeroDefenseBattleNextCard
	{
		get { return _lstHeroDefenseBattleNextCard; }
	}

    //마를렌 ----------------------------------------------------------------------------------------
	public OutpostInfo outpostInfo
	{
		get	{ return _outpostInfo; }
		set	{ _outpostInfo = value; }
	}

/////////////////////////////////////////////////////////////////////////////////////
// actvie quest 
	public List<ActiveQuestInfo> lstActiveQuestInfo
	{
		get
		{
			return _lstActiveQuestInfo;
		}
	}

    // fav hero
    public Dictionary<int, List<FavoriteHeroRankInfo>> lstFavoriteHeroRankWorldBoss { get { return _lstFavoriteHeroRankWorldBoss; } }
    public List<FavoriteHeroRankInfo> lstFavoriteHeroRankArena { get { return _lstFavoriteHeroRankArena; } }
    public Dictionary<int, List<FavoriteHeroRankInfo>> lstFavoriteHeroRankOutpost { get { return _lstFavoriteHeroRankOutpost; } }
	public Dictionary<int, List<FavoriteHeroRankInfo>> lstFavoriteHeroRankAdventure { get { return _lstFavoriteHeroRankAdventure; } }



	public Dictionary<int, Dictionary<int, RegionQuestInfo>> dicRegionQuestInfo { get { return _dicRegionQuestInfo; } }
	public RegionQuestInfo curRegionQuestInfo
	{
		get { return _curRegionQuestInfo; }
		set	{ _curRegionQuestInfo = value; }
	}

	public int rewardOnQuestCount
	{
		get { return _rewardOnQuestCount; }
	}

	public int rewardOnAchievementCount
	{
		get { return _rewardOnAchievementCount; }
	}
    
    // event 
    public fcEventConeectInfo p_eventConeectInfo
    {
        get { return _eventConeectInfo; }
    }
    
    public fcPresentNoticeUpdateInfo p_presentNoticeUpdateInfo
    {
        get { return _presentNoticeUpdateInfo; }
    }

	// online contens
	public AttendInfo p_attendanceInfo
	{
		get { return _attendanceInfo; }
	}

	public InGameTimeRewardInfo p_ingameTimeRewardInfo
	{
		get { return _ingameTimeRewardInfo; }
	}

	public fcCommunityInfo p_community_info
	{
		get { return _community_info; }
	}

	// region reward info
	public DateTime p_region_reward_reset_time
	{
		get { return _region_reward_reset_time; }
	}

	// outpost rank
	public Dictionary<int, List<OutpostRankingBoardInfo>> lstOutpostRankingBoard { get { return _lstOutpostRankingBoard; } }
	public Dictionary<int, List<OutpostRankingBoardInfo>> lstOutpostFriendRankingBoard { get { return _lstOutpostFriendRankingBoard; } }
	public int outpostRankingIndex { get { return _outpostRankingIndex; } set { _outpostRankingIndex = value; } }
	public int outpostFriendRankingIndex { get { return _outpostFriendRankingIndex; } set { _outpostFriendRankingIndex = value; } }

	// adventure rank
	public List<PlayerLevelRankingBoardInfo> lstAdventurerRankingBoard { get { return _lstAdventurerRankingBoard; } }
	public List<PlayerLevelRankingBoardInfo> lstAdventurerFriendRankingBoard { get { return _lstAdventurerFriendRankingBoard; } }

	// arena rank
	public List<ArenaRankingBoardInfo> lstArenaRankingBoard { get { return _lstArenaRankingBoard; } }
	public List<ArenaRankingBoardInfo> lstArenaFriendRankingBoard { get { return _lstArenaFriendRankingBoard; } }

	// world boss rank
	public Dictionary<int, List<WorldBossRankingBoardInfo>> lstWorldBossRankingBoard { get { return _lstWorldBossRankingBoard; } }
	public Dictionary<int, List<WorldBossRankingBoardInfo>> lstWorldBossFriendRankingBoard { get { return _lstWorldBossFriendRankingBoard; } }
	public int worldBossRankingIndex { get { return _worldBossRankingIndex; } set { _worldBossRankingIndex = value; } }
	public int worldBossFriendRankingIndex { get { return _worldBossFriendRankingIndex; } set { _worldBossFriendRankingIndex = value; } }

	// notorious boss rank
	public List<NotoriousBossRankingBoardInfo> lstNotoriousBossRankingBoard { get { return _lstNotoriousBossRankingBoard; } }

	// guild battle
	public List<NotoriousBossRankingBoardInfo> lstGuildBattleRankingBorad { get { return _lstGuildBattleRankingBorad; } }
	
	// guild rank
	public int p_GuildRankingIndex { get { return _guildRankingIndex; } set { _guildRankingIndex = value; } }

	// hero story
	public List<int> lstCollectNewStoryBook	{ get	{ return _lstCollectNewStoryBook; }	set { _lstCollectNewStoryBook = value; } }

	public eLOGIN_TYPE p_login_type
	{
		get
		{
			// For guest, none, or when no login helper instance exists, the stored value is
			// returned. Otherwise the helper's server login type is returned, which may differ
			// from what the setter stored.
			if(_login_type == eLOGIN_TYPE.GUEST || _login_type == eLOGIN_TYPE.NONE || fcKakao.p_instance == null)
				return _login_type;

			return fcKakao.p_instance.p_server_login_type;
		}
		
		set 
		{ 
			// Setting also saves the value as the last login through fcUserConfig.
			_login_type = value;
            fcSingleton<fcUserConfig>.Instance.SaveLastLogin(value);
		} 
	}

	public int shortcutHeroStoryKey
	{
		get { return _shortcutHeroStoryKey; }
		set { _shortcutHeroStoryKey = value; }
	}

	public HeroStoryState shortcutHeroStoryState
	{
		get { return _shortcutHeroStoryState; }
		set { _shortcutHeroStoryState = value; }
	}

	//영웅 탭 스토리 정보
	public List<HeroStoryInfo> lstHeroStory
	{
		get { return _lstHeroStory; }
	}

	///////////////////////////////////////////////////////////////////
	public PlayerTalentInfo playerTalentInfo { get { return _playerTalentInfo; } }

	////////////////////////////////////////////////////////////////
	// 덱 정보
	public HeroInfo[][] deckInfo
	{
		get { return _deckInfo; }
	}

	/// <summary>
	/// The rows come from Initialization; before it runs, these return null.
	/// </summary>
	public HeroInfo[] guildBattleDeckInfo { get { return _deckInfo[(int)HeroDeckType.GuildBattle]; } }
	public HeroInfo[] adventureDeckInfo { get { return _deckInfo[(int)HeroDeckType.Adventure]; } }
	public HeroInfo[] arenaDeckInfo { get { return _deckInfo[(int)HeroDeckType.Arena]; } }
	
	//////////////////////////////////////////////////////////////////////////////////////////
	public Dictionary<int, int> dicLastContentUseDeckSlotIndex
	{
		get { return _dicLastContentUseDeckSlotIndex; }
	}




	/// <summary>
	/// Returns the live map. Adding or removing through it bypasses _dicHeroListByKey and the
	/// worn-costume map, which AddHeroInfo and RemoveHeroInfo keep in step.
	/// </summary>
	public Dictionary<ulong, HeroInfo> dicHeroList { get { return _dicHeroList; } }

	public Dictionary<int, HeroSkillInfo> dicHeroSkillInfo { get { return _dicHeroSkillInfo; } }

	public Dictionary<ulong, ItemInfo> dicItemList { get { return _dicItemList; } }

	public Dictionary<ulong, EquipmentInfo> dicEquipmentList { get { return _dicEquipmentList; } }
    
    public List<ulong> lstHeroDefenseDeck { get { return _lstHeroDefenseDeck; } }


	public Dictionary<PRESENT_CALL_TYPE, List<PresentInfo>>             dicPresentInfo         { get	{ return _dicPresentInfo; } }
	public Dictionary<PRESENT_CALL_TYPE, byte>		dicPresentViewMore { get { return _dicPresentViewMore; } }

    public byte isJackpotPresent
    {
        get { return _is_jackpot_present; }
        set { _is_jackpot_present = value; }
    }

    public ulong p_account_no
    {
        get { return playerBasicInfo.account_no; }
        set { playerBasicInfo.account_no = value; }
    }

    public ulong p_player_no
    {
        get { return playerBasicInfo.player_no; }
        set { playerBasicInfo.player_no = value; }
    }

    public string p_access_key
    {
        get { return _game_server_info.accessKey; }
        set { _game_server_info.accessKey = value; }
    }

    public fcGameServerInfo p_game_server_info
    {
        get { return _game_server_info; }
    }

    // 버프
    public List<PlayerBuffInfo> p_player_buff
    {
        get { return _player_buff; }
    }

    public List<fcDataInfoStage> lstReplayMainStory { get { return _lstReplayMainStory; } }




	//////////////////////////////////////
	//스타게이트
	public Dictionary<ulong, fcJewelInfo> p_DicJewelInfo { get { return _dicJewelInfo; } }
	public fcStarGateInfo p_StarGateInfo { get { return _starGateInfo; } }
	public List<ushort> p_LstStartGate_useHerokey { get { return _startGate_useHerokey; } }

	//////////////////////////////////////////////
	// 이벤트 기타 컨텐츠들
	public List<EventContentsInfo>  p_lstEventContents { get { return _lstEventContents; } }
	public int						p_eventsInProgressCount
	{
		get { return _eventsInProgressCount; }
		set { _eventsInProgressCount = value; }
	}
	public DateTime					p_lastClosingContensEventTime
	{
		get { return _lastClosingContensEventTime; }
		set { _lastClosingContensEventTime = value; }
	}
	public fcTrainingInfo			p_CurrentTrainingInfo { get { return _currentTrainingInfo; } }

	//////////////////////////////////////////////
	// 이벤트 던전
	public List<EventDungeonInfo>	p_lstEventDungeon { get { return _lstEventDungeon; } }
	public List<fcCostumeShopInfo>	p_LstCurrentEventDungeonCostume { get { return _lstCurrentEventDungeonCostumeInfo; } }
	public int						p_eventDungeonProgressCount
	{
		get { return _eventDungeonProgressCount; }
		set { _eventDungeonProgressCount = value; }
	}
	public DateTime					p_lastClosingEventDungeonTime 
	{
		get { return _lastClosingEventDungeonTime; }
		set { _lastClosingEventDungeonTime = value; }
	}

	// 이벤트 던전 Detail
	public List<EventDungeonDetailInfo> p_lstEventDungeonDetail { get { return _lstEventDungeonDetail; } }
	public EventDungeonDetailInfo		p_currentEventDungeonInfo { get { return _currentEventDungeonInfo; } }

	/// <summary>
	/// 스타게이트 정보 갱신
	/// </summary>
	public void UpdateStarGeteInfo(StarGateInfo info)
	{
		// Server times arrive as seconds from now and are turned into absolute local times here.
		// Example: _start_time 30 sets _startRemain to now plus 30 seconds.
		_starGateInfo.sequinceIndex = info._sequence_no;
		_starGateInfo._startRemain = System.DateTime.Now.AddSeconds(info._start_time);
		_starGateInfo._endRemain = System.DateTime.Now.AddSeconds(info._end_time);
	}
		
	/// <summary>
	/// 스타게이트에 사용한 영웅 리스트에 추가.
	/// </summary>
	public void AddStartGateUseHero(ushort heroKey)
	{
		// Ignores a key already in the list.
		if(_startGate_useHerokey.Contains(heroKey) == false)
		{
			_startGate_useHerokey.Add(heroKey);
		}
	}

	// ------------------------------------------------------------ shop -------------------------
	public List<ShopFreeProductInfo> lstShopFreeProductInfo { get { return _lstShopFreeProductInfo; } }
	
    public ShopFixedHeroProductMainInfo shopFixedHeroProductMainInfo { get { return _shopFixedHeroProductMainInfo; } }
    public Dictionary<int, ShopFixedHeroProductInfo> p_dicShopFixedHeroProductInfo { get { return _dicShopFixedHeroProductInfo; } }
	
	public List<ShopTermInfo> p_LstShop_TermInfo { get { return _lstShop_TermInfo; } }
	
    public ShopJewelMainInfo p_JewelShopMainInfo { get { return _jewelShopMainInfo; } }
    
    public void UpdateJewelShopMainInfo(ShopJewelMainInfo maininfo)
    {
        // Update the main info first, because product updates are matched against its _seq_no.
        _jewelShopMainInfo.Copy(maininfo);
    }
    
    public ulong GetJewelShopSeqNO()
    {
        return _jewelShopMainInfo._seq_no;
    }
    
    public void UpdateJewelShopProduct(ShopJewelProductInfo info)
    {
        // A product from a different sequence is dropped, so calling this before
        // UpdateJewelShopMainInfo loses products. New products are stored as the given object.
        if(_jewelShopMainInfo._seq_no != info._seq_no)
            return;
        
        ShopJewelProductInfo productinfo = GetJewelShopProduct(info._product_key);
        if(productinfo != null)
        {
            productinfo.Copy(info);
        }
        else
        {
            _dicShopJewelProduct.Add(info._product_key, info);
        }
    }
    
    public ShopJewelProductInfo GetJewelShopProduct(int productKey)
    {
        ShopJewelProductInfo info = null;
        
        _dicShopJewelProduct.TryGetValue(productKey, out info);
        
        return info;
    }


    public List<CashShopAccountPensionInfo> p_LstCashShop_AccountPensionInfo { get { return _lstCashShop_AccountPensionInfo; } }
    public List<CashShopAccountGrowthInfo> p_LstCashShop_AccountGrowthInfo { get { return _lstCashShop_AccountGrowthInfo; } }
    public List<CashShopTermInfo> p_LstCashShop_TermInfo { get { return _lstCashShop_TermInfo; } }
    public List<CashShopTermPensionInfo> p_LstCashShop_TermPensionInfo { get { return _lstCashShop_TermPensionInfo; } }

	public void UpdateDeltaShopProductInfo(bool immediately = false)
	{
		// Unless immediately is set, nothing happens until _CHECKTIME (60) seconds have passed on
		// the timer. Both paths then reset the timer.
		if(immediately == false && _shopUpdateCheck.Get_Elapse() < _CHECKTIME)
			return;
		
		_shopUpdateCheck.Reset();
		
		int i = 0;
		// Uses an index-driven loop because entries can be removed during the pass. i only
		// advances when the current entry stays.
		while(i < _accountPensionTimeInfos.Count)
		{
			CashPensionTimeInfo info = _accountPensionTimeInfos[i];
			
			// With immediately set, a due entry sends its claim and moves on. In this pass it gets
			// no UpdateTime and no removal check.
			if(immediately == true && info._nextReward_remainTime <= 0 && info.CheckDestroy() == false)
			{
				//즉시 보상 받기 하는 상황일 경우 만료 시간 0보다 클 경우만 진행
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.GetCashShopAccountPensionRewardReq((short)info._productkey);
				i++; //ui에서 처리 후 갱신 하기 때문에 리스트 순환만 진행 합니다.
				continue;
			}
			
			// Recomputes the remaining seconds before testing, since the stored values are from
			// the previous pass.
			info.UpdateTime();
			
			// A due reward that is not exhausted sends a claim on every pass while it stays due,
			// about once per minute.
			if(info._nextReward_remainTime <= 0 && info.CheckDestroy() == false)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.GetCashShopAccountPensionRewardReq((short)info._productkey);
			}
			
			//리스트 갱신중 받을 수 있는 보상을 남기고 리스트에서 제거할 경우 process type에 의해 보상을 못받는 경우가 발생할 수 있으므로 
			//제거 가능 상태는 current > = max 인경우도 포함 시킵니다.
			if(info.CheckDestroy())
			{
				// Removes only the exhausted timer; the matching CashShopAccountPensionInfo stays
				// in its list.
				_accountPensionTimeInfos.Remove(info);
			}
			else i++;
		}
		
		i = 0;
		while(i < _TermPensionTimeInfos.Count)
		{
			CashPensionTimeInfo info = _TermPensionTimeInfos[i];
			
			if(immediately == true && info._nextReward_remainTime <= 0 && info.CheckDestroy() == false)
			{
				//즉시 보상 받기 하는 상황일 경우 만료 시간 0보다 클 경우만 진행
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.GetCashShopTermPensionRewardReq((short)info._productkey);
				i++; //ui에서 처리 후 갱신 하기 때문에 리스트 순환만 진행 합니다.
				continue;
			}
			
			info.UpdateTime();
			
			if(info._nextReward_remainTime <= 0 && info.CheckDestroy() == false)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.GetCashShopTermPensionRewardReq((short)info._productkey);
			}
			
			if(info.CheckDestroy())
			{
				// For term pensions, the product entry is removed together with its timer.
				_TermPensionTimeInfos.Remove(info);
				
				RemoveCashShopTermPentionInfo(info._productkey);
			}
			else i++;
		}
	}

	/// <summary>
	/// Upserts by product key. New info is stored as the given object.
	/// </summary>
	public void AddShopTermInfo(ShopTermInfo info)
	{
		ShopTermInfo target = GetShopTermInfo(info._product_key);
		
		if(target != null)
		{
			target.Copy(info);
		}
		else
		{
			_lstShop_TermInfo.Add(info);
		}
	}

	public ShopTermInfo GetShopTermInfo(int productKey)
	{
		return _lstShop_TermInfo.Find(x => x._product_key == productKey);
	}

	public void RemoveShopTermInfo(int productKey)
	{
		ShopTermInfo target = GetShopTermInfo(productKey);
		
		if(target != null)
		{
			_lstShop_TermInfo.Remove(target);
		}
	}

	public void UpdateCashShopTermPension(CashShopTermPensionInfo info)
	{
		// Upserts the product record, then its timer. An existing timer gets a new next-reward
		// date from _next_reward_time seconds and a new reward count, but its total expiry stays
		// as first set. A new timer takes _reset_time as its total expiry.
		CashShopTermPensionInfo target = _lstCashShop_TermPensionInfo.Find(x => x._product_key == info._product_key);
		
		if(target != null)
		{
			target.Copy(info);
		}
		else
		{
			_lstCashShop_TermPensionInfo.Add(info);
		}
		
		//펜션 타입 리스트 갱신.
		CashPensionTimeInfo pensionTimeInfo = _TermPensionTimeInfos.Find(x => x._productkey == info._product_key);
		
		if(pensionTimeInfo != null)
		{
			pensionTimeInfo._nextreward_expireDate = System.DateTime.Now.AddSeconds(info._next_reward_time);
			pensionTimeInfo.UpdateTime();
			pensionTimeInfo._rewardCount = info._reward_cnt;
		}
		else
		{
			_TermPensionTimeInfos.Add(new CashPensionTimeInfo(info._product_key, info._next_reward_time, info._reset_time, info._reward_cnt));
		}
	}

	public CashShopTermPensionInfo GetCashShopTermPentionInfo(int productKey)
	{
		return _lstCashShop_TermPensionInfo.Find(x => x._product_key == productKey);
	}

	public void RemoveCashShopTermPentionInfo(int productKey)
	{
		CashShopTermPensionInfo target = GetCashShopTermPentionInfo(productKey);
		if (target != null)
		{
			_lstCashShop_TermPensionInfo.Remove(target);
		}
	}

	public void UpdateCashShopAccountPensionInfo(CashShopAccountPensionInfo info)
	{
		// Same flow as term pensions, except that a new account timer gets total expiry 0. Its
		// total remaining time is then already 0 or less, so CheckDestroy depends only on the
		// reward count. Example: reward count 30 with daily maximum 30 is removed on the next
		// update pass.
		CashShopAccountPensionInfo target = _lstCashShop_AccountPensionInfo.Find(x => x._product_key == info._product_key);
		
		if(target != null)
		{
			target.Copy(info);
		}
		else
		{
			_lstCashShop_AccountPensionInfo.Add(info);
		}
		
		//펜션 타입 리스트 갱신.
		CashPensionTimeInfo pensionTimeInfo = _accountPensionTimeInfos.Find(x => x._productkey == info._product_key);
		
		if(pensionTimeInfo != null)
		{
			pensionTimeInfo._nextreward_expireDate = System.DateTime.Now.AddSeconds(info._next_reward_time);
			pensionTimeInfo.UpdateTime();
			pensionTimeInfo._rewardCount = info._reward_cnt;
		}
		else
		{
			_accountPensionTimeInfos.Add(new CashPensionTimeInfo(info._product_key, info._next_reward_time, 0, info._reward_cnt));
		}
	}

	public CashShopAccountPensionInfo GetCashShopAccountPensionInfo(int productKey)
	{
		return _lstCashShop_AccountPensionInfo.Find(x => x._product_key == productKey);
	}

	public void UpdateCashShopAccountGrowthInfo(CashShopAccountGrowthInfo info)
	{
		CashShopAccountGrowthInfo target = _lstCashShop_AccountGrowthInfo.Find(x => x._product_key == info._product_key);
		
		if(target != null)
		{
			target.Copy(info);
		}
		else
		{
			_lstCashShop_AccountGrowthInfo.Add(info);
		}
	}

	public CashShopAccountGrowthInfo GetCashShopAccountGrowthInfo()
	{
		// Returns the first growth record, or null when there is none.
		return _lstCashShop_AccountGrowthInfo.Count <= 0 ? null : _lstCashShop_AccountGrowthInfo[0];
	}

	public void UpdateCashShopTermInfo(CashShopTermInfo terminfo)
	{
		CashShopTermInfo target = _lstCashShop_TermInfo.Find(x => x._product_key == terminfo._product_key);
		
		if(target != null)
		{
			target.Copy(terminfo);
		}
		else
		{
			_lstCashShop_TermInfo.Add(terminfo);
		}
	}

	public CashShopTermInfo GetCashShopTermInfo(int productkey)
	{
		return _lstCashShop_TermInfo.Find(x => x._product_key == productkey);
	}

	public void RemoveCashShopTermInfo(int productKey)
	{
		CashShopTermInfo target = GetCashShopTermInfo(productKey);
		if (target != null)
		{
			_lstCashShop_TermInfo.Remove(target);
		}
	}

	public void AddShopFreeProductInfo(ShopFreeProductInfo productInfo)
	{
		
		// Upserts by product key.
		ShopFreeProductInfo target = GetShopFreeProductInfo(productInfo._product_key);
		
		if (target != null)
		{
			target.Copy(productInfo);
		}
		else
		{
			_lstShopFreeProductInfo.Add(productInfo);
		}
	}

	public ShopFreeProductInfo GetShopFreeProductInfo(int product_key)
	{
		return _lstShopFreeProductInfo.Find(child => child._product_key == product_key);
	}
	
	public void RemoveShopFreeProductInfo(int product_key)
	{
		ShopFreeProductInfo target = GetShopFreeProductInfo(product_key);
		
		if (target != null)
		{
			_lstShopFreeProductInfo.Remove(target);
		}
	}
	
    public void SetShopFixedHeroProductMainInfo(ShopFixedHeroProductMainInfo maininfo)
    {
        // Copies into the existing main info, so later product checks use the new _seq_no.
        shopFixedHeroProductMainInfo.Copy(maininfo);
    }
    
    public void AddShopFixedHeroProductInfo(ShopFixedHeroProductInfo productInfo)
    {
        // Same sequence rule as the jewel shop. A new product is stored by indexer under its key.
        if(shopFixedHeroProductMainInfo._seq_no != productInfo._seq_no)
            return;
        
        ShopFixedHeroProductInfo target = GetShopFixedHeroProductInfo(productInfo._product_key);
        
        if(target != null)
        {
            target.Copy(productInfo);
        }
        else
        {
            _dicShopFixedHeroProductInfo[productInfo._product_key] = productInfo;
        }
    }


    public ShopFixedHeroProductInfo GetShopFixedHeroProductInfo(int product_key)
    {
        if (_dicShopFixedHeroProductInfo.ContainsKey(product_key) == true)
        {
            return _dicShopFixedHeroProductInfo[product_key];
        }

        return null;
    }

    public List<fc_MyPackageInfo> GetMyPackageInfo()
    {
        // Snapshot of both timer lists, account pensions first and then term pensions, with
        // current and maximum reward counts.
        List<fc_MyPackageInfo> l_packageinfo = new List<fc_MyPackageInfo>();

        foreach (CashPensionTimeInfo item in _accountPensionTimeInfos)
        {
            l_packageinfo.Add(new fc_MyPackageInfo(item._productkey, item._rewardCount, item._rewardCount_max));
        }
        foreach (CashPensionTimeInfo item in _TermPensionTimeInfos)
        {
            l_packageinfo.Add(new fc_MyPackageInfo(item._productkey, item._rewardCount, item._rewardCount_max));
        }

        return l_packageinfo;
    }
    
	//초대하기.
	public List<fcSpamInviteInfo> p_LstSpamInviteInfo{ get { return _lstSpamInviteInfo; } }
	public List<fcRecommendPlayerInfo> p_LstRecommendPlayerInfo{ get { return _lstRecommendPlayerInfo; } }

	public List<fcKaKaoInviteAcceptInfo> p_LstKakaoInviteAcceptInfo{ get { return _lstKakaoInviteAcceptInfo; } }
	public List<fcKakaoInviteUserInfo> p_LstKaKaoInviteUserInfo{ get { return _lstKaKaoInviteUserInfo; } }


	public bool p_Recommended { get { return _recommended; } }
	public int p_RecommednTotalCount { get { return _recommednTotalCount; } }
	public int p_CanGetRecommendRewardCount { get { return _canGetRecommendRewardCount; } }
	
	public void AddKaKaoInviteRewardInfo(bool[] is_rewarded)
	{
		// Reads exactly four flags and maps them to steps 1 through 4, so is_rewarded must hold at
		// least four entries.
		for(int i = 0; i < 4; i++)
		{
			UpdateKaKaoInviteRewardInfo(i + 1, is_rewarded[i]);
		}
	}
	
	public void UpdateKaKaoInviteRewardInfo(int step, bool rewarded = true)
	{
		// Upserts by step index. SetData writes the step and flag in both cases.
		fcKaKaoInviteAcceptInfo target = _lstKakaoInviteAcceptInfo.Find(x => x.p_Data._stepindex == step);
		
		
		
		if(target == null)
		{
			target = new fcKaKaoInviteAcceptInfo();
			_lstKakaoInviteAcceptInfo.Add(target);
		}
		target.SetData(step, rewarded);
	}
	
	public void AddKaKaoInviteUserInfo(KakaoInviteEventInfo[] infos, int count, bool is_start)
	{
		// is_start marks the first chunk of a listing and clears the list; later chunks append.
		// count must not exceed infos.Length.
		if(is_start == true)
		{
			_lstKaKaoInviteUserInfo.Clear();
		}
		
		for(int i = 0; i < count; i++)
		{
			fcKakaoInviteUserInfo temp = new fcKakaoInviteUserInfo(infos[i]);
			_lstKaKaoInviteUserInfo.Add(temp);
		}
	}
	
	public void UpdateKaKaoInviteUserInfo(KakaoInviteEventInfo info)
	{
		// Users are matched by the string form of _provider_id. An unknown user is added, and then
		// its expiry is updated.
		fcKakaoInviteUserInfo target = _lstKaKaoInviteUserInfo.Find(x => x.p_UserId == info._provider_id.ToString());
		
		if(target == null)
		{
			target = new fcKakaoInviteUserInfo(info);
			_lstKaKaoInviteUserInfo.Add(target);
		}
		
		target.UpdateExpire(info._expire_time);
	}
	
	public fcKakaoInviteUserInfo GetKaKaoInviteUserInfo(string userID)
	{
		return _lstKaKaoInviteUserInfo.Find(x => x.p_UserId == userID);
	}
	
	public void AddSpamInviteInfo(SpamInviteInfo[] infos, int count, bool is_start)
	{
		// Same chunking as the invite users: is_start clears the list, then count entries are
		// appended.
		if(is_start == true)
		{
			_lstSpamInviteInfo.Clear();
		}

		for (int i=0; i<count; i++)
		{
			fcSpamInviteInfo temp = new fcSpamInviteInfo();
			temp.SetData(infos[i]._key, infos[i]._value, infos[i]._is_rewarded);
			_lstSpamInviteInfo.Add(temp);
		}
	}
	
	public void UpdateSpamInviteInfo(SpamInviteInfo info)
	{
		// Upserts by key.
		fcSpamInviteInfo target = _lstSpamInviteInfo.Find(x => x.p_Data._key == info._key);

		if(target == null)
		{
			target = new fcSpamInviteInfo();
			_lstSpamInviteInfo.Add(target);
		}

		target.SetData(info._key, info._value, info._is_rewarded);
	}
	
	public fcSpamInviteInfo GetSpamInviteInfo(int key)
	{
		return _lstSpamInviteInfo.Find(x => x.p_Data._key == key); 
	}
	
	public void SetRecommendComplete(bool recommended)
	{			
		_recommended = recommended;
	}
	
	public void UpdateRecommendRewardInfo(RecommendRewardInfo recommendinfo)
	{
		// Sets the recommend flag and the received count, then makes sure a record exists for each
		// recommend index from One to Three. _is_rewarded is indexed by the enum value itself, so
		// the array must reach index Three.
		_recommended = recommendinfo._is_recommended;
		_recommednTotalCount = recommendinfo._receive_recommend_count;
		_canGetRecommendRewardCount = 0;
		
		 for(int i = (int)fcE_RecommendType.One; i <=(int)fcE_RecommendType.Three; ++i)
		 {
		 	fcRecommendPlayerInfo target = _lstRecommendPlayerInfo.Find(x => x.p_Data._recommendIndex == i);
		 	
		 	if(target == null)
		 	{
		 		target = new fcRecommendPlayerInfo(i);
		 		_lstRecommendPlayerInfo.Add(target);
		 	}
		 	
		 	target.UpdateComplete(recommendinfo._is_rewarded[i]);
		 }
		
		_UpdateCanGetRecommendRewardCount();
	}
	
	public void UpdateRecommendRewardInfo(int index, bool rewardComplete)
	{
		// An unknown index only recomputes the count.
		fcRecommendPlayerInfo target = _lstRecommendPlayerInfo.Find(x => x.p_Data._recommendIndex == index);
		if(target != null)
		{
			target.UpdateComplete(rewardComplete);
		}
		
		_UpdateCanGetRecommendRewardCount();
	}
	
	private void _UpdateCanGetRecommendRewardCount()
	{
		_canGetRecommendRewardCount = 0;
		
		foreach(fcRecommendPlayerInfo item in _lstRecommendPlayerInfo)
		{
			// A reward is available when its required count is at most the received total and it
			// was not completed. Example: required 5 and received 7 gives −2, so it counts unless
			// it is already complete.
			if(item.p_Data._recommendCount - _recommednTotalCount <= 0 && item.p_Complete == false)
			{
				_canGetRecommendRewardCount += 1;
			}
		}
	}

    //////////////////////////////////////////////////////////////////////////////////////////
    // 컨텐츠 별 덱
    public bool GetHeroDeckByStageType(StageType stageType, out HeroInfo[] target)
    {
		target = null;

		// EventDungeon_Normal builds a new array from the current event dungeon's hero numbers,
		// with null for unknown heroes. Other stage types return the live deck row stored under
		// the stage's last-used deck index, defaulting to 0. An out-of-range index or a null row
		// gives false.
		switch(stageType)
		{
			case StageType.EventDungeon_Normal:
			{
				if(_currentEventDungeonInfo != null)
				{
					target = new HeroInfo[_currentEventDungeonInfo._hero_no.Length];
					for(int i = 0; i < target.Length; i++)
					{
						target[i] = this.GetHeroInfo(_currentEventDungeonInfo._hero_no[i]);
					}
				}

				break;
			}
			default:
			{
				int deckIndex = 0; //컨텐츠를 선택 하지 않고 전투 시작한 경우를 위한 예외처리 디폴트 0
				if (_dicLastContentUseDeckSlotIndex.TryGetValue((int)stageType, out deckIndex) == false)	deckIndex = 0;
				
				if(deckIndex >= 0 && deckIndex < _deckInfo.Length)
					target = _deckInfo[deckIndex];
				
				break;
			}
		}
		
		return target != null;
    }

	public bool GetHeroDeckByStageTypeAndDeckIndex(StageType stageType, int deckIndex, out HeroInfo[] target)
	{
		target = null;
		// Only deckIndex picks the row. The returned array is the live row, not a copy.
		if(deckIndex >= 0 && deckIndex < _deckInfo.Length)
			target = _deckInfo[deckIndex];
		
		return target != null;
	}
	
    /// <summary>
    /// Writes the last deck index used for the stage type, which GetContentUseHeroDeckIndex and
    /// GetHeroDeckByStageType read back. Initialization adds a key for every StageType below Count.
    /// </summary>
    public void SetContentUseHeroDeckIndex(StageType stageType, int heroDeckIndex, bool isSave = false)
	{
		if (_dicLastContentUseDeckSlotIndex.ContainsKey((int)stageType) || _dicLastContentUseDeckSlotIndex[(int)stageType] != heroDeckIndex)
		{
			_dicLastContentUseDeckSlotIndex[(int)stageType] = heroDeckIndex;
		}
		else
		{
			_dicLastContentUseDeckSlotIndex.Add((int)stageType, heroDeckIndex);
		}
	}
	
	public int GetContentUseHeroDeckIndex(StageType stageType)
	{
		int result = 0;
		// 0 when the stage type has no entry.
		if (_dicLastContentUseDeckSlotIndex.TryGetValue((int)stageType, out result) == true)
		{
			return result;
		}
		return 0;
	}
	
	/// <summary>
	/// 영웅 덱에 등록
	/// </summary>
	/// <returns><c>true</c>, if hero deck was set on, <c>false</c> otherwise.</returns>
	/// <param name="deckIndex">Deck index.</param>
	/// <param name="slotIndex">Slot index.</param>
	/// <param name="hero_info">Hero info.</param>
	public bool SetOnHeroDeck(int deckIndex, int slotIndex, HeroInfo hero_info)
	{
		// Rejects negative and out-of-range indices. Passing null clears the slot. No check stops
		// the same hero from being placed in more than one slot.
		if(deckIndex < 0 || slotIndex < 0) 
			return false;
		
		if(deckIndex >= _deckInfo.Length || slotIndex >= _deckInfo[deckIndex].Length)
			return false;
		
		_deckInfo[deckIndex][slotIndex] = hero_info;
		
		return true;
	}
	
	/// <summary>
	/// 영웅 덱에서 제거
	/// </summary>
	/// <returns><c>true</c>, if hero deck was set off, <c>false</c> otherwise.</returns>
	/// <param name="deckIndex">Deck index.</param>
	/// <param name="hero_no">Hero no.</param>
	public bool SetOffHeroDeck(int deckIndex, ulong hero_no)
	{
		// Clears only the first slot holding the hero number, and reports whether one was found.
		if(deckIndex >= 0 && deckIndex < _deckInfo.Length)
		{
			for(int i = 0; i < _deckInfo[deckIndex].Length; i++)
			{
				if(_deckInfo[deckIndex][i] != null && _deckInfo[deckIndex][i].hero_no == hero_no)
				{
					_deckInfo[deckIndex][i] = null;
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// 선택된 슬롯 인덱스들 스왑
	/// </summary>
	/// <returns><c>true</c>, if hero deck was swaped, <c>false</c> otherwise.</returns>
	/// <param name="deckIndex">Deck index.</param>
	/// <param name="srcSlotIndex">Src slot index.</param>
	/// <param name="destSlotIndex">Dest slot index.</param>
	public bool SwapHeroDeck(int deckIndex, int srcSlotIndex, int destSlotIndex)
    {
        if (deckIndex >= 0 && deckIndex < _deckInfo.Length
        && srcSlotIndex < _deckInfo[deckIndex].Length && destSlotIndex < _deckInfo[deckIndex].Length)
        {
            // Swapping a slot with itself leaves the row unchanged and returns true.
            HeroInfo tempHeroInfo = _deckInfo[deckIndex][srcSlotIndex];
			_deckInfo[deckIndex][srcSlotIndex] = _deckInfo[deckIndex][destSlotIndex];
			_deckInfo[deckIndex][destSlotIndex] = tempHeroInfo;
			
			return true;
        }

        return false;
    }
	
	/// <summary>
	/// 해당 덱인덱스에 배치된 영웅인지 판별
	/// </summary>
	/// <returns><c>true</c>, if selected hero deck was ised, <c>false</c> otherwise.</returns>
	/// <param name="deckIndex">Deck index.</param>
	/// <param name="hero_no">Hero no.</param>
	public bool IsSelectedHeroDeck(int deckIndex, ulong hero_no)
	{
		// Out-of-range deck indices return false.
		if(deckIndex < 0 || deckIndex >= _deckInfo.Length)
			return false;
		
		for (int i = 0; i < _deckInfo[deckIndex].Length; i++)
		{
			if (_deckInfo[deckIndex][i] != null && _deckInfo[deckIndex][i].hero_no == hero_no)
			{
				return true;
			}
		}
		
		return false;
	}

	public bool IsSelectedHeroDeck(ulong hero_no)
	{
        // Scans every deck row for the hero number and returns true on the first hit.
        for (int deckindex = 0; deckindex < _deckInfo.Length; deckindex++)
        {
            for (int index = 0; index < _deckInfo[deckindex].Length; index++)
            {
                if (deckInfo[deckindex] != null && deckInfo[deckindex][index] != null && deckInfo[deckindex][index].hero_no == hero_no)
                {
                    return true;
                }
            }
        }

		return false;
	}

    /////////////////////////////////////////////////////////////////////////////////
    //액티브 퀘스트
    public bool AddActiveQuestInfo(ActiveQuestInfo quest_info)
    {
        // Upserts by quest key. Returns true for a new quest and false for an update; the reward
        // counters are recomputed in both cases.
        ActiveQuestInfo target = _lstActiveQuestInfo.Find(delegate(ActiveQuestInfo child) { if (child._key == quest_info._key) return true; else return false; });
        if (target != null)
        {
            target.Copy(quest_info);
        }
        else
        {
            _lstActiveQuestInfo.Add(quest_info);
        }
        
		UpdateRewardOnCountQuestAndAchievement();

        return target == null;
    }

    public ActiveQuestInfo GetActiveQuestInfo(int quest_key)
    {
        return lstActiveQuestInfo.Find(delegate(ActiveQuestInfo item)
            { if (item._key == quest_key) return true; else return false; });
    }




    /////////////////////////////////////////////////////////////////////////////////
    //지역 퀘스트
    public ActiveRegionQuestInfo GetActiveRegionQuestInfo(int continent, int region, int quest_key)
    {
        RegionQuestInfo region_info = GetRegionQuestInfo(continent, region);
        if (region_info != null)
        {
            // Linear scan of the region's active quests. Returns null when the region or the key
            // is not found.
            for (int i = 0; i < region_info._active_region_quest_info.Length; i++)
            {
                if (region_info._active_region_quest_info[i]._quest_key == quest_key)
                {
                    return region_info._active_region_quest_info[i];
                }
            }
        }

        return null;
    }

    public void UpdateActiveRegionQuestInfo(ulong quest_no, int continent, int region, ActiveRegionQuestInfo active_info)
    {
        RegionQuestInfo region_info = GetRegionQuestInfo(continent, region);
        // Applies only when the stored region quest number equals quest_no, so data for a replaced
        // quest set is dropped. Every active entry with the matching quest key is copied into.
        if (region_info != null && region_info._region_quest_no == quest_no)
        {
            for (int i = 0; i < region_info._active_region_quest_info.Length; i++)
            {
                if (region_info._active_region_quest_info[i]._quest_key == active_info._quest_key)
                {
                    region_info._active_region_quest_info[i].Copy(active_info);
                }
            }
        }
    }

    public bool CheckNeedUpdateRegionQuestInfo(int continent, int region)
    {
        // Returns false only when a stored info exists and its reset time is still ahead. Example:
        // a reset in 30 seconds gives false; a reset that has passed, or no entry, gives true.
        if (dicRegionQuestInfo.ContainsKey(continent) == true)
        {
            if (dicRegionQuestInfo[continent] != null)
            {
                if (dicRegionQuestInfo[continent].ContainsKey(region) == true)
                {
                    RegionQuestInfo info = dicRegionQuestInfo[continent][region];
                    if (info != null)
                    {
                        if ((info._date_reset_time - DateTime.Now).TotalSeconds > 0)
                        {
                            return false;
                        }
                    }
                }
            }
        }

        return true;
    }

    public void AddRegionQuestInfo(RegionQuestInfo region_quest_info)
    {
        // Creates the region map for a new continent and stores the first object for a region as
        // it is. Later data is copied into that stored object, so curRegionQuestInfo and other
        // holders stay current.
        if (!dicRegionQuestInfo.ContainsKey((int)region_quest_info._continent))
        {
            dicRegionQuestInfo[(int)region_quest_info._continent] = new Dictionary<Int32, RegionQuestInfo>();
        }
        if (!dicRegionQuestInfo[(int)region_quest_info._continent].ContainsKey((int)region_quest_info._region))
        {
            dicRegionQuestInfo[(int)region_quest_info._continent][(int)region_quest_info._region]
                = region_quest_info;
        }
        else
        {
            dicRegionQuestInfo[(int)region_quest_info._continent][(int)region_quest_info._region].Copy(region_quest_info);
        }
    }

    public void SetCurrrentRegionQuestInfo(int continent, int region)
    {
        RegionQuestInfo region_quest_info = GetRegionQuestInfo(continent, region);
        if (region_quest_info != null)
        {
            // curRegionQuestInfo now refers to the stored object, not a copy. An unknown pair
            // leaves the current info unchanged.
            curRegionQuestInfo = region_quest_info;
            curRegionQuestInfo._isLoading = false;
        }
    }

    public RegionQuestInfo GetRegionQuestInfo(int continent, int region)
    {
        if (dicRegionQuestInfo.ContainsKey(continent) == true)
        {
            if (dicRegionQuestInfo[continent].ContainsKey(region) == true)
            {
                return dicRegionQuestInfo[continent][region];
            }
        }
        
        return null;
    }
    
	public int GetCurRegionQuestCompleteCount()
	{
		int count = 0;
		
		// Counts active region quests with a key above 0 that are completed but not yet rewarded.
		for(int i = 0; i < curRegionQuestInfo._active_region_quest_info.Length; i++)
		{
			ActiveRegionQuestInfo activeQuestInfo = curRegionQuestInfo._active_region_quest_info[i];
			
			if(activeQuestInfo._quest_key > 0 && activeQuestInfo._is_completed == true && activeQuestInfo._is_rewarded == false)
				count += 1;
		}
		return count;
	}
	/////////////////퀘스트//////////////////////////////////////////////////////////////////
	public void UpdateRewardOnCountQuestAndAchievement()
	{
		// Rebuilds both counters from the active quest list. Completed but unrewarded quests are
		// counted as normal quests or as achievements according to their data; quests with no data
		// or another type count in neither.
		_rewardOnQuestCount = 0;
		_rewardOnAchievementCount = 0;
		
		for (int i = 0; i < _lstActiveQuestInfo.Count; i++)
        {
			if(_lstActiveQuestInfo[i]._is_completed == true && _lstActiveQuestInfo[i]._is_rewarded == false)
			{
				fcDataInfoQuest dataInfoQuest = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>((int)_lstActiveQuestInfo[i]._key, fcE_DATAINFO_TYPE.Quest);
				
				if (dataInfoQuest == null)	continue;

				if (dataInfoQuest._questType == QuestType.NormalQuest)
				{
					_rewardOnQuestCount += 1;
				}
				else if (dataInfoQuest._questType == QuestType.Achievement)
				{
					_rewardOnAchievementCount += 1;
				}
			}
        }
		
		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.RewardMainQuest);
	}

	/////////////////////////////////////////////////////////////////////////////////
	// 지역 보상
	public void SetRegionRewardResetTime(DateTime reset_time)
	{
		_region_reward_reset_time = reset_time;
	}

	public void AddRegionReward(RegionRewardInfo reward_info)
	{
		// Upserts by continent and region.
		RegionRewardInfo target = GetRegionReward(reward_info._continent, reward_info._region);
		if (target == null)
		{
			_region_reward_list.Add(reward_info);
		}
		else
		{
			target.Copy(reward_info);
		}
	}

	public RegionRewardInfo GetRegionReward(int continent, int region)
	{
		return _region_reward_list.Find(item => item._continent == continent && item._region == region);
	}

	public void ClearRegionReward()
	{
		_region_reward_list.Clear();
	}

	public void ClearQuest()
	{
		// Only empties the active quest list. The reward counters keep their last values until
		// recomputed.
		lstActiveQuestInfo.Clear();
	}

	/////////////////////////////////////////////////////////////////////////////////
	// 선물함
	public void AddPresentInfo(PresentInfo info)
	{
		PRESENT_CALL_TYPE callType = fcUIUtil.GetPresentCallType(info);
		// Presents whose call type comes back as Max are dropped. Duplicates are not checked, so
		// the same present added twice appears twice.
		if (callType == PRESENT_CALL_TYPE.Max)
			return;

		List<PresentInfo> list = null;
		if (_dicPresentInfo.TryGetValue(callType, out list))
		{
			list.Add(info);
		}
		else
		{
			list = new List<PresentInfo>();
			list.Add(info);
			_dicPresentInfo.Add(callType, list);
		}
	}

	public void RemovePresentInfo(PRESENT_CALL_TYPE type, ulong present_no)
	{
		// Removes the first present with that number in the group. Missing groups or numbers are
		// ignored.
		if (_dicPresentInfo.ContainsKey(type))
		{
			PresentInfo target = _dicPresentInfo[type].Find(child => child._present_no == present_no);
			if (target != null)
			{
				dicPresentInfo[type].Remove(target);
			}
		}
	}

	public int GetPresentCount(PRESENT_CALL_TYPE type)
	{
		List<PresentInfo> list = null;
		// 0 for a group that was never created.
		if (_dicPresentInfo.TryGetValue(type, out list))
		{
			return list.Count;
		}
		return 0;
	}

	/////////////////////////////////////////////////////////////////////////////////
	// 영웅 스토리
	public HeroStoryInfo GetHeroStoryInfo(int groupKey)
	{
		return lstHeroStory.Find(item => item._hero_story_group_key == groupKey);
	}

	public bool GetHeroStoryList(BookType book_type, out List<HeroStoryInfo> target)
	{
		target = null;
		return false;
	}

	public void CollectHeroStory(int hero_key)
	{
		fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(hero_key, fcE_DATAINFO_TYPE.Hero);
		// Skips heroes without data or without a story group, and does nothing while the
		// tutorial's CheckPregame returns nonzero.
		if (heroData == null || heroData._heroStoryGroupKey == 0 || fcSingleton<fcTutorialManager>.Instance.CheckPregame() != 0)
			return;

		List<fcDataInfoHeroStory> lstStory = fcSingleton<fcDataManager>.Instance.GetHeroStoryByGroupKey(hero_key);
		if (lstStory != null && lstStory.Count > 0)
		{
			// The first story key of the group is queued as new only when no story info exists for
			// that group and the key is not already in lstCollectNewStoryBook.
			HeroStoryInfo storyInfo = _lstHeroStory.Find(item => item._hero_story_group_key == lstStory[0]._groupKey);
			if (storyInfo == null && fcSingleton<fcPlayerInfo>.Instance.lstCollectNewStoryBook.Contains(lstStory[0]._key) == false)
			{
				fcSingleton<fcPlayerInfo>.Instance.lstCollectNewStoryBook.Add(lstStory[0]._key);
			}
		}
	}

	public void SetHeroStoryInfo(HeroStoryInfo storyInfo)
	{
		// Upserts by story group key.
		HeroStoryInfo target = _lstHeroStory.Find(item => item._hero_story_group_key == storyInfo._hero_story_group_key);
		if (target == null)
		{
			_lstHeroStory.Add(storyInfo);
		}
		else
		{
			target.Copy(storyInfo);
		}
	}

	/////////////////////////////////////////////////////////////////////////////////
	// 재능
	public void SetPlayerTalentInfo(PlayerTalentInfo player_talent_info)
	{
		_playerTalentInfo.Copy(player_talent_info);
	}

	public void SetPlayerTalentInfoPreset(int presetIndex, TalentInfoPreset talentInfoPreset)
	{
		// Presets past the end are ignored. A valid preset is copied into in place.
		if (_playerTalentInfo._player_talent_info_preset.Length > presetIndex)
		{
			_playerTalentInfo._player_talent_info_preset[presetIndex].Copy(talentInfoPreset);
		}
	}

	public void RemovePlayerTalentInfo(fcE_HERO_CLASS hero_class)
	{
	}

	/////////////////////////////////////////////////////////////////////////////////
	// 리전 보스
	public fcRegionBossData FindRegionBossData(long region_boss_no)
	{
		fcRegionBossData target = null;
		// Null for an unknown boss number.
		if (_region_boss_info_list.TryGetValue(region_boss_no, out target) == false)
		{
			return null;
		}
		return target;
	}

	public void RemoveRegionBossData(long region_boss_no)
	{
		if (_region_boss_info_list.ContainsKey(region_boss_no) == false)
			return;

		_region_boss_info_list.Remove(region_boss_no);
	}

	public void RefreshRegionBossData()
	{
		_region_boss_display_list.Clear();

		// Each boss first updates its game-over state. A finished boss stays listed only while it
		// still has a reward to receive. The list is then sorted ascending by boss number.
		// Example: boss numbers 9, 4 become 4, 9.
		foreach (fcRegionBossData item in _region_boss_info_list.Values)
		{
			item.CheckGameOver();
			if (item._game_over && item._region_boss_info._is_able_receive_reward == false)
				continue;

			_region_boss_display_list.Add(item);
		}

		_region_boss_display_list.Sort((fcRegionBossData x, fcRegionBossData y) => x._region_boss_no.CompareTo(y._region_boss_no));

		// When nothing is left to show, the minimap slide is told to refresh its region bosses.
		if (_region_boss_display_list.Count == 0)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcUI_Battle_Mission.fcE_Sub_Type.RefreshRegionBoss);
		}
	}
	
	public uint GetJokerCardCount()
	{
        // The joker card item key comes from the other-data table. Returns 0 when the item is not
        // owned.
        ItemInfo item_info = GetItemInfoByItemKey((int)fcSingleton<fcDataManager>.Instance._other_data._jokerCard);
        if (item_info != null)
        {
			return item_info._value;
        }
		
		return 0;
	}

    public bool IsOpenContents(CONTENT_TYPE content_type)
    {
        // Uses the player's current level.
        return IsOpenContents(content_type, (int)playerBasicInfo.level);
    }

    /// <summary>
    /// Static, so the stage record comes from the singleton instance. Content with no open-level
    /// data is closed, and the level must be reached. After that, a cleared continent opens it;
    /// otherwise difficulty, region and stage are compared in that order. An unknown continent gets
    /// the default record from GetStageRecord, which is never null.
    /// </summary>
    public static bool IsOpenContents(CONTENT_TYPE content_type, int player_level)
    {
        fcOtherData.fcOpenContentsLevel open_contents_level 
            = fcSingleton<fcDataManager>.Instance._other_data.GetOpenContentLevel(content_type);

        if (open_contents_level == null)
        {
            return false;
        }

        if (player_level < open_contents_level._player_level)
        {
			return false;
        }
		
		StageRecordInfo stage_record = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(open_contents_level._continent);
		if (stage_record == null)
			return false;

		//클리어 상태일 경우.
		if(stage_record._is_clear == true)
			return true;
		
		//해당 컨텐츠 단계 미도달시.
		if (stage_record._difficulty < open_contents_level._difficulty)
			return false;
		
		//다음 단계에 도달 오픈.
		if (stage_record._difficulty > open_contents_level._difficulty)
			return true;
		
		//아래 단계에 있을 경우 해당되는 스테이지 체크
		if (stage_record._region < open_contents_level._region)
			return false;
		
		// The stage must be strictly past the required one. Example: with Normal, region 2, stage
		// 3 required, a record at Normal, region 2, stage 3 is closed and one at stage 4 is open.
		// At region 3, any stage is open.
		if (stage_record._region > open_contents_level._region)
			return true;
		
		//클리어한 스테이지 이후에 있는 해당 컨텐츠 오픈.
		if (stage_record._stage <= open_contents_level._stage)
			return false;
		
		return true;
    }

    /////////////////////////////////////////////////////////////////////////////////
    // 플레이어 버프
    public void AddPlayerBuff(List<PlayerBuffInfo> buff_list)
    {
        // Appends without the per-key replacement that the single-buff overload does.
        _player_buff.AddRange(buff_list);
    }

    public void AddPlayerBuff(PlayerBuffInfo buff)
    {
        // Replaces any existing buff with the same key, so one entry per key remains.
        PlayerBuffInfo data = GetPlayerBuff(buff._key);
        if (data != null)
        {
            _player_buff.Remove(data);
        }
        _player_buff.Add(buff);
    }

    public PlayerBuffInfo GetPlayerBuff(int key)
    {
        return _player_buff.Find(delegate(PlayerBuffInfo item)
        { if (item._key == key) return true; else return false; });
    }



    public void UpdatePlayerBuff()
    {
        // Expired buffs, those with remaining time at or below zero, are collected first and
        // removed afterwards so the loop's indices stay valid.
        List<PlayerBuffInfo> remove_child = new List<PlayerBuffInfo>();
        for (int i = 0; i < _player_buff.Count; i++)
        {
            if ((_player_buff[i]._remain_dateTime - System.DateTime.Now).TotalSeconds <= 0)
            {
                remove_child.Add(_player_buff[i]);
            }
        }

        for (int i = 0; i < remove_child.Count; i++)
        {
            _player_buff.Remove(remove_child[i]);
        }

    }

    /////////////////////////////////////////////////////////////////////////////////
    // 리플레이
    public void SetReplayMainStoryList(List<fcDataInfoStage> lstMainStory)
    {
        // Copies the given stages into the list, so later changes to the argument list do not
        // affect it.
        _lstReplayMainStory.Clear();
        _lstReplayMainStory.AddRange(lstMainStory);
    }

	/////////////////////////////////////

	// 재능 포인트 프리셋 프리미엄 사용 가능 여부
	public bool CheckTalentPointPresetPremium(ref byte presetIndex, bool isShowMsg = false)
	{
		if (presetIndex == 0)
			return true;

		if (p_IsPremiumAccount)
			return true;

		return true;
	}
	
	/// <summary>
	/// 오프라인 전투 이어하기 체크 / 전투 이외에 컨텐츠을 맵을 진입/이탈을 통해 이어하기 기록을 가졌는지 여부
	/// </summary>
	public bool IsStageEnter(fcDataInfoStage stageData, int deckIndex)
	{
		// The deck count is checked first, then stamina, equipment and jewel counts. Each step
		// stops at the first failure, so only the failing check's message is shown.
		bool result = this.CheckStageEnterDeckCount(stageData._stageType, deckIndex);
		
		if(result == true) result = this.IsStageEnterByResultPanel(stageData);
		return result;
	}
		
	public bool IsStageEnterByResultPanel(fcDataInfoStage stageData)
	{
		bool result = true;
		
		//스테미나 체크
		if(result == true) result = this.CheckStamina(stageData);
		
		//장비 체크량 체크
		if(result == true) result = this.CheckEquipmentCount(stageData);
		
		//보석 체크량 체크
		if(result == true) result = this.CheckJewelCount(stageData);
		
		return result;
	}
		
	public bool CheckStageEnterDeckCount(StageType stageType, int deckIndex, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> callBack = null)
	{
		string messageBoxText = string.Empty;
		
		// Normal, Tutorial, Training and Test need at least one hero, and so do Outpost, Adventure
		// and RegionBoss. Arena, Buddy, WorldBoss and GuildBattle need exactly 10. Other stage
		// types pass without a check.
		switch(stageType)
		{
			case StageType.Normal:
			case StageType.Tutorial:
			case StageType.Training:
			case StageType.Test:
			{
				if(fcSingleton<fcBattleManager>.Instance.GetSelectedHeroDeckCount(deckIndex) == 0)
				{
					messageBoxText = fcSingleton<fcGameText>.Instance.GetText("UI_Message_BattleStartFailed_NotEnoughDeck");
					// The template's {Value} is filled with the content name and {Count} with the
					// number required.
					messageBoxText = messageBoxText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetText("UI_BattlePanelButton_Mission"));
					messageBoxText = messageBoxText.Replace("{Count}", "1");
				}
			}
			break;
			case StageType.Outpost:
			case StageType.Adventure:
			case StageType.RegionBoss:
			{
				if(fcSingleton<fcBattleManager>.Instance.GetSelectedHeroDeckCount(deckIndex) == 0)
				{
					messageBoxText = fcSingleton<fcGameText>.Instance.GetText("UI_Message_BattleStartFailed_NotEnoughDeck");
					messageBoxText = messageBoxText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_BattlePanelButton_{0}", stageType.ToString())));
					messageBoxText = messageBoxText.Replace("{Count}", "1");
				}
			}
			break;
			case StageType.Arena:
			{
				if(fcSingleton<fcBattleManager>.Instance.GetSelectedHeroDeckCount(deckIndex) != 10)
				{
					messageBoxText = fcSingleton<fcGameText>.Instance.GetText("UI_Message_BattleStartFailed_NotMaxDeck");
					messageBoxText = messageBoxText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_BattlePanelButton_{0}", stageType.ToString())));
					messageBoxText = messageBoxText.Replace("{Count}", 10.ToString());
				}
			}
			break;
			case StageType.Buddy:
			{
				if(fcSingleton<fcBattleManager>.Instance.GetSelectedHeroDeckCount(deckIndex) != 10)
				{
					messageBoxText = fcSingleton<fcGameText>.Instance.GetText("UI_Message_BattleStartFailed_NotMaxDeck");
					
					// Buddy takes its content name from the unlock text key instead of the battle
					// panel button key.
					messageBoxText = messageBoxText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_UnlockContents_{0}", stageType.ToString())));
					
					messageBoxText = messageBoxText.Replace("{Count}", 10.ToString());
				}
			}
			break;
			case StageType.WorldBoss:
			{
				if(fcSingleton<fcBattleManager>.Instance.GetSelectedHeroDeckCount(deckIndex) != 10)
				{
					messageBoxText = fcSingleton<fcGameText>.Instance.GetText("UI_Message_BattleStartFailed_NotMaxDeck");
					messageBoxText = messageBoxText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_BattlePanelButton_{0}", stageType.ToString())));
					messageBoxText = messageBoxText.Replace("{Count}", 10.ToString());
				}
			}
			break;
			case StageType.GuildBattle:
			{
				if(fcSingleton<fcBattleManager>.Instance.GetSelectedHeroDeckCount(deckIndex) != 10)
				{
					messageBoxText = fcSingleton<fcGameText>.Instance.GetText("UI_Message_BattleStartFailed_NotMaxDeck");
					messageBoxText = messageBoxText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_BattlePanelButton_{0}", stageType.ToString())));
					messageBoxText = messageBoxText.Replace("{Count}", 10.ToString());
				}
			}
			break;
		}
		
		// An empty message means every check passed. Otherwise the message box is shown with the
		// optional callBack and the method returns false.
		if(messageBoxText != string.Empty)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(messageBoxText, fcE_MESSAGEBOX_TYPE.OK, callBack, 0);
			return false;
		}
		
		return true;

	}

    // 남은 스테미나 확인.
    public bool CheckStamina(StageType stageType, int needStamina)
    {
        // Stage types with no stamina mapping return true. Missing stamina info returns false with
        // no message.
        STAMINA_TYPE staminaType = this.GetStaminaTypeByStageType(stageType);
        StaminaInfo currentStaminaInfo = this.GetStaminaInfo(staminaType);
        
        if(staminaType != STAMINA_TYPE.Count)
        {
            bool result = false;
            if(currentStaminaInfo != null)
            {
                switch(staminaType)
                {
                    case STAMINA_TYPE.Normal:
					case STAMINA_TYPE.Adventure:
                        // Normal and Adventure compare the stage's own cost. Other types compare
                        // the fixed use amount from the other-data table.
                        result = needStamina <= (long)currentStaminaInfo._stamina;
                        break;
                    default: result = fcSingleton<fcDataManager>.Instance._other_data.GetStaminaContentUseNumber(staminaType, false) <= (long)currentStaminaInfo._stamina;
                        break;
                }
				
                if(result == false)
                {
					// Adventure stages use Normal stamina. Switching the label here picks the
					// Adventure text key, while the shop branch below treats both types the same.
					if(stageType == StageType.Adventure) staminaType = STAMINA_TYPE.Adventure;

                    // In battle, only a plain message is shown. In the main scene, the player is
                    // offered a shop shortcut when purchase data exists. Other scenes show
                    // nothing.
                    if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene)
                    {
                        string messageBoxText = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_Battle_Stamina_{0}_NotEnough", staminaType));

                        fcSingleton<fcUIManager>.Instance.ShowMessageBox(messageBoxText, fcE_MESSAGEBOX_TYPE.OK, null, 0);
                    }
                    else if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
                    {
                        //부족하면 이동 가능한 쇼트컷 정보
                        string messageBoxText = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_Battle_Stamina_{0}_NotEnough", staminaType));
                        ShortcutContent content = ShortcutContent.Count;
                        PurchaseAbleStamina purchaseAbleStaminaInfo = null;
                        
                        //부족하면 보여줄 컨텐츠
                        switch (staminaType)
                        {
							case STAMINA_TYPE.Arena:
							{
								purchaseAbleStaminaInfo = _GetPurchaseAbleStamina(Shop_Category.Mileage, ProductType.Stamina_Arena);
								content = ShortcutContent.Shop_Mileage;
                        		break;
							}
							case STAMINA_TYPE.Outpost: 
							{
								purchaseAbleStaminaInfo = _GetPurchaseAbleStamina(Shop_Category.Mileage, ProductType.Stamina_Outpost);
								content = ShortcutContent.Shop_Mileage;
                        		break;
							}
							case STAMINA_TYPE.Adventure:
							case STAMINA_TYPE.Normal:
							{
								purchaseAbleStaminaInfo = _GetPurchaseAbleStamina(Shop_Category.Stamina, ProductType.Stamina_Normal);
								content = ShortcutContent.Shop_Carat;
                        		break;
							}
                        }

                        // When no shop data matches, as for WorldBoss stamina, the plain message
                        // is shown instead.
                        if(purchaseAbleStaminaInfo == null)
                        {
                            fcSingleton<fcUIManager>.Instance.ShowMessageBox(messageBoxText, fcE_MESSAGEBOX_TYPE.OK, null, 0);
                            return result;
                        }

                        string askText = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Stamina_NotEnough_Ask");
                        // {HaveStamina} gets the purchases left today and {TotalStamina} the daily
                        // limit.
                        askText = askText.Replace("{HaveStamina}",purchaseAbleStaminaInfo._currentShopValue.ToString());
                        askText = askText.Replace("{TotalStamina}",purchaseAbleStaminaInfo._maxShopValue.ToString());
                        messageBoxText += askText;
                        ShortcutContent MoveContent = content;

                        // On OK, the shortcut opens only when purchases remain. With 0 left, a
                        // not-purchasable message is shown instead.
                        Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> purchase_callback = delegate(fcE_MESSAGEBOX_CONFIRM_TYPE callback)
                        {
                            if (callback == fcE_MESSAGEBOX_CONFIRM_TYPE.OK
                            && MoveContent != ShortcutContent.Count)
                            {
                                if (purchaseAbleStaminaInfo._currentShopValue > 0)
                                {
                                    fcSingleton<fcUIManager>.Instance.SetShortcutContent(MoveContent, purchaseAbleStaminaInfo._shopdata._key);
                                }
                                else
                                {
                                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Stamina_UnPurchaseAble"), fcE_MESSAGEBOX_TYPE.OK, null, 0);
                                }
                            }
                        };
                        
                        fcSingleton<fcUIManager>.Instance.ShowMessageBox(messageBoxText, fcE_MESSAGEBOX_TYPE.OKCANCEL, purchase_callback);
                    }
                }
            }
            return result;
        }

        return true;
    }


    public bool CheckStamina(fcDataInfoStage stageData)
    {
        // A null stage fails without a message.
        if (stageData == null)
        {
            return false;
        }

        return CheckStamina(stageData._stageType, stageData._staminaValue);
    }
    
	/// <summary>
	/// 스테이지 클리어 물인지 여부에 따른 응답처리.
	/// </summary>
	/// <returns><c>true</c>, if stage clear was checked, <c>false</c> otherwise.</returns>
	/// <param name="stagekey">Stagekey.</param>
	public bool CheckOpenStageClearNotice(int stagekey)
	{
		// The stage data may be null for an unknown key; it is passed on as it is.
		fcDataInfoStage dataInfoStage = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(stagekey, fcE_DATAINFO_TYPE.Stage);
		
		return fcSingleton<fcBattleManager>.Instance.CheckStageClear(dataInfoStage);
	}

    /// <summary>
    /// A shop entry for a stamina product, together with today's remaining purchase count and the
    /// daily limit.
    /// </summary>
    private class PurchaseAbleStamina
    {
        internal fcDataInfoShopBase _shopdata;
        internal int _currentShopValue;
        internal int _maxShopValue;
        
        public PurchaseAbleStamina(fcDataInfoShopBase shopdata, int currentvalue, int maxvalue)
        {
            _shopdata = shopdata;
            _currentShopValue = currentvalue;
            _maxShopValue = maxvalue;
        }
    }

    private PurchaseAbleStamina _GetPurchaseAbleStamina(Shop_Category shopCategory, ProductType shopProductType)
    {
        int currentDayMaxValue = 0;
        int maxShopValue = 0;
        
        //블루컨시머, 레이컨시머는 하루 1회 한계수량 구매 가능/ 퍼플클래시머는 제한없음
        //하루 최대 구매 횟수는 몇번이든 구매 가능하므로 데이터상 최대값이 얼마가 가능한가는 중요치 않음.

        //상점에서만 구매 가능한 리스트.
        List<fcDataInfoShopBase> infos = fcSingleton<fcDataManager>.Instance.GetShopData(shopCategory);

        // Takes the first product of the requested type in the category.
        fcDataInfoShopBase shopdata = infos.Find(delegate(fcDataInfoShopBase x)
        {
            if(x._product_type == shopProductType) return true;
            else return false;
        });
		
		if (shopdata != null)
		{
			//동일한 제품 타입을 가진 상품이 여러개 있을 경우 확인이 필요하므로, 키를 량산하여 매칭시켜줍시다.
			//상품 종류별 한계 수치 있으므로 최소한 한 종류의 상품 데이터만으로도 충분히 정보를 읽어올 수 있습니다.
			maxShopValue = (shopdata as fcDataInfoShop).dailyCount_num;
			
			ShopTermInfo purchaseInfo = fcSingleton<fcPlayerInfo>.Instance.GetShopTermInfo(shopdata._key);

			if(purchaseInfo != null)
			{
				// Remaining purchases are the daily limit minus today's buy count. Example: a
				// limit of 3 with 1 bought leaves 2; with no term info, all 3 remain.
				currentDayMaxValue = maxShopValue - purchaseInfo._buy_cnt;
			}
			else
			{
				currentDayMaxValue = maxShopValue;
			}
			
			return new PurchaseAbleStamina(shopdata, currentDayMaxValue, maxShopValue);
		}
        return null;
    }
    
    private STAMINA_TYPE GetStaminaTypeByStageType(StageType type)
    {
        // Adventure, Tutorial, Training and Test share Normal stamina. Any type not listed maps to
        // Count, which CheckStamina treats as free.
        switch (type)
        {
			case StageType.Arena: return STAMINA_TYPE.Arena;
			case StageType.Outpost: return STAMINA_TYPE.Outpost;
			case StageType.Normal:
			case StageType.Adventure: 
			case StageType.Tutorial:
			case StageType.Training:
			case StageType.Test: return STAMINA_TYPE.Normal;
			case StageType.WorldBoss: return STAMINA_TYPE.WorldBoss;
		}
		
        return STAMINA_TYPE.Count;
    }

    public void SetStaminaInfo(STAMINA_TYPE stamina_type, StaminaInfo stamina_info)
    {
        StaminaInfo info = null;
        // Upsert: an existing entry is copied into, and a new one is stored as given.
        if (_dicStaminaInfo.TryGetValue(stamina_type, out info))
        {
            info.Copy(stamina_info);
        }
        else
        {
            _dicStaminaInfo.Add(stamina_type, stamina_info);
        }

        // Only Normal, Outpost and Arena schedule a full-stamina alarm.
        fcGameManager.Alarm alarm = fcGameManager.Alarm.Count;
        switch (stamina_type)
        {
            case STAMINA_TYPE.Normal:
                alarm = fcGameManager.Alarm.Alarm_Stamina_Normal;
                break;
            case STAMINA_TYPE.Outpost:
                alarm = fcGameManager.Alarm.Alarm_Stamina_Outpost;
                break;
            case STAMINA_TYPE.Arena:
                alarm = fcGameManager.Alarm.Alarm_Stamina_Arena;
                break;
        }

        if (alarm != fcGameManager.Alarm.Count)
        {
            uint maxStamina = GetCurrentPlayerLevelMaxStaminabyType(stamina_type);
            // Time until full is the missing points minus one, times the recovery interval, plus
            // the time left until the next point. Example: max 100, stamina 97, interval 300 and
            // 120 left gives (3 − 1) × 300 + 120 = 720 seconds. If stamina is above max, the uint
            // difference wraps, the int cast makes it negative, and nothing is saved.
            int remainStamina = (int)(maxStamina - stamina_info._stamina);
            if (remainStamina > 0)
            {
                int recoveryTime = fcSingleton<fcDataManager>.Instance._other_data.GetStaminaRecoveryTime(stamina_type);
                long next = (remainStamina - 1) * recoveryTime + stamina_info._recovery_time;
                DateTime nextTime = System.DateTime.Now.AddSeconds(next);
                // The alarm time is stored in the game config under the alarm's name, as
                // DateTime.ToBinary, and saved at once.
                fcGameConfig.Set(alarm.ToString(), nextTime.ToBinary());
                fcGameConfig.Save();
            }
        }
    }

    /// <summary>
    /// Returns true with the stored info, or false with null.
    /// </summary>
    public bool GetStaminaInfo(STAMINA_TYPE stamina_type, out StaminaInfo target)
    {
        StaminaInfo info = null;
        if (_dicStaminaInfo.TryGetValue(stamina_type, out info))
        {
            target = info;
        }
        else
        {
            target = null;
        }

        return target != null;
    }

    public StaminaInfo GetStaminaInfo(STAMINA_TYPE stamina_type)
    {
        if (_dicStaminaInfo.ContainsKey(stamina_type))
        {
            return _dicStaminaInfo[stamina_type];
        }

        return null;
    }

    /// <summary>
    /// 0 when the type has no info or its entry is null.
    /// </summary>
    public uint GetStamina(STAMINA_TYPE stamina_type)
    {
        if(_dicStaminaInfo.ContainsKey(stamina_type) && _dicStaminaInfo[stamina_type] != null)
            return _dicStaminaInfo[stamina_type]._stamina;

        return 0;
    }

	//////////////////////////////////////////////
	// 장비 장착/탈착
	// equip_key, equip_serial 둘중 하나만으로 동작, 덤으로 다중으로 적용 가능 하도록 수정됨.
	public void AttachEquipByHero(ulong hero_no, int equip_key, ulong equip_serial)
	{
        // Resolves the hero by number. An unknown hero is passed on as null and ignored by the
        // final overload.
        this.AttachEquipByHero(this.GetHeroInfo(hero_no), equip_key, equip_serial);
	}
	// 장비 장착/탈착
    // equip_key, equip_serial 둘중 하나만으로 동작, 덤으로 다중으로 적용 가능 하도록 수정됨.
    // hero_info 영웅 정보.
    public void AttachEquipByHero(HeroInfo heroInfo, int equip_key, ulong equip_serial)
    {
        // The equipment type comes from the data for equip_key and the equipment from
        // equip_serial, so both must resolve. An unknown key does nothing.
        fcDataInfoEquipment equipDataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(equip_key, fcE_DATAINFO_TYPE.Equipment);
        if (equipDataInfo != null)
        {
            this.AttachEquipByHero(heroInfo, equipDataInfo._equipmentType, this.GetEquipmentInfo(equip_serial));
        }
    }

	// 장비 장착/탈착
    // equipType 장비 종류 정보 ( item.csv 참고 )
    // equipInfo 장비와 연동된 정보
    // hero_info 영웅 정보.
    public void AttachEquipByHero(HeroInfo heroInfo, EQUIPMENT_TYPE equipType, EquipmentInfo equipInfo)
    {
        // A null hero, null equipment or the Count type ends the call without change.
        if (heroInfo == null)
        {
            return;
        }

        if (equipInfo == null)
        {
            return;
        }

        if (equipType == EQUIPMENT_TYPE.Count)
        {
            return;
        }

        heroInfo.AttachEquip(equipType, equipInfo.serial_no);
    }

	/////////// equip remove
	public void DetachEquipByHero(ulong hero_no, int equipment_key)
	{
		// Unknown heroes come through as null and are ignored.
		this.DetachEquipByHero(this.GetHeroInfo(hero_no), equipment_key);
    }

    // 장비 장착/탈착
    // equipType 장비 종류 정보 ( item.csv 참고 )
    // equipInfo 장비와 연동된 정보
    // hero_info 영웅 정보.
    public void DetachEquipByHero(HeroInfo heroInfo, int equipment_key)
    {
        // The slot to clear is the type from equipment_key's data. An unknown key does nothing.
        fcDataInfoEquipment equipDataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(equipment_key, fcE_DATAINFO_TYPE.Equipment);
        if (equipDataInfo != null)
        {
            this.DetachEquipByHero(heroInfo, equipDataInfo._equipmentType);
        }
    }

    //장비 장착/탈착
    // 부모 타입 1 - 무기, 2 - 방어구1, 3 - 방어구2, 4 - 반지, 5 - 부츠(아래로 읽어주세요)
    // equipType 장비 종류 정보 ( item.csv 참고 )
    // equipInfo 장비와 연동된 정보
    // hero_info 영웅 정보.
    public void DetachEquipByHero(HeroInfo heroInfo, EQUIPMENT_TYPE equipType)
    {
        if (heroInfo == null)
        {
            return;
        }

        heroInfo.DetachEquip(equipType);
    }
    
    public void SetCostumeJewelByHero(HeroInfo heroInfo, ulong jewel_serial)
    {
        // Runs the non-initializing path, so the jewel is attached or detached to match its
        // costume.
        SetJewelByEquipHero(heroInfo, GetJewelInfo(jewel_serial));
    }

    private void SetJewelByEquipHero(HeroInfo heroInfo, fcJewelInfo jewelInfo, bool initialized = false)
    {
        if (heroInfo == null)    return;
        
        fcHeroEquipCostumeInfo heroCostumeInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroEquipCostuemInfo(heroInfo.hero_no);
        
        //영웅이 착용중인 의상들중 해당 드레스룸 serialno가 착용중인 경우.
        bool jewelattachedOnCurrentHero = false;
        // A jewel counts as on this hero when its current costume key is nonzero and appears among
        // the hero's worn costume keys.
        if(heroCostumeInfo != null && jewelInfo != null && jewelInfo.p_CurrentCostumeKey > 0)
        {
            CostumeInfo info = fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(heroInfo.hero_key, jewelInfo.p_CurrentCostumeKey);
            
			for(int i = 0; i < heroCostumeInfo.costume_key_list.Length; i++)
            {
                if(heroCostumeInfo.costume_key_list[i] == 0) continue;
                
                if (heroCostumeInfo.costume_key_list[i] == jewelInfo.p_CurrentCostumeKey)
                {
                    jewelattachedOnCurrentHero = true;
                    break;
                }
            }
        }
        
        // The initializing path only attaches. The normal path attaches or detaches so that the
        // slot matches the costume state.
        if(initialized == true)
        {
            if(jewelattachedOnCurrentHero == true)  AttachCostumeJewelByHero(heroInfo, jewelInfo);
        }
        else
        {
            if(jewelattachedOnCurrentHero == true) AttachCostumeJewelByHero(heroInfo, jewelInfo);
            else DetachCostumeJewelByHero(heroInfo, jewelInfo);
        }
    }
    
	//의상의 장착 여부가 정확하지 않을 경우, 장착/탈착 처리.
	public void SetCostumeEquipStateAndJewelByHero(int hero_key, int costume_Key, ulong jewel_serial)
	{
		HeroInfo heroInfo = GetHeroInfoByKey(hero_key);
        if (heroInfo == null)   return;
		
        fcJewelInfo jewelInfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(jewel_serial);
        if (jewelInfo == null)  return;
        
        //의상이 기본 코스튬 일 경우 - 타영웅 마지막 대사를 본 상자로 인한 중복 보석이 발생하기 때문에 - 예외 처리.
        if(costume_Key > 0) jewelInfo.UpdateHeroKey(hero_key);
        // Costume key 0 means the jewel comes off: the costume key is updated and the jewel
        // detached. The hero key is updated only for a nonzero costume.
        jewelInfo.UpdateCostumeKey(costume_Key);
        
        //해당 jewel serial에 대한 착용/해제.
        if(costume_Key == 0)    DetachCostumeJewelByHero(heroInfo, jewelInfo);
        else	AttachCostumeJewelByHero(heroInfo, jewelInfo);
	}

    // 의상 장착/탈착
    // jewelInfo 의상 보석과 연동된 정보
    // hero_info 영웅 정보.
    public void AttachCostumeJewelByHero(HeroInfo heroInfo, ulong jewel_serial)
    {
        this.AttachCostumeJewelByHero(heroInfo, GetJewelInfo(jewel_serial));
    }

    //의상의 장착 여부가 정확하지 않을 시 처리. SetHeroCallback에서 호출 유무가 다름.
    public void AttachCostumeJewelByHero(HeroInfo heroInfo, fcJewelInfo jewelInfo)
    {
        if (heroInfo == null)       return;
        if (jewelInfo == null)		return;
		// Jewels without data are ignored, since the slot type comes from that data.
		if (jewelInfo.JewelData == null)	return;

        // Overwrites whatever jewel sat in that slot type, then recalculates the hero's passive
        // skills.
        heroInfo.AttachJewel(jewelInfo.JewelData._slot_type, jewelInfo.p_Jewel_serial_no);

        //패시브 스킬 적용
        CalcPassiveSkillStatusByHero(heroInfo.hero_no);
    }

    // 의상 탈착
    // jewelInfo 의상 보석과 연동된 정보
    // hero_info 영웅 정보.
    public void DetachCostumeJewelByHero(HeroInfo heroInfo, ulong jewel_serial)
    {
        this.DetachCostumeJewelByHero(heroInfo, GetJewelInfo(jewel_serial));
    }

    // 의상 탈착
    // jewelInfo 의상 보석과 연동된 정보
    // hero_info 영웅 정보.
    public void DetachCostumeJewelByHero(HeroInfo heroInfo, fcJewelInfo jewelInfo)
    {
        if (heroInfo == null)       return;
        if (jewelInfo == null)		return;
		if (jewelInfo.JewelData == null)	return;
        
        // The slot is cleared only if it still holds this jewel's serial, so a newer jewel in the
        // same slot is left alone. Passives are recalculated either way.
        if(heroInfo.lstJewel.ContainsKey(jewelInfo.JewelData._slot_type) == true)
        {
            if(heroInfo.lstJewel[jewelInfo.JewelData._slot_type] == jewelInfo.p_Jewel_serial_no)
            {
                heroInfo.DetachJewel(jewelInfo.JewelData._slot_type);
            }
        }
        
        //패시브 스킬 적용
        CalcPassiveSkillStatusByHero(heroInfo.hero_no);
    }

	/// <summary>
	/// 장비 타입 스테이지 입장시 갯수 체크
	/// </summary>
	/// <returns><c>true</c>, if type equip count was checked, <c>false</c> otherwise.</returns>
	/// <param name="stageData">Stage data.</param>
	public bool CheckEquipmentCount(fcDataInfoStage stageData)
	{
		if (stageData == null)
			return false;
		
		//비전투 컨텐츠는 불필요, 길드배틀은 자체 지급 장비는 무시해서 갯수가 맞지 않을 경우 체크하지 않아야 하는 예외 처리 적용
		if(stageData._stageType == StageType.Training || stageData._stageType == StageType.GuildBattle)
			return true;
		
		// Counts unequipped items that have data, per equipment type.
		int[] equipLimitCountArray = new int[(int)EQUIPMENT_TYPE.Count];
		
		//해당 장비 종류별 갯수 확인
		foreach (EquipmentInfo item in fcSingleton<fcPlayerInfo>.Instance.dicEquipmentList.Values)
        {
            fcDataInfoEquipment equipmentInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>((int)item.key, fcE_DATAINFO_TYPE.Equipment);
            
			if(equipmentInfo == null)	continue;

			if(0 == item.hero_no)
			{
				equipLimitCountArray[(int)equipmentInfo._equipmentType] += 1;
			}
        }
		
		//한계 수치 넘었을 경우 체크
		for(int i = 0; i < equipLimitCountArray.Length; i++)
		{
			// Any type at 50 or more blocks entry. Example: 50 unequipped weapons block here,
			// although IsAbleGainEquipment with no incoming items still allows 50.
			if(equipLimitCountArray[i] >= 50)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_BATTLESTART_ERR2"), fcE_MESSAGEBOX_TYPE.OK, null, 0);
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// 보석 타입 스테이지 입장시 갯수 체크
	/// </summary>
	/// <returns><c>true</c>, if equip jewel count was checked, <c>false</c> otherwise.</returns>
	/// <param name="stageData">Stage data.</param>
	public bool CheckJewelCount(fcDataInfoStage stageData)
	{
		if (stageData == null)
			return false;
		
		// Only Adventure stages are checked; all others pass.
		switch(stageData._stageType)
		{
		//별 정원 & 파편 진입시 체크
		case StageType.Adventure:
			//어드벤쳐 한정 보석 타입별 갯수 배열
			int[] equipLimitCountArray = new int[(int)JewelType.Count];

			//해당 장비 종류별 갯수 확인
			foreach (fcJewelInfo item in fcSingleton<fcPlayerInfo>.Instance.p_DicJewelInfo.Values)
			{
				//미착용중인 보석만
				if(item.p_CurrentCostumeKey == 0)
					equipLimitCountArray[(int)item.JewelData._jewel_type] += 1;
			}

			//한계 수치 넘었을 경우 체크
			for(int i = 0; i < equipLimitCountArray.Length; i++)
			{
				// Counts jewels with no current costume per jewel type. Any type at 100 or more
				// blocks entry, and the message shows 100.
				if(equipLimitCountArray[i] >= 100)
				{
					string messageBoxText = fcSingleton<fcGameText>.Instance.GetText("SYSTEM_BATTLESTART_ERR5");
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(messageBoxText.Replace("{Value}", 100.ToString()), fcE_MESSAGEBOX_TYPE.OK, null, 0);
					return false;
				}
			}
			break;
		}
		return true;
	}

    /// <summary>
    /// Sums fcUIUtil.ComputeHeroScore over the deck's filled slots; null slots and slots with
    /// hero_key or hero_no 0 add nothing. Out-of-range indices or a null row give 0.
    /// </summary>
    public int GetPartyDeckHeroPoint(int deckIndex)
    {
        int result = 0;
        // The bound matches the size of _deckInfo.
        if (deckIndex < 0 || deckIndex >= (int)HeroDeckType.Count)    return result;

        HeroInfo[] targetInfo = fcSingleton<fcPlayerInfo>.Instance.deckInfo[deckIndex];
        if (targetInfo == null) return result;

        int talentpointSlotIndex = p_talentPointPreset;

        // The Arena and GuildBattle decks score with fixed talent presets 4 and 5. Every other deck uses the
        // player's current preset.
        switch(deckIndex)
        {
            case (int)HeroDeckType.Arena: talentpointSlotIndex = 4; break;
            case (int)HeroDeckType.GuildBattle: talentpointSlotIndex = 5; break;
        }

        for (int i = 0; i < targetInfo.Length; i++)
        {
            if (targetInfo[i] == null) continue;
            if (targetInfo[i].hero_key == 0) continue;
            if (targetInfo[i].hero_no == 0) continue;

            result += (int)fcUIUtil.ComputeHeroScore(talentpointSlotIndex, (int)targetInfo[i].hero_key, targetInfo[i].hero_no);
        }

        return result;
    }
    /// <summary>
    /// Adds the cost listed for each hero's rarity in the other-data table. Heroes without data, or
    /// whose rarity has no cost row, add nothing.
    /// </summary>
    public int GetPartyDeckHeroCost(int deckIndex)
	{
		HeroInfo[] targetInfo = this._deckInfo[deckIndex];
		
		if(targetInfo == null) return 0;
		
		int cost = 0;
		
		for(int i = 0; i < targetInfo.Length; i++)
		{
			if(targetInfo[i] == null) continue;
			if(targetInfo[i].hero_key == 0) continue;
		
			fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(targetInfo[i].hero_key, fcE_DATAINFO_TYPE.Hero);
            if (heroData == null) continue;
            
            fcOtherData.fcHeroRarityCostInfo rarityInfo = fcSingleton<fcDataManager>.Instance._other_data.p_LstHeroRarityCostInfo.Find(delegate(fcOtherData.fcHeroRarityCostInfo x)
            {
                if (x.p_Rarity == heroData._heroRarity) return true;
                else return false;
            });
            
            if (rarityInfo == null) continue;
            
			cost += rarityInfo.p_Cost;
				
		}
	
		return cost;
	}
	
	/// <summary>
	/// 현재 플레이어 레벨에 의한 스테미나 최대량 획득
	/// </summary>
	/// <returns>The current player level max staminaby type.</returns>
	/// <param name="type">Type.</param>
    public uint GetCurrentPlayerLevelMaxStaminabyType(STAMINA_TYPE type) 
	{
		// Reads the level table row for the player's level. Adventure shares Normal's maximum;
		// types not listed or a missing row give 0.
		int maxStamina = 0;

		fcDataInfoPlayerLevelUp playerlevelinfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerLevelUp>((int)playerBasicInfo.level, fcE_DATAINFO_TYPE.PlayerLevelUp);
		
		if(playerlevelinfo != null)
		{
			switch(type)
			{
				case STAMINA_TYPE.Arena: maxStamina = playerlevelinfo._maxStamina_Arena; break;
				case STAMINA_TYPE.Outpost: maxStamina = playerlevelinfo._maxStamina_OutPost; break;
				case STAMINA_TYPE.Adventure:
				case STAMINA_TYPE.Normal: maxStamina = playerlevelinfo._maxStamina_Normal; break;
				case STAMINA_TYPE.NotoriousBoss: maxStamina = playerlevelinfo._maxStamina_NotoriousBoss; break;
				case STAMINA_TYPE.WorldBoss: maxStamina = playerlevelinfo._maxStamina_WorldBoss; break;
			}
		}

		return (uint)maxStamina;
	}
	
	public void SetLoadCompleteStaminaData(STAMINA_TYPE type, bool load)
	{
		// Only sets the flag for a type that already has info.
		if(_dicStaminaInfo.ContainsKey(type))
		{
			_dicStaminaInfo[type].isLoading = load;
		}
	}

	//////////////////////////////////////////////////////////////
	// 프리미엄
    public bool p_IsPremiumAccount
    {
        get
        {
            // Premium lasts while the end time is still ahead of the local clock.
            return (playerBasicInfo.preminum_endTime - System.DateTime.Now).TotalSeconds > 0;
        }
    }
	 
	//전투 배속 권한
	public bool GetBattleSpeedBuff_Available()
	{
		return true;
	}

    public int p_talentPointPreset
    {
        get { return (int)playerBasicInfo.talent_point_index; }
        // The setter casts to byte, so values above 255 wrap. Example: 3 stays 3, and 260 becomes
        // 4.
        set { playerBasicInfo.talent_point_index = (byte)value; }
    }

    public bool Is_Korea_ForKakao
	{
		get
		{
			// True when the country matches either of the two listed codes, ignoring case.
			return string.Equals(fcSingleton<fcPlayerInfo>.Instance._user_country.ToUpper(), "KR", StringComparison.OrdinalIgnoreCase) ||
					string.Equals(fcSingleton<fcPlayerInfo>.Instance._user_country.ToUpper(), "OLLEH", StringComparison.OrdinalIgnoreCase);
		}
    }

	// 동아시아 지역 여부
	public bool p_is_east_asia
	{
		get
		{
			// True for any of the four listed codes, ignoring case.
			string country = _user_country.ToUpper();
			return string.Equals(country, "CN", StringComparison.OrdinalIgnoreCase) ||
					string.Equals(country, "TW", StringComparison.OrdinalIgnoreCase) ||
					string.Equals(country, "MO", StringComparison.OrdinalIgnoreCase) ||
					string.Equals(country, "HK", StringComparison.OrdinalIgnoreCase);
		}
	}

	/// <summary>
	/// 퀘스트 확인.
	/// </summary>
	public fcDataInfoQuest GetCurrentMainQuest()
	{
		List<fcDataInfoQuest> mainlist = null;
		// Walks quest group 1 in data order and returns the first quest that is not active or not
		// yet rewarded. Returns null when the data is missing or every quest is rewarded.
		bool result = fcSingleton<fcDataManager>.Instance.GetQuestData(1, out mainlist);
		
		if(result == true)
		{
			for (int i = 0; i < mainlist.Count; i++)
			{
				ActiveQuestInfo activeinfo = GetActiveQuestInfo(mainlist[i]._key);
				
				if (activeinfo == null || activeinfo._is_rewarded == false)
				{
					return mainlist[i];
				}
			}
		}
		return null;
	}

	public bool IsGetArenaPointReward(int groupKey)
    {
        List<fcDataInfoReward> data = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(groupKey);

        if (data == null || data.Count == 0)
        {
            return false;
        }

        // Progress ratio of reward points to the goal. Example: 80 of 100 gives 0.8, so false; 100
        // gives true. With a goal of 0, float division gives infinity for positive points, so
        // true, and NaN for 0 points, so false.
        float rate = (float)arenaBasicInfo._arenaRewardPoint / (float)fcSingleton<fcDataManager>.Instance._other_data._arenaPlayReward._completeGoalValue;

        if(rate >= 1.0f)
        {
            return true;
        }

        return false;
    }

    public bool IsAbleHeroUpgrade(ulong hero_no, fcDataInfoCharacterBase heroData)
    {
        return this.IsAbleHeroUpgrade(fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no),
            heroData);
    }

    public bool IsAbleHeroUpgrade(HeroInfo heroinfo, fcDataInfoCharacterBase heroData)
    {
        if (heroinfo == null)
        {
            return false;
        }

        if (heroData == null)
        {
            return false;
        }

        fcDataInfoHeroUpgrade _heroUpgradeData = null;

        // 업그레이드
        if (heroinfo != null && heroinfo.grade < fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade)
        {

            // 히어로 업그레이드 데이터. ( 등급, 필요 카드 수, 능력 상승치 가져옴. )
            _heroUpgradeData = fcSingleton<fcDataManager>.Instance.GetHeroUpgradeData((HERO_RARITY_TYPE)heroData._heroRarity, (HERO_GRADE_TYPE)heroinfo.grade);
        }

        // A hero can be upgraded when its grade is below the maximum, upgrade data exists for its
        // rarity and grade, and its card count reaches the requirement. Example: 20 cards needed
        // with 20 owned gives true.
        if (heroinfo != null && _heroUpgradeData != null && heroinfo.card_cnt >= _heroUpgradeData._heroCardNum)
        {
            return true;
        }

        return false;
    }

    //온라인 누적 보상 터치 가능 개수
    public int GetAbleReceiveIngameTimeRewardCount()
    {
        int result = 0;
        for(int i = 0; i < fcSingleton<fcDataManager>.Instance._dataIngameTimeReward.Count; i++)
        {
            // Reward i + 1 is ready when its time is within the accumulated in-game time and it
            // has not been received yet.
            if (fcSingleton<fcDataManager>.Instance._dataIngameTimeReward[i]._time <= p_ingameTimeRewardInfo.in_game_time && p_ingameTimeRewardInfo.IsCompleteReceiveReward(i + 1) == false)
            {
                result++;
            }
        }


        return result;
    }

	/////////////////////////////////////////////////////////////////////
	/// 재능

    // 남은 재능 포인트 (0번, 4번 프리셋 합산)
    public int GetTalentRemainPoint()
    {
        int remainPoint = 0;
        // Each preset is added only if the array is long enough. Example: with three presets, only
        // preset 0 counts.
        if (_playerTalentInfo._player_talent_info_preset.Length > 0)
        {
            remainPoint += _playerTalentInfo._player_talent_info_preset[0]._remained_point;
        }
        if (_playerTalentInfo._player_talent_info_preset.Length > 4)
        {
            remainPoint += _playerTalentInfo._player_talent_info_preset[4]._remained_point;
        }

        return remainPoint;
    }

    // 아웃포스트 랭킹
    public void AddOutpostRankingData(OutpostRankingBoardInfo data, bool isFriend)
    {
        // Rows go to the page chosen by the current page index, which is created on first use. Set
        // that index before adding.
        if (isFriend)
        {
            if (!_lstOutpostFriendRankingBoard.ContainsKey(_outpostFriendRankingIndex))
                _lstOutpostFriendRankingBoard[_outpostFriendRankingIndex] = new List<OutpostRankingBoardInfo>();

            _lstOutpostFriendRankingBoard[_outpostFriendRankingIndex].Add(data);
        }
        else
        {
            if (!_lstOutpostRankingBoard.ContainsKey(_outpostRankingIndex))
                _lstOutpostRankingBoard[_outpostRankingIndex] = new List<OutpostRankingBoardInfo>();

            _lstOutpostRankingBoard[_outpostRankingIndex].Add(data);
        }
    }

    public void ClearOutpostRankingData(bool isFriend)
    {
        // Empties only the current page; other pages stay.
        if (isFriend)
        {
            if (_lstOutpostFriendRankingBoard.ContainsKey(_outpostFriendRankingIndex))
                _lstOutpostFriendRankingBoard[_outpostFriendRankingIndex].Clear();
        }
        else
        {
            if (_lstOutpostRankingBoard.ContainsKey(_outpostRankingIndex))
                _lstOutpostRankingBoard[_outpostRankingIndex].Clear();
        }
    }

    public List<OutpostRankingBoardInfo> GetOutpostRankingData(bool isFriend, int index)
    {
        // Returns a copy of the requested page, or an empty list when the page does not exist.
        List<OutpostRankingBoardInfo> list = new List<OutpostRankingBoardInfo>();

        if (isFriend)
        {
            if (_lstOutpostFriendRankingBoard.ContainsKey(index))
                list.AddRange(_lstOutpostFriendRankingBoard[index]);
        }
        else
        {
            if (_lstOutpostRankingBoard.ContainsKey(index))
                list.AddRange(_lstOutpostRankingBoard[index]);
        }

        return list;
    }


    // 모험가 랭킹
    public List<PlayerLevelRankingBoardInfo> GetAdventurerData(bool isFriend)
    {
        // Returns a copy, so callers can change the result without touching the stored board.
        List<PlayerLevelRankingBoardInfo> list = new List<PlayerLevelRankingBoardInfo>();
        if (isFriend)
        {
            list.AddRange(_lstAdventurerFriendRankingBoard);
        }
        else
        {
            list.AddRange(_lstAdventurerRankingBoard);
        }
        
        return list;
    }

    public List<ArenaRankingBoardInfo> GetArenaRankingData(bool isFriend)
    {
        List<ArenaRankingBoardInfo> list = new List<ArenaRankingBoardInfo>();
        if (isFriend)
        {
            list.AddRange(_lstArenaFriendRankingBoard);
        }
        else
        {
            list.AddRange(_lstArenaRankingBoard);
        }

        return list;
    }

    // 영웅도감에 보여줄 수 있는 최대 카운트
    public int GetReceiveAbleHeroStoryCount(HeroInfo heroInfo)
    {
        // Returns 0 or 1, depending on whether the next story page for the hero has all its
        // conditions met.
        if (heroInfo == null)
            return 0;

        if (heroInfo.level < fcSingleton<fcDataManager>.Instance.minimumHeroStoryLevel)
            return 0;

        // 도감 이벤트 테이블
        fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero);

        List<fcDataInfoHeroStory> list = fcSingleton<fcDataManager>.Instance.GetHeroStoryByGroupKey(heroInfo.hero_key);
        bool containListHeroStory = list != null && list.Count>0;
        // The hero counts as collectible only when its story group key equals the first story's
        // group.
        bool isCollectionHero = heroData._heroStoryGroupKey == (containListHeroStory ? list[0]._groupKey : 0);
        if (isCollectionHero == true && containListHeroStory == true)
        {
            int index = 0;
            int key = list[index]._key;

            HeroStoryInfo collectHeroStory = this.GetHeroStoryInfo(list[0]._groupKey);
            if (collectHeroStory != null)
            {
                // A collected page equal to the last entry's step means no page is left.
                if (list[list.Count - 1]._stageStep == collectHeroStory._page_step)
                {
                    // 최대치 도달
                    return 0;
                }

                // The next page is the one after the collected step. Example: a collected step
                // matching list[1] gives index 2. A step that is not found gives −1 + 1 = 0.
                index = list.FindIndex(delegate(fcDataInfoHeroStory item)
                {
                    if (item._stageStep == collectHeroStory._page_step)
                        return true;

                    return false;
                }) + 1;
            }


            int newStoryCount = 0;
            int idx = index;
            key = list[idx]._key;

            fcDataInfoHeroStory heroStory = list[idx];
            List<bool> checkHero = new List<bool>();
            // 발생조건
            for (int j = 0; j < heroStory._lstHeroKey.Count; j++)
            {
                // A zero hero key ends the condition list, and a missing hero clears all collected
                // results.
                if (heroStory._lstHeroKey[j] == 0)
                {
                    break;
                }

                HeroInfo info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(heroStory._lstHeroKey[j]);
                if (info == null)
                {
                    checkHero.Clear();
                    break;
                }

                if (info.level >= heroStory._lstHeroLevel[j])
                {
                    checkHero.Add(true);
                }
            }

            // Each hero owned at or above its required level adds one true. The page counts only
            // when the number of trues equals the full _lstHeroKey length, zero entries included.
            if (checkHero.Count == heroStory._lstHeroKey.Count)
            {
                newStoryCount++;
            }

            return newStoryCount;
        }

        return 0;
    }




    // 월드보스 랭킹
    public void AddWorldBossRankingData(WorldBossRankingBoardInfo data, bool isFriend)
    {
        // Same paging as the outpost boards, using the world boss page indices.
        if (isFriend)
        {
            if (!_lstWorldBossFriendRankingBoard.ContainsKey(_worldBossFriendRankingIndex))
                _lstWorldBossFriendRankingBoard[_worldBossFriendRankingIndex] = new List<WorldBossRankingBoardInfo>();

            _lstWorldBossFriendRankingBoard[_worldBossFriendRankingIndex].Add(data);
        }
        else
        {
            if (!_lstWorldBossRankingBoard.ContainsKey(_worldBossRankingIndex))
                _lstWorldBossRankingBoard[_worldBossRankingIndex] = new List<WorldBossRankingBoardInfo>();

            _lstWorldBossRankingBoard[_worldBossRankingIndex].Add(data);
        }
    }

    public void ClearWorldBossRankingData(bool isFriend)
    {
        if (isFriend)
        {
            if (_lstWorldBossFriendRankingBoard.ContainsKey(_worldBossFriendRankingIndex))
                _lstWorldBossFriendRankingBoard[_worldBossFriendRankingIndex].Clear();
        }
        else
        {
            if (_lstWorldBossRankingBoard.ContainsKey(_worldBossRankingIndex))
                _lstWorldBossRankingBoard[_worldBossRankingIndex].Clear();
        }
    }

    public List<WorldBossRankingBoardInfo> GetWorldBossRankingData(bool isFriend, int index)
    {
        List<WorldBossRankingBoardInfo> list = new List<WorldBossRankingBoardInfo>();

        if (isFriend)
        {
            if (_lstWorldBossFriendRankingBoard.ContainsKey(index))
                list.AddRange(_lstWorldBossFriendRankingBoard[index]);
        }
        else
        {
            if (_lstWorldBossRankingBoard.ContainsKey(index))
                list.AddRange(_lstWorldBossRankingBoard[index]);
        }

        return list;
    }

    /// <summary>
    /// True only when cached data exists and its stamp's day of month equals today's; the same day
    /// number in a different month also matches. The other three checks follow the same rule.
    /// </summary>
    public bool IsUpdateFavoriteHeroRankWorldBoss()
    {
        if (_lstFavoriteHeroRankWorldBoss.Count == 0)
        {
            return false;
        }

        if (_dtFavoriteHeroRankWorldBoss.Day != DateTime.Now.Day)
        {
            return false;
        }

        return true;
    }

    public bool IsUpdateFavoriteHeroRankArena()
    {
        if (_lstFavoriteHeroRankArena.Count == 0)
        {
            return false;
        }

        if (_dtFavoriteHeroRankArena.Day != DateTime.Now.Day)
        {
            return false;
        }

        return true;
    }

    public bool IsUpdateFavoriteHeroRankOutpost()
    {
        if (_lstFavoriteHeroRankOutpost.Count == 0)
        {
            return false;
        }

        if (_dtFavoriteHeroRankOutpost.Day != DateTime.Now.Day)
        {
            return false;
        }

        return true;
    }

    public bool IsUpdateFavoriteHeroRankAdventure()
    {
        if (_lstFavoriteHeroRankAdventure.Count == 0)
        {
            return false;
        }

        if (_dtFavoriteHeroRankAdventure.Day != DateTime.Now.Day)
        {
            return false;
        }

        return true;
    }

	///////////////////////////////////////////////////////////////////////
	// 이벤트 던전 정보
	public void ClearEventDungeonInfo()
	{
		// Empties the event dungeon list and the costume shop entries derived from it.
		_lstEventDungeon.Clear();
		_lstCurrentEventDungeonCostumeInfo.Clear();
	}
	
	public void AddEventDungeonInfo(EventDungeonInfo eventInfo)
	{
		_lstEventDungeon.Add( eventInfo );
		// Shop entries are built only for events already started by the local clock. Adding the
		// same event twice repeats them.
		if(eventInfo._event_start_time < DateTime.Now)
		{
			// 구매 컬럼들 추가
			List<fcDataInfoCostumeShop> dataList = fcSingleton<fcDataManager>.Instance.GetCostumeShopDataList( eventInfo._event_key );
			if(dataList != null && dataList.Count > 0)
			{
				foreach( fcDataInfoCostumeShop dataInfo in dataList )
				{
					_lstCurrentEventDungeonCostumeInfo.Add(new fcCostumeShopInfo(eventInfo._event_no, dataInfo));
				}
			}
		}
		
	}

    /// <summary>
    /// Returns the device's local time.
    /// </summary>
    public System.DateTime GetCurServerTime()
    {
        return System.DateTime.Now;
    }

	///////////////////////////////////////////////////////////////////////
	// 연금형 상품 시간 정보
	internal class CashPensionTimeInfo
	{
		internal int		_productkey;
		internal double		_nextReward_remainTime;
		internal double		_totalExpireTime;
		internal int		_rewardCount;
		internal int		_rewardCount_max;
		internal fcDataInfoCashShop _data;
		internal DateTime	_nextreward_expireDate = DateTime.Now;
		private DateTime	_total_expireDate = DateTime.Now;

		public CashPensionTimeInfo(int productkey, long nextreward_remainTime, long total_expireDateRemainTime, int rewardCount)
		{
			_productkey = productkey;
			_rewardCount = rewardCount;
			_nextreward_expireDate = DateTime.Now.AddSeconds(nextreward_remainTime);
			_total_expireDate = DateTime.Now.AddSeconds(total_expireDateRemainTime);
			UpdateTime();

			fcDataInfoCashShop cashShopData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(_productkey, fcE_DATAINFO_TYPE.CashShop);
			if (cashShopData != null)
			{
				_data = cashShopData;
				// The maximum count comes from cash shop data. With no data it stays 0, so
				// CheckDestroy then depends only on total expiry.
				_rewardCount_max = cashShopData._dailyRewardCount;
			}
		}

		internal void UpdateTime()
		{
			TimeSpan span = _nextreward_expireDate - DateTime.Now;
			_nextReward_remainTime = span.TotalSeconds;

			span = _total_expireDate - DateTime.Now;
			_totalExpireTime = span.TotalSeconds;
		}

		internal bool CheckDestroy()
		{
			// Removable only when the reward count has reached its maximum and the total expiry
			// has passed. Example: 29 of 30 rewards keeps the entry even after expiry.
			return _rewardCount >= _rewardCount_max && _totalExpireTime <= 0;
		}
	}

}
