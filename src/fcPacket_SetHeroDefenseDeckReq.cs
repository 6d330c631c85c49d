/*
 * Writes a deck as a thirty-entry UInt64 array of hero numbers. Entries the caller leaves unset
 * keep their default of 0.
 */
using System;

class fcPacket_SetHeroDefenseDeckReq : fcPacketBase_Req
{
                              // MAX:30
	public UInt64[] hero_no_list = new UInt64[30];
	
	
	
	public fcPacket_SetHeroDefenseDeckReq()
	{
		
	}
	
	#region abstract
	
	public override fcPacketType type { get { return (fcPacketType.Packet_SetHeroDefenseDeckReq); } }
	
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.hero_no_list);
	}
	#endregion
}
