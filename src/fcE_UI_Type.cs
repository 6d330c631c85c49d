/// <summary>
/// Names every UI screen the program can refer to as one enum that runs from None (0) to Count.
/// Each member except None, Top_PlayerInfo and Count carries an fcUIAttrType with three arguments:
/// a string, an fcE_UI_Popup_Type of None or Queue, and another fcE_UI_Type. For the slide members
/// in the Npc, Hero, Mission and Shop groups, that third argument names the panel member of their
/// own group. Panels and popups pass None there, so the attributes form a tree only two levels
/// deep. No member after None has an explicit value, so every number comes from declaration order
/// alone.
/// </summary>
public enum fcE_UI_Type
{
    /// <summary>
    /// Set explicitly to 0, which also makes it the default value of any fcE_UI_Type field. Each
    /// member after it is one more than the one before, and panels and popups reuse None as their
    /// parent in the third attribute argument.
    /// </summary>
    None = 0,

    /// <summary>
    /// Value 1, and the only member between None and Count with no fcUIAttrType, so reading that
    /// attribute from it by reflection finds nothing.
    /// </summary>
    Top_PlayerInfo,

#region Slide
    //--▼▼▼ Npc Slide  ▼▼▼--//
    [fcUIAttrType("UI_Npc_MakingPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Npc_Panel)]
    Slide_Npc_Making,
    /// <summary>
    /// The Npc slides run from Slide_Npc_Making (2) to Slide_Npc_BreakJewel (5), and all of them
    /// name Slide_Npc_Panel as their third argument. That member is declared further down, which C#
    /// allows because attribute arguments only need constant values.
    /// </summary>
    [fcUIAttrType("UI_Npc_BreakHeroPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Npc_Panel)]
    Slide_Npc_BreakHero,
    [fcUIAttrType("UI_Npc_BreakEquipmentPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Npc_Panel)]
    Slide_Npc_BreakEquipment,
    [fcUIAttrType("UI_Npc_BreakJewelPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Npc_Panel)]
    Slide_Npc_BreakJewel,
    //--▲▲▲ Npc Slide  ▲▲▲--//

    //--▼▼▼ Hero Slide  ▼▼▼--//
    [fcUIAttrType("UI_Hero_LobbyPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Hero_Panel)]
    Slide_Hero_Lobby,
    /// <summary>
    /// Hero slides take values 6 to 10 and point at Slide_Hero_Panel. Adding another slide to any
    /// group above the panels pushes every later member up by one, including the four group panels.
    /// </summary>
    [fcUIAttrType("UI_Hero_ListPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Hero_Panel)]
    Slide_Hero_List,
    [fcUIAttrType("UI_Hero_JewelPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Hero_Panel)]
    Slide_Hero_InvenJewel,
    [fcUIAttrType("UI_Hero_EquipmentPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Hero_Panel)]
    Slide_Hero_InvenEquipment,
    [fcUIAttrType("UI_Hero_MaterialPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Hero_Panel)]
    Slide_Hero_InvenMaterial,
    //--▲▲▲ Hero Slide  ▲▲▲--//

    //--▼▼▼ Mission Slide  ▼▼▼--//
    [fcUIAttrType("UI_Mission_MinimapPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Mission_Panel)]
    Slide_Mission_Minimap,
    /// <summary>
    /// Mission slides take values 11 to 15 and point at Slide_Mission_Panel, whose own string is
    /// UX_Battle. When tracing this group, follow the third argument rather than matching strings.
    /// </summary>
    [fcUIAttrType("UI_Mission_AdventurePanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Mission_Panel)]
    Slide_Mission_Adventure,
    [fcUIAttrType("UI_Mission_OutpostPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Mission_Panel)]
    Slide_Mission_Outpost,
    [fcUIAttrType("UI_Mission_ArenaPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Mission_Panel)]
    Slide_Mission_Arena,
    [fcUIAttrType("UI_Mission_WorldBossPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Mission_Panel)]
    Slide_Mission_WorldBoss,

    //--▲▲▲ Missio Slide  ▲▲▲--//

    //--▼▼▼ Shop Slide  ▼▼▼--//
    [fcUIAttrType("UI_Shop_ListPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Shop_Panel)]
    Slide_Shop_List,
    /// <summary>
    /// Slide_Shop_List and Slide_Shop_List1 to Slide_Shop_List5 (values 16 to 21) carry exactly the
    /// same three attribute arguments. The attribute alone cannot tell these six apart; only the
    /// enum value can.
    /// </summary>
    [fcUIAttrType("UI_Shop_ListPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Shop_Panel)]
    Slide_Shop_List1,
    [fcUIAttrType("UI_Shop_ListPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Shop_Panel)]
    Slide_Shop_List2,
    [fcUIAttrType("UI_Shop_ListPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Shop_Panel)]
    Slide_Shop_List3,
    [fcUIAttrType("UI_Shop_ListPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Shop_Panel)]
    Slide_Shop_List4,
    [fcUIAttrType("UI_Shop_ListPanel", fcE_UI_Popup_Type.None, fcE_UI_Type.Slide_Shop_Panel)]
    Slide_Shop_List5,
    //--▲▲▲ Shop Slide  ▲▲▲--//

    //--Panel Slide--//
    [fcUIAttrType("UX_Npc", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Slide_Npc_Panel,
    /// <summary>
    /// The four group panels take values 22 to 25, in the same Npc, Hero, Mission, Shop order as
    /// the slide groups above. Each passes None as its own parent, which ends the chain after one
    /// step: Slide_Hero_List (7) names Slide_Hero_Panel (23), whose third argument is None (0).
    /// </summary>
    [fcUIAttrType("UX_Hero", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Slide_Hero_Panel,
    [fcUIAttrType("UX_Battle", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Slide_Mission_Panel,
    [fcUIAttrType("UX_Shop", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Slide_Shop_Panel,

    /// <summary>
    /// Slide_Main_Panel (26) closes the slide region. No slide member names it as a parent, so it
    /// stands apart from the four group panels.
    /// </summary>
    [fcUIAttrType("UX_MainSlidePanel", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Slide_Main_Panel,
    #endregion Slide

    #region Popup
    /// <summary>
    /// From here to Count, every member passes None as its third argument, so none of them has a
    /// parent in the attribute. The second argument is also None, except on the members marked
    /// Queue.
    /// </summary>
    [fcUIAttrType("UIN_ResultItemInfoPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Npc_Making_Result,

    //--▼▼▼ Lobby Popup  ▼▼▼--//
    [fcUIAttrType("UI_MainQuestPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_MainQuest,
    [fcUIAttrType("UI_QuestPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Quest,
    [fcUIAttrType("UI_MainStoryPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_MainStory,
    [fcUIAttrType("UI_StageBossLobbyPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_StageBoss,

    [fcUIAttrType("UI_FriendPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Friend,
    [fcUIAttrType("UI_FriendVisitPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Friend_Visit,
    [fcUIAttrType("UI_PresentPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Present,

    [fcUIAttrType("UI_HeroStoryPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_StoryBook_Mission,
    /// <summary>
    /// The story book notice is the first Queue member. The others are
    /// Popup_Hero_List_Preview_Advancement, Popup_Battle_StageBoss, Popup_Common_RewardList,
    /// Popup_Common_PlayerLevelUp, Popup_Common_ActiveComplete, Popup_Common_OpenContents,
    /// Popup_Common_MessageBox_Queue and Popup_JewelDrawingPopup, nine in all.
    /// </summary>
    [fcUIAttrType("UI_HeroStoryNoticePopup", fcE_UI_Popup_Type.Queue, fcE_UI_Type.None)]
    Popup_Hero_Lobby_StoryBook_Notice,

    [fcUIAttrType("UI_GuildMainPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Guild_Main,
    [fcUIAttrType("UI_GuildListPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Guild_List,
    [fcUIAttrType("UI_GuildMakePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Guild_Make,
    [fcUIAttrType("UI_GuildMemberListPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Guild_Memeber,
    [fcUIAttrType("UI_GuildOptionPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Guild_Option,
    [fcUIAttrType("UI_GuildStartPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Guild_Start,
    [fcUIAttrType("UI_GuildRegionBossPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Guild_RegionBoss,
    [fcUIAttrType("UI_GuildRegionBossRewardPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Guild_RegionBossReward,
    [fcUIAttrType("UI_GuildRewardListPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Guild_RewardList,

    [fcUIAttrType("UIG_GameOptionDebug", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Option,
    [fcUIAttrType("UIG_GameOptionLanguagePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Option_Language,
    [fcUIAttrType("UIG_GameOptionVoicePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Option_Voice,
  
    [fcUIAttrType("UI_TalentPointPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_Talent,
    
    /// <summary>
    /// The package and first-payment popups belong to the lobby only by their member names. Their
    /// attributes pass None as the parent, like every other popup, so nothing in the attribute ties
    /// them to the lobby.
    /// </summary>
    [fcUIAttrType("UIH_Popup_KRWPackage", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_SpecialPackage,
    [fcUIAttrType("UIH_Popup_FirstPayment", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_FirstPayment,

    [fcUIAttrType("UI_HotTimeDungeonPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_HotTimeDungeonPopup,
    [fcUIAttrType("UI_HotTimeDungeonDeckSettingPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_HotTime_SelectHeroPopup,
    [fcUIAttrType("UI_HotTimeDungeonResultPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_HotTime_ResultPopup,
    
    [fcUIAttrType("UI_MyPackageListPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_MyPackageListPopup,
    [fcUIAttrType("UI_MyPackageDetailInfoPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_MyPackageDetailPopup,

    //--▲▲▲ Lobby Popup  ▲▲▲--//
    
    //--▼▼▼ Hero Popup  ▼▼▼--//
    [fcUIAttrType("UIH_HeroPreview", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_List_Preview,
    [fcUIAttrType("UIH_SkillPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_List_Preview_Skill,
    [fcUIAttrType("UIA_Advancement", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_List_Preview_Advancement_Animation,
    /// <summary>
    /// The advancement animation above passes None, while this advancement popup passes Queue, so
    /// the two are told apart by popup type as well as by string.
    /// </summary>
    [fcUIAttrType("UIH_AdvancementPopup", fcE_UI_Popup_Type.Queue, fcE_UI_Type.None)]
    Popup_Hero_List_Preview_Advancement,
    [fcUIAttrType("UIH_CostumePreview", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_List_Preview_Costume,
    //--▲▲▲ Hero Popup  ▲▲▲--//

    //--▼▼▼ Inventory Popup  ▼▼▼--//
    [fcUIAttrType("UX_ItemUpgradePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_InvenEquipment_Upgrade,
    [fcUIAttrType("UX_ItemOptionChangePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_InvenEquipment_OptionChange,

    //--▲▲▲ Inventory Popup  ▲▲▲--//

    //--▼▼▼ Mission Popup  ▼▼▼--//
    [fcUIAttrType("UI_MissionRewardInfoPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Mission_Minimap_RegionRewardInfo,
    [fcUIAttrType("UI_AdventureRewardInfoPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Adventure_RegionRewardInfo,
    [fcUIAttrType("UI_AdvertisementPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Mission_Minimap_Advertisement,

    [fcUIAttrType("UX_ArenaBattlePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Mission_Arena_List,

    //--▼▼▼ Outpost Popup  ▼▼▼--//
    [fcUIAttrType("UIB_WorldbossPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Mission_WorldBoss_Info,
    [fcUIAttrType("UI_MissionRewardPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Mission_RewardList,
    [fcUIAttrType("UI_OutpostRewardPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Mission_Outpost_RewardPopup,

    //--▲▲▲ Mission Popup  ▲▲▲--//

    //--▼▼▼ Figure Popup  ▼▼▼--//
    [fcUIAttrType("UI_FigurePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_FigurePopup,
    [fcUIAttrType("UIA_FigureConnectPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Hero_Lobby_FigureConnectPopup,
    //--▲▲▲ Figure Popup  ▲▲▲--//

    //--▼▼▼ Shop Popup  ▼▼▼--//
    [fcUIAttrType("UIS_Popup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Shop_List_BuyOne,
    /// <summary>
    /// Each shop purchase popup has its own string, unlike the six shop slides, so here the string
    /// alone is enough to identify the member.
    /// </summary>
    [fcUIAttrType("UIS_Popup_Amount", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Shop_List_BuyAmount,
    [fcUIAttrType("UIS_Popup_Package", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Shop_List_BuyPackage,
    [fcUIAttrType("UIS_Popup_GrowthPackage", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Shop_List_BuyGrowthPackage,
    [fcUIAttrType("UIS_Popup_FixedHero", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Shop_List_BuyFixedHero,
    [fcUIAttrType("UIS_Popup_CostumeShop", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Shop_List_Costume,

    [fcUIAttrType("UX_CardPluck", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Shop_List_CardPluck,

    [fcUIAttrType("UI_GrowthPackageRewardPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Shop_GrowthPackagePopup,
    [fcUIAttrType("UIS_Popup_DailyPackage", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Shop_DailyPackagePopup,
    //--▲▲▲ Shop Popup  ▲▲▲--//

    [fcUIAttrType("UI_StageBossRequestPopup", fcE_UI_Popup_Type.Queue, fcE_UI_Type.None)]
    Popup_Battle_StageBoss,
    /// <summary>
    /// Popup_Battle_StageBoss just above passes Queue, while the repeat notice and the growth guide
    /// pass None.
    /// </summary>
    [fcUIAttrType("UIB_AutoReplayNotice", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Battle_Repeat,
    [fcUIAttrType("UIB_GrowthGuide", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Battle_GrowthGuide,

    //--▼▼▼ Common Popup  ▼▼▼--//
    [fcUIAttrType("UIH_CostumeReinforcePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_CostumeReinforcePopup,
    [fcUIAttrType("UX_JewelryUpgradePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_JewelryUpgradePopup,

    /// <summary>
    /// The reward list is queued, while the reward place and stage info popups that follow it pass
    /// None.
    /// </summary>
    [fcUIAttrType("UIG_RewardListPopup", fcE_UI_Popup_Type.Queue, fcE_UI_Type.None)]
    Popup_Common_RewardList,
    [fcUIAttrType("UI_RewardPlacePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_RewardPlace,
    [fcUIAttrType("UI_StageInfoPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_StageInfo,
    [fcUIAttrType("UI_StageInfoPopup2", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_StageInfoNoneEnemy,
    [fcUIAttrType("UI_AdventureStageInfoPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_AdventureStageInfo,
    [fcUIAttrType("UI_RewardInfoPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_StageInfo_Reward,

    [fcUIAttrType("UI_StageBossStartPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_StageBossStart,

    [fcUIAttrType("UI_WorldBossStageInfoPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_WorldBossStageInfoStart,

    [fcUIAttrType("UI_GuildBattleStageInfoPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_GuildBattleStageInfoStart,

    [fcUIAttrType("UIG_Chatting", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_Chatting,
    [fcUIAttrType("UIG_ChattingUserQuickSlot", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_ChatItemMenu,
    [fcUIAttrType("UIG_ChattingBlockTimeSettingMessagebox", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_ChatItemMenu_ContactBanUser,
    [fcUIAttrType("UIG_ChattingUserRankInfo", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_ChatItemMenu_UserRank,

    /// <summary>
    /// The level-up and activity-complete popups are consecutive Queue members. The attendance
    /// popup after them is not queued.
    /// </summary>
    [fcUIAttrType("UI_PlayerLevelUp", fcE_UI_Popup_Type.Queue, fcE_UI_Type.None)]
    Popup_Common_PlayerLevelUp,
    [fcUIAttrType("UIA_ActivityComplete", fcE_UI_Popup_Type.Queue, fcE_UI_Type.None)]
    Popup_Common_ActiveComplete,
    [fcUIAttrType("UI_HeroAttendancePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Lobby_Attendance,
    [fcUIAttrType("UX_HeroPreferencePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_HeroPrefrence,
    [fcUIAttrType("UI_OpenContentsPopup", fcE_UI_Popup_Type.Queue, fcE_UI_Type.None)]
    Popup_Common_OpenContents,
    [fcUIAttrType("UI_HeroRankingPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_HeroRanking,

    //--▼▼▼ ArenaPopup  ▼▼▼--//
    [fcUIAttrType("UI_ArenaRankingDownPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Arena_RankingDown,

    [fcUIAttrType("UIA_ArenaLeagueAdvancementPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Arena_LeagueAdvancement,
    [fcUIAttrType("UI_ArenaLeagueRankInfoPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_ArenaLeagueRankInfo,
    //--▲▲▲ ArenaPopup  ▲▲▲--//
    //--▼▼▼ MessageBox Popup  ▼▼▼--//
    [fcUIAttrType("UI_Messagebox", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_MessageBox,
    /// <summary>
    /// Popup_Common_MessageBox, Popup_Common_MessageBox_Queue and Popup_Common_MessageBox_System
    /// share the string UI_Messagebox. The Queue member differs only in its popup type. The System
    /// member has the same three arguments as the plain one, so only the enum value separates those
    /// two.
    /// </summary>
    [fcUIAttrType("UI_Messagebox", fcE_UI_Popup_Type.Queue, fcE_UI_Type.None)]
    Popup_Common_MessageBox_Queue,
    [fcUIAttrType("UI_Messagebox", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_MessageBox_System,
    [fcUIAttrType("UIG_Messagebox2", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_MessageBoxScroll,
    [fcUIAttrType("UI_Messagebox_Toast", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_MessageBox_Toast,
    [fcUIAttrType("UI_Messagebox_Confirm", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_MessageBoxConfirm,

    [fcUIAttrType("UII_ChannelInputWindow", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_Channel_Input,

    [fcUIAttrType("UII_ChannelTypePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_Channel_Type,
    [fcUIAttrType("UIG_CouponWindow", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_CouponWindow_Type,
    [fcUIAttrType("UI_AutoReplaySettingPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Common_AutoReplaySetting,
    //--▲▲▲ MessageBox Popup  ▲▲▲--//
  
    //--▼▼▼ Battle Panel ▼▼▼--//
    //--▼▼▼ login Panel ▼▼▼--//
    [fcUIAttrType("UIL_Login_Platform", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Login_UI,
    /// <summary>
    /// Panel_ and Popup_ members are mixed in this part of the list. The name prefix is not
    /// reflected in the attribute, which passes None and None for both kinds, so only the string
    /// and the enum value differ.
    /// </summary>
    [fcUIAttrType("UI_Server", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Login_Server,
    [fcUIAttrType("UI_ServerSelect", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Login_ServerList,
    //--▲▲▲ login Panel ▲▲▲--//
    [fcUIAttrType("UX_Global_Bottom", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Main_Bottom,
    [fcUIAttrType("UIB_Battle2", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Battle_UI,

    /// <summary>
    /// The eleven Panel_Battle_Result members each have a distinct string and pass None for both
    /// popup type and parent.
    /// </summary>
    [fcUIAttrType("UIB_BattleResult", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Battle_Result,
    [fcUIAttrType("UIB_BattleResult_Mission", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Battle_Result_Mission,
    [fcUIAttrType("UIB_BattleResult_Arena", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Battle_Result_Arena,
    [fcUIAttrType("UIB_BattleResult_GuildBattle", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Battle_Result_GuildBattle,
    [fcUIAttrType("UIB_BattleResult_Outpost", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Battle_Result_Outpost,
    [fcUIAttrType("UIB_BattleResult_RegionBoss", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Battle_Result_NotoriousBoss,
    [fcUIAttrType("UIB_BattleResult_StageBoss", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Battle_Result_RegionBoss,
    [fcUIAttrType("UIB_BattleResult_WorldBoss", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Battle_Result_WorldBoss,
    [fcUIAttrType("UIB_BattleResult_HeroStory", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Battle_Result_HeroStory,
    [fcUIAttrType("UIB_BattleResult_Training", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Battle_Result_Training,
    [fcUIAttrType("UIB_BattleResult_EventDungeon", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_Battle_Result_EventDungeon,

    [fcUIAttrType("UI_TestMissionPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Mission_Test,
    [fcUIAttrType("UIG_ChattingNotice", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Panel_ChatNotice,
    
    [fcUIAttrType("UII_InputWindow", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_CreateNickName,
    [fcUIAttrType("UII_ChangeNameWindow", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_ChangeNickName,
    
    [fcUIAttrType("UI_NicknameSelect", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Player_Login_Select,

    [fcUIAttrType("UI_NextRewardPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_MainQuest_RewardNotice,

    [fcUIAttrType("UI_ContentsEventListPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_ContentsEventList,

    [fcUIAttrType("UI_EventDungeonStagePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_EventDungeonList,
    /// <summary>
    /// Popup_EventDungeonList and Popup_EventDungeonStagePopup share the string
    /// UI_EventDungeonStagePopup and the same popup type. As with the shop slides, only the enum
    /// value tells them apart.
    /// </summary>
    [fcUIAttrType("UI_EventDungeonStagePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_EventDungeonStagePopup,
    [fcUIAttrType("UI_EventDungeonDeckSettingPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_EventDungeonDeckSettingPopup,

    [fcUIAttrType("UI_RecommendFriendInputPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_RecommendPlayer,
    
    [fcUIAttrType("UI_TimeLeapPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_TimeLeap,

    [fcUIAttrType("UI_TimeLeapResultPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_TimeLeapResult,

    [fcUIAttrType("UI_AskContinueOutpostPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_AskContinueOutpost,

    [fcUIAttrType("UI_TrainningStageOptionPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_TrainningStageOptionPopup,

    [fcUIAttrType("UI_GuildSquadWarPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_GuildBattle_BattleUserPopup,
    [fcUIAttrType("UI_GuildSquadWarRankPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_GuildBattle_ResultGuildPopup,
    [fcUIAttrType("UI_GuildSquadWarApplyPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_GuildBattle_GuildSquadWarApplyPopup,

    /// <summary>
    /// The last Queue member in the enum; every popup after it passes None.
    /// </summary>
    [fcUIAttrType("UIS_Popup_JewelryDrawing", fcE_UI_Popup_Type.Queue, fcE_UI_Type.None)]
    Popup_JewelDrawingPopup,

    [fcUIAttrType("UI_PlanetSelectPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Planet_Select,
    [fcUIAttrType("UI_PlanetEnterPopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_Planet_Enter,

    /// <summary>
    /// New members belong after this last popup and before Count, which keeps every existing value.
    /// Inserting a member higher up renumbers everything below it, including Count.
    /// </summary>
    [fcUIAttrType("UI_EventCostumePurchasePopup", fcE_UI_Popup_Type.None, fcE_UI_Type.None)]
    Popup_EventCostumePurchasePopup,

    #endregion Popup

    /// <summary>
    /// With None at 0 and no other explicit values, Count equals the number of members declared
    /// before it. A loop from 0 to Count - 1 therefore visits each member once; giving any member
    /// an explicit value would break that.
    /// </summary>
    Count
} // enum fcE_UI_Type
