// Stand-in for the game's database: the social part of a player (friends, requests, mailbox, guild, chat blocks) and the guilds.
using System.Collections.Generic;

public partial class PlayerState
{
	public partial class PlayerData
	{
		public List<ulong> Friends = new List<ulong>();
		public List<ulong> FriendRequests = new List<ulong>();
		public List<ulong> PresentSentTo = new List<ulong>();
		public long LastLoginTime;
		public ulong GuildNo;
		public byte GuildGrade;
		public int GuildPoint;
		public byte AuthLevel;
		public bool Recommended;
		public int RecommendCount;
		public bool[] RecommendRewarded = new bool[4];
		public List<SpamInviteData> SpamInvites = new List<SpamInviteData>();
		public int PresentSentDay;
		public List<PresentData> Presents = new List<PresentData>();
		public List<ulong> ChatBlocks = new List<ulong>();
		public long ChatBanUntil;
		public byte VisitViewType;
	}
	public class PresentData { public ulong PresentNo; public string Sender = ""; public uint MessageKey; public byte CallType; public byte Type; public uint Key; public byte Rarity; public uint Value; public uint Etc; public ushort Reason; }
	public class SpamInviteData { public int Key; public int Count; public bool Rewarded; }
	public class GuildData { public ulong GuildNo; public string Name = ""; public string Introduce = ""; public string Notice = ""; public byte Level = 1; public int Exp; public byte JoinOption; public byte JoinLimitLevel; public int Point; public List<ulong> JoinRequests = new List<ulong>(); public List<GuildLogData> Log = new List<GuildLogData>(); }
	public class GuildLogData { public byte Type; public string Param = ""; }

	public List<GuildData> Guilds = new List<GuildData>();
	public ulong LastPresentNo = 100;
	public ulong LastGuildNo = 10;
}
