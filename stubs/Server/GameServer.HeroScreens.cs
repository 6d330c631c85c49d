// Stand-in for the game server: the hero requests of the talent, hero story, ranking, preference, inventory, jewel, equipment and costume screens, answered from the player state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public partial class GameServer
{
	const int FAVORITE_SIZE = 10;
	const int TALENT_PRESETS = 6, TALENT_CLASSES = 6, TALENT_STATS = 12;
	static readonly string[] s_talent_classes = { "Defender", "MeleeAttacker", "RangeAttacker", "Supporter", "MeleeHybrider", "RangeHybrider" };
	static readonly string[] s_talent_stats = { "Attack", "MagicAttack", "Defense", "ResMagic", "HP", "CriticalRate", "DodgeRate", "BlockRate", "CoolDownSpeedRate", "ResCCRate", "ResDebuffRate", "RecoveryRate" };

	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushHeroScreens(PlayerState state)
	{
		Send(fcPacketType.Packet_NotifyRankingBoardBaseInfoAck, w => { w.Write(Today()); w.Write(state.WorldBoss.BossKey); });
		SendList(fcPacketType.Packet_GetHeroStoryAck, _player.HeroStoryKeys, 10, (w, k) => w.Write(k));
		Send(fcPacketType.Packet_GetPlayerTalentInfoListAck, w =>
		{
			for (int i = 0; i < TALENT_PRESETS; i++)
			{
				WriteTalentPreset(w, TalentPreset(i));
			}
		});
	}

	bool HandleHeroScreens(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_OpenRandomBoxItemReq:
				{
					ulong item_no = r.ReadUInt64();
					bool is_group = r.ReadBoolean();
					PlayerState.ItemData item = _player.Items.Find(i => i.SerialNo == item_no);
					Dictionary<string, string> row = item == null ? null : SheetRow("Item", (int)item.Key);
					if (row == null || row["ItemType"] != "RandomBox" || CellInt(row, "RewardGroupKey") == 0)
					{
						Send(fcPacketType.Packet_OpenRandomBoxItemAck, w => { w.Write((byte)1); w.Write(item_no); w.Write(item == null ? 0u : item.Count); });
						return true;
					}
					uint count = is_group ? Math.Min(10u, item.Count) : 1u;
					uint reward_no = NewRewardNo();
					for (uint i = 0; i < count; i++)
					{
						GrantRewardGroup(CellInt(row, "RewardGroupKey"), reward_no, ContentsRewardType.OpenRandomBox, REWARD_REASON.OpenRandomBox);
					}
					item.Count -= count;
					if (item.Count == 0)
					{
						_player.Items.Remove(item);
					}
					state.Save();
					Send(fcPacketType.Packet_OpenRandomBoxItemAck, w => { w.Write((byte)0); w.Write(item_no); w.Write(item.Count); });
					SendReward(reward_no, ContentsRewardType.OpenRandomBox);
					return true;
				}
			case fcPacketType.Packet_ReceiveHeroStoryRewardReq:
				{
					Dictionary<string, string> row = SheetRow("HeroStory", r.ReadInt32());
					int group = CellInt(row, "GroupKey");
					int current = _player.HeroStoryKeys.Find(k => CellInt(SheetRow("HeroStory", k), "GroupKey") == group);
					bool ok = row != null && CellInt(row, "StageStep") == (current == 0 ? 0 : CellInt(SheetRow("HeroStory", current), "StageStep")) + 1;
					for (int i = 0; ok && i < 5; i++)
					{
						int hero_key = CellInt(row, "HeroKey_" + i);
						ok = hero_key == 0 || _player.Heroes.Exists(h => h.HeroKey == hero_key && h.Level >= CellInt(row, "HeroLevel_" + i));
					}
					if (!ok)
					{
						if (current != 0)
						{
							Send(fcPacketType.Packet_UpdateHeroStoryAck, w => w.Write(current));
						}
						return true;
					}
					_player.HeroStoryKeys.Remove(current);
					_player.HeroStoryKeys.Add(CellInt(row, "Key"));
					uint reward_no = NewRewardNo();
					GrantRewardGroup(CellInt(row, "RewardGroupKey"), reward_no, ContentsRewardType.HeroStory, REWARD_REASON.HeroStory);
					state.Save();
					Send(fcPacketType.Packet_UpdateHeroStoryAck, w => w.Write(CellInt(row, "Key")));
					SendReward(reward_no, ContentsRewardType.HeroStory);
					return true;
				}
			case fcPacketType.Packet_UpgradePlayerTalentInfoReq:
				{
					byte index = r.ReadByte();
					PlayerState.TalentPresetData preset = new PlayerState.TalentPresetData { Name = ReadChars(r, 21) };
					r.ReadInt32();
					for (int c = 0; c < TALENT_CLASSES; c++)
					{
						preset.Levels.Add(Array.ConvertAll(r.ReadBytes(TALENT_STATS), b => (int)b));
					}
					int cost = TalentCost(preset);
					byte result = index >= TALENT_PRESETS ? (byte)110 : cost < 0 || cost > _player.TalentPoint ? (byte)1 : (byte)0;
					if (result == 0)
					{
						TalentPreset(index);
						_player.TalentPresets[index] = preset;
						_player.TalentPreset = index;
						state.Save();
					}
					Send(fcPacketType.Packet_UpgradePlayerTalentInfoAck, w => { w.Write(result); w.Write(index); WriteTalentPreset(w, result == 0 ? preset : TalentPreset(0)); });
					return true;
				}
			case fcPacketType.Packet_GetOutpostRankingBoardInfoReq:
			case fcPacketType.Packet_GetBuddyOutpostRankingBoardInfoReq:
				{
					byte wday = r.ReadByte();
					List<PlayerState.PlayerData> ranking = wday != Today() ? new List<PlayerState.PlayerData>() : state.Players.FindAll(p => p.Outpost.Point > 0).OrderByDescending(p => p.Outpost.Point).ToList();
					Send(type + 1, w =>
					{
						w.Write((byte)0);
						w.Write(wday);
						WriteRanking(w, state, ranking, type == fcPacketType.Packet_GetBuddyOutpostRankingBoardInfoReq, p => w.Write((float)p.Outpost.Point));
					});
					return true;
				}
			case fcPacketType.Packet_GetArenaRankingBoardInfoReq:
			case fcPacketType.Packet_GetBuddyArenaRankingBoardInfoReq:
				{
					List<PlayerState.PlayerData> ranking = state.Players.FindAll(p => p.Arena.Rank > 0).OrderBy(p => p.Arena.Rank).ToList();
					Send(type + 1, w =>
					{
						w.Write((byte)0);
						WriteRanking(w, state, ranking, type == fcPacketType.Packet_GetBuddyArenaRankingBoardInfoReq, null);
					});
					return true;
				}
			case fcPacketType.Packet_GetWorldBossRankingBoardInfoReq:
			case fcPacketType.Packet_GetBuddyWorldBossRankingBoardInfoReq:
				{
					ushort boss_key = r.ReadUInt16();
					List<PlayerState.PlayerData> ranking = boss_key != state.WorldBoss.BossKey ? new List<PlayerState.PlayerData>() : WorldBossRanking(state);
					Send(type + 1, w =>
					{
						w.Write((byte)0);
						w.Write(boss_key);
						WriteRanking(w, state, ranking, type == fcPacketType.Packet_GetBuddyWorldBossRankingBoardInfoReq, p => w.Write(p.WorldBoss.MaxDamage));
					});
					return true;
				}
			case fcPacketType.Packet_GetFavoriteHeroRankArenaReq:
				{
					List<KeyValuePair<int, long>> rank = FavoriteHeroes(state.Players.FindAll(p => p.Arena.Rank > 0).ConvertAll(p => DeckHeroes(p, p.ArenaDeck)));
					Send(fcPacketType.Packet_GetFavoriteHeroRankArenaAck, w => WriteFavorites(w, new[] { rank }));
					return true;
				}
			case fcPacketType.Packet_GetFavoriteHeroRankWorldBossReq:
				{
					List<KeyValuePair<int, long>> rank = FavoriteHeroes(state.Players.ConvertAll(p => DeckHeroes(p, p.WorldBossDeck)));
					Send(fcPacketType.Packet_GetFavoriteHeroRankWorldBossAck, w => { w.Write((int)state.WorldBoss.BossKey); WriteFavorites(w, new[] { rank }); w.Write(true); });
					return true;
				}
			case fcPacketType.Packet_GetFavoriteHeroRankOutpostReq:
				{
					List<KeyValuePair<int, long>>[] days = new List<KeyValuePair<int, long>>[7];
					for (int d = 0; d < days.Length; d++)
					{
						days[d] = d != Today() ? new List<KeyValuePair<int, long>>() : FavoriteHeroes(state.Players.FindAll(p => p.Outpost.Point > 0).ConvertAll(p => DeckHeroes(p, p.Outpost.Deck.Count > 0 ? p.Outpost.Deck : new List<ulong>(HeroDeck(0, p)))));
					}
					Send(fcPacketType.Packet_GetFavoriteHeroRankOutpostAck, w => WriteFavorites(w, days));
					return true;
				}
			case fcPacketType.Packet_EquipCostumeReq:
				{
					ushort hero_key = r.ReadUInt16();
					byte slot_no = r.ReadByte();
					int costume_key = r.ReadInt32();
					PlayerState.CostumeData costume = _player.Costumes.Find(c => c.HeroKey == hero_key && c.CostumeKey == costume_key);
					if (costume != null)
					{
						costume.SlotNo = slot_no;
						state.Save();
					}
					Send(fcPacketType.Packet_EquipCostumeAck, w => { w.Write((byte)(costume == null ? 100 : 0)); w.Write(hero_key); w.Write(slot_no); w.Write(costume_key); });
					return true;
				}
			case fcPacketType.Packet_ExchangeCostumeReq:
				{
					ushort hero_key = r.ReadUInt16();
					byte slot_no = r.ReadByte();
					int equip_key = r.ReadInt32();
					int unequip_key = r.ReadInt32();
					PlayerState.CostumeData equip = _player.Costumes.Find(c => c.HeroKey == hero_key && c.CostumeKey == equip_key);
					PlayerState.CostumeData unequip = _player.Costumes.Find(c => c.HeroKey == hero_key && c.CostumeKey == unequip_key);
					if (equip != null && unequip != null)
					{
						unequip.SlotNo = 0;
						equip.SlotNo = slot_no;
						state.Save();
					}
					Send(fcPacketType.Packet_ExchangeCostumeAck, w => { w.Write((byte)(equip != null && unequip != null ? 0 : 1)); w.Write(hero_key); w.Write(slot_no); w.Write(equip_key); w.Write(unequip_key); });
					return true;
				}
			case fcPacketType.Packet_SetCostumeViewOptionReq:
				{
					ulong hero_no = r.ReadUInt64();
					byte option = r.ReadByte();
					PlayerState.HeroData hero = _player.Heroes.Find(h => h.HeroNo == hero_no);
					if (hero != null)
					{
						hero.CostumeViewOption = option;
						state.Save();
					}
					Send(fcPacketType.Packet_SetCostumeViewOptionAck, w => { w.Write((byte)(hero == null ? 1 : 0)); w.Write(hero_no); w.Write(option); });
					return true;
				}
			case fcPacketType.Packet_EquipJewelReq:
				{
					ushort hero_key = r.ReadUInt16();
					int costume_key = r.ReadInt32();
					ulong jewel_no = r.ReadUInt64();
					PlayerState.CostumeData costume = _player.Costumes.Find(c => c.HeroKey == hero_key && c.CostumeKey == costume_key);
					PlayerState.JewelData jewel = _player.Jewels.Find(j => j.JewelNo == jewel_no);
					ulong unequip_no = 0;
					if (costume != null && jewel != null)
					{
						if (costume.JewelNo != 0 && costume.JewelNo != jewel_no)
						{
							unequip_no = costume.JewelNo;
							TakeOutJewel(unequip_no);
						}
						TakeOutJewel(jewel_no);
						jewel.HeroKey = hero_key;
						jewel.CostumeKey = costume_key;
						costume.JewelNo = jewel_no;
						state.Save();
					}
					Send(fcPacketType.Packet_EquipJewelAck, w => { w.Write((byte)(costume != null && jewel != null ? 0 : 1)); w.Write(hero_key); w.Write(costume_key); w.Write(jewel_no); w.Write(unequip_no); });
					return true;
				}
			case fcPacketType.Packet_UnEquipJewelReq:
				{
					ushort hero_key = r.ReadUInt16();
					int costume_key = r.ReadInt32();
					PlayerState.CostumeData costume = _player.Costumes.Find(c => c.HeroKey == hero_key && c.CostumeKey == costume_key);
					ulong jewel_no = costume == null ? 0 : costume.JewelNo;
					if (jewel_no != 0)
					{
						TakeOutJewel(jewel_no);
						state.Save();
					}
					Send(fcPacketType.Packet_UnEquipJewelAck, w => { w.Write((byte)(jewel_no == 0 ? 1 : 0)); w.Write(hero_key); w.Write(costume_key); w.Write(jewel_no); });
					return true;
				}
			case fcPacketType.Packet_GetFavoriteHeroRankAdventureReq:
				{
					List<KeyValuePair<int, long>>[] regions = new List<KeyValuePair<int, long>>[8];
					for (int i = 0; i < regions.Length; i++)
					{
						byte region = (byte)i;
						regions[i] = FavoriteHeroes(state.Players.FindAll(p => p.Adventures.Exists(a => a.Region == region && a.Level > 0)).ConvertAll(p => DeckHeroes(p, p.AdventureDeck)));
					}
					Send(fcPacketType.Packet_GetFavoriteHeroRankAdventureAck, w => WriteFavorites(w, regions));
					return true;
				}
		}
		return false;
	}

	/// <summary>
	/// Takes a jewel out of the costume that holds it.
	/// </summary>
	void TakeOutJewel(ulong jewel_no)
	{
		PlayerState.JewelData jewel = _player.Jewels.Find(j => j.JewelNo == jewel_no);
		if (jewel != null)
		{
			jewel.HeroKey = 0;
			jewel.CostumeKey = 0;
		}
		_player.Costumes.FindAll(c => c.JewelNo == jewel_no).ForEach(c => c.JewelNo = 0);
	}

	/// <summary>
	/// A talent preset as saved; one never saved has every level at 0.
	/// </summary>
	PlayerState.TalentPresetData TalentPreset(int index)
	{
		while (_player.TalentPresets.Count < TALENT_PRESETS)
		{
			PlayerState.TalentPresetData preset = new PlayerState.TalentPresetData();
			for (int c = 0; c < TALENT_CLASSES; c++)
			{
				preset.Levels.Add(new int[TALENT_STATS]);
			}
			_player.TalentPresets.Add(preset);
		}
		return _player.TalentPresets[index];
	}

	/// <summary>
	/// The talent points a preset's levels cost (the PlayerTalent rows of each class, stat and level
	/// up to the one set); -1 when a level has no row or needs a higher player level.
	/// </summary>
	int TalentCost(PlayerState.TalentPresetData preset)
	{
		List<Dictionary<string, string>> rows = SheetRows("PlayerTalent");
		int cost = 0;
		for (int c = 0; c < TALENT_CLASSES; c++)
		{
			for (int s = 0; s < TALENT_STATS; s++)
			{
				for (int level = 1; level <= preset.Levels[c][s]; level++)
				{
					Dictionary<string, string> row = rows.Find(t => t["Class"] == s_talent_classes[c] && t["StatType"] == s_talent_stats[s] && CellInt(t, "TalentLevel") == level);
					if (row == null || CellInt(row, "PlayerLevel") > _player.Level)
					{
						return -1;
					}
					cost += CellInt(row, "TalentCost");
				}
			}
		}
		return cost;
	}

	/// <summary>
	/// TalentInfoPreset: name, the points left after its levels, each class's stat levels.
	/// </summary>
	void WriteTalentPreset(BinaryWriter w, PlayerState.TalentPresetData preset)
	{
		WriteChars(w, preset.Name, 21);
		w.Write(_player.TalentPoint - Math.Max(0, TalentCost(preset)));
		foreach (int[] levels in preset.Levels)
		{
			w.Write(Array.ConvertAll(levels, l => (byte)l));
		}
	}

	/// <summary>
	/// A ranking board: a hundred rows of everyone ranked (fifty of the player and its friends for
	/// the friends' board), each its rank, the board's score, the player and its guild; the player's
	/// own rank ends the everyone board. The arena rank is the player's own arena rank.
	/// </summary>
	void WriteRanking(BinaryWriter w, PlayerState state, List<PlayerState.PlayerData> ranking, bool buddy, Action<PlayerState.PlayerData> score)
	{
		PlayerState.PlayerData me = _player;
		List<PlayerState.PlayerData> shown = buddy ? ranking.FindAll(p => p == me || me.Friends.Contains(p.PlayerNo)) : ranking;
		for (int i = 0; i < (buddy ? 50 : 100); i++)
		{
			PlayerState.PlayerData p = i < shown.Count ? shown[i] : null;
			PlayerState.GuildData guild = p == null ? null : state.Guilds.Find(g => g.GuildNo == p.GuildNo);
			w.Write(p == null ? 0 : score == null ? p.Arena.Rank : ranking.IndexOf(p) + 1);
			if (score != null)
			{
				if (p == null)
				{
					w.Write(0);
				}
				else
				{
					score(p);
				}
			}
			w.Write(p?.PlayerNo ?? 0UL);
			w.Write(p?.Level ?? (byte)0);
			WriteChars(w, p?.Nickname ?? "", 21);
			WriteChars(w, guild?.Name ?? "", 25);
		}
		if (!buddy)
		{
			w.Write(score == null ? me.Arena.Rank : ranking.IndexOf(me) + 1);
		}
	}

	/// <summary>
	/// The heroes most used in a mode: each hero key with the number of its heroes in the players'
	/// decks of that mode, most used first, at most ten.
	/// </summary>
	static List<KeyValuePair<int, long>> FavoriteHeroes(List<List<PlayerState.HeroData>> decks)
	{
		Dictionary<int, long> uses = new Dictionary<int, long>();
		foreach (List<PlayerState.HeroData> deck in decks)
		{
			foreach (PlayerState.HeroData hero in deck)
			{
				uses[hero.HeroKey] = (uses.TryGetValue(hero.HeroKey, out long n) ? n : 0) + 1;
			}
		}
		return uses.OrderByDescending(u => u.Value).ThenBy(u => u.Key).Take(FAVORITE_SIZE).ToList();
	}

	/// <summary>
	/// Groups of ten hero keys, then the same groups' ten use counts.
	/// </summary>
	static void WriteFavorites(BinaryWriter w, List<KeyValuePair<int, long>>[] groups)
	{
		foreach (List<KeyValuePair<int, long>> g in groups)
		{
			for (int i = 0; i < FAVORITE_SIZE; i++)
			{
				w.Write(i < g.Count ? g[i].Key : 0);
			}
		}
		foreach (List<KeyValuePair<int, long>> g in groups)
		{
			for (int i = 0; i < FAVORITE_SIZE; i++)
			{
				w.Write(i < g.Count ? g[i].Value : 0L);
			}
		}
	}
}
