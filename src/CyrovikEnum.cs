/// <summary>
/// Declares enums for login providers and OS, login replies, player removal, shop products,
/// presents, repeat battles, training, visit visibility, relay packets, animation layers, reward
/// reasons and messenger modes. Most members take implicit values counted on from the previous one,
/// so inserting a member renumbers every member after it. Here NONE = 0, so GUEST is 1 and Facebook
/// is 5.
/// </summary>
public enum eLOGIN_TYPE
{
	NONE=0,
	GUEST,
	GooglePlayGames,
	GameCenter,	
	Kakao,
	Facebook,
}

/// <summary>
/// The values are implicit, from None = 0 to Kakao = 8, so they do not match eLOGIN_TYPE (Kakao is
/// 4 there).
/// </summary>
public enum eProviderType
{
	None,
	Valrelio,
	Guest,
	Android,
	Google,
	IOS,
	GameCenter,
	Facebook,
	Kakao,
}

public enum KaTalk_OSType
{
	Unknown = 0,
	And,
	IOS,
}

public enum LOGIN_OS_TYPE
{
	None = 0,
	ANDROID,
	IOS,
	MAX,
}

/// <summary>
/// SECCESS is the only zero value, and each non-zero value names a failure kind.
/// </summary>
public enum LOGIN_ACK_TYPE : int
{
    SECCESS = 0,
    FAIL_AUTH = 1,
    LIMITED_CREATE_PLAYER =2,
    LOAD_FAIL_PLAYER_LIST = 3,
}

public enum REMOVE_PLAYER_TYPE : byte
{
    DuplicationLogin = 0,       // 중복로긴할 경우
    KickPlayer = 1,             // 운영팀에 의해
}

// 제품 종류
public enum ProductType : int
{
	Hero = 0,
	Hero_List,
	Hero_List_10,
	Equipment,
	Equipment_List,
	Equipment_Weapon,
	Equipment_Weapon_List,
	Equipment_Armor,
	Equipment_Armor_List,
	Equipment_Accessory1,
	Equipment_Accessory1_List,
	Equipment_Accessory2,
	Equipment_Accessory2_List,
	Item_ExpPotion,
	Item_Constume,
	Gold,
	Carat,
	Stamina_Arena,
	Stamina_Outpost,
	Stamina_Adventure,
	Stamina_Normal,
	Stamina_NotoriousBoss,
	Mileage,
	PackageBox,
	RandomBox,
	FixedHero,
	Item_CardExpPotion,
	Jewel,
	TimeLeap,
	OfferWall,

	Count,
}

public enum PRESENT_CALL_TYPE
{
	Goods,
	Item,
	Equipment,
	Hero,

	Max,
}

public enum PRESENT_TYPE : byte
{
    Gold = 0,
    Carat,
    Honor,
    Item_Key,
    Hero_Region,
    Hero_Key,
    Hero_All,
    Equipment_Key,
    Equipment_All,
    Equipment_Weapon_All,
    Equipment_Armor_All,
    Equipment_Accessory1_All,
    Equipment_Accessory2_All,
    Player_Point,
    Costume_Key,
    Stamina_Arena,
    Stamina_Outpost,
    Stamina_Adventure,
    Stamina_Normal,
    Stamina_NotoriousBoss,
    PlayerBuff,
    Guild_Point,
    Jewel_key,
    Jewel_All,
    Jewel_Emerald_All,
    Jewel_Topaz_All,
    Jewel_Ruby_All,
    Jewel_Sapphire_All,
    /// <summary>
    /// The explicit 28 equals the implicit value that would follow Jewel_Sapphire_All = 27. A
    /// member added above this line would share a number with Mileage, and Max stays at 30.
    /// </summary>
    Mileage = 28,
    Stamina_WorldBoss = 29,

    Max,
}

public enum REPEATE_BATTLE_TYPE : byte
{
    None = 0,
    Loop,
    RegionPoint,
    CustomCount,
    Count,
}

public enum TRAINING_BOT_GRADE : byte
{
    TBG_B,
    TBG_A,
    TBG_S,
    TBG_SS,
}
/// <summary>
/// The values start at 1, so TBT_60 = 1, TBT_180 = 2 and TBT_300 = 3. A zero-initialized field
/// holds no named member.
/// </summary>
public enum TRAINING_BATTLE_TIMER : byte
{
    TBT_60 = 1,
    TBT_180,
    TBT_300,
}
public enum TRAINING_BATTLE_MODE : byte
{
    TBM_ATTACK,
    TBM_DEFENSE,
}

public enum VISIT_VIEW_TYPE : byte
{
    ALL_Open,
    F_G,
    Only_F,
    Only_G,
    ALL_Close,
    Count,
}

public enum RELAY_PACKET_STATE : byte
{
    RPS_SENDING,
    RPS_START,
    RPS_END,
}

public enum UPPER_ANIMATION
{
    None = 0,
    UpperA,
    UpperB,
    UpperC,
}

/// <summary>
/// Only Default = 0 and Admin = 1 are explicit. The rest count on from there, so Normal_Play = 2,
/// and Max = 79 is one past PET_COMPOSE_DROP.
/// </summary>
public enum REWARD_REASON : int
{
	Default  = 0,
	Admin = 1,
	Normal_Play,
	Normal_GoldenFrog,
	Normal_CardLevelUp,
	Normal_EliteMonster,
	Shop_ConsumeCarat,
	Shop_ConsumeHonor,
	Shop_ConsumeGold,
	Shop_ConsumeMileage,
	Shop_ConsumeCash,
	Shop_UseTicket,
	Shop_Free,
	Shop_FirstBuy,
	Arena_Play,
	Arena_Reward,
	Arena_Point,
	CompanyProduct,
	CompanyProduct_ImmediatelyComplete,
	EquipmentBreak,
	WorldBoss_Play,
	WorldBoss_Reward,
	Quest,
	Outpost_Play,
	HeroBreak,
	RegionReward,
	HeroUpgrade,
	PlayerLevelUp,
	Adventure_Play,
	HeroStory,
	RegionBoss,
	RegionBoss_Finder,
	RegionBoss_Play,
	MinimapEvent,
	MinimapEvent_Ad,
	Jackpot_Hero,
	EquipmentEnhance,
	Tutorial_Play,
	Tutorial_Reward,
	Notorious_Play,
	Notorious_Reward,
	Attend_Reward,
	EventAttend_Reward,
	InGameTimeReward,
	Guild_AttendReward,
	Costume_LevelUp,
	Costume_Unequip,
	OpenRandomBox,
	BuddyPresent,
	OpenPresent,
    Limited_DataType,
    AddReward_CashShopAccountPension,
    AddReward_CashShopAccountGrowth,
    AddReward_CashShopTermPension,
	JewelBreak,
	StarGate,
	ShopJewel_Reset,
	UseJokerCard,
	EventConnectReward,
	WebAdmin,
	EventTermConnectReward,
	UseCoupon,
	UseSyriRoFigure,
	EventContents,
	SpamInvite,
	RecommendActive,
	RecommendReward,
	KakaoInviteEvent_Reward,
	KakaoPreRegistration_Reward,
	KakaoPreRegistration_InviteReward,
	GuildBattle_Match,
	GuildBattle_Season,
	EventDungeon_Play,
	EventDungeon_CostumeShop,
	EventDungeon_PointReward,
	Tapjoy_Reward,
	FORTRESS_RANKING_REWARD,
	MINE_CAMP_RANKING_REWARD,
	PET_COMPOSE_DROP,
	Max,
}
#region MessengerData
public enum ReactionType
{
    None = 0,
    Down = 1,
    Return = 2,
};

/// <summary>
/// Because DONT_REQUIRE_LISTENER is 0, a field of this type that is never assigned holds that mode.
/// </summary>
public enum MessengerMode
{
    /// <summary>
    /// Messenger's default behavior
    /// </summary>
    DONT_REQUIRE_LISTENER,
    /// <summary>
    /// Will log an warning everytime a broadcast function is called and there's no listener
    /// </summary>
    REQUIRE_LISTENER
};
#endregion // MessengerData
