/// <summary>
/// Keys are positional, so inserting one shifts every later key. Append new keys just above Count.
/// </summary>
public enum fcE_Other_Data_List_Type {
    OpenContentLevel,

    Outpost_StageKey,
    PreGame_BattleStep,

    PlayerActionExp_CharLevelUp,
    PlayerActionExp_CharUpgrade,
    PlayerActionExp_SkillLevelUp,

    RegionRewardCoolTime,// 광역 보상 쿨타임
    RegionRewardGoalPoint,// 광역 보상 획득
    RegionRewardNum,     // 광역 보상 개수

    StaminaRecoveryTime, // 스태미나 초당 회복량
    StaminaContentUseNumber, // 스태미나 컨텐츠별 틱당 소지 스태미나 소모량

    HeroLevelLimit, // 영웅 레벨 상한
    HeroSkillLevelLimit, // (일반)스킬 레벨 상한
    // BattleGround
    Arena_JoinTime,
    Arena_PlayReward,

    // World Boss
    WorldBossBerserk,


    // PreGame
    LinkMovingSpeed,

    // 모험 진입 조건
    AdventureCondition,

    // 길드
    GuildCondition,
    GuildActivityPoint,

    // 영웅 점수 계수
    HeroScore_Coef_Rarity, // 등급 계수
    HeroScore_Coef_Grade, // 등급 계수
    HeroScore_Coef_Stat, // 스탯 계수

    // 모험 특성
    StageFeature,

    // 미니맵 이벤트
    MinimapEvent,

    // 황금개구리 보상
    GoldenFrogReward,

    // 정예몬스터 보상
    EliteMonster_Reward,

    // 악명보스
    NotoriousBossGrade,// 악명 보스 축연출
    NotoriousBossBerserk,// 악명 보스 광폭화

    // 코스튬 피팅 조건
    CostumeCondition,// 코스튬 피팅 조건
    CostumeEquip,// 코스튬 장착 영웅 조건

    // UIListEffect (ListView의 아이템들에 future effect)
    UIListEffect_Hero,   // Hero Item
    UIListEffect_Equipment,   // Equipment Item
    UIListEffect_Jewel,       // Jewel Item

    // GameTip
    GameTip,

    // 성장 패키지
    Shop_GrowthPackage,

    // 성우패키지
    Shop_SPPackage,

    // 장비 스탯 변경 주기
    Equipment_StatChange,
    // 성장 가이드
    GrowthGuide,
    
    // 아레나 리그 등급
    ArenaLeagueRank,
    // S.G
    StarGate,
    // 보석 상점
    JewelShop,
    // 모험 이미지
    AdventureResImg,
    // 영웅 내멘트
    HeroMentSound, 
    // NPC 내멘트
    NpcMentSound,
    // 거대괴수 광폭화(월드보스 광폭화 데이터 재사용)
    RegionBossBerserk,
    // 채팅 제재
    Chat_Restriction,
    // 일일상점 인게임 팝업 설정
    DailyPackagePopUp,
    // 연방본부 키참
    RegionBossFindKey,
    // 초대 추천인 보상
    RecommendReward,
    // 카카오 보상
    KaKaoFriendReward,

    // 본진버프
    PlayerBuffTimeKey,

    //타임리프
    TimeLeapCondition,

    // 훈련장
    TrainingBot,   
    TrainingTimer,

    // 프리게임 오로라 활성 
    Aurora_Figure,
    // 타임리프 시도 횟수
    TimeLeapUseValue,

    //길드전
    GuildBattleMatchScore,  				//길드 사망 점수
    GuildBattleTimeCondition, 				//길드전 진행 조건 시간

    // 영웅 분해 가격
    HeroRarityCost,   //영웅 등급별 분해 비용
    GuildBattleScore,						//길드전에 사용되는 점수
    GuildBattleReward,						//길드전에 사용하는 보상

    /// <summary>
    /// Continent keys sit after the guild battle keys, just before Count.
    /// </summary>
    ContinentMaxStage,
    ContinentSequenceNumber,

    /// <summary>
    /// Count equals the number of keys as long as it stays last.
    /// </summary>
    Count
}
