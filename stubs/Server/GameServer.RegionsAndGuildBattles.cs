// Stand-in for the game server: the region rewards, repeat battles, hero story and guild battle requests (sign-up, fights, the battle's and the season's rewards, the guilds ranked by squad war points), answered from the player state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public partial class GameServer
{
	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushRegionsAndGuildBattles(PlayerState state)
	{
		Send(fcPacketType.Packet_GetGuildBattleDeckInfoAck, w => WriteDeck(w, GuildBattleDeck(_player), 10));
	}

	bool HandleRegionsAndGuildBattles(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_GetRegionRewardInfoListReq:
				Send(fcPacketType.Packet_GetRegionRewardInfoListAck, w =>
				{
					w.Write(SecondsToMidnight());
					for (int i = 0; i < 28; i++)
					{
						WriteRegionReward(w, i < _player.RegionRewards.Count ? _player.RegionRewards[i] : new PlayerState.RegionRewardData());
					}
				});
				return true;
			case fcPacketType.Packet_GetRegionRewardReq:
				GetRegionReward(r.ReadByte(), r.ReadByte(), state);
				return true;
			case fcPacketType.Packet_GuildBattleSeasonStateReq:
				{
					long now = DateTimeOffset.Now.ToUnixTimeSeconds();
					bool over = state.GuildBattleSeasonEnd <= now;
					Send(fcPacketType.Packet_GuildBattleSeasonStateAck, w =>
					{
						WriteGuildBattleHead(w);
						w.Write(over ? SEASON_END : SEASON_START);
						w.Write(over ? state.GuildBattleSeasonEnd + GUILD_BATTLE_SEASON_BREAK - now : 0L);
						w.Write(Math.Max(0, state.GuildBattleSeasonEnd - now));
					});
					return true;
				}
			case fcPacketType.Packet_GetGuildBattleMemberListReq:
				{
					List<PlayerState.PlayerData> members = state.Players.FindAll(p => p.GuildNo != 0 && p.GuildNo == _player.GuildNo);
					Send(fcPacketType.Packet_GetGuildBattleMemberListAck, w =>
					{
						for (int i = 0; i < 50; i++)
						{
							PlayerState.PlayerData p = i < members.Count ? members[i] : null;
							w.Write(p == null ? 0UL : p.PlayerNo);
							WriteChars(w, p == null ? "" : p.Nickname, 21);
							w.Write(p == null ? 0 : DeckPoint(p));
						}
					});
					return true;
				}
			case fcPacketType.Packet_RegisterGuildBattleMatchReq:
			case fcPacketType.Packet_UnregisterGuildBattleMatchReq:
				{
					bool register = type == fcPacketType.Packet_RegisterGuildBattleMatchReq;
					PlayerState.GuildBattleData battle = state.FindGuildBattle(_player.GuildNo);
					if (battle == null && _player.GuildNo != 0)
					{
						battle = new PlayerState.GuildBattleData { GuildNo = _player.GuildNo };
						state.GuildBattles.Add(battle);
					}
					byte result = battle == null || battle.State != (register ? MATCH_ABLE : MATCHING) ? (byte)1 : (byte)0;
					if (result == 0)
					{
						battle.State = register ? MATCHING : MATCH_ABLE;
						state.Save();
					}
					Send(type + 1, w => { w.Write(result); WriteGuildBattleHead(w); });
					return true;
				}
			case fcPacketType.Packet_ReceiveGuildBattleRewardReq:
				{
					PlayerState.GuildBattleData battle = state.FindGuildBattle(_player.GuildNo);
					PlayerState.GuildBattleMember record = GuildBattleRecord(state, _player);
					if (battle == null || battle.State != BATTLE_FINISHED || record.Rewarded)
					{
						return true;
					}
					long enemy_point = state.FindGuildBattle(battle.EnemyGuildNo)?.Point ?? 0;
					// fcE_GuildBattle_Reward: 1 win, 2 defeat, 3 draw.
					int outcome = battle.Point > enemy_point ? 1 : battle.Point < enemy_point ? 2 : 3;
					uint reward_no = NewRewardNo();
					record.Rewarded = true;
					GrantRewardGroup(OtherDataListParam("GuildBattleReward", outcome), reward_no, ContentsRewardType.GuildBattle, REWARD_REASON.GuildBattle_Match);
					SendReward(reward_no, ContentsRewardType.GuildBattle);
					state.Save();
					return true;
				}
			case fcPacketType.Packet_GetGuildBattleSeasonRewardRankReq:
				{
					List<PlayerState.GuildBattleData> ranked = GuildBattleRanks(state);
					Send(type + 1, w =>
					{
						WriteGuildBattleHead(w);
						w.Write(state.GuildBattleSeasonRewardTakenBy.Contains(_player.PlayerNo));
						w.Write(ranked.FindIndex(b => b.GuildNo == _player.GuildNo) + 1);
						WriteGuildBattleRanks(w, state, ranked);
					});
					return true;
				}
			case fcPacketType.Packet_GetGuildBattleRankBoardReq:
				Send(type + 1, w => { WriteGuildBattleHead(w); WriteGuildBattleRanks(w, state, GuildBattleRanks(state)); });
				return true;
			case fcPacketType.Packet_ReceiveGuildBattleSeasonRewardReq:
				{
					List<PlayerState.GuildBattleData> ranked = GuildBattleRanks(state);
					int rank = ranked.FindIndex(b => b.GuildNo == _player.GuildNo) + 1;
					if (state.GuildBattleSeasonEnd > DateTimeOffset.Now.ToUnixTimeSeconds() || rank == 0 || state.GuildBattleSeasonRewardTakenBy.Contains(_player.PlayerNo))
					{
						return true;
					}
					uint reward_no = NewRewardNo();
					state.GuildBattleSeasonRewardTakenBy.Add(_player.PlayerNo);
					AddGold(reward_no, ContentsRewardType.GuildBattle, REWARD_REASON.GuildBattle_Season, (uint)GuildBossReward(rank, ranked.Count, "GuildBattleReward"));
					SendReward(reward_no, ContentsRewardType.GuildBattle);
					state.Save();
					return true;
				}
			case fcPacketType.Packet_GuildBattleMatchStateReq:
				{
					PlayerState.GuildBattleData battle = state.FindGuildBattle(_player.GuildNo);
					Send(fcPacketType.Packet_GuildBattleMatchStateAck, w => { WriteGuildBattleHead(w); w.Write(battle == null ? MATCH_ABLE : battle.State); });
					return true;
				}
			case fcPacketType.Packet_GetGuildBattleGuildInfoReq:
				{
					PlayerState.GuildBattleData battle = state.FindGuildBattle(_player.GuildNo) ?? new PlayerState.GuildBattleData();
					Send(fcPacketType.Packet_GetGuildBattleGuildInfoAck, w => { WriteGuildBattleHead(w); w.Write(battle.Point); w.Write(battle.Win); w.Write(battle.Lose); });
					return true;
				}
			case fcPacketType.Packet_GetGuildBattleEnemyListReq:
				SendGuildBattleEnemyList(state);
				return true;
			case fcPacketType.Packet_GetGuildBattleEnemyInfoReq:
				{
					r.ReadBytes(8 + 8 + 2 + 2);
					PlayerState.PlayerData enemy = GuildBattleEnemy(state, r.ReadUInt64());
					Send(fcPacketType.Packet_GetGuildBattleEnemyInfoAck, w =>
					{
						WriteGuildBattleHead(w);
						w.Write((short)state.World.No);
						w.Write((byte)(enemy == null ? 1 : 0));
						w.Write(enemy == null ? 0UL : enemy.PlayerNo);
						w.Write(false);
						WriteGuildBattleDeck(w, state, enemy);
						w.Write(new byte[6 * 81]);
					});
					return true;
				}
			case fcPacketType.Packet_SetGuildBattleDeckInfoReq:
				_player.GuildBattleDeck = new List<ulong>();
				for (int i = 0; i < 10; i++)
				{
					_player.GuildBattleDeck.Add(r.ReadUInt64());
				}
				state.Save();
				Send(fcPacketType.Packet_SetGuildBattleDeckInfoAck, w => w.Write((byte)0));
				return true;
			case fcPacketType.Packet_GetGuildBattleDeckInfoReq:
				Send(fcPacketType.Packet_GetGuildBattleDeckInfoAck, w => WriteDeck(w, GuildBattleDeck(_player), 10));
				return true;
			case fcPacketType.Packet_StartGuildBattleReq:
				StartGuildBattle(r, state);
				return true;
			case fcPacketType.Packet_StartHeroStoryReq:
				StartHeroStory(r.ReadInt32(), state);
				return true;
			case fcPacketType.Packet_RepeatBattleReq:
				{
					PlayerState.RepeatBattleData repeat = _player.RepeatBattle;
					repeat.Type = r.ReadByte();
					repeat.Count = r.ReadUInt16();
					repeat.StageKey = r.ReadUInt16();
					state.Save();
					SendRepeatBattle();
					return true;
				}
		}
		return false;
	}

	static void WriteRegionReward(BinaryWriter w, PlayerState.RegionRewardData reward)
	{
		w.Write(reward.Continent);
		w.Write(reward.Region);
		w.Write(reward.Point);
		w.Write(reward.CompleteCount);
	}

	/// <summary>
	/// The difficulty whose region rewards the player gets: the record's difficulty once it is
	/// cleared, else the one below it.
	/// </summary>
	int RewardDifficulty(byte continent)
	{
		PlayerState.RecordData record = _player.StageRecords.Find(rec => rec.Continent == continent);
		return record == null ? 0 : record.Clear ? record.Difficulty : record.Difficulty - 1;
	}

	static int OtherDataListParam(string type, int param1)
	{
		return CellInt(SheetRows("OtherDataList").Find(row => row["Type"] == type && CellInt(row, "Param1") == param1), "Param2");
	}

	/// <summary>
	/// GetRegionRewardReq: the region's next reward (RegionRewardGoalPoint of the count taken plus
	/// one, at most RegionRewardNum of the difficulty a day) once its points reach the goal; the
	/// RegionReward row's group of that level is granted and shown by a RewardAck of RegionReward.
	/// </summary>
	void GetRegionReward(byte continent, byte region, PlayerState state)
	{
		PlayerState.RegionRewardData reward = _player.RegionRewards.Find(rr => rr.Continent == continent && rr.Region == region) ?? new PlayerState.RegionRewardData { Continent = continent, Region = region };
		int level = reward.CompleteCount + 1;
		int difficulty = RewardDifficulty(continent);
		int goal = OtherDataListParam("RegionRewardGoalPoint", level);
		Dictionary<string, string> row = SheetRows("RegionReward").Find(rr => CellInt(rr, "ContinentGroupKey") == continent && CellInt(rr, "RegionKey") == region && CellInt(rr, "Difficulty") == difficulty);
		byte result = goal == 0 || level > OtherDataListParam("RegionRewardNum", difficulty) || reward.Point < goal || row == null ? (byte)101 : (byte)0;
		if (result == 0)
		{
			reward.CompleteCount++;
			if (!_player.RegionRewards.Contains(reward))
			{
				_player.RegionRewards.Add(reward);
			}
		}
		Send(fcPacketType.Packet_GetRegionRewardAck, w => { w.Write(result); WriteRegionReward(w, reward); });
		if (result != 0)
		{
			return;
		}
		uint reward_no = NewRewardNo();
		GrantRewardGroup(CellInt(row, "RegionRewardGroupKey_" + (level - 1)), reward_no, ContentsRewardType.RegionReward, REWARD_REASON.RegionReward);
		SendReward(reward_no, ContentsRewardType.RegionReward);
		state.Save();
	}

	void SendRepeatBattle()
	{
		PlayerState.RepeatBattleData repeat = _player.RepeatBattle;
		Send(fcPacketType.Packet_RepeatBattleAck, w => { w.Write((byte)0); w.Write(repeat.Type); w.Write(repeat.Count); w.Write(repeat.StageKey); });
	}

	/// <summary>
	/// A battle of the stage being repeated starts: a repeat of a number of runs counts one down.
	/// </summary>
	void CountRepeatBattle(ushort stage_key)
	{
		PlayerState.RepeatBattleData repeat = _player.RepeatBattle;
		if (repeat.Type == (byte)REPEATE_BATTLE_TYPE.CustomCount && repeat.StageKey == stage_key && repeat.Count > 0)
		{
			repeat.Count--;
			SendRepeatBattle();
		}
	}

	const int SEASON_START = 0, SEASON_END = 1, MATCH_ABLE = 0, MATCHING = 1, BATTLE_PROGRESS = 2, BATTLE_FINISHED = 3;

	/// <summary>
	/// The time from a guild battle's end to the end of its reward, and from a season's end to the
	/// next season's start.
	/// </summary>
	const long GUILD_BATTLE_REWARD_TIME = 86400, GUILD_BATTLE_SEASON_BREAK = 86400;

	/// <summary>
	/// The guilds of the guild battles, most squad war points first.
	/// </summary>
	static List<PlayerState.GuildBattleData> GuildBattleRanks(PlayerState state)
	{
		return state.GuildBattles.Where(b => state.Guilds.Exists(g => g.GuildNo == b.GuildNo)).OrderByDescending(b => b.Point).ToList();
	}

	static void WriteGuildBattleRanks(BinaryWriter w, PlayerState state, List<PlayerState.GuildBattleData> ranked)
	{
		for (int i = 0; i < 100; i++)
		{
			PlayerState.GuildData g = i < ranked.Count ? state.Guilds.Find(x => x.GuildNo == ranked[i].GuildNo) : null;
			w.Write(g == null ? 0 : i + 1);
			w.Write((short)state.World.No);
			w.Write((long)(g?.GuildNo ?? 0));
			WriteChars(w, g?.Name ?? "", 25);
			w.Write(g == null ? 0L : ranked[i].Point);
			w.Write((int)(g?.Level ?? 0));
		}
	}

	/// <summary>
	/// The player, guild and gameplay numbers that every guild battle answer starts with.
	/// </summary>
	void WriteGuildBattleHead(BinaryWriter w)
	{
		w.Write(_player.PlayerNo);
		w.Write((long)_player.GuildNo);
		w.Write((short)0);
	}

	/// <summary>
	/// The members of both guilds of a guild battle, best rank first.
	/// </summary>
	static List<PlayerState.PlayerData> GuildBattleMembers(PlayerState state, PlayerState.GuildBattleData battle)
	{
		List<PlayerState.PlayerData> members = battle == null ? new List<PlayerState.PlayerData>() : state.Players.FindAll(p => p.GuildNo != 0 && (p.GuildNo == battle.GuildNo || p.GuildNo == battle.EnemyGuildNo));
		members.Sort((a, b) => GuildBattleRecord(state, a).Rank.CompareTo(GuildBattleRecord(state, b).Rank));
		return members;
	}

	/// <summary>
	/// A player's rank and battles in its guild's guild battle; a member new to it ranks after the
	/// others of both guilds and has GuildBattleMaxCount battles.
	/// </summary>
	static PlayerState.GuildBattleMember GuildBattleRecord(PlayerState state, PlayerState.PlayerData player)
	{
		PlayerState.GuildBattleData battle = state.FindGuildBattle(player.GuildNo);
		if (battle == null)
		{
			return new PlayerState.GuildBattleMember { PlayerNo = player.PlayerNo };
		}
		PlayerState.GuildBattleMember member = battle.Members.Find(m => m.PlayerNo == player.PlayerNo);
		if (member == null)
		{
			PlayerState.GuildBattleData enemy = state.FindGuildBattle(battle.EnemyGuildNo);
			int last = 0;
			battle.Members.ForEach(m => last = Math.Max(last, m.Rank));
			enemy?.Members.ForEach(m => last = Math.Max(last, m.Rank));
			member = new PlayerState.GuildBattleMember { PlayerNo = player.PlayerNo, Rank = last + 1, Count = CellInt(SheetRows("OtherData").Find(row => row["Name"] == "GuildBattleMaxCount"), "Int1") };
			battle.Members.Add(member);
		}
		return member;
	}

	/// <summary>
	/// A player's guild battle deck: the one it set, else its first ten heroes.
	/// </summary>
	static List<ulong> GuildBattleDeck(PlayerState.PlayerData player)
	{
		return player.GuildBattleDeck.Count > 0 ? player.GuildBattleDeck : player.Heroes.GetRange(0, Math.Min(10, player.Heroes.Count)).ConvertAll(h => h.HeroNo);
	}

	/// <summary>
	/// A member of the other guild of the player's guild battle, or null.
	/// </summary>
	PlayerState.PlayerData GuildBattleEnemy(PlayerState state, ulong player_no)
	{
		PlayerState.GuildBattleData battle = state.FindGuildBattle(_player.GuildNo);
		PlayerState.PlayerData enemy = state.FindPlayer(player_no);
		return battle != null && enemy != null && enemy.GuildNo == battle.EnemyGuildNo ? enemy : null;
	}

	static int DeckPoint(PlayerState.PlayerData player)
	{
		int point = 0;
		DeckHeroes(player, GuildBattleDeck(player)).ForEach(h => point += (int)(h.Attack + h.Defense + h.MaxHp / 10f));
		return point;
	}

	static void WriteGuildBattleDeck(BinaryWriter w, PlayerState state, PlayerState.PlayerData player)
	{
		List<PlayerState.HeroData> heroes = player == null ? new List<PlayerState.HeroData>() : DeckHeroes(player, GuildBattleDeck(player));
		w.Write(player == null ? 0u : (uint)GuildBattleRecord(state, player).Rank);
		for (int i = 0; i < 10; i++)
		{
			WriteHeroInfo(w, i < heroes.Count ? heroes[i] : new PlayerState.HeroData());
		}
	}

	/// <summary>
	/// GetGuildBattleEnemyListAck: both guilds of the player's guild battle (points, wins, the fight's
	/// end), the battles the player has left and every member of both guilds with its rank.
	/// </summary>
	void SendGuildBattleEnemyList(PlayerState state)
	{
		PlayerState.GuildBattleData battle = state.FindGuildBattle(_player.GuildNo) ?? new PlayerState.GuildBattleData();
		PlayerState.GuildBattleData enemy = state.FindGuildBattle(battle.EnemyGuildNo) ?? new PlayerState.GuildBattleData();
		PlayerState.GuildData guild = state.Guilds.Find(g => g.GuildNo == battle.GuildNo);
		PlayerState.GuildData enemy_guild = state.Guilds.Find(g => g.GuildNo == battle.EnemyGuildNo);
		List<PlayerState.PlayerData> members = GuildBattleMembers(state, state.FindGuildBattle(_player.GuildNo));
		long end = Math.Max(0, battle.EndTime - DateTimeOffset.Now.ToUnixTimeSeconds());
		Send(fcPacketType.Packet_GetGuildBattleEnemyListAck, w =>
		{
			WriteGuildBattleHead(w);
			w.Write(false);
			w.Write(battle.Point);
			WriteChars(w, guild == null ? "" : guild.Name, 25);
			w.Write((short)state.World.No);
			w.Write(enemy.Point);
			WriteChars(w, enemy_guild == null ? "" : enemy_guild.Name, 25);
			w.Write((short)state.World.No);
			w.Write(GuildBattleRecord(state, _player).Count);
			w.Write(battle.Win);
			w.Write(battle.Lose);
			w.Write(enemy.Win);
			w.Write(enemy.Lose);
			w.Write(GuildBattleRecord(state, _player).Rewarded);
			w.Write(end);
			w.Write(Math.Max(0, battle.EndTime + GUILD_BATTLE_REWARD_TIME - DateTimeOffset.Now.ToUnixTimeSeconds()));
			for (int i = 0; i < 20; i++)
			{
				PlayerState.PlayerData p = i < members.Count ? members[i] : null;
				PlayerState.GuildBattleMember m = p == null ? new PlayerState.GuildBattleMember() : GuildBattleRecord(state, p);
				w.Write(m.PlayerNo);
				w.Write(p == null ? 0L : (long)p.GuildNo);
				WriteChars(w, p == null ? "" : p.Nickname, 21);
				w.Write((uint)m.Rank);
				w.Write(m.Count);
				w.Write(false);
				w.Write(p == null ? 0 : DeckPoint(p));
				w.Write(m.Win);
				w.Write(m.Lose);
			}
		});
	}

	/// <summary>
	/// StartGuildBattleReq: a fight of the player's guild battle against a member of the other guild
	/// costs one of the player's battles; the member's guild battle deck is team B. A win takes the
	/// member's rank when it is better (GuildBattleRankSwapAck) and counts the win for both guilds; a
	/// loss keeps the rank (GuildBattleRankSwapAck with it before and after) and counts the loss for both.
	/// </summary>
	void StartGuildBattle(BinaryReader r, PlayerState state)
	{
		r.ReadBytes(8 + 8 + 2);
		PlayerState.PlayerData enemy = GuildBattleEnemy(state, r.ReadUInt64());
		byte speed = r.ReadByte();
		PlayerState.GuildBattleData battle = state.FindGuildBattle(_player.GuildNo);
		Dictionary<string, string> stage = SheetRows("Stage").Find(row => row["StageType"] == "GuildBattle");
		PlayerState.GuildBattleMember record = GuildBattleRecord(state, _player);
		byte result = battle == null || battle.State != BATTLE_PROGRESS ? (byte)106 : record.Count < 1 ? (byte)2 : enemy == null ? (byte)3 : stage == null ? (byte)104 : (byte)0;
		_battle_no++;
		Send(fcPacketType.Packet_StartGuildBattleAck, w => { w.Write(result); w.Write((ushort)CellInt(stage, "Key")); w.Write(1f); w.Write(1f); w.Write(speed); w.Write(record.Count); });
		if (result != 0)
		{
			return;
		}
		record.Count--;
		state.Save();
		PlayerState.GuildBattleMember enemy_record = GuildBattleRecord(state, enemy);
		PlayerState.GuildBattleData enemy_battle = state.FindGuildBattle(battle.EnemyGuildNo);
		Battle fight = new Battle { Heroes = DeckFighters(GuildBattleDeck(_player)), Enemies = Fighters(DeckHeroes(enemy, GuildBattleDeck(enemy))), Enemy = enemy };
		fight.Win = () =>
		{
			int before = record.Rank;
			if (enemy_record.Rank < record.Rank)
			{
				record.Rank = enemy_record.Rank;
				enemy_record.Rank = before;
			}
			record.Win++;
			enemy_record.Lose++;
			battle.Win++;
			if (enemy_battle != null)
			{
				enemy_battle.Lose++;
			}
			Send(fcPacketType.Packet_GuildBattleRankSwapAck, w => { WriteGuildBattleHead(w); w.Write(before); w.Write(record.Rank); });
			Send(fcPacketType.Packet_FinishBattleAck, w => w.Write((byte)0));
		};
		fight.Lose = () =>
		{
			record.Lose++;
			enemy_record.Win++;
			battle.Lose++;
			if (enemy_battle != null)
			{
				enemy_battle.Win++;
			}
			Send(fcPacketType.Packet_GuildBattleRankSwapAck, w => { WriteGuildBattleHead(w); w.Write(record.Rank); w.Write(record.Rank); });
		};
		SetUpRoom(fight);
	}

	/// <summary>
	/// StartHeroStoryReq: only the step after the one the player's story has reached, with the step's
	/// heroes at their levels, fights the step's stage; those heroes are team A. A win moves the
	/// story to that step (UpdateHeroStoryAck) and grants the stage's rewards.
	/// </summary>
	void StartHeroStory(int key, PlayerState state)
	{
		Dictionary<string, string> row = SheetRow("HeroStory", key);
		int group = CellInt(row, "GroupKey");
		int current = _player.HeroStoryKeys.Find(k => CellInt(SheetRow("HeroStory", k), "GroupKey") == group);
		int step = current == 0 ? 0 : CellInt(SheetRow("HeroStory", current), "StageStep");
		PlayerState.StageData stage = state.FindModeStage((ushort)CellInt(row, "StageKey"));
		List<PlayerState.HeroData> heroes = new List<PlayerState.HeroData>();
		bool ok = row != null && stage != null && stage.Type == "HeroStory" && CellInt(row, "StageStep") == step + 1;
		for (int i = 0; ok && i < 5; i++)
		{
			int hero_key = CellInt(row, "HeroKey_" + i);
			PlayerState.HeroData hero = _player.Heroes.Find(h => h.HeroKey == hero_key && h.Level >= CellInt(row, "HeroLevel_" + i));
			ok = hero_key == 0 || hero != null;
			if (hero_key != 0 && hero != null)
			{
				heroes.Add(hero);
			}
		}
		_battle_no++;
		Send(fcPacketType.Packet_StartHeroStoryAck, w => { w.Write(ok ? (byte)0 : (byte)100); w.Write(key); w.Write((byte)CellInt(row, "StageStep")); });
		if (!ok)
		{
			return;
		}
		SetUpRoom(MonsterBattle(stage, Fighters(heroes), () =>
		{
			stage.ClearCount++;
			_player.HeroStoryKeys.Remove(current);
			_player.HeroStoryKeys.Add(key);
			Send(fcPacketType.Packet_UpdateHeroStoryAck, w => w.Write(key));
			WinStage(stage.Key, stage.RewardGold, stage.RewardExp);
			Send(fcPacketType.Packet_FinishBattleAck, w => w.Write((byte)0));
		}));
	}
}
