/*
 * Parses a server reply that grants one piece of equipment and, on success, applies it to client
 * state. SetData copies the decoded packet's fields into private fields. Update then marks the
 * item as new in user config, adds it to the player's equipment and queues a contents reward entry
 * for the UI. Nothing is applied when the result byte is anything other than success.
 */
using UnityEngine;

public class alnoDex_Packet_AddEqupimentAck : fcGameMessage
{
    private int _contents_reward_type;
    private byte _result;
    private int _reward_no;
    private EquipmentInfo _equipmentInfo = new EquipmentInfo();
    /// <summary>
    /// Starts at REWARD_REASON.Max until SetData overwrites it with the packet's value.
    /// </summary>
    private REWARD_REASON _reward_reason = REWARD_REASON.Max;

    public alnoDex_Packet_AddEqupimentAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{
		fcPacket_AddEquipmentAck pPacket = new fcPacket_AddEquipmentAck();
		pPacket.ByteToPacket(pData);

        this._contents_reward_type = pPacket.contents_reward_type;
        this._result = pPacket.result;
        this._equipmentInfo = pPacket.equipmentInfo;
        this._reward_no = (int)pPacket.reward_no;
        this._reward_reason = (REWARD_REASON)pPacket.reward_reason;
	}
	
	public override bool	Update()
	{
        if (this._result != (byte)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
        {
            return false;
        }

        // The config key joins NEW_EQUIP and the serial number, so serial 42 gives NEW_EQUIP_42
        // and each item gets its own flag.
        fcSingleton<fcUserConfig>.Instance.SetUserConfig(string.Format("{0}_{1}", "NEW_EQUIP", _equipmentInfo.serial_no), _equipmentInfo.serial_no, true);

		fcSingleton<fcPlayerInfo>.Instance.AddEqupmentInfo(this._equipmentInfo);

		ContentsRewardType type = (ContentsRewardType)this._contents_reward_type;
        fcUI_Define.UI_RewardListPopup.RewardType rewardType = fcUI_Define.UI_RewardListPopup.RewardType.Equipment;

        // The quantity is fixed at 1 because the reply carries a single equipment entry.
        fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo(
            type,
            rewardType,
            this._reward_reason,
            this._equipmentInfo.serial_no,
            1,
            this._reward_no);
		return false;
	}
}
