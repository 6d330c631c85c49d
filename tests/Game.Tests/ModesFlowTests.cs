using Xunit;

/// <summary>
/// Plays the battle modes once from the lobby, as the README's start command does; each job's test
/// reads its part of that one output.
/// </summary>
public class ModesFlow
{
	internal const string Battle = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/";
	internal const string Adventure = Battle + "Attach/UI_Mission_AdventurePanel/";
	internal const string Outpost = Battle + "Attach/UI_Mission_OutpostPanel/";
	internal const string OutpostResult = "UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_Outpost/";

	public readonly string Output;

	public ModesFlow()
	{
		Output = FlowTests.Play(FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; show " + Battle + "; "
			// J1 adventure: the step after the cleared one, its battle, back on the slide one step on; region 2 costs more stamina than there is
			+ "click " + Battle + "Btn_AdventureMission; wait 1; click " + Adventure + "Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_AdventureStageInfoPopup/Btn_BattleStart; wait 11; "
			+ "click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 4; show " + Adventure + "BestStep; "
			+ "click " + Adventure + "Btn_NextRegion; click " + Adventure + "Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_AdventureStageInfoPopup/Btn_BattleStart; wait 1; "
			+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click MainPopUp_Canvas/UI_AdventureStageInfoPopup/Btn_Close; wait 1; "
			// J2 outpost: today's rewards, continue from the step reached before, its score; the last ticket is spent
			+ "click " + Battle + "Btn_Outpost; wait 1; click " + Outpost + "Main/Btn_RewardList; wait 1; click MainPopUp_Canvas/UI_OutpostRewardPopup/Btn_Close; "
			+ "click " + Outpost + "Btn_OutpostStart; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_AskContinueOutpostPopup/Btn_Continue; wait 13; "
			+ "show " + OutpostResult + "ScorePanel; click " + OutpostResult + "Btn_GetReward; wait 1; click " + OutpostResult + "Menu/Btn_TryAgain; wait 1; "
			+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click " + OutpostResult + "Menu/Btn_Return; wait 4; show " + Outpost + "Main", 80);
	}
}

[Collection("Flow")]
public class ModesFlowTests : IClassFixture<ModesFlow>
{
	readonly string _output;

	public ModesFlowTests(ModesFlow flow)
	{
		_output = flow.Output;
	}

	[Fact]
	public void BattlePageHasATabForEachModeAndTheAdventureTabOpensItsSlide()
	{
		foreach (string tab in new[] { "Btn_Mission/Text \"Mission\"", "Btn_AdventureMission/Text \"Adventure\"", "Btn_Outpost/Text \"Outpost\"", "Btn_Arena/Text \"Arena\"", "Btn_WorldBoss/Text \"World Boss\"" })
		{
			Assert.Contains(ModesFlow.Battle + tab, _output);
		}
		Assert.Matches("(?s)screen closed " + ModesFlow.Battle + "Attach/UI_Mission_MinimapPanel\n.*screen opened " + ModesFlow.Battle + "Attach/UI_Mission_AdventurePanel \"Misty Woods \\| Step 1 \\| Best step \\| Step 2", _output);
	}

	[Fact]
	public void AdventureStepIsFoughtAndRaisesTheBestStepWhileAPricierStepAsksForStamina()
	{
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_AdventureStageInfoPopup \"Misty Woods .*send Packet_StartAdventureReq.*recv Packet_StartAdventureAck.*scene 3 BattleScene"
			+ ".*recv Packet_SetAdventureInfoAck.*recv Packet_FinishAdventureAck.*screen opened UI_Canvas_Base/UIB_BattleResult \"Misty Woods.*scene 2 MainScene"
			+ ".*" + ModesFlow.Adventure + "BestStep \"Step 2\"", _output);
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_AdventureStageInfoPopup \"Ember Caves .*\\| 80\".*screen opened MainPopUp_Canvas/UI_Messagebox \"Not enough stamina. \\| OK\"", _output);
	}

	[Fact]
	public void OutpostContinuesFromTheStepReachedToItsScoreAndSpendsItsLastTicket()
	{
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_OutpostRewardPopup \"Rewards \\| Sunday .*\\| Step 1 \\| 50 \\| 1 \\| Step 2 \\| 120 \\| 2", _output);
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_AskContinueOutpostPopup \"Continue .*send Packet_StartOutpostReq.*recv Packet_StartOutpostAck.*scene 3 BattleScene.*recv Packet_ClearOutpostStepAck"
			+ ".*recv Packet_FinishOutpostAck.*" + ModesFlow.OutpostResult + "ScorePanel/BG/LastStep/Value \"Step 2\"", _output);
		Assert.Matches("(?s)Btn_TryAgain.*screen opened MainPopUp_Canvas/UI_Messagebox \"Not enough outpost tickets.*scene 2 MainScene.*" + ModesFlow.Outpost + "Main/BestScore \"3\\d\\d\".*" + ModesFlow.Outpost + "Main/Ticket \"<color=#FF0000FF>0</color>", _output);
	}
}
