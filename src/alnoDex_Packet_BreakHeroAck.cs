/*
 * Handles the server reply to breaking heroes. SetData copies the result byte and five
 * HeroBreakInfo entries out of the decoded packet. On result 0, Update writes each hero's new card
 * count into player info and refreshes the hero list slide. If no HeroBreak reward info exists
 * yet, it creates one and shows a waiting indicator keyed to the reward packet. In the main scene
 * the break panel always receives the result.
 */
using UnityEngine;

public class alnoDex_Packet_BreakHeroAck : fcGameMessage
{
    private byte _result;
    /// <summary>
    /// Fixed at five entries; both SetData and Update loop exactly five times over it.
    /// </summary>
    public HeroBreakInfo[] _hero_break_Info = new HeroBreakInfo[5];

    public alnoDex_Packet_BreakHeroAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_BreakHeroAck ack = new fcPacket_BreakHeroAck();
        ack.ByteToPacket(pData);
        _result = ack.result;
        for (int i = 0; i < 5; i++)
        {
            _hero_break_Info[i] = new HeroBreakInfo(ack._hero_break_Info[i]);
        }
    }

    public override bool Update()
    {
        if (_result == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                // Heroes not found locally are skipped, so their card counts stay as they were.
                HeroInfo _heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_hero_break_Info[i]._hero_no);
                if (_heroInfo != null)
                    _heroInfo.card_cnt = _hero_break_Info[i]._card_count;
            }

            //각성상자 슬라이드 카드 정보 갱신
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.Refresh);
   
            fcContentRewardInfo pContentsRewardInfo;
            if (!(fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(ContentsRewardType.HeroBreak, out pContentsRewardInfo)))
            {
                pContentsRewardInfo = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(ContentsRewardType.HeroBreak);

                fcUI_WaitingMessageManager.instance.Show(fcPacketType.Packet_RewardAck, 10.0f);
            }
        }
        // Runs on success and failure alike, passing the raw result so the panel can react to
        // either.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_BreakHero, (int)fcUI_Company_BreakHeroPanel.fcE_Sub_Type.BreakHero, (int)_result);
        }

        return false;
    }
}
