/*
 * Starting a battle and starting the next one. Each request writes its settings, and each reply
 * reads a result byte first, then stage_key and further state. The next-battle pair carries fewer
 * fields than the first-start pair, so the two layouts cannot be swapped for each other.
 */
using UnityEngine;
internal class fcPacket_StartBattleReq : fcPacketBase_Req
{
	public ushort stage_key;
	public bool is_restart;
	public bool is_auto_play;
	public byte hero_deck_index;
	public byte preset_index;
	public byte battle_speed_type;
	public fcPacket_StartBattleReq( )
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_StartBattleReq; }
	}
	
	/// <summary>
	/// Written in declaration order. hero_deck_index, preset_index and battle_speed_type are single
	/// bytes, so each is limited to 0 through 255.
	/// </summary>
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, stage_key );
		Serialize( ref stream, is_restart );
		Serialize( ref stream, is_auto_play );
		Serialize( ref stream, hero_deck_index );
		Serialize( ref stream, preset_index );
		Serialize( ref stream, battle_speed_type );
	}
	
}
public class fcPacket_StartBattleAck: fcPacketBase_Ack
{
	public byte result;
	public ushort stage_key;
    public bool is_restart;

	public byte create_golden_frog;
	public byte current_wave_index;
	public byte battle_speed_type;
	public fcPacket_StartBattleAck( )
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_StartBattleAck; }
	}

	/// <summary>
	/// After result, reads stage_key, is_restart, create_golden_frog, current_wave_index and
	/// battle_speed_type in that order.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		//result
		Deserialize( ref stream, ref result );
		Deserialize( ref stream, ref stage_key );
		Deserialize( ref stream, ref is_restart );
		Deserialize( ref stream, ref create_golden_frog );
		Deserialize( ref stream, ref current_wave_index );
		Deserialize( ref stream, ref battle_speed_type );
	}
	
}


internal class fcPacket_NextStartBattleReq : fcPacketBase_Req
{
	public ushort stage_key;
	public bool is_auto_play;
	public byte hero_deck_index;
	public fcPacket_NextStartBattleReq( )
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_NextStartBattleReq; }
	}
	
	/// <summary>
	/// Unlike fcPacket_StartBattleReq, this writes no is_restart, preset_index or
	/// battle_speed_type.
	/// </summary>
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, stage_key );
		Serialize( ref stream, is_auto_play );
		Serialize( ref stream, hero_deck_index );
	}
	
}
public class fcPacket_NextStartBattleAck: fcPacketBase_Ack
{
	public byte result;
	public ushort stage_key;

	public byte create_golden_frog;
	public fcPacket_NextStartBattleAck( )
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_NextStartBattleAck; }
	}
	
	/// <summary>
	/// Reads only result, stage_key and create_golden_frog, with no wave index or speed.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		//result
		Deserialize( ref stream, ref result );
		Deserialize( ref stream, ref stage_key );
		Deserialize( ref stream, ref create_golden_frog );
	}
	
}
