/*
 * Gathers enums and integer constants shared by the UI screens, each nested in a static class
 * named for the screen that uses it. Most enums end in Count, whose value equals the number of
 * members before it.
 */
namespace fcUI_Define
{
	public static class UI_RewardListPopup
	{
		/// <summary>
		/// Member order sets each value, so inserting a member renumbers every one after it.
		/// </summary>
		public enum RewardType
		{
			Gold,
			Carat,
			Mileage,
			Item,
			Hero,
			Equipment,
			Jewel,
			Costume,
			TalentPoint,
			GuildPoint,
			NormalStamina,
			ArenaStamina,
			OutpostStamina,
			AdventureStamina,
			GuildBossStamina,
			WorldBossStamina,
			FriendStamina,
			PlayerBuff,
			Count
		}
	}

	public static class UI_RewardPlace
	{
		public enum RewardTargetType
		{
			Item,
			Hero,
			Character,
			Jewel,
			Equipment,
			Count
		}

		public enum RewardPlaceGroupType
		{
			NormalStage,
			SpecialMenu,
			Count
		}

		public enum RewardPlaceType
		{
			StageDrop,
			Mission,
			MissionRegion,
			RegionReward,
			RegionBoss,
			Adventure,
			Company,
			HeroBreak,
			HeroBreakRarityAll,
			JewelBreak,
			JewelBreakRarityAll,
			EquipmentBreak,
			EquipmentBreakRarityAll,
			Shop,
			StarGate,
			MiniMap,
			Count
		}
	}

	public static class UI_ActivityPanel
	{
		public enum PanelCategory
		{
			Friend,
			Achievement,
			Story,
			Present,
			Attendance,
			Option,
			Talent,
			Guild,
			Ranking,
			Guide,
			Figure,
			Count,
			/// <summary>
			/// Max is an alias of Count, so both give the number of panel categories.
			/// </summary>
			Max = Count
		}
	}

	public static class UI_MainQuestState
	{
		public enum StateType
		{
			Normal,
			Open,
			InProgress,
			Complete,
			ReceiveReward,
			Reward,
			ShortCutContent,
			End
		}
	}

	public static class UI_FriendPopup
	{
		public enum PanelCategory
		{
			FriendList,
			FriendRequest,
			FriendRecommend,
			FriendInvite,
			Count
		}
	}

	public static class UI_HeroInfoPopup
	{
		public enum HEROINFO_TYPE
		{
			Ability,
			Equipment,
			HeroStory,
			Costume,
			Count
		}
	}

	public static class UI_MainSlidePanel
	{
		public enum PanelCategory
		{
			NPC,
			Hero,
			Battle,
			Shop,
			Count
		}
	}

	public static class UI_HeroGroupItem
	{
		public enum OwnedType
		{
			Normal,
			Owned,
			BreakHero
		}
	}

	public static class UI_HeroPopupMessageType
	{
		/// <summary>
		/// Numbered one past IsEnablePrevNextButton, so moving or renumbering that member changes
		/// this message's value.
		/// </summary>
		public const int HeroPanel_Update_MenuButtonState = (int)fcUI_HeroPreviewManager.fcE_Sub_Type.IsEnablePrevNextButton + 1;
	}

	public static class UI_JewelUpgradeMessageType
	{
		// The enhance answer's message to the upgrade popup: the popup plays its result for UpGradeSuccess only.
		public const int SetJewelryList = (int)fcUI_JewelryUpgradePopup.fcE_Sub_Type.UpGradeSuccess;
	}

	public enum ContentsLockType
	{
		PartyDeckOpen
	}
}
