/*
 * Runs one two-player chat session against a FlowServer and keeps each player's printed transcript
 * so the facts can match screen text and packet lines in it. ChatRun starts Tester's script as its
 * own process and reads its output in the background. It then plays Alice's script to the end on a
 * second device, and only after that collects Tester's output and waits for his exit. The two
 * scripts line up only through their wait steps, so changing a wait on one side shifts which of
 * the other side's steps it meets. xUnit builds this fixture once for ChatFlowTests, and the facts
 * only read the two strings.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Two players side by side in one chat channel (Tester and the admin Alice, each its own device):
/// lines, whispers, the chat item menu, blocking, muting and a pushed notice.
/// </summary>
public sealed class ChatRun : IDisposable
{
	/// <summary>
	/// Open clicks Top twice: the first click brings up the channel type popup, and the second,
	/// after that popup is closed, opens the chat window itself.
	/// </summary>
	const string Top = "MainUITop_Canvas/UX_Global_Top/Chatting/Btn_Chatting";
	const string Chat = "UI_ChattingCanvas/";
	const string Window = Chat + "UIG_Chatting/";
	const string Box = "UI_Canvas_SystemMessage/UI_Messagebox/";
	/// <summary>
	/// Both scripts begin with Open, so both players pick the same first channel type item and land
	/// in the same room. It ends with "; " so further steps can be appended directly.
	/// </summary>
	const string Open = FlowTests.Login + "; click " + Top + "; wait 1; show " + Chat + "UII_ChannelTypePopup; "
		+ "click " + Chat + "UII_ChannelTypePopup/Scroll/Viewport/Content/UII_ChannelTypeItem/Toggle; click " + Chat + "UII_ChannelTypePopup/Btn_Close; wait 1; click " + Top + "; wait 1; ";

	/// <summary>
	/// One server serves both players; it is disposed only in Dispose, after both scripts have
	/// ended.
	/// </summary>
	readonly FlowServer _server = new FlowServer();
	/// <summary>
	/// Each holds a player's whole transcript, echoed "&gt; " script steps included, which the
	/// facts search as plain text.
	/// </summary>
	public readonly string Tester;
	public readonly string Alice;

	/// <summary>
	/// Tester's typed channel "abc" draws the "1 to 999" message box, and his whisper to himself
	/// draws a refusal. His three later channel lines are spaced by the 16 s and 10 s waits so that
	/// "Are you there" falls while Alice has him blocked, "Still here" after the unblock, and
	/// "Muted now" after the mute.
	/// </summary>
	public ChatRun()
	{
		// The two players' steps interleave by time: each cross-player step keeps a few seconds' margin.
		Process tester = _server.StartPlayer(Open
			+ "click " + Window + "Btn_Channel; wait 1; type " + Chat + "UII_ChannelInputWindow/Input_Channel abc; click " + Chat + "UII_ChannelInputWindow/Btn_OK; wait 1; click " + Box + "Btn_OK; wait 1; "
			+ "type " + Window + "Chatting_Input Hello from Tester; click " + Window + "Btn_Send; wait 1; "
			+ "click " + Window + "Tabs/Toggle_Whisper; click " + Window + "Btn_WhisperTarget; wait 1; type " + Chat + "UII_ChannelInputWindow/ID_Input Tester; click " + Chat + "UII_ChannelInputWindow/Btn_OK; wait 1; click " + Box + "Btn_OK; "
			+ "click " + Window + "Btn_WhisperTarget; wait 1; type " + Chat + "UII_ChannelInputWindow/ID_Input Alice; click " + Chat + "UII_ChannelInputWindow/Btn_OK; wait 1; "
			+ "type " + Window + "Chatting_Input psst Alice; click " + Window + "Btn_Send; click " + Window + "Tabs/Toggle_Channel; wait 16; "
			+ "type " + Window + "Chatting_Input Are you there; click " + Window + "Btn_Send; wait 10; "
			+ "type " + Window + "Chatting_Input Still here; click " + Window + "Btn_Send; wait 10; "
			+ "type " + Window + "Chatting_Input Muted now; click " + Window + "Btn_Send; wait 1; show " + Window + "Scroll_Chatting; wait 3; show UI_Canvas_Notice", 66);
		// Reading starts before Alice plays, because Play blocks until her script ends and
		// Tester's redirected output must keep draining meanwhile.
		Task<string> tester_output = tester.StandardOutput.ReadToEndAsync();
		// Alice waits 12 s for Tester's first lines. She then opens his line at message0 three
		// times: for ranks, for blocking and, after the unblock, for Btn_BanUser, which Tester
		// sees as a mute. "test-device-2" keeps her device apart from Tester's.
		Alice = _server.Play(Open + "wait 12; show " + Window + "Scroll_Chatting; "
			+ "click " + Window + "Tabs/Toggle_Whisper; wait 1; show " + Window + "Scroll_Chatting; click " + Window + "Tabs/Toggle_Channel; wait 1; "
			+ "click " + Window + "Scroll_Chatting/Viewport/Content/message0; wait 1; click UIG_ChattingUserQuickSlot/Btn_ShowRank; wait 1; click " + Chat + "UIG_ChattingUserRankInfo/Btn_OK; "
			+ "click " + Window + "Scroll_Chatting/Viewport/Content/message0; wait 1; click UIG_ChattingUserQuickSlot/Btn_AddBlackList; wait 1; click " + Box + "Btn_Yes; wait 1; click " + Box + "Btn_OK; "
			+ "click " + Window + "Tabs/Toggle_BlackList; wait 1; show " + Window + "Scroll_BlackList; wait 8; "
			+ "click " + Window + "Scroll_BlackList/Viewport/Content/black_0/Btn_Unblock; wait 1; click " + Box + "Btn_Yes; wait 1; click " + Box + "Btn_OK; click " + Window + "Tabs/Toggle_Channel; wait 7; "
			+ "click " + Window + "Scroll_Chatting/Viewport/Content/message0; wait 1; click UIG_ChattingUserQuickSlot/Btn_BanUser; wait 1; click " + Box + "Btn_Yes; wait 1; show " + Window + "Scroll_Chatting; click " + Box + "Btn_OK; wait 2; "
			+ "type " + Window + "Chatting_Input /notice Server restarts soon; click " + Window + "Btn_Send; wait 2; show UI_Canvas_Notice", 66, "test-device-2");
		// Result blocks until Tester's output stream ends, so by WaitForExit the process is
		// finishing or has already finished.
		Tester = tester_output.Result;
		tester.WaitForExit();
	}

	public void Dispose()
	{
		_server.Dispose();
	}
}

public class ChatFlowTests : IClassFixture<ChatRun>
{
	readonly ChatRun _run;

	public ChatFlowTests(ChatRun run)
	{
		_run = run;
	}

	/// <summary>
	/// Returns the output from the first occurrence of line onward, failing with the missing text
	/// otherwise. For example, "a\nb\nc" with "b" gives "b\nc", so later matches see only what
	/// followed that step.
	/// </summary>
	static string After(string output, string line)
	{
		int at = output.IndexOf(line);
		Assert.True(at >= 0, "missing: " + line);
		return output.Substring(at);
	}

	[Fact]
	public void ChannelPickerListsTheCountriesAndMovesToTheRoom()
	{
		Assert.Contains("screen opened UI_ChattingCanvas/UII_ChannelTypePopup \"US | KR | JP | DE\"", _run.Tester);
		// (?s) lets the dots cross lines, so the move request, its ack and the opened window only
		// have to appear in this order.
		Assert.Matches("(?s)send Packet_MoveChatRoomReq.*recv Packet_MoveChatRoomAck.*screen opened UI_ChattingCanvas/UIG_Chatting \"Channel \\| Guild \\| Whisper \\| Blocked \\| US-0 \\|", _run.Tester);
		// This box follows Tester's typed "abc", which is not a channel number.
		Assert.Contains("screen opened UI_Canvas_SystemMessage/UI_Messagebox \"Enter a channel number from 1 to 999. | OK\"", _run.Tester);
	}

	[Fact]
	public void LinesReachTheOtherPlayerInTheRoom()
	{
		Assert.Matches("Content/message0 \\[click\\] \"\\[Tester\\] : Hello from Tester\"", _run.Alice);
		// message\d rather than message1, because the blocked "Are you there" never reached
		// Alice's list and the index of "Still here" is not fixed.
		Assert.Matches("message\\d \\[click\\] \"\\[Tester\\] : Still here\"", _run.Alice);
	}

	[Fact]
	public void WhisperGoesToTheNamedPlayerAndNotToOneself()
	{
		Assert.Contains("screen opened UI_Canvas_SystemMessage/UI_Messagebox \"You cannot whisper to yourself. | OK\"", _run.Tester);
		// The target's player info is looked up before the typed whisper is sent and acknowledged.
		Assert.Matches("(?s)send Packet_GetChatPlayerInfoReq.*recv Packet_GetChatPlayerInfoAck.*Chatting_Input psst Alice.*recv Packet_Chat16Ack", _run.Tester);
		Assert.Contains("\"[From Tester] psst Alice\"", _run.Alice);
	}

	[Fact]
	public void OtherPlayersLineOpensTheMenuWithRanksAndBlocking()
	{
		Assert.Contains("UIG_ChattingUserQuickSlot \"Tester | Ranks | Whisper | Block | Mute | Ban\"", _run.Alice);
		Assert.Matches("screen opened UI_ChattingCanvas/UIG_ChattingUserRankInfo \"Level \\| Rank \\d+ \\| Arena \\| Rank 1 \\| Outpost", _run.Alice);
		Assert.Matches("(?s)\"Tester is blocked. \\| OK\".*black_0/UserIDText \"Tester\".*\"Tester is unblocked. \\| OK\"", _run.Alice);
		Assert.DoesNotContain("Are you there", _run.Alice);
		Assert.Matches("(?s)send Packet_SetChatBanReq.*\"Done \\| OK\"", _run.Alice);
		Assert.Contains("You can chat again in", _run.Tester);
		// After skips the echoed "> type ... Muted now" step, so only the list printed after the
		// mute is checked.
		Assert.DoesNotContain("Muted now", After(_run.Tester, "> show UI_ChattingCanvas/UIG_Chatting/Scroll_Chatting"));
	}

	[Fact]
	public void ChatProfileShowsTheOutpostRank()
	{
		Assert.Matches("(?s)send Packet_GetChatPlayerRankingInfoReq.*screen opened UI_ChattingCanvas/UIG_ChattingUserRankInfo \"[^\"]*\\| Outpost \\| Rank 3 \\|", _run.Alice);
	}

	[Fact]
	public void AdminNoticeIsPushedToEveryone()
	{
		Assert.Matches("(?s)send Packet_AdminCommandReq.*screen opened UI_Canvas_Notice/UIG_ChattingNotice \".*Server restarts soon", _run.Alice);
		// Tester's script ends by showing UI_Canvas_Notice, where the notice Alice sent must
		// appear.
		Assert.Matches("(?s)> show UI_Canvas_Notice.*UIG_ChattingMessage_Notice/Text \".*Server restarts soon", _run.Tester);
	}
}
