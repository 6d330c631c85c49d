/*
 * Decodes an acknowledgement whose only payload is a signed 32-bit max_mana value.
 */
using System;

public class fcPacket_HeroDefenseUpdateMaxManaAck : fcPacketBase_Ack
{
	public Int32 max_mana;
	
	
	public fcPacket_HeroDefenseUpdateMaxManaAck()
	{
		
	}
	
	#region abstract
	
	public override fcPacketType type { get { return (fcPacketType.Packet_HeroDefenseUpdateMaxManaAck); } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		this.Deserialize(ref stream, ref this.max_mana);
	}
	#endregion
	
}
