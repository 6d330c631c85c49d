// Stand-in for the game server: the friend, mail, guild, chat and ranking requests, answered from the player state.
using System;
using System.Collections.Generic;
using System.IO;

public partial class GameServer
{
	const uint FRIEND_POINT_GIFT = 10;

	static readonly List<GameServer> s_live = new List<GameServer>();

	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushSocial(PlayerState state)
	{
		lock (s_live)
		{
			s_live.Remove(this);
			s_live.Add(this);
		}
		_player.LastLoginTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		int today = (int)(DateTime.Today - DateTime.UnixEpoch).TotalDays;
		if (_player.PresentSentDay != today)
		{
			_player.PresentSentDay = today;
			_player.PresentSentTo.Clear();
		}
		state.Save();
	}

	static List<GameServer> Live()
	{
		lock (s_live)
		{
			s_live.RemoveAll(c => !c._client.Connected);
			return new List<GameServer>(s_live);
		}
	}

	static bool IsOnline(PlayerState.PlayerData p)
	{
		return Live().Exists(c => c._player == p);
	}

	bool HandleSocial(fcPacketType type, BinaryReader r, PlayerState state)
	{
		PlayerState.PlayerData me = _player;
		switch (type)
		{
			case fcPacketType.Packet_GetBuddyListReq:
				SendBuddyPages(fcPacketType.Packet_GetBuddyListAck, state, me.Friends, true);
				return true;
			case fcPacketType.Packet_GetRequestBuddyListReq:
				SendBuddyPages(fcPacketType.Packet_GetRequestBuddyListAck, state, me.FriendRequests, false);
				return true;
			case fcPacketType.Packet_GetDoRequestBuddyListReq:
				SendBuddyPages(fcPacketType.Packet_GetDoRequestBuddyListAck, state, state.Players.FindAll(p => p.FriendRequests.Contains(me.PlayerNo)).ConvertAll(p => p.PlayerNo), false);
				return true;
			case fcPacketType.Packet_GetRecommendBuddyListReq:
				SendBuddyPages(fcPacketType.Packet_GetRecommendBuddyListAck, state, state.Players.FindAll(p => BuddyRelation(me, p) == 0).ConvertAll(p => p.PlayerNo), false);
				return true;
			case fcPacketType.Packet_SearchBuddyReq:
				{
					string name = ReadChars(r, 21);
					PlayerState.PlayerData found = state.Players.Find(p => string.Equals(p.Nickname, name, StringComparison.OrdinalIgnoreCase));
					// 1 not found, 2 already a friend, 3 already asked, 4 asked by them, 101 oneself.
					byte result = found == null ? (byte)1 : found == me ? (byte)101 : BuddyRelation(me, found);
					Send(fcPacketType.Packet_SearchBuddyAck, w => { w.Write(result); WriteBuddy(w, state, result == 0 ? found : null, false); });
					return true;
				}
			case fcPacketType.Packet_DoRequestBuddyReq:
				{
					ulong no = r.ReadUInt64();
					PlayerState.PlayerData target = state.FindPlayer(no);
					// 1 already a friend, 2 already asked, 3 asked by them, 4 no such player.
					byte result = target == null || target == me ? (byte)4 : (byte)(BuddyRelation(me, target) switch { 2 => 1, 3 => 2, 4 => 3, _ => 0 });
					if (result == 0)
					{
						target.FriendRequests.Add(me.PlayerNo);
						state.Save();
					}
					Send(type + 1, w => { w.Write(result); w.Write(no); });
					return true;
				}
			case fcPacketType.Packet_DoRequestCancelBuddyReq:
				{
					ulong no = r.ReadUInt64();
					PlayerState.PlayerData target = state.FindPlayer(no);
					bool ok = target != null && target.FriendRequests.Remove(me.PlayerNo);
					state.Save();
					Send(type + 1, w => { w.Write((byte)(ok ? 0 : target != null && target.Friends.Contains(me.PlayerNo) ? 2 : 1)); w.Write(no); });
					return true;
				}
			case fcPacketType.Packet_AcceptBuddyReq:
				{
					ulong no = r.ReadUInt64();
					PlayerState.PlayerData target = state.FindPlayer(no);
					bool ok = target != null && me.FriendRequests.Remove(no);
					if (ok)
					{
						me.Friends.Add(no);
						target.Friends.Add(me.PlayerNo);
						state.Save();
					}
					Send(type + 1, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(no); });
					return true;
				}
			case fcPacketType.Packet_AcceptCancelBuddyReq:
				{
					ulong no = r.ReadUInt64();
					bool ok = me.FriendRequests.Remove(no);
					state.Save();
					Send(type + 1, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(no); });
					return true;
				}
			case fcPacketType.Packet_DeleteBuddyReq:
				{
					ulong no = r.ReadUInt64();
					PlayerState.PlayerData target = state.FindPlayer(no);
					bool ok = me.Friends.Remove(no);
					if (target != null)
					{
						target.Friends.Remove(me.PlayerNo);
					}
					state.Save();
					Send(type + 1, w => { w.Write((byte)(ok ? 0 : 3)); w.Write(no); });
					return true;
				}
			case fcPacketType.Packet_SendPresentBuddyReq:
				{
					ulong no = r.ReadUInt64();
					byte result = GiveFriendPoint(state, no) ? (byte)0 : (byte)3;
					state.Save();
					Send(type + 1, w => { w.Write(result); w.Write(no); });
					return true;
				}
			case fcPacketType.Packet_SendPresentTotalBuddyReq:
				{
					int sent = 0;
					foreach (ulong no in me.Friends)
					{
						sent += GiveFriendPoint(state, no) ? 1 : 0;
					}
					state.Save();
					Send(type + 1, w => w.Write((byte)(sent > 0 ? 0 : 100)));
					return true;
				}
			case fcPacketType.Packet_RecommendPlayerReq:
				{
					string name = ReadChars(r, 21);
					PlayerState.PlayerData found = state.Players.Find(p => p != me && p.Nickname == name);
					// 1 no such player, 3 a recommender is already set.
					byte result = me.Recommended ? (byte)3 : found == null ? (byte)1 : (byte)0;
					if (result == 0)
					{
						me.Recommended = true;
						found.RecommendCount++;
						state.Save();
					}
					Send(type + 1, w => w.Write(result));
					return true;
				}
			case fcPacketType.Packet_CreateGuildReq:
				{
					r.ReadUInt64();
					uint gold = r.ReadUInt32();
					r.ReadUInt32();
					ReadChars(r, 21);
					string name = ReadChars(r, 25).Trim();
					string intro = ReadChars(r, 76);
					// 1 the name is taken, 2 not enough gold, 3 already in a guild.
					byte result = me.GuildNo != 0 ? (byte)3 : name.Length == 0 || state.Guilds.Exists(g => g.Name == name) ? (byte)1 : me.Gold < gold ? (byte)2 : (byte)0;
					PlayerState.GuildData guild = null;
					if (result == 0)
					{
						me.Gold -= gold;
						guild = new PlayerState.GuildData { GuildNo = ++state.LastGuildNo, Name = name, Introduce = intro, JoinLimitLevel = 1 };
						state.Guilds.Add(guild);
						JoinGuild(guild, me, 2);
						state.Save();
					}
					Send(type + 1, w => { w.Write(me.PlayerNo); w.Write(result); w.Write(me.Gold); WriteGuildInfo(w, state, guild); });
					return true;
				}
			case fcPacketType.Packet_GetGuildInfoReq:
				{
					PlayerState.GuildData guild = state.Guilds.Find(g => g.GuildNo == me.GuildNo && me.GuildNo != 0);
					Send(type + 1, w =>
					{
						w.Write(me.PlayerNo);
						WriteGuildInfo(w, state, guild);
						for (int i = 0; i < 20; i++)
						{
							PlayerState.GuildLogData log = guild != null && i < guild.Log.Count ? guild.Log[guild.Log.Count - 1 - i] : null;
							w.Write(log?.Type ?? (byte)0);
							WriteChars(w, log?.Param ?? "", 33);
							w.Write(0);
						}
					});
					return true;
				}
			case fcPacketType.Packet_AttendGuildReq:
				Send(type + 1, w => w.Write((byte)(me.GuildNo != 0 ? 0 : 1)));
				return true;
			case fcPacketType.Packet_GetRecommendGuildListReq:
				{
					List<PlayerState.GuildData> list = state.Guilds.FindAll(g => g.GuildNo != me.GuildNo);
					PlayerState.GuildData asked = state.Guilds.Find(g => g.JoinRequests.Contains(me.PlayerNo));
					Send(type + 1, w =>
					{
						w.Write(me.PlayerNo);
						WriteRecommendGuild(w, state, asked);
						for (int i = 0; i < 10; i++)
						{
							WriteRecommendGuild(w, state, i < list.Count ? list[i] : null);
						}
					});
					return true;
				}
			case fcPacketType.Packet_GetGuildPointRankReq:
				{
					List<PlayerState.GuildData> list = new List<PlayerState.GuildData>(state.Guilds);
					list.Sort((a, b) => b.Point.CompareTo(a.Point));
					Send(type + 1, w =>
					{
						w.Write(me.PlayerNo);
						for (int i = 0; i < 10; i++)
						{
							PlayerState.GuildData g = i < list.Count ? list[i] : null;
							WriteChars(w, g?.Name ?? "", 25);
							w.Write((long)(g?.GuildNo ?? 0));
							w.Write((int)(g?.Level ?? 0));
							WriteChars(w, g?.Introduce ?? "", 76);
							w.Write((short)(g?.JoinLimitLevel ?? 0));
							w.Write(g?.JoinOption ?? (byte)0);
							w.Write((byte)(g == null ? 0 : GuildMembers(state, g).Count));
						}
					});
					return true;
				}
			case fcPacketType.Packet_GetSearchGuildReq:
				{
					r.ReadUInt64();
					string name = ReadChars(r, 25);
					PlayerState.GuildData found = state.Guilds.Find(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase));
					Send(type + 1, w => { w.Write(me.PlayerNo); WriteRecommendGuild(w, state, found); });
					return true;
				}
			case fcPacketType.Packet_JoinGuildReq:
				{
					r.ReadUInt64();
					long no = r.ReadInt64();
					PlayerState.GuildData guild = state.Guilds.Find(g => (long)g.GuildNo == no);
					// 1 full, 2 already asked, 3 below the join level.
					byte result = guild == null || GuildMembers(state, guild).Count >= GuildMaxMembers(guild) ? (byte)1 : guild.JoinRequests.Contains(me.PlayerNo) ? (byte)2 : me.Level < guild.JoinLimitLevel || me.GuildNo != 0 ? (byte)3 : (byte)0;
					if (result == 0)
					{
						if (guild.JoinOption == 0)
						{
							JoinGuild(guild, me, 0);
						}
						else
						{
							guild.JoinRequests.Add(me.PlayerNo);
						}
						state.Save();
					}
					Send(type + 1, w => { w.Write(me.PlayerNo); w.Write(no); w.Write(result); w.Write(guild?.JoinOption ?? (byte)0); });
					return true;
				}
			case fcPacketType.Packet_CancelGuildReq:
				{
					long no = r.ReadInt64();
					PlayerState.GuildData guild = state.Guilds.Find(g => (long)g.GuildNo == no);
					bool ok = guild != null && guild.JoinRequests.Remove(me.PlayerNo);
					state.Save();
					Send(type + 1, w => { w.Write(me.PlayerNo); w.Write((byte)(ok ? 0 : 1)); });
					return true;
				}
			case fcPacketType.Packet_LeaveGuildReq:
				{
					PlayerState.GuildData guild = MyGuild(state);
					byte result = guild == null ? (byte)1 : (byte)0;
					if (result == 0)
					{
						LeaveGuild(state, guild, me, 1);
						state.Save();
					}
					Send(type + 1, w => { w.Write(me.PlayerNo); w.Write((long)(guild?.GuildNo ?? 0)); w.Write((short)1); w.Write(result); WriteChars(w, me.Nickname, 21); w.Write(me.GuildGrade); });
					return true;
				}
			case fcPacketType.Packet_AcceptGuildReq:
			case fcPacketType.Packet_RejectGuildReq:
				{
					r.ReadUInt64();
					long no = r.ReadInt64();
					ulong to = r.ReadUInt64();
					PlayerState.GuildData guild = MyGuild(state);
					PlayerState.PlayerData target = state.FindPlayer(to);
					bool asked = guild != null && target != null && guild.JoinRequests.Remove(to);
					// 1 full, 3 no such request, 100 already in a guild.
					byte result = !asked ? (byte)3 : type == fcPacketType.Packet_RejectGuildReq ? (byte)0 : target.GuildNo != 0 ? (byte)100 : GuildMembers(state, guild).Count >= GuildMaxMembers(guild) ? (byte)1 : (byte)0;
					if (result == 0 && type == fcPacketType.Packet_AcceptGuildReq)
					{
						JoinGuild(guild, target, 0);
					}
					state.Save();
					if (type == fcPacketType.Packet_AcceptGuildReq)
					{
						Send(type + 1, w => { w.Write(me.PlayerNo); w.Write(no); w.Write(to); w.Write(result); });
					}
					else
					{
						Send(type + 1, w => { w.Write(me.PlayerNo); w.Write(result); });
					}
					return true;
				}
			case fcPacketType.Packet_SecedeGuildReq:
				{
					r.ReadUInt64();
					long no = r.ReadInt64();
					short gameplay = r.ReadInt16();
					ulong to = r.ReadUInt64();
					PlayerState.GuildData guild = MyGuild(state);
					PlayerState.PlayerData target = state.FindPlayer(to);
					bool ok = guild != null && me.GuildGrade == 2 && target != null && target != me && target.GuildNo == guild.GuildNo;
					if (ok)
					{
						LeaveGuild(state, guild, target, 2);
						state.Save();
					}
					Send(type + 1, w => { w.Write(me.PlayerNo); w.Write(no); w.Write(gameplay); w.Write((byte)(ok ? 0 : 1)); w.Write(to); });
					return true;
				}
			case fcPacketType.Packet_ChangeGuildMemberGradeReq:
				{
					r.ReadInt64();
					ulong to = r.ReadUInt64();
					byte grade = r.ReadByte();
					PlayerState.GuildData guild = MyGuild(state);
					PlayerState.PlayerData target = state.FindPlayer(to);
					// 2: the member has left.
					byte result = guild == null || me.GuildGrade != 2 ? (byte)1 : target == null || target.GuildNo != guild.GuildNo ? (byte)2 : (byte)0;
					if (result == 0)
					{
						if (grade == 2)
						{
							me.GuildGrade = 0;
							guild.Log.Add(new PlayerState.GuildLogData { Type = 5, Param = target.Nickname });
						}
						target.GuildGrade = grade;
						state.Save();
					}
					Send(type + 1, w => { w.Write(to); w.Write(result); w.Write(grade); });
					return true;
				}
			case fcPacketType.Packet_GetGuildMemberListReq:
				SendGuildMembers(state);
				return true;
			case fcPacketType.Packet_SetGuildJoinOptionReq:
				{
					r.ReadUInt64();
					r.ReadInt64();
					byte option = r.ReadByte();
					PlayerState.GuildData guild = MyGuild(state);
					bool ok = guild != null && me.GuildGrade == 2;
					if (ok)
					{
						guild.JoinOption = option;
						state.Save();
					}
					Send(type + 1, w => { w.Write(me.PlayerNo); w.Write((byte)(ok ? 0 : 1)); w.Write(guild?.JoinOption ?? option); });
					return true;
				}
			case fcPacketType.Packet_SetGuildJoinLimitLevelReq:
				{
					r.ReadUInt64();
					r.ReadInt64();
					byte level = r.ReadByte();
					PlayerState.GuildData guild = MyGuild(state);
					bool ok = guild != null && me.GuildGrade == 2;
					if (ok)
					{
						guild.JoinLimitLevel = level;
						state.Save();
					}
					Send(type + 1, w => { w.Write(me.PlayerNo); w.Write((byte)(ok ? 0 : 1)); w.Write(guild?.JoinLimitLevel ?? level); });
					return true;
				}
			case fcPacketType.Packet_SetGuildNoticeReq:
			case fcPacketType.Packet_SetGuildIntroduceReq:
				{
					r.ReadUInt64();
					r.ReadInt64();
					bool notice = type == fcPacketType.Packet_SetGuildNoticeReq;
					string text = ReadChars(r, notice ? 129 : 76);
					PlayerState.GuildData guild = MyGuild(state);
					bool ok = guild != null && me.GuildGrade == 2;
					if (ok && notice)
					{
						guild.Notice = text;
						guild.Log.Add(new PlayerState.GuildLogData { Type = 4, Param = me.Nickname });
					}
					else if (ok)
					{
						guild.Introduce = text;
					}
					state.Save();
					Send(type + 1, w => { w.Write(me.PlayerNo); w.Write((byte)(ok ? 0 : 1)); });
					return true;
				}
			case fcPacketType.Packet_GetPlayerDetailInfoReq:
				{
					ulong no = r.ReadUInt64();
					byte deck = r.ReadByte();
					PlayerState.PlayerData p = state.FindPlayer(no);
					PlayerState.GuildData guild = p == null ? null : state.Guilds.Find(g => g.GuildNo == p.GuildNo);
					Send(type + 1, w =>
					{
						w.Write((byte)(p == null ? 1 : 0));
						w.Write(no);
						WriteChars(w, p?.Nickname ?? "", 21);
						WriteChars(w, guild?.Name ?? "", 25);
						w.Write(0);
						w.Write(0);
						w.Write(0);
						w.Write(deck);
						for (int i = 0; i < 5; i++)
						{
							int h = deck * 5 + i;
							PlayerState.HeroData hero = p != null && h < p.Heroes.Count ? p.Heroes[h] : null;
							w.Write(hero == null ? 0 : (int)hero.HeroKey);
							w.Write(hero == null ? 0 : (int)hero.Level);
							w.Write(hero == null ? 0 : (int)hero.Grade);
							w.Write(new byte[8 * 4 + 1 + 10]);
						}
					});
					return true;
				}
		}
		return false;
	}

	/// <summary>
	/// 0 none, 2 friends, 3 asked by me, 4 asked by them (the search answer's codes); 1 oneself.
	/// </summary>
	byte BuddyRelation(PlayerState.PlayerData me, PlayerState.PlayerData other)
	{
		if (other == me) return 1;
		if (me.Friends.Contains(other.PlayerNo)) return 2;
		if (other.FriendRequests.Contains(me.PlayerNo)) return 3;
		if (me.FriendRequests.Contains(other.PlayerNo)) return 4;
		return 0;
	}

	bool GiveFriendPoint(PlayerState state, ulong no)
	{
		PlayerState.PlayerData friend = state.FindPlayer(no);
		if (friend == null || !_player.Friends.Contains(no) || _player.PresentSentTo.Contains(no))
		{
			return false;
		}
		_player.PresentSentTo.Add(no);
		AddPresent(state, friend, new PlayerState.PresentData { Sender = _player.Nickname, MessageKey = 1, CallType = 0, Type = 2, Value = FRIEND_POINT_GIFT });
		return true;
	}

	static void AddPresent(PlayerState state, PlayerState.PlayerData to, PlayerState.PresentData present)
	{
		present.PresentNo = ++state.LastPresentNo;
		to.Presents.Add(present);
	}

	void SendBuddyPages(fcPacketType ack, PlayerState state, List<ulong> players, bool with_reset_time)
	{
		List<PlayerState.PlayerData> list = players.ConvertAll(no => state.FindPlayer(no)).FindAll(p => p != null);
		for (int start = 0; start == 0 || start < list.Count; start += 10)
		{
			int first = start;
			Send(ack, w =>
			{
				w.Write((byte)0);
				if (with_reset_time)
				{
					w.Write(SecondsToMidnight());
				}
				for (int i = 0; i < 10; i++)
				{
					WriteBuddy(w, state, first + i < list.Count ? list[first + i] : null, with_reset_time);
				}
				w.Write((byte)Math.Min(10, list.Count - first));
				w.Write(first + 10 >= list.Count);
			});
		}
	}

	void WriteBuddy(BinaryWriter w, PlayerState state, PlayerState.PlayerData p, bool friend)
	{
		PlayerState.GuildData guild = p == null ? null : state.Guilds.Find(g => g.GuildNo == p.GuildNo);
		w.Write(p?.PlayerNo ?? 0UL);
		WriteChars(w, p?.Nickname ?? "", 21);
		WriteChars(w, guild?.Name ?? "", 25);
		w.Write(p?.Level ?? (byte)0);
		w.Write((byte)(friend && p != null && _player.PresentSentTo.Contains(p.PlayerNo) ? 1 : 0));
		w.Write((byte)(p != null && IsOnline(p) ? 1 : 0));
		w.Write(p == null ? 0L : DateTimeOffset.UtcNow.ToUnixTimeSeconds() - p.LastLoginTime);
	}

	PlayerState.GuildData MyGuild(PlayerState state)
	{
		return _player.GuildNo == 0 ? null : state.Guilds.Find(g => g.GuildNo == _player.GuildNo);
	}

	static List<PlayerState.PlayerData> GuildMembers(PlayerState state, PlayerState.GuildData guild)
	{
		return state.Players.FindAll(p => p.GuildNo == guild.GuildNo);
	}

	/// <summary>
	/// The GuildLevelUp row of the guild's level (MaxMemberNum).
	/// </summary>
	static int GuildMaxMembers(PlayerState.GuildData guild)
	{
		Dictionary<string, string> row = SheetRow("GuildLevelUp", guild.Level);
		return row == null ? 0 : CellInt(row, "MaxMemberNum");
	}

	static void JoinGuild(PlayerState.GuildData guild, PlayerState.PlayerData p, byte grade)
	{
		p.GuildNo = guild.GuildNo;
		p.GuildGrade = grade;
		p.GuildPoint = 0;
		guild.JoinRequests.Remove(p.PlayerNo);
		guild.Log.Add(new PlayerState.GuildLogData { Type = 0, Param = p.Nickname });
	}

	static void LeaveGuild(PlayerState state, PlayerState.GuildData guild, PlayerState.PlayerData p, byte log_type)
	{
		p.GuildNo = 0;
		p.GuildGrade = 0;
		p.GuildPoint = 0;
		guild.JoinRequests.Remove(p.PlayerNo);
		guild.Log.Add(new PlayerState.GuildLogData { Type = log_type, Param = p.Nickname });
		List<PlayerState.PlayerData> members = GuildMembers(state, guild);
		if (members.Count == 0)
		{
			state.Guilds.Remove(guild);
		}
		else if (!members.Exists(m => m.GuildGrade == 2))
		{
			members[0].GuildGrade = 2;
		}
	}

	void WriteGuildInfo(BinaryWriter w, PlayerState state, PlayerState.GuildData g)
	{
		PlayerState.PlayerData master = g == null ? null : GuildMembers(state, g).Find(p => p.GuildGrade == 2);
		w.Write((long)(g?.GuildNo ?? 0));
		WriteChars(w, g?.Name ?? "", 25);
		WriteChars(w, master?.Nickname ?? "", 21);
		w.Write((int)(g?.Level ?? 0));
		w.Write((long)(g?.Exp ?? 0));
		w.Write((short)(g?.JoinLimitLevel ?? 0));
		WriteChars(w, g?.Introduce ?? "", 76);
		WriteChars(w, g?.Notice ?? "", 129);
		w.Write(g?.JoinOption ?? (byte)0);
		w.Write((byte)(g == null ? 0 : GuildMembers(state, g).Count));
		w.Write(0L);
		w.Write(0L);
	}

	void WriteRecommendGuild(BinaryWriter w, PlayerState state, PlayerState.GuildData g)
	{
		List<PlayerState.GuildData> ranked = new List<PlayerState.GuildData>(state.Guilds);
		ranked.Sort((a, b) => b.Point.CompareTo(a.Point));
		WriteChars(w, g?.Name ?? "", 25);
		w.Write((long)(g?.GuildNo ?? 0));
		w.Write((int)(g?.Level ?? 0));
		WriteChars(w, g?.Introduce ?? "", 76);
		w.Write((short)(g?.JoinLimitLevel ?? 0));
		w.Write(g?.JoinOption ?? (byte)0);
		w.Write((byte)(g == null ? 0 : GuildMembers(state, g).Count));
		w.Write(g == null ? 0 : ranked.IndexOf(g) + 1);
	}

	/// <summary>
	/// The members in pages of 10 (the last page marked complete), then the join requests for the master.
	/// </summary>
	void SendGuildMembers(PlayerState state)
	{
		PlayerState.GuildData guild = MyGuild(state);
		List<PlayerState.PlayerData> members = guild == null ? new List<PlayerState.PlayerData>() : GuildMembers(state, guild);
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		for (int start = 0; start == 0 || start < members.Count; start += 10)
		{
			int first = start;
			Send(fcPacketType.Packet_GetGuildMemberListAck, w =>
			{
				w.Write(_player.PlayerNo);
				w.Write((byte)(guild == null ? 1 : 0));
				w.Write(-3600.0);
				w.Write(-60.0);
				for (int i = 0; i < 10; i++)
				{
					PlayerState.PlayerData p = first + i < members.Count ? members[first + i] : null;
					w.Write((long)(p?.PlayerNo ?? 0));
					WriteChars(w, p?.Nickname ?? "", 21);
					w.Write(p?.Level ?? (byte)0);
					w.Write(p == null || IsOnline(p) ? 0L : Math.Max(1L, now - p.LastLoginTime));
					w.Write(p?.GuildGrade ?? (byte)0);
					w.Write(p?.GuildPoint ?? 0);
					w.Write(0L);
					w.Write(0L);
				}
				w.Write((byte)Math.Min(10, members.Count - first));
				w.Write((byte)(first + 10 >= members.Count ? 1 : 0));
			});
		}
		if (guild != null && _player.GuildGrade == 2 && guild.JoinRequests.Count > 0)
		{
			Send(fcPacketType.Packet_GetGuildJoinRequestListAck, w =>
			{
				for (int i = 0; i < 10; i++)
				{
					PlayerState.PlayerData p = i < guild.JoinRequests.Count ? state.FindPlayer(guild.JoinRequests[i]) : null;
					w.Write(p?.PlayerNo ?? 0UL);
					WriteChars(w, p?.Nickname ?? "", 21);
					w.Write(p?.Level ?? (byte)0);
				}
			});
		}
	}

}
