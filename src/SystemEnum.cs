public enum fcE_SlideUI_Type
{
    Shop = 0,
    Packagebox,
    Scenario,
}
// 패키지 분류
public enum fcE_PackageType
{
    Acquisition = 0,
    Etc,
}

// G-LINK 로그인 버튼
public enum fcE_GLink_LoginBtnType
{
    Facebook = 0,
    Twitter,
    Facebook_Twitter,
}
// G-LINK 로그인 상태
public enum fcE_GLink_LoginState
{
    Unauthorized = 0, // 미승인
    Official, // 정식 유저
    Check_Official, // G-LINK 인증 유저 체크
    Black_User, // G-LINK 블럭 유저
}
// G-LINK 로그인 버튼 표시 여부 
public enum fcE_GLink_LoginBtnShowType
{
    NoneShow = 0,
    LoginListShow,
    ConnectListShow,
}

/// <summary>
/// Order differs from STAMINA_TYPE: Normal is 2 here, but Adventure is 2 there. Convert between
/// them by name, not by value.
/// </summary>
public enum fcE_SendStamina_Type
{
    Stamina_Arena = 0,
    Stamina_Outpost,
    Stamina_Normal,
    Stamina_Adventure,
    Stamina_NotoriousBoss,
    Stamina_WorldBoss,

    Count,
}

/// <summary>
/// A default instance has both strings null.
/// </summary>
public struct fcCustomerCenterInfo
{
    public string m_strName;
    public string m_strURL;
}

/// <summary>
/// Values are implicit, so a popup inserted mid-list renumbers every popup after it. Add new ones
/// at the end wherever these are kept as plain integers.
/// </summary>
public enum fcE_Popup_Type
{
    None = 0,
    // 보상
    Reward,
    // 상품 상세
    ShopDetail,
    // 영웅
    HeroRenderDetail,
    // 장비
    EquipmentDetail,
    // 맵
    StageInfo,
    // 영웅 카드
    HeroCardProductInfo,
    // 재료
    MaterialInfo,
    // 포션
    PotionDetail,
    // 하드늄
    HardniumDetail,
    // 영웅 증강시 선택된 영웅 리스트
    HeroSelectList,
    // 장비 강화시 선택된 장비 리스트
    EquipmentSelectList,
    // 추가 스탯
    AddStatList,
    // 스킬 순차 레벨업
    SkillAllLevelUp,
    // 이벤트 미니맵 보상 선택
    MiniMapEventReward,
    // 아레나 리더보드
    ArenaLeaderboard,
    // 장비 강화시 선텍된 영웅 리스트
    EquipmentBreakSelectList,
    // 사용가능 캐릭터
    AvailableCharacterList,
    // 구입시 알림
    ItemAlarm,
    // 빈 보상 타입
    EmptyRewardReason,
    // 상품 상세
    LeaderBoardDetail,
    // 공지사항 내용
    BTN_NOTICE_CONTENTS,
    // 뽑기 레벨업 확률표 보기
    CardLevelUpProbabilityList,
    // 월드 보스 진행 정보
    WorldBossStageInfo,
    // 월드 보스 (신규) 보상 리스트
    WorldBossRewardList,
    // 미션 리스트
    MissionList,
    // 보물상자 보상
    RewardDetail_RandomCountList,
    // 초상화 선택
    SelectThumbList,
    // 인카운터 NPC 초기 정보
    EncounterNpc,
    // 결과창에서 진행하는 npc 멘트
    EncounterNpc_Result,
    // 영웅 리스트
    HeroList,
    // 트레비아
    EncounterTrebiaList,
    // 콜론
    EncounterColonList,
    // 아리스
    EncounterArisList,
    // 트레비아 마법서
    EncounterTrebiaWisdomItemList,
    // 트레비아 헤라르도스 지팡이
    EncounterTrebiaRheraldosItemList,
    // 콜론 도사주머니
    EncounterColonMedicinePouchItemList,
    // 콜론 도룡기세1단계 쿨타임 초기화권
    EncounterColonShockSkillCooldownTimeItemList,
    // 콜론 강화 실패 시 라코니아 대장장이 카드팩
    EncounterColonBlacksmithCardItemList,
    // 꼬르퐁의 자두
    EncounterCorpongPlumItemList,
    // 포션 자동 구입 언락
    EncounterPotionAutoBuyUnlockItemList,
    // 포션 사용 라운드 영향력 키
    EncounterPotionUseRoundInfluenceKeyItemList,
    // 트레비아 재스민님의 평가지
    EncounterTrebiaJasminItemList,
    // 포션 선물 상자
    EncounterPotionGiftBoxItemList,
    // 크루주 징표
    EncounterCrujuSymbolItemList,
    // 재료 뽑기
    MaterialRandomPick,
    // 영웅 생성
    AddHeroNPC,
    // 아레나 스태미나 준비중
    ComingSoon,
    // 아레나 렌덤박스 이미지 수정
    ArenaRandomBoxEdit,
    // 콜론의 예지몽
    EncounterColonPrecognitiveDreamItemList,
    // 고통과 치유의 인잔트
    EncounterPainHealingEnchantItemList,
    // 약속을 지킨 상자
    EncounterPromiseKeptItemList,
    // 코스튬 선택
    CostumeSelectList,
    // 코스튬 선택
    BuffEffect,
    // 보물상자 보상 리스트
    DropTable,

    FixedHero,
    OnlyFixedHero,
    // 장비 강화 확률표 보기
    EquipmentEnhanceProbabilityList,
    // 잼 강화 확률표 보기
    JewelEnhanceProbabilityList,

    // 안내
    Notice,
    //  가제트 추가(2015.11.23)
    Gadget,
    //  일러스트 북
    IllustratedBook,
    //  가제트 박제
    GadgetPopup,
    //  뽑기 결과
    RandomPickResult,
    //  메일
    MailBox,
    //  친구
    FriendBox,
    //  캐쉬
    PackageShop,
    //  모르모르 주식회사
    Mormor,
    //  캐릭터
    HeroInfo,
    // 텔레포트
    Teleport,
    // 서버 이전
    ServerMove,
    // 국가 변경
    NationInfo,
    // 본계정 변경
    AccountChange,
    // 전환 정보
    ConversionInfo,
    // 와이번즈 마을 초기 NPC 정보
    FirstNpc,
    // 아레나 박스
    ArenaBox,

    // 길드
    Guild,

    StageArrangeRecommend,
    // 보물상자 획득 팝업
    Reward_Treasure,

    // 스킬 트리 진입 확인 팝업
    SkillTree_Confirm,
    // 스킬 트리 체질 변환 확인 팝업
    TutoSkillTree_ConvertConstitution,

    // 스킬트리 V2 확인 팝업
    SkillTree_ConfirmV2,
    // 스킬트리 V2 패시브 스킬 변경 도움말
    SkillTree_V2PassiveChange_Help,

    // 시놀의 상자
    BoxOfSybil,

    // 하드늄 변환소
    HardNiumCollector,
    // 러쉬
    Rush,
    // 이벤트 닫기
    CloseEvent,

    // 튜토리얼 선행 퀘스트
    Tutorial_Quest,

    // 월드 보스 투자
    WorldBoss_Confirm,
    WorldBoss_ServerRanking,
    // 월드 보스 전투 허용 수 초과
    WorldBoss_NotThisTimePlay,
    // 재화 보상
    WorldBoss_Coin,

    // 도입부 팝업
    Prologue,

    // 뽑기 퀘스트 달성
    PickCompleteQuest,

    // 모험 다잡기
    AdventureRaid,
    // 다수의 몬스터 등장
    AdventureCatchupDetail,

    // 반복 전투
    HoneAbyssLimit,
    HoneEdit,
    HoneResult,
    HoneResultDetail,
    HoneRepeatAutoSkill,
    HoneRepeatContinue,
    HoneRepeatLimit,
    HoneRepeatBoostReward,
    HoneRepeatMonster,
    HoneReward,
    HoneSetting,

    // 영웅 퀘스트 Clone
    HeroCloneQuest_Confirm,
    HeroCloneQuest_MaxClear,

    // 장비 주문서
    Book_Magical_Formula,

    // 영웅 사다리
    Ladder_Main,

    // 실버 바운티11 추가 장비 추출
    AddGetEquipmentItem,

    // 월드 보스 (신규) 순위
    WorldBossv2_RankingList,
    // 월드 보스 (신규) 재도전 확인
    WorldBossv2_KeepFightYesNo,
    // 월드 보스 (신규) 보상
    WorldBossv2_StepReward,
    // 월드 보스 (신규) 재도전 횟수 구매
    WorldBossv2_KeepFightCountUp,

    // 업적
    Achievement_Quest,

    // 솔라 볼
    SolarBallSystem,

    // 재료 아이템 정보
    MaterialDetail,

    // 마크시스템
    Mark_Volcano,
    Mark_Shop,
    Mark_Exchange,
    PartsOpen_Mark_Model,
}

public enum fcE_PopupSpawnType
{
    Normal = 0,
    Confirm,
}
public enum fcE_DragType : int
{
    None = 0,
    FreeDrag,       // 손가락이 2개 이상일 때 컨테스트 화면 움직이는 구간
    LongTouch,      // 캐릭터를 선택해 Lane으로 움직이는 구간
    Slide,          // (이전)좌우로 이동하는 구간 - 현재 사용안함
}

public enum fcE_Player_Levelup_Type
{
    Up = 0,
    Down,
}

/// <summary>
/// Count is 3, the number of summon UI types; the pick states below are laid out from these values.
/// </summary>
public enum fcE_Summon_Ui_Type
{
    Summon = 0,
    Special,
    Event,
    Count
}
/// <summary>
/// Each UI type is followed by its _SetPos state, so state = 2 × fcE_Summon_Ui_Type + 1 for SetPos.
/// For example, Event (2) gives Event 4 and Event_SetPos 5. Holding is 6 and sits outside that
/// pattern.
/// </summary>
public enum fcE_Summon_Pick_Ui_State
{
    Summon = 0,
    Summon_SetPos,
    Special,
    Special_SetPos,
    Event,
    Event_SetPos,
    Holding
}


/// <summary>
/// Win is 0, so an unset result reads as Win.
/// </summary>
public enum fcE_Match_Result
{
    Win = 0,
    Lose = 1,
    Draw = 2
}

/// <summary>
/// Byte-backed. Count is 8 and can size per-stamina arrays. Arena to NotoriousBoss follow the same
/// order as the Stamina_ members of ProductType and PRESENT_TYPE.
/// </summary>
public enum STAMINA_TYPE : byte
{
	Arena = 0,
	Outpost,
	Adventure,
	Normal,
	NotoriousBoss,
	WorldBoss,
	Event,
	StarGate,
	Count,
}

/// <summary>
/// There is no None or Count member. Shop_Fure is 0 and is therefore the default.
/// </summary>
public enum fcE_ShopButton_Type
{
    Shop_Fure,
    Shop_Give,
    Shop_Carat,
    Shop_Gem,
    Shop_Honor,
    Shop_StatPoint,
    Max_StageLv,
    Shop_FreeHeroCard,
    Shop_Mileage
}

public enum ARENA_MENU_TYPE
{
    /// <summary>
    /// MENU_NONE is 0, so an unset menu reads as none.
    /// </summary>
    MENU_NONE,
    MENU_PLAY,//아레나 전투입장이면 아레나 전투
    MENU_SELECT_2_HEROWINDOW,//영웅 창으로 가기 위한 선택창
    MENU_GRANDMASTERSHOW,//그랜드 마스터 12명 공개
    MENU_LEADERBOARD,//리더보드
}

public enum fcE_UI_CutScene_Type
{
    Normal,
    SecreteCraft,
}


// 전투결과
public enum FC_TypeUpdateUI_OutBound
{
    /// <summary>
    /// Values are implicit, so order matters wherever these are passed as integers. Append new
    /// entries after PCSTORE_RESOUCE.
    /// </summary>
    Step_Fail,                  // 실패
    Quest_Completion,           // 모든 퀘스트 완료        
    Stage_Last,                 // 최대 스테이지일 때
    Region_Clear,               // 지역 클리어
    Mail_Receive,               // 우편물 수령 개수 확인
    Attandnce_Check,            // 출석 체크
    Purchase_Limit,             // 상점 구매 가능
    NumberOf_Friends,           // 친구수 변용 확인
    Purchase_Fin,               // 구매 완료
    Season_Store,               // 시즌 스토어
    Faild_Purchace_Fin,         // 구매 실패
    Change_Server,              // 서버 변경
    Change_RankAdditionInfo,    // 아레나 승리시 순위Hero,대기HeroInfo 갱신
    UpdateMyHeroWindow,         // 영웅 인벤토리
    Get_check,                  // 획득 목록 확인
    Card_Erase,                 // 뽑기 결과에서 벗어날때
    Receive_AdRewards,			// 광고 보상 받기
    RefreshMyRank,              // 자신의 순위 갱신하기.

    FirstCall_evnet3,           // 이벤트 3
    update_rank_leader_boardpopup,// 리더보드 팝업 갱신
    Update_DailyReward_Carat,   // 돌아왔을 때 밑에서 올라오는 데일리 미션 달성도 갱신.

    Update_StaminaNum_Caption,  // 우는 토트 호출 아이템사용 시나리오 이후 호출
    Get_Action_DogiLevelUP,     // 도기레벨업
    Get_Action_HeroSummon,      //소환
    Failure_Action_DogiLevelUP,
    Update_AttendanceEvent,     // 출석 체크 이벤트 받기
    WorldBoss_point_receive,    // 월드보스 활동버튼 초기화

    Pc_Item_GetReward,
    Pc_Item_False,

    BuildingInfo_Layer,         // 빌딩 활성 비활성
    
    FixState,                   // 픽스스테이트 스텍달기
    GuildQuestUpdate,           // 길드 퀘스트 업데이트 창활성화 X 그냥 창 실시간 생성
    PCSTORE_RESOUCE,            // PC 상점 할인율 알려주기
}
