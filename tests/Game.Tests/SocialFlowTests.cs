using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

/// <summary>
/// The server stand-in kept running across several player runs, so that what one run changed shows
/// in the next login; players may run side by side (each its own device and save folder).
/// </summary>
public sealed class SocialServer : IDisposable
{
	static readonly string Bin = AppContext.BaseDirectory;
	readonly string _folder = Path.Combine(Path.GetTempPath(), "game-social-" + Guid.NewGuid().ToString("N"));
	readonly Process _server;

	public SocialServer()
	{
		Directory.CreateDirectory(Path.Combine(_folder, "server"));
		File.Copy(Path.Combine(Bin, "state.json"), Path.Combine(_folder, "server", "state.json"));
		_server = Start("Server.dll", "--data " + Path.Combine(_folder, "server"), "server");
		ManualResetEventSlim ready = new ManualResetEventSlim();
		_server.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.Contains("http 127.0.0.1")) ready.Set(); };
		_server.BeginOutputReadLine();
		Assert.True(ready.Wait(30000), "the server stand-in did not start");
	}

	public Process StartPlayer(string script, int seconds, string device = "test-device")
	{
		string path = Path.Combine(_folder, device + "-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllText(path, script.Replace("; ", "\n"));
		return Start("Player.dll", "--script " + path + " --seconds " + seconds, device);
	}

	public string Play(string script, int seconds, string device = "test-device")
	{
		Process player = StartPlayer(script, seconds, device);
		string output = player.StandardOutput.ReadToEnd();
		player.WaitForExit();
		return output;
	}

	Process Start(string dll, string arguments, string device)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(Bin, dll) + "\" " + arguments);
		info.RedirectStandardOutput = true;
		info.RedirectStandardInput = true;
		info.UseShellExecute = false;
		info.Environment["GAME_PERSISTENT_PATH"] = Path.Combine(_folder, "persistent-" + device);
		info.Environment["GAME_DEVICE_ID"] = device;
		return Process.Start(info);
	}

	public void Dispose()
	{
		_server.Kill();
		_server.WaitForExit();
		Directory.Delete(_folder, true);
	}
}

/// <summary>
/// One played script through the social jobs (friends, mailbox, guild, ranking) and a second login
/// that shows what the first kept.
/// </summary>
public sealed class SocialRun : IDisposable
{
	internal const string Lobby = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/ActivityMenuList/";
	const string Friend = "MainPopUp_Canvas/UI_FriendPopup/";
	const string Row = Friend + "Scroll/Viewport/Content/UI_FriendListItem/";
	const string Yes = "click MainPopUp_Canvas/UI_Messagebox/Btn_Yes; wait 1; ";

	readonly SocialServer _server = new SocialServer();
	public readonly string Output;
	public readonly string Relogin;

	public SocialRun()
	{
		Output = _server.Play(FlowTests.Login + "; click " + Lobby + "Btn_Activity; wait 1; click " + Lobby + "MenuList/Btn_Friend; wait 1; "
			+ "click " + Row + "FriendList/Btn_Fight; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
			+ "click " + Row + "FriendList/Btn_Gift; wait 1; "
			+ "click " + Row + "FriendList/Btn_Visit; wait 2; click MainPopUp_Canvas/UI_FriendVisitPopup/Btn_Close; wait 1; "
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
			+ "click " + Friend + "Btn_Close; wait 1", 60);
		Relogin = _server.Play(FlowTests.Login + "; click " + Lobby + "Btn_Activity; wait 1; click " + Lobby + "MenuList/Btn_Friend; wait 2; "
			+ "click " + Friend + "Btn_GiftAll; wait 1; click " + Row + "FriendList/Btn_Gift; wait 1; "
			+ "click " + Friend + "Tabs/Toggle_FriendRequest; wait 1; show " + Friend + "Scroll", 25);
	}

	public void Dispose()
	{
		_server.Dispose();
	}
}

[Collection("Flow")]
public class SocialFlowTests : IClassFixture<SocialRun>
{
	readonly SocialRun _run;

	public SocialFlowTests(SocialRun run)
	{
		_run = run;
	}

	static string After(string output, string line)
	{
		int at = output.IndexOf(line);
		Assert.True(at >= 0, "missing: " + line);
		return output.Substring(at);
	}

	[Fact]
	public void ActivityMenuShowsTheSocialButtons()
	{
		Assert.Matches("screen opened .*UI_Hero_LobbyPanel \".*Friends \\| Story \\| Mailbox \\| (.* \\| )?Guild \\| Ranking", _run.Output);
	}

	[Fact]
	public void FriendListComesFromTheServersState()
	{
		Assert.Matches("screen opened MainPopUp_Canvas/UI_FriendPopup \"Friends \\| .*Alice \\| Knights .*Bruno \\| Knights .*2/50", _run.Output);
	}

	[Fact]
	public void AcceptedAndCancelledRequestsStayAfterANewLogin()
	{
		Assert.Matches("(?s)show MainPopUp_Canvas/UI_FriendPopup/Scroll.*\"Chloe\".*\"Dmitri\".*recv Packet_AcceptBuddyAck.*recv Packet_DoRequestCancelBuddyAck", _run.Output);
		Assert.Matches("screen opened MainPopUp_Canvas/UI_FriendPopup \".*Bruno .*Chloe \\| Wolves .*2/50", _run.Relogin);
		string requests = After(_run.Relogin, "> show MainPopUp_Canvas/UI_FriendPopup/Scroll");
		Assert.Contains("\"Felix\"", requests);
		Assert.DoesNotContain("\"Dmitri\"", requests);
		Assert.DoesNotContain("\"Chloe\"", requests);
	}

	[Fact]
	public void SearchFindsAPlayerAndAnEmptyNameShowsTheGamesMessage()
	{
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"Enter a nickname. | OK\"", _run.Output);
		string found = After(_run.Output, "> type MainPopUp_Canvas/UI_FriendPopup/Search/Input Felix");
		Assert.Matches("(?s)recv Packet_SearchBuddyAck.*UserName \"Felix\".*recv Packet_DoRequestBuddyAck", found);
	}

	[Fact]
	public void DeletedFriendIsGoneAfterANewLogin()
	{
		Assert.Contains("recv Packet_DeleteBuddyAck", _run.Output);
		Assert.DoesNotContain("Alice", After(_run.Relogin, "screen opened MainPopUp_Canvas/UI_FriendPopup"));
	}

	[Fact]
	public void FriendshipPointsGoOncePerFriendADay()
	{
		Assert.Matches("(?s)send Packet_SendPresentBuddyReq.*recv Packet_SendPresentBuddyAck", _run.Output);
		Assert.Matches("(?s)send Packet_SendPresentTotalBuddyReq.*recv Packet_SendPresentTotalBuddyAck", _run.Relogin);
		Assert.DoesNotContain("send Packet_SendPresentBuddyReq", _run.Relogin);
	}

	[Fact]
	public void FriendBattleIsLockedBelowItsLevel()
	{
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"Unlocks at player level 10. | OK\"", _run.Output);
		Assert.DoesNotContain("send Packet_StartBattleBuddyReq", _run.Output);
	}

	[Fact]
	public void VisitShowsTheFriendsInfo()
	{
		Assert.Matches("(?s)send Packet_GetPlayerDetailInfoReq.*screen opened MainPopUp_Canvas/UI_FriendVisitPopup \"Player info \\| Alice \\| Knights", _run.Output);
	}

	[Fact]
	public void RecommenderIsTakenOnceAndNotOneself()
	{
		Assert.Contains("screen opened MainPopUp_Canvas/UI_RecommendFriendInputPopup \"Enter the nickname of the player who recommended the game to you. | Recommender's nickname | 100 | OK\"", _run.Output);
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"You cannot name yourself. | OK\"", _run.Output);
		Assert.Matches("(?s)send Packet_RecommendPlayerReq.*recv Packet_RecommendPlayerAck.*screen closed MainPopUp_Canvas/UI_RecommendFriendInputPopup", _run.Output);
	}
}
