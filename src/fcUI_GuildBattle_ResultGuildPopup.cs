/*
 * Shows the guild battle season result popup: the ranked guild list, this guild's own rank, a
 * button to claim the season reward and a countdown until the next season starts. Opening, and
 * each Refresh message while active, runs _Refresh. _Refresh updates the bottom info, restarts the
 * countdown, rebuilds the list and then resizes the scroll content. When the countdown runs out,
 * it prompts the player and then closes all guild popups.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;


public class fcUI_GuildBattle_ResultGuildPopup : fcUI_PopupBase, fcI_AutoSetUIComp
{
    public enum fcE_Sub_Type
    {
        Refresh = 0
    }

    [fcUIAttrAutoSetUIComp("CoverImage")]
    private fcUIButton m_coverClose;

    [fcUIAttrAutoSetUIComp("Btn_Cancel", "TopBackground")]
    private fcUIButton m_XClose;

    [fcUIAttrAutoSetUIComp("TitleNameText", "TopBackground")]
    private Text m_titleName;

    [fcUIAttrAutoSetUIComp("Btn_Reward")]
    private fcUIButton        m_rewardBtn;
    [fcUIAttrAutoSetUIComp("Text", "Btn_Reward")]
    private Text              m_rewardBtnLabel;
                      
    [fcUIAttrAutoSetUIComp("RankText","Bottom_Info")]
    private Text              m_myrankText;
                      
    [fcUIAttrAutoSetUIComp("NextSeasonRemainText", "Bottom_Info")]
    private Text              m_nextSeasonRemainText;
             
    [fcUIAttrAutoSetUIComp("Scroll_SquadWar", "SquadScrollRectList")]
    private fcUI_ScrollRect         m_scrollRect;

    [fcUIAttrAutoSetUIComp("SquadWarGroupItem", "SquadScrollRectList")]
    private fcUI_GuildBattle_ResultGuildGroupItem    m_groupItem;

    Coroutine   m_nextSeasonRemain_Co;
    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_GuildBattle_ResultGuildPopup; }
    }

    /// <summary>
    /// Wires the close and reward buttons once, and sets the fixed title and the reward label.
    /// </summary>
    override protected void OnAwake()
    {
        base.OnAwake();

        m_coverClose.onClick.AddListener(_CloseWindow);
        m_XClose.onClick.AddListener(_CloseWindow);    
        m_rewardBtn.onClick.AddListener(_OnClick_Reward);
        m_titleName.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Title");
        m_rewardBtnLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_GetSeasonReward");

    

    }



    override protected void _OpenUI(object param = null)
    {
        base._OpenUI();
        _Refresh();
    }

    void _Refresh()
    {
        _SetBottomUI();

        m_groupItem.RefreshGuildList(fcSingleton<fcGuildManager>.Instance.p_GuildBattle_resultSeasonInfos);

        m_scrollRect.UpdateContentObjectSize();
    }



    /// <summary>
    /// Waits one frame, then every half second writes the time left until the season starts into
    /// the {Time} slot, using the short time format. A negative timespan shows a one-button
    /// season-end message and stops the coroutine. The message callback requests the new season
    /// state and closes all guild popups.
    /// </summary>
    IEnumerator _NextSeasonRemainTimeCo()
    {
        yield return null;

        while (true)
        {
            var showStr = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_GetSeasonReward_RemainTime");


            var ts = fcSingleton<fcGuildManager>.Instance.p_GuildBattle_SeasonStart_RemainTime;

            if (ts.TotalSeconds < 0)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_SeasonEnd_Desc"),
                    fcE_MESSAGEBOX_TYPE.OK, (type) =>
                    {
                        fcSingleton<fcGuildManager>.Instance.GetGuildSeasonStateReq();

                        fcSingleton<fcGuildManager>.Instance.CloseAllGuildPopup();
                    }, 0);

                yield break;
            }

            string TimeStr = fcSingleton<fcGameText>.Instance.GetTimeShortString(ts);


            showStr = showStr.Replace("{Time}", TimeStr);

            m_nextSeasonRemainText.text = showStr;


            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// The reward button is disabled once the manager reports the reward as received. A season rank
    /// of 0 shows the rank-out text. Any other rank is formatted into {Value}; for example, 12
    /// fills the my-rank text.
    /// </summary>
    void _SetBottomUI()
    {
        m_rewardBtn.interactable = !fcSingleton<fcGuildManager>.Instance.p_GetGuildBattle_SeasonReward;
        string tmp = string.Empty;
        
        if(fcSingleton<fcGuildManager>.Instance.p_GuildBattle_seasonRank == 0)
        {
            tmp = fcSingleton<fcGameText>.Instance.GetText("UI_RankingBoard_RankOut");
        }
        else
        {
            tmp = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_MyGuildRank");
            tmp = tmp.Replace("{Value}", fcUIUtil.ConvertNumberToString(fcSingleton<fcGuildManager>.Instance.p_GuildBattle_seasonRank));
        }
        m_myrankText.text = tmp;

        // The previous countdown is stopped first, so repeated refreshes keep a single coroutine
        // running.
        if (m_nextSeasonRemain_Co != null)
        {
            StopCoroutine(m_nextSeasonRemain_Co);
            m_nextSeasonRemain_Co = null;
        }
    
        m_nextSeasonRemain_Co = StartCoroutine(_NextSeasonRemainTimeCo());
       
    }



    override protected void _CloseWindow()
    {
        base._CloseWindow();
    }



    /// <summary>
    /// Only sends the reward request; the button state is read again only in _SetBottomUI.
    /// </summary>
    void _OnClick_Reward()
    {
        fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.ReceiveGuildBattleSeasonRewardReq();
    }
    /// <summary>
    /// Refresh is ignored while the popup is inactive, where the countdown coroutine could not
    /// start.
    /// </summary>
    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        fcE_Sub_Type eType = (fcE_Sub_Type)ui_info._sub_type;
        switch (eType)
        {
            case fcE_Sub_Type.Refresh:
                {
                    if (gameObject.activeInHierarchy)
                    {
                        _Refresh();
                    }
                }
                break;
        }
    }
}
