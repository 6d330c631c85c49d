/*
 * These tests check the popups shared by stage screens, using one scripted session through
 * FlowTests.Play that xUnit runs once for the whole class. The session opens stage 1's reward
 * info, wins the stage, and confirms the level-up and new-content popups. The tests only search
 * the recorded output.
 */
using Xunit;

// One run through the player: stage 1's reward info, then a won stage 1 whose exp raises the player to level 6 (the level that opens Difficulty_1_2).
public class SharedPopupRun
{
	public readonly string Output;

	public SharedPopupRun()
	{
		string map = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/Attach/UI_Mission_MinimapPanel/Scroll_MissionSelect/Viewport/Content/StageScrollItem/Icons/UI_StageIconParent_1/";
		Output = FlowTests.Play(FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; click " + map + "Stage_1_0/UX_StageIcon_1_0/Btn_NowStage; wait 1; "
			+ "click MainPopUp_Canvas/UI_StageInfoPopup/Btn_RewardInfo; wait 1; show MainPopUp_Canvas/UI_RewardInfoPopup; click MainPopUp_Canvas/UI_RewardInfoPopup/CoverBackground; "
			+ "click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait 23; show UI_Canvas_Base/UIB_BattleResult/ResultPanel; "
			+ "click MainPopUp_Canvas/UI_PlayerLevelUp/Mask/Btn_Confirm; wait 1; click MainPopUp_Canvas/UI_PlayerLevelUp/Mask/Btn_Confirm; wait 1; "
			+ "click MainPopUp_Canvas/UI_OpenContentsPopup/Btn_OK_Difficulty; wait 1; quit", 45, seed: GroundworkRun.Stage1Current);
	}
}

public class SharedPopupTests : IClassFixture<SharedPopupRun>
{
	readonly string _output;

	public SharedPopupTests(SharedPopupRun run)
	{
		_output = run.Output;
	}

	[Fact]
	public void StageRewardInfoListsBothRewardsOfTheStagesGroup()
	{
		Assert.Contains("Content/UI_MissionRewardInfoItem/UI_RewardCommonItem/Main/Icon", _output);
		Assert.Contains("Content/UI_MissionRewardInfoItem[2]/UI_RewardCommonItem/Main/Item", _output);
		Assert.Contains("screen closed MainPopUp_Canvas/UI_RewardInfoPopup", _output);
	}

	[Fact]
	public void WonStageShowsItsTwoRewardsWithNoSharedViewMissing()
	{
		Assert.Contains("Reward/Scroll/Viewport/Content/UI_RewardCommonItem/Main/Amount \"x200\"", _output);
		Assert.Contains("Reward/Scroll/Viewport/Content/UI_RewardCommonItem[4]/Main/Amount \"x2\"", _output);
		// Each shared view that is used must load, so none of these names may appear in the
		// missing resource message.
		foreach (string view in new[] { "UIA_ACTIVITYCOMPLETE", "UIG_REWARDLISTPOPUP", "UI_REWARDCOMMONITEM", "UI_PLAYERSTATUSEFFECT", "UI_TALENTPOINTSLOTITEM", "UI_PLAYERLEVELUP", "UI_OPENCONTENTSPOPUP" })
			Assert.DoesNotContain("There is no Resource Info : " + view, _output);
		// Contains is case-sensitive, so this only catches the lowercase word "exception" in the
		// output.
		Assert.DoesNotContain("exception", _output);
	}

	[Fact]
	public void QueuedOpenContentsPopupOpensWhenTheLevelUpPopupCloses()
	{
		// The "\n" makes the closed line end right at the level-up popup's name. The content
		// popup, naming the Hard difficulty, must open after it and then close.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_PlayerLevelUp \"Level up! \\| 6 .*screen closed MainPopUp_Canvas/UI_PlayerLevelUp\n.*screen opened MainPopUp_Canvas/UI_OpenContentsPopup \"New difficulty \\| Hard .*screen closed MainPopUp_Canvas/UI_OpenContentsPopup", _output);
	}
}
