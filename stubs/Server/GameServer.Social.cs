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
}
