/*
 * Runs one long hero-management script and then a second login once for the HeroFlowTests class,
 * and lets each fact cut out the part of the log that belongs to its job. HeroFlow builds the
 * first script from a step array and the second from one string, and hands both to FlowTests.Play,
 * which runs the second on the same server so it sees what the first saved. Part finds the first
 * line that starts a slice and cuts it at the next marker, so the facts depend on which commands
 * occur first. One fact runs its own server with extra seeded equipment.
 */
using System;
using Xunit;

/// <summary>
/// One player run through the hero jobs from the lobby, then a second login on the same server state;
/// each job asserts on its own part of the output.
/// </summary>
public class HeroFlow
{
	/// <summary>
	/// Prefix of the hero page; the list, deck and inventory paths below are built on it, so one
	/// change here moves them all.
	/// </summary>
	internal const string Hero = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/";
	internal const string List = Hero + "Attach/UI_Hero_ListPanel/Scroll/Viewport/Content/";
	internal const string Deck = List + "UX_Hero_Top_PartySelect(Clone)/";
	/// <summary>
	/// [2] picks the second element with the same path. The second hero group holds the owned
	/// heroes and the first those not owned yet, as the list test checks through their title bars.
	/// </summary>
	internal const string Owned = List + "UX_HeroGroupItem(Clone)[2]/";
	internal const string NotOwned = List + "UX_HeroGroupItem(Clone)/";
	internal const string Preview = "MainPopUp_Canvas/UIH_HeroPreview/Popup/";
	internal const string Ability = Preview + "InfoPanel/UI_HeroPreview_Ability/Scroll/Content/";
	internal const string Skill = "MainPopUp_Canvas/UIH_SkillPopup";
	/// <summary>
	/// The first exp item slot of the preview's item list; both potions and card shards are used
	/// through it.
	/// </summary>
	internal const string Potion = Preview + "ExpItemList/Viewport/Content/UX_ExpItemSlotGroupItem(Clone)/Content/UIH_ExpItem(Clone)/";
	/// <summary>
	/// Level.Replace("Level", "CardLevel") yields the card level path. Replace changes every
	/// "Level" in the string, and only the last segment has that text, so the result ends in
	/// UI_HeroPreview_Ability/CardLevel.
	/// </summary>
	internal const string Level = Preview + "InfoPanel/UI_HeroPreview_Ability/Level";
	internal const string Advance = "MainPopUp_Canvas/UIH_AdvancementPopup/Panel/";
	internal const string Gear = Preview + "InfoPanel/UI_HeroPreview_Equipment/";
	/// <summary>
	/// No trailing slash: scripts append "/UIH_EquipmentItem[n]" to reach a single gear slot.
	/// </summary>
	internal const string Slots = Gear + "Scroll/Viewport/Content";
	internal const string EquipList = Preview + "EquipmentList/Viewport/Content/UX_EquipmentSlotGroupItem_NoTitleBar(Clone)/Content/";
	internal const string Inventory = Hero + "Attach/UI_Hero_EquipmentPanel/";
	internal const string Pieces = Inventory + "Scroll/Viewport/Content/UX_EquipmentGroupItem_NoTitleBar(Clone)/";
	internal const string Piece = Pieces + "Content/UI_EquipmentItem(Clone)";
	internal const string PieceMenu = Pieces + "Menu/UI_EquipmentMenu/";
	internal const string Upgrade = "MainPopUp_Canvas/UX_ItemUpgradePopup";
	internal const string Options = "MainPopUp_Canvas/UX_ItemOptionChangePopup";
	internal const string Jewels = Hero + "Attach/UI_Hero_JewelPanel/";
	internal const string JewelGrid = Jewels + "Scroll/Viewport/Content/UX_JewelGroupItem_NoTitleBar(Clone)/";
	internal const string JewelUpgrade = "MainPopUp_Canvas/UX_JewelryUpgradePopup";

	/// <summary>
	/// Both runs' logs joined by the "restart" line from FlowTests.Play.
	/// </summary>
	public readonly string Output;

	public HeroFlow()
	{
		// Each element is one command, and string.Join adds the "; " separators. Order matters to
		// the facts because Part takes the first match of its marker. For example, the first ">
		// show " + Deck is the slot 3 show, and the first exp item use is the potion that reaches
		// level 6.
		string[] steps =
		{
			FlowTests.Login, "show " + Hero + "Btn_Jewel",
			// the equipment inventory, the armor filter; an armor level up without enough stones
			"click " + Hero + "Btn_Equipment", "wait 2", "show " + Inventory.TrimEnd('/'), "click " + Inventory + "Toggle_Filter/Filter_Armor", "wait 1", "show " + Pieces + "Content",
			"click " + Piece, "wait 1", "click " + PieceMenu + "Btn_LevelUp", "wait 1", "click " + Upgrade + "/Btn_Upgrade", "wait 1", "click MainPopUp_Canvas/UI_Messagebox/Btn_OK", "click " + Upgrade + "/Btn_Close", "wait 1",
			// a weapon's menu; its upgrade, then the other weapon's level up
			"click " + Inventory + "Toggle_Filter/Filter_Weapon", "wait 1", "click " + Piece, "wait 1", "show " + Pieces + "Menu", "click " + PieceMenu + "Btn_Upgrade", "wait 1", "show " + Upgrade,
			"click " + Upgrade + "/Btn_Upgrade", "wait 1", "click MainPopUp_Canvas/UI_Messagebox/Btn_Yes", "wait 5", "show " + Upgrade, "click " + Upgrade + "/Btn_Close", "wait 1",
			"click " + Piece, "wait 1", "click " + PieceMenu + "Btn_LevelUp", "wait 1", "click " + Upgrade + "/Btn_Upgrade", "wait 4", "show " + Upgrade, "click " + Upgrade + "/Btn_Close", "wait 1",
			// the upgraded weapon's options changed and kept; a ring's change costs more gold than the player has
			"click " + Piece, "wait 1", "click " + PieceMenu + "Btn_StatChange", "wait 1", "show " + Options, "click " + Options + "/Btn_Change", "wait 6", "show " + Options,
			"click " + Options + "/Btn_Confirm", "wait 1", "click " + Options + "/Btn_Close", "wait 1", "show " + Inventory + "Info",
			"click " + Inventory + "Toggle_Filter/Filter_Accessory", "wait 1", "click " + Piece, "wait 1", "click " + PieceMenu + "Btn_StatChange", "wait 1", "click " + Options + "/Btn_Change", "wait 1",
			"click MainPopUp_Canvas/UI_Messagebox/Btn_No", "click " + Options + "/Btn_Close", "wait 1",
			// the jewel inventory; the best emerald's upgrade raises a skill, the next needs more dust than is left
			"click " + Hero + "Btn_Jewel", "wait 2", "show " + Jewels.TrimEnd('/'), "click " + JewelGrid + "Content/UI_JewelItem(Clone)", "wait 1", "show " + JewelGrid + "Menu",
			"click " + JewelGrid + "Menu/UI_JewelItemMenu/Btn_Upgrade", "wait 1", "show " + JewelUpgrade, "click " + JewelUpgrade + "/Btn_Upgrade", "wait 4", "show " + JewelUpgrade,
			"click " + JewelUpgrade + "/Btn_Confirm", "wait 1", "show " + JewelUpgrade, "click " + JewelUpgrade + "/Btn_Upgrade", "wait 1", "click MainPopUp_Canvas/UI_Messagebox/Btn_OK",
			"click " + JewelUpgrade + "/Btn_Close", "wait 1",
			"click " + Hero + "Btn_Hero", "wait 1", "show " + List.TrimEnd('/'),
			// the first owned hero into deck slot 3; the guild battle deck without a guild
			"click " + Owned + "Content/UI_HeroSettingItem(Clone)/Btn_Main", "wait 1", "click " + Deck + "PartySelect/Slots/Slot3", "wait 1",
			"show " + Deck + "PartySelect/Slots/Slot3", "click " + Deck + "DeckTabs/GuildBattle", "wait 1", "click " + Deck + "GuildBattlePoint/Btn_Save", "wait 1",
			"click MainPopUp_Canvas/UI_Messagebox/Btn_OK", "click " + Deck + "DeckTabs/Deck1", "wait 1",
			// a hero not owned yet
			"click " + NotOwned + "Content/UI_HeroSettingItem(Clone)/Btn_Main", "wait 1", "click " + NotOwned + "Menu/UI_HeroSettingMenu/Btn_Information", "wait 2",
			"show " + Preview + "InfoPanel/UI_HeroPreview_Ability/NoHero", "click " + Preview + "Btn_X", "wait 1",
			// back to the lobby saves the deck
			"click " + Hero + "Btn_Lobby", "wait 2",
			// hero info of the hero in deck slot 1
			"click " + Hero + "Btn_Hero", "wait 1", "click " + Deck + "PartySelect/Slots/Slot1/UI_HeroSettingItem/Btn_Main", "wait 1",
			"click " + Deck + "PartySelect/Menu/UI_HeroSettingMenu/Btn_Information", "wait 2", "show " + Preview.TrimEnd('/'),
			// its first active skill up one level
			"click " + Ability + "Skill/Active1", "wait 1", "show " + Skill, "click " + Skill + "/Btn_LevelUp", "wait 2", "show " + Skill,
			"click " + Skill + "/Btn_Close",
			// an exp potion to the grade's level limit, then a card shard
			"click " + Level + "/Btn_UseExp", "wait 1", "show " + Preview + "ExpItemList", "click " + Potion + "Btn_Use", "wait 2", "show " + Level,
			"click " + Potion + "Btn_Use", "wait 1", "click MainPopUp_Canvas/UI_Messagebox/Btn_OK", "click " + Preview + "ExpItemList/Btn",
			"click " + Level.Replace("Level", "CardLevel") + "/Btn_UseCardExp", "wait 1", "click " + Potion + "Btn_Use", "click " + Potion + "Btn_Use", "wait 2", "show " + Level.Replace("Level", "CardLevel"),
			// advancement: too few cards, then joker cards, then the advancement and its animation
			"click " + Preview + "RenderView/Btn_Upgrade", "wait 1", "click " + Advance + "Btn_UpgradeStart", "wait 1", "click MainPopUp_Canvas/UI_Messagebox/Btn_OK", "click " + Advance + "Btn_Close", "wait 1",
			"click " + Preview + "RenderView/Btn_Joker", "wait 1", "click " + Advance + "Joker/Btn_Max", "click " + Advance + "Btn_UseJoker", "wait 1", "click MainPopUp_Canvas/UI_Messagebox/Btn_Yes", "wait 2",
			"show " + Advance + "RenderView/CardNumber", "click " + Advance + "Btn_UpgradeStart", "wait 1", "click MainPopUp_Canvas/UIA_Advancement/Btn_Skip", "wait 6",
			"show MainPopUp_Canvas/UIA_Advancement", "click MainPopUp_Canvas/UIA_Advancement/Btn_Confirm", "wait 1", "show " + Advance + "Current/Ability5", "click " + Advance + "Btn_Close", "wait 1",
			"show " + Level + "/MaxLevelText",
			// gear: an armor from the slot's list, off again by its menu, auto equip, unequip all, auto equip
			"click " + Preview + "Tabs/Tab_Equipment", "wait 1", "show " + Slots, "click " + Slots + "/UIH_EquipmentItem[2]", "wait 1", "show " + Preview + "EquipmentList",
			"click " + EquipList + "UIH_EquipmentItem(Clone)", "wait 1", "click " + Slots + "/UIH_EquipmentItem[3]", "wait 1", "click " + Slots + "/UIH_EquipmentItem[3]/ItemPosition/UI_Hero_EquipmentSlotItem/Menu/Btn_UnEquip", "wait 1",
			"click " + Gear + "Btn_AutoEquip", "wait 1", "click " + Gear + "Btn_AutoUnequip", "wait 1", "click " + Gear + "Btn_AutoEquip", "wait 1", "show " + Slots,
			"click " + Preview + "Btn_X", "wait 1",
			// the deck list left for a battle
			"click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle", "wait 2", "click MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/Attach/UI_Mission_MinimapPanel/Scroll_MissionSelect/Viewport/Content/StageScrollItem/Icons/UI_StageIconParent_1/Stage_1_0/UX_StageIcon_1_0/Btn_Stage", "wait 1",
			"click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart", "wait 3", "quit",
		};
		// The second login on the same server. It reads back the deck, skill, levels, gear,
		// inventories and jewels the first run saved, then opens the slot 3 hero to show the card
		// count tooltip, the Passive1 skill popup and a level up from the skill icon's own button.
		string again = FlowTests.Login + "; show UI_LobbyHeroPosition; click " + Hero + "Btn_Hero; wait 1; show " + Deck + "PartySelect/Slots/Slot3; "
			+ "click " + Deck + "PartySelect/Slots/Slot1/UI_HeroSettingItem/Btn_Main; wait 1; click " + Deck + "PartySelect/Menu/UI_HeroSettingMenu/Btn_Information; wait 2; show " + Ability + "Skill/Active1; show " + Level + "; show " + Level.Replace("Level", "CardLevel") + "; click " + Preview + "Tabs/Tab_Equipment; wait 1; show " + Slots
			+ "; click " + Preview + "Btn_X; wait 1; click " + Hero + "Btn_Equipment; wait 2; show " + Inventory + "Info; click " + Hero + "Btn_Jewel; wait 2; show " + Jewels + "Info; "
			+ "click " + Hero + "Btn_Hero; wait 1; click " + Deck + "PartySelect/Slots/Slot3/UI_HeroSettingItem/Btn_Main; wait 1; click " + Deck + "PartySelect/Menu/UI_HeroSettingMenu/Btn_Information; wait 2; "
			+ "click " + Preview + "RenderView/Btn_CardAmount; show MainUITop_Canvas/UX_Global_Tooltip; click " + Ability + "Skill/Passive1; wait 1; "
			+ "click " + Skill + "/Btn_Close; wait 1; show " + Ability + "Skill/Active1/Level; click " + Ability + "Skill/Active1/Btn_LevelUp; wait 2; show " + Ability + "Skill/Active1; quit";
		// The long first script gets 200 seconds. The 0 is Play's default maintenance_status,
		// written out because then follows it positionally.
		Output = FlowTests.Play(string.Join("; ", steps), 200, 0, again);
	}

	/// <summary>
	/// The output from the line that starts with from up to the next line that starts with to.
	/// </summary>
	internal string Part(string from, string to)
	{
		return Part(Output, from, to);
	}

	internal static string Part(string output, string from, string to)
	{
		// Ordinal search finds the first occurrence, so a marker that appears in both runs always
		// selects the first run's copy.
		int start = output.IndexOf(from, StringComparison.Ordinal);
		// A missing marker fails the calling fact with the marker named, instead of returning an
		// empty slice.
		Assert.True(start >= 0, "no \"" + from + "\" in the output");
		// The search for to starts after from. Otherwise a marker such as "> click" would match
		// inside "> click …/Btn_Hero" itself and give an empty slice. With to null, end stays -1.
		int end = to == null ? -1 : output.IndexOf(to, start + from.Length, StringComparison.Ordinal);
		// If to is null or not found, the slice runs to the end of the log, which is how callers
		// take the whole second run with Part("restart", null).
		return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
	}
}

public class HeroFlowTests : IClassFixture<HeroFlow>
{
	const string Hero = HeroFlow.Hero;
	/// <summary>
	/// The shared fixture; facts only read its log.
	/// </summary>
	readonly HeroFlow _flow;

	public HeroFlowTests(HeroFlow flow)
	{
		_flow = flow;
	}

	[Fact]
	public void HeroPageTabsOpenTheirScreens()
	{
		// Shown right after login, before the jewel tab is opened.
		Assert.Contains(Hero + "Btn_Jewel/Text \"Jewels\"", _flow.Output);
		// The first Btn_Hero click of the first run, cut at the next command echo.
		Assert.Contains("screen opened " + Hero + "Attach/UI_Hero_ListPanel", _flow.Part("> click " + Hero + "Btn_Hero", "> click"));
		Assert.Contains("screen opened " + Hero + "Attach/UI_Hero_LobbyPanel", _flow.Part("> click " + Hero + "Btn_Lobby", "> click"));
	}

	[Fact]
	public void HeroListShowsOwnedHeroesAndHeroesNotOwnedYet()
	{
		// The first list show, made after the jewel steps and before any hero is moved.
		string list = _flow.Part("> show " + HeroFlow.List.TrimEnd('/'), "> click");
		Assert.Contains(HeroFlow.Owned + "TitleBar/Text \"Owned heroes\"", list);
		Assert.Contains(HeroFlow.Owned + "Content/UI_HeroSettingItem(Clone)[2]/Btn_Main", list);
		Assert.Contains(HeroFlow.NotOwned + "TitleBar/Text \"Heroes not owned yet\"", list);
		Assert.Contains(HeroFlow.NotOwned + "Content/UI_HeroSettingItem(Clone)[2]/Btn_Main", list);
		// The preview of a hero not owned yet shows the NoHero text.
		Assert.Contains("NoHero/Text \"You do not own this hero yet.\"", _flow.Part("> show " + HeroFlow.Preview + "InfoPanel", "> click"));
	}

	[Fact]
	public void DeckSlotTakesTheChosenHeroAndIsKeptAfterANewLogin()
	{
		// The first deck show is the slot 3 show, made after the first owned hero is placed there.
		Assert.Contains("Slot3/UI_HeroSettingItem/HeroPosition/UI_HeroCommonItem/Level \"6\"", _flow.Part("> show " + HeroFlow.Deck, "> click"));
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"Join a guild to set a guild battle deck. | OK\"", _flow.Output);
		// The deck is saved only when the page is left through Btn_Lobby.
		Assert.Matches("(?s)> click " + Hero + "Btn_Lobby.*send Packet_SetHeroDeckReq.*recv Packet_SetHeroDeckAck", _flow.Output);
		// Only the second run shows the lobby stand, so this slice starts in the second run and
		// runs to its end.
		string again = _flow.Part("> show UI_LobbyHeroPosition", null);
		Assert.Contains("UI_LobbyHeroPosition/Position3/Hero_Swordman", again);
		Assert.Contains("Slot3/UI_HeroSettingItem/HeroPosition/UI_HeroCommonItem/Level \"6\"", again);
	}

	[Fact]
	public void HeroInfoShowsLevelStatsSkillsAndPower()
	{
		// The "\n" makes the marker match only the show of the preview itself, not the later shows
		// of paths under it such as its ExpItemList.
		string preview = _flow.Part("> show " + HeroFlow.Preview.TrimEnd('/') + "\n", "> click");
		Assert.Contains("Popup/HeroName \"Lv.5 Swordman\"", preview);
		Assert.Contains("UI_HeroPreview_Ability/Scroll/Content/Stats/HP \"HP\"", preview);
		Assert.Contains("UI_HeroPreview_Ability/Scroll/Content/Skill/Active1/Level \"Lv.2\"", preview);
		Assert.Matches("HeroPoint/Value \"[1-9][0-9]*\"", preview);
	}

	[Fact]
	public void SkillLevelUpTakesGoldRaisesTheLevelAndIsKept()
	{
		// The popup text lists the current level, the damage now and after the level up, and the
		// gold cost of 400.
		Assert.Contains("screen opened " + HeroFlow.Skill + " \"Whirlwind | Lv.2 | Cool time 10s | Range 5 | Spins and hits every enemy nearby. | Damage | Damage | 160% | 170% | Area | 3 | Level up | 400\"", _flow.Output);
		string up = _flow.Part("> click " + HeroFlow.Skill + "/Btn_LevelUp", "> click");
		Assert.Matches("(?s)send Packet_LevelUpSkillReq.*recv Packet_LevelUpSkillAck", up);
		Assert.Contains(HeroFlow.Skill + "/Level \"Lv.3\"", up);
		Assert.Contains(HeroFlow.Skill + "/LevelUpDescription \"Level up the hero to raise this skill.\"", up);
		// After the level up the popup's button no longer carries the [click] mark that the show
		// printout gives clickable elements.
		Assert.DoesNotContain(HeroFlow.Skill + "/Btn_LevelUp [click]", up);
		// The second run's log, to check that the level up was kept.
		Assert.Contains("Skill/Active1/Level \"Lv.3\"", _flow.Part("restart", null));
	}

	[Fact]
	public void ExpPotionsLevelTheHeroAndItsCardUpToTheGradesLimit()
	{
		// The first item list show is the exp potion list; the large potion comes before the
		// normal one.
		string list = _flow.Part("> show " + HeroFlow.Preview + "ExpItemList", "> click");
		Assert.Contains("UIH_ExpItem(Clone)/EXPItemName \"Large exp potion\"", list);
		Assert.Contains("UIH_ExpItem(Clone)[2]/EXPItemName \"Exp Potion\"", list);
		// The first use click is the exp potion, and its slice must end with level 6. The second
		// click is refused at the grade's limit.
		string used = _flow.Part("> click " + HeroFlow.Potion + "Btn_Use", "> click");
		Assert.Matches("(?s)send Packet_UseExpPotionItemReq.*recv Packet_UseExpPotionItemAck.*Level/Value \"6\"", used);
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"The hero is at the highest level for its grade. Advance the hero first. | OK\"", _flow.Output);
		Assert.Matches("(?s)send Packet_UseCardExpPotionItemReq.*recv Packet_UseCardExpPotionItemAck.*CardLevel/Value \"2\"", _flow.Output);
		string again = _flow.Part("restart", null);
		Assert.Contains("Level/Value \"6\"", again);
		Assert.Contains("CardLevel/Value \"2\"", again);
	}

	[Fact]
	public void AdvancementNeedsCardsTakesJokersAndRaisesTheGrade()
	{
		// The message keeps the client's color tag around the card count of 15.
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"Advancing needs <color=#FFFFFFFF>15</color> hero cards. | OK\"", _flow.Output);
		// Jokers fill the count to 15/15 before the advancement is started.
		Assert.Matches("(?s)send Packet_UseJokerItemReq.*recv Packet_UseJokerItemAck.*RenderView/CardNumber/Text \"15/15\"", _flow.Output);
		Assert.Matches("(?s)send Packet_UpgradeHeroReq.*recv Packet_UpgradeHeroAck.*screen opened MainPopUp_Canvas/UIA_Advancement.*Btn_Confirm/Text \"OK\"", _flow.Output);
		Assert.Contains("Current/Ability5/Value \"10\"", _flow.Output);
		Assert.Contains("MaxLevelText \"Max Lv.10\"", _flow.Part("restart", null));
	}

	[Fact]
	public void LeavingTheHeroScreensForABattleLogsNoException()
	{
		// From the first battle tab click to the restart line, which covers leaving the hero
		// screens and loading the battle.
		string left = _flow.Part("> click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle", "restart");
		Assert.Contains("scene 3 BattleScene", left);
		// The lowercase "exception" must not appear anywhere in that stretch.
		Assert.DoesNotContain("exception", left);
	}

	[Fact]
	public void GearIsEquippedFromItsListUnequippedAndAutoEquipped()
	{
		string list = _flow.Part("> show " + HeroFlow.Preview + "EquipmentList", "> click");
		Assert.Contains("UIH_EquipmentItem(Clone)/ItemName \"Leather armor\"", list);
		Assert.Contains("UIH_EquipmentItem(Clone)[2]/ItemName \"Training Armor\"", list);
		// The equip, unequip, auto equip, unequip all and auto equip requests must follow in this
		// order, each with its reply.
		Assert.Matches("(?s)send Packet_AttachEquipmentReq.*recv Packet_AttachEquipmentAck.*send Packet_DetachEquipmentReq.*recv Packet_DetachEquipmentAck"
			+ ".*send Packet_AttachEquipmentListReq.*recv Packet_AttachEquipmentListAck.*send Packet_DetachEquipmentListReq.*recv Packet_DetachEquipmentListAck.*send Packet_AttachEquipmentListReq", _flow.Output);
		string again = _flow.Part("restart", null);
		// After relogin all three pieces put on by the last auto equip are still worn.
		foreach (string name in new[] { "Iron sword", "Leather armor", "Silver ring" })
		{
			Assert.Contains("/ItemName \"" + name + "\"", again);
		}
	}

	[Fact]
	public void UnequipIsRefusedWhenTheBagHoldsFiftyPiecesOfThatKind()
	{
		// Worked numbers: the default state counts 2 unworn weapons (Weapon 2/50 below), and 48
		// more unworn weapons of key 1001 make 50. Taking off the worn sword would need a 51st
		// place.
		string pieces = "";
		for (int i = 0; i < 48; i++)
		{
			// Serial numbers 1100 to 1147; HeroNo 0 marks each piece as unworn.
			pieces += "{ \"SerialNo\": " + (1100 + i) + ", \"Key\": 1001, \"HeroNo\": 0, \"Grade\": 1, \"Level\": 1, \"Stats\": [ { \"Type\": 0, \"Value\": 20 } ], \"AddStats\": [] }, ";
		}
		string slot = HeroFlow.Slots + "/UIH_EquipmentItem";
		string output = FlowTests.Play(FlowTests.Login + "; click " + Hero + "Btn_Hero; wait 1; click " + HeroFlow.Deck + "PartySelect/Slots/Slot1/UI_HeroSettingItem/Btn_Main; wait 1; "
			+ "click " + HeroFlow.Deck + "PartySelect/Menu/UI_HeroSettingMenu/Btn_Information; wait 2; click " + HeroFlow.Preview + "Tabs/Tab_Equipment; wait 1; "
			+ "click " + slot + "/ItemPosition/UI_Hero_EquipmentSlotItem; wait 1; click " + slot + "[3]/ItemPosition/UI_Hero_EquipmentSlotItem/Menu/Btn_UnEquip; wait 1; show " + slot + "[3]/ItemName; quit", 30,
			seed: state => state.Replace("\"Equipments\": [", "\"Equipments\": [ " + pieces));

		// The refusal names the kind, Weapon, and no detach request is sent.
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"The bag has no room for another piece of this kind. Weapon | OK\"", output);
		Assert.DoesNotContain("send Packet_DetachEquipmentReq", output);
		// The slot still holds the Training Sword, so the refused unequip changed nothing.
		Assert.Contains(slot + "[3]/ItemName \"Training Sword\"", output);
	}

	[Fact]
	public void EquipmentInventoryListsUnwornGearByKindWithTheSelectedPiecesStats()
	{
		string open = _flow.Part("> show " + HeroFlow.Inventory.TrimEnd('/'), "> click");
		// The inventory counts unworn pieces by kind against a cap of 50.
		Assert.Contains("Filter_Weapon/Text \"Weapon (2/50)\"", open);
		Assert.Contains("Filter_Accessory/Text \"Accessory (2/50)\"", open);
		Assert.Contains("Content/UI_EquipmentItem(Clone)[2] [click]", open);
		Assert.Contains("Info/ItemName \"Iron sword\"", open);
		Assert.Contains("Info/Status_01/Text \"20\"", open);
		Assert.Contains("UI_EquipmentItem(Clone)[2] [click]", _flow.Part("> show " + HeroFlow.Pieces + "Content", "> click"));
		string menu = _flow.Part("> show " + HeroFlow.Pieces + "Menu", "> click");
		Assert.Contains("Btn_Upgrade/Text \"Upgrade\"", menu);
		Assert.Contains("Btn_Decomposition/Text \"Break down\"", menu);
		Assert.Contains("Btn_StatChange/Text \"Change options\"", menu);
	}

	[Fact]
	public void EquipmentLevelUpAndUpgradeTakeGoldAndStonesAndAreKept()
	{
		// The armor level up is refused for lack of stones before any request is sent.
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"You need 10 more Enhance stone. | OK\"", _flow.Output);
		// The upgrade popup shows each stat before and after, the material counts as owned/needed,
		// and the gold cost.
		Assert.Contains("screen opened " + HeroFlow.Upgrade + " \"+5 | Oak bow | Attack | 40 | 24 | Defense | 6 | 0 | Dodge | 3% | 0% | The next grade opens one more option. | Materials | 30/5 | 3/1 | Upgrade | 3,000\"", _flow.Output);
		// The first messagebox Yes is the weapon upgrade's confirmation, since the login's Yes
		// uses the system message canvas path.
		string upgraded = _flow.Part("> click MainPopUp_Canvas/UI_Messagebox/Btn_Yes", "> click");
		Assert.Matches("(?s)send Packet_EnhanceEquipmentReq.*recv Packet_EnhanceEquipmentAck", upgraded);
		Assert.Contains("UX_ItemUpgradeStatusItem[4]/Name \"Critical\"", upgraded);
		Assert.Contains("Btn_Upgrade/Text \"Level up\"", upgraded);
		Assert.Contains("Amount \"25/3\"", upgraded);
		// .*? keeps each step as close as possible to the one before it, so the Current 24 and
		// Result 28 values are read from the level up that follows the request.
		Assert.Matches("(?s)screen opened " + HeroFlow.Upgrade + " \"\\+1 \\| Iron sword \\| Attack \\| 20 \\| 24 .*?send Packet_LevelUpEquipmentReq.*?recv Packet_LevelUpEquipmentAck"
			+ ".*?UX_ItemUpgradeStatusItem/Current \"24\".*?UX_ItemUpgradeStatusItem/Result \"28\".*?Amount \"22/3\".*?Btn_Upgrade/Cost \"600\"", _flow.Output);
		// After relogin the upgraded bow, with attack 24, is the selected piece.
		string again = _flow.Part("restart", null);
		Assert.Contains("Info/ItemName \"Oak bow\"", again);
		Assert.Contains("Info/Status_01/Text \"24\"", again);
	}

	[Fact]
	public void OptionChangeRollsNewOptionsThatAreKeptAndChecksTheGold()
	{
		Assert.Contains("screen opened " + HeroFlow.Options + " \"+1 | Oak bow | Defense | 6 | Dodge | 3% | Critical | 1% | Change options | 1,500\"", _flow.Output);
		// The first Change click of the first run rolls new options, shown as Dodge and Block
		// before Keep is pressed.
		string rolled = _flow.Part("> click " + HeroFlow.Options + "/Btn_Change", "> click");
		Assert.Matches("(?s)send Packet_SetChangeAddStatEquipmentReq.*recv Packet_SetChangeAddStatEquipmentAck", rolled);
		Assert.Contains("Slot1/OptionPosition/UX_ItemOptionStatusItem/Name \"Dodge\"", rolled);
		Assert.Contains("Slot2/OptionPosition/UX_ItemOptionStatusItem/Name \"Block\"", rolled);
		Assert.Contains("Btn_Confirm/Text \"Keep\"", rolled);
		Assert.Matches("(?s)send Packet_ChangeAddStatEquipmentReq.*recv Packet_ChangeAddStatEquipmentAck", _flow.Part("> click " + HeroFlow.Options + "/Btn_Confirm", "> click"));
		// The ring's change is refused: the box shows the gold held against the gold needed.
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"Not enough gold. (5,200/50,000) Get more gold? | Yes | No\"", _flow.Output);
		// After relogin the kept options are listed in order as Status_02 to Status_04.
		string again = _flow.Part("restart", null);
		Assert.Contains("Info/Status_02/Desc \"Dodge\"", again);
		Assert.Contains("Info/Status_03/Desc \"Block\"", again);
		Assert.Contains("Info/Status_04/Desc \"Critical\"", again);
	}

	[Fact]
	public void JewelUpgradeTakesGoldAndDustRaisesASkillThenTheStatAndIsKept()
	{
		string open = _flow.Part("> show " + HeroFlow.Jewels.TrimEnd('/'), "> click");
		Assert.Contains("Filter_Emerald/Text \"Emerald (3/100)\"", open);
		Assert.Contains("UI_JewelItem(Clone)[3] [click]", open);
		Assert.Contains("Info/Slot/Name \"Head\"", open);
		Assert.Contains("Info/Stat/Value \"13\"", open);
		Assert.Contains("Btn_Upgrade/Text \"Upgrade\"", _flow.Part("> show " + HeroFlow.JewelGrid + "Menu", "> click"));
		// Materials read 4/2, owned over needed.
		Assert.Contains("screen opened " + HeroFlow.JewelUpgrade + " \"Emerald | +1 | Materials | 4/2 | Upgrade | 800\"", _flow.Output);
		string upgraded = _flow.Part("> click " + HeroFlow.JewelUpgrade + "/Btn_Upgrade", "> click");
		Assert.Matches("(?s)send Packet_EnhanceJewelReq.*recv Packet_EnhanceJewelAck.*Skills/Skill2/PrevLevel/Level/LevelText \"\\+1\".*Btn_Confirm/Text \"OK\"", upgraded);
		string next = _flow.Part("> click " + HeroFlow.JewelUpgrade + "/Btn_Confirm", "> click");
		Assert.Contains("Stat/PrevNumber \"13\"", next);
		Assert.Contains("Stat/NextNumber \"18\"", next);
		// Worked numbers: the upgrade used 2 of the 4 dust, leaving 2, and the next upgrade needs
		// 3. Hence 2/3 here, and the later box asks for 3 - 2 = 1 more.
		Assert.Contains("Amount \"2/3\"", next);
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"You need 1 more Jewel dust. | OK\"", _flow.Output);
		// Only the second run shows the jewel panel's Info, so this slice lies in the second run.
		string again = _flow.Part("> show " + HeroFlow.Jewels + "Info", null);
		Assert.Contains("Info/Skills/Skill2/Level/LevelText \"+1\"", again);
	}

	[Fact]
	public void CardCountButtonShowsTheHerosCardStatsTooltip()
	{
		// The tooltip opened by the card count button in the second run; its stats are joined by
		// spaces.
		string shown = _flow.Part("> click " + HeroFlow.Preview + "RenderView/Btn_CardAmount", "> click");
		Assert.DoesNotContain("exception", shown);
		Assert.Contains("UX_Global_Tooltip/Anchor/UIB_HeroCardMultiStatToolTip/BG/Name \"Lancer\"", shown);
		Assert.Contains("UIB_HeroCardMultiStatToolTip/BG/StatLabel1 \"Attack Defense Magic defense HP \"", shown);
		Assert.Contains("UIB_HeroCardMultiStatToolTip/BG/StatValue1 \"64.5 13.8 9.4 568\"", shown);
	}

	[Fact]
	public void ReachSkillPopupDescribesTheAttackItRaises()
	{
		// The Passive1 popup appears only in the second run.
		Assert.Contains("screen opened " + HeroFlow.Skill + " \"Reach | Lv.1 | Passive | Range 1 | Raises attack. | Attack up | Raise | 5% | 6% | Level up | 200\"", _flow.Part("restart", null));
	}

	[Fact]
	public void SkillIconLevelUpButtonLevelsTheSkillUp()
	{
		// The icon shows Lv.1 before its own level up button is pressed.
		Assert.Contains("Skill/Active1/Level \"Lv.1\"", _flow.Part("> show " + HeroFlow.Ability + "Skill/Active1/Level", "> click"));
		// The slice runs to the end of the log. The level up must finish without opening the skill
		// popup and must leave the icon at Lv.2.
		string up = _flow.Part("> click " + HeroFlow.Ability + "Skill/Active1/Btn_LevelUp", null);
		Assert.Matches("(?s)send Packet_LevelUpSkillReq.*recv Packet_LevelUpSkillAck", up);
		Assert.DoesNotContain("screen opened " + HeroFlow.Skill, up);
		Assert.Contains("Skill/Active1/Level \"Lv.2\"", up);
	}
}
