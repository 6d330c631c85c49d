/*
 * Shows another player's profile and decks, with that player's heroes rendered into a RawImage and
 * an info item floating above each hero. _OpenUI fills the name, guild and rank texts, caches deck
 * 0 and selects it. The prev and next buttons page through up to five deck slots. Missing decks
 * are requested from the server and arrive through the FriendVisit_AddNextPlayerDeck notification.
 * Every slot selection sends a Hero_Lobby_ChangeHero notification. A Hero_Lobby_ReturnCharacterObj
 * notification then supplies the hero objects and the render camera that _showVisitInfo uses to
 * place the items. Taps on the image are converted to texture pixels and sent as a picking
 * notification, and closing refreshes the lobby and hides the hero objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_FriendVisitPopup : fcUI_PopupBase
{
    [SerializeField] private RawImage _raw_image;
    [SerializeField] private Text _title;
    [SerializeField] private Text _user_name;
    [SerializeField] private Text _guild_name;
    [SerializeField] private Text _hero_score;
    [SerializeField] private GameObject _goArenaIcon;
    [SerializeField] private GameObject _goArenaLeagueIcon;
    [SerializeField] private Image _imgArenaLeagueIcon;
    [SerializeField] private Text _arena_score;
    [SerializeField] private Text _outpost_score;
    [SerializeField] private Text _worldboss_score;
    [SerializeField] private fcUIButton _close;
    [SerializeField] private fcUIButton _close_cover;
    [SerializeField] private fcUIButton _prev_button;
    [SerializeField] private fcUIButton _next_button;
    [SerializeField] private List<GameObject> _select_slot;

    /// <summary>
    /// Payload for _OpenUI. Its _detail_deck_info becomes deck 0 and must hold at least five
    /// entries, because _AddDeck reads indices 0 to 4.
    /// </summary>
    public class VisitInfo
    {
        public string _nick_name = string.Empty;
        public string _guild_name = string.Empty;
        public ulong _player_no = 0;
        public int _arena_rank = 0;
        public int _outpost_rank = 0;
        public int _world_boss_rank = 0;
        public PlayerDeckInfo[] _detail_deck_info;
    }

    /// <summary>
    /// Payload of the FriendVisit_AddNextPlayerDeck notification. It is dropped unless _player_no
    /// matches the player currently shown.
    /// </summary>
    public class VisitInfoNext
    {
        public ulong _player_no = 0;
        public int _deckIndex = 0;
        public PlayerDeckInfo[] _detail_deck_info;
    }

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Popup_Hero_Lobby_Friend_Visit;
        }
    }

    protected override void _Inner_Bind()
    {
        base._Inner_Bind();
        // These bindings are paired with _Inner_UnBind, which must remove the same two handlers
        // with the same signal types.
        this.Bind<fcSyncSendInfo_VisitInfo>(fcE_SyncSpecific.Hero_Lobby_ReturnCharacterObj, this._ReturnCharacterObj);
        this.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.FriendVisit_AddNextPlayerDeck, this._OnNotifyAddNextDeck);
    }

    protected override void _Inner_UnBind()
    {
        base._Inner_UnBind();
        this.UnBind<fcSyncSendInfo_VisitInfo>(fcE_SyncSpecific.Hero_Lobby_ReturnCharacterObj, this._ReturnCharacterObj);
        this.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.FriendVisit_AddNextPlayerDeck, this._OnNotifyAddNextDeck);
    }

    void _ReturnCharacterObj(fcSyncSendInfo_VisitInfo sendinfo)
    {
        // The coroutine starts only while the popup is active in the hierarchy, because Unity
        // cannot run a coroutine on an inactive object.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(_showVisitInfo(sendinfo));
        }
    }

    private int _current_index = 0;
    private ulong _current_view_player_no = 0;
    private int _arena_rank = 0;
    private int _outpost_rank = 0;
    private int _world_boss_rank = 0;
    /// <summary>
    /// Holds five deck slots indexed by deck number. A null slot means that deck has not been
    /// loaded yet, and _CheckNextDeckEmpty relies on that to decide whether to ask the server.
    /// </summary>
    private List<PlayerDeckInfo>[] _detail_deck_info;

    private List<fcUI_FriendVisitItem> _visitItems = new List<fcUI_FriendVisitItem>();
    private bool _is_guild_member = false;
    /// <summary>
    /// Width of one visit item, read once in _InitVisitItem and used to shift each item left by
    /// half its width over its hero.
    /// </summary>
    private float _itemWidthValue = 0;
    /// <summary>
    /// Number of non-empty heroes in the selected deck. _showVisitInfo hides every visit item at or
    /// beyond this count.
    /// </summary>
    private int _visitViewCount = 0;
    /// <summary>
    /// Throttles next-deck requests: _NextSlot sends one only when Get_Elapse reports more than 1.
    /// </summary>
    private fcSimpleTimer _nextCallDelay = new fcSimpleTimer();

    private IEnumerator _showVisitInfo(fcSyncSendInfo_VisitInfo sendinfo)
    {
        // Waits one frame, so the marker positions are read on the following frame.
        yield return null;
        List<GameObject> heroObjs = sendinfo._heroObjs;
        for (int i = 0; i < _visitItems.Count; ++i)
        {
            // Item i follows hero object i. Items past the hero list or past _visitViewCount are
            // hidden, and an item whose hero has no marker keeps its previous state.
            if (i < heroObjs.Count && i < _visitViewCount)
            {
                fcEffectMarker markerObj = fcEffectMarker.GetEffectMarker(heroObjs[i], fcEffectMarker.eMarkingPosition.Top);
                if (markerObj != null)
                {
                    // The marker's world position is turned into screen pixels of the render
                    // camera. It is then moved by the raw image's y and fixed offsets into the
                    // parent's local space, pushed left by half an item width plus 50, and raised
                    // by 30.
                    Vector3 screenPos = sendinfo._renderViewCam.WorldToScreenPoint(markerObj.transform.position);
                    screenPos.y -= _raw_image.GetComponent<RectTransform>().position.y;
                    screenPos.x -= 360f;
                    screenPos.y -= 640f;
                    screenPos.x -= _itemWidthValue * 0.5f;
                    screenPos.x -= 50;
                    screenPos.y += 30f;
                    _visitItems[i].transform.localPosition = screenPos;
                    _visitItems[i].gameObject.SetActive(true);
                }
            }
            else
            {
                _visitItems[i].gameObject.SetActive(false);
            }
        }
    }

    protected override void OnAwake()
    {
        _raw_image.raycastTarget = true;
        // Adds a button to the raw image at runtime so that taps reach _HeroPicking. With
        // Transition.None the image is not tinted when pressed.
        fcUIButton raw_button = _raw_image.gameObject.AddComponent<fcUIButton>();
        raw_button.transition = Selectable.Transition.None;
        raw_button.onClick.AddListener(_HeroPicking);

        if (_title != null)
        {
            _title.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Visit");
        }

        if (_close != null)
        {
            _close.onClick.AddListener(delegate { _CloseWindow(); });
        }

        if (_close_cover != null)
        {
            _close_cover.onClick.AddListener(delegate { _CloseWindow(); });
        }

        if (_prev_button != null)
        {
            _prev_button.onClick.AddListener(_PrevSlot);
        }

        if (_next_button != null)
        {
            _next_button.onClick.AddListener(_NextSlot);
        }

        if (_user_name != null)
        {
            _user_name.text = string.Empty;
        }

        if (_guild_name != null)
        {
            _guild_name.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Not_Join");
        }

        if (_hero_score != null)
        {
            // Placeholder score of "0", shown until real data arrives.
            fcGameText.SetText("UI_Lobby_HeroPointValue");
            fcGameText.Replace("{Value}", "0");
            _hero_score.text = fcGameText.p_temp_text;
        }

        if (_arena_score != null)
        {
            _arena_score.text = string.Empty;
        }

        if (_outpost_score != null)
        {
            _outpost_score.text = string.Empty;
        }

        if (_worldboss_score != null)
        {
            _worldboss_score.text = string.Empty;
        }

        if (_title)
        {
            _title.text = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Visit");
        }

        _InitVisitItem();
    }

    private void _HeroPicking()
    {
        // Moves the tap into the image's rect-local space: subtract the image's y and half the
        // screen size, then divide by lossyScale. Only taps inside the rect go on.
        var screenPos = Input.mousePosition;
        RectTransform rawRect = _raw_image.rectTransform;
        screenPos.y -= rawRect.position.y;
        screenPos.x -= Screen.width * 0.5f;
        screenPos.y -= Screen.height * 0.5f;
        
        screenPos.x /= rawRect.lossyScale.x;
        screenPos.y /= rawRect.lossyScale.y;
        if (rawRect.rect.Contains(screenPos))
        {
            // Shifts the origin to the rect's bottom-left corner, scales to texture pixels through
            // the uvRect size over sizeDelta, and adds the uvRect origin. For example, a 720-wide
            // rect with x = -360, a tap at local 0, and a 1024-wide texture with a full uvRect
            // give 360 * 1024 / 720 = 512.
            screenPos.x += Mathf.Abs(rawRect.rect.x);
            screenPos.y += Mathf.Abs(rawRect.rect.y);

            Texture texture = _raw_image.mainTexture;
            screenPos.x *= texture.width * _raw_image.uvRect.width / rawRect.sizeDelta.x;
            screenPos.y *= texture.height * _raw_image.uvRect.height / rawRect.sizeDelta.y;

            screenPos.x += texture.width * _raw_image.uvRect.x;
            screenPos.y += texture.height * _raw_image.uvRect.y;

            fcSyncSendInfo_Basic notify = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_PickingHero);
            notify._data_float1 = screenPos.x;
            notify._data_float2 = screenPos.y;

            fcSyncSendInfoExtend.Notify(notify);
        }
    }

    private void _PrevSlot()
    {
        if (_current_index <= 0) return;
        _SelectSlot(_current_index - 1);
    }

    private void _NextSlot()
    {
        // Stops at the last slot. If the next deck is not cached, a request for index + 1 is sent
        // instead of switching, and the switch happens later in _OnNotifyAddNextDeck.
        if (_current_index >= _detail_deck_info.Length - 1) return;

        if (_CheckNextDeckEmpty())
        {
            if (_nextCallDelay.Get_Elapse() > 1)
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetPlayerDetailInfoReq(_current_view_player_no, _current_index + 1);
        }
        else
        {
            _SelectSlot(_current_index + 1);
        }
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);
        VisitInfo info = param as VisitInfo;
        _arena_rank = info._arena_rank;
        _outpost_rank = info._outpost_rank;
        _world_boss_rank = info._world_boss_rank;
        _current_view_player_no = info._player_no;

        // Clears the deck cache for the new player: all five slots become null before deck 0 is
        // filled from info.
        _detail_deck_info = null;
        _detail_deck_info = new List<PlayerDeckInfo>[5] { null, null, null, null, null };

        if (_user_name != null)
        {
            _user_name.text = info._nick_name;
        }

        if (_guild_name != null)
        {
            // An empty guild name shows the "not joined" text instead.
            _guild_name.text = (info._guild_name == string.Empty) ? fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Not_Join") : info._guild_name;
        }

        _AddDeck(0, info._detail_deck_info);

        int arena_rank = _arena_rank;
        // arena_rank is passed by ref, so the text and icon choices below use the converted value.
        // The returned league type names the sprite as "League_" plus the enum name.
        fcE_ArenaLeagueRankType eLeagueRankType = fcDataType.ConvertRealRankToLeagueRank(ref arena_rank);
        if (_arena_score != null)
        {
            if (arena_rank > 0)
            {
                fcGameText.SetText("UI_Lobby_ArenaRanking_Value");
                fcGameText.Replace("{Value}", arena_rank.ToString());
            }
            else
            {
                fcGameText.SetText("UI_Lobby_ArenaRanking_Unranked");
            }
            _arena_score.text = fcGameText.p_temp_text;
        }

        // A converted rank of 0 shows the plain arena icon, and any other value shows the league
        // icon.
        fcUIUtil.SetActive(_goArenaIcon, arena_rank == 0);
        fcUIUtil.SetActive(_goArenaLeagueIcon, arena_rank != 0);
        if (_imgArenaLeagueIcon && arena_rank != 0)
        {
            string strSpriteName = string.Format("League_{0}", eLeagueRankType);
            _imgArenaLeagueIcon.sprite = fcResourceManager.Load<Sprite>(strSpriteName, fcE_Preload_Type.None, true);
        }

        if (_outpost_score != null)
        {
            if (_outpost_rank > 0)
            {
                fcGameText.SetText("UI_Lobby_OutpostRanking_Value");
                fcGameText.Replace("{Value}", _outpost_rank.ToString());
            }
            else 
            {
                fcGameText.SetText("UI_Lobby_OutpostRanking_NotEntered");
            }
            _outpost_score.text = fcGameText.p_temp_text;
        }

        if (_worldboss_score != null)
        {
            if (_world_boss_rank > 0)
            {
                fcGameText.SetText("UI_Battle_WorldBoss_Rank");
                fcGameText.Replace("{rank}", _world_boss_rank.ToString());
            }
            else 
            {
                fcGameText.SetText("UI_Battle_WorldBoss_NotEntered");
            }
            _worldboss_score.text = fcGameText.p_temp_text;
        }

        // Selecting deck 0 sends the hero change first, and the hero objects are switched on only
        // after that.
        _SelectSlot(0);

        fcSyncSendInfo_Basic hero_obj_onoff = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_HeroObjectOnOff);
        hero_obj_onoff._data_bool1 = true;

        fcSyncSendInfoExtend.Notify(hero_obj_onoff);
    }

    private void _AddDeck(int deckIndex, PlayerDeckInfo[] deckInfo)
    {
        // Replaces any list already at this index. The list always gets five entries, with heroes
        // whose key is 0 stored as null so that slot positions stay fixed.
        _detail_deck_info[deckIndex] = new List<PlayerDeckInfo>();

        for (int i = 0; i < 5; ++i)
        {
            if (deckInfo[i]._hero_key != 0)
            {
                _detail_deck_info[deckIndex].Add(deckInfo[i]);
            }
            else
            {
                _detail_deck_info[deckIndex].Add(null);
            }
        }
    }

    private bool _CheckNextDeckEmpty()
    {
        // Needs _current_index + 1 to be below five, which _NextSlot checks before calling this.
        if (_detail_deck_info[_current_index + 1] == null)
            return true;

        return false;
    }

    private void _OnNotifyAddNextDeck(fcSyncSendInfo_Basic sendinfo)
    {
        VisitInfoNext info = sendinfo._data_object as VisitInfoNext;
        if (info == null) return;
        // Drops a response that belongs to a player viewed earlier.
        if (info._player_no != _current_view_player_no) return;

        _AddDeck(info._deckIndex, info._detail_deck_info);
        // Jumps straight to the deck that just arrived.
        _SelectSlot(info._deckIndex);
    }

    private void _SelectSlot(int index)
    {
        _current_index = index;

        for (int i = 0; i < _select_slot.Count; i++)
        {
            _select_slot[i].SetActive(i == _current_index);
        }

        // The notification gets one entry per slot, with empty slots sent as key 0. Visit items
        // are filled only for real heroes, packed from index 0. For example, the deck [A, null, B]
        // gives three entries, fills items 0 and 1, and leaves _visitViewCount at 2.
        _visitViewCount = 0;

        fcSyncSendInfo_ChangeLobbyHero info = new fcSyncSendInfo_ChangeLobbyHero(fcE_SyncSpecific.Hero_Lobby_ChangeHero);
        for (int i = 0; i < _detail_deck_info[_current_index].Count; ++i)
        {
            PlayerDeckInfo deck_hero_info = _detail_deck_info[_current_index][i];
            if (deck_hero_info == null)
            {
                info.AddHeroInfo(0, null, 0);
                continue;
            }

            info.AddHeroInfo(deck_hero_info._hero_key, deck_hero_info._costume_key, deck_hero_info._costume_view_option);

            fcFriendVisitInfo fVisitInfo = new fcFriendVisitInfo(deck_hero_info._hero_key,
                                                (HERO_GRADE_TYPE)deck_hero_info._hero_grade, deck_hero_info._hero_level, deck_hero_info._skill_level);
            _visitItems[_visitViewCount].SetData(fVisitInfo);
            _visitViewCount++;
        }

        fcSyncSendInfoExtend.Notify(info);
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();

        // After the base close, the lobby is told to refresh and the hero objects are switched
        // off, undoing what _OpenUI switched on.
        fcSyncSendInfo_Basic sendinfo = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_Refresh);
        fcSyncSendInfoExtend.Notify(sendinfo);

        fcSyncSendInfo_Basic hero_obj_onoff = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_HeroObjectOnOff);
        hero_obj_onoff._data_bool1 = false;

        fcSyncSendInfoExtend.Notify(hero_obj_onoff);
    }

    private void _InitVisitItem()
    {
        // Creates five items, one per deck position, under the title's parent so they share its
        // space. Each is moved to the last sibling so it draws on top.
        for (int i=0; i<5; ++i)
        {
            GameObject visitItemObj = fcResourceManager.LoadPrefabAndInstantiate("UI_FriendVisitItem");
            var visit = visitItemObj.GetComponent<fcUI_FriendVisitItem>();
            visitItemObj.transform.SetParent(_title.transform.parent);
            visitItemObj.transform.SetAsLastSibling();

            _visitItems.Add(visit);
        }

        // The first item's width stands for the width of all five items.
        _itemWidthValue = _visitItems[0].gameObject.GetComponent<RectTransform>().sizeDelta.x;
    }
}
