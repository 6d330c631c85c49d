using Xunit;

// The shop and town jobs, walked in one player run (ShopFlowTests.Run) from the lobby; each job asserts on its part of the output.
public class ShopFlowTests : IClassFixture<ShopFlowTests.Run>
{
	const string Shop = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Shop/UX_Shop";
	const string List = Shop + "/Attach/UI_Shop_ListPanel/Scroll/Viewport/Content";
	const string Npc = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Npc/UX_Npc";
	const string Box = "MainPopUp_Canvas/UI_Messagebox";
	const string Pluck = "MainPopUp_Canvas/UX_CardPluck";
	const string Fixed = "MainPopUp_Canvas/UIS_Popup_FixedHero";
	const string Workshops = Npc + "/Attach/UI_Npc_MakingPanel/Scroll/Viewport/Content/";
	const string Slot = Workshops + "Company2001/Slots/UX_NPCResultItem(Clone)";
	const string Guild = Workshops + "Company2002/Slots/UX_NPCResultItem(Clone)";
	const string Craft = "MainPopUp_Canvas/UIN_ResultItemInfoPopup";
	const string Card = Pluck + "/SoloPosition/UIA_HeroCard2/CardPosition/UIA_HeroCard/ClickBackground";

	public class Run
	{
		public readonly string Output;

		public Run()
		{
			Output = FlowTests.Play(FlowTests.Login
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Shop; wait 1; show " + List
				+ "; click " + Shop + "/Tabs/Tab_Shop5; wait 1; show " + Shop + "/Attach"
				// S9 (and S3's cash package): real money goes to the store stand-in, which a guest may not use
				+ "; click " + List + "/Cash/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup/Btn_OK; wait 1; click " + Box + "/Btn_OK"
				+ "; click " + List + "/Package/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup_Package/Btn_OK; wait 1; click " + Box + "/Btn_OK"
				+ "; click " + Shop + "/Tabs/Tab_Shop; wait 1"
				// S2: buy one Experience Shard for 500 gold, see the gold left in the amount popup; Stamina Refill costs honor the player lacks
				+ "; click " + List + "/Etc/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup_Amount/Btn_OK; wait 2; click " + Box + "/Btn_OK"
				+ "; click " + List + "/Etc/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup_Amount/Btn_Cancel"
				+ "; click " + List + "/Etc/ItemList/Item1; wait 1; click " + Box + "/Btn_OK"
				// S3: a package for gold, its rewards listed in its popup
				+ "; click " + List + "/Etc/ItemList/Item2; wait 1; click MainPopUp_Canvas/UIS_Popup_Package/Btn_OK; wait 2; click " + Box + "/Btn_OK"
				// S5: a card of today's hero for gems, then its popup again with one card fewer
				+ "; click " + List + "/FixedHero/ItemList/Item0; wait 1; click " + Fixed + "/Btn_OK; wait 2; click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm"
				+ "; click " + List + "/FixedHero/ItemList/Item0; wait 1; click " + Fixed + "/Btn_Close"
				// S7: the free hero card, then ten cards for gems, drawn again from the card screen until the gems run out
				+ "; click " + List + "/Hero/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup/Btn_OK; wait 2; click " + Card + "; wait 9"
				+ "; show " + List + "/Hero/ItemList/Item0/FreeBuy"
				+ "; click " + List + "/Hero/ItemList/Item1; wait 1; click MainPopUp_Canvas/UIS_Popup/Btn_OK; wait 2; click " + Card + "; wait 9"
				+ "; show " + Pluck + "/TenMulti/Scroll/Viewport/Content; click " + Pluck + "/Btn_Repurchase; wait 2; click " + Card + "; wait 9"
				+ "; click " + Pluck + "/Btn_Confirm; wait 1; click " + List + "/Hero/ItemList/Item1; wait 1; click " + Box + "/Btn_No"
				// S8: a jewel for gold, sold out afterwards; new jewels for gems
				+ "; click " + List + "/Jewel/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup/Btn_OK; wait 2; click MainPopUp_Canvas/UIS_Popup_JewelryDrawing/Btn_OK"
				+ "; show " + List + "/Jewel/ItemList/Item0/SoldOut; click " + List + "/Jewel/Btn_Refresh; wait 1; click " + Box + "/Btn_Yes; wait 2; show " + List + "/Jewel/ItemList"
				// S5: too few gems left for another card
				+ "; click " + List + "/FixedHero/ItemList/Item0; wait 1; click " + Fixed + "/Btn_OK; wait 1; click " + Box + "/Btn_No; click " + Fixed + "/Btn_Close"
				// N1: the town's workshops
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_NPC; wait 1; show " + Npc + "/Attach"
				// N2 and N4: craft two Experience Shards, then finish them at once for gems
				+ "; click " + Slot + "; wait 1; click " + Craft + "/Btn_Confirm; wait 2; show " + Slot + "/WorkingMenu"
				+ "; click " + Slot + "; wait 1; click " + Box + "/Btn_Yes; wait 2; click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm"
				// N3: the guild's instant slot, collected at once into a hero card
				+ "; click " + Guild + "; wait 1; click " + Craft + "/Btn_Confirm; wait 2; click " + Guild + "; wait 6"
				// N2: a slot without its materials
				+ "; click " + Slot + "[2]; wait 1; click " + Craft + "/Btn_Confirm; wait 1; click " + Box + "/Btn_OK; click " + Craft + "/Btn_Cancel"
				+ "; wait 1", 130);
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

		string cash = Part("> click " + Shop + "/Tabs/Tab_Shop5", "> click " + List + "/Cash/ItemList/Item0");
		Assert.Matches("screen closed .*UI_Shop_ListPanel", cash);
		Assert.Matches("screen opened .*UI_Shop_ListPanel \".*Gems \\| Handful of Gems \\| 100 gems \\| Chest of Gems .*Packages \\| Weekly Package", cash);
		Assert.DoesNotContain("Hero Cards", cash);
	}

	[Fact]
	public void S2_BuyingForGoldGrantsTheItemAndTakesTheGoldAndTooLittleHonorIsRefused()
	{
		string buy = Part("> click " + List + "/Etc/ItemList/Item0", "> click " + List + "/Etc/ItemList/Item2");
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
		string town = Part("> show " + Npc + "/Attach", "> click " + Slot);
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
		string draw = Part("> click " + List + "/Hero/ItemList/Item0", "> click " + List + "/Jewel/ItemList/Item0");
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup \"Hero Card | One random hero card | Free 1/1 | Buy\"", draw);
		Assert.Matches("recv Packet_PurchaseShopAck[\\s\\S]*recv Packet_GetShopFreeProductInfoAck[\\s\\S]*recv Packet_AddHeroAck[\\s\\S]*recv Packet_RewardAck[\\s\\S]*screen opened " + Pluck, draw);
		// the free draw is used up; the hero ticket from the package (S3) pays the next one
		Assert.Contains("Hero/ItemList/Item0/FreeBuy/Text \"Ticket x1\"", draw);
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup \"10 Hero Cards | Ten random hero cards | 150 | Buy\"", draw);
		Assert.Contains("/Content/UI_CardPluck_TenMultiItem[10]/Count \"x1\"", draw);
		Assert.Matches("> click " + Pluck + "/Btn_Repurchase\\s+[^>]*send Packet_PurchaseShopReq", draw);
		Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(draw, "recv Packet_PurchaseShopAck").Count);
		Assert.Contains("screen opened " + Box + " \"Not enough gems. (100/150) Get more gems? | Yes | No\"", draw);
	}

	[Fact]
	public void S3_APackageForGoldListsItsRewardsAndGrantsThem()
	{
		string package = Part("> click " + List + "/Etc/ItemList/Item2", "> click " + List + "/FixedHero/ItemList/Item0");
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup_Package \"Starter Box | Gems, shards and a hero ticket | Gems, shards and a hero ticket | 200 | 5 | 1 | 2,000 | Buy\"", package);
		Assert.Matches("send Packet_PurchaseShopReq[\\s\\S]*recv Packet_GetGoldAck[\\s\\S]*recv Packet_AddCaratAck[\\s\\S]*recv Packet_AddItemAck[\\s\\S]*recv Packet_RewardAck", package);
		Assert.Contains("screen opened " + Box + " \"Purchase complete. | OK\"", package);
	}

	[Fact]
	public void S5_CardsOfTodaysHeroAreBoughtUntilTheGemsRunShort()
	{
		string fixedHero = Part("> click " + List + "/FixedHero/ItemList/Item0", "> click " + List + "/Hero/ItemList/Item0");
		Assert.Contains("screen opened " + Fixed + " \"Guardian | Choose how many to buy. | 1/6 cards | 100 | Buy", fixedHero);
		Assert.Matches("recv Packet_GetCaratAck[\\s\\S]*recv Packet_PurchaseShopAck[\\s\\S]*recv Packet_AddHeroAck[\\s\\S]*recv Packet_GetShopFixedHeroProductInfoAck[\\s\\S]*recv Packet_RewardAck", fixedHero);
		Assert.Contains("screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Purchased | Guardian", fixedHero);
		Assert.Contains("screen opened " + Fixed + " \"Guardian | Choose how many to buy. | 1/5 cards | 100 | Buy", fixedHero);

		string tooFew = Part("> click " + List + "/FixedHero/ItemList/Item0", "> click UI_Canvas_Base/UX_Global_Bottom/Tab_NPC");
		tooFew = tooFew.Substring(tooFew.LastIndexOf("> click " + List + "/FixedHero/ItemList/Item0"));
		Assert.Contains("screen opened " + Box + " \"Not enough gems. (80/100) Get more gems? | Yes | No\"", tooFew);
		Assert.DoesNotContain("send Packet_PurchaseShopReq", tooFew);
	}

	[Fact]
	public void S8_AJewelIsBoughtOnceAndNewJewelsComeForGems()
	{
		string jewel = Part("> click " + List + "/Jewel/ItemList/Item0", "> click " + List + "/FixedHero/ItemList/Item0");
		Assert.Matches("screen opened MainPopUp_Canvas/UIS_Popup \"(Emerald|Topaz|Ruby|Sapphire) \\| (800|1,500) \\| Buy\"", jewel);
		Assert.Matches("recv Packet_AddJewelAck[\\s\\S]*recv Packet_GetShopJewelProductInfoAck[\\s\\S]*recv Packet_RewardAck[\\s\\S]*screen opened MainPopUp_Canvas/UIS_Popup_JewelryDrawing \"(Emerald|Topaz|Ruby|Sapphire) ", jewel);
		Assert.Contains("Jewel/ItemList/Item0/SoldOut/Text \"Sold out\"", jewel);
		Assert.Contains("screen opened " + Box + " \"New jewels for 20 gems? | Yes | No\"", jewel);
		Assert.Matches("send Packet_ResetShopJewelTotalInfoReq[\\s\\S]*recv Packet_GetCaratAck[\\s\\S]*recv Packet_GetShopJewelTotalInfoAck", jewel);
		Assert.DoesNotContain("SoldOut", jewel.Substring(jewel.IndexOf("recv Packet_GetShopJewelTotalInfoAck")));
	}

	[Fact]
	public void N2_N4_ACraftTakesGoldAndMaterialsRunsOnItsTimerAndFinishesNowForGems()
	{
		string craft = Part("> click " + Slot + "\n", "> click " + Guild + "\n");
		Assert.Matches("screen opened " + Craft + " \"Experience Shards \\| Two shards of experience from rough stone\\. \\|.* Takes \\| 100 \\| Materials \\| 5/1 \\| x1 \\| How many \\| Craft\"", craft);
		Assert.Matches("send Packet_MakeCompanyProductReq\\s[\\s\\S]*recv Packet_MakeCompanyProductAck[\\s\\S]*screen closed " + Craft, craft);
		Assert.Contains(Slot + "/WorkingMenu/PriceValue \"5\"", craft);
		Assert.Matches(System.Text.RegularExpressions.Regex.Escape(Slot) + "/WorkingMenu/RemainTime \"00:00:[23]\\d\"", craft);
		Assert.Contains("screen opened " + Box + " \"Finish now for 5 gems? | Yes | No\"", craft);
		Assert.Matches("send Packet_ImmediatelyCompleteCompanyProductReq[\\s\\S]*recv Packet_ImmediatelyCompleteCompanyProductAck[\\s\\S]*recv Packet_AddItemAck[\\s\\S]*recv Packet_RewardAck[\\s\\S]*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Experience Shard x2", craft);

		string lacking = Part("> click " + Slot + "[2]", null);
		Assert.Matches("screen opened " + Craft + " \"Hero Ticket \\| A ticket for one free hero card\\. \\|.* Takes \\| 500 \\| Materials \\| 0/3", lacking);
		Assert.Contains("screen opened " + Box + " \"Not enough materials. | OK\"", lacking);
		Assert.DoesNotContain("send Packet_MakeCompanyProductReq", lacking);
	}

	[Fact]
	public void N3_AFinishedCraftIsCollectedIntoItsReward()
	{
		string collect = Part("> click " + Guild + "\n", "> click " + Slot + "[2]");
		Assert.Contains("screen opened " + Craft + " \"Archer Card | Recruits an archer. | Finish now | 1,000", collect);
		Assert.Matches("send Packet_GetCompletedCompanyProductReq[\\s\\S]*recv Packet_GetCompletedCompanyProductAck[\\s\\S]*recv Packet_AddHeroAck[\\s\\S]*recv Packet_RewardAck[\\s\\S]*screen opened " + Pluck + " \"Archer\"", collect);
	}

	[Fact]
	public void S9_RealMoneyReachesTheStoreStandInAndAGuestIsRefused()
	{
		string cash = Part("> click " + List + "/Cash/ItemList/Item0", "> click " + Shop + "/Tabs/Tab_Shop\n");
		Assert.Contains("log GoogleIAB: Nothing is paid here", _output);
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup \"Handful of Gems | 100 gems | Buy\"", cash);
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup_Package \"Weekly Package | 300 gems and 3 hero tickets | Up to 3 times a week | 300 | 3 | Buy\"", cash);
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(cash, "screen opened " + Box + " \"Guest accounts can't buy with real money. Link an account first. \\| OK\"").Count);
		Assert.DoesNotContain("send Packet_PurchaseCashShopReq", cash);
	}
}
