// Stand-in for the load balancer, game server and community server: the client's TCP packets, answered from the player state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// One client connection. Frame: ushort total length (header included), ushort packet type, byte XOR
/// key of the body, then the body; every value little-endian, char as one UTF-16 unit.
/// </summary>
public partial class GameServer
{
	const int HEADER_SIZE = 5;
	const int BATTLE_HERO_SIZE = 42 + 22 * 4 + 10 * 4 + 10 + 8 * 4 + 1 + 4 + 1 + 1;

	readonly TcpClient _client;
	readonly NetworkStream _stream;
	readonly string _name;
	readonly object _send_lock = new object();
	int _battle_no;
	PlayerState.AccountData _account;
	PlayerState.PlayerData _player;

	GameServer(TcpClient client, string name)
	{
		_client = client;
		_stream = client.GetStream();
		_name = name;
	}

	public static void Listen(int port, string name)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(() =>
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				client.NoDelay = true;
				new Thread(new GameServer(client, name + ":" + port).Run) { IsBackground = true }.Start();
			}
		}) { IsBackground = true }.Start();
	}

	void Run()
	{
		Program.Log("tcp " + _name + " connected");
		try
		{
			byte[] header = new byte[HEADER_SIZE];
			while (ReadExactly(header, HEADER_SIZE))
			{
				int size = BitConverter.ToUInt16(header, 0);
				fcPacketType type = (fcPacketType)BitConverter.ToUInt16(header, 2);
				byte[] body = new byte[Math.Max(0, size - HEADER_SIZE)];
				if (!ReadExactly(body, body.Length))
				{
					break;
				}
				for (int i = 0; i < body.Length; i++)
				{
					body[i] ^= header[4];
				}
				Program.Log("tcp " + _name + " recv " + type + " (" + size + " bytes)");
				lock (Program.s_state)
				{
					Handle(type, new BinaryReader(new MemoryStream(body)));
				}
			}
		}
		catch (Exception e)
		{
			Program.Log("tcp " + _name + " error " + e.Message);
		}
		_battle_no++;
		_client.Close();
		Program.Log("tcp " + _name + " closed");
	}

	bool ReadExactly(byte[] buffer, int count)
	{
		for (int read = 0; read < count; )
		{
			int n = _stream.Read(buffer, read, count - read);
			if (n <= 0)
			{
				return false;
			}
			read += n;
		}
		return true;
	}

	static long SecondsToMidnight()
	{
		return (long)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
	}

	void Send(fcPacketType type, Action<BinaryWriter> write)
	{
		MemoryStream body = new MemoryStream();
		BinaryWriter w = new BinaryWriter(body);
		if (write != null)
		{
			write(w);
		}
		w.Flush();
		byte[] frame = new byte[HEADER_SIZE + body.Length];
		BitConverter.GetBytes((ushort)frame.Length).CopyTo(frame, 0);
		BitConverter.GetBytes((ushort)type).CopyTo(frame, 2);
		body.ToArray().CopyTo(frame, HEADER_SIZE);
		lock (_send_lock)
		{
			_stream.Write(frame, 0, frame.Length);
		}
		Program.Log("tcp " + _name + " send " + type + " (" + frame.Length + " bytes)");
	}

	/// <summary>
	/// A fixed char[length] field; the text is cut so that a terminating zero always fits.
	/// </summary>
	static void WriteChars(BinaryWriter w, string text, int length)
	{
		for (int i = 0; i < length; i++)
		{
			w.Write((ushort)(i < length - 1 && i < text.Length ? text[i] : '\0'));
		}
	}

	static string ReadChars(BinaryReader r, int length)
	{
		char[] chars = new char[length];
		for (int i = 0; i < length; i++)
		{
			chars[i] = (char)r.ReadUInt16();
		}
		string text = new string(chars);
		int end = text.IndexOf('\0');
		return end >= 0 ? text.Substring(0, end) : text;
	}

	void Handle(fcPacketType type, BinaryReader r)
	{
		PlayerState state = Program.s_state;
		switch (type)
		{
			case fcPacketType.Packet_KeepAliveReq:
				Send(fcPacketType.Packet_KeepAliveAck, null);
				break;
			case fcPacketType.Packet_StartBattleReq:
				{
					ushort stage_key = r.ReadUInt16();
					bool is_restart = r.ReadBoolean();
					r.ReadBoolean();
					byte deck = r.ReadByte();
					r.ReadByte();
					byte speed = r.ReadByte();
					Dictionary<string, string> row = SheetRow("Stage", stage_key);
					bool open = StageReached(row) && deck < DECK_COUNT;
					_battle_no++;
					Send(fcPacketType.Packet_StartBattleAck, w =>
					{
						w.Write((byte)(open ? 0 : 1));
						w.Write(stage_key);
						w.Write(is_restart);
						w.Write((byte)0);
						w.Write((byte)0);
						w.Write(speed);
					});
					if (open)
					{
						PlayerState.StageData stage = state.Stage;
						CountRepeatBattle(stage_key);
						SetUpRoom(MonsterBattle(stage, PartyFighters(deck), () =>
						{
							stage.ClearCount++;
							WinStage(stage_key, stage.RewardGold, stage.RewardExp);
							Send(fcPacketType.Packet_FinishBattleAck, w => w.Write((byte)0));
						}));
					}
					break;
				}
			case fcPacketType.Packet_LoadCompleteBattleRoomReq:
				Send(fcPacketType.Packet_LoadCompleteBattleRoomAck, w => w.Write((byte)0));
				StartFight(state, _battle);
				break;
			case fcPacketType.Packet_ExitBattleReq:
				_battle_no++;
				Send(fcPacketType.Packet_ExitBattleAck, w => w.Write((byte)0));
				break;
			default:
				{
					if (HandleShared(type, r, state) || HandleHeroes(type, r, state) || HandleHeroScreens(type, r, state) || HandleShop(type, r, state) || HandleModes(type, r, state) || HandleRegionsAndGuildBattles(type, r, state) || HandleEventsAndTraining(type, r, state) || HandleSocial(type, r, state) || HandleAccount(type, r, state) || HandleGuildBoss(type, r, state) || HandleBreaking(type, r, state) || HandleMinimap(type, r, state))
					{
						break;
					}
					// Any other request gets its own ack with an all-zero body: result 0 and empty lists.
					string name = type.ToString();
					fcPacketType ack;
					if (name.EndsWith("Req") && Enum.TryParse(name.Substring(0, name.Length - 3) + "Ack", out ack))
					{
						Send(ack, null);
					}
					break;
				}
		}
		PushAccountProgress(state);
	}

	/// <summary>
	/// What the game server pushes after a good CheckLogin, ending with GetLoginPlayerInfoAck, which
	/// moves the client on to the main scene.
	/// </summary>
	void SendLoginPushes(PlayerState state)
	{
		PlayerState.PlayerData p = _player;
		Send(fcPacketType.Packet_TutorialInfoAck, w =>
		{
			for (int i = 0; i < 20; i++)
			{
				w.Write(i < p.CompletedTutorials.Count ? p.CompletedTutorials[i] : 0);
			}
			w.Write((byte)Math.Min(20, p.CompletedTutorials.Count));
			w.Write((byte)1);
		});
		Send(fcPacketType.Packet_GetPlayerInfoAck, w =>
		{
			w.Write((byte)0);
			w.Write((ulong)_account.AccountNo);
			w.Write(p.PlayerNo);
			w.Write(p.Level);
			w.Write(p.Exp);
			w.Write(p.TalentPoint);
			w.Write(p.TalentPreset);
			w.Write((short)0);
			w.Write(0);
			WriteChars(w, p.Nickname, 21);
			w.Write(p.Gold);
			w.Write(p.PurchaseCarat);
			w.Write(p.RewardCarat);
			w.Write(p.Honor);
			w.Write(p.Stamina);
			w.Write(p.Energy);
			w.Write(p.Mileage);
			w.Write((long)p.GuildNo);
			w.Write(p.GuildGrade);
			w.Write(p.GuildPoint);
			w.Write(false);
			w.Write(0L);
			w.Write(p.VisitViewType);
			w.Write(p.AuthLevel);
		});
		Send(fcPacketType.Packet_GetHeroListAck, w =>
		{
			for (int i = 0; i < 20; i++)
			{
				WriteHero(w, i < p.Heroes.Count ? p.Heroes[i] : new PlayerState.HeroData());
			}
			w.Write((byte)Math.Min(20, p.Heroes.Count));
			w.Write((byte)1);
		});
		Send(fcPacketType.Packet_GetStaminaListAck, w =>
		{
			for (byte t = 0; t < 6; t++)
			{
				w.Write(t);
				w.Write((uint)p.Stamina);
				w.Write(0L);
			}
		});
		foreach (PlayerState.RecordData rec in p.StageRecords)
		{
			Send(fcPacketType.Packet_StageRecordAck, w => { w.Write(rec.Continent); w.Write(rec.Difficulty); w.Write(rec.Region); w.Write(rec.Stage); w.Write(rec.Clear); w.Write((byte)0); });
		}
		PushShared(state);
		PushHeroes(state);
		PushHeroScreens(state);
		PushShop(state);
		PushModes(state);
		PushRegionsAndGuildBattles(state);
		PushEventsAndTraining(state);
		PushSocial(state);
		PushAccount(state);
		PushGuildBoss(state);
		PushMinimap(state);
		Send(fcPacketType.Packet_GetLoginPlayerInfoAck, w => { w.Write((byte)0); w.Write((byte)0); });
		if (_player.GuildNo != 0)
		{
			SendGuildInfo(state);
		}
	}

	/// <summary>
	/// A Normal stage that the player's record of its continent has cleared or stands at.
	/// </summary>
	bool StageReached(Dictionary<string, string> stage)
	{
		PlayerState.RecordData record = stage == null || stage["StageType"] != "Normal" ? null : _player.StageRecords.Find(rec => rec.Continent == CellInt(stage, "ContinentGroupKey"));
		return record != null && (StageCleared(stage) || record.Difficulty == CellInt(stage, "Difficulty") && record.Region == CellInt(stage, "RegionGroupKey") && record.Stage == CellInt(stage, "SectorIndex"));
	}

	static uint TeamId(int team_type, int team_no)
	{
		return (uint)((team_type << 16) | team_no);
	}

	static void WriteBattleHero(BinaryWriter w, bool monster, int key, ulong no, ushort battle_id, ushort level, float hp, float attack, float defense, int skill_key, uint team, float x, float dir_x)
	{
		w.Write((byte)0);
		w.Write((byte)(monster ? 1 : 0));
		w.Write(key);
		w.Write(no);
		w.Write(battle_id);
		w.Write(level);
		w.Write((int)hp);
		w.Write(team);
		w.Write(x);
		w.Write(0f);
		w.Write(dir_x);
		w.Write(0f);
		float[] stat = new float[22];
		stat[0] = attack;
		stat[2] = defense;
		stat[4] = hp;
		stat[5] = 1f;
		stat[6] = 3f;
		foreach (float v in stat)
		{
			w.Write(v);
		}
		w.Write(skill_key);
		w.Write(new byte[9 * 4]);
		w.Write((byte)1);
		w.Write(new byte[9 + 8 * 4 + 1 + 4 + 1 + 1]);
	}

	/// <summary>
	/// One fighter of a battle: a player's hero or the stage's monster.
	/// </summary>
	class Fighter { public bool Monster; public int Key; public ulong No; public ushort Level; public float Hp; public float Attack; public float Defense; public int SkillKey; public int AbnormalKey; }

	/// <summary>
	/// The battle the connection plays: our heroes (team A) against the stage's monster or another
	/// player's heroes (team B), and what a win sends (the mode's finish and result pushes).
	/// </summary>
	class Battle { public List<Fighter> Heroes; public List<Fighter> Enemies; public PlayerState.PlayerData Enemy; public Action Win; public Action Lose; }

	Battle _battle;

	static List<Fighter> Fighters(List<PlayerState.HeroData> heroes)
	{
		return heroes.ConvertAll(h => new Fighter { Key = h.HeroKey, No = h.HeroNo, Level = h.Level, Hp = h.MaxHp, Attack = h.Attack, Defense = h.Defense, SkillKey = h.AttackSkillKey, AbnormalKey = h.AttackAbnormalKey });
	}

	static Battle MonsterBattle(PlayerState.StageData stage, List<Fighter> heroes, Action win)
	{
		Fighter monster = new Fighter { Monster = true, Key = stage.MonsterKey, Level = stage.MonsterLevel, Hp = stage.MonsterHp, Attack = stage.MonsterAttack, SkillKey = stage.MonsterAttackSkillKey, AbnormalKey = stage.MonsterAttackAbnormalKey };
		return new Battle { Heroes = heroes, Enemies = new List<Fighter> { monster }, Win = win };
	}

	/// <summary>
	/// Sets up the room: our heroes on team A, the stage's monster on the monster team or the enemy
	/// player's heroes on team B, five to a hero list packet.
	/// </summary>
	void SetUpRoom(Battle battle)
	{
		_battle = battle;
		uint my_team = TeamId(0, 1);
		uint enemy_team = battle.Enemy != null ? TeamId(1, 1) : TeamId(2, 1);
		Send(fcPacketType.Packet_BattleRoomAddPlayerAck, w => { w.Write(_player.PlayerNo); w.Write(my_team); });
		if (battle.Enemy != null)
		{
			Send(fcPacketType.Packet_BattleRoomAddPlayerAck, w => { w.Write(battle.Enemy.PlayerNo); w.Write(enemy_team); });
		}
		List<(Fighter f, ushort id, uint team)> all = new List<(Fighter, ushort, uint)>();
		battle.Heroes.ForEach(f => all.Add((f, (ushort)(all.Count + 1), my_team)));
		battle.Enemies.ForEach(f => all.Add((f, (ushort)(all.Count + 1), enemy_team)));
		for (int start = 0; start < all.Count; start += 5)
		{
			int first = start;
			int count = Math.Min(5, all.Count - start);
			Send(fcPacketType.Packet_BattleRoomHeroListAck, w =>
			{
				for (int i = first; i < first + count; i++)
				{
					Fighter f = all[i].f;
					bool mine = all[i].team == my_team;
					WriteBattleHero(w, f.Monster, f.Key, f.No, all[i].id, f.Level, f.Hp, f.Attack, f.Defense, f.SkillKey, all[i].team, mine ? -4f : 4f, mine ? 1f : -1f);
				}
				w.Write(new byte[(5 - count) * BATTLE_HERO_SIZE]);
				w.Write((byte)count);
				w.Write((byte)(first + count >= all.Count ? 1 : 0));
			});
		}
		Send(fcPacketType.Packet_BattleInfoAck, w => { w.Write(0f); w.Write(false); w.Write(0f); });
	}

	/// <summary>
	/// Plays the fight out on a timer: each of our heroes standing hits the first enemy standing,
	/// each enemy standing hits one of our heroes standing, until one side is down; then the
	/// battle's win is sent, or a loss (FinishBattleAck Failed) that grants nothing.
	/// </summary>
	void StartFight(PlayerState state, Battle battle)
	{
		if (battle == null)
		{
			return;
		}
		int battle_no = ++_battle_no;
		int enemy_id = battle.Heroes.Count + 1;
		new Thread(() =>
		{
			float[] enemy_hp = battle.Enemies.ConvertAll(f => f.Hp).ToArray();
			float[] hero_hp = battle.Heroes.ConvertAll(f => f.Hp).ToArray();
			float[] dealt = new float[battle.Heroes.Count];
			float[] taken = new float[battle.Heroes.Count];
			try
			{
				for (int turn = 0; Array.Exists(enemy_hp, hp => hp > 0f) && Array.Exists(hero_hp, hp => hp > 0f); turn++)
				{
					Thread.Sleep(1000);
					while (_paused && battle_no == _battle_no)
					{
						Thread.Sleep(100);
					}
					if (battle_no != _battle_no)
					{
						return;
					}
					for (int i = 0; i < battle.Heroes.Count; i++)
					{
						int target = Array.FindIndex(enemy_hp, hp => hp > 0f);
						if (target < 0)
						{
							break;
						}
						if (hero_hp[i] <= 0f)
						{
							continue;
						}
						float damage = Math.Min(enemy_hp[target], Math.Max(1f, battle.Heroes[i].Attack - battle.Enemies[target].Defense));
						enemy_hp[target] -= damage;
						dealt[i] += damage;
						SendAttack((ushort)(i + 1), (ushort)(enemy_id + target), battle.Heroes[i], damage, -4f);
					}
					for (int e = 0; e < battle.Enemies.Count; e++)
					{
						int[] standing = Enumerable.Range(0, hero_hp.Length).Where(h => hero_hp[h] > 0f).ToArray();
						if (enemy_hp[e] <= 0f || standing.Length == 0)
						{
							continue;
						}
						int target = standing[(turn + e) % standing.Length];
						float damage = Math.Min(hero_hp[target], Math.Max(0f, battle.Enemies[e].Attack - battle.Heroes[target].Defense));
						hero_hp[target] -= damage;
						taken[target] += damage;
						SendAttack((ushort)(enemy_id + e), (ushort)(target + 1), battle.Enemies[e], damage, 4f);
					}
				}
				Thread.Sleep(1000);
				if (battle_no != _battle_no)
				{
					return;
				}
				SendBattleLog(dealt, taken);
				if (Array.Exists(enemy_hp, hp => hp > 0f))
				{
					lock (state)
					{
						battle.Lose?.Invoke();
						state.Save();
					}
					Send(fcPacketType.Packet_FinishBattleAck, w => w.Write((byte)1));
					return;
				}
				lock (state)
				{
					battle.Win();
					state.Save();
				}
			}
			catch (Exception e)
			{
				Program.Log("tcp " + _name + " battle stopped: " + e.Message);
			}
		}) { IsBackground = true }.Start();
	}

	/// <summary>
	/// BattleResultLogAck: each hero's damage dealt and taken (by battle id), five to a packet; the
	/// result panels' statistics and score read it.
	/// </summary>
	void SendBattleLog(float[] dealt, float[] taken)
	{
		for (int first = 0; first == 0 || first < dealt.Length; first += 5)
		{
			int start = first;
			Send(fcPacketType.Packet_BattleResultLogAck, w =>
			{
				for (int i = start; i < start + 5; i++)
				{
					w.Write((ushort)(i < dealt.Length ? i + 1 : 0));
					w.Write(i < dealt.Length ? dealt[i] : 0f);
					w.Write(i < dealt.Length ? taken[i] : 0f);
					w.Write(0f);
				}
				w.Write((byte)Math.Max(0, Math.Min(5, dealt.Length - start)));
				w.Write((byte)((start == 0 ? 1 : 0) | (start + 5 >= dealt.Length ? 2 : 0)));
			});
		}
	}

	/// <summary>
	/// A hero's attack state (HeroStateInfoAck, HS_ATTACK), so its attack plays and its attack frame
	/// lands the hit (monsters have no normal attack to play), then the hit (AttackInfoAck).
	/// </summary>
	void SendAttack(ushort attacker, ushort target, Fighter f, float damage, float x)
	{
		if (!f.Monster)
		{
			Send(fcPacketType.Packet_HeroStateInfoAck, w => { w.Write((byte)3); w.Write(attacker); w.Write(target); w.Write(x); w.Write(0f); w.Write(-x); w.Write(0f); w.Write(0); w.Write(0f); });
		}
		Send(fcPacketType.Packet_AttackInfoAck, w =>
		{
			w.Write(attacker);
			w.Write(target);
			w.Write(f.AbnormalKey);
			w.Write((byte)0);
			w.Write(damage);
			w.Write(0f);
		});
	}
}
