/*
 * Drives the game end to end with text scripts of click, type, wait, show and quit commands, then
 * checks the log that each play writes. Each run class builds its log once, in a field
 * initializer, through FlowTests.Play. xUnit's IClassFixture hands that one instance to every fact
 * of its test class, so a whole play happens once per class and not once per fact. A run with a
 * then script logs "restart" between its two plays, and the facts cut the log there to tell what
 * happened before and after a new start. Facts find fixed lines with Contains and check an order
 * of events with "(?s)" regexes, in which "." also crosses line ends.
 */
using System.Text.RegularExpressions;
using Xunit;

// A brand-new guest's first play, played once through the server stand-in and the player, then a new
// login of the same device.
public class FirstPlayRun
{
	/// <summary>
	/// Path prefix of the nickname window; it ends in "/" so a child name can be appended directly,
	/// as in Name + "Btn_Confirm".
	/// </summary>
	const string Name = "UI_ScenarioCanvas/UII_InputWindow/";
	const string Tutorial = "UI_TutorialCanvas/";

	/// <summary>
	/// Btn_Confirm is pressed once before any name is typed, which gives the "Enter a nickname."
	/// box that the nickname fact asserts; only after its OK is "Rookie" typed and confirmed. The
	/// then script is the new login of the same device, where the facts check that the name was
	/// kept and that no tutorial starts again.
	/// </summary>
	public readonly string Output = FlowTests.Play(FlowTests.Login
		+ "; click " + Name + "Btn_Confirm; wait 1; click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK"
		+ "; type " + Name + "Input_NickName Rookie; click " + Name + "Btn_Confirm; wait 14"
		+ "; click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 6; show UI_TutorialCanvas"
		+ "; click UI_HeroAttendancePopup/Main/ReceiveTodayCover; wait 1; click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK; wait 1; click UI_HeroAttendancePopup/Main/Btn_Close; wait 1; click UI_NextRewardPopup/Main/Btn_Close; wait 1; show UI_TutorialCanvas"
		+ "; click " + Tutorial + "Tutorial_Background; wait 1; show UI_TutorialCanvas"
		+ "; click " + Tutorial + "Cursor_Canvas/Tutorial_Cursor; wait 2; show UI_TutorialCanvas", 55,
		then: "wait 4; wait UI_Messagebox/Btn_Yes; click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes; wait 6; show UI_Hero_LobbyPanel/Info; show UI_TutorialCanvas; quit", device: "new-device");
}

// The seed's player in the lobby: two worlds, options, coupons, a name change, logout and a new login, a
// language change; then a new start of the game against the same server.
public class LobbyRun
{
	/// <summary>
	/// One command per entry, joined with "; " below. Several steps go wrong on purpose so that a
	/// fact can see the refusal: "Confirn" is typed before "Confirm" in the unlink box, the coupon
	/// "NOPE" comes before "WELCOME", and the name change is confirmed once with an empty name. A
	/// "[2]" suffix picks the second of like-named siblings, the same form the log uses, as in
	/// "UX_ContentEventItem[2]". The last block picks the second language, and the game restarts
	/// into the Korean texts that later facts expect.
	/// </summary>
	static readonly string[] Script =
	{
		"wait 4", "wait UIL_Login_Platform/Main/Btn_Guest", "click UI_Canvas_Base/UIL_Login_Platform/Main/Btn_Guest", "wait 1", "click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes", "wait 2",
		"click UI_Server/Server/Btn_Select", "wait 1", "click UI_ServerSelect/Scroll/Content/UI_ServerItem[2]/Toggle", "click UI_ServerSelect/Btn_OK", "wait 1",
		"show UI_Canvas_Base/UI_Server", "click UI_Server/Btn_Start", "wait 4",
		"click UI_HeroAttendancePopup/Main/ReceiveTodayCover", "wait 1", "click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK", "wait 1", "click UI_HeroAttendancePopup/Main/Btn_Close", "wait 1",
		"click UI_Canvas_Base/UX_Global_Bottom/MainQuest", "wait 1", "show UI_Canvas_Base/UX_Global_Bottom/MainQuest", "click UI_Canvas_Base/UX_Global_Bottom/MainQuest", "wait 2",
		"click UIG_RewardListPopup/Frame/Btn_Confirm", "wait 1", "show UI_Canvas_Base/UX_Global_Bottom/MainQuest",
		"click UI_Canvas_Base/UX_Global_Bottom/MainQuest", "wait 1", "click UI_MainQuestPopup/Main/Btn_Close", "wait 1", "click UI_Canvas_Base/UX_Global_Bottom/MainQuest", "wait 1", "click UI_MainQuestPopup/Main/Btn_Close", "wait 1",
		"click UI_Canvas_Base/UX_Global_Bottom/MainQuest", "wait 1", "click UI_MainQuestPopup/Main/Btn_Close", "wait 1", "click MainUITop_Canvas/UX_Global_Top/PlayerInfo/Btn_Info", "show MainUITop_Canvas/UX_Global_Tooltip",
		"click ActivityMenuList/Btn_Activity", "wait 1", "click MenuList/Btn_Achievement", "wait 1", "click UI_QuestItem/Btn_Reward", "wait 2",
		"click UIG_RewardListPopup/Frame/Btn_Confirm", "wait 1", "show UI_QuestPopup/Scroll", "click UI_QuestPopup/Btn_Close", "wait 1",
		"click MenuList/Btn_Guide", "wait 1", "show UIB_GrowthGuide", "click UIB_GrowthGuide/Btn_Right", "wait 1", "show UIB_GrowthGuide/Bottom", "click UIB_GrowthGuide/Cover", "wait 1",
		"click MenuList/Btn_Attendance", "wait 1", "click UI_HeroAttendancePopup/Main/PlayTime/Reward1", "wait 2", "show UI_HeroAttendancePopup/Main/PlayTime/Reward1",
		"click UI_HeroAttendancePopup/Main/Btn_Close", "wait 1",
		"click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle", "wait 2", "click " + ModesFlow.Battle + "Btn_AdventureMission", "wait 1", "click " + ModesFlow.Adventure + "Btn_Help", "wait 1",
		"click UIG_Messagebox2/Btn_OK", "wait 1",
		"click UI_Canvas_Base/UX_Global_Bottom/Tab_Hero", "wait 2", "click UI_Hero_LobbyPanel/EventIcons/Btn_ContentsEvent", "wait 2",
		"show UI_ContentsEventListPopup/EventScroll", "click UI_ContentsEventListPopup/Tabs/EventDungeon", "wait 2", "show UI_ContentsEventListPopup/DungeonScroll", "click UI_ContentsEventListPopup/Btn_Close", "wait 1",
		"click " + HeroFlow.Hero + "Btn_Jewel", "wait 2", "click " + HeroFlow.JewelGrid + "Content/UI_JewelItem(Clone)", "wait 1", "click " + HeroFlow.JewelGrid + "Menu/UI_JewelItemMenu/Btn_Upgrade", "wait 1",
		"click " + HeroFlow.JewelUpgrade + "/Skills/Skill3", "wait 1", "click UI_Messagebox_Toast/Cover", "click " + HeroFlow.JewelUpgrade + "/Btn_Close", "wait 1", "click " + HeroFlow.Hero + "Btn_Inventory", "wait 2", "click " + HeroScreensFlow.Items + "Scroll/Viewport/Content/UX_InventoryGroupItem_NoTitleBar(Clone)/Content/UI_InventoryItem(Clone)[3]", "wait 1",
		"show " + HeroScreensFlow.ItemMenu.TrimEnd('/'), "click " + HeroScreensFlow.ItemMenu + "Btn_DropInfo", "wait 1", "click UI_RewardPlaceMissionItem/TitleBar", "wait 1", "show UI_RewardPlacePopup/Scroll", "click UI_RewardPlacePopup/Btn_Close", "wait 1",
		"click " + HeroFlow.Hero + "Btn_Lobby", "wait 2",
		"click MainUITop_Canvas/UX_Global_Top/Btn_Option", "wait 1",
		"click UIG_GameOptionPlayerInfo/Btn_LoginFacebook", "wait 1", "click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK", "wait 1",
		"click UIG_GameOptionPlayerInfo/Btn_DeleteGoogle", "wait 1", "type UI_Messagebox_Confirm/Input Confirn", "click UI_Messagebox_Confirm/Btn_OK", "wait 1", "show UI_Messagebox_Confirm",
		"type UI_Messagebox_Confirm/Input Confirm", "click UI_Messagebox_Confirm/Btn_OK", "wait 1", "click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK", "wait 1", "show UIG_GameOptionPlayerInfo/Btn_LoginGoogle",
		"click UIG_GameOptionList/Sound/BGMMute", "click UIG_GameOptionList/Shake/Off", "click UIG_GameOptionFriendVisit/Open/Friend",
		"click UIG_GameOptionPlayerInfo/Btn_CheckPurchase", "wait 1", "click MainPopUp_Canvas/UI_Messagebox/Btn_OK", "click UIG_GameOptionDebug/Btn_Close", "wait 1",
		"click MainUITop_Canvas/UX_Global_Top/Btn_Option", "wait 1", "show UIG_GameOptionList/Sound", "show UIG_GameOptionList/Shake",
		"show UX_Global_Top/Wealth", "type UIG_GameOptionCoupon/Input_Coupon NOPE", "click UIG_GameOptionCoupon/Btn_Coupon", "wait 1", "click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK", "wait 1",
		"type UIG_GameOptionCoupon/Input_Coupon WELCOME", "click UIG_GameOptionCoupon/Btn_Coupon", "wait 1", "click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK", "wait 1",
		"show UX_Global_Top/Wealth", "click UIG_GameOptionPlayerInfo/Btn_NameChange", "wait 1", "click UII_ChangeNameWindow/Btn_Yes", "wait 1", "click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK", "wait 1",
		"type UII_ChangeNameWindow/Input_Name Captain", "click UII_ChangeNameWindow/Btn_Yes", "wait 1", "click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes", "wait 1",
		"click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK", "wait 1", "show UI_Hero_LobbyPanel/Info",
		"click UIG_GameOptionPlayerInfo/Btn_Logout", "wait 1", "click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes", "wait 3",
		"click UI_Canvas_Base/UIL_Login_Platform/Main/Btn_Guest", "wait 1", "click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes", "wait 2",
		"click UI_Server/Btn_Start", "wait 4", "show UI_Hero_LobbyPanel/Info",
		"click ActivityMenuList/Btn_Activity", "wait 1", "click MenuList/Btn_Option", "wait 1", "show UIG_GameOptionFriendVisit/Open",
		"click UIG_GameOptionLanguage/Btn_Select", "wait 1", "click UIG_GameOptionLanguageItem[2]", "click UIG_GameOptionLanguagePopup/Btn_Close", "wait 1",
		"click MainPopUp_Canvas/UI_Messagebox/Btn_Yes", "wait 4", "click UI_Server/Btn_Start", "wait 4", "quit",
	};
	/// <summary>
	/// The script after the restart. "WELCOME" is tried a second time so the server can refuse it
	/// as already used. A chat line "#" opens the coupon window instead of being sent. The second
	/// voice item is chosen, and Btn_Reset puts the options switched earlier back to their
	/// defaults.
	/// </summary>
	static readonly string[] Then =
	{
		"wait 4", "wait UI_Messagebox/Btn_Yes", "click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes", "wait 2", "show UI_Server/Server/Text", "click UI_Server/Btn_Start", "wait 4",
		"click UX_Global_Top/Chatting/Btn_Chatting", "wait 1", "click UII_ChannelTypeItem/Toggle", "click UII_ChannelTypePopup/Btn_Close", "wait 1", "click UX_Global_Top/Chatting/Btn_Chatting", "wait 1",
		"type UIG_Chatting/Chatting_Input #", "click UIG_Chatting/Btn_Send", "wait 1", "type UIG_CouponWindow/Input HEROES2", "click UIG_CouponWindow/Btn_Yes", "wait 1",
		"click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK", "click UIG_Chatting/Cover", "wait 1",
		"click ActivityMenuList/Btn_Activity", "wait 1", "click MenuList/Btn_Option", "wait 1",
		"type UIG_GameOptionCoupon/Input_Coupon WELCOME", "click UIG_GameOptionCoupon/Btn_Coupon", "wait 1", "click UI_Canvas_SystemMessage/UI_Messagebox/Btn_OK", "wait 1",
		"click UIG_GameOptionVoice/Btn_Select", "wait 1", "click UIG_GameOptionVoiceItem[2]", "click UIG_GameOptionVoicePopup/Btn_Close", "wait 1",
		"click MainPopUp_Canvas/UI_Messagebox/Btn_Yes", "wait 4", "click UI_Server/Btn_Start", "wait 4",
		"click ActivityMenuList/Btn_Activity", "wait 1", "click MenuList/Btn_Option", "wait 1", "show UIG_GameOptionVoice", "show UIG_GameOptionPlayerInfo", "show UIG_GameOptionList/Shake",
		"click UIG_GameOptionDebug/Btn_Reset", "wait 1", "click MainPopUp_Canvas/UI_Messagebox/Btn_Yes", "wait 1", "show UIG_GameOptionList/Sound", "show UIG_GameOptionList/Shake", "quit",
	};

	/// <summary>
	/// Seed edits the server's state text before the play with plain string Replace: a second
	/// world, attendance type 1, and a linked Google provider for the account. Replace returns the
	/// text unchanged when the searched text is not found. If the state's spacing ever differs, the
	/// seed silently does nothing, and the world-select and unlink facts fail instead.
	/// </summary>
	public readonly string Output = FlowTests.Play(string.Join("; ", Script), 150, then: string.Join("; ", Then),
		seed: state => state.Replace("\"OtherWorlds\": []", "\"OtherWorlds\": [ { \"No\": 2, \"Status\": 0, \"Congestion\": 1 } ]").Replace("\"Attendance\": { \"Type\": 0", "\"Attendance\": { \"Type\": 1")
			.Replace("\"PlayerNos\": [ 5001 ] }", "\"PlayerNos\": [ 5001 ], \"Providers\": [ \"Google\" ] }"));

	/// <summary>
	/// Everything before the first "\nrestart\n" marker. IndexOf gives -1 when the marker is
	/// missing, and Substring then throws ArgumentOutOfRangeException, so a play that never
	/// restarts fails every fact that reads First or Second.
	/// </summary>
	public string First { get { return Output.Substring(0, Output.IndexOf("\nrestart\n")); } }
	/// <summary>
	/// Starts at the marker itself, so this text begins with "\nrestart\n".
	/// </summary>
	public string Second { get { return Output.Substring(Output.IndexOf("\nrestart\n")); } }
}

// The account of "test-device-3" holds two players: the login's player select picks Dmitri, then after a logout Erin.
public class PlayerSelectRun
{
	/// <summary>
	/// Takes the account's first player by pressing OK at the player select, logs out, logs in
	/// again and picks the second listed item before starting.
	/// </summary>
	public readonly string Output = FlowTests.Play(FlowTests.Login + "; click UI_NicknameSelect/Btn_OK; wait 1; click UI_Server/Btn_Start; wait 4"
		+ "; click MainUITop_Canvas/UX_Global_Top/Btn_Option; wait 1; click UIG_GameOptionPlayerInfo/Btn_Logout; wait 1; click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes; wait 3"
		+ "; click UI_Canvas_Base/UIL_Login_Platform/Main/Btn_Guest; wait 1; click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes; wait 2; click UI_Server/Player/Btn_Select; wait 1"
		+ "; click UI_NicknameSelect/Scroll/Content/UI_NicknameItem[2]/Toggle; click UI_NicknameSelect/Btn_OK; wait 1; click UI_Server/Btn_Start; wait 4; quit", 45, device: "test-device-3");
}

public class AccountPlayerSelectTests : IClassFixture<PlayerSelectRun>
{
	readonly string _output;

	public AccountPlayerSelectTests(PlayerSelectRun run)
	{
		_output = run.Output;
	}

	[Fact]
	public void TheLoginListsTheAccountsPlayersAndEachPickedPlaysAsItself()
	{
		// The player select lists every player of the account with its level, in the order the
		// next assertion relies on.
		Assert.Contains("screen opened MainPopUp_Canvas/UI_NicknameSelect \"Characters | Lv.3 Dmitri | Lv.8 Erin | OK\"", _output);
		// Both picks must appear in order. After the first "> click UI_NicknameSelect/Btn_OK" a
		// lobby must open whose panel text starts with the first listed name; after the second OK,
		// one must open with the second name.
		Assert.Matches("(?s)> click UI_NicknameSelect/Btn_OK\n.*UI_Hero_LobbyPanel \"Dmitri \\|.*> click UI_NicknameSelect/Btn_OK\n.*UI_Hero_LobbyPanel \"Erin \\|", _output);
	}
}

public class AccountFirstPlayTests : IClassFixture<FirstPlayRun>
{
	readonly string _output;

	public AccountFirstPlayTests(FirstPlayRun run)
	{
		_output = run.Output;
	}

	[Fact]
	public void NewGuestCreatesTheNicknameInTheTutorialStageAndKeepsIt()
	{
		string first = _output.Substring(0, _output.IndexOf("\nrestart\n"));
		string second = _output.Substring(_output.IndexOf("\nrestart\n"));
		// The tutorial start request comes first, then the battle scene, then the name window
		// inside that battle.
		Assert.Matches("(?s)send Packet_StartTutorialReq.*scene 3 BattleScene.*screen opened UI_ScenarioCanvas/UII_InputWindow \"Choose your name", first);
		Assert.Contains("screen opened UI_Canvas_SystemMessage/UI_Messagebox \"Enter a nickname. | OK\"", first);
		// The name is created and acknowledged before the window closes and before the battle's
		// finish arrives.
		Assert.Matches("(?s)send Packet_CreateNickNameReq.*recv Packet_CreateNickNameAck.*screen closed UI_ScenarioCanvas/UII_InputWindow.*recv Packet_FinishBattleAck", first);
		Assert.Matches("(?s)scene 2 MainScene.*screen opened MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel \"Rookie", first);
		// After the new login the lobby still shows the name, and no tutorial start is sent again.
		Assert.Contains("Info/UserName \"Rookie\"", second);
		Assert.DoesNotContain("StartTutorialReq", second);
	}

	[Fact]
	public void StageClearRewardNoticeShowsTheHeroTheMainQuestGivesWhileItsStageIsNotCleared()
	{
		// Looked for after the restart: the notice still offers the hero of stage 1-2, whose stage
		// has not been cleared.
		Assert.Contains("screen opened MainPopUp_Canvas/UI_NextRewardPopup \"Next reward | First steps: stage 1-2 | Clear this stage and a new hero joins you. | Don't show again today\"", _output.Substring(_output.IndexOf("\nrestart\n")));
	}

	[Fact]
	public void NewPlayersFirstLobbyShowsTheHeroPointsOfItsDeck()
	{
		// The lobby opens only after the tutorial completes and the deck list arrives, and it
		// shows 240 hero points for the new deck.
		Assert.Matches("(?s)recv Packet_CompleteTutorialAck.*recv Packet_GetHeroDeckListAck.*screen opened [^\n]*UI_Hero_LobbyPanel \"Rookie \\| No guild \\| Hero points 240 \\|", _output.Substring(0, _output.IndexOf("\nrestart\n")));
	}

	[Fact]
	public void NewPlayersFirstLobbyGivesTheWelcomeAttendanceOnce()
	{
		string first = _output.Substring(0, _output.IndexOf("\nrestart\n"));
		// The welcome attendance grants gold before its popup opens; after the restart the popup
		// must not appear at all, so it is given once.
		Assert.Matches("(?s)recv Packet_AttendInfoAck.*recv Packet_AddGoldAck.*screen opened MainPopUp_Canvas/UI_HeroAttendancePopup \"Welcome attendance \\| Log in every day for a reward. \\| Day 1 \\| 1,000 \\| Day 2", first);
		Assert.Contains("screen opened UI_Canvas_SystemMessage/UI_Messagebox \"Day 1: your attendance reward has arrived. | OK\"", first);
		Assert.DoesNotContain("UI_HeroAttendancePopup", _output.Substring(_output.IndexOf("\nrestart\n")));
	}

	[Fact]
	public void LobbyTutorialRunsOnTheTutorialCanvasStepByStepAndStaysDone()
	{
		string first = _output.Substring(0, _output.IndexOf("\nrestart\n"));
		// The speech box greets first; after a tap on the background, a cursor appears on the main
		// quest button with the next message.
		Assert.Matches("(?s)Speech_Canvas/UI_TutorialSpeechBox/Message \"Welcome to the lobby.*> click UI_TutorialCanvas/Tutorial_Background.*Cursor_Canvas/MainQuest\\(Clone\\).*Message \"Your main quest shows the way", first);
		Assert.Matches("(?s)> click UI_TutorialCanvas/Cursor_Canvas/Tutorial_Cursor.*send Packet_CompleteTutorialReq.*recv Packet_CompleteTutorialAck", first);
		// The main quest popup opened from the cursor shows progress 2/3 for the new player, while
		// LobbyRun's seeded player shows 3/3.
		Assert.Matches("(?s)> click UI_TutorialCanvas/Cursor_Canvas/Tutorial_Cursor.*screen opened MainPopUp_Canvas/UI_MainQuestPopup \"A new commander \\| Reach player level 3. \\| Step 0001 \\| Progress \\| 2/3 \\| x500\"", first);
		// LastIndexOf finds the final "show UI_TutorialCanvas" of the first play, and no tutorial
		// message may follow it. If that command is missing, Substring(-1) throws.
		Assert.DoesNotContain("UI_TutorialSpeechBox/Message", first.Substring(first.LastIndexOf("> show UI_TutorialCanvas")));
		Assert.DoesNotContain("UI_TutorialSpeechBox/Message", _output.Substring(_output.IndexOf("\nrestart\n")));
	}
}

public class AccountLobbyTests : IClassFixture<LobbyRun>
{
	readonly LobbyRun _run;

	public AccountLobbyTests(LobbyRun run)
	{
		_run = run;
	}

	[Fact]
	public void MainQuestShowsItsProgressAndRewardAndTheClaimMovesOnToTheNextQuest()
	{
		// The seed's player has reached level 3, so the quest shows 3/3 and the bottom button
		// reads "Claim".
		Assert.Contains("screen opened MainPopUp_Canvas/UI_MainQuestPopup \"A new commander | Reach player level 3. | Step 0001 | Progress | 3/3 | x500\"", _run.First);
		Assert.Contains("UX_Global_Bottom/MainQuest/Text \"Claim\"", _run.First);
		// The claim is a chain of acks (quest reward, gold, reward list) before the popup lists
		// x500 and x20.
		Assert.Matches("(?s)send Packet_GetQuestRewardReq.*recv Packet_GetQuestRewardAck.*recv Packet_AddGoldAck.*recv Packet_RewardAck.*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Quest rewards \\| x500 \\| x20 \\| OK\"", _run.First);
		Assert.Contains("screen closed MainPopUp_Canvas/UI_MainQuestPopup", _run.First);
		// After the claim, the button counts the next quest against 1, reading either "Quest" or
		// "Claim".
		Assert.Matches("(?s)Quest rewards.*UX_Global_Bottom/MainQuest/Text \"(Quest|Claim) \\d/1\"", _run.First);
	}

	[Fact]
	public void MainQuestButtonOpensThePopupAgainEachTimeItWasClosed()
	{
		// Starts at the first reward confirm, which belongs to the quest claim; the achievement
		// claim's confirm comes later in the script.
		string after = _run.First.Substring(_run.First.IndexOf("> click UIG_RewardListPopup/Frame/Btn_Confirm"));
		// Between that point and the activity menu, the script clicks MainQuest three times and
		// closes the popup after each, so exactly three openings must be logged.
		Assert.Equal(3, Regex.Matches(after.Substring(0, after.IndexOf("> click ActivityMenuList/Btn_Activity")), "screen opened MainPopUp_Canvas/UI_MainQuestPopup").Count);
	}

	[Fact]
	public void LevelInfoButtonShowsItsTooltip()
	{
		Assert.Contains("UX_Global_Tooltip/Anchor/UIB_ShopToolTip/Text \"Your player level. Battles and quests give experience to raise it.\"", _run.First);
	}

	[Fact]
	public void AchievementsListOneStepPerGroupAndAClaimShowsTheNextStep()
	{
		// One row per achievement group, each with its progress, its reward amounts and a Claim
		// button.
		Assert.Matches("screen opened MainPopUp_Canvas/UI_QuestPopup \"Achievements \\| Rising commander I \\| Reach player level 3. \\| 3/3 \\| 300 \\| 10 \\| Claim \\| .*Storyteller I \\| Complete 1 main quest. \\| 1/1 \\| 30 \\| Claim", _run.First);
		Assert.Contains("screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Achievement rewards | x300 | x10 | OK\"", _run.First);
		// After the claim, the same row shows the group's next step: level 10, at 5/10.
		Assert.Matches("(?s)Achievement rewards.*UI_QuestItem(\\[\\d\\])?/Name \"Rising commander II\"\n.*Reach player level 10.*Gauge/Text \"5/10\"", _run.First);
	}

	[Fact]
	public void AttendanceOfTheDayAndAPlayTimeRewardAreReceived()
	{
		// Daily attendance, unlike the welcome one, gives 500 on day 1 and has a play-time section
		// whose first slot is 00:10.
		Assert.Matches("(?s)recv Packet_AttendInfoAck.*recv Packet_AddGoldAck.*screen opened MainPopUp_Canvas/UI_HeroAttendancePopup \"Daily attendance \\| Log in every day for a reward. \\| Day 1 \\| 500 \\|.*Day 7 \\| 50 \\| Play-time rewards \\| 00:10", _run.First);
		Assert.Contains("\"Day 1: your attendance reward has arrived. | OK\"", _run.First);
		// The play-time reward is claimed through the server, and its slot then shows Complete.
		Assert.Matches("(?s)send Packet_ReceiveInGameTimeRewardReq.*recv Packet_ReceiveInGameTimeRewardAck.*recv Packet_AddGoldAck.*PlayTime/Reward1/Complete", _run.First);
		// The popup text is not logged again after the restart, since the day's attendance was
		// already taken.
		Assert.DoesNotContain("UI_HeroAttendancePopup \"", _run.Second);
	}

	[Fact]
	public void GrowthGuideShowsATipForEachGuideAndTheArrowsMoveBetweenThem()
	{
		Assert.Matches("screen opened MainPopUp_Canvas/UIB_GrowthGuide \"Growth guide \\| Stronger heroes win harder stages. \\| Heroes \\| Equipment \\| Skills \\| ", _run.First);
		Assert.Matches("UIB_GrowthGuide/TipAttach/UIB_GrowthGuideTip_(Hero|Equipment|Skill)", _run.First);
		// Regex.Match gives the first Bottom text and Matches()[1] the second; with fewer than two
		// Bottom lines the index throws and the fact fails.
		string before = Regex.Match(_run.First, "UIB_GrowthGuide/Bottom \"([^\"]*)\"").Groups[1].Value;
		string after = Regex.Matches(_run.First, "UIB_GrowthGuide/Bottom \"([^\"]*)\"")[1].Groups[1].Value;
		Assert.NotEqual(before, after);
	}

	[Fact]
	public void EventButtonListsTheRunningContentsEventsOfTheState()
	{
		// The event list first arrives as a notify before the button is pressed; the popup then
		// asks for it again.
		Assert.Matches("(?s)recv Packet_NotifyEventContentsInfoListAck.*> click UI_Hero_LobbyPanel/EventIcons/Btn_ContentsEvent", _run.First);
		// "(\\| 2 )?" accepts the dungeon tab with or without a count.
		Assert.Matches("(?s)send Packet_EventContentsInfoListReq.*recv Packet_EventContentsInfoListAck.*screen opened MainPopUp_Canvas/UI_ContentsEventListPopup \"Events \\| Events \\| 2 \\| Costume shop \\| Event dungeons (\\| 2 )?\\| Double gold week \\| Missions give twice the gold. \\| [0-9:]+ \\| Adventure festival", _run.First);
		Assert.Contains("UX_ContentEventItem[2]/EventName \"Adventure festival\"", _run.First);
		// Opening the dungeon tab sends its own request, and its two dungeons are logged as
		// indexed siblings.
		Assert.Matches("(?s)> click UI_ContentsEventListPopup/Tabs/EventDungeon\n.*send Packet_EventDungeonInfoListReq.*recv Packet_EventDungeonInfoListAck.*UX_EventDungeonItem/EventName \"Harvest Festival\".*UX_EventDungeonItem\\[2\\]/EventName \"Moonlit Ruins\"", _run.First);
	}

	[Fact]
	public void TopBarOptionButtonOpensTheOptionsAndALinkWithTheSignedOutSdkFails()
	{
		// The lazy ".*?" ties each check to the first matching screen after its click.
		Assert.Matches("(?s)> click MainUITop_Canvas/UX_Global_Top/Btn_Option.*?screen opened MainPopUp_Canvas/UIG_GameOptionDebug", _run.First);
		Assert.Matches("(?s)> click UIG_GameOptionPlayerInfo/Btn_LoginFacebook.*?screen opened UI_Canvas_SystemMessage/UI_Messagebox \"Login failed. \\| OK\"", _run.First);
	}

	[Fact]
	public void UnlinkWantsTheTypedConfirmWordAndTheServerForgetsTheLink()
	{
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox_Confirm \"Unlink this account? Type the word below to confirm. | Type \"Confirm\" to confirm. | OK\"", _run.First);
		// The misspelled word is logged as typed; the script's "show UI_Messagebox_Confirm" after
		// that first OK logs the box as still open.
		Assert.Contains("UI_Messagebox_Confirm/Input [click] [type] \"Confirn\"", _run.First);
		// With the right word, the box closes, the server confirms, and the button turns into
		// "Link Google".
		Assert.Matches("(?s)screen closed MainPopUp_Canvas/UI_Messagebox_Confirm\n.*\"The account was unlinked. \\| OK\".*> show UIG_GameOptionPlayerInfo/Btn_LoginGoogle\n.*Btn_LoginGoogle/Text \"Link Google\"", _run.First);
		// After the restart the account has no Google link: the link button is clickable and the
		// unlink button is never clicked.
		Assert.Contains("UIG_GameOptionPlayerInfo/Btn_LoginGoogle [click]", _run.Second);
		Assert.DoesNotContain("Btn_DeleteGoogle [click]", _run.Second);
	}

	[Fact]
	public void HelpAndToastMessageBoxesShowTheirTextAndCloseOnATap()
	{
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UIG_Messagebox2 \"Adventure \\| Clear each step of a region to open the next one. \\| OK\".*> click UIG_Messagebox2/Btn_OK\n.*?screen closed MainPopUp_Canvas/UIG_Messagebox2", _run.First);
		// Skill3 of the jewel upgrade popup holds no hero skill, so a toast opens; a tap on its
		// cover closes it.
		Assert.Matches("(?s)> click MainPopUp_Canvas/UX_JewelryUpgradePopup/Skills/Skill3\n.*?screen opened MainPopUp_Canvas/UI_Messagebox_Toast \"No hero skill in this slot.\".*> click UI_Messagebox_Toast/Cover\n.*?screen closed MainPopUp_Canvas/UI_Messagebox_Toast", _run.First);
	}

	[Fact]
	public void AnItemsWhereToGetListsTheStagesThatDropIt()
	{
		// The popup lists the item's name, the difficulty tabs, and the region with its count.
		Assert.Contains("screen opened MainPopUp_Canvas/UI_RewardPlacePopup \"Iron Ore | Normal | Hard | Expert | Master | First Region | (1)\"", _run.First);
		// Exactly one log line lies between the stage's description and its mission number.
		Assert.Matches("UI_RewardPlaceMissionItem/Content/UI_RewardPlaceItem\\(Clone\\)/Description \"Stage 1-1\"\n.*\n.*MissionNumber/Text \"1\"\n.*Btn_Move \\[click\\]", _run.First);
	}

	[Fact]
	public void TopBarShowsTheGoldAndCaratsACouponGrants()
	{
		// Worked numbers: the WELCOME coupon raises gold from 11,500 to 13,500 and carats from 330
		// to 430, so it grants 2,000 gold and 100 carats.
		Assert.Matches("(?s)UX_Global_Top/Wealth/Gold/Text \"11,500\".*Wealth/Carat/Text \"330\".*Wealth/Stamina/Text \"60/60\".*The coupon was redeemed.*UX_Global_Top/Wealth/Gold/Text \"13,500\".*Wealth/Carat/Text \"430\"", _run.First);
	}

	[Fact]
	public void WorldSelectShowsBothWorldsOfTheStateAndStartsInTheChosenOne()
	{
		// The seeded second world appears beside the first, each with its congestion word.
		Assert.Contains("screen opened MainPopUp_Canvas/UI_ServerSelect \"Worlds | Aurora | Quiet | Borealis | Good | OK\"", _run.First);
		// After Borealis is chosen, Start sends the login and loads the main scene.
		Assert.Matches("(?s)UI_Server/Server/Text \"Borealis\".*> click UI_Server/Btn_Start.*send Packet_LoginReq.*scene 2 MainScene", _run.First);
		Assert.Matches("UIG_GameOptionDebug \"[^\"]*Change server", _run.First);
	}

	[Fact]
	public void TheWorldLastEnteredIsChosenAfterANewStart()
	{
		// The chosen world shows under its Korean name after the new start, so the world choice
		// survived the language restart.
		Assert.Contains("UI_Server/Server/Text \"보레알리스\"", _run.Second);
	}

	[Fact]
	public void OptionsShowTheirSectionsAndKeepWhatWasSwitched()
	{
		Assert.Matches("screen opened MainPopUp_Canvas/UIG_GameOptionDebug \"Account \\| Name \\| Tester \\|.*Graphics.*Sound.*Camera shake.*Coupon.*Language.*Voice.*Notifications.*Reset options\"", _run.First);
		// "[on]" and "[off]" are the toggle states logged after each click.
		Assert.Contains("UIG_GameOptionList/Sound/BGMMute [click] [on]", _run.First);
		Assert.Contains("UIG_GameOptionList/Shake/Off [click] [on]", _run.First);
		Assert.Contains("UIG_GameOptionList/Shake/On [click] [off]", _run.First);
		// After the restart, Reset asks in Korean and puts both switches back: mute off and shake
		// on.
		Assert.Matches("(?s)> click UIG_GameOptionDebug/Btn_Reset\n.*screen opened MainPopUp_Canvas/UI_Messagebox \"모든 옵션을 기본값으로 되돌릴까요\\? \\| 예 \\| 아니요\".*Sound/BGMMute \\[click\\] \\[off\\].*Shake/On \\[click\\] \\[on\\]", _run.Second);
		// Shake/Off was still on after the restart until the reset, so the choice was kept.
		Assert.Matches("(?s)Shake/Off \\[click\\] \\[on\\].*> click UIG_GameOptionDebug/Btn_Reset", _run.Second);
	}

	[Fact]
	public void VisitSectionKeepsItsChoiceAfterANewLoginAndRestorePurchasesSaysThereAreNone()
	{
		Assert.Contains("Visits | Everyone | Friends and guild | Friends only | Guild only | No one", _run.First);
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"There are no purchases to restore. | OK\"", _run.First);
		// The visit choice goes to the server, and after the new login Friend is on and AllOpen
		// off.
		Assert.Matches("(?s)send Packet_SetVisitViewTypeReq.*recv Packet_SetVisitViewTypeAck.*Btn_Logout.*> show UIG_GameOptionFriendVisit/Open\n.*?/AllOpen \\[click\\] \\[off\\].*?/Friend \\[click\\] \\[on\\]", _run.First);
	}

	[Fact]
	public void CouponIsCheckedByTheServerAndGrantsItsRewardOnce()
	{
		Assert.Contains("screen opened UI_Canvas_SystemMessage/UI_Messagebox \"The coupon could not be redeemed. There is no such coupon code. | OK\"", _run.First);
		// A valid code is acknowledged and then grants carats and gold.
		Assert.Matches("(?s)recv Packet_UseCouponAck.*recv Packet_AddCaratAck.*recv Packet_AddGoldAck", _run.First);
		Assert.Contains("The coupon was redeemed.", _run.First);
		// After the restart the same code is refused as already used, in Korean.
		Assert.Contains("UI_Messagebox \"쿠폰을 사용하지 못했습니다. 이미 사용한 쿠폰입니다. | 확인\"", _run.Second);
	}

	[Fact]
	public void AChatLineStartingWithHashOpensTheCouponWindow()
	{
		// In chat, a line "#" opens the coupon window, and HEROES2 is redeemed from there.
		Assert.Matches("(?s)> click UIG_Chatting/Btn_Send.*screen opened UI_ChattingCanvas/UIG_CouponWindow \"Coupon \\| Enter a coupon code \\|.*> click UIG_CouponWindow/Btn_Yes.*send Packet_UseCouponReq.*UI_Messagebox \"쿠폰을 사용했습니다. 보상이 지급되었습니다. \\| 확인\"", _run.Second);
		// The "#" line is never sent as a chat message.
		Assert.DoesNotContain("send Packet_SendChatReq", _run.Second);
	}

	[Fact]
	public void NameChangeSpendsTheTicketAndTheServerKeepsTheName()
	{
		Assert.Contains("screen opened MainUITop_Canvas/UII_ChangeNameWindow \"Change your name", _run.First);
		Assert.Contains("screen opened UI_Canvas_SystemMessage/UI_Messagebox \"Enter a nickname. | OK\"", _run.First);
		// The window asks to confirm Captain and spends the item through the server; the lobby
		// then shows the new name.
		Assert.Matches("(?s)\"Change your name to Captain\\? \\| Yes \\| No\".*send Packet_UseChangeNickNameItemReq.*\"Your name was changed. \\| OK\".*Info/UserName \"Captain\"", _run.First);
		Assert.Contains("UI_Hero_LobbyPanel \"Captain", _run.Second);
	}

	[Fact]
	public void LogoutReturnsToTheLoginScreenAndANewLoginComesBackToTheSamePlayer()
	{
		// Everything from the logout click on.
		string after = _run.First.Substring(_run.First.IndexOf("> click UIG_GameOptionPlayerInfo/Btn_Logout"));
		Assert.Matches("(?s)\"Log out and return to the login screen\\? \\| Yes \\| No\".*scene 1 LoginScene.*screen opened UI_Canvas_Base/UIL_Login_Platform.*send Packet_LoginReq.*scene 2 MainScene", after);
		// "^.*?" reaches the first main scene after the logout, and the name shown there is still
		// Captain.
		Assert.Matches("(?s)^.*?scene 2 MainScene.*?Info/UserName \"Captain\"", after);
	}

	[Fact]
	public void LanguageAndVoiceChangesRestartTheGameInTheChosenOnes()
	{
		Assert.Contains("screen opened MainPopUp_Canvas/UIG_GameOptionLanguagePopup \"ENG | KOR\"", _run.First);
		// Confirming restarts from StartScene, and the lobby and shop then show Korean texts.
		Assert.Matches("(?s)\"The game restarts in the new language. Continue\\? \\| Yes \\| No\".*scene 0 StartScene.*scene 2 MainScene.*UI_Hero_LobbyPanel \"Captain \\| 길드 없음 \\| 영웅 포인트 \\d+ \\| 아레나 순위.*UI_Shop_ListPanel \"상인 리타 \\| [^|]+ \\| 영웅 카드", _run.First);
		Assert.Matches("UIG_GameOptionDebug \"계정 \\| 이름 \\| Captain .*구글 연동 \\| 페이스북 연동 \\| 구매 복원 \\| 방문 \\| .*스킬 버튼", _run.Second);
		Assert.Contains("screen opened MainPopUp_Canvas/UIG_GameOptionVoicePopup \"음성 없음 | 한국어 | 영어\"", _run.Second);
		// Choosing the second voice restarts again, and the voice option then reads Korean.
		Assert.Matches("(?s)scene 0 StartScene.*UIG_GameOptionVoice/Current \"한국어\"", _run.Second);
	}
}

// The seed's player at region 1's map: the speech bubble event claimed, tapped again while it waits and claimed when it is back;
// the ad event's popup, its ad button and its reward button; then a new login.
public class MinimapRun
{
	/// <summary>
	/// Path prefix of region 1's stage icons on the battle map; it ends in "/" so event object
	/// names can be appended.
	/// </summary>
	internal const string Icons = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/Attach/UI_Mission_MinimapPanel/Scroll_MissionSelect/Viewport/Content/StageScrollItem/Icons/UI_StageIconParent_1/";
	const string Bubble = Icons + "EventObject_1_1/UI_AdvertisementSpeechbox(Clone)/Btn_Speech";
	const string AdBubble = Icons + "EventObject_1_2/UI_AdvertisementSpeechbox(Clone)/Btn_Speech";

	/// <summary>
	/// The bubble is tapped three times: once to claim, once right after while its event waits, and
	/// once after "wait 8" when it is back. The ad event follows: its ad button, the box that
	/// answers it, and its reward button. The top bar's animation anchor is shown half a second
	/// after the reward.
	/// </summary>
	public readonly string Output = FlowTests.Play(FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; show " + Icons + "EventObject_1_1"
		+ "; click " + Bubble + "; wait 1; click UIG_RewardListPopup/Frame/Btn_Confirm; wait 1; click " + Bubble + "; wait 8; click " + Bubble + "; wait 1; click UIG_RewardListPopup/Frame/Btn_Confirm; wait 1"
		+ "; click " + AdBubble + "; wait 1; click UI_AdvertisementPopup/Btn_Advertisement; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; wait 1"
		+ "; click UI_AdvertisementPopup/Btn_Reward; wait 0.5; show MainUITop_Canvas/UX_Global_Top/AnimationAnchor; quit", 45,
		then: "wait 4; wait UI_Messagebox/Btn_Yes; click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes; wait 6; show UX_Global_Top/Wealth; quit");

	public string First { get { return Output.Substring(0, Output.IndexOf("\nrestart\n")); } }
	public string Second { get { return Output.Substring(Output.IndexOf("\nrestart\n")); } }
}

public class AccountMinimapTests : IClassFixture<MinimapRun>
{
	readonly MinimapRun _run;

	public AccountMinimapTests(MinimapRun run)
	{
		_run = run;
	}

	[Fact]
	public void SpeechBubbleOnRegionOnesMapGivesItsRewardKeptAfterANewLoginAndComesBackAfterItsTime()
	{
		string first = _run.First;
		Assert.Contains("recv Packet_GetMinimapEventInfoListAck", first);
		Assert.Contains(MinimapRun.Icons + "EventObject_1_1/UI_AdvertisementSpeechbox(Clone)/Btn_Speech [click]", first);
		// The first claim goes through the server and gives x2 and x10.
		Assert.Matches("(?s)EventObject_1_1/UI_AdvertisementSpeechbox\\(Clone\\)/Btn_Speech\n[^\n]*send Packet_GetMinimapEventRewardReq.*recv Packet_GetMinimapEventRewardAck.*recv Packet_AddItemAck.*recv Packet_RewardAck.*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Event rewards \\| x2 \\| x10 \\| OK\"", first);
		// Text up to "> wait 8"; the last click in it is the second, immediate tap on the bubble.
		string before_wait = first.Substring(0, first.IndexOf("> wait 8"));
		// That tap must send no reward request.
		Assert.DoesNotContain("send Packet_GetMinimapEventRewardReq", before_wait.Substring(before_wait.LastIndexOf("> click")));
		Assert.Matches("(?s)> wait 8\n.*EventObject_1_1/UI_AdvertisementSpeechbox\\(Clone\\)/Btn_Speech\n[^\n]*send Packet_GetMinimapEventRewardReq.*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Event rewards", first);
		// After the new login, the carats from the claims are still counted.
		Assert.Contains("Wealth/Carat/Text \"320\"", _run.Second);
	}

	[Fact]
	public void AdEventOpensItsPopupWithTheAdRewardBesideTheBasicWhoseAdButtonShowsTheGamesMessageAndWhoseRewardButtonClaimsTheBasicReward()
	{
		string first = _run.First;
		// The popup shows the basic reward of 300 next to the ad reward of 600.
		Assert.Contains("screen opened MainPopUp_Canvas/UI_AdvertisementPopup \"Event Reward | Watch an ad to receive a bigger reward. | 300 | 600 | x2 | Get Reward | Watch Ad\"", first);
		Assert.Matches("(?s)> click UI_AdvertisementPopup/Btn_Advertisement\n.*screen opened MainPopUp_Canvas/UI_Messagebox \"No ad is ready yet. Please try again later. \\| OK\"", first);
		// The reward button claims the basic 300 gold, shown as "+300" in the top bar animation.
		Assert.Matches("(?s)> click UI_AdvertisementPopup/Btn_Reward\n[^\n]*send Packet_GetMinimapEventRewardReq.*recv Packet_AddGoldAck.*recv Packet_RewardAck.*AnimationAnchor/[^\n]*/Text \"\\+300\"", first);
		Assert.Contains("Wealth/Gold/Text \"10,300\"", _run.Second);
	}
}
