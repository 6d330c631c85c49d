/*
 * Decodes an acknowledgement whose whole payload is one UInt64 hero number.
 */
using System;

public class fcPacket_HeroDefenseNextDeckAck : fcPacketBase_Ack
{
	public UInt64 hero_no;
	
	
	
	public fcPacket_HeroDefenseNextDeckAck()
	{
	}
	
	#region abstract
	
	public override fcPacketType type { get { return (fcPacketType.Packet_HeroDefenseNextDeckAck); } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		this.Deserialize(ref stream, ref this.hero_no);
		
	}
	#endregion
	
}
