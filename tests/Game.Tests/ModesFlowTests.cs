/*
 * Plays scripted sessions through FlowTests.Play and checks the text transcript each one returns.
 * Each fixture class joins one long script of click, wait and show steps over UI object paths,
 * runs it once on a seeded starting state, and keeps the output. xUnit builds the fixture once per
 * test class, so every fact reads the same transcript and picks out its own slice with IndexOf or
 * with regexes whose parts follow the script's order. Steps depend on what earlier steps spent or
 * cleared, so reordering the script changes what later assertions see. PlanetFlowTests plays its
 * own short run inside its fact.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Plays the battle modes once from the lobby, as the README's start command does; each job's test
/// reads its part of that one output.
/// </summary>
public class ModesFlow
{
	/// <summary>
	/// Prefixes end in a slash so child names can be appended directly; TrimEnd('/') turns a prefix
	/// back into the node's own path where a step shows that node.
	/// </summary>
	internal const string Battle = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/";
	internal const string Adventure = Battle + "Attach/UI_Mission_AdventurePanel/";
	internal const string Outpost = Battle + "Attach/UI_Mission_OutpostPanel/";
	internal const string OutpostResult = "UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_Outpost/";
	internal const string Arena = Battle + "Attach/UI_Mission_ArenaPanel/";
	internal const string ArenaList = "MainPopUp_Canvas/UX_ArenaBattlePopup/Panel/";
	/// <summary>
	/// The [2] index picks the second sibling of that name, the one the arena tests expect to be
	/// Alice.
	/// </summary>
	internal const string Rival = ArenaList + "BattleScroll/Viewport/Content/UX_ArenaPlayerItem[2]/";
	internal const string ArenaResult = "UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_Arena/";
	internal const string WorldBoss = Battle + "Attach/UI_Mission_WorldBossPanel/";
	/// <summary>
	/// Built from the other fixture's Stages prefix, so both runs click the same stage icon.
	/// </summary>
	internal const string Stage = LobbyAndMinimapModesFlow.Stages + "Stage_1_0/UX_StageIcon_1_0/Btn_Stage";
	internal const string Pause = "UI_Canvas_Base/UIB_Battle2/Btn_Pause";
	internal const string Chat = "UI_Canvas_Base/UIB_Battle2/UIB_Chatting";

	/// <summary>
	/// The whole transcript of the single run, shared by every fact in ModesFlowTests.
	/// </summary>
	public readonly string Output;

	public ModesFlow()
	{
		// A wait step takes either seconds or an object path, as in the final chat wait. The seed
		// edits the starting state as text with string.Replace, which changes every occurrence and
		// silently does nothing when the text is absent.
		Output = FlowTests.Play(FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; show " + Battle.TrimEnd('/') + "; "
			// adventure: the step after the cleared one, its battle, back on the slide one step on; region 2 costs more stamina than there is
			+ "click " + Battle + "Btn_AdventureMission; wait 1; click " + Adventure + "Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_AdventureStageInfoPopup/Btn_BattleStart; wait 11; "
			+ "click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 4; show " + Adventure + "BestStep; "
			+ "click " + Adventure + "Btn_NextRegion; click " + Adventure + "Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_AdventureStageInfoPopup/Btn_BattleStart; wait 1; "
			+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click MainPopUp_Canvas/UI_AdventureStageInfoPopup/Btn_Close; wait 1; "
			// outpost: today's rewards, an empty deck is refused, continue from the step reached before with the second deck (the seed's Archer, then Swordman), its score; the last ticket is spent
			+ "click " + Battle + "Btn_Outpost; wait 1; click " + Outpost + "Main/Btn_RewardList; wait 1; click MainPopUp_Canvas/UI_OutpostRewardPopup/Btn_Close; "
			+ "click " + Outpost + "Btn_OutpostStart; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck3; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
			+ "click MainPopUp_Canvas/UI_StageInfoPopup2/DeckTabs/Deck2; wait 2; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart; wait 1; click MainPopUp_Canvas/UI_AskContinueOutpostPopup/Btn_Continue; wait 5; show " + LobbyAndMinimapModesFlow.HpBars + "; wait 8; "
			+ "show " + OutpostResult + "ScorePanel; click " + OutpostResult + "Btn_GetReward; wait 1; click " + OutpostResult + "Menu/Btn_TryAgain; wait 1; "
			+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click " + OutpostResult + "Menu/Btn_Return; wait 4; show " + Outpost + "Main; "
			// arena: fight the second opponent, claim the play-point reward on the result, the rank taken shows on the tab; its carat received; no ticket left
			+ "click " + Battle + "Btn_Arena; wait 1; click " + Arena + "Btn_BattleList; wait 1; click " + Rival + "Base/Btn_Detail; wait 1; click " + Rival + "Detail/Btn_BattleStart; wait 1; "
			+ "click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 15; show " + ArenaResult + "Main; click " + ArenaResult + "Main/PointGauge/Btn_Reward; wait 1; "
			+ "click " + ArenaResult + "Btn_WorldMap; wait 4; click " + Arena + "Btn_History; wait 1; show " + ArenaList + "HistoryScroll; click " + ArenaList + "Btn_Close; "
			+ "click " + Arena + "Reward/Btn_Receive; wait 1; show " + Arena.TrimEnd('/') + "; click " + Arena + "Btn_BattleList; wait 1; click " + Rival + "Base/Btn_Detail; wait 1; click " + Rival + "Detail/Btn_BattleStart; wait 1; "
			+ "click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_Close; click " + ArenaList + "Btn_Close; "
			// world boss: the boss that is here, its fight, the damage and rank after, the rank list; no ticket left
			+ "click " + Battle + "Btn_WorldBoss; wait 1; show " + WorldBoss + "Top_WorldbossBattle; click " + WorldBoss + "Top_WorldbossBattle/Btn_WBStart; wait 1; "
			+ "click MainPopUp_Canvas/UI_WorldBossStageInfoPopup/Btn_BattleStart; wait 12; click UI_Canvas_Base/UIB_BattleResult/WorldBossMenu/Btn_Return; wait 4; show " + WorldBoss + "Top_WorldbossBattle/NowRanking; "
			+ "show " + WorldBoss + "Bottom_WorldbossInfo/BestScore; click " + WorldBoss + "Bottom_WorldbossInfo/BestRanking; wait 1; show MainPopUp_Canvas/UIB_WorldbossPopup/RankingPanel; "
			+ "click MainPopUp_Canvas/UIB_WorldbossPopup/Main/Btn_Cancel; click " + WorldBoss + "Top_WorldbossBattle/Btn_WBStart; wait 1; click MainPopUp_Canvas/UI_WorldBossStageInfoPopup/Btn_BattleStart; wait 1; "
			+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click MainPopUp_Canvas/UI_WorldBossStageInfoPopup/Btn_Close; click " + Battle + "Btn_Mission; wait 1; "
			// stage 1-1 paused, continued, paused again and left by Map; then fought to its win, whose region boss found line shows in the battle's chat
			+ "click " + Stage + "; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait 5; click " + Pause + "; wait 1; show UIB_BattleMenu; click UIB_BattleMenu/Btn_Play; wait 1; "
			+ "click " + Pause + "; wait 1; click UIB_BattleMenu/Btn_WorldMap; wait 4; show " + LobbyAndMinimapModesFlow.Minimap + "StageName; "
			+ "click " + Stage + "; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait " + Chat + "/ChattingArea; show " + Chat, 170,
			seed: state => state.Replace("[ 2, 0, 0, 0, 0 ]", "[ 2, 1, 0, 0, 0 ]").Replace("\"Hp\": 180,", "\"Hp\": 0,").Replace("\"Hp\": 500,", "\"Hp\": 0,"));
	}
}

/// <summary>
/// IClassFixture makes xUnit create one ModesFlow and pass it to each test instance, so the long
/// run is played only once for all these facts.
/// </summary>
public class ModesFlowTests : IClassFixture<ModesFlow>
{
	readonly string _output;

	public ModesFlowTests(ModesFlow flow)
	{
		_output = flow.Output;
	}

	[Fact]
	public void BattlePageHasATabForEachModeAndTheAdventureTabOpensItsSlide()
	{
		foreach (string tab in new[] { "Btn_Mission/Text \"Mission\"", "Btn_AdventureMission/Text \"Adventure\"", "Btn_Outpost/Text \"Outpost\"", "Btn_Arena/Text \"Arena\"", "Btn_WorldBoss/Text \"World Boss\"" })
		{
			Assert.Contains(ModesFlow.Battle + tab, _output);
		}
		// (?s) lets .* cross line breaks; the minimap panel must close before the adventure panel
		// opens, and the opened line lists the panel's texts separated by " | ".
		Assert.Matches("(?s)screen closed " + ModesFlow.Battle + "Attach/UI_Mission_MinimapPanel\n.*screen opened " + ModesFlow.Battle + "Attach/UI_Mission_AdventurePanel \"Misty Woods \\| Step 1 \\| Best step \\| Step 2", _output);
	}

	[Fact]
	public void AdventureStepIsFoughtAndRaisesTheBestStepWhileAPricierStepAsksForStamina()
	{
		// The packets must appear in this order between the info popup and the raised BestStep,
		// which reads "Step 2" after the first step is cleared.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_AdventureStageInfoPopup \"Misty Woods .*send Packet_StartAdventureReq.*recv Packet_StartAdventureAck.*scene 3 BattleScene"
			+ ".*recv Packet_SetAdventureInfoAck.*recv Packet_FinishAdventureAck.*screen opened UI_Canvas_Base/UIB_BattleResult \"Adventure clear \\| Misty Woods.*scene 2 MainScene"
			+ ".*" + ModesFlow.Adventure + "BestStep \"Step 2\"", _output);
		// The Ember Caves popup's texts end with 80, and the stamina message box must follow it.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_AdventureStageInfoPopup \"Ember Caves .*\\| 80\".*screen opened MainPopUp_Canvas/UI_Messagebox \"Not enough stamina. \\| OK\"", _output);
	}

	[Fact]
	public void OutpostContinuesFromTheStepReachedToItsScoreAndSpendsItsLastTicket()
	{
		// The reward popup lists two steps with their numbers in this order.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_OutpostRewardPopup \"Rewards \\| Sunday .*\\| Step 1 \\| 50 \\| 1 \\| Step 2 \\| 120 \\| 2", _output);
		// The battle must come from the continue popup, and the result's LastStep value shows
		// "Step 2".
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_AskContinueOutpostPopup \"Continue .*send Packet_StartOutpostReq.*recv Packet_StartOutpostAck.*scene 3 BattleScene.*recv Packet_ClearOutpostStepAck"
			+ ".*recv Packet_FinishOutpostAck.*" + ModesFlow.OutpostResult + "ScorePanel/BG/LastStep/Value \"Step 2\"", _output);
		// BestScore accepts any three-digit score starting with 3, and the ticket count reads 0
		// wrapped in a colour tag after the try-again refusal.
		Assert.Matches("(?s)Btn_TryAgain.*screen opened MainPopUp_Canvas/UI_Messagebox \"Not enough outpost tickets.*scene 2 MainScene.*" + ModesFlow.Outpost + "Main/BestScore \"3\\d\\d\".*" + ModesFlow.Outpost + "Main/Ticket \"<color=#FF0000FF>0</color>", _output);
	}

	[Fact]
	public void OutpostIsFoughtWithTheChosenDeckAndAnEmptyDeckIsRefused()
	{
		// Without (?s), each (  .*\n) matches a single indented line, so this captures only the
		// node list printed under that show step.
		string bars = System.Text.RegularExpressions.Regex.Match(_output, "> show " + LobbyAndMinimapModesFlow.HpBars + "\n(  .*\n)*").Value;
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_Messagebox \"Outpost needs at least 1 hero in the deck. \\| OK\".*send Packet_StartOutpostReq", _output);
		// Exactly one start request in the whole run proves the empty-deck attempt was refused
		// before any request was sent.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(_output, "send Packet_StartOutpostReq"));
		// Contains takes the text literally, so the parentheses need no escaping; the Archer must
		// be in slot 1 and the Swordman in slot 2.
		Assert.Contains(LobbyAndMinimapModesFlow.HpBars + "/UIB_HPbar_1_Archer(2)\n", bars);
		Assert.Contains(LobbyAndMinimapModesFlow.HpBars + "/UIB_HPbar_2_Swordman(1)\n", bars);
	}

	[Fact]
	public void ArenaFightAgainstAnotherPlayersDeckTakesItsRankAndPaysItsPoints()
	{
		// The opponent list and the chosen opponent's info must be fetched before the arena stage
		// popup opens.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UX_ArenaBattlePopup \"Opponents .*recv Packet_GetArenaAttackEnemyListAck.*send Packet_GetArenaAttackEnemyInfoReq.*recv Packet_GetArenaAttackEnemyInfoAck.*screen opened MainPopUp_Canvas/UI_StageInfoPopup2 \"Arena ", _output);
		// The rank swap arrives before the battle finish, and the point reward is claimed from the
		// result screen before returning to the main scene.
		Assert.Matches("(?s)send Packet_StartArenaReq.*recv Packet_StartArenaAck.*scene 3 BattleScene.*recv Packet_BattleRoomAddPlayerAck.*recv Packet_ArenaRankSwapAck.*recv Packet_FinishBattleAck"
			+ ".*" + ModesFlow.ArenaResult + "Main/Result/EnemyName \"Alice\".*send Packet_GetArenaPointRewardReq.*recv Packet_RewardAck.*recv Packet_SetArenaPointAck.*scene 2 MainScene", _output);
		// After the history shows Alice, the tab reads Rank 2 with carat 0 and points 0 / 30, and
		// a second attempt is refused for lack of tickets.
		Assert.Matches("(?s)" + ModesFlow.ArenaList + "HistoryScroll/Viewport/Content/UX_ArenaHistoryItem/Name \"Alice\".*recv Packet_ReceiveArenaRewardAck.*" + ModesFlow.Arena + "Ranking \"Rank 2\".*"
			+ ModesFlow.Arena + "Reward/Carat \"0\".*" + ModesFlow.Arena + "RewardPoint/Value \"0 / 30\".*screen opened MainPopUp_Canvas/UI_Messagebox \"Not enough arena tickets.", _output);
	}

	[Fact]
	public void WorldBossFightSetsTheBestDamageAndTheRankAmongThePlayers()
	{
		// The damage and rank are read only after returning to the main scene: Rank 2 and a best
		// damage of 400.
		Assert.Matches("(?s)" + ModesFlow.WorldBoss + "Top_WorldbossBattle/WBText \"The boss is here!\".*send Packet_StartWorldBossReq.*recv Packet_StartWorldBossAck.*scene 3 BattleScene.*recv Packet_FinishBattleAck"
			+ ".*screen opened UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_WorldBoss.*scene 2 MainScene.*" + ModesFlow.WorldBoss + "Top_WorldbossBattle/NowRanking/RankingText \"Rank 2\".*BestScore/BestStepText \"400\"", _output);
		// The rank list puts Bruno first and the tester second, and the second attempt is refused
		// for lack of tickets.
		Assert.Matches("(?s)recv Packet_GetWorldBossRankAck.*UIB_WorldbossRankingItem/UserName \"Bruno\".*UIB_WorldbossRankingItem\\[2\\]/UserName \"Tester\".*screen opened MainPopUp_Canvas/UI_Messagebox \"Not enough world boss tickets.", _output);
	}

	[Fact]
	public void StageBattleIsPausedContinuedPausedAgainAndLeftByMapBackToTheLobby()
	{
		// The slice starts at the first stage click; if that click were missing, IndexOf would
		// return -1 and Substring would throw, failing the test.
		string fight = _output.Substring(_output.IndexOf("> click " + ModesFlow.Stage));
		// ^[^\n]*\n skips the click line itself. The tempered group forbids any attack packet
		// between the pause ack and the shown menu, and each pause request must appear on the line
		// right after its click.
		Assert.Matches("(?s)^[^\n]*\n.*scene 3 BattleScene.*> click " + ModesFlow.Pause + "\n[^\n]*send Packet_BattlePauseReq\n.*recv Packet_BattlePauseAck\n"
			+ "(?:(?!recv Packet_AttackInfoAck).)*> show UIB_BattleMenu\n  UI_ChattingCanvas/UIB_BattleMenu\n  UI_ChattingCanvas/UIB_BattleMenu/StageName \"Stage 1-1\"\n.*Btn_Play/Next_Text \"Continue\"\n.*Btn_WorldMap/WorldMap_Text \"Map\"\n"
			+ ".*> click UIB_BattleMenu/Btn_Play\n[^\n]*send Packet_BattlePauseReq\n.*recv Packet_AttackInfoAck.*> click " + ModesFlow.Pause + "\n[^\n]*send Packet_BattlePauseReq\n"
			+ ".*> click UIB_BattleMenu/Btn_WorldMap\n.*send Packet_ExitBattleReq.*recv Packet_ExitBattleAck\n.*scene 2 MainScene\n.*" + LobbyAndMinimapModesFlow.Minimap + "StageName \"First Region\"", fight);
		// The battle menu's resource must load without this missing-resource log line.
		Assert.DoesNotContain("There is no Resource Info : UIB_BATTLEMENU.PREFAB", _output);
	}

	[Fact]
	public void LineOfTheRegionBossFoundInAStageBattleShowsInItsChat()
	{
		// LastIndexOf starts the slice at the second stage attempt, the one fought to its win.
		string fight = _output.Substring(_output.LastIndexOf("> click " + ModesFlow.Stage));
		// The boss line must appear in the chat after the create-boss packet, as Text3 of the
		// chatting area.
		Assert.Matches("(?s)scene 3 BattleScene.*recv Packet_NotifyCreateRegionBossAck\n.*> show " + ModesFlow.Chat + "\n.*" + ModesFlow.Chat + "/ChattingArea/Text3 \"Tester found Ridge Tyrant!\"\n", fight);
	}
}

/// <summary>
/// The second played run: the battle modes reached from the lobby and the minimap.
/// </summary>
public class LobbyAndMinimapModesFlow
{
	/// <summary>
	/// Like ModesFlow's constants, these prefixes end in a slash for appending child names.
	/// </summary>
	internal const string Minimap = ModesFlow.Battle + "Attach/UI_Mission_MinimapPanel/";
	internal const string BossList = "MainPopUp_Canvas/UI_StageBossLobbyPopup/Scroll/Viewport/Content/";
	internal const string BossStart = "MainPopUp_Canvas/UI_StageBossStartPopup/";
	internal const string Lobby = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/";
	internal const string Gates = "MainPopUp_Canvas/UI_HotTimeDungeonPopup/Scroll/Viewport/Content/";
	internal const string Send = "MainPopUp_Canvas/UI_HotTimeDungeonDeckSettingPopup/";
	internal const string Trip = "MainPopUp_Canvas/UI_HotTimeDungeonResultPopup/";
	internal const string BossResult = "UI_Canvas_Base/UIB_BattleResult/ResultPanel/UIB_BattleResult_StageBoss/";
	/// <summary>
	/// The stage icon parent for region 1; ModesFlow.Stage is built from it.
	/// </summary>
	internal const string Stages = Minimap + "Scroll_MissionSelect/Viewport/Content/StageScrollItem/Icons/UI_StageIconParent_1/";
	internal const string HpBars = "UI_Canvas_Base/UIB_Battle2/UIB_BattleHpBar";
	/// <summary>
	/// The skill button of the Archer_2 hero, whose Skill_1 and Face children are clicked during
	/// the stage fight.
	/// </summary>
	internal const string Hero = "UI_Canvas_Base/UIB_Battle2/SkillManager/HeroList/HeroSkillButtonList/UIB_SkillButton_H_Archer_2/";

	/// <summary>
	/// The transcript of the second run, shared by every fact in LobbyAndMinimapModesFlowTests.
	/// </summary>
	public readonly string Output;

	public LobbyAndMinimapModesFlow()
	{
		// The seed replaces every occurrence of one Attack, Defense and MaxHp triple with much
		// higher Attack and MaxHp; Replace leaves the state unchanged if that exact text is
		// absent.
		Output = FlowTests.Play(FlowTests.Login + "; "
			// hot time: the lobby's hot-time button, a gate, ten heroes cost more stamina than there is, five are sent; their trip (skipped to its end) and rewards
			+ "click " + Lobby + "HotTime; wait 1; click " + Gates + "UI_HotTimeDungeonItem(Clone)/Btn_Start; wait 1; click " + Send + "Btn_AutoSet; click " + Send + "Btn_Send; wait 1; click MainPopUp_Canvas/UI_Messagebox/Btn_OK; "
			+ "click " + Send + "Heroes/Viewport/Content/UI_HotTimeHeroItem(Clone)[6]; click " + Send + "Heroes/Viewport/Content/UI_HotTimeHeroItem(Clone)[7]; click " + Send + "Heroes/Viewport/Content/UI_HotTimeHeroItem(Clone)[8]; "
			+ "click " + Send + "Heroes/Viewport/Content/UI_HotTimeHeroItem(Clone)[9]; click " + Send + "Heroes/Viewport/Content/UI_HotTimeHeroItem(Clone)[10]; wait 1; show " + Send + "Btn_Send; click " + Send + "Btn_Send; wait 2; "
			+ "click " + Trip + "Btn_Confirm; wait 1; show " + Trip.TrimEnd('/') + "; click " + Trip + "Btn_Confirm; click MainPopUp_Canvas/UI_HotTimeDungeonPopup/Btn_Close; "
			+ "click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle; wait 2; "
			// arena: a fight lost to Alice's strong heroes, then its Past fights
			+ "click " + ModesFlow.Battle + "Btn_Arena; wait 1; click " + ModesFlow.Arena + "Btn_BattleList; wait 1; click " + ModesFlow.Rival + "Base/Btn_Detail; wait 1; click " + ModesFlow.Rival + "Detail/Btn_BattleStart; wait 1; "
			+ "click MainPopUp_Canvas/UI_StageInfoPopup2/Btn_BattleStart2; wait " + ModesFlow.ArenaResult + "Btn_WorldMap; click " + ModesFlow.ArenaResult + "Btn_WorldMap; wait 4; click " + ModesFlow.Arena + "Btn_History; wait 1; "
			+ "show " + ModesFlow.ArenaList + "HistoryScroll; click " + ModesFlow.ArenaList + "Btn_Close; click " + ModesFlow.Battle + "Btn_Mission; wait 1; "
			// region boss: the bosses of the region, an empty deck is refused, the second deck's fight that ends the first, its reward by damage rank; the second has no try left
			+ "click " + Minimap + "Btn_RegionBoss; wait 1; show " + BossList.TrimEnd('/') + "; click " + BossList + "UI_StageBossLobbyItem/Btn_Move; wait 1; click " + BossStart + "DeckInfo/DeckTabs/Deck3; click " + BossStart + "Btn_BattleStart; wait 1; "
			+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click " + BossStart + "DeckInfo/DeckTabs/Deck2; wait 2; show " + BossStart + "DeckInfo/Point; click " + BossStart + "Btn_BattleStart; wait 5; show " + HpBars + "; wait 11; "
			+ "click " + BossResult + "Btn_ChangePage; wait 3; show " + BossResult + "Statistics; click " + BossResult + "Btn_ChangePage; show " + BossResult + "Reward/Mission; click UI_Canvas_Base/UIB_BattleResult/RegionBossMenu/Btn_Return; wait 4; click " + BossList + "UI_StageBossLobbyItem/Btn_Reward; wait 1; show " + BossStart + "TotalRanking; "
			+ "click " + BossStart + "Btn_Reward; wait 1; click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm; click " + BossList + "UI_StageBossLobbyItem/Btn_Move; wait 1; click " + BossStart + "Btn_BattleStart; wait 1; "
			+ "click MainPopUp_Canvas/UI_Messagebox/Btn_OK; click " + BossStart + "Btn_Close; click MainPopUp_Canvas/UI_StageBossLobbyPopup/Btn_Close; "
			// stages: 1-1 with the second deck, 1-2 from its result's Next, then 1-2 again from the map
			+ "click " + Stages + "Stage_1_0/UX_StageIcon_1_0/Btn_Stage; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/DeckTabs/Deck2; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait 5; "
			+ "click " + Hero + "Skill_1; click " + Hero + "Face; wait 0.5; click " + Hero + "Face; wait 0.2; show MainUITop_Canvas/UX_Global_Top/AnimationAnchor; show " + HpBars + "; wait 1; show BattleUI_3D_Canvas/DamageDisplayPanel; wait 11; click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_Next; wait 5; show " + HpBars + "; wait 14; click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 5; "
			+ "click " + Stages + "Stage_1_1/UX_StageIcon_1_1/Btn_Stage; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_BattleStart; wait 5; show " + HpBars + "; wait 12; "
			// time leap: one run of the cleared 1-2, then its scrolls left
			+ "click UI_Canvas_Base/UIB_BattleResult/NormalMenu/Btn_WorldMap; wait 5; click " + Stages + "Stage_1_1/UX_StageIcon_1_1/Btn_Stage; wait 1; click MainPopUp_Canvas/UI_StageInfoPopup/Btn_TimeLeap; wait 1; "
			+ "click MainPopUp_Canvas/UI_TimeLeapPopup/Btn_TimeLeap; wait 10; show MainPopUp_Canvas/UI_TimeLeapResultPopup/Rewards; click MainPopUp_Canvas/UI_TimeLeapResultPopup/Btn_Confirm; wait 1; click " + Stages + "Stage_1_1/UX_StageIcon_1_1/Btn_Stage; wait 1; "
			+ "click MainPopUp_Canvas/UI_StageInfoPopup/Btn_TimeLeap; wait 1; show MainPopUp_Canvas/UI_TimeLeapPopup/MyTimeLeapDesc", 170,
			seed: state => state.Replace("\"Attack\": 20, \"Defense\": 5, \"MaxHp\": 40", "\"Attack\": 300, \"Defense\": 5, \"MaxHp\": 2000"));
	}
}

/// <summary>
/// Shares one LobbyAndMinimapModesFlow instance across its facts, so that run is played once.
/// </summary>
public class LobbyAndMinimapModesFlowTests : IClassFixture<LobbyAndMinimapModesFlow>
{
	readonly string _output;

	public LobbyAndMinimapModesFlowTests(LobbyAndMinimapModesFlow flow)
	{
		_output = flow.Output;
	}

	[Fact]
	public void RegionBossFightEndsTheBossAndItsRewardGoesByDamageRank()
	{
		// Brackets are escaped in regex patterns so [2] matches literally; the boss list shows
		// Alice's boss first and the tester's second before any boss packets.
		Assert.Matches("(?s)" + LobbyAndMinimapModesFlow.BossList + "UI_StageBossLobbyItem/Finder/Name \"Alice\".*UI_StageBossLobbyItem\\[2\\]/Finder/Name \"Tester\".*send Packet_GetRegionBossInfoReq.*recv Packet_GetRegionBossRankAck"
			+ ".*screen opened MainPopUp_Canvas/UI_StageBossStartPopup.*send Packet_StartRegionBossReq.*scene 3 BattleScene.*recv Packet_UpdateRegionBossPointAck.*recv Packet_FinishBattleAck.*UIB_BattleResult_StageBoss.*scene 2 MainScene", _output);
		// The tester heads the total ranking, the reward is fetched and shown, and a later attempt
		// on the boss is refused.
		Assert.Matches("(?s)TotalRanking/Scroll/Viewport/Content/UI_StageBossRankingItem/Name \"Tester\".*send Packet_GetRegionBossRewardReq.*recv Packet_GetRegionBossRewardAck.*screen opened MainPopUp_Canvas/UIG_RewardListPopup"
			+ ".*screen opened MainPopUp_Canvas/UI_Messagebox \"No tries left for this boss.", _output);
	}

	[Fact]
	public void RegionBossResultShowsThisFightsPoints()
	{
		// The Mission value printed after that show step must read 180 pts.
		Assert.Matches("(?s)> show " + LobbyAndMinimapModesFlow.BossResult + "Reward/Mission\n.*Reward/Mission/Value \"180 pts\"\n", _output);
	}

	[Fact]
	public void ArenaFightLostToStrongHeroesShowsInPastFights()
	{
		// The defeat result must come before the return to the main scene, and the history's first
		// item names Alice with a Defeat result.
		Assert.Matches("(?s)screen opened UI_Canvas_Base/UIB_BattleResult \"Defeat \\| Arena.*scene 2 MainScene.*" + ModesFlow.ArenaList + "HistoryScroll/Viewport/Content/UX_ArenaHistoryItem/Name \"Alice\"\n.*UX_ArenaHistoryItem/Result/Text \"Defeat\"", _output);
	}

	[Fact]
	public void RegionBossIsFoughtWithTheChosenDeckAndAnEmptyDeckIsRefused()
	{
		// The slice ends at the first stage click, so HP bars from the later stage fights cannot
		// satisfy the boss assertions.
		string boss = _output.Substring(0, _output.IndexOf("> click " + LobbyAndMinimapModesFlow.Stages));
		// The empty-deck refusal must come before the deck's Point of 282 and the single start
		// request; the block under show lists the bar root first, then the Archer in slot 1.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_Messagebox \"[^\"]*needs at least 1 hero in the deck. \\| OK\".*DeckInfo/Point/Value \"282\".*send Packet_StartRegionBossReq.*> show " + LobbyAndMinimapModesFlow.HpBars + "\n  " + LobbyAndMinimapModesFlow.HpBars + "\n  " + LobbyAndMinimapModesFlow.HpBars + "/UIB_HPbar_1_Archer\\(2\\)\n", boss);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(boss, "send Packet_StartRegionBossReq"));
		// No Swordman bar appears anywhere in the boss part of the run.
		Assert.DoesNotContain("UIB_HPbar_2_Swordman", boss);
	}

	[Fact]
	public void HeroButtonsShowInAStageFightAndARetreatPressedInItsCoolTimeShowsWhy()
	{
		// IndexOf with a start index finds the first HpBars show after the first stage click, so
		// the slice ends just after the skill and Face clicks.
		string fight = _output.Substring(0, _output.IndexOf("> show " + LobbyAndMinimapModesFlow.HpBars, _output.IndexOf("> click " + LobbyAndMinimapModesFlow.Stages)));
		// Clicking Skill_1 must send a skill request.
		Assert.Matches("(?s)> click " + LobbyAndMinimapModesFlow.Hero + "Skill_1\n.*send Packet_UseSkillReq", fight);
		// With (?s), the lookahead forbids a retreat request anywhere after the second Face click
		// within the slice; instead the top anchor shows the refusal text.
		Assert.Matches("(?s)> click " + LobbyAndMinimapModesFlow.Hero + "Face\n[^\n]*send Packet_RetreatHeroReq.*recv Packet_RetreatHeroAck.*> click " + LobbyAndMinimapModesFlow.Hero + "Face\n(?!.*send Packet_RetreatHeroReq).*AnimationAnchor/[^\n]*/Text \"This hero can't retreat now.\"", fight);
	}

	[Fact]
	public void TimeLeapOnTheCleared12GivesItsRewardsAndUsesItsScrolls()
	{
		// Starts at the last HpBars show, inside the 1-2 fight from the map, so the time leap that
		// follows is the only one in the slice.
		string leap = _output.Substring(_output.LastIndexOf("> show " + LobbyAndMinimapModesFlow.HpBars));
		// The popup first shows 2 owned items; after one leap with its x100 reward, the reopened
		// popup shows 1.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_StageInfoPopup \"Stage 1-2 .*screen opened MainPopUp_Canvas/UI_TimeLeapPopup \"Time Leap .*\\| You have \\| 2 \\| Time Leap\".*send Packet_UseTimeLeapItemReq.*recv Packet_UseTimeLeapItemAck.*recv Packet_RewardAck"
			+ ".*screen opened MainPopUp_Canvas/UI_TimeLeapResultPopup .*Rewards/Viewport/Content/UI_RewardCommonItem/Main/Amount \"x100\".*UI_TimeLeapPopup/MyTimeLeapDesc/Value \"1\"", leap);
	}

	[Fact]
	public void BossResultStatisticsShowEachHerosDamageAndShare()
	{
		// The share must start with a non-zero digit, so a 0% or empty share fails.
		Assert.Matches("(?s)> show " + LobbyAndMinimapModesFlow.BossResult + "Statistics\n.*Statistics/Hero1/HeroName \"Archer\"\n.*Statistics/Hero1/Text \"[1-9][0-9.]*%\"\n.*Statistics/Hero1/DamageText \"[1-9]", _output);
	}

	[Fact]
	public void StageOpenedOnTheMapIsFoughtFromTheMapAndFromTheResultsNext()
	{
		// Slices from the first stage click, leaving out the hot-time, arena and boss steps.
		string stages = _output.Substring(_output.IndexOf("> click " + LobbyAndMinimapModesFlow.Stages));
		// Stage 1-2 must be cleared twice: once started from 1-1's Next button and once from the
		// map popup.
		Assert.Matches("(?s)Btn_Next\n.*send Packet_StartBattleReq.*recv Packet_FinishBattleAck.*screen opened UI_Canvas_Base/UIB_BattleResult \"Stage clear \\| Stage 1-2 .*scene 2 MainScene"
			+ ".*screen opened MainPopUp_Canvas/UI_StageInfoPopup \"Stage 1-2 .*send Packet_StartBattleReq.*recv Packet_FinishBattleAck.*screen opened UI_Canvas_Base/UIB_BattleResult \"Stage clear \\| Stage 1-2 ", stages);
		// Neither start may be refused as not yet open.
		Assert.DoesNotContain("This step is not open yet.", stages);
	}

	[Fact]
	public void StageIsFoughtWithTheChosenDeck()
	{
		string stages = _output.Substring(_output.IndexOf("> click " + LobbyAndMinimapModesFlow.Stages));
		// Splitting on the literal bar text yields one more piece than there are matches: three
		// fights, 1-1 and both 1-2 runs, give 4 pieces and a count of 3.
		Assert.Equal(3, stages.Split(LobbyAndMinimapModesFlow.HpBars + "/UIB_HPbar_1_Archer(2)\n").Length - 1);
		Assert.DoesNotContain("UIB_HPbar_1_Swordman", stages);
	}

	[Fact]
	public void StageFightShowsItsHeroesDamageAsItLands()
	{
		// Without (?s), each indented line is matched separately; some damage number must start
		// with a non-zero digit.
		Assert.Matches("> show BattleUI_3D_Canvas/DamageDisplayPanel\n(  .*\n)*  BattleUI_3D_Canvas/DamageDisplayPanel/UIB_DamageDisplay\\(Clone\\)/Number \"[1-9]", _output);
	}

	[Fact]
	public void HotTimeSendsTheHeroesTheStaminaAllowsAndTheirScorePicksTheReward()
	{
		// After the refusal for ten heroes and five picked by hand, the send button's stamina
		// reads 5/5.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_HotTimeDungeonPopup \"Hot-time dungeon .*Gate of Dawn .*Gate of Dusk.*screen opened MainPopUp_Canvas/UI_HotTimeDungeonDeckSettingPopup \"Gate of Dawn"
			+ ".*screen opened MainPopUp_Canvas/UI_Messagebox \"Not enough stamina for that many heroes.*" + LobbyAndMinimapModesFlow.Send + "Btn_Send/Stamina \"5/5\"", _output);
		// The record line must read as a hero's trip that got some Gold, and the rewards must list
		// x800 and x10 before the result popup closes.
		Assert.Matches("(?s)send Packet_ReceiveStarGateRewardReq.*recv Packet_ReceiveStarGateRewardAck.*recv Packet_RewardAck.*screen opened MainPopUp_Canvas/UI_HotTimeDungeonResultPopup \"Trip record \\| Gate of Dawn: the trip record"
			+ ".*UI_HotTimeRecodeItem\\(Clone\\) \"\\w+ [a-z ]+ and got \\d+ Gold\\.\".*Rewards/Viewport/Content/UI_RewardCommonItem/Main/Amount \"x800\".*UI_RewardCommonItem\\[2\\]/Main/Amount \"x10\".*screen closed " + LobbyAndMinimapModesFlow.Trip.TrimEnd('/'), _output);
	}
}

/// <summary>
/// No fixture: the fact plays its own short run with its own seed.
/// </summary>
public class PlanetFlowTests
{
	const string Planets = "MainPopUp_Canvas/UI_PlanetSelectPopup/Scroll/Viewport/Content/UI_PlanetIconParent/";
	const string Enter = "MainPopUp_Canvas/UI_PlanetEnterPopup/";

	/// <summary>
	/// Tester with the main quests rewarded and the first planet cleared: the bottom bar's main-quest
	/// button opens the planets.
	/// </summary>
	static string QuestsDone(string state)
	{
		// Builds three quest entries marked completed and rewarded, joined with commas for a JSON
		// array.
		string rewarded = string.Join(", ", new[] { 5001, 960, 5003 }.Select(k => "{ \"Key\": " + k + ", \"Value\": 1, \"Completed\": true, \"Rewarded\": true }"));
		// The quests are inserted just before the Adventures key; if that key were missing,
		// IndexOf would return -1 and Substring would throw.
		int at = state.IndexOf("\"Adventures\": [");
		state = state.Substring(0, at) + "\"Quests\": [ " + rewarded + " ], " + state.Substring(at);
		// Unlike Replace, this rewrites only the first Stage 2 entry that is not cleared.
		at = state.IndexOf("\"Stage\": 2, \"Clear\": false");
		return state.Substring(0, at) + "\"Stage\": 2, \"Clear\": true" + state.Substring(at + "\"Stage\": 2, \"Clear\": false".Length);
	}

	[Fact]
	public void MainQuestsDoneOpenThePlanetsAndEnteringOneGoesToItsMissionMap()
	{
		// QuestsDone is passed as the seed, so the run starts with the quests rewarded and the
		// stage cleared.
		string output = FlowTests.Play(FlowTests.Login + "; click UI_Canvas_Base/UX_Global_Bottom/MainQuest; wait 2; show " + Planets.TrimEnd('/') + "; "
			+ "click " + Planets + "Planet2/Btn_Planet; wait 1; show " + Enter + "Icons; click " + Enter + "Btn_Close; wait 1; click " + Planets + "Planet1/Btn_Planet; wait 1; "
			+ "click " + Enter + "Btn_Enter; wait 1; click " + Enter + "Btn_Close; click MainPopUp_Canvas/UI_PlanetSelectPopup/Btn_Close; wait 1; show UI_Canvas_Base/UX_Global_Bottom/Tab_Battle", 30, seed: QuestsDone);
		// The select popup lists Terra and Glacia, and Planet1 shows an Arrow node.
		Assert.Matches("(?s)screen opened MainPopUp_Canvas/UI_PlanetSelectPopup \"Terra \\| Glacia\".*" + Planets + "Planet1/Arrow\n.*" + Planets + "Planet2/Title/Text \"Glacia\"", output);
		Assert.Matches("(?s)screen opened " + Enter.TrimEnd('/') + " \"Glacia \\| About this planet \\| A frozen planet .*\\| Features \\| Enter\".*" + Enter + "Icons/Viewport/Content/UI_PlanetEnterIcon\\[2\\]/Btn_ToolTip", output);
		// Entering Terra closes the select popup, and the battle tab then shows its Select child.
		Assert.Matches("(?s)screen opened " + Enter.TrimEnd('/') + " \"Terra .*> click " + Enter + "Btn_Enter.*screen closed MainPopUp_Canvas/UI_PlanetSelectPopup.*UX_Global_Bottom/Tab_Battle/Select\n", output);
	}
}
