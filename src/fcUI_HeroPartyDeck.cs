/*
 * Drives the hero party deck panel. Awake builds one hero-setting item inside each deck slot.
 * UpdateDeckInfo fills those items from the player's deck for the selected deck index and shows
 * the hero point or guild battle cost figures. Deck tabs change the deck through
 * OnToggleChangePartyDeck, or through OnToggleChangePartyDeckByPopup when the panel is a popup.
 * Slot select mode enables the slot buttons and runs a coroutine that wiggles the heroes and
 * enlarges the focused slot. The filter and big-deck dropdowns are tweened open and closed. The
 * shared _heroDeckIndex picks the deck data, the layout height, the labels and whether the guild
 * battle cost display appears.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class fcUI_HeroPartyDeck : fcMono
{
    /// <summary>
    /// Holds the scene references for one deck slot. _imgSlotPos and _txtSlotPos are not
    /// serialized, so Awake looks them up by child name when they are null.
    /// </summary>
    [Serializable]
    public class DeckSlotData
    {
        private GameObject _gameObject;
        [SerializeField]
        public RectTransform _rectTransform;
        [SerializeField]
        public fcUIButton _btnSlot;
        [SerializeField]
        public Image _imgSlot;
        [NonSerialized]
        public Image _imgSlotPos;
        [NonSerialized]
        public Text _txtSlotPos;
        [SerializeField]
        public fcUI_ClickAction_Wave _btnActionWave;

        /// <summary>
        /// Caches the slot's GameObject from _rectTransform on first access, so _rectTransform must
        /// be assigned before this is read.
        /// </summary>
        public GameObject gameObject
        {
            get
            {
                if (null == _gameObject)
                {
                    _gameObject = _rectTransform.gameObject;
                }

                return _gameObject;
            }
        }
    }

    [SerializeField]
    private RectTransform _rtPartySelect;
    [SerializeField]
    private RectTransform _rtMenuContent;
    private fcUI_HeroSettingMenu _heroMenu;
    [SerializeField]
    private RectTransform _rtToggle_Filter;
    [SerializeField]
    private float _rotatePower = 5f;
    [SerializeField]
    private List<DeckSlotData> _lstHeroDeckSlot = new List<DeckSlotData>();

    private List<fcUI_HeroSettingItem> _lstHeroDeck = new List<fcUI_HeroSettingItem>();

    [SerializeField]
    private List<fcUIToggle> _lstHeroDeckSlotToggle = new List<fcUIToggle>();

    [SerializeField]
    private GameObject _goAddPartySlot;

    [SerializeField]
    private fcUI_HeroDeckPointAnimation _HeroPointAnimation_Normal;

    [SerializeField]
    private fcUI_HeroDeckPointAnimation _HeroPointAnimation_GuildBattle;

    [SerializeField]
    private fcUI_HeroDeckPointAnimation _CostAnimation_GuildBattle;

    [SerializeField]
    private fcUIToggle[] _lstFilter_HeroRarity = new fcUIToggle[5];
    [SerializeField]
    private fcUIToggle _filter_HeroEquip;
    [SerializeField]
    private fcUIToggle[] _lstFilter_HeroClass = new fcUIToggle[7];

    [SerializeField]
    private fcUIButton _btnFilterList;
    [SerializeField]
    private RectTransform _rtFilterArrow;
    [SerializeField]
    private fcTweenCanvasGroupFade _filerTweenFade;
    [SerializeField]
    private fcTweenUIPosition _filterTweenPosition;

    [SerializeField]
    private fcUIButton _btnBigDeckList;
    [SerializeField]
    private RectTransform _rtBigDeckArrow;
    [SerializeField]
    private fcTweenCanvasGroupFade _BigDeckTweenFade;
    [SerializeField]
    private fcTweenUIPosition _BigDeckTweenPosition;

    [SerializeField]
    private GameObject _normal_pointObj;
    [SerializeField]
    private GameObject _guildBattle_pointObj;
    private fcUIButton _guildBattleDeck_saveBtn;
    private Text _costText;

    /// <summary>
    /// Layout heights applied to _rtPartySelect by SetPartySelectSize: 345 normally, 525 when the
    /// deck is sized up, and 625 when sized up for the guild battle deck.
    /// </summary>
    private const float _normalPartySelectHeight = 345f;
    private const float _sizeUpPartySelectHeight = 525f;
    private const float _sizeUpPartySelectHeight_GuildBattle = 625f;
    /// <summary>
    /// Selected deck, cast to HeroDeckType and used to index both deckInfo and the tab toggles.
    /// Values of 5 or more switch to the sized-up layout and to slot position text.
    /// </summary>
    private int _heroDeckIndex = 0;
    private bool _isPartySelectMode = false;
    /// <summary>
    /// Object under the pointer, set by UpdateFocusEffect. The select-mode coroutine grows the slot
    /// whose GameObject matches it.
    /// </summary>
    private GameObject _goFocusPartySlot = null;

    /// <summary>
    /// When true, Start refreshes the current deck instead of restoring the last-used deck.
    /// </summary>
    private bool _isFirstSetDeckIndex = false;

    /// <summary>
    /// Read in Awake, Start and the tab handlers. The value at Awake time is what each item
    /// receives through SetJoinPartyDeck.
    /// </summary>
    private bool _isPopup = false;

    private bool _isOpenFilter = false;
    private bool _isOpenBigDeck = false;

    /// <summary>
    /// Sums the party area height, the filter bar height and a 10 px gap. For example, 345 plus a
    /// 40 high filter gives 395.
    /// </summary>
    public float sizeDeltaY
    {
        get { return _rtPartySelect.sizeDelta.y + _rtToggle_Filter.sizeDelta.y + 10; }
    }

    public List<fcUI_HeroSettingItem> lstHeroDeck { get { return _lstHeroDeck; } }
    public fcUIToggle[] p_lstFilter_HeroRarity { get { return _lstFilter_HeroRarity; } }
    public fcUIToggle p_filter_HeroEquip { get { return _filter_HeroEquip; } }
    public fcUIToggle[] p_lstFilter_HeroClass { get { return _lstFilter_HeroClass; } }

    public int heroDeckIndex { get { return _heroDeckIndex; } } //< HeroDeckType index
    public bool isPopup { get { return _isPopup; } set { _isPopup = value; } }

    void Awake()
    {
        fcUIUtil.SetGameTextToChild(this.gameObject, "HeroPointDesc", "UI_StageInfoPopup_HeroDeckPoint");

        if (_lstHeroDeckSlotToggle.Count > 0)
        {
            for (int idx = 0; idx < _lstHeroDeckSlotToggle.Count; ++idx)
            {
                // Copies the loop variable so that each listener captures its own tab index.
                int index = idx;
                _lstHeroDeckSlotToggle[idx].onValueChanged.AddListener((bool isOn) => { OnTogglePartyDeck(index, isOn); });

                // The tab labels come from game text. The guild battle tab writes the text
                // directly and is skipped when it has no "Text" child.
                switch (index)
                {
                    case (int)HeroDeckType.Arena:
                        fcUIUtil.SetGameTextToChild(_lstHeroDeckSlotToggle[idx], "Text", "UI_HeroPartyDeck_Tab_Arena");
                        break;
                    case (int)HeroDeckType.Adventure:
                        fcUIUtil.SetGameTextToChild(_lstHeroDeckSlotToggle[idx], "Text", "UI_RewardPlaceType_MissionAdventure");
                        break;
                    case (int)HeroDeckType.WorldBoss:
                        fcUIUtil.SetGameTextToChild(_lstHeroDeckSlotToggle[idx], "Text", "UI_BattlePanelButton_WorldBoss");
                        break;
                    case (int)HeroDeckType.GuildBattle:
                        var label = fcUIUtil.FindComponent<Text>(_lstHeroDeckSlotToggle[idx].gameObject, "Text");
                        if (null != label)
                        {
                            label.text = fcSingleton<fcGameText>.Instance.GetText("UI_HeroPartyDeck_Tab_GuildBattle", true);
                        }
                        break;
                }

            }
        }

        if (_lstHeroDeckSlot.Count > 0)
        {
            // The prefab is loaded once. If it is missing, no items are created and _lstHeroDeck
            // stays empty.
            GameObject orgHeroObject = fcResourceManager.LoadPrefab(AssetName.Prefab.HERO_SETTING_ITEM);
            if (orgHeroObject)
            {
                for (int idx = 0; idx < _lstHeroDeckSlot.Count; ++idx)
                {
                    GameObject heroObject = null;
                    fcUIUtil.CreateUIInstanceObject(out heroObject, orgHeroObject, _lstHeroDeckSlot[idx]._rectTransform.gameObject);

                    fcUI_HeroSettingItem hero = heroObject.GetComponent<fcUI_HeroSettingItem>();
                    // Scales the item uniformly to the slot width. For example, a 120 wide slot
                    // with a 160 wide item gives 0.75.
                    float scaleFactor = _lstHeroDeckSlot[idx]._rectTransform.sizeDelta.x / hero.rectTransform.sizeDelta.x;
                    hero.rectTransform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);

                    // Centers the item on its slot after it has been parented there.
                    hero.rectTransform.anchoredPosition3D = Vector3.zero;
                    hero.SetJoinPartyDeck(true, isPopup);

                    int index = idx;
                    _lstHeroDeckSlot[idx]._btnSlot.onClick.AddListener(() => { this._OnClickPartySlot(index); });

                    // A reference assigned in the inspector takes priority. Otherwise the lookup
                    // is done by child name.
                    if (null == _lstHeroDeckSlot[idx]._imgSlotPos)
                    {
                        _lstHeroDeckSlot[idx]._imgSlotPos = fcUIUtil.FindComponent<Image>(_lstHeroDeckSlot[idx].gameObject, "SlotPosition");
                    }

                    if (null == _lstHeroDeckSlot[idx]._txtSlotPos)
                    {
                        _lstHeroDeckSlot[idx]._txtSlotPos = fcUIUtil.FindComponent<Text>(_lstHeroDeckSlot[idx].gameObject, "SlotPositionText");
                    }

                    hero.AttachDragHandler();
                    _lstHeroDeck.Add(hero);
                }
            }
        }

        // Instantiates one shared hero menu under the menu content. CloseSelectHeroMenu then hides
        // that content until OpenSelectHeroMenu is called.
        if (_rtMenuContent)
        {
            GameObject obj = fcResourceManager.LoadPrefabAndInstantiate("UI_HeroSettingMenu");
            _heroMenu = obj.GetComponent<fcUI_HeroSettingMenu>();
            _heroMenu.p_rtTransform.SetParent(_rtMenuContent);
        }
        CloseSelectHeroMenu();

        // Starts outside select mode, which sets the default slot sprites and disables the slot
        // buttons before Start fills the deck.
        SetPartySelectMode(false);

        if (_btnFilterList)
        {
            _btnFilterList.onClick.AddListener(_OnHandle_OpenFilter);

            fcUIUtil.SetGameTextToChild(_btnFilterList.gameObject, "Text", "UI_HeroPanel_Filter");
        }

        if (_btnBigDeckList)
        {
            _btnBigDeckList.onClick.AddListener(_OnHandle_OpenBigDeck);
        }

        // The guild battle point panel gets its own description text, a save button and a cost
        // label.
        fcUIUtil.SetGameTextToChild(_guildBattle_pointObj, "HeroPointDesc", "UI_StageInfoPopup_HeroDeckPoint");
        _guildBattleDeck_saveBtn = fcUIUtil.FindComponent<fcUIButton>(_guildBattle_pointObj, "Btn_Save");
        if (null != _guildBattleDeck_saveBtn)
        {
            _guildBattleDeck_saveBtn.onClick.AddListener(_OnClickGuildBattleDeckSave);
            var label = fcUIUtil.FindComponent<Text>(_guildBattleDeck_saveBtn.gameObject, "Text");
            if (null != label)
            {
                label.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattleDeck_Save", true);
            }
        }

        var desc2 = fcUIUtil.FindComponent<Text>(_guildBattle_pointObj, "CostPointDesc");
        if (desc2)
        {
            desc2.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattleDeck_CostLabel", true);
        }

        _costText = fcUIUtil.FindComponent<Text>(_guildBattle_pointObj, "CostPoint");
        if (null != _costText)
        {
            _costText.text = "_0/50";
        }

        // Registers _SetCostText as the end callback of the cost animation, so the cost label is
        // rewritten from the value that callback passes.
        _CostAnimation_GuildBattle.SetEndFunction(_SetCostText);
    }

    // Use this for initialization
    void Start()
    {
        // When the index is still 0 and the panel is not a popup, Start looks up the last deck
        // used for the previous stage type, falls back to 0, and turns that tab on through the
        // toggle group. Otherwise it refreshes the current deck without animation. For example,
        // with no stored entry, tab 0 is activated.
        int lastUseDeckIndex = 0;

        if (0 == _heroDeckIndex)
        {
            _isFirstSetDeckIndex = isPopup; // The first when start of a battle.
        }
        else
        {
            _isFirstSetDeckIndex = true;
        }

        if (false == _isFirstSetDeckIndex)
        {
            _isFirstSetDeckIndex = true;

            if (false == fcSingleton<fcPlayerInfo>.Instance.dicLastContentUseDeckSlotIndex.TryGetValue((int)fcSingleton<fcBattleManager>.Instance.prevPlayedStageType, out lastUseDeckIndex))
            {
                lastUseDeckIndex = 0;
            }

            if (_heroDeckIndex < _lstHeroDeckSlotToggle.Count)
            {
                _lstHeroDeckSlotToggle[lastUseDeckIndex].NotifyGroupToggle(true);
            }
        }
        else
        {
            this.UpdateDeckInfo(true);
        }

        // Updates the big-deck button label and closes that dropdown instantly.
        _BigDeckStringChange(lastUseDeckIndex);
    }

    /// <summary>
    /// Clears the rotations and scales left by the select-mode animation and snaps both dropdowns
    /// closed, so the panel reopens in its resting state.
    /// </summary>
    void OnDisable()
    {
        for (int idx = 0; idx < _lstHeroDeck.Count; ++idx)
        {
            _lstHeroDeck[idx].rectTransform.rotation = Quaternion.identity;
        }

        for (int idx = 0; idx < _lstHeroDeckSlot.Count; ++idx)
        {
            _lstHeroDeckSlot[idx]._rectTransform.localScale = Vector3.one;
        }

        _isOpenFilter = false;
        OnHandle_OpenFilter(_isOpenFilter, true);

        _isOpenBigDeck = false;
        OnHandle_OpenBigDeck(_isOpenBigDeck, true);
    }

    /// <summary>
    /// Reads deckInfo[_heroDeckIndex] and shows each entry whose hero_no is nonzero in the matching
    /// item, hiding the items for empty entries. When isRefreshActive is true, the points are set
    /// directly instead of animated. The deck length must not exceed the number of items.
    /// </summary>
    public void UpdateDeckInfo(bool isRefreshActive = false)
    {
        // Items are refreshed only when the slot count is greater than the deck index. For
        // example, 5 slots with index 5 skip the item loop but still update the points below.
        if (_lstHeroDeckSlot.Count > _heroDeckIndex)
        {
            HeroInfo[] deck = fcSingleton<fcPlayerInfo>.Instance.deckInfo[_heroDeckIndex];

            for (int idx = 0; idx < deck.Length; ++idx)
            {
                fcUI_HeroSettingItem hero = _lstHeroDeck[idx];
                if (null != deck[idx] && deck[idx].hero_no != 0)
                {
                    if (isRefreshActive)
                    {
                        // Turning the item off and then on again re-runs its enable handling on a
                        // forced refresh.
                        fcUIUtil.SetActive(hero, false);
                    }
                    fcUIUtil.SetActive(hero, true);

                    hero.SetData((int)deck[idx].hero_key);
                    // The cost object is shown only on the guild battle deck.
                    hero.SetCostObject(_IsShowCostDeck());
                }
                else
                {
                    fcUIUtil.SetActive(hero, false);
                }

                // Applied to every slot, filled or empty.
                hero.SetEffect(true);
            }
        }


        int heroPoint;

        // The guild battle deck shows both hero points and cost. Every other deck shows hero
        // points only.
        if (_isGuildBattleDeck())
        {
            if (_HeroPointAnimation_GuildBattle)
            {
                heroPoint = fcSingleton<fcPlayerInfo>.Instance.GetPartyDeckHeroPoint(_heroDeckIndex);
                if (isRefreshActive)
                {
                    _HeroPointAnimation_GuildBattle.SetHeroDeckPoint(heroPoint);
                }
                else
                {
                    _HeroPointAnimation_GuildBattle.PlayAnimationHeroDeckPoint(heroPoint);
                }
            }

            if (_CostAnimation_GuildBattle)
            {
                var cost = fcSingleton<fcPlayerInfo>.Instance.GetPartyDeckHeroCost(_heroDeckIndex);
                if (isRefreshActive)
                {
                    _CostAnimation_GuildBattle.SetHeroDeckPoint(cost);
                }
                else
                {
                    _CostAnimation_GuildBattle.PlayAnimationHeroDeckPoint(cost);
                }
            }
        }
        else
        {
            if (_HeroPointAnimation_Normal)
            {
                heroPoint = fcSingleton<fcPlayerInfo>.Instance.GetPartyDeckHeroPoint(_heroDeckIndex);
                if (isRefreshActive)
                {
                    _HeroPointAnimation_Normal.SetHeroDeckPoint(heroPoint);
                }
                else
                {
                    _HeroPointAnimation_Normal.PlayAnimationHeroDeckPoint(heroPoint);
                }
            }
        }


        // Resets the slot scales in case select mode had enlarged one.
        for (int idx = 0; idx < _lstHeroDeckSlot.Count; ++idx)
        {
            _lstHeroDeckSlot[idx]._rectTransform.localScale = Vector3.one;
        }
    }

    bool _IsShowCostDeck()
    {
        return _heroDeckIndex == (int)HeroDeckType.GuildBattle;
    }

    /// <summary>
    /// Ignored in popup mode and when the index is already selected. isOn is not checked, so a tab
    /// turning off with a different index also sends the notification.
    /// </summary>
    private void OnTogglePartyDeck(int deckIndex, bool isOn)
    {
        if (isPopup)
        {
            return;
        }

        if (deckIndex == _heroDeckIndex)
        {
            return;
        }

        fcSyncSendInfo_Basic data = new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Toggle_PartyDeck) { _data_int1 = deckIndex, _data_bool1 = isPopup };
        fcSyncSendInfoExtend.Notify(data);
    }

    /// <summary>
    /// Acts only when a tab turns on. The guild battle deck is re-applied even when it is already
    /// selected. _heroDeckIndex is set first because every step after it reads that field.
    /// </summary>
    public void OnToggleChangePartyDeck(int deckIndex, bool isOn)
    {
        if (isOn)
        {
            if (_heroDeckIndex != deckIndex || deckIndex == (int)HeroDeckType.GuildBattle)
            {
                _heroDeckIndex = deckIndex;
                _BigDeckStringChange(_heroDeckIndex);

                _CheckGuildBattle();
                // Asks the hero list to reset its scroll position for the new deck.
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.ResetScrollMovePosition);
                bool isSizeUp = IsDeckSizeUp(deckIndex);

                SetPartySelectSize(isSizeUp);
                this.UpdateDeckInfo(true);

                fcSyncSendInfo_Basic data = new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Click_Hero_PartyDeckSlot);
                fcSyncSendInfoExtend.Notify(data);
            }
        }
    }

    /// <summary>
    /// Shows either the normal point panel or the guild battle panel, never both.
    /// </summary>
    void _CheckGuildBattle()
    {
        bool isGuildBattleDeck = _isGuildBattleDeck();
        _normal_pointObj.SetActive(!isGuildBattleDeck);
        _guildBattle_pointObj.SetActive(isGuildBattleDeck);
    }

    bool _isGuildBattleDeck()
    {
        return _heroDeckIndex == (int)HeroDeckType.GuildBattle;
    }

    /// <summary>
    /// Does nothing outside the guild battle deck. Fills the {current} and {max} placeholders and
    /// turns the text red when the value is over the maximum. For example, 52 against a maximum of
    /// 50 shows red, while exactly 50 stays white.
    /// </summary>
    void _SetCostText(int value)
    {
        HeroDeckType type = (HeroDeckType)_heroDeckIndex;
        if (type != HeroDeckType.GuildBattle)
            return;

        var info = fcSingleton<fcDataManager>.Instance._other_data;
        int maxValue = info.p_GuildBattle_HeroMaxCost;
        bool isOverMax = maxValue < value;

        var strDesc = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattleDeck_Cost", true);
        strDesc = strDesc.Replace("{current}", value.ToString());
        strDesc = strDesc.Replace("{max}", maxValue.ToString());
        _costText.text = strDesc;

        _costText.color = Color.white;
        if (isOverMax)
        {
            _costText.color = Color.red;
        }
    }

    /// <summary>
    /// The label is chosen from _heroDeckIndex, with a shortcut text for any other index. The
    /// dropdown is also snapped closed every time.
    /// </summary>
    void _BigDeckStringChange(int deckIndex)
    {
        string _strTemp = string.Empty;
        switch ((HeroDeckType)_heroDeckIndex)
        {
            case HeroDeckType.Arena:
                {
                    _strTemp = fcSingleton<fcGameText>.Instance.GetText("UI_HeroPartyDeck_Tab_Arena", true);
                }
                break;
            case HeroDeckType.Adventure:
                {
                    _strTemp = fcSingleton<fcGameText>.Instance.GetText("UI_RewardPlaceType_MissionAdventure", true);
                }
                break;
            case HeroDeckType.WorldBoss:
                {
                    _strTemp = fcSingleton<fcGameText>.Instance.GetText("UI_BattlePanelButton_WorldBoss", true);
                }
                break;
            case HeroDeckType.GuildBattle:
                {
                    _strTemp = fcSingleton<fcGameText>.Instance.GetText("UI_HeroPartyDeck_Tab_GuildBattle", true);
                }
                break;
            default:
                {
                    _strTemp = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_SetDeckShortcut", true);
                }
                break;
        }

        _isOpenBigDeck = false;
        OnHandle_OpenBigDeck(_isOpenBigDeck, true);

        if(_strTemp != string.Empty)
        {
            Text t = fcUIUtil.FindComponent<Text>(_btnBigDeckList.gameObject, "Text");
            if(t != null)
            {
                t.text = _strTemp;
            }
        }
    }

    /// <summary>
    /// Used in popup mode. The deck is applied without the isOn or same-index checks, the tab is
    /// optionally forced on, and every other tab is hidden.
    /// </summary>
    public void OnToggleChangePartyDeckByPopup(int deckIndex, bool isToggleClick = false) // only isPopup
    {
        _heroDeckIndex = deckIndex;
        _BigDeckStringChange(_heroDeckIndex);

        _CheckGuildBattle();

        bool isSizeUp = IsDeckSizeUp(deckIndex);

        if (isToggleClick)
        {
            _lstHeroDeckSlotToggle[deckIndex].isOn = true;
        }

        SetPartySelectSize(isSizeUp);

        this.UpdateDeckInfo(true);

        this.HidePartytabIgnoreSelectedTab();
    }

    /// <summary>
    /// The extra slot row is shown only when the deck is sized up. The guild battle deck uses the
    /// taller 625 height.
    /// </summary>
    private void SetPartySelectSize(bool isSizeUp)
    {
        if (_goAddPartySlot)
        {
            _goAddPartySlot.SetActive(isSizeUp);
        }

        var selectHeight = _isGuildBattleDeck()
                         ? _sizeUpPartySelectHeight_GuildBattle
                         : _sizeUpPartySelectHeight;

        if (_rtPartySelect)
        {
            _rtPartySelect.sizeDelta = new Vector2(_rtPartySelect.sizeDelta.x, isSizeUp ? selectHeight : _normalPartySelectHeight);
        }
    }

    /// <summary>
    /// Turns the slot buttons and the wave effect on or off and swaps the slot sprite. Indices
    /// below 5 show a position image, and higher indices show position text. Only items holding a
    /// hero are updated on enable, but all items are updated on disable. Item raycasts are off
    /// while selecting.
    /// </summary>
    public void SetPartySelectMode(bool isEnable)
    {
        _isPartySelectMode = isEnable;

        for (int idx = 0; idx < _lstHeroDeckSlot.Count; ++idx)
        {
            _lstHeroDeckSlot[idx]._btnSlot.enabled = isEnable;
            _lstHeroDeckSlot[idx]._btnActionWave.enabled = isEnable;

            _lstHeroDeckSlot[idx]._imgSlot.overrideSprite = fcResourceManager.Load<Sprite>(isEnable ? "UI_HeroSlotSelect" : "HeroEmpty");

            fcUIUtil.SetActive(_lstHeroDeckSlot[idx]._imgSlotPos, _heroDeckIndex < 5);
            fcUIUtil.SetActive(_lstHeroDeckSlot[idx]._txtSlotPos, _heroDeckIndex >= 5);

            if (null != _lstHeroDeck[idx].heroInfo || false == isEnable)
            {
                _lstHeroDeck[idx].UpdateSelectStatus(isEnable);
                _lstHeroDeck[idx].SetEnableRaycast(!isEnable);
            }
        }

        if (_isPartySelectMode && IsActiveSelf)
        {
            // Starting the coroutine by name lets the name-based StopCoroutine cancel a running
            // instance first, so only one instance runs at a time.
            StopCoroutine("PlayAnimationPartySelectMode");
            StartCoroutine("PlayAnimationPartySelectMode");
        }
    }

    /// <summary>
    /// In select mode, the clicked slot index is broadcast. The deck is always refreshed with
    /// animated points afterwards.
    /// </summary>
    public void _OnClickPartySlot(int index)
    {
        if (_isPartySelectMode)
        {
            fcSyncSendInfo_Basic data = new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Click_Hero_ChangePartyDeckType) { _data_int1 = index, _data_bool1 = isPopup };
            fcSyncSendInfoExtend.Notify(data);
        }

        UpdateDeckInfo();
    }

    /// <summary>
    /// Marks the index as set, so Start will not restore the last-used deck. The tab is notified
    /// before _heroDeckIndex changes.
    /// </summary>
    public void OnToggleDirectPartySlot(int index)
    {
        _isFirstSetDeckIndex = true;
        _lstHeroDeckSlotToggle[index].NotifyGroupToggle(true);
        _heroDeckIndex = index;
    }

    /// <summary>
    /// Runs while select mode is on. Each active hero tilts by sin(phase) degrees, which stays
    /// within ±1. For example, at 60 fps with power 5 the phase gains 30 per frame, giving a 0.5
    /// degree tilt. The focused slot grows by 3 per second up to 1.25 while the other slots shrink
    /// back to 1.
    /// </summary>
    IEnumerator PlayAnimationPartySelectMode()
    {
        float rotate_z = -1f;
        float rotatePower = 0.0f;
        while (_isPartySelectMode)
        {
            rotatePower += 360 * Time.deltaTime * _rotatePower;
            if (rotatePower >= 360f)
            {
                // Subtracting the integer part leaves only the fraction. For example, 361.5
                // becomes 0.5.
                rotatePower -= (int)rotatePower;
            }

            for (int idx = 0; idx < _lstHeroDeck.Count; ++idx)
            {
                if (_lstHeroDeck[idx].gameObject.activeInHierarchy)
                {
                    rotate_z = Mathf.Clamp(Mathf.Sin(Mathf.Deg2Rad * rotatePower), -1f, 1f);
                    _lstHeroDeck[idx].rectTransform.rotation = Quaternion.Euler(0f, 0f, rotate_z);
                }
            }

            for (int idx = 0; idx < _lstHeroDeckSlot.Count; ++idx)
            {
                Vector3 v = _lstHeroDeckSlot[idx]._rectTransform.localScale;
                if (_goFocusPartySlot == _lstHeroDeckSlot[idx]._rectTransform.gameObject)
                {
                    float size = v.x = v.z = v.y = Mathf.Clamp(v.x + Time.deltaTime * 3f, 1f, 1.25f);
                }
                else
                {
                    float size = v.x = v.z = v.y = Mathf.Clamp(v.x - Time.deltaTime * 3f, 1f, 1.25f);
                }

                _lstHeroDeckSlot[idx]._rectTransform.localScale = v;
            }

            yield return null;
        }

        // After select mode ends, waits one frame and then restores every rotation and scale.
        yield return null;

        for (int idx = 0; idx < _lstHeroDeck.Count; ++idx)
        {
            _lstHeroDeck[idx].rectTransform.rotation = Quaternion.identity;
        }

        for (int idx = 0; idx < _lstHeroDeckSlot.Count; ++idx)
        {
            _lstHeroDeckSlot[idx]._rectTransform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Refreshes only the first item showing that hero, using fresh player info.
    /// </summary>
    public void UpdateHeroItem(ulong hero_no)
    {
        for (int idx = 0; idx < _lstHeroDeck.Count; ++idx)
        {
            if (null != _lstHeroDeck[idx] && _lstHeroDeck[idx].hero_no == hero_no)
            {
                _lstHeroDeck[idx].SetData(fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no), true);
                break;
            }
        }
    }

    public void UpdateFocusEffect(PointerEventData eventData)
    {
        // A null event clears the focus, so every slot shrinks back.
        _goFocusPartySlot = ((null != eventData) ? eventData.pointerCurrentRaycast.gameObject : null);
    }

    /// <summary>
    /// Returns 5, not -1, when no slot matches the target.
    /// </summary>
    public int GetPartySlotIndex(GameObject goFocusTarget)
    {
        for (int idx = 0; idx < _lstHeroDeckSlot.Count; ++idx)
        {
            if (_lstHeroDeckSlot[idx].gameObject == goFocusTarget)
            {
                return idx;
            }
        }

        return 5;
    }

    /// <summary>
    /// Deck indices of 5 or more use the sized-up layout.
    /// </summary>
    private bool IsDeckSizeUp(int deckIndex)
    {
        return (deckIndex >= 5);
    }

    /// <summary>
    /// Walks the items and remembers the last active item with a hero. At the first active match,
    /// it returns that remembered hero, or null when there is none. With active heroes A, B and C,
    /// C gives B and A gives null. An inactive match is skipped.
    /// </summary>
    public HeroInfo FindPrevHeroInfo(ulong hero_no)
    {
        ulong beforeHero_no = 0;
        foreach (fcUI_HeroItemBase item in _lstHeroDeck)
        {
            if (item.hero_no == hero_no)
            {
                if (false == item.IsActive)
                {
                    continue;
                }

                if (0 != beforeHero_no && beforeHero_no != item.hero_no)
                {
                    return fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(beforeHero_no);
                }

                break;
            }

            if (0 != item.hero_no && item.IsActive)
            {
                beforeHero_no = item.hero_no;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first active nonzero hero after the first active match. With A, B and C, A gives
    /// B and C gives null.
    /// </summary>
    public HeroInfo FindNextHeroInfo(ulong hero_no)
    {
        bool isFind = false;
        foreach (fcUI_HeroItemBase item in _lstHeroDeck)
        {
            if (false == item.IsActive)
            {
                continue;
            }

            if (isFind && 0 != item.hero_no)
            {
                return fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(item.hero_no);
            }

            if (item.hero_no == hero_no)
            {
                isFind = true;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns -1 when no item shows the hero.
    /// </summary>
    public int FindHeroIndex(ulong hero_no) { return _lstHeroDeck.FindIndex((fcUI_HeroSettingItem item) => item.hero_no == hero_no); }

    /// <summary>
    /// Counts the items that are active themselves, which is the number of filled slots shown.
    /// </summary>
    public int GetHeroDeckCount() { return _lstHeroDeck.FindAll((fcUI_HeroSettingItem item) => item.IsActiveSelf).Count; }

    public void HideFilter()
    {
        if (_rtToggle_Filter)
        {
            _rtToggle_Filter.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides every tab except the selected one. For indices above 4, the big-deck button stays
    /// visible but cannot be clicked.
    /// </summary>
    public void HidePartytabIgnoreSelectedTab()
    {
        for (int idx = 0; idx < _lstHeroDeckSlotToggle.Count; idx++)
        {
            if (null != _lstHeroDeckSlotToggle[idx])
            {
                _lstHeroDeckSlotToggle[idx].gameObject.SetActive(_heroDeckIndex == idx);
            }
        }

        if (_heroDeckIndex > 4)
        {
            _btnBigDeckList.gameObject.SetActive(true);
            _btnBigDeckList.interactable = false;
        }
        else
        {
            _btnBigDeckList.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Finds the active item showing the same hero and opens the menu at that slot's position.
    /// Nothing opens when there is no match or the index has no slot.
    /// </summary>
    public void OpenSelectHeroMenu(fcUI_HeroSettingItem heroSettingItem, int sortingorder)
    {
        fcUIUtil.SetActive(_rtMenuContent.gameObject, true);

        if (_heroMenu)
        {
            int result = _lstHeroDeck.FindIndex((fcUI_HeroSettingItem item) => (item.hero_key == heroSettingItem.hero_key && item.IsActiveSelf));
            if (result != -1 && _lstHeroDeckSlot.Count > result)
            {
                _heroMenu.OpenMenu(heroSettingItem, _lstHeroDeckSlot[result]._rectTransform.anchoredPosition3D, sortingorder);
            }
        }
    }

    public void CloseSelectHeroMenu() { fcUIUtil.SetActive(_rtMenuContent.gameObject, false); }

    /// <summary>
    /// Flips the stored state, then applies it with a tween.
    /// </summary>
    void _OnHandle_OpenFilter()
    {
        _isOpenFilter = !_isOpenFilter;
        OnHandle_OpenFilter(_isOpenFilter, false);
    }

    void _OnHandle_OpenBigDeck()
    {
        _isOpenBigDeck = !_isOpenBigDeck;
        OnHandle_OpenBigDeck(_isOpenBigDeck, false);
    }

    /// <summary>
    /// When immediatly is true, the alpha and position are set directly. Otherwise the tweens play
    /// from the start values to the target values. The panel sits at y 215 when closed and -232
    /// when open, and the arrow turns 180 degrees when open. The fade is set instantly only if it
    /// has a target.
    /// </summary>
    public void OnHandle_OpenFilter(bool isOn, bool immediatly)
    {
        if (_filerTweenFade)
        {
            _filerTweenFade._startValue = isOn ? 0 : 1;
            _filerTweenFade._targetValue = isOn ? 1 : 0;
            if (immediatly && _filerTweenFade._target)
            {
                _filerTweenFade._target.alpha = (isOn ? 1 : 0);
            }
            else
            {
                _filerTweenFade.PlayAnimation();
            }
        }

        if (_filterTweenPosition)
        {
            _filterTweenPosition._startValue = new Vector3(0, (isOn ? 215 : -232), 0);
            _filterTweenPosition._targetValue = new Vector3(0, (isOn ? -232 : 215), 0);

            if (immediatly)
            {
                _filterTweenPosition.rectTransform.anchoredPosition = new Vector2(0, (isOn ? -232 : 215));
            }
            else
            {
                _filterTweenPosition.PlayAnimation();
            }
        }

        if (_rtFilterArrow)
        {
            _rtFilterArrow.rotation = Quaternion.Euler(0f, 0f, (isOn ? 180 : 0));
        }
    }

    /// <summary>
    /// Works the same way as the filter dropdown, using y 219 when closed and -123 when open.
    /// </summary>
    public void OnHandle_OpenBigDeck(bool isOn, bool immediatly)
    {
        if (_BigDeckTweenFade)
        {
            _BigDeckTweenFade._startValue = isOn ? 0 : 1;
            _BigDeckTweenFade._targetValue = isOn ? 1 : 0;
            if (immediatly && _BigDeckTweenFade._target)
            {
                _BigDeckTweenFade._target.alpha = (isOn ? 1 : 0);
            }
            else
            {
                _BigDeckTweenFade.PlayAnimation();
            }
        }

        if (_BigDeckTweenPosition)
        {
            _BigDeckTweenPosition._startValue = new Vector3(0, (isOn ? 219 : -123), 0);
            _BigDeckTweenPosition._targetValue = new Vector3(0, (isOn ? -123 : 219), 0);

            if (immediatly)
            {
                _BigDeckTweenPosition.rectTransform.anchoredPosition = new Vector2(0, (isOn ? -123 : 219));
            }
            else
            {
                _BigDeckTweenPosition.PlayAnimation();
            }
        }

        if (_rtBigDeckArrow)
        {
            _rtBigDeckArrow.rotation = Quaternion.Euler(0f, 0f, (isOn ? 180 : 0));
        }
    }

    /// <summary>
    /// Sends the current deck index to the hero list panel with a save-cost-deck request.
    /// </summary>
    private void _OnClickGuildBattleDeckSave()
    {
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.SaveCostDeck, _heroDeckIndex);
    }
}
