using System;
using Xunit;

/// <summary>
/// One player run through the hero jobs from the lobby, then a second login on the same server state;
/// each job asserts on its own part of the output.
/// </summary>
public class HeroFlow
{
	internal const string Hero = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/";
	internal const string List = Hero + "Attach/UI_Hero_ListPanel/Scroll/Viewport/Content/";
	internal const string Deck = List + "UX_Hero_Top_PartySelect(Clone)/";
	internal const string Owned = List + "UX_HeroGroupItem(Clone)[2]/";
	internal const string NotOwned = List + "UX_HeroGroupItem(Clone)/";
	internal const string Preview = "MainPopUp_Canvas/UIH_HeroPreview/Popup/";

	public readonly string Output;

	public HeroFlow()
	{
		string[] steps =
		{
			FlowTests.Login, "show " + Hero + "Btn_Jewel",
			"click " + Hero + "Btn_Hero", "wait 1", "show " + List.TrimEnd('/'),
			// J2 the first owned hero into deck slot 3; the guild battle deck without a guild
			"click " + Owned + "Content/UI_HeroSettingItem(Clone)/Btn_Main", "wait 1", "click " + Deck + "PartySelect/Slots/Slot3", "wait 1",
			"show " + Deck + "PartySelect/Slots/Slot3", "click " + Deck + "DeckTabs/GuildBattle", "wait 1", "click " + Deck + "GuildBattlePoint/Btn_Save", "wait 1",
			"click MainPopUp_Canvas/UI_Messagebox/Btn_OK", "click " + Deck + "DeckTabs/Deck1", "wait 1",
			// J1 a hero not owned yet
			"click " + NotOwned + "Content/UI_HeroSettingItem(Clone)/Btn_Main", "wait 1", "click " + NotOwned + "Menu/UI_HeroSettingMenu/Btn_Information", "wait 2",
			"show " + Preview + "InfoPanel/UI_HeroPreview_Ability/NoHero", "click " + Preview + "Btn_X", "wait 1",
			// J0 back to the lobby saves the deck
			"click " + Hero + "Btn_Lobby", "wait 2",
			// J3 hero info of the next owned hero
			"click " + Hero + "Btn_Hero", "wait 1", "click " + Owned + "Content/UI_HeroSettingItem(Clone)/Btn_Main", "wait 1",
			"click " + Owned + "Menu/UI_HeroSettingMenu/Btn_Information", "wait 2", "show " + Preview.TrimEnd('/'), "click " + Preview + "Btn_X", "wait 1",
		};
		string again = FlowTests.Login + "; show UI_LobbyHeroPosition; click " + Hero + "Btn_Hero; wait 1; show " + Deck + "PartySelect/Slots/Slot3";
		Output = FlowTests.Play(string.Join("; ", steps), 50, 0, again);
	}

	/// <summary>
	/// The output from the line that starts with from up to the next line that starts with to.
	/// </summary>
	internal string Part(string from, string to)
	{
		int start = Output.IndexOf(from, StringComparison.Ordinal);
		Assert.True(start >= 0, "no \"" + from + "\" in the output");
		int end = to == null ? -1 : Output.IndexOf(to, start + from.Length, StringComparison.Ordinal);
		return end < 0 ? Output.Substring(start) : Output.Substring(start, end - start);
	}
}

public class HeroFlowTests : IClassFixture<HeroFlow>
{
	const string Hero = HeroFlow.Hero;
	readonly HeroFlow _flow;

	public HeroFlowTests(HeroFlow flow)
	{
		_flow = flow;
	}

	[Fact]
	public void HeroPageTabsOpenTheirScreens()
	{
		Assert.Contains(Hero + "Btn_Jewel/Text \"Jewels\"", _flow.Output);
		Assert.Contains("screen opened " + Hero + "Attach/UI_Hero_ListPanel", _flow.Part("> click " + Hero + "Btn_Hero", "> click"));
		Assert.Contains("screen opened " + Hero + "Attach/UI_Hero_LobbyPanel", _flow.Part("> click " + Hero + "Btn_Lobby", "> click"));
	}

	[Fact]
	public void HeroListShowsOwnedHeroesAndHeroesNotOwnedYet()
	{
		string list = _flow.Part("> show " + HeroFlow.List.TrimEnd('/'), "> click");
		Assert.Contains(HeroFlow.Owned + "TitleBar/Text \"Owned heroes\"", list);
		Assert.Contains(HeroFlow.Owned + "Content/UI_HeroSettingItem(Clone)[2]/Btn_Main", list);
		Assert.Contains(HeroFlow.NotOwned + "TitleBar/Text \"Heroes not owned yet\"", list);
		Assert.Contains(HeroFlow.NotOwned + "Content/UI_HeroSettingItem(Clone)[2]/Btn_Main", list);
		Assert.Contains("NoHero/Text \"You do not own this hero yet.\"", _flow.Part("> show " + HeroFlow.Preview + "InfoPanel", "> click"));
	}

	[Fact]
	public void DeckSlotTakesTheChosenHeroAndIsKeptAfterANewLogin()
	{
		Assert.Contains("Slot3/UI_HeroSettingItem/HeroPosition/UI_HeroCommonItem/Level \"6\"", _flow.Part("> show " + HeroFlow.Deck, "> click"));
		Assert.Contains("screen opened MainPopUp_Canvas/UI_Messagebox \"Join a guild to set a guild battle deck. | OK\"", _flow.Output);
		Assert.Matches("(?s)> click " + Hero + "Btn_Lobby.*send Packet_SetHeroDeckReq.*recv Packet_SetHeroDeckAck", _flow.Output);
		string again = _flow.Part("> show UI_LobbyHeroPosition", null);
		Assert.Contains("UI_LobbyHeroPosition/Position3/Hero_Swordman", again);
		Assert.Contains("Slot3/UI_HeroSettingItem/HeroPosition/UI_HeroCommonItem/Level \"6\"", again);
	}

	[Fact]
	public void HeroInfoShowsLevelStatsSkillsAndPower()
	{
		string preview = _flow.Part("> show " + HeroFlow.Preview.TrimEnd('/') + "\n", "> click");
		Assert.Contains("Popup/HeroName \"Lv.3 Guardian\"", preview);
		Assert.Contains("UI_HeroPreview_Ability/Scroll/Content/Stats/HP \"HP\"", preview);
		Assert.Contains("UI_HeroPreview_Ability/Scroll/Content/Skill/Active1/Level \"Lv.1\"", preview);
		Assert.Matches("HeroPoint/Value \"[1-9][0-9]*\"", preview);
	}
}
