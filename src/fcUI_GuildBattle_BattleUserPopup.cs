/*
 * Builds the guild battle popup from fcGuildManager state. Two header panels show each guild's
 * name, win rate, server and total score, and the bottom area switches between a battle countdown
 * and a reward countdown by match state. A scroll list shows the battle users. Opening the popup
 * and each UserInfoRefresh message run _Refresh, which redraws all three parts in turn. Each
 * countdown coroutine polls the manager every half second; when time runs out it shows a message
 * box whose confirm requests the battle state and closes the guild popups.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildBattle_BattleUserPopup : fcUI_PopupBase,fcI_AutoSetUIComp
{

    public enum fcE_Sub_Type
    {
        ShowDetailUser,
        CloseDetailUser,
        UserInfoRefresh
    }



    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_GuildBattle_BattleUserPopup; }
    }


    [fcUIAttrAutoSetUICompAttribute("CoverImage", "")]
    fcUIButton _coverClose;
    [fcUIAttrAutoSetUICompAttribute("Btn_Cancel", "TopBackground")]
    fcUIButton _XClose;

    [fcUIAttrAutoSetUICompAttribute("TitleNameText", "TopBackground")]
    Text _titleName;

    [fcUIAttrAutoSetUICompAttribute("MyInfo", "")]
    GameObject _myguildObj;

    [fcUIAttrAutoSetUICompAttribute("EnemyInfo", "")]
    GameObject _enemyGuildObj;

    /// <summary>
    /// Wraps one guild header panel. The constructor fills the attributed Text fields from the
    /// given object through the reflection helper, and each setter writes to one of those fields.
    /// </summary>
    internal class fcUIGuildBattle_GuildInfo :fcI_AutoSetUIComp
    {
        [fcUIAttrAutoSetUICompAttribute("GuildName", "")]
        internal Text _guildName;
        [fcUIAttrAutoSetUICompAttribute("WinRate", "")]
        internal Text _winRate;
        [fcUIAttrAutoSetUICompAttribute("Point", "")]
        internal Text _battlePoint;
        [fcUIAttrAutoSetUICompAttribute("ServerName", "")]
        internal Text _servername;

        GameObject _obj;

        public fcUIGuildBattle_GuildInfo(GameObject obj)
        {
            _obj = obj;
            fcUIUtil.Reflection_UI_AutoSetComp<fcUIGuildBattle_GuildInfo>(_obj, this);
        }

        public void SetGuildName(string guildname)
        {
            _guildName.text = guildname;
        }
        public void SetBattleScore(long battleScore)
        {
            _battlePoint.text = battleScore.ToString();
        }
        public void SetWinRate(string winratestr)
        {
            _winRate.text = winratestr;
        }
        /// <summary>
        /// Looks up the localized world name for the server number and shows the number itself when
        /// that text comes back empty; for example, server 12 with no entry is shown as [12].
        /// </summary>
        public void SetServerName(int serverNo)
        {          
            string servername = fcSingleton<fcGameText>.Instance.GetText("World_Name_" + serverNo.ToString(), false);
            if (servername.Length == 0)
            {
                servername = serverNo.ToString();
            }

            _servername.text = string.Format("[{0}]", servername);
        }

    }


    fcUIGuildBattle_GuildInfo _myGuild;
    fcUIGuildBattle_GuildInfo _EnemyGuild;



    [fcUIAttrAutoSetUICompAttribute("Bottom_Info1", "")]
    GameObject _BattleProgress;

    [fcUIAttrAutoSetUICompAttribute("Btn_Reset", "")]
    fcUIButton _resetBtn;

    [fcUIAttrAutoSetUICompAttribute("Text", "Btn_Reset")]
    Text _resetLabel;


    [fcUIAttrAutoSetUICompAttribute("CountText", "RemainCount")]
    Text _battleCountText;
    [fcUIAttrAutoSetUICompAttribute("RemainTimeText", "RemainTime")]
    Text _battleRemainTime;


    [fcUIAttrAutoSetUICompAttribute("Bottom_Info2", "")]
    GameObject _BattleEnd;
    [fcUIAttrAutoSetUICompAttribute("Btn_Reward", "")]
    fcUIButton _rewardBtn;

    [fcUIAttrAutoSetUICompAttribute("Text", "Btn_Reward")]
    Text _rewardBtnLabel;

    [fcUIAttrAutoSetUICompAttribute("WaitTimeText", "WaitTime")]
    Text _rewardRemainTime;

    [fcUIAttrAutoSetUICompAttribute("Result", "ArenaBattlePanel")]
    Image _resultImg;



    Coroutine _battleRemainCo;
    Coroutine _rewardRemainCo;



    [fcUIAttrAutoSetUICompAttribute("Scroll_SquadWar", "SquadScrollRectList")]
    fcUI_GuildBattle_UserInfoScrollRect _scrollRect;
    [fcUIAttrAutoSetUICompAttribute("SquadWarGroupItem", "SquadScrollRectList")]
    fcUI_GuildBattle_UserInfoGroupItem _groupItem;

    /// <summary>
    /// Both panel wrappers are created here, so _SetTopData, which writes through them, only works
    /// after this has run. The three labels are set once and are not touched by later refreshes.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();

        _myGuild = new fcUIGuildBattle_GuildInfo(_myguildObj);
        _EnemyGuild = new fcUIGuildBattle_GuildInfo(_enemyGuildObj);

        _coverClose.onClick.AddListener(_CloseWindow);
        _XClose.onClick.AddListener(_CloseWindow);
        _resetBtn.onClick.AddListener(_OnClick_Reset);        
        _rewardBtn.onClick.AddListener(_OnClick_Reward);

        _titleName.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Title");
        _resetLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Refresh");
        _rewardBtnLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_GetReward");
    }
    /// <summary>
    /// Throttles the reset button: _OnClick_Reset compares its elapsed value against 2 and resets
    /// it on each accepted click.
    /// </summary>
    fcSimpleTimer _resetCheckTime = new fcSimpleTimer();

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(null);


        _Refresh();
    }

    /// <summary>
    /// Redraws the headers, the bottom panel and the user list in that order, each reading the
    /// current manager data. UserInfoRefresh messages call this again, so every step runs
    /// repeatedly.
    /// </summary>
    void _Refresh()
    {
        _SetTopData();
        _SetBottomData();


        _groupItem.RefreshGuildList(fcSingleton<fcGuildManager>.Instance.p_BattleUserAll);
        // The content size is updated after the list has been refilled, so it measures the new
        // item set.
        _scrollRect.UpdateContentObjectSize();
    }

    void _SetTopData()
    {
        
        fcGuildBattle_MatchGuildInfo myGuildinfo = fcSingleton<fcGuildManager>.Instance.p_MyguildMatchInfo;
        fcGuildBattle_MatchGuildInfo matchGuildInfo = fcSingleton<fcGuildManager>.Instance.p_TargetguildMatchInfo;

        // Without both match records nothing in the header changes, including the scores and the
        // result image, so earlier values stay on screen.
        if (myGuildinfo == null || matchGuildInfo == null)
        {
            return;
        }

        _myGuild.SetGuildName(myGuildinfo.p_Guild_name);
        _myGuild.SetWinRate(myGuildinfo.p_WinRateString);
        _myGuild.SetServerName(myGuildinfo.p_World_no);       


        _EnemyGuild.SetGuildName(matchGuildInfo.p_Guild_name);
        _EnemyGuild.SetWinRate(matchGuildInfo.p_WinRateString);
        _EnemyGuild.SetServerName(matchGuildInfo.p_World_no);

        // Each side's score is its guild battle point plus the current rank score of its users.
        // For example, my base 100 with users scoring 30 and 20 gives 150, and an enemy base of 90
        // with one user at 40 gives 130.
        long myscore = myGuildinfo.p_Guild_battlePoint;
        long matchscore = matchGuildInfo.p_Guild_battlePoint;
        long myguildno = fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_GuildNo;

        foreach (var item in fcSingleton<fcGuildManager>.Instance.p_BattleUserAll)
        {
            // Users are split only by guild number, so any user not in the player's guild adds to
            // the enemy total.
            if (item.p_Guild_no == myguildno)
            {
                myscore += item.p_Current_rankScore;
            }
            else
            {
                matchscore += item.p_Current_rankScore;
            }
        }


        _myGuild.SetBattleScore(myscore);
        _EnemyGuild.SetBattleScore(matchscore);

        // The result badge is hidden first and shown again only in the finished state.
        _resultImg.gameObject.SetActive(false);

        if (fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState == fcE_GuildBattle_MatchState.Battle_Finished)
        {


            // With the example totals of 150 against 130 the win sprite is loaded; a lower total
            // loads the lose sprite.
            if (myscore > matchscore)
            {         
                _resultImg.sprite = fcResourceManager.Load<Sprite>("UI_SquadWin");           
            }
            else if (myscore == matchscore)
            {
                // On equal totals, the guild of the first user found with rank 1 decides the
                // result.
                var firstrankuser = fcSingleton<fcGuildManager>.Instance.p_BattleUserAll.Find(x => x.p_Current_rank == 1);

                if (firstrankuser != null)
                {
                    if (firstrankuser.p_Guild_no == myguildno)
                    {
                        _resultImg.sprite = fcResourceManager.Load<Sprite>("UI_SquadWin");                        
                    }
                    else
                    {
                        _resultImg.sprite = fcResourceManager.Load<Sprite>("UI_SquadLose");                        
                    }                    
                }
            } 
            else
            {
                _resultImg.sprite = fcResourceManager.Load<Sprite>("UI_SquadLose");                
            }

            _resultImg.gameObject.SetActive(true);

        }
    }



    void _SetBottomData()
    {


        // Only the progress and finished states change the bottom area; any other state leaves
        // both panels as they were.
        switch (fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState)
        {
            case fcE_GuildBattle_MatchState.Battle_Progress:
                _BattleEnd.SetActive(false);
                _BattleProgress.SetActive(true);
                _SetBottomProgressUI();
                break;
            case fcE_GuildBattle_MatchState.Battle_Finished:
                _BattleEnd.SetActive(true);
                _BattleProgress.SetActive(false);
                _SetBottomEndUI();
                break;
        }
    }
        


    void _SetBottomProgressUI()
    {        
        // Shown as remaining battles over the configured maximum, for example 3/5.
        _battleCountText.text = string.Format("{0}/{1}", 
            fcSingleton<fcGuildManager>.Instance.p_MyBattleUserInfo.p_RemainBattleCount, 
            fcSingleton<fcDataManager>.Instance._other_data.p_GuildBattle_MaxBattleCount);

        // Stopping the previous countdown before starting a new one keeps repeated refreshes from
        // running two timers that write the same label.
        if (_battleRemainCo != null)
        {
            StopCoroutine(_battleRemainCo);
            _battleRemainCo = null;
        }

        _battleRemainCo = StartCoroutine(_BattleRemainTimeCo());
    }

    /// <summary>
    /// Polls the manager's remaining battle time every half second and writes it into the localized
    /// template. It ends either by being stopped or once the time turns negative.
    /// </summary>
    IEnumerator _BattleRemainTimeCo()
    {
        yield return null;

        while (true)
        {
            string showStr = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_BattleEnd_RemainTime");
            System.TimeSpan ts = fcSingleton<fcGuildManager>.Instance.p_GuildBattle_finish_RemainTime;

            // Negative remaining time ends the loop. The message box confirm asks for the battle
            // state and closes all guild popups.
            if (ts.TotalSeconds < 0)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(
                    fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_BattleProgress_End_Desc"),
                    fcE_MESSAGEBOX_TYPE.OK,
                    delegate(fcE_MESSAGEBOX_CONFIRM_TYPE type)
                    {                        
                        fcSingleton<fcGuildManager>.Instance.GetGuildBattleStateReq();
                        fcSingleton<fcGuildManager>.Instance.CloseAllGuildPopup();
                    }
                );
                yield break;
            }

            string TimeStr = fcSingleton<fcGameText>.Instance.GetTimeShortString(ts);            
            // The localized template carries a {Time} placeholder, which is replaced by the short
            // time string.
            showStr = showStr.Replace("{Time}", TimeStr);

            _battleRemainTime.text = showStr;
            yield return new WaitForSeconds(0.5f);
        }
    }


    void _SetBottomEndUI()
    {
        // Entering the finished state stops any battle countdown left from an earlier progress
        // refresh before the reward countdown starts.
        if (_battleRemainCo != null)
        {
            StopCoroutine(_battleRemainCo);
            _battleRemainCo = null;
        }
        // The reward button stays clickable only while the manager reports that the reward has not
        // been received.
        _rewardBtn.interactable = !fcSingleton<fcGuildManager>.Instance.p_GetGuildBattleReward;

        if (_rewardRemainCo != null)
        {
            StopCoroutine(_rewardRemainCo);
            _rewardRemainCo = null;
        }

        _rewardRemainCo = StartCoroutine(_RewardRemainTimeCo());
        
    }

    /// <summary>
    /// Runs the same polling loop as the battle countdown, but on the reward deadline and the
    /// reward label.
    /// </summary>
    IEnumerator _RewardRemainTimeCo()
    {
        yield return null;

        while (true)
        {
            string showStr = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_GetBattleReward_RemainTime");
            System.TimeSpan ts = fcSingleton<fcGuildManager>.Instance.p_GuildBattleReward_finish_RemainTime;

            if (ts.TotalSeconds < 0)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(
                    fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_BattleReward_End_Desc"),
                    fcE_MESSAGEBOX_TYPE.OK,
                    delegate(fcE_MESSAGEBOX_CONFIRM_TYPE type)
                    {                        
                        fcSingleton<fcGuildManager>.Instance.GetGuildBattleStateReq();
                        fcSingleton<fcGuildManager>.Instance.CloseAllGuildPopup();
                    }
                );

                yield break;
            }

            string TimeStr = fcSingleton<fcGameText>.Instance.GetTimeShortString(ts);            
            showStr = showStr.Replace("{Time}", TimeStr);


            _rewardRemainTime.text = showStr;

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Besides closing the window, tells the manager to reset its detail user info.
    /// </summary>
    protected override void _CloseWindow()
    {
        base._CloseWindow();
        fcSingleton<fcGuildManager>.Instance.ReSetDetailUserInfo();
    }
    void _OnClick_Reward()
    {
        fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.ReceiveGuildBattleRewardReq();
    }

    void _OnClick_Reset()
    {
        // Clicks that arrive before the timer reports 2 elapsed are dropped without resetting it,
        // so rapid clicks send at most one enemy list request per interval.
        if (_resetCheckTime.Get_Elapse() < 2)
        {
            return;
        }
       

        _resetCheckTime.Reset();      
        fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleEnemyListReq();
    }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        // ShowDetailUser and CloseDetailUser expand or collapse one list item by its id;
        // UserInfoRefresh redraws the whole popup.
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.ShowDetailUser:
                // The data object is unboxed to ulong, so the sender must pass a boxed ulong; any
                // other boxed type throws InvalidCastException.
                _scrollRect.RefreshItem((ulong)ui_info._data_object, true);
                break;
            case fcE_Sub_Type.CloseDetailUser:
                _scrollRect.RefreshItem((ulong)ui_info._data_object, false);
                break;
            case fcE_Sub_Type.UserInfoRefresh:
                // The redraw is skipped while the popup is inactive, because the countdowns it
                // restarts use StartCoroutine, which Unity does not run on inactive objects.
                if (gameObject.activeInHierarchy)
                {
                    _Refresh();
                }
                break;
        }
    }

}
