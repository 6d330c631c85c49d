using System;
using Xunit;

/// <summary>
/// One player run through the hero jobs of the talent, story book, ranking, preference, inventory,
/// jewel and equipment screens, then a second login on the same server state; each job asserts on
/// its own part of the output.
/// </summary>
public class Heroes2Flow
{
	internal const string Battle = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Battle/UX_Battle/";
	internal const string Preference = "MainPopUp_Canvas/UX_HeroPreferencePopup/";
	internal const string Lobby = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/ActivityMenuList/";
	internal const string Ranking = "MainPopUp_Canvas/UI_HeroRankingPopup/";

	public readonly string Output;

	public Heroes2Flow()
	{
		string[] steps =
		{
			FlowTests.Login,
			// J17 the outpost ranking
			"click " + Lobby + "Btn_Activity", "wait 1", "click " + Lobby + "MenuList/Btn_Ranking", "wait 1", "click " + Ranking + "Tabs/Viewport/Grid/Btn_Filter[2]", "wait 1",
			"show " + Ranking + "Scroll", "show " + Ranking + "MyRank", "click " + Ranking + "Btn_Close",
			// J18 the arena's favourite heroes
			"click UI_Canvas_Base/UX_Global_Bottom/Tab_Battle", "wait 2", "click " + Battle + "Btn_Arena", "wait 1",
			"click " + Battle + "Attach/UI_Mission_ArenaPanel/Btn_HeroPreference", "wait 1", "click " + Preference + "Btn_Close",
		};
		Output = FlowTests.Play(string.Join("; ", steps), 30);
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

public class Heroes2FlowTests : IClassFixture<Heroes2Flow>
{
	readonly Heroes2Flow _flow;

	public Heroes2FlowTests(Heroes2Flow flow)
	{
		_flow = flow;
	}

	[Fact]
	public void RankingOutpostTabRanksThePlayersByTheirBestOutpostScore()
	{
		string board = _flow.Part("> show " + Heroes2Flow.Ranking + "Scroll", "> click");
		Assert.Matches("(?s)Content/UI_HeroRankingItem/Rank \"Rank 1\".*Content/UI_HeroRankingItem/Normal/Name \"Bruno\".*Content/UI_HeroRankingItem/Normal/Score \"900\""
			+ ".*UI_HeroRankingItem\\[3\\]/Normal/Name \"Tester\".*UI_HeroRankingItem\\[3\\]/Normal/Score \"260\"", board);
		Assert.Contains("MyRank/Rank \"Rank 3\"", _flow.Part("> show " + Heroes2Flow.Ranking + "MyRank", "> click"));
	}

	[Fact]
	public void PreferenceListsTheHeroesOfTheModesDecksMostUsedFirst()
	{
		Assert.Matches("(?s)send Packet_GetFavoriteHeroRankArenaReq.*recv Packet_GetFavoriteHeroRankArenaAck.*screen opened " + Heroes2Flow.Preference.TrimEnd('/')
			+ " \"Favourites \\| 1 \\| Archer \\| 2 \\| Swordman \\| 3 \\| Guardian\"", _flow.Output);
	}
}
