using UnityEngine;

/// <summary>
/// Reply to a time leap: the item count is stored and the time leap popup redraws its costs; the
/// rewards arrive as their own replies, which open the result.
/// </summary>
public class alnoDex_Packet_UseTimeLeapItemAck : fcGameMessage
{
	fcPacket_UseTimeLeapItemAck _ack = new fcPacket_UseTimeLeapItemAck();

	public alnoDex_Packet_UseTimeLeapItemAck() { }

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		if (_ack.result != 0)
			return false;

		fcSingleton<fcPlayerInfo>.Instance.RemoveItem(_ack.item_no, _ack.item_value);
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_TimeLeap, (int)fcUI_TimeLeapPopup.fcE_Sub_Type.Refresh);
		return false;
	}
}
