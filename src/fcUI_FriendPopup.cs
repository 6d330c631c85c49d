/*
 * Runs a four-tab friend popup: the friend list, incoming and outgoing requests, recommended or
 * searched players, and an invite tab. Each tab toggle sets _current_category and asks the server
 * for fresh data at most once every 10 seconds per tab. It then calls _RefreshListItem, which
 * sizes the shared scroll view and fills it from the community info cached in fcPlayerInfo. Server
 * replies come back through _BindFunction as fcE_Sub_Type messages, which redraw the current tab,
 * the badges or the invite widgets. On the invite tab a toggle pair picks between a share-based
 * invite with hero-card and tiered recommendation rewards and a paged invitable-friend list
 * fetched 50 entries at a time through fcKakao_InGameManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_FriendPopup : fcUI_Lobby_PopupBase
{
    #region variables
    public enum FriendType
    {
        Normal,
        Recommend,
        Request,
        Count
    }
    /// <summary>
    /// 새로운 ui을 추가하기 위한 msg 코드는 원하는 숫자로 추가하면 됨(아래 코드 중복안되게)
    /// </summary>
    public enum fcE_Sub_Type
    {
        /// <summary>
        /// These values are cast to int when sent with fcUIManager.SendUIMessage and cast back in
        /// _BindFunction, so reordering them changes the numbers every sender uses.
        /// </summary>
        RefreshCategory,
        SetSearchMode,
        RefreshRequestFriend,
        ShowSendingGiftMessage,
        ShowAllSendingGiftMessage,
        SpamInviteRefresh,
        RecommendInfoRefresh,
        KaKaoInviteRewardRefresh,
        KaKaoInviteUserRefresh,
    }

    /// <summary>
    /// Indexed by PanelCategory cast to int, so element order must match that enum; OnAwake walks
    /// indices 0 to 3.
    /// </summary>
    [SerializeField]
    private fcUIToggle[] _toggles = new fcUIToggle[4];
    [SerializeField]
    private Text _text_title;
    [SerializeField]
    private fcUI_ScrollRect _scrollRect;
    /// <summary>
    /// Cached in OnAwake from _scrollRect; SetScrollSize moves and resizes it for each tab.
    /// </summary>
    private RectTransform _rtScrollRect;
    [SerializeField]
    private fcUI_FriendListGroupItem _groupItem;
    [SerializeField]
    private fcUIButton _btn_close_cover;
    [SerializeField]
    private fcUIButton _btn_close;

    [SerializeField]
    private GameObject _requestCount;
    private Text _requestCountText;

    [SerializeField]
    private GameObject _recommendRewardCount;
    private Text _recommendRewardCountText;

    // Friend 탭
    [SerializeField]
    private GameObject _friend_amount;
    [SerializeField]
    private Text _friend_amount_text;
    [SerializeField]
    private fcUIButton _friend_gift_all;
    [SerializeField]
    private Text _friend_gift_all_text;

    //Invite&Recommend 탭
    [SerializeField]
    private fcUIButton _invite_recommendBtn;
    [SerializeField]
    private Text _invite_recommendBtn_text;

    // Recommend 탭
    [SerializeField]
    private GameObject _goSearch;
    [SerializeField]
    private InputField _input;
    private Text _placeHold_Text;
    [SerializeField]
    private fcUIButton _btn_search;
    private Text _search_btn_Text;

    //Kakao User Invite
    [SerializeField]
    private GameObject _KaKaofriendInviteObj;
    [SerializeField]
    private Toggle _normalInvite;
    [SerializeField]
    private Toggle _premiumInvite;
    [SerializeField]
    private Text _normalInviteText;
    [SerializeField]
    private Text _premiumInviteText;

    [SerializeField]
    private GameObject _kakaoAcceptFriendInfo;
    private Text _current_KaKaoacceptCount;
    private Text _KaKaoacceptCount_label;
    [SerializeField]
    private fcUI_ScrollRect _kakaoscroll;
    [SerializeField]
    private fcUI_KaKaoGroupItem _kakaogroupItem;
    [SerializeField]
    private List<GameObject> _kakaoAcceptFriendInfoObj = new List<GameObject>();
    /// <summary>
    /// Built in OnAwake by pairing each serialized object with the invite reward entry at the same
    /// index; objects past the end of the reward list get no step.
    /// </summary>
    private List<KaKaoAcceptFriendInfoStep> _lstKaKaoAcceptFriendInfoStep = new List<KaKaoAcceptFriendInfoStep>();
    [SerializeField]
    private GameObject _kakaoPageObject;
    [SerializeField]
    private fcUIButton _btn_left;
    [SerializeField]
    private fcUIButton _btn_right;
    [SerializeField]
    private Text _kakaofriendPage;

    /// <summary>
    /// Page size of the invitable-friend list, used both as the slice length in _KaKaoRefresh and
    /// as the step in _changePage.
    /// </summary>
    private readonly int _UPCOUNT = 50;
    /// <summary>
    /// Index of the first entry of the shown page; _changePage keeps it a non-negative multiple of
    /// _UPCOUNT.
    /// </summary>
    private int _currentStartOffset;
    /// <summary>
    /// Highest page start fetched from the server since the premium mode was picked; pages starting
    /// at or below it are redrawn from the cache without a new request.
    /// </summary>
    private int _maxOffset;
    /// <summary>
    /// Entry count passed with each fetch; set to _UPCOUNT when the premium mode is picked.
    /// </summary>
    private int _callCount;

    //기존 Invite
    private GameObject _spamInviteFriendObj;
    /// <summary>
    /// Holds the two cards found in OnAwake; the invite tab fills them in the order the spam invite
    /// data enumerates.
    /// </summary>
    private List<HeroCardControlInfo> _herocardControl = new List<HeroCardControlInfo>();
    private GameObject _inviteRewardInfo;

    //Recommend
    private GameObject _recommendReward;
    private Text _recommendRewardTitle;
    private Slider _recommendSlider;
    private GameObject _recommendStep;
    /// <summary>
    /// Holds three steps whose _dataindex runs 1 to 3; _recommendInfoRefresh finds steps by that
    /// index.
    /// </summary>
    private List<RecommendStepInfo> _recommendStepControl = new List<RecommendStepInfo>();
    private Text _recommendTotalCount;
    private fcUIButton _questionMark;

    private GameObject _CheckBoxObj;

    private fcUI_Define.UI_FriendPopup.PanelCategory _current_category;
    /// <summary>
    /// Last Time.realtimeSinceStartup at which each tab asked the server, indexed by PanelCategory.
    /// Entries start at 0, so a tab fetches only once more than 10 seconds have passed since
    /// startup.
    /// </summary>
    private float[] _request_time = new float[4];
    private const float _request_limit_time = 10f;

    /// <summary>
    /// Set only by the SetSearchMode message and cleared by every tab handler; while set, the
    /// recommend tab lists Search results instead of Recommend entries.
    /// </summary>
    private bool _is_search_mode;

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_Friend; } }
    public bool p_is_search_mode { get { return _is_search_mode; } }
    #endregion//variables
    //--------------------------------------------------------------------------------------------
    protected override void OnAwake()
    {
        // OnAwake only wires listeners, finds child widgets by name and sets static texts; the
        // data is drawn later, when _OpenUI triggers the current tab.
        if (_text_title)
        {
            _text_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Title");
        }

        // 카테고리
        _rtScrollRect = _scrollRect.GetComponent<RectTransform>();
        // The game text key is built from the enum name, so category FriendList reads the key
        // UI_FriendPopup_Toggle_FriendList.
        for (int shop_category = 0; shop_category < 4; ++shop_category)
        {
            var category = (fcUI_Define.UI_FriendPopup.PanelCategory)shop_category;
            if (_toggles[shop_category])
            {
                fcUIUtil.SetGameTextToChild(_toggles[shop_category].gameObject, "Text", "UI_FriendPopup_Toggle_" + category.ToString());
            }

            switch (category)
            {
                case fcUI_Define.UI_FriendPopup.PanelCategory.FriendList:
                    _toggles[shop_category].onValueChanged.AddListener(_OnHandleToggleFriendListPanel);
                    break;
                case fcUI_Define.UI_FriendPopup.PanelCategory.FriendRequest:
                    _toggles[shop_category].onValueChanged.AddListener(_OnHandleToggleFriendRequestPanel);
                    break;
                case fcUI_Define.UI_FriendPopup.PanelCategory.FriendRecommend:
                    _toggles[shop_category].onValueChanged.AddListener(_OnHandleToggleFriendRecommendPanel);
                    break;
                case fcUI_Define.UI_FriendPopup.PanelCategory.FriendInvite:
                    _toggles[shop_category].onValueChanged.AddListener(_OnHandleToggleFriendInvitePanel);
                    break;
            }
        }

        // 닫기
        if (_btn_close_cover)
        {
            _btn_close_cover.onClick.AddListener(_CloseWindow);
        }
        if (_btn_close)
        {
            _btn_close.onClick.AddListener(_CloseWindow);
        }

        // 요청 카운트
        if (_requestCount)
        {
            _requestCountText = fcUIUtil.FindComponent<Text>(_requestCount, "NewAmount");
        }

        //초대 카운트
        if (_recommendRewardCount)
        {
            _recommendRewardCountText = fcUIUtil.FindComponent<Text>(_recommendRewardCount, "NewAmount");
        }

        // 선물 모두 보내기
        if (_friend_gift_all_text != null)
        {
            _friend_gift_all_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_All_Present");
        }
        if (_friend_gift_all != null)
        {
            _friend_gift_all.onClick.AddListener(_AllPresent);
        }

        if (_btn_search != null)
        {
            _btn_search.onClick.AddListener(_OnHandleSearch);
            _search_btn_Text = fcUIUtil.FindComponent<Text>(_btn_search.gameObject, "Text");
            _search_btn_Text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Search_Guild");
        }

        if (_input != null)
        {
            _placeHold_Text = fcUIUtil.FindComponent<Text>(_input.gameObject, "Placeholder");
            _placeHold_Text.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_NickName_Empty");
        }

        // The parent of the normal toggle holds both invite mode toggles, so hiding it hides the
        // whole mode choice.
        _CheckBoxObj = _normalInvite.transform.parent.gameObject;
        // Switch-off is allowed here so both mode toggles can be cleared while the invite tab is
        // closed; the invite tab turns it off so one mode always stays picked.
        _normalInvite.group.allowSwitchOff = true;
        _normalInvite.isOn = false;
        _premiumInvite.isOn = false;
        _normalInvite.onValueChanged.AddListener((bool ison) =>
        {
            _normalInviteCheck(ison);
        });
        _premiumInvite.onValueChanged.AddListener((bool ison) =>
        {
            _priminumInviteCheck(ison);
        });
        _normalInviteText.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Invite_Toggle_Spam");
        _premiumInviteText.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Invite_Toggle_Kakao");
        // The page buttons move the invitable-friend list by _UPCOUNT entries through _changePage.
        _btn_left.onClick.AddListener(() =>
        {
            _changePage(false);
        });
        _btn_right.onClick.AddListener(() =>
        {
            _changePage(true);
        });

        // Without the premium menu the page bar and the mode choice stay hidden, and the invite
        // tab uses only the normal mode.
        if (!_showKaKaoMenu())
        {
            _kakaoPageObject.SetActive(false);
            _CheckBoxObj.SetActive(false);
        }
        _spamInviteFriendObj = fcUIUtil.FindChild(this.gameObject, "InviteFriend");
        _inviteRewardInfo = fcUIUtil.FindChild(_spamInviteFriendObj, "InviteRewardInfo");
        // The card order here decides which spam invite data entry each card shows on the invite
        // tab.
        _herocardControl.Add(new HeroCardControlInfo(fcUIUtil.FindChild(_inviteRewardInfo, "HeroCard_S")));
        _herocardControl.Add(new HeroCardControlInfo(fcUIUtil.FindChild(_inviteRewardInfo, "HeroCard_Gold")));
        _recommendReward = fcUIUtil.FindChild(_spamInviteFriendObj, "RecommendReward");
        _recommendRewardTitle = fcUIUtil.FindComponent<Text>(_recommendReward, "RewardDesc");
        _recommendSlider = fcUIUtil.FindComponent<Slider>(_recommendReward, "RewardGaugeBar");
        _recommendStep = fcUIUtil.FindChild(_recommendReward, "RewardStep");
        _recommendTotalCount = fcUIUtil.FindComponent<Text>(_recommendReward, "Count_Text");
        _questionMark = fcUIUtil.FindComponent<fcUIButton>(_recommendReward, "QuestionMark");
        _questionMark.onPressDown.AddListener(_OnClick_RecommendQuestion);
        // Press down shows the tooltip and press up closes it, so it stays open only while the
        // mark is held.
        _questionMark.onPressUp.AddListener(() =>
        {
            fcUI_PlayerTooltip.p_instance.CloseTooltip();
        });
        // Step objects are named from 1, as the tiers (fcE_RecommendType One to Three). That index
        // is sent as the byte in the reward claim.
        for (int i = 1; i <= 3; i++)
        {
            _recommendStepControl.Add(new RecommendStepInfo(fcUIUtil.FindChild(_recommendStep, "RewardStepIcon_" + i), i));
        }
        // Walks the configured recommendation rewards by position; steps past the config count
        // keep their scene state, and config entries past three are skipped.
        int count = 0;
        foreach (var value in fcSingleton<fcDataManager>.Instance._other_data.p_InviteRecommendRewardinfo)
        {
            if (_recommendStepControl.Count > count)
            {
                fcRecommendPlayerInfo recommendinfo = new fcRecommendPlayerInfo(value._recommendIndex);
                _recommendStepControl[count].SetData(recommendinfo);
                _recommendStepControl[count]._obj.SetActive(true);
            }
            count++;
        }
        _recommendRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Recommend_Reward_Title");
        _invite_recommendBtn_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Recommend_Player_Button");
        _invite_recommendBtn.onClick.AddListener(_OnClick_RecommendPlayer);

        _current_KaKaoacceptCount = fcUIUtil.FindComponent<Text>(_kakaoAcceptFriendInfo, "Count_Text");
        _KaKaoacceptCount_label = fcUIUtil.FindComponent<Text>(_kakaoAcceptFriendInfo, "AcceptFriend_Text");
        _KaKaoacceptCount_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_KakaoInvite_AcceptLabel");
        // Same positional pairing as above, this time between the serialized accept-info objects
        // and the invite reward config.
        count = 0;
        List<fcKaKaoInviteReward> listInvitereward = fcSingleton<fcDataManager>.Instance._other_data.p_KakaoInviteRewardInfo;
        foreach (var value in _kakaoAcceptFriendInfoObj)
        {
            if (listInvitereward.Count > count)
            {
                _lstKaKaoAcceptFriendInfoStep.Add(new KaKaoAcceptFriendInfoStep(value, listInvitereward[count]));
            }
            count++;
        }

    }
    /// <summary>
    /// True only when the player logged in with eLOGIN_TYPE.Kakao and the game server info flag
    /// p_Use_kakao_api_server is also true.
    /// </summary>
    bool _showKaKaoMenu()
    {
        const bool use_kakao_api_server = true;
        return (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.Kakao && fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_Use_kakao_api_server == use_kakao_api_server);
    }
    /// <summary>
    /// After the base open, the current tab is re-triggered so its data is fetched and drawn.
    /// </summary>
    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);
        _UpdateCurrentPanel();
    }
    /// <summary>
    /// Skips the redraw while the popup is not active in the hierarchy.
    /// </summary>
    public void RefreshUI()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        _UpdateCurrentPanel();
    }
    /// <summary>
    /// On the first open _current_category holds the enum's default, the first category. Setting
    /// isOn to true on a toggle that is already on raises no onValueChanged event, so that case
    /// invokes the handler directly; otherwise turning it on calls the handler through its
    /// listener.
    /// </summary>
    void _UpdateCurrentPanel()
    {
        if (_toggles[(int)_current_category])
        {
            if (_toggles[(int)_current_category].isOn)
            {
                _toggles[(int)_current_category].onValueChanged.Invoke(true);
            }
            else
            {
                _toggles[(int)_current_category].isOn = true;
            }
        }

        // 친구 카운트 갱신
        _SetRequestCount();
        _recommendInfoCountRefresh();
    }
    // 요청받은 친구 카운트 설정
    void _SetRequestCount()
    {
        // The badge is hidden when there are no incoming requests, and its text is written only
        // when it is shown.
        int count = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList(fcE_Buddy_Type.Request).Count;
        bool isShow = count > 0;
        fcUIUtil.SetActive(_requestCount, isShow);
        if (isShow && _requestCountText)
        {
            _requestCountText.text = count.ToString();
        }
    }

    // 친구 목록 리스트 갱신
    void _RefreshListItem(fcUI_Define.UI_FriendPopup.PanelCategory type, bool isReset = true)
    {
        // isReset false keeps the scroll position; the RefreshCategory message passes its
        // _data_bool1 here so redraws after a server reply can keep the position.
        if (isReset)
        {
            if (_scrollRect)
            {
                _scrollRect.ResetMovePosition();
            }
            if (_groupItem)
            {
                _groupItem.ResetPosition();
            }
        }

        // Every call first restores the list layout and clears both invite mode toggles; their
        // listeners return early on false, so clearing them has no side effects.
        _scrollRect.gameObject.SetActive(true);
        _KaKaofriendInviteObj.SetActive(false);
        _spamInviteFriendObj.SetActive(false);
        _invite_recommendBtn.SetActive(false);
        _CheckBoxObj.SetActive(false);
        _normalInvite.group.allowSwitchOff = true;
        _normalInvite.isOn = false;
        _premiumInvite.isOn = false;
        List<BuddyInfo> lstBuddyInfo = new List<BuddyInfo>();
        switch (type)
        {
            case fcUI_Define.UI_FriendPopup.PanelCategory.FriendList:
                // The friend and request tabs share one scroll size; the recommend tab uses a
                // lower, shorter one, and _goSearch is shown only for that tab.
                SetScrollSize(new Vector3(0f, -38f, 0f), new Vector2(720f, 765f));
                lstBuddyInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList(fcE_Buddy_Type.Friend));
                // Uses the same test as _AllPresent: the button is enabled when at least one
                // friend has _can_send_present equal to 0.
                _friend_gift_all.interactable = lstBuddyInfo.FindAll(item => { return item._can_send_present == 0; }).Count > 0;
                break;
            case fcUI_Define.UI_FriendPopup.PanelCategory.FriendRequest:
                SetScrollSize(new Vector3(0f, -38f, 0f), new Vector2(720f, 765f));
                lstBuddyInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList(fcE_Buddy_Type.Request));
                // Received requests come first, then sent ones, in one list.
                lstBuddyInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList(fcE_Buddy_Type.DoRequest));
                break;
            case fcUI_Define.UI_FriendPopup.PanelCategory.FriendRecommend:
                SetScrollSize(new Vector3(0f, -84f, 0f), new Vector2(720f, 670f));
                if (_is_search_mode)
                {
                    lstBuddyInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList(fcE_Buddy_Type.Search));
                }
                else
                {
                    lstBuddyInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList(fcE_Buddy_Type.Recommend));
                }
                break;
            case fcUI_Define.UI_FriendPopup.PanelCategory.FriendInvite:
                // The scroll view is hidden here, so the isActiveAndEnabled checks at the end skip
                // the list update for this tab.
                _scrollRect.gameObject.SetActive(false);
                _CheckBoxObj.SetActive(true);
                _normalInvite.group.allowSwitchOff = false;
                var spamInviteDataInfoList = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.SpamInvite);
                int count = 0;
                // Fills the cards from static data first; the server reply to
                // Packet_SpamInviteInfoListReq below later overwrites them through the
                // SpamInviteRefresh message.
                foreach (fcDataInfoSpamInvite data in spamInviteDataInfoList.Values)
                {
                    if (_herocardControl.Count > count)
                    {
                        fcSpamInviteInfo inviteinfo = new fcSpamInviteInfo();
                        inviteinfo.SetData(data._key, 0, true);
                        _herocardControl[count].SetDataIndex(data._key);
                        _herocardControl[count].SetData(inviteinfo);
                        _herocardControl[count]._obj.SetActive(true);
                    }
                    count++;
                }
                //kakao
                List<fcKaKaoInviteReward> listInvitereward = fcSingleton<fcDataManager>.Instance._other_data.p_KakaoInviteRewardInfo;
                count = 0;
                // Gives each accept step default info built from its config step index until
                // _kakaoInviteRefreash supplies server data.
                foreach (var value in listInvitereward)
                {
                    if (_lstKaKaoAcceptFriendInfoStep.Count > count)
                    {
                        fcKaKaoInviteAcceptInfo acceptInfo = new fcKaKaoInviteAcceptInfo();
                        acceptInfo.SetData(value._stepindex, true);
                        _lstKaKaoAcceptFriendInfoStep[count].SetData(acceptInfo);
                    }
                    count++;
                }

                //Recommend
                _recommendSlider.value = 0;
                _recommendTotalCount.text = string.Format("{0} ({1}/{2})", fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Recommend_Player_Count2"),fcSingleton<fcPlayerInfo>.Instance.p_RecommednTotalCount, fcSingleton<fcDataManager>.Instance._other_data.p_InviterecommendTotalCount);
                _invite_recommendBtn.interactable = !fcSingleton<fcPlayerInfo>.Instance.p_Recommended;
                // Unlike the other tabs, this request is not throttled and goes out on every
                // redraw of the invite tab.
                fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_SpamInviteInfoListReq();
                _recommendInfoRefresh();
                // With switch-off disabled, setting a toggle on fires its listener: the premium
                // branch starts the paged list load, and the normal branch shows the share panel
                // and then hides the mode choice.
                if (_showKaKaoMenu())
                {
                    _KaKaofriendInviteObj.SetActive(true);
                    _spamInviteFriendObj.SetActive(false);
                    _premiumInvite.isOn = true;
                }
                else
                {
                    _normalInvite.isOn = true;
                    _CheckBoxObj.SetActive(false);
                }

                break;
        }
        // The search bar is shown only on the recommend tab.
        fcUIUtil.SetActive(_goSearch, type == fcUI_Define.UI_FriendPopup.PanelCategory.FriendRecommend);
        if (_scrollRect && _scrollRect.isActiveAndEnabled)
        {
            // Sizes the scroll content to the entry count before the group fills its items.
            _scrollRect.UpdateContentObjectSize(_groupItem, lstBuddyInfo.Count, 1f, true);
        }
        if (_groupItem && _groupItem.isActiveAndEnabled)
        {
            _groupItem.RefreshListItem(lstBuddyInfo, type);
        }
    }
    /// <summary>
    /// Does nothing if the scroll rect's RectTransform was not found in OnAwake.
    /// </summary>
    void SetScrollSize(Vector3 pos, Vector2 size)
    {
        if (_rtScrollRect)
        {
            _rtScrollRect.anchoredPosition3D = pos;
            _rtScrollRect.sizeDelta = size;
        }
    }
    #region Toggles
    /// <summary>
    /// The friend count and the gift-all button follow the toggle state both ways. If the tab last
    /// fetched 12 seconds ago it clears and refetches; if it fetched 5 seconds ago it only redraws
    /// the cached list.
    /// </summary>
    void _OnHandleToggleFriendListPanel(bool isOn)
    {
        _is_search_mode = false;
        fcUIUtil.SetActive(_friend_amount, isOn);
        fcUIUtil.SetActive(_friend_gift_all, isOn);
        if (isOn)
        {
            _current_category = fcUI_Define.UI_FriendPopup.PanelCategory.FriendList;
            if (Time.realtimeSinceStartup - _request_time[(int)_current_category] > _request_limit_time)
            {
                _request_time[(int)_current_category] = Time.realtimeSinceStartup;
                // 싱크
                fcSingleton<fcPlayerInfo>.Instance.p_community_info.Clear(fcE_Buddy_Type.Friend);
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetBuddyListReq();
            }
            // Draws at once from the cache, which is empty right after a clear; the server reply
            // redraws it later.
            _RefreshListItem(_current_category);
            _UpdateFriendAmount();
        }
    }
    /// <summary>
    /// Both request lists share one timer slot and are cleared and refetched together.
    /// </summary>
    void _OnHandleToggleFriendRequestPanel(bool isOn)
    {
        _is_search_mode = false;
        if (isOn)
        {
            _current_category = fcUI_Define.UI_FriendPopup.PanelCategory.FriendRequest;
            if (Time.realtimeSinceStartup - _request_time[(int)_current_category] > _request_limit_time)
            {
                _request_time[(int)_current_category] = Time.realtimeSinceStartup;
                // 싱크
                fcSingleton<fcPlayerInfo>.Instance.p_community_info.Clear(fcE_Buddy_Type.DoRequest);
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetDoRequestBuddyListReq();
                // 싱크
                fcSingleton<fcPlayerInfo>.Instance.p_community_info.Clear(fcE_Buddy_Type.Request);
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetRequestBuddyListReq();
            }
            _RefreshListItem(_current_category);
        }
    }
    /// <summary>
    /// The search box is emptied after the redraw, and search mode was already cleared above, so
    /// the tab reopens on recommendations.
    /// </summary>
    void _OnHandleToggleFriendRecommendPanel(bool isOn)
    {
        _is_search_mode = false;
        if (isOn)
        {
            _current_category = fcUI_Define.UI_FriendPopup.PanelCategory.FriendRecommend;
            if (Time.realtimeSinceStartup - _request_time[(int)_current_category] > _request_limit_time)
            {
                _request_time[(int)_current_category] = Time.realtimeSinceStartup;
                // 싱크
                fcSingleton<fcPlayerInfo>.Instance.p_community_info.Clear(fcE_Buddy_Type.Recommend);
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetRecommendBuddyListReq();
            }
            _RefreshListItem(_current_category);
            if (_input)
            {
                // 이전 검색했던 잔재 지워줌
                _input.text = string.Empty;
            }
        }
    }
    /// <summary>
    /// No throttle or fetch here; _RefreshListItem itself sends the invite info request for this
    /// tab.
    /// </summary>
    void _OnHandleToggleFriendInvitePanel(bool isOn)
    {
        _is_search_mode = false;
        if (isOn)
        {
            _current_category = fcUI_Define.UI_FriendPopup.PanelCategory.FriendInvite;
            _RefreshListItem(_current_category);
        }
    }
    #endregion//Toggles
    // 친구 수 갱신
    void _UpdateFriendAmount()
    {
        // The maximum is fixed at 50, so 35 friends show as 35/50.
        List<BuddyInfo> lstBuddyInfo = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList(fcE_Buddy_Type.Friend);
        _friend_amount_text.text = string.Format("{0}/{1}", lstBuddyInfo.Count, 50);
    }

    // 모두에게 선물 보내기
    void _AllPresent()
    {
        // 친구 수에 따라 보낼 수 있는지 없는지를 체크하기 위해
        List<BuddyInfo> lstBuddyInfo = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList(fcE_Buddy_Type.Friend);

        // Checked on the client before sending: if no friend has _can_send_present equal to 0, a
        // failure message is shown and no request goes out.
        bool can_send_gift = false;
        for (int i = 0; i < lstBuddyInfo.Count; i++)
        {
            if (lstBuddyInfo[i]._can_send_present == 0)
            {
                can_send_gift = true;
                break;
            }
        }

        if (can_send_gift)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.SendPresentTotalBuddyReq();
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Present_Failed");
        }
    }

    // 검색
    void _OnHandleSearch()
    {
        // 글자수가 0인 경우
        if (_input.text.Length == 0)
        {
            // Names of 20 or more characters are rejected, so at most 19 are sent; a name equal to
            // the player's own, compared ignoring case in the current culture, is also rejected.
            fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_NickName_Empty");
            return;
        }

        // 글자수가 20글자 이상인 경우
        if (_input.text.Length >= 20)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_NickName_Over_Length");
            return;
        }

        // 자신의 닉네임은 리퀘스트 할 수 없음
        if (string.Compare(_input.text, fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name, StringComparison.CurrentCultureIgnoreCase) == 0)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Do_Not_Request_Me");
            return;
        }

        // 결과 나와야 갱신될 수 있도록
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcE_Sub_Type.SetSearchMode);

        // 친구 검색
        fcSingleton<fcPlayerInfo>.Instance.p_community_info.Clear(fcE_Buddy_Type.Search);
        // The old search results are cleared before the request so only this search's replies fill
        // the Search list.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.SearchBuddyReq(_input.text);
    }

    // 모든 친구가 선물 보내기 메세지
    void _ShowAllSendingGiftMessage()
    {
        // Shows the text over the gift-all button, 35 units above its center.
        fcUI_PlayerStatus.instance.ShowSimpleTextAnimation(fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopuo_AllSendPresent"), 25, _friend_gift_all.gameObject, new Vector3(0f, 35f, 0f), TextAnchor.MiddleCenter);
    }
    /// <summary>
    /// Dispatches messages sent to this popup type; the four invite refresh cases are ignored
    /// unless the invite tab is current.
    /// </summary>
    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            // Redraws only while the popup object is active, and also refreshes the friend count.
            case fcE_Sub_Type.RefreshCategory:
                if (gameObject.activeSelf)
                {
                    _RefreshListItem(_current_category, ui_info._data_bool1);
                    _UpdateFriendAmount();
                }
                break;
            case fcE_Sub_Type.SetSearchMode:
                _is_search_mode = true;
                break;
            case fcE_Sub_Type.RefreshRequestFriend:
                _SetRequestCount();
                break;
            case fcE_Sub_Type.ShowSendingGiftMessage:
                // Asks every friend item to show its gift message and plays the send sound once if
                // any item reports true.
                if (_groupItem)
                {
                    bool is_set_present_sound = false;
                    for (int i = 0; i < _groupItem.lstFriendList.Count; i++)
                    {
                        bool result = false;
                        if (_groupItem.lstFriendList[i])
                        {
                            result = _groupItem.lstFriendList[i].ShowSendingGiftMessage();
                        }
                        if (result)
                        {
                            is_set_present_sound = true;
                        }
                    }
                    if (is_set_present_sound)
                    {
                        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.SEND_PRESENT_FRIEND, true);
                    }
                }
                break;
            case fcE_Sub_Type.ShowAllSendingGiftMessage:
                fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.SEND_PRESENT_ALLFRIENDS, true);
                _ShowAllSendingGiftMessage();
                break;
            case fcE_Sub_Type.SpamInviteRefresh:
                if (_current_category == fcUI_Define.UI_FriendPopup.PanelCategory.FriendInvite)
                {
                    _spamInviteRefresh();
                }
                break;
            case fcE_Sub_Type.RecommendInfoRefresh:
                if (_current_category == fcUI_Define.UI_FriendPopup.PanelCategory.FriendInvite)
                {
                    _recommendInfoRefresh();
                }
                break;
            case fcE_Sub_Type.KaKaoInviteRewardRefresh:
                if (_current_category == fcUI_Define.UI_FriendPopup.PanelCategory.FriendInvite)
                {
                    _kakaoInviteRefreash();
                }
                break;
            case fcE_Sub_Type.KaKaoInviteUserRefresh:
                if (_current_category == fcUI_Define.UI_FriendPopup.PanelCategory.FriendInvite)
                {
                    _KaKaoRefresh();
                }
                break;
               
        }
    }

    /// <summary>
    /// Matches each server entry to a card by data key; entries with no matching card are skipped.
    /// </summary>
    void _spamInviteRefresh()
    {
        var spamInviteDataInfoList = fcSingleton<fcPlayerInfo>.Instance.p_LstSpamInviteInfo;
        foreach (var data in spamInviteDataInfoList)
        {
            var herocardInfo = _herocardControl.Find(x => x._dataindex == data.p_Data._key);
            if (herocardInfo != null)
            {
                herocardInfo.SetData(data);
            }
        }
    }
    /// <summary>
    /// Sets the invite badge from the player's claimable count; _recommendInfoRefresh later
    /// overwrites it with a count of claimable steps.
    /// </summary>
    void _recommendInfoCountRefresh()
    {
        var count = fcSingleton<fcPlayerInfo>.Instance.p_CanGetRecommendRewardCount;
        fcUIUtil.SetActive(_recommendRewardCount, (count > 0));
        _recommendRewardCountText.text = count.ToString();
    }
    /// <summary>
    /// The slider is the float ratio of recommendations made to the configured total, so 3 of 10
    /// gives 0.3. The recommend button stays disabled once the player has already recommended.
    /// </summary>
    void _recommendInfoRefresh()
    {
        var count = 0;
        foreach(var data in fcSingleton<fcPlayerInfo>.Instance.p_LstRecommendPlayerInfo)
        {
            // Steps are found by their tier index. Only steps that are claimable add to the
            // badge count.
            var stepinfo = _recommendStepControl.Find(x => x._dataindex == data.p_Data._recommendIndex);
            if(stepinfo != null)
            {
                stepinfo.SetData(data);
                if (stepinfo._canGetReward)
                {
                    count++;
                }
            }
        }
        fcUIUtil.SetActive(_recommendRewardCount, (count > 0));
        _recommendRewardCountText.text = count.ToString();
        _recommendSlider.value = (float)fcSingleton<fcPlayerInfo>.Instance.p_RecommednTotalCount / (float)fcSingleton<fcDataManager>.Instance._other_data.p_InviterecommendTotalCount;
        _recommendTotalCount.text = string.Format("{0} ({1}/{2})", fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Recommend_Player_Count2"), fcSingleton<fcPlayerInfo>.Instance.p_RecommednTotalCount, fcSingleton<fcDataManager>.Instance._other_data.p_InviterecommendTotalCount);
        _invite_recommendBtn.interactable = !fcSingleton<fcPlayerInfo>.Instance.p_Recommended;
    }
    /// <summary>
    /// Matches server accept info to steps by step index; unmatched entries are skipped.
    /// </summary>
    void _kakaoInviteRefreash()
    {
        var list = fcSingleton<fcPlayerInfo>.Instance.p_LstKakaoInviteAcceptInfo;
        foreach (var data in list)
        {
            var acceptFriendInfo = _lstKaKaoAcceptFriendInfoStep.Find(x => x._invitedata._stepindex == data.p_Data._stepindex);
            if (acceptFriendInfo != null)
            {
                acceptFriendInfo.SetData(data);
            }
        }
    }
    void _OnClick_RecommendPlayer()
    {
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_RecommendPlayer, null, fcE_Canvas_SortOrder.Popup);
    }
    void _OnClick_RecommendQuestion()
    {
        string text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Recommend_Tooltip1");
        fcUI_PlayerTooltip.p_instance.ShowShopToolTip(null, text, new Vector3(0, -35, 0), null);
    }
    /// <summary>
    /// Reacts only to the toggle turning on; the off event from the other mode is ignored.
    /// </summary>
    void _normalInviteCheck(bool ison)
    {
        if (!ison)
            return;
        _KaKaofriendInviteObj.SetActive(false);
        _spamInviteFriendObj.SetActive(true);
        _invite_recommendBtn.gameObject.SetActive(true);
    }
    /// <summary>
    /// Resets paging to the first page, then requests the event list, loads invitation events with
    /// _kakaoAcceptInfo_Refresh as callback, clears the cached invitable list and fetches the first
    /// 50 entries with _KaKaoRefresh as callback. The clear must come before the fetch so the cache
    /// holds only this fetch's entries.
    /// </summary>
    void _priminumInviteCheck(bool ison)
    {
        if (!ison)
            return;
        _KaKaofriendInviteObj.SetActive(true);
        _spamInviteFriendObj.SetActive(false);
        _invite_recommendBtn.gameObject.SetActive(false);
        _currentStartOffset = 0;
        _maxOffset = 0;
        _callCount = _UPCOUNT;
        fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetKakaoInviteEventListReq();
        fcSingleton<fcKakao_InGameManager>.Instance.LoadInvitationEvents(_kakaoAcceptInfo_Refresh);
        fcSingleton<fcKakao_InGameManager>.Instance.InvitableListClear();
        fcSingleton<fcKakao_InGameManager>.Instance.GetRecommendInvitableList_KaKao(_currentStartOffset, _callCount, _KaKaoRefresh);
    }
    /// <summary>
    /// Shows the cached entries from _currentStartOffset up to 50 further; an empty cache returns
    /// without touching the view.
    /// </summary>
    void _KaKaoRefresh()
    {
        var uplist = new List<fcKaKaoInvitableFriendInfo>();
        List<fcKaKaoInvitableFriendInfo> list = fcSingleton<fcKakao_InGameManager>.Instance.p_KaKakaoInvitableFrinedInfo_CurrentAll;
        if (list.Count <= 0)
        {
            return;
        }
        // With 120 entries and offset 100 the loop stops at index 120, so the last page holds 20
        // entries.
        for (int i = _currentStartOffset; i < (_currentStartOffset + _UPCOUNT); ++i)
        {
            if (list.Count <= i)//마지막에 도달했을 때 개수가 부족할수도 있음
            {
                break;
            }
            uplist.Add(list[i]);
        }

        _kakaogroupItem.ResetPosition();
        _kakaoscroll.UpdateContentObjectSize(_kakaogroupItem, uplist.Count, 1f, true);
        _kakaogroupItem.RefreshList(uplist);
        _kakaoscroll.verticalNormalizedPosition = 1f;
        // The label is the page number over the page count rounded up: offset 100 with a total of
        // 120 shows 3/3.
        _kakaofriendPage.text = string.Format("{0}/{1}", (_currentStartOffset/_UPCOUNT + 1), Mathf.CeilToInt((float)fcSingleton<fcKakao_InGameManager>.Instance.p_InvitableFrinedTotal / (float)_UPCOUNT));
    }
    /// <summary>
    /// Left from offset 0 stays at 0 after the clamp. Right from 0 with 120 in total moves to 50;
    /// with _maxOffset still 0 and the cache short, it records 50 in _maxOffset and fetches. Going
    /// back to 0 redraws from the cache, and right again to 50 redraws because _maxOffset is 50.
    /// </summary>
    void _changePage(bool toRight)
    {
        if (toRight)
        {
            _currentStartOffset += _UPCOUNT;
        }
        else
        {
            _currentStartOffset -= _UPCOUNT;
        }
        if (_currentStartOffset < 0)
        {
            _currentStartOffset = 0;
        }

        //이전에 요청했던 리스트까지 포함하면 바로 출력
        if (toRight && _maxOffset >= _currentStartOffset && _maxOffset > 0)
        {
            // This page was fetched before, so it is redrawn from the cache.
            _KaKaoRefresh();
            return;
        }
        //더이상 요청할 리스트가 없음
        if (toRight && fcSingleton<fcKakao_InGameManager>.Instance.p_InvitableFrinedTotal <= _currentStartOffset)
        {
            // The page would start past the server total, so the move is undone and the current
            // page is redrawn.
            _currentStartOffset -= _UPCOUNT;
            _KaKaoRefresh();
            return;
        }
        // Moving left redraws from the cache when it holds at least a full page beyond the new
        // start; otherwise the page is fetched.
        if (!toRight && (fcSingleton<fcKakao_InGameManager>.Instance.p_KaKakaoInvitableFrinedInfo_CurrentAll.Count - _UPCOUNT) >= _currentStartOffset)
        {
            _KaKaoRefresh();
            return;
        }

        // Raised only when moving past the furthest page fetched so far.
        if (_maxOffset < _currentStartOffset)
        {
            _maxOffset = _currentStartOffset;
        }
        fcSingleton<fcKakao_InGameManager>.Instance.GetRecommendInvitableList_KaKao(_currentStartOffset, _callCount, _KaKaoRefresh);
    }
    /// <summary>
    /// Does nothing while the manager has no current event info; otherwise fills {Count} with the
    /// total joiner count and redraws every accept step.
    /// </summary>
    void _kakaoAcceptInfo_Refresh()
    {
        if (fcSingleton<fcKakao_InGameManager>.Instance.p_CurrentInviteEventInfo == null)
        {
            return;
        }
        var label = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Recommend_Player_Count");
        _current_KaKaoacceptCount.text = label.Replace("{Count}", fcSingleton<fcKakao_InGameManager>.Instance.p_CurrentInviteEventInfo._totalJoinerCount.ToString());
        _lstKaKaoAcceptFriendInfoStep.ForEach(x => x.RefreshInfo());
    }

    #region Class
    /// <summary>
    /// Wraps one hero-card invite reward widget. A null object leaves all widget fields null.
    /// </summary>
    internal class HeroCardControlInfo
    {
        internal int _dataindex;
        internal GameObject _obj;
        internal fcSpamInviteInfo _info;
        internal fcUIButton _questionMark;
        internal Text _titleText;
        internal Text _InviteAmount;
        internal Text _rewardClaimText;
        internal fcUIButton _rewardClaimBtn;
        internal Image _rewardIcon;
        internal GameObject _lock;
        internal GameObject _complete;
        internal Text _desc;

        /// <summary>
        /// Child widgets are found by name under the card object.
        /// </summary>
        public HeroCardControlInfo(GameObject obj)
        {
            _obj = obj;
            if (_obj == null)
            {
                return;
            }
            _questionMark = fcUIUtil.FindComponent<fcUIButton>(obj, "QuestionMark");
            _titleText = fcUIUtil.FindComponent<Text>(_obj, "Title");
            _InviteAmount = fcUIUtil.FindComponent<Text>(_obj, "InviteAmount");
            _rewardClaimBtn = fcUIUtil.FindComponent<fcUIButton>(_obj, "Btn_Claim");
            _rewardClaimText = fcUIUtil.FindComponent<Text>(_rewardClaimBtn.gameObject, "Text");
            _rewardIcon = fcUIUtil.FindComponent<Image>(_obj, "HeroIcon");
            _lock = fcUIUtil.FindChild(_obj, "Lock");
            _desc = fcUIUtil.FindComponent<Text>(_obj, "Desc");

            _questionMark.onPressDown.AddListener(_OnClickQuestionMark);
            _questionMark.onPressUp.AddListener(() =>
            {
                fcUI_PlayerTooltip.p_instance.CloseTooltip();
            });
            // Moved to the last sibling so Unity UI draws the question mark above the card's other
            // children.
            _questionMark.transform.SetAsLastSibling();
            if (_desc != null)
            {
                _desc.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_SpamInvite_Tooltip2");
            }
        }

        /// <summary>
        /// The key stored here lets _spamInviteRefresh match server data to this card.
        /// </summary>
        public void SetDataIndex(int dataindex)
        {
            _dataindex = dataindex;
        }
        public void SetData(fcSpamInviteInfo info)
        {
            _info = info;

            // An empty reward group returns early and leaves the card's previous texts and button
            // as they were.
            var rewardgroup = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(_info.p_Data._rewardGroupKey);
            if (rewardgroup.Count <= 0)
            {
                return;
            }

            _titleText.text = fcUIUtil.GetRewardTypeName(rewardgroup[0]);
            _rewardIcon.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetRewardIconName(rewardgroup[0]), fcE_Preload_Type.None, true);

            _InviteAmount.text = string.Format("{0} / {1}", _info.p_InviteCount, _info.p_Data._inviteValue);

            // Listeners are removed first so repeated SetData calls do not stack handlers. With a
            // target of 5 and 3 invites, 5 minus 3 is 2, above 0, so the button invites; at 5 or
            // more it claims.
            if (!_info.p_RewardComplete)
            {
                _rewardClaimBtn.onClick.RemoveAllListeners();
                if (_info.p_Data._inviteValue - _info.p_InviteCount <= 0)
                {
                    _rewardClaimText.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Invite_Claim");
                    _rewardClaimBtn.onClick.AddListener(_OnClickClaim);
                }
                else
                {
                    _rewardClaimText.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Invite_Invite");
                    _rewardClaimBtn.onClick.AddListener(_OnClickInvite);
                }
                _rewardClaimBtn.interactable = true;
            }
            else
            {
                _rewardClaimText.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Invite_Complete");
                _rewardClaimBtn.interactable = false;
            }

            // The description is shown only together with the lock, and only when a lock object
            // exists.
            if (_lock != null)
            {
                _lock.SetActive(_info.p_IsLock);
                if (_desc != null)
                {
                    _desc.gameObject.SetActive(_info.p_IsLock);
                }
            }
        }

        /// <summary>
        /// Places the tooltip at the question mark's world y plus 60 as the vector's y.
        /// </summary>
        private void _OnClickQuestionMark()
        {
            string text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_SpamInvite_Tooltip1");
            var transform = _questionMark.transform;
            fcUI_PlayerTooltip.p_instance.ShowShopToolTip(null, text, new Vector3(0, transform.position.y + 60f, 0), null);
        }
        private void _OnClickClaim()
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_ReceiveSpamInviteRewardReq(_info.p_Data._key);
        }
        /// <summary>
        /// The {Name} and {Link} placeholders in the game text are filled before the share sheet
        /// opens.
        /// </summary>
        private void _OnClickInvite()
        {
            string title = fcSingleton<fcGameText>.Instance.GetText("UI_SpamInvite_PlugIn_Title");
            string content = fcSingleton<fcGameText>.Instance.GetText("UI_SpamInvite_PlugIn_Text");

            content = content.Replace("{Name}", fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name);
            content = content.Replace("{Link}", "https://invite.example/friend");

            // The success callback is registered before the share sheet is shown, so a successful
            // share reports one invite for this card's key.
            fcGetPhoneStatus.p_PhoneStatusReceiver.SetSuccessCallBack(_InviteCallBack);
            fcGetPhoneStatus.ShowSharing(title, content);
        }
        private void _InviteCallBack()
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_UpdateSpamInviteInfoReq(_info.p_Data._key, 1);
        }
    }

    /// <summary>
    /// Holds the widgets of one tiered reward step for player recommendations. _dataindex is its
    /// tier (fcE_RecommendType).
    /// </summary>
    internal class RecommendStepInfo
    {
        /// <summary>
        /// All widgets are looked up by name under _obj in the constructor.
        /// </summary>
        internal GameObject _obj;
        internal readonly int _dataindex;
        internal fcUIButton _rewardButton;
        internal Text _rewardText;
        internal Text _amountText;
        internal Image _rewardIcon;
        internal GameObject _complete;
        internal Text _needCountText;
        internal fcEffectObject _rewardEffect;
        internal fcRecommendPlayerInfo _info;
        internal bool _canGetReward;
        /// <summary>
        /// The tier index is stored before the null check, so a step keeps its index even when its
        /// object was not found.
        /// </summary>
        public RecommendStepInfo(GameObject obj, int index)
        {
            _dataindex = index;
            _obj = obj;
            if (_obj == null)
            {
                return;
            }
            _rewardButton = _obj.GetComponent<fcUIButton>();
            _rewardText = fcUIUtil.FindComponent<Text>(_obj, "RewardText");
            _amountText = fcUIUtil.FindComponent<Text>(_obj, "CardValueText");
            _rewardIcon = fcUIUtil.FindComponent<Image>(_obj, "Icon");
            _complete = fcUIUtil.FindChild(_obj, "Complete");
            _needCountText = fcUIUtil.FindComponent<Text>(_obj, "NeedCount");
            _rewardButton.onClick.AddListener(_GetReward);

            // Completion is hidden until SetData reports it.
            _complete.SetActive(false);
        }
        private void _GetReward()
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_ReceiveRecommendRewardReq((byte)_dataindex);
        }

        /// <summary>
        /// With a required count of 5 and 7 recommendations made, 5 minus 7 is -2, so the step is
        /// claimable unless already complete. Early returns keep the previous _canGetReward value,
        /// which _recommendInfoRefresh still counts.
        /// </summary>
        public void SetData(fcRecommendPlayerInfo info)
        {
            _info = info;
            if (_info == null)
            {
                return;
            }
            var rewardgroup = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(_info.p_Data._recommend_rewardGroupKey);
            if (rewardgroup.Count <= 0)
            {
                return;
            }

            _rewardText.text = fcUIUtil.GetRewardTypeName(rewardgroup[0]);
            _rewardIcon.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetRewardIconName(rewardgroup[0]), fcE_Preload_Type.None, true);
            _amountText.text = string.Format("{0}", rewardgroup[0]._rewardValue);
            string label = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Recommend_Player_Count");
            _needCountText.text = label.Replace("{Count}", _info.p_Data._recommendCount.ToString());
            _canGetReward = (_info.p_Data._recommendCount - fcSingleton<fcPlayerInfo>.Instance.p_RecommednTotalCount <= 0) && !_info.p_Complete;
            _rewardButton.interactable = _canGetReward;
            _complete.SetActive(_info.p_Complete);
            // The old effect is destroyed before a new one is made, so a step never holds more
            // than one effect.
            if (_rewardEffect != null)
            {
                GameObject.Destroy(_rewardEffect.gameObject);
                _rewardEffect = null;
            }
            if (_canGetReward)
            {
                _rewardEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.AttendanceTimeReward, _rewardIcon.gameObject, 1);
                _rewardEffect.isNonLifeCycleEffect = true;
                _rewardEffect.transform.localScale = Vector3.one;
            }
        }
    }
    /// <summary>
    /// Pairs one accept-reward object with its invite reward config and redraws it from server
    /// accept info and the current joiner count.
    /// </summary>
    internal class KaKaoAcceptFriendInfoStep
    {
        internal GameObject _obj;
        internal fcUIButton _btn;
        internal Image _icon;
        internal Text _acceptText;
        internal Text _amountValueText;
        internal Image _complete;
        internal fcEffectObject _rewardEffect;
        internal fcKaKaoInviteReward _invitedata;
        internal fcKaKaoInviteAcceptInfo _info;
        internal int _currentJoinerCount;
        internal bool _canGetReward;
        /// <summary>
        /// The object is used without a null check, so every serialized object paired in OnAwake
        /// needs these children.
        /// </summary>
        public KaKaoAcceptFriendInfoStep(GameObject obj, fcKaKaoInviteReward inviteData)
        {
            _invitedata = inviteData;
            _obj = obj;
            _btn = _obj.GetComponent<fcUIButton>();
            _icon = fcUIUtil.FindComponent<Image>(_obj, "Image");
            _acceptText = fcUIUtil.FindComponent<Text>(_obj, "AcceptFriendText");
            _amountValueText = fcUIUtil.FindComponent<Text>(_obj, "CardValueText");
            _complete = fcUIUtil.FindComponent<Image>(_obj, "Complete");

            _btn.onClick.AddListener(_OnClickBtn);
        }
        /// <summary>
        /// A null info is ignored and the previously set info stays.
        /// </summary>
        public void SetData(fcKaKaoInviteAcceptInfo info)
        {
            if (_invitedata == null)
            {
                return;
            }
            if (info == null)
            {
                return;
            }
            _info = info;
            RefreshInfo();
        }
        public void RefreshInfo()
        {
            if (_invitedata == null)
            {
                return;
            }
            if (_info == null)
            {
                return;
            }
            var rewardgroup = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(_invitedata._rewardGroupKey);
            if (rewardgroup.Count <= 0)
            {
                return;
            }
            
            _icon.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetRewardIconName(rewardgroup[0]), fcE_Preload_Type.None, true);
            _amountValueText.text = string.Format("{0}", rewardgroup[0]._rewardValue);
            string label = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Recommend_Player_Count");
            _acceptText.text = label.Replace("{Count}", _invitedata._needCount.ToString());
            // With no current event info the joiner count is 0, so only steps needing 0 or fewer
            // joiners can be claimable.
            if (fcSingleton<fcKakao_InGameManager>.Instance.p_CurrentInviteEventInfo != null)
            {
                _currentJoinerCount = fcSingleton<fcKakao_InGameManager>.Instance.p_CurrentInviteEventInfo._totalJoinerCount;
            }
            else
            {
                _currentJoinerCount = 0;
            }
            // With 3 needed and 3 joiners the difference is 0, so the step is claimable unless
            // already complete.
            _canGetReward = ((_invitedata._needCount - _currentJoinerCount)) <= 0 && !_info.p_Complete;
            _btn.interactable = _canGetReward;
            _complete.gameObject.SetActive(_info.p_Complete);
            // The effect is rebuilt on each refresh, so at most one stays on the icon.
            if (_rewardEffect != null)
            {
                GameObject.Destroy(_rewardEffect.gameObject);
                _rewardEffect = null;
            }
            if (_canGetReward)
            {
                _rewardEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.AttendanceTimeReward, _icon.gameObject, 1);
                _rewardEffect.isNonLifeCycleEffect = true;
                _rewardEffect.transform.localScale = Vector3.one;
            }
           
        }

        /// <summary>
        /// Sends the config step index, cast to byte, as the reward claim.
        /// </summary>
        private void _OnClickBtn()
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_ReceiveKakaoInviteEventRewardReq((byte)_invitedata._stepindex);
        }
    }
    #endregion
}
