/// <summary>
/// Members have no explicit values, so each takes its position from zero. Inserting or reordering
/// members shifts every later value, which breaks anything stored or serialized by number.
/// </summary>
public enum fcE_EFFECT_TYPE {
    Hit,
    AbnormalProvoke,
    UseSkillIcon,
    UseSkill,
    Spawn,
    AttackTarget,

    LevelUp,
    LevelUpAura,
    SkillCastringComplete,

    CardPluck_Ready,
    CardPluck_ShowHero,
    CardPluck_CardRing,
    CardPluck_CardDown,
    CardPluck_CardFlip,
    CardPluck_CardCount,

    Team_Our,
    Team_Enemy,

    TEAM_Our_UseSkill,
    TEAM_Enemy_UseSkill,

    CardPluck_ReadyGradeCommon,
    CardPluck_ReadyGradeMagic,
    CardPluck_ReadyGradeRare,
    CardPluck_ReadyGradeUnique,
    CardPluck_ReadyGradeAll,
    CardPluck_ShowHeroBeforeCommon,
    CardPluck_ShowHeroBeforeMagic,
    CardPluck_ShowHeroBeforeRare,
    CardPluck_ShowHeroBeforeUnique,    
    CardPluck_HelloHeroGradeCommon,
    CardPluck_HelloHeroGradeMagic,
    CardPluck_HelloHeroGradeRare,
    CardPluck_HelloHeroGradeUnique,

    SkillLevelUp,
    SkillReserve,

    HeroExpUp,
    HeroLevelUp,

    PlayerExpTail, //공용으로 쓰자
    PlayerExpBlink,
    PlayerCaratTail,
    PlayerCaratBlink,
    PlayerGoldTail,
    PlayerGoldBlink,

    UnlockContents, // 컨텐츠 열렸어요 바닥에 불

    // Reward에 나오는 스프라이트 애니메이션 연출
    AddReward,
    /// <summary>
    /// AddReward_Unique directly follows AddReward, so its value is AddReward plus one.
    /// </summary>
    AddReward_Unique,
    RegionRewardItem,
    RegionRewardBox,

    CardLevelUp,

    //공용 후광
    SpecialAuraHeroCardFrame,
    SpecialAuraHeroIconFrame,

    // 장비 장착
	ItemEquip,

    // 캐릭터 승급
    HeroUpgrade1,
    HeroUpgrade2,
    HeroUpgrade3,
    HeroUpgrade4,
    HeroUpgrade5,
    HeroUpgrade6,

    // 미니맵 이펙트
    MinimapEffectA,
    MinimapEffectB,
    MinimapEffectC,
    MinimapEffectD,

    //잭팟
    CardPluck_JackPot1,
    CardPluck_JackPot2,
    CardPluck_JackPot3,
    CardPluck_JackPot4,
    CardPluck_JackPot5,

    HeroSpawn, // 몬스터 소환 이펙트
    NextSpawnHero, // 다음 파티원 표시 이펙트

    ///////////SPUM 새로운 이펙트 포맷//////////////
    CardPluckTenMulti,
    CardPluckTenMulti_JackPot,

    //[FEATURE] 분해
    Decomposition_Hero,
    Decomposition_Equipment,

    AttackTargetBottom,

    // 획득한 카드 스탯 상승치
    ShowAddCardStat,
    CardPluckTenMulti_UniqueCard,

    AttendanceTimeReward,
    HeroStoryReward,// 스토리 보상
    MissionReward, // 미션 보상
    ArenaReward,//투기장 보상

    //scenario
    MainQuestComplete, // 챕터 클리어
    
//[추가]
    EquipmentLevelUp_Fail,
    EquipmentLevelUp_Success,
    EquipmentLevelUp_BG,
    EquipmentAdvancementUp,
    EquipmentLevelUp_Success_Great,

    HeroAbleUpgradeLobby,
    HeroAbleUpgradeResult,
    //[추가] 개척지
    OutpostRewardBox,
    OutpostRewardGold,
    OutpostRewardItem,

    // Loading UI
    LoadingDust,
    LoadingLight,

    // 스페셜 캐릭터 컷씬
    SpecialSKillCutIn,


    // JEWEL //
    JewelUpGradeStart,
    JewelUpGradeSkillEnd1, // 사파이어
    JewelUpGradeSkillEnd2, // 에메랄드
    JewelUpGradeSkillEnd3, // 루비
    JewelUpGradeSkillEnd4, // 토파즈


    // 스킬 및 장비 상태 박스의 이펙트 //
    Skill_Use_Loop,
    Skill_Attack,
    Skill_Break,
    SkillInfo_Select_Normal,
    SkillInfo_Select_Special,
    EquipmentStat_Change_Loop,
    EquipmentStat_Change_1,
    EquipmentStat_Change_2,

    ArenaPanelRewardBox,
    WorldBoss_FeverBG,
    //캐릭터 성좌 포인트 획득 로그
    PlayerTalentPointUp,
	Release_Transform,
    OpenContentsTab,
    UseJoker,
    AttackTarget_Enemy,

    TimeLeap_LevelUp,       // 타임리프 캐릭터 레벨업
    TrainingMaxDpsChange,
    ArenaLeagueUp_HighRank, // 투기장 리그 승급(5단계)
    ArenaLeagueUp_LowRank, // 투기장 리그 승급(10단계)
    TimeLeap_CardLevelUp,

    // 루비, 에메랄드, 사파이어, 토파즈 선택시 반짝이는 효과 //
    JewelDrawing_Ruby_Common, //일반 빨간색
    JewelDrawing_Emerald_Common, //일반 초록색
    JewelDrawing_Sapphire_Common, //일반 파랑색
    JewelDrawing_Topaz_Common, //일반 노랑색
    JewelDrawing_Ruby_Magic, //마법 빨간색
    JewelDrawing_Emerald_Magic, //마법 초록색
    JewelDrawing_Sapphire_Magic, //마법 파랑색
    JewelDrawing_Topaz_Magic,// 마법 노랑색
    JewelDrawing_Ruby_Rare, // 유일 빨간색
    JewelDrawing_Emerald_Rare, //유일 초록색
    JewelDrawing_Sapphire_Rare, //유일 파랑색
    JewelDrawing_Topaz_Rare, // 유일 노랑색
    JewelDrawing_Ruby_Unique, //영웅 빨강색
    JewelDrawing_Emerald_Unique, // 영웅 초록색
    JewelDrawing_Sapphire_Unique, // 영웅 파랑색
    JewelDrawing_Topaz_Unique, //영웅 노랑색
    JewelDrawing_Skill01, // 장비
    JewelDrawing_Skill02, // 캐릭터
    JewelDrawing_Skill03, // 스킬
    JewelDrawing_Skill04, // 일반


    // Planet Select
    Planet_Select_01,
    Planet_Select_02,
    Planet_Select_03,
    Planet_Select_04,
    Planet_Select_Button,
    Planet_Select_BG,

    Show_Rocket_button,

    /// <summary>
    /// Count is last, so its value equals the number of effect members before it. New effects must
    /// go above Count so that arrays sized by Count still cover them.
    /// </summary>
    Count
}
