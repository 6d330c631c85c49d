// Stand-in for the game server: the minimap events of the mission map (MinimapEvent rows the player's level allows) and their claim, which grants the event's reward group and sets when it comes back.
using System;
using System.Collections.Generic;
using System.IO;

public partial class GameServer
{
	/// <summary>
	/// Pushed after a good CheckLogin: each map spot (ObjectIndex) with the highest MinimapEvent row the
	/// player's level allows; a spot first seen starts now, a claimed one when it was set to come back.
	/// </summary>
	void PushMinimap(PlayerState state)
	{
		long now = DateTimeOffset.Now.ToUnixTimeSeconds();
		List<Dictionary<string, string>> rows = SheetRows("MinimapEvent").FindAll(row => CellInt(row, "PlayerLevel") <= _player.Level);
		rows.Sort((a, b) => CellInt(a, "PlayerLevel").CompareTo(CellInt(b, "PlayerLevel")));
		foreach (Dictionary<string, string> row in rows)
		{
			PlayerState.MinimapEventData kept = _player.MinimapEvents.Find(e => e.Index == CellInt(row, "ObjectIndex"));
			if (kept == null)
			{
				kept = new PlayerState.MinimapEventData { Index = CellInt(row, "ObjectIndex"), StartTime = now };
				_player.MinimapEvents.Add(kept);
			}
			kept.Key = CellInt(row, "Key");
		}
		state.Save();
		SendList(fcPacketType.Packet_GetMinimapEventInfoListAck, _player.MinimapEvents.FindAll(e => rows.Exists(row => CellInt(row, "Key") == e.Key)), 30, (w, e) => WriteMinimapEvent(w, e, now));
	}

	bool HandleMinimap(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_GetMinimapEventRewardReq:
				ClaimMinimapEvent(r.ReadInt32(), r.ReadBoolean());
				break;
			default:
				return false;
		}
		state.Save();
		return true;
	}

	/// <summary>
	/// The event of a spot whose time has come: it comes back AppearTimeMin to AppearTimeMax seconds
	/// later (the answer's start time) and grants its RewardGroupKey_Basic, or RewardGroupKey_Ad for an ad,
	/// closed by a RewardAck of MinimapEvent. Another spot is refused.
	/// </summary>
	void ClaimMinimapEvent(int index, bool is_advertisement)
	{
		long now = DateTimeOffset.Now.ToUnixTimeSeconds();
		PlayerState.MinimapEventData evt = _player.MinimapEvents.Find(e => e.Index == index && e.StartTime <= now) ?? new PlayerState.MinimapEventData { Index = index };
		Dictionary<string, string> row = SheetRow("MinimapEvent", evt.Key);
		if (row != null)
		{
			evt.StartTime = now + s_random.Next(CellInt(row, "AppearTimeMin"), CellInt(row, "AppearTimeMax") + 1);
		}
		Send(fcPacketType.Packet_GetMinimapEventRewardAck, w => { w.Write((byte)(row == null ? 1 : 0)); WriteMinimapEvent(w, evt, now); });
		if (row == null)
		{
			return;
		}
		uint reward_no = NewRewardNo();
		GrantRewardGroup(CellInt(row, is_advertisement ? "RewardGroupKey_Ad" : "RewardGroupKey_Basic"), reward_no, ContentsRewardType.MinimapEvent, is_advertisement ? REWARD_REASON.MinimapEvent_Ad : REWARD_REASON.MinimapEvent);
		SendReward(reward_no, ContentsRewardType.MinimapEvent);
	}

	/// <summary>
	/// MinimapEventInfo: the spot, its row, the first reward of the row's basic group and the seconds until
	/// it starts.
	/// </summary>
	static void WriteMinimapEvent(BinaryWriter w, PlayerState.MinimapEventData e, long now)
	{
		int group = CellInt(SheetRow("MinimapEvent", e.Key), "RewardGroupKey_Basic");
		Dictionary<string, string> reward = SheetRows("Reward").Find(row => group != 0 && CellInt(row, "RewardGroupKey") == group);
		fcE_REWARD_TYPE reward_type;
		Enum.TryParse(reward?["RewardType"], true, out reward_type);
		w.Write(e.Index);
		w.Write(e.Key);
		w.Write((int)reward_type);
		w.Write(CellInt(reward, "RewardKey"));
		w.Write((byte)0);
		w.Write(CellInt(reward, "RewardValue"));
		w.Write(CellInt(reward, "RewardETC"));
		w.Write(Math.Max(0, e.StartTime - now));
	}
}
