/// <summary>
/// Defines integer-backed enums that name the values of game data tables: item grade and rarity,
/// jewels, movement, monsters, buffs, quests, skill targeting, shop categories, shortcuts and
/// stages. Every member here has an explicit value, so each name stays tied to its number whatever
/// the line order. Where a Count member exists, it is one past the highest real value and can size
/// an array indexed by the enum. Here None = 0 and Grade1 to Grade7 take 1 to 7, so Count = 8, and
/// index 0 of such an array belongs to None.
/// </summary>
public enum ITEM_GRADE_TYPE : int
{
    None = 0,
    Grade1 = 1,
    Grade2 = 2,
    Grade3 = 3,
    Grade4 = 4,
    Grade5 = 5,
    Grade6 = 6,
    Grade7 = 7,
    Count = 8,
};
/// <summary>
/// Rarity tiers run from Common = 1 to Unique = 4, and None = 0 is the value of an unset field.
/// QuestCondition reuses the tier names Magic, Rare and Unique in members such as
/// Craft_Weapon_Magic.
/// </summary>
public enum ITEM_RARITY_TYPE : int
{
    None = 0,
    Common = 1,
    Magic = 2,
    Rare = 3,
    Unique = 4,
    Count = 5,
};
/// <summary>
/// Values 1 to 4 name skill slots, and 5 to 8 name the four resistances. The third slot is spelled
/// SKill_3, and references must use that spelling.
/// </summary>
public enum JewelSkillStatType : int
{
    NoGain = 0,
    Skill_1 = 1,
    Skill_2 = 2,
    SKill_3 = 3,
    Skill_4 = 4,
    ResPoison = 5,
    ResFire = 6,
    ResIce = 7,
    ResLightning = 8,
    Count = 9,
};
public enum JewelType : int
{
    None = 0,
    Emerald = 1,
    Topaz = 2,
    Ruby = 3,
    Sapphire = 4,
    Count = 5,
};
public enum MOVE_TYPE : int
{
    Ground = 0,
    Flight = 1,
    Count = 2,
};
/// <summary>
/// MonsterType and StageType both have WorldBoss, RegionBoss and NotoriousBoss. Here they are 2, 3
/// and 4, but in StageType they are 3, 8 and 9, so a value cannot be cast from one enum to the
/// other.
/// </summary>
public enum MonsterType : int
{
    Normal = 0,
    Elite = 1,
    WorldBoss = 2,
    RegionBoss = 3,
    NotoriousBoss = 4,
    Count = 5,
};
public enum NotoriousBossRankType : int
{
    Ranking = 0,
    Ratio = 1,
    Count = 2,
};
/// <summary>
/// There is no Count member, unlike most enums here, so the three sizes must be counted with
/// Enum.GetValues or by hand.
/// </summary>
public enum NumberConvertType : int
{
    Small = 0,
    Medium = 1,
    Big = 2,
};
/// <summary>
/// Members alternate Normal_ and Region_ for each bonus, so even values are Normal and odd values
/// are Region. Dividing by two gives the bonus kind (0 gold, 1 hero exp, 2 hero stat, 3 card exp).
/// For example, Region_AddHeroStat = 5 gives 5 / 2 = 2 and 5 % 2 = 1.
/// </summary>
public enum PLAYER_BUFF_TYPE : int
{
    Normal_AddGold = 0,
    Region_AddGold = 1,
    Normal_AddHeroExp = 2,
    Region_AddHeroExp = 3,
    Normal_AddHeroStat = 4,
    Region_AddHeroStat = 5,
    Normal_AddHeroCardExp = 6,
    Region_AddHeroCardExp = 7,
    Count = 8,
};
/// <summary>
/// The values 0 to 112 are explicit and contiguous, so Count = 113 can size a per-condition array.
/// A new condition needs the next free number, and Count must rise by one.
/// </summary>
public enum QuestCondition : int
{
    Achievement_Clear = 0,
    Ads_Use = 1,
    Arena_Defeat = 2,
    Arena_Play = 3,
    Arena_Rank = 4,
    Arena_RankReward = 5,
    Arena_Victory = 6,
    CardExp_GetHeroCard = 7,
    Craft_Accessory_Anything = 8,
    Craft_Accessory_Magic = 9,
    Craft_Accessory_Rare = 10,
    Craft_Accessory_Unique = 11,
    Craft_Anything = 12,
    Craft_Armor_Anything = 13,
    Craft_Armor_Magic = 14,
    Craft_Armor_Rare = 15,
    Craft_Armor_Unique = 16,
    Craft_HardniumConversion = 17,
    Craft_HeroCard = 18,
    Craft_HeroCard_Magic = 19,
    Craft_HeroCard_Rare = 20,
    Craft_HeroCard_Unique = 21,
    Craft_Potion = 22,
    Craft_Potion_Anything = 23,
    Craft_Weapon_Anything = 24,
    Craft_Weapon_Magic = 25,
    Craft_Weapon_Rare = 26,
    Craft_Weapon_Unique = 27,
    DeckSetting_Arena = 28,
    DeckSetting_Normal = 29,
    Equipment_Accessory_Equip = 30,
    Equipment_Armor_Equip = 31,
    Equipment_Weapon_Equip = 32,
    EquipmentBreak_Anything = 33,
    EquipmentBreak_Common = 34,
    EquipmentBreak_Magic = 35,
    EquipmentBreak_Rare = 36,
    EquipmentBreak_Unique = 37,
    EquipmentEnhance_Anything = 38,
    EquipmentEnhance_G2 = 39,
    EquipmentEnhance_G3 = 40,
    EquipmentEnhance_G4 = 41,
    EquipmentEnhance_G5 = 42,
    EquipmentEnhance_G6 = 43,
    EquipmentEnhance_G7 = 44,
    Friend_Add = 45,
    Friend_GiftStamina = 46,
    Friend_Visit = 47,
    Guild_Join = 48,
    Guild_KillBossMonster = 49,
    HeroCardBreak_Anything = 50,
    HeroCardBreak_Common = 51,
    HeroCardBreak_Magic = 52,
    HeroCardBreak_Rare = 53,
    HeroCardBreak_Unique = 54,
    HeroCardLevelUp_Anything = 55,
    HeroCardUpgrade_Anything = 56,
    HeroCardUpgrade_G2 = 57,
    HeroCardUpgrade_G3 = 58,
    HeroCardUpgrade_G4 = 59,
    HeroCardUpgrade_G5 = 60,
    HeroCardUpgrade_G6 = 61,
    HeroCardUpgrade_G7 = 62,
    HeroStory_Play = 63,
    KillMonster = 64,
    KillMonster_Anybody = 65,
    KillMonster_Diff_1 = 66,
    KillMonster_Diff_2 = 67,
    KillMonster_Diff_3 = 68,
    KillMonster_Diff_4 = 69,
    Outpost_Play = 70,
    Outpost_Step = 71,
    PlayStage_Anything = 72,
    PlayStage_Clear = 73,
    PlayStage_Diff_1 = 74,
    PlayStage_Diff_2 = 75,
    PlayStage_Diff_3 = 76,
    PlayStage_Diff_4 = 77,
    PlayStage_FirstClearStage = 78,
    PlayStage_RepeatClear = 79,
    Quest_Normal_Clear = 80,
    RegionQuest_Anything = 81,
    RegionQuest_C1 = 82,
    RegionReward_Anything = 83,
    RegionReward_C1 = 84,
    RepeatStage_Play = 85,
    Reward_Hero_Common = 86,
    Reward_Hero_Magic = 87,
    Reward_Hero_Rare = 88,
    Reward_Hero_Unique = 89,
    Shop_Carat_HeroCard = 90,
    Shop_FreeHeroCard = 91,
    Shop_TodayHeroCard = 92,
    SkillLevelUp_Play = 93,
    TalentPoint_Play = 94,
    UseItem_Potion_Anything = 95,
    WorldBoss_Play = 96,
    WorldBoss_Score = 97,
    /// <summary>
    /// From here on, the names leave alphabetical order, but the values keep counting up from 98
    /// without a gap.
    /// </summary>
    Buff_MiniMap_Anything = 98,
    MiniMap_Reward = 99,
    DailyStage_RewardGrade_G1 = 100,
    DailyStage_RewardGrade_G2 = 101,
    DailyStage_RewardGrade_G3 = 102,
    DailyStage_RewardGrade_G4 = 103,
    DailyStage_RewardGrade_G5 = 104,
    Stage_Fail = 105,
    RegionBoss_Gain = 106,
    Gold_Gain = 107,
    Mileage_Gain = 108,
    Equipment_Reinforce_Fail = 109,
    Talent_Gain = 110,
    PlayerLevelup = 111,
    BuyJewel_Anything = 112,
    Count = 113,
};
public enum QuestType : int
{
    NormalQuest = 0,
    Achievement = 1,
    RegionQuest = 2,
    Count = 3,
};
public enum RegionQuestConditon : int
{
    RegionKillMonster = 0,
    RegionKillMonsterAnybody = 1,
    RegionPlayStageNormal = 2,
    RegionPlayStageDark = 3,
    RegionPlayStageNightmare = 4,
    RegionPlayStageAbyss = 5,
    RegionPlayExploration = 6,
    RegionRewardItem = 7,
    RegionRewardEquipmentNormal = 8,
    RegionRewardHero = 9,
    RegionRewardHeroNormal = 10,
    RegionRewardHeroMagic = 11,
    RegionRewardHeroRare = 12,
    RegionRewardHeroUnique = 13,
    Count = 14,
};
public enum SECOND_ABNORMAL_TARGET : int
{
    None = 0,
    Target = 1,
    Area = 2,
    OurAll = 3,
    EnemyAll = 4,
    Count = 5,
};
public enum SKILL_MANUAL_TYPE : int
{
    None = 0,
    Me = 1,
    SingleTarget = 2,
    SingleTargetArea = 3,
    GroundArea = 4,
    DirectionArea = 5,
    Count = 6,
};
public enum SKILL_START_POSITION : int
{
    None = 0,
    Me = 1,
    Target = 2,
    Count = 3,
};
/// <summary>
/// Ground and Flight sit at 2 and 3, two above MOVE_TYPE's Ground = 0 and Flight = 1, so the two
/// enums cannot be cast directly into each other.
/// </summary>
public enum SKILL_TARGET_TYPE : int
{
    None = 0,
    All = 1,
    Ground = 2,
    Flight = 3,
    Count = 4,
};
/// <summary>
/// The numbers differ from ProductType. Jewel is 12 here but 27 there, so a category value cannot
/// stand in for a product type.
/// </summary>
public enum Shop_Category : int
{
    Hero = 0,
    Equipment = 1,
    Cash = 2,
    Gold = 3,
    Etc = 4,
    Costume = 5,
    Mileage = 6,
    Banner = 7,
    FixedHero = 8,
    Package = 9,
    Stamina = 10,
    Item_CardExpPotion = 11,
    Jewel = 12,
    OfferWall = 13,
    Count = 14,
};
public enum ShortcutContent : int
{
    Battle_Mission = 0,
    Battle_Adventure = 1,
    Battle_Arena = 2,
    Battle_Suppression = 3,
    Battle_WorldBoss = 4,
    Hero_Lobby = 5,
    Hero_Hero = 6,
    Hero_HeroStory = 7,
    Hero_Equipment = 8,
    Hero_Item = 9,
    NpcCompany = 10,
    NpcCompany_Potion = 11,
    NpcCompany_Card = 12,
    NpcCompany_Weapon = 13,
    NpcCompany_Armor = 14,
    NpcCompany_Accessory = 15,
    NpcCompany_Hardnium = 16,
    NpcCompany_HeroCardBreak = 17,
    NpcCompany_JewelBreak = 18,
    NpcCompany_EquipmentBreak = 19,
    NpcCompany_Jewel = 20,
    Shop_Hero = 21,
    Shop_Carat = 22,
    Shop_Jewel = 23,
    Shop_Package = 24,
    Shop_Mileage = 25,
    Popup_TalentPoint = 26,
    Count = 27,
};
/// <summary>
/// The four DOT_ elements at 4 to 7 and the four resistances at 10 to 13 follow the same order:
/// Poison, Fire, Ice, Lightning. Therefore DOT_Fire - DOT_Poison equals ResFire - ResPoison, which
/// is 1.
/// </summary>
public enum StageFeatureType : int
{
    Attack = 0,
    MagicAttack = 1,
    Defense = 2,
    ResMagic = 3,
    DOT_Poison = 4,
    DOT_Fire = 5,
    DOT_Ice = 6,
    DOT_Lightning = 7,
    EliteMonster = 8,
    ManyMonster = 9,
    ResPoison = 10,
    ResFire = 11,
    ResIce = 12,
    ResLightning = 13,
    BossMonster = 14,
    TimeAttack = 15,
    Count = 16,
};
public enum StageType : int
{
    Normal = 0,
    Arena = 1,
    HeroDefense = 2,
    WorldBoss = 3,
    Outpost = 4,
    Adventure = 5,
    Tutorial = 6,
    HeroStory = 7,
    RegionBoss = 8,
    NotoriousBoss = 9,
    Buddy = 10,
    Training = 11,
    GuildBattle = 12,
    EventDungeon_Normal = 13,
    Test = 14,
    Count = 15,
};
public enum TeamType : int
{
    ATeam = 0,
    BTeam = 1,
    MonsterTeam = 2,
};
public enum WorldBossRankType : int
{
    Ranking = 0,
    Ratio = 1,
    Count = 2,
};
public enum WorldBossState : int
{
    Waiting = 0,
    Started = 1,
    Finished = 2,
};
