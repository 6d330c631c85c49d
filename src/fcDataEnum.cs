/// <summary>
/// Declares callback delegates for asset loading and property changes, then enums for combat
/// effects, character states and stats, battle flow, chat, costumes, canvas sort orders and
/// data-table kinds. Most values are implicit, so inserting a member shifts every later value. This
/// delegate takes a name, a UnityEngine.Object and an extra object argument.
/// </summary>
public delegate void LoadAsyncCallback(string name, UnityEngine.Object obj, object param);

/// <summary>
/// It has the same shape as LoadAsyncCallback, but the middle argument is a fcE_Preload_Type
/// instead of a free object.
/// </summary>
public delegate void PreloadCallback(string name, fcE_Preload_Type load_type, UnityEngine.Object obj);

public delegate void SROptionsPropertyChanged(object sender, string propertyName);

/// <summary>
/// Effects are grouped by prefix: Remove*, Buff_*, control effects from Stun onward, then DeBuff_*.
/// None = 0 through DeBuff_ResDebuffRate = 99, with Count = 100.
/// </summary>
public enum fcE_ABNORMAL_TYPE
{
    None = 0,
    NormalHit,
    Damage,
    Motion,
    Chain,
    DamageBloodSucking,
    Heal,
    Rush,
    Teleport,
    RemoveBuff,
    RemoveDeBuff,
    RemoveCC,
    RemoveBind,
    RemoveBlind,
    RemoveConfuse,
    RemoveFear,
    RemoveProvoke,
    RemovePolymorph_Sheep,
    RemoveSilence,
    RemoveStun,
    RemovePoison,
    RemoveFire,
    RemoveIce,
    RemoveLightning,
    DOT_Heal,
    ChangeMode,
    DmgReflectionAll,
    DmgReflectionPhy,
    DmgReflectionMagic,
    DmgAbsorbAll,
    Hiding,
    Transform,
    Rage,
    Summon,
    Illusion,
    BloodSucking,
    ImmuneAbnormal,
    ImmuneForce,
    Shield,
    /// <summary>
    /// The 23 Buff_ members from 39 to 61 match the 23 DeBuff_ members from 77 to 99, name for name
    /// and in the same order. Each DeBuff_ value is therefore its Buff_ value plus 38; for example,
    /// Buff_Defense = 41 and DeBuff_Defense = 79. Adding a member between the blocks changes that
    /// gap.
    /// </summary>
    Buff_Attack,
    Buff_MagicAttack,
    Buff_Defense,
    Buff_ResMagic,
    Buff_HP,
    Buff_AttackSpeed,
    Buff_MoveSpeed,
    Buff_CriticalRate,
    Buff_DodgeRate,
    Buff_BlockRate,
    Buff_FinalDamage,
    Buff_CoolDownSpeedRate,
    Buff_ResPoison,
    Buff_ResFire,
    Buff_ResIce,
    Buff_ResLightning,
    Buff_ResPoisonPCT,
    Buff_ResFirePCT,
    Buff_ResIcePCT,
    Buff_ResLightningPCT,
    Buff_RecoveryRate,
    Buff_ResCCRate,
    Buff_ResDebuffRate,
    Stun,
    Provoke,
    DOT_Damage,
    DOT_Poison,
    DOT_Fire,
    DOT_Ice,
    DOT_Lightning,
    Silence,
    Blind,
    Bind,
    Confuse,
    Fear,
    HealReduce,
    Polymorph_Sheep,
    InstantDeath,
    DeBuff_Attack,
    DeBuff_MagicAttack,
    DeBuff_Defense,
    DeBuff_ResMagic,
    DeBuff_HP,
    DeBuff_AttackSpeed,
    DeBuff_MoveSpeed,
    DeBuff_CriticalRate,
    DeBuff_DodgeRate,
    DeBuff_BlockRate,
    DeBuff_FinalDamage,
    DeBuff_CoolDownSpeedRate,
    DeBuff_ResPoison,
    DeBuff_ResFire,
    DeBuff_ResIce,
    DeBuff_ResLightning,
    DeBuff_ResPoisonPCT,
    DeBuff_ResFirePCT,
    DeBuff_ResIcePCT,
    DeBuff_ResLightningPCT,
    DeBuff_RecoveryRate,
    DeBuff_ResCCRate,
    DeBuff_ResDebuffRate,
    Count,
}

public enum fcE_AppearCondition_Type
{
    NotAppear = 0,
    SpeechBubble,
    EffectA,
    EffectB,
    EffectC,
    EffectD,
}

/// <summary>
/// Ranks run from GrandMaster = 0 to Bronze5 = 23, with Count = 24. Tiers differ in size (one
/// GrandMaster, two Master, three Diamond, three Platinum, five each of Gold, Silver and Bronze),
/// so a tier cannot be found by dividing the value.
/// </summary>
public enum fcE_ArenaLeagueRankType
{
    GrandMaster = 0,
    Master1,
    Master2,
    Diamond1,
    Diamond2,
    Diamond3,
    Platinum1,
    Platinum2,
    Platinum3,
    Gold1,
    Gold2,
    Gold3,
    Gold4,
    Gold5,
    Silver1,
    Silver2,
    Silver3,
    Silver4,
    Silver5,
    Bronze1,
    Bronze2,
    Bronze3,
    Bronze4,
    Bronze5,
    Count,
}

public enum fcE_BATTLE_RESULT_MENU_TYPE
{
    Show_All = 0,
    Show_NextStageOnly,
}

public enum fcE_Battle_State
{
    None = 0,
    MoveNext,
    Cutscene,
    Fighting,
    Result,
    Count,
}

public enum fcE_Buddy_Type
{
    Friend = 0,
    Request,
    Recommend,
    DoRequest,
    Search,
    Count,
}

public enum fcE_Bullet_Target_Type
{
    Center = 0,
    Bottom,
    Forward_Center,
    Forward_Bottom,
}

public enum fcE_Bullet_Type
{
    Normal = 0,
    Parabola,
    Chain,
}

/// <summary>
/// Count = 3 covers Move, Attack and Skill, so it can size a per-kind flag array.
/// </summary>
public enum fcE_CHARACTER_DISABLE_TYPE
{
    Move = 0,
    Attack,
    Skill,
    Count,
}

/// <summary>
/// There is no Count member. The values run from None = 0 to Socket = 25.
/// </summary>
public enum fcE_CHARACTER_STAT_TYPE
{
    None = 0,
    MoveSpeed,
    Attack,
    AttackSpeed,
    CriticalChance,
    CriticalDamage,
    DecSkillCooltime,
    AddDamage,
    BossAddDamage,
    Defense,
    NormalEvade,
    PoisonResistance,
    BleedingResistance,
    BurnResistance,
    CurseResistance,
    DecBossDamage,
    DecShortDamage,
    DecLongDamage,
    DecCCAbnormalTime,
    HP,
    Mana,
    RecoveryMana,
    DecUseMana,
    PotionDropRate,
    PotionRecoveryHp,
    Socket,
}

/// <summary>
/// The values are explicit and spaced 200 apart, so a canvas can take an order inside a layer's
/// band without reaching the next one; for example, Popup + 50 = 1050 is still below TopUI = 1200.
/// Count is implicit at 2601, one past SystemMessage, and is not the number of layers.
/// </summary>
public enum fcE_Canvas_SortOrder
{
    Battle3D = 0,
    Background = 200,
    SlideUI = 400,
    BaseUI = 600,
    Scenario = 800,
    Popup = 1000,
    TopUI = 1200,
    Effect = 1400,
    Tutorial = 1600,
    Chatting = 1800,
    Loading = 2000,
    Notice = 2200,
    WaitingMessage = 2400,
    SystemMessage = 2600,
    Count,
}

public enum fcE_CashProductType
{
    None = 0,
    Basic,
    Account_Pension,
    Account_Growth,
    Term_Pension,
    Term,
    Costume,
    Count,
}

public enum fcE_CashShowType
{
    Normal = 0,
    EventCostume,
}

/// <summary>
/// There are nineteen states, from Move = 0 to Result = 18, with Count = 19. Move is what a field
/// of this type holds before any assignment.
/// </summary>
public enum fcE_Character_State
{
    Move = 0,
    Wait,
    SearchMove,
    Attack,
    SkillBase,
    SkillAttack,
    FleeAttack,
    ForceMove,
    Dead,
    WaitingMove,
    FearMove,
    Rush,
    Spawn,
    WorldBossPowerUp,
    Retreat,
    DieForceMove,
    Jump,
    Casting,
    Result,
    Count,
}

public enum fcE_ChatRestrictionType
{
    ChatCondition_Time = 0,
    ChatCondition_Num,
    ChatCondition_KeepTime,
    Count,
}

public enum fcE_ChatTypeClinet
{
    None = 0,
    Channel,
    Whisper,
    Notice,
    Guild,
    All,
    Count,
}

/// <summary>
/// The order is Equal = 0 to GraterEqual = 5, matching ==, !=, &lt;, &gt;, &lt;=, &gt;=. Grater
/// keeps that spelling in both members.
/// </summary>
public enum fcE_ComparisonOperatorType
{
    Equal = 0,
    NotEqual,
    Less,
    Grater,
    LessEqual,
    GraterEqual,
}

public enum fcE_ComtumeShopBuyType
{
    None = 0,
    Cash,
    EventCoin,
}

public enum fcE_CostumeViewPart
{
    Head = 0,
    Mask,
    BackSpine,
    Body,
    Weapon,
    Count,
}

public enum fcE_DAMAGE_TYPE
{
    Normal = 0,
    Critical,
    Miss,
    Poison,
    Bleeding,
    Burn,
    Curse,
    Invincible,
    Immunity,
    PlusHp,
    PlusMana,
    Gold,
}

/// <summary>
/// There is one member per data-table kind, from Skill = 0 to StagePlanetInfo = 77, with Count =
/// 78. Inserting a kind renumbers every table after it.
/// </summary>
public enum fcE_DATAINFO_TYPE
{
    Skill = 0,
    Abnormal,
    Hero,
    Monster,
    Stage,
    OtherData,
    OtherDataList,
    Stat,
    MonsterStat,
    HeroLevelUp,
    CardLevelUp,
    Item,
    Reward,
    Shop,
    ShopCategory,
    Company,
    CompanyProduct,
    HeroUpgrade,
    HeroRarityRender,
    StageRegion,
    RegionReward,
    WorldBossData,
    WorldBossReward,
    Equipment,
    EquipmentStat,
    EquipmentEnhance,
    EquipmentLevelUp,
    EquipmentAddStat,
    LevelUpStat,
    AttackSpeedStep,
    SkillLevelUp,
    SkillLevelUpCost,
    OutpostData,
    OutpostReward,
    SkillAbnormalText,
    SkillParamText,
    Costume,
    HeroCostume,
    Quest,
    RegionQuest,
    PlayerLevelUp,
    FixedHero,
    RegionBossData,
    RegionBossGroup,
    RankingRewardGroup,
    NotoriousBossData,
    NotoriousBossReward,
    PlayerTalent,
    NpcMent,
    EquipmentBreak,
    HeroBreak,
    CashShop,
    PlayerBuff,
    MinimapEvent,
    GuildLevelUp,
    GuildBattleReward,
    MainStory,
    HeroStory,
    HeroStoryMent,
    Attendance,
    InGameTimeReward,
    Tutorial,
    PlayerCostumeLevelUp,
    CostumeJewel,
    CostumeJewelLevel,
    Jewel,
    JewelSkillStat,
    JewelEnhance,
    JewelEnhanceCondition,
    JewelBreak,
    StarGate,
    ContentsEvent,
    SpamInvite,
    WorldBossStepReward,
    MonsterCostume,
    EventDungeon,
    CostumeShop,
    StagePlanetInfo,
    Count,
}

/// <summary>
/// OK = 0, so an unassigned result field reads as OK. FAIL and SKIP are 1 and 2.
/// </summary>
public enum fcE_DATA_LOAD_RESULT
{
    OK = 0,
    FAIL,
    SKIP,
}

/// <summary>
/// NONE = 0 marks no type, and INT through STRINGTRANS take the values 1 to 5.
/// </summary>
public enum fcE_DATA_TYPE
{
    NONE = 0,
    INT,
    STRING,
    FLOAT,
    BOOL,
    STRINGTRANS,
}
