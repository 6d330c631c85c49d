/*
 * One row of the arena opponent list, with a detail section that opens and closes. UpdateBaseInfo
 * reads the opponent at _arenaInfoIndex from the player's arena enemy list, fills in the name,
 * guild, rank, league and in-battle marker, and caches the opponent's player number and index.
 * UpdateDetailInfo uses those cached values to look up the deck score and hero class counts.
 * preferredHeight and detailHeight change with whether the detail section is active, and the
 * battle scroll view uses them to stack rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Battle_ArenaPlayerItem : fcMono
{
    [SerializeField]
    RectTransform _rtBase;
    [SerializeField]
    Text _txtPlayerName;
    [SerializeField]
    Image _imgLeagueIcon;
    [SerializeField]
    Text _txtRanking;
    [SerializeField]
    Image _imgGuildIcon;
    [SerializeField]
    Text _txtGuildName;
    [SerializeField]
    GameObject _goArrowOpen;
    [SerializeField]
    GameObject _goArrowClose;
    [SerializeField]
    fcUIButton _btnOpenDetailInfo;
    public fcUIButton btnOpenDetailInfo { get { return _btnOpenDetailInfo; } }

    [SerializeField]
    RectTransform _rtDetail;
    [SerializeField]
    Text _txtDeckScoreLabel;
    [SerializeField]
    Text _txtDeckScoreValue;
    /// <summary>
    /// One text per hero class, indexed by class value; index 0 is never written.
    /// </summary>
    [SerializeField]
    Text[] _lstHeroClassInfo = new Text[(int)fcE_HERO_CLASS.Count];
    [SerializeField]
    fcUIButton _btnBattleStart;
    public fcUIButton btnBattleStart { get { return _btnBattleStart; } }
    [SerializeField]
    Text _txtBattleStart;
    [SerializeField]
    Text _txtUseStaminaCount;
    [SerializeField]
    GameObject _goEnemyState;

    private ArenaEnemyRankInfo _arenaRankInfo = null;
    public ArenaEnemyRankInfo arenaRankInfo { get { return _arenaRankInfo; } }

    private ulong _player_no = 0;
    public ulong player_no { get { return _player_no; } }

    private int _arenaInfoIndex = 0;
    public int arenaInfoIndex { get { return _arenaInfoIndex; } set { _arenaInfoIndex = value; } }

    private int _realInfoIndex = 0;
    public int realInfoIndex { get { return _realInfoIndex; } }
    
    private System.DateTime _dtUpdateDeteilInfo = System.DateTime.MinValue; // 정보 갱신 시간 체크용

    private RectTransform _rectTransform;
    public RectTransform rectTransform
    {
        get
        {
            // The RectTransform is fetched on first use and cached.
            if (!_rectTransform)
            {
                _rectTransform = gameObject.GetComponent<RectTransform>();
            }

            return _rectTransform;
        }
    }

    public float preferredWidth
    {
        get
        {
            // Width comes from the base rect only, and is 0 without one.
            return _rtBase == null ? 0f : _rtBase.sizeDelta.x;
        }
    }

    public float preferredHeight
    {
        get
        {
            float height = 0f;
            if (_rtBase)
            {
                height = _rtBase.sizeDelta.y;
            }
            // With the detail section open, height is base plus detail; a base of 120 and a detail
            // of 200 give 320.
            if(_rtDetail && _rtDetail.gameObject.activeSelf)
            {
                height = _rtBase.sizeDelta.y + _rtDetail.sizeDelta.y;
            }

            return height;
        }
    }

    public float detailHeight
    {
        get
        {
            float height = 0f;
            if(_rtDetail && _rtDetail.gameObject.activeSelf)
            {
                height = _rtDetail.sizeDelta.y;
            }

            return height;
        }
    }

    public bool isShowDetailInfo
    {
        get { return _rtDetail == null ? false : _rtDetail.gameObject.activeSelf; }
    }

    #region 초기화 함수들
    private void Awake()
    {
        // Falls back to a button on the base rect when none is assigned.
        if(_rtBase && _btnOpenDetailInfo == null)
        {
            _btnOpenDetailInfo = _rtBase.gameObject.GetComponent<fcUIButton>();
        }

        if(_rtDetail)
        {
            if(_txtDeckScoreLabel)
            {
                _txtDeckScoreLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_DeckScore");
            }
            if(_txtBattleStart)
            {
                _txtBattleStart.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_HistoryAttack");
            }
        }
        if(_goEnemyState)
        {
            fcUIUtil.SetGameTextToChild(_goEnemyState, "Text", "UI_Battle_Arena_In_Battle");
        }

        // Rows start collapsed; ShowDetail(false) does not fetch any detail data.
        ShowDetail(false);
    }
    #endregion

    #region 갱신 함수
    public void UpdateBaseInfo()
    {
        var lstTargetArenaRank = fcSingleton<fcPlayerInfo>.Instance.GetArenaEnemies();
        // An index past the end of the list leaves the earlier data and cached values as they
        // were.
        if (lstTargetArenaRank.Count <= _arenaInfoIndex)
        {
            return;
        }
        _arenaRankInfo = lstTargetArenaRank[_arenaInfoIndex];
        if (_arenaRankInfo == null)
        {
            return;
        }

        // The player number and real index come from the entry itself, not from _arenaInfoIndex,
        // and the detail lookups use them.
        _player_no = arenaRankInfo._enemy_player_no;
        _realInfoIndex = arenaRankInfo._index;
        if (_txtPlayerName)
        {
            _txtPlayerName.text = fcNetManager.ConvertString(arenaRankInfo._nick_name);
        }

        if (_txtGuildName)
        {
            _txtGuildName.text = fcNetManager.ConvertString(arenaRankInfo._guild_name);
        }

        int realRank = (int)arenaRankInfo._ranking;
        // The same rank conversion as the history rows: a converted rank of 0 shows as "-".
        fcE_ArenaLeagueRankType myLeague = fcDataType.ConvertRealRankToLeagueRank(ref realRank);
        if (_txtRanking)
        {
            if(realRank == 0)
            {
                _txtRanking.text = "-";
            }
            else
            {
                string rankFormat = fcSingleton<fcGameText>.Instance.GetText("UI_Lobby_ArenaRanking_Value");
                _txtRanking.text = rankFormat.Replace("{Value}", fcUIUtil.ConvertNumberToString(realRank));
            }
        }

        if (_imgLeagueIcon)
        {
            _imgLeagueIcon.sprite = fcResourceManager.Load<Sprite>(string.Format("League_{0}", myLeague));
        }

        // 전투중인지 체크
        fcUIUtil.SetActive(_goEnemyState, arenaRankInfo._is_playing_battle > 0);
    }

    public void UpdateDetailInfo()
    {
        // 유효한 적 정보 인덱스가 아니면 갱신하지 않는다
        if (_realInfoIndex < 0 || _realInfoIndex >= 5)
        {
            // Only indices 0 through 4 pass; any other value leaves the detail texts as they were.
            return;
        }

        if (_txtDeckScoreValue)
        {
            // The score text is set before the deck lookup, so it updates even when no deck info
            // is found.
            _txtDeckScoreValue.text = fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo.GetEnemyScore(_player_no));
        }

        ArenaEnemyDeck scoreInfo = fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo.GetEnemyScoreInfo(_player_no);
        if(scoreInfo == null)
        {
            // Without deck info, the stamina text and class counts keep their earlier values.
            return;
        }

        if (_txtUseStaminaCount)
        {
            _txtUseStaminaCount.text = fcSingleton<fcDataManager>.Instance._other_data.GetStaminaContentUseNumber(STAMINA_TYPE.Arena).ToString();
        }

        // 각 직업별 카운트 갱신
        SetHeroClassCount(scoreInfo);
    }

    /// <summary>
    /// 시너지에 사용될 각 직업 카운트 정보를 갱신한다.
    /// </summary>
    private void SetHeroClassCount(ArenaEnemyDeck deckInfo)
    {
        // One counter per class, sized by the Count value. A hero with no data info maps to Count
        // itself, which is out of range and skipped by the length check below.
        int[] classCount = new int[(int)(fcE_HERO_CLASS.Count)];

        for (int i = 0; i < deckInfo._enemy_info.Length; i++)
        {
            // Null slots and a hero_key of 0 or less are ignored.
            if (deckInfo._enemy_info[i] != null && deckInfo._enemy_info[i].hero_key > 0)
            {
                fcDataInfoCharacterBase heroInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacterBase>(deckInfo._enemy_info[i].hero_key, fcE_DATAINFO_TYPE.Hero);
                int heroClass = heroInfo == null ? (int)fcE_HERO_CLASS.Count : (int)heroInfo._heroClass;

                if (classCount.Length > heroClass)
                {
                    classCount[heroClass] += 1;
                }
            }
        }

        // Starts at 1, so class index 0 is never shown, and each text also needs a matching
        // counter. A deck with two heroes of class 2 and one of class 3 shows "2" and "1" in those
        // texts and "0" in the rest.
        for (int i = 1; i < _lstHeroClassInfo.Length; i++)
        {
            if (classCount.Length > i && _lstHeroClassInfo[i] != null)
            {
                _lstHeroClassInfo[i].text = classCount[i].ToString();
            }
        }
    }
    #endregion

    #region 정보 보기 열고닫기
    public void ShowDetail(bool isEnable)
    {
        // The arrows follow the state: the close arrow shows when open, and the open arrow when
        // collapsed.
        fcUIUtil.SetActive(_rtDetail.gameObject, isEnable);
        fcUIUtil.SetActive(_goArrowClose, isEnable);
        fcUIUtil.SetActive(_goArrowOpen, !isEnable);
        if (isEnable)
        {
            // Details are filled from cached data only when opening; closing leaves the texts as
            // they were.
            UpdateDetailInfo();
        }
    }
    #endregion

    #region 정보 얻어오기
    public void OnHandle_DetailEnemyInfo()
    {
        // Sends the entry cached by UpdateBaseInfo, which is still null if that method never found
        // an entry.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Arena.GetArenaAttackEnemyInfoReq(_arenaRankInfo);
    }
    #endregion
}
