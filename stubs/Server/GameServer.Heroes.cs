// Stand-in for the game server: the hero requests, answered from the player state.
using System;
using System.Collections.Generic;
using System.IO;

public partial class GameServer
{
	const int DECK_COUNT = 5;
	const int DECK_SLOTS = 5;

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
	/// A normal deck as saved; a player who never saved one fights with the first heroes in deck 1.
	/// </summary>
	ulong[] HeroDeck(int index)
	{
		PlayerState.PlayerData p = _player;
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
						string rarity = SheetRow("Hero", hero.HeroKey)["HeroRarity"];
						int exp = (card ? hero.CardExp : hero.Exp) + int.Parse(item_row["ExpValue"]);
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
		}
		return false;
	}
}
