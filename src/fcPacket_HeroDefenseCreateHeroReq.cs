/*
 * Writes a request made of a 3D position, as three Single values, and a deck index byte, in the
 * order x, y, z, then the index.
 */
using System;

class fcPacket_HeroDefenseCreateHeroReq : fcPacketBase_Req
{
	public Single pos_x;
	public Single pos_y;
	public Single pos_z;
	public byte deck_index;
	
	public fcPacket_HeroDefenseCreateHeroReq()
	{
		
	}
	
	
	#region abstract
	
	public override fcPacketType type { get { return (fcPacketType.Packet_HeroDefenseCreateHeroReq); } }
	
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, pos_x);
		Serialize(ref stream, pos_y);
		Serialize(ref stream, pos_z);
		Serialize(ref stream, deck_index);
	}
	#endregion
}
