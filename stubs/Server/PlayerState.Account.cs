// Stand-in for the game's account and player database: the account, quest and lobby part of the player state.
using System;
using System.Collections.Generic;
using System.Text.Json;

public partial class PlayerState
{
	public partial class PlayerData
	{
		public List<QuestData> Quests = new List<QuestData>();
		public AttendanceData Attendance = new AttendanceData();
		public PlayTimeData PlayTime = new PlayTimeData();
	}
	/// <summary>
	/// Type is the ATTEND_TYPE whose Attendance rows the player goes through (0: none); Day the last
	/// day attended, on LastDate.
	/// </summary>
	public class AttendanceData { public byte Type; public byte Day; public string LastDate = ""; }
	/// <summary>
	/// Today's play time counts from Start; Taken marks the InGameTimeReward indexes 1..4 received.
	/// </summary>
	public class PlayTimeData { public string Date = ""; public DateTime Start; public List<bool> Taken = new List<bool>(); }
	/// <summary>
	/// Providers: the sign-in providers (eProviderType names) linked to the account.
	/// </summary>
	public partial class AccountData { public List<string> Providers = new List<string>(); }
	public class QuestData { public int Key; public int Value; public bool Completed; public bool Rewarded; }
	public class CouponData { public string Code = ""; public int RewardGroupKey; public List<ulong> UsedBy = new List<ulong>(); }

	/// <summary>
	/// A running event (a ContentsEvent or EventDungeon row, Key) from Start to End, unix seconds.
	/// </summary>
	public class EventData { public ulong No; public int Key; public long Start; public long End; }

	public List<EventData> ContentsEvents = new List<EventData>();
	public List<EventData> EventDungeons = new List<EventData>();

	/// <summary>
	/// The coupon codes the server accepts; each player can use a code once.
	/// </summary>
	public List<CouponData> Coupons = new List<CouponData>();

	/// <summary>
	/// Worlds offered besides World; with any, the client shows its world select.
	/// </summary>
	public List<WorldData> OtherWorlds = new List<WorldData>();

	public WorldData FindWorld(int no)
	{
		return World.No == no ? World : OtherWorlds.Find(w => w.No == no);
	}

	/// <summary>
	/// What a new player starts with; the server copies it when an account logs in with no player.
	/// </summary>
	public PlayerData NewPlayer = new PlayerData();

	public PlayerData CreatePlayer(AccountData account)
	{
		PlayerData player = JsonSerializer.Deserialize<PlayerData>(JsonSerializer.Serialize(NewPlayer, Options), Options);
		player.PlayerNo = 5001;
		foreach (PlayerData p in Players)
		{
			player.PlayerNo = Math.Max(player.PlayerNo, p.PlayerNo + 1);
		}
		player.Nickname = "";
		Players.Add(player);
		account.PlayerNos.Add(player.PlayerNo);
		return player;
	}
}
