using UnityEngine;

/// <summary>
/// Reply sent when a tutorial step finishes. Key 3 clears the temporary heroes and rewards set up
/// for the tutorial. Any other key records the key on the tutorial reward entry so that the reward
/// reply can look up that tutorial.
/// </summary>
public class alnoDex_Packet_CompleteTutorialAck : fcGameMessage
{
    byte result;
    int tutorial_key;

    /// <summary>
    /// 튜토리얼을 진행하는 도중 실 사용 데이터를 확인하기 위한 ACK
    /// </summary>
    public alnoDex_Packet_CompleteTutorialAck()
    {

    }

    /// <summary>
    /// 데이터 설정
    /// </summary>
    /// <param name="pData"></param>
    public override void SetData(byte[] pData)
    {
        fcPacket_CompleteTutorialAck packet = new fcPacket_CompleteTutorialAck();
        packet.ByteToPacket(pData);

        result = packet.result;
        tutorial_key = packet.tutorial_key;
    }

    /// <summary>
    /// 각 튜토리얼 시작하기 직전
    /// 튜토리얼 진행을 위한 데이터를 서버로 부터 받아옵니다
    /// </summary>
    /// <returns></returns>
    public override bool Update()
    {
        // A non-zero result means failure, and the tutorial is left in place.
        if (result != 0)
            return false;

        // Deck slots 0 to 4 of deck 0 are emptied. The heroes with serials ulong.MaxValue down to
        // ulong.MaxValue - 4 are removed, so slot 2 matches serial MaxValue - 2.
        if (tutorial_key == 3)
        {
            // 그룸 데이터 삭제
            for (int idx = 0; idx < 5; idx++)
            {
                // Hero Deck에 있는 히어로를 제거
                fcSingleton<fcPlayerInfo>.Instance.SetOnHeroDeck(0, idx, null);

                // 히어로 정보 리스트에 있는 히어로를 제거
                ulong serial_no = (ulong.MaxValue - (ulong)idx);
                fcSingleton<fcPlayerInfo>.Instance.RemoveHeroInfo(serial_no);
            }

            // 튜토리얼에서 받은 아이템 데이터 삭제
            fcSingleton<fcUIManager>.Instance.RemoveContentsRewardInfoList(ContentsRewardType.Tutorial);
            
            // The tutorial is removed before the conditions are re-checked, so the check runs
            // without the finished tutorial.
            fcSingleton<fcTutorialManager>.Instance.RemoveTutorial(tutorial_key);
            // 기존 튜토리얼 Istance는 파괴
            fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_HasHero);
            fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.ClearTutorial);

        }
        else
        {
            fcContentRewardInfo content_reward_info = null;

            // The reward entry is created if it is missing, so the key is stored even when this
            // reply comes before any reward for the tutorial.
            if (!fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(ContentsRewardType.Tutorial, out content_reward_info))
                content_reward_info = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(ContentsRewardType.Tutorial);

            content_reward_info._int64_param = tutorial_key;

            fcSingleton<fcTutorialManager>.Instance.RemoveTutorial(tutorial_key);
            // 기존 튜토리얼 Istance는 파괴
        }


        return false;
    }
}
