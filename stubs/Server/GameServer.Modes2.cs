// Stand-in for the game server: the region rewards, repeat battles, hero story, guild battle, time leap, training and event dungeon requests, answered from the player state.
using System;
using System.Collections.Generic;
using System.IO;

public partial class GameServer
{
	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushModes2(PlayerState state)
	{
	}

	bool HandleModes2(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_GetRegionRewardInfoListReq:
				Send(fcPacketType.Packet_GetRegionRewardInfoListAck, w =>
				{
					w.Write(SecondsToMidnight());
					for (int i = 0; i < 28; i++)
					{
						WriteRegionReward(w, i < _player.RegionRewards.Count ? _player.RegionRewards[i] : new PlayerState.RegionRewardData());
					}
				});
				return true;
			case fcPacketType.Packet_GetRegionRewardReq:
				GetRegionReward(r.ReadByte(), r.ReadByte(), state);
				return true;
			case fcPacketType.Packet_RepeatBattleReq:
				{
					PlayerState.RepeatBattleData repeat = _player.RepeatBattle;
					repeat.Type = r.ReadByte();
					repeat.Count = r.ReadUInt16();
					repeat.StageKey = r.ReadUInt16();
					state.Save();
					SendRepeatBattle();
					return true;
				}
		}
		return false;
	}

	static void WriteRegionReward(BinaryWriter w, PlayerState.RegionRewardData reward)
	{
		w.Write(reward.Continent);
		w.Write(reward.Region);
		w.Write(reward.Point);
		w.Write(reward.CompleteCount);
	}

	/// <summary>
	/// The difficulty whose region rewards the player gets: the record's difficulty once it is
	/// cleared, else the one below it.
	/// </summary>
	int RewardDifficulty(byte continent)
	{
		PlayerState.RecordData record = _player.StageRecords.Find(rec => rec.Continent == continent);
		return record == null ? 0 : record.Clear ? record.Difficulty : record.Difficulty - 1;
	}

	static int OtherDataListParam(string type, int param1)
	{
		return CellInt(SheetRows("OtherDataList").Find(row => row["Type"] == type && CellInt(row, "Param1") == param1), "Param2");
	}

	/// <summary>
	/// GetRegionRewardReq: the region's next reward (RegionRewardGoalPoint of the count taken plus
	/// one, at most RegionRewardNum of the difficulty a day) once its points reach the goal; the
	/// RegionReward row's group of that level is granted and shown by a RewardAck of RegionReward.
	/// </summary>
	void GetRegionReward(byte continent, byte region, PlayerState state)
	{
		PlayerState.RegionRewardData reward = _player.RegionRewards.Find(rr => rr.Continent == continent && rr.Region == region) ?? new PlayerState.RegionRewardData { Continent = continent, Region = region };
		int level = reward.CompleteCount + 1;
		int difficulty = RewardDifficulty(continent);
		int goal = OtherDataListParam("RegionRewardGoalPoint", level);
		Dictionary<string, string> row = SheetRows("RegionReward").Find(rr => CellInt(rr, "ContinentGroupKey") == continent && CellInt(rr, "RegionKey") == region && CellInt(rr, "Difficulty") == difficulty);
		byte result = goal == 0 || level > OtherDataListParam("RegionRewardNum", difficulty) || reward.Point < goal || row == null ? (byte)101 : (byte)0;
		if (result == 0)
		{
			reward.CompleteCount++;
			if (!_player.RegionRewards.Contains(reward))
			{
				_player.RegionRewards.Add(reward);
			}
		}
		Send(fcPacketType.Packet_GetRegionRewardAck, w => { w.Write(result); WriteRegionReward(w, reward); });
		if (result != 0)
		{
			return;
		}
		uint reward_no = NewRewardNo();
		GrantRewardGroup(CellInt(row, "RegionRewardGroupKey_" + (level - 1)), reward_no, ContentsRewardType.RegionReward, REWARD_REASON.RegionReward);
		SendReward(reward_no, ContentsRewardType.RegionReward);
		state.Save();
	}

	void SendRepeatBattle()
	{
		PlayerState.RepeatBattleData repeat = _player.RepeatBattle;
		Send(fcPacketType.Packet_RepeatBattleAck, w => { w.Write((byte)0); w.Write(repeat.Type); w.Write(repeat.Count); w.Write(repeat.StageKey); });
	}

	/// <summary>
	/// A battle of the stage being repeated starts: a repeat of a number of runs counts one down.
	/// </summary>
	void CountRepeatBattle(ushort stage_key)
	{
		PlayerState.RepeatBattleData repeat = _player.RepeatBattle;
		if (repeat.Type == (byte)REPEATE_BATTLE_TYPE.CustomCount && repeat.StageKey == stage_key && repeat.Count > 0)
		{
			repeat.Count--;
			SendRepeatBattle();
		}
	}
}
