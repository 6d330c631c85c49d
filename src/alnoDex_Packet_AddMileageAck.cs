using UnityEngine;

/// <summary>
/// Reply to an add-mileage request. On success the final total is stored, the change is queued as
/// a reward entry, and the mileage display is refreshed.
/// </summary>
public class alnoDex_Packet_AddMileageAck : fcGameMessage
{
    private int     _reward_no;             // 보상 타입으로 확인
    private int     _contents_reward_type;  // 보상 받는 컨텐츠 타입
    private byte    _result;
    private uint    _mileage;
    private uint    _result_mileage;
    private REWARD_REASON _reward_reason = REWARD_REASON.Max;

    public alnoDex_Packet_AddMileageAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_AddMileageAck packet = new fcPacket_AddMileageAck();
        packet.ByteToPacket(pData);

        _reward_no              = (int)packet.reward_no;
        _contents_reward_type   = packet.contents_reward_type;
        _result                 = packet.result;
        _mileage                = packet.mileage;
        _result_mileage         = packet.result_mileage;
        _reward_reason = (REWARD_REASON)packet.reward_reason;
    }

    public override bool Update()
    {
        // Any non-zero result is a failure. In that case nothing is stored and no reward entry is
        // queued.
        if (_result != 0)
            return false;

        // Read before the store below so the change can be taken from CurrentMileage.
        uint before_mileage = fcSingleton<fcPlayerInfo>.Instance.CurrentMileage;

        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.mileage = _result_mileage;

        // The uint difference is cast to int. Going from 40 to 65 gives 25, and a drop comes out
        // negative.
        int delta_mileage = (int)(_result_mileage - before_mileage);

        ContentsRewardType contents_reward_type = (ContentsRewardType)_contents_reward_type;

        fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo(contents_reward_type, fcUI_Define.UI_RewardListPopup.RewardType.Mileage, 
                                                                    _reward_reason, 1, delta_mileage, _reward_no);
        
        fcSingleton<fcUIManager>.Instance.RefreshPlayerMileage();

        return false;
    }
}
