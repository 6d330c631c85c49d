using Xunit;

// The shop and town jobs, walked in one player run (ShopFlowTests.Run) from the lobby; each job asserts on its part of the output.
public class ShopFlowTests : IClassFixture<ShopFlowTests.Run>
{
	const string Shop = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Shop/UX_Shop";
	const string List = Shop + "/Attach/UI_Shop_ListPanel/Scroll/Viewport/Content";
	const string Npc = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Npc/UX_Npc";
	const string Box = "MainPopUp_Canvas/UI_Messagebox";
	const string Pluck = "MainPopUp_Canvas/UX_CardPluck";
	const string Card = Pluck + "/SoloPosition/UIA_HeroCard2/CardPosition/UIA_HeroCard/ClickBackground";

	public class Run
	{
		public readonly string Output;

		public Run()
		{
			Output = FlowTests.Play(FlowTests.Login
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Shop; wait 1; show " + List
				+ "; click " + Shop + "/Tabs/Tab_Shop5; wait 1; show " + Shop + "/Attach"
				+ "; click " + Shop + "/Tabs/Tab_Shop; wait 1"
				// S2: buy one Experience Shard for 500 gold, see the gold left in the amount popup; Stamina Refill costs honor the player lacks
				+ "; click " + List + "/Etc/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup_Amount/Btn_OK; wait 2; click " + Box + "/Btn_OK"
				+ "; click " + List + "/Etc/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup_Amount/Btn_Cancel"
				+ "; click " + List + "/Etc/ItemList/Item1; wait 1; click " + Box + "/Btn_OK"
				// S7: the free hero card, then ten cards for gems, drawn again from the card screen until the gems run out
				+ "; click " + List + "/Hero/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup/Btn_OK; wait 2; click " + Card + "; wait 9"
				+ "; show " + List + "/Hero/ItemList/Item0/NormalBuy"
				+ "; click " + List + "/Hero/ItemList/Item1; wait 1; click MainPopUp_Canvas/UIS_Popup/Btn_OK; wait 2; click " + Card + "; wait 9"
				+ "; show " + Pluck + "/TenMulti/Scroll/Viewport/Content; click " + Pluck + "/Btn_Repurchase; wait 2; click " + Card + "; wait 9"
				+ "; click " + Pluck + "/Btn_Confirm; wait 1; click " + List + "/Hero/ItemList/Item1; wait 1; click " + Box + "/Btn_No"
				// N1: the town's workshops
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_NPC; wait 1; show " + Npc + "/Attach"
				+ "; wait 1", 90);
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
		Assert.Contains(List + "/Hero/ItemList/Item1/NormalBuy/Amount \"150\"", shop);
		Assert.Contains(List + "/Etc/ItemList/Item3/Name \"Gold Pouch\"", shop);

		string cash = Part("> click " + Shop + "/Tabs/Tab_Shop5", "> click " + Shop + "/Tabs/Tab_Shop\n");
		Assert.Matches("screen closed .*UI_Shop_ListPanel", cash);
		Assert.Matches("screen opened .*UI_Shop_ListPanel \".*Gems \\| Handful of Gems \\| 100 gems \\| Chest of Gems .*Packages \\| Weekly Package", cash);
		Assert.DoesNotContain("Hero Cards", cash);
	}

	[Fact]
	public void S2_BuyingForGoldGrantsTheItemAndTakesTheGoldAndTooLittleHonorIsRefused()
	{
		string buy = Part("> click " + List + "/Etc/ItemList/Item0", "> click UI_Canvas_Base/UX_Global_Bottom/Tab_NPC");
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup_Amount \"Experience Shard | Choose how many to buy. | 1/20 | 500 | Buy", buy);
		Assert.Matches("send Packet_PurchaseShopReq[\\s\\S]*recv Packet_GetGoldAck[\\s\\S]*recv Packet_PurchaseShopAck[\\s\\S]*recv Packet_AddItemAck[\\s\\S]*recv Packet_RewardAck", buy);
		Assert.Contains("screen opened " + Box + " \"Purchase complete. | OK\"", buy);
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup_Amount \"Experience Shard | Choose how many to buy. | 1/19 | 500 | Buy", buy);
		Assert.Contains("screen opened " + Box + " \"Not enough honor. (0/50) | OK\"", buy);
		Assert.DoesNotContain("send Packet_LoginReq", buy);
	}

	[Fact]
	public void N1_TownTabListsTheWorkshopsWithEachSlotsState()
	{
		string town = Part("> show " + Npc + "/Attach", null);
		string slots = Npc + "/Attach/UI_Npc_MakingPanel/Scroll/Viewport/Content/Company2001/Slots/UX_NPCResultItem(Clone)";
		Assert.Contains("Company2001/TitleBar/Text \"Blacksmith\"", town);
		Assert.Contains("Company2001/NpcMent/Name \"Smith Bram\"", town);
		Assert.Contains(slots + "/MakeMenu/Text \"Craft\"", town);
		Assert.Contains(slots + "[2]/DisableMenu/Text \"Not enough material\"", town);
		Assert.Contains(slots + "[3]/LockMenu/Text \"Opens at level 10\"", town);
		Assert.Contains("Company2002/TitleBar/Text \"Adventurers' Guild\"", town);
	}

	[Fact]
	public void S7_HeroCardsAreDrawnFreeAndForGemsAndDrawnAgainUntilTheGemsRunOut()
	{
		string draw = Part("> click " + List + "/Hero/ItemList/Item0", "> click UI_Canvas_Base/UX_Global_Bottom/Tab_NPC");
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup \"Hero Card | One random hero card | Free 1/1 | Buy\"", draw);
		Assert.Matches("recv Packet_PurchaseShopAck[\\s\\S]*recv Packet_GetShopFreeProductInfoAck[\\s\\S]*recv Packet_AddHeroAck[\\s\\S]*recv Packet_RewardAck[\\s\\S]*screen opened " + Pluck, draw);
		Assert.Contains("Hero/ItemList/Item0/NormalBuy/Amount \"100\"", draw);
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup \"10 Hero Cards | Ten random hero cards | 150 | Buy\"", draw);
		Assert.Contains("/Content/UI_CardPluck_TenMultiItem[10]/Count \"x1\"", draw);
		Assert.Matches("> click " + Pluck + "/Btn_Repurchase\\s+[^>]*send Packet_PurchaseShopReq", draw);
		Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(draw, "recv Packet_PurchaseShopAck").Count);
		Assert.Contains("screen opened " + Box + " \"Not enough gems. (0/150) Get more gems? | Yes | No\"", draw);
	}
}
