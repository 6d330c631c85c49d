/*
 * Drives a ranking board popup with one tab per HeroRankingType, sub-filters for outpost, world
 * boss and guild boards, and a switch between all and friend rankings. Opening the popup, or
 * changing the tab, filter or mode, goes through _SetRankingData. If the same mode, type and
 * sub-index was requested within the last REFRESH_UPDATE_TIME seconds, it redraws from the lists
 * cached in fcPlayerInfo; otherwise it sends a request and hides the list. _BindFunction handles
 * two messages: Refresh redraws the board through _RefreshRankingBoard, and RefreshMyRank stores
 * and shows the player's own rank. Every request, cache stamp and redraw reads the shared tab,
 * sub-index and friend-mode fields, so callers set those fields first.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class fcUI_HeroRankingPopup :fcUI_PopupBase
{
    /// <summary>
    /// 길드 제외 필터 갯수.
    /// </summary>
    private const int		Outpost_Filter_Count = 7;
    /// <summary>
    /// Default lengths of the world boss and guild toggle arrays below. The setup loops read each
    /// array's Length, so the arrays themselves decide how many toggles get wired.
    /// </summary>
    private const int		WorldBoss_Filter_Count = 4;
    private const int       Guild_Filter_Count = 2;

    // 랭킹보드 탭 타입.
    public enum HeroRankingType
    {
        /// <summary>
        /// Each member's numeric value is also its tab button's index in _lstBtnFilter and in
        /// _tabIndex, and its name forms the UI_RankingBoard_Tab_ text key. Reordering members
        /// therefore reorders the tabs and changes their keys, and Count gives the number of tabs.
        /// </summary>
        Adventurer = 0,
        Outpost,
        Arena,
        WorldBoss,
        Guild,
        Count,
    }
    /// <summary>
    /// Positions match _guildRankIndex: 0 selects the notorious boss board and 1 the guild battle
    /// board in every guild code path below.
    /// </summary>
    public enum GuildRankingIndexType
    {
        NotoriousBoss = 0,
        GuildBattle,
        Count,
    }
    /// <summary>
    /// Values of ui_info._sub_type dispatched in _BindFunction.
    /// </summary>
    public enum fcE_Sub_Type
    {
        Refresh = 0,
        RefreshMyRank
    }

    [SerializeField] fcUIButton         _btnCover;
    [SerializeField] fcUIButton         _btnClose;
    [SerializeField] Text               _txtTitle;
    [SerializeField] fcUIButton         _btnFriendRank;
    [SerializeField] fcUIButton         _btnAllRank;
    [SerializeField] Text               _txtMyRank;
    RectTransform _rtMyRank;
    [SerializeField] GameObject         _goLock;
    [SerializeField] fcUI_ScrollRect    _tabScroll;
    [SerializeField] GridLayoutGroup    _tabGrid;
    RectTransform _rtTabGrid;
    fcTweenUIPosition _twTabGrid;
    /// <summary>
    /// One button per tab. OnAwake clones or hides entries so that exactly HeroRankingType.Count
    /// are active, and it needs at least one serialized element because extra buttons are cloned
    /// from the first.
    /// </summary>
    [SerializeField] List<fcUIButton>   _lstBtnFilter = new List<fcUIButton>();
    [SerializeField] fcUI_ScrollRect    _scrollRect;
    RectTransform                       _rtScrollRect;
    [SerializeField] fcUI_HeroRankingGroupItem _groupItem;
    [SerializeField] fcUIButton         _btnPrevTab;
    [SerializeField] fcUIButton         _btnNextTab;
    /// <summary>
    /// Child named BG of each tab button, kept at the same index. _SetToggleIndex shows only the
    /// one at _tabIndex to mark the selected tab.
    /// </summary>
    List<GameObject>                    _lstBtnFilterCover  = new List<GameObject>();

    /// <summary>
    /// Shown whenever a sub-filter row is on screen. _SetScroll reads its activeSelf to pick the
    /// content height.
    /// </summary>
    [SerializeField] GameObject         _goExtensionFilterAnchor;

    // outpost filter
    [SerializeField] GameObject         _goOutpostFilter;
    [SerializeField] fcUIToggle[]          _lstOutpostFilter = new fcUIToggle[Outpost_Filter_Count];

    // worldboss filter
    [SerializeField] GameObject         _goWorldBossFilter;
    [SerializeField] fcUIToggle[]          _lstWorldBossFilter = new fcUIToggle[WorldBoss_Filter_Count];

    // guild filter
    [SerializeField] GameObject			_goGuildFilter;
    [SerializeField] fcUIToggle[]          _lstGuildRankFilter = new fcUIToggle[Guild_Filter_Count];

    // arena class
    [SerializeField] Image              _imgArenaLeague;
    [SerializeField] Text               _txtMyRankingTitle;
    Text _txtLock;
    
    /// <summary>
    /// Selected tab as an int; it equals (int)_rankingType after a tab click or _ResetToggle. The
    /// outpost and world boss sub-indices are reset from game state when their tab is opened, while
    /// the guild sub-index persists between visits.
    /// </summary>
    int             _tabIndex           = 0;
    int             _outpostTabIndex    = 0;
    int             _worldBosstabIndex  = 0;
    int				_guildRankIndex		= 0;

    // 갱신 시간 간격
    const int       REFRESH_UPDATE_TIME = 10;
    /// <summary>
    /// Cache freshness stamps, keyed by friend mode, then tab type, then sub-index. Each value is
    /// the time until which cached data is reused instead of being requested again.
    /// </summary>
    Dictionary<bool, Dictionary<HeroRankingType, Dictionary<int, DateTime>>> _dicUpdateTimeRankingType = new Dictionary<bool, Dictionary<HeroRankingType, Dictionary<int, DateTime>>>();

    // 내 랭킹 기록
    Dictionary<HeroRankingType, Dictionary<int, int>> _dicMyRankingByType = new Dictionary<HeroRankingType, Dictionary<int, int>>();

    /// <summary>
    /// True while friend rankings are shown; the guild tab always forces it to false.
    /// </summary>
    bool        _isSwapFriendRanking= false;

    /// <summary>
    /// Count means no tab is chosen yet. OnAwake sets Outpost, and _OpenUI overwrites it with the
    /// popup parameter.
    /// </summary>
    HeroRankingType _rankingType    = HeroRankingType.Count;

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Common_HeroRanking; }
    }

    /// <summary>
    /// One-time setup that localizes text, wires every listener, matches the tab button count to
    /// the enum and preselects each sub-filter toggle from current game state. It must run before
    /// _OpenUI, which relies on the covers, toggles and cached RectTransforms gathered here.
    /// </summary>
    protected override void OnAwake()
    {
        if (_txtTitle)
        {
            _txtTitle.text = fcGameText.Instance.GetText("UI_ActivityPanel_Ranking");
        }

        if (_btnCover)
        {
            _btnCover.onClick.AddListener(_CloseWindow);
        }

        if (_btnClose)
        {
            _btnClose.onClick.AddListener(_CloseWindow);
        }

        if (_scrollRect)
        {
            _rtScrollRect = _scrollRect.GetComponent<RectTransform>();
        }

        // Example: with Count 5 and two serialized buttons, three clones of the first button are
        // added under _tabGrid; with seven buttons, indices 5 and 6 are hidden.
        if ((int)HeroRankingType.Count > _lstBtnFilter.Count)
        {
            int gap = (int)HeroRankingType.Count - _lstBtnFilter.Count;
            for (int i = 0; i < gap; ++i)
            {
                GameObject go = null;

                fcUIUtil.CreateUIInstanceObject(out go, _lstBtnFilter[0].gameObject, _tabGrid.gameObject, string.Empty);
                _lstBtnFilter.Add(go.GetComponent<fcUIButton>());
            }
        }
        else if ((int)HeroRankingType.Count < _lstBtnFilter.Count)
        {
            int gap = (int)HeroRankingType.Count;
            for (int i = gap; i < _lstBtnFilter.Count; ++i)
            {
                fcUIUtil.SetActive(_lstBtnFilter[i], false);
            }
        }

        _lstBtnFilterCover.Clear();
        for (int i = 0; i < _lstBtnFilter.Count; ++i)
        {
            // Copy the loop variable so each listener keeps its own index; a lambda capturing i
            // directly would see i's final value.
            int index = i;

            Text fltText = fcUIUtil.FindComponent<Text>(_lstBtnFilter[i].gameObject, "Text");
            // Hidden extra buttons get no tab text, but they still get a listener and a cover
            // entry, which keeps both lists index-aligned.
            if (fltText && (int)HeroRankingType.Count > i)
            {
                fltText.text = fcGameText.Instance.GetText(string.Format("UI_RankingBoard_Tab_{0}", (HeroRankingType)i));
            }

            _lstBtnFilter[i].onClick.AddListener(() => { _OnToggleFilter(index); });
            _lstBtnFilterCover.Add(fcUIUtil.FindChild(_lstBtnFilter[i].gameObject, "BG"));
        }

        // Preselect the outpost toggle matching outpostInfo.wday. The listener is registered
        // before isOn is set, so a change notification from the toggle reaches
        // _OnOutpostToggleFilter.
        int outpostIndex = _GetIndexByType(HeroRankingType.Outpost);
        for (int i = 0; i < _lstOutpostFilter.Length; ++i)
        {
            int tempOutpostIndex = i;

            Text filterText = fcUIUtil.FindComponent<Text>(_lstOutpostFilter[i].gameObject, "Text");
            if (filterText)
            {
                filterText.text = fcGameText.Instance.GetText(string.Format("UI_Preference_{0}_Filter{1}", HeroRankingType.Outpost, i));
            }

            _lstOutpostFilter[i].onValueChanged.AddListener((isOn) => { _OnOutpostToggleFilter(tempOutpostIndex, isOn); });

            if (tempOutpostIndex == outpostIndex)
            {
                _lstOutpostFilter[i].isOn = true;
            }
        }

        // Preselect the toggle at the current world boss's position among the WorldBossData keys.
        int worldBossIndex = _GetIndexByType(HeroRankingType.WorldBoss);
        for (int i = 0; i < _lstWorldBossFilter.Length; ++i)
        {
            int tempWorldBossIndex = i;

            Text filterText = fcUIUtil.FindComponent<Text>(_lstWorldBossFilter[i].gameObject, "Text");
            if (filterText)
            {
                filterText.text = fcGameText.Instance.GetText(string.Format("UI_Preference_{0}_Filter{1}", HeroRankingType.WorldBoss, i));
            }

            _lstWorldBossFilter[i].onValueChanged.AddListener((isOn) =>{ _OnWorldBossToggleFilter(tempWorldBossIndex, isOn); });

            if (tempWorldBossIndex == worldBossIndex)
            {
                _lstWorldBossFilter[i].isOn = true;
            }
        }

        // _GetIndexByType returns the current _guildRankIndex here, which is 0 on first setup.
        int guildIndex = _GetIndexByType(HeroRankingType.Guild);
        for (int i = 0; i < _lstGuildRankFilter.Length; ++i)
        {
            int tempGuildIndex = i;

            Text filterText = fcUIUtil.FindComponent<Text>(_lstGuildRankFilter[i].gameObject, "Text");
            if (filterText)
            {
                filterText.text = fcGameText.Instance.GetText(string.Format("UI_Preference_{0}_Filter{1}", HeroRankingType.Guild, i));
            }

            _lstGuildRankFilter[i].onValueChanged.AddListener((isOn) => { _OnGuildToggleFilter(tempGuildIndex, isOn); });
        
            if (tempGuildIndex == guildIndex)
            {
                _lstGuildRankFilter[i].isOn = true;
            }
        }

        if (_txtMyRankingTitle)
        {
            _txtMyRankingTitle.text = fcGameText.Instance.GetText("UI_RankingBoardMyRanking");
        }

        if (_btnFriendRank)
        {
            fcUIUtil.SetGameTextToChild(_btnFriendRank.gameObject, "Text", "UI_RankingBoardFriendRanking");
            _btnFriendRank.onClick.AddListener(_OnHandle_FriendRanking);
        }

        if (_btnAllRank)
        {
            fcUIUtil.SetGameTextToChild(_btnAllRank.gameObject, "Text", "UI_RankingBoardAllRanking");
            _btnAllRank.onClick.AddListener(_OnHandle_AllRanking);
        }

        if (_btnPrevTab)
        {
            _btnPrevTab.onClick.AddListener(() => { _MoveScroll(true); });
        }

        if (_btnNextTab)
        {
            _btnNextTab.onClick.AddListener(() => { _MoveScroll(false); });
        }

        if (_goLock)
        {
            _txtLock = fcUIUtil.FindComponent<Text>(_goLock, "SpeechText");
            if (_txtLock)
            {
                _txtLock.text = fcGameText.Instance.GetText("UI_RankingBoard_Lock");
            }
        }


        // Default tab until _OpenUI supplies the real one.
        _rankingType            = HeroRankingType.Outpost;
        _isSwapFriendRanking    = false;

        if (_tabGrid)
        {
            _rtTabGrid      = _tabGrid.GetComponent<RectTransform>();
            _twTabGrid      = _tabGrid.GetComponent<fcTweenUIPosition>();
        }

        if (_txtMyRank)
        {
            _rtMyRank       = _txtMyRank.GetComponent<RectTransform>();
        }

        fcUIUtil.SetActive(_btnPrevTab, true);
        fcUIUtil.SetActive(_btnNextTab, true);
    }
    /// <summary>
    /// param must be a boxed HeroRankingType naming the tab to show. The board is drawn from cached
    /// data first; then the sub-filter index is reset from game state and the tab covers are
    /// updated. AddTime marks the current mode, type and sub-index fresh, so a selection made
    /// within the window reuses the cache.
    /// </summary>
    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param); 

        _rankingType            = (HeroRankingType)param;
        _isSwapFriendRanking    = false;

        _RefreshRankingBoard(_rankingType);
        // Puts the tab strip back at its start position.
        _ResetScroll();

        int tabIndex = 0;
        switch (_rankingType)
        {
            case HeroRankingType.Outpost:
                tabIndex = _outpostTabIndex = _GetIndexByType(_rankingType);
                break;

            case HeroRankingType.WorldBoss:
                tabIndex = _worldBosstabIndex = _GetIndexByType(_rankingType);
                break;
            case HeroRankingType.Guild:
	    			// Guild keeps its previous sub-index, because _GetIndexByType returns
	    			// _guildRankIndex unchanged.
	    			tabIndex = _guildRankIndex = _GetIndexByType( _rankingType );
				break;
        }

        _ResetToggle((int)_rankingType, tabIndex);

        AddTime(_isSwapFriendRanking, _rankingType);
    }
    /// <summary>
    /// Both the cover and the close button route here, so the lobby hero-object notification is
    /// sent on every close.
    /// </summary>
    protected override void _CloseWindow()
    {
        base._CloseWindow();   
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_HeroObjectOnOff) { _data_bool1 = true });
    }

    /// <summary>
    /// Redraws the board for type from the lists cached in fcPlayerInfo without sending any
    /// request. Copying into a local list means the sort below reorders only this copy. filterIndex
    /// tells the group item which sub-filter the rows belong to, and it stays 0 for tabs without
    /// sub-filters.
    /// </summary>
    void _RefreshRankingBoard(HeroRankingType type)
    {
        List<RankingBoardInfoBase>      lstExistInfo    = new List<RankingBoardInfoBase>();
        int                             filterIndex     = 0;

        switch (type)
        {
            case HeroRankingType.Adventurer:
                {
                    if (_isSwapFriendRanking) { lstExistInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.lstAdventurerFriendRankingBoard.ToArray()); }
                    else { lstExistInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.lstAdventurerRankingBoard.ToArray()); }
                }
                break;

            case HeroRankingType.Outpost:
                {
                    filterIndex = _outpostTabIndex;
                    lstExistInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.GetOutpostRankingData(_isSwapFriendRanking, _outpostTabIndex).ToArray());
                }
                break;

            case HeroRankingType.Arena:
                {
                    if (_isSwapFriendRanking) { lstExistInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.lstArenaFriendRankingBoard.ToArray()); }
                    else { lstExistInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.lstArenaRankingBoard.ToArray()); }
                }
                break;

            case HeroRankingType.WorldBoss:
                {
                    filterIndex = _worldBosstabIndex;
                    lstExistInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.GetWorldBossRankingData(_isSwapFriendRanking, _worldBosstabIndex).ToArray());
                }
                break;
            case HeroRankingType.Guild:
                {
                    // Guild boards have no friend view, so friend mode is cleared. This also makes
                    // the title, lock text and later cache stamps use the all-rankings mode.
                    _isSwapFriendRanking = false;

					if (_guildRankIndex == 0)
						lstExistInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.lstNotoriousBossRankingBoard.ToArray());
					else if (_guildRankIndex == 1)
						lstExistInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.lstGuildBattleRankingBorad.ToArray());

					filterIndex = _guildRankIndex;
                }
                break;
        }

        // Re-enables the list that _SendRankingBoardReq disabled while waiting for data.
        SetScrollActive(true);
        _SetScroll();

        if (_scrollRect)   { _scrollRect.ResetMovePosition(); }
        if (_groupItem) { _groupItem.ResetPosition(); }

        if (_txtTitle)
        {
            _txtTitle.text = fcGameText.Instance.GetText(_isSwapFriendRanking ? "UI_RankingBoardTitleFriendRanking" : "UI_RankingBoardTitleAllRanking");
        }

        // Rank 0 entries go last and the rest ascend by rank; for example, ranks 0, 3, 1 sort to
        // 1, 3, 0. Two rank 0 entries compare equal, and List.Sort is not stable, so their
        // relative order may change.
        lstExistInfo.Sort((RankingBoardInfoBase x, RankingBoardInfoBase y) =>
        {
            if (x._rank == 0 && 0 < y._rank) { return 1; }
            else if (0 < x._rank && y._rank == 0) { return -1; }
            else
            {
                if (x._rank > y._rank) { return 1; }
                else if (x._rank < y._rank) { return -1; }
            }
            return 0;
        });

        if (_scrollRect)
        {
            // Content size is set from the row count before the group item fills in the rows.
            _scrollRect.UpdateContentObjectSize(_groupItem, lstExistInfo.Count, 1.0f, true);
        }

        if (_groupItem)
        {
            _groupItem.RefreshRankingList(type, lstExistInfo, filterIndex, _isSwapFriendRanking);
        }

        // The guild tab hides both mode buttons. Other tabs show only the button that switches to
        // the mode not currently shown.
        if (type == HeroRankingType.Guild)
        {
            fcUIUtil.SetActive(_btnAllRank, false);
            fcUIUtil.SetActive(_btnFriendRank, false);
        }
        else
        {
            _SwitchSwapRankingText(_isSwapFriendRanking);
        }

        // An empty list shows the lock panel in place of rows, with the message chosen by
        // SetLockText.
        fcUIUtil.SetActive(_goLock, lstExistInfo.Count == 0);
        if (_goLock && _goLock.activeSelf)
        {
            SetLockText();
        }

        // Look up the stored own rank under the same sub-index RefreshMyRank used: the outpost or
        // world boss filter index, otherwise 0. An empty board or a missing entry yields 0, which
        // _SetMyRanking treats as no rank.
        int rankingIndex = 0;
        switch (_rankingType)
        {
            case HeroRankingType.Outpost:   { rankingIndex = _outpostTabIndex; } break;
            case HeroRankingType.WorldBoss: { rankingIndex = _worldBosstabIndex; } break;
        }

        int rank = 0;
        if (0 < lstExistInfo.Count && _dicMyRankingByType.ContainsKey(_rankingType) && _dicMyRankingByType[_rankingType].ContainsKey(rankingIndex))
        {
            rank = _dicMyRankingByType[_rankingType][rankingIndex];
        }

        _SetMyRanking(rank);
    }

    /// <summary>
    /// Sends the request matching _rankingType and its sub-index without waiting for the answer.
    /// When refreshTime is true, the cache stamp starts at send time, so repeated selections within
    /// REFRESH_UPDATE_TIME seconds redraw from cache rather than resend. The list stays hidden
    /// until _RefreshRankingBoard enables it again.
    /// </summary>
    void _SendRankingBoardReq(bool isSwapFriendRanking, bool refreshTime)
    {
        switch (_rankingType)
        {
			case HeroRankingType.Adventurer:
				{
					if (isSwapFriendRanking) { fcSingleton<fcNetManager>.Instance.m_packetHandler_ranking_board.Packet_GetBuddyPlayerLevelRankingBoardInfoReq(); }
					else { fcSingleton<fcNetManager>.Instance.m_packetHandler_ranking_board.Packet_GetPlayerLevelRankingBoardInfoReq(); }
				}
				break;

			case HeroRankingType.Outpost:
				{
                    // The outpost sub-index is sent both as a byte and as an int.
                    if (isSwapFriendRanking) { fcSingleton<fcNetManager>.Instance.m_packetHandler_ranking_board.Packet_GetBuddyOutpostRankingBoardInfoReq((byte)_outpostTabIndex, _outpostTabIndex); }
                    else { fcSingleton<fcNetManager>.Instance.m_packetHandler_ranking_board.Packet_GetOutpostRankingBoardInfoReq((byte)_outpostTabIndex, _outpostTabIndex); }
				}
				break;

			case HeroRankingType.Arena:
				{
					if (isSwapFriendRanking) { fcSingleton<fcNetManager>.Instance.m_packetHandler_ranking_board.Packet_GetBuddyArenaRankingBoardInfoReq(); }
					else { fcSingleton<fcNetManager>.Instance.m_packetHandler_ranking_board.Packet_GetArenaRankingBoardInfoReq(); }
				}
				break;

			case HeroRankingType.WorldBoss:
				{
					// World boss requests carry the WorldBossData key at that position, narrowed
					// to ushort, plus the position itself.
					if (isSwapFriendRanking) { fcSingleton<fcNetManager>.Instance.m_packetHandler_ranking_board.Packet_GetBuddyWorldBossRankingBoardInfoReq((ushort)_GetWorldBossKey(_worldBosstabIndex), _worldBosstabIndex); }
					else { fcSingleton<fcNetManager>.Instance.m_packetHandler_ranking_board.Packet_GetWorldBossRankingBoardInfoReq((ushort)_GetWorldBossKey(_worldBosstabIndex), _worldBosstabIndex); }
				}
				break;

			case HeroRankingType.Guild:
                {
                    if (_guildRankIndex == 0) { fcSingleton<fcNetManager>.Instance.m_packetHandler_ranking_board.Packet_GetNotoriousBossRankingBoardInfoReq(); }
                    else if (_guildRankIndex == 1) { fcSingleton<fcNetManager>.Instance.m_packetHandler_ranking_board.GetGuildBattleRankBoardReq(); }
                }
                break;
        }


        if(refreshTime)
        {
            // The stamp is keyed by the _isSwapFriendRanking field rather than the parameter; the
            // callers here pass that field, so the two agree.
            AddTime(_isSwapFriendRanking, _rankingType);
        }
        SetScrollActive(false);
    }

    /// <summary>
    /// Toggles vertical scrolling and the row container together, so a hidden list cannot be
    /// scrolled.
    /// </summary>
    void SetScrollActive(bool active)
    {
        if (_scrollRect)
        {
            _scrollRect.vertical = active;
        }

        if (_groupItem)
        {
            fcUIUtil.SetActive(_groupItem.contentTransform.gameObject, active);
        }
    }

    void _ResetScroll()
    {
        if (_rtTabGrid)
        {
            _rtTabGrid.anchoredPosition3D = Vector3.zero;
        }
    }

    /// <summary>
    /// filterIndex is a tab index and index is a sub-filter index. An out-of-range sub-index is
    /// stored but selects no toggle; for example, a world boss index equal to the key count when
    /// the current boss is not found. Guild and tabs without sub-filters only update the tab
    /// covers.
    /// </summary>
    void _ResetToggle(int filterIndex, int index)
    {
        _tabIndex = filterIndex;
        switch((HeroRankingType)filterIndex)
        {
            case HeroRankingType.Outpost:
                {
                    _outpostTabIndex = index;
                    if(_lstOutpostFilter.Length > index)        { _lstOutpostFilter[index].isOn = true; }
                }
                break;

            case HeroRankingType.WorldBoss:
                {
                    _worldBosstabIndex = index;
                    if (_lstWorldBossFilter.Length > index)     { _lstWorldBossFilter[index].isOn = true; }
                }
                break;
        }
        _SetToggleIndex();
    }

    void _SetToggleIndex()
    {
        for (int i = 0; i < _lstBtnFilterCover.Count; ++i)
        {
            fcUIUtil.SetActive(_lstBtnFilterCover[i], i == _tabIndex);
        }
    }

    /// <summary>
    /// Tweens the tab strip to its start (prev) or to its far end, where the end offset is the
    /// strip width minus the viewport width, floored at 0. Duration scales with the distance left:
    /// with a 1000-wide strip and a 720-wide viewport the target is -280, and from x -140 the ratio
    /// is 0.5, giving 0.125 s. A move to the start divides by 0, and the resulting infinity or NaN
    /// is treated as 0, so it always takes the full 0.25 s.
    /// </summary>
    void _MoveScroll(bool isPrev)
    {
        if (_twTabGrid)
        {
            float       sizeDeltaGap    = _rtTabGrid.sizeDelta.x - _tabScroll.rectTransformBase.sizeDelta.x;
            _twTabGrid._targetValue     = isPrev ? Vector2.zero : new Vector2(-Mathf.Max(0.0f, sizeDeltaGap), 0.0f);

            float       currentPosX     = fcUIUtil.RoundValue(_rtTabGrid.anchoredPosition.x, 3);
            float       movePerc        = float.IsInfinity(currentPosX / _twTabGrid._targetValue.x) ? 0.0f : currentPosX / _twTabGrid._targetValue.x;
                        movePerc        = float.IsNaN(movePerc) ? 0.0f : movePerc;
                        movePerc        = Mathf.Max(0.0f, movePerc);
            _twTabGrid.duration          = (1.0f - movePerc) * 0.25f;
            _twTabGrid.PlayAnimation();
        }
    }

    /// <summary>
    /// Shows only the button that switches to the other mode: All while friend rankings are shown,
    /// Friend otherwise.
    /// </summary>
    void _SwitchSwapRankingText(bool isSwap)
    {
        fcUIUtil.SetActive(_btnAllRank, isSwap);
        fcUIUtil.SetActive(_btnFriendRank, !isSwap);
    }

    /// <summary>
    /// For Arena, ConvertRealRankToLeagueRank takes rank by ref and may rewrite it before the
    /// checks below use it. The league icon is loaded by league name and shown only for a positive
    /// rank.
    /// </summary>
    void _SetMyRanking(int rank)
    {
        if (_rankingType == HeroRankingType.Arena)
        {
            fcE_ArenaLeagueRankType league = fcDataType.ConvertRealRankToLeagueRank(ref rank);

            if (_imgArenaLeague && 0 < rank)
            {
                _imgArenaLeague.sprite = fcResourceManager.Load<Sprite>(string.Format("League_{0}", league), fcE_Preload_Type.None);
            }
        }
            
        fcUIUtil.SetActive(_imgArenaLeague, (_rankingType == HeroRankingType.Arena && 0 < rank));
        if (_txtMyRank)
        {
	        // Both labels are re-enabled on each call because the guild battle view hides them.
	        _txtMyRank.gameObject.SetActive( true );
			_txtMyRankingTitle.gameObject.SetActive( true );

	        if ( _rankingType == HeroRankingType.Guild )
	        {
		        // The guild tab ignores rank. The notorious boss view shows a summary from the
		        // guild manager, and the guild battle view hides both labels.
		        if ( _guildRankIndex == 0 )
			        _txtMyRank.text = fcSingleton<fcGuildManager>.Instance.GetGuildRankTextSimple();
		        else if ( _guildRankIndex == 1 )
		        {
			        _txtMyRank.gameObject.SetActive( false );
			        _txtMyRankingTitle.gameObject.SetActive( false );

			        _txtMyRank.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Battle_WorldBoss_NotEntered" );
		        }
	        }
	        else
	        {
		        if ( rank <= 0 )
			        _txtMyRank.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Battle_WorldBoss_NotEntered" );
		        else
		        {
			        string sRankText = fcSingleton<fcGameText>.Instance.GetText( "UI_Battle_WorldBoss_Rank" );
			        // The localized string holds a {rank} placeholder that is replaced with the
			        // number; for example, rank 12 fills in 12.
			        _txtMyRank.text = sRankText.Replace( "{rank}", rank.ToString() );
		        }
	        }
        }

        if (_rtMyRank)
        {
            // The rank text moves right to x -8 only when the arena league icon is shown beside
            // it; otherwise it sits at x -80.
            _rtMyRank.anchoredPosition = new Vector2(_rankingType == HeroRankingType.Arena && 0 < rank ? -8 : -80.0f, 10.0f);
        }
    }

    /// <summary>
    /// Central path for every tab, filter and mode change. If the stamp for the current mode, type
    /// and sub-index is still in the future, the cached lists are redrawn; otherwise a request goes
    /// out and the stamp restarts. Set _rankingType, the sub-index and the friend flag before
    /// calling.
    /// </summary>
    void _SetRankingData()
    {
        if (IsRefreshSendReq(_rankingType))
        {
            _RefreshRankingBoard(_rankingType);
        }
        else
        {
            _SendRankingBoardReq(_isSwapFriendRanking, true);
        }
    }

    /// <summary>
    /// Shows the sub-filter row for the current tab and resizes the list area to fit. Tabs with a
    /// filter row get a lower, shorter list, and the default layout uses the full 816 height.
    /// </summary>
    void _SetScroll()
    {
        fcUIUtil.SetActive(_goExtensionFilterAnchor, (_rankingType == HeroRankingType.Outpost || _rankingType == HeroRankingType.WorldBoss || _rankingType == HeroRankingType.Guild));

        fcUIUtil.SetActive(_goOutpostFilter, _rankingType == HeroRankingType.Outpost);
        fcUIUtil.SetActive(_goWorldBossFilter, _rankingType == HeroRankingType.WorldBoss);
		fcUIUtil.SetActive(_goGuildFilter, _rankingType == HeroRankingType.Guild);

		if (_rtScrollRect)
        {
            switch (_rankingType)
            {
                case HeroRankingType.Outpost:
					{
						_rtScrollRect.anchoredPosition3D = new Vector2(0, -140.0f);
						_rtScrollRect.sizeDelta = new Vector2(720.0f, 720.0f);
					}
					break;

                case HeroRankingType.WorldBoss:
                    {
                        _rtScrollRect.anchoredPosition3D = new Vector2(0.0f, -145.0f);
                        _rtScrollRect.sizeDelta = new Vector2(720.0f, 710.0f);
                    }
                    break;
                case HeroRankingType.Guild:
                    {
                        _rtScrollRect.anchoredPosition3D = new Vector2(0.0f, -120.0f);
                        _rtScrollRect.sizeDelta = new Vector2(720.0f, 760.0f);
                    }
                    break;
                default:
                    {
                        _rtScrollRect.anchoredPosition3D = new Vector2(0.0f, -102.0f);
                        _rtScrollRect.sizeDelta = new Vector2(720.0f, 816.0f);
                    }
                    break;
            }
        }

		if (_scrollRect)
		{
			// Relies on the anchor's activeSelf set at the top of this method, so that SetActive
			// call must stay first.
			_scrollRect.defaultContentSize = new Vector2(720.0f, _goExtensionFilterAnchor.activeSelf ? 680.0f : 816.0f);
		}
    }
    #region CALLBACK
    /// <summary>
    /// Clicking the already selected tab only refreshes the covers. A new tab resets friend mode
    /// and, for outpost and world boss, moves the sub-filter selection to the one matching current
    /// game state before loading data.
    /// </summary>
    void _OnToggleFilter(int index)
    {
        if (_tabIndex != index)
        {
            _tabIndex           = index;
            _rankingType        = (HeroRankingType)_tabIndex;
            _isSwapFriendRanking= false;

            int tabIndex        = 0;
            if (_rankingType == HeroRankingType.Outpost)
            {
                tabIndex = _GetIndexByType(_rankingType);

                if (_outpostTabIndex != tabIndex &&  _lstOutpostFilter.Length > tabIndex)
                {
                    _lstOutpostFilter[_outpostTabIndex].isOn = false;
                    _lstOutpostFilter[tabIndex].isOn            = true;
                }
            }
            else if(_rankingType == HeroRankingType.WorldBoss)
            {
                tabIndex = _GetIndexByType(_rankingType);

                if (_worldBosstabIndex != tabIndex && _lstWorldBossFilter.Length > tabIndex)
                {
                    _lstWorldBossFilter[_worldBosstabIndex].isOn     = false;
                    _lstWorldBossFilter[tabIndex].isOn              = true;
                }
            }

            _SetRankingData();
        }

        _SetToggleIndex();
    }

    /// <summary>
    /// Only a toggle turning on matters; the old toggle switching off is ignored. A new index loads
    /// data through the cache check, while the same index turning on again just redraws from cache.
    /// </summary>
    void _OnOutpostToggleFilter(int index, bool isOn)
    {
        if (isOn && _outpostTabIndex != index)
        {
            _outpostTabIndex = index;

            _SetRankingData();
        }
        else
        {
            if (isOn)
            {
                _RefreshRankingBoard(HeroRankingType.Outpost);
            }
        }
    }

    /// <summary>
    /// Same rule as the outpost handler, applied to world boss positions.
    /// </summary>
    void _OnWorldBossToggleFilter(int index, bool isOn)
    {
        if (isOn && _worldBosstabIndex != index)
        {
            _worldBosstabIndex = index;
            _SetRankingData();
        }
        else 
        {
            if (isOn)
            {
                _RefreshRankingBoard(HeroRankingType.WorldBoss);
            }
        }
    }

    /// <summary>
    /// Same rule again, for guild sub-index 0 or 1.
    /// </summary>
    void _OnGuildToggleFilter( int index, bool isOn )
    {
	    if ( isOn && _guildRankIndex != index )
	    {
		    _guildRankIndex = index;
		    _SetRankingData();
	    }
	    else
	    {
		    if ( isOn )
		    {
			    _RefreshRankingBoard( HeroRankingType.Guild );
		    }
	    }
	}

    /// <summary>
    /// Both mode buttons set the flag before calling _SetRankingData, so the cache check and any
    /// request use the new mode.
    /// </summary>
    void _OnHandle_FriendRanking()
    {
        _isSwapFriendRanking = true;
        _SetRankingData();
    }

    void _OnHandle_AllRanking()
    {
        _isSwapFriendRanking = false;
        _SetRankingData();
    }

    /// <summary>
    /// Marks cached data fresh until REFRESH_UPDATE_TIME seconds from now, creating missing
    /// dictionary levels on the way. The sub-index comes from the current _rankingType (0 for tabs
    /// without sub-filters), while the type level uses the argument. Example: friend rankings for
    /// world boss position 2, stamped at time T, stay fresh until T plus 10 seconds.
    /// </summary>
    void AddTime(bool isSwapFriendRanking, HeroRankingType type)
    {
        int rankingIndex = 0;
		switch ( _rankingType )
		{
		case HeroRankingType.Outpost: { rankingIndex = _outpostTabIndex; } break;
		case HeroRankingType.WorldBoss: { rankingIndex = _worldBosstabIndex; } break;
		case HeroRankingType.Guild: { rankingIndex = _guildRankIndex; } break;
		}

        if(!_dicUpdateTimeRankingType.ContainsKey(_isSwapFriendRanking))
        {
            _dicUpdateTimeRankingType[_isSwapFriendRanking] = new Dictionary<HeroRankingType, Dictionary<int, DateTime>>();
        }

        if(!_dicUpdateTimeRankingType[_isSwapFriendRanking].ContainsKey(type))
        {
            _dicUpdateTimeRankingType[_isSwapFriendRanking][type] = new Dictionary<int, DateTime>();
        }

        if(_dicUpdateTimeRankingType[_isSwapFriendRanking][type].ContainsKey(rankingIndex))
        {
            _dicUpdateTimeRankingType[_isSwapFriendRanking][type][rankingIndex] = DateTime.Now.AddSeconds(REFRESH_UPDATE_TIME);
        }
        else
        {
            _dicUpdateTimeRankingType[_isSwapFriendRanking][type].Add(rankingIndex, DateTime.Now.AddSeconds(REFRESH_UPDATE_TIME));
        }
    }

    /// <summary>
    /// Returns true while the stamp for the current mode, type and sub-index is still in the
    /// future, meaning the cached data can be shown without a request. When no stamp exists yet, it
    /// returns false.
    /// </summary>
    bool IsRefreshSendReq(HeroRankingType type)
    {
        int rankingIndex = 0;
        switch (_rankingType)
        {
			case HeroRankingType.Outpost: { rankingIndex = _outpostTabIndex; } break;
			case HeroRankingType.WorldBoss: { rankingIndex = _worldBosstabIndex; } break;
			case HeroRankingType.Guild: { rankingIndex = _guildRankIndex; } break;
        }

        if(_dicUpdateTimeRankingType.ContainsKey(_isSwapFriendRanking) && _dicUpdateTimeRankingType[_isSwapFriendRanking].ContainsKey(type) && _dicUpdateTimeRankingType[_isSwapFriendRanking][type].ContainsKey(rankingIndex))
        {
            return _dicUpdateTimeRankingType[_isSwapFriendRanking][type][rankingIndex] > DateTime.Now;
        }

        return false;
    }

    /// <summary>
    /// Maps a filter position to the WorldBossData key found at that position when walking the key
    /// collection, the same walk _GetIndexByType uses, which keeps positions and keys paired. A
    /// position past the last key returns 1.
    /// </summary>
    int _GetWorldBossKey(int index)
    {
        Dictionary<int, fcDataInfoBase> dicData     = fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.WorldBossData];
        int                             indexCount  = 0;

        Dictionary<int, fcDataInfoBase>.KeyCollection keys = dicData.Keys;
        foreach(int key in keys)
        {
            if(index == indexCount)    { return key; }
            ++indexCount;
        }

        return 1;
    }

    /// <summary>
    /// Returns the sub-filter index that matches current game state, used to preselect toggles.
    /// </summary>
    int _GetIndexByType(HeroRankingType type)
    {
        switch (type)
        {
            case HeroRankingType.Outpost:
                {
                    // Outpost uses outpostInfo.wday directly as the toggle index.
                    return fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday;
                }
            case HeroRankingType.WorldBoss:
                {
                    // Counts keys until the current world boss key is reached. If that key is
                    // absent, the loop runs out and the key count is returned.
                    int index = 0;
                    Dictionary<int, fcDataInfoBase> dicData = fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.WorldBossData];
                    Dictionary<int, fcDataInfoBase>.KeyCollection keys = dicData.Keys;

                    foreach (int key in keys)
                    {
                        if (key == fcSingleton<fcBattleManager>.Instance.worldBossInfo._boss_key) { break; }
                        ++index;
                    }

                    return index;
                }
			case HeroRankingType.Guild:
	        {
		        return _guildRankIndex;
			}
            default:
                {
                    return 0;
                }
        }
    }

    /// <summary>
    /// In friend mode outside the guild tab, the message distinguishes having no friends at all
    /// from having friends with no entries on this board. Otherwise it shows the generic lock text.
    /// </summary>
    void SetLockText()
    {
        if (_txtLock)
        {
            if (_isSwapFriendRanking && _rankingType != HeroRankingType.Guild)
            {
                List<BuddyInfo> lstIdMyFriend = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList(fcE_Buddy_Type.Friend);

                _txtLock.text = fcGameText.Instance.GetText(0 == lstIdMyFriend.Count ? "UI_RankingBoard_Lock_EmptyFriend" : "UI_RankingBoard_Lock_EmptyFriendJoin");
            }
            else
            {
                _txtLock.text = fcGameText.Instance.GetText("UI_RankingBoard_Lock");
            }
        }
    }
    #endregion

    /// <summary>
    /// Refresh takes the tab from _data_int1 and the mode from _data_bool1 and redraws from cache.
    /// RefreshMyRank stores _data_int1 as the own rank under the current tab and sub-index, then
    /// shows it. The sub-index is the outpost or world boss filter index, or 0 for other tabs,
    /// which matches the lookup in _RefreshRankingBoard.
    /// </summary>
    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.Refresh:
                {
                    _rankingType = (HeroRankingType)ui_info._data_int1;
                    _isSwapFriendRanking = ui_info._data_bool1;

                    _RefreshRankingBoard(_rankingType);
                }
                break;
            case fcE_Sub_Type.RefreshMyRank:
                {
                    int tabIndex = 0;
                    switch ( _rankingType )
                    {
                        case HeroRankingType.Outpost: { tabIndex = _outpostTabIndex; } break;
                        case HeroRankingType.WorldBoss: { tabIndex = _worldBosstabIndex; } break;
                    }

                    if(!_dicMyRankingByType.ContainsKey(_rankingType))
                    {
                        _dicMyRankingByType[_rankingType] = new Dictionary<int, int>();
                    }

                    if(_dicMyRankingByType[_rankingType].ContainsKey(tabIndex))
                    {
                        _dicMyRankingByType[_rankingType][tabIndex] = ui_info._data_int1;
                    }
                    else
                    {
                        _dicMyRankingByType[_rankingType].Add(tabIndex, ui_info._data_int1);
                    }

                    _SetMyRanking(ui_info._data_int1);
                }
                break;
        }
    }
}
