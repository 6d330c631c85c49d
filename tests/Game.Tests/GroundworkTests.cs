using Xunit;

// One run through the player: log in, win stage 1 (its result, the level-up), open stage 2 on the map;
// then a second login against the same server.
public class GroundworkRun
{
	internal const string Map = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/Attach/UI_Mission_MinimapPanel/Scroll_MissionSelect/Viewport/Content/StageScrollItem/Icons/UI_StageIconParent_1/";
	internal const string Heroes = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_ListPanel/Scroll/Viewport/Content/";
	internal const string LevelUp = "MainPopUp_Canvas/UI_PlayerLevelUp/Mask/";
	public readonly string Output;
	public readonly string Relogin;

	// The seed's Tester has reached stage 2; here Tester starts with stage 1 the current one.
	internal static string Stage1Current(string state)
	{
		return state.Replace("\"Region\": 1, \"Stage\": 2, \"Clear\": false", "\"Region\": 1, \"Stage\": 0, \"Clear\": false");
	}

	public GroundworkRun()
	{
		string output = FlowTests.Play(FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; "
			+ "click " + Map + "Stage_1_0/UX_StageIcon_1_0/Btn_NowStage; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait 26; "
			+ "show UI_Canvas_Base/UIB_BattleResult/ResultPanel; show " + LevelUp + "RewardScroll; click " + LevelUp + "Btn_Confirm; wait 1; "
			+ "click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 5; click " + Map + "Stage_1_1/UX_StageIcon_1_1/Btn_NowStage; wait 1", 60,
			then: FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; show " + Map.TrimEnd('/') + "; "
			+ "click MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Btn_Hero; wait 1; click " + Heroes + "UX_HeroGroupItem(Clone)[2]/Content/UI_HeroSettingItem(Clone)[2]/Btn_Main; wait 1; "
			+ "show " + Heroes + "UX_HeroGroupItem(Clone)[2]; quit", seed: Stage1Current);
		int cut = output.IndexOf("\nrestart\n");
		Output = output.Substring(0, cut);
		Relogin = output.Substring(cut);
	}
}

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
		Assert.Matches("(?s)recv Packet_StageRecordAck.*recv Packet_AddGoldAck.*recv Packet_RewardAck.*recv Packet_FinishBattleAck.*scene 2 MainScene.*screen opened MainPopUp_Canvas/UI_StageInfoPopup \"Stage 1-2", _run.Output);
	}

	[Fact]
	public void ExpPastTheLevelRowOpensTheLevelUpWithItsRewardsAndThenTheNextQueuedPopup()
	{
		Assert.Matches("(?s)recv Packet_SetPlayerLevelAndExpAck.*recv Packet_FinishBattleAck.*screen opened MainPopUp_Canvas/UI_PlayerLevelUp \"Level up! \\| 6", _run.Output);
		Assert.Contains(GroundworkRun.LevelUp + "RewardScroll/Viewport/Content/UI_RewardCommonItem[3]/Main/Amount \"x50\"", _run.Output);
		Assert.Matches("(?s)> click " + GroundworkRun.LevelUp + "Btn_Confirm.*screen closed MainPopUp_Canvas/UI_PlayerLevelUp\n.*screen opened MainPopUp_Canvas/UI_OpenContentsPopup", _run.Output);
	}

	[Fact]
	public void LoginAfterTheWinSeesTheRecordTheServerKept()
	{
		Assert.Contains(GroundworkRun.Map + "Stage_1_0/UX_StageIcon_1_0/Btn_Stage [click]", _run.Relogin);
		Assert.Contains(GroundworkRun.Map + "Stage_1_1/UX_StageIcon_1_1/Btn_NowStage [click]", _run.Relogin);
	}

	// The seed holds 5 of item 1 and the stage grants 2: the result shows x2 only when the login's item list reached the client.
	[Fact]
	public void LoginPushesReachTheClientsListsAndBillingIsTheAndroidStandIn()
	{
		string login = _run.Output.Substring(0, _run.Output.IndexOf("recv Packet_GetLoginPlayerInfoAck"));
		Assert.Matches("(?s)recv Packet_GetItemListAck.*recv Packet_GetEquipmentListAck.*recv Packet_GetCostumeListAck.*recv Packet_GetJewelListAck", login);
		Assert.DoesNotContain("exception", login);
		Assert.Contains("UIB_BattleResult_Mission/Reward/Scroll/Viewport/Content/UI_RewardCommonItem[4]/Main/Amount \"x2\"", _run.Output);
		Assert.Contains("log GoogleIAB: Nothing is paid here", login);
	}

	// Only the selected hero's item shows its name: the click on the second item selects a hero other than the first item's.
	[Fact]
	public void ClickReachesTheSecondOfSameNamedObjects()
	{
		Assert.Matches("UI_HeroSettingItem\\(Clone\\)\\[\\d+\\]/HeroName/Text \"", _run.Relogin);
		Assert.DoesNotContain("UI_HeroSettingItem(Clone)/HeroName/Text", _run.Relogin);
	}
}
