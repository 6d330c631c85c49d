using Xunit;

// The shop and town jobs, walked in one player run (ShopFlowTests.Run) from the lobby; each job asserts on its part of the output.
[Collection("Flow")]
public class ShopFlowTests : IClassFixture<ShopFlowTests.Run>
{
	const string Shop = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Shop/UX_Shop";
	const string List = Shop + "/Attach/UI_Shop_ListPanel/Scroll/Viewport/Content";

	public class Run
	{
		public readonly string Output;

		public Run()
		{
			Output = FlowTests.Play(FlowTests.Login
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Shop; wait 1; show " + List
				+ "; click " + Shop + "/Tabs/Tab_Shop5; wait 1; show " + Shop + "/Attach"
				+ "; click " + Shop + "/Tabs/Tab_Shop; wait 1", 40);
		}
	}

	readonly string _output;

	public ShopFlowTests(Run run)
	{
		_output = run.Output;
	}

	string Part(string from, string to)
	{
		int start = _output.IndexOf(from);
		Assert.True(start >= 0, "not in the output: " + from);
		int end = to == null ? -1 : _output.IndexOf(to, start + from.Length);
		return end < 0 ? _output.Substring(start) : _output.Substring(start, end - start);
	}

	[Fact]
	public void S1_ShopTabsListTheCategoriesAndProductsOfTheirShopClass()
	{
		string shop = Part("> show " + List, "> click " + Shop + "/Tabs/Tab_Shop5");
		Assert.Contains(List + "/Top_Character/NpcMent/Name \"Merchant Rita\"", shop);
		Assert.Contains(List + "/Hero/TabButton/Text \"Hero Cards\"", shop);
		Assert.Contains(List + "/Hero/ItemList/Item0/FreeBuy/Text \"Free 1/1\"", shop);
		Assert.Contains(List + "/Hero/ItemList/Item1/NormalBuy/Amount \"900\"", shop);
		Assert.Contains(List + "/Etc/ItemList/Item3/Name \"Gold Pouch\"", shop);

		string cash = Part("> click " + Shop + "/Tabs/Tab_Shop5", "> click " + Shop + "/Tabs/Tab_Shop\n");
		Assert.Matches("screen closed .*UI_Shop_ListPanel", cash);
		Assert.Matches("screen opened .*UI_Shop_ListPanel \".*Gems \\| Handful of Gems \\| 100 gems \\| Chest of Gems .*Packages \\| Weekly Package", cash);
		Assert.DoesNotContain("Hero Cards", cash);
	}
}
