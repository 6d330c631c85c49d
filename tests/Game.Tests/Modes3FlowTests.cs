using Xunit;

/// <summary>
/// Plays the event dungeon, training and time leap jobs once from the lobby, as the README's start
/// command does; each job's test reads its part of that one output.
/// </summary>
public class Modes3Flow
{
	internal const string Events = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/EventIcons/Btn_ContentsEvent";
	internal const string Dungeon = "MainPopUp_Canvas/UI_EventDungeonStagePopup/";
	internal const string Minimap = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/Attach/UI_Mission_MinimapPanel/";
	internal const string Options = "MainPopUp_Canvas/UI_TrainningStageOptionPopup/";
	internal const string TrainingResult = "UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_Training/";
	internal const string TimeLeap = "MainPopUp_Canvas/UI_TimeLeapPopup/";
	internal const string Stage = Minimap + "Scroll_MissionSelect/Viewport/Content/StageScrollItem/Icons/UI_StageIconParent_1/Stage_1_0/UX_StageIcon_1_0/Btn_Stage";

	public readonly string Output;

	public Modes3Flow()
	{
		Output = FlowTests.Play(FlowTests.Login + "; "
			// J8 event dungeon: the events list, the running dungeon with its own heroes set as its deck, its battle and points; no try left after
			+ "click " + Events + "; wait 2; click MainPopUp_Canvas/UI_ContentsEventListPopup/DungeonScroll/Viewport/Content/Group/UX_EventDungeonItem; wait 2; "
			+ "show " + Dungeon + "Deck; click " + Dungeon + "Btn_BattleStart; wait 16; show UI_Canvas_Base/UIB_BattleResult/ResultPanel; click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 4; "
			+ "show " + Dungeon + "ChallengeCount; click " + Dungeon + "Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click " + Dungeon + "Btn_Close; click MainPopUp_Canvas/UI_ContentsEventListPopup/Btn_Close; "
			+ "click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; "
			// J9 training: bot grade A for 120 s; an empty deck is refused, the first deck fights to the result
			+ "click " + Minimap + "Btn_TestMission; wait 1; click " + Options + "TrainningStageOptionList/TrainningGrade/Grade_A; click " + Options + "TrainningStageOptionList/Timer/120s; "
			+ "click " + Options + "Two_Btn/Btn_GameStart; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck3; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 1; "
			+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 2; click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck1; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 16; "
			+ "show " + TrainingResult + "Score; click " + TrainingResult + "Menu/Btn_WorldMap; wait 4; "
			// J10 time leap: one run of the cleared stage 1-1; a second run, without the stamina for it, is refused
			+ "click " + Stage + "; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_TimeLeap; wait 1; click " + TimeLeap + "Btn_TimeLeap; wait 8; show MainPopUp_Canvas/UI_TimeLeapResultPopup/Rewards; "
			+ "click MainPopUp_Canvas/UI_TimeLeapResultPopup/Btn_Confirm; wait 1; click " + Stage + "; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_TimeLeap; wait 1; "
			+ "show " + TimeLeap.TrimEnd('/') + "; click " + TimeLeap + "Btn_TimeLeap; wait 1", 80,
			// Tester has stamina for one run of stage 1-1 (5) and not for two, and its exp does not reach the next level
			seed: state => state.Replace("\"Level\": 5, \"Exp\": 120, \"Gold\": 10000, \"PurchaseCarat\": 0, \"RewardCarat\": 300, \"Honor\": 0, \"Stamina\": 60", "\"Level\": 5, \"Exp\": 100, \"Gold\": 10000, \"PurchaseCarat\": 0, \"RewardCarat\": 300, \"Honor\": 0, \"Stamina\": 8"));
	}
}

public class Modes3FlowTests : IClassFixture<Modes3Flow>
{
	readonly string _output;

	public Modes3FlowTests(Modes3Flow flow)
	{
		_output = flow.Output;
	}

	[Fact]
	public void EventDungeonFromTheEventsListFightsWithTheEventsHeroesForItsPointsOncePerTry()
	{
		Assert.Matches("(?s)send Packet_EventDungeonInfoListReq.*screen opened MainPopUp_Canvas/UI_ContentsEventListPopup \"Events \\| Events \\| 2 \\| Costume shop \\| Event dungeons \\| 1 \\| Harvest Festival \\|"
			+ ".*send Packet_EventDungeonDetailInfoReq.*send Packet_SetEventDungeonDeckInfoReq.*screen opened MainPopUp_Canvas/UI_EventDungeonStagePopup \"Harvest Festival \\| Harvest Festival \\| Scarecrows .*\\| Deck - the event's own heroes \\| Goal - defeat every monster .*\\| Tries left 1/1"
			+ ".*recv Packet_SetEventDungeonDeckInfoAck.*Deck/Slot3/NotOwned/Text \"Not owned\""
			+ ".*send Packet_StartEventDungeonReq.*recv Packet_StartEventDungeonAck.*scene 3 BattleScene.*recv Packet_BattleEventDungeonPointAck.*recv Packet_FinishEventDungeonAck"
			+ ".*screen opened UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_EventDungeon .*UIB_BattleResult_EventDungeon/Point/Value \"150\".*scene 2 MainScene"
			+ ".*screen opened " + Modes3Flow.Dungeon.TrimEnd('/') + " .*ChallengeCount \"Tries left 0/1\".*screen opened MainPopUp_Canvas/UI_Messagebox \"No tries left for this event dungeon today. \\| OK\"", _output);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(_output, "send Packet_StartEventDungeonReq"));
	}

	[Fact]
	public void TrainingFightsTheChosenBotWithAHeroDeckToItsResult()
	{
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_TrainningStageOptionPopup \"Training \\| Mode \\| Attack \\| Defense \\| Sparring bot \\| B \\| A \\| S \\| SS \\| Attack \\| 10 .*\\| Time limit \\| 60s \\| 120s \\| 180s"
			+ ".*screen opened MainPopUp_Canvas/UI_StageInfoPopup2 \"Training Ground .*screen opened MainPopUp_Canvas/UI_Messagebox \"Mission needs at least 1 hero in the deck. \\| OK\""
			+ ".*send Packet_StartTrainingReq.*recv Packet_StartTrainingAck.*scene 3 BattleScene.*recv Packet_FinishBattleAck"
			+ ".*screen opened " + Modes3Flow.TrainingResult.TrimEnd('/') + " \"Damage \\| Max DPS \\| Average DPS .*Score/Value \"300\".*recv Packet_ExitBattleAck.*scene 2 MainScene", _output);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(_output, "send Packet_StartTrainingReq"));
	}

	[Fact]
	public void TimeLeapRunsAClearedStageForItsRewardsAndMarksARunWithoutStaminaAndSendsNothing()
	{
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_TimeLeapPopup \"Time Leap \\| Time leap clears a stage .*1 run\\(s\\).*\\| You have \\| 2 \\| Time Leap\""
			+ ".*send Packet_UseTimeLeapItemReq.*recv Packet_UseTimeLeapItemAck.*recv Packet_AddGoldAck.*recv Packet_RewardAck"
			+ ".*screen opened MainPopUp_Canvas/UI_TimeLeapResultPopup \"First Region region reward .*UI_RewardCommonItem/Main/Amount \"x200\".*UI_RewardCommonItem\\[2\\]/Main/Amount \"x2\""
			+ ".*" + Modes3Flow.TimeLeap + "Stamina/Value \"<color=#FF0000FF>5</color>\".*" + Modes3Flow.TimeLeap + "MyTimeLeapDesc/Value \"1\".*> click " + Modes3Flow.TimeLeap + "Btn_TimeLeap", _output);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(_output, "send Packet_UseTimeLeapItemReq"));
	}
}
