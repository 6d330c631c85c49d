/*
 * Decodes an acknowledgement whose only payload is an array of thirty UInt64 hero numbers, read
 * through the base array reader.
 */
using System;

public class fcPacket_GetHeroDefenseDeckAck : fcPacketBase_Ack
{
	public UInt64[] hero_no_list = new UInt64[30];
	
	
	
	public fcPacket_GetHeroDefenseDeckAck()
	{
		
	}
	
	#region abstract
	
	public override fcPacketType type { get { return (fcPacketType.Packet_GetHeroDefenseDeckAck); } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		this.Deserialize(ref stream, ref this.hero_no_list);
	}
	#endregion
	
}
