// Stand-in for the game's database: the guild region boss raid of each guild (its times and who took the reward); the boss itself, its hp and the members' damage are the guild's NotoriousBosses entry.
using System.Collections.Generic;

public partial class PlayerState
{
	public class GuildBossRaidData { public ulong GuildNo; public long StartTime; public long EndTime; public List<ulong> RewardTakenBy = new List<ulong>(); }

	public List<GuildBossRaidData> GuildBossRaids = new List<GuildBossRaidData>();
}
