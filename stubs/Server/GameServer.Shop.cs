// Stand-in for the game server: the shop and town requests, answered from the player state and the game's data sheets.
using System;
using System.Collections.Generic;
using System.IO;

public partial class GameServer
{
	static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	static long Left(long at)
	{
		return Math.Max(0, at - Now());
	}

	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushShop(PlayerState state)
	{
		RefreshShopFree();
		SendList(fcPacketType.Packet_GetShopFreeProductInfoListAck, _player.ShopFree, 5, WriteShopFree);
		_player.ShopTerms.RemoveAll(t => t.ResetAt <= Now());
		SendList(fcPacketType.Packet_GetShopTermInfoListAck, _player.ShopTerms, 5, WriteShopTerm);
		SendFixedHeroes();
		SendJewelShop(0);
		Send(fcPacketType.Packet_GetCompanyProductListAck, w =>
		{
			for (int i = 0; i < 20; i++)
			{
				WriteCompanyJob(w, i < _player.CompanyJobs.Count ? _player.CompanyJobs[i] : new PlayerState.CompanyJobData());
			}
			w.Write(true);
		});
		PushCashShop();
	}

	bool HandleShop(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_PurchaseShopReq:
				PurchaseShop(r.ReadInt32(), r.ReadInt32(), Math.Max(1, r.ReadInt32()), r.ReadUInt64());
				break;
			case fcPacketType.Packet_GetShopFixedHeroProductTotalInfoReq:
				SendFixedHeroes();
				break;
			case fcPacketType.Packet_GetShopJewelTotalInfoReq:
				SendJewelShop(0);
				break;
			case fcPacketType.Packet_ResetShopJewelTotalInfoReq:
				{
					int cost = (int)r.ReadUInt32();
					bool paid = cost >= CellInt(SheetRows("OtherDataList").Find(row => row["Type"] == "JewelShop" && row["Param1"] == "RefreshJewelCarat"), "Param2") && Pay("Carat", cost);
					if (paid)
					{
						_player.JewelShopResetAt = 0;
					}
					SendJewelShop((byte)(paid ? 0 : 1));
					break;
				}
			case fcPacketType.Packet_MakeCompanyProductReq:
				MakeCompanyProduct(r);
				break;
			case fcPacketType.Packet_GetCompletedCompanyProductReq:
				{
					int key = r.ReadInt32();
					PlayerState.CompanyJobData job = _player.CompanyJobs.Find(j => j.ProductKey == key && j.EndAt <= Now());
					Send(fcPacketType.Packet_GetCompletedCompanyProductAck, w => { w.Write((byte)(job != null ? 0 : 1)); w.Write(key); });
					if (job != null)
					{
						FinishCompanyJob(job, REWARD_REASON.CompanyProduct);
					}
					break;
				}
			case fcPacketType.Packet_ImmediatelyCompleteCompanyProductReq:
				{
					int key = r.ReadInt32();
					int carat = (int)r.ReadUInt32();
					PlayerState.CompanyJobData job = _player.CompanyJobs.Find(j => j.ProductKey == key);
					byte result = job == null ? (byte)1 : job.EndAt <= Now() ? (byte)2 : carat < InstantCarat(job) || !Pay("Carat", carat, false) ? (byte)3 : (byte)0;
					Send(fcPacketType.Packet_ImmediatelyCompleteCompanyProductAck, w => { w.Write(result); w.Write(key); w.Write(_player.PurchaseCarat); w.Write(_player.RewardCarat); w.Write(_player.Mileage); });
					if (result == 0)
					{
						FinishCompanyJob(job, REWARD_REASON.CompanyProduct_ImmediatelyComplete);
					}
					break;
				}
			case fcPacketType.Packet_PurchaseCashShopReq:
				r.ReadUInt64();
				r.ReadByte();
				PurchaseCashShop(r.ReadInt16());
				break;
			case fcPacketType.Packet_ConsumeGooglePlayCashShopReq:
				{
					r.ReadUInt64();
					short key = r.ReadInt16();
					int payload = r.ReadInt32();
					string token = ReadChars(r, 1025);
					ConsumeCashShop(key, payload, token);
					break;
				}
			case fcPacketType.Packet_UseTicketCashShopReq:
				UseTicketCashShop(r.ReadInt16(), r.ReadUInt64());
				break;
			case fcPacketType.Packet_GetCashShopAccountGrowthRewardReq:
				GrowthReward(r.ReadInt16(), r.ReadByte());
				break;
			case fcPacketType.Packet_GetCashShopAccountPensionRewardReq:
				PensionReward(r.ReadInt16(), false);
				break;
			case fcPacketType.Packet_GetCashShopTermPensionRewardReq:
				PensionReward(r.ReadInt16(), true);
				break;
			default:
				return false;
		}
		state.Save();
		return true;
	}

	static void WriteCompanyJob(BinaryWriter w, PlayerState.CompanyJobData j)
	{
		w.Write(j.ProductKey);
		w.Write(j.Count);
		w.Write(j.ProductKey == 0 ? 0L : Left(j.EndAt));
	}

	static int OtherDataInt(string name)
	{
		return CellInt(SheetRows("OtherData").Find(row => row["Name"] == name), "Int1");
	}

	/// <summary>
	/// The gems that finish a craft now: Company_InstantCompleteCarat for every started
	/// Company_InstantCompleteCaratTime seconds left.
	/// </summary>
	static int InstantCarat(PlayerState.CompanyJobData job)
	{
		return (int)Math.Ceiling(Left(job.EndAt) / (double)Math.Max(1, OtherDataInt("Company_InstantCompleteCaratTime"))) * OtherDataInt("Company_InstantCompleteCarat");
	}

	/// <summary>
	/// Starts a craft in a workshop slot: the slot's product, count times, paid with the product's gold
	/// and its source items, done after its CostTime per piece.
	/// </summary>
	void MakeCompanyProduct(BinaryReader r)
	{
		int company_key = r.ReadInt32();
		int slot_no = r.ReadInt32();
		r.ReadUInt32();
		int count = r.ReadInt32();
		Dictionary<string, string> company = SheetRow("Company", company_key);
		Dictionary<string, string> product = SheetRow("CompanyProduct", CellInt(company, "SlotProductKey_" + slot_no));
		int key = CellInt(product, "Key");
		int gold = CellInt(product, "CostGold") * count;
		List<PlayerState.ItemData> sources = new List<PlayerState.ItemData>();
		List<uint> uses = new List<uint>();
		bool enough = product != null && _player.Gold >= gold;
		for (int i = 0; i < 4 && enough; i++)
		{
			if (CellInt(product, "SourceItemKey_" + i) == 0)
			{
				continue;
			}
			uint need = (uint)(CellInt(product, "SourceItemNum_" + i) * count);
			PlayerState.ItemData item = _player.Items.Find(it => it.Key == CellInt(product, "SourceItemKey_" + i));
			enough = item != null && item.Count >= need;
			sources.Add(item);
			uses.Add(need);
		}
		bool ok = enough && count > 0 && count <= Math.Max(1, OtherDataInt("Company_MaxCraftNumber")) && _player.Level >= CellInt(company, "SlotOpenRepuLv_" + slot_no)
			&& !_player.CompanyJobs.Exists(j => j.ProductKey == key);
		PlayerState.CompanyJobData job = new PlayerState.CompanyJobData();
		if (ok)
		{
			_player.Gold -= (uint)gold;
			for (int i = 0; i < sources.Count; i++)
			{
				sources[i].Count -= uses[i];
			}
			_player.Items.RemoveAll(it => it.Count == 0);
			job = new PlayerState.CompanyJobData { ProductKey = key, Count = count, EndAt = company[$"SlotType_{slot_no}"] == "InstantlyExcute" ? Now() : Now() + CellInt(product, "CostTime") * count };
			_player.CompanyJobs.Add(job);
		}
		Send(fcPacketType.Packet_MakeCompanyProductAck, w =>
		{
			w.Write((byte)(ok ? 0 : 1));
			WriteCompanyJob(w, job);
			w.Write(_player.Gold);
			for (int i = 0; i < 4; i++)
			{
				w.Write((byte)fcE_REWARD_TYPE.Item_Key);
				w.Write(ok && i < sources.Count ? sources[i].SerialNo : 0UL);
				w.Write(ok && i < sources.Count ? sources[i].Count : 0u);
			}
		});
	}

	/// <summary>
	/// A finished (or paid-off) craft: its product count times (an item product's CompleteProductKey is a
	/// Reward group, a hero product's the hero), closed by a RewardAck of CompanyProduct.
	/// </summary>
	void FinishCompanyJob(PlayerState.CompanyJobData job, REWARD_REASON reason)
	{
		_player.CompanyJobs.Remove(job);
		Dictionary<string, string> product = SheetRow("CompanyProduct", job.ProductKey);
		uint reward_no = NewRewardNo();
		for (int i = 0; i < job.Count; i++)
		{
			if (product["CompleteProductType"] == "Hero_Key")
			{
				AddHero(reward_no, ContentsRewardType.CompanyProduct, reason, (ushort)CellInt(product, "CompleteProductKey"), (ushort)Math.Max(1, CellInt(product, "CompleteProductValue")));
			}
			else
			{
				GrantRewardGroup(CellInt(product, "CompleteProductKey"), reward_no, ContentsRewardType.CompanyProduct, reason);
			}
		}
		SendReward(reward_no, ContentsRewardType.CompanyProduct);
	}

	/// <summary>
	/// Every free product has a record: its free buys left, and once a period has started (the first
	/// free buy) the time it refills.
	/// </summary>
	void RefreshShopFree()
	{
		foreach (Dictionary<string, string> row in SheetRows("Shop"))
		{
			if (row["FreeProduct"].ToLowerInvariant() != "true" || CellInt(row, "FreeCount") <= 0)
			{
				continue;
			}
			PlayerState.ShopFreeData free = _player.ShopFree.Find(f => f.ProductKey == CellInt(row, "Key"));
			if (free == null)
			{
				free = new PlayerState.ShopFreeData { ProductKey = CellInt(row, "Key") };
				_player.ShopFree.Add(free);
			}
			if (free.ResetAt <= Now())
			{
				free.RemainCount = (byte)CellInt(row, "FreeCount");
				free.CoolUntil = 0;
				free.ResetAt = 0;
			}
		}
	}

	/// <summary>
	/// Today's heroes: each fixed-hero product offers a hero of its rarity (FixedHeroRarity), with as many
	/// cards as that rarity's FixedHero rows sell (FixedHeroNum); the lineup changes at midnight.
	/// </summary>
	void SendFixedHeroes()
	{
		PlayerState.PlayerData p = _player;
		if (p.FixedHeroResetAt <= Now())
		{
			p.FixedHeroSeq++;
			p.FixedHeroResetAt = Now() + SecondsToMidnight();
			p.FixedHeroes.Clear();
			foreach (Dictionary<string, string> row in SheetRows("Shop").FindAll(row => row["ProductType"] == "FixedHero"))
			{
				List<Dictionary<string, string>> heroes = SheetRows("Hero").FindAll(hero => hero["HeroRarity"] == row["FixedHeroRarity"]);
				int cards = 0;
				SheetRows("FixedHero").FindAll(f => f["FixedHeroRarity"] == row["FixedHeroRarity"]).ForEach(f => cards += CellInt(f, "FixedHeroNum"));
				if (heroes.Count > 0 && cards > 0)
				{
					p.FixedHeroes.Add(new PlayerState.FixedHeroData { ProductKey = CellInt(row, "Key"), HeroKey = (ushort)CellInt(heroes[s_random.Next(heroes.Count)], "Key"), RemainCount = (ushort)cards });
				}
			}
			Program.s_state.Save();
		}
		Send(fcPacketType.Packet_GetShopFixedHeroProductMainInfoAck, w => { w.Write(p.FixedHeroSeq); w.Write(Left(p.FixedHeroResetAt)); });
		SendList(fcPacketType.Packet_GetShopFixedHeroProductInfoListAck, p.FixedHeroes, 10, WriteFixedHero);
	}

	void WriteFixedHero(BinaryWriter w, PlayerState.FixedHeroData f)
	{
		w.Write(f.ProductKey == 0 ? 0UL : _player.FixedHeroSeq);
		w.Write(f.ProductKey);
		w.Write(f.HeroKey);
		w.Write(f.RemainCount);
	}

	/// <summary>
	/// The jewel shop's lineup: each jewel product offers one Jewel row (its type and rarity) of a rarity the shop has a price for; a new lineup
	/// comes after AutoRefreshTime or a paid refresh.
	/// </summary>
	void SendJewelShop(byte result)
	{
		PlayerState.PlayerData p = _player;
		if (p.JewelShopResetAt <= Now())
		{
			p.JewelShopSeq++;
			p.JewelShopResetAt = Now() + Math.Max(60, CellInt(SheetRows("OtherDataList").Find(row => row["Type"] == "JewelShop" && row["Param1"] == "AutoRefreshTime"), "Param2"));
			p.JewelProducts.Clear();
			List<Dictionary<string, string>> prices = SheetRows("OtherDataList").FindAll(row => row["Type"] == "JewelShop" && row["Param1"] == "CostGold");
			List<Dictionary<string, string>> jewels = SheetRows("Jewel").FindAll(jewel => prices.Exists(row => row["Param2"] == jewel["Rarity"]));
			foreach (Dictionary<string, string> row in SheetRows("Shop").FindAll(row => row["ProductType"] == "Jewel"))
			{
				if (jewels.Count > 0)
				{
					p.JewelProducts.Add(new PlayerState.JewelProductData { ProductKey = CellInt(row, "Key"), JewelKey = CellInt(jewels[s_random.Next(jewels.Count)], "Key") });
				}
			}
			Program.s_state.Save();
		}
		Send(fcPacketType.Packet_GetShopJewelTotalInfoAck, w =>
		{
			w.Write(result);
			w.Write(p.JewelShopSeq);
			w.Write(Left(p.JewelShopResetAt));
			for (int i = 0; i < 12; i++)
			{
				WriteJewelProduct(w, i < p.JewelProducts.Count ? p.JewelProducts[i] : new PlayerState.JewelProductData());
			}
		});
	}

	void WriteJewelProduct(BinaryWriter w, PlayerState.JewelProductData j)
	{
		Dictionary<string, string> jewel = SheetRow("Jewel", j.JewelKey);
		w.Write(j.ProductKey == 0 ? 0UL : _player.JewelShopSeq);
		w.Write(j.ProductKey);
		w.Write((byte)Math.Max(0, Array.IndexOf(JewelTypes, jewel != null ? jewel["JewelType"] : "") - 1));
		w.Write((byte)Math.Max(0, Array.IndexOf(Rarities, jewel != null ? jewel["Rarity"] : "")));
		w.Write(j.SoldOut);
	}

	static void WriteShopFree(BinaryWriter w, PlayerState.ShopFreeData f)
	{
		w.Write(f.ProductKey);
		w.Write(f.RemainCount);
		w.Write(Left(f.CoolUntil));
		w.Write(Left(f.ResetAt));
	}

	static void WriteShopTerm(BinaryWriter w, PlayerState.ShopTermData t)
	{
		w.Write(t.ProductKey);
		w.Write(t.BuyCount);
		w.Write(Left(t.ResetAt));
	}

	/// <summary>
	/// Takes cost of a currency (CostType name) from the player and sends its new balance (gems: unless the
	/// answer carries it); false when the player has too little.
	/// </summary>
	bool Pay(string cost_type, int cost, bool send = true)
	{
		PlayerState.PlayerData p = _player;
		uint value = (uint)Math.Max(0, cost);
		switch (cost_type)
		{
			case "Gold":
				if (p.Gold < value) return false;
				p.Gold -= value;
				Send(fcPacketType.Packet_GetGoldAck, w => w.Write(p.Gold));
				return true;
			case "Carat":
				if (p.RewardCarat + p.PurchaseCarat < value) return false;
				uint from_reward = Math.Min(value, p.RewardCarat);
				p.RewardCarat -= from_reward;
				p.PurchaseCarat -= value - from_reward;
				if (send)
				{
					Send(fcPacketType.Packet_GetCaratAck, w => { w.Write(p.PurchaseCarat); w.Write(p.RewardCarat); });
				}
				return true;
			case "Honor":
				if (p.Honor < value) return false;
				p.Honor -= (ushort)value;
				Send(fcPacketType.Packet_GetHonorAck, w => w.Write(p.Honor));
				return true;
			case "Mileage":
				if (p.Mileage < value) return false;
				p.Mileage -= value;
				Send(fcPacketType.Packet_GetMileageAck, w => w.Write(p.Mileage));
				return true;
		}
		return false;
	}

	/// <summary>
	/// Takes count of an item stack and sends SetItemAck with what is left (0 removes it).
	/// </summary>
	void UseItem(PlayerState.ItemData item, uint count, ContentsRewardType type)
	{
		item.Count -= Math.Min(item.Count, count);
		if (item.Count == 0)
		{
			_player.Items.Remove(item);
		}
		Send(fcPacketType.Packet_SetItemAck, w => { w.Write((int)type); WriteItem(w, item); });
	}

	/// <summary>
	/// A shop purchase: free (a free buy left), by ticket (the product's ticket item), or paid with the
	/// request's cost in the product's currency; then the product's rewards, count times, closed by a
	/// RewardAck of Shop.
	/// </summary>
	void PurchaseShop(int key, int cost, int count, ulong item_no)
	{
		Dictionary<string, string> row = SheetRow("Shop", key);
		string product_type = row != null ? row["ProductType"] : "";
		bool priced_by_server = product_type == "Jewel" || product_type == "FixedHero";
		PlayerState.ShopFreeData free = _player.ShopFree.Find(f => f.ProductKey == key);
		PlayerState.ItemData ticket = item_no != 0 ? _player.Items.Find(i => i.SerialNo == item_no && i.Key == CellInt(row, "TicketItem_Key") && i.Count > 0) : null;
		bool use_free = item_no == 0 && cost == 0 && free != null && free.RemainCount > 0 && free.CoolUntil <= Now();
		PlayerState.ShopTermData term = _player.ShopTerms.Find(t => t.ProductKey == key);
		PlayerState.FixedHeroData fixed_hero = _player.FixedHeroes.Find(f => f.ProductKey == key && product_type == "FixedHero");
		PlayerState.JewelProductData jewel = _player.JewelProducts.Find(j => j.ProductKey == key && product_type == "Jewel");
		int limit = CellInt(row, "DailyCount_Number");
		PurchaseResult result = PurchaseResult.success;
		if (row == null)
			result = PurchaseResult.failed_NotExistProduct;
		else if (_player.Level < CellInt(row, "UnlockLevel"))
			result = PurchaseResult.failed_requireUserLevel;
		else if (limit > 0 && (term != null ? term.BuyCount : 0) + count > limit)
			result = PurchaseResult.failed_exceedLimitCount;
		else if ((product_type == "FixedHero" && (fixed_hero == null || fixed_hero.RemainCount < count)) || (product_type == "Jewel" && (jewel == null || jewel.SoldOut)))
			result = PurchaseResult.failed_Aready_Expired_Product;
		else if (item_no != 0 && ticket == null)
			result = PurchaseResult.failed_lackOfcost;
		else if (!use_free && ticket == null && (cost <= 0 || (!priced_by_server && cost < CellInt(row, "CostValue") * count) || !Pay(row["CostType"], cost)))
			result = PurchaseResult.failed_lackOfcost;
		Send(fcPacketType.Packet_PurchaseShopAck, w => { w.Write((byte)result); w.Write(key); });
		if (result != PurchaseResult.success)
		{
			return;
		}

		REWARD_REASON reason = REWARD_REASON.Shop_ConsumeCarat;
		if (use_free)
		{
			reason = REWARD_REASON.Shop_Free;
			if (free.ResetAt == 0)
			{
				free.ResetAt = Now() + CellInt(row, "FreeCountResetTime");
			}
			free.RemainCount--;
			free.CoolUntil = free.RemainCount == 0 ? free.ResetAt : 0;
			Send(fcPacketType.Packet_GetShopFreeProductInfoAck, w => WriteShopFree(w, free));
		}
		else if (ticket != null)
		{
			reason = REWARD_REASON.Shop_UseTicket;
			UseItem(ticket, 1, ContentsRewardType.Shop);
		}
		else
		{
			Enum.TryParse("Shop_Consume" + row["CostType"], out reason);
		}
		if (limit > 0)
		{
			if (term == null)
			{
				term = new PlayerState.ShopTermData { ProductKey = key, ResetAt = Now() + SecondsToMidnight() };
				_player.ShopTerms.Add(term);
			}
			term.BuyCount += (ushort)count;
			Send(fcPacketType.Packet_PurchaseShopTermInfoAck, w => { w.Write((byte)0); WriteShopTerm(w, term); });
		}

		uint reward_no = NewRewardNo();
		if (fixed_hero != null)
		{
			fixed_hero.RemainCount -= (ushort)count;
			AddHero(reward_no, ContentsRewardType.Shop, reason, fixed_hero.HeroKey, (ushort)count);
			Send(fcPacketType.Packet_GetShopFixedHeroProductInfoAck, w => WriteFixedHero(w, fixed_hero));
		}
		else if (jewel != null)
		{
			jewel.SoldOut = true;
			AddJewel(reward_no, ContentsRewardType.Shop, reason, jewel.JewelKey, 1);
			Send(fcPacketType.Packet_GetShopJewelProductInfoAck, w => WriteJewelProduct(w, jewel));
		}
		for (int i = 0; i < count; i++)
		{
			GrantRewardGroup(CellInt(row, "RewardGroupKey"), reward_no, ContentsRewardType.Shop, reason);
		}
		SendReward(reward_no, ContentsRewardType.Shop);
	}

	/// <summary>
	/// The cash-shop records pushed at login: the growth package, account and term pensions, limited
	/// (term) products, and whether the player has paid before.
	/// </summary>
	void PushCashShop()
	{
		PlayerState.PlayerData p = _player;
		p.CashTermPensions.RemoveAll(t => t.EndAt <= Now());
		p.CashTerms.RemoveAll(t => t.ResetAt <= Now());
		SendList(fcPacketType.Packet_GetCashShopAccountGrowthInfoListAck, p.CashGrowth, 5, WriteCashGrowth);
		SendList(fcPacketType.Packet_GetCashShopAccountPensionInfoListAck, p.CashAccountPensions, 5, WriteAccountPension);
		SendList(fcPacketType.Packet_GetCashShopTermPensionInfoListAck, p.CashTermPensions, 5, WriteTermPension);
		SendList(fcPacketType.Packet_GetCashShopTermInfoListAck, p.CashTerms, 5, WriteShopTerm);
		if (p.FirstCashBuy)
		{
			Send(fcPacketType.Packet_GetIsFirstBuyAck, w => w.Write(true));
		}
	}

	static void WriteCashGrowth(BinaryWriter w, PlayerState.CashGrowthData g)
	{
		w.Write((short)g.ProductKey);
		for (int i = 0; i < 10; i++)
		{
			w.Write(i < g.Rewarded.Count && g.Rewarded[i]);
		}
	}

	static void WriteAccountPension(BinaryWriter w, PlayerState.CashPensionData c)
	{
		w.Write((short)c.ProductKey);
		w.Write(c.RewardCount);
		w.Write(c.ProductKey == 0 ? 0L : Left(c.NextRewardAt));
	}

	static void WriteTermPension(BinaryWriter w, PlayerState.CashPensionData c)
	{
		WriteAccountPension(w, c);
		w.Write(c.ProductKey == 0 ? 0L : Left(c.EndAt));
	}

	/// <summary>
	/// Whether a cash product may be bought now: on sale, unlocked by level, and not held already (a growth
	/// package once per account, a pension while it runs, a term product up to BuyCount per term).
	/// </summary>
	bool CanBuyCash(Dictionary<string, string> row)
	{
		if (row == null || row["Active"].ToLowerInvariant() != "true" || _player.Level < CellInt(row, "UnlockLevel"))
		{
			return false;
		}
		int key = CellInt(row, "Key");
		switch (row["CashProductType"])
		{
			case "Account_Growth":
				return _player.CashGrowth.Count == 0;
			case "Account_Pension":
				return !_player.CashAccountPensions.Exists(c => c.ProductKey == key);
			case "Term_Pension":
				return !_player.CashTermPensions.Exists(c => c.ProductKey == key && c.EndAt > Now());
			case "Term":
				PlayerState.ShopTermData term = _player.CashTerms.Find(t => t.ProductKey == key && t.ResetAt > Now());
				return term == null || term.BuyCount < Math.Max(1, CellInt(row, "BuyCount"));
		}
		return true;
	}

	/// <summary>
	/// Real money, step one: the store may be asked for the product; the answer carries the payload the
	/// consume request must bring back.
	/// </summary>
	void PurchaseCashShop(short key)
	{
		Dictionary<string, string> row = SheetRow("CashShop", key);
		bool ok = CanBuyCash(row);
		int payload = 0;
		if (ok)
		{
			payload = ++_player.CashPayloadSeq;
			_player.CashPending.Add(new PlayerState.CashPendingData { Payload = payload, ProductKey = key });
		}
		Send(fcPacketType.Packet_PurchaseCashShopAck, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(_player.PlayerNo); w.Write(key); w.Write(payload); });
	}

	/// <summary>
	/// Real money, step two: the store's purchase of a pending payload is delivered (the first one also
	/// brings the first-buy present) and answered with ConsumeCashShopAck.
	/// </summary>
	void ConsumeCashShop(short key, int payload, string token)
	{
		PlayerState.CashPendingData pending = _player.CashPending.Find(c => c.Payload == payload);
		byte result = pending == null ? (byte)4 : pending.ProductKey != key ? (byte)6 : token.Length == 0 ? (byte)2 : (byte)0;
		if (result == 0)
		{
			_player.CashPending.Remove(pending);
			DeliverCash(SheetRow("CashShop", key), true);
			if (!_player.FirstCashBuy)
			{
				_player.FirstCashBuy = true;
				int present = OtherDataInt("Shop_FirstBuyPresent");
				if (present != 0)
				{
					uint reward_no = NewRewardNo();
					AddItem(reward_no, ContentsRewardType.CashShop, REWARD_REASON.Shop_FirstBuy, (uint)present, 1);
					SendReward(reward_no, ContentsRewardType.CashShop);
				}
				Send(fcPacketType.Packet_GetIsFirstBuyAck, w => w.Write(true));
			}
		}
		Send(fcPacketType.Packet_ConsumeCashShopAck, w => { w.Write(result); w.Write(_player.PlayerNo); w.Write((short)0); w.Write((byte)1); w.Write(key); w.Write(payload); });
	}

	/// <summary>
	/// A cash product for its ticket item (TicketItem_Key) instead of money.
	/// </summary>
	void UseTicketCashShop(short key, ulong item_no)
	{
		Dictionary<string, string> row = SheetRow("CashShop", key);
		PlayerState.ItemData ticket = row == null ? null : _player.Items.Find(i => i.SerialNo == item_no && i.Key == CellInt(row, "TicketItem_Key") && i.Count > 0);
		byte result = row == null ? (byte)1 : ticket == null ? (byte)2 : !CanBuyCash(row) ? (byte)3 : (byte)0;
		if (result == 0)
		{
			UseItem(ticket, 1, ContentsRewardType.CashShop);
			DeliverCash(row, false);
		}
		Send(fcPacketType.Packet_UseTicketCashShopAck, w => { w.Write(result); w.Write(key); });
	}

	/// <summary>
	/// A bought cash product: its reward group (gems bought with money count as purchase gems), and the
	/// record its type keeps (growth steps, pension days, term count), each sent as its purchase answer.
	/// </summary>
	void DeliverCash(Dictionary<string, string> row, bool paid)
	{
		PlayerState.PlayerData p = _player;
		int key = CellInt(row, "Key");
		REWARD_REASON reason = paid ? REWARD_REASON.Shop_ConsumeCash : REWARD_REASON.Shop_UseTicket;
		uint reward_no = NewRewardNo();
		foreach (Dictionary<string, string> reward in SheetRows("Reward").FindAll(x => CellInt(x, "RewardGroupKey") == CellInt(row, "RewardGroupKey") && CellInt(row, "RewardGroupKey") != 0))
		{
			if (paid && reward["RewardType"] == "Carat")
			{
				uint carat = (uint)CellInt(reward, "RewardValue");
				p.PurchaseCarat += carat;
				Send(fcPacketType.Packet_AddCaratAck, w => { WriteRewardHead(w, reward_no, ContentsRewardType.CashShop, reason); w.Write((byte)0); w.Write(carat); w.Write(0u); w.Write(p.PurchaseCarat); w.Write(p.RewardCarat); });
			}
			else
			{
				Grant(reward, reward_no, ContentsRewardType.CashShop, reason);
			}
		}
		switch (row["CashProductType"])
		{
			case "Account_Growth":
				{
					PlayerState.CashGrowthData growth = new PlayerState.CashGrowthData { ProductKey = key };
					for (int i = 0; i < 10; i++) growth.Rewarded.Add(false);
					p.CashGrowth.Add(growth);
					Send(fcPacketType.Packet_PurchaseCashShopAccountGrowthInfoAck, w => { w.Write((byte)0); WriteCashGrowth(w, growth); });
					break;
				}
			case "Account_Pension":
				{
					PlayerState.CashPensionData pension = new PlayerState.CashPensionData { ProductKey = key, NextRewardAt = Now() };
					p.CashAccountPensions.Add(pension);
					Send(fcPacketType.Packet_PurchaseCashShopAccountPensionInfoAck, w => { w.Write((byte)0); WriteAccountPension(w, pension); });
					break;
				}
			case "Term_Pension":
				{
					p.CashTermPensions.RemoveAll(c => c.ProductKey == key);
					PlayerState.CashPensionData pension = new PlayerState.CashPensionData { ProductKey = key, NextRewardAt = Now(), EndAt = Now() + CellInt(row, "BuyTerm") * 86400L };
					p.CashTermPensions.Add(pension);
					Send(fcPacketType.Packet_PurchaseCashShopTermPensionInfoAck, w => { w.Write((byte)0); WriteTermPension(w, pension); });
					break;
				}
			case "Term":
				{
					PlayerState.ShopTermData term = p.CashTerms.Find(t => t.ProductKey == key && t.ResetAt > Now());
					if (term == null)
					{
						term = new PlayerState.ShopTermData { ProductKey = key, ResetAt = Now() + Math.Max(1, CellInt(row, "BuyTerm")) * 86400L };
						p.CashTerms.RemoveAll(t => t.ProductKey == key);
						p.CashTerms.Add(term);
					}
					term.BuyCount++;
					Send(fcPacketType.Packet_PurchaseCashShopTermInfoAck, w => { w.Write((byte)0); WriteShopTerm(w, term); });
					break;
				}
		}
		SendReward(reward_no, ContentsRewardType.CashShop);
	}

	/// <summary>
	/// A growth package step (Shop_GrowthPackage row of that index): its reward group once the player has
	/// its level; 100 when already claimed, 101 when not reached or not bought.
	/// </summary>
	void GrowthReward(short key, byte step)
	{
		PlayerState.CashGrowthData growth = _player.CashGrowth.Find(g => g.ProductKey == key);
		List<Dictionary<string, string>> steps = SheetRows("OtherDataList").FindAll(row => row["Type"] == "Shop_GrowthPackage");
		Dictionary<string, string> row = step < steps.Count ? steps[step] : null;
		byte result = growth == null || row == null || step >= 10 ? (byte)101 : growth.Rewarded[step] ? (byte)100 : _player.Level < CellInt(row, "Param2") ? (byte)101 : (byte)0;
		if (result == 0)
		{
			growth.Rewarded[step] = true;
			uint reward_no = NewRewardNo();
			GrantRewardGroup(CellInt(row, "Param3"), reward_no, ContentsRewardType.CashShop, REWARD_REASON.AddReward_CashShopAccountGrowth);
			SendReward(reward_no, ContentsRewardType.CashShop);
		}
		Send(fcPacketType.Packet_GetCashShopAccountGrowthRewardAck, w => { w.Write(result); WriteCashGrowth(w, growth ?? new PlayerState.CashGrowthData { ProductKey = key }); });
	}

	/// <summary>
	/// A pension's reward of the day (DailyRewardGroupKey), once a day until DailyRewardCount days are
	/// claimed (a term pension also not past its term); the next one comes at midnight.
	/// </summary>
	void PensionReward(short key, bool term)
	{
		List<PlayerState.CashPensionData> list = term ? _player.CashTermPensions : _player.CashAccountPensions;
		PlayerState.CashPensionData pension = list.Find(c => c.ProductKey == key);
		Dictionary<string, string> row = SheetRow("CashShop", key);
		bool ok = pension != null && row != null && pension.NextRewardAt <= Now() && pension.RewardCount < CellInt(row, "DailyRewardCount") && (!term || pension.EndAt > Now());
		if (ok)
		{
			pension.RewardCount++;
			pension.NextRewardAt = Now() + SecondsToMidnight();
			uint reward_no = NewRewardNo();
			GrantRewardGroup(CellInt(row, "DailyRewardGroupKey"), reward_no, ContentsRewardType.CashShop, term ? REWARD_REASON.AddReward_CashShopTermPension : REWARD_REASON.AddReward_CashShopAccountPension);
			SendReward(reward_no, ContentsRewardType.CashShop);
		}
		PlayerState.CashPensionData info = pension ?? new PlayerState.CashPensionData { ProductKey = key };
		Send(term ? fcPacketType.Packet_GetCashShopTermPensionRewardAck : fcPacketType.Packet_GetCashShopAccountPensionRewardAck, w =>
		{
			w.Write((byte)(ok ? 0 : 1));
			if (term) WriteTermPension(w, info); else WriteAccountPension(w, info);
		});
	}

	// JewelType and ITEM_RARITY_TYPE in the order of their numbers (the shop product sends the type less one).
	static readonly string[] JewelTypes = { "None", "Emerald", "Topaz", "Ruby", "Sapphire" };
	static readonly string[] Rarities = { "None", "Common", "Magic", "Rare", "Unique" };

	// PurchaseShopAck's result codes, as fcPacket_PurchaseShopAck.result_type numbers them.
	enum PurchaseResult : byte
	{
		success = 0, failed_openDate, failed_lackOfcost, failed_exceedLimitCountHero, failed_exceedLimitCount, failed_requireUserLevel,
		failed_MaxEquipmentInventory, failed_MaxHeroInventory, failed_MaxFriendshipCost, failed_AleadyPresentedHero, failed_SelectHeroPresentedNotExist,
		failed_RequireSomeHeroGrade, failed_NotExistProduct, failed_NotBuySomeHeroGrade, failed_LackSpecialFriendshipPoint, failed_Aready_Expired_Product,
	}
}
