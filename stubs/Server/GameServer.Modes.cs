// Stand-in for the game server: the battle-mode requests (adventure, outpost, arena, world boss, region and notorious boss, hot-time and event dungeons, training, time leap, guild battle, hero story), answered from the player state.
using System;
using System.Collections.Generic;
using System.IO;

public partial class GameServer
{
	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushModes(PlayerState state)
	{
		PlayerState.PlayerData p = _player;
		Send(fcPacketType.Packet_GetAdventureInfoListAck, w =>
		{
			for (int i = 0; i < 7; i++)
			{
				w.Write(i < p.Adventures.Count ? p.Adventures[i].Region : (byte)0);
				w.Write(i < p.Adventures.Count ? p.Adventures[i].Level : (byte)0);
			}
		});
		Send(fcPacketType.Packet_GetAdventureDeckInfoAck, w => WriteDeck(w, p.AdventureDeck, 10));
		SendStamina(STAMINA_OUTPOST, p.Outpost.Tickets);
	}

	bool HandleModes(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_StartAdventureReq:
				StartAdventure(r, state);
				return true;
			case fcPacketType.Packet_GetOutpostInfoReq:
				Send(fcPacketType.Packet_GetOutpostInfoAck, w => WriteOutpostInfo(w, state));
				return true;
			case fcPacketType.Packet_StartOutpostReq:
				StartOutpost(r, state);
				return true;
		}
		return false;
	}

	static void WriteDeck(BinaryWriter w, List<ulong> deck, int size)
	{
		for (int i = 0; i < size; i++)
		{
			w.Write(i < deck.Count ? deck[i] : 0UL);
		}
	}

	/// <summary>
	/// The heroes of a deck (hero numbers the player has), as fighters of team A.
	/// </summary>
	List<Fighter> DeckFighters(List<ulong> deck)
	{
		List<PlayerState.HeroData> heroes = new List<PlayerState.HeroData>();
		foreach (ulong no in deck)
		{
			PlayerState.HeroData hero = _player.Heroes.Find(h => h.HeroNo == no && no != 0);
			if (hero != null)
			{
				heroes.Add(hero);
			}
		}
		return Fighters(heroes);
	}

	const byte STAMINA_ARENA = 0, STAMINA_OUTPOST = 1, STAMINA_NORMAL = 3, STAMINA_WORLD_BOSS = 5;

	/// <summary>
	/// GetStaminaByTypeAck: the stamina of one type (the STAMINA_TYPE numbers above) after a change.
	/// </summary>
	void SendStamina(byte type, uint stamina)
	{
		Send(fcPacketType.Packet_GetStaminaByTypeAck, w => { w.Write((byte)0); w.Write(type); w.Write(stamina); w.Write(0L); });
	}

	/// <summary>
	/// StartAdventureReq: a step of a region opens once the step before it is cleared; it costs its
	/// stamina. A win raises the region's cleared step (SetAdventureInfoAck) and ends with
	/// FinishAdventureAck.
	/// </summary>
	void StartAdventure(BinaryReader r, PlayerState state)
	{
		ushort stage_key = r.ReadUInt16();
		r.ReadBoolean();
		r.ReadByte();
		byte speed = r.ReadByte();
		PlayerState.StageData stage = state.FindModeStage(stage_key);
		PlayerState.AdventureData record = stage == null ? null : _player.Adventures.Find(a => a.Region == stage.Region);
		int cleared = record == null ? 0 : record.Level;
		byte result = stage == null || stage.Type != "Adventure" || stage.Step > cleared + 1 ? (byte)100 : _player.Stamina < stage.Stamina ? (byte)101 : (byte)0;
		_battle_no++;
		Send(fcPacketType.Packet_StartAdventureAck, w => { w.Write(result); w.Write(stage_key); w.Write((byte)0); w.Write(speed); });
		if (result != 0)
		{
			return;
		}
		_player.Stamina -= stage.Stamina;
		state.Save();
		SendStamina(STAMINA_NORMAL, _player.Stamina);
		SetUpRoom(MonsterBattle(stage, DeckFighters(_player.AdventureDeck), () =>
		{
			stage.ClearCount++;
			if (record == null)
			{
				record = new PlayerState.AdventureData { Region = stage.Region };
				_player.Adventures.Add(record);
			}
			record.Level = Math.Max(record.Level, stage.Step);
			Send(fcPacketType.Packet_SetAdventureInfoAck, w => { w.Write((byte)0); w.Write(record.Region); w.Write(record.Level); });
			Send(fcPacketType.Packet_FinishAdventureAck, w => w.Write((byte)0));
		}));
	}

	static byte Today()
	{
		return (byte)DateTime.Now.DayOfWeek;
	}

	/// <summary>
	/// The heroes of a party deck (GetHeroDeckListAck sends the player's first five as deck 1).
	/// </summary>
	List<Fighter> PartyFighters()
	{
		return Fighters(_player.Heroes.GetRange(0, Math.Min(5, _player.Heroes.Count)));
	}

	/// <summary>
	/// OutpostInfo: best step, best score, rank among the players of the state by best score, best
	/// clear time, today's weekday.
	/// </summary>
	void WriteOutpostInfo(BinaryWriter w, PlayerState state)
	{
		PlayerState.OutpostData o = _player.Outpost;
		w.Write(o.ClearStep);
		w.Write(o.Point);
		w.Write(o.Point == 0 ? 0 : 1 + state.Players.FindAll(p => p != _player && p.Outpost.Point > o.Point).Count);
		w.Write(o.ClearTimeSec);
		w.Write(Today());
	}

	/// <summary>
	/// StartOutpostReq: costs one outpost ticket; a continued run starts at the step reached before,
	/// otherwise at step 1. The fight clears that step (ClearOutpostStepAck); FinishOutpostAck carries
	/// the step and time points and the best record kept.
	/// </summary>
	void StartOutpost(BinaryReader r, PlayerState state)
	{
		ushort stage_key = r.ReadUInt16();
		bool is_restart = r.ReadBoolean();
		r.ReadBoolean();
		r.ReadByte();
		bool is_continue = r.ReadBoolean();
		r.ReadByte();
		byte speed = r.ReadByte();
		PlayerState.StageData stage = state.FindModeStage(stage_key);
		PlayerState.OutpostData o = _player.Outpost;
		byte result = stage == null || stage.Type != "Outpost" || o.Tickets < 1 ? (byte)1 : (byte)0;
		_battle_no++;
		Send(fcPacketType.Packet_StartOutpostAck, w => { w.Write(result); w.Write(stage_key); w.Write(is_restart); w.Write(Today()); w.Write(speed); });
		if (result != 0)
		{
			return;
		}
		o.Tickets--;
		state.Save();
		SendStamina(STAMINA_OUTPOST, o.Tickets);
		int step = is_continue && o.ClearStep > 0 ? o.ClearStep : 1;
		DateTime start = DateTime.Now;
		SetUpRoom(MonsterBattle(stage, PartyFighters(), () =>
		{
			int battle_time = (int)(DateTime.Now - start).TotalSeconds;
			int step_point = stage.Point * step;
			int time_point = Math.Max(0, stage.TimeLimit - battle_time) * 2;
			stage.ClearCount++;
			if (step_point + time_point > o.Point)
			{
				o.Point = step_point + time_point;
				o.ClearTimeSec = battle_time;
			}
			o.ClearStep = (byte)Math.Max(o.ClearStep, step);
			Send(fcPacketType.Packet_FinishOutpostAck, w =>
			{
				w.Write((byte)0);
				WriteOutpostInfo(w, state);
				w.Write(step_point);
				w.Write(time_point);
				w.Write(battle_time);
			});
		}));
		Send(fcPacketType.Packet_ClearOutpostStepAck, w => { w.Write(step - 1); w.Write(stage.Point * (step - 1)); });
	}
}
