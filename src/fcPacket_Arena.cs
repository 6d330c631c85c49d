/*
 * Arena packets: fetching info, rewards, enemy lists and history, inspecting and choosing an enemy
 * deck, starting a match, rank swaps and saving the arena hero deck. Requests with nothing to send
 * have empty _PacketToByte bodies, and the rest write their fields in the order of their calls.
 * Acknowledgements read fields in order. Nested records such as ArenaEnemyRankInfo and
 * ArenaEnemyDeck read their own parts from the same stream, one after another. List replies read a
 * fixed count of five records.
 */
using UnityEngine;

class fcPacket_GetArenaInfoReq : fcPacketBase_Req
{
	public override fcPacketType type { get { return fcPacketType.Packet_GetArenaInfoReq; } }


	/// <summary>
	/// Writes no fields of its own, so this request carries nothing beyond what the base class
	/// adds.
	/// </summary>
	protected override void _PacketToByte( ref fcByteStream stream )
	{
	}
}

public class fcPacket_GetArenaRewardInfoAck : fcPacketBase_Ack
{
	public uint _reward_carat;
	public uint _ranking;
	public byte _is_down_ranking;


	public override fcPacketType type { get { return fcPacketType.Packet_GetArenaRewardInfoAck; } }


	/// <summary>
	/// Reads the reward, the ranking and then the down-ranking flag. The flag is a raw byte rather
	/// than a bool, so its value is kept as received.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _reward_carat );
		Deserialize( ref stream, ref _ranking );
		Deserialize( ref stream, ref _is_down_ranking );
	}
}


class fcPacket_GetArenaAttackEnemyListReq : fcPacketBase_Req
{
	public override fcPacketType type { get { return fcPacketType.Packet_GetArenaAttackEnemyListReq; } }


	protected override void _PacketToByte( ref fcByteStream stream )
	{
	}
}

public class fcPacket_GetArenaAttackEnemyListAck : fcPacketBase_Ack
{
	/// <summary>
	/// Five slots are allocated here but stay null until _ByteToPacket creates each record.
	/// </summary>
	public ArenaEnemyRankInfo[] _rank_info = new ArenaEnemyRankInfo[ 5 ];


	public override fcPacketType type { get { return fcPacketType.Packet_GetArenaAttackEnemyListAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// Exactly five rank records are read in a row, each into a new object that fills one of
		// the array's slots.
		for( int i = 0; i < 5; ++i )
		{
			_rank_info[ i ] = new ArenaEnemyRankInfo();
			_rank_info[ i ].Deserialize( ref stream );
		}
	}
}

public class fcPacket_ChangeArenaEnemyAck : fcPacketBase_Ack
{
	public byte _enemy_deck_index;
	public ArenaEnemyRankInfo _rank_info = new ArenaEnemyRankInfo();


	public override fcPacketType type { get { return fcPacketType.Packet_ChangeArenaEnemyAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _enemy_deck_index );
		_rank_info.Deserialize( ref stream );
	}
}


class fcPacket_GetArenaAttackEnemyInfoReq : fcPacketBase_Req
{
	public byte enemy_deck_index;


	public override fcPacketType type { get { return fcPacketType.Packet_GetArenaAttackEnemyInfoReq; } }


	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, enemy_deck_index );
	}
}

public class fcPacket_GetArenaAttackEnemyInfoAck : fcPacketBase_Ack
{
	public byte result;

	public ulong enemy_player_no;
	public byte enemy_deck_index;
	public uint enemy_deck_score;
	public byte enemy_is_playing_battle;

	/// <summary>
	/// Created up front so _ByteToPacket can read into this same instance on each decode.
	/// </summary>
	public ArenaEnemyDeck _arena_enemy_deck = new ArenaEnemyDeck();


	public override fcPacketType type { get { return fcPacketType.Packet_GetArenaAttackEnemyInfoAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// The remaining fields are read whatever result holds, so the stream must carry them on
		// every reply.
		Deserialize( ref stream, ref result );

		Deserialize( ref stream, ref enemy_player_no );
		Deserialize( ref stream, ref enemy_deck_index );
		Deserialize( ref stream, ref enemy_deck_score );
		Deserialize( ref stream, ref enemy_is_playing_battle );
		_arena_enemy_deck.Deserialize( ref stream);
	}
}


class fcPacket_StartArenaReq : fcPacketBase_Req
{
	public bool is_auto_play;
	public byte selected_enemy_deck_index;
	public byte battle_speed_type;


	public override fcPacketType type { get { return fcPacketType.Packet_StartArenaReq; } }


	protected override void _PacketToByte( ref fcByteStream stream )
	{
		// The field order here, flag then enemy index then speed, is the byte order sent.
		Serialize( ref stream, is_auto_play );
		Serialize( ref stream, selected_enemy_deck_index );
		Serialize( ref stream, battle_speed_type );
	}
}

public class fcPacket_StartArenaAck : fcPacketBase_Ack
{
	public byte result;

	public ushort stage_key;
	public float player_spawn_wait_time_sec;
	public float enemy_spawn_wait_time_sec;
	public byte battle_speed_type;


	public override fcPacketType type { get { return fcPacketType.Packet_StartArenaAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );

		Deserialize( ref stream, ref stage_key );
		Deserialize( ref stream, ref player_spawn_wait_time_sec );
		Deserialize( ref stream, ref enemy_spawn_wait_time_sec );
		Deserialize( ref stream, ref battle_speed_type );
	}
}

public class fcPacket_ArenaRankSwapAck : fcPacketBase_Ack
{
	public int before_rank;
	public int after_rank;


	public override fcPacketType type { get { return fcPacketType.Packet_ArenaRankSwapAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// Two ints, read before then after. Swapping the calls would swap the two ranks.
		Deserialize( ref stream, ref before_rank );
		Deserialize( ref stream, ref after_rank );
	}
}

class fcPacket_ReceiveArenaRewardReq : fcPacketBase_Req
{
	public override fcPacketType type { get { return fcPacketType.Packet_ReceiveArenaRewardReq; } }


	protected override void _PacketToByte( ref fcByteStream stream )
	{
	}
}

public class fcPacket_ReceiveArenaRewardAck : fcPacketBase_Ack
{
	public byte result;
	public uint result_reward_carat;


	public override fcPacketType type { get { return fcPacketType.Packet_ReceiveArenaRewardAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
		Deserialize( ref stream, ref result_reward_carat );
	}
}


class fcPacket_GetArenaHistoryReq : fcPacketBase_Req
{
	public override fcPacketType type { get { return fcPacketType.Packet_GetArenaHistoryReq; } }


	protected override void _PacketToByte( ref fcByteStream stream )
	{
	}
}

public class fcPacket_GetArenaHistoryAck : fcPacketBase_Ack
{
	public ArenaEnemyRankInfo[] arena_enemy_history_info = new ArenaEnemyRankInfo[ 5 ];


	public override fcPacketType type { get { return fcPacketType.Packet_GetArenaHistoryAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// The same five-record read as the enemy list, with one ArenaEnemyRankInfo for each
		// history entry.
		for( int i = 0; i < 5; ++i )
		{
			arena_enemy_history_info[ i ] = new ArenaEnemyRankInfo();
			arena_enemy_history_info[ i ].Deserialize( ref stream );
		}
	}
}

public class fcPacket_GetArenaEnemyRankInfoAck : fcPacketBase_Ack
{
	public ArenaEnemyRankInfo arena_enemy_rank_info = new ArenaEnemyRankInfo();
	public ArenaEnemyDeck arena_enemy_deck = new ArenaEnemyDeck();


	public override fcPacketType type { get { return fcPacketType.Packet_GetArenaEnemyRankInfoAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// The rank record is read in full before the deck, since the two follow one another in the
		// stream.
		arena_enemy_rank_info.Deserialize( ref stream );
		arena_enemy_deck.Deserialize( ref stream );
	}
}

class fcPacket_SetArenaDeckInfoReq : fcPacketBase_Req
{
	/// <summary>
	/// Ten hero numbers, sent as one whole array however many slots hold heroes.
	/// </summary>
	public ulong[] hero_no_list = new ulong[ 10 ];


	public override fcPacketType type { get { return fcPacketType.Packet_SetArenaDeckInfoReq; } }


	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, hero_no_list );
	}
}


public class fcPacket_SetArenaDeckInfoAck : fcPacketBase_Ack
{
	public byte result;


	public override fcPacketType type { get { return fcPacketType.Packet_SetArenaDeckInfoAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
	}
}
