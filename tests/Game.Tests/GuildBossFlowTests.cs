/*
 * Runs long guild scripts once per test class through xUnit class fixtures, and checks many facts
 * against the saved logs. GuildBossFlow and GuildFlow each build a FlowServer whose seed edits the
 * server's starting state text, then run several scripts in order on it, so later runs see what
 * earlier ones saved; each log is kept in a readonly field. The test classes receive the fixture
 * in their constructor and only read those strings. Scripts are assembled from path constants,
 * some shared with FlowTests, HeroFlow, LobbyAndMinimapModesFlow and RegionsAndGuildBattlesFlow.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Plays the guild region boss as guild members: Tester (made a member of Knights with no ticket) tries
/// its battle; Alice (the guest of "test-device-2") opens the boss popup, fights, reads the result's statistics and returns, takes the
/// reward once the boss has fallen, opens the reward lists and takes the reward of Knights' squad war that is over (State 3); then Alice logs in again and wins stage 1-1.
/// </summary>
public class GuildBossFlow
{
	/// <summary>
	/// Path prefix of the lobby's activity menu. Scripts here and in GuildFlow append button names
	/// such as Btn_Activity or MenuList/Btn_Guild.
	/// </summary>
	internal const string Lobby = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/ActivityMenuList/";
	/// <summary>
	/// Screen prefixes end with a slash so a child name can be appended. Where the screen itself is
	/// shown, TrimEnd('/') drops the slash so the command names the screen's own path.
	/// </summary>
	internal const string Main = "MainPopUp_Canvas/UI_GuildMainPopup/";
	internal const string Boss = "MainPopUp_Canvas/UI_GuildRegionBossPopup/";
	internal const string Reward = "MainPopUp_Canvas/UI_GuildRegionBossRewardPopup/";
	internal const string List = "MainPopUp_Canvas/UI_GuildRewardListPopup/";
	/// <summary>
	/// Internal so GuildBossFlowTests can split the output on the statistics Scroll shows made
	/// under this result panel.
	/// </summary>
	internal const string Result = "UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_RegionBoss/";
	/// <summary>
	/// Login, 7 more seconds, the activity menu and its Guild button, then OK on the message box
	/// that opens. It ends in "; " so the next command can follow directly.
	/// </summary>
	const string OpenGuild = FlowTests.Login + "; wait 7; click " + Lobby + "Btn_Activity; wait 1; click " + Lobby + "MenuList/Btn_Guild; wait 2; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; ";
	/// <summary>
	/// Stage 1-1's icon on the battle tab, reached through its Btn_NowStage button rather than the
	/// Btn_Stage that FlowTests clicks.
	/// </summary>
	const string Stage = LobbyAndMinimapModesFlow.Stages + "Stage_1_0/UX_StageIcon_1_0/Btn_NowStage";

	/// <summary>
	/// Logs of the three runs, filled once in the constructor: NoTicket on the default device, then
	/// Output and Relogin on "test-device-2". The tests only read them.
	/// </summary>
	public readonly string NoTicket;
	public readonly string Output;
	public readonly string Relogin;

	public GuildBossFlow()
	{
		// Three edits to the starting state, each applied to every occurrence of its text. Any
		// player record with 1 NotoriousTickets gets 0 tickets and GuildNo 1. Two five-hero decks
		// are inserted before ArenaDeck. The squad war of guild 1 against guild 2 moves from State
		// 2 to State 3. An edit whose text is missing silently does nothing, which would change
		// what later assertions see.
		using (FlowServer server = new FlowServer(seed: state => state.Replace("\"NotoriousTickets\": 1, \"TalentPoint\"", "\"NotoriousTickets\": 0, \"GuildNo\": 1, \"TalentPoint\"").Replace("\"ArenaDeck\": [ 500201", "\"HeroDecks\": [ [ 500201, 500202, 500203, 500204, 500205 ], [ 500206, 500207, 500208, 500209, 500210 ] ], \"ArenaDeck\": [ 500201")
			.Replace("{ \"GuildNo\": 1, \"EnemyGuildNo\": 2, \"State\": 2", "{ \"GuildNo\": 1, \"EnemyGuildNo\": 2, \"State\": 3")))
		{
			// On the default device, which now has no ticket, the battle start must stop at a
			// message box; the tests check that NoTicket holds no boss start request.
			NoTicket = server.Play(OpenGuild + "click " + Main + "Boss/Btn_Boss; wait 1; click " + Boss + "Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 1; quit", 30);
			// Runs after NoTicket on the same server. The tests depend on its order: three
			// Statistics/Scroll shows, one before and one after each tab click, give the
			// statistics test its three pages. The squad war reward button is also clicked twice,
			// so exactly one reward request must appear.
			Output = server.Play(OpenGuild
				// 3g: the running raid's boss, the members' damage, its battle: an empty deck is refused, the second deck fights
				+ "click " + Main + "Boss/Btn_Boss; wait 1; show " + Boss.TrimEnd('/') + "; click " + Boss + "Btn_RewardHelp; wait 1; click " + List + "Btn_Close; "
				+ "click " + Boss + "Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck3; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
				+ "click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck2; wait 2; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; " + GuildFlow.ShowLoading + "wait 5; show UI_Canvas_Base/UIB_Battle2/UIB_BattleHpBar; wait 9; "
				+ "click " + Result + "Btn_ChangePage; wait 2; show " + Result + "Statistics/Scroll; click " + Result + "Statistics/Tabs/Defense; wait 2; show " + Result + "Statistics/Scroll; click " + Result + "Statistics/Tabs/Attack; wait 2; show " + Result + "Statistics/Scroll; "
				+ "click " + Result + "Menu/Btn_Return; wait 6; "
				// the fallen boss ends the raid: the guilds' ranks and the reward of the guild's rank
				+ "click " + Main + "Boss/Btn_Boss; wait 2; show " + Reward.TrimEnd('/') + "; click " + Reward + "Btn_Reward; wait 2; click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm; show " + Reward + "MyGuildRank; "
				// 3h: the reward lists from the help buttons
				+ "click " + Reward + "Btn_RewardHelp; wait 1; show " + List.TrimEnd('/') + "; click " + List + "Btn_Close; click " + Reward + "Btn_Close; wait 1; "
				+ "click " + Main + "SquadWarBanner/Btn_RewardHelp; wait 1; show " + List + "Scroll; click " + List + "Btn_Close; "
				// the squad war is over: its reward taken, a second click refused
				+ "click " + Main + "SquadWarBanner/Btn_SquadWar; wait 2; click " + RegionsAndGuildBattlesFlow.SquadWar + "Bottom_Info2/Btn_Reward; wait 2; click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm; "
				+ "click " + RegionsAndGuildBattlesFlow.SquadWar + "Bottom_Info2/Btn_Reward; wait 1; quit", 90, "test-device-2");
			// the guild opened right after login, then again once the raid is known
			Relogin = server.Play(FlowTests.Login + "; click " + Lobby + "Btn_Activity; wait 1; click " + Lobby + "MenuList/Btn_Guild; wait 1; click " + Main + "Btn_Close; wait 5; click " + Lobby + "MenuList/Btn_Guild; wait 2; "
				+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click " + Main + "Boss/Btn_Boss; wait 2; show " + Reward.TrimEnd('/') + "; "
				+ "click " + Reward + "Btn_Close; click " + Main + "SquadWarBanner/Btn_SquadWar; wait 2; click " + RegionsAndGuildBattlesFlow.SquadWar + "Bottom_Info2/Btn_Reward; wait 1; "
				// stage 1-1, her next stage
				+ "click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; click " + Stage + "; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait 12; show UI_Canvas_Base/UIB_BattleResult/TitlePosition; quit", 60, "test-device-2");
		}
	}
}

/// <summary>
/// Places the class in the xUnit collection named Flow; classes in one collection run one after
/// another, not in parallel.
/// </summary>
[Collection("Flow")]
public class GuildBossFlowTests : IClassFixture<GuildBossFlow>
{
	/// <summary>
	/// The shared fixture. Facts only read its strings and never replay, so their results do not
	/// depend on the order xUnit runs them in.
	/// </summary>
	readonly GuildBossFlow _run;

	public GuildBossFlowTests(GuildBossFlow run)
	{
		_run = run;
	}

	[Fact]
	public void GuildBossShowsTheRaidAndItsBattleEndsTheBossWhoseRewardGoesByGuildRank()
	{
		// The boss popup's text joins its labels with " | ". [0-9,]+ accepts any boss HP with
		// thousands separators, while every other field must match exactly.
		Assert.Matches("screen opened MainPopUp_Canvas/UI_GuildRegionBossPopup \"Knights \\| Dread Wyrm \\| Lv.5 \\| [0-9,]+ \\| 30.00% \\| 23h 59m \\| Guild reward so far \\| 3,000 \\| My guild: 1 \\| Rank 1 \\| Lv.7 Alice \\| 400 \\| Rank 2 \\| Lv.6 Bruno \\| 300 \\| 1/3", _run.Output);
		Assert.Matches("(?s)send Packet_StartNotoriousBossReq.*recv Packet_FinishBattleAck.*screen opened UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_RegionBoss.*recv Packet_ExitBattleAck.*scene 2 MainScene", _run.Output);
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"No guild boss tickets left. | OK\"", _run.NoTicket);
		Assert.DoesNotContain("send Packet_StartNotoriousBossReq", _run.NoTicket);
		// One pattern runs from the reward rank reply through both guild rows, the reward button,
		// the gold and reward replies, the reward list popup and the guild's rank. Items of the
		// second row carry [2] in their paths.
		Assert.Matches("(?s)recv Packet_GetNotoriousBossRewardRankInfoAck.*RewardItem/Name \"Lv.2 Knights\".*RewardItem/Gold \"3,000\".*RewardItem\\[2\\]/Name \"Lv.1 Wolves\".*RewardItem\\[2\\]/Gold \"1,000\".*Btn_Reward/Text \"Get reward\""
			+ ".*recv Packet_AddGoldAck.*recv Packet_ReceiveNotoriousRewardAck.*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"[^\"]*Gold x3,000.*MyGuildRank \"My guild: 1\"", _run.Output);
		// After relogin the rank line is still shown, but no Btn_Reward/Text line may appear, so
		// the taken reward is not offered again.
		Assert.Matches("UI_GuildRegionBossRewardPopup/MyGuildRank \"My guild: 1\"", _run.Relogin);
		Assert.DoesNotContain("Btn_Reward/Text", _run.Relogin);
	}

	[Fact]
	public void GuildBossIsFoughtWithTheChosenDeckAndAnEmptyDeckIsRefused()
	{
		// The first start request ends at a refusal box and the second loads the battle scene. The
		// HP bar show must list only the bar and the Hunter with hero number 500206, which is the
		// first hero of the second deck inserted by the seed.
		Assert.Matches("(?s)send Packet_StartNotoriousBossReq.*screen opened MainPopUp_Canvas/UI_Messagebox \"This step is not open yet. \\| OK\".*send Packet_StartNotoriousBossReq.*scene 3 BattleScene"
			+ ".*> show UI_Canvas_Base/UIB_Battle2/UIB_BattleHpBar\n  UI_Canvas_Base/UIB_Battle2/UIB_BattleHpBar\n  UI_Canvas_Base/UIB_Battle2/UIB_BattleHpBar/UIB_HPbar_1_Hunter\\(500206\\)\n", _run.Output);
	}

	[Fact]
	public void GuildBossResultStatisticsShowEachHerosDamageAndShare()
	{
		// Three shows of the statistics Scroll cut the log into four pieces. Piece 0 is everything
		// before the first show; pieces 1 to 3 each start at one show.
		string[] pages = _run.Output.Split("> show " + GuildBossFlow.Result + "Statistics/Scroll\n");
		Assert.Equal(4, pages.Length);
		for (int i = 1; i < pages.Length; i++)
		{
			// Each piece is cut at the next command echo ("> "), which the later Btn_Return click
			// always supplies, so it keeps only that show's printout.
			pages[i] = pages[i].Substring(0, pages[i].IndexOf("> "));
		}
		// The page shown before any tab click, and the page after the Attack tab, must list
		// nonzero values from Hero1 through Hero5.
		Assert.Matches("(?s)Hero1/Text \"[1-9].*Hero5/DamageText \"[1-9]", pages[1]);
		// The page after the Defense tab must show at least one share above zero, written as a
		// percentage.
		Assert.Matches("Text \"[1-9][0-9.]*%\"", pages[2]);
		Assert.Matches("(?s)Hero1/Text \"[1-9].*Hero5/DamageText \"[1-9]", pages[3]);
		// No hero on the damage pages may show a share of exactly 0.0%.
		Assert.DoesNotContain("\"0.0%\"", pages[1] + pages[3]);
		Assert.DoesNotContain("Coroutine couldn't be started", _run.Output);
	}

	[Fact]
	public void TheLoadingScreenShowsATipOnTheWayToABattle()
	{
		// The loading screen show comes from GuildFlow.ShowLoading in the battle script. The tip
		// description and title must each be non-empty and must follow the boss start request.
		Assert.Matches("(?s)send Packet_StartNotoriousBossReq.*> show " + GuildFlow.Loading + "\n.*" + GuildFlow.Loading + "/LoadingTip_Description \"[^\"]+\"\n  " + GuildFlow.Loading + "/TitleText \"[^\"]+\"\n", _run.Output);
	}

	[Fact]
	public void TheGuildIsKnownRightAfterLogin()
	{
		// The lobby panel and the guild popup must show the guild right after the relogin, before
		// the guild screen has been opened in that run.
		Assert.Contains("UI_Hero_LobbyPanel \"Alice | Knights |", _run.Relogin);
		Assert.Matches("screen opened MainPopUp_Canvas/UI_GuildMainPopup \"Knights \\| Guild level \\| 2 \\| [^|]+\\| 3/15 \\| Notice \\| Boss at nine", _run.Relogin);
	}

	[Fact]
	public void SquadWarBattleRewardIsTakenOnce()
	{
		// The squad war screen must offer Get reward, and taking it must yield 2,500 gold in the
		// reward list popup.
		Assert.Matches("(?s)screen opened " + RegionsAndGuildBattlesFlow.SquadWar.TrimEnd('/') + " \"[^\"]*Get reward\".*send Packet_ReceiveGuildBattleRewardReq.*recv Packet_AddGoldAck.*recv Packet_RewardAck.*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Gold x2,500", _run.Output);
		// Assert.Single over Regex.Matches proves the reward request was sent once, although the
		// button was clicked twice.
		Assert.Single(Regex.Matches(_run.Output, "send Packet_ReceiveGuildBattleRewardReq"));
		// The relogin still loads the enemy list but sends no reward request, so the taken reward
		// is kept across logins.
		Assert.Contains("recv Packet_GetGuildBattleEnemyListAck", _run.Relogin);
		Assert.DoesNotContain("send Packet_ReceiveGuildBattleRewardReq", _run.Relogin);
	}

	[Fact]
	public void AliceStartsAndWinsStage1_1()
	{
		// Stage 1-1 is started from the stage popup and won on the relogin, and no "not open yet"
		// refusal may appear in that run.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_StageInfoPopup \"Stage 1-1 .*send Packet_StartBattleReq.*scene 3 BattleScene.*recv Packet_FinishBattleAck.*TitlePosition/UIB_MissionSuccess/StageName \"Stage 1-1\"", _run.Relogin);
		Assert.DoesNotContain("This step is not open yet.", _run.Relogin);
		// After the win, the top bar's first field must read 7 and its second a percentage from 1%
		// to 99%.
		Assert.Matches("(?s)recv Packet_FinishBattleAck.*screen opened MainUITop_Canvas/UX_Global_Top/PlayerInfo \"7 \\| [1-9][0-9]?%\"", _run.Relogin);
	}

	[Fact]
	public void HelpButtonsListTheGuildRewardTiers()
	{
		// Each help button opens the reward list with its tiers and amounts in this exact order.
		Assert.Contains("screen opened MainPopUp_Canvas/UI_GuildRewardListPopup \"Region boss rewards by guild rank | Rank 1 | 3,000 | Rank 2~Rank 10 | 1,000 | 30% | 500 | 30%~100% | 200\"", _run.Output);
		Assert.Contains("screen opened MainPopUp_Canvas/UI_GuildRewardListPopup \"Guild battle season rewards | Rank 1 | 5,000 | Rank 2~Rank 3 | 3,000 | 50% | 1,000\"", _run.Output);
	}
}

/// <summary>
/// Plays Alice's guild jobs: with Knights named "#Knights" and free to sign up (State 0), she renames it on
/// opening, signs it up for a squad war and withdraws, renames it with the ticket from the Options and opens the
/// ranking's Guild tab, then logs in again; in a season that is over she takes the season's reward.
/// </summary>
public class GuildFlow
{
	/// <summary>
	/// Prefixes of the rename window, squad war sign-up popup and guild options popup; they end in
	/// a slash so button names can be appended.
	/// </summary>
	const string Rename = "MainUITop_Canvas/UII_ChangeNameWindow/";
	const string Apply = "MainPopUp_Canvas/UI_GuildSquadWarApplyPopup/";
	const string Option = "MainPopUp_Canvas/UI_GuildOptionPopup/";
	internal const string Ranking = "MainPopUp_Canvas/UI_HeroRankingPopup/";
	/// <summary>
	/// Squad war season rank popup; internal so the tests can name it in their patterns.
	/// </summary>
	internal const string Result = "MainPopUp_Canvas/UI_GuildSquadWarRankPopup/";
	internal const string Loading = "UI_LoadingCanvas/LoadingScene_V";
	/// <summary>
	/// Waits until the loading screen's Cover exists, then prints the loading screen, so the tip is
	/// caught while it is still shown.
	/// </summary>
	internal const string ShowLoading = "wait " + Loading + "/Cover; show " + Loading + "; ";
	/// <summary>
	/// Appended right after a rename button click: it answers Yes on the system message box, then
	/// OK on the box that follows. It starts with "; " because the click before it has no
	/// separator.
	/// </summary>
	const string Yes = "; wait 1; click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes; wait 1; click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK; ";
	/// <summary>
	/// Same opening as GuildBossFlow's, but without the OK click, because here the guild opens with
	/// the rename window.
	/// </summary>
	const string OpenGuild = FlowTests.Login + "; wait 7; click " + GuildBossFlow.Lobby + "Btn_Activity; wait 1; click " + GuildBossFlow.Lobby + "MenuList/Btn_Guild; wait 2; ";

	/// <summary>
	/// Logs of three runs: Output and Relogin share one server, and SeasonOver runs on a second
	/// one.
	/// </summary>
	public readonly string Output;
	public readonly string Relogin;
	public readonly string SeasonOver;

	public GuildFlow()
	{
		// The seed renames guild Knights to "#Knights", which the rename test expects the client
		// to refuse as it opens. It resets the squad war of guild 1 against guild 2 to State 0 and
		// inserts hero 500211 (key 1004, level 8) before hero 1, for the guild battle deck cost
		// test.
		using (FlowServer server = new FlowServer(seed: state => state.Replace("\"Name\": \"Knights\"", "\"Name\": \"#Knights\"").Replace("{ \"GuildNo\": 1, \"EnemyGuildNo\": 2, \"State\": 2", "{ \"GuildNo\": 1, \"EnemyGuildNo\": 2, \"State\": 0")
			.Replace("{ \"HeroNo\": 1, \"HeroKey\": 101, \"Grade\": 4, \"Level\": 7", "{ \"HeroNo\": 500211, \"HeroKey\": 1004, \"Grade\": 4, \"Level\": 8, \"Attack\": 20, \"Defense\": 5, \"MaxHp\": 40, \"AttackSkillKey\": 10201, \"AttackAbnormalKey\": 10201, \"Exp\": 11200 }, { \"HeroNo\": 1, \"HeroKey\": 101, \"Grade\": 4, \"Level\": 7")))
		{
			// The two renames in each pass try Wolves first, which must be refused as taken, then
			// a free name. The sign-up button is pressed twice, once to sign up and once to
			// withdraw, with the banner state shown after each. The ranking's Guild tab is shown
			// before and after its Toggle1 filter, and those two shows give the ranking test its
			// boards.
			Output = server.Play(OpenGuild + "type " + Rename + "Input_Name Wolves; click " + Rename + "Btn_Change" + Yes + "type " + Rename + "Input_Name Paladins; click " + Rename + "Btn_Change" + Yes
				+ "click " + GuildBossFlow.Main + "SquadWarBanner/Btn_SquadWar; wait 1; click " + Apply + "Btn_Apply; wait 1; show " + GuildBossFlow.Main + "SquadWarBanner/SquadWarState; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
				+ "click " + Apply + "Btn_Apply; wait 1; show " + GuildBossFlow.Main + "SquadWarBanner/SquadWarState; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click " + Apply + "TopBackground/Btn_Cancel; "
				+ "click " + GuildBossFlow.Main + "Btn_Option; wait 1; click " + Option + "NameChange/Btn_Change; wait 1; type " + Rename + "Input_Name Wolves; click " + Rename + "Btn_Yes" + Yes
				+ "type " + Rename + "Input_Name Lancers; click " + Rename + "Btn_Yes" + Yes + "show " + GuildBossFlow.Main + "Info/Name; click " + Option + "Btn_Close; click " + GuildBossFlow.Main + "Btn_Close; wait 1; "
				+ "click " + GuildBossFlow.Lobby + "MenuList/Btn_Ranking; wait 1; click " + Ranking + "Tabs/Viewport/Grid/Btn_Filter[5]; wait 1; show " + Ranking + "Scroll; click " + Ranking + "Filters/Guild/Toggle1; wait 1; show " + Ranking + "Scroll; quit", 60, "test-device-2");
			// the guild battle deck's costs, a unique hero in a common's slot goes over the limit
			Relogin = server.Play(OpenGuild + "show " + GuildBossFlow.Main + "SquadWarBanner/SquadWarState; click " + GuildBossFlow.Main + "Btn_Close; wait 1; "
				+ "click " + HeroFlow.Hero + "Btn_Hero; wait 1; click " + HeroFlow.Deck + "DeckTabs/GuildBattle; wait 1; show " + HeroFlow.Deck + "PartySelect/Slots/Slot5/UI_HeroSettingItem/Cost; show " + HeroFlow.Deck + "GuildBattlePoint/CostPoint; "
				+ "click " + HeroFlow.Owned + "Content/UI_HeroSettingItem(Clone)/Btn_Main; wait 1; click " + HeroFlow.Deck + "PartySelect/Slots/Slot5; wait 2; show " + HeroFlow.Deck + "PartySelect/Slots/Slot5/UI_HeroSettingItem/Cost; show " + HeroFlow.Deck + "GuildBattlePoint/CostPoint; "
				+ "click " + HeroFlow.Deck + "GuildBattlePoint/Btn_Save; wait 1; quit", 45, "test-device-2");
		}
		// The season end is set one minute in the past, so the season counts as over for this run.
		long ended = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60;
		// A new server from the seed state, so nothing done on the first server is kept here.
		using (FlowServer server = new FlowServer(seed: state => state.Replace("\"GuildBattleSeasonEnd\": 4102444800", "\"GuildBattleSeasonEnd\": " + ended)))
		{
			// Waits for the reward button to exist instead of a fixed time, takes the reward, then
			// clicks the button again; the test checks that only one request was sent.
			SeasonOver = server.Play(OpenGuild + "click " + GuildBossFlow.Main + "SquadWarBanner/Btn_SquadWar; wait " + Result + "Btn_Reward; click " + Result + "Btn_Reward; wait MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm; click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm; "
				+ "click " + Result + "Btn_Reward; wait 1; quit", 35, "test-device-2");
		}
	}
}

public class GuildFlowTests : IClassFixture<GuildFlow>
{
	/// <summary>
	/// The shared fixture; facts only read its three logs.
	/// </summary>
	readonly GuildFlow _run;

	public GuildFlowTests(GuildFlow run)
	{
		_run = run;
	}

	[Fact]
	public void SquadWarSignUpAndWithdrawalKeepTheGuildsMatchState()
	{
		// The sign-up popup must list both members with their scores and the 3W 1L record.
		// Registering must show the searching state on the banner, and unregistering must bring
		// back Apply for a match.
		Assert.Matches("(?s)send Packet_GetGuildBattleMemberListReq.*screen opened MainPopUp_Canvas/UI_GuildSquadWarApplyPopup \"Guild battle \\| A guild needs 2 members [^\"]*\\| Bruno \\| [0-9,]+ \\| Alice \\| [0-9,]+ \\| 3W 1L \\| 300 \\| Sign up\""
			+ ".*send Packet_RegisterGuildBattleMatchReq.*\"The guild signed up for a match. \\| OK\".*SquadWarState/Text \"Looking for a rival guild\""
			+ ".*send Packet_UnregisterGuildBattleMatchReq.*\"Cancel sign-up \\| OK\".*SquadWarState/Text \"Apply for a match\"", _run.Output);
		// The withdrawal survives a new login on the same server.
		Assert.Contains("SquadWarState/Text \"Apply for a match\"", _run.Relogin);
	}

	[Fact]
	public void SquadWarSeasonResultRanksTheGuildsAndItsRewardIsTakenOnce()
	{
		// The season result popup ranks both guilds with their points and offers Season rewards;
		// taking them must yield 5,000 gold.
		Assert.Matches("(?s)send Packet_GetGuildBattleSeasonRewardRankReq.*screen opened " + GuildFlow.Result.TrimEnd('/') + " \"Guild battle \\| Rank 1 \\| Knights \\| 2 \\| 300 \\| Rank 2 \\| Wolves \\| 1 \\| 250 \\| Guild rank 1 \\| Season rewards\""
			+ ".*send Packet_ReceiveGuildBattleSeasonRewardReq.*recv Packet_AddGoldAck.*recv Packet_RewardAck.*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Gold x5,000", _run.SeasonOver);
		Assert.Single(Regex.Matches(_run.SeasonOver, "send Packet_ReceiveGuildBattleSeasonRewardReq"));
		// Once the result popup is open, no season state request may follow it.
		Assert.DoesNotMatch("(?s)screen opened " + GuildFlow.Result.TrimEnd('/') + ".*send Packet_GuildBattleSeasonStateReq", _run.SeasonOver);
	}

	[Fact]
	public void GuildBattleDeckShowsItsHeroesCostsAndRefusesADeckOverTheLimit()
	{
		// Four shows under the deck prefix cut Relogin into five pieces. Pieces 1 and 2 come
		// before the hero is placed, pieces 3 and 4 after. The pieces are not trimmed, so piece 4
		// runs to the end and holds the save's refusal box.
		string[] shows = _run.Relogin.Split("> show " + HeroFlow.Deck);
		Assert.Equal(5, shows.Length);
		Assert.Contains("Slot5/UI_HeroSettingItem/Cost/Value \"1\"", shows[1]);
		// Worked numbers: slot 5 costs 1 and the deck 22 of 25. Placing the owned hero changes
		// slot 5 to cost 5, so 22 - 1 + 5 = 26, over the limit of 25.
		Assert.Contains("GuildBattlePoint/CostPoint \"Cost 22/25\"", shows[2]);
		Assert.Contains("Slot5/UI_HeroSettingItem/Cost/Value \"5\"", shows[3]);
		Assert.Contains("GuildBattlePoint/CostPoint \"Cost 26/25\"", shows[4]);
		Assert.Matches("screen opened MainPopUp_Canvas/UI_Messagebox \"The deck costs more than the limit. \\| OK\"", shows[4]);
		// The refused save must not reach the server.
		Assert.DoesNotContain("send Packet_SetGuildBattleDeckInfoReq", _run.Relogin);
	}

	[Fact]
	public void RankingGuildTabListsTheGuildsByBossDamageAndSquadWarPoints()
	{
		// Two Scroll shows give three pieces. Board 1 starts at the Guild tab's show and runs
		// until the second show, so it also holds the guild battle rank board request sent by the
		// Toggle1 click.
		string[] boards = _run.Output.Split("> show " + GuildFlow.Ranking + "Scroll\n");
		Assert.Equal(3, boards.Length);
		// Under (?s), ^ anchors at the piece's start, so the list must begin with rank 1. Lancers
		// leads Wolves by boss damage, 700 to 600.
		Assert.Matches("(?s)^.*UI_HeroRankingItem/Rank \"Rank 1\".*UI_HeroRankingItem/Notorious/Name \"Lancers\".*UI_HeroRankingItem/Notorious/Score \"700\".*UI_HeroRankingItem\\[2\\]/Notorious/Name \"Wolves\".*UI_HeroRankingItem\\[2\\]/Notorious/Score \"600\".*send Packet_GetGuildBattleRankBoardReq", boards[1]);
		// After the filter the same guilds are ranked by squad war points, 300 to 250.
		Assert.Matches("(?s)^.*UI_HeroRankingItem/Notorious/Name \"Lancers\".*UI_HeroRankingItem/Notorious/Score \"300\".*UI_HeroRankingItem\\[2\\]/Notorious/Name \"Wolves\".*UI_HeroRankingItem\\[2\\]/Notorious/Score \"250\"", boards[2]);
	}

	[Fact]
	public void GuildRenameForcedAndWithATicketRefusesATakenNameAndIsKept()
	{
		// Both passes must first refuse Wolves and then accept the new name: the forced rename
		// sends ChangeGuildName requests, and the ticket rename from the Options sends
		// UseChangeGuildNameItem requests. The guild info must end up showing Lancers.
		Assert.Matches("(?s)screen opened MainUITop_Canvas/UII_ChangeNameWindow \"That guild name is taken.*send Packet_ChangeGuildNameReq.*\"That nickname is already taken. \\| OK\".*send Packet_ChangeGuildNameReq.*\"Your name was changed. \\| OK\""
			+ ".*send Packet_UseChangeGuildNameItemReq.*\"That nickname is already taken. \\| OK\".*send Packet_UseChangeGuildNameItemReq.*\"Your name was changed. \\| OK\".*Info/Name \"Lancers\"", _run.Output);
		Assert.Contains("UI_Hero_LobbyPanel \"Alice | Lancers |", _run.Relogin);
		// The relogin shows the new name, and the rename window never opens again.
		Assert.DoesNotContain("UII_ChangeNameWindow", _run.Relogin);
	}
}
