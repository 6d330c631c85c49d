// Stand-in for the game server: the friend, mail, guild, chat and ranking requests, answered from the player state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public partial class GameServer
{
	const uint FRIEND_POINT_GIFT = 10;

	const byte CHAT_SUCCESS = 0;
	const byte CHAT_NOT_FOUND_PLAYER = 6;
	const byte CHAT_BLOCKED_PLAYER = 8;
	const byte CHAT_BLOCKED_ME = 9;
	const byte CHAT_BAN = 10;
	const byte CHAT_TYPE_CHANNEL = 0;
	const byte CHAT_TYPE_WHISPER = 1;
	const byte CHAT_TYPE_NOTICE = 2;
	const byte CHAT_TYPE_GUILD = 3;
	const byte AUTH_LEVEL_ADMIN = 7;

	static readonly List<GameServer> s_live = new List<GameServer>();
	ulong _chat_room;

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
		Send(fcPacketType.Packet_GetChatBlockPlayerListAck, w =>
		{
			for (int i = 0; i < 50; i++)
			{
				PlayerState.PlayerData p = i < _player.ChatBlocks.Count ? state.FindPlayer(_player.ChatBlocks[i]) : null;
				w.Write(p?.PlayerNo ?? 0UL);
				WriteChars(w, p?.Nickname ?? "", 21);
			}
			w.Write((byte)Math.Min(50, _player.ChatBlocks.Count));
		});
		if (_player.PresentSentDay != today)
		{
			_player.PresentSentDay = today;
			_player.PresentSentTo.Clear();
		}
		state.Save();
	}

	void SendGuildInfo(PlayerState state)
	{
		PlayerState.GuildData guild = state.Guilds.Find(g => g.GuildNo == _player.GuildNo && _player.GuildNo != 0);
		Send(fcPacketType.Packet_GetGuildInfoAck, w =>
		{
			w.Write(_player.PlayerNo);
			WriteGuildInfo(w, state, guild);
			for (int i = 0; i < 20; i++)
			{
				PlayerState.GuildLogData log = guild != null && i < guild.Log.Count ? guild.Log[guild.Log.Count - 1 - i] : null;
				w.Write(log?.Type ?? (byte)0);
				WriteChars(w, log?.Param ?? "", 33);
				w.Write(0);
			}
		});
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
			case fcPacketType.Packet_SetVisitViewTypeReq:
				{
					byte view_type = r.ReadByte();
					bool ok = view_type < (byte)VISIT_VIEW_TYPE.Count;
					if (ok)
					{
						me.VisitViewType = view_type;
						state.Save();
					}
					Send(type + 1, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(me.VisitViewType); });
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
			case fcPacketType.Packet_RecommendRewardInfoReq:
				Send(type + 1, w => { w.Write(me.Recommended); w.Write(me.RecommendCount); Array.ForEach(me.RecommendRewarded, w.Write); });
				return true;
			case fcPacketType.Packet_ReceiveRecommendRewardReq:
				{
					byte index = r.ReadByte();
					Dictionary<string, string> row = SheetRows("OtherDataList").Find(x => x["Type"] == "RecommendReward" && CellInt(x, "Param1") == index);
					bool ok = row != null && index < me.RecommendRewarded.Length && !me.RecommendRewarded[index] && me.RecommendCount >= CellInt(row, "Param2");
					Send(type + 1, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(index); });
					if (ok)
					{
						me.RecommendRewarded[index] = true;
						uint reward_no = NewRewardNo();
						GrantRewardGroup(CellInt(row, "Param3"), reward_no, ContentsRewardType.RecommendReward, REWARD_REASON.RecommendReward);
						SendReward(reward_no, ContentsRewardType.RecommendReward);
						state.Save();
					}
					return true;
				}
			case fcPacketType.Packet_SpamInviteInfoListReq:
				{
					List<PlayerState.SpamInviteData> invites = SheetRows("SpamInvite").ConvertAll(row => SpamInvite(CellInt(row, "Key")));
					Send(type + 1, w =>
					{
						for (int i = 0; i < 5; i++)
						{
							WriteSpamInvite(w, i < invites.Count ? invites[i] : new PlayerState.SpamInviteData());
						}
						w.Write((byte)Math.Min(5, invites.Count));
						w.Write((byte)3);
					});
					return true;
				}
			case fcPacketType.Packet_UpdateSpamInviteInfoReq:
				{
					int key = r.ReadInt32();
					byte add = r.ReadByte();
					bool ok = SheetRow("SpamInvite", key) != null;
					PlayerState.SpamInviteData invite = ok ? SpamInvite(key) : new PlayerState.SpamInviteData { Key = key };
					if (ok)
					{
						invite.Count += add;
						state.Save();
					}
					Send(type + 1, w => { w.Write((byte)(ok ? 0 : 1)); WriteSpamInvite(w, invite); });
					return true;
				}
			case fcPacketType.Packet_ReceiveSpamInviteRewardReq:
				{
					int key = r.ReadInt32();
					Dictionary<string, string> row = SheetRow("SpamInvite", key);
					PlayerState.SpamInviteData invite = SpamInvite(key);
					bool ok = row != null && !invite.Rewarded && invite.Count >= CellInt(row, "InviteValue");
					Send(type + 1, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(key); });
					if (ok)
					{
						invite.Rewarded = true;
						uint reward_no = NewRewardNo();
						GrantRewardGroup(CellInt(row, "RewardGroupKey"), reward_no, ContentsRewardType.SpamInvite, REWARD_REASON.SpamInvite);
						SendReward(reward_no, ContentsRewardType.SpamInvite);
						state.Save();
					}
					return true;
				}
			case fcPacketType.Packet_StartBattleBuddyReq:
				{
					PlayerState.PlayerData buddy = state.FindPlayer(r.ReadUInt64());
					byte speed = r.ReadByte();
					PlayerState.StageData stage = state.ModeStages.Find(s => s.Type == "Buddy");
					byte result = buddy == null ? (byte)2 : stage == null ? (byte)101 : (byte)0;
					_battle_no++;
					Send(type + 1, w => { w.Write(result); w.Write(stage == null ? (ushort)0 : stage.Key); w.Write(1f); w.Write(1f); w.Write(speed); });
					if (result == 0)
					{
						Battle battle = new Battle { Heroes = DeckFighters(me.ArenaDeck), Enemies = Fighters(DeckHeroes(buddy, buddy.ArenaDeck)), Enemy = buddy };
						battle.Win = () =>
						{
							stage.ClearCount++;
							Send(fcPacketType.Packet_FinishBattleAck, w => w.Write((byte)0));
						};
						SetUpRoom(battle);
					}
					return true;
				}
			case fcPacketType.Packet_CreateGuildReq:
				{
					r.ReadBytes(8 + 4 + 4);
					Dictionary<string, string> condition = SheetRows("OtherDataList").Find(row => row["Type"] == "GuildCondition" && row["Param1"] == "CreateCondition");
					uint gold = (uint)CellInt(condition, "Param3");
					ReadChars(r, 21);
					string name = ReadChars(r, 25).Trim();
					string intro = ReadChars(r, 76);
					// 1 the name is taken, 2 not enough gold, 3 already in a guild or below the founding level.
					byte result = me.GuildNo != 0 || me.Level < CellInt(condition, "Param2") ? (byte)3 : name.Length == 0 || state.Guilds.Exists(g => g.Name == name) ? (byte)1 : me.Gold < gold ? (byte)2 : (byte)0;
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
				SendGuildInfo(state);
				return true;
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
			case fcPacketType.Packet_GetPresentListReq:
				Send(type + 1, w =>
				{
					w.Write((byte)0);
					for (byte t = 0; t < 4; t++)
					{
						List<PlayerState.PresentData> list = PresentsOf(t, 0);
						for (int i = 0; i < 10; i++)
						{
							WritePresent(w, i < list.Count ? list[i] : null);
						}
					}
					for (byte t = 0; t < 4; t++)
					{
						w.Write((byte)(PresentsOf(t, 0).Count > 10 ? 1 : 0));
					}
				});
				return true;
			case fcPacketType.Packet_GetPresentListByTypeReq:
				{
					byte call_type = r.ReadByte();
					ulong last_no = r.ReadUInt64();
					List<PlayerState.PresentData> list = PresentsOf(call_type, last_no);
					Send(type + 1, w =>
					{
						w.Write((byte)0);
						w.Write(call_type);
						for (int i = 0; i < 10; i++)
						{
							WritePresent(w, i < list.Count ? list[i] : null);
						}
						w.Write((byte)(list.Count > 10 ? 1 : 0));
						w.Write((byte)(last_no != 0 ? 1 : 0));
					});
					return true;
				}
			case fcPacketType.Packet_IsExistPresentReq:
				Send(type + 1, w => { w.Write((byte)0); w.Write((byte)(me.Presents.Count > 0 ? 1 : 0)); });
				return true;
			case fcPacketType.Packet_OpenPresentReq:
				{
					byte call_type = r.ReadByte();
					ulong no = r.ReadUInt64();
					PlayerState.PresentData present = me.Presents.Find(p => p.PresentNo == no && p.CallType == call_type);
					// 1: no such present (already taken).
					Send(type + 1, w => { w.Write((byte)(present == null ? 1 : 0)); w.Write(call_type); w.Write(no); });
					if (present != null)
					{
						OpenPresents(state, new List<PlayerState.PresentData> { present });
					}
					return true;
				}
			case fcPacketType.Packet_OpenPresentGroupReq:
				{
					byte call_type = r.ReadByte();
					List<PlayerState.PresentData> list = PresentsOf(call_type, 0);
					list = list.GetRange(0, Math.Min(10, list.Count));
					Send(type + 1, w =>
					{
						w.Write((byte)(list.Count == 0 ? 1 : 0));
						w.Write(call_type);
						for (int i = 0; i < 10; i++)
						{
							w.Write(i < list.Count ? list[i].PresentNo : 0UL);
						}
					});
					if (list.Count > 0)
					{
						OpenPresents(state, list);
					}
					return true;
				}
			case fcPacketType.Packet_JoinChatRoomReq:
				{
					ulong no = r.ReadUInt64();
					ReadChars(r, 21);
					uint country = r.ReadUInt32();
					_chat_room = (ulong)country << 32 | 1;
					Send(type + 1, w => { w.Write((byte)0); w.Write(no); w.Write(_chat_room); });
					return true;
				}
			case fcPacketType.Packet_MoveChatRoomReq:
				{
					ulong no = r.ReadUInt64();
					ReadChars(r, 21);
					r.ReadUInt64();
					_chat_room = r.ReadUInt64();
					Send(type + 1, w => { w.Write((byte)0); w.Write(no); w.Write(_chat_room); });
					return true;
				}
			case fcPacketType.Packet_Chat16Req:
			case fcPacketType.Packet_Chat32Req:
			case fcPacketType.Packet_Chat64Req:
				{
					int length = type == fcPacketType.Packet_Chat16Req ? 16 : type == fcPacketType.Packet_Chat32Req ? 32 : 64;
					byte chat_type = r.ReadByte();
					_chat_room = r.ReadUInt64();
					r.ReadInt64();
					ReadChars(r, 21);
					ulong recv_no = r.ReadUInt64();
					r.ReadBytes(42 + 8 + 1 + 1);
					string text = ReadChars(r, length);
					Program.Log("chat [" + chat_type + "] " + me.Nickname + ": " + text);
					RelayChat(state, type + 1, length, chat_type, recv_no, text);
					return true;
				}
			case fcPacketType.Packet_GetChatPlayerInfoReq:
				{
					r.ReadUInt64();
					string name = ReadChars(r, 21);
					PlayerState.PlayerData found = state.Players.Find(p => p.Nickname == name);
					bool ok = found != null && IsOnline(found);
					Send(type + 1, w => { w.Write(ok ? CHAT_SUCCESS : CHAT_NOT_FOUND_PLAYER); w.Write(me.PlayerNo); w.Write(ok ? found.PlayerNo : 0UL); WriteChars(w, ok ? found.Nickname : name, 21); });
					return true;
				}
			case fcPacketType.Packet_SetChatBlockPlayerReq:
				{
					byte mode = r.ReadByte();
					ulong no = r.ReadUInt64();
					string name = ReadChars(r, 21);
					// 101 already blocked; mode 0 adds, 1 removes.
					byte result = mode == 0 && me.ChatBlocks.Contains(no) ? (byte)101 : (byte)0;
					if (result == 0 && mode == 0)
					{
						me.ChatBlocks.Add(no);
					}
					else if (result == 0)
					{
						me.ChatBlocks.Remove(no);
					}
					state.Save();
					string blocked = state.FindPlayer(no)?.Nickname ?? name;
					Send(type + 1, w => { w.Write(result); w.Write(mode); w.Write(no); WriteChars(w, blocked, 21); });
					return true;
				}
			case fcPacketType.Packet_GetChatPlayerRankingInfoReq:
				{
					ulong no = r.ReadUInt64();
					PlayerState.PlayerData p = state.FindPlayer(no);
					Send(type + 1, w => { w.Write((byte)(p == null ? 1 : 0)); w.Write(no); w.Write(p == null ? 0 : LevelRanking(state).IndexOf(p) + 1); WriteRanks(w, state, p); });
					return true;
				}
			case fcPacketType.Packet_GetPlayerRankingInfoReq:
				Send(type + 1, w => WriteRanks(w, state, me));
				return true;
			case fcPacketType.Packet_SetChatBanReq:
			case fcPacketType.Packet_SetServerBanReq:
				{
					r.ReadUInt64();
					ulong no = r.ReadUInt64();
					int seconds = r.ReadInt32();
					PlayerState.PlayerData target = state.FindPlayer(no);
					bool ok = me.AuthLevel == AUTH_LEVEL_ADMIN && target != null;
					if (ok && type == fcPacketType.Packet_SetChatBanReq)
					{
						target.ChatBanUntil = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + seconds;
						state.Save();
					}
					Send(type + 1, w =>
					{
						w.Write((byte)(ok ? 0 : 1));
						w.Write(me.PlayerNo);
						if (type == fcPacketType.Packet_SetChatBanReq)
						{
							w.Write(0L);
						}
					});
					return true;
				}
			case fcPacketType.Packet_AdminCommandReq:
				{
					string command = ReadChars(r, 257);
					bool notice = me.AuthLevel == AUTH_LEVEL_ADMIN && command.StartsWith("notice ");
					if (notice)
					{
						foreach (GameServer c in Live())
						{
							c.SendChat(fcPacketType.Packet_Chat64Ack, 64, CHAT_TYPE_NOTICE, 0, me, command.Substring(7));
						}
					}
					Send(type + 1, w => { w.Write((byte)255); w.Write((byte)(notice ? 0 : 1)); w.Write(0); });
					return true;
				}
			case fcPacketType.Packet_GetPlayerLevelRankingBoardInfoReq:
			case fcPacketType.Packet_GetBuddyPlayerLevelRankingBoardInfoReq:
				{
					bool buddy = type == fcPacketType.Packet_GetBuddyPlayerLevelRankingBoardInfoReq;
					List<PlayerState.PlayerData> ranking = LevelRanking(state);
					List<PlayerState.PlayerData> shown = buddy ? ranking.FindAll(p => p == me || me.Friends.Contains(p.PlayerNo)) : ranking;
					Send(type + 1, w =>
					{
						w.Write((byte)0);
						for (int i = 0; i < (buddy ? 50 : 100); i++)
						{
							PlayerState.PlayerData p = i < shown.Count ? shown[i] : null;
							PlayerState.GuildData guild = p == null ? null : state.Guilds.Find(g => g.GuildNo == p.GuildNo);
							w.Write(p == null ? 0 : ranking.IndexOf(p) + 1);
							w.Write(p?.Exp ?? 0);
							w.Write(p?.PlayerNo ?? 0UL);
							w.Write(p?.Level ?? (byte)0);
							WriteChars(w, p?.Nickname ?? "", 21);
							WriteChars(w, guild?.Name ?? "", 25);
						}
						if (!buddy)
						{
							w.Write(ranking.IndexOf(me) + 1);
						}
					});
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
						w.Write((byte)(p == null || !VisitAllowed(p) ? 1 : 0));
						w.Write(no);
						WriteChars(w, p?.Nickname ?? "", 21);
						WriteChars(w, guild?.Name ?? "", 25);
						WriteRanks(w, state, p);
						w.Write(deck);
						ulong[] decked = p == null || deck >= DECK_COUNT ? null : HeroDeck(deck, p);
						for (int i = 0; i < DECK_SLOTS; i++)
						{
							PlayerState.HeroData hero = decked == null ? null : p.Heroes.Find(x => x.HeroNo == decked[i]);
							w.Write(hero == null ? 0 : (int)hero.HeroKey);
							w.Write(hero == null ? 0 : (int)hero.Level);
							w.Write(hero == null ? 0 : (int)hero.Grade);
							w.Write(new byte[8 * 4 + 1]);
							Dictionary<string, string> row = hero == null ? null : SheetRows("Hero").Find(l => l["Key"] == hero.HeroKey.ToString());
							for (int s = 1; s <= 10; s++)
							{
								int key = row == null ? 0 : CellInt(row, "Skill_" + s);
								PlayerState.HeroSkillData skill = key == 0 ? null : p.HeroSkills.Find(k => k.HeroNo == hero.HeroNo && k.SkillKey == key);
								w.Write(key == 0 ? (byte)0 : skill?.Level ?? (byte)1);
							}
						}
					});
					return true;
				}
		}
		return false;
	}

	/// <summary>
	/// Whether the player's visit setting (VISIT_VIEW_TYPE) lets this connection's player visit.
	/// </summary>
	bool VisitAllowed(PlayerState.PlayerData p)
	{
		bool friend = p.Friends.Contains(_player.PlayerNo);
		bool guild = p.GuildNo != 0 && p.GuildNo == _player.GuildNo;
		switch ((VISIT_VIEW_TYPE)p.VisitViewType)
		{
			case VISIT_VIEW_TYPE.F_G: return friend || guild;
			case VISIT_VIEW_TYPE.Only_F: return friend;
			case VISIT_VIEW_TYPE.Only_G: return guild;
			case VISIT_VIEW_TYPE.ALL_Close: return false;
			default: return true;
		}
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
		AddPresent(state, friend, new PlayerState.PresentData { Sender = _player.Nickname, MessageKey = 1, CallType = 0, Type = (byte)PRESENT_TYPE.Mileage, Value = FRIEND_POINT_GIFT });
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
		WriteGuildBossSums(w, state, g);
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
				WriteGuildBossTimes(w, state, guild);
				for (int i = 0; i < 10; i++)
				{
					PlayerState.PlayerData p = first + i < members.Count ? members[first + i] : null;
					w.Write((long)(p?.PlayerNo ?? 0));
					WriteChars(w, p?.Nickname ?? "", 21);
					w.Write(p?.Level ?? (byte)0);
					w.Write(p == null || IsOnline(p) ? 0L : Math.Max(1L, now - p.LastLoginTime));
					w.Write(p?.GuildGrade ?? (byte)0);
					w.Write(p?.GuildPoint ?? 0);
					w.Write(GuildBossDamage(state, p));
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

	/// <summary>
	/// The player's presents of a tab after last_no (0: from the newest), newest first.
	/// </summary>
	List<PlayerState.PresentData> PresentsOf(byte call_type, ulong last_no)
	{
		List<PlayerState.PresentData> list = _player.Presents.FindAll(p => p.CallType == call_type && (last_no == 0 || p.PresentNo < last_no));
		list.Sort((a, b) => b.PresentNo.CompareTo(a.PresentNo));
		return list;
	}

	static void WritePresent(BinaryWriter w, PlayerState.PresentData p)
	{
		w.Write(p?.PresentNo ?? 0UL);
		WriteChars(w, p?.Sender ?? "", 21);
		w.Write(p?.MessageKey ?? 0u);
		WriteChars(w, "", 65);
		w.Write(p?.CallType ?? (byte)0);
		w.Write(p?.Type ?? (byte)0);
		w.Write(p?.Key ?? 0u);
		w.Write(p?.Rarity ?? (byte)0);
		w.Write(p?.Value ?? 0u);
		w.Write(p?.Etc ?? 0u);
		w.Write(p?.Reason ?? (ushort)0);
		w.Write(p == null ? 0L : 7L * 24 * 3600);
	}

	/// <summary>
	/// Takes the presents out of the mailbox, grants each through the shared helpers under one reward
	/// number and sends the RewardAck that shows them.
	/// </summary>
	void OpenPresents(PlayerState state, List<PlayerState.PresentData> presents)
	{
		uint reward_no = NewRewardNo();
		foreach (PlayerState.PresentData p in presents)
		{
			_player.Presents.Remove(p);
			REWARD_REASON reason = (REWARD_REASON)p.Reason;
			switch ((PRESENT_TYPE)p.Type)
			{
				case PRESENT_TYPE.Gold: AddGold(reward_no, ContentsRewardType.Present, reason, p.Value); break;
				case PRESENT_TYPE.Carat: AddCarat(reward_no, ContentsRewardType.Present, reason, p.Value); break;
				case PRESENT_TYPE.Mileage: AddMileage(reward_no, reason, p.Value); break;
				case PRESENT_TYPE.Item_Key: AddItem(reward_no, ContentsRewardType.Present, reason, p.Key, p.Value); break;
				case PRESENT_TYPE.Hero_Key: AddHero(reward_no, ContentsRewardType.Present, reason, (ushort)p.Key, (ushort)Math.Max(1u, p.Value)); break;
				case PRESENT_TYPE.Equipment_Key: AddEquipment(reward_no, ContentsRewardType.Present, reason, (int)p.Key, p.Rarity); break;
				case PRESENT_TYPE.Costume_Key: AddCostume(reward_no, ContentsRewardType.Present, reason, (int)p.Key, (ushort)p.Etc); break;
				default: Program.Log("present type " + p.Type + " is not granted by the stand-in"); break;
			}
		}
		state.Save();
		SendReward(reward_no, ContentsRewardType.Present);
	}

	void AddMileage(uint reward_no, REWARD_REASON reason, uint mileage)
	{
		_player.Mileage += mileage;
		Send(fcPacketType.Packet_AddMileageAck, w => { WriteRewardHead(w, reward_no, ContentsRewardType.Present, reason); w.Write((byte)0); w.Write(mileage); w.Write(_player.Mileage); });
	}


	/// <summary>
	/// A chat line to the players it is for: the channel room, the guild, or the whisper target and
	/// the sender; a player who blocked the sender gets nothing, a banned sender gets the ban.
	/// </summary>
	void RelayChat(PlayerState state, fcPacketType ack, int length, byte chat_type, ulong recv_no, string text)
	{
		long ban = _player.ChatBanUntil - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		if (ban > 0)
		{
			Send(fcPacketType.Packet_SetChatBanAck, w => { w.Write(CHAT_BAN); w.Write(_player.PlayerNo); w.Write(ban); });
			return;
		}
		List<GameServer> to = Live().FindAll(c => c._player != null && !c._player.ChatBlocks.Contains(_player.PlayerNo));
		byte result = CHAT_SUCCESS;
		switch (chat_type)
		{
			case CHAT_TYPE_CHANNEL:
				to = to.FindAll(c => c._chat_room == _chat_room);
				break;
			case CHAT_TYPE_GUILD:
				to = to.FindAll(c => _player.GuildNo != 0 && c._player.GuildNo == _player.GuildNo);
				break;
			case CHAT_TYPE_WHISPER:
				PlayerState.PlayerData target = state.FindPlayer(recv_no);
				result = target == null || !IsOnline(target) ? CHAT_NOT_FOUND_PLAYER : _player.ChatBlocks.Contains(recv_no) ? CHAT_BLOCKED_PLAYER : target.ChatBlocks.Contains(_player.PlayerNo) ? CHAT_BLOCKED_ME : CHAT_SUCCESS;
				to = to.FindAll(c => c._player == target || c == this);
				break;
			default:
				result = 1;
				break;
		}
		if (result != CHAT_SUCCESS)
		{
			Send(ack, w => { w.Write(result); w.Write(chat_type); w.Write(recv_no); w.Write(_player.PlayerNo); WriteChars(w, _player.Nickname, 21); w.Write(new byte[length * 2]); w.Write(_player.AuthLevel); });
			return;
		}
		foreach (GameServer c in to)
		{
			c.SendChat(ack, length, chat_type, recv_no, _player, text);
		}
	}

	void SendChat(fcPacketType ack, int length, byte chat_type, ulong recv_no, PlayerState.PlayerData sender, string text)
	{
		Send(ack, w =>
		{
			w.Write(CHAT_SUCCESS);
			w.Write(chat_type);
			w.Write(recv_no);
			w.Write(sender.PlayerNo);
			WriteChars(w, sender.Nickname, 21);
			for (int i = 0; i < length; i++)
			{
				w.Write((ushort)(i < text.Length ? text[i] : '\0'));
			}
			w.Write(sender.AuthLevel);
		});
	}

	/// <summary>
	/// The player's record of a SpamInvite row, made on first use.
	/// </summary>
	PlayerState.SpamInviteData SpamInvite(int key)
	{
		PlayerState.SpamInviteData invite = _player.SpamInvites.Find(x => x.Key == key);
		if (invite == null)
		{
			invite = new PlayerState.SpamInviteData { Key = key };
			_player.SpamInvites.Add(invite);
		}
		return invite;
	}

	static void WriteSpamInvite(BinaryWriter w, PlayerState.SpamInviteData invite)
	{
		w.Write(invite.Key);
		w.Write(invite.Count);
		w.Write(invite.Rewarded);
	}

	/// <summary>
	/// The player's arena rank and places on the outpost points and world boss boards (0 for none).
	/// </summary>
	static void WriteRanks(BinaryWriter w, PlayerState state, PlayerState.PlayerData p)
	{
		List<PlayerState.PlayerData> outpost = state.Players.FindAll(x => x.Outpost.Point > 0).OrderByDescending(x => x.Outpost.Point).ToList();
		w.Write(p?.Arena.Rank ?? 0);
		w.Write(p == null ? 0 : outpost.IndexOf(p) + 1);
		w.Write(p == null ? 0 : WorldBossRanking(state).IndexOf(p) + 1);
	}

	/// <summary>
	/// The players by level and exp, highest first.
	/// </summary>
	static List<PlayerState.PlayerData> LevelRanking(PlayerState state)
	{
		List<PlayerState.PlayerData> list = new List<PlayerState.PlayerData>(state.Players);
		list.Sort((a, b) => a.Level != b.Level ? b.Level.CompareTo(a.Level) : b.Exp.CompareTo(a.Exp));
		return list;
	}

}
