/*
 * Plays one scripted player session through the town's breaking panels, then logs in again and
 * replays parts of it, and checks the recorded output. The fixture runs the whole session once and
 * gives its output string to every test. Each test cuts out the stretch between two script
 * commands with Part and asserts on the screens, packets and list entries found there. The path
 * constants are the UI objects the script clicks or shows, and the same text the tests search for
 * in the output.
 */
using Xunit;

// The town's breaking jobs, walked in one player run (BreakingFlowTests.Run) from the lobby and checked again after a new login; each job asserts on its part of the output.
public class BreakingFlowTests : IClassFixture<BreakingFlowTests.Run>
{
	const string Npc = "MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Npc/UX_Npc";
	const string Box = "MainPopUp_Canvas/UI_Messagebox";
	const string Rewards = "MainPopUp_Canvas/UIG_RewardListPopup";
	const string Jewels = Npc + "/Attach/UI_Npc_BreakJewelPanel";
	/// <summary>
	/// Items in a shown list appear with an index in brackets, so JewelList, PieceList and HeroList
	/// are what "show" prints and Jewel, Piece and Hero are the entries inside them.
	/// </summary>
	const string JewelList = Jewels + "/Scroll/Viewport/Content/UX_JewelGroupItem_NoTitleBar(Clone)/Content";
	const string Jewel = JewelList + "/UI_BreakJewelItem(Clone)";
	const string Pieces = Npc + "/Attach/UI_Npc_BreakEquipmentPanel";
	const string PieceList = Pieces + "/Scroll/Viewport/Content/UX_EquipmentGroupItem_NoTitleBar(Clone)/Content";
	const string Piece = PieceList + "/UI_BreakEquipmentItem(Clone)";
	const string Heroes = Npc + "/Attach/UI_Npc_BreakHeroPanel";
	const string HeroList = Heroes + "/Scroll/Viewport/Content/UX_HeroGroupItem/Content";
	const string Hero = HeroList + "/UI_BreakHeroItem(Clone)";
	/// <summary>
	/// Slot without an index is the first result slot of the making panel, and Slot[3] is the
	/// Hardnium one the second session opens.
	/// </summary>
	const string Slot = Npc + "/Attach/UI_Npc_MakingPanel/Scroll/Viewport/Content/Company2001/Slots/UX_NPCResultItem(Clone)";
	const string Craft = "MainPopUp_Canvas/UIN_ResultItemInfoPopup";

	/// <summary>
	/// xUnit builds this fixture once for the class and passes it to each test's constructor, so
	/// the long session is played only once for all four facts.
	/// </summary>
	public class Run
	{
		public readonly string Output;

		public Run()
		{
			// The first script chooses the enchanted jewel, says No to the prompt, then clicks it
			// again so it is no longer chosen before the real break; the equipment and hero steps
			// follow the same ask-then-let-go pattern. The tests find the second session by the
			// "restart" text in the output. The seed edits the saved state by plain string
			// replacement to add a jewel shop entry. If the state has no exact "\"TalentPoint\":
			// 12," text, nothing is inserted and the shop purchase has no product to show.
			Output = FlowTests.Play(FlowTests.Login
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_NPC; wait 1"
				// nine jewels (by rarity, grade and key; the break Sapphire fifth, the enchanted break Ruby sixth, the plain break Ruby last); the enchanted one asks first and is let go;
				// the Sapphire and the plain Ruby are broken for their rewards
				+ "; click " + Npc + "/Tabs/Btn_DiscompositionJewel; wait 1; show " + JewelList
				+ "; click " + Jewel + "[6]; click " + Jewels + "/Btn_Discomposition; wait 1; click " + Box + "/Btn_No; click " + Jewel + "[6]"
				+ "; click " + Jewel + "[5]; click " + Jewel + "[9]; click " + Jewels + "/Btn_Discomposition; wait 4; click " + Rewards + "/Frame/Btn_Confirm"
				+ "; show " + JewelList
				// the nine pieces no hero wears (by rarity, grade and key; the enhanced Copper Greaves last); the greaves ask first and is let go;
				// the common pieces not enhanced (the Bronze Helm and the Steel Vest) are picked by rarity and broken
				+ "; click " + Npc + "/Tabs/Btn_DiscompositionEquipment; wait 1; show " + PieceList
				+ "; click " + Piece + "[9]; click " + Pieces + "/Btn_Discomposition; wait 1; click " + Box + "/Btn_No; click " + Piece + "[9]"
				+ "; click " + Pieces + "/SelectRarity/Btn_Common; click " + Pieces + "/Btn_Discomposition; wait 3; click " + Rewards + "/Frame/Btn_Confirm"
				+ "; show " + PieceList
				// the two heroes with cards (the Sorcerer's one card, then the Brawler's three); breaking with none chosen sends nothing;
				// one card of each is broken, and the Sorcerer, out of cards, leaves the list
				+ "; click " + Npc + "/Tabs/Btn_DiscompositionHero; wait 1; show " + HeroList + "; click " + Heroes + "/Btn_Discomposition; wait 1"
				+ "; click " + Hero + "[1]/Btn_Main; show " + Heroes + "/HeroName; show " + Heroes + "/Amount; click " + Hero + "[2]/Btn_Main"
				+ "; click " + Heroes + "/Btn_Discomposition; wait 3; click " + Rewards + "/Frame/Btn_Confirm; show " + HeroList + "; wait 1",
				50, then: FlowTests.Login
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_NPC; wait 1"
				+ "; click " + Npc + "/Tabs/Btn_DiscompositionJewel; wait 1; show " + JewelList
				+ "; click " + Npc + "/Tabs/Btn_DiscompositionEquipment; wait 1; show " + PieceList
				+ "; click " + Npc + "/Tabs/Btn_DiscompositionHero; wait 1; show " + HeroList
				// shards crafted from the stones, then the Hardnium slot, which takes the same stones; a Sapphire bought from the jewel shop
				+ "; click " + Npc + "/Tabs/Btn_NPC; wait 1; click " + Slot + "; wait 1; click " + Craft + "/Btn_Confirm; wait 2; click " + Slot + "[3]; wait 1; click " + Craft + "/Btn_Cancel"
				+ "; click UI_Canvas_Base/UX_Global_Bottom/Tab_Shop; wait 1; click MainUISlide_Canvas/UX_MainSlidePanel/Content/Panel_Shop/UX_Shop/Attach/UI_Shop_ListPanel/Scroll/Viewport/Content/Jewel/ItemList/Item0"
				+ "; wait 1; click MainPopUp_Canvas/UIS_Popup/Btn_OK; wait 2",
				seed: state => state.Replace("\"TalentPoint\": 12,", "\"TalentPoint\": 12, \"JewelShopSeq\": 1, \"JewelShopResetAt\": 9999999999, \"JewelProducts\": [ { \"ProductKey\": 2031, \"JewelKey\": 1004 } ],"));
		}
	}

	/// <summary>
	/// The session output is shared by every test and is only ever read.
	/// </summary>
	readonly string _output;

	public BreakingFlowTests(Run run)
	{
		_output = run.Output;
	}

	/// <summary>
	/// Returns the output from the first `from` at or after start_at up to, but not including, the
	/// next `to`. If `to` is null or never appears, the slice runs to the end. For example,
	/// Part("&gt; show " + JewelList, "&gt; click") gives the first printed jewel list up to the
	/// command after it. start_at must not be negative: a missing marker passed in through IndexOf
	/// gives -1, and the call then throws instead of failing the assert.
	/// </summary>
	string Part(string from, string to, int start_at = 0)
	{
		int start = _output.IndexOf(from, start_at);
		Assert.True(start >= 0, "not in the output: " + from);
		// The search for `to` starts past the end of `from`, so a `to` that `from` itself contains
		// is never matched at the start.
		int end = to == null ? -1 : _output.IndexOf(to, start + from.Length);
		return end < 0 ? _output.Substring(start) : _output.Substring(start, end - start);
	}

	[Fact]
	public void JewelsAreBrokenForTheirRewardsAndAnEnchantedOneAsksFirst()
	{
		// The first show, before anything is clicked, has all nine jewels.
		string list = Part("> show " + JewelList, "> click");
		Assert.Contains("screen opened " + Jewels + " \"Choose up to ten jewels to break. | Break jewels | Rewards | Emerald | Topaz | Ruby | Sapphire\"", _output);
		Assert.Contains(Jewel + "[9] [click]", list);
		// This covers the first break attempt and the No answer. No request may be sent while the
		// confirmation box is open.
		string ask = Part("> click " + Jewel + "[6]", "> click " + Jewel + "[5]");
		Assert.Contains("screen opened " + Box + " \"An enchanted jewel is among those chosen. Break them anyway? | Yes | No\"", ask);
		Assert.DoesNotContain("send Packet_BreakJewelReq", ask);
		string broken = Part("> click " + Jewel + "[5]", "> show " + JewelList);
		// [\s\S]* spans line breaks, so the regex checks the order of the packets and the reward
		// screen across the whole stretch.
		Assert.Matches("send Packet_BreakJewelReq[\\s\\S]*recv Packet_BreakJewelAck[\\s\\S]*recv Packet_AddGoldAck[\\s\\S]*recv Packet_AddItemAck[\\s\\S]*recv Packet_RewardAck[\\s\\S]*screen opened " + Rewards + " \"Jewel break \\| x600 \\| x4 \\| OK\"", broken);
		// Starting from the Jewel[5] click picks the list shown after the break. Two of the nine
		// are gone, so index 7 is the last.
		string left = Part("> show " + JewelList, "> click", _output.IndexOf("> click " + Jewel + "[5]"));
		Assert.Contains(Jewel + "[7] [click]", left);
		Assert.DoesNotContain(Jewel + "[8]", left);
		// After the new login the same seven remain, which shows the break was kept and not only
		// shown on screen.
		string again = Part("> show " + JewelList, "> click", _output.IndexOf("restart"));
		Assert.Contains(Jewel + "[7] [click]", again);
		Assert.DoesNotContain(Jewel + "[8]", again);
	}

	[Fact]
	public void EquipmentIsBrokenForItsRewardsAndAnEnhancedPieceAsksFirst()
	{
		Assert.Contains("screen opened " + Pieces + " \"Choose up to ten pieces to break. | Break equipment | Rewards | Weapon | Armor | Accessory | +1", _output);
		string list = Part("> show " + PieceList, "> click");
		Assert.Contains(Piece + "[9]/Level \"+2\"", list);
		// The stretch ends where the rarity selection begins, so it holds only the enhanced-piece
		// prompt.
		string ask = Part("> click " + Piece + "[9]", "> click " + Pieces + "/SelectRarity/Btn_Common");
		Assert.Contains("screen opened " + Box + " \"An enhanced piece is among those chosen. Break them anyway? | Yes | No\"", ask);
		Assert.DoesNotContain("send Packet_BreakEquipmentReq", ask);
		string broken = Part("> click " + Pieces + "/SelectRarity/Btn_Common", "> show " + PieceList);
		Assert.Matches("send Packet_BreakEquipmentReq[\\s\\S]*recv Packet_BreakEquipmentAck[\\s\\S]*recv Packet_AddGoldAck[\\s\\S]*recv Packet_AddItemAck[\\s\\S]*recv Packet_RewardAck[\\s\\S]*screen opened " + Rewards + " \"Equipment break \\| x400 \\| x2 \\| OK\"", broken);
		// Selecting Common broke two pieces, which leaves seven.
		string left = Part("> show " + PieceList, "> click", _output.IndexOf("> click " + Pieces + "/SelectRarity/Btn_Common"));
		Assert.Contains(Piece + "[7] [click]", left);
		Assert.DoesNotContain(Piece + "[8]", left);
		string again = Part("> show " + PieceList, "> click", _output.IndexOf("restart"));
		Assert.Contains(Piece + "[7] [click]", again);
		Assert.DoesNotContain(Piece + "[8]", again);
	}

	[Fact]
	public void HeroCardsAreBrokenIntoShardsAndAHeroOutOfCardsLeavesTheList()
	{
		Assert.Contains("screen opened " + Heroes + " \"Choose up to five heroes whose cards to break. | Cards to break | Break cards | Common | Magic | Rare | Unique\"", _output);
		string list = Part("> show " + HeroList, "> click");
		Assert.Contains(Hero + "[2]/Btn_Main [click]", list);
		Assert.DoesNotContain(Hero + "[3]", list);
		// Breaking before any hero is chosen must send nothing; the stretch stops at the first
		// hero selection.
		Assert.DoesNotContain("send Packet_BreakHeroReq", Part("> click " + Heroes + "/Btn_Discomposition", "> click " + Hero + "[1]"));
		// The name and amount come from the show commands after Hero[1] is chosen. That hero has
		// one card.
		Assert.Contains(Heroes + "/HeroName \"Sorcerer\"", _output);
		Assert.Contains(Heroes + "/Amount/Value \"1 cards\"", _output);
		string broken = Part("> click " + Hero + "[2]/Btn_Main", "> show " + HeroList);
		Assert.Matches("send Packet_BreakHeroReq[\\s\\S]*recv Packet_BreakHeroAck[\\s\\S]*recv Packet_AddItemAck[\\s\\S]*recv Packet_RewardAck[\\s\\S]*screen opened " + Rewards + " \"Hero break \\| Hero card shard x4 \\| x4 \\| OK\"", broken);
		// After the last hero list the script only waits, so the slice ends at the restart marker.
		string left = Part("> show " + HeroList, "restart", _output.IndexOf("> click " + Hero + "[2]/Btn_Main"));
		// The one remaining entry is expected without a bracketed index, so Hero[2] must be
		// absent.
		Assert.Contains(Hero + "/Btn_Main [click]", left);
		Assert.DoesNotContain(Hero + "[2]", left);
		// With a null end, the slice runs from the second session's hero list to the end of the
		// output.
		string again = Part("> show " + HeroList, null, _output.IndexOf("restart"));
		Assert.Contains(Hero + "/Btn_Main [click]", again);
		Assert.DoesNotContain(Hero + "[2]", again);
	}

	[Fact]
	public void ACraftLeavesTheMaterialsCountAndABoughtJewelHasItsStat()
	{
		// The slice covers the confirmed craft and the opening of the Hardnium slot, whose
		// material count reads 4/2 after the craft used stones.
		string after = Part("> click " + Craft + "/Btn_Confirm", "> click " + Craft + "/Btn_Cancel", _output.IndexOf("restart"));
		Assert.Contains("screen opened " + Craft + " \"Hardnium | Refined stone for upgrades. | Takes | 300 | Materials | 4/2 |", after);
		// The Sapphire comes from the product that the seed added to the saved state.
		Assert.Contains("screen opened MainPopUp_Canvas/UIS_Popup_JewelryDrawing \"Sapphire | Back | Attack 5 | OK\"", _output);
	}
}
