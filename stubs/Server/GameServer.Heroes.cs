// Stand-in for the game server: the hero requests, answered from the player state.
using System;
using System.IO;

public partial class GameServer
{
	const int DECK_COUNT = 5;
	const int DECK_SLOTS = 5;

	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushHeroes(PlayerState state)
	{
		Send(fcPacketType.Packet_GetHeroDeckListAck, w =>
		{
			for (int d = 0; d < DECK_COUNT; d++)
			{
				for (int i = 0; i < DECK_SLOTS; i++)
				{
					w.Write(HeroDeck(d)[i]);
				}
			}
		});
	}

	/// <summary>
	/// A normal deck as saved; a player who never saved one fights with the first heroes in deck 1.
	/// </summary>
	ulong[] HeroDeck(int index)
	{
		PlayerState.PlayerData p = _player;
		while (p.HeroDecks.Count < DECK_COUNT)
		{
			ulong[] deck = new ulong[DECK_SLOTS];
			for (int i = 0; p.HeroDecks.Count == 0 && i < DECK_SLOTS && i < p.Heroes.Count; i++)
			{
				deck[i] = p.Heroes[i].HeroNo;
			}
			p.HeroDecks.Add(deck);
		}
		return p.HeroDecks[index];
	}

	bool HandleHeroes(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_SetHeroDeckReq:
				{
					byte deck_type = r.ReadByte();
					ulong[] heroes = new ulong[DECK_SLOTS];
					for (int i = 0; i < DECK_SLOTS; i++)
					{
						heroes[i] = r.ReadUInt64();
					}
					bool ok = deck_type < DECK_COUNT && Array.TrueForAll(heroes, no => no == 0 || _player.Heroes.Exists(h => h.HeroNo == no));
					if (ok)
					{
						heroes.CopyTo(HeroDeck(deck_type), 0);
						state.Save();
					}
					Send(fcPacketType.Packet_SetHeroDeckAck, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(deck_type); });
					return true;
				}
		}
		return false;
	}
}
