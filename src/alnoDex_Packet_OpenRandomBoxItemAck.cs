using UnityEngine;

/// <summary>
/// Reply to opening a random box: only the box count changes here; its contents arrive as their
/// own add and reward replies.
/// </summary>
public class alnoDex_Packet_OpenRandomBoxItemAck : fcGameMessage
{
	fcPacket_OpenRandomBoxItemAck _ack = new fcPacket_OpenRandomBoxItemAck();

	public alnoDex_Packet_OpenRandomBoxItemAck() { }

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		if (_ack.result != 0)
			return false;

		fcSingleton<fcPlayerInfo>.Instance.RemoveItem(_ack.item_no, _ack.item_value);
		alnoDex_Packet_SetItemAck.RefreshInventory();
		return false;
	}
}
