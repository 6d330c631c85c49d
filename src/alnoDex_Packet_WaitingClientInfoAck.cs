using UnityEngine;

/// <summary>
/// The load balancer's place in its waiting queue; while it arrives the waiting indicator is kept
/// up.
/// </summary>
public class alnoDex_Packet_WaitingClientInfoAck : fcGameMessage
{
	ushort _order;

	public alnoDex_Packet_WaitingClientInfoAck() { }

	public override void SetData(byte[] pData)
	{
		fcPacket_WaitingClientInfoAck packet = new fcPacket_WaitingClientInfoAck();
		packet.ByteToPacket(pData);
		_order = packet.order;
	}

	public override bool Update()
	{
		fcUI_WaitingMessageManager.instance.Show();
		return false;
	}
}
