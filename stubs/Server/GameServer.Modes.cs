// Stand-in for the game server: the battle-mode requests (adventure, outpost, arena, world boss, region and notorious boss, hot-time and event dungeons, training, time leap, guild battle, hero story), answered from the player state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public partial class GameServer
{
	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushModes(PlayerState state)
	{
		PlayerState.PlayerData p = _player;
		Send(fcPacketType.Packet_GetAdventureInfoListAck, w =>
		{
			for (int i = 0; i < 7; i++)
			{
				w.Write(i < p.Adventures.Count ? p.Adventures[i].Region : (byte)0);
				w.Write(i < p.Adventures.Count ? p.Adventures[i].Level : (byte)0);
			}
		});
		Send(fcPacketType.Packet_GetAdventureDeckInfoAck, w => WriteDeck(w, p.AdventureDeck, 10));
		SendStamina(STAMINA_OUTPOST, p.Outpost.Tickets);
		Send(fcPacketType.Packet_GetArenaDeckInfoAck, w => WriteDeck(w, p.ArenaDeck, 10));
		SendStamina(STAMINA_ARENA, p.Arena.Tickets);
		SendArenaInfo();
		Send(fcPacketType.Packet_SetArenaPointAck, w => w.Write(p.Arena.RewardPoint));
		Send(fcPacketType.Packet_GetWorldBossDeckInfoAck, w => WriteDeck(w, p.WorldBossDeck, 10));
		SendStamina(STAMINA_WORLD_BOSS, p.WorldBoss.Tickets);
		foreach (PlayerState.RegionBossData boss in p.RegionBosses.FindAll(b => b.EndTime == 0))
		{
			boss.EndTime = DateTimeOffset.Now.ToUnixTimeSeconds() + 86400;
			state.Save();
		}
		SendRegionBossList();
		SendStamina(STAMINA_STAR_GATE, StarGateRecord().Stamina);
	}

	bool HandleModes(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_GetStaminaByTypeReq:
				{
					byte stamina_type = r.ReadByte();
					SendStamina(stamina_type, Stamina(stamina_type));
					return true;
				}
			case fcPacketType.Packet_StartAdventureReq:
				StartAdventure(r, state);
				return true;
			case fcPacketType.Packet_GetOutpostInfoReq:
				Send(fcPacketType.Packet_GetOutpostInfoAck, w => WriteOutpostInfo(w, state));
				return true;
			case fcPacketType.Packet_StartOutpostReq:
				StartOutpost(r, state);
				return true;
			case fcPacketType.Packet_GetArenaInfoReq:
				SendArenaInfo();
				return true;
			case fcPacketType.Packet_GetArenaAttackEnemyListReq:
				Send(fcPacketType.Packet_GetArenaAttackEnemyListAck, w =>
				{
					List<PlayerState.PlayerData> enemies = ArenaEnemies(state);
					for (int i = 0; i < 5; i++)
					{
						WriteArenaRankInfo(w, i < enemies.Count ? enemies[i] : null, false);
					}
				});
				return true;
			case fcPacketType.Packet_GetArenaAttackEnemyInfoReq:
				{
					byte index = r.ReadByte();
					List<PlayerState.PlayerData> enemies = ArenaEnemies(state);
					PlayerState.PlayerData enemy = index < enemies.Count ? enemies[index] : null;
					Send(fcPacketType.Packet_GetArenaAttackEnemyInfoAck, w =>
					{
						w.Write((byte)(enemy == null ? 2 : 0));
						w.Write(enemy == null ? 0UL : enemy.PlayerNo);
						w.Write(index);
						w.Write(enemy == null ? 0u : (uint)DeckHeroes(enemy, enemy.ArenaDeck).ConvertAll(h => h.Attack + h.Defense + h.MaxHp / 10f).Sum());
						w.Write((byte)0);
						WriteArenaDeck(w, enemy);
					});
					return true;
				}
			case fcPacketType.Packet_StartArenaReq:
				StartArena(r, state);
				return true;
			case fcPacketType.Packet_GetWorldBossInfoReq:
				SendWorldBossInfo(state);
				return true;
			case fcPacketType.Packet_GetWorldBossRankReq:
				Send(fcPacketType.Packet_GetWorldBossRankAck, w =>
				{
					List<PlayerState.PlayerData> ranked = WorldBossRanking(state);
					w.Write((byte)0);
					w.Write(state.WorldBoss.BossKey);
					for (int i = 0; i < 100; i++)
					{
						PlayerState.PlayerData p = i < ranked.Count ? ranked[i] : null;
						w.Write(p == null ? 0 : i + 1);
						w.Write(p == null ? 0 : p.WorldBoss.MaxDamage);
						WriteChars(w, p == null ? "" : p.Nickname, 21);
						WriteChars(w, "", 25);
					}
				});
				return true;
			case fcPacketType.Packet_StartWorldBossReq:
				StartWorldBoss(r, state);
				return true;
			case fcPacketType.Packet_GetWorldBossRewardReq:
				{
					PlayerState.WorldBossRecord record = _player.WorldBoss;
					int rank = WorldBossRanking(state).IndexOf(_player) + 1;
					Dictionary<string, string> reward = SheetRows("WorldBossReward").Find(row => row["RankType"] == "Ranking" && CellInt(row, "MinRank") <= rank && rank <= CellInt(row, "MaxRank"));
					bool ok = state.WorldBoss.State == 2 && rank > 0 && !record.RewardGot && reward != null;
					uint carat = ok ? (uint)CellInt(reward, "Reward0") : 0;
					uint gold = ok ? (uint)CellInt(reward, "Reward1") : 0;
					if (ok)
					{
						record.RewardGot = true;
						_player.RewardCarat += carat;
						_player.Gold += gold;
						state.Save();
					}
					Send(fcPacketType.Packet_GetWorldBossRewardAck, w => { w.Write(ok ? 0 : 1); w.Write(carat); w.Write(_player.RewardCarat); w.Write(gold); w.Write(_player.Gold); });
					return true;
				}
			case fcPacketType.Packet_GetRegionBossInfoReq:
				{
					long no = r.ReadInt64();
					PlayerState.RegionBossData boss = _player.RegionBosses.Find(b => b.No == no);
					if (boss == null)
					{
						Send(fcPacketType.Packet_GetRegionBossInfoAck, w => { w.Write(no); w.Write(0); w.Write(0L); });
						return true;
					}
					List<PlayerState.DamageData> ranks = new List<PlayerState.DamageData>(boss.Damages);
					ranks.Sort((a, b) => b.Damage.CompareTo(a.Damage));
					Send(fcPacketType.Packet_GetRegionBossInfoAck, w => { w.Write(no); w.Write(boss.Hp); w.Write(0L); });
					Send(fcPacketType.Packet_GetRegionBossRankAck, w =>
					{
						w.Write(no);
						for (int i = 0; i < 10; i++)
						{
							WriteChars(w, i < ranks.Count ? ranks[i].Name : "", 21);
							w.Write(i < ranks.Count ? ranks[i].Damage : 0);
						}
						w.Write((byte)Math.Min(10, ranks.Count));
						w.Write((byte)3);
					});
					return true;
				}
			case fcPacketType.Packet_StartRegionBossReq:
				StartRegionBoss(r, state);
				return true;
			case fcPacketType.Packet_GetRegionBossRewardReq:
				{
					long no = r.ReadInt64();
					PlayerState.RegionBossData boss = _player.RegionBosses.Find(b => b.No == no);
					int rank = boss == null ? 0 : boss.Damages.FindAll(d => d.Damage > DamageOf(boss, _player.Nickname)).Count + 1;
					bool ok = boss != null && boss.Hp <= 0 && !boss.Rewarded && DamageOf(boss, _player.Nickname) > 0;
					Send(fcPacketType.Packet_GetRegionBossRewardAck, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(no); });
					if (ok)
					{
						boss.Rewarded = true;
						int group = CellInt(SheetRow("RegionBossGroup", CellInt(SheetRow("RegionBossData", boss.DataKey), "GroupKey")), "RankingGroupKey");
						Dictionary<string, string> reward = SheetRows("RankingRewardGroup").Find(row => CellInt(row, "RankingGroupKey") == group && CellInt(row, "Ranking_Min") <= rank && rank <= CellInt(row, "Ranking_Max"));
						uint reward_no = NewRewardNo();
						GrantRewardGroup(CellInt(reward, "RewardGroupKey"), reward_no, ContentsRewardType.RegionBoss, REWARD_REASON.RegionBoss);
						SendReward(reward_no, ContentsRewardType.RegionBoss);
						state.Save();
					}
					return true;
				}
			case fcPacketType.Packet_StartNotoriousBossReq:
				StartNotoriousBoss(r, state);
				return true;
			case fcPacketType.Packet_GetStarGateInfoReq:
				SendStarGateInfo(state);
				return true;
			case fcPacketType.Packet_GetStarGateHeroListReq:
				{
					List<ushort> used = StarGateRecord().UsedHeroKeys;
					for (int i = 0; i == 0 || i < used.Count; i += 10)
					{
						int start = i;
						Send(fcPacketType.Packet_GetStarGateHeroListAck, w =>
						{
							for (int j = 0; j < 10; j++)
							{
								w.Write(start + j < used.Count ? used[start + j] : (ushort)0);
							}
							w.Write((byte)Math.Min(10, used.Count - start));
							w.Write(start + 10 >= used.Count);
						});
					}
					return true;
				}
			case fcPacketType.Packet_ReceiveStarGateRewardReq:
				ReceiveStarGateReward(r, state);
				return true;
			case fcPacketType.Packet_GetArenaPointRewardReq:
				{
					PlayerState.ArenaData a = _player.Arena;
					Dictionary<string, string> play_reward = ArenaPlayReward();
					if (a.RewardPoint >= CellInt(play_reward, "Param1"))
					{
						a.RewardPoint -= (short)CellInt(play_reward, "Param1");
						uint reward_no = NewRewardNo();
						GrantRewardGroup(CellInt(play_reward, "Param4"), reward_no, ContentsRewardType.Arena, REWARD_REASON.Arena_Point);
						SendReward(reward_no, ContentsRewardType.Arena);
						state.Save();
					}
					Send(fcPacketType.Packet_SetArenaPointAck, w => w.Write(a.RewardPoint));
					return true;
				}
			case fcPacketType.Packet_GetArenaHistoryReq:
				Send(fcPacketType.Packet_GetArenaHistoryAck, w =>
				{
					List<PlayerState.ArenaFightData> history = _player.Arena.History;
					for (int i = 0; i < 5; i++)
					{
						PlayerState.ArenaFightData fight = i < history.Count ? history[history.Count - 1 - i] : null;
						WriteArenaRankInfo(w, fight == null ? null : state.FindPlayer(fight.PlayerNo), fight != null && fight.Win);
					}
				});
				return true;
			case fcPacketType.Packet_ReceiveArenaRewardReq:
				{
					PlayerState.ArenaData a = _player.Arena;
					byte result = (byte)(a.RewardCarat > 0 ? 0 : 1);
					_player.RewardCarat += a.RewardCarat;
					a.RewardCarat = 0;
					state.Save();
					Send(fcPacketType.Packet_ReceiveArenaRewardAck, w => { w.Write(result); w.Write(_player.RewardCarat); });
					return true;
				}
		}
		return false;
	}

	static void WriteDeck(BinaryWriter w, List<ulong> deck, int size)
	{
		for (int i = 0; i < size; i++)
		{
			w.Write(i < deck.Count ? deck[i] : 0UL);
		}
	}

	/// <summary>
	/// The heroes of a deck (hero numbers the player has), as fighters of team A.
	/// </summary>
	List<Fighter> DeckFighters(List<ulong> deck)
	{
		List<PlayerState.HeroData> heroes = new List<PlayerState.HeroData>();
		foreach (ulong no in deck)
		{
			PlayerState.HeroData hero = _player.Heroes.Find(h => h.HeroNo == no && no != 0);
			if (hero != null)
			{
				heroes.Add(hero);
			}
		}
		return Fighters(heroes);
	}

	const byte STAMINA_ARENA = 0, STAMINA_OUTPOST = 1, STAMINA_NORMAL = 3, STAMINA_NOTORIOUS = 4, STAMINA_WORLD_BOSS = 5, STAMINA_STAR_GATE = 7;

	/// <summary>
	/// GetStaminaByTypeAck: the stamina of one type (the STAMINA_TYPE numbers above); the next
	/// recovery is ten minutes away (the stand-in does not recover stamina over time).
	/// </summary>
	void SendStamina(byte type, uint stamina)
	{
		Send(fcPacketType.Packet_GetStaminaByTypeAck, w => { w.Write((byte)0); w.Write(type); w.Write(stamina); w.Write(600L); });
	}

	/// <summary>
	/// The player's stamina of a type: the mode tickets for outpost, arena, world boss, guild boss and hot time, the
	/// player's stamina for the others.
	/// </summary>
	uint Stamina(byte type)
	{
		switch (type)
		{
			case STAMINA_ARENA: return _player.Arena.Tickets;
			case STAMINA_OUTPOST: return _player.Outpost.Tickets;
			case STAMINA_WORLD_BOSS: return _player.WorldBoss.Tickets;
			case STAMINA_STAR_GATE: return StarGateRecord().Stamina;
			case STAMINA_NOTORIOUS: return _player.NotoriousTickets;
			default: return _player.Stamina;
		}
	}

	/// <summary>
	/// StartAdventureReq: a step of a region opens once the step before it is cleared; it costs its
	/// stamina. A win raises the region's cleared step (SetAdventureInfoAck) and ends with
	/// FinishAdventureAck.
	/// </summary>
	void StartAdventure(BinaryReader r, PlayerState state)
	{
		ushort stage_key = r.ReadUInt16();
		r.ReadBoolean();
		r.ReadByte();
		byte speed = r.ReadByte();
		PlayerState.StageData stage = state.FindModeStage(stage_key);
		PlayerState.AdventureData record = stage == null ? null : _player.Adventures.Find(a => a.Region == stage.Region);
		int cleared = record == null ? 0 : record.Level;
		byte result = stage == null || stage.Type != "Adventure" || stage.Step > cleared + 1 ? (byte)100 : _player.Stamina < stage.Stamina ? (byte)101 : (byte)0;
		_battle_no++;
		Send(fcPacketType.Packet_StartAdventureAck, w => { w.Write(result); w.Write(stage_key); w.Write((byte)0); w.Write(speed); });
		if (result != 0)
		{
			return;
		}
		CountRepeatBattle(stage_key);
		_player.Stamina -= stage.Stamina;
		state.Save();
		SendStamina(STAMINA_NORMAL, _player.Stamina);
		SetUpRoom(MonsterBattle(stage, DeckFighters(_player.AdventureDeck), () =>
		{
			stage.ClearCount++;
			if (record == null)
			{
				record = new PlayerState.AdventureData { Region = stage.Region };
				_player.Adventures.Add(record);
			}
			record.Level = Math.Max(record.Level, stage.Step);
			Send(fcPacketType.Packet_SetAdventureInfoAck, w => { w.Write((byte)0); w.Write(record.Region); w.Write(record.Level); });
			WinStage(stage.Key, stage.RewardGold, stage.RewardExp);
			Send(fcPacketType.Packet_FinishAdventureAck, w => w.Write((byte)0));
		}));
	}

	static byte Today()
	{
		return (byte)DateTime.Now.DayOfWeek;
	}

	/// <summary>
	/// The heroes of the chosen party deck; none for a deck out of range.
	/// </summary>
	List<Fighter> PartyFighters(byte deck)
	{
		return deck < DECK_COUNT ? DeckFighters(new List<ulong>(HeroDeck(deck))) : new List<Fighter>();
	}

	/// <summary>
	/// OutpostInfo: best step, best score, rank among the players of the state by best score, best
	/// clear time, today's weekday.
	/// </summary>
	void WriteOutpostInfo(BinaryWriter w, PlayerState state)
	{
		PlayerState.OutpostData o = _player.Outpost;
		w.Write(o.ClearStep);
		w.Write(o.Point);
		w.Write(o.Point == 0 ? 0 : 1 + state.Players.FindAll(p => p != _player && p.Outpost.Point > o.Point).Count);
		w.Write(o.ClearTimeSec);
		w.Write(Today());
	}

	/// <summary>
	/// StartOutpostReq: costs one outpost ticket; a continued run starts at the step reached before,
	/// otherwise at step 1. The fight clears that step (ClearOutpostStepAck); FinishOutpostAck carries
	/// the step and time points and the best record kept.
	/// </summary>
	void StartOutpost(BinaryReader r, PlayerState state)
	{
		ushort stage_key = r.ReadUInt16();
		bool is_restart = r.ReadBoolean();
		r.ReadBoolean();
		byte deck = r.ReadByte();
		bool is_continue = r.ReadBoolean();
		r.ReadByte();
		byte speed = r.ReadByte();
		PlayerState.StageData stage = state.FindModeStage(stage_key);
		PlayerState.OutpostData o = _player.Outpost;
		List<Fighter> heroes = PartyFighters(deck);
		byte result = stage == null || stage.Type != "Outpost" || o.Tickets < 1 || heroes.Count == 0 ? (byte)1 : (byte)0;
		_battle_no++;
		Send(fcPacketType.Packet_StartOutpostAck, w => { w.Write(result); w.Write(stage_key); w.Write(is_restart); w.Write(Today()); w.Write(speed); });
		if (result != 0)
		{
			return;
		}
		o.Tickets--;
		o.Deck = new List<ulong>(HeroDeck(deck));
		state.Save();
		SendStamina(STAMINA_OUTPOST, o.Tickets);
		int step = is_continue && o.ClearStep > 0 ? o.ClearStep : 1;
		byte wday = Today();
		Dictionary<string, string> data = SheetRows("OutpostData").Find(row => CellInt(row, "Week") == wday && CellInt(row, "Step") == step);
		DateTime start = DateTime.Now;
		SetUpRoom(MonsterBattle(stage, heroes, () =>
		{
			int battle_time = (int)(DateTime.Now - start).TotalSeconds;
			int step_point = CellInt(data, "StagePoint");
			int time_point = (int)(Math.Max(0, CellInt(data, "StageTimeLimit") - battle_time) * CellFloat(data, "StageTimePoint"));
			stage.ClearCount++;
			if (step_point + time_point > o.Point)
			{
				o.Point = step_point + time_point;
				o.ClearTimeSec = battle_time;
			}
			o.ClearStep = (byte)Math.Max(o.ClearStep, step);
			Dictionary<string, string> reward = SheetRow("OutpostReward", step);
			uint reward_no = NewRewardNo();
			GrantRewardGroup(CellInt(reward, "Reward" + wday), reward_no, ContentsRewardType.Outpost, REWARD_REASON.Outpost_Play);
			AddExp(CellInt(reward, "RewardExp"));
			SendReward(reward_no, ContentsRewardType.Outpost);
			Send(fcPacketType.Packet_FinishOutpostAck, w =>
			{
				w.Write((byte)0);
				WriteOutpostInfo(w, state);
				w.Write(step_point);
				w.Write(time_point);
				w.Write(battle_time);
			});
		}));
		Send(fcPacketType.Packet_ClearOutpostStepAck, w => { w.Write(step - 1); w.Write(0); });
	}

	/// <summary>
	/// The heroes of a player's deck, in deck order.
	/// </summary>
	static List<PlayerState.HeroData> DeckHeroes(PlayerState.PlayerData player, List<ulong> deck)
	{
		List<PlayerState.HeroData> heroes = new List<PlayerState.HeroData>();
		foreach (ulong no in deck)
		{
			PlayerState.HeroData hero = player.Heroes.Find(h => h.HeroNo == no && no != 0);
			if (hero != null)
			{
				heroes.Add(hero);
			}
		}
		return heroes;
	}

	/// <summary>
	/// The arena opponents: the other players of the state that hold an arena rank, best first.
	/// </summary>
	List<PlayerState.PlayerData> ArenaEnemies(PlayerState state)
	{
		List<PlayerState.PlayerData> enemies = state.Players.FindAll(p => p != _player && p.Arena.Rank > 0 && p.ArenaDeck.Count > 0);
		enemies.Sort((a, b) => a.Arena.Rank.CompareTo(b.Arena.Rank));
		return enemies;
	}

	/// <summary>
	/// The OtherDataList row Arena_PlayReward: Param1 the points a reward needs, Param2 the points of a
	/// win, Param3 of a loss, Param4 the reward group.
	/// </summary>
	static Dictionary<string, string> ArenaPlayReward()
	{
		return SheetRows("OtherDataList").Find(row => row["Type"] == "Arena_PlayReward");
	}

	/// <summary>
	/// GetArenaRewardInfoAck (the reply to GetArenaInfoReq): the carat the rank has earned and the rank.
	/// </summary>
	void SendArenaInfo()
	{
		Send(fcPacketType.Packet_GetArenaRewardInfoAck, w => { w.Write(_player.Arena.RewardCarat); w.Write((uint)_player.Arena.Rank); w.Write((byte)0); });
	}

	static void WriteArenaRankInfo(BinaryWriter w, PlayerState.PlayerData player, bool win)
	{
		w.Write(player == null ? 0UL : player.PlayerNo);
		WriteChars(w, player == null ? "" : player.Nickname, 21);
		WriteChars(w, "", 25);
		w.Write(player == null ? 0u : (uint)player.Arena.Rank);
		w.Write((byte)(win ? 1 : 0));
		w.Write((byte)0);
	}

	static void WriteHeroInfo(BinaryWriter w, PlayerState.HeroData h)
	{
		w.Write(h.HeroNo);
		w.Write(h.HeroKey);
		w.Write(h.Grade);
		w.Write(h.Level);
		w.Write(0);
		w.Write((ushort)0);
		w.Write(0);
		w.Write((ushort)0);
		w.Write((byte)0);
	}

	/// <summary>
	/// ArenaEnemyDeck: the player's rank and the ten heroes of its arena deck.
	/// </summary>
	static void WriteArenaDeck(BinaryWriter w, PlayerState.PlayerData player)
	{
		List<PlayerState.HeroData> heroes = player == null ? new List<PlayerState.HeroData>() : DeckHeroes(player, player.ArenaDeck);
		w.Write(player == null ? 0u : (uint)player.Arena.Rank);
		for (int i = 0; i < 10; i++)
		{
			WriteHeroInfo(w, i < heroes.Count ? heroes[i] : new PlayerState.HeroData());
		}
	}

	/// <summary>
	/// StartArenaReq: costs an arena ticket; the chosen opponent's arena deck is team B. A win takes
	/// the opponent's rank when it is better (ArenaRankSwapAck), adds the play points and the fight to
	/// both players' history; a loss adds only the fight to both histories.
	/// </summary>
	void StartArena(BinaryReader r, PlayerState state)
	{
		r.ReadBoolean();
		byte index = r.ReadByte();
		byte speed = r.ReadByte();
		List<PlayerState.PlayerData> enemies = ArenaEnemies(state);
		PlayerState.PlayerData enemy = index < enemies.Count ? enemies[index] : null;
		PlayerState.StageData stage = state.ModeStages.Find(s => s.Type == "Arena");
		PlayerState.ArenaData a = _player.Arena;
		byte result = enemy == null ? (byte)2 : a.Tickets < 1 ? (byte)100 : stage == null ? (byte)101 : (byte)0;
		_battle_no++;
		Send(fcPacketType.Packet_StartArenaAck, w => { w.Write(result); w.Write(stage == null ? (ushort)0 : stage.Key); w.Write(1f); w.Write(1f); w.Write(speed); });
		if (result != 0)
		{
			return;
		}
		a.Tickets--;
		state.Save();
		SendStamina(STAMINA_ARENA, a.Tickets);
		Battle battle = new Battle { Heroes = DeckFighters(_player.ArenaDeck), Enemies = Fighters(DeckHeroes(enemy, enemy.ArenaDeck)), Enemy = enemy };
		battle.Win = () =>
		{
			int before = a.Rank;
			if (enemy.Arena.Rank < a.Rank || a.Rank == 0)
			{
				int taken = enemy.Arena.Rank;
				enemy.Arena.Rank = a.Rank;
				a.Rank = taken;
			}
			a.RewardPoint += (short)CellInt(ArenaPlayReward(), "Param2");
			a.History.Add(new PlayerState.ArenaFightData { PlayerNo = enemy.PlayerNo, Win = true });
			enemy.Arena.History.Add(new PlayerState.ArenaFightData { PlayerNo = _player.PlayerNo, Win = false });
			stage.ClearCount++;
			Send(fcPacketType.Packet_ArenaRankSwapAck, w => { w.Write(before); w.Write(a.Rank); });
			SendArenaInfo();
			Send(fcPacketType.Packet_SetArenaPointAck, w => w.Write(a.RewardPoint));
			WinStage(stage.Key, stage.RewardGold, stage.RewardExp);
			Send(fcPacketType.Packet_FinishBattleAck, w => w.Write((byte)0));
		};
		battle.Lose = () =>
		{
			a.History.Add(new PlayerState.ArenaFightData { PlayerNo = enemy.PlayerNo, Win = false });
			enemy.Arena.History.Add(new PlayerState.ArenaFightData { PlayerNo = _player.PlayerNo, Win = true });
		};
		SetUpRoom(battle);
	}

	/// <summary>
	/// The players that have hit the world boss, most damage first.
	/// </summary>
	static List<PlayerState.PlayerData> WorldBossRanking(PlayerState state)
	{
		List<PlayerState.PlayerData> ranked = state.Players.FindAll(p => p.WorldBoss.MaxDamage > 0);
		ranked.Sort((a, b) => b.WorldBoss.MaxDamage.CompareTo(a.WorldBoss.MaxDamage));
		return ranked;
	}

	/// <summary>
	/// GetWorldBossInfoAck: the boss of the state (its state and times from now), the player's best
	/// damage and rank, whether its reward was taken, and how many players are ranked.
	/// </summary>
	void SendWorldBossInfo(PlayerState state)
	{
		PlayerState.WorldBossData boss = state.WorldBoss;
		List<PlayerState.PlayerData> ranked = WorldBossRanking(state);
		long now = DateTimeOffset.Now.ToUnixTimeSeconds();
		Send(fcPacketType.Packet_GetWorldBossInfoAck, w =>
		{
			w.Write(boss.BossNo);
			w.Write(boss.BossKey);
			w.Write(boss.State);
			w.Write(Math.Max(0, boss.StartTime - now));
			w.Write(Math.Max(0, boss.EndTime - now));
			w.Write(60L);
			w.Write(_player.WorldBoss.MaxDamage);
			w.Write(ranked.IndexOf(_player) + 1);
			w.Write(_player.WorldBoss.RewardGot);
			w.Write(ranked.Count);
		});
	}

	/// <summary>
	/// StartWorldBossReq: the boss must be here (state 1) and a world boss ticket left; the fight's
	/// damage becomes the player's best when it beats it.
	/// </summary>
	void StartWorldBoss(BinaryReader r, PlayerState state)
	{
		r.ReadBoolean();
		r.ReadByte();
		r.ReadByte();
		byte speed = r.ReadByte();
		PlayerState.WorldBossData boss = state.WorldBoss;
		PlayerState.StageData stage = state.FindModeStage(boss.StageKey);
		PlayerState.WorldBossRecord record = _player.WorldBoss;
		List<PlayerState.HeroData> deck = DeckHeroes(_player, _player.WorldBossDeck);
		byte result = boss.State != 1 || stage == null ? (byte)1 : deck.Count == 0 ? (byte)2 : record.Tickets < 1 ? (byte)4 : (byte)0;
		_battle_no++;
		Send(fcPacketType.Packet_StartWorldBossAck, w => { w.Write(result); w.Write(boss.StageKey); w.Write(speed); w.Write(0); w.Write(0f); });
		if (result != 0)
		{
			return;
		}
		record.Tickets--;
		state.Save();
		SendStamina(STAMINA_WORLD_BOSS, record.Tickets);
		SetUpRoom(MonsterBattle(stage, Fighters(deck), () =>
		{
			stage.ClearCount++;
			record.MaxDamage = Math.Max(record.MaxDamage, (int)stage.MonsterHp);
			WinStage(stage.Key, stage.RewardGold, stage.RewardExp);
			Send(fcPacketType.Packet_FinishBattleAck, w => w.Write((byte)0));
		}));
	}

	static int DamageOf(PlayerState.RegionBossData boss, string name)
	{
		PlayerState.DamageData damage = boss.Damages.Find(d => d.Name == name);
		return damage == null ? 0 : damage.Damage;
	}

	/// <summary>
	/// GetRegionBossInfoListAck: the region bosses found in the player's regions, ten to a packet
	/// (relay start and end flags).
	/// </summary>
	void SendRegionBossList()
	{
		List<PlayerState.RegionBossData> bosses = _player.RegionBosses.FindAll(b => !b.Rewarded);
		long now = DateTimeOffset.Now.ToUnixTimeSeconds();
		Send(fcPacketType.Packet_GetRegionBossInfoListAck, w =>
		{
			for (int i = 0; i < 10; i++)
			{
				WriteRegionBoss(w, i < bosses.Count ? bosses[i] : null, now);
			}
			w.Write((byte)Math.Min(10, bosses.Count));
			w.Write((byte)3);
		});
	}

	/// <summary>
	/// One RegionBossInfo (all zero for no boss), as the list and the found-boss push carry it.
	/// </summary>
	void WriteRegionBoss(BinaryWriter w, PlayerState.RegionBossData b, long now)
	{
		w.Write(b == null ? 0L : b.No);
		w.Write(b == null ? (short)0 : b.Level);
		w.Write(b == null ? 0 : b.DataKey);
		w.Write(b == null ? 0L : Math.Max(0, b.EndTime - now));
		WriteChars(w, b == null ? "" : b.Finder, 21);
		w.Write(b == null ? 0 : DamageOf(b, _player.Nickname));
		w.Write(b == null ? (byte)0 : b.PlayCount);
		w.Write(b != null && b.Hp <= 0 && DamageOf(b, _player.Nickname) > 0);
	}

	/// <summary>
	/// A won Normal stage in a region with a RegionBossData row finds its boss while the player has
	/// none of it alive: a new boss number, the player's level kept within its RegionBossGroup, the
	/// monster's full hp at that level, a day to live; kept with the player's bosses and pushed
	/// (NotifyCreateRegionBossAck).
	/// </summary>
	void FindRegionBoss(Dictionary<string, string> stage)
	{
		Dictionary<string, string> data = SheetRows("RegionBossData").Find(row => CellInt(row, "ContinentGroupKey") == CellInt(stage, "ContinentGroupKey") && CellInt(row, "RegionKey") == CellInt(stage, "RegionGroupKey"));
		long now = DateTimeOffset.Now.ToUnixTimeSeconds();
		if (data == null || _player.RegionBosses.Exists(b => b.DataKey == CellInt(data, "Key") && b.Hp > 0 && b.EndTime > now))
		{
			return;
		}
		Dictionary<string, string> group = SheetRow("RegionBossGroup", CellInt(data, "GroupKey"));
		short level = (short)Math.Clamp(_player.Level, CellInt(group, "MinLevel"), CellInt(group, "MaxLevel"));
		Dictionary<string, string> stat = SheetRows("MonsterStat").Find(row => CellInt(row, "GroupKey") == CellInt(SheetRow("Monster", CellInt(data, "MonsterKey")), "StatGroupKey"));
		PlayerState.RegionBossData boss = new PlayerState.RegionBossData { No = 1 + Program.s_state.Players.SelectMany(p => p.RegionBosses).Select(b => b.No).DefaultIfEmpty().Max(), DataKey = CellInt(data, "Key"), Level = level, EndTime = now + 86400, Finder = _player.Nickname, Hp = (int)(CellFloat(stat, "BaseHP") + CellFloat(stat, "AddHP") * level) };
		_player.RegionBosses.Add(boss);
		Program.s_state.Save();
		Send(fcPacketType.Packet_NotifyCreateRegionBossAck, w => WriteRegionBoss(w, boss, now));
	}

	/// <summary>
	/// StartRegionBossReq: a boss still alive with tries left; the fight takes the rest of its hp.
	/// UpdateRegionBossPointAck tells the damage, NotifyDeadRegionBossAck its end.
	/// </summary>
	void StartRegionBoss(BinaryReader r, PlayerState state)
	{
		bool is_restart = r.ReadBoolean();
		r.ReadBoolean();
		byte deck = r.ReadByte();
		long no = r.ReadInt64();
		r.ReadByte();
		byte speed = r.ReadByte();
		PlayerState.RegionBossData boss = _player.RegionBosses.Find(b => b.No == no);
		ushort stage_key = boss == null ? (ushort)0 : (ushort)CellInt(SheetRow("RegionBossData", boss.DataKey), "StageKey");
		PlayerState.StageData stage = state.FindModeStage(stage_key);
		List<Fighter> heroes = PartyFighters(deck);
		byte result = boss == null || stage == null || boss.Hp <= 0 || boss.PlayCount >= 3 ? (byte)100 : heroes.Count == 0 ? (byte)1 : (byte)0;
		if (result == 0)
		{
			boss.PlayCount++;
			state.Save();
		}
		_battle_no++;
		Send(fcPacketType.Packet_StartRegionBossAck, w => { w.Write(result); w.Write(stage_key); w.Write(is_restart); w.Write(no); w.Write(boss == null ? (byte)0 : boss.PlayCount); w.Write(speed); });
		if (result != 0)
		{
			return;
		}
		PlayerState.StageData fight = new PlayerState.StageData { Key = stage.Key, MonsterKey = stage.MonsterKey, MonsterLevel = (ushort)boss.Level, MonsterHp = boss.Hp, MonsterAttack = stage.MonsterAttack, MonsterAttackSkillKey = stage.MonsterAttackSkillKey, MonsterAttackAbnormalKey = stage.MonsterAttackAbnormalKey };
		SetUpRoom(MonsterBattle(fight, heroes, () =>
		{
			int damage = boss.Hp;
			boss.Hp = 0;
			PlayerState.DamageData mine = boss.Damages.Find(d => d.Name == _player.Nickname);
			if (mine == null)
			{
				mine = new PlayerState.DamageData { Name = _player.Nickname };
				boss.Damages.Add(mine);
			}
			mine.Damage += damage;
			stage.ClearCount++;
			Send(fcPacketType.Packet_UpdateRegionBossPointAck, w => { w.Write(no); w.Write(damage); w.Write(mine.Damage); });
			WinStage(stage.Key, stage.RewardGold, stage.RewardExp);
			Send(fcPacketType.Packet_NotifyDeadRegionBossAck, w => w.Write(no));
			Send(fcPacketType.Packet_FinishBattleAck, w => w.Write((byte)0));
		}));
	}

	/// <summary>
	/// The player's hot-time record; the heroes sent are forgotten each new day.
	/// </summary>
	PlayerState.StarGateRecord StarGateRecord()
	{
		PlayerState.StarGateRecord record = _player.StarGate;
		int day = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
		if (record.Day != day)
		{
			record.Day = day;
			record.UsedHeroKeys.Clear();
		}
		return record;
	}

	/// <summary>
	/// GetStarGateInfoAck: the hot-time dungeon of the state runs daily from its open hour to its
	/// close hour; the seconds from now to its start (zero or less once started) and to its end.
	/// </summary>
	void SendStarGateInfo(PlayerState state)
	{
		PlayerState.StarGateData gate = state.StarGate;
		DateTime now = DateTime.Now;
		DateTime open = now.Date.AddHours(gate.OpenHour);
		DateTime close = now.Date.AddHours(gate.CloseHour);
		if (now >= close)
		{
			open = open.AddDays(1);
			close = close.AddDays(1);
		}
		Send(fcPacketType.Packet_GetStarGateInfoAck, w =>
		{
			w.Write(gate.Sequence);
			w.Write((open - now).TotalSeconds);
			w.Write((close - now).TotalSeconds);
		});
	}

	/// <summary>
	/// The OtherDataList StarGate row of a kind (HeroPerStamina, SendPerCharacter, Grade, Rarity),
	/// the Grade and Rarity rows matched on Param2.
	/// </summary>
	static int StarGateValue(string kind, string of = null)
	{
		Dictionary<string, string> row = SheetRows("OtherDataList").Find(x => x["Type"] == "StarGate" && x["Param1"] == kind && (of == null || x["Param2"] == of));
		return row == null ? 0 : CellInt(row, of == null ? "Param2" : "Param3");
	}

	/// <summary>
	/// ReceiveStarGateRewardReq: heroes the player has (a key sent twice is two heroes of that key), not sent today, cost HeroPerStamina hot-time
	/// stamina each. Their score (SendPerCharacter, plus the grade's and the rarity's) picks the
	/// gate's StarGate row, whose reward group is granted (RewardAck StarGate).
	/// </summary>
	void ReceiveStarGateReward(BinaryReader r, PlayerState state)
	{
		int group = r.ReadInt32();
		List<ushort> keys = new List<ushort>();
		for (int i = 0; i < 10; i++)
		{
			ushort key = r.ReadUInt16();
			if (key != 0)
			{
				keys.Add(key);
			}
		}
		PlayerState.StarGateRecord record = StarGateRecord();
		List<PlayerState.HeroData> heroes = new List<PlayerState.HeroData>();
		foreach (ushort key in keys)
		{
			List<PlayerState.HeroData> of_key = _player.Heroes.FindAll(h => h.HeroKey == key && !heroes.Contains(h));
			of_key.Sort((a, b) => b.Grade.CompareTo(a.Grade));
			heroes.Add(of_key.Count > 0 ? of_key[0] : null);
		}
		int score = 0;
		foreach (PlayerState.HeroData h in heroes.FindAll(h => h != null))
		{
			Dictionary<string, string> data = SheetRow("Hero", h.HeroKey);
			score += StarGateValue("SendPerCharacter") + StarGateValue("Grade", h.Grade.ToString()) + StarGateValue("Rarity", data == null ? "" : data["HeroRarity"]);
		}
		uint cost = (uint)(keys.Count * StarGateValue("HeroPerStamina"));
		Dictionary<string, string> gate = SheetRows("StarGate").Find(row => CellInt(row, "SequenceNum") == state.StarGate.Sequence && CellInt(row, "GroupKey") == group && CellInt(row, "ScoreMin") <= score && score <= CellInt(row, "ScoreMax"));
		byte result = keys.Count == 0 || heroes.Contains(null) || keys.Exists(k => record.UsedHeroKeys.Contains(k)) ? (byte)1 : record.Stamina < cost ? (byte)2 : gate == null ? (byte)3 : (byte)0;
		if (result == 0)
		{
			record.Stamina -= cost;
			record.UsedHeroKeys.AddRange(keys.Distinct());
		}
		Send(fcPacketType.Packet_ReceiveStarGateRewardAck, w =>
		{
			w.Write(result);
			for (int i = 0; i < 10; i++)
			{
				w.Write(result == 0 && i < keys.Count ? keys[i] : (ushort)0);
			}
		});
		if (result != 0)
		{
			return;
		}
		SendStamina(STAMINA_STAR_GATE, record.Stamina);
		uint reward_no = NewRewardNo();
		GrantRewardGroup(CellInt(gate, "RewardGroupKey"), reward_no, ContentsRewardType.StarGate, REWARD_REASON.StarGate);
		SendReward(reward_no, ContentsRewardType.StarGate);
		state.Save();
	}

	static void WriteNotoriousBoss(BinaryWriter w, PlayerState.NotoriousBossData boss)
	{
		w.Write(boss == null ? 0 : boss.DataKey);
		w.Write(boss == null ? 0 : boss.Level);
		w.Write(boss == null ? 0L : boss.Hp);
		w.Write(boss == null ? 0L : boss.MaxHp);
	}

	/// <summary>
	/// StartNotoriousBossReq: the boss of the player's guild, alive, and a guild boss ticket left. The
	/// fight takes the boss's remaining hp; the win grants the NotoriousBossData gold and carat with the
	/// stage's reward (RewardAck NotoriousBoss), and SetNotoriousBossInfoAck tells the guild's damage.
	/// </summary>
	void StartNotoriousBoss(BinaryReader r, PlayerState state)
	{
		r.ReadUInt64();
		r.ReadInt64();
		bool auto = r.ReadBoolean();
		byte deck = r.ReadByte();
		byte preset = r.ReadByte();
		byte speed = r.ReadByte();
		PlayerState.NotoriousBossData boss = state.NotoriousBosses.Find(b => b.GuildNo == _player.GuildNo && _player.GuildNo != 0);
		Dictionary<string, string> data = boss == null ? null : SheetRow("NotoriousBossData", boss.DataKey);
		PlayerState.StageData stage = data == null ? null : state.FindModeStage(CellInt(data, "StageKey"));
		List<Fighter> heroes = PartyFighters(deck);
		byte result = boss == null || stage == null || boss.Hp <= 0 ? (byte)1 : _player.NotoriousTickets < 1 ? (byte)102 : heroes.Count == 0 ? (byte)103 : (byte)0;
		_battle_no++;
		Send(fcPacketType.Packet_StartNotoriousBossAck, w =>
		{
			w.Write(_player.PlayerNo);
			w.Write(result);
			w.Write(auto);
			w.Write(deck);
			w.Write(preset);
			w.Write(speed);
			WriteNotoriousBoss(w, boss);
		});
		if (result != 0)
		{
			return;
		}
		_player.NotoriousTickets--;
		state.Save();
		SendStamina(STAMINA_NOTORIOUS, _player.NotoriousTickets);
		PlayerState.StageData fight = new PlayerState.StageData { Key = stage.Key, MonsterKey = stage.MonsterKey, MonsterLevel = (ushort)boss.Level, MonsterHp = boss.Hp, MonsterAttack = stage.MonsterAttack, MonsterAttackSkillKey = stage.MonsterAttackSkillKey, MonsterAttackAbnormalKey = stage.MonsterAttackAbnormalKey };
		SetUpRoom(MonsterBattle(fight, heroes, () =>
		{
			long damage = boss.Hp;
			boss.Hp = 0;
			PlayerState.DamageData mine = boss.Damages.Find(d => d.Name == _player.Nickname);
			if (mine == null)
			{
				mine = new PlayerState.DamageData { Name = _player.Nickname };
				boss.Damages.Add(mine);
			}
			mine.Damage += (int)damage;
			stage.ClearCount++;
			Send(fcPacketType.Packet_SetNotoriousBossInfoAck, w =>
			{
				w.Write((long)boss.GuildNo);
				w.Write((long)_player.PlayerNo);
				w.Write((long)boss.Damages.Sum(d => d.Damage));
				w.Write((long)CellInt(data, "Reward_Gold"));
				WriteNotoriousBoss(w, boss);
			});
			uint reward_no = NewRewardNo();
			AddGold(reward_no, ContentsRewardType.NotoriousBoss, REWARD_REASON.Notorious_Play, stage.RewardGold + (uint)CellInt(data, "Reward_Gold"));
			AddCarat(reward_no, ContentsRewardType.NotoriousBoss, REWARD_REASON.Notorious_Play, (uint)CellInt(data, "Reward_Carat"));
			GrantRewardGroup(CellInt(SheetRow("Stage", stage.Key), "RewardGroupKey"), reward_no, ContentsRewardType.NotoriousBoss, REWARD_REASON.Notorious_Play);
			AddExp(stage.RewardExp);
			SendReward(reward_no, ContentsRewardType.NotoriousBoss);
			Send(fcPacketType.Packet_FinishNotoriousBossAck, w => { });
			Send(fcPacketType.Packet_FinishBattleAck, w => w.Write((byte)0));
		}));
	}
}
