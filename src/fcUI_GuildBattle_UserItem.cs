/*
 * Displays one user row in the guild-battle list. Its fields are bound to child objects by name
 * through attributes, and _OnAwake sets the localized labels, wires both buttons and starts with
 * the detail panel hidden. SetData and UpdateItem find the user by player number in the guild
 * manager's full list, then fill in rank, name, win rate, battle state, button state, background
 * color and whether the detail panel is open. ShowDetail toggles the panel and fills in the deck
 * score and per-class hero counts. The battle-start click checks the player's own deck and state
 * before it opens the stage info. The arrow click either requests enemy info or sends a close
 * message to the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildBattle_UserItem : ScrollItem, fcI_AutoSetUIComp
{
    [fcUIAttrAutoSetUIComp("Number", "PlayerName")] private Text _rankText;
    [fcUIAttrAutoSetUIComp("Name", "PlayerName")] private Text _UserNameText;
    [fcUIAttrAutoSetUIComp("WinRate", "PlayerName")] private Text _WinRateText;
    [fcUIAttrAutoSetUIComp("PlayerName", "")] private fcUIButton _btn_Detail_Arrow;
    [fcUIAttrAutoSetUIComp("ArrowIcon_Bottom", "PlayerName")] private Image _ArrowIcon_Bottom;
    [fcUIAttrAutoSetUIComp("ArrowIcon_Top", "PlayerName")] private Image _ArrowIcon_Top;
    [fcUIAttrAutoSetUIComp("EnemyState", "PlayerName")] private Image _battle_ing;
    [fcUIAttrAutoSetUIComp("Text", "EnemyState")] private Text _battle_ing_Label;
    [fcUIAttrAutoSetUIComp("RankingBG", "PlayerName")] private Image _RankingBg;

    [fcUIAttrAutoSetUIComp("Btn_BattleStart", "PlayerInfo")] private fcUIButton _btn_BattleStart;
    [fcUIAttrAutoSetUIComp("Text", "Btn_BattleStart")] private Text _battleStart_Label;

    [fcUIAttrAutoSetUIComp("DeckDesc", "PlayerInfo")] private Text _deckScore;
    [fcUIAttrAutoSetUIComp("DeckScore", "PlayerInfo")] private Text _deckScore_Label;

    [fcUIAttrAutoSetUIComp("PlayerInfo", "")] private GameObject _detailObject;

    //위치 설정용
    [fcUIAttrAutoSetUIComp("PlayerName", "")] private RectTransform _rtBase;
    [fcUIAttrAutoSetUIComp("PlayerInfo", "")] private RectTransform _rtDetail;
    private fcGuildBattle_BattleUserInfo _battleUserInfo;
    [SerializeField]
    private Text[] _lstHeroClassInfo = new Text[(int)fcE_HERO_CLASS.Count];
    /// <summary>
    /// This returns 0 while no user info has been assigned.
    /// </summary>
    public ulong p_PlayerNo { get { return _battleUserInfo == null ? 0 : _battleUserInfo.p_Player_no; } }

    public float preferredWidth {
        get{ return _rtBase == null ? 0 : _rtBase.sizeDelta.x; }
    }

    /// <summary>
    /// The height is the base row height plus the detail height when the detail panel is active;
    /// for example, base 80 with an open 200 detail gives 280. The scroll rect stacks rows by this
    /// value.
    /// </summary>
    public float preferredHeight {
        get{
            float result = 0;
            if( _rtBase )
                result = _rtBase.sizeDelta.y;

            if( _rtDetail && _rtDetail.gameObject.activeSelf ) 
                result = _rtBase.sizeDelta.y + _rtDetail.sizeDelta.y;
            
            return result;
        }
    }

    /// <summary>
    /// This is 0 whenever the detail panel is missing or hidden.
    /// </summary>
    public float detailHeight {
        get{
            float result = 0;

            if( _rtDetail && _rtDetail.gameObject.activeSelf ) 
                result = _rtDetail.sizeDelta.y;
            
            return result;
        }
    }

    /// <summary>
    /// UI 리소스 최초 로드 끝났을 때 이벤트 콜백
    /// </summary>
    protected override void _OnAwake()
    {
        base._OnAwake();

        if( _battle_ing_Label != null)
            _battle_ing_Label.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_In_Battle");
        if( _battleStart_Label != null)
            _battleStart_Label.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_Start");
        if( _deckScore_Label != null)
            _deckScore_Label.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_DeckScore");
        if( _btn_BattleStart != null)
            _btn_BattleStart.onClick.AddListener(_OnClick_BattleStart);
        if( _btn_Detail_Arrow != null)
            _btn_Detail_Arrow.onClick.AddListener(_OnClick_Detail);

        // The row starts collapsed, so the first layout uses the base height only.
        _detailObject.SetActive(false);

    }
    /// <summary>
    /// 위쪽 스크롤 뷰 세팅에서 호출됨
    /// (퍼포먼스 관련해서 한 아이템당 어떤한 처리가 최초 한 번만 되어야 해서 따로 분리함)
    /// </summary>
    /// <param name='playerNo'>
    /// Playerno.
    /// </param>
    public void SetData( ulong playerNo )
    {
        // If no user has this number, the detail panel is closed and the previously assigned user
        // info is left as it was.
        fcGuildBattle_BattleUserInfo userinfo = fcSingleton<fcGuildManager>.Instance.p_BattleUserAll.Find(x => x.p_Player_no == playerNo);
        if (userinfo != null)
        {
            _SetData(userinfo);
        }
        else
        {
            ShowDetail(false);
            return;
        }
    }
    /// <summary>
    /// 아이템 상태 데이터 갱신함수 
    /// (SetData가 한 번이라도 불려지면 계속 호출됨)
    /// </summary>
    private void _SetData( fcGuildBattle_BattleUserInfo userinfo )
    {
        _battleUserInfo = userinfo;
        if( _battleUserInfo == null )
            return;
        _WinRateText.text = _battleUserInfo.p_WinRateString;
        string rankPattern = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Rank");
        // The localized pattern has its "{rank}" placeholder replaced by the current rank.
        _rankText.text = rankPattern.Replace("{rank}", _battleUserInfo.p_Current_rank.ToString());
        //이름
        _UserNameText.text = _battleUserInfo.p_UserName;
        

        // The in-battle marker shows only during Battle_Progress, and only for a user who is
        // playing a battle.
        if( fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState == fcE_GuildBattle_MatchState.Battle_Progress )
            _battle_ing.gameObject.SetActive(_battleUserInfo.p_Is_playing_battle);
        else
            _battle_ing.gameObject.SetActive(false);

        //만일 전투중이라면 전투시작버튼 비활성화
        if( _battleUserInfo.p_Guild_no == fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_GuildNo )
            _btn_BattleStart.interactable = false;
        else
            _btn_BattleStart.interactable = !_battleUserInfo.p_Is_playing_battle;

        Color userColor = _RankingBg.color;
        // The same own-guild test picks one of two background colors; if parsing fails, the color
        // is left unchanged.
        string colorString = _battleUserInfo.p_Guild_no == fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_GuildNo ? "#700101D7" : "#0F1B69D7";
        if( ColorUtility.TryParseHtmlString( colorString, out userColor ) )
        {
            _RankingBg.color = userColor;
        }

        // Only the row whose player matches the guild manager's selected detail user opens its
        // panel; every other row collapses.
        if( fcSingleton<fcGuildManager>.Instance.p_ShowDetailBattleUser != null )
            ShowDetail( fcSingleton<fcGuildManager>.Instance.p_ShowDetailBattleUser.p_Player_no == _battleUserInfo.p_Player_no );
        else
            ShowDetail( false );
    }
    /// <summary>
    /// 상세보기 켜기/끄기
    /// </summary>
    public void ShowDetail( bool detailOn )
    {
        _detailObject.SetActive( detailOn );
        _ArrowIcon_Bottom.gameObject.SetActive( !detailOn );
        _ArrowIcon_Top.gameObject.SetActive( detailOn );

        // Both arrows are hidden outside Battle_Progress, with no user info, or while the user is
        // in battle, which are also the states in which _OnClick_Detail does nothing.
        if(fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState != fcE_GuildBattle_MatchState.Battle_Progress || _battleUserInfo == null || _battleUserInfo.p_Is_playing_battle)
        {
            _ArrowIcon_Bottom.gameObject.SetActive(false);
            _ArrowIcon_Top.gameObject.SetActive(false);
        }

        // The detail contents are rebuilt only when the panel opens.
        if( detailOn == false )
            return;


        //상세정보 갱신
        _deckScore.text = fcUIUtil.ConvertNumberToString( _battleUserInfo.p_DeckScore );

        // Each deck slot with a hero_key above 0 adds one to its hero class's counter, and missing
        // base data uses index 7, which counts only if the array is longer than 7. For example,
        // two heroes of class 2 give classCountArray[2] = 2.
        int[] classCountArray = new int[(int)fcE_HERO_CLASS.Count];
        for( int i = 0; i < _battleUserInfo.p_Deck_info.Length; i++ )
        {
            HeroInfo heroInfo = _battleUserInfo.p_Deck_info[i];
            if( heroInfo != null && heroInfo.hero_key > 0 )
            {
                fcDataInfoCharacterBase heroBaseData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacterBase>( heroInfo.hero_key , fcE_DATAINFO_TYPE.Hero );
                int heroClassCount = (heroBaseData == null ? 
                    7 : (int)heroBaseData._heroClass);
                if( classCountArray.Length > heroClassCount )
                {
                    classCountArray[heroClassCount]++;
                }
            }
        }
        //영웅 클래스 개수 표시
        for( int i = 1; i < _lstHeroClassInfo.Length; i++ )
        {
            if( classCountArray.Length > i && _lstHeroClassInfo[i] != null )
            {
                _lstHeroClassInfo[i].text = classCountArray[i].ToString();
            }
        }
    }
    private void _OnClick_BattleStart()
    {
        // The deck is valid only when every slot is non-null and has a non-zero hero_key.
        bool IsCorrectGuildDeck = true;
        foreach (HeroInfo heroInfo in fcSingleton<fcPlayerInfo>.Instance.guildBattleDeckInfo)
        {
            if(heroInfo == null)
            {
                IsCorrectGuildDeck = false;
                break;
            }
            else if(heroInfo.hero_key == 0)
            {
                IsCorrectGuildDeck = false;
                break;
            }
        }
        // The checks run in order: deck, then the player's own battle in progress, then remaining
        // battles at 0 or fewer. The first one that fails shows its message and stops the start.
        if(IsCorrectGuildDeck == false)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Cant_StartBattle2"), fcE_MESSAGEBOX_TYPE.OK);
            return;
        }
        if (fcSingleton<fcGuildManager>.Instance.p_MyBattleUserInfo.p_Is_playing_battle)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Cant_StartBattle3"), fcE_MESSAGEBOX_TYPE.OK);
            return;
        }
        if (fcSingleton<fcGuildManager>.Instance.p_MyBattleUserInfo.p_RemainBattleCount <= 0)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Cant_StartBattle1"), fcE_MESSAGEBOX_TYPE.OK);
            return;
        }

        // The stage info opens for the first entry of the guild battle stage data.
        fcSingleton<fcUIManager>.Instance.OpenStageInfoUI(fcSingleton<fcDataManager>.Instance._dataGuildBattleStages[0]);
    }
    private void _OnClick_Detail()
    {
        if (fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState != fcE_GuildBattle_MatchState.Battle_Progress)
            return;
        if (_battleUserInfo.p_Is_playing_battle)
            return;

        // This method never opens the panel itself: a closed panel sends an enemy-info request for
        // this user, and an open one asks the popup to close this user's details.
        if ( _detailObject.activeInHierarchy == false)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleEnemyInfoReq(_battleUserInfo.p_Player_no, _battleUserInfo.p_Guild_no);
        }
        else
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_GuildBattle_BattleUserPopup, (int)fcUI_GuildBattle_BattleUserPopup.fcE_Sub_Type.CloseDetailUser, _battleUserInfo.p_Player_no);
        }
    }

    /// <summary>
    /// An unknown player number leaves the row untouched here, whereas SetData collapses the detail
    /// panel in that case.
    /// </summary>
    public override void UpdateItem( ulong playerno )
    {
        fcGuildBattle_BattleUserInfo target = fcSingleton<fcGuildManager>.Instance.p_BattleUserAll.Find(x=>x.p_Player_no == playerno);
        if( target != null )
        {
            _SetData( target );
        }
    }
}
