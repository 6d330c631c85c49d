using Xunit;

// One run through the player: log in, win stage 1, open stage 2 on the map; then a second login against the same server.
public class GroundworkRun
{
	internal const string Map = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/Attach/UI_Mission_MinimapPanel/Scroll_MissionSelect/Viewport/Content/StageScrollItem/Icons/UI_StageIconParent_1/";
	public readonly string Output;
	public readonly string Relogin;

	public GroundworkRun()
	{
		string output = FlowTests.Play(FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; "
			+ "click " + Map + "Stage_1_0/UX_StageIcon_1_0/Btn_NowStage; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait 15; "
			+ "click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 5; click " + Map + "Stage_1_1/UX_StageIcon_1_1/Btn_NowStage; wait 1", 40,
			then: FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; show " + Map.TrimEnd('/') + "; quit");
		int cut = output.IndexOf("\nrestart\n");
		Output = output.Substring(0, cut);
		Relogin = output.Substring(cut);
	}
}

[Collection("Flow")]
public class GroundworkTests : IClassFixture<GroundworkRun>
{
	readonly GroundworkRun _run;

	public GroundworkTests(GroundworkRun run)
	{
		_run = run;
	}

	[Fact]
	public void WonStageSendsItsRecordAndRewardsBeforeTheResultAndOpensStage2()
	{
		Assert.Matches("(?s)recv Packet_StageRecordAck.*recv Packet_AddGoldAck.*recv Packet_SetPlayerLevelAndExpAck.*recv Packet_RewardAck.*recv Packet_FinishBattleAck.*scene 2 MainScene.*screen opened MainPopUp_Canvas/UI_StageInfoPopup \"Stage 1-2", _run.Output);
	}

	[Fact]
	public void LoginAfterTheWinSeesTheRecordTheServerKept()
	{
		Assert.Contains(GroundworkRun.Map + "Stage_1_0/UX_StageIcon_1_0/Btn_Stage [click]", _run.Relogin);
		Assert.Contains(GroundworkRun.Map + "Stage_1_1/UX_StageIcon_1_1/Btn_NowStage [click]", _run.Relogin);
	}

	[Fact]
	public void LoginPushesTheInventoryAndBillingIsTheAndroidStandIn()
	{
		Assert.Matches("(?s)recv Packet_GetItemListAck.*recv Packet_GetEquipmentListAck.*recv Packet_GetJewelListAck.*recv Packet_GetCostumeListAck.*recv Packet_GetLoginPlayerInfoAck", _run.Output);
		Assert.DoesNotContain("exception", _run.Output);
		Assert.Contains("log GoogleIAB: Billing is not available", _run.Output);
	}
}
