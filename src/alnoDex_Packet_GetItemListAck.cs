using UnityEngine;

/// <summary>
/// One page of the item list; only the first item_info_cnt entries are used and serial 0 marks an
/// empty one.
/// </summary>
public class alnoDex_Packet_GetItemListAck : fcGameMessage
{
	fcPacket_GetItemListAck _ack = new fcPacket_GetItemListAck();

	public alnoDex_Packet_GetItemListAck() { }

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		for (int i = 0; i < _ack.item_info_cnt && i < _ack.item_info.Length; i++)
		{
			if (_ack.item_info[i]._serial_no == 0)
				continue;

			fcSingleton<fcPlayerInfo>.Instance.AddItemInfo(_ack.item_info[i]);
		}

		if (_ack.send_complete != 0)
			alnoDex_Packet_SetItemAck.RefreshInventory();

		return false;
	}
}
