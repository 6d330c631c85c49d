/*
 * Request and acknowledgement packets for starting, continuing and finishing an adventure, and for
 * setting and getting its hero deck and stage info. Each request's _PacketToByte writes its fields
 * in the order of its calls, and each acknowledgement's _ByteToPacket reads them back the same
 * way. That call order is the byte layout, so it must match the other end of the connection.
 */
using UnityEngine;

public class fcPacket_StartAdventureReq : fcPacketBase_Req
{
	public ushort		_stage_key;
	public bool			_is_auto_play;
	public byte			_preset_index;
	public byte			_battle_speed_type;


	public override fcPacketType type { get { return fcPacketType.Packet_StartAdventureReq; } }


	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, _stage_key );
		Serialize( ref stream, _is_auto_play );
		Serialize( ref stream, _preset_index );
		Serialize( ref stream, _battle_speed_type );
	}
}

public class fcPacket_StartAdventureAck : fcPacketBase_Ack
{
	public byte			_result;
	public ushort		_stage_key;
	public byte			_current_wave_index;
	public byte			_battle_speed_type;


	public override fcPacketType type { get { return fcPacketType.Packet_StartAdventureAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// The result byte leads, followed by the stage key, wave index and speed type. Reading in
		// any other order would misassign every later field.
		Deserialize( ref stream, ref _result );
		Deserialize( ref stream, ref _stage_key );
		Deserialize( ref stream, ref _current_wave_index );
		Deserialize( ref stream, ref _battle_speed_type );
	}
}


public class fcPacket_FinishAdventureAck : fcPacketBase_Ack
{
	public byte			_finish_result;


	public override fcPacketType type { get { return fcPacketType.Packet_FinishAdventureAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _finish_result );
	}
}

public class fcPacket_ContinueAdventureReq : fcPacketBase_Req
{
	public ushort		_stage_key;
	public bool			_is_auto_play;
	public byte			_hero_deck_index;


	public override fcPacketType type { get { return fcPacketType.Packet_ContinueAdventureReq; } }


	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, _stage_key );
		// Unlike the start request, this one sends a deck index in place of a preset index, and no
		// speed type.
		Serialize( ref stream, _is_auto_play );
		Serialize( ref stream, _hero_deck_index );
	}
}

public class fcPacket_ContinueAdventureAck : fcPacketBase_Ack
{
	public byte			_result;
	public ushort		_stage_key;


	public override fcPacketType type { get { return fcPacketType.Packet_ContinueAdventureAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _result );
		Deserialize( ref stream, ref _stage_key );
	}
}

class fcPacket_SetAdventureDeckInfoReq : fcPacketBase_Req
{
	/// <summary>
	/// Fixed at ten slots. The whole array goes to Serialize, so unused slots are sent with
	/// whatever they hold, which is 0 by default.
	/// </summary>
	public ulong[]			hero_no_list = new ulong[ 10 ];


	public override fcPacketType type { get { return fcPacketType.Packet_SetAdventureDeckInfoReq; } }


	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, hero_no_list );
	}
}

public class fcPacket_SetAdventureDeckInfoAck : fcPacketBase_Ack
{
	public byte				result;


	public override fcPacketType type { get { return fcPacketType.Packet_SetAdventureDeckInfoAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
	}
}


public class fcPacket_GetAdventureDeckInfoAck : fcPacketBase_Ack
{
	public ulong[]		hero_no_list = new ulong[ 10 ];


	public override fcPacketType type { get { return fcPacketType.Packet_GetAdventureDeckInfoAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref hero_no_list );
	}
}


public class fcPacket_GetAdventureInfoListAck : fcPacketBase_Ack
{
	public AdventureInfo[]		adventure_info = new AdventureInfo[ 7 ];


	public override fcPacketType type { get { return fcPacketType.Packet_GetAdventureInfoListAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// Exactly seven records are read in a row, each into a fresh AdventureInfo. The array
		// starts with seven null slots, and this loop fills them.
		for( int i = 0; i < 7; ++i )
		{
			adventure_info[i] = new AdventureInfo();
			adventure_info[i].Deserialize( ref stream );
		}
	}
}


public class fcPacket_SetAdventureInfoAck : fcPacketBase_Ack
{
	public byte				result;
	public AdventureInfo	adventure_info = new AdventureInfo();


	public override fcPacketType type { get { return fcPacketType.Packet_SetAdventureInfoAck; } }


	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
		// The result byte comes first, then the nested record reads its own fields from the same
		// stream position.
		adventure_info.Deserialize( ref stream );
	}
}
