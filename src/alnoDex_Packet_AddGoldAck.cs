/*
 * Applies a gold-grant reply. SetData unpacks the bytes. On a zero result code, Update replaces
 * the player's gold with the server total and queues the difference as a gold reward entry; in the
 * main scene it also refreshes the NPC panel. Update returns false on every path.
 */
using UnityEngine;

public class alnoDex_Packet_AddGoldAck : fcGameMessage
{
    private int _reward_no;         // 보상 타입으로 확인
    private int _contents_reward_type;  // 보상 받는 컨텐츠 타입
    private byte _result;
    private uint _result_gold;
    private REWARD_REASON _reward_reason = REWARD_REASON.Max;

    public alnoDex_Packet_AddGoldAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_AddGoldAck packet = new fcPacket_AddGoldAck();
        packet.ByteToPacket(pData);

        _reward_no = (int)packet.reward_no;
        _contents_reward_type = packet.contents_reward_type;
        _result = packet.result;
        _result_gold    = packet.result_gold;
        _reward_reason = (REWARD_REASON)packet.reward_reason;
    }

    public override bool Update()
    {
        if (_result != 0)
            return false;

        uint before_gold = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;
        fcSingleton<fcPlayerInfo>.Instance.CurrentGold = _result_gold;

        // A decrease wraps in the uint subtraction, and the unchecked cast restores the sign: 500
        // to 300 gives -200.
        int delta_gold = (int)(_result_gold - before_gold);

        ContentsRewardType contents_reward_type = (ContentsRewardType)_contents_reward_type;
        fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo( contents_reward_type, fcUI_Define.UI_RewardListPopup.RewardType.Gold,
                                                                                                            _reward_reason, 1, delta_gold, _reward_no);

		if ( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene )
		{
			fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Npc_Panel, 0 );
		}
        return false;
    }
}
