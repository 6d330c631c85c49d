// Stand-in for the game's player database: the player's region rewards (points and rewards taken per region of a continent), the repeat of a battle, the guild battles (squad wars) and the members' ranks and battles left, each player's guild battle deck.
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
	public class GuildBattleMember { public ulong PlayerNo; public int Rank; public int Count; public byte Win; public byte Lose; }
	public class GuildBattleData { public ulong GuildNo; public ulong EnemyGuildNo; public int State; public long EndTime; public long Point; public byte Win; public byte Lose; public List<GuildBattleMember> Members = new List<GuildBattleMember>(); }

	public long GuildBattleSeasonEnd;
	public List<GuildBattleData> GuildBattles = new List<GuildBattleData>();

	public GuildBattleData FindGuildBattle(ulong guild_no)
	{
		return guild_no == 0 ? null : GuildBattles.Find(g => g.GuildNo == guild_no);
	}
}
