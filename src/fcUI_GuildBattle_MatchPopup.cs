/*
 * Shows the guild battle match-application popup: a title and requirement text, a register or
 * cancel button for the guild master, the guild's win rate and score, a live countdown to season
 * end, and a member list sorted by deck score. Opening the popup runs _Refresh, which fills the
 * top button, then the bottom info, then the list, and finally resizes the scroll content. The
 * bottom step restarts the single countdown coroutine held in m_nextSeasonRemain_Co. A Refresh UI
 * message repeats this while the popup is active, and closes the popup once the match state
 * reaches a battle phase.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class fcUI_GuildBattle_MatchPopup : fcUI_PopupBase, fcI_AutoSetUIComp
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

    [fcUIAttrAutoSetUIComp("Btn_Apply")]
    private fcUIButton        m_applyBtn;

    [fcUIAttrAutoSetUIComp("Text", "Btn_Apply")]
    private Text              m_applyBtn_Label;

    [fcUIAttrAutoSetUIComp("ApplyInfoText")]
    private Text              m_applyInfoText;

    [fcUIAttrAutoSetUIComp("NextSeasonRemainText", "Bottom_Info")]
    private Text              m_nextSeasonRemainText;

    [fcUIAttrAutoSetUIComp("Scroll_SquadApply", "SquadApplyScrollRectList")]
    private fcUI_ScrollRect         m_scrollRect;

    [fcUIAttrAutoSetUIComp("SquadApplyGroupItem", "SquadApplyScrollRectList")]
    private fcUI_GuildBattle_MemberGroupItem    m_groupItem;

    [fcUIAttrAutoSetUIComp("Btn_Help_GuildBattle")]
    private fcUIButton        m_helpBtn;

    [fcUIAttrAutoSetUIComp("SquadWarWinRate", "Bottom_Info")]
    private Text              m_squadWar_WinRate;

    [fcUIAttrAutoSetUIComp("SquadWarScoreText", "Bottom_Info")]
    private Text              m_squadWar_score;

    [fcUIAttrAutoSetUIComp("Btn_DeckSetting")]
    private fcUIButton        m_btnDeckSetting;

    private Coroutine         m_nextSeasonRemain_Co;
    /// <summary>
    /// Set by _SetTopUI for the current match state and run by the apply button. It stays null in
    /// states other than MatchAble and Matching, so a click then does nothing.
    /// </summary>
    private System.Action     m_ApplyClickActon;
    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_GuildBattle_GuildSquadWarApplyPopup; }
    }


    /// <summary>
    /// Wires the close, apply, help and optional deck-setting buttons once, and fills the texts
    /// that do not change between refreshes. The info text replaces each {Count} with the required
    /// member deck count; for example, a stored value of 10 puts 10 in that slot.
    /// </summary>
    override protected void OnAwake()
    {
        base.OnAwake();

        m_coverClose.onClick.AddListener(_CloseWindow);
        m_XClose.onClick.AddListener(_CloseWindow);

        this.m_titleName.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Title");

        string tmp = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_MatchInfo_Desc");
        tmp = tmp.Replace("{Count}", fcSingleton<fcDataManager>.Instance._other_data.p_GuildBattle_NeedMemberDeck.ToString());
        m_applyInfoText.text = tmp;

        m_applyBtn.onClick.AddListener(_OnClick_MatchApply);
        m_helpBtn.onClick.AddListener(_OnClick_Help);

        // The deck-setting button is optional; the Unity object test is false when the field is
        // unset, so the label and the listener are skipped.
        if (m_btnDeckSetting)
        {
            fcUIUtil.SetGameTextToChild(m_btnDeckSetting.gameObject, "Text", "UI_Battle_Arena_SetDeckShortcut");
            m_btnDeckSetting.onClick.AddListener(_OnHandle_OpenDeckSettingContent);
        }
    }




    override protected void _OpenUI(object param = null)
    {
        base._OpenUI();
        _Refresh();
    }


    /// <summary>
    /// The scroll content is resized last, after the member list has placed its rows.
    /// </summary>
    void _Refresh()
    {
        _SetTopUI();
        _SetBottomUI();

        m_groupItem.RefreshGuildList(fcSingleton<fcGuildManager>.Instance.p_GuildBattle_memberinfos);

        m_scrollRect.UpdateContentObjectSize();
    }









    /// <summary>
    /// Waits one frame, then every half second rewrites the remaining-time text from the manager's
    /// season-finish timespan. Once that timespan is negative, it shows a one-button message and
    /// the coroutine ends without touching the text again. For example, a timespan of -1 second
    /// stops the loop on its next pass. The message callback requests the season state and closes
    /// all guild popups.
    /// </summary>
    IEnumerator _NextSeasonRemainTimeCo()
    {
        yield return null;

        while (true)
        {
            var showStr = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_SeasonEnd_RemainTime");

            var ts = fcSingleton<fcGuildManager>.Instance.p_GuildBattle_Seasonfinish_RemainTime;

            if (ts.TotalSeconds < 0)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_SeasonStart_Desc"),
                    fcE_MESSAGEBOX_TYPE.OK, (type) =>
                    {
                        fcSingleton<fcGuildManager>.Instance.GetGuildSeasonStateReq();

                        fcSingleton<fcGuildManager>.Instance.CloseAllGuildPopup();
                    }, 0);

                yield break;
            }

            string TimeStr = fcSingleton<fcGameText>.Instance.GetTimeStringMulti(ts);

            showStr = showStr.Replace("{Time}", TimeStr);

            m_nextSeasonRemainText.text = showStr;

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Only the guild master sees the apply button. The handler is cleared before the switch so
    /// that no earlier register or cancel action outlives a state change. In any other state the
    /// label keeps whatever text it last had.
    /// </summary>
    void _SetTopUI()
    {
        m_applyBtn.gameObject.SetActive(fcSingleton<fcGuildManager>.Instance.p_Player_memberInfo.p_isMaster);

        m_ApplyClickActon = null;
        // MatchAble offers registering and Matching offers cancelling; each case sets the label
        // and the network request together.
        switch (fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState)
        {
            case fcE_GuildBattle_MatchState.MatchAble:
                {
                    m_applyBtn_Label.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Match_Registe");
                    m_ApplyClickActon = () => { fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.RegisterGuildBattleMatch(); };
                }
                break;
            case fcE_GuildBattle_MatchState.Matching:
                {
                    m_applyBtn_Label.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Match_Registe_Cencel");
                    m_ApplyClickActon = () => { fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.UnRegisterGuildBattleMatch(); };
                }
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Stops any running countdown before starting a new one, so repeated refreshes leave one
    /// coroutine updating the text. The score reuses a deck-point text template, with {Value}
    /// replaced by the formatted guild battle score.
    /// </summary>
    void _SetBottomUI()
    {
        if (m_nextSeasonRemain_Co != null)
        {
            StopCoroutine(m_nextSeasonRemain_Co);
            m_nextSeasonRemain_Co = null;
        }
        m_squadWar_WinRate.text = fcSingleton<fcGuildManager>.Instance.p_GuildBattleWinRateString;

        string tmp = fcSingleton<fcGameText>.Instance.GetText("UI_StageInfoPopup_HeroDeckPointValue");
        tmp = tmp.Replace("{Value}", fcUIUtil.ConvertNumberToString(fcSingleton<fcGuildManager>.Instance.p_GuildBattle_Score));
        m_squadWar_score.text = tmp;

        m_nextSeasonRemain_Co = StartCoroutine(_NextSeasonRemainTimeCo());
    }





    override protected void _CloseWindow()
    {
        base._CloseWindow();
    }



    /// <summary>
    /// Runs whatever action _SetTopUI chose; a null action means no request is sent.
    /// </summary>
    void _OnClick_MatchApply()
    {
        if (m_ApplyClickActon != null)
            m_ApplyClickActon();
    }

    /// <summary>
    /// Sets the guild battle hero deck as the content deck, then sends the UI message that opens
    /// the guild battle deck-setting view of the slide mission panel.
    /// </summary>
    void _OnHandle_OpenDeckSettingContent()
    {
        fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex(StageType.GuildBattle, (int)HeroDeckType.GuildBattle, false);
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Panel, (int)fcUI_BattlePanel.fcE_Sub_Type.GuildBattleDeckSetting);
    }

    void _OnClick_Help()
    {
        fcSingleton<fcUIManager>.Instance.ShowMessageBoxScroll(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Title"), fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_HelpDescription"));
    }

    /// <summary>
    /// Sub type 0 is Refresh; any other value matches no case and is ignored.
    /// </summary>
    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        fcE_Sub_Type eType = (fcE_Sub_Type)ui_info._sub_type;
        switch (eType)
        {
            case fcE_Sub_Type.Refresh:
                {
                    // Refreshing is skipped while the popup is hidden, because Unity cannot start
                    // the countdown coroutine on an inactive object.
                    if (gameObject.activeInHierarchy)
                    {
                        _Refresh();

                        // Once the match is in a battle phase, this popup closes itself. A
                        // finished battle first shows an end notice; both phases then request
                        // fresh guild info before closing.
                        if (fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState == fcE_GuildBattle_MatchState.Battle_Progress
                            || fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState == fcE_GuildBattle_MatchState.Battle_Finished)
                        {
                            if (fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState == fcE_GuildBattle_MatchState.Battle_Finished)
                            {
                                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Battle_End"),
                                    fcE_MESSAGEBOX_TYPE.OK);
                            }
                            fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildInfoReq();
                            _CloseWindow();
                        }

                    }
                }
                break;
        }
    }
}
