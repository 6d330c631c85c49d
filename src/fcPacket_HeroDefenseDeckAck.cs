/*
 * Decodes an acknowledgement whose only payload is a five-entry UInt64 array of hero numbers, read
 * through the base array reader.
 */
using System;

public class fcPacket_HeroDefenseDeckAck : fcPacketBase_Ack
{
										// 5  DECK_IN_MAX
	public UInt64[] hero_no = new UInt64[5];
	
	
	
	
	public fcPacket_HeroDefenseDeckAck()
	{
	}
	
	#region abstract
	
	public override fcPacketType type { get { return (fcPacketType.Packet_HeroDefenseDeckAck); } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		this.Deserialize(ref stream, ref this.hero_no);
		
	}
	#endregion
	
}
