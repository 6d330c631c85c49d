/*
 * Decodes a result byte followed by thirty UInt64 hero numbers. The result must be read first
 * because the array starts at the next byte.
 */
using System;

public class fcPacket_SetHeroDefenseDeckAck : fcPacketBase_Ack
{
	public byte result;
	
	public UInt64[] hero_no_list = new UInt64[30];
	
	
	
	public fcPacket_SetHeroDefenseDeckAck()
	{
		
	}
	
	#region abstract
	
	public override fcPacketType type { get { return (fcPacketType.Packet_SetHeroDefenseDeckAck); } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		this.Deserialize(ref stream, ref this.result);
		this.Deserialize(ref stream, ref this.hero_no_list);
		
	}
	#endregion
	
}
