// Stand-in for the game server: the hero requests, answered from the player state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public partial class GameServer
{
	const int DECK_COUNT = 5;
	const int DECK_SLOTS = 5;
	// EquipmentStatType's names in its order (the wire's stat type byte).
	static readonly string[] EQUIPMENT_STATS = { "Attack", "MagicAttack", "Defense", "ResMagic", "Hp", "AttackSpeed", "MoveSpeed", "CriticalRate", "DodgeRate",
		"BlockRate", "CoolDownSpeed", "ResCCRate", "ResDebuffRate", "ResPoison", "ResFire", "ResIce", "ResLightning", "RecoveryRate" };

	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushHeroes(PlayerState state)
	{
		Send(fcPacketType.Packet_GetHeroDeckListAck, w =>
		{
			for (int d = 0; d < DECK_COUNT; d++)
			{
				for (int i = 0; i < DECK_SLOTS; i++)
				{
					w.Write(HeroDeck(d)[i]);
				}
			}
		});
		SendPages(fcPacketType.Packet_GetHeroSkillListAck, _player.HeroSkills, 30, 8 + 4 + 1, (w, s) => { w.Write(s.HeroNo); w.Write(s.SkillKey); w.Write(s.Level); }, w => w.Write(true));
	}

	/// <summary>
	/// A list in pages of a fixed number of slots (unused slots zero), each page followed by its
	/// count and then the page's last fields.
	/// </summary>
	void SendPages<T>(fcPacketType type, List<T> list, int slots, int slot_size, Action<BinaryWriter, T> write, Action<BinaryWriter> tail)
	{
		for (int start = 0; start == 0 || start < list.Count; start += slots)
		{
			int count = Math.Min(slots, list.Count - start);
			Send(type, w =>
			{
				for (int i = 0; i < count; i++)
				{
					write(w, list[start + i]);
				}
				w.Write(new byte[(slots - count) * slot_size]);
				w.Write((byte)count);
				tail(w);
			});
		}
	}

	/// <summary>
	/// A normal deck of this player (or of owner) as saved; a player who never saved one fights with the first heroes in deck 1.
	/// </summary>
	ulong[] HeroDeck(int index, PlayerState.PlayerData owner = null)
	{
		PlayerState.PlayerData p = owner ?? _player;
		while (p.HeroDecks.Count < DECK_COUNT)
		{
			ulong[] deck = new ulong[DECK_SLOTS];
			for (int i = 0; p.HeroDecks.Count == 0 && i < DECK_SLOTS && i < p.Heroes.Count; i++)
			{
				deck[i] = p.Heroes[i].HeroNo;
			}
			p.HeroDecks.Add(deck);
		}
		return p.HeroDecks[index];
	}

	/// <summary>
	/// The highest hero level of a grade (OtherDataList HeroLevelLimit).
	/// </summary>
	static int LevelLimit(byte grade)
	{
		Dictionary<string, string> row = SheetRows("OtherDataList").Find(l => l["Type"] == "HeroLevelLimit" && l["Param1"] == grade.ToString());
		return row == null ? int.MaxValue : int.Parse(row["Param2"]);
	}

	/// <summary>
	/// The level a hero's (or its card's) accumulated exp reaches by the HeroLevelUp (CardLevelUp) rows of
	/// its rarity; a hero stops at its grade's level limit.
	/// </summary>
	static ushort ExpLevel(PlayerState.HeroData hero, int exp, bool card)
	{
		string rarity = SheetRow("Hero", hero.HeroKey)["HeroRarity"];
		int limit = card ? int.MaxValue : LevelLimit(hero.Grade);
		ushort level = 1;
		foreach (Dictionary<string, string> row in SheetRows(card ? "CardLevelUp" : "HeroLevelUp"))
		{
			int row_level = int.Parse(row[card ? "CardLevel" : "HeroLevel"]);
			if (row["HeroRarity"] == rarity && row_level < limit && exp >= int.Parse(row[card ? "CardAccExp" : "AccExp"]))
			{
				level = (ushort)Math.Max(level, row_level + 1);
			}
		}
		return level;
	}

	/// <summary>
	/// A won battle's heroes (or a deck's) each gain exp and card exp, level up by them (the hero never down, as a seed level may pass its exp)
	/// and are sent in SetHerosLevelExpAck and SetCardsLevelExpAck (twenty slots each).
	/// </summary>
	void AddHeroExp(int exp, int card_exp, ulong[] deck = null)
	{
		List<PlayerState.HeroData> heroes = _player.Heroes.FindAll(h => deck == null ? _battle.Heroes.Exists(f => f.No == h.HeroNo) : Array.IndexOf(deck, h.HeroNo) >= 0);
		foreach (PlayerState.HeroData hero in heroes)
		{
			hero.Exp += exp;
			hero.Level = Math.Max(hero.Level, ExpLevel(hero, hero.Exp, false));
			hero.CardExp += card_exp;
			hero.CardLevel = ExpLevel(hero, hero.CardExp, true);
		}
		foreach (bool card in new[] { false, true })
		{
			Send(card ? fcPacketType.Packet_SetCardsLevelExpAck : fcPacketType.Packet_SetHerosLevelExpAck, w =>
			{
				for (int i = 0; i < 20; i++)
				{
					w.Write(i < heroes.Count ? heroes[i].HeroNo : 0UL);
					w.Write(i < heroes.Count ? card ? heroes[i].CardLevel : heroes[i].Level : (ushort)0);
					w.Write(i < heroes.Count ? card ? heroes[i].CardExp : heroes[i].Exp : 0);
				}
			});
		}
	}

	static string EquipmentType(int key)
	{
		Dictionary<string, string> row = SheetRow("Equipment", key);
		return row == null ? "" : row["EquipmentType"];
	}

	bool HandleHeroes(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_SetHeroDeckReq:
				{
					byte deck_type = r.ReadByte();
					ulong[] heroes = new ulong[DECK_SLOTS];
					for (int i = 0; i < DECK_SLOTS; i++)
					{
						heroes[i] = r.ReadUInt64();
					}
					bool ok = deck_type < DECK_COUNT && Array.TrueForAll(heroes, no => no == 0 || _player.Heroes.Exists(h => h.HeroNo == no));
					if (ok)
					{
						heroes.CopyTo(HeroDeck(deck_type), 0);
						state.Save();
					}
					Send(fcPacketType.Packet_SetHeroDeckAck, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(deck_type); });
					return true;
				}
			case fcPacketType.Packet_SetAdventureDeckInfoReq:
			case fcPacketType.Packet_SetArenaDeckInfoReq:
			case fcPacketType.Packet_SetWorldBossDeckInfoReq:
				{
					List<ulong> heroes = new List<ulong>();
					for (int i = 0; i < 10; i++)
					{
						ulong no = r.ReadUInt64();
						heroes.Add(_player.Heroes.Exists(h => h.HeroNo == no) ? no : 0UL);
					}
					if (type == fcPacketType.Packet_SetAdventureDeckInfoReq)
					{
						_player.AdventureDeck = heroes;
					}
					else if (type == fcPacketType.Packet_SetArenaDeckInfoReq)
					{
						_player.ArenaDeck = heroes;
					}
					else
					{
						_player.WorldBossDeck = heroes;
					}
					state.Save();
					Send(type + 1, w => w.Write((byte)0));
					return true;
				}
			case fcPacketType.Packet_UseExpPotionItemReq:
			case fcPacketType.Packet_UseCardExpPotionItemReq:
				{
					ulong item_no = r.ReadUInt64();
					ulong hero_no = r.ReadUInt64();
					bool card = type == fcPacketType.Packet_UseCardExpPotionItemReq;
					PlayerState.ItemData item = _player.Items.Find(i => i.SerialNo == item_no);
					PlayerState.HeroData hero = _player.Heroes.Find(h => h.HeroNo == hero_no);
					Dictionary<string, string> item_row = item == null ? null : SheetRow("Item", (int)item.Key);
					bool ok = hero != null && item != null && item.Count > 0 && item_row != null && item_row["ItemType"] == (card ? "CardExpPotion" : "ExpPotion");
					if (ok)
					{
						int exp = (card ? hero.CardExp : hero.Exp) + int.Parse(item_row["ExpValue"]);
						ushort level = ExpLevel(hero, exp, card);
						item.Count--;
						if (card)
						{
							hero.CardExp = exp;
							hero.CardLevel = level;
						}
						else
						{
							hero.Exp = exp;
							hero.Level = level;
						}
						state.Save();
					}
					Send(type + 1, w =>
					{
						w.Write((byte)(ok ? 0 : 1));
						w.Write(item_no);
						w.Write(item == null ? 0u : item.Count);
						w.Write(hero_no);
						w.Write(hero == null ? (ushort)0 : card ? hero.CardLevel : hero.Level);
						w.Write(hero == null ? 0 : card ? hero.CardExp : hero.Exp);
					});
					return true;
				}
			case fcPacketType.Packet_UseJokerItemReq:
				{
					ulong hero_no = r.ReadUInt64();
					ulong item_no = r.ReadUInt64();
					uint count = r.ReadUInt32();
					PlayerState.ItemData item = _player.Items.Find(i => i.SerialNo == item_no);
					PlayerState.HeroData hero = _player.Heroes.Find(h => h.HeroNo == hero_no);
					bool ok = hero != null && item != null && count > 0 && item.Count >= count;
					if (ok)
					{
						item.Count -= count;
						hero.CardCount += (ushort)count;
						state.Save();
					}
					Send(fcPacketType.Packet_UseJokerItemAck, w =>
					{
						w.Write((byte)(ok ? 0 : 1));
						w.Write(item_no);
						w.Write(item == null ? 0u : item.Count);
						w.Write(hero_no);
						w.Write(hero == null ? (ushort)0 : hero.CardCount);
					});
					return true;
				}
			case fcPacketType.Packet_UpgradeHeroReq:
				{
					ulong hero_no = r.ReadUInt64();
					int cost_gold = r.ReadInt32();
					ushort card_count = r.ReadUInt16();
					PlayerState.HeroData hero = _player.Heroes.Find(h => h.HeroNo == hero_no);
					bool ok = hero != null && cost_gold >= 0 && _player.Gold >= cost_gold && hero.CardCount >= card_count;
					if (ok)
					{
						_player.Gold -= (uint)cost_gold;
						hero.CardCount -= card_count;
						hero.Grade++;
						state.Save();
					}
					Send(fcPacketType.Packet_UpgradeHeroAck, w =>
					{
						w.Write((byte)(ok ? 0 : 1));
						w.Write(_player.Gold);
						WriteHero(w, hero ?? new PlayerState.HeroData());
					});
					return true;
				}
			case fcPacketType.Packet_AttachEquipmentReq:
			case fcPacketType.Packet_AttachEquipmentListReq:
				{
					bool list = type == fcPacketType.Packet_AttachEquipmentListReq;
					int count = list ? 4 : 1;
					ulong[] attach = new ulong[count], heroes = new ulong[count], detach = new ulong[count];
					bool ok = true;
					for (int i = 0; i < count; i++)
					{
						attach[i] = r.ReadUInt64();
						heroes[i] = r.ReadUInt64();
						if (attach[i] == 0)
						{
							continue;
						}
						PlayerState.EquipmentData e = _player.Equipments.Find(x => x.SerialNo == attach[i]);
						if (e == null || !_player.Heroes.Exists(h => h.HeroNo == heroes[i]))
						{
							ok = false;
							continue;
						}
						string kind = EquipmentType(e.Key);
						PlayerState.EquipmentData worn = _player.Equipments.Find(x => x.HeroNo == heroes[i] && x != e && EquipmentType(x.Key) == kind);
						if (worn != null)
						{
							worn.HeroNo = 0;
							detach[i] = worn.SerialNo;
						}
						e.HeroNo = heroes[i];
					}
					state.Save();
					Send(type + 1, w =>
					{
						w.Write((byte)(ok ? 0 : 1));
						for (int i = 0; i < count; i++)
						{
							w.Write(attach[i]);
							w.Write(heroes[i]);
						}
						foreach (ulong no in detach)
						{
							w.Write(no);
						}
					});
					return true;
				}
			case fcPacketType.Packet_DetachEquipmentReq:
			case fcPacketType.Packet_DetachEquipmentListReq:
				{
					int count = type == fcPacketType.Packet_DetachEquipmentListReq ? 4 : 1;
					ulong[] detach = new ulong[count];
					bool ok = true;
					for (int i = 0; i < count; i++)
					{
						detach[i] = r.ReadUInt64();
						PlayerState.EquipmentData e = _player.Equipments.Find(x => x.SerialNo == detach[i]);
						if (e != null)
						{
							e.HeroNo = 0;
						}
						else if (detach[i] != 0)
						{
							ok = false;
						}
					}
					state.Save();
					Send(type + 1, w =>
					{
						w.Write((byte)(ok ? 0 : 1));
						foreach (ulong no in detach)
						{
							w.Write(no);
						}
					});
					return true;
				}
			case fcPacketType.Packet_LevelUpSkillReq:
				{
					ulong hero_no = r.ReadUInt64();
					int cost_gold = r.ReadInt32();
					int skill_key = r.ReadInt32();
					byte level = r.ReadByte();
					PlayerState.HeroSkillData skill = _player.HeroSkills.Find(s => s.HeroNo == hero_no && s.SkillKey == skill_key);
					bool ok = _player.Heroes.Exists(h => h.HeroNo == hero_no) && cost_gold >= 0 && _player.Gold >= cost_gold && (skill == null ? 1 : skill.Level) == level;
					if (ok)
					{
						if (skill == null)
						{
							skill = new PlayerState.HeroSkillData { HeroNo = hero_no, SkillKey = skill_key, Level = 1 };
							_player.HeroSkills.Add(skill);
						}
						skill.Level++;
						_player.Gold -= (uint)cost_gold;
						state.Save();
					}
					Send(fcPacketType.Packet_LevelUpSkillAck, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(hero_no); w.Write(skill_key); w.Write(ok ? skill.Level : level); w.Write(_player.Gold); });
					return true;
				}
			case fcPacketType.Packet_LevelUpEquipmentReq:
			case fcPacketType.Packet_EnhanceEquipmentReq:
				{
					bool level_up = type == fcPacketType.Packet_LevelUpEquipmentReq;
					ulong equipment_no = r.ReadUInt64();
					uint cost_gold = r.ReadUInt32();
					var sources = new List<(ulong serial_no, uint value)>();
					for (int i = 0; i < 4; i++)
					{
						ulong serial_no = r.ReadUInt64();
						uint value = r.ReadUInt32();
						if (serial_no != 0)
						{
							sources.Add((serial_no, value));
						}
					}
					PlayerState.EquipmentData e = _player.Equipments.Find(x => x.SerialNo == equipment_no);
					Dictionary<string, string> row = e == null ? null : EquipmentCostRow(e, level_up);
					bool ok = row != null && _player.Gold >= int.Parse(row["CostGold"]) && SourcesMatch(row, sources);
					if (ok)
					{
						_player.Gold -= uint.Parse(row["CostGold"]);
						foreach ((ulong serial_no, uint value) in sources)
						{
							_player.Items.Find(i => i.SerialNo == serial_no).Count -= value;
						}
						if (level_up)
						{
							e.Level++;
						}
						else
						{
							e.Grade++;
							e.Level = 1;
							AddEquipmentOption(e);
						}
						state.Save();
					}
					Send(type + 1, w =>
					{
						w.Write((byte)(ok ? 0 : 1));
						if (level_up)
						{
							w.Write(equipment_no);
							w.Write(e == null ? (byte)0 : e.Level);
							w.Write(_player.Gold);
						}
						else
						{
							w.Write(_player.Gold);
							WriteEquipment(w, e ?? new PlayerState.EquipmentData());
						}
						// Each source item with the count it has left.
						for (int i = 0; i < 4; i++)
						{
							w.Write(ok && i < sources.Count ? sources[i].serial_no : 0ul);
							w.Write(ok && i < sources.Count ? _player.Items.Find(x => x.SerialNo == sources[i].serial_no).Count : 0u);
						}
					});
					return true;
				}
			case fcPacketType.Packet_SetChangeAddStatEquipmentReq:
				{
					ulong equipment_no = r.ReadUInt64();
					uint cost_gold = r.ReadUInt32();
					PlayerState.EquipmentData e = _player.Equipments.Find(x => x.SerialNo == equipment_no);
					int cost = e == null ? -1 : OptionChangeCost(e);
					bool ok = cost >= 0 && cost == cost_gold && _player.Gold >= cost && e.AddStats.Count > 0;
					List<PlayerState.StatData> roll = new List<PlayerState.StatData>();
					if (ok)
					{
						_player.Gold -= (uint)cost;
						roll = RollOptions(e);
						_pendingOptions[equipment_no] = roll;
						state.Save();
					}
					Send(fcPacketType.Packet_SetChangeAddStatEquipmentAck, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(_player.Gold); WriteStats(w, roll, 3); });
					return true;
				}
			case fcPacketType.Packet_ChangeAddStatEquipmentReq:
				{
					ulong equipment_no = r.ReadUInt64();
					bool is_change = r.ReadBoolean();
					PlayerState.EquipmentData e = _player.Equipments.Find(x => x.SerialNo == equipment_no);
					bool ok = e != null && (!is_change || _pendingOptions.ContainsKey(equipment_no));
					if (ok && is_change)
					{
						e.AddStats = _pendingOptions[equipment_no];
						state.Save();
					}
					_pendingOptions.Remove(equipment_no);
					Send(fcPacketType.Packet_ChangeAddStatEquipmentAck, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(ok && is_change); WriteEquipment(w, e ?? new PlayerState.EquipmentData()); });
					return true;
				}
			case fcPacketType.Packet_EnhanceJewelReq:
				{
					ulong jewel_no = r.ReadUInt64();
					uint cost_gold = r.ReadUInt32();
					var sources = new List<(ulong serial_no, uint value)>();
					for (int i = 0; i < 2; i++)
					{
						ulong serial_no = r.ReadUInt64();
						uint value = r.ReadUInt32();
						if (serial_no != 0)
						{
							sources.Add((serial_no, value));
						}
					}
					PlayerState.JewelData jewel = _player.Jewels.Find(j => j.JewelNo == jewel_no);
					Dictionary<string, string> jewel_row = jewel == null ? null : SheetRow("Jewel", jewel.Key);
					Dictionary<string, string> row = jewel_row == null ? null : SheetRows("JewelEnhanceCondition").Find(l => l["GroupKey"] == jewel_row["EnhanceConditionGroupKey"] && l["UseGrade"] == jewel.Grade.ToString());
					bool ok = row != null && _player.Gold >= int.Parse(row["CostGold"]) && JewelSourcesMatch(row, sources);
					if (ok)
					{
						_player.Gold -= uint.Parse(row["CostGold"]);
						foreach ((ulong serial_no, uint value) in sources)
						{
							_player.Items.Find(i => i.SerialNo == serial_no).Count -= value;
						}
						EnhanceJewel(jewel, jewel_row);
						state.Save();
					}
					Send(fcPacketType.Packet_EnhanceJewelAck, w =>
					{
						w.Write((byte)(ok ? 0 : 1));
						w.Write(_player.Gold);
						WriteJewel(w, jewel ?? new PlayerState.JewelData());
						// Each source item with the count it has left.
						for (int i = 0; i < 2; i++)
						{
							w.Write(ok && i < sources.Count ? sources[i].serial_no : 0ul);
							w.Write(ok && i < sources.Count ? _player.Items.Find(x => x.SerialNo == sources[i].serial_no).Count : 0u);
						}
					});
					return true;
				}
		}
		return false;
	}

	/// <summary>
	/// The EquipmentLevelUp row for the piece's kind, rarity, grade and level, or the EquipmentEnhance
	/// row for its kind, rarity and grade; none at the top level (OtherData Equipment_Max_Level) or grade
	/// (Hero_MaxEquipmentUpgrade), or when a level up is asked at the top level or an upgrade below it.
	/// </summary>
	static Dictionary<string, string> EquipmentCostRow(PlayerState.EquipmentData e, bool level_up)
	{
		Dictionary<string, string> equipment = SheetRow("Equipment", e.Key);
		int max_level = OtherInt("Equipment_Max_Level", 10), max_grade = OtherInt("Hero_MaxEquipmentUpgrade", 6);
		if (equipment == null || e.Grade >= max_grade || (level_up ? e.Level >= max_level : e.Level != max_level))
		{
			return null;
		}
		return SheetRows(level_up ? "EquipmentLevelUp" : "EquipmentEnhance").Find(l => l["EquipmentType"] == equipment["EquipmentType"]
			&& l["EquipmentRarity"] == equipment["ItemRarity"] && l[level_up ? "EquipmentGrade" : "UseEquipmentGrade"] == e.Grade.ToString()
			&& (!level_up || l["UseEquipmentLevel"] == e.Level.ToString()));
	}

	/// <summary>
	/// The request names, by serial, the row's source items (SourceItemKey_n / SourceItemValue_n) and
	/// the player holds them.
	/// </summary>
	bool SourcesMatch(Dictionary<string, string> row, List<(ulong serial_no, uint value)> sources)
	{
		int count = 0;
		for (int n = 0; n < int.Parse(row["SourceItemNum"]); n++)
		{
			int key = int.Parse(row["SourceItemKey_" + n]), value = int.Parse(row["SourceItemValue_" + n]);
			if (key <= 0 || value <= 0)
			{
				break;
			}
			count++;
			PlayerState.ItemData item = _player.Items.Find(i => i.Key == key && sources.Exists(s => s.serial_no == i.SerialNo && s.value == value));
			if (item == null || item.Count < value)
			{
				return false;
			}
		}
		return count > 0 && count == sources.Count;
	}

	/// <summary>
	/// A grade with an EquipmentAddStat row for the piece's kind and rarity opens one more extra option:
	/// the first GroupNum 2 stat of its EquipmentStat group that it lacks, at the stat's lowest value.
	/// </summary>
	static void AddEquipmentOption(PlayerState.EquipmentData e)
	{
		Dictionary<string, string> equipment = SheetRow("Equipment", e.Key);
		bool opens = SheetRows("EquipmentAddStat").Exists(l => l["EquipmentType"] == equipment["EquipmentType"] && l["EquipmentRarity"] == equipment["ItemRarity"] && l["EquipmentGrade"] == e.Grade.ToString());
		if (!opens || e.AddStats.Count >= 3)
		{
			return;
		}
		foreach (Dictionary<string, string> stat in SheetRows("EquipmentStat").FindAll(l => l["StatGroupKey"] == equipment["StatGroupKey"] && l["GroupNum"] == "2"))
		{
			byte stat_type = (byte)Array.IndexOf(EQUIPMENT_STATS, stat["EquipmentStatType"]);
			if (!e.AddStats.Exists(a => a.Type == stat_type) && !e.Stats.Exists(a => a.Type == stat_type))
			{
				e.AddStats.Add(new PlayerState.StatData { Type = stat_type, Value = float.Parse(stat["StatMinValue"], System.Globalization.CultureInfo.InvariantCulture) });
				return;
			}
		}
	}

	static int OtherInt(string name, int fallback)
	{
		Dictionary<string, string> row = SheetRows("OtherData").Find(l => l["Name"] == name);
		return row == null ? fallback : int.Parse(row["Int1"]);
	}

	// Extra options rolled by SetChangeAddStatEquipmentReq, kept or dropped by ChangeAddStatEquipmentReq.
	readonly Dictionary<ulong, List<PlayerState.StatData>> _pendingOptions = new Dictionary<ulong, List<PlayerState.StatData>>();

	/// <summary>
	/// The gold an option change costs (OtherDataList Equipment_StatChange: rarity, lowest grade, cost; the
	/// row of the highest grade the piece reached), or -1.
	/// </summary>
	static int OptionChangeCost(PlayerState.EquipmentData e)
	{
		Dictionary<string, string> equipment = SheetRow("Equipment", e.Key);
		int cost = -1, grade = 0;
		foreach (Dictionary<string, string> row in SheetRows("OtherDataList").FindAll(l => l["Type"] == "Equipment_StatChange" && equipment != null && l["Param1"] == equipment["ItemRarity"]))
		{
			int row_grade = int.Parse(row["Param2"]);
			if (row_grade <= e.Grade && row_grade > grade)
			{
				grade = row_grade;
				cost = int.Parse(row["Param3"]);
			}
		}
		return cost;
	}

	/// <summary>
	/// As many new extra options as the piece has: the GroupNum 2 stats of its EquipmentStat group that
	/// are not its main stats, taken in turn after the first option's stat, each at a value between the
	/// stat's lowest and highest.
	/// </summary>
	List<PlayerState.StatData> RollOptions(PlayerState.EquipmentData e)
	{
		Dictionary<string, string> equipment = SheetRow("Equipment", e.Key);
		List<Dictionary<string, string>> stats = SheetRows("EquipmentStat").FindAll(l => l["StatGroupKey"] == equipment["StatGroupKey"] && l["GroupNum"] == "2"
			&& !e.Stats.Exists(m => m.Type == Array.IndexOf(EQUIPMENT_STATS, l["EquipmentStatType"])));
		List<PlayerState.StatData> roll = new List<PlayerState.StatData>();
		int start = stats.FindIndex(l => Array.IndexOf(EQUIPMENT_STATS, l["EquipmentStatType"]) == e.AddStats[0].Type) + 1;
		for (int i = 0; i < e.AddStats.Count && stats.Count > 0; i++)
		{
			Dictionary<string, string> stat = stats[(start + i) % stats.Count];
			float min = float.Parse(stat["StatMinValue"], System.Globalization.CultureInfo.InvariantCulture), max = float.Parse(stat["StatMaxValue"], System.Globalization.CultureInfo.InvariantCulture);
			roll.Add(new PlayerState.StatData { Type = (byte)Array.IndexOf(EQUIPMENT_STATS, stat["EquipmentStatType"]), Value = (float)Math.Round(min + s_random.NextDouble() * (max - min)) });
		}
		return roll;
	}

	/// <summary>
	/// The request names, by serial, the JewelEnhanceCondition row's source items (SourceItem_Key_n /
	/// SourceItem_Value_n) and the player holds them.
	/// </summary>
	bool JewelSourcesMatch(Dictionary<string, string> row, List<(ulong serial_no, uint value)> sources)
	{
		int count = 0;
		for (int n = 0; n < 2; n++)
		{
			int key = int.Parse(row["SourceItem_Key_" + n]), value = int.Parse(row["SourceItem_Value_" + n]);
			if (key == 0)
			{
				continue;
			}
			count++;
			PlayerState.ItemData item = _player.Items.Find(i => i.Key == key && sources.Exists(s => s.serial_no == i.SerialNo && s.value == value));
			if (item == null || item.Count < value)
			{
				return false;
			}
		}
		return count == sources.Count;
	}

	/// <summary>
	/// One grade up; the JewelEnhance rows of the jewel's group for the grade it had: at an even grade a
	/// skill (Skill_1..Skill_4, chosen by Rate) gains SkillValue levels, at an odd grade the first stat
	/// gains StatValue.
	/// </summary>
	static void EnhanceJewel(PlayerState.JewelData jewel, Dictionary<string, string> jewel_row)
	{
		List<Dictionary<string, string>> rows = SheetRows("JewelEnhance").FindAll(l => l["GroupKey"] == jewel_row["EnhanceGroupKey"] && l["UseGrade"] == jewel.Grade.ToString());
		List<Dictionary<string, string>> skills = rows.FindAll(l => l["GroupNum"] == "1");
		Dictionary<string, string> stat = rows.Find(l => l["GroupNum"] == "2");
		while (jewel.SkillLevels.Count < 4)
		{
			jewel.SkillLevels.Add(0);
		}
		if (jewel.Grade % 2 == 0 && skills.Count > 0)
		{
			double roll = s_random.NextDouble() * skills.Sum(l => CellFloat(l, "Rate"));
			Dictionary<string, string> skill = skills.Find(l => (roll -= CellFloat(l, "Rate")) < 0) ?? skills[skills.Count - 1];
			int slot = "1234".IndexOf(skill["SkillStatType"][skill["SkillStatType"].Length - 1]);
			if (slot >= 0)
			{
				jewel.SkillLevels[slot] += byte.Parse(skill["SkillValue"]);
			}
		}
		else if (jewel.Grade % 2 == 1 && stat != null && jewel.Stats.Count > 0)
		{
			jewel.Stats[0].Value += CellFloat(stat, "StatValue");
		}
		jewel.Grade++;
	}
}
