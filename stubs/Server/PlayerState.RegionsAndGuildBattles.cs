// Stand-in for the game's player database: the player's region rewards (points and rewards taken per region of a continent), the repeat of a battle, the guild battles (squad wars; one in progress is over once its end has passed), the members' ranks, battles left and battle rewards taken, who took the season's reward, each player's guild battle deck.
using System;
using System.Collections.Generic;

public partial class PlayerState
{
	public partial class PlayerData
	{
		public List<RegionRewardData> RegionRewards = new List<RegionRewardData>();
		public RepeatBattleData RepeatBattle = new RepeatBattleData();
		public List<ulong> GuildBattleDeck = new List<ulong>();
	}
	public class RepeatBattleData { public byte Type; public ushort Count; public ushort StageKey; }
	public class RegionRewardData { public byte Continent; public byte Region; public int Point; public byte CompleteCount; }
	public class GuildBattleMember { public ulong PlayerNo; public int Rank; public int Count; public byte Win; public byte Lose; public bool Rewarded; }
	public class GuildBattleData { public ulong GuildNo; public ulong EnemyGuildNo; public int State; public long EndTime; public long Point; public byte Win; public byte Lose; public List<GuildBattleMember> Members = new List<GuildBattleMember>(); }

	public long GuildBattleSeasonEnd;
	public List<ulong> GuildBattleSeasonRewardTakenBy = new List<ulong>();
	public List<GuildBattleData> GuildBattles = new List<GuildBattleData>();

	public GuildBattleData FindGuildBattle(ulong guild_no)
	{
		GuildBattleData battle = guild_no == 0 ? null : GuildBattles.Find(g => g.GuildNo == guild_no);
		if (battle != null && battle.State == 2 && battle.EndTime <= DateTimeOffset.Now.ToUnixTimeSeconds())
		{
			battle.State = 3;
		}
		return battle;
	}
}
