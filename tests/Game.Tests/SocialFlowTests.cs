/*
 * Plays scripted sessions against a FlowServer that each fixture owns and disposes, and checks the
 * transcripts together with the saved server state. SocialRun plays two sessions in a row on one
 * server: the second sees everything the first changed. After both, it takes State, the server's
 * state as JSON text. LobbyFriendsRun seeds a different player and plays one session. The facts
 * slice the transcripts with small helpers or parse State. What they rely on is the order of steps
 * within each script, not the order in which the facts run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Threading;
using Xunit;

/// <summary>
/// One played script through the social jobs (friends, mailbox, guild, ranking) and a second login
/// that shows what the first kept.
/// </summary>
public sealed class SocialRun : IDisposable
{
	/// <summary>
	/// Ends with a slash so button names can be appended. It is internal because LobbyFriendsRun
	/// reuses it.
	/// </summary>
	internal const string Lobby = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/ActivityMenuList/";
	const string Friend = "MainPopUp_Canvas/UI_FriendPopup/";
	/// <summary>
	/// The first friend row. The script trims the trailing slash and appends "[2]" to reach the
	/// second row.
	/// </summary>
	const string Row = Friend + "Scroll/Viewport/Content/UI_FriendListItem/";
	const string Visit = "MainPopUp_Canvas/UI_FriendVisitPopup/";
	/// <summary>
	/// A ready-made script fragment that confirms a message box. It ends with "; " so it splices
	/// straight into the command string.
	/// </summary>
	const string Yes = "click MainPopUp_Canvas/UI_Messagebox/Btn_Yes; wait 1; ";
	const string Mailbox = "MainPopUp_Canvas/UI_PresentPopup/";
	const string Gift = Mailbox + "Scroll/Viewport/Content/UI_PresentGroupItem/UI_PresentItem/";
	const string Guild = "MainPopUp_Canvas/";
	const string Ranking = "MainPopUp_Canvas/UI_HeroRankingPopup/";
	/// <summary>
	/// No trailing slash, so "[2]" can be appended for the second guild row.
	/// </summary>
	const string GuildRow = Guild + "UI_GuildListPopup/Recommend/Scroll/Viewport/Content/UI_GuildListItem";

	/// <summary>
	/// The seed adds HeroDecks to Bruno by replacing the text right after his nickname and level.
	/// If that text is not found, Replace leaves the state unchanged and the deck facts fail
	/// instead of this line.
	/// </summary>
	readonly FlowServer _server = new FlowServer(seed: state => state.Replace("\"Nickname\": \"Bruno\", \"Level\": 6,", "\"Nickname\": \"Bruno\", \"Level\": 6, \"HeroDecks\": [ [ 1, 500301, 0, 2, 0 ], [ 2, 0, 0, 0, 0 ] ],"));
	public readonly string Output;
	public readonly string Relogin;
	/// <summary>
	/// Server state read after both sessions, so it reflects the founding, the gifts and the joins
	/// of the whole run.
	/// </summary>
	public readonly string State;

	/// <summary>
	/// Both Play calls use the same _server, one after the other. Relogin must run after Output,
	/// and State must be read after both.
	/// </summary>
	public SocialRun()
	{
		// The visit steps produce exactly two "show …/UI_FriendVisitPopup/Main" lines. The deck
		// facts split on that text and take [1] and [2], so adding another show of Main shifts
		// their windows. Btn_Reward is clicked twice with no wait between; the transcript is
		// expected to hold the "no longer in your mailbox" message after the first take.
		Output = _server.Play(FlowTests.Login + "; click " + Lobby + "Btn_Activity; wait 1; click " + Lobby + "MenuList/Btn_Friend; wait 1; show " + Friend.TrimEnd('/') + "; "
			+ "click " + Row + "FriendList/Btn_Fight; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
			+ "click " + Row + "FriendList/Btn_Gift; wait 1; "
			+ "click " + Row + "FriendList/Btn_Visit; wait 2; click " + Visit + "Btn_Close; wait 1; click " + Row.TrimEnd('/') + "[2]/FriendList/Btn_Visit; wait 2; click " + Visit + "Btn_Next; wait 2; show " + Visit + "Main; click " + Visit + "Btn_Next; wait 2; click " + Visit + "Btn_Close; wait 1; "
			+ "click " + Row.TrimEnd('/') + "[2]/FriendList/Btn_Visit; wait 2; show " + Visit + "Main; click " + Visit + "Btn_Close; wait 1; "
			+ "click " + Row + "FriendList/Btn_Delete; wait 1; " + Yes
			+ "click " + Friend + "Tabs/Toggle_FriendRequest; wait 1; show " + Friend + "Scroll; "
			+ "click " + Row + "RequestFriend/Btn_Accept; wait 1; " + Yes
			+ "click " + Row + "RecommendFriend/Btn_AddCancel; wait 1; " + Yes
			+ "click " + Friend + "Tabs/Toggle_FriendRecommend; wait 1; show " + Friend + "Scroll; "
			+ "click " + Friend + "Search/Btn_Search; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
			+ "type " + Friend + "Search/Input Felix; click " + Friend + "Search/Btn_Search; wait 1; show " + Friend + "Scroll; "
			+ "click " + Row + "RecommendFriend/Btn_Add; wait 1; " + Yes
			+ "click " + Friend + "Tabs/Toggle_FriendInvite; wait 1; click " + Friend + "Btn_Recommend; wait 1; "
			+ "type MainPopUp_Canvas/UI_RecommendFriendInputPopup/Main/Input Tester; click MainPopUp_Canvas/UI_RecommendFriendInputPopup/Main/Btn_OK; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
			+ "type MainPopUp_Canvas/UI_RecommendFriendInputPopup/Main/Input Bruno; click MainPopUp_Canvas/UI_RecommendFriendInputPopup/Main/Btn_OK; wait 1; "
			+ "click " + Friend + "Btn_Close; wait 1; "
			+ "click " + Lobby + "MenuList/Btn_Present; wait 2; click " + Mailbox + "Tabs/Toggle_Item; wait 1; show " + Mailbox + "Scroll; click " + Mailbox + "Tabs/Toggle_Goods; wait 1; "
			+ "click " + Gift + "Main/Btn_Reward; click " + Gift + "Main/Btn_Reward; wait 2; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click UIG_RewardListPopup/Frame/Btn_Confirm; wait 8; show " + Mailbox + "Scroll; click " + Mailbox + "Tabs/Toggle_Equipment; wait 1; show " + Mailbox + "EmptyText; click " + Mailbox + "Tabs/Toggle_Goods; wait 1; "
			+ "click " + Mailbox + "Btn_ReceiveAll; wait 2; show " + Mailbox + "EmptyText; click MainPopUp_Canvas/UIG_RewardListPopup/Btn_OK; click " + Mailbox + "Btn_Close; wait 1; "
			+ "click " + Lobby + "MenuList/Btn_Guild; wait 1; click " + Guild + "UI_GuildStartPopup/Btn_Make; wait 1; click " + Guild + "UI_GuildMakePopup/Btn_Make; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
			+ "type " + Guild + "UI_GuildMakePopup/Input Dragons; click " + Guild + "UI_GuildMakePopup/Btn_Make; wait 1; " + Yes + "wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 2; "
			+ "show UI_Canvas_Base/UX_Global_Top; click " + Guild + "UI_GuildMainPopup/Btn_Option; wait 1; type " + Guild + "UI_GuildOptionPopup/Notice/Text Raid tonight; "
			+ "click " + Guild + "UI_GuildOptionPopup/Join/Toggle_Approve; type " + Guild + "UI_GuildOptionPopup/Condition/Input 3; wait 1; click " + Guild + "UI_GuildOptionPopup/Btn_OK; wait 1; show " + Guild + "UI_GuildMainPopup/Notice; "
			+ "click " + Guild + "UI_GuildMainPopup/Btn_Member; wait 1; click " + Guild + "UI_GuildMemberListPopup/Btn_Secession; wait 1; " + Yes + "wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 1; "
			+ "click " + Lobby + "MenuList/Btn_Guild; wait 1; click " + Guild + "UI_GuildStartPopup/Btn_Join; wait 1; show " + Guild + "UI_GuildListPopup/Recommend/Scroll; "
			+ "click " + Guild + "UI_GuildListPopup/Recommend/Btn_Search; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
			+ "click " + GuildRow + "[2]/Btn_JoinRequest; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 1; click " + GuildRow + "[2]/Btn_JoinRequest; wait 1; "
			+ "click " + GuildRow + "/Btn_AutoJoin; wait 2; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 1; "
			+ "click " + Lobby + "MenuList/Btn_Guild; wait 2; click " + Guild + "UI_GuildMainPopup/Btn_Member; wait 2; show " + Guild + "UI_GuildMemberListPopup; "
			+ "click " + Guild + "UI_GuildMemberListPopup/Btn_Close; click " + Guild + "UI_GuildMainPopup/Btn_Close; wait 1; "
			+ "click " + Lobby + "MenuList/Btn_Ranking; wait 2; click " + Ranking + "Btn_FriendRank; wait 2; show " + Ranking + "Scroll; click " + Ranking + "Btn_Close; wait 1", 131);
		// The guild is opened right after login and followed by wait 7 before its boss panel is
		// shown. The friend and gift steps here check what the first session kept.
		Relogin = _server.Play(FlowTests.Login + "; click " + Lobby + "Btn_Activity; wait 1; click " + Lobby + "MenuList/Btn_Guild; wait 7; show " + Guild + "UI_GuildMainPopup/Boss; "
			+ "click " + Guild + "UI_GuildMainPopup/Btn_Close; wait 1; click " + Lobby + "MenuList/Btn_Friend; wait 2; show " + Friend.TrimEnd('/') + "; "
			+ "click " + Friend + "Btn_GiftAll; wait 1; click " + Row + "FriendList/Btn_Gift; wait 1; "
			+ "click " + Friend + "Tabs/Toggle_FriendRequest; wait 1; show " + Friend + "Scroll; click " + Friend + "Btn_Close; wait 1; "
			+ "click " + Lobby + "MenuList/Btn_Present; wait 2; click " + Mailbox + "Btn_Close; wait 1; click " + Lobby + "MenuList/Btn_Guild; wait 2", 44);
		State = _server.State();
	}

	/// <summary>
	/// xUnit disposes the fixture after the class's facts have run, which releases the server
	/// shared by both sessions.
	/// </summary>
	public void Dispose()
	{
		_server.Dispose();
	}
}

/// <summary>
/// Tester at level 10, named once as a recommender: the lobby's ranks after a tab switch, the
/// recommender and invite rewards, and a friend battle back to the lobby.
/// </summary>
public sealed class LobbyFriendsRun : IDisposable
{
	/// <summary>
	/// Internal so that LobbyFriendsFlowTests can build its regex and its Shown calls from the same
	/// path.
	/// </summary>
	internal const string Ranking = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/Ranking";
	const string Friend = "MainPopUp_Canvas/UI_FriendPopup/";
	/// <summary>
	/// The first recommender reward step. The script clicks it twice to check that it is claimed
	/// only once.
	/// </summary>
	const string Step = Friend + "InviteFriend/RecommendReward/RewardStep/RewardStepIcon_1";
	/// <summary>
	/// The invite reward's claim button. The script shows it before and after the second click, and
	/// the facts read those two shows.
	/// </summary>
	const string Card = Friend + "InviteFriend/InviteRewardInfo/HeroCard_S/Btn_Claim";
	const string Result = "UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_Arena/";

	/// <summary>
	/// Seeds Tester at level 10 with one recommendation, which opens the friend battle and the
	/// recommender reward. In SocialRun, Tester keeps the unseeded level.
	/// </summary>
	readonly FlowServer _server = new FlowServer(seed: state => state.Replace("\"Nickname\": \"Tester\", \"Level\": 5,", "\"Nickname\": \"Tester\", \"Level\": 10, \"RecommendCount\": 1,"));
	public readonly string Output;

	public LobbyFriendsRun()
	{
		// Switching to the battle tab and back before the show checks that the lobby reloads its
		// ranks. The facts take the first show of Ranking, which comes before the battle.
		Output = _server.Play(FlowTests.Login + "; wait 10; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 1; click UI_Canvas_Base/UX_Global_Bottom/Tab_Hero; wait 1; show " + Ranking + "; "
			+ "click " + SocialRun.Lobby + "Btn_Activity; wait 1; click " + SocialRun.Lobby + "MenuList/Btn_Friend; wait 1; click " + Friend + "Tabs/Toggle_FriendInvite; wait 1; "
			+ "click " + Step + "; wait 2; click " + Step + "; wait 1; show " + Step + "; "
			+ "click " + Card + "; wait 1; show " + Card + "; click " + Card + "; wait 8; show " + Card + "; "
			+ "click " + Friend + "Tabs/Toggle_FriendList; wait 1; click " + Friend + "Scroll/Viewport/Content/UI_FriendListItem/FriendList/Btn_Fight; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_Yes; wait 14; "
			+ "show " + Result + "Main; click " + Result + "Btn_WorldMap; wait 4; show " + Ranking, 80);
	}

	/// <summary>
	/// Releases the server this fixture created.
	/// </summary>
	public void Dispose()
	{
		_server.Dispose();
	}
}

/// <summary>
/// Checks the single LobbyFriendsRun transcript, mostly by packet order and by the text of
/// individual shows.
/// </summary>
public class LobbyFriendsFlowTests : IClassFixture<LobbyFriendsRun>
{
	readonly LobbyFriendsRun _run;

	public LobbyFriendsFlowTests(LobbyFriendsRun run)
	{
		_run = run;
	}

	/// <summary>
	/// Splits the transcript at each echoed "show path" line. Piece n is the text after the nth
	/// such show, since [0] is everything before the first. The piece is then cut at the first "
	/// &gt; ". For example, n = 2 gives the second show's output. If there are fewer than n shows,
	/// the indexing throws IndexOutOfRangeException.
	/// </summary>
	static string Shown(string output, string path, int n = 1)
	{
		return output.Split("> show " + path + "\n")[n].Split(" > ")[0];
	}

	[Fact]
	public void LobbyKeepsItsRanksAfterSwitchingTabs()
	{
		// The ranking request must follow the return click on Tab_Hero and come before the show
		// that reads the ranks.
		Assert.Matches("(?s)click UI_Canvas_Base/UX_Global_Bottom/Tab_Hero.*send Packet_GetPlayerRankingInfoReq.*recv Packet_GetPlayerRankingInfoAck.*> show " + LobbyFriendsRun.Ranking, _run.Output);
		string ranks = Shown(_run.Output, LobbyFriendsRun.Ranking);
		Assert.Contains("Ranking/ArenaValue \"Rank 1\"", ranks);
		Assert.Contains("Ranking/OutpostValue \"Rank 3\"", ranks);
	}

	[Fact]
	public void RecommenderStepIsClaimedOnce()
	{
		Assert.Matches("(?s)send Packet_RecommendRewardInfoReq.*recv Packet_RecommendRewardInfoAck.*send Packet_ReceiveRecommendRewardReq.*recv Packet_ReceiveRecommendRewardAck.*recv Packet_AddGoldAck.*UIG_RewardListPopup \"Gold x1,000", _run.Output);
		// The step is clicked twice but the claim request is sent once.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(_run.Output, "send Packet_ReceiveRecommendRewardReq"));
		// The first show of the step, after both clicks, must mark it Complete.
		Assert.Contains("RewardStepIcon_1/Complete", Shown(_run.Output, "MainPopUp_Canvas/UI_FriendPopup/InviteFriend/RecommendReward/RewardStep/RewardStepIcon_1"));
	}

	[Fact]
	public void InviteIsCountedAndItsRewardClaimed()
	{
		string card = "MainPopUp_Canvas/UI_FriendPopup/InviteFriend/InviteRewardInfo/HeroCard_S/Btn_Claim";
		Assert.Matches("(?s)send Packet_SpamInviteInfoListReq.*recv Packet_SpamInviteInfoListAck.*send Packet_UpdateSpamInviteInfoReq.*recv Packet_UpdateSpamInviteInfoAck", _run.Output);
		// The first show of the claim button comes before the invite reward is taken.
		Assert.Contains("Btn_Claim/Text \"Claim\"", Shown(_run.Output, card, 1));
		Assert.Matches("(?s)send Packet_ReceiveSpamInviteRewardReq.*recv Packet_ReceiveSpamInviteRewardAck.*recv Packet_AddHeroAck.*recv Packet_RewardAck", _run.Output);
		// The second show comes after the reward, so the label has changed to Done.
		Assert.Contains("Btn_Claim/Text \"Done\"", Shown(_run.Output, card, 2));
	}

	[Fact]
	public void FriendBattleIsFoughtAndReturnsToTheLobby()
	{
		// Follows the whole battle path: the confirmation, the start packets, the battle scene,
		// the finish and the result screen for a friendly battle.
		Assert.Matches("(?s)\"Start a friendly battle with Alice\\? \\| Yes \\| No\".*send Packet_StartBattleBuddyReq.*recv Packet_StartBattleBuddyAck.*scene 3 BattleScene.*recv Packet_FinishBattleAck.*screen opened UI_Canvas_Base/UIB_BattleResult \"Victory \\| Friendly battle", _run.Output);
		// Without (?s), "." stops at line ends, so "Lose" must be on the line right after "Win".
		Assert.Matches("Main/WinLose/Win \"Win\"\n.*Main/WinLose/Lose \"Lose\"", _run.Output);
		Assert.Contains("Main/Result/EnemyName \"Alice\"", _run.Output);
		Assert.Matches("(?s)send Packet_ExitBattleReq.*scene 2 MainScene.*screen opened MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel ", _run.Output);
		// Checked over the whole transcript, including the battle and the return to the lobby.
		Assert.DoesNotContain("NullReferenceException", _run.Output);
	}
}

/// <summary>
/// Facts over SocialRun's two transcripts and its saved state. Most compare what the first session
/// did with what the relogin shows.
/// </summary>
public class SocialFlowTests : IClassFixture<SocialRun>
{
	readonly SocialRun _run;

	public SocialFlowTests(SocialRun run)
	{
		_run = run;
	}

	/// <summary>
	/// Parses the whole state text on every call, skipping JSON comments, and scans Players for a
	/// matching PlayerNo. It throws when no player has that number.
	/// </summary>
	static JsonElement Player(string state, ulong player_no)
	{
		JsonDocument doc = JsonDocument.Parse(state, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip });
		foreach (JsonElement p in doc.RootElement.GetProperty("Players").EnumerateArray())
		{
			if (p.GetProperty("PlayerNo").GetUInt64() == player_no)
			{
				return p;
			}
		}
		throw new Exception("no player " + player_no);
	}

	/// <summary>
	/// Returns the transcript from the first occurrence of line to the end. It asserts the line is
	/// present, so a missing line reports its text instead of Substring throwing.
	/// </summary>
	static string After(string output, string line)
	{
		int at = output.IndexOf(line);
		Assert.True(at >= 0, "missing: " + line);
		return output.Substring(at);
	}

	[Fact]
	public void ActivityMenuShowsTheSocialButtons()
	{
		// The optional groups allow other buttons between Friends and Story and between Mailbox
		// and Guild, but the order of the named ones must hold.
		Assert.Matches("screen opened .*UI_Hero_LobbyPanel \".*Friends \\| (.* \\| )?Story \\| Mailbox \\| (.* \\| )?Guild \\| Ranking", _run.Output);
	}

	[Fact]
	public void FriendListComesFromTheServersState()
	{
		// [^>]* keeps every name and count inside the output of the friend popup's first show.
		Assert.Matches("(?s)> show MainPopUp_Canvas/UI_FriendPopup\n[^>]*\"Alice\"\n[^>]*\"Knights\"[^>]*\"Bruno\"\n[^>]*\"Knights\"[^>]*\"2/50\"", _run.Output);
	}

	[Fact]
	public void AcceptedAndCancelledRequestsStayAfterANewLogin()
	{
		Assert.Matches("(?s)show MainPopUp_Canvas/UI_FriendPopup/Scroll.*\"Chloe\".*\"Dmitri\".*recv Packet_AcceptBuddyAck.*recv Packet_DoRequestCancelBuddyAck", _run.Output);
		// After relogin the friend list holds Bruno and the accepted Chloe, whose guild is Wolves,
		// and still shows 2/50 because Alice was deleted.
		Assert.Matches("(?s)> show MainPopUp_Canvas/UI_FriendPopup\n[^>]*\"Bruno\"[^>]*\"Chloe\"\n[^>]*\"Wolves\"[^>]*\"2/50\"", _run.Relogin);
		// The first Scroll show after relogin is the requests tab. Felix appears there, having
		// been sent a request; Dmitri was cancelled and Chloe accepted, so both are gone.
		string requests = After(_run.Relogin, "> show MainPopUp_Canvas/UI_FriendPopup/Scroll");
		Assert.Contains("\"Felix\"", requests);
		Assert.DoesNotContain("\"Dmitri\"", requests);
		Assert.DoesNotContain("\"Chloe\"", requests);
	}

	[Fact]
	public void SearchFindsAPlayerAndAnEmptyNameShowsTheGamesMessage()
	{
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"Enter a nickname. | OK\"", _run.Output);
		// From the typed search onward, the search ack, the found Felix and his request must
		// appear in that order.
		string found = After(_run.Output, "> type MainPopUp_Canvas/UI_FriendPopup/Search/Input Felix");
		Assert.Matches("(?s)recv Packet_SearchBuddyAck.*UserName \"Felix\".*recv Packet_DoRequestBuddyAck", found);
	}

	[Fact]
	public void DeletedFriendIsGoneAfterANewLogin()
	{
		Assert.Contains("recv Packet_DeleteBuddyAck", _run.Output);
		// Every screen after the relogin's friend popup opens must lack Alice, who was deleted in
		// the first session.
		Assert.DoesNotContain("Alice", After(_run.Relogin, "screen opened MainPopUp_Canvas/UI_FriendPopup"));
	}

	[Fact]
	public void FriendshipPointsGoOncePerFriendADay()
	{
		Assert.Matches("(?s)send Packet_SendPresentBuddyReq.*recv Packet_SendPresentBuddyAck", _run.Output);
		// The relogin's gift-all sends the total request. The single gift to the first row in the
		// same session sends nothing, because the day's points already went in the first session.
		Assert.Matches("(?s)send Packet_SendPresentTotalBuddyReq.*recv Packet_SendPresentTotalBuddyAck", _run.Relogin);
		Assert.DoesNotContain("send Packet_SendPresentBuddyReq", _run.Relogin);
	}

	[Fact]
	public void FriendBattleIsLockedBelowItsLevel()
	{
		// In this run Tester keeps the unseeded level, so the battle button gives the level 10
		// message and no battle starts.
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"Opens at player level 10. | OK\"", _run.Output);
		Assert.DoesNotContain("send Packet_StartBattleBuddyReq", _run.Output);
	}

	[Fact]
	public void VisitShowsTheFriendsDecksAsTheySetThem()
	{
		Assert.Matches("(?s)send Packet_GetPlayerDetailInfoReq.*screen opened MainPopUp_Canvas/UI_FriendVisitPopup \"Player info \\| Alice \\| Knights[^\"]*\\| Lv.6 \\| \\+1 \\| \\+1 \\| \\+1 \\| \\+1 \\|", _run.Output);
		// Piece [1] is the first show of Main, reached by visiting the second row and pressing
		// Next once. Only one deck card is listed there.
		string next = _run.Output.Split("> show MainPopUp_Canvas/UI_FriendVisitPopup/Main")[1].Split("> click")[0];
		Assert.Contains("UI_FriendVisitItem/Level \"Lv.6\"", next);
		Assert.DoesNotContain("UI_FriendVisitItem[2]", next);
	}

	[Fact]
	public void VisitShowsTheFriendsOutpostAndWorldBossRanks()
	{
		// Bruno's three ranks are read from the visit popup's opening text.
		Assert.Matches("screen opened MainPopUp_Canvas/UI_FriendVisitPopup \"Player info \\| Bruno \\| Knights \\| [^|]*\\| Rank 1 \\| Rank 1 \\| Rank 1 \\|", _run.Output);
	}

	[Fact]
	public void GuildOptionsButtonReadsItsLabel()
	{
		Assert.Matches("screen opened MainPopUp_Canvas/UI_GuildMainPopup \"Knights [^\"]*\\| Options\"", _run.Relogin);
	}

	[Fact]
	public void VisitAfterACloseShowsTheFirstDecksCards()
	{
		// Piece [2] is the second show of Main, from reopening the second row's visit after a
		// close. It must show three cards, starting again from the first deck.
		string again = _run.Output.Split("> show MainPopUp_Canvas/UI_FriendVisitPopup/Main")[2].Split("> click")[0];
		Assert.Matches("UI_FriendVisitItem/Level \"Lv.6\"[^>]*UI_FriendVisitItem\\[2\\]/Level \"Lv.9\"[^>]*UI_FriendVisitItem\\[3\\]/Level \"Lv.6\"", again);
		Assert.DoesNotContain("UI_FriendVisitItem[4]", again);
	}

	[Fact]
	public void RecommenderIsTakenOnceAndNotOneself()
	{
		Assert.Contains("screen opened MainPopUp_Canvas/UI_RecommendFriendInputPopup \"Enter the nickname of the player who recommended the game to you. | Recommender's nickname | 100 | Confirm\"", _run.Output);
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"You cannot name yourself. | OK\"", _run.Output);
		Assert.Matches("(?s)send Packet_RecommendPlayerReq.*recv Packet_RecommendPlayerAck.*screen closed MainPopUp_Canvas/UI_RecommendFriendInputPopup", _run.Output);
	}

	[Fact]
	public void GuildStartOffersJoiningOrFounding()
	{
		Assert.Contains("screen opened MainPopUp_Canvas/UI_GuildStartPopup \"Guild | Join a guild | Found a guild\"", _run.Output);
	}

	[Fact]
	public void FoundedGuildExistsAndCostsItsPrice()
	{
		Assert.Contains("screen opened MainPopUp_Canvas/UI_GuildMakePopup \"Found a guild | Name your guild | Guild name | Founding a guild takes player level 5. | Found | 3000\"", _run.Output);
		// Window starting at the refusal of an empty guild name, so the founding that follows
		// comes after it.
		string made = After(_run.Output, "screen opened MainPopUp_Canvas/UI_Messagebox \"Enter a guild name. | OK\"");
		Assert.Matches("(?s)send Packet_CreateGuildReq.*recv Packet_CreateGuildAck.*\"Your guild is founded. \\| OK\".*screen opened MainPopUp_Canvas/UI_GuildMainPopup \"Dragons \\| Guild level \\| 1 \\| 0.00% \\| 1/10", made);
		JsonElement tester = Player(_run.State, 5001);
		// The expected gold is written as its terms. The 3000 matches the founding price shown in
		// the make popup.
		Assert.Equal(10000 + 1000 - 3000, tester.GetProperty("Gold").GetInt32());
	}

	[Fact]
	public void GuildListJoinsAndAsksAndAnEmptySearchShowsTheGamesMessage()
	{
		string list = After(_run.Output, "click MainPopUp_Canvas/UI_GuildStartPopup/Btn_Join");
		// Knights is the first recommended row and Wolves the second. GuildRow and GuildRow[2] in
		// the script address these rows.
		Assert.Matches("UI_GuildListItem/GuildName \"Knights\"[\\s\\S]*UI_GuildListItem\\[2\\]/GuildName \"Wolves\"", list);
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"Enter a guild name. | OK\"", list);
		// The first click on row [2] sends a join request to the guild master, and the second
		// click on it cancels. Btn_AutoJoin on the first row then joins Knights at once.
		Assert.Matches("(?s)recv Packet_JoinGuildAck.*\"Your request was sent to the guild master. \\| OK\".*recv Packet_CancelGuildAck.*recv Packet_JoinGuildAck.*\"You joined Knights. \\| OK\"", list);
	}

	[Fact]
	public void GuildMainShowsTheGuildAgainAfterANewLogin()
	{
		// The guild screen after joining Knights shows its seeded level, progress, member count,
		// notice and news.
		Assert.Matches("screen opened MainPopUp_Canvas/UI_GuildMainPopup \"Knights \\| Guild level \\| 2 \\| 25.00% \\| 3/15 \\| Notice \\| Boss at nine \\| Guild news \\| Tester joined the guild.", _run.Output);
		Assert.Matches("screen opened MainPopUp_Canvas/UI_GuildMainPopup \"Knights \\| .*3/15", _run.Relogin);
	}

	[Fact]
	public void GuildOpenedRightAfterLoginShowsTheRaidsBossAndStaysOpen()
	{
		// The text between the relogin's show of Boss and the next click, which is the boss panel
		// after wait 7.
		string boss = _run.Relogin.Split("> show MainPopUp_Canvas/UI_GuildMainPopup/Boss")[1].Split("> click")[0];
		Assert.Matches("Boss/Name \"Dread Wyrm\"\n[^>]*Boss/Level \"Lv.5\"\n[^>]*Boss/Hp/Text \"30.00%\"", boss);
	}

	[Fact]
	public void GuildMembersListTheGuildAndLeavingTakesThePlayerOut()
	{
		Assert.Matches("(?s)send Packet_LeaveGuildReq.*recv Packet_LeaveGuildAck.*\"You left the guild. \\| OK\"", _run.Output);
		string members = After(_run.Output, "> show MainPopUp_Canvas/UI_GuildMemberListPopup");
		// The member list after rejoining has three members in this order, with the master tag
		// shown before Alice.
		Assert.Matches("(?s)MemberCount \"3/15\".*MasterTag/Text \"Master\".*UserName \"Alice\".*UserName \"Tester\".*UserName \"Bruno\"", members);
	}

	[Fact]
	public void GuildOptionsChangeTheNoticeAndJoining()
	{
		// The three option requests go out in the order the script sets them: notice, approval
		// toggle, then level limit.
		Assert.Matches("(?s)send Packet_SetGuildNoticeReq.*send Packet_SetGuildJoinOptionReq.*send Packet_SetGuildJoinLimitLevelReq.*recv Packet_SetGuildJoinLimitLevelAck", _run.Output);
		Assert.Contains("UI_GuildMainPopup/Notice/Text \"Raid tonight\"", _run.Output);
	}

	[Fact]
	public void RankingListsThePlayersByLevelAndTheFriendsBoardOnlyFriends()
	{
		// The whole ranking popup opens with the board sorted by level, and Tester's own rank
		// matches his row.
		Assert.Matches("screen opened MainPopUp_Canvas/UI_HeroRankingPopup \"Ranking \\| Level \\| Outpost \\| Arena \\| World boss \\| Guild \\| Rank 1 \\| 8 \\| Erin \\| No guild .*Rank 4 \\| 5 \\| Tester \\| Knights .*My rank \\| Rank 4", _run.Output);
		string friends = After(_run.Output, "send Packet_GetBuddyPlayerLevelRankingBoardInfoReq");
		// From the friends board request onward, only friends and Tester appear. Erin is on the
		// level board but must be missing here.
		Assert.Matches("(?s)recv Packet_GetBuddyPlayerLevelRankingBoardInfoAck.*Name \"Bruno\".*Name \"Tester\".*Name \"Chloe\"", friends);
		Assert.DoesNotContain("Name \"Erin\"", friends);
	}

	[Fact]
	public void MailboxListsThePresentsOfEachTab()
	{
		// The mailbox opens with the friendship present first and the two GM presents after it.
		Assert.Matches("screen opened MainPopUp_Canvas/UI_PresentPopup \"Mailbox \\| .*Alice sent you friendship points\\. .*A present from GM\\. .*A present from GM\\. .*Take all\"", _run.Output);
		string items = After(_run.Output, "> show MainPopUp_Canvas/UI_PresentPopup/Scroll");
		Assert.Matches("UI_PresentItem/Main/Message \"A present from GM.\"[^>]*UI_PresentItem\\[2\\]/Main/Message \"A present from GM.\"", items);
		// Switching to the equipment tab fetches its presents by type and shows the empty text.
		Assert.Matches("(?s)send Packet_GetPresentListByTypeReq.*recv Packet_GetPresentListByTypeAck.*EmptyText \"No presents.\"", After(_run.Output, "click MainPopUp_Canvas/UI_PresentPopup/Tabs/Toggle_Equipment"));
	}

	[Fact]
	public void TakingPresentsGrantsThemOnceAndEmptiesTheMailbox()
	{
		string taken = After(_run.Output, "click MainPopUp_Canvas/UI_PresentPopup/Scroll/Viewport/Content/UI_PresentGroupItem/UI_PresentItem/Main/Btn_Reward");
		// Taking the friendship present grants mileage and a reward, then the "no longer in your
		// mailbox" message appears.
		Assert.Matches("(?s)recv Packet_OpenPresentAck.*recv Packet_AddMileageAck.*recv Packet_RewardAck.*screen opened MainPopUp_Canvas/UI_Messagebox \"This present is no longer in your mailbox. \\| OK\"", taken);
		// Taking the GM group sends a group request and grants gems and gold before the reward
		// list opens.
		Assert.Matches("(?s)send Packet_OpenPresentGroupReq.*recv Packet_AddCaratAck.*recv Packet_AddGoldAck.*screen opened MainPopUp_Canvas/UIG_RewardListPopup", taken);
		// After relogin the goods tab counts 0 presents and the items tab 2, so the taken presents
		// stayed gone.
		Assert.Matches("screen opened MainPopUp_Canvas/UI_PresentPopup \"Mailbox \\| Presents not taken are removed after 7 days. \\| 0 \\| Goods \\| Items \\| 2 \\|", _run.Relogin);
	}

	[Fact]
	public void TakenFriendshipPointsLeaveTheOpenMailbox()
	{
		// Starts at the mileage grant, so the first reward list after it, matched non-greedily, is
		// the one for the friendship points.
		string after = After(_run.Output, "recv Packet_AddMileageAck");
		Assert.Matches("(?s)^.*?recv Packet_RewardAck.*?screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Received from the mailbox \\| x10 \\| OK\"", after);
		string shown = After(after, "> show MainPopUp_Canvas/UI_PresentPopup/Scroll");
		// Cut at the next click, so only the Scroll show itself is checked.
		shown = shown.Substring(0, shown.IndexOf("> click"));
		Assert.Contains("UI_PresentItem/Main/Message \"A present from GM.\"", shown);
		Assert.DoesNotContain("Alice sent you friendship points.", shown);
	}

	[Fact]
	public void FriendshipPointsReachTheFriendsMailbox()
	{
		JsonElement alice = Player(_run.State, 5002);
		// Reads Alice, player 5002, from the saved state. The gift sent by Tester in the first
		// session must be stored among her presents on the server, not just shown in the
		// transcript.
		Assert.Contains(alice.GetProperty("Presents").EnumerateArray(), p => p.GetProperty("Sender").GetString() == "Tester" && p.GetProperty("Type").GetInt32() == 28);
	}
}
