// Stand-in for the game server: the shared answers (the inventory pushed at login, grants with their RewardAck, a won stage's record, reward and level-up), answered from the player state and the game's data sheets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public partial class GameServer
{
	static readonly Random s_random = new Random();

	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushShared(PlayerState state)
	{
		PlayerState.PlayerData p = _player;
		SendList(fcPacketType.Packet_GetItemListAck, p.Items, 20, WriteItem);
		SendList(fcPacketType.Packet_GetEquipmentListAck, p.Equipments, 20, WriteEquipment);
		SendList(fcPacketType.Packet_GetCostumeListAck, p.Costumes, 5, WriteCostume);
		SendList(fcPacketType.Packet_GetJewelListAck, p.Jewels, 10, WriteJewel);
	}

	/// <summary>
	/// The battle's own requests (speed, auto play, targets, skills, retreat) are answered with the
	/// request's numbers, which the client then applies.
	/// </summary>
	bool HandleShared(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_SetBattleSpeedReq:
				{
					byte speed = r.ReadByte();
					Send(fcPacketType.Packet_SetBattleSpeedAck, w => w.Write(speed));
					return true;
				}
			case fcPacketType.Packet_UseAutoPlayReq:
				{
					byte auto_play = r.ReadByte();
					Send(fcPacketType.Packet_UseAutoPlayAck, w => w.Write(auto_play));
					return true;
				}
			case fcPacketType.Packet_SelectTargetReq:
				{
					ushort attacker = r.ReadUInt16();
					ushort target = r.ReadUInt16();
					Send(fcPacketType.Packet_SelectTargetAck, w => { w.Write(attacker); w.Write(target); });
					return true;
				}
			case fcPacketType.Packet_SelectAllTargetReq:
				{
					ushort target = r.ReadUInt16();
					Send(fcPacketType.Packet_SelectAllTargetAck, w => w.Write(target));
					return true;
				}
			case fcPacketType.Packet_UseSkillReq:
				{
					ushort battle_id = r.ReadUInt16();
					Send(fcPacketType.Packet_UseSkillAck, w => { w.Write(battle_id); w.Write(false); });
					return true;
				}
			case fcPacketType.Packet_RetreatHeroReq:
				{
					ushort battle_id = r.ReadUInt16();
					Send(fcPacketType.Packet_RetreatHeroAck, w => { w.Write((byte)0); w.Write(battle_id); });
					return true;
				}
		}
		return false;
	}

	/// <summary>
	/// Sends a list in pages of fixed size: the page's entries (empty ones to fill it), the count
	/// used and whether this page is the last.
	/// </summary>
	void SendList<T>(fcPacketType type, List<T> list, int page, Action<BinaryWriter, T> write) where T : new()
	{
		for (int start = 0; start == 0 || start < list.Count; start += page)
		{
			int count = Math.Min(page, list.Count - start);
			bool last = start + page >= list.Count;
			Send(type, w =>
			{
				for (int i = 0; i < page; i++)
				{
					write(w, i < count ? list[start + i] : new T());
				}
				w.Write((byte)count);
				w.Write(last);
			});
		}
	}

	static void WriteItem(BinaryWriter w, PlayerState.ItemData i)
	{
		w.Write(i.SerialNo);
		w.Write(i.Key);
		w.Write(i.Status);
		w.Write(i.Count);
	}

	static void WriteStats(BinaryWriter w, List<PlayerState.StatData> stats, int slots)
	{
		for (int i = 0; i < slots; i++)
		{
			w.Write(i < stats.Count ? stats[i].Type : (byte)0);
			w.Write(i < stats.Count ? stats[i].Value : 0f);
		}
	}

	static void WriteEquipment(BinaryWriter w, PlayerState.EquipmentData e)
	{
		w.Write(e.SerialNo);
		w.Write(e.Key);
		w.Write(e.HeroNo);
		w.Write(e.Grade);
		w.Write(e.Level);
		WriteStats(w, e.Stats, 4);
		WriteStats(w, e.AddStats, 3);
	}

	static void WriteJewel(BinaryWriter w, PlayerState.JewelData j)
	{
		w.Write(j.JewelNo);
		w.Write(j.Key);
		w.Write(j.HeroKey);
		w.Write(j.CostumeKey);
		w.Write(j.Grade);
		for (int i = 0; i < 4; i++)
		{
			w.Write(i < j.SkillLevels.Count ? j.SkillLevels[i] : (byte)0);
		}
		WriteStats(w, j.Stats, 4);
	}

	static void WriteCostume(BinaryWriter w, PlayerState.CostumeData c)
	{
		w.Write(c.HeroKey);
		w.Write(c.CostumeKey);
		w.Write(c.SlotNo);
		w.Write(c.JewelNo);
	}

	static void WriteHero(BinaryWriter w, PlayerState.HeroData h)
	{
		w.Write(h.HeroNo);
		w.Write(h.HeroKey);
		w.Write(h.Grade);
		w.Write(h.Level);
		w.Write(h.Exp);
		w.Write(h.CardLevel);
		w.Write(h.CardExp);
		w.Write(h.CardCount);
		w.Write(h.CostumeViewOption);
	}

	/// <summary>
	/// The rows of the game's data sheet Assets/Source/GameData/NAME.tsv, each a column name to cell
	/// map; none when the sheet has no file.
	/// </summary>
	public static List<Dictionary<string, string>> SheetRows(string name)
	{
		List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
		string path = Path.Combine(Program.s_assets ?? "", "Source", "GameData", name + ".tsv");
		if (!File.Exists(path))
		{
			return rows;
		}
		string[] columns = null;
		bool types_read = false;
		foreach (string line in File.ReadAllLines(path))
		{
			if (line.Trim().Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			string[] cells = line.TrimEnd('\r').Split('\t');
			if (columns == null)
			{
				columns = cells;
			}
			else if (!types_read)
			{
				types_read = true;
			}
			else
			{
				Dictionary<string, string> row = new Dictionary<string, string>();
				for (int i = 0; i < columns.Length; i++)
				{
					row[columns[i]] = i < cells.Length ? cells[i] : "";
				}
				rows.Add(row);
			}
		}
		return rows;
	}

	/// <summary>
	/// The row of a data sheet with this Key, or null.
	/// </summary>
	public static Dictionary<string, string> SheetRow(string name, int key)
	{
		return SheetRows(name).Find(row => CellInt(row, "Key") == key);
	}

	/// <summary>
	/// A cell as a number; 0 when the row, the column or the number is missing.
	/// </summary>
	public static int CellInt(Dictionary<string, string> row, string column)
	{
		return (int)CellFloat(row, column);
	}

	public static float CellFloat(Dictionary<string, string> row, string column)
	{
		string cell;
		float value;
		return row != null && row.TryGetValue(column, out cell) && float.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
	}

	/// <summary>
	/// The next reward number: the grants of one reward carry it and its RewardAck closes them.
	/// </summary>
	uint NewRewardNo()
	{
		return ++_player.LastRewardNo;
	}

	/// <summary>
	/// A serial number that none of the player's items, equipment and jewels holds.
	/// </summary>
	ulong NewSerialNo()
	{
		ulong last = 0;
		_player.Items.ForEach(i => last = Math.Max(last, i.SerialNo));
		_player.Equipments.ForEach(e => last = Math.Max(last, e.SerialNo));
		_player.Jewels.ForEach(j => last = Math.Max(last, j.JewelNo));
		return last + 1;
	}

	static void WriteRewardHead(BinaryWriter w, uint reward_no, ContentsRewardType type, REWARD_REASON reason)
	{
		w.Write(reward_no);
		w.Write((int)type);
		w.Write((ushort)reason);
	}

	/// <summary>
	/// Grants gold and sends AddGoldAck.
	/// </summary>
	void AddGold(uint reward_no, ContentsRewardType type, REWARD_REASON reason, uint gold)
	{
		_player.Gold += gold;
		Send(fcPacketType.Packet_AddGoldAck, w => { WriteRewardHead(w, reward_no, type, reason); w.Write((byte)0); w.Write(gold); w.Write(_player.Gold); });
	}

	/// <summary>
	/// Grants reward carat and sends AddCaratAck.
	/// </summary>
	void AddCarat(uint reward_no, ContentsRewardType type, REWARD_REASON reason, uint carat)
	{
		_player.RewardCarat += carat;
		Send(fcPacketType.Packet_AddCaratAck, w =>
		{
			WriteRewardHead(w, reward_no, type, reason);
			w.Write((byte)0);
			w.Write(0u);
			w.Write(carat);
			w.Write(_player.PurchaseCarat);
			w.Write(_player.RewardCarat);
		});
	}

	/// <summary>
	/// Grants count of an item (added to the stack of that key) and sends AddItemAck with the new total.
	/// </summary>
	void AddItem(uint reward_no, ContentsRewardType type, REWARD_REASON reason, uint key, uint count)
	{
		PlayerState.ItemData item = _player.Items.Find(i => i.Key == key);
		if (item == null)
		{
			item = new PlayerState.ItemData { SerialNo = NewSerialNo(), Key = key };
			_player.Items.Add(item);
		}
		item.Count += count;
		Send(fcPacketType.Packet_AddItemAck, w => { WriteRewardHead(w, reward_no, type, reason); w.Write((byte)0); WriteItem(w, item); });
	}

	/// <summary>
	/// Grants a hero: a new one at grade and level 1, or count cards of one the player has; sends AddHeroAck.
	/// </summary>
	void AddHero(uint reward_no, ContentsRewardType type, REWARD_REASON reason, ushort hero_key, ushort count)
	{
		PlayerState.HeroData hero = _player.Heroes.Find(h => h.HeroKey == hero_key);
		if (hero == null)
		{
			ulong last = 0;
			_player.Heroes.ForEach(h => last = Math.Max(last, h.HeroNo));
			hero = new PlayerState.HeroData { HeroNo = last + 1, HeroKey = hero_key, Grade = 1, Level = 1 };
			_player.Heroes.Add(hero);
		}
		else
		{
			hero.CardCount += count;
		}
		Send(fcPacketType.Packet_AddHeroAck, w => { WriteRewardHead(w, reward_no, type, reason); WriteHero(w, hero); w.Write(0u); });
	}

	/// <summary>
	/// Grants a new jewel with the skill levels (Skill_1..Skill_4) and stats of its JewelSkillStat group and sends AddJewelAck.
	/// </summary>
	void AddJewel(uint reward_no, ContentsRewardType type, REWARD_REASON reason, int key, byte grade)
	{
		PlayerState.JewelData jewel = new PlayerState.JewelData { JewelNo = NewSerialNo(), Key = key, Grade = grade, SkillLevels = { 0, 0, 0, 0 } };
		Dictionary<string, string> jewel_row = SheetRow("Jewel", key);
		foreach (Dictionary<string, string> row in SheetRows("JewelSkillStat").FindAll(l => jewel_row != null && l["GroupKey"] == jewel_row["JewelSkillStatGroupKey"]))
		{
			int slot = "1234".IndexOf(row["SkillStatType"][row["SkillStatType"].Length - 1]);
			if (slot >= 0)
			{
				jewel.SkillLevels[slot] += byte.Parse(row["SkillValue"]);
			}
			else
			{
				jewel.Stats.Add(new PlayerState.StatData { Value = CellFloat(row, "StatValue") });
			}
		}
		_player.Jewels.Add(jewel);
		Send(fcPacketType.Packet_AddJewelAck, w => { WriteRewardHead(w, reward_no, type, reason); WriteJewel(w, jewel); });
	}

	/// <summary>
	/// Grants a new piece of equipment at level 1 and sends AddEquipmetAck.
	/// </summary>
	void AddEquipment(uint reward_no, ContentsRewardType type, REWARD_REASON reason, int key, byte grade)
	{
		PlayerState.EquipmentData equipment = new PlayerState.EquipmentData { SerialNo = NewSerialNo(), Key = key, Grade = grade, Level = 1 };
		_player.Equipments.Add(equipment);
		Send(fcPacketType.Packet_AddEquipmetAck, w => { WriteRewardHead(w, reward_no, type, reason); w.Write((byte)0); WriteEquipment(w, equipment); });
	}

	/// <summary>
	/// Grants a hero's costume and sends AddCostumeAck.
	/// </summary>
	void AddCostume(uint reward_no, ContentsRewardType type, REWARD_REASON reason, int costume_key, ushort hero_key)
	{
		_player.Costumes.Add(new PlayerState.CostumeData { HeroKey = hero_key, CostumeKey = costume_key });
		Send(fcPacketType.Packet_AddCostumeAck, w => { WriteRewardHead(w, reward_no, type, reason); w.Write(costume_key); w.Write(hero_key); });
	}

	/// <summary>
	/// Sends RewardAck: the client shows what the grants of reward_no brought, as the content type
	/// wants (a reward list popup, a card pluck, the battle result, a level-up popup).
	/// </summary>
	void SendReward(uint reward_no, ContentsRewardType type)
	{
		Send(fcPacketType.Packet_RewardAck, w => { w.Write(reward_no); w.Write((int)type); });
	}

	/// <summary>
	/// Grants the rows of a Reward group (one row of each GroupNum, drawn by GroupRate) through the
	/// helpers above; the caller sends the RewardAck.
	/// </summary>
	void GrantRewardGroup(int group_key, uint reward_no, ContentsRewardType type, REWARD_REASON reason)
	{
		List<Dictionary<string, string>> rows = SheetRows("Reward").FindAll(row => group_key != 0 && CellInt(row, "RewardGroupKey") == group_key);
		while (rows.Count > 0)
		{
			int group_num = CellInt(rows[0], "GroupNum");
			List<Dictionary<string, string>> choices = rows.FindAll(row => CellInt(row, "GroupNum") == group_num);
			rows.RemoveAll(row => CellInt(row, "GroupNum") == group_num);
			Dictionary<string, string> pick = choices[choices.Count - 1];
			float roll = (float)s_random.NextDouble() * choices.ConvertAll(row => CellFloat(row, "GroupRate")).Sum();
			foreach (Dictionary<string, string> row in choices)
			{
				roll -= CellFloat(row, "GroupRate");
				if (roll < 0f)
				{
					pick = row;
					break;
				}
			}
			Grant(pick, reward_no, type, reason);
		}
	}

	void Grant(Dictionary<string, string> row, uint reward_no, ContentsRewardType type, REWARD_REASON reason)
	{
		fcE_REWARD_TYPE reward_type;
		Enum.TryParse(row["RewardType"], true, out reward_type);
		int value = Math.Max(1, CellInt(row, "RewardValue"));
		int key = CellInt(row, "RewardKey");
		switch (reward_type)
		{
			case fcE_REWARD_TYPE.Gold:
				AddGold(reward_no, type, reason, (uint)value);
				break;
			case fcE_REWARD_TYPE.Carat:
				AddCarat(reward_no, type, reason, (uint)value);
				break;
			case fcE_REWARD_TYPE.Item_Key:
				AddItem(reward_no, type, reason, (uint)key, (uint)value);
				break;
			case fcE_REWARD_TYPE.Hero_Key:
				AddHero(reward_no, type, reason, (ushort)key, (ushort)value);
				break;
			case fcE_REWARD_TYPE.Equipment_Key:
				for (int i = 0; i < value; i++)
				{
					AddEquipment(reward_no, type, reason, key, 1);
				}
				break;
			case fcE_REWARD_TYPE.Jewel_Key:
				for (int i = 0; i < value; i++)
				{
					AddJewel(reward_no, type, reason, key, 1);
				}
				break;
			case fcE_REWARD_TYPE.Costume_Key:
				AddCostume(reward_no, type, reason, key, (ushort)CellInt(SheetRows("HeroCostume").Find(c => CellInt(c, "CostumeKey") == key), "CharacterKey"));
				break;
			default:
				Program.Log("reward " + row["RewardType"] + " of group " + row["RewardGroupKey"] + " is not granted by the stand-in");
				break;
		}
	}

	/// <summary>
	/// Adds player exp and sends SetPlayerLevelAndExpAck; each level passed (the PlayerLevelUp row's
	/// AccExp) then gets its own reward number, the row's talent points (SetTalentPointAck), its reward group
	/// and a RewardAck of PlayerLevelUp.
	/// </summary>
	void AddExp(int exp)
	{
		int first_level = _player.Level;
		Dictionary<string, string> row;
		_player.Exp += exp;
		while ((row = SheetRow("PlayerLevelUp", _player.Level)) != null && CellInt(row, "AccExp") > 0 && _player.Exp >= CellInt(row, "AccExp") && SheetRow("PlayerLevelUp", _player.Level + 1) != null)
		{
			_player.Level++;
		}
		Send(fcPacketType.Packet_SetPlayerLevelAndExpAck, w => { w.Write(_player.Level); w.Write(_player.Exp); });
		for (int level = first_level + 1; level <= _player.Level; level++)
		{
			uint reward_no = NewRewardNo();
			_player.TalentPoint += CellInt(SheetRow("PlayerLevelUp", level), "RewardTalentPoint");
			Send(fcPacketType.Packet_SetTalentPointAck, w => { WriteRewardHead(w, reward_no, ContentsRewardType.PlayerLevelUp, REWARD_REASON.PlayerLevelUp); w.Write((uint)_player.TalentPoint); });
			GrantRewardGroup(CellInt(SheetRow("PlayerLevelUp", level), "RewardGroupKey"), reward_no, ContentsRewardType.PlayerLevelUp, REWARD_REASON.PlayerLevelUp);
			SendReward(reward_no, ContentsRewardType.PlayerLevelUp);
		}
	}

	/// <summary>
	/// A won stage: a Normal stage moves the player's record of its continent on to NextStageKey and
	/// sends StageRecordAck; then gold, the stage's RewardGroupKey and exp are granted under the
	/// stage type's content, and its RewardAck closes them. Sent before FinishBattleAck, which starts
	/// the result screen that shows them.
	/// </summary>
	void WinStage(ushort stage_key, uint gold, int exp)
	{
		Dictionary<string, string> stage = SheetRow("Stage", stage_key);
		string stage_type = stage != null ? stage["StageType"] : "";
		if (stage_type == "Normal")
		{
			AdvanceStageRecord(stage);
			FindRegionBoss(stage);
		}
		ContentsRewardType type;
		REWARD_REASON reason;
		switch (stage_type)
		{
			case "Arena": type = ContentsRewardType.Arena; reason = REWARD_REASON.Arena_Play; break;
			case "Adventure": type = ContentsRewardType.Adventure; reason = REWARD_REASON.Adventure_Play; break;
			case "Outpost": type = ContentsRewardType.Outpost; reason = REWARD_REASON.Outpost_Play; break;
			case "HeroStory": type = ContentsRewardType.HeroStory; reason = REWARD_REASON.HeroStory; break;
			case "RegionBoss": type = ContentsRewardType.RegionBoss; reason = REWARD_REASON.RegionBoss_Play; break;
			case "Tutorial": type = ContentsRewardType.Tutorial; reason = REWARD_REASON.Tutorial_Play; break;
			case "NotoriousBoss": type = ContentsRewardType.NotoriousBoss; reason = REWARD_REASON.Notorious_Play; break;
			case "WorldBoss": type = ContentsRewardType.WorldBoss; reason = REWARD_REASON.WorldBoss_Play; break;
			default: type = ContentsRewardType.Normal; reason = REWARD_REASON.Normal_Play; break;
		}
		uint reward_no = NewRewardNo();
		if (gold > 0)
		{
			AddGold(reward_no, type, reason, gold);
		}
		GrantRewardGroup(CellInt(stage, "RewardGroupKey"), reward_no, type, reason);
		AddExp(exp);
		AddHeroExp(exp, CellInt(stage, "RewardCardExp"));
		SendReward(reward_no, type);
	}

	void AdvanceStageRecord(Dictionary<string, string> stage)
	{
		byte continent = (byte)CellInt(stage, "ContinentGroupKey");
		PlayerState.RecordData record = _player.StageRecords.Find(rec => rec.Continent == continent);
		if (record == null)
		{
			record = new PlayerState.RecordData { Continent = continent, Difficulty = 1, Region = 1 };
			_player.StageRecords.Add(record);
		}
		if (!record.Clear && record.Difficulty == CellInt(stage, "Difficulty") && record.Region == CellInt(stage, "RegionGroupKey") && record.Stage == CellInt(stage, "SectorIndex"))
		{
			Dictionary<string, string> next = SheetRow("Stage", CellInt(stage, "NextStageKey"));
			if (next != null && CellInt(next, "ContinentGroupKey") == continent)
			{
				record.Difficulty = (byte)CellInt(next, "Difficulty");
				record.Region = (byte)CellInt(next, "RegionGroupKey");
				record.Stage = (byte)CellInt(next, "SectorIndex");
			}
			else
			{
				record.Clear = true;
			}
		}
		Send(fcPacketType.Packet_StageRecordAck, w => { w.Write(record.Continent); w.Write(record.Difficulty); w.Write(record.Region); w.Write(record.Stage); w.Write(record.Clear); w.Write((byte)1); });
	}
}
