using Xunit;

/// <summary>
/// Plays the guild region boss as guild members: Tester (made a member of Knights with no ticket) tries
/// its battle; Alice (the guest of "test-device-2") opens the boss popup, fights, reads the result's statistics and returns, takes the
/// reward once the boss has fallen and opens the reward lists; then Alice logs in again.
/// </summary>
public class GuildBossFlow
{
	internal const string Lobby = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/ActivityMenuList/";
	internal const string Main = "MainPopUp_Canvas/UI_GuildMainPopup/";
	internal const string Boss = "MainPopUp_Canvas/UI_GuildRegionBossPopup/";
	internal const string Reward = "MainPopUp_Canvas/UI_GuildRegionBossRewardPopup/";
	internal const string List = "MainPopUp_Canvas/UI_GuildRewardListPopup/";
	internal const string Result = "UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_RegionBoss/";
	const string OpenGuild = FlowTests.Login + "; wait 7; click " + Lobby + "Btn_Activity; wait 1; click " + Lobby + "MenuList/Btn_Guild; wait 2; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; ";

	public readonly string NoTicket;
	public readonly string Output;
	public readonly string Relogin;

	public GuildBossFlow()
	{
		using (FlowServer server = new FlowServer(seed: state => state.Replace("\"NotoriousTickets\": 1, \"TalentPoint\"", "\"NotoriousTickets\": 0, \"GuildNo\": 1, \"TalentPoint\"").Replace("\"ArenaDeck\": [ 500201", "\"HeroDecks\": [ [ 500201, 500202, 500203, 500204, 500205 ], [ 500206, 500207, 500208, 500209, 500210 ] ], \"ArenaDeck\": [ 500201")))
		{
			NoTicket = server.Play(OpenGuild + "click " + Main + "Boss/Btn_Boss; wait 1; click " + Boss + "Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 1; quit", 30);
			Output = server.Play(OpenGuild
				// 3g: the running raid's boss, the members' damage, its battle: an empty deck is refused, the second deck fights
				+ "click " + Main + "Boss/Btn_Boss; wait 1; show " + Boss.TrimEnd('/') + "; click " + Boss + "Btn_RewardHelp; wait 1; click " + List + "Btn_Close; "
				+ "click " + Boss + "Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck3; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
				+ "click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck2; wait 2; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 5; show UI_Canvas_Base/UIB_Battle2/UIB_BattleHpBar; wait 9; "
				+ "click " + Result + "Btn_ChangePage; wait 2; show " + Result + "Statistics/Scroll; click " + Result + "Statistics/Tabs/Defense; wait 2; show " + Result + "Statistics/Scroll; click " + Result + "Statistics/Tabs/Attack; wait 2; show " + Result + "Statistics/Scroll; "
				+ "click " + Result + "Menu/Btn_Return; wait 6; "
				// the fallen boss ends the raid: the guilds' ranks and the reward of the guild's rank
				+ "click " + Main + "Boss/Btn_Boss; wait 2; show " + Reward.TrimEnd('/') + "; click " + Reward + "Btn_Reward; wait 2; click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm; show " + Reward + "MyGuildRank; "
				// 3h: the reward lists from the help buttons
				+ "click " + Reward + "Btn_RewardHelp; wait 1; show " + List.TrimEnd('/') + "; click " + List + "Btn_Close; click " + Reward + "Btn_Close; wait 1; "
				+ "click " + Main + "SquadWarBanner/Btn_RewardHelp; wait 1; show " + List + "Scroll; quit", 80, "test-device-2");
			// the guild opened right after login, then again once the raid is known
			Relogin = server.Play(FlowTests.Login + "; click " + Lobby + "Btn_Activity; wait 1; click " + Lobby + "MenuList/Btn_Guild; wait 1; click " + Main + "Btn_Close; wait 5; click " + Lobby + "MenuList/Btn_Guild; wait 2; "
				+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click " + Main + "Boss/Btn_Boss; wait 2; show " + Reward.TrimEnd('/') + "; quit", 40, "test-device-2");
		}
	}
}

[Collection("Flow")]
public class GuildBossFlowTests : IClassFixture<GuildBossFlow>
{
	readonly GuildBossFlow _run;

	public GuildBossFlowTests(GuildBossFlow run)
	{
		_run = run;
	}

	[Fact]
	public void GuildBossShowsTheRaidAndItsBattleEndsTheBossWhoseRewardGoesByGuildRank()
	{
		Assert.Matches("screen opened MainPopUp_Canvas/UI_GuildRegionBossPopup \"Knights \\| Dread Wyrm \\| Lv.5 \\| [0-9,]+ \\| 30.00% \\| 23h 59m \\| Guild reward so far \\| 3,000 \\| My guild: 1 \\| Rank 1 \\| Lv.7 Alice \\| 400 \\| Rank 2 \\| Lv.6 Bruno \\| 300 \\| 1/3", _run.Output);
		Assert.Matches("(?s)send Packet_StartNotoriousBossReq.*recv Packet_FinishBattleAck.*screen opened UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_RegionBoss.*recv Packet_ExitBattleAck.*scene 2 MainScene", _run.Output);
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"No guild boss tickets left. | OK\"", _run.NoTicket);
		Assert.DoesNotContain("send Packet_StartNotoriousBossReq", _run.NoTicket);
		Assert.Matches("(?s)recv Packet_GetNotoriousBossRewardRankInfoAck.*RewardItem/Name \"Lv.2 Knights\".*RewardItem/Gold \"3,000\".*RewardItem\\[2\\]/Name \"Lv.1 Wolves\".*RewardItem\\[2\\]/Gold \"1,000\".*Btn_Reward/Text \"Get reward\""
			+ ".*recv Packet_AddGoldAck.*recv Packet_ReceiveNotoriousRewardAck.*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"[^\"]*Gold x3,000.*MyGuildRank \"My guild: 1\"", _run.Output);
		Assert.Matches("UI_GuildRegionBossRewardPopup/MyGuildRank \"My guild: 1\"", _run.Relogin);
		Assert.DoesNotContain("Btn_Reward/Text", _run.Relogin);
	}

	[Fact]
	public void GuildBossIsFoughtWithTheChosenDeckAndAnEmptyDeckIsRefused()
	{
		Assert.Matches("(?s)send Packet_StartNotoriousBossReq.*screen opened MainPopUp_Canvas/UI_Messagebox \"This step is not open yet. \\| OK\".*send Packet_StartNotoriousBossReq.*scene 3 BattleScene"
			+ ".*> show UI_Canvas_Base/UIB_Battle2/UIB_BattleHpBar\n  UI_Canvas_Base/UIB_Battle2/UIB_BattleHpBar\n  UI_Canvas_Base/UIB_Battle2/UIB_BattleHpBar/UIB_HPbar_1_Hunter\\(500206\\)\n", _run.Output);
	}

	[Fact]
	public void GuildBossResultStatisticsShowEachHerosDamageAndShare()
	{
		string[] pages = _run.Output.Split("> show " + GuildBossFlow.Result + "Statistics/Scroll\n");
		Assert.Equal(4, pages.Length);
		for (int i = 1; i < pages.Length; i++)
		{
			pages[i] = pages[i].Substring(0, pages[i].IndexOf("> "));
		}
		Assert.Matches("(?s)Hero1/Text \"[1-9].*Hero5/DamageText \"[1-9]", pages[1]);
		Assert.Matches("Text \"[1-9][0-9.]*%\"", pages[2]);
		Assert.Matches("(?s)Hero1/Text \"[1-9].*Hero5/DamageText \"[1-9]", pages[3]);
		Assert.DoesNotContain("\"0.0%\"", pages[1] + pages[3]);
		Assert.DoesNotContain("Coroutine couldn't be started", _run.Output);
	}

	[Fact]
	public void TheGuildIsKnownRightAfterLogin()
	{
		Assert.Contains("UI_Hero_LobbyPanel \"Alice | Knights |", _run.Relogin);
		Assert.Matches("screen opened MainPopUp_Canvas/UI_GuildMainPopup \"Knights \\| Guild level \\| 2 \\| [^|]+\\| 3/15 \\| Notice \\| Boss at nine", _run.Relogin);
	}

	[Fact]
	public void HelpButtonsListTheGuildRewardTiers()
	{
		Assert.Contains("screen opened MainPopUp_Canvas/UI_GuildRewardListPopup \"Region boss rewards by guild rank | Rank 1 | 3,000 | Rank 2~Rank 10 | 1,000 | 30% | 500 | 30%~100% | 200\"", _run.Output);
		Assert.Contains("screen opened MainPopUp_Canvas/UI_GuildRewardListPopup \"Guild battle season rewards | Rank 1 | 5,000 | Rank 2~Rank 3 | 3,000 | 50% | 1,000\"", _run.Output);
	}
}
