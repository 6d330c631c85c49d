using UnityEngine;

/// <summary>
/// One item added to the inventory; the gain is queued as a reward entry under the server's
/// reason, measured against the count held before.
/// </summary>
public class alnoDex_Packet_AddItemAck : fcGameMessage
{
	fcPacket_AddItemAck _ack = new fcPacket_AddItemAck();

	public alnoDex_Packet_AddItemAck() { }

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		if (_ack.result != 0)
			return false;

		ItemInfo before = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(_ack.itemInfo._serial_no);
		uint before_value = (before != null) ? before._value : 0;
		int delta_value = (int)(_ack.itemInfo._value - before_value);

		fcSingleton<fcPlayerInfo>.Instance.AddItemInfo(_ack.itemInfo);

		fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo((ContentsRewardType)_ack.contents_reward_type, fcUI_Define.UI_RewardListPopup.RewardType.Item,
			(REWARD_REASON)_ack.reward_reason, _ack.itemInfo._serial_no, delta_value, (int)_ack.reward_no);

		alnoDex_Packet_SetItemAck.RefreshInventory();
		return false;
	}
}
