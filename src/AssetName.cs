/*
 * Holds the fixed names the game uses to find its assets: accepted file extensions, data file
 * names, UI sprite names, battle textures, sounds, effects and prefabs, grouped into nested
 * abstract classes that serve only as static containers. Every value is a static readonly string
 * or string array, set once when its class is first initialized and then read through the type
 * name. CheckExtension is the only method; it tests one extension against EXTENSIONS by exact
 * match. COMPRESS_EXT is also read by fcDownInfo, which uses it to flag compressed downloads from
 * the file name alone.
 */
using UnityEngine;
/// <summary>
/// Abstract with a protected constructor, so it cannot be created with new; members are reached
/// through the type name, for example AssetName.GameData.GAME_DATA. Each nested class below repeats
/// this pattern.
/// </summary>
public abstract class AssetName 
{
    protected AssetName()
    {
    }

    // 확장자 체크하기
    public static bool CheckExtension(string fileExtension)
    {
        // Linear scan using C# string equality, which is ordinal and case-sensitive. The first
        // match returns true, so duplicate entries do no harm and the order of the array never
        // changes the result.
        for (int idx = 0; idx < EXTENSIONS.Length; idx++)
        {
            // The argument must be uppercase and include the dot: ".PNG" matches, while ".png" and
            // "PNG" do not. A null or empty argument equals no entry, so the loop ends and the
            // method returns false.
            if (EXTENSIONS[idx] == fileExtension)
                return true;
        }
        return false;
    }

    // 추가해야할 것이 있으면 추가하기
    public static readonly string[] EXTENSIONS = new string[] { ".PREFAB", ".MAT", ".PNG", ".PSD", ".EXR", ".SHADER", ".TXT", ".BYTES", ".XML", ".ASSET", 
        ".MP3", ".OGG", ".JSON" };
    /// <summary>
    /// Lowercase, unlike EXTENSIONS. fcDownInfo searches for it anywhere in a file name with a
    /// case-sensitive Contains, so "ui.bytes.compress" counts as compressed but "ui.COMPRESS" does
    /// not.
    /// </summary>
    public static readonly string COMPRESS_EXT = ".compress";


    // Plist 파일스
    public abstract class GameText
    {
        /// <summary>
        /// Only subclasses can call this constructor; the class itself only groups the text file
        /// names.
        /// </summary>
        protected GameText()
        {
        }

        // 게임문장
        public static readonly string GAME_TEXT_NAME = "GameText";
        /// <summary>
        /// Static fields are initialized in textual order, so GAME_TEXT_NAME is already set here
        /// and the result is "GameText.bytes". If this line were moved above GAME_TEXT_NAME, it
        /// would read null and become just ".bytes".
        /// </summary>
        public static readonly string GAME_TEXT = GAME_TEXT_NAME + ".bytes";
        
        // 게임시작문장
        public static readonly string GAME_START_TEXT_NAME = "GameStartText";
    }

    /// <summary>
    /// The data file name is built from its base name, while each list file carries its extension
    /// inside the literal.
    /// </summary>
    public abstract class GameData
    {
        protected GameData()
        {
        }

        // 게임 데이타
        public static readonly string GAME_DATA_NAME = "GameData_Client";
        /// <summary>
        /// Yields "GameData_Client.bytes" by the same ordering rule as GAME_TEXT, so GAME_DATA_NAME
        /// must stay declared first.
        /// </summary>
        public static readonly string GAME_DATA = GAME_DATA_NAME + ".bytes";
	
        // 리스트
        public static readonly string EFFECT_LIST = "EffectList.txt";
        public static readonly string ABNORMAL_EFFECT_LIST = "AbnormalEffectList.txt";
        public static readonly string HEROCARD_EFFECT_LIST = "HeroCardEffectList.txt";
        /// <summary>
        /// The JSON names end in lowercase ".json", and EXTENSIONS holds ".JSON", so their
        /// extension matches in CheckExtension only after it has been uppercased.
        /// </summary>
        public static readonly string CAMERA_VALUES = "CameraValues.json";
        public static readonly string LOBBY_SETTING_VALUES = "LobbySettings.json";
        public static readonly string SOUND_LIST = "SoundList.txt";
    }

    // UI 공용 문자열
    public abstract class Ui_Global
    {
        protected Ui_Global()
        {
        }

        // 재화 일러스트 이미지 명
        public static readonly string SPRITE_COST_TYPE_CARAT = "UIC_CaratIcon";
        public static readonly string SPRITE_COST_TYPE_HONOR = "UIC_HonorIcon";
        /// <summary>
        /// The gold and cash cost sprites drop the "Icon" suffix that the carat, honor and mileage
        /// ones carry, so copy each value exactly rather than build it from a pattern.
        /// </summary>
        public static readonly string SPRITE_COST_TYPE_GOLD = "UIC_Gold";
        public static readonly string SPRITE_COST_TYPE_MILEAGE = "UIC_MileageIcon";
        public static readonly string SPRITE_COST_TYPE_CASH = "UIC_Cash";	

        // 아이템 종류 이미지
        public static readonly string SPRITE_ITEM_GOLD = "UI_Item_Gold";
        public static readonly string SPRITE_ITEM_HEROEXP = "UIC_EXP";
        public static readonly string SPRITE_ITEM_PLAYEREXP = "UI_Item_Exp";
        public static readonly string SPRITE_ITEM_CARAT = "UI_Item_Carat";
        public static readonly string SPRITE_ITEM_TALENTPOINT = "UI_Item_PlayerPoint";	
        public static readonly string SPRITE_ITEM_CARDEXP = "UI_Item_CardEXP";
        public static readonly string SPRITE_ITEM_STAMINA = "UI_Item_Stamina";	
        public static readonly string SPRITE_ITEM_STAMINA_ARENA = "UI_Item_StaminaArena";	
        public static readonly string SPRITE_ITEM_STAMINA_OUTPOST = "UI_Item_StaminaOutpost";
		public static readonly string SPRITE_ITEM_STAMINA_ADVENTURE = "UI_Item_StaminaAdventure";
		/// <summary>
		/// The world boss and guild boss stamina sprites, and the guild point sprite, break the
		/// "UI_Item_" naming used by the rest of this group and point at other UI icons.
		/// </summary>
		public static readonly string SPRITE_ITEM_STAMINA_WORLDBOSS = "UI_RegionTicket";
        public static readonly string SPRITE_ITEM_STAMINA_GUILDBOSS = "UI_Activity_GuildIcon";
		public static readonly string SPRITE_ITEM_GUILD_POINT = "UI_GuildCoin";
		public static readonly string SPRITE_ITEM_MILEAGE = "UI_Item_Mileage";
		
        // 보상 종류 이미지
        public static readonly string SPRITE_REWARD_TYPE_HEROALL_COMMON = "UI_Item_037";
        /// <summary>
        /// Reward sprite numbers come in blocks of four, one per grade in the order COMMON, MAGIC,
        /// RARE, UNIQUE: hero 037–040, weapon 041–044, armor 045–048, accessory 049–052 and all
        /// equipment 057–060.
        /// </summary>
        public static readonly string SPRITE_REWARD_TYPE_HEROALL_MAGIC = "UI_Item_038";
        public static readonly string SPRITE_REWARD_TYPE_HEROALL_RARE = "UI_Item_039";
        public static readonly string SPRITE_REWARD_TYPE_HEROALL_UNIQUE = "UI_Item_040";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_ALL_COMMON  = "UI_Item_057";
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_ALL_MAGIC = "UI_Item_058";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_ALL_RARE = "UI_Item_059";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_ALL_UNIQUE = "UI_Item_060";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_WEAPONALL_COMMON = "UI_Item_041";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_WEAPONALL_MAGIC = "UI_Item_042";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_WEAPONALL_RARE = "UI_Item_043";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_WEAPONALL_UNIQUE = "UI_Item_044";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_ARMORALL_COMMON = "UI_Item_045";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_ARMORALL_MAGIC = "UI_Item_046";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_ARMORALL_RARE = "UI_Item_047";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_ARMORALL_UNIQUE = "UI_Item_048";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_ACCESSORYALL_COMMON = "UI_Item_049";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_ACCESSORYALL_MAGIC = "UI_Item_050";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_ACCESSORYALL_RARE = "UI_Item_051";	
        public static readonly string SPRITE_REWARD_TYPE_EQUIPMENT_ACCESSORYALL_UNIQUE = "UI_Item_052";

		// 도전과제 분류 이미지
        public static readonly string SPRITE_QUEST_CONDITION_ARENA = "UI_Achievement_Arena";
        /// <summary>
        /// One sprite per quest condition. The value does not always follow the field name, for
        /// example MISSIONCLEAR maps to "UI_Achievement_StagePlay", so look an entry up by its
        /// field and not by an assumed asset name.
        /// </summary>
        public static readonly string SPRITE_QUEST_CONDITION_OUTPOST = "UI_Achievement_Outpost";
        public static readonly string SPRITE_QUEST_CONDITION_WORLDBOSS = "UI_Achievement_Worldboss";
        public static readonly string SPRITE_QUEST_CONDITION_MISSIONCLEAR = "UI_Achievement_StagePlay";
		public static readonly string SPRITE_QUEST_CONDITION_MISSIONPLAY = "UI_Achievement_MissionPlay";
        public static readonly string SPRITE_QUEST_CONDITION_KILLMONSTER = "UI_Achievement_MonsterDeath";
        public static readonly string SPRITE_QUEST_CONDITION_HEROGRADEUP = "UI_Achievement_Grade";
        public static readonly string SPRITE_QUEST_CONDITION_HEROLEVELUP = "UI_Achievement_Level";
        public static readonly string SPRITE_QUEST_CONDITION_HERO = "UI_Achievement_Hero";
        public static readonly string SPRITE_QUEST_CONDITION_EQUIPMENT = "UI_Achievement_Equipment";
		public static readonly string SPRITE_QUEST_CONDITION_EQUIPMENT_UPGRADE = "UI_Achievement_WeaponUpgrade";
        public static readonly string SPRITE_QUEST_CONDITION_MAKING = "UI_Achievement_Making";
        public static readonly string SPRITE_QUEST_CONDITION_DISCOMPOSITION = "UI_Achievement_Discomposition";
        public static readonly string SPRITE_QUEST_CONDITION_FRIEND = "UI_Achievement_Friend";
        public static readonly string SPRITE_QUEST_CONDITION_GUILD = "UI_Achievement_Guild";
        public static readonly string SPRITE_QUEST_CONDITION_QUEST = "UI_Achievement_Quest";
        public static readonly string SPRITE_QUEST_CONDITION_HEROSTORY = "UI_Achievement_HeroStory";
        public static readonly string SPRITE_QUEST_CONDITION_ACHIEVEMENT = "UI_Achievement_Achievement";
        public static readonly string SPRITE_QUEST_CONDITION_ADVERTISEMENT = "UI_Achievement_Advertisement";
		public static readonly string SPRITE_QUEST_CONDITION_SHOP = "UI_Achievement_Shop";
		public static readonly string SPRITE_QUEST_CONDITION_TALENTPOINT = "UI_Achievement_TalentPoint";
		public static readonly string SPRITE_QUEST_CONDITION_USEITEM = "UI_Achievement_UseItem";
		public static readonly string SPRITE_QUEST_CONDITION_PRESENT = "UI_Achievement_Present";
		public static readonly string SPRITE_QUEST_CONDITION_COSTUME = "UI_Achievement_Costume";
		public static readonly string SPRITE_QUEST_CONDITION_MISSION_REWARD = "UI_Achievement_MissionReward";
		public static readonly string SPRITE_QUEST_CONDITION_FAIL = "UI_Achievement_Fail";
		public static readonly string SPRITE_QUEST_CONDITION_REGION_BOSS = "UI_Achievement_RegionBoss";
        public static readonly string SPRITE_QUEST_CONDITION_GOLD = "UI_Achievement_Gold";
		public static readonly string SPRITE_QUEST_CONDITION_MILEAGE = "UI_Achievement_Mileage";

        // 보상만드는 장소 이미지
        public static readonly string SPRITE_REWARD_PLACE_ARENA = "UI_RewardPlaceIcon_Arena";
        public static readonly string SPRITE_REWARD_PLACE_OUTPOST = "UI_RewardPlaceIcon_Outpost";
        public static readonly string SPRITE_REWARD_PLACE_WORLDBOSS = "UI_RewardPlaceIcon_WorldBoss";
        public static readonly string SPRITE_REWARD_PLACE_EQUIPMENTBREAK = "UI_RewardPlaceIcon_Discomposition";
        public static readonly string SPRITE_REWARD_PLACE_HEROBREAK = "UI_RewardPlaceIcon_HeroDiscomposition";
        public static readonly string SPRITE_REWARD_PLACE_MAKING = "UI_RewardPlaceIcon_Making";
        /// <summary>
        /// From SHOP onward, the place sprites no longer use the "UI_RewardPlaceIcon_" prefix and
        /// instead reuse sprites from other screens.
        /// </summary>
        public static readonly string SPRITE_REWARD_PLACE_SHOP = "UI_ShopIcon";
		public static readonly string SPRITE_REWARD_PLACE_STARGATE = "UI_HotTimeDungeon";
		public static readonly string SPRITE_REWARD_PLACE_REGIONBOSS = "UI_StageBoss";
		/// <summary>
		/// This value is identical to SPRITE_ITEM_SUB_TYPE_OPENBOX below, so code comparing by
		/// value cannot tell the two apart.
		/// </summary>
		public static readonly string SPRITE_REWARD_PLACE_MINIMAP = "UIH_Type_OpenBox";
		
	    // 선물 이미징 목록
        public static readonly string SPRITE_PRESENT_TYPE_GOLD = "UIC_Gold";	
        /// <summary>
        /// The four currency present sprites reuse the cost sprite names above, such as "UIC_Gold"
        /// and "UIC_CaratIcon", so a present and a cost of the same currency resolve to the same
        /// sprite name.
        /// </summary>
        public static readonly string SPRITE_PRESENT_TYPE_CARAT = "UIC_CaratIcon";	
        public static readonly string SPRITE_PRESENT_TYPE_HONOR = "UIC_HonorIcon";	
		public static readonly string SPRITE_PRESENT_TYPE_MILEAGE = "UIC_MileageIcon";
        public static readonly string SPRITE_PRESENT_TYPE_HERO_REGION = "UI_Mail_HeroRegion";
        public static readonly string SPRITE_PRESENT_TYPE_HERO_ALL = "UI_Mail_HeroAll";
        public static readonly string SPRITE_PRESENT_TYPE_EQUIPMENT_ALL = "UI_Mail_EquipmentAll";	
        public static readonly string SPRITE_PRESENT_TYPE_WEAPON_ALL = "UI_Mail_EquipmentWeaponAll";
        public static readonly string SPRITE_PRESENT_TYPE_ARMOR_ALL = "UI_Mail_EquipmentArmorAll";
        public static readonly string SPRITE_PRESENT_TYPE_ACCESSORY1_ALL = "UI_Mail_EquipmentAccessoryAll";
        /// <summary>
        /// Has the same value as ACCESSORY1_ALL, so both accessory kinds resolve to one sprite, and
        /// a reverse lookup by value cannot tell which field was meant.
        /// </summary>
        public static readonly string SPRITE_PRESENT_TYPE_ACCESSORY2_ALL = "UI_Mail_EquipmentAccessoryAll";
        
		// 미션 퀘스트에서 쓰이는 이미지 
        public static readonly string SPRITE_REWARD_PLACE_CATEGORY_SPECIAL = "UI_Icon_Star";
	
        // 회사
        public static readonly string SPRITE_COMPANY_MAKE_COMPLETED = "UI_NewIcon";	
        /// <summary>
        /// Differs from COMPLETED only by the trailing "2" in the sprite name.
        /// </summary>
        public static readonly string SPRITE_COMPANY_MAKE_PREPARED = "UI_NewIcon2";	

        // 실제로 존재하는 Icon이 아니지만 Item타입에 따른 아이콘을 얻기 위한 정보로 덧붙임
        public static readonly string SPRITE_ITEM_SUB_TYPE_MATERIAL = "UIH_Type_Material";	
        public static readonly string SPRITE_ITEM_SUB_TYPE_OPENBOX = "UIH_Type_OpenBox";
    }

	// UI Main 공용 문자열
    public abstract class Ui_Main
    {
        protected Ui_Main()
        {
        }

        // 착수장
        public static readonly string COMPANY_SLOT_BG = "UI_NPCslot_Normal";	
        public static readonly string COMPANY_SLOT_FINISH = "UI_NPCslot_finish";	

        // 영웅카드레어티조각 Image : 디폴트도 따로 두기
        public static readonly string SPRITE_RARITY_NONE = "UI_HeroIconBG_Common";	
        public static readonly string REGION_REWARD_ICON = "UI_MissionRewardIcon"; 
		public static readonly string GUILD_BOSS_CLOSED = "UI_GuildBoss_Closed"; 
    }

	
	// UI 전투 공용 문자열
    public abstract class Ui_Battle
    {
        protected Ui_Battle()
        {
        }

        public static readonly string UI_NAME_DAMAGE_TYPE_TEXT = "UIB_DamageTypeText"; // 0517 실드 처리 데미지 타입
        public static readonly string UI_NAME_LEVEL_UP_BAT = "UIB_LevelUpBar"; // 0517 경험치 획득 시 카드 효과처럼 레벨 바 떠서 박살나는 연출
        public static readonly string UI_SKILL_SPEECHBOX = "UIB_SkillSpeechBox"; // 0517 스킬 Pair
        public static readonly string UI_EMOTICON = "UIB_Emoticon"; // 0517 이모티콘

        // Battle Texture
        public static readonly string TEXTURE_NAME_BLOCK = "Block";
        /// <summary>
        /// Block and Dodge are bare names without the "UIB_" prefix that the bar textures below
        /// use.
        /// </summary>
        public static readonly string TEXTURE_NAME_DODGE = "Dodge";
        public static readonly string TEXTURE_NAME_EXP_BAR = "UIB_ExpBar";
		public static readonly string TEXTURE_NAME_EXP_BAR_MAX = "UIB_ExpBarMax";
		public static readonly string TEXTURE_NAME_SKILL_BREAK = "SkillBreak"; // 0517 스킬 파괴 시 폭죽 터짐 이미지 스프라이트
        /// <summary>
        /// Apart from the base "Resistance", each name follows "Res" + kind + "Rate", as in
        /// "ResFireRate". The DEBUFF value keeps its mixed case, "ResDEBuffRate", and ordinal
        /// comparisons depend on that exact spelling.
        /// </summary>
        public static readonly string TEXTURE_NAME_RES = "Resistance"; // 0517 상태이상 저항력 ***
        public static readonly string TEXTURE_NAME_RES_CC = "ResCCRate"; // 0517 상태이상 저항력 ***
        public static readonly string TEXTURE_NAME_RES_DEBUFF = "ResDEBuffRate"; // 0517 상태이상 저항력 ***
        public static readonly string TEXTURE_NAME_RES_FIRE = "ResFireRate"; // 0517 상태이상 저항력 ***
        public static readonly string TEXTURE_NAME_RES_Ice = "ResIceRate"; // 0517 상태이상 저항력 ***
        public static readonly string TEXTURE_NAME_RES_LIGHTNING = "ResLightningRate"; // 0517 상태이상 저항력 ***
        public static readonly string TEXTURE_NAME_RES_POISON = "ResPoisonRate"; // 0517 상태이상 저항력 ***

		// batte speed
		public static readonly string TEXTURE_NAME_BATTLE_SPEED1 = "UIB_Btn_BattleSpeed_X1";
		public static readonly string TEXTURE_NAME_BATTLE_SPEED2 = "UIB_Btn_BattleSpeed_X2";
		public static readonly string TEXTURE_NAME_BATTLE_SPEED3 = "UIB_Btn_BattleSpeed_X3";

        // 주둔지 스테이지
        public static readonly string OUTPUT_STEP = "UIB_OutpostStage";

        public static readonly string GROWTH_GUIDE = "UIB_GrowthGuide";
		
		//일러스션 캐릭터
		public static readonly string ILLUSION_CHARACTER_FORCEFIELD_MAT = "e_FXShadow00.mat";
		public static readonly string ANGER_CHARACTER_FORCEFIELD_MAT = "e_FXAnger00.mat";
    }


	/// <summary>
	/// 사운드 이름 정의.
	/// </summary>
	public abstract class Sound
	{
		/// <summary>
		/// The values differ from the field names in letter case, and the popup sounds add a
		/// trailing "_1_1", so any code that needs the asset name must use the value.
		/// </summary>
		protected Sound()
		{
		}

		// [2019.4.22] 사운드 이름 변경에 따른 적용
		public static readonly string UISOUND_COMMON_NORMAL_BUTTONCLICK_1 = "UISound_Common_Normal_ButtonClick_1";
		public static readonly string UISOUND_COMMON_MENU_BUTTONCLICK_1 = "UISound_Common_Menu_ButtonClick_1";
		public static readonly string UISOUND_COMMON_POPUP_OPEN = "UISound_Common_PopUp_Open_1_1";
		public static readonly string UISOUND_COMMON_POPUP_CLOSE = "UISound_Common_PopUp_Close_1_1";
	}

	
	/// <summary>
	/// 이펙트 이름 정의.
	/// (여기에 없는 이펙트 중 인자로 이름을 받는 이펙트 제네릭을 사용하는 경우도 있음.)
	/// </summary>
	public abstract class Effect
	{
		protected Effect()
		{
		}

		// 가이드라인 이펙트
		public static readonly string GUIDE_00 = "Eff_sys_guide00";
		/// <summary>
		/// The numeric suffixes are part of the asset names as written; GUIDE_00 uses two digits
		/// and the others do not, so the names cannot be built by formatting a number.
		/// </summary>
		public static readonly string GUIDE_90 = "Eff_sys_guide90";
		public static readonly string GUIDE_180 = "Eff_sys_guide180";
		public static readonly string GUIDE_360 = "Eff_sys_guide360";
	}
	
	/// <summary>
	/// Prefab names for popups, list items, tooltips and canvases. The values carry no ".prefab"
	/// extension, even though EXTENSIONS lists ".PREFAB".
	/// </summary>
	public abstract class Prefab
	{
		protected Prefab()
		{
		}
		
		// 영웅카드 뽑기
		public static readonly string CARD_PLUCKMANAGER = "UX_CardPluck";
		/// <summary>
		/// CARD_PLUCKVIEW and CARD_PLUCK differ only by the trailing "2" in the value.
		/// </summary>
		public static readonly string CARD_PLUCKVIEW = "UIA_HeroCard2";
		public static readonly string CARD_PLUCK = "UIA_HeroCard";

		// 영웅카드 Norml
		public static readonly string HERO_CARD = "UIH_HeroCard";

		// 갑옷 프리뷰
		public static readonly string COSTUME_PREVIEW = "UIH_CostumePreview";

		// 회사
        public static readonly string COMPANY_TAB_H = "UX_NPCTab_H";
		public static readonly string COMPANY_TAB_V = "UX_NPCTab_V";
		public static readonly string COMPANY_RESULT_ITEM = "UX_NPCResultItem";
		public static readonly string REWARDLIST_POPUP = "UIG_RewardListPopup"; // 0607 아이템 및 보상 목록 팝업
		public static readonly string MISSIONREWARD_POPUP = "UI_MissionRewardPopup"; // 0608 미션 보상 팝업
 		public static readonly string PLAYERLEVELUP_POPUP = "UI_PlayerLevelUp"; // 0613 플레이어레벨업 보상 팝업
		public static readonly string HEROSTORYBOOK_POPUP = "UI_HeroStory"; // 0620 캐릭터 스토리 팝업
		public static readonly string TALENTPOINT_POPUP = "UI_TalentPointPopup"; // 0623 특성 팝업

        // 툴팁
        public static readonly string TOOLTIP_HERO = "UIB_CharacterTooltip"; // 0623 영웅 툴팁
        /// <summary>
        /// Spelled "ToolTip", while TOOLTIP_HERO uses "Tooltip". The case matters wherever names
        /// are compared ordinally.
        /// </summary>
        public static readonly string TOOLTIP_EQUIPMENT = "UIB_EquipmentToolTip";
		public static readonly string TOOLTIP_ITEM = "UIB_ItemToolTip"; // 0624 아이템
		public static readonly string TOOLTIP_NORMAL = "UIB_ToolTip"; // 0624 일반 툴팁
		public static readonly string TOOLTIP_CARDSTAT = "UIB_HeroCardMultiStatToolTip"; // 0624 영웅카드영웅 스탯 툴팁
		public static readonly string TOOLTIP_JEWEL = "UIB_JewelTooltip";
		public static readonly string TOOLTIP_SHOP = "UIB_ShopToolTip";
		/// <summary>
		/// Uses the "UIS_" prefix, unlike the "UIB_" tooltips above.
		/// </summary>
		public static readonly string TOOLTIP_HERO_SKILL = "UIS_CharacterSkillTooltip";
		
		// 영웅
		public static readonly string HERO_COMMON_INFO = "UI_HeroCommonItem";
        public static readonly string HERO_SETTING_ITEM = "UI_HeroSettingItem";
		public static readonly string HOTTIME_SELECT_HERO_ITEM = "UI_HotTimeHeroItem";
		
		// 영웅 분해
        public static readonly string BREAKHERO_ITEM = "UI_BreakHeroItem";

		// 아이템
		public static readonly string ITEM_COMMON_INFO = "UI_CommonItem";
        public static readonly string INVENTORY_ITEM = "UI_InventoryItem";
		public static readonly string EQUIPMENT_ITEM = "UI_EquipmentItem";
        public static readonly string JEWEL_ITEM = "UI_JewelItem";
		public static readonly string JEWEL_ITEM_MENU = "UI_JewelItemMenu";
        public static readonly string BREAK_EQUIPMENT_ITEM = "UI_BreakEquipmentItem";
        public static readonly string BREAK_JEWEL_ITEM = "UI_BreakJewelItem";			
        public static readonly string HERO_EQUIPMENT_SLOT_ITEM = "UI_Hero_EquipmentSlotItem";

		// 도감
		public static readonly string CONTENTS_DRAGINFO = "UI_ContentsItem";
		public static readonly string HEROSTORYBOOK_DRAGINFO = "UI_HeroStoryItem";
		public static readonly string TALENTPOINT_DRAGINFO = "UI_TalentPointItem";
		/// <summary>
		/// Spelled "Talentpoint" with a lowercase p, unlike the other talent point names in this
		/// group.
		/// </summary>
		public static readonly string TALENTPOINT_PRESETITEM = "UI_TalentpointSlotItem";
		public static readonly string MONSTERINFO_DRAGINFO = "UI_MonsterItem";
		
		// 공용 보상 항목
		public static readonly string REWARD_COMMON_ITEM = "UI_RewardCommonItem";		
		
		// 변경 및 구매용 메뉴
		public static readonly string COSTUME_ITEM_MENU = "UI_CostumeItemMenu";

		// 특수 던전 전용 덱설정
		public static readonly string EVENT_DUNGEON_DECKSETTING_ITEM = "UI_EventDungeonDeckItem";

		// 보상 리스트 그룹
		public static readonly string REWARDLIST_GROUPITEM = "UIG_RewardListGroupItem";

		// 보상 장소 미션 그룹
	    public static readonly string REWARDPLACE_GROUPITEM = "UI_RewardPlaceMissionItem";
		// 플레이어 상태 효과 항목
		public static readonly string PLAYER_STATUS_EFFECT = "UI_PlayerStatusEffect";

		// 캔버스
		
		// MainUI 메인캔버스
		public static readonly string CANVAS_MAIN_POPUP = "MainPopUp_Canvas";
		
		// UI 이펙트 캔버스
		public static readonly string CANVAS_EFFECT = "Effect_Canvas";
		
		// Main UI 상단단 캔버스
		
		public static readonly string CANVAS_MAIN_TOP = "MainUITop_Canvas";
		
		// Main UI 슬라이드 메뉴 캔버스
		public static readonly string CANVAS_MAINUISLIDE = "MainUISlide_Canvas";
		
		/// <summary>
		/// Unlike the other canvas names, which end in "_Canvas", this one starts with "UI_" and
		/// ends in "Canvas" with no underscore.
		/// </summary>
		public static readonly string CANVAS_TUTORIAL = "UI_TutorialCanvas";
		
		public static readonly string CANVAS_PREVIEW = "Preview_Canvas";

		//길드 
		public static readonly string GUILD_START = "UI_GuildStartPopup";
		public static readonly string GUILD_MAKE = "UI_GuildMakePopup";
		public static readonly string GUILD_OPTION = "UI_GuildOptionPopup";
		public static readonly string GUILD_MEMBER_LIST = "UI_GuildMemberListPopup";
		public static readonly string GUILD_MEMBER_LIST_ITEM = "UI_GuildMemberListItem";
		public static readonly string GUILD_LIST_POPUP = "UI_GuildListPopup";
		public static readonly string GUILD_LIST_ITEM = "UI_GuildListItem";
		public static readonly string GUILD_MAIN = "UI_GuildMainPopup";
		public static readonly string GUILD_BOSS_POPUP = "UI_GuildRegionBossPopup";
		public static readonly string GUILD_BOSS_REWARD_POPUP = "UI_GuildRegionBossRewardPopup";
		
		//성장 지원
		public static readonly string GROWTH_SUPPORT_ITEM = "UI_GrowthPackageRewardItem";

		// 시작화면 배경, 사운드
	    public static readonly string START_BACKGROUND = "Title_Ani_Final";
        /// <summary>
        /// Grouped with the prefabs although the field name refers to a sound; UI_APP_VERSION below
        /// uses the "UIL_" prefix.
        /// </summary>
        public static readonly string START_BACKGROUND_SOUND = "UI_StartSoundBGM";
        public static readonly string UI_APP_VERSION = "UIL_AppVersion";
	}
}
