// Stand-in for the game server: the guild region boss of the guild screens: the raid's times and the boss from the state, the guilds ranked by the damage their members dealt to their boss, and the reward of the guild's rank (NotoriousBossReward) taken once the raid is over; the ranking board of the guilds by that damage; the guild's rename.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public partial class GameServer
{
	/// <summary>
	/// A raid's length, and the time from its end to the next raid's start.
	/// </summary>
	const long GUILD_BOSS_TIME = 86400, GUILD_BOSS_BREAK = 86400;

	/// <summary>
	/// Pushed after a good CheckLogin: the player's guild boss tickets.
	/// </summary>
	void PushGuildBoss(PlayerState state)
	{
		SendStamina(STAMINA_NOTORIOUS, _player.NotoriousTickets);
	}

	bool HandleGuildBoss(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_GetNotoriousBossGuildRankInfoReq:
				{
					r.ReadUInt64();
					long guild_no = r.ReadInt64();
					PlayerState.GuildData guild = state.Guilds.Find(g => (long)g.GuildNo == guild_no);
					List<ulong> ranked = RankedGuilds(state);
					Send(type + 1, w =>
					{
						w.Write((byte)(guild == null ? 1 : 0));
						w.Write(_player.PlayerNo);
						w.Write(guild_no);
						w.Write(guild == null ? 0 : ranked.IndexOf(guild.GuildNo) + 1);
						w.Write(ranked.Count);
					});
					PlayerState.NotoriousBossData boss = guild == null ? null : state.NotoriousBosses.Find(b => b.GuildNo == guild.GuildNo);
					if (boss != null)
					{
						Send(fcPacketType.Packet_SetNotoriousBossInfoAck, w =>
						{
							w.Write((long)guild.GuildNo);
							w.Write((long)_player.PlayerNo);
							WriteGuildBossSums(w, state, guild);
							WriteNotoriousBoss(w, boss);
						});
					}
					return true;
				}
			case fcPacketType.Packet_GetNotoriousBossRewardRankInfoReq:
				{
					List<ulong> ranked = RankedGuilds(state);
					PlayerState.GuildData mine = MyGuild(state);
					Send(type + 1, w =>
					{
						w.Write(mine == null ? 0 : ranked.IndexOf(mine.GuildNo) + 1);
						w.Write(ranked.Count);
						w.Write((byte)GuildBossRewardFlag(state, mine));
						for (int i = 0; i < 10; i++)
						{
							PlayerState.GuildData g = i < ranked.Count ? state.Guilds.Find(x => x.GuildNo == ranked[i]) : null;
							w.Write((short)(g == null ? 0 : i + 1));
							w.Write((int)(g?.Level ?? 0));
							WriteChars(w, g?.Name ?? "", 25);
							w.Write(g == null ? 0 : GuildBossReward(i + 1, ranked.Count));
						}
						w.Write((byte)Math.Min(10, ranked.Count));
						w.Write(true);
					});
					return true;
				}
			case fcPacketType.Packet_ReceiveNotoriousRewardReq:
				{
					PlayerState.GuildData guild = MyGuild(state);
					bool ok = guild != null && GuildBossRewardFlag(state, guild) == fcE_GuildRewardFlag.Can_Receive;
					List<ulong> ranked = RankedGuilds(state);
					int gold = ok ? GuildBossReward(ranked.IndexOf(guild.GuildNo) + 1, ranked.Count) : 0;
					uint reward_no = NewRewardNo();
					if (ok)
					{
						GuildBossRaid(state, guild.GuildNo).RewardTakenBy.Add(_player.PlayerNo);
						AddGold(reward_no, ContentsRewardType.NotoriousBoss, REWARD_REASON.Notorious_Reward, (uint)gold);
						state.Save();
					}
					Send(type + 1, w =>
					{
						w.Write((byte)(ok ? 0 : 2));
						w.Write(_player.PlayerNo);
						w.Write((long)(guild?.GuildNo ?? 0));
						w.Write(gold);
					});
					if (ok)
					{
						SendReward(reward_no, ContentsRewardType.NotoriousBoss);
					}
					return true;
				}
			case fcPacketType.Packet_GetNotoriousBossRankingBoardInfoReq:
				{
					List<ulong> ranked = RankedGuilds(state);
					Send(type + 1, w =>
					{
						w.Write((byte)0);
						for (int i = 0; i < 100; i++)
						{
							PlayerState.GuildData g = i < ranked.Count ? state.Guilds.Find(x => x.GuildNo == ranked[i]) : null;
							w.Write(g == null ? 0 : i + 1);
							w.Write(g == null ? 0L : state.NotoriousBosses.Find(b => b.GuildNo == g.GuildNo).Damages.Sum(d => (long)d.Damage));
							w.Write((short)state.World.No);
							w.Write(g?.GuildNo ?? 0UL);
							w.Write(g?.Level ?? (byte)0);
							WriteChars(w, g?.Name ?? "", 25);
						}
					});
					return true;
				}
			case fcPacketType.Packet_ChangeGuildNameReq:
				{
					r.ReadBytes(8 + 8 + 1);
					string name = ReadChars(r, 25).Trim();
					byte result = RenameGuild(state, name, null);
					Send(type + 1, w => { w.Write(result); w.Write(_player.PlayerNo); WriteChars(w, name, 25); });
					return true;
				}
			case fcPacketType.Packet_UseChangeGuildNameItemReq:
				{
					r.ReadBytes(8 + 8 + 1);
					string name = ReadChars(r, 25).Trim();
					ulong item_no = r.ReadUInt64();
					int item_key = CellInt(SheetRows("OtherData").Find(row => row["Name"] == "GuildName_ChangeItem"), "Int1");
					PlayerState.ItemData item = _player.Items.Find(i => i.SerialNo == item_no && i.Key == item_key && i.Count > 0);
					byte result = item == null ? (byte)2 : RenameGuild(state, name, item);
					Send(type + 1, w => { w.Write(result); w.Write(_player.PlayerNo); WriteChars(w, name, 25); w.Write(item_no); w.Write((uint)item_key); w.Write(item != null ? item.Count : 0u); });
					return true;
				}
		}
		return false;
	}

	/// <summary>
	/// Renames the player's guild, as a nickname is changed (CHANGE_GUILD_NAME_ACK_TYPE: 1 a name
	/// another guild has, 4 an empty name or one starting with '#'); a ticket given is used up.
	/// </summary>
	byte RenameGuild(PlayerState state, string name, PlayerState.ItemData item)
	{
		PlayerState.GuildData guild = MyGuild(state);
		byte result = guild == null || name.Length == 0 || name.StartsWith("#") ? (byte)4 : state.Guilds.Exists(g => g != guild && g.Name == name) ? (byte)1 : (byte)0;
		if (result == 0)
		{
			guild.Name = name;
			if (item != null)
			{
				item.Count--;
			}
			state.Save();
		}
		return result;
	}

	/// <summary>
	/// The guild's raid record: a raid with no times yet starts now; a boss that has fallen ends its
	/// raid at that moment.
	/// </summary>
	static PlayerState.GuildBossRaidData GuildBossRaid(PlayerState state, ulong guild_no)
	{
		PlayerState.GuildBossRaidData raid = state.GuildBossRaids.Find(x => x.GuildNo == guild_no);
		PlayerState.NotoriousBossData boss = state.NotoriousBosses.Find(b => b.GuildNo == guild_no);
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		if (raid != null && raid.EndTime == 0)
		{
			raid.StartTime = now;
			raid.EndTime = now + GUILD_BOSS_TIME;
			state.Save();
		}
		if (raid != null && boss != null && boss.Hp <= 0 && raid.EndTime > now)
		{
			raid.EndTime = now;
			state.Save();
		}
		return raid;
	}

	/// <summary>
	/// GetGuildMemberListAck's raid times, in seconds from now: a running raid started in the past and
	/// ends in the future; once it is over, the next one starts a break after its end.
	/// </summary>
	static void WriteGuildBossTimes(BinaryWriter w, PlayerState state, PlayerState.GuildData guild)
	{
		PlayerState.GuildBossRaidData raid = guild == null ? null : GuildBossRaid(state, guild.GuildNo);
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		bool over = raid == null || raid.EndTime <= now;
		w.Write(raid == null ? 0.0 : (double)((over ? raid.EndTime + GUILD_BOSS_BREAK : raid.StartTime) - now));
		w.Write(raid == null ? 0.0 : (double)(raid.EndTime - now));
	}

	/// <summary>
	/// The damage a guild member dealt to the guild's boss.
	/// </summary>
	static long GuildBossDamage(PlayerState state, PlayerState.PlayerData p)
	{
		PlayerState.NotoriousBossData boss = p == null ? null : state.NotoriousBosses.Find(b => b.GuildNo == p.GuildNo && p.GuildNo != 0);
		return boss?.Damages.Find(d => d.Name == p.Nickname)?.Damage ?? 0;
	}

	/// <summary>
	/// The guild's damage to its boss and the reward its rank brings.
	/// </summary>
	static void WriteGuildBossSums(BinaryWriter w, PlayerState state, PlayerState.GuildData guild)
	{
		PlayerState.NotoriousBossData boss = guild == null ? null : state.NotoriousBosses.Find(b => b.GuildNo == guild.GuildNo);
		List<ulong> ranked = RankedGuilds(state);
		w.Write(boss?.Damages.Sum(d => (long)d.Damage) ?? 0);
		w.Write((long)(guild == null ? 0 : GuildBossReward(ranked.IndexOf(guild.GuildNo) + 1, ranked.Count)));
	}

	/// <summary>
	/// The guilds that dealt damage to their boss, most damage first.
	/// </summary>
	static List<ulong> RankedGuilds(PlayerState state)
	{
		return state.NotoriousBosses.Where(b => b.Damages.Sum(d => (long)d.Damage) > 0 && state.Guilds.Exists(g => g.GuildNo == b.GuildNo))
			.OrderByDescending(b => b.Damages.Sum(d => (long)d.Damage)).Select(b => b.GuildNo).ToList();
	}

	/// <summary>
	/// The NotoriousBossReward gold of a rank among count ranked guilds: a Ranking row holding the
	/// rank, else the Ratio row holding its share of the ranks past the Ranking rows (as the guild
	/// screens show it); GuildBattleReward rows for the guild battle season.
	/// </summary>
	static int GuildBossReward(int rank, int count, string sheet = "NotoriousBossReward")
	{
		List<Dictionary<string, string>> rows = SheetRows(sheet);
		if (rank == 0)
		{
			return 0;
		}
		Dictionary<string, string> row = rows.Find(x => x["RankType"] == "Ranking" && CellInt(x, "Rank_Min") <= rank && rank <= CellInt(x, "Rank_Max"));
		if (row == null)
		{
			int last = rows.FindAll(x => x["RankType"] == "Ranking").Select(x => CellInt(x, "Rank_Max")).DefaultIfEmpty(0).Max();
			float share = (float)Math.Max(1.0, Math.Floor((rank - last) * 100.0 / (count - last)));
			row = rows.Find(x => x["RankType"] == "Ratio" && CellInt(x, "Rank_Min") <= share && share <= CellInt(x, "Rank_Max"));
		}
		return row == null ? 0 : CellInt(row, "Reward_Gold");
	}

	/// <summary>
	/// Whether the player may take the guild's reward: the raid is over, the guild is ranked and the
	/// player dealt damage to its boss and has not taken it yet.
	/// </summary>
	fcE_GuildRewardFlag GuildBossRewardFlag(PlayerState state, PlayerState.GuildData guild)
	{
		PlayerState.GuildBossRaidData raid = guild == null ? null : GuildBossRaid(state, guild.GuildNo);
		if (raid != null && raid.RewardTakenBy.Contains(_player.PlayerNo))
		{
			return fcE_GuildRewardFlag.Already_Receive;
		}
		bool over = raid != null && raid.EndTime <= DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		return over && GuildBossDamage(state, _player) > 0 && RankedGuilds(state).Contains(guild.GuildNo) ? fcE_GuildRewardFlag.Can_Receive : fcE_GuildRewardFlag.Not_participation;
	}
}
