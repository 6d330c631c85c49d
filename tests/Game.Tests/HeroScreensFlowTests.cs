/*
 * Two xUnit fixtures each script one play session as a list of click, wait, show and quit
 * commands, join it with "; ", and pass it with a second-login script to FlowTests.Play, keeping
 * the returned log in Output. Through IClassFixture, each test class shares one fixture instance,
 * so a session runs once and every fact only reads its log. Facts cut the log with Part, between
 * marker lines such as "> show …" and the next "> click", or from "restart" for the second login.
 * They assert the order of sent and received packets, the texts of opened screens, and the values
 * shown before and after the new login. The path constants are shared by the scripts and the
 * assertions, so both name the same objects.
 */
using System;
using Xunit;

/// <summary>
/// One player run through the hero jobs of the talent, story book, ranking, preference, inventory
/// and costume screens, then a second login on the same server state; each job asserts on
/// its own part of the output.
/// </summary>
public class HeroScreensFlow
{
	/// <summary>
	/// Prefixes end in a slash so that names can be appended to them, and TrimEnd('/') turns one
	/// into the path of the object itself for a click or show. A "[n]" suffix addresses the nth
	/// sibling of that name, as the costume fact reads UX_CostumeItem before UX_CostumeItem[2].
	/// </summary>
	internal const string Battle = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/";
	internal const string Hero = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/";
	internal const string Owned = Hero + "Attach/UI_Hero_ListPanel/Scroll/Viewport/Content/UX_HeroGroupItem(Clone)[2]/";
	internal const string Preview = "MainPopUp_Canvas/UIH_HeroPreview/Popup/";
	internal const string Story = Preview + "InfoPanel/UI_HeroPreview_HeroStory/";
	/// <summary>
	/// Items also prefixes Box, whose index is counted when the type is first used. It reads
	/// state.json from the test output folder, keeps the text from "Items": [ up to the first ],
	/// and counts the "SerialNo" keys in it. With three such keys, Box ends in
	/// UI_InventoryItem(Clone)[3]/. If state.json cannot be read, the type initializer throws, and
	/// every use of this class fails.
	/// </summary>
	internal const string Items = Hero + "Attach/UI_Hero_MaterialPanel/";
	// The list sorts random boxes last: the seed's supply box is the last of the seed player's items.
	internal static readonly string Box = Items + "Scroll/Viewport/Content/UX_InventoryGroupItem_NoTitleBar(Clone)/Content/UI_InventoryItem(Clone)["
		+ System.Text.RegularExpressions.Regex.Matches(System.Text.RegularExpressions.Regex.Match(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "state.json")), "\"Items\": \\[[^\\]]*").Value, "\"SerialNo\"").Count + "]/";
	/// <summary>
	/// The item menu hangs under the group's Menu node, not under the clicked item, so the script
	/// shows and clicks it through this separate prefix.
	/// </summary>
	internal const string ItemMenu = Items + "Scroll/Viewport/Content/UX_InventoryGroupItem_NoTitleBar(Clone)/Menu/UI_ItemMenu/";
	/// <summary>
	/// This is one "; "-joined string, so it can be a single element of steps, whose elements are
	/// later joined the same way, and it can also be spliced into the second-login script
	/// unchanged.
	/// </summary>
	internal const string OpenPreview = "click " + Hero + "Btn_Hero; wait 1; click " + Owned + "Content/UI_HeroSettingItem(Clone)/Btn_Main; wait 1; click " + Owned + "Menu/UI_HeroSettingMenu/Btn_Information; wait 2";
	internal const string OpenStory = "click " + Preview + "Tabs/Tab_HeroStory; wait 2";
	internal const string OpenCostume = "click " + Preview + "Tabs/Tab_Costume; wait 2";
	internal const string Preference = "MainPopUp_Canvas/UX_HeroPreferencePopup/";
	internal const string Lobby = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/ActivityMenuList/";
	internal const string Ranking = "MainPopUp_Canvas/UI_HeroRankingPopup/";
	internal const string Talent = "MainPopUp_Canvas/UI_TalentPointPopup/";
	internal const string Talents = Talent + "Scroll/Viewport/Content/";
	/// <summary>
	/// The list feeds both TalentTabs and the per-class loop of a fact, so a class added here is
	/// also scripted and asserted.
	/// </summary>
	internal static readonly string[] TalentClasses = { "RangeAttacker", "Supporter", "MeleeHybrider", "RangeHybrider" };
	/// <summary>
	/// For each class this emits a tab click, a wait, and shows of the third item's AbilityType and
	/// the first item's level. Every chunk ends in "; ", so the result concatenates straight before
	/// the next command.
	/// </summary>
	internal static readonly string TalentTabs = string.Concat(Array.ConvertAll(TalentClasses, c => "click " + Talent + "Classes/" + c + "; wait 1; show " + Talents + "UI_TalentPointItem[3]/AbilityType; show " + Talents + "UI_TalentPointItem/TalentLevel/Text; "));
	internal const string Costume = Preview + "InfoPanel/UI_HeroPreview_Costume/";
	internal const string Costumes = Preview + "CostumeList/Viewport/Content/UX_CostumeGroupItem(Clone)/Content/";
	internal const string JewelPanel = Hero + "Attach/UI_Hero_JewelPanel/";
	internal const string JewelItem = JewelPanel + "Scroll/Viewport/Content/UX_JewelGroupItem_NoTitleBar(Clone)/";
	internal const string JewelUpgrade = "MainPopUp_Canvas/UX_JewelryUpgradePopup/";
	internal const string Ability = Preview + "InfoPanel/UI_HeroPreview_Ability/Scroll/Content/";
	internal const string SkillPopup = "MainPopUp_Canvas/UIH_SkillPopup/";
	internal const string Jewels = Preview + "CostumeJewelList/Viewport/Content/UX_JewelItemCostumeGroupItem(Clone)/Content/";

	/// <summary>
	/// This is the full log of both logins. It is set once in the constructor and read by every
	/// fact of the class.
	/// </summary>
	public readonly string Output;

	public HeroScreensFlow()
	{
		// Order matters twice over: each step acts on a screen an earlier one opened, and facts
		// match packet and popup order across the whole log with (?s) regexes.
		string[] steps =
		{
			FlowTests.Login,
			// the items, then one supply box opened from its menu
			"click " + Hero + "Btn_Inventory", "wait 2", "show " + Items + "Info", "click " + Box.TrimEnd('/'), "wait 1", "show " + ItemMenu.TrimEnd('/'),
			"click " + ItemMenu + "Btn_Open", "wait 2", "click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm", "wait 1", "show " + Box + "Amount",
			// a Ruby and a Sapphire of the shop (the last of their kinds) each one grade up
			"click " + Hero + "Btn_Jewel", "wait 2", "click " + JewelPanel + "Toggle_Filter/Filter_Ruby", "wait 1", "click " + JewelItem + "Content/UI_JewelItem(Clone)[2]", "wait 1",
			"click " + JewelItem + "Menu/UI_JewelItemMenu/Btn_Upgrade", "wait 1", "click " + JewelUpgrade + "Btn_Upgrade", "wait 4", "click " + JewelUpgrade + "Btn_Confirm", "wait 1", "click " + JewelUpgrade + "Btn_Close", "wait 1",
			"click " + JewelPanel + "Toggle_Filter/Filter_Sapphire", "wait 1", "click " + JewelItem + "Content/UI_JewelItem(Clone)[2]", "wait 1",
			"click " + JewelItem + "Menu/UI_JewelItemMenu/Btn_Upgrade", "wait 1", "click " + JewelUpgrade + "Btn_Upgrade", "wait 4", "click " + JewelUpgrade + "Btn_Confirm", "wait 1", "click " + JewelUpgrade + "Btn_Close", "wait 1",
			// a mistake: the jewel button of a part with no costume; the Lancer (first of the list) wears the helm, then the hood for it (an exchange), hides the head and looks full screen
			OpenPreview, OpenCostume, "click " + Costume + "Parts/Parts_Body/Btn_OptionEquip", "wait 1", "show MainUITop_Canvas/UX_Global_Top/AnimationAnchor",
			"click " + Costume + "Parts/Parts_Head", "wait 2", "show " + Costumes.TrimEnd('/'), "click " + Costumes + "UX_CostumeItem", "wait 1", "click " + Costumes + "UX_CostumeItem/Btn_Equip", "wait 2",
			"click " + Preview + "Tabs/Tab_Costume", "wait 2", "click " + Costume + "Parts/Parts_Head", "wait 2", "click " + Costumes + "UX_CostumeItem[2]", "wait 1", "click " + Costumes + "UX_CostumeItem[2]/Btn_Equip", "wait 2",
			"click " + Preview + "Tabs/Tab_Costume", "wait 2", "click " + Costume + "Parts/Parts_Head/Hide", "wait 2", "click " + Preview + "Tabs/Tab_Costume", "wait 2",
			"click " + Costume + "Btn_Preview", "wait 2", "click MainPopUp_Canvas/UIH_CostumePreview/Btn_Close", "wait 1",
			// an emerald into the hood
			"click " + Costume + "Parts/Parts_Head/Btn_OptionEquip", "wait 2", "show " + Jewels.TrimEnd('/'), "click " + Jewels + "UX_JewelItemCostume", "wait 1", "click " + Jewels + "UX_JewelItemCostume/Menu/Btn_Equip", "wait 2",
			"show " + Jewels.TrimEnd('/'),
			// the Lancer's story: the first chest's rewards bring the Mage and its new story book; the next hero has no story
			OpenStory, "show " + Story + "Scroll", "click " + Story + "Chests/Chest1", "wait 2", "click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm", "wait 3",
			"click MainPopUp_Canvas/UI_HeroStoryNoticePopup/Btn_Confirm", "wait 1", "show " + Story + "Chests/Chest1/Step", "click " + Preview + "Btn_Next", "wait 2",
			"show " + Story + "Lock",
			// the Sorcerer's attack and skill, then the Hunter's skill
			"click " + Preview + "Btn_Next", "wait 1", "click " + Preview + "Tabs/Tab_Ability", "wait 2", "show " + Preview + "HeroName", "show " + Ability + "Stats",
			"click " + Ability + "Skill/Active1", "wait 1", "click " + SkillPopup + "Btn_Close", "wait 1", "click " + Preview + "Btn_Next", "wait 1", "click " + Preview + "Btn_Next", "wait 2",
			"click " + Ability + "Skill/Active1", "wait 1", "click " + SkillPopup + "Btn_Close", "wait 1",
			"click " + Preview + "Btn_X", "wait 1", "click " + Hero + "Btn_Lobby", "wait 2",
			// one more Defense and one HP level, the MeleeAttacker's HP and Critical and a RangeHybrider talent, kept on closing; the top bar's button opens the talents again
			"click " + Lobby + "Btn_Activity", "wait 1", "click " + Lobby + "MenuList/Btn_Talent", "wait 1", "show " + Talent + "TalentPoint",
			"click " + Talents + "UI_TalentPointItem/Btn_LevelUp", "click " + Talents + "UI_TalentPointItem[2]/Btn_LevelUp",
			"click " + Talent + "Classes/MeleeAttacker", "wait 1", "click " + Talents + "UI_TalentPointItem[2]/Btn_LevelUp", "click " + Talents + "UI_TalentPointItem[3]/Btn_LevelUp",
			"click " + Talent + "Classes/RangeHybrider", "wait 1", "click " + Talents + "UI_TalentPointItem/Btn_LevelUp", "click " + Talent + "Classes/Defender", "wait 1", "click " + Talent + "Btn_Close", "wait 1",
			"click MainPopUp_Canvas/UI_Messagebox/Btn_Yes", "wait 1", "click MainUITop_Canvas/UX_Global_Top/PlayerInfo/Btn_Talent", "wait 1", "click " + Talent + "Btn_Close",
			"click " + Lobby + "Btn_Activity", "wait 1",
			// the outpost ranking
			"click " + Lobby + "Btn_Activity", "wait 1", "click " + Lobby + "MenuList/Btn_Ranking", "wait 1", "click " + Ranking + "Tabs/Viewport/Grid/Btn_Filter[2]", "wait 1",
			"show " + Ranking + "Scroll", "show " + Ranking + "MyRank", "click " + Ranking + "Btn_Close",
			// the arena's favourite heroes
			"click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle", "wait 2", "click " + Battle + "Btn_Arena", "wait 1",
			"click " + Battle + "Attach/UI_Mission_ArenaPanel/Btn_HeroPreference", "wait 1", "click " + Preference + "Btn_Close",
			"quit",
		};
		// The second login revisits each changed object (talents per class, the worn head costume
		// and its jewel, the story chest step, the box amount), so facts can check that the server
		// kept them.
		string again = FlowTests.Login + "; click MainUITop_Canvas/UX_Global_Top/PlayerInfo/Btn_Talent; wait 1; click " + Talent + "Classes/MeleeAttacker; wait 1; show " + Talents.TrimEnd('/') + "; " + TalentTabs + "click " + Talent + "Btn_Close; " + OpenPreview + "; " + OpenCostume + "; show " + Costume + "Parts/Parts_Head; click " + Costume + "Parts/Parts_Head; wait 2; show " + Costumes.TrimEnd('/')
			+ "; click " + Costume + "Parts/Parts_Head/Btn_OptionEquip; wait 2; show " + Jewels.TrimEnd('/') + "; " + OpenStory + "; show " + Story + "Chests/Chest1/Step; click " + Preview + "Btn_X; wait 1; click " + Hero + "Btn_Inventory; wait 2; show " + Box + "Amount; quit";
		// Because the fixture is built once per test class, an exception here fails every fact of
		// HeroScreensFlowTests.
		Output = FlowTests.Play(string.Join("; ", steps), 120, 0, again);
	}

	/// <summary>
	/// The output from the line that starts with from up to the next line that starts with to.
	/// </summary>
	internal string Part(string from, string to)
	{
		// This passes this fixture's Output to the shared HeroFlow.Part, so the markers mean the
		// same in both fixtures.
		return HeroFlow.Part(Output, from, to);
	}
}

/// <summary>
/// xUnit makes a new instance of this class per fact but injects the same HeroScreensFlow each
/// time.
/// </summary>
public class HeroScreensFlowTests : IClassFixture<HeroScreensFlow>
{
	readonly HeroScreensFlow _flow;

	public HeroScreensFlowTests(HeroScreensFlow flow)
	{
		_flow = flow;
	}

	[Fact]
	public void ItemsTabListsTheItemsAndABoxOpensIntoItsRewardsAndIsKeptOneLess()
	{
		// Without (?s), ".*" stops at a newline, so ItemDesc must be on the line right after
		// ItemName, and both must be non-empty.
		Assert.Matches("Info/ItemName \"[^\"]+\"\n.*Info/ItemDesc \"[^\"]+\"", _flow.Part("> show " + HeroScreensFlow.Items + "Info", "> click"));
		string menu = _flow.Part("> show " + HeroScreensFlow.ItemMenu.TrimEnd('/'), "> click");
		Assert.Contains("Btn_Open/Text \"Open\"", menu);
		// "Open 3" in the menu gives the stack before opening. After one box is opened, the stack
		// shows x2 (3 − 1), both at once and after the new login.
		Assert.Contains("Btn_GroupOpen/Text \"Open 3\"", menu);
		// (?s) lets ".*" cross lines, so this checks that the request precedes the gold, item, box
		// and reward acks and then the popup. The "\\|" escapes are needed because "|" separates
		// the popup's texts and is a regex operator.
		Assert.Matches("(?s)send Packet_OpenRandomBoxItemReq.*recv Packet_AddGoldAck.*recv Packet_AddItemAck.*recv Packet_OpenRandomBoxItemAck.*recv Packet_RewardAck"
			+ ".*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Opened from the box \\| x500 \\| x2 \\| OK\"", _flow.Output);
		Assert.Contains(HeroScreensFlow.Box + "Amount \"x2\"", _flow.Part("> show " + HeroScreensFlow.Box + "Amount", "> click"));
		Assert.Contains(HeroScreensFlow.Box + "Amount \"x2\"", _flow.Part("restart", null));
	}

	[Fact]
	public void CostumeIsWornThenExchangedItsPartHiddenAndShownFullScreenAndKeptAfterANewLogin()
	{
		// The head costumes are listed helm first, then hood.
		Assert.Matches("(?s)UX_CostumeItem/Name \"Knight's Helm\".*UX_CostumeItem\\[2\\]/Name \"Lancer's Hood\"", _flow.Part("> show " + HeroScreensFlow.Costumes.TrimEnd('/'), "> click"));
		// Equipping the hood on a part that already wears the helm sends an exchange request, not
		// a second equip. The hiding of the head follows as a view-option request before the
		// preview popup opens.
		Assert.Matches("(?s)send Packet_EquipCostumeReq.*recv Packet_EquipCostumeAck.*send Packet_ExchangeCostumeReq.*recv Packet_ExchangeCostumeAck.*send Packet_SetCostumeViewOptionReq.*recv Packet_SetCostumeViewOptionAck"
			+ ".*screen opened MainPopUp_Canvas/UIH_CostumePreview \"Lancer \\| Confirm\"", _flow.Output);
		string again = _flow.Part("restart", null);
		// After the new login, the head part's Hide control still reads as the first run left it.
		Assert.Contains("Parts_Head/Hide [click] [off]", again);
		// The "\n" right after EquipMark means that line carries no text. Only the hood has the
		// mark, and the helm has none, so the exchange replaced it.
		Assert.Matches("UX_CostumeItem\\[2\\]/EquipMark\n", again);
		Assert.DoesNotContain("UX_CostumeItem/EquipMark", again);
	}

	[Fact]
	public void CostumeJewelIsSetIntoTheWornHoodAndKeptAfterANewLoginButNotIntoAPartWithNoCostume()
	{
		// The AnimationAnchor show comes right after the Body part's jewel button, so its text is
		// the message for a part with no costume.
		Assert.Contains("Text \"Put on a costume first to set a jewel in it.\"", _flow.Part("> show MainUITop_Canvas/UX_Global_Top/AnimationAnchor", "> click"));
		// Regex.Escape is needed because the path holds "(Clone)" parentheses. "[^>]*" keeps each
		// later match inside this show block, since the next command line starts with ">".
		Assert.Matches("(?s)send Packet_EquipJewelReq.*recv Packet_EquipJewelAck.*> show " + System.Text.RegularExpressions.Regex.Escape(HeroScreensFlow.Jewels.TrimEnd('/'))
			+ "\n.*UX_JewelItemCostume/Name \"Lancer's Emerald\"\n[^>]*UX_JewelItemCostume/EquipMark\n[^>]*UX_JewelItemCostume\\[2\\]/Name \"Emerald\"", _flow.Output);
		string again = _flow.Part("restart", null);
		// An Icon under the head's jewel button after the new login means the jewel stayed set.
		Assert.Contains("Parts_Head/Btn_OptionEquip/Icon", again);
		Assert.Contains("UX_JewelItemCostume/Name \"Lancer's Emerald\"", again);
	}

	[Fact]
	public void StoryChestGivesItsRewardsMovesTheStoryOnAndIsKeptAfterANewLogin()
	{
		// The slice runs from the story scroll show to the next click, so only the speech boxes
		// shown before the chest was opened are checked.
		string story = _flow.Part("> show " + HeroScreensFlow.Story + "Scroll", "> click");
		Assert.Contains("UI_HeroStorySpeechBox(Clone)/Left/Speech \"My spear was forged for one promise.\"", story);
		Assert.Contains("UI_HeroStorySpeechBox(Clone)[2]/Right/Name \"Swordman\"", story);
		// The hero is added before the story update and the reward ack, and the notice popup
		// follows the reward popup.
		Assert.Matches("(?s)send Packet_ReceiveHeroStoryRewardReq.*recv Packet_AddHeroAck.*recv Packet_UpdateHeroStoryAck.*recv Packet_RewardAck.*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Hero story rewards \\| x300 \\| Lv.1"
			+ ".*screen opened MainPopUp_Canvas/UI_HeroStoryNoticePopup \"A new story book opened! \\| Ashes of the Mage", _flow.Output);
		// Chest1 moves to step 1 of 2 once claimed, and the same text is read again after the new
		// login.
		Assert.Contains("Chest1/Step \"(1/2)\"", _flow.Part("> show " + HeroScreensFlow.Story + "Chests/Chest1/Step", "> click"));
		// This Lock text is read after Btn_Next, so it belongs to the next hero, not the Lancer.
		Assert.Contains("Lock/Text \"This hero has no story yet.\"", _flow.Part("> show " + HeroScreensFlow.Story + "Lock", "> click"));
		Assert.Contains("Chest1/Step \"(1/2)\"", _flow.Part("restart", null));
	}

	[Fact]
	public void TalentLevelsSpendTheirPointsAndAreKeptAfterANewLogin()
	{
		// The first run starts with 11 points. Five level-ups are clicked (two default-tab
		// talents, two MeleeAttacker talents, one RangeHybrider talent), so 11 − 5 leaves 6.
		Assert.Contains("TalentPoint \"Talent points left: 11\"", _flow.Part("> show " + HeroScreensFlow.Talent + "TalentPoint", "> click"));
		// The close asks to save. Yes sends the upgrade, and reopening from the top bar must
		// already show 6 points and Defense at Lv.2/5.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_Messagebox \"Save the talent points you spent\\? \\| Yes \\| No\".*send Packet_UpgradePlayerTalentInfoReq.*recv Packet_UpgradePlayerTalentInfoAck"
			+ ".*> click MainUITop_Canvas/UX_Global_Top/PlayerInfo/Btn_Talent\n.*screen opened " + HeroScreensFlow.Talent.TrimEnd('/') + " \"[^\"]*Talent points left: 6 \\| Defense \\| \\+10 \\| Lv.2/5", _flow.Output);
		// The second login opens the same screen, so the same text, extended through HP at Lv.1/5,
		// proves that the server stored the spend.
		Assert.Matches("screen opened " + HeroScreensFlow.Talent.TrimEnd('/') + " \"[^\"]*Talent points left: 6 \\| Defense \\| \\+10 \\| Lv.2/5 \\| 2 \\| Up \\| HP \\| \\+50 \\| Lv.1/5", _flow.Part("restart", null));
	}

	[Fact]
	public void MeleeAttackerTalentIsKeptOnItsOwnClassAfterANewLogin()
	{
		string melee = _flow.Part("restart", null);
		// The search starts at the whole-list show, which the second login makes on the
		// MeleeAttacker tab, and stops at the next click, so the second and third items are read
		// for that class only.
		melee = melee.Substring(melee.IndexOf("> show " + HeroScreensFlow.Talents.TrimEnd('/'), StringComparison.Ordinal));
		Assert.Matches("UI_TalentPointItem/AbilityType \"Attack\"\n[^>]*UI_TalentPointItem\\[2\\]/AbilityType \"HP\"\n[^>]*\\[2\\]/AbilityValue \"\\+50\"\n[^>]*\\[2\\]/TalentLevel/Text \"Lv.1/5\""
			+ "[^>]*UI_TalentPointItem\\[3\\]/AbilityType \"Critical\"", melee.Substring(0, melee.IndexOf("> click", StringComparison.Ordinal)));
	}

	[Fact]
	public void MeleeAttackerCriticalRisesWithItsUpButtonAndIsKeptAfterANewLogin()
	{
		// When a clicked object was not active, the log names it with "no active object", so this
		// line's absence means the Critical up button was live.
		Assert.DoesNotContain("no active object " + HeroScreensFlow.Talents + "UI_TalentPointItem[3]/Btn_LevelUp", _flow.Output);
		Assert.Matches("UI_TalentPointItem\\[3\\]/AbilityType \"Critical\"\n[^>]*\\[3\\]/AbilityValue \"\\+1\"\n[^>]*\\[3\\]/TalentLevel/Text \"Lv.1/5\"", _flow.Part("restart", null));
	}

	[Fact]
	public void EveryClassTabListsItsTalentsAndARaisedOneIsKeptAfterANewLogin()
	{
		string again = _flow.Part("restart", null);
		foreach (string c in HeroScreensFlow.TalentClasses)
		{
			// The "\n" ends the match at the click line, so a tab click is not matched by a longer
			// path starting with the same text.
			string tab = again.Substring(again.IndexOf("> click " + HeroScreensFlow.Talent + "Classes/" + c + "\n", StringComparison.Ordinal));
			// Starting the search at index 1 skips the "> click" at position 0 of the slice
			// itself, so the tab ends at the following click.
			tab = tab.Substring(0, tab.IndexOf("> click", 1, StringComparison.Ordinal));
			Assert.Matches("UI_TalentPointItem\\[3\\]/AbilityType \"[^\"]+\"", tab);
			// Only RangeHybrider had its first talent raised, once, so it reads Lv.1/5, and every
			// other listed class reads Lv.0/5.
			Assert.Contains("UI_TalentPointItem/TalentLevel/Text \"Lv." + (c == "RangeHybrider" ? 1 : 0) + "/5\"", tab);
		}
	}

	[Fact]
	public void RubyAndSapphireUpgradeWithTheirCostShown()
	{
		// Each upgrade popup's texts must precede its enhance request and ack, first for the Ruby
		// and then for the Sapphire.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UX_JewelryUpgradePopup \"Ruby \\| \\+1 \\| Materials \\| 4/2 \\| Upgrade \\| 800\".*send Packet_EnhanceJewelReq.*recv Packet_EnhanceJewelAck"
			+ ".*screen opened MainPopUp_Canvas/UX_JewelryUpgradePopup \"Sapphire \\| HP \\| 30 \\| 35 \\| Materials \\| 2/1 \\| Upgrade \\| 400\".*send Packet_EnhanceJewelReq.*recv Packet_EnhanceJewelAck", _flow.Output);
		// This scans the whole log, both logins included.
		Assert.DoesNotContain("NullReferenceException", _flow.Output);
	}

	[Fact]
	public void MagicHeroInfoShowsItsMagicAttack()
	{
		string stats = _flow.Part("> show " + HeroScreensFlow.Preview + "HeroName", "> click");
		// The hero here is reached by Btn_Next from the Lancer's story, then the Ability tab.
		Assert.Contains("HeroName \"Lv.3 Sorcerer\"", stats);
		// The value must start with a digit from 1 to 9, so zero or a missing number fails.
		Assert.Matches("(?s)Stats/Attack \"Magic attack\".*Stats/Value \"[1-9]", stats);
	}

	[Fact]
	public void SkillPopupsOfTheSorcererAndTheHunterShowNameDescriptionAndEffects()
	{
		// Contains takes the text literally, so the pipes here need no escaping.
		Assert.Contains("screen opened MainPopUp_Canvas/UIH_SkillPopup \"Chaos orb | Lv.1 | Cool time 10s | Range 5 | An orb that bursts on an area. | Damage | Damage | 160% | 170% | Area | 3 | Level up | 200\"", _flow.Output);
		Assert.Contains("screen opened MainPopUp_Canvas/UIH_SkillPopup \"Volley | Lv.1 | Cool time 10s | Range 5 | Arrows hit every enemy in an area. | Damage | Damage | 150% | 160% | Area | 3 | Level up | 200\"", _flow.Output);
	}

	[Fact]
	public void RankingOutpostTabRanksThePlayersByTheirBestOutpostScore()
	{
		string board = _flow.Part("> show " + HeroScreensFlow.Ranking + "Scroll", "> click");
		// The first row gives rank 1 with 900, and the player is the third row with 260.
		Assert.Matches("(?s)Content/UI_HeroRankingItem/Rank \"Rank 1\".*Content/UI_HeroRankingItem/Normal/Name \"Bruno\".*Content/UI_HeroRankingItem/Normal/Score \"900\""
			+ ".*UI_HeroRankingItem\\[3\\]/Normal/Name \"Tester\".*UI_HeroRankingItem\\[3\\]/Normal/Score \"260\"", board);
		// The MyRank block must agree with the player's row position in the board.
		Assert.Contains("MyRank/Rank \"Rank 3\"", _flow.Part("> show " + HeroScreensFlow.Ranking + "MyRank", "> click"));
	}

	[Fact]
	public void PreferenceListsTheHeroesOfTheModesDecksMostUsedFirst()
	{
		// Entries are numbered from 1 and the points never rise down the list. Ties, as with the
		// two 6-point entries, keep the order shown.
		Assert.Matches("(?s)send Packet_GetFavoriteHeroRankArenaReq.*recv Packet_GetFavoriteHeroRankArenaAck.*screen opened " + HeroScreensFlow.Preference.TrimEnd('/')
			+ " \"Favourites \\| 1 \\| Swordman \\| 6 pts \\| 2 \\| Archer \\| 6 pts \\| 3 \\| Guardian \\| 2 pts \\|", _flow.Output);
	}
}

/// <summary>
/// Tester at level 2, a level below Supporter's Recovery talent, and his Archer 10 exp short of level 5:
/// the arena, world boss and adventure decks set in the Heroes tab, a time leap that gives level 3 with
/// its talent point, Recovery raised on the kept talent screen and its icon's text, a won stage 1-1 that
/// gives the heroes exp and card exp and shows their level bars; a second login on the same state.
/// </summary>
public class HeroExpFlow
{
	/// <summary>
	/// This is appended to a deck slot path to show the level of the hero placed there.
	/// </summary>
	internal const string Slot = "/UI_HeroSettingItem/HeroPosition/UI_HeroCommonItem/Level";
	internal const string Result = "UI_Canvas_Base/UIB_BattleResult/ResultPanel";
	internal const string Bars = "UI_Canvas_Base/UIB_Battle2/UIB_BattleResultInfo";
	internal const string LevelUp = "MainPopUp_Canvas/UI_PlayerLevelUp";
	/// <summary>
	/// Recovery is the third talent item, and OpenTalents switches to Supporter before showing it.
	/// </summary>
	internal const string Recovery = HeroScreensFlow.Talents + "UI_TalentPointItem[3]";
	internal const string Tooltip = "MainUITop_Canvas/UX_Global_Tooltip";
	/// <summary>
	/// This runs twice, first while Recovery is locked at player level 2, then after the time
	/// leap's level-up, and each run shows the point total and the item.
	/// </summary>
	internal const string OpenTalents = "click MainUITop_Canvas/UX_Global_Top/PlayerInfo/Btn_Talent; wait 1; show " + HeroScreensFlow.Talent + "TalentPoint; click " + HeroScreensFlow.Talent + "Classes/Supporter; wait 1; show " + Recovery;

	public readonly string Output;

	/// <summary>
	/// With pick set, this puts the first owned hero into the slot before showing it. Without it,
	/// only the tab is switched and the slot shown, which is how the second login reads what was
	/// kept.
	/// </summary>
	internal static string Deck(string tab, string slot, bool pick)
	{
		return "click " + HeroFlow.Deck + "DeckTabs/" + tab + "; wait 1; " + (pick ? "click " + HeroFlow.Owned + "Content/UI_HeroSettingItem(Clone)/Btn_Main; wait 1; click " + HeroFlow.Deck + "PartySelect/Slots/" + slot + "; wait 1; " : "")
			+ "show " + HeroFlow.Deck + "PartySelect/Slots/" + slot + Slot;
	}

	public HeroExpFlow()
	{
		string[] steps =
		{
			FlowTests.Login, OpenTalents, "click " + HeroScreensFlow.Talent + "Btn_Close", "wait 1",
			"click " + HeroFlow.Hero + "Btn_Hero", "wait 1", Deck("Arena", "Slot1", true), Deck("WorldBoss", "Slot1", true), Deck("Adventure", "Slot3", true), "click " + HeroFlow.Hero + "Btn_Lobby", "wait 2",
			"click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle", "wait 2", "click " + EventsAndTrainingFlow.Stage, "wait 1", "click MainPopUp_Canvas/UI_StageInfoPopup/Btn_TimeLeap", "wait 1", "click " + EventsAndTrainingFlow.TimeLeap + "Btn_TimeLeap", "wait 13",
			"show " + LevelUp + "/Mask/RewardScroll", "click MainPopUp_Canvas/UI_TimeLeapResultPopup/Btn_Confirm", "click " + LevelUp + "/Mask/Btn_Confirm", "wait 2", "click MainPopUp_Canvas/UI_OpenContentsPopup/Btn_OK", "wait 1",
			OpenTalents, "click " + Recovery + "/Btn_LevelUp", "wait 1", "show " + Recovery + "/TalentLevel", "click " + Recovery + "/Icon", "wait 1", "show " + Tooltip,
			"click " + HeroScreensFlow.Talent + "Btn_Close", "wait 1", "click MainPopUp_Canvas/UI_Messagebox/Btn_Yes", "wait 1",
			"click " + EventsAndTrainingFlow.Stage, "wait 1", "click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart", "wait 20", "show " + Result, "show " + Bars, "quit",
		};
		string again = FlowTests.Login + "; click " + HeroFlow.Hero + "Btn_Hero; wait 1; " + Deck("Arena", "Slot1", false) + "; " + Deck("WorldBoss", "Slot1", false) + "; " + Deck("Adventure", "Slot3", false)
			+ "; click " + HeroFlow.Deck + "DeckTabs/Deck1; wait 1; click " + HeroFlow.Deck + "PartySelect/Slots/Slot1/UI_HeroSettingItem/Btn_Main; wait 1; click " + HeroFlow.Deck + "PartySelect/Menu/UI_HeroSettingMenu/Btn_Information; wait 2; show " + HeroFlow.Level + "; show " + HeroFlow.Level.Replace("Level", "CardLevel") + "; quit";
		// The seed rewrites the state text before play, taking the player to level 2 with 20 exp
		// and the matched hero to 970 exp. string.Replace leaves the text unchanged when the exact
		// spacing differs, so the seed must keep these spellings.
		Output = FlowTests.Play(string.Join("; ", steps), 100, 0, again, seed: state => state.Replace("\"Nickname\": \"Tester\", \"Level\": 5, \"Exp\": 120", "\"Nickname\": \"Tester\", \"Level\": 2, \"Exp\": 20")
			.Replace("\"AttackAbnormalKey\": 10201, \"Exp\": 650", "\"AttackAbnormalKey\": 10201, \"Exp\": 970"));
	}

	internal string Part(string from, string to)
	{
		// This uses the same slicing as HeroScreensFlow, over this fixture's log.
		return HeroFlow.Part(Output, from, to);
	}
}

public class HeroExpFlowTests : IClassFixture<HeroExpFlow>
{
	readonly HeroExpFlow _flow;

	public HeroExpFlowTests(HeroExpFlow flow)
	{
		_flow = flow;
	}

	[Fact]
	public void WonStageGivesTheDecksHeroesExpShownOnTheResultAndKeptAfterANewLogin()
	{
		// The level-and-exp ack must come before the battle-finish ack.
		Assert.Matches("(?s)recv Packet_SetHerosLevelExpAck\n.*recv Packet_FinishBattleAck", _flow.Output);
		// The result show is followed directly by the bars show, so "> show" ends this slice.
		Assert.Contains("UI_RewardCommonItem[2]/Main/Amount \"x20\"", _flow.Part("> show " + HeroExpFlow.Result, "> show"));
		// The exp bar read after the new login must be the one the stage's exp left.
		Assert.Contains("Level/ExpBar/Text \"28.00%\"", _flow.Part("restart", null));
	}

	[Fact]
	public void WonStageShowsTheHeroesLevelBarsWithTheArchersLevelUp()
	{
		string bars = _flow.Part("> show " + HeroExpFlow.Bars, "> quit");
		Assert.Contains("UIB_LevelUpBar_1_Swordman(1)/Level_BG/Text \"5\"", bars);
		Assert.Contains("UIB_LevelUpBar_2_Archer(2)/Level_BG/Text \"5\"", bars);
		// Neither the upper-case bar name nor the effect method name may appear anywhere in the
		// log.
		Assert.DoesNotContain("UIB_LEVELUPBAR", _flow.Output);
		Assert.DoesNotContain("CreateLevelUpEffect", _flow.Output);
	}

	/// <summary>
	/// The time leap's 5 card exp and the stage's 5 reach card level 2 (CardLevelUp's 10): the bars' card part plays the card level-up.
	/// </summary>
	[Fact]
	public void WonStageGivesTheHeroesCardExpShownOnTheResultAndKeptAfterANewLogin()
	{
		Assert.Contains("UI_RewardCommonItem[3]/Main/Amount \"x5\"", _flow.Part("> show " + HeroExpFlow.Result, "> show"));
		// Bars with no CardExp object are what this asserts, while the card level reads 2 after
		// the new login.
		Assert.DoesNotContain("/CardExp", _flow.Part("> show " + HeroExpFlow.Bars, "> quit"));
		Assert.Contains("CardLevel/Value \"2\"", _flow.Part("restart", null));
	}

	[Fact]
	public void PlayerLevelUpGivesItsTalentPointShownOnTheTalentScreen()
	{
		// Before the level-up, the point total is 11. The level-up adds one, so the second talent
		// screen shows 12.
		Assert.Contains("TalentPoint \"Talent points left: 11\"", _flow.Part("> show " + HeroScreensFlow.Talent + "TalentPoint", "> click"));
		Assert.Matches("(?s)recv Packet_SetPlayerLevelAndExpAck\n.*recv Packet_SetTalentPointAck\n.*recv Packet_RewardAck.*screen opened " + HeroExpFlow.LevelUp + " \"Level up! \\| 3 ", _flow.Output);
		Assert.Contains("UI_RewardCommonItem/Main/Amount \"x1\"", _flow.Part("> show " + HeroExpFlow.LevelUp, "> click"));
		// The slice runs from the contents popup's OK to the Supporter tab click, so it holds only
		// the reopened screen's point total.
		Assert.Contains("TalentPoint \"Talent points left: 12\"", _flow.Part("> click MainPopUp_Canvas/UI_OpenContentsPopup/Btn_OK", "> click " + HeroScreensFlow.Talent + "Classes"));
	}

	[Fact]
	public void ArenaWorldBossAndAdventureDecksSetInTheHeroesTabAreKeptAfterANewLogin()
	{
		// The three deck requests go out after the lobby button, adventure first, and the world
		// boss ack closes the sequence.
		Assert.Matches("(?s)> click " + HeroFlow.Hero + "Btn_Lobby\n.*send Packet_SetAdventureDeckInfoReq.*send Packet_SetArenaDeckInfoReq.*send Packet_SetWorldBossDeckInfoReq.*recv Packet_SetWorldBossDeckInfoAck", _flow.Output);
		string again = _flow.Part("restart", null);
		// Each entry holds a tab name and the expected level, split at the space: "Arena \"6\""
		// gives Arena and "\"6\"", so the slice must contain Level "6".
		foreach (string tab in new[] { "Arena \"6\"", "WorldBoss \"6\"", "Adventure \"3\"" })
		{
			string shown = again.Substring(again.IndexOf("DeckTabs/" + tab.Split(' ')[0] + "\n", StringComparison.Ordinal));
			Assert.Contains("Level " + tab.Split(' ')[1], shown.Substring(0, shown.IndexOf("> click", StringComparison.Ordinal)));
		}
	}

	[Fact]
	public void TalentOpenedByALevelUpIsRaisedWithItsUpButton()
	{
		// Here the first show of Recovery is checked, taken before the level-up, while it is
		// locked.
		Assert.Contains("Lock/Description \"Opens at player level 3\"", _flow.Part("> show " + HeroExpFlow.Recovery, "> click"));
		Assert.DoesNotContain("no active object " + HeroExpFlow.Recovery + "/Btn_LevelUp", _flow.Output);
		// After the up click, the talent stands at level 1 of 5.
		Assert.Contains("TalentLevel/Text \"Lv.1/5\"", _flow.Part("> show " + HeroExpFlow.Recovery + "/TalentLevel", "> click"));
	}

	[Fact]
	public void TalentIconShowsItsStatsDescription()
	{
		// The tooltip was shown after clicking Recovery's icon, so it carries that talent's
		// description.
		Assert.Contains("UIB_ToolTip/Background/Description \"Raises the HP this class's heroes recover.\"", _flow.Part("> show " + HeroExpFlow.Tooltip, "> click"));
	}
}
