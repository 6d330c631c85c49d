/*
 * Request packet asking to reset talents for one hero class, written to the stream as a single
 * byte.
 */
using UnityEngine;

public class fcPacket_ResetPlayerTalentInfoReq : fcPacketBase_Req
{
	public	byte	_hero_class;

	public override fcPacketType		type {	get {	return fcPacketType.Packet_ResetPlayerTalentInfoReq;	}	}

	protected	override void	_PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, _hero_class);
	}
}
