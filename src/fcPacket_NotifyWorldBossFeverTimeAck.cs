/*
 * Ack packet carrying one bool, read from the byte stream, that tells whether world boss fever
 * time is running.
 */
using UnityEngine;

public class fcPacket_NotifyWorldBossFeverTimeAck : fcPacketBase_Ack
{
	public	bool		run_fever_time;

	public override fcPacketType	type {	get {	return fcPacketType.Packet_NotifyWorldBossFeverTimeAck;	}	}

	protected	override void	_ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref run_fever_time);
	}
}
