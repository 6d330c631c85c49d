using System;
using Xunit;

/// <summary>
/// One player run through the hero jobs from the lobby; each job asserts on its own part of the output.
/// </summary>
public class HeroFlow
{
	internal const string Hero = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/";

	public readonly string Output;

	public HeroFlow()
	{
		Output = FlowTests.Play(FlowTests.Login + "; show " + Hero + "Btn_Jewel; "
			+ "click " + Hero + "Btn_Hero; wait 1; click " + Hero + "Btn_Lobby; wait 1", 20);
	}

	internal string Part(string from, string to)
	{
		int start = Output.IndexOf(from, StringComparison.Ordinal);
		Assert.True(start >= 0, "no \"" + from + "\" in the output");
		int end = to == null ? -1 : Output.IndexOf(to, start + from.Length, StringComparison.Ordinal);
		return end < 0 ? Output.Substring(start) : Output.Substring(start, end - start);
	}
}

[Collection("Flow")]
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
}
