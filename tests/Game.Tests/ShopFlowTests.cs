/*
 * Plays one scripted player session per test class and checks its text transcript. Each fixture
 * builds a single command string ("click", "wait N", "show path", joined by "; ") and hands it to
 * FlowTests.Play after FlowTests.Login. Each fact then cuts the transcript between two echoed
 * commands with Part. Inside that window it asserts which screens opened, which packets went out
 * and came back in what order, and which widget texts were shown. The script's steps depend on
 * each other: gold, gems and tickets spent or gained early decide what later popups say.
 * Reordering the script can therefore break facts that never mention the moved step.
 */
using Xunit;

// The shop and town jobs, walked in one player run (ShopFlowTests.Run) from the lobby; each job asserts on its part of the output.
public class ShopFlowTests : IClassFixture<ShopFlowTests.Run>
{
	/// <summary>
	/// Root path of the shop screen. List is built from it by concatenation, so changing it moves
	/// every product path too.
	/// </summary>
	const string Shop = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Shop/UX_Shop";
	/// <summary>
	/// Product rows sit below this as Category/ItemList/ItemN, for example Etc/ItemList/Item0 or
	/// Hero/ItemList/Item1.
	/// </summary>
	const string List = Shop + "/Attach/UI_Shop_ListPanel/Scroll/Viewport/Content";
	const string Npc = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Npc/UX_Npc";
	const string Box = "MainPopUp_Canvas/UI_Messagebox";
	const string Pluck = "MainPopUp_Canvas/UX_CardPluck";
	const string Fixed = "MainPopUp_Canvas/UIS_Popup_FixedHero";
	/// <summary>
	/// Ends with a slash so that a company name can be appended directly, as Slot and Guild do.
	/// </summary>
	const string Workshops = Npc + "/Attach/UI_Npc_MakingPanel/Scroll/Viewport/Content/";
	/// <summary>
	/// First result slot of Company2001. The script appends "[2]" to reach the second clone of the
	/// same slot prefab.
	/// </summary>
	const string Slot = Workshops + "Company2001/Slots/UX_NPCResultItem(Clone)";
	const string Guild = Workshops + "Company2002/Slots/UX_NPCResultItem(Clone)";
	const string Craft = "MainPopUp_Canvas/UIN_ResultItemInfoPopup";
	/// <summary>
	/// The card in the card-pluck popup. The script clicks it after every draw and then waits 9
	/// before the next step.
	/// </summary>
	const string Card = Pluck + "/SoloPosition/UIA_HeroCard2/CardPosition/UIA_HeroCard/ClickBackground";

	/// <summary>
	/// xUnit builds this once per test class through IClassFixture, so the whole script plays once
	/// and every fact reads the same Output. Facts must not depend on the order in which they run.
	/// </summary>
	public class Run
	{
		/// <summary>
		/// The full transcript of the run, with each command echoed as a line starting with "&gt;
		/// ".
		/// </summary>
		public readonly string Output;

		public Run()
		{
			// The purchase for gold of the package at Etc Item2 must stay before the second hero
			// draw, because the "Ticket x1" text checked later comes from it. The hero draws must
			// spend gems before the last FixedHero attempt, or the (80/100) shortage message will
			// not appear. The trailing 130 is passed unchanged to FlowTests.Play.
			Output = FlowTests.Play(FlowTests.Login
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Shop; wait 1; show " + List
				+ "; click " + Shop + "/Tabs/Tab_Shop5; wait 1; show " + Shop + "/Attach"
				// real money (a gem pack, then a cash package) goes to the store stand-in, which a guest may not use
				+ "; click " + List + "/Cash/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup/Btn_OK; wait 1; click " + Box + "/Btn_OK"
				+ "; click " + List + "/Package/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup_Package/Btn_OK; wait 1; click " + Box + "/Btn_OK"
				+ "; click " + Shop + "/Tabs/Tab_Shop; wait 1"
				// buy one Experience Shard for 500 gold, see the gold left in the amount popup; Stamina Refill costs honor the player lacks
				+ "; click " + List + "/Etc/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup_Amount/Btn_OK; wait 2; click " + Box + "/Btn_OK"
				+ "; click " + List + "/Etc/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup_Amount/Btn_Cancel"
				+ "; click " + List + "/Etc/ItemList/Item1; wait 1; click " + Box + "/Btn_OK"
				// a package for gold, its rewards listed in its popup
				+ "; click " + List + "/Etc/ItemList/Item2; wait 1; click MainPopUp_Canvas/UIS_Popup_Package/Btn_OK; wait 2; click " + Box + "/Btn_OK"
				// a card of today's hero for gems, then its popup again with one card fewer
				+ "; click " + List + "/FixedHero/ItemList/Item0; wait 1; click " + Fixed + "/Btn_OK; wait 2; click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm"
				+ "; click " + List + "/FixedHero/ItemList/Item0; wait 1; click " + Fixed + "/Btn_Close"
				// the free hero card, then ten cards for gems, drawn again from the card screen until the gems run out
				+ "; click " + List + "/Hero/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup/Btn_OK; wait 2; click " + Card + "; wait 9"
				+ "; show " + List + "/Hero/ItemList/Item0/FreeBuy"
				+ "; click " + List + "/Hero/ItemList/Item1; wait 1; click MainPopUp_Canvas/UIS_Popup/Btn_OK; wait 2; click " + Card + "; wait 9"
				+ "; show " + Pluck + "/TenMulti/Scroll/Viewport/Content; click " + Pluck + "/Btn_Repurchase; wait 2; click " + Card + "; wait 9"
				+ "; click " + Pluck + "/Btn_Confirm; wait 1; click " + List + "/Hero/ItemList/Item1; wait 1; click " + Box + "/Btn_No"
				// a jewel for gold, sold out afterwards; new jewels for gems
				+ "; click " + List + "/Jewel/ItemList/Item0; wait 1; click MainPopUp_Canvas/UIS_Popup/Btn_OK; wait 2; click MainPopUp_Canvas/UIS_Popup_JewelryDrawing/Btn_OK"
				+ "; show " + List + "/Jewel/ItemList/Item0/SoldOut; click " + List + "/Jewel/Btn_Refresh; wait 1; click " + Box + "/Btn_Yes; wait 2; show " + List + "/Jewel/ItemList"
				// too few gems left for another card
				+ "; click " + List + "/FixedHero/ItemList/Item0; wait 1; click " + Fixed + "/Btn_OK; wait 1; click " + Box + "/Btn_No; click " + Fixed + "/Btn_Close"
				// the town's workshops
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_NPC; wait 1; show " + Npc + "/Attach"
				// craft two Experience Shards, then finish them at once for gems
				+ "; click " + Slot + "; wait 1; click " + Craft + "/Btn_Confirm; wait 2; show " + Slot + "/WorkingMenu"
				+ "; click " + Slot + "; wait 1; click " + Box + "/Btn_Yes; wait 2; click MainPopUp_Canvas/UIG_RewardListPopup/Frame/Btn_Confirm"
				// the guild's instant slot, collected at once into a hero card
				+ "; click " + Guild + "; wait 1; click " + Craft + "/Btn_Confirm; wait 2; click " + Guild + "; wait 6"
				// a slot without its materials
				+ "; click " + Slot + "[2]; wait 1; click " + Craft + "/Btn_Confirm; wait 1; click " + Box + "/Btn_OK; click " + Craft + "/Btn_Cancel"
				+ "; wait 1", 130);
		}
	}

	/// <summary>
	/// Copied from the shared fixture, so each fact instance reads the one transcript.
	/// </summary>
	readonly string _output;

	/// <summary>
	/// xUnit calls this once per fact, always with the same Run instance.
	/// </summary>
	public ShopFlowTests(Run run)
	{
		_output = run.Output;
	}

	/// <summary>
	/// Returns the transcript from the first occurrence of from up to the first occurrence of to
	/// after it. For example, from at index 100 with to found at 400 gives Substring(100, 300). A
	/// null or missing to gives the rest of the output. Only the first occurrence of from counts,
	/// so a step that repeats an earlier click must be reached another way (see the LastIndexOf in
	/// CardsOfTodaysHeroAreBoughtUntilTheGemsRunShort).
	/// </summary>
	string Part(string from, string to)
	{
		int start = _output.IndexOf(from);
		// Fails the fact with the missing marker named, rather than letting Substring throw on -1.
		Assert.True(start >= 0, "not in the output: " + from);
		// Searching only after from keeps to from matching inside from itself when one path is a
		// prefix of the other.
		int end = to == null ? -1 : _output.IndexOf(to, start + from.Length);
		return end < 0 ? _output.Substring(start) : _output.Substring(start, end - start);
	}

	[Fact]
	public void ShopTabsListTheCategoriesAndProductsOfTheirShopClass()
	{
		// Window of the default shop tab, from its first show until the switch to Tab_Shop5.
		string shop = Part("> show " + List, "> click " + Shop + "/Tabs/Tab_Shop5");
		Assert.Contains(List + "/Top_Character/NpcMent/Name \"Merchant Rita\"", shop);
		Assert.Contains(List + "/Hero/TabButton/Text \"Hero Cards\"", shop);
		Assert.Contains(List + "/Hero/ItemList/Item0/FreeBuy/Text \"Free 1/1\"", shop);
		Assert.Contains(List + "/Hero/ItemList/Item1/NormalBuy/Amount \"150\"", shop);
		Assert.Contains(List + "/Etc/ItemList/Item3/Name \"Gold Pouch\"", shop);

		// The Tab_Shop5 window must show the list panel closed and reopened with the gem and
		// package categories. The missing "Hero Cards" shows that the product set was replaced,
		// not appended to.
		string cash = Part("> click " + Shop + "/Tabs/Tab_Shop5", "> click " + List + "/Cash/ItemList/Item0");
		Assert.Matches("screen closed .*UI_Shop_ListPanel", cash);
		Assert.Matches("screen opened .*UI_Shop_ListPanel \".*Gems \\| Handful of Gems \\| 100 gems \\| Chest of Gems .*Packages \\| Weekly Package", cash);
		Assert.DoesNotContain("Hero Cards", cash);
	}

	[Fact]
	public void BuyingForGoldGrantsTheItemAndTakesTheGoldAndTooLittleHonorIsRefused()
	{
		// Covers the buy of one Experience Shard, the reopened amount popup (cancelled) and the
		// Stamina Refill refusal, and stops before the package at Item2.
		string buy = Part("> click " + List + "/Etc/ItemList/Item0", "> click " + List + "/Etc/ItemList/Item2");
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup_Amount \"Experience Shard | Choose how many to buy. | 1/20 | 500 | Buy", buy);
		// Each [\s\S]* allows any lines between, so this checks only the order: gold is updated
		// before the purchase ack, and the item is added before the reward.
		Assert.Matches("send Packet_PurchaseShopReq[\\s\\S]*recv Packet_GetGoldAck[\\s\\S]*recv Packet_PurchaseShopAck[\\s\\S]*recv Packet_AddItemAck[\\s\\S]*recv Packet_RewardAck", buy);
		Assert.Contains("screen opened " + Box + " \"Purchase complete. | OK\"", buy);
		// The second amount popup shows 1/19 where the first showed 1/20, so the one shard bought
		// is counted.
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup_Amount \"Experience Shard | Choose how many to buy. | 1/19 | 500 | Buy", buy);
		Assert.Contains("screen opened " + Box + " \"Not enough honor. (0/50) | OK\"", buy);
		Assert.DoesNotContain("send Packet_LoginReq", buy);
	}

	[Fact]
	public void TownTabListsTheWorkshopsWithEachSlotsState()
	{
		// The town window ends at the first click on Slot, so it holds only the state of the
		// workshop list as first shown.
		string town = Part("> show " + Npc + "/Attach", "> click " + Slot);
		// Same path as Slot, written out in full; "[2]" and "[3]" below are the second and third
		// slot clones.
		string slots = Npc + "/Attach/UI_Npc_MakingPanel/Scroll/Viewport/Content/Company2001/Slots/UX_NPCResultItem(Clone)";
		Assert.Contains("Company2001/TitleBar/Text \"Blacksmith\"", town);
		Assert.Contains("Company2001/NpcMent/Name \"Smith Bram\"", town);
		Assert.Contains(slots + "/MakeMenu/Text \"Craft\"", town);
		Assert.Contains(slots + "[2]/DisableMenu/Text \"Not enough material\"", town);
		Assert.Contains(slots + "[3]/LockMenu/Text \"Opens at level 10\"", town);
		Assert.Contains("Company2002/TitleBar/Text \"Adventurers' Guild\"", town);
	}

	[Fact]
	public void HeroCardsAreDrawnFreeAndForGemsAndDrawnAgainUntilTheGemsRunOut()
	{
		// Runs from the free draw to the first jewel click. It covers the free card, the ten-card
		// draw, its repurchase and the refused fourth draw.
		string draw = Part("> click " + List + "/Hero/ItemList/Item0", "> click " + List + "/Jewel/ItemList/Item0");
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup \"Hero Card | One random hero card | Free 1/1 | Buy | Cancel\"", draw);
		Assert.Matches("recv Packet_PurchaseShopAck[\\s\\S]*recv Packet_GetShopFreeProductInfoAck[\\s\\S]*recv Packet_AddHeroAck[\\s\\S]*recv Packet_RewardAck[\\s\\S]*screen opened " + Pluck, draw);
		// the free draw is used up; the hero ticket from the package bought for gold pays the next one
		Assert.Contains("Hero/ItemList/Item0/FreeBuy/Text \"Ticket x1\"", draw);
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup \"10 Hero Cards | Ten random hero cards | 150 | Buy | Cancel\"", draw);
		// UI_CardPluck_TenMultiItem[10] is the tenth item of the ten-card result, so all ten were
		// listed.
		Assert.Contains("/Content/UI_CardPluck_TenMultiItem[10]/Count \"x1\"", draw);
		// [^>]* cannot cross an echoed command, so the purchase request must come out of the
		// Btn_Repurchase click itself.
		Assert.Matches("> click " + Pluck + "/Btn_Repurchase\\s+[^>]*send Packet_PurchaseShopReq", draw);
		// Exactly three acks: the free card, the ten cards and the repurchase. The fourth attempt
		// ends at the gem-shortage box with No, so it sends nothing.
		Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(draw, "recv Packet_PurchaseShopAck").Count);
		// The shortage box shows gems held against the price: 100 held, 150 needed for ten cards.
		Assert.Contains("screen opened " + Box + " \"Not enough gems. (100/150) Get more gems? | Yes | No\"", draw);
	}

	[Fact]
	public void APackageForGoldListsItsRewardsAndGrantsThem()
	{
		// Ends at the first FixedHero click, which directly follows this package in the script.
		string package = Part("> click " + List + "/Etc/ItemList/Item2", "> click " + List + "/FixedHero/ItemList/Item0");
		// Popup texts are joined with " | ", so every label, amount and button of the package
		// appears in order.
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup_Package \"Starter Box | Gems, shards and a hero ticket | Gems, shards and a hero ticket | 200 | 5 | 1 | 2,000 | Buy | Cancel\"", package);
		Assert.Matches("send Packet_PurchaseShopReq[\\s\\S]*recv Packet_GetGoldAck[\\s\\S]*recv Packet_AddCaratAck[\\s\\S]*recv Packet_AddItemAck[\\s\\S]*recv Packet_RewardAck", package);
		Assert.Contains("screen opened " + Box + " \"Purchase complete. | OK\"", package);
	}

	[Fact]
	public void CardsOfTodaysHeroAreBoughtUntilTheGemsRunShort()
	{
		// From the first FixedHero click to the free hero draw. This covers the purchase, the
		// reward list and the reopened popup closed with Btn_Close.
		string fixedHero = Part("> click " + List + "/FixedHero/ItemList/Item0", "> click " + List + "/Hero/ItemList/Item0");
		// today's hero is drawn among the heroes of the product's rarity (Magic)
		System.Text.RegularExpressions.Match first = System.Text.RegularExpressions.Regex.Match(fixedHero, "screen opened " + Fixed + " \"([^|]+) \\| Choose how many to buy. \\| 1/6 cards \\| 100 \\| Buy");
		Assert.True(first.Success, "no fixed hero popup with 6 cards for 100 gems");
		string hero = first.Groups[1].Value;
		Assert.Matches("recv Packet_GetCaratAck[\\s\\S]*recv Packet_PurchaseShopAck[\\s\\S]*recv Packet_AddHeroAck[\\s\\S]*recv Packet_GetShopFixedHeroProductInfoAck[\\s\\S]*recv Packet_RewardAck", fixedHero);
		Assert.Contains("screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Purchased | " + hero, fixedHero);
		// After one card is bought, the popup for the same hero offers 1/5 cards where it offered
		// 1/6.
		Assert.Contains("screen opened " + Fixed + " \"" + hero + " | Choose how many to buy. | 1/5 cards | 100 | Buy", fixedHero);

		// Part returns from the first FixedHero click, so this window still starts with the
		// earlier purchase.
		string tooFew = Part("> click " + List + "/FixedHero/ItemList/Item0", "> click UI_Canvas_Base/UX_Global_Bottom/Tab_NPC");
		// LastIndexOf narrows the window to the final FixedHero click before the town tab, which
		// is the attempt with too few gems.
		tooFew = tooFew.Substring(tooFew.LastIndexOf("> click " + List + "/FixedHero/ItemList/Item0"));
		// 80 gems held against a price of 100. No purchase request may follow the refusal.
		Assert.Contains("screen opened " + Box + " \"Not enough gems. (80/100) Get more gems? | Yes | No\"", tooFew);
		Assert.DoesNotContain("send Packet_PurchaseShopReq", tooFew);
	}

	[Fact]
	public void AJewelIsBoughtOnceAndNewJewelsComeForGems()
	{
		// Ends at the next FixedHero click after the jewel, which is the attempt with too few
		// gems.
		string jewel = Part("> click " + List + "/Jewel/ItemList/Item0", "> click " + List + "/FixedHero/ItemList/Item0");
		// The pattern accepts any of the four jewel names and either price, so the fact holds
		// whichever jewel the list offers.
		Assert.Matches("screen opened MainPopUp_Canvas/UIS_Popup \"(Emerald|Topaz|Ruby|Sapphire) \\| (800|1,500) \\| Buy \\| Cancel\"", jewel);
		Assert.Matches("recv Packet_AddJewelAck[\\s\\S]*recv Packet_GetShopJewelProductInfoAck[\\s\\S]*recv Packet_RewardAck[\\s\\S]*screen opened MainPopUp_Canvas/UIS_Popup_JewelryDrawing \"(Emerald|Topaz|Ruby|Sapphire) ", jewel);
		Assert.Contains("Jewel/ItemList/Item0/SoldOut/Text \"Sold out\"", jewel);
		Assert.Contains("screen opened " + Box + " \"New jewels for 20 gems? | Yes | No\"", jewel);
		Assert.Matches("send Packet_ResetShopJewelTotalInfoReq[\\s\\S]*recv Packet_GetCaratAck[\\s\\S]*recv Packet_GetShopJewelTotalInfoAck", jewel);
		// Everything after the total-info ack must lack SoldOut, so the refreshed list no longer
		// marks the bought jewel.
		Assert.DoesNotContain("SoldOut", jewel.Substring(jewel.IndexOf("recv Packet_GetShopJewelTotalInfoAck")));
	}

	[Fact]
	public void ACraftTakesGoldAndMaterialsRunsOnItsTimerAndFinishesNowForGems()
	{
		// The trailing newline matches the bare click on Slot and not the click on Slot + "[2]".
		// The Guild marker is matched the same way.
		string craft = Part("> click " + Slot + "\n", "> click " + Guild + "\n");
		Assert.Matches("screen opened " + Craft + " \"Experience Shards \\| Two shards of experience from rough stone\\. \\|.* Takes \\| 100 \\| Materials \\| 5/1 \\| x1 \\| How many \\| Craft \\| Cancel\"", craft);
		Assert.Matches("send Packet_MakeCompanyProductReq\\s[\\s\\S]*recv Packet_MakeCompanyProductAck[\\s\\S]*screen closed " + Craft, craft);
		Assert.Contains(Slot + "/WorkingMenu/PriceValue \"5\"", craft);
		// The remaining time must read between 00:00:20 and 00:00:39, which leaves room for the
		// waits before the show.
		Assert.Matches(System.Text.RegularExpressions.Regex.Escape(Slot) + "/WorkingMenu/RemainTime \"00:00:[23]\\d\"", craft);
		Assert.Contains("screen opened " + Box + " \"Finish now for 5 gems? | Yes | No\"", craft);
		Assert.Matches("send Packet_ImmediatelyCompleteCompanyProductReq[\\s\\S]*recv Packet_ImmediatelyCompleteCompanyProductAck[\\s\\S]*recv Packet_AddItemAck[\\s\\S]*recv Packet_RewardAck[\\s\\S]*screen opened MainPopUp_Canvas/UIG_RewardListPopup \"Experience Shard x2", craft);

		// A null to makes Part return everything from the click on the second slot to the end of
		// the transcript.
		string lacking = Part("> click " + Slot + "[2]", null);
		Assert.Matches("screen opened " + Craft + " \"Hero Ticket \\| A ticket for one free hero card\\. \\|.* Takes \\| 500 \\| Materials \\| 0/3", lacking);
		Assert.Contains("screen opened " + Box + " \"Not enough materials. | OK\"", lacking);
		Assert.DoesNotContain("send Packet_MakeCompanyProductReq", lacking);
	}

	[Fact]
	public void AFinishedCraftIsCollectedIntoItsReward()
	{
		// Runs from the guild slot's first click to the click on the slot without materials. It
		// covers both the craft confirmation and the collecting click after wait 2.
		string collect = Part("> click " + Guild + "\n", "> click " + Slot + "[2]");
		Assert.Contains("screen opened " + Craft + " \"Archer Card | Recruits an archer. | Finish now | 1,000", collect);
		Assert.Matches("send Packet_GetCompletedCompanyProductReq[\\s\\S]*recv Packet_GetCompletedCompanyProductAck[\\s\\S]*recv Packet_AddHeroAck[\\s\\S]*recv Packet_RewardAck[\\s\\S]*screen opened " + Pluck + " \"Archer\"", collect);
	}

	[Fact]
	public void RealMoneyReachesTheStoreStandInAndAGuestIsRefused()
	{
		// The newline pins to the Tab_Shop click itself, not to a longer path that starts with the
		// same text.
		string cash = Part("> click " + List + "/Cash/ItemList/Item0", "> click " + Shop + "/Tabs/Tab_Shop\n");
		// Searched in the whole transcript, not the window, so the log line may appear anywhere in
		// the run.
		Assert.Contains("log GoogleIAB: Nothing is paid here", _output);
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup \"Handful of Gems | 100 gems | Buy | Cancel\"", cash);
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup_Package \"Weekly Package | 300 gems and 3 hero tickets | Up to 3 times a week | 300 | 3 | Buy | Cancel\"", cash);
		// Counts two refusals, one for the gem pack and one for the cash package. No cash purchase
		// request may leave in between.
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(cash, "screen opened " + Box + " \"Guest accounts can't buy with real money. Link an account first. \\| OK\"").Count);
		Assert.DoesNotContain("send Packet_PurchaseCashShopReq", cash);
	}
}

// The packages bought with package vouchers (tickets instead of money) and their lobby buttons, walked in one player run and a
// second login against the same server (CashShopFlowTests.Run); each job asserts on its part.
public class CashShopFlowTests : IClassFixture<CashShopFlowTests.Run>
{
	/// <summary>
	/// The same shop paths as in ShopFlowTests, declared again here because constants are scoped to
	/// each class.
	/// </summary>
	const string Shop = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Shop/UX_Shop";
	const string List = Shop + "/Attach/UI_Shop_ListPanel/Scroll/Viewport/Content";
	/// <summary>
	/// Container of the lobby's event buttons. The script both clicks these buttons and shows the
	/// container whole.
	/// </summary>
	const string Lobby = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Hero/UX_Hero/Attach/UI_Hero_LobbyPanel/EventIcons";
	const string Box = "MainPopUp_Canvas/UI_Messagebox";
	const string Growth = "MainPopUp_Canvas/UI_GrowthPackageRewardPopup";
	const string Special = "MainPopUp_Canvas/UIH_Popup_KRWPackage";
	const string Mine = "MainPopUp_Canvas/UI_MyPackageListPopup";
	const string Costume = "MainPopUp_Canvas/UI_EventCostumePurchasePopup";
	/// <summary>
	/// The full expected line of a guest's refusal of real money. Four facts use it, so a change to
	/// the message text has to be made here.
	/// </summary>
	const string Refusal = "screen opened " + Box + " \"Guest accounts can't buy with real money. Link an account first. | OK\"";

	/// <summary>
	/// Built once per test class. The first session ends with quit, and the then: script logs in
	/// again as a second session whose output is kept apart in Relogin.
	/// </summary>
	public class Run
	{
		/// <summary>
		/// Transcript of the first session, up to the restart marker.
		/// </summary>
		public readonly string Output;
		/// <summary>
		/// Transcript from the restart marker onward, which is the second login's session.
		/// </summary>
		public readonly string Relogin;

		public Run()
		{
			// The seed function rewrites the initial state text before play, replacing the empty
			// EventDungeons list with one running dungeon. End is computed from the current time
			// plus ten days, so the event is still open whenever the tests run. String.Replace
			// returns the text unchanged when the old text is absent, so a change in the state's
			// spacing silently removes the event.
			string output = FlowTests.Play(FlowTests.Login
				// the events button lists the running event dungeon, whose costumes the shop then sells
				+ "; click " + Lobby + "/Btn_ContentsEvent; wait 2; click MainPopUp_Canvas/UI_ContentsEventListPopup/Btn_Close; wait 1"
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Shop; wait 1; click " + Shop + "/Tabs/Tab_Shop5; wait 1"
				+ "; click " + List + "/Costume/ItemList/Item0; wait 1; click " + Costume + "/Btn_BuyCash; wait 1"
				+ "; click MainPopUp_Canvas/UIS_Popup_CostumeShop/Btn_OK; wait 1; click " + Box + "/Btn_OK; wait 1; click " + Costume + "/Btn_Close; wait 1"
				// the growth package for money is refused to a guest; a voucher box for gold, then the package for a voucher
				+ "; click " + List + "/Package/ItemList/Item3; wait 1; click MainPopUp_Canvas/UIS_Popup_GrowthPackage/Btn_OK; wait 1; click " + Box + "/Btn_OK"
				+ "; click " + Shop + "/Tabs/Tab_Shop; wait 1; click " + List + "/Etc/ItemList/Item4; wait 1; click MainPopUp_Canvas/UIS_Popup_Package/Btn_OK; wait 2; click " + Box + "/Btn_OK"
				+ "; click " + Shop + "/Tabs/Tab_Shop5; wait 1; click " + List + "/Package/ItemList/Item3; wait 1; click MainPopUp_Canvas/UIS_Popup_GrowthPackage/Btn_OK; wait 2; click " + Box + "/Btn_OK"
				// a monthly pension for a voucher
				+ "; click " + List + "/Package/ItemList/Item1; wait 1; click MainPopUp_Canvas/UIS_Popup_Package/Btn_OK; wait 2; click " + Box + "/Btn_OK"
				// the lobby's growth button; the three steps up to level 5 claimed
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Hero; wait 2; show " + Lobby + "; click " + Lobby + "/Btn_GrowthPackage; wait 1"
				+ "; click " + Growth + "/Scroll/Viewport/Content/Step/Btn_GetReward; wait 1; click " + Box + "/Btn_OK; wait 1"
				+ "; click " + Growth + "/Scroll/Viewport/Content/Step[2]/Btn_GetReward; wait 1; click " + Box + "/Btn_OK; wait 1"
				+ "; click " + Growth + "/Scroll/Viewport/Content/Step[3]/Btn_GetReward; wait 1; click " + Box + "/Btn_OK; wait 1"
				+ "; click " + Growth + "/Btn_Close; wait 1; show " + Lobby + "/Btn_GrowthPackage"
				// the special package (money refused, the premium one for a voucher) and the first purchase offer
				+ "; click " + Lobby + "/Btn_SpecialPackage; wait 1; click " + Special + "/Normal/Btn_Buy; wait 1; click " + Box + "/Btn_OK"
				+ "; click " + Special + "/Premium/Btn_Buy; wait 2; click " + Box + "/Btn_OK"
				+ "; click " + Lobby + "/Btn_FirstPayment; wait 1; click MainPopUp_Canvas/UIH_Popup_FirstPayment/Btn_Buy; wait 2"
				// my packages and one in detail
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Hero; wait 2; click " + Lobby + "/Btn_MyPackage; wait 1"
				+ "; click " + Mine + "/Scroll/Viewport/Content/UI_MyPackageListItem/Btn_Detail; wait 1; click MainPopUp_Canvas/UI_MyPackageDetailInfoPopup/Btn_OK"
				+ "; click " + Mine + "/Btn_Close; wait 1; quit", 90,
				then: FlowTests.Login + "; wait 1; show " + Lobby + "; click " + Lobby + "/Btn_MyPackage; wait 1; click " + Mine + "/Btn_Close"
				+ "; click " + Lobby + "/Btn_SpecialPackage; wait 1; quit",
				// the event dungeon whose costume shop the data holds (CostumeShop rows of EventDungeonKey 2001), running for ten days
				seed: state => state.Replace("\"EventDungeons\": []", "\"EventDungeons\": [ { \"No\": 21, \"Key\": 2001, \"Start\": 1700000000, \"End\": " + System.DateTimeOffset.UtcNow.AddDays(10).ToUnixTimeSeconds() + " } ]"));
			// Play's transcript marks the second session with a line "restart". If that line is
			// missing, cut is -1 and Substring throws.
			int cut = output.IndexOf("\nrestart\n");
			Output = output.Substring(0, cut);
			// Relogin starts at the marker itself, so searches in it never reach back into the
			// first session.
			Relogin = output.Substring(cut);
		}
	}

	/// <summary>
	/// The whole fixture is kept because the facts read both Output and Relogin.
	/// </summary>
	readonly Run _run;

	public CashShopFlowTests(Run run)
	{
		_run = run;
	}

	/// <summary>
	/// Cuts only the first session's transcript. Unlike ShopFlowTests.Part there is no null case:
	/// passing a null to makes IndexOf throw.
	/// </summary>
	string Part(string from, string to)
	{
		int start = _run.Output.IndexOf(from);
		Assert.True(start >= 0, "not in the output: " + from);
		int end = _run.Output.IndexOf(to, start + from.Length);
		return end < 0 ? _run.Output.Substring(start) : _run.Output.Substring(start, end - start);
	}

	[Fact]
	public void AnEventDungeonsCostumeIsOfferedInTheShopAndAGuestMayNotPayForIt()
	{
		// Window from opening the events list to the first growth-package click. It covers the
		// event fetch, the shop listing and the costume purchase attempt.
		string costume = Part("> click " + Lobby + "/Btn_ContentsEvent", "> click " + List + "/Package/ItemList/Item3");
		Assert.Matches("send Packet_EventDungeonInfoListReq[\\s\\S]*recv Packet_EventDungeonInfoListAck", costume);
		// The costume rows appear in the listing only after the event list was fetched earlier in
		// the script. The listing is matched between its quotes with [^"]*.
		Assert.Matches("screen opened " + Shop + "/Attach/UI_Shop_ListPanel \"[^\"]*\\| Event Costumes \\| Festival Armor \\| [^|]* \\| Time left \\| Festival Hood \\|", costume);
		Assert.Contains("screen opened " + Costume + " \"Event Costume | Festival Armor | For Swordman | Plate armor polished for the harvest festival.\"", costume);
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup_CostumeShop \"Festival Armor | Buy", costume);
		Assert.Contains(Refusal, costume);
		Assert.DoesNotContain("send Packet_PurchaseCashShopReq", costume);
	}

	[Fact]
	public void TheGrowthPackageForAVoucherGivesGemsAtEachReachedLevel()
	{
		// Holds the refused money purchase, the voucher box bought for gold on the Etc tab, and
		// the growth package then bought for a voucher.
		string buy = Part("> click " + List + "/Package/ItemList/Item3", "> click " + List + "/Package/ItemList/Item1");
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup_GrowthPackage \"Growth Package | Gems at every level step | Claim gems each time you reach a step's level; ten steps up to level 25. | ① | Level 1 | 50 | ② | Level 3 | 50 | ③ | Level 5 | 100 |", buy);
		Assert.Contains(Refusal, buy);
		// The ticket use updates the voucher item before the growth info arrives, and the
		// confirmation box comes after the final ack.
		Assert.Matches("send Packet_UseTicketCashShopReq[\\s\\S]*recv Packet_SetItemAck[\\s\\S]*recv Packet_PurchaseCashShopAccountGrowthInfoAck[\\s\\S]*recv Packet_UseTicketCashShopAck[\\s\\S]*screen opened " + Box + " \"Growth package bought. Claim its gems from the lobby. \\| OK\"", buy);

		// From opening the lobby growth popup until the special package button. It also holds the
		// show of the button after the popup closes.
		string claim = Part("> click " + Lobby + "/Btn_GrowthPackage", "> click " + Lobby + "/Btn_SpecialPackage");
		Assert.Contains("screen opened " + Growth + " \"Growth Package | 1 | Step 1: reach level 1 | x50 | 3 | Step 2: reach level 3 | x50 | 5 | Step 3: reach level 5 | x100 | 8 | Step 4: reach level 8 | x100", claim);
		// Counts the three claims, one per step up to level 5. [^>]* keeps each ack pair and its
		// message box within one click's output.
		Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(claim, "recv Packet_AddCaratAck\\s+[^>]*recv Packet_GetCashShopAccountGrowthRewardAck\\s+[^>]*screen opened " + Box + " \"Reward received. \\| OK\"").Count);
		Assert.Contains(Lobby + "/Btn_GrowthPackage/Text \"Growth Package\"", _run.Output);
		// The newline ends the path, so only the NewTag node itself counts, not children such as
		// NewTag/Text. It is present in the earlier lobby show, gone after the claims, and absent
		// after relogin.
		Assert.DoesNotContain(Lobby + "/Btn_GrowthPackage/NewTag\n", claim);
		Assert.Contains(Lobby + "/Btn_GrowthPackage/NewTag\n", _run.Output);
		Assert.DoesNotContain(Lobby + "/Btn_GrowthPackage/NewTag\n", _run.Relogin);
	}

	[Fact]
	public void TheLobbyOffersTheSpecialPackageAndTheFirstPurchasePresent()
	{
		// Runs from the special package button to the first purchase button. It covers the refused
		// Normal buy and the Premium buy for a voucher.
		string special = Part("> click " + Lobby + "/Btn_SpecialPackage", "> click " + Lobby + "/Btn_FirstPayment");
		Assert.Contains("screen opened " + Special + " \"Special Package | Special offer | From level 1 | Daily rewards for 30 days | Once per account | Adventurer's Pack | Caratx300 | Experience Shardx10 | Every day for 30 days | x20 | x600 | Special price | Buy | Hero's Pack | Caratx600 | Experience Shardx20 | Hero Ticketx2 | Every day for 30 days | x50 | x1,500 | Special price | Ticket x1\"", special);
		Assert.Contains(Refusal, special);
		// The special popup must close before the "Purchase complete" box opens.
		Assert.Matches("send Packet_UseTicketCashShopReq[\\s\\S]*recv Packet_AddItemAck[\\s\\S]*recv Packet_PurchaseCashShopAccountPensionInfoAck[\\s\\S]*recv Packet_UseTicketCashShopAck[\\s\\S]*screen closed " + Special + "\n[\\s\\S]*screen opened " + Box + " \"Purchase complete. \\| OK\"", special);

		// Ends at the next Tab_Hero click. Btn_Buy of the first purchase offer must lead to the
		// shop list with its default tab, which shows Merchant Rita and Hero Cards.
		string first = Part("> click " + Lobby + "/Btn_FirstPayment", "> click UI_Canvas_Base/UX_Global_Bottom/Tab_Hero");
		Assert.Contains("screen opened MainPopUp_Canvas/UIH_Popup_FirstPayment \"First Purchase | Your first purchase comes with a present | Buy anything with real money and get a Hero Ticket | Hero Ticket | Worth 12,000 | To the shop | The Hero Ticket arrives with your first purchase. | Once per account\"", first);
		Assert.Matches("screen opened " + Shop + "/Attach/UI_Shop_ListPanel \"Merchant Rita \\| [^\"]*\\| Hero Cards \\|", first);

		// After relogin the Premium pack shows "Purchased" where the first session showed "Ticket
		// x1", so the purchase was kept on the server.
		Assert.Contains("screen opened " + Special + " \"Special Package | Special offer | From level 1 | Daily rewards for 30 days | Once per account | Adventurer's Pack | Caratx300 | Experience Shardx10 | Every day for 30 days | x20 | x600 | Special price | Buy | Hero's Pack | Caratx600 | Experience Shardx20 | Hero Ticketx2 | Every day for 30 days | x50 | x1,500 | Special price | Purchased\"", _run.Relogin);
	}

	[Fact]
	public void MyPackagesListTheBoughtPensionsAndTheirDaysLeft()
	{
		// Holds the list of bought pensions and the detail popup of the first one.
		string mine = Part("> click " + Lobby + "/Btn_MyPackage", "> click " + Mine + "/Btn_Close");
		Assert.Contains("screen opened " + Mine + " \"My Packages | Special Package+ | Days left | 30/30 | Details | Monthly Gems | Days left | 30/30 | Details\"", mine);
		Assert.Contains("screen opened MainPopUp_Canvas/UI_MyPackageDetailInfoPopup \"Special Package+ | Hero's Pack | Days left | 30/30 | 600 | 20 | 2 | 50 | Daily | Confirm\"", mine);

		// the next login claims each pension's gems of the day
		Assert.Matches("send Packet_GetCashShopAccountPensionRewardReq[\\s\\S]*recv Packet_GetCashShopAccountPensionRewardAck", _run.Relogin);
		// Both pension kinds, account and term, are claimed on the second login.
		Assert.Matches("send Packet_GetCashShopTermPensionRewardReq[\\s\\S]*recv Packet_GetCashShopTermPensionRewardAck", _run.Relogin);
		// Both pensions show one day fewer after relogin, 29/30 against 30/30 in the first
		// session.
		Assert.Contains("screen opened " + Mine + " \"My Packages | Special Package+ | Days left | 29/30 | Details | Monthly Gems | Days left | 29/30 | Details\"", _run.Relogin);
	}
}
