/*
 * Plays one long session through FlowTests.Play: event dungeons, training, a time leap, stage 1-1
 * with the region boss it finds, and the outpost. A second login then opens the Archer's hero
 * info, and the whole transcript is kept in Output. EventsAndTrainingFlowTests receives it as a
 * class fixture. Each fact cuts out its stretch with Substring at an echoed "> click" step, or
 * matches steps in order with (?s) regexes. Steps share one state, so later jobs depend on earlier
 * ones: deck 4 from the seed fights both the stage and the outpost, and the exp from the time leap
 * shows after the new login. Changing one step's waits or order can move or remove text that other
 * facts match.
 */
using Xunit;

/// <summary>
/// Plays the event dungeon, training and time leap jobs once from the lobby, as the README's start
/// command does; each job's test reads its part of that one output.
/// </summary>
public class EventsAndTrainingFlow
{
	/// <summary>
	/// Paths ending in "/" are prefixes that get child names appended; the facts strip that slash
	/// with TrimEnd to match "screen opened" lines.
	/// </summary>
	internal const string Events = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/EventIcons/Btn_ContentsEvent";
	internal const string Dungeon = "MainPopUp_Canvas/UI_EventDungeonStagePopup/";
	internal const string Minimap = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/Attach/UI_Mission_MinimapPanel/";
	internal const string Options = "MainPopUp_Canvas/UI_TrainningStageOptionPopup/";
	internal const string TrainingResult = "UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_Training/";
	internal const string TimeLeap = "MainPopUp_Canvas/UI_TimeLeapPopup/";
	/// <summary>
	/// The first stage icon on the minimap; the facts expect its popup to read "Stage 1-1".
	/// </summary>
	internal const string Stage = Minimap + "Scroll_MissionSelect/Viewport/Content/StageScrollItem/Icons/UI_StageIconParent_1/Stage_1_0/UX_StageIcon_1_0/Btn_Stage";
	internal const string DeckSetting = "MainPopUp_Canvas/UI_EventDungeonDeckSettingPopup/";
	internal const string BossList = "MainPopUp_Canvas/UI_StageBossLobbyPopup/Scroll/Viewport/Content/";
	internal const string Outpost = ModesFlow.Outpost;

	/// <summary>
	/// Tester's deck 4 holds Sorcerer and Cleric, and his region bosses are gone, so a won stage of
	/// region 1 finds a new one.
	/// </summary>
	static string Deck4AndNoBoss(string state)
	{
		// Replace rewrites every match in the seed text. The deck pattern needs a zero row
		// followed by a zero row that closes its list, and it puts heroes 7 and 8, which later
		// show as Sorcerer(7) and Cleric(8), into the first of the two. Every "Hp" of 180 or 500
		// becomes 0. If a pattern is not found, the seed is left unchanged and only later facts
		// fail.
		return state.Replace("[ 0, 0, 0, 0, 0 ],\n\t\t\t\t[ 0, 0, 0, 0, 0 ]\n", "[ 7, 8, 0, 0, 0 ],\n\t\t\t\t[ 0, 0, 0, 0, 0 ]\n").Replace("\"Hp\": 180,", "\"Hp\": 0,").Replace("\"Hp\": 500,", "\"Hp\": 0,");
	}

	/// <summary>
	/// Holds both runs: the "then" login follows a "restart" line, which the exp fact uses to look
	/// only at the second run.
	/// </summary>
	public readonly string Output;

	public EventsAndTrainingFlow()
	{
		// The script is one string of steps separated by "; ". seed rewrites the starting state
		// before the first run, and then runs afterwards as a new login.
		Output = FlowTests.Play(FlowTests.Login + "; "
			// event dungeon: the events list, the running dungeon with its own heroes set as its deck, its battle and points; no try left after; the first point reward
			+ "click " + Events + "; wait 2; click MainPopUp_Canvas/UI_ContentsEventListPopup/Tabs/EventDungeon; wait 2; show MainPopUp_Canvas/UI_ContentsEventListPopup/DungeonScroll; click MainPopUp_Canvas/UI_ContentsEventListPopup/DungeonScroll/Viewport/Content/Group/UX_EventDungeonItem; wait 2; "
			+ "show " + Dungeon + "Deck; click " + Dungeon + "Btn_BattleStart; wait 16; show UI_Canvas_Base/UIB_BattleResult/ResultPanel; click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 4; "
			+ "show " + Dungeon + "ChallengeCount; click " + Dungeon + "Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 1; "
			+ "click " + Dungeon + "RewardInfo/Reward1; wait 2; click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm; wait 1; click " + Dungeon + "Btn_Close; "
			// event dungeon of class slots: its deck setting, the Archer refused by the Defender slot and set in the RangeAttacker slot, kept and fought; the deck shows again after
			+ "click MainPopUp_Canvas/UI_ContentsEventListPopup/DungeonScroll/Viewport/Content/Group/UX_EventDungeonItem[2]; wait 2; click " + Dungeon + "Btn_DeckSetting; wait 1; "
			+ "click " + DeckSetting + "Heroes/Viewport/Content/UI_EventDungeonDeckItem(Clone)/Btn_Main; click " + DeckSetting + "Deck/Slot1; click " + DeckSetting + "Deck/Slot2; wait 1; click " + DeckSetting + "Btn_Close; wait 1; "
			+ "click " + Dungeon + "Btn_BattleStart; wait 5; show " + LobbyAndMinimapModesFlow.HpBars + "; wait 11; click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 4; show " + Dungeon + "Deck/Slot2; click " + Dungeon + "Btn_Close; "
			+ "click MainPopUp_Canvas/UI_ContentsEventListPopup/Btn_Close; "
			+ "click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; "
			// training: bot grade A for 120 s; an empty deck is refused, the first deck fights to the result
			+ "click " + Minimap + "Btn_TestMission; wait 1; click " + Options + "TrainningStageOptionList/TrainningGrade/Grade_A; click " + Options + "TrainningStageOptionList/Timer/120s; "
			+ "click " + Options + "Two_Btn/Btn_GameStart; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck3; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 1; "
			+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 2; click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck1; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 16; "
			+ "show " + TrainingResult + "Score; show " + TrainingResult + "MaxDps; show " + TrainingResult + "AvgDps; click " + TrainingResult + "Menu/Btn_WorldMap; wait 4; "
			// time leap: an empty deck is refused, then one run of the cleared stage 1-1 with the first deck
			+ "click " + Stage + "; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/DeckTabs/Deck3; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_TimeLeap; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 1; "
			+ "click MainPopUp_Canvas/UI_StageInfoPopup/DeckTabs/Deck1; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_TimeLeap; wait 1; click " + TimeLeap + "Btn_TimeLeap; wait 13; show MainPopUp_Canvas/UI_TimeLeapResultPopup/Rewards; "
			// stage 1-1 with deck 4; its win finds the region boss, whose notice opens the boss list, where it is fought to its own result
			+ "click MainPopUp_Canvas/UI_TimeLeapResultPopup/Btn_Confirm; wait 1; click " + Stage + "; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/DeckTabs/Deck4; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait 5; "
			+ "show " + LobbyAndMinimapModesFlow.HpBars + "; wait 7; click MainPopUp_Canvas/UI_StageBossRequestPopup/Btn_OK; wait 1; click " + BossList + "UI_StageBossLobbyItem[3]/Btn_Move; wait 1; "
			+ "click " + LobbyAndMinimapModesFlow.BossStart + "Btn_BattleStart; wait 24; show UI_Canvas_Base/UIB_BattleResult/ResultPanel; click UI_Canvas_Base/UIB_BattleResult/RegionBossMenu/Btn_Return; wait 5; click MainPopUp_Canvas/UI_StageBossLobbyPopup/Btn_Close; "
			// outpost with deck 4 from step 1: its clear time, then the favourites count the heroes that fought
			+ "click " + ModesFlow.Battle + "Btn_Outpost; wait 1; click " + Outpost + "Btn_OutpostStart; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck4; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart; wait 1; "
			+ "click MainPopUp_Canvas/UI_AskContinueOutpostPopup/Btn_Beginning; wait 18; show " + ModesFlow.OutpostResult + "ScorePanel/ClearTime; click " + ModesFlow.OutpostResult + "Btn_GetReward; wait 1; "
			+ "click " + ModesFlow.OutpostResult + "Menu/Btn_Return; wait 4; click " + Outpost + "Main/Btn_HeroPreference; wait 1; quit", 230, seed: Deck4AndNoBoss,
			// a new login: the hero info of the Archer in deck 1
			then: FlowTests.Login + "; click " + HeroFlow.Hero + "Btn_Hero; wait 1; click " + HeroFlow.Deck + "PartySelect/Slots/Slot2/UI_HeroSettingItem/Btn_Main; wait 1; "
			+ "click " + HeroFlow.Deck + "PartySelect/Menu/UI_HeroSettingMenu/Btn_Information; wait 2; show " + HeroFlow.Level + "; quit");
	}
}

public class EventsAndTrainingFlowTests : IClassFixture<EventsAndTrainingFlow>
{
	readonly string _output;

	public EventsAndTrainingFlowTests(EventsAndTrainingFlow flow)
	{
		_output = flow.Output;
	}

	[Fact]
	public void EventDungeonFromTheEventsListFightsWithTheEventsHeroesForItsPointsOncePerTryAndItsPointRewardIsTaken()
	{
		// In order: the event list with both dungeons, the first dungeon set to its own heroes
		// with "Tries left 1/1", one start with 150 points, then back on the world map "0/1" and
		// the refusal box, and finally the point reward with gold and items.
		Assert.Matches("(?s)send Packet_EventDungeonInfoListReq.*screen opened MainPopUp_Canvas/UI_ContentsEventListPopup \"Events \\| Events \\| 2 \\| Costume shop \\| Event dungeons .*UX_EventDungeonItem/EventName \"Harvest Festival\"\n.*\n.*CoinAmount \"0\"\n.*UX_EventDungeonItem\\[2\\]/EventName \"Moonlit Ruins\""
			+ ".*send Packet_EventDungeonDetailInfoReq.*send Packet_SetEventDungeonDeckInfoReq.*screen opened MainPopUp_Canvas/UI_EventDungeonStagePopup \"Harvest Festival \\| Harvest Festival \\| Scarecrows .*\\| Deck - the event's own heroes \\| Goal - defeat every monster .*\\| Tries left 1/1"
			+ ".*recv Packet_SetEventDungeonDeckInfoAck.*Deck/Slot3/NotOwned/Text \"Not owned\""
			+ ".*send Packet_StartEventDungeonReq.*recv Packet_StartEventDungeonAck.*scene 3 BattleScene.*recv Packet_BattleEventDungeonPointAck.*recv Packet_FinishEventDungeonAck"
			+ ".*screen opened UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_EventDungeon .*UIB_BattleResult_EventDungeon/Point/Value \"150\".*scene 2 MainScene"
			+ ".*screen opened " + EventsAndTrainingFlow.Dungeon.TrimEnd('/') + " .*ChallengeCount \"Tries left 0/1\".*screen opened MainPopUp_Canvas/UI_Messagebox \"No tries left for this event dungeon today. \\| OK\""
			+ ".*send Packet_ReceiveEventDungeonRewardReq.*recv Packet_ReceiveEventDungeonRewardAck.*recv Packet_AddGoldAck.*recv Packet_RewardAck.*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"x50 \\| x500 \\| OK\"", _output);
		// Only one start request comes before the deck setting step, so the refused second try
		// sent nothing.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(_output.Substring(0, _output.IndexOf("> click " + EventsAndTrainingFlow.Dungeon + "Btn_DeckSetting")), "send Packet_StartEventDungeonReq"));
	}

	[Fact]
	public void EventDungeonOfClassSlotsSetsItsDeckInTheDeckSettingAndFightsWithIt()
	{
		string deck = _output.Substring(_output.IndexOf("> click " + EventsAndTrainingFlow.Dungeon + "Btn_DeckSetting"));
		// ^[^\n]*\n anchors the match at the echoed Btn_DeckSetting click. Slot1 must print
		// nothing to click on, and closing the window sends the deck once. The fight shows
		// Archer(2)'s HP bar, and Slot2 afterwards shows level 4.
		Assert.Matches("(?s)^[^\n]*\n.*screen opened " + EventsAndTrainingFlow.DeckSetting.TrimEnd('/') + " \"Moonlit Ruins \\| Deck \\| heroes of each slot's class \\| Deck cost 1 \\| Deck cost 2 \\| Deck cost 3 \\| Deck cost 5 \\| Owned heroes\""
			+ ".*nothing to click on " + EventsAndTrainingFlow.DeckSetting + "Deck/Slot1\n.*> click " + EventsAndTrainingFlow.DeckSetting + "Btn_Close\n.*send Packet_SetEventDungeonDeckInfoReq.*recv Packet_SetEventDungeonDeckInfoAck.*screen closed " + EventsAndTrainingFlow.DeckSetting.TrimEnd('/')
			+ ".*send Packet_StartEventDungeonReq.*recv Packet_StartEventDungeonAck.*" + LobbyAndMinimapModesFlow.HpBars + "/UIB_HPbar_1_Archer\\(2\\)\n.*recv Packet_FinishEventDungeonAck.*screen opened UI_Canvas_Base/UIB_BattleResult \"Battle over \\| Moonlit Ruins Courtyard \\|"
			+ ".*> show " + EventsAndTrainingFlow.Dungeon + "Deck/Slot2\n.*Deck/Slot2/Btn_Hero/HeroPosition/UI_HeroCommonItem/Level \"4\"", deck);
	}

	[Fact]
	public void StageIsFoughtWithDeck4()
	{
		// LastIndexOf because Stage is clicked twice, and the last click is the deck 4 run.
		string stage = _output.Substring(_output.LastIndexOf("> click " + EventsAndTrainingFlow.Stage));
		// Takes the echoed show line and the indented lines right after it, that is, the HP bars
		// printed by that one step.
		string bars = System.Text.RegularExpressions.Regex.Match(stage, "> show " + LobbyAndMinimapModesFlow.HpBars + "\n(  .*\n)*").Value;
		Assert.Matches("(?s)> click MainPopUp_Canvas/UI_StageInfoPopup/DeckTabs/Deck4\n.*send Packet_StartBattleReq.*> show " + LobbyAndMinimapModesFlow.HpBars + "\n", stage);
		Assert.Contains(LobbyAndMinimapModesFlow.HpBars + "/UIB_HPbar_1_Sorcerer(7)\n", bars);
		Assert.Contains(LobbyAndMinimapModesFlow.HpBars + "/UIB_HPbar_2_Cleric(8)\n", bars);
	}

	[Fact]
	public void WonStageFindsTheRegionBossWhoseNoticeOpensTheBossListWhereItIsFought()
	{
		string stage = _output.Substring(_output.LastIndexOf("> click " + EventsAndTrainingFlow.Stage));
		Assert.Matches("(?s)recv Packet_NotifyCreateRegionBossAck.*screen opened MainPopUp_Canvas/UI_StageBossRequestPopup \"A region boss appeared! \\| Ridge Tyrant \\| A tyrant that rules the first region's ridge. \\| OK\""
			+ ".*> click MainPopUp_Canvas/UI_StageBossRequestPopup/Btn_OK\n.*screen opened MainPopUp_Canvas/UI_StageBossLobbyPopup \"Region bosses \\|[^\n]*\\| Lv.\\d+ \\| Ridge Tyrant \\| Found by \\| Tester \\| Tries 3/3 \\|"
			+ ".*screen opened MainPopUp_Canvas/UI_StageBossStartPopup \"Ridge Tyrant's Lair \\| Found by \\| Tester \\| Lv.\\d+ Ridge Tyrant \\| 100.0% .*send Packet_StartRegionBossReq.*recv Packet_StartRegionBossAck.*recv Packet_UpdateRegionBossPointAck.*recv Packet_FinishBattleAck.*screen opened UI_Canvas_Base/UIB_BattleResult \"Battle over \\| Ridge Tyrant's Lair\"", stage);
		// Exactly one region boss appears in the whole run, since the seed set the bosses' Hp to 0
		// and only this stage win finds a new one.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(_output, "recv Packet_NotifyCreateRegionBossAck"));
	}

	[Fact]
	public void RegionBossFoughtFromTheFoundNoticeShowsItsOwnResultNotTheStages()
	{
		string boss = _output.Substring(_output.LastIndexOf("> click " + LobbyAndMinimapModesFlow.BossStart + "Btn_BattleStart"));
		// The reward total must be a positive whole number with no leading zero, such as "35 pts";
		// "0 pts" fails.
		Assert.Matches("(?s)recv Packet_FinishBattleAck.*screen opened UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_StageBoss \"Damage "
			+ ".*> show UI_Canvas_Base/UIB_BattleResult/ResultPanel\n(  [^\n]*\n)*  UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_StageBoss/Reward/Total/Value \"[1-9][0-9]* pts\"\n", boss);
		// After the finish ack only the boss result may open, never the mission one.
		Assert.DoesNotContain("UIB_BattleResult_Mission", boss.Substring(boss.IndexOf("recv Packet_FinishBattleAck")));
	}

	[Fact]
	public void OutpostResultShowsItsClearTime()
	{
		// The clear time must be under a minute: "00:00:17" passes, "00:01:02" fails.
		Assert.Matches("> show " + ModesFlow.OutpostResult + "ScorePanel/ClearTime\n(  .*\n)*  " + ModesFlow.OutpostResult + "ScorePanel/ClearTime/Value \"00:00:[0-5][0-9]\"\n", _output);
	}

	[Fact]
	public void OutpostFavouritesCountTheHeroesThatFought()
	{
		// Both deck 4 heroes fought in the outpost, so both must have points in the favourites.
		Assert.Matches("(?s)> click " + EventsAndTrainingFlow.Outpost + "Main/Btn_HeroPreference\n.*recv Packet_GetFavoriteHeroRankOutpostAck\n.*screen opened MainPopUp_Canvas/UX_HeroPreferencePopup \"Favourites [^\n]*\\| Sorcerer \\| \\d+ pts \\|[^\n]*\\| Cleric \\| \\d+ pts\"", _output);
	}

	[Fact]
	public void TrainingFightsTheChosenBotWithAHeroDeckToItsResult()
	{
		// Deck3 is refused with the at-least-one-hero box before Deck1 starts. The result must
		// read score 300 with both DPS values positive, then leave the battle back to MainScene.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_TrainningStageOptionPopup \"Training \\| Mode \\| Attack \\| Defense \\| Sparring bot \\| B \\| A \\| S \\| SS \\| Attack \\| 10 .*\\| Time limit \\| 60s \\| 120s \\| 180s"
			+ ".*screen opened MainPopUp_Canvas/UI_StageInfoPopup2 \"Training Ground .*screen opened MainPopUp_Canvas/UI_Messagebox \"Mission needs at least 1 hero in the deck. \\| OK\""
			+ ".*send Packet_StartTrainingReq.*recv Packet_StartTrainingAck.*scene 3 BattleScene.*recv Packet_FinishBattleAck"
			+ ".*screen opened " + EventsAndTrainingFlow.TrainingResult.TrimEnd('/') + " \"Damage \\| Max DPS \\| Average DPS .*Score/Value \"300\".*MaxDps/Value \"[1-9][0-9]*\".*AvgDps/Value \"[1-9][0-9]*\".*recv Packet_ExitBattleAck.*scene 2 MainScene", _output);
		// A single start request, so the refused Deck3 attempt sent nothing.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(_output, "send Packet_StartTrainingReq"));
	}

	[Fact]
	public void TimeLeapRunsAClearedStageForItsRewardsAndRefusesAnEmptyDeck()
	{
		// The popup shows 5 as the Start cost; Deck3 is refused as too weak, and the time leap
		// popup shows 2 items owned.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_StageInfoPopup \"Stage 1-1 .*\\| Time Leap \\| Start \\| 5\".*screen opened MainPopUp_Canvas/UI_Messagebox \"This deck is too weak for this stage to time leap. Pick a stronger deck. \\| OK\""
			+ ".*screen opened MainPopUp_Canvas/UI_TimeLeapPopup \"Time Leap \\| Time leap clears a stage .*1 run\\(s\\).*\\| You have \\| 2 \\| Time Leap\""
			+ ".*send Packet_UseTimeLeapItemReq.*recv Packet_UseTimeLeapItemAck.*recv Packet_AddGoldAck.*recv Packet_RewardAck"
			+ ".*screen opened MainPopUp_Canvas/UI_TimeLeapResultPopup \"First Region region reward .*UI_RewardCommonItem/Main/Amount \"x200\".*UI_RewardCommonItem\\[4\\]/Main/Amount \"x2\"", _output);
		// One use request, so the refused Deck3 attempt sent nothing.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(_output, "send Packet_UseTimeLeapItemReq"));
	}

	[Fact]
	public void TimeLeapInARegionWithNoRegionRewardRecordShowsItsRewardsAndCloses()
	{
		// Runs its own session rather than reading the fixture, with a seed whose RegionRewards
		// list is emptied. The Replace must match the seed text exactly, or the run keeps the
		// region's record.
		string output = FlowTests.Play(FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; click " + EventsAndTrainingFlow.Stage + "; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_TimeLeap; wait 1; "
			+ "click " + EventsAndTrainingFlow.TimeLeap + "Btn_TimeLeap; wait 13; show MainPopUp_Canvas/UI_TimeLeapResultPopup/Rewards; click MainPopUp_Canvas/UI_TimeLeapResultPopup/Btn_Confirm; wait 1; quit", 60,
			seed: s => s.Replace("\"RegionRewards\": [ { \"Continent\": 1, \"Region\": 1, \"Point\": 120, \"CompleteCount\": 0 } ]", "\"RegionRewards\": [ ]"));
		Assert.Matches("(?s)recv Packet_RewardAck.*UI_RewardCommonItem/Main/Amount \"x200\".*screen closed MainPopUp_Canvas/UI_TimeLeapResultPopup", output);
	}

	/// <summary>
	/// The Archer's seed exp (650, 12.50% of Lv.4's 600 to 1000) gains the stage's 20 from the time leap and 20 from the
	/// region boss fought with deck 1 after it.
	/// </summary>
	[Fact]
	public void TimeLeapGivesTheDecksHeroesTheStagesExpWhichTheyKeepAfterANewLogin()
	{
		// Rewards[2] is the Archer's x20 exp, which arrives with the level and exp ack before the
		// result popup.
		Assert.Matches("(?s)send Packet_UseTimeLeapItemReq.*recv Packet_SetHerosLevelExpAck.*screen opened MainPopUp_Canvas/UI_TimeLeapResultPopup .*> show MainPopUp_Canvas/UI_TimeLeapResultPopup/Rewards\n"
			+ "(  [^\n]*\n)*  MainPopUp_Canvas/UI_TimeLeapResultPopup/Rewards/Viewport/Content/UI_RewardCommonItem\\[2\\]/Main/Amount \"x20\"\n", _output);
		// 650 + 20 + 20 = 690, and (690 - 600) / (1000 - 600) = 90 / 400 = 22.50%. It is checked
		// only after "restart", so the value comes from the new login.
		Assert.Contains(HeroFlow.Level + "/ExpBar/Text \"22.50%\"\n", _output.Substring(_output.IndexOf("\nrestart\n")));
	}
}
