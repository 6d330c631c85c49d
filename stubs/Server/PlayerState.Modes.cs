// Stand-in for the game's player database: the player's battle-mode records (adventure steps, mode decks), and the monsters of the mode stages.
using System.Collections.Generic;

public partial class PlayerState
{
	public partial class PlayerData
	{
		public List<AdventureData> Adventures = new List<AdventureData>();
		public List<ulong> AdventureDeck = new List<ulong>();
		public OutpostData Outpost = new OutpostData();
		public List<ulong> ArenaDeck = new List<ulong>();
		public ArenaData Arena = new ArenaData();
		public List<ulong> WorldBossDeck = new List<ulong>();
		public WorldBossRecord WorldBoss = new WorldBossRecord();
		public List<RegionBossData> RegionBosses = new List<RegionBossData>();
		public StarGateRecord StarGate = new StarGateRecord();
		public uint NotoriousTickets;
	}
	public class AdventureData { public byte Region; public byte Level; }
	public class ArenaData { public int Rank; public uint RewardCarat; public short RewardPoint; public uint Tickets; public List<ArenaFightData> History = new List<ArenaFightData>(); }
	public class ArenaFightData { public ulong PlayerNo; public bool Win; }
	public class RegionBossData { public long No; public int DataKey; public short Level; public long EndTime; public string Finder = ""; public int Hp; public byte PlayCount; public bool Rewarded; public List<DamageData> Damages = new List<DamageData>(); }
	public class DamageData { public string Name = ""; public int Damage; }
	public class WorldBossRecord { public int MaxDamage; public bool RewardGot; public uint Tickets; }
	public class WorldBossData { public int BossNo; public ushort BossKey; public ushort StageKey; public byte State; public long StartTime; public long EndTime; }
	public class NotoriousBossData { public ulong GuildNo; public int DataKey; public int Level; public long Hp; public long MaxHp; public List<DamageData> Damages = new List<DamageData>(); }
	public class StarGateRecord { public int Day; public uint Stamina; public List<ushort> UsedHeroKeys = new List<ushort>(); }
	public class StarGateData { public int Sequence; public int OpenHour; public int CloseHour; }
	public class OutpostData { public byte ClearStep; public int Point; public long ClearTimeSec; public uint Tickets; public List<ulong> Deck = new List<ulong>(); }
	public partial class StageData { public string Type = ""; public byte Region; public byte Step; public ushort Stamina; }

	public List<StageData> ModeStages = new List<StageData>();
	public WorldBossData WorldBoss = new WorldBossData();
	public StarGateData StarGate = new StarGateData();
	public List<NotoriousBossData> NotoriousBosses = new List<NotoriousBossData>();

	public StageData FindModeStage(int key)
	{
		return ModeStages.Find(s => s.Key == key);
	}
}
