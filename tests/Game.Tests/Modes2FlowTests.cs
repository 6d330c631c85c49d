using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Plays the later battle-mode jobs once from the lobby, as the README's start command does, then
/// logs in again; each job's test reads its part of that one output.
/// </summary>
public class Modes2Flow
{
	internal const string Minimap = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/Attach/UI_Mission_MinimapPanel/";
	internal const string Replay = "MainPopUp_Canvas/UI_AutoReplaySettingPopup/Main/";

	public readonly string Output;

	public Modes2Flow()
	{
		Output = FlowTests.Play(FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; "
			// J15 region reward: the full gauge's reward taken, then the next level's rewards listed
			+ "show " + Minimap + "RegionReward; click " + Minimap + "RegionReward/Btn_Reward; wait 2; click MainPopUp_Canvas/UI_MissionRewardPopup/Frame/Btn_Skip; wait 1; "
			+ "show MainPopUp_Canvas/UI_MissionRewardPopup/Frame; click MainPopUp_Canvas/UI_MissionRewardPopup/Frame/Btn_Confirm; "
			+ "click " + Minimap + "RegionReward/Btn_Reward; wait 1; click MainPopUp_Canvas/UI_MissionRewardInfoPopup/Main/Btn_Close; "
			// J14 repeat battle: two runs of stage 1 (a single run is refused), the second started by the result's repeat notice
			+ "click " + Minimap + "Scroll_MissionSelect/Viewport/Content/StageScrollItem/Icons/UI_StageIconParent_1/Stage_1_0/UX_StageIcon_1_0/Btn_Stage; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Toggle_Replay; wait 1; "
			+ "click " + Replay + "Options/CustomCount; type " + Replay + "Custom/Input 1; click " + Replay + "Btn_OK; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
			+ "type " + Replay + "Custom/Input 2; click " + Replay + "Btn_OK; wait 1; show MainPopUp_Canvas/UI_StageInfoPopup/Toggle_Replay; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait 14; "
			+ "click MainPopUp_Canvas/UI_PlayerLevelUp/Mask/Btn_Confirm; wait 1; click MainPopUp_Canvas/UI_PlayerLevelUp/Mask/Btn_Confirm; wait 1; click MainPopUp_Canvas/UI_OpenContentsPopup/Btn_OK_Difficulty; wait 15; "
			+ "click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 4", 90,
			then: FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; show " + Minimap + "RegionReward");
	}
}

public class Modes2FlowTests : IClassFixture<Modes2Flow>
{
	readonly string _output;

	public Modes2FlowTests(Modes2Flow flow)
	{
		_output = flow.Output;
	}

	[Fact]
	public void RegionRewardOfAFullGaugeIsTakenOnceAndTheNextLevelsAreListed()
	{
		Assert.Matches("(?s)" + Modes2Flow.Minimap + "RegionReward/Btn_Reward/NoticeIcon/NoticeText \"1\".*send Packet_GetRegionRewardReq.*recv Packet_GetRegionRewardAck.*recv Packet_AddGoldAck.*recv Packet_RewardAck"
			+ ".*screen opened MainPopUp_Canvas/UI_MissionRewardPopup \"Region reward 1 \\| First Region .*UI_RewardCommonItem/Main/Amount \"x500\".*UI_RewardCommonItem\\[2\\]/Main/Amount \"x2\""
			+ ".*screen opened MainPopUp_Canvas/UI_MissionRewardInfoPopup \"Region rewards.*restart", _output);
		Assert.Matches("(?s)restart.*" + Modes2Flow.Minimap + "RegionReward/Point \"13.33%\"", _output);
		Assert.DoesNotMatch("(?s)restart.*NoticeText", _output);
	}

	[Fact]
	public void RepeatBattleRunsTheStageTheChosenNumberOfTimes()
	{
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_AutoReplaySettingPopup \"Auto replay .*screen opened MainPopUp_Canvas/UI_Messagebox \"Enter a number from 2 to 100. .*UI_StageInfoPopup/Toggle_Replay \\[click\\] \\[on\\]"
			+ ".*send Packet_RepeatBattleReq.*send Packet_StartBattleReq.*recv Packet_FinishBattleAck.*screen opened MainPopUp_Canvas/UIB_AutoReplayNotice.*send Packet_StartBattleReq.*recv Packet_FinishBattleAck.*scene 2 MainScene", _output);
		Assert.Single(Regex.Matches(_output, "screen opened MainPopUp_Canvas/UIB_AutoReplayNotice"));
	}
}
