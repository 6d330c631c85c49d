/*
 * Ack packet for a talent reset, read from the stream as a byte result, a byte hero class and an
 * int talent point total.
 */
using UnityEngine;

public class fcPacket_ResetPlayerTalentInfoAck : fcPacketBase_Ack
{
	public	byte	_result;
	public	byte	_hero_class;
	public	int		_result_talent_point;

	public override fcPacketType		type {	get {	return fcPacketType.Packet_ResetPlayerTalentInfoAck;	}	}

	protected	override void	_ByteToPacket(ref fcByteStream stream)
	{
		// Fields are read one after another, so this order has to match the sender's byte layout.
		Deserialize(ref stream, ref _result);
		Deserialize(ref stream, ref _hero_class);
		Deserialize(ref stream, ref _result_talent_point);
	}

}
