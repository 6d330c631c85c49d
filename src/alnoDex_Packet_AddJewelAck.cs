/*
 * Applies a server message that grants one jewel. SetData decodes the bytes into _ack. Update then
 * stores the jewel in player info, rechecks the HasJewel tutorial condition and adds a jewel
 * entry, keyed by the jewel number, to the UI manager's contents reward info.
 */
using UnityEngine;

public class alnoDex_Packet_AddJewelAck : fcGameMessage
{
	public fcPacket_AddJewelAck _ack = new fcPacket_AddJewelAck();

    public alnoDex_Packet_AddJewelAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{        
        fcSingleton<fcPlayerInfo>.Instance.SetJewelInfo(_ack.jewelinfo, false);
        fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasJewel);

        ContentsRewardType pContentsRewardType = (ContentsRewardType)_ack.contents_reward_type;
        fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo(pContentsRewardType, fcUI_Define.UI_RewardListPopup.RewardType.Jewel, (REWARD_REASON)_ack.reward_reason, _ack.jewelinfo._jewel_no, 1, 1, 0, false, false);        

        return false;
	}
}
