using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------------------------------
// fcE_TestEffectAttack_Type
//--------------------------------------------------------------------------
public enum fcE_TestEffectAttack_Type
{
	/// <summary>
	/// Members take 0, 1 and 2 in this order, so a numeric value stored for an attack style depends
	/// on the order.
	/// </summary>
	ShortAttack,							// 근접공격
	Missile,								// 발사체
	Parabola								// 포물선
}

//--------------------------------------------------------------------------
// fcE_TestEffectDirection_Type
//--------------------------------------------------------------------------
public enum fcE_TestEffectDirection_Type
{
	/// <summary>
	/// Fixed is 0, so a direction type left unset is fixed rather than following.
	/// </summary>
	Fixed,									// 고정
	Follow,									// 추적	
}

//--------------------------------------------------------------------------
// fcE_UI_Popup_Type
//--------------------------------------------------------------------------
public enum fcE_UI_Popup_Type
{
	/// <summary>
	/// None is 0, the value of an unset popup type, and asks for neither stacking nor a forced
	/// change.
	/// </summary>
	None,
	Queue,									// 팝업 스택을 쌓는다
	ForceChange,							// 강제로 팝업을 변경 시킨다.
}

//--------------------------------------------------------------------------
// fcE_Tutorial_Condition_Type
//--------------------------------------------------------------------------
public enum fcE_Tutorial_Condition_Type
{
	/// <summary>
	/// No member pins a value, so each condition's number follows its position; data that stores
	/// conditions as integers depends on this order staying as it is.
	/// </summary>
	ChangeScene,							// 씬 전환
	OpenWindow,								// 특정 창 오픈 확인
	ClearTutorial,							// 특정 id의 튜토리얼 완료 체크
	ClearStage,								// 해당 스테이지 클리어
	ClearMainQuest,							// 해당 메인퀘스트 클리어
	RewardMainQuest,						// 해당 메인퀘스트 보상 완료
	PlayerLevel,							// 플레이어 레벨
	HasItem,								// 아이템을 가지고 있음
	HasEquipment,							// 장비를 가지고 있음
	HasCarat,								// 캐럿을 소지함(무료/유료 포함)
	HasGold,								// 골드를 가지고 있음
	HasJewel,								// 보석을 가지고 있음
	HasCostume,								// 코스텀을 가지고 있음
	Pregame,								// 게임 로딩(최초 로딩 씬)
	Character_HP,							// 캐릭터의 체력 체크	
	HeroInfo_GradeUp,						// 진급 체크
	HeroInfo_HasHero,						// 소유 여부 체크
	HeroInfo_HeroLevel,						// 히어로의 레벨
	Player_TalentPoint,						// 플레이어의 달란트 포인트
}

//------------------------------------------------------------------------------
/// <summary>
/// 튜토리얼 감지 타입
/// </summary>
//------------------------------------------------------------------------------
public enum fcE_TutorialScriptCondition_Type
{
	/// <summary>
	/// None is 0 and marks an unset script condition; Character_HP is the value meant as the
	/// default.
	/// </summary>
	None,				// Notice : 미지정
	Character_HP,		// Notice : default Type
	HeroInfo_HeroKey,	// Notice : 히어로 정보(키 체크)
	DataInfo_Key,		// Notice : 데이타 정보(키 체크)
	ShopInfo_Key,		// Notice : 샵 정보(키 체크)
}

//------------------------------------------------------------------------------
/// <summary>
/// 튜토리얼에서 사용 할 버튼
/// </summary>
//------------------------------------------------------------------------------
public enum fcE_TutorialButton_Type
{
	/// <summary>
	/// Background is pinned to 0, so it is also the value a field of this type holds before
	/// anything is assigned.
	/// </summary>
	Background		= 0,
	CopyButton,
	DragItemButton,
	Character,
	ConditionButton,
	ScrollCondtionButton,
}

//------------------------------------------------------------------------------
/// <summary>
/// 사용할 함수
/// </summary>
//------------------------------------------------------------------------------
public enum fcE_TutorialFunc_Type
{
	/// <summary>
	/// None is 0, so an unset function type means no function is run rather than advancing to the
	/// next step.
	/// </summary>
	None			= 0,
	NextStep,
	OriginInvoke,								// Notice : TutorialFindinfo의 오브젝트로 호출함수 실행
	FocusTarget,								// Notice : 튜토리얼 하이라이팅 표시
	CallBack,									// Notice : 콜백 함수 1회 루트 
}

//------------------------------------------------------------------------------
/// <summary>
/// 사용할 찾기 타입
/// </summary>
//------------------------------------------------------------------------------
public enum fcE_TutorialFind_Type
{
	/// <summary>
	/// Object is 0, so a find type left unset looks up by object information.
	/// </summary>
	Object			= 0,						// Notice : Object 정보 이용
	Script,										// Notice : Script 정보 이용
}

//------------------------------------------------------------------------------
/// <summary>
/// 튜토리얼 타입
/// </summary>
//------------------------------------------------------------------------------
public enum fcE_TutorialStep_Type
{
	/// <summary>
	/// Values are written out explicitly, so a step type stored as a number keeps its meaning even
	/// if members are reordered; a new type needs a new number rather than a reused one.
	/// </summary>
	MoveUI		= 0,							// Notice : 넘어가기
	MovePopup	= 1,							// Notice : 넘어가기2
	Action		= 2,							// Notice : 클릭 이벤트 감지
	Complete	= 3,							// Notice : 맨처음으로 돌아가기
	Wait		= 4,							// Notice : 단계 변경
}

//------------------------------------------------------------------------------
/// <summary>
/// SyncSpecific Enum
/// </summary>
//------------------------------------------------------------------------------
public enum fcE_SyncSpecific
{
	/// <summary>
	/// Members after None take implicit values in declaration order, so inserting or reordering
	/// entries renumbers every later member and changes any value stored or compared as an integer.
	/// </summary>
	None								= 0,
	Battle_Scene_StartPrefareLoad,
	Battle_UI_RepeatActive,
	Battle_UI_TeamHpBarUpdate,
	Battle_UI_TeamScoreUpdate,
	Battle_UI_HeroList_Retreat,
	Battle_UI_HeroSkillButtonUpdate,
	Battle_UI_HeroSkillButtonChange,
	Battle_UI_HeroSkillButtonReLoad,
	Battle_UI_HeroList_UpdataHP,
	Battle_UI_AddAbnormalInfo,
	Battle_UI_RemoveAbnormalInfo,
	Battle_UI_UseAutoPlay,
	Battle_UI_DpsUpdate,
	Battle_UI_WorldBoss_Recovery,
	Battle_Ui_WorldBoss_ScroeText,
	Battle_UI_SkillButton,
	Battle_UI_SkillButton_Err1,
	Battle_UI_SkillButton_Err2,
	Hero_Lobby_ChangeHero,
	Hero_Lobby_PickingHero,
	Hero_Lobby_HeroObjectOnOff,
	Hero_Lobby_Refresh,
	Hero_Lobby_ReturnCharacterObj,
	HeroPanel_TagRefresh,
	HeroPanel_Click_Hero_PartyDeckSlot,
	HeroPanel_Click_Hero_ChangePartyDeckType,                                                              
	HeroPanel_Click_Hero,
	HeroPanel_OpenMenu_Hero,
	HeroPanel_Click_PartyHero,
	HeroPanel_OpenMenu_PartyHero,
	HeroPanel_Toggle_PartyDeck,
	HeroPanel_Toggle_PartyDeck_GuildBattleDelay,
	HeroPanel_UpdateAbilityInfo,
	HeroPanel_UpdateExpPotion,
	HeroPanel_UpdateCardExpPotion,
	HeroPanel_SkillLevelUp,
	HeroPanel_UpdateEquipStatus,
	HeroPanel_Click_EquipSelect,
	HeroPanel_Click_EquipSlot,
	HeroPanel_Click_Equipped_Item,
	HeroPanel_Click_EquipMenu,
	HeroPanel_Click_ShowOriginalStatus,
	HeroPanel_Click_Equip_Item,
	HeroPanel_Close_ScrollEquipment,
	HeroPanel_Costume_Refeash,
	HeroPanel_Costume_JewelEnchant_UIOpen,
	HeroPanel_Costume_JewelEquip_UIOpen,
	HeroPanel_Costume_EquipResult,
	HeroPanel_Costume_ExchangeResult,
	HeroPanel_Costume_SetPlayerCostumeLevelExp,
	HeroPanel_Costume_JewelEquip,
	HeroPanel_Costume_JewelUnEquip,
	HeroPanel_Costume_JewelLevelUp,
	HeroPanel_Costume_PartsClick,
	HeroPanel_Costume_PreviewEquip,
	HeroPanel_Costume_Equip,
	HeroPanel_Costume_EquipReq,
	HeroPanel_Costume_ViewParts_Change,
	HeroPanel_Costume_JewelUpdate,
	HeroPanel_Costume_JewelUpgradeRefresh,
	HeroPanel_Costume_PreviewShow,
	HeroPanel_Costume_JewelClick,
	HeroPanal_Costume_JewelSelect,
	HeroPanal_Costume_Select,
	Battle_Mission_SelectStage,
	Battle_Mission_Minimap_Effect,
	Battle_Mission_Minimap_OnOff,
	Battle_Mission_Minimap_RewardEffect,
	Battle_Mission_Remove_Player_Buff,
	Battle_Mission_AddPlayerBuffInfo,
	Battle_Mission_MinimapEvent_Update,    
	Guild_Info_Update,
	Guild_Member_Update,	
	Guild_GuildList_Update,
	Guild_RewardGet_Update,
	Guild_NotoriusBoss_Stamina_Update,
	Guild_CurrentRank_Update,
	HeroStory_AutoScroll,
	HeroStory_SkipScroll,
	HeroStory_Refresh,
	Company_ResultItem_SelectMaterial,
	Company_ResultItem_OpenMenuMaterial,
	Company_BreakHero_Click_SelectedHero,
	Company_BreakHero_Click_Hero, 
	Company_BreakHero_UpdateSelectedItemInfo,
	Equipment_SelectEquipment,
	Equipment_UpdateSelectedItemInfo,
	Equipment_SelectReset,
	Equipment_Refresh,
	Inventory_SelectItem,
	Inventory_OpenMenuItem,
	Inventory_UpdateSelectedItemInfo,
	Equipment_SelectBreakEquipment,
	Equipment_SelectBreakEquipment_Direct,
	Jewel_SelectBreakJewel,
	Jewel_SelectBreakJewel_Direct,
	Jewel_SelectJewel,
	Jewel_UpdateSelectedItemInfo,
	Shop_Product_BuySuccess,	
	Shop_Product_FirstPayment,
	Shop_Product_Update,
	Shop_Product_GrowthInfoUpdate,
	Shop_Product_AccountPenstionUpdate,
	Shop_Product_DailyPackageUpdate,
	Shop_Product_ShowDailyPopup,
	Shop_Product_ResetJewelShop,	
	Shop_Product_ShowSpecialPopup,
	Shop_Product_PurchaseTimeOver,
	Shop_EventCostumeList_Update,
	Equipment_OptionChange,
	HotTime_SelectHero,
	HotTime_SendHero,
	FriendVisit_AddNextPlayerDeck,
	KaKao_InvitableFriendListRefresh,
	KaKao_FriendListRefresh,
	Battle_Speed_Change,
	ContentsEvent_CheckTag,
	/// <summary>
	/// Count must stay last: it equals the number of real events plus None, so it can size a
	/// per-event table or bound a loop without listing every member.
	/// </summary>
	Count
}
			
//------------------------------------------------------------------------------
/// <summary>
/// TalentPreset의 enum 타입
/// </summary>
//------------------------------------------------------------------------------
public enum fcE_TalentPreset
{
	Preset1,
	Preset2,
	Preset3,
	Preset4,
    /// <summary>
    /// The arena and guild battle presets follow the four general slots, so Preset1 through Preset4
    /// keep the values 0 to 3 and PresetArena is 4.
    /// </summary>
    PresetArena,
    PresetGuildBattle,
    /// <summary>
    /// Count must stay last so it equals the number of preset slots, six here, and can size a
    /// preset array or bound a loop over slots.
    /// </summary>
    Count,
}
