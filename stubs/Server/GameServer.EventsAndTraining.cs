// Stand-in for the game server: the event dungeon (and its costume shop), training stage and time leap requests, answered from the player state.
using System;
using System.Collections.Generic;
using System.IO;

public partial class GameServer
{
	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck: the player's records of the running
	/// event dungeons (EventDungeonDetailInfoListAck), whose coins the events list shows.
	/// </summary>
	void PushEventsAndTraining(PlayerState state)
	{
		List<PlayerState.EventDungeonRecord> records = _player.EventDungeons.FindAll(e => RunningEvents(state.EventDungeons).Exists(r => r.No == e.No));
		Send(fcPacketType.Packet_EventDungeonDetailInfoListAck, w =>
		{
			for (int i = 0; i < 15; i++)
			{
				WriteEventDungeonDetail(w, i < records.Count ? records[i] : new PlayerState.EventDungeonRecord());
			}
			w.Write((byte)Math.Min(records.Count, 15));
			w.Write(true);
		});
	}

	bool HandleEventsAndTraining(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_UseTimeLeapItemReq:
				UseTimeLeap(r, state);
				return true;
			case fcPacketType.Packet_StartTrainingReq:
				StartTraining(r, state);
				return true;
			case fcPacketType.Packet_EventDungeonDetailInfoReq:
				{
					ulong no = r.ReadUInt64();
					PlayerState.EventDungeonRecord record = EventDungeonRecord(state, no);
					Send(fcPacketType.Packet_EventDungeonDetailInfoAck, w => { w.Write(record == null ? (byte)100 : (byte)0); WriteEventDungeonDetail(w, record ?? new PlayerState.EventDungeonRecord { No = no }); });
					return true;
				}
			case fcPacketType.Packet_SetEventDungeonDeckInfoReq:
				SetEventDungeonDeck(r, state);
				return true;
			case fcPacketType.Packet_StartEventDungeonReq:
				StartEventDungeon(r, state);
				return true;
			case fcPacketType.Packet_ReceiveEventDungeonRewardReq:
				ReceiveEventDungeonReward(r, state);
				return true;
			case fcPacketType.Packet_PurchaseEventDungeonShopReq:
				PurchaseEventDungeonShop(r, state);
				return true;
		}
		return false;
	}

	/// <summary>
	/// UseTimeLeapItemReq: runs of a cleared stage of a type with a TimeLeapUseValue, each costing
	/// that many time leap items and the stage's stamina; each run gives the stage's gold, reward
	/// group and exp, and the exp and card exp to each hero of the chosen deck (RewardAck UseTimeLeap).
	/// </summary>
	void UseTimeLeap(BinaryReader r, PlayerState state)
	{
		ushort stage_key = r.ReadUInt16();
		byte deck = r.ReadByte();
		r.ReadByte();
		ulong item_no = r.ReadUInt64();
		uint runs = r.ReadUInt32();
		Dictionary<string, string> row = SheetRow("Stage", stage_key);
		Dictionary<string, string> use = row == null ? null : SheetRows("OtherDataList").Find(o => o["Type"] == "TimeLeapUseValue" && o["Param1"] == row["StageType"]);
		PlayerState.ItemData item = _player.Items.Find(i => i.SerialNo == item_no && i.Key == 101);
		uint items = runs * (uint)CellInt(use, "Param2");
		uint stamina = runs * (uint)CellInt(row, "StaminaValue");
		PlayerState.StageData stage = use != null && row["StageType"] == "Normal" ? state.Stage : state.FindModeStage(stage_key);
		byte result = use == null || stage == null || runs == 0 || deck >= DECK_COUNT || !StageCleared(row) ? (byte)1 : item == null || item.Count < items ? (byte)2 : _player.Stamina < stamina ? (byte)3 : (byte)0;
		if (result == 0)
		{
			item.Count -= items;
			_player.Stamina -= (ushort)stamina;
		}
		Send(fcPacketType.Packet_UseTimeLeapItemAck, w => { w.Write(result); w.Write(item_no); w.Write(item == null ? 0u : item.Count); });
		if (result != 0)
		{
			return;
		}
		SendStamina(STAMINA_NORMAL, _player.Stamina);
		uint reward_no = NewRewardNo();
		AddGold(reward_no, ContentsRewardType.UseTimeLeap, REWARD_REASON.Normal_Play, stage.RewardGold * runs);
		for (int i = 0; i < runs; i++)
		{
			GrantRewardGroup(CellInt(row, "RewardGroupKey"), reward_no, ContentsRewardType.UseTimeLeap, REWARD_REASON.Normal_Play);
		}
		AddExp(stage.RewardExp * (int)runs);
		AddHeroExp(stage.RewardExp * (int)runs, CellInt(row, "RewardCardExp") * (int)runs, HeroDeck(deck));
		stage.ClearCount += (int)runs;
		SendReward(reward_no, ContentsRewardType.UseTimeLeap);
		state.Save();
	}

	/// <summary>
	/// StartTrainingReq: a training stage, the sparring bot of the chosen grade (OtherDataList
	/// TrainingBot, B A S SS), a time limit of TrainingTimer and a deck with heroes. The bot is the
	/// stage's monster with the bot's key and an hp of the stage's times the grade plus one; the
	/// choices are kept as the player's last training.
	/// </summary>
	void StartTraining(BinaryReader r, PlayerState state)
	{
		ushort stage_key = r.ReadUInt16();
		r.ReadBoolean();
		byte deck = r.ReadByte();
		r.ReadByte();
		byte speed = r.ReadByte();
		byte mode = r.ReadByte();
		byte grade = r.ReadByte();
		byte timer = r.ReadByte();
		PlayerState.StageData stage = state.FindModeStage(stage_key);
		Dictionary<string, string> bot = grade > 3 ? null : SheetRows("OtherDataList").Find(o => o["Type"] == "TrainingBot" && o["Param1"] == new[] { "B", "A", "S", "SS" }[grade]);
		Dictionary<string, string> time = SheetRows("OtherDataList").Find(o => o["Type"] == "TrainingTimer" && CellInt(o, "Param1") == timer - 1);
		List<Fighter> heroes = PartyFighters(deck);
		byte result = stage == null || stage.Type != "Training" || bot == null || time == null ? (byte)1 : heroes.Count == 0 ? (byte)2 : (byte)0;
		_battle_no++;
		Send(fcPacketType.Packet_StartTrainingAck, w => { w.Write(result); w.Write(stage_key); w.Write(speed); w.Write(mode); w.Write(grade); w.Write(timer); });
		if (result != 0)
		{
			return;
		}
		_player.Training = new PlayerState.TrainingData { Mode = mode, Grade = grade, Timer = timer };
		state.Save();
		PlayerState.StageData fight = new PlayerState.StageData { Key = stage.Key, MonsterKey = CellInt(bot, "Param2"), MonsterLevel = stage.MonsterLevel, MonsterHp = stage.MonsterHp * (grade + 1), MonsterAttack = stage.MonsterAttack, MonsterAttackSkillKey = stage.MonsterAttackSkillKey, MonsterAttackAbnormalKey = stage.MonsterAttackAbnormalKey };
		SetUpRoom(MonsterBattle(fight, heroes, () =>
		{
			stage.ClearCount++;
			Send(fcPacketType.Packet_FinishBattleAck, w => w.Write((byte)0));
		}));
	}

	/// <summary>
	/// The player's record of a running event dungeon (its deck, points, tries, coins); made on first
	/// use. Null when no event dungeon of that number runs.
	/// </summary>
	PlayerState.EventDungeonRecord EventDungeonRecord(PlayerState state, ulong no)
	{
		if (!RunningEvents(state.EventDungeons).Exists(e => e.No == no))
		{
			return null;
		}
		PlayerState.EventDungeonRecord record = _player.EventDungeons.Find(e => e.No == no);
		if (record == null)
		{
			record = new PlayerState.EventDungeonRecord { No = no };
			_player.EventDungeons.Add(record);
			state.Save();
		}
		return record;
	}

	static void WriteEventDungeonDetail(BinaryWriter w, PlayerState.EventDungeonRecord record)
	{
		w.Write(record.No);
		for (int i = 0; i < 5; i++)
		{
			w.Write(i < record.Heroes.Count ? record.Heroes[i] : 0UL);
		}
		for (int i = 0; i < 4; i++)
		{
			w.Write(i < record.Rewarded.Count && record.Rewarded[i]);
		}
		w.Write(record.Point);
		w.Write(record.PlayCount);
		w.Write(record.Coin);
	}

	/// <summary>
	/// SetEventDungeonDeckInfoReq: five heroes of the player (or empty slots), kept as the event's deck.
	/// </summary>
	void SetEventDungeonDeck(BinaryReader r, PlayerState state)
	{
		ulong no = r.ReadUInt64();
		List<ulong> heroes = new List<ulong>();
		for (int i = 0; i < 5; i++)
		{
			heroes.Add(r.ReadUInt64());
		}
		PlayerState.EventDungeonRecord record = EventDungeonRecord(state, no);
		byte result = record == null ? (byte)100 : heroes.Exists(h => h != 0 && !_player.Heroes.Exists(p => p.HeroNo == h)) ? (byte)102 : (byte)0;
		if (result == 0)
		{
			record.Heroes = heroes;
			state.Save();
		}
		Send(fcPacketType.Packet_SetEventDungeonDeckInfoAck, w =>
		{
			w.Write(result);
			w.Write(no);
			for (int i = 0; i < 5; i++)
			{
				w.Write(result == 0 ? heroes[i] : 0UL);
			}
		});
	}

	/// <summary>
	/// StartEventDungeonReq: a running event dungeon (its EventDungeon row's stage), a deck with
	/// heroes, tries left (DungeonPlayCount) and points below the last reward's. The win adds the
	/// stage's RewardPoint to the event's points (BattleEventDungeonPointAck, FinishEventDungeonAck).
	/// </summary>
	void StartEventDungeon(BinaryReader r, PlayerState state)
	{
		ulong no = r.ReadUInt64();
		bool is_restart = r.ReadBoolean();
		r.ReadBoolean();
		r.ReadByte();
		byte speed = r.ReadByte();
		PlayerState.EventDungeonRecord record = EventDungeonRecord(state, no);
		PlayerState.EventData running = RunningEvents(state.EventDungeons).Find(e => e.No == no);
		Dictionary<string, string> data = running == null ? null : SheetRow("EventDungeon", running.Key);
		ushort stage_key = (ushort)CellInt(data, "EventDungeonStageKey");
		PlayerState.StageData stage = state.FindModeStage(stage_key);
		List<Fighter> heroes = record == null ? new List<Fighter>() : DeckFighters(record.Heroes);
		byte result = record == null || data == null ? (byte)100 : stage == null ? (byte)105 : heroes.Count == 0 ? (byte)102 : record.PlayCount >= CellInt(data, "DungeonPlayCount") ? (byte)1 : record.Point >= CellInt(data, "AchievePointValue_4") ? (byte)104 : (byte)0;
		if (result == 0)
		{
			record.PlayCount++;
			state.Save();
		}
		_battle_no++;
		Send(fcPacketType.Packet_StartEventDungeonAck, w =>
		{
			w.Write(result);
			w.Write(is_restart);
			w.Write(no);
			w.Write(stage_key);
			w.Write(record == null ? 0 : record.Point);
			w.Write(record == null ? (short)0 : record.PlayCount);
			w.Write(speed);
		});
		if (result != 0)
		{
			return;
		}
		SetUpRoom(MonsterBattle(stage, heroes, () =>
		{
			int point = CellInt(SheetRow("Stage", stage_key), "RewardPoint");
			record.Point += point;
			stage.ClearCount++;
			Send(fcPacketType.Packet_BattleEventDungeonPointAck, w => { w.Write(point); w.Write(record.Point); });
			Send(fcPacketType.Packet_FinishEventDungeonAck, w => { w.Write((byte)0); w.Write(point); w.Write(record.Point); });
		}));
	}

	/// <summary>
	/// ReceiveEventDungeonRewardReq: a point reward of the event (index 0-3) not taken yet whose
	/// AchievePointValue the event's points reach; its event coins are kept with the event and its
	/// RewardGroupKey granted (RewardAck EventDungeon).
	/// </summary>
	void ReceiveEventDungeonReward(BinaryReader r, PlayerState state)
	{
		ulong no = r.ReadUInt64();
		byte index = r.ReadByte();
		PlayerState.EventDungeonRecord record = EventDungeonRecord(state, no);
		PlayerState.EventData running = RunningEvents(state.EventDungeons).Find(e => e.No == no);
		Dictionary<string, string> data = running == null ? null : SheetRow("EventDungeon", running.Key);
		string n = (index + 1).ToString();
		byte result = record == null || data == null ? (byte)100 : index > 3 || (index < record.Rewarded.Count && record.Rewarded[index]) || record.Point < CellInt(data, "AchievePointValue_" + n) ? (byte)1 : (byte)0;
		if (result == 0)
		{
			while (record.Rewarded.Count < 4)
			{
				record.Rewarded.Add(false);
			}
			record.Rewarded[index] = true;
			record.Coin += CellInt(data, "EventCoinValue_" + n);
		}
		Send(fcPacketType.Packet_ReceiveEventDungeonRewardAck, w =>
		{
			w.Write(result);
			w.Write(no);
			for (int i = 0; i < 4; i++)
			{
				w.Write(record != null && i < record.Rewarded.Count && record.Rewarded[i]);
			}
			w.Write(record == null ? 0 : record.Coin);
		});
		if (result != 0)
		{
			return;
		}
		uint reward_no = NewRewardNo();
		GrantRewardGroup(CellInt(data, "RewardGroupKey_" + n), reward_no, ContentsRewardType.EventDungeon, REWARD_REASON.EventDungeon_PointReward);
		SendReward(reward_no, ContentsRewardType.EventDungeon);
		state.Save();
	}

	/// <summary>
	/// PurchaseEventDungeonShopReq: a CostumeShop row of a running event dungeon whose EventCoinValue
	/// the event's coins cover; the coins are taken and the row's costume given to its hero.
	/// </summary>
	void PurchaseEventDungeonShop(BinaryReader r, PlayerState state)
	{
		ulong no = r.ReadUInt64();
		int shop_key = r.ReadInt32();
		r.ReadInt32();
		PlayerState.EventDungeonRecord record = EventDungeonRecord(state, no);
		PlayerState.EventData running = RunningEvents(state.EventDungeons).Find(e => e.No == no);
		Dictionary<string, string> shop = running == null ? null : SheetRows("CostumeShop").Find(row => CellInt(row, "Key") == shop_key && CellInt(row, "EventDungeonKey") == running.Key);
		int price = CellInt(shop, "EventCoinValue");
		ushort hero_key = (ushort)CellInt(shop, "CharacterKey");
		int costume_key = CellInt(shop, "CostumeKey");
		byte result = record == null || shop == null ? (byte)100 : record.Coin < price ? (byte)104 : (byte)0;
		if (result == 0)
		{
			record.Coin -= price;
			_player.Costumes.Add(new PlayerState.CostumeData { HeroKey = hero_key, CostumeKey = costume_key });
			state.Save();
		}
		Send(fcPacketType.Packet_PurchaseEventDungeonShopAck, w =>
		{
			w.Write(result);
			w.Write(no);
			w.Write(shop_key);
			w.Write(result == 0 ? costume_key : 0);
			w.Write(result == 0 ? hero_key : (ushort)0);
			w.Write(record == null ? 0 : record.Coin);
		});
	}
}
