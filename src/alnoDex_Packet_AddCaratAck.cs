/*
 * Applies a carat-grant reply. SetData unpacks the bytes into fields. On a zero result code,
 * Update overwrites the player's purchase and reward carat totals with the server's values and
 * queues the change as a carat reward entry. Update returns false on every path.
 */
using UnityEngine;

public class alnoDex_Packet_AddCaratAck : fcGameMessage
{
    private int _reward_no;         // 보상 타입으로 확인
    private int _contents_reward_type;  // 보상 받는 컨텐츠 타입
    private byte _result;
    private uint _result_purchase_carat;
    private uint _result_reward_carat;
    private REWARD_REASON _reward_reason = REWARD_REASON.Max;

    public alnoDex_Packet_AddCaratAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_AddCaratAck packet = new fcPacket_AddCaratAck();
        packet.ByteToPacket(pData);

        _reward_no = (int)packet.reward_no;
        _contents_reward_type = packet.contents_reward_type;
        _result = packet.result;
        _result_purchase_carat = packet.result_purchase_carat;
        _result_reward_carat = packet.result_reward_carat;
        _reward_reason = (REWARD_REASON)packet.reward_reason;
    }

    public override bool Update()
    {
        if (_result != 0)
            return false;

        uint before_carat = fcSingleton<fcPlayerInfo>.Instance.CurrentCarat;

        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.purchase_carat = _result_purchase_carat;
        fcSingleton<fcPlayerInfo>.Instance.p_reward_carat                   = _result_reward_carat;

        // Both totals are stored before this read, so the delta covers both. A falling total wraps
        // in the uint subtraction, and the unchecked cast turns it back negative: 100 to 70 gives
        // -30.
        int delta_carat = (int)(fcSingleton<fcPlayerInfo>.Instance.CurrentCarat - before_carat);

        ContentsRewardType contents_reward_type = (ContentsRewardType)_contents_reward_type;

        fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo(contents_reward_type, fcUI_Define.UI_RewardListPopup.RewardType.Carat, 
                                                                    _reward_reason, 1, delta_carat, _reward_no);

        return false;
    }
}
