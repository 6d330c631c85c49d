/*
 * Starts a battle with a buddy player. The request writes buddy_player_no and battle_speed_type;
 * the reply reads result, stage_key, two spawn wait times in seconds and battle_speed_type.
 */
using UnityEngine;
public class fcPacket_StartBattleBuddyReq: fcPacketBase_Req
{
    public ulong buddy_player_no;
	public byte battle_speed_type;

    public fcPacket_StartBattleBuddyReq( )
	{
	}

	public override fcPacketType type
	{
        get { return fcPacketType.Packet_StartBattleBuddyReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
        Serialize(ref stream, buddy_player_no);
		Serialize(ref stream, battle_speed_type);
	}
}

public class fcPacket_StartBattleBuddyAck: fcPacketBase_Ack
{
	public byte result;
	public ushort stage_key;
	public float player_spawn_wait_time_sec;
	public float enemy_spawn_wait_time_sec;

	public byte battle_speed_type;
	public fcPacket_StartBattleBuddyAck( )
	{
	}
	
	public override fcPacketType type
	{
        get { return fcPacketType.Packet_StartBattleBuddyAck; }
	}

	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		//result
		Deserialize( ref stream, ref result );
		Deserialize( ref stream, ref stage_key );
		// The player spawn wait time is read before the enemy one; both are floats given in
		// seconds.
		Deserialize( ref stream, ref player_spawn_wait_time_sec );
		Deserialize( ref stream, ref enemy_spawn_wait_time_sec );
		Deserialize( ref stream, ref battle_speed_type );


	}
}
