// Stand-in for the game's account and player database: one small JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

public partial class PlayerState
{
	public partial class AccountData
	{
		public long AccountNo; public string Username = ""; public string Token = ""; public int LastLoginWorldNo; public List<ulong> PlayerNos = new List<ulong>();

		/// <summary>
		/// Whether the account may play player_no: one of its players, or 0 while it has none.
		/// </summary>
		public bool Plays(ulong player_no)
		{
			return player_no == 0 ? PlayerNos.Count == 0 : PlayerNos.Contains(player_no);
		}
	}
	public class WorldData { public int No; public int Status; public int Congestion; }
	public partial class PlayerData
	{
		public ulong PlayerNo; public string Nickname = ""; public byte Level; public int Exp; public uint Gold; public uint PurchaseCarat; public uint RewardCarat; public ushort Honor; public ushort Stamina; public ushort Energy; public uint Mileage;
		public List<HeroData> Heroes = new List<HeroData>();
		public List<RecordData> StageRecords = new List<RecordData>();
		public List<int> CompletedTutorials = new List<int>();
	}
	public partial class HeroData { public ulong HeroNo; public ushort HeroKey; public byte Grade; public ushort Level; public float Attack; public float Defense; public float MaxHp; public int AttackSkillKey; public int AttackAbnormalKey; }
	public class RecordData { public byte Continent; public byte Difficulty; public byte Region; public byte Stage; public bool Clear; }
	public partial class StageData { public ushort Key; public int MonsterKey; public ushort MonsterLevel; public float MonsterHp; public float MonsterAttack; public int MonsterAttackSkillKey; public int MonsterAttackAbnormalKey; public uint RewardGold; public int RewardExp; public int ClearCount; }

	public int MaintenanceStatus;
	public List<AccountData> Accounts = new List<AccountData>();
	public WorldData World = new WorldData();
	public List<PlayerData> Players = new List<PlayerData>();
	public StageData Stage = new StageData();

	static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true, ReadCommentHandling = JsonCommentHandling.Skip };

	string _path;

	/// <summary>
	/// Reads the live copy under data_dir, creating it from the seed on first run.
	/// </summary>
	public static PlayerState Load(string data_dir, string seed_path)
	{
		Directory.CreateDirectory(data_dir);
		string path = Path.Combine(data_dir, "state.json");
		if (!File.Exists(path))
		{
			File.Copy(seed_path, path);
		}
		PlayerState state = JsonSerializer.Deserialize<PlayerState>(File.ReadAllText(path), Options);
		state._path = path;
		return state;
	}

	public void Save()
	{
		File.WriteAllText(_path, JsonSerializer.Serialize(this, Options));
	}

	[JsonIgnore]
	public string p_path { get { return _path; } }

	public AccountData FindAccount(long account_no)
	{
		return Accounts.Find(a => a.AccountNo == account_no);
	}

	public PlayerData FindPlayer(ulong player_no)
	{
		return player_no == 0 ? null : Players.Find(p => p.PlayerNo == player_no);
	}

	/// <summary>
	/// The account of a platform user; one it has not seen gets a new account with no player yet.
	/// </summary>
	public AccountData LoginAccount(string username)
	{
		AccountData account = Accounts.Find(a => a.Username == username);
		if (account == null)
		{
			account = new AccountData { AccountNo = 1001, Username = username };
			foreach (AccountData a in Accounts)
			{
				account.AccountNo = Math.Max(account.AccountNo, a.AccountNo + 1);
			}
			Accounts.Add(account);
		}
		return account;
	}
}
