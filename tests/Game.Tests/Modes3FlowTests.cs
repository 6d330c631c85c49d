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
			// J8 event dungeon: the events list, the running dungeon with its own heroes set as its deck, its battle and points; no try left after; the first point reward
			+ "click " + Events + "; wait 2; click MainPopUp_Canvas/UI_ContentsEventListPopup/Tabs/EventDungeon; wait 2; show MainPopUp_Canvas/UI_ContentsEventListPopup/DungeonScroll; click MainPopUp_Canvas/UI_ContentsEventListPopup/DungeonScroll/Viewport/Content/Group/UX_EventDungeonItem; wait 2; "
			+ "show " + Dungeon + "Deck; click " + Dungeon + "Btn_BattleStart; wait 16; show UI_Canvas_Base/UIB_BattleResult/ResultPanel; click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 4; "
			+ "show " + Dungeon + "ChallengeCount; click " + Dungeon + "Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 1; "
			+ "click " + Dungeon + "RewardInfo/Reward1; wait 2; click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm; wait 1; click MainPopUp_Canvas/UI_ContentsEventListPopup/Btn_Close; "
			+ "click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; "
			// J9 training: bot grade A for 120 s; an empty deck is refused, the first deck fights to the result
			+ "click " + Minimap + "Btn_TestMission; wait 1; click " + Options + "TrainningStageOptionList/TrainningGrade/Grade_A; click " + Options + "TrainningStageOptionList/Timer/120s; "
			+ "click " + Options + "Two_Btn/Btn_GameStart; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck3; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 1; "
			+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 2; click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck1; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 16; "
			+ "show " + TrainingResult + "Score; show " + TrainingResult + "MaxDps; show " + TrainingResult + "AvgDps; click " + TrainingResult + "Menu/Btn_WorldMap; wait 4; "
			// J10 time leap: an empty deck is refused, then one run of the cleared stage 1-1 with the first deck
			+ "click " + Stage + "; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/DeckTabs/Deck3; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_TimeLeap; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 1; "
			+ "click MainPopUp_Canvas/UI_StageInfoPopup/DeckTabs/Deck1; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_TimeLeap; wait 1; click " + TimeLeap + "Btn_TimeLeap; wait 8; show MainPopUp_Canvas/UI_TimeLeapResultPopup/Rewards", 120);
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
	public void EventDungeonFromTheEventsListFightsWithTheEventsHeroesForItsPointsOncePerTryAndItsPointRewardIsTaken()
	{
		Assert.Matches("(?s)send Packet_EventDungeonInfoListReq.*screen opened MainPopUp_Canvas/UI_ContentsEventListPopup \"Events \\| Events \\| 2 \\| Costume shop \\| Event dungeons .*UX_EventDungeonItem/EventName \"Harvest Festival\"\n.*\n.*CoinAmount \"0\"\n.*UX_EventDungeonItem\\[2\\]/EventName \"Moonlit Ruins\""
			+ ".*send Packet_EventDungeonDetailInfoReq.*send Packet_SetEventDungeonDeckInfoReq.*screen opened MainPopUp_Canvas/UI_EventDungeonStagePopup \"Harvest Festival \\| Harvest Festival \\| Scarecrows .*\\| Deck - the event's own heroes \\| Goal - defeat every monster .*\\| Tries left 1/1"
			+ ".*recv Packet_SetEventDungeonDeckInfoAck.*Deck/Slot3/NotOwned/Text \"Not owned\""
			+ ".*send Packet_StartEventDungeonReq.*recv Packet_StartEventDungeonAck.*scene 3 BattleScene.*recv Packet_BattleEventDungeonPointAck.*recv Packet_FinishEventDungeonAck"
			+ ".*screen opened UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_EventDungeon .*UIB_BattleResult_EventDungeon/Point/Value \"150\".*scene 2 MainScene"
			+ ".*screen opened " + Modes3Flow.Dungeon.TrimEnd('/') + " .*ChallengeCount \"Tries left 0/1\".*screen opened MainPopUp_Canvas/UI_Messagebox \"No tries left for this event dungeon today. \\| OK\""
			+ ".*send Packet_ReceiveEventDungeonRewardReq.*recv Packet_ReceiveEventDungeonRewardAck.*recv Packet_AddGoldAck.*recv Packet_RewardAck.*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"x50 \\| x500 \\| OK\"", _output);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(_output, "send Packet_StartEventDungeonReq"));
	}

	[Fact]
	public void TrainingFightsTheChosenBotWithAHeroDeckToItsResult()
	{
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_TrainningStageOptionPopup \"Training \\| Mode \\| Attack \\| Defense \\| Sparring bot \\| B \\| A \\| S \\| SS \\| Attack \\| 10 .*\\| Time limit \\| 60s \\| 120s \\| 180s"
			+ ".*screen opened MainPopUp_Canvas/UI_StageInfoPopup2 \"Training Ground .*screen opened MainPopUp_Canvas/UI_Messagebox \"Mission needs at least 1 hero in the deck. \\| OK\""
			+ ".*send Packet_StartTrainingReq.*recv Packet_StartTrainingAck.*scene 3 BattleScene.*recv Packet_FinishBattleAck"
			+ ".*screen opened " + Modes3Flow.TrainingResult.TrimEnd('/') + " \"Damage \\| Max DPS \\| Average DPS .*Score/Value \"300\".*MaxDps/Value \"[1-9][0-9]*\".*AvgDps/Value \"[1-9][0-9]*\".*recv Packet_ExitBattleAck.*scene 2 MainScene", _output);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(_output, "send Packet_StartTrainingReq"));
	}

	[Fact]
	public void TimeLeapRunsAClearedStageForItsRewardsAndRefusesAnEmptyDeck()
	{
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_StageInfoPopup \"Stage 1-1 .*\\| Time Leap \\| Start \\| 5\".*screen opened MainPopUp_Canvas/UI_Messagebox \"This deck is too weak for this stage to time leap. Pick a stronger deck. \\| OK\""
			+ ".*screen opened MainPopUp_Canvas/UI_TimeLeapPopup \"Time Leap \\| Time leap clears a stage .*1 run\\(s\\).*\\| You have \\| 2 \\| Time Leap\""
			+ ".*send Packet_UseTimeLeapItemReq.*recv Packet_UseTimeLeapItemAck.*recv Packet_AddGoldAck.*recv Packet_RewardAck"
			+ ".*screen opened MainPopUp_Canvas/UI_TimeLeapResultPopup \"First Region region reward .*UI_RewardCommonItem/Main/Amount \"x200\".*UI_RewardCommonItem\\[2\\]/Main/Amount \"x2\"", _output);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(_output, "send Packet_UseTimeLeapItemReq"));
	}
}
