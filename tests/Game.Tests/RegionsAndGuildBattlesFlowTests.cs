/*
 * These test classes check later game features through scripted play sessions. Each fixture builds
 * one script from UI paths and commands ("click", "wait", "show", "type", "quit", separated by ";
 * "). It hands the script to FlowTests.Play, together with a follow-up script passed as then and,
 * optionally, a seed function that edits the initial state text. xUnit creates each IClassFixture
 * once per test class, so one session's output is shared by all of that class's tests. The tests
 * only match that output with regular expressions, in the order the events happened. A "restart"
 * marker separates the first session from the follow-up login.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Plays the later battle-mode jobs once from the lobby, as the README's start command does, then
/// logs in again; each job's test reads its part of that one output.
/// </summary>
public class RegionsAndGuildBattlesFlow
{
	internal const string Minimap = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/Attach/UI_Mission_MinimapPanel/";
	internal const string Replay = "MainPopUp_Canvas/UI_AutoReplaySettingPopup/Main/";
	internal const string Menu = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/ActivityMenuList/";
	internal const string SquadWar = "MainPopUp_Canvas/UI_GuildSquadWarPopup/";
	/// <summary>
	/// Without an index this path picks the first squad member item; scripts add a bracketed index
	/// such as "[3]" to reach a later one, the same form the output uses for repeated names.
	/// </summary>
	internal const string Member = SquadWar + "SquadScrollRectList/Scroll_SquadWar/Viewport/Content/UI_SquadWarPlayerItem";
	internal const string Book = "MainPopUp_Canvas/UI_HeroStoryPopup/";
	/// <summary>
	/// The script ends with "; " so the next command can be appended directly; FightFirst keeps the
	/// same rule.
	/// </summary>
	internal const string JoinKnights = "click " + Menu + "Btn_Activity; wait 1; click " + Menu + "MenuList/Btn_Guild; wait 1; click MainPopUp_Canvas/UI_GuildStartPopup/Btn_Join; wait 1; "
		+ "click MainPopUp_Canvas/UI_GuildListPopup/Recommend/Scroll/Viewport/Content/UI_GuildListItem/Btn_AutoJoin; wait 2; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 1; "
		+ "click " + Menu + "MenuList/Btn_Guild; wait 2; click MainPopUp_Canvas/UI_GuildMainPopup/SquadWarBanner/Btn_SquadWar; wait 1; ";
	internal const string FightFirst = "click " + Member + "/PlayerName; wait 1; click " + Member + "/PlayerInfo/Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_GuildBattleStageInfoPopup/Btn_BattleStart; ";
	internal const string GuildBattleResult = "UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_GuildBattle/";
	/// <summary>
	/// Unlike the other fragments, this one has no trailing separator, so callers put "; " after
	/// it.
	/// </summary>
	internal const string OpenBook = HeroScreensFlow.OpenPreview + "; " + HeroScreensFlow.OpenStory + "; click " + HeroScreensFlow.Story + "Btn_StoryBook; wait 1";

	public readonly string Output;

	public RegionsAndGuildBattlesFlow()
	{
		// Each "show" makes the session write out the named element, and those lines are the text
		// the tests match. The follow-up script only logs in and shows the region reward, the book
		// progress and nothing else, so the tests can tell what persisted across the restart.
		Output = FlowTests.Play(FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; "
			// region reward: the full gauge's reward taken, then the next level's rewards listed
			+ "show " + Minimap + "RegionReward; click " + Minimap + "RegionReward/Btn_Reward; wait 2; click MainPopUp_Canvas/UI_MissionRewardPopup/Frame/Btn_Skip; wait 1; "
			+ "show MainPopUp_Canvas/UI_MissionRewardPopup/Frame; click MainPopUp_Canvas/UI_MissionRewardPopup/Frame/Btn_Confirm; "
			+ "click " + Minimap + "RegionReward/Btn_Reward; wait 1; click MainPopUp_Canvas/UI_MissionRewardInfoPopup/Main/Btn_Close; "
			// repeat battle: two runs of stage 1 (a single run is refused), the second started by the result's repeat notice
			+ "click " + Minimap + "Scroll_MissionSelect/Viewport/Content/StageScrollItem/Icons/UI_StageIconParent_1/Stage_1_0/UX_StageIcon_1_0/Btn_Stage; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Toggle_Replay; wait 1; "
			+ "click " + Replay + "Options/CustomCount; type " + Replay + "Custom/Input 1; click " + Replay + "Btn_OK; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
			+ "type " + Replay + "Custom/Input 2; click " + Replay + "Btn_OK; wait 1; show MainPopUp_Canvas/UI_StageInfoPopup/Toggle_Replay; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait 24; "
			+ "click MainPopUp_Canvas/UI_PlayerLevelUp/Mask/Btn_Confirm; wait 1; click MainPopUp_Canvas/UI_PlayerLevelUp/Mask/Btn_Confirm; wait 1; click MainPopUp_Canvas/UI_OpenContentsPopup/Btn_OK_Difficulty; wait 20; "
			+ "click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 4; "
			// guild battle: Tester joins Knights, fights Wolves' Chloe for her rank, then has no battle left
			+ JoinKnights + "show " + SquadWar + "SquadScrollRectList; " + FightFirst + "wait 18; "
			+ "show " + GuildBattleResult + "Main/Result; click " + GuildBattleResult + "Btn_WorldMap; wait 4; "
			+ "click MainPopUp_Canvas/UI_GuildMainPopup/SquadWarBanner/Btn_SquadWar; wait 1; show " + SquadWar + "SquadScrollRectList; show " + SquadWar + "Bottom_Info1/RemainCount; "
			+ "click " + Member + "[3]/PlayerName; wait 1; click " + Member + "[3]/PlayerInfo/Btn_BattleStart; wait 1; "
			+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click " + SquadWar + "TopBackground/Btn_Cancel; click MainPopUp_Canvas/UI_GuildMainPopup/Btn_Close; wait 1; "
			// hero story: the Lancer's book from its story tab, the first step's battle, then a step the Lancer's level doesn't reach yet
			+ OpenBook + "; click " + Book + "Scroll/Viewport/Content/Step1/Btn_Start; wait 18; show UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_HeroStory/Reward; "
			+ "click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 5; " + OpenBook + "; show " + Book + "Scroll/Viewport/Content/Step1; click " + Book + "Scroll/Viewport/Content/Step3/Btn_Start; wait 1; quit", 200,
			then: FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; show " + Minimap + "RegionReward; " + OpenBook + "; show " + Book + "Progress; quit");
	}
}

public class RegionsAndGuildBattlesFlowTests : IClassFixture<RegionsAndGuildBattlesFlow>
{
	readonly string _output;

	public RegionsAndGuildBattlesFlowTests(RegionsAndGuildBattlesFlow flow)
	{
		_output = flow.Output;
	}

	[Fact]
	public void RegionRewardOfAFullGaugeIsTakenOnceAndTheNextLevelsAreListed()
	{
		// "(?s)" lets ".*" cross lines, so each part only has to come after the previous one.
		// Ending on "restart" keeps the whole reward sequence inside the first session. The reward
		// popup must list "x500" for its first item and "x2" for its second.
		Assert.Matches("(?s)" + RegionsAndGuildBattlesFlow.Minimap + "RegionReward/Btn_Reward/NoticeIcon/NoticeText \"1\".*send Packet_GetRegionRewardReq.*recv Packet_GetRegionRewardAck.*recv Packet_AddGoldAck.*recv Packet_RewardAck"
			+ ".*screen opened MainPopUp_Canvas/UI_MissionRewardPopup \"Region reward 1 \\| First Region .*UI_RewardCommonItem/Main/Amount \"x500\".*UI_RewardCommonItem\\[2\\]/Main/Amount \"x2\""
			+ ".*screen opened MainPopUp_Canvas/UI_MissionRewardInfoPopup \"Region rewards.*restart", _output);
		// After the new login the gauge reads 13.33% and, as the next assert checks, no notice
		// count is shown again, so the taken reward was not offered twice.
		Assert.Matches("(?s)restart.*" + RegionsAndGuildBattlesFlow.Minimap + "RegionReward/Point \"13.33%\"", _output);
		Assert.DoesNotMatch("(?s)restart.*NoticeText", _output);
	}

	[Fact]
	public void RepeatBattleRunsTheStageTheChosenNumberOfTimes()
	{
		// The count of 1 is refused with the 2 to 100 message before the count of 2 is accepted
		// and the replay toggle shows as on. Two StartBattle/FinishBattle pairs must then follow,
		// with the repeat notice between them.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_AutoReplaySettingPopup \"Auto replay .*screen opened MainPopUp_Canvas/UI_Messagebox \"Enter a number from 2 to 100. .*UI_StageInfoPopup/Toggle_Replay \\[click\\] \\[on\\]"
			+ ".*send Packet_RepeatBattleReq.*send Packet_StartBattleReq.*recv Packet_FinishBattleAck.*screen opened MainPopUp_Canvas/UIB_AutoReplayNotice.*send Packet_StartBattleReq.*recv Packet_FinishBattleAck.*scene 2 MainScene", _output);
		// A single repeat notice in the whole output means no third run was started.
		Assert.Single(Regex.Matches(_output, "screen opened MainPopUp_Canvas/UIB_AutoReplayNotice"));
	}

	[Fact]
	public void GuildBattleFightAgainstAMemberOfTheOtherGuildTakesItsRankUntilNoBattleIsLeft()
	{
		// "Screen opened" lines name the popup without a trailing slash, so TrimEnd('/') is needed
		// for the match. Before the fight the list shows Chloe at rank 1 and Tester at rank 3.
		Assert.Matches("(?s)recv Packet_GuildBattleMatchStateAck.*screen opened " + RegionsAndGuildBattlesFlow.SquadWar.TrimEnd('/') + " \"Guild battle \\| Knights .*\\| Wolves .*Rank 1 \\| Chloe .*Rank 3 \\| Tester "
			+ ".*send Packet_GetGuildBattleEnemyInfoReq.*recv Packet_GetGuildBattleEnemyInfoAck.*screen opened MainPopUp_Canvas/UI_GuildBattleStageInfoPopup \"Squad war "
			+ ".*send Packet_StartGuildBattleReq.*scene 3 BattleScene.*recv Packet_BattleRoomAddPlayerAck.*recv Packet_GuildBattleRankSwapAck.*recv Packet_FinishBattleAck"
			+ ".*Result/PlayerRank \"#1\".*Result/EnemyName \"Chloe\".*scene 2 MainScene", _output);
		// Back on the main scene, Tester now holds the first slot with one win, and the remaining
		// count is 0/2. The try against the third member must then bring up "No battles left."
		Assert.Matches("(?s)scene 2 MainScene.*" + RegionsAndGuildBattlesFlow.Member + "/PlayerName/Name \"Tester\".*" + RegionsAndGuildBattlesFlow.Member + "/PlayerName/WinRate \"1W 0L\".*RemainCount/CountText \"0/2\""
			+ ".*screen opened MainPopUp_Canvas/UI_Messagebox \"No battles left.", _output);
	}

	[Fact]
	public void HeroStoryBattleOfTheNextStepMovesTheStoryOnAndALaterStepIsRefused()
	{
		// The book opens at step 0 of 8 with step 1 needing Lancer Lv.5 and Swordman Lv.3. After
		// step 1's battle and reward the step shows Cleared, and starting step 3 is refused.
		Assert.Matches("(?s)screen opened " + RegionsAndGuildBattlesFlow.Book.TrimEnd('/') + " \"The Lancer's Oath \\| Step 0 of 8 \\| Step 1 \\| Lancer Lv.5, Swordman Lv.3 .*send Packet_StartHeroStoryReq.*recv Packet_StartHeroStoryAck"
			+ ".*scene 3 BattleScene.*recv Packet_UpdateHeroStoryAck.*recv Packet_FinishBattleAck.*UIB_BattleResult_HeroStory/Reward/Slots/Viewport/Content/UI_RewardCommonItem"
			+ ".*scene 2 MainScene.*Step1/State \"Cleared\".*send Packet_StartHeroStoryReq.*screen opened MainPopUp_Canvas/UI_Messagebox \"You cannot enter this battle now.", _output);
		// The progress shown after the new login proves the cleared step was stored, not only
		// displayed.
		Assert.Matches("(?s)restart.*" + RegionsAndGuildBattlesFlow.Book + "Progress \"Step 1 of 8\"", _output);
	}
}

/// <summary>
/// A squad war fight lost to Wolves' Chloe with her heroes made strong, then a new login.
/// </summary>
public class GuildBattleLossFlow
{
	public readonly string Output;

	public GuildBattleLossFlow()
	{
		// Here "wait" is given the result button's path instead of a number of seconds.
		Output = FlowTests.Play(FlowTests.Login + "; " + RegionsAndGuildBattlesFlow.JoinKnights + RegionsAndGuildBattlesFlow.FightFirst + "wait " + RegionsAndGuildBattlesFlow.GuildBattleResult + "Btn_WorldMap; click " + RegionsAndGuildBattlesFlow.GuildBattleResult + "Btn_WorldMap; wait 4; quit", 80,
			then: FlowTests.Login + "; click " + RegionsAndGuildBattlesFlow.Menu + "Btn_Activity; wait 1; click " + RegionsAndGuildBattlesFlow.Menu + "MenuList/Btn_Guild; wait 2; click MainPopUp_Canvas/UI_GuildMainPopup/SquadWarBanner/Btn_SquadWar; wait 1; quit",
			seed: state => state.Replace("\"Level\": 4, \"Attack\": 40, \"Defense\": 10, \"MaxHp\": 400", "\"Level\": 4, \"Attack\": 280, \"Defense\": 10, \"MaxHp\": 1800"));
	}
}

public class GuildBattleLossFlowTests : IClassFixture<GuildBattleLossFlow>
{
	readonly string _output;

	public GuildBattleLossFlowTests(GuildBattleLossFlow flow)
	{
		_output = flow.Output;
	}

	[Fact]
	public void GuildBattleFightLostShowsItsResultAndCountsTheLossForBothSides()
	{
		Assert.Matches("(?s)send Packet_StartGuildBattleReq.*recv Packet_GuildBattleRankSwapAck.*recv Packet_FinishBattleAck.*screen opened UI_Canvas_Base/UIB_BattleResult \"Defeat \\| Squad war "
			+ ".*screen opened " + RegionsAndGuildBattlesFlow.GuildBattleResult.TrimEnd('/') + " \"Win \\| Lose \\| [0-9:]+ \\| Map \\| Statistics\".*scene 2 MainScene.*restart", _output);
		// After the new login both guilds and both fighters carry the loss: Knights 3W 2L against
		// Wolves 2W 3L, Chloe 1W 0L against Tester 0W 1L.
		Assert.Matches("(?s)restart.*screen opened " + RegionsAndGuildBattlesFlow.SquadWar.TrimEnd('/') + " \"Guild battle \\| Knights [^\"]*\\| 3W 2L [^\"]*\\| Wolves [^\"]*\\| 2W 3L [^\"]*\\| Chloe \\| 1W 0L [^\"]*\\| Tester \\| 0W 1L ", _output);
	}
}

/// <summary>
/// The events list's event coins, for the seed's player with 250 coins earned in event dungeon 2001: the
/// dungeon list shows them, the costume shop spends them on a costume the hero then wears, and refuses one
/// they no longer cover.
/// </summary>
public class EventCoinsFlow
{
	internal const string List = "MainPopUp_Canvas/UI_ContentsEventListPopup/";
	internal const string Shop = List + "CostumeScroll/Viewport/Content/Group/UX_CostumeShopGroupItem/";
	internal const string Item = Shop + "Grid/UI_CostumeShopItem(Clone)";
	internal const string Buy = "/TwoBtn/Btn_BuyEventCoin; wait 1; click MainPopUp_Canvas/UI_EventCostumePurchasePopup/Btn_BuyEventCoin; wait 1; click MainPopUp_Canvas/UIS_Popup_CostumeShop/Btn_OK; wait 2";
	internal const string Archer = HeroScreensFlow.Hero + "Attach/UI_Hero_ListPanel/Scroll/Viewport/Content/UX_Hero_Top_PartySelect(Clone)/PartySelect/";

	public readonly string Output;

	public EventCoinsFlow()
	{
		// The second costume ("[2]") is bought first. The first costume is then tried with the
		// coins that are left, which brings up the refusal that the tests expect.
		Output = FlowTests.Play(FlowTests.Login + "; click " + EventsAndTrainingFlow.Events + "; wait 2; click " + List + "Tabs/EventDungeon; wait 2; show " + List + "DungeonScroll"
			+ "; click " + List + "Tabs/CostumeShop; wait 2; show " + Shop.TrimEnd('/') + "; click " + Item + "[2]" + Buy + "; click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm; wait 1; show " + Shop + "Top"
			+ "; click " + Item + Buy + "; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click " + List + "Btn_Close; wait 1; click " + HeroScreensFlow.Hero + "Btn_Hero; wait 1"
			+ "; click " + Archer + "Slots/Slot2/UI_HeroSettingItem/Btn_Main; wait 1; click " + Archer + "Menu/UI_HeroSettingMenu/Btn_Information; wait 2; " + HeroScreensFlow.OpenCostume
			+ "; click " + HeroScreensFlow.Costume + "Parts/Parts_Head; wait 2; show " + HeroScreensFlow.Costumes.TrimEnd('/') + "; click " + HeroScreensFlow.Costumes + "UX_CostumeItem; wait 1; click " + HeroScreensFlow.Costumes + "UX_CostumeItem/Btn_Equip; wait 2; quit", 60,
			seed: state => state.Replace("\"Nickname\": \"Tester\",", "\"Nickname\": \"Tester\", \"EventDungeons\": [ { \"No\": 21, \"Point\": 300, \"Coin\": 250 } ],"));
	}
}

public class EventCoinsFlowTests : IClassFixture<EventCoinsFlow>
{
	readonly string _output;

	public EventCoinsFlowTests(EventCoinsFlow flow)
	{
		_output = flow.Output;
	}

	[Fact]
	public void EventDungeonListShowsTheEventsCoins()
	{
		// Without "(?s)", each ".*" stays within one line, so exactly one output line must come
		// between the event name line and the coin amount line.
		Assert.Matches("UX_EventDungeonItem/EventName \"Harvest Festival\"\n.*\n.*UX_EventDungeonItem/CoinAmount \"250\"", _output);
	}

	[Fact]
	public void CostumeShopSellsTheEventsCostumesForItsCoinsAndTheHeroWearsOne()
	{
		// The end text allows days alone or days and hours. The listed prices are Armor 300 and
		// Hood 200, against a balance of 250.
		Assert.Matches("(?s)Top/Text \"Harvest Festival: Ends in \\d+d( \\d+h)?\".*CurrentPoint/Title \"Event coins\".*CurrentPoint/Value \"250\".*Title \"Festival Armor\".*Text \"300\".*Title \"Festival Hood\".*Text \"200\"", _output);
		// Buying the 200-coin Hood leaves 250 − 200 = 50, which then cannot cover the 300-coin
		// Armor, so the second purchase request ends in "Not enough event coins."
		Assert.Matches("(?s)send Packet_PurchaseEventDungeonShopReq.*recv Packet_PurchaseEventDungeonShopAck.*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Event costume \\| A costume for Archer. See it in the hero's costumes. \\| x1 \\| OK\".*CurrentPoint/Value \"50\""
			+ ".*send Packet_PurchaseEventDungeonShopReq.*screen opened MainPopUp_Canvas/UI_Messagebox \"Not enough event coins. \\| OK\"", _output);
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UIH_HeroPreview \"[^\"]*Archer.*UX_CostumeItem/Name \"Festival Hood\".*send Packet_EquipCostumeReq.*recv Packet_EquipCostumeAck", _output);
	}
}
