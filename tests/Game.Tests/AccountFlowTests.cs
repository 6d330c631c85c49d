using Xunit;

// A brand-new guest's first play, played once through the server stand-in and the player.
public class FirstPlayRun
{
	internal const string NewGuest = "wait 4; click UI_Canvas_Base/UIL_Login_Platform/Main/Btn_Guest; wait 1; click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes; wait 6";
	const string Name = "UI_ScenarioCanvas/UII_InputWindow/";
	const string Tutorial = "UI_TutorialCanvas/";

	public readonly string Output = FlowTests.Play(NewGuest
		+ "; click " + Name + "Btn_Confirm; wait 1; click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK"
		+ "; type " + Name + "Input_NickName Rookie; click " + Name + "Btn_Confirm; wait 14"
		+ "; click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 6; show " + Tutorial
		+ "; click " + Tutorial + "Tutorial_Background; wait 1; show " + Tutorial
		+ "; click " + Tutorial + "Cursor_Canvas/Tutorial_Cursor; wait 2; show " + Tutorial, 50, device: "new-device");
}

[Collection("Flow")]
public class AccountFirstPlayTests : IClassFixture<FirstPlayRun>
{
	readonly string _output;

	public AccountFirstPlayTests(FirstPlayRun run)
	{
		_output = run.Output;
	}

	[Fact]
	public void NewGuestCreatesTheNicknameInTheTutorialStageAndReachesTheLobbyWithIt()
	{
		Assert.Matches("(?s)send Packet_StartTutorialReq.*scene 3 BattleScene.*screen opened UI_ScenarioCanvas/UII_InputWindow \"Choose your name", _output);
		Assert.Contains("screen opened UI_Canvas_SystemMessage/UI_Messagebox \"Enter a nickname. | OK\"", _output);
		Assert.Matches("(?s)send Packet_CreateNickNameReq.*recv Packet_CreateNickNameAck.*screen closed UI_ScenarioCanvas/UII_InputWindow.*recv Packet_FinishBattleAck", _output);
		Assert.Matches("(?s)scene 2 MainScene.*screen opened MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel \"Rookie", _output);
	}

	[Fact]
	public void LobbyTutorialRunsOnTheTutorialCanvasStepByStepAndCompletes()
	{
		Assert.Matches("(?s)Speech_Canvas/UI_TutorialSpeechBox/Message \"Welcome to the lobby.*> click UI_TutorialCanvas/Tutorial_Background.*Cursor_Canvas/MainQuest\\(Clone\\).*Message \"Your main quest shows the way", _output);
		Assert.Matches("(?s)> click UI_TutorialCanvas/Cursor_Canvas/Tutorial_Cursor.*send Packet_CompleteTutorialReq.*recv Packet_CompleteTutorialAck", _output);
		Assert.DoesNotContain("UI_TutorialSpeechBox/Message", _output.Substring(_output.LastIndexOf("> show UI_TutorialCanvas")));
	}
}
