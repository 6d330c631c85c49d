// Stand-in for the game server: the account, quest and lobby requests, answered from the player state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

public partial class GameServer
{
	static readonly string[] s_providers = { "None", "Valrelio", "Guest", "Android", "Google", "IOS", "GameCenter", "Facebook", "Kakao" };

	/// <summary>
	/// The web API's account links of the account whose token is the bearer key: Account/HasProvider
	/// answers only when the provider (ProviderNo, the eProviderType number) is linked (else not found),
	/// Account/{provider}/Delete unlinks it. Null for any other request.
	/// </summary>
	public static JsonNode AccountApi(PlayerState state, string method, string path, string request_body, string authorization)
	{
		PlayerState.AccountData account = state.Accounts.Find(a => a.Token.Length > 0 && authorization == "Bearer " + a.Token);
		Match m;
		if (method != "POST" || account == null)
		{
			return null;
		}
		if (Regex.IsMatch(path, @"(^|/)Account/HasProvider$", RegexOptions.IgnoreCase))
		{
			JsonNode body = null;
			try { body = JsonNode.Parse(request_body); } catch (JsonException) { }
			int no;
			int.TryParse((string)body?["ProviderNo"] ?? "", out no);
			return no > 0 && no < s_providers.Length && account.Providers.Contains(s_providers[no]) ? new JsonObject { ["Result"] = 0 } : null;
		}
		if ((m = Regex.Match(path, @"(^|/)Account/(\w+)/Delete$", RegexOptions.IgnoreCase)).Success && account.Providers.Remove(m.Groups[2].Value))
		{
			state.Save();
			return new JsonObject { ["Result"] = 0 };
		}
		return null;
	}

	bool _paused;
	bool _quests_sent;

	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushAccount(PlayerState state)
	{
		RefreshQuests();
		state.Save();
		List<PlayerState.QuestData> quests = _player.Quests;
		for (int start = 0; start == 0 || start < quests.Count; start += 10)
		{
			int first = start;
			Send(fcPacketType.Packet_GetActiveQuestInfoListAck, w =>
			{
				for (int i = 0; i < 10; i++)
				{
					WriteQuest(w, first + i < quests.Count ? quests[first + i] : new PlayerState.QuestData());
				}
				w.Write((byte)Math.Min(10, quests.Count - first));
				w.Write((byte)((first == 0 ? 1 : 0) | (first + 10 >= quests.Count ? 2 : 0)));
			});
		}
		_quests_sent = true;
		List<PlayerState.EventData> running = RunningEvents(state.ContentsEvents);
		Send(fcPacketType.Packet_NotifyEventContentsInfoListAck, w => { w.Write((byte)running.Count); w.Write(running.Count > 0 ? running.Max(e => e.End) : 0L); });
	}

	static List<PlayerState.EventData> RunningEvents(List<PlayerState.EventData> events)
	{
		long now = DateTimeOffset.Now.ToUnixTimeSeconds();
		return events.FindAll(e => e.Start <= now && now < e.End);
	}

	/// <summary>
	/// An event as the client reads it: its times in seconds from now.
	/// </summary>
	static void WriteEvent(BinaryWriter w, PlayerState.EventData e)
	{
		long now = DateTimeOffset.Now.ToUnixTimeSeconds();
		w.Write(e.No);
		w.Write(e.Key);
		w.Write(e.Start - now);
		w.Write(e.End - now);
	}

	/// <summary>
	/// Called after every request: quests whose progress changed since (a won battle, a level, a
	/// reward) are pushed one by one.
	/// </summary>
	void PushAccountProgress(PlayerState state)
	{
		if (_player == null || !_quests_sent)
		{
			return;
		}
		List<PlayerState.QuestData> changed = RefreshQuests();
		foreach (PlayerState.QuestData quest in changed)
		{
			Send(fcPacketType.Packet_GetActiveQuestInfoAck, w => WriteQuest(w, quest));
		}
		if (changed.Count > 0)
		{
			state.Save();
		}
	}

	static void WriteQuest(BinaryWriter w, PlayerState.QuestData q)
	{
		w.Write(q.Key);
		w.Write(q.Value);
		w.Write(q.Completed);
		w.Write(q.Rewarded);
	}

	/// <summary>
	/// Each quest group of the Quest sheet (the main quests, each achievement group) has one active
	/// step: the first one not rewarded. Its value is read off the player's state; the entries that
	/// changed are returned.
	/// </summary>
	List<PlayerState.QuestData> RefreshQuests()
	{
		List<PlayerState.QuestData> changed = new List<PlayerState.QuestData>();
		List<Dictionary<string, string>> rows = SheetRows("Quest").FindAll(row => row["QuestType"] == "NormalQuest" || row["QuestType"] == "Achievement");
		foreach (IGrouping<string, Dictionary<string, string>> group in rows.GroupBy(row => row["QuestType"] + ":" + row["QuestGroupNum"]))
		{
			foreach (Dictionary<string, string> row in group.OrderBy(row => CellInt(row, "QuestGroupStep")))
			{
				int key = CellInt(row, "Key");
				PlayerState.QuestData quest = _player.Quests.Find(q => q.Key == key);
				if (quest != null && quest.Rewarded)
				{
					continue;
				}
				if (quest == null)
				{
					quest = new PlayerState.QuestData { Key = key };
					_player.Quests.Add(quest);
					changed.Add(quest);
				}
				int value = QuestValue(row, quest.Value);
				bool completed = value >= CellInt(row, "QuestCondition_Value");
				if (value != quest.Value || completed != quest.Completed)
				{
					quest.Value = value;
					quest.Completed = completed;
					if (!changed.Contains(quest))
					{
						changed.Add(quest);
					}
				}
				break;
			}
		}
		return changed;
	}

	/// <summary>
	/// A quest's progress as the player's state shows it; conditions the state does not keep stay
	/// as they were.
	/// </summary>
	int QuestValue(Dictionary<string, string> row, int value)
	{
		switch (row["QuestCondition"])
		{
			case "PlayerLevelup":
				return _player.Level;
			case "PlayStage_Clear":
				return StageCleared(SheetRow("Stage", CellInt(row, "QuestCondition_Key"))) ? 1 : 0;
			case "Quest_Normal_Clear":
				return SheetRows("Quest").Count(q => q["QuestType"] == "NormalQuest" && _player.Quests.Exists(p => p.Key == CellInt(q, "Key") && p.Rewarded));
		}
		return value;
	}

	bool StageCleared(Dictionary<string, string> stage)
	{
		PlayerState.RecordData record = stage == null ? null : _player.StageRecords.Find(rec => rec.Continent == CellInt(stage, "ContinentGroupKey"));
		if (record == null)
		{
			return false;
		}
		int[] at = { record.Difficulty, record.Region, record.Stage };
		int[] target = { CellInt(stage, "Difficulty"), CellInt(stage, "RegionGroupKey"), CellInt(stage, "SectorIndex") };
		for (int i = 0; i < 3; i++)
		{
			if (at[i] != target[i])
			{
				return at[i] > target[i];
			}
		}
		return record.Clear;
	}

	bool HandleAccount(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_LoginReq:
				{
					long account_no = r.ReadInt64();
					string token = ReadChars(r, 1025);
					uint session_id = r.ReadUInt32();
					_account = state.FindAccount(account_no);
					bool ok = _account != null && token.Length > 0 && token == _account.Token;
					List<PlayerState.PlayerData> players = ok ? _account.PlayerNos.ConvertAll(state.FindPlayer) : new List<PlayerState.PlayerData>();
					Send(fcPacketType.Packet_LoginAck, w =>
					{
						w.Write((byte)(ok ? 0 : 1));
						w.Write((ulong)account_no);
						w.Write(session_id);
						for (int i = 0; i < 5; i++)
						{
							PlayerState.PlayerData player = i < players.Count ? players[i] : null;
							w.Write(player?.PlayerNo ?? 0UL);
							w.Write(player?.Level ?? (byte)0);
							WriteChars(w, player?.Nickname ?? "", 21);
						}
					});
					return true;
				}
			case fcPacketType.Packet_GetGameplayReq:
				{
					ulong player_no = r.ReadUInt64();
					ushort gameplay_no = r.ReadUInt16();
					Send(fcPacketType.Packet_GetGameplayAck, w =>
					{
						w.Write((byte)(_account != null && _account.Plays(player_no) ? 0 : 6));
						WriteChars(w, "127.0.0.1", 66);
						w.Write(BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes(), 0));
						w.Write((ushort)Program.s_game_port);
						w.Write(gameplay_no == 0 ? (ushort)1 : gameplay_no);
					});
					return true;
				}
			case fcPacketType.Packet_CheckLoginReq:
				{
					long account_no = r.ReadInt64();
					r.ReadInt32();
					r.ReadInt32();
					string token = ReadChars(r, 1025);
					r.ReadUInt32();
					ulong player_no = r.ReadUInt64();
					_account = state.FindAccount(account_no);
					bool ok = _account != null && token == _account.Token && _account.Plays(player_no);
					// An account with no player yet gets a new one, nameless until the user creates a nickname.
					if (ok && player_no == 0)
					{
						player_no = state.CreatePlayer(_account).PlayerNo;
						state.Save();
					}
					_player = ok ? state.FindPlayer(player_no) : null;
					ok = _player != null;
					Send(fcPacketType.Packet_CheckLoginAck, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(false); });
					if (ok)
					{
						SendLoginPushes(state);
					}
					return true;
				}
			case fcPacketType.Packet_CreateNickNameReq:
				{
					r.ReadByte();
					string name = ReadChars(r, 21).Trim();
					// CREATE_NICK_NAME_ACK_TYPE: 0 success, 1 duplicated, 2 unavailable word.
					byte result = (byte)(name.Length == 0 ? 2 : state.Players.Exists(p => p != _player && p.Nickname == name) ? 1 : 0);
					if (result == 0)
					{
						_player.Nickname = name;
						state.Save();
					}
					Send(fcPacketType.Packet_CreateNickNameAck, w => { w.Write(result); WriteChars(w, name, 21); });
					return true;
				}
			case fcPacketType.Packet_StartTutorialReq:
				{
					ushort stage_key = r.ReadUInt16();
					r.ReadInt32();
					_battle_no++;
					_paused = false;
					Send(fcPacketType.Packet_StartTutorialAck, w => { w.Write((byte)0); w.Write(stage_key); });
					PlayerState.StageData stage = state.Stage;
					SetUpRoom(MonsterBattle(stage, Fighters(_player.Heroes.GetRange(0, Math.Min(4, _player.Heroes.Count))), () =>
					{
						WinStage(stage_key, stage.RewardGold, stage.RewardExp);
						Send(fcPacketType.Packet_FinishBattleAck, w => w.Write((byte)0));
					}));
					return true;
				}
			case fcPacketType.Packet_BattlePauseReq:
				{
					byte pause = r.ReadByte();
					_paused = pause != 0;
					Send(fcPacketType.Packet_BattlePauseAck, w => { w.Write(pause); w.Write(0f); });
					return true;
				}
			case fcPacketType.Packet_CompleteTutorialReq:
				{
					int key = r.ReadInt32();
					if (!_player.CompletedTutorials.Contains(key))
					{
						_player.CompletedTutorials.Add(key);
						state.Save();
					}
					Send(fcPacketType.Packet_CompleteTutorialAck, w => { w.Write((byte)0); w.Write(key); });
					// Tutorial 3 empties deck 1 of the tutorial's heroes on the client; the player's own decks come back.
					if (key == 3)
					{
						Send(fcPacketType.Packet_GetHeroDeckListAck, w =>
						{
							for (int d = 0; d < DECK_COUNT * DECK_SLOTS; d++)
							{
								w.Write(HeroDeck(d / DECK_SLOTS)[d % DECK_SLOTS]);
							}
						});
					}
					return true;
				}
			case fcPacketType.Packet_GetQuestRewardReq:
				{
					int key = r.ReadInt32();
					PlayerState.QuestData quest = _player.Quests.Find(q => q.Key == key);
					Dictionary<string, string> row = SheetRow("Quest", key);
					// 100: not completed, 101: already rewarded, 103: no active quest.
					byte result = (byte)(quest == null || row == null ? 103 : quest.Rewarded ? 101 : !quest.Completed ? 100 : 0);
					Send(fcPacketType.Packet_GetQuestRewardAck, w => { w.Write(result); w.Write(key); });
					if (result == 0)
					{
						quest.Rewarded = true;
						Send(fcPacketType.Packet_GetActiveQuestInfoAck, w => WriteQuest(w, quest));
						uint reward_no = NewRewardNo();
						GrantRewardGroup(CellInt(row, "RewardGroupKey"), reward_no, ContentsRewardType.Quest, REWARD_REASON.Quest);
						SendReward(reward_no, ContentsRewardType.Quest);
						state.Save();
					}
					return true;
				}
			case fcPacketType.Packet_AttendInfoReq:
				{
					PlayerState.AttendanceData attend = _player.Attendance;
					string today = DateTime.Today.ToString("yyyy-MM-dd");
					List<Dictionary<string, string>> days = SheetRows("Attendance").FindAll(row => CellInt(row, "AttendanceType") == attend.Type);
					// The day's first login attends the next day of the type's rows (flag 1) and brings its reward.
					byte flag = (byte)(days.Count > 0 && attend.LastDate != today ? 1 : 0);
					if (flag == 1)
					{
						attend.Day = (byte)(attend.Day % days.Count + 1);
						attend.LastDate = today;
					}
					Send(fcPacketType.Packet_AttendInfoAck, w => { w.Write((byte)0); w.Write(attend.Type); w.Write(flag); w.Write(attend.Day); w.Write(SecondsToMidnight()); });
					if (flag == 1)
					{
						uint reward_no = NewRewardNo();
						GrantRewardGroup(CellInt(days.Find(row => CellInt(row, "Day") == attend.Day), "RewardGroupKey"), reward_no, ContentsRewardType.Attend, REWARD_REASON.Attend_Reward);
						SendReward(reward_no, ContentsRewardType.Attend);
						state.Save();
					}
					return true;
				}
			case fcPacketType.Packet_InGameTimeRewardInfoReq:
				SendPlayTime(fcPacketType.Packet_InGameTimeRewardInfoAck, 0);
				state.Save();
				return true;
			case fcPacketType.Packet_ReceiveInGameTimeRewardReq:
				{
					int index = r.ReadInt32();
					PlayerState.PlayTimeData play = PlayTimeToday();
					double played = (DateTime.Now - play.Start).TotalSeconds;
					// Index 0 receives every reward whose time has come; 1..4 that one alone.
					List<Dictionary<string, string>> due = SheetRows("InGameTimeReward").FindAll(row =>
						(index == 0 || CellInt(row, "Index") == index) && CellInt(row, "Index") >= 1 && CellInt(row, "Index") <= 4
						&& !play.Taken[CellInt(row, "Index") - 1] && CellInt(row, "Time") <= played);
					SendPlayTime(fcPacketType.Packet_ReceiveInGameTimeRewardAck, (byte)(due.Count > 0 ? 0 : 1), due.ConvertAll(row => CellInt(row, "Index")));
					if (due.Count > 0)
					{
						uint reward_no = NewRewardNo();
						foreach (Dictionary<string, string> row in due)
						{
							GrantRewardGroup(CellInt(row, "RewardGroupKey"), reward_no, ContentsRewardType.InGameTimeReward, REWARD_REASON.InGameTimeReward);
						}
						SendReward(reward_no, ContentsRewardType.InGameTimeReward);
						state.Save();
					}
					return true;
				}
			case fcPacketType.Packet_EventContentsInfoListReq:
				{
					List<PlayerState.EventData> running = RunningEvents(state.ContentsEvents);
					Send(fcPacketType.Packet_EventContentsInfoListAck, w =>
					{
						for (int i = 0; i < 15; i++)
						{
							WriteEvent(w, i < running.Count ? running[i] : new PlayerState.EventData());
						}
					});
					return true;
				}
			case fcPacketType.Packet_EventDungeonInfoListReq:
				{
					List<PlayerState.EventData> running = RunningEvents(state.EventDungeons);
					Send(fcPacketType.Packet_EventDungeonInfoListAck, w =>
					{
						for (int i = 0; i < 15; i++)
						{
							WriteEvent(w, i < running.Count ? running[i] : new PlayerState.EventData());
						}
						w.Write((byte)Math.Min(15, running.Count));
						w.Write((byte)3);
					});
					return true;
				}
			case fcPacketType.Packet_ChangeNickNameReq:
				{
					r.ReadByte();
					string name = ReadChars(r, 21).Trim();
					byte result = NameResult(state, name);
					if (result == 0)
					{
						_player.Nickname = name;
						state.Save();
					}
					Send(fcPacketType.Packet_ChangeNickNameAck, w => { w.Write(result); WriteChars(w, name, 21); });
					return true;
				}
			case fcPacketType.Packet_UseChangeNickNameItemReq:
				{
					r.ReadByte();
					string name = ReadChars(r, 21).Trim();
					ulong item_no = r.ReadUInt64();
					int item_key = CellInt(SheetRows("OtherData").Find(row => row["Name"] == "UserName_ChangeItem"), "Int1");
					PlayerState.ItemData item = _player.Items.Find(i => i.SerialNo == item_no && i.Key == item_key && i.Count > 0);
					// CHANGE_NICK_NAME_ACK_TYPE: 2 cost not sufficient.
					byte result = item == null ? (byte)2 : NameResult(state, name);
					if (result == 0)
					{
						item.Count--;
						_player.Nickname = name;
						state.Save();
					}
					Send(fcPacketType.Packet_UseChangeNickNameItemAck, w => { w.Write(result); WriteChars(w, name, 21); w.Write(item_no); w.Write(item != null ? item.Count : 0u); });
					return true;
				}
			case fcPacketType.Packet_UseCouponReq:
				{
					string code = ReadChars(r, 17).Trim();
					PlayerState.CouponData coupon = state.Coupons.Find(c => string.Equals(c.Code, code, StringComparison.OrdinalIgnoreCase));
					// UI_Coupon_Fail1: no such code, UI_Coupon_Fail2: already used.
					byte result = (byte)(coupon == null ? 1 : coupon.UsedBy.Contains(_player.PlayerNo) ? 2 : 0);
					Send(fcPacketType.Packet_UseCouponAck, w => w.Write(result));
					if (result == 0)
					{
						coupon.UsedBy.Add(_player.PlayerNo);
						uint reward_no = NewRewardNo();
						GrantRewardGroup(coupon.RewardGroupKey, reward_no, ContentsRewardType.Coupon, REWARD_REASON.UseCoupon);
						SendReward(reward_no, ContentsRewardType.Coupon);
						state.Save();
					}
					return true;
				}
		}
		return false;
	}

	/// <summary>
	/// Today's play time: a new day starts it again with no rewards taken.
	/// </summary>
	PlayerState.PlayTimeData PlayTimeToday()
	{
		PlayerState.PlayTimeData play = _player.PlayTime;
		string today = DateTime.Today.ToString("yyyy-MM-dd");
		if (play.Date != today)
		{
			play.Date = today;
			play.Start = DateTime.Now;
			play.Taken = new List<bool> { false, false, false, false };
		}
		return play;
	}

	/// <summary>
	/// An InGameTimeRewardInfo ack: the seconds played today (counted from now on by the client),
	/// the day's end and the taken flags, with the indexes just received marked taken.
	/// </summary>
	void SendPlayTime(fcPacketType type, byte result, List<int> receive = null)
	{
		PlayerState.PlayTimeData play = PlayTimeToday();
		if (receive != null)
		{
			receive.ForEach(i => play.Taken[i - 1] = true);
		}
		Send(type, w =>
		{
			w.Write(result);
			w.Write(0L);
			w.Write(SecondsToMidnight());
			w.Write((int)(DateTime.Now - play.Start).TotalSeconds);
			play.Taken.ForEach(taken => w.Write(taken));
		});
	}

	/// <summary>
	/// A new name's result (CHANGE_NICK_NAME_ACK_TYPE): 0 success, 1 taken by another player, 3 unusable.
	/// </summary>
	byte NameResult(PlayerState state, string name)
	{
		if (name.Length == 0 || name.StartsWith("#"))
		{
			return 3;
		}
		return (byte)(state.Players.Exists(p => p != _player && p.Nickname == name) ? 1 : 0);
	}
}
