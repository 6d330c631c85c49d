/*
 * Packets for the outpost stage mode. They cover a start request and its acknowledgement, an info
 * request and acknowledgement, and received acknowledgements for a queue position, a cleared step
 * and the final result. Acknowledgements that hold an OutpostInfo allocate it up front and let it
 * read its own bytes in place. Every field is read or written in the fixed order of the calls,
 * which is the layout the peer uses.
 */
using UnityEngine;

public class fcPacket_WaitingClientInfoAck : fcPacketBase_Ack
{	
	public ushort	order;		// 내 번호
	
	public fcPacket_WaitingClientInfoAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_WaitingClientInfoAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{	
		Deserialize(ref stream, ref order);				
	}
}
public class fcPacket_StartOutpostReq : fcPacketBase_Req
{
	public ushort	stage_key;
	public bool 	is_restart;
	public bool 	is_auto_play;
	public byte 	hero_deck_index;		
	public bool		continue_step;
	public byte 	preset_index;
	public byte 	battle_speed_type;
	
	public fcPacket_StartOutpostReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_StartOutpostReq; } }
	
	/// <summary>
	/// Seven fields in call order. is_restart and is_auto_play go second and third, continue_step
	/// fifth, and battle_speed_type last. The bools and the byte indexes are interleaved, so a new
	/// field must go where the peer expects it and not simply at the end.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, stage_key);			
		Serialize(ref stream, is_restart);			
		Serialize(ref stream, is_auto_play);	
		Serialize(ref stream, hero_deck_index);	
		Serialize(ref stream, continue_step);			
		Serialize(ref stream, preset_index);		
		Serialize(ref stream, battle_speed_type);
	}
}


public class fcPacket_StartOutpostAck : fcPacketBase_Ack
{	
	public byte 	result;
	public ushort 	stage_key;
	public bool 	is_restart;
	public byte 	wday;
	public byte 	battle_speed_type;
	
	public fcPacket_StartOutpostAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_StartOutpostAck; } }
	
	/// <summary>
	/// stage_key, is_restart and battle_speed_type have the same names and types as in the request.
	/// wday, a byte, sits between is_restart and battle_speed_type.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);				
		Deserialize(ref stream, ref stage_key);				
		Deserialize(ref stream, ref is_restart);			
		Deserialize(ref stream, ref wday);					
		Deserialize(ref stream, ref battle_speed_type);		
	}
}
public class fcPacket_FinishOutpostAck : fcPacketBase_Ack
{
	public byte			finish_result;
	public OutpostInfo	outpostInfo = new OutpostInfo();
	public int 			total_step_point;
	public int			total_time_point;
	public int			battle_time;
	
	public fcPacket_FinishOutpostAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_FinishOutpostAck; } }
	
	/// <summary>
	/// finish_result comes before the nested OutpostInfo, and the three int totals follow it.
	/// OutpostInfo must consume exactly its own bytes for them to line up.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref finish_result);
		outpostInfo.Deserialize(ref stream);				
		Deserialize(ref stream, ref total_step_point);
		Deserialize(ref stream, ref total_time_point);
		Deserialize(ref stream, ref battle_time);
	}
}


public class fcPacket_GetOutpostInfoReq : fcPacketBase_Req
{
	
	
	public fcPacket_GetOutpostInfoReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetOutpostInfoReq; } }
	
	/// <summary>
	/// Writes no payload fields of its own.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		
	}
}
public class fcPacket_GetOutpostInfoAck : fcPacketBase_Ack
{	
	public OutpostInfo	outpostInfo = new OutpostInfo();
	
	public fcPacket_GetOutpostInfoAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetOutpostInfoAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{	
		outpostInfo.Deserialize(ref stream);				
	}
}

public class fcPacket_ClearOutpostStepAck : fcPacketBase_Ack
{	
	public int	step;		
	public int	point;		
	
	public fcPacket_ClearOutpostStepAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_ClearOutpostStepAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{	
		// step and point are both ints, read in that order.
		Deserialize(ref stream, ref step);				
		Deserialize(ref stream, ref point);				
	}
}
