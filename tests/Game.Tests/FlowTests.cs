/*
 * Drives end-to-end play tests. Each test builds a script of commands (wait, click, show, type,
 * quit) joined by "; ", runs it through Play against a fresh FlowServer, and matches the printed
 * log for scene changes, opened screens and sent and received packets. The other flow classes
 * reuse Login as their opening steps and call Play for their own runs. Each Play call owns its
 * server, so state carries over only from a call's first script to its then script.
 */
using System;
using Xunit;

public class FlowTests
{
	/// <summary>
	/// Shared opening for every flow: waits for the login screen, logs in as the device's guest,
	/// answers Yes to the system message box, then waits 5 seconds. It has no trailing separator,
	/// so callers append "; " before further steps.
	/// </summary>
	internal const string Login = "wait 4; wait UI_Canvas_Base/UIL_Login_Platform; click UI_Canvas_Base/UIL_Login_Platform/Main/Btn_Guest; wait 1; click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes; wait 5";

	// Runs the server stand-in and the player (as the README's start command does) with a script of typed
	// lines, and returns what the player printed. A second script (then) runs in a new player against the
	// same server, its output after the line "restart". device names the player's device (its guest account);
	// seed changes the server's seed state first.
	internal static string Play(string script, int seconds, int maintenance_status = 0, string then = null, string device = "test-device", Func<string, string> seed = null)
	{
		// The server lives only for this call and is disposed when the using block ends, so both
		// scripts of one call share its state and no other call sees it.
		using (FlowServer server = new FlowServer(maintenance_status, seed))
		{
			string output = server.Play(script, seconds, device);
			// The second run uses the same server and device, so its output shows what the first
			// run saved. The "restart\n" line lets callers such as HeroFlow.Part split the two
			// runs apart; without then, only the first run's output is returned.
			return then == null ? output : output + "restart\n" + server.Play(then, seconds, device);
		}
	}

	[Fact]
	public void StartLoadsDataAndGuestLoginReachesTheLobby()
	{
		// The show command prints the lobby hero stand's children, and the Position1 and Position2
		// hero names asserted below come from that printout.
		string output = Play(Login + "; show UI_LobbyHeroPosition", 20);

		Assert.Contains("scene 1 LoginScene", output);
		Assert.Contains("screen opened UI_Canvas_Base/UIL_Login_Platform", output);
		Assert.Contains("recv Packet_GetLoginPlayerInfoAck", output);
		Assert.Contains("scene 2 MainScene", output);
		// Matches is used instead of Contains because the screen text between the path and the
		// player name is not fixed.
		Assert.Matches("screen opened MainUISlide_Canvas/UX_MainSlidePanel .*Tester", output);
		Assert.Contains("UI_LobbyHeroPosition/Position1/Hero_Swordman", output);
		Assert.Contains("UI_LobbyHeroPosition/Position2/Hero_Archer", output);
	}

	[Fact]
	public void EmptyIdLoginShowsTheGamesOwnMessage()
	{
		// Logs in by ID with the field left empty, passing 2 as maintenance_status. The run must
		// end on the client's own message box and never send a login request.
		string output = Play("wait 4; wait UIL_Login_Platform/Main/Btn_TestLogin; click UI_Canvas_Base/UIL_Login_Platform/Main/Btn_TestLogin; wait 1; click UI_Canvas_Base/UIL_Login_Platform/Main/IdLogin/Btn_Login; wait 2", 14, 2);

		Assert.Contains("screen opened UI_Canvas_SystemMessage/UI_Messagebox \"Enter an ID. | OK\"", output);
		Assert.DoesNotContain("send Packet_LoginReq", output);
	}

	[Fact]
	public void StageBattleIsDrivenByTheServerToItsResultAndExitReturnsToTheLobby()
	{
		string output = Play(Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; "
			+ "click MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/Attach/UI_Mission_MinimapPanel/Scroll_MissionSelect/Viewport/Content/StageScrollItem/Icons/UI_StageIconParent_1/Stage_1_0/UX_StageIcon_1_0/Btn_Stage; wait 1; "
			+ "click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait 15; click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 5", 40);

		// (?s) lets .* cross line breaks, so the pattern checks that these events occur in this
		// order anywhere in the log; \| escapes the pipe that separates fields of a screen's text.
		Assert.Matches("(?s)recv Packet_StartBattleAck.*scene 3 BattleScene.*recv Packet_AttackInfoAck.*recv Packet_FinishBattleAck.*screen opened UI_Canvas_Base/UIB_BattleResult \"Stage clear \\| Stage 1-1 .*recv Packet_ExitBattleAck.*scene 2 MainScene", output);
	}

	[Fact]
	public void StageFoughtByAWeakDeckIsLostGrantsNothingAndCanBeFoughtAgain()
	{
		// The seed rewrites the stage record with Key 1: monster HP 200 becomes 2000 and attack 15
		// becomes 300, ten and twenty times stronger, so the default deck loses. string.Replace
		// returns the state unchanged when the text is absent, so a spacing change in the server
		// state would make this edit do nothing.
		string output = Play(Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; "
			+ "click MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/Attach/UI_Mission_MinimapPanel/Scroll_MissionSelect/Viewport/Content/StageScrollItem/Icons/UI_StageIconParent_1/Stage_1_0/UX_StageIcon_1_0/Btn_Stage; wait 1; "
			+ "click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait 10; wait MainPopUp_Canvas/UIB_GrowthGuide; click MainPopUp_Canvas/UIB_GrowthGuide/Cover; wait 1; click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_TryAgain; wait 3; quit", 45,
			seed: state => state.Replace("\"Key\": 1, \"MonsterKey\": 3001, \"MonsterLevel\": 3, \"MonsterHp\": 200, \"MonsterAttack\": 15,", "\"Key\": 1, \"MonsterKey\": 3001, \"MonsterLevel\": 3, \"MonsterHp\": 2000, \"MonsterAttack\": 300,"));

		// A lost stage must still reach a failed result screen, then the growth guide popup, and
		// Try again must send a fresh start request that is answered; the next assertion checks
		// that no reward packet ever arrived.
		Assert.Matches("(?s)recv Packet_BattleResultLogAck.*recv Packet_FinishBattleAck.*screen opened UI_Canvas_Base/UIB_BattleResult \"Stage failed \\| Stage 1-1.*screen opened MainPopUp_Canvas/UIB_GrowthGuide.*send Packet_StartBattleReq.*recv Packet_StartBattleAck.*recv Packet_BattleRoomHeroListAck", output);
		Assert.DoesNotContain("recv Packet_RewardAck", output);
	}

	[Fact]
	public void StoryPlaysFromTheLobbyAndReturns()
	{
		string hero_lobby = "click MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/ActivityMenuList/";
		string output = Play(Login + "; " + hero_lobby + "Btn_Activity; wait 1; " + hero_lobby + "MenuList/Btn_Story; wait 1; "
			+ "click MainPopUp_Canvas/UI_MainStoryPopup/Scroll/Viewport/Content/UI_MainStoryGroupItem/UI_MainStoryItem(Clone)/Content/UI_MainStoryBoxItem(Clone)/Btn_Replay; wait 1; "
			+ "click MainPopUp_Canvas/UI_Messagebox/Btn_Yes; wait 10", 35);

		// The story replay passes through a confirm box, loads scene 4, then returns to scene 2
		// with the main slide panel reopened.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_MainStoryPopup.*scene 4 StoryScene.*scene 2 MainScene.*screen opened MainUISlide_Canvas/UX_MainSlidePanel", output);
	}
}
