/*
 * Runs a popup for building a five-hero deck for an event dungeon, with a filtered scroll list of
 * owned heroes beside five deck slots. Heroes move into slots by selecting a hero and clicking a
 * slot, or by dragging a hero onto a slot. The working deck lives in _hero_no, where 0 means an
 * empty slot. UpdateDeckInfo copies _hero_no into the slot items, and UpdateHeroDragList rebuilds
 * the scroll list from owned heroes not in that array. The event's deck type (Rarity, Class or
 * Cost) decides which slots a hero may take, which filters are locked, and whether a total cost
 * limit applies. On close the deck is sent to the server only if it differs from the deck the
 * popup was opened with.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every array indexed 0..4 here (_lstDeckSlot, _lstHeroDeck, _hero_no and the event's per-slot
/// condition values) refers to the same deck slot, so their order must stay aligned.
/// </summary>
public class fcUI_EventDungeonDeckSettingPopup : fcUI_PopupBase
{
    /// <summary>
    /// Message kinds that _BindFunction dispatches on, read from the message's _sub_type.
    /// </summary>
    public enum fcE_Sub_Type
    {
        Click_Hero = 0,
        OpenMenu_Hero,
        CloseMenu_Hero,
        Click_Menu,

        ResetScrollMovePosition,
        Refresh,

        RestoreDeck,
        SetRestoreDeck,
        Cancel_PartyDeck,
        CloseWindow,
    };

    /// <summary>
    /// Serialized references for one deck slot: the slot's frame, background image, click button
    /// and condition icon.
    /// </summary>
    [System.Serializable]
    public class DeckSlot
    {
        public RectTransform _rectTransform;
        public GameObject _goSlot;
        public Image _imgSlot;
        public fcUIButton _btnSlot;
        public Image _imgCondition;

        /// <summary>
        /// Exposes _goSlot under the usual Unity name, so a slot can be handled like a component by
        /// code that expects a gameObject.
        /// </summary>
        public GameObject gameObject { get { return _goSlot; } }
    }

    [SerializeField]
    fcUIButton _btnCover;
    [SerializeField]
    fcUIButton _btnClose;
    [SerializeField]
    Text _txtTitle;

    [SerializeField]
    Text _txtDeckConditionTitle;
    [SerializeField]
    Text _txtDeckConditionValue;

    [SerializeField]
    DeckSlot[] _lstDeckSlot = new DeckSlot[5];
    /// <summary>
    /// Item views created at runtime inside each slot in OnAwake. GetCurrentPartyCost and the drag
    /// code read them, so they reflect the deck as of the last UpdateDeckInfo, not pending changes
    /// in _hero_no.
    /// </summary>
    fcUI_EventDungeonDeckItem[] _lstHeroDeck = new fcUI_EventDungeonDeckItem[5];

    [SerializeField]
    fcUIToggle[] _lstFilter_HeroRarity = new fcUIToggle[MAX_HERO_RARITY];
    /// <summary>
    /// Filled in OnAwake with each toggle's "Lock" child, which is shown while that filter value is
    /// forced off.
    /// </summary>
    GameObject[] _lstFilter_HeroRarity_Lock = new GameObject[MAX_HERO_RARITY];
    [SerializeField]
    fcUIToggle[] _lstFilter_HeroClass = new fcUIToggle[MAX_HERO_CLASS];
    GameObject[] _lstFilter_HeroClass_Lock = new GameObject[MAX_HERO_CLASS];

    [SerializeField]
    fcUI_ScrollRect _scrollRect;
    [SerializeField]
    fcUI_EventDungeonDeckScrollGroupItem _groupItem;

    [SerializeField]
    RectTransform _rtMenuContent;
    fcUI_EventDungeonDeckMenu _heroMenu;

    [SerializeField]
    Canvas _canvasDragHeroItemAnchor;
    /// <summary>
    /// One extra item instance that follows the pointer while a hero is dragged. It sits on its own
    /// canvas, and OnAwake moves that canvas last among its siblings.
    /// </summary>
    fcUI_EventDungeonDeckItem _heroDragitem;

    /// <summary>
    /// Multiplier on the wobble phase speed: 360 degrees per second times 5, so 1800 degrees of
    /// phase per second.
    /// </summary>
    float _rotatePower = 5;
    bool _isPartySelectMode = false;

    const int MAX_HERO_CLASS = 7;
    const int MAX_HERO_RARITY = 5;

    /// <summary>
    /// Working deck by slot. Each entry is a hero number, and 0 marks an empty slot.
    /// </summary>
    ulong[] _hero_no = new ulong[5];

    /// <summary>
    /// 1 means heroes of that rarity are listed, 0 means they are hidden. The index is the enum's
    /// integer value.
    /// </summary>
    int[] _filterHeroRarity = new int[MAX_HERO_RARITY];
    int[] _filterHeroClass = new int[MAX_HERO_CLASS];
    
    fcDataInfoEventDungeon _eventDungeonData; 
    /// <summary>
    /// Deck as received in _OpenUI. _CloseWindow compares _hero_no against it to decide whether
    /// anything changed.
    /// </summary>
    EventDungeonDetailInfo _eventDungeonDetailInfo = new EventDungeonDetailInfo();
    /// <summary>
    /// Heroes currently shown in the scroll list, rebuilt by UpdateHeroDragList.
    /// </summary>
    List<HeroInfo> lstHero = new List<HeroInfo>();

    #region pop-up init
    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_EventDungeonDeckSettingPopup; } }
    /// <summary>
    /// Wires the controls, labels each rarity toggle with its hero cost, and builds the five slot
    /// items, the drag copy and the hero menu. The filter arrays are still all zero here, so the
    /// toggles start off until _ResetFilter runs in _OpenUI.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();

        if (_btnCover)
            _btnCover.onClick.AddListener(_CloseWindow);

        if (_btnClose)
            _btnClose.onClick.AddListener(_CloseWindow);

        if (_txtDeckConditionTitle)
            _txtDeckConditionTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_EventDungeon_DeckSettingCondition_Title");

        fcUIUtil.SetGameTextToChild(gameObject, "OwnedHeroText", "UI_HeroTab_OwnedHero");

        for (int i = 0; i < MAX_HERO_RARITY; ++i)
        {
            HERO_RARITY_TYPE rarityType = (HERO_RARITY_TYPE)i;
            fcUIToggle _toggle = _lstFilter_HeroRarity[i];

            if (_toggle == null)
                continue;

            // The None rarity gets no cost label or listener, and its Lock entry is left unset.
            if(rarityType == HERO_RARITY_TYPE.None)
                continue;

            fcOtherData.fcHeroRarityCostInfo data = fcSingleton<fcDataManager>.Instance._other_data.p_LstHeroRarityCostInfo.Find(x => x.p_Rarity == rarityType);
            string costtext = fcSingleton<fcGameText>.Instance.GetText("UI_EventDungeon_DeckSettingCondition_Cost");

            if(costtext != string.Empty)
                fcUIUtil.SetTextToChild(_toggle.gameObject, "Text", string.Format("{0} {1}", costtext, data == null ? string.Empty : data.p_Cost.ToString()));

            // isOn is set before the listener is added, so this initial state does not run the
            // filter handler.
            _toggle.isOn = (_filterHeroRarity[i] == 1) ? true : false;
            // rarityType is declared inside the loop, so each lambda keeps its own value rather
            // than the final loop value.
            _toggle.onValueChanged.AddListener((bool isOn) => { _OnToggleHeroRarityFilter(rarityType, isOn); });
            _lstFilter_HeroRarity_Lock[i] = fcUIUtil.FindChild(_toggle.gameObject, "Lock");
        }

        for (int i = 0; i < MAX_HERO_CLASS; ++i)
        {
            fcE_HERO_CLASS heroClass = (fcE_HERO_CLASS)i;
            fcUIToggle _toggle = _lstFilter_HeroClass[i];

            if (_toggle == null)
                continue;

            _toggle.isOn = (_filterHeroClass[i] == 1) ? true : false;
            _toggle.onValueChanged.AddListener((bool isOn) => { _OnToggleHeroClassFilter(heroClass, isOn); });
            _lstFilter_HeroClass_Lock[i] = fcUIUtil.FindChild(_toggle.gameObject, "Lock");
        }

        GameObject _itemPrefab = fcResourceManager.LoadPrefab(AssetName.Prefab.EVENT_DUNGEON_DECKSETTING_ITEM);
        for (int i = 0; i < 5; ++i)
        {
            GameObject _item;
            // One item per slot. Indexes 0 to 4 are fixed here, so _lstDeckSlot must hold at least
            // five entries.
            fcUIUtil.CreateUIInstanceObject(out _item, _itemPrefab, _lstDeckSlot[i]._rectTransform.gameObject);
            var itemInfo = _item.GetComponent<fcUI_EventDungeonDeckItem>();

            // The loop variable is copied so each slot's click handler keeps its own index.
            int index = i;
            _lstDeckSlot[i]._btnSlot.onClick.AddListener(() => { _OnClickPartySlot(index); });

            // Scales the item so its width matches the slot. For example, a 120-wide slot and a
            // 160-wide prefab give a uniform scale of 0.75.
            float scale = _lstDeckSlot[i]._rectTransform.sizeDelta.x / itemInfo.rectTransform.sizeDelta.x;
            itemInfo.transform.localScale = new Vector3(scale, scale, scale);
            itemInfo.rectTransform.anchoredPosition3D = Vector3.zero;
            itemInfo.SetJoinPartyDeck(true);
            itemInfo.AttachDragHandler();
            _lstHeroDeck[i] = itemInfo;
        }

        GameObject _item2;
        fcUIUtil.CreateUIInstanceObject(out _item2, _itemPrefab, _canvasDragHeroItemAnchor.gameObject);
        _heroDragitem = _item2.GetComponent<fcUI_EventDungeonDeckItem>();
        _canvasDragHeroItemAnchor.transform.SetAsLastSibling();

        //Popup UI의 Menu Prefab 로드
        if (_rtMenuContent)
        {
            GameObject _menu = fcResourceManager.LoadPrefabAndInstantiate("UI_EventDungeonDeckMenu");
            _heroMenu = _menu.GetComponent<fcUI_EventDungeonDeckMenu>();
            _heroMenu.p_rtTransform.SetParent(_rtMenuContent);
        }

        // The menu content starts hidden and is shown only through OpenSelectHeroMenu.
        CloseSelectHeroMenu();
    }

    /// <summary>
    /// param must be an EventDungeonDetailInfo. It is copied, and its hero numbers seed the working
    /// deck. Then the event data is looked up, per-slot condition icons are set, the filters are
    /// reset from the event's conditions, and the popup is refreshed.
    /// </summary>
    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);

        _eventDungeonDetailInfo.Copy((EventDungeonDetailInfo)param);

        for (int i = 0; i < 5; i++)
            _hero_no[i] = _eventDungeonDetailInfo._hero_no[i];

        // The event row is matched by event number in the player's list. Its key then selects the
        // static dungeon data.
        var eventinfo = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeon.Find(item => item._event_no == _eventDungeonDetailInfo._event_no);
        _eventDungeonData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEventDungeon>(eventinfo._event_key, fcE_DATAINFO_TYPE.EventDungeon);

        bool isCost = _eventDungeonData._eventDungeonDeckType == fcE_EventDungeonDeckType.Cost;
        for (int i = 0; i < _lstDeckSlot.Length; ++i)
        {
            // In Cost mode every slot shows the cost icon. Otherwise a slot shows an icon only if
            // it has a condition entry that is not None. For example, with three entries, slots 3
            // and 4 get none.
            bool enable = isCost || (_eventDungeonData._eventDungeonDeckTypeValue1.Length > i && (!_eventDungeonData._eventDungeonDeckTypeValue1[i].Equals(fcE_EventDungeonDeckTypeValue.None)));
            fcUIUtil.SetActive(_lstDeckSlot[i]._imgCondition, enable);

            string _spriteName = string.Empty;
            if(isCost)
                _spriteName = "UI_HeroCostIcon";
            else if(enable)
                _spriteName = fcUIUtil.GetSpriteImgNameByEventDungeonType(_eventDungeonData._eventDungeonDeckTypeValue1[i]);

            if(_lstDeckSlot[i]._imgCondition != null && _spriteName != string.Empty)
                _lstDeckSlot[i]._imgCondition.sprite = fcResourceManager.Load<Sprite>(_spriteName);
        }
        

        if (_txtTitle && _eventDungeonData != null)
            _txtTitle.text = _eventDungeonData._name;


        // Leaving select mode first clears the slot highlights left from a previous opening.
        SetPartySelectMode(false);
        _ResetFilter();

        _RefreshPopup();
    }

    /// <summary>
    /// The label key is built from the deck type's enum name. In Cost mode the text also gets the
    /// current total and the limit, for example "Cost 7 / 10" when the slotted heroes cost 7 and
    /// the limit is 10.
    /// </summary>
    void SetDeckConditionValueText()
    {
        if (_txtDeckConditionValue)
        {
            if(_eventDungeonData._eventDungeonDeckType == fcE_EventDungeonDeckType.Cost)
            {
                string datatype = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_EventDungeon_DeckSettingCondition_{0}", _eventDungeonData._eventDungeonDeckType));
                _txtDeckConditionValue.text = string.Format("{0} {1} / {2}", datatype, GetCurrentPartyCost(), _eventDungeonData._eventDungeonDeckTypeValue2[0]);
            }
            else
            {
                _txtDeckConditionValue.text = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_EventDungeon_DeckSettingCondition_{0}", _eventDungeonData._eventDungeonDeckType));
            }
        }
    }

    /// <summary>
    /// Adds the cost of each active slot item that has hero info, skipping ignoreIndex. With the
    /// default -1 no slot is skipped.
    /// </summary>
    int GetCurrentPartyCost(int ignoreIndex = -1)
    {
        int cost = 0;
        for (int i = 0; i < _lstHeroDeck.Length; ++i)
        {
            if(ignoreIndex == i)
                continue;

            if (_lstHeroDeck[i].IsActiveSelf && _lstHeroDeck[i].p_hero_info != null)
                cost += _lstHeroDeck[i].p_cost;
        }

        return cost;
    }

    /// <summary>
    /// pop-up UI refresh
    /// </summary>
    void _RefreshPopup(bool isUpdateScroll = true)
    {
        UpdateHeroDragList(true);
        UpdateDeckInfo(isUpdateScroll);
        // Hides the drag copy, so a refresh that happens mid-drag does not leave it on screen.
        fcUIUtil.SetActive(_canvasDragHeroItemAnchor.gameObject, false);
    }

    /// <summary>
    /// Sets the filter arrays and toggles from the event. For a Rarity or Class event, only the
    /// distinct values named by the slot conditions stay on, and every other toggle is switched
    /// off, made non-interactable and shown locked. For example, slot conditions mapping to
    /// rarities 3, 3 and 4 give the rarity filter [0,0,0,1,1]. Any other deck type, or no usable
    /// condition, turns every value on and unlocks it.
    /// </summary>
    void _ResetFilter()
    {
        List<HERO_RARITY_TYPE> _lstFilterRarity = new List<HERO_RARITY_TYPE>();
        List<fcE_HERO_CLASS> _lstFilterHeroClass = new List<fcE_HERO_CLASS>();

        if(_eventDungeonData != null)
        {
            for (int i = 0; i < 5; ++i)
            {
                switch(_eventDungeonData._eventDungeonDeckType)
                {
                    case fcE_EventDungeonDeckType.Rarity:
                        {
                            // A slot past the end of the condition array has no condition and adds
                            // nothing.
                            if (_eventDungeonData._eventDungeonDeckTypeValue1.Length <= i)
                                break;

                            HERO_RARITY_TYPE _rarity = fcUIUtil.ConvertHeroRarityByEventDungeonType(_eventDungeonData._eventDungeonDeckTypeValue1[i]);

                            if (_rarity != HERO_RARITY_TYPE.None && _lstFilterRarity.FindIndex(item => item == _rarity) == -1)
                                _lstFilterRarity.Add(_rarity);
                                
                        }
                        break;

                    case fcE_EventDungeonDeckType.Class:
                        {
                            if (_eventDungeonData._eventDungeonDeckTypeValue1.Length <= i)
                                break;

                            fcE_HERO_CLASS _heroClass = fcUIUtil.ConvertHeroClassByEventDungeonType(_eventDungeonData._eventDungeonDeckTypeValue1[i]);

                            if (_heroClass != fcE_HERO_CLASS.None && _lstFilterHeroClass.FindIndex(item => item == _heroClass) == -1)
                                _lstFilterHeroClass.Add(_heroClass);
                        }
                        break;
                }
            }
        }

        for (int i = 0; i < _filterHeroRarity.Length; ++i)
        {
            if (_eventDungeonData._eventDungeonDeckType == fcE_EventDungeonDeckType.Rarity && _lstFilterRarity.Count > 0)
                _filterHeroRarity[i] = _lstFilterRarity.FindIndex(item => (int)item == i) != -1 ? 1 : 0;
            else
                _filterHeroRarity[i] = 1;

            if (_lstFilter_HeroRarity[i] != null)
            {
                _lstFilter_HeroRarity[i].isOn = (_filterHeroRarity[i] == 1);
                _lstFilter_HeroRarity[i].interactable = (_filterHeroRarity[i] == 1);
                fcUIUtil.SetActive(_lstFilter_HeroRarity_Lock[i], !_lstFilter_HeroRarity[i].interactable);
            }
        }

        for (int i = 0; i < _filterHeroClass.Length; ++i)
        {
            if (_eventDungeonData._eventDungeonDeckType == fcE_EventDungeonDeckType.Class && _lstFilterHeroClass.Count > 0)
                _filterHeroClass[i] = _lstFilterHeroClass.FindIndex(item => (int)item == i) != -1 ? 1 : 0;
            else
                _filterHeroClass[i] = 1;

            if (_lstFilter_HeroClass[i] != null)
            {
                _lstFilter_HeroClass[i].isOn = (_filterHeroClass[i] == 1);
                _lstFilter_HeroClass[i].interactable = (_filterHeroClass[i] == 1);
                fcUIUtil.SetActive(_lstFilter_HeroClass_Lock[i], !_lstFilter_HeroClass[i].interactable);
            }
        }
    }
    #endregion

    #region 텍스트 갱신 등
    /// <summary>
    /// Shows the hero in each occupied slot and hides the item in each empty one. With
    /// isRefreshActive, an occupied slot's item is turned off and then on again. If the hero number
    /// no longer resolves to a HeroInfo, the item is left hidden when isRefreshActive is set, and
    /// unchanged otherwise. Slot scales return to 1 and the condition text is rebuilt, so the cost
    /// total follows the slots.
    /// </summary>
    public void UpdateDeckInfo(bool isRefreshActive = false)
    {
        for (int i = 0; i < _hero_no.Length; i++)
        {
            fcUI_EventDungeonDeckItem item = _lstHeroDeck[i];

            if (_hero_no[i] > 0)
            {
                if(isRefreshActive)
                    fcUIUtil.SetActive(item, false);

                HeroInfo info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_hero_no[i]);
                if (info != null)
                {
                    fcUIUtil.SetActive(item, true);
                    item.SetData((int)info.hero_key, false);
                }
            }
            else
            {
                fcUIUtil.SetActive(item, false);
            }

            item.SetEffect(true);
        }

        for (int i = 0; i < _lstDeckSlot.Length; ++i)
            _lstDeckSlot[i]._rectTransform.localScale = Vector3.one;

        SetDeckConditionValueText();
    }
    #endregion

    #region 리스트
    /// <summary>
    /// Lists owned heroes that are not in the working deck, have hero data, and pass both filters.
    /// Then it hands the list to the scroll group and resizes the scroll content to the list's
    /// count.
    /// </summary>
    void UpdateHeroDragList(bool resetPosition = true, bool isPreload = false)
    {
        List<HeroInfo> HeroList = new List<HeroInfo>(fcSingleton<fcPlayerInfo>.Instance.dicHeroList.Values);

        lstHero.Clear();
        for (int i = 0; i < HeroList.Count; i++)
        {
            HeroInfo heroInfo = HeroList[i];

            if (IsPartyDeckHero(heroInfo.hero_no))
                continue;

            var datainfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero);

            if (datainfo == null)
                continue;

            if (!IsCheckShowHeroRarity(datainfo._heroRarity))
                continue;

            if (!isCheckShowheroClass(datainfo._heroClass))
                continue;

            lstHero.Add(heroInfo);
        }

        if (resetPosition)
            ResetScrollMovePosition();

        if (_groupItem)
            _groupItem.RefreshHeroInfoOwned(lstHero, _scrollRect, false, isPreload);

        if (_scrollRect)
            _scrollRect.UpdateContentObjectSize(_groupItem, lstHero.Count, 1f);
    }

    /// <summary>
    /// Only acts in select mode. It puts the selected hero, from the list or from another slot,
    /// into the clicked slot, moving it if it was already in the deck. Then it leaves select mode
    /// and rebuilds the list without scrolling. The deck view is refreshed in either case.
    /// </summary>
    public void _OnClickPartySlot(int index)
    {
        if (_isPartySelectMode)
        {
            fcUI_EventDungeonDeckItem dragInfo = GetSelectedHeroDragInfo() as fcUI_EventDungeonDeckItem;

            if(dragInfo)
                dragInfo.CloseMenu();

            SetOnOffHeroDeck(index, dragInfo);
            SetPartySelectMode(false);
            UpdateHeroDragList(false);
        }

        UpdateDeckInfo();
    }

    /// <summary>
    /// List heroes are checked before deck items, so a selected list hero wins. Deck items count
    /// only while active.
    /// </summary>
    public fcUI_HeroItemBase GetSelectedHeroDragInfo()
    {
        for (int i = 0; i < _groupItem.p_lstHeroDragInfo.Count; i++)
            if (_groupItem.p_lstHeroDragInfo[i].IsSelected)
                return _groupItem.p_lstHeroDragInfo[i];

        for (int i = 0; i < _lstHeroDeck.Length; ++i)
        {
            if (_lstHeroDeck[i].IsActiveSelf && _lstHeroDeck[i].IsSelected)
                return _lstHeroDeck[i];
        }

        return null;
    }

    /// <summary>
    /// Empty slots are skipped, so a hero number of 0 never counts as in the deck.
    /// </summary>
    bool IsPartyDeckHero(ulong hero_no)
    {
        for (int i = 0; i < _hero_no.Length; i++)
        {
            if (_hero_no[i] == 0)
                continue;

            if (_hero_no[i] == hero_no)
                return true;
        }

        return false;
    }

    //파티 덱 슬롯 선택 UI
    public void SetPartySelectMode(bool isEnable)
    {
        _isPartySelectMode = isEnable;

        for(int i = 0; i < _lstDeckSlot.Length; i++)
        {
            bool enable = isEnable;

            if(enable)
            {
                fcUI_EventDungeonDeckItem dragitem =  GetSelectedHeroDragInfo() as fcUI_EventDungeonDeckItem;

                if(dragitem != null)
                {
                    var datainfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(dragitem.hero_key, fcE_DATAINFO_TYPE.Hero);

                    if (datainfo != null)
                    {
                        switch(_eventDungeonData._eventDungeonDeckType)
                        {
                            case fcE_EventDungeonDeckType.Rarity:
                                {
                                    if (_eventDungeonData._eventDungeonDeckTypeValue1.Length <= i)
                                        break;

                                    HERO_RARITY_TYPE _rarity = fcUIUtil.ConvertHeroRarityByEventDungeonType(_eventDungeonData._eventDungeonDeckTypeValue1[i]);

                                    if(_rarity != HERO_RARITY_TYPE.None)
                                        enable = datainfo._heroRarity == _rarity;
                                }
                                break;

                            case fcE_EventDungeonDeckType.Class:
                                {
                                    if (_eventDungeonData._eventDungeonDeckTypeValue1.Length <= i)
                                        break;

                                    fcE_HERO_CLASS _heroClass = fcUIUtil.ConvertHeroClassByEventDungeonType(_eventDungeonData._eventDungeonDeckTypeValue1[i]);

                                    if(_heroClass != fcE_HERO_CLASS.None)
                                        enable = datainfo._heroClass == _heroClass;
                                }
                                break;

                            case fcE_EventDungeonDeckType.Cost:
                                {
                                    //조건 X
                                }
                                break;
                        }

                    }
                }
            }

            _lstDeckSlot[i]._btnSlot.enabled = enable;
            _lstDeckSlot[i]._imgSlot.overrideSprite = fcResourceManager.Load<Sprite>(enable ? "UI_HeroSlotSelect" : "HeroEmpty");

            // Items holding a hero, and items in disabled slots, get their selection look updated.
            // An item in an enabled slot stops taking raycasts.
            if (_lstHeroDeck[i].heroInfo != null || !enable)
            {
                _lstHeroDeck[i].UpdateSelectStatus(enable);
                _lstHeroDeck[i].SetEnableRaycast(!enable);
            }
        }

        if (_isPartySelectMode && IsActiveSelf)
        {
            // The coroutine is stopped and started by name, so the string must match the method
            // name. Restarting keeps only one animation running. The animation ends by itself once
            // _isPartySelectMode is false.
            StopCoroutine("PlayAnimationPartySelectMode");
            StartCoroutine("PlayAnimationPartySelectMode");
        }
    }

    /// <summary>
    /// While in select mode, wobbles the items in enabled slots and shrinks any slot scale above 1
    /// back toward 1. When the mode ends, it waits one frame, then resets every item's rotation and
    /// every slot's scale.
    /// </summary>
    IEnumerator PlayAnimationPartySelectMode()
    {
        float rotate_z = -1;
        float rotatePower = 0;

        while (_isPartySelectMode)
        {
            // At 60 frames per second the phase grows by about 30 degrees per frame.
            rotatePower += (360 * Time.deltaTime) * _rotatePower;

            // Past 360 the phase drops to its fractional part. For example, 361.4 becomes 0.4.
            if (rotatePower >= 360)
                rotatePower -= (int)rotatePower;

            for (int i = 0; i < _lstHeroDeck.Length; i++)
            {
                if (!_lstDeckSlot[i]._btnSlot.enabled)
                    continue;

                if (_lstHeroDeck[i].gameObject.activeInHierarchy)
                {
                    // The sine of the phase is used directly as degrees, so the tilt swings
                    // between -1 and 1 degree.
                    rotate_z = Mathf.Clamp(Mathf.Sin(Mathf.Deg2Rad * rotatePower), -1, 1);
                    _lstHeroDeck[i].rectTransform.rotation = Quaternion.Euler(0, 0, rotate_z);
                }
            }

            for(int i = 0; i < _lstDeckSlot.Length; ++i)
            {
                Vector3 _scale = _lstDeckSlot[i]._rectTransform.localScale;
                // Scale falls by 3 per second, clamped to 1..1.25. A slot at 1.25 reaches 1 in
                // about 0.083 seconds.
                _scale.y = _scale.z = _scale.x = Mathf.Clamp(_scale.x - Time.deltaTime * 3, 1, 1.25f);
                _lstDeckSlot[i]._rectTransform.localScale = _scale;
            }

            yield return null;
        }

        yield return null;

        for (int i = 0; i < _lstHeroDeck.Length; i++)
            _lstHeroDeck[i].rectTransform.rotation = Quaternion.identity;

        for(int i = 0; i < _lstDeckSlot.Length; ++i)
            _lstDeckSlot[i]._rectTransform.localScale = Vector3.one;
    }

    public void ResetScrollMovePosition()
    {
        if (_scrollRect)
            _scrollRect.ResetMovePosition();
    }

    /// <summary>
    /// 필터 rarity 확인용
    /// </summary>
    bool IsCheckShowHeroRarity(HERO_RARITY_TYPE rarity)
    {
        // Values at or below None, or at or beyond the array size, are never shown, which also
        // keeps the array index in range.
        if (rarity <= HERO_RARITY_TYPE.None || rarity >= (HERO_RARITY_TYPE)MAX_HERO_RARITY)
            return false;

        return _filterHeroRarity[(int)rarity] == 1;
    }

    /// <summary>
    /// 필터 class 확인용
    /// </summary>
    bool isCheckShowheroClass(fcE_HERO_CLASS heroClass)
    {
        if (heroClass <= fcE_HERO_CLASS.None || heroClass >= (fcE_HERO_CLASS)MAX_HERO_CLASS)
            return false;

        return _filterHeroClass[(int)heroClass] == 1;
    }

    /// <summary>
    /// rarity filter toggle 이벤트
    /// </summary>
    void _OnToggleHeroRarityFilter(HERO_RARITY_TYPE heroRarity, bool isOn)
    {
        // Out-of-range values are ignored. Otherwise the flag is stored and the list is rebuilt
        // from the top.
        if (heroRarity <= HERO_RARITY_TYPE.None || heroRarity >= (HERO_RARITY_TYPE)MAX_HERO_RARITY)
            return;

        _filterHeroRarity[(int)heroRarity] = isOn ? 1 : 0;

        ResetScrollMovePosition();

        UpdateHeroDragList();
    }

    /// <summary>
    /// class filter toggle 이벤트
    /// </summary>
    void _OnToggleHeroClassFilter(fcE_HERO_CLASS heroClass, bool isOn)
    {
        if (heroClass <= fcE_HERO_CLASS.None || heroClass >= (fcE_HERO_CLASS)MAX_HERO_CLASS)
            return;

        _filterHeroClass[(int)heroClass] = isOn ? 1 : 0;

        ResetScrollMovePosition();

        UpdateHeroDragList();
    }

    public void UpdateHeroDeck()
    {
        if (_isPartySelectMode)
            SetPartySelectMode(false);
    }

    /// <summary>
    /// Passing null means no item is exempt: every list hero is notified inactive and every deck
    /// menu is closed.
    /// </summary>
    public void AllCloseHerosMenu()
    {
        CheckHeroGroupMenuClose(null);
        CheckPartyDeckMenuClose(null);
    }

    void CheckPartyDeckMenuClose(fcUI_HeroSettingItem draginfo)
    {
        for (int i = 0; i < _lstHeroDeck.Length; i++)
        {
            if (_lstHeroDeck[i] != draginfo)
                _lstHeroDeck[i].CloseMenu();
        }
    }

    /// <summary>
    /// Every list item other than dragInfo is notified inactive. If dragInfo is found in the list,
    /// select mode is switched on and the method returns true.
    /// </summary>
    bool CheckHeroGroupMenuClose(fcUI_EventDungeonDeckItem dragInfo)
    {
        bool selectMode = false;

        if (_groupItem)
        {
            for (int i = 0; i < _groupItem.p_lstHeroDragInfo.Count; ++i)
            {
                if (_groupItem.p_lstHeroDragInfo[i] != dragInfo)
                {
                    _groupItem.p_lstHeroDragInfo[i].Notify_Active(false);
                }
                else
                {
                    selectMode = true;
                    SetPartySelectMode(selectMode);
                }
            }
        }

        return selectMode;
    }

    /// <summary>
    /// Marks the incoming list item inactive, places it in the slot, and rebuilds the list without
    /// scrolling so the placed hero disappears from it.
    /// </summary>
    void SetPartyDeck(int index, fcUI_EventDungeonDeckItem info)
    {
        if (info)
            info.Notify_Active(false);

        SetOnOffHeroDeck(index, info);
        UpdateHeroDragList(false);
    }

    /// <summary>
    /// First clears the hero's current slot, if any. index -1 means remove only. Otherwise the hero
    /// is written into the slot at index, and any hero already there is overwritten. Release and
    /// join sounds play for whichever of the two steps happened.
    /// </summary>
    void SetOnOffHeroDeck(int index, fcUI_EventDungeonDeckItem deckItem)
    {
        bool remove = false;
        bool set = false;

        ulong tHeroNo = (deckItem) ? deckItem.hero_no : 0;
        int removedIndex = -1;

        for (int i = 0; i < _hero_no.Length; i++)
        {
            if (_hero_no[i] == tHeroNo)
            {
                _hero_no[i] = 0;
                removedIndex = i;
                remove = true;
                break;
            }
        }

        if (index != -1)
        {
            // Cost check on the slot items. The target slot's own cost is left out, and so is the
            // moving hero's old slot when it differs. Example with limit 10 and slots 0 and 1
            // holding costs 3 and 4: dropping a cost-5 hero into empty slot 2 gives 7 + 5 = 12,
            // which is refused. Moving the cost-4 hero from slot 1 to slot 3 gives 7 - 4 + 4 = 7,
            // which is accepted.
            if(_eventDungeonData._eventDungeonDeckType == fcE_EventDungeonDeckType.Cost)
            {
                int partyCost = GetCurrentPartyCost(index);
                if (removedIndex != -1 && removedIndex != index && _lstHeroDeck[removedIndex].IsActiveSelf && _lstHeroDeck[removedIndex].p_hero_info != null)
                    partyCost -= _lstHeroDeck[removedIndex].p_cost;

                if(_eventDungeonData._eventDungeonDeckTypeValue2[0] < partyCost + deckItem.p_cost)
                {
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_EventDungeon_NotEnoughCost"), fcE_MESSAGEBOX_TYPE.OK, null, 0, "");
                    // On refusal the hero is put back into the slot it was cleared from above.
                    if (removedIndex != -1)
                        _hero_no[removedIndex] = tHeroNo;
                    return;
                }
            }

            _hero_no[index] = tHeroNo;
            set = (_hero_no.Length > index);
        }

        if (remove)
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_HERO_PARTYRELEASE_1, true);

        if(set)
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_HERO_PARTYJOIN_1, true);
    }

    /// <summary>
    /// Exchanges the hero numbers of two slots, so an empty slot swapped with a full one moves the
    /// hero. The join sound plays even when an index is out of range.
    /// </summary>
    void SwapHeroDeck(int srcIndex, int destIndex)
    {
        if (_hero_no.Length > srcIndex && _hero_no.Length > destIndex)
        {
            ulong tHeroNo = _hero_no[srcIndex];
            _hero_no[srcIndex] = _hero_no[destIndex];
            _hero_no[destIndex] = tHeroNo;
        }

        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_HERO_PARTYJOIN_1, true);
    }
    #endregion

    #region 드래그


    /// <summary>
    /// Marks the item selected before entering select mode, so SetPartySelectMode finds it and
    /// enables only the slots it may take. The drag copy is filled with the same hero and placed at
    /// the pointer at once.
    /// </summary>
    public void OnHandler_StartDrag(fcUI_EventDungeonDeckItem item, int index, PointerEventData eventData, bool isPartyDeck)
    {
        item.UpdateSelectStatus(true);
        SetPartySelectMode(true);

        // Dragging from a deck slot sets the scroll list's auto-scroll rate to 0.
        if(isPartyDeck)
            _scrollRect.SetAutoScrollRate(0f, false);

        if (_heroDragitem)
        {
            fcUIUtil.SetActive(_canvasDragHeroItemAnchor.gameObject, true);
            _heroDragitem.SetData(item.heroInfo, false);
            _heroDragitem.SetPartySelectMode(true);
            _heroDragitem.SetEffect(true);
            OnHandler_OnDrag(eventData.position);
        }
    }

    /// <summary>
    /// Converts the screen point to a world point on the scroll rect's plane through the UI camera.
    /// If the conversion fails, the copy keeps its last position.
    /// </summary>
    public void OnHandler_OnDrag(Vector3 pos)
    {
        Vector3 screenPos = _heroDragitem.transform.position;

        if (!RectTransformUtility.ScreenPointToWorldPointInRectangle(_scrollRect.rectTransformBase, pos, fcSingleton<fcUIManager>.Instance.uiCamera, out screenPos))
            return;

        _heroDragitem.transform.position = screenPos;
    }

    /// <summary>
    /// Finds the deck slot under the dropped copy and checks it against the slot condition. A hero
    /// from the list is then placed there. A hero from another slot is swapped with it, but only if
    /// the target's current hero may take the source slot. Afterwards menus close, select mode ends
    /// and the deck view is refreshed.
    /// </summary>
    public void OnHandler_EndDrag(fcUI_EventDungeonDeckItem swapItem)
    {
        fcUIUtil.SetActive(_canvasDragHeroItemAnchor.gameObject, false);

        List<fcUI_EventDungeonDeckItem> overlapItem = new List<fcUI_EventDungeonDeckItem>();

        for (int i = 0; i < _lstHeroDeck.Length; i++)
        {
            bool isAble = isAbleSwapState(swapItem, _lstHeroDeck[i]);
            if (!isAble)
                continue;

            // A gap of -30 shrinks the target's width and height by 30, so the copy must reach
            // further into a slot to count.
            bool overlap = OverlapRect(_heroDragitem.rectTransform, _lstHeroDeck[i].rectTransform, -30);
            if (overlap)
                overlapItem.Add(_lstHeroDeck[i]);
        }

        fcUI_EventDungeonDeckItem nearestItem = CheckNearestSwapItem(_heroDragitem, overlapItem);

        //드래그 중인 영웅의 Class가 고정 Class인지 확인
        if (_eventDungeonData != null && _eventDungeonData._eventDungeonDeckType != fcE_EventDungeonDeckType.None)
        {
            int tempIndex = -1;

            // Only the nearest slot's index is needed here, to read its condition. A failed check
            // clears nearestItem, so the drop does nothing.
            for (int i = 0; i < _lstHeroDeck.Length; i++)
            {
                if (_lstHeroDeck[i] == nearestItem)
                {
                    tempIndex = i;
                    break;
                }
            }

            if(nearestItem != null && tempIndex != -1 && _eventDungeonData._eventDungeonDeckTypeValue1.Length > tempIndex)
            {
                var datainfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(swapItem.hero_key, fcE_DATAINFO_TYPE.Hero);
                if(datainfo != null)
                {
                    bool enable = true;

                    switch(_eventDungeonData._eventDungeonDeckType)
                    {
                        case fcE_EventDungeonDeckType.Rarity:
                            {
                                HERO_RARITY_TYPE _rarity = fcUIUtil.ConvertHeroRarityByEventDungeonType(_eventDungeonData._eventDungeonDeckTypeValue1[tempIndex]);

                                if(_rarity != HERO_RARITY_TYPE.None)
                                    enable = datainfo._heroRarity == _rarity;
                            } 
                            break;

                        case fcE_EventDungeonDeckType.Class:
                            {
                                fcE_HERO_CLASS _heroClass = fcUIUtil.ConvertHeroClassByEventDungeonType(_eventDungeonData._eventDungeonDeckTypeValue1[tempIndex]);

                                if(_heroClass != fcE_HERO_CLASS.None)
                                    enable = datainfo._heroClass == _heroClass;
                            }
                            break;

                        case fcE_EventDungeonDeckType.Cost:
                            {
                                //조건 없음
                            }
                            break;
                    }

                    if (!enable)
                        nearestItem = null;
                }
            }
        }

        if (nearestItem != null)
        {
            int destIndex = -1;
            int srcIndex = -1;

            for (int i = 0; i < _lstHeroDeck.Length; i++)
            {
                if (nearestItem == _lstHeroDeck[i])
                {
                    destIndex = i;
                    break;
                }
            }

            for (int i = 0; i < _lstHeroDeck.Length; i++)
            {
                if (swapItem == _lstHeroDeck[i])
                {
                    srcIndex = i;
                    break;
                }
            }

            // srcIndex -1 means the dragged item is not a deck item, so the drop comes from the
            // scroll list.
            if (srcIndex == -1)
                SetPartyDeck(destIndex, swapItem);
            else if (IsAbleSlotHero(srcIndex, nearestItem))
                SwapHeroDeck(srcIndex, destIndex);
        }

        AllCloseHerosMenu();
        swapItem.SetPartySelectMode(false);
        SetPartySelectMode(false);
        UpdateDeckInfo();
    }

    /// <summary>
    /// Returns the candidate with the smallest distance. The first candidate seeds the search and
    /// ties keep the earlier one. An empty list returns null.
    /// </summary>
    fcUI_EventDungeonDeckItem CheckNearestSwapItem(fcUI_EventDungeonDeckItem src, List<fcUI_EventDungeonDeckItem> lstdest)
    {
        float nearestValue = -1;
        fcUI_EventDungeonDeckItem nearestItem = null;

        Vector3 srcPos = _CalcTooltipPositionUpToParent(gameObject, src.rectTransform);
        for (int i = 0; i < lstdest.Count; ++i)
        {
            Vector3 destPos = _CalcTooltipPositionUpToParent(gameObject, lstdest[i].rectTransform);
            float distance = Vector3.Distance(srcPos, destPos);

            if (i == 0 || nearestValue > distance)
            {
                nearestItem = lstdest[i];
                nearestValue = distance;
            }
        }

        return nearestItem;
    }

    /// <summary>
    /// Adds anchoredPosition3D from the target up through its ancestors, including goParent's own,
    /// so goParent must be an ancestor and each step must have a RectTransform. Both operands in
    /// OverlapRect and CheckNearestSwapItem include the same root offset, so it cancels when they
    /// are compared.
    /// </summary>
    Vector3 _CalcTooltipPositionUpToParent(GameObject goParent, RectTransform goTarget)
    {
        Vector3 targetPositon = goTarget.anchoredPosition3D;
        for (Transform _TR = null; _TR != goParent.transform;)
        {
            _TR = (_TR == null) ? goTarget.transform.parent : _TR.parent;
            if (_TR != null)
            {
                targetPositon = targetPositon + _TR.GetComponent<RectTransform>().anchoredPosition3D;
            }
        }

        return targetPositon;
    }

    /// <summary>
    /// A slot whose item's parent is inactive, or the dragged item itself, is never a drop target.
    /// </summary>
    bool isAbleSwapState(fcUI_HeroItemBase src, fcUI_HeroItemBase dest)
    {
        if (!dest.transform.parent.gameObject.activeInHierarchy)
            return false;

        if (src == dest)
            return false;

        return true;
    }

    /// <summary>
    /// Checks whether the hero currently shown in item may sit in slotIndex. Without event data,
    /// without a hero, for deck types other than Rarity and Class, without hero data, or without a
    /// condition for the slot, the answer is yes. A None condition also allows any hero.
    /// </summary>
    bool IsAbleSlotHero(int slotIndex, fcUI_EventDungeonDeckItem item)
    {
        if (_eventDungeonData == null || !item.IsActiveSelf || item.p_hero_info == null)
            return true;

        if (_eventDungeonData._eventDungeonDeckType != fcE_EventDungeonDeckType.Rarity && _eventDungeonData._eventDungeonDeckType != fcE_EventDungeonDeckType.Class)
            return true;

        var datainfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(item.hero_key, fcE_DATAINFO_TYPE.Hero);
        if (datainfo == null || _eventDungeonData._eventDungeonDeckTypeValue1.Length <= slotIndex)
            return true;

        if (_eventDungeonData._eventDungeonDeckType == fcE_EventDungeonDeckType.Rarity)
        {
            HERO_RARITY_TYPE _rarity = fcUIUtil.ConvertHeroRarityByEventDungeonType(_eventDungeonData._eventDungeonDeckTypeValue1[slotIndex]);
            return _rarity == HERO_RARITY_TYPE.None || datainfo._heroRarity == _rarity;
        }

        fcE_HERO_CLASS _heroClass = fcUIUtil.ConvertHeroClassByEventDungeonType(_eventDungeonData._eventDungeonDeckTypeValue1[slotIndex]);
        return _heroClass == fcE_HERO_CLASS.None || datainfo._heroClass == _heroClass;
    }

    /// <summary>
    /// Axis-aligned test that uses each summed position as the rect's corner and its width and
    /// height as extents. For example, src at x 0 with width 100 and dest at x 80 with width 100
    /// and gap -30 (effective width 70): 0 &lt; 150 and 100 &gt; 80, so the x ranges overlap.
    /// </summary>
    bool OverlapRect(RectTransform src, RectTransform dest, float gap = 0)
    {
        Rect rc1 = src.rect;
        Rect rc2 = new Rect();
        if (gap == 0)
        {
            rc2 = dest.rect;
        }
        else
        {
            rc2 = new Rect(dest.rect.x, dest.rect.y, dest.rect.width + gap, dest.rect.height + gap);
        }

        Vector3 srcRectWorldPos = _CalcTooltipPositionUpToParent(gameObject, src);
        Vector3 destRectWorldPos = _CalcTooltipPositionUpToParent(gameObject, dest);

        return (srcRectWorldPos.x < destRectWorldPos.x + rc2.width &&
            srcRectWorldPos.x + rc1.width > destRectWorldPos.x &&
            srcRectWorldPos.y < destRectWorldPos.y + rc2.height &&
            srcRectWorldPos.y + rc1.height > destRectWorldPos.y);
    }

    public void SetEnableDrag(bool enable)
    {
        if (_scrollRect)
            _scrollRect.SetEnableDrag(enable);
    }
    #endregion

    /// <summary>
    /// Compares the working deck with the deck received at opening. On any difference it sends the
    /// new deck and leaves the popup open, and the CloseWindow message in _BindFunction closes it
    /// through the base method. With no change it closes at once.
    /// </summary>
    protected override void _CloseWindow()
    {
        bool changedData = false;

        for (int i = 0; i < 5; ++i)
        {
            // The loop stops at the first differing slot, so changedData stays true once set.
            changedData = _eventDungeonDetailInfo._hero_no[i] != _hero_no[i];

            if (changedData)
                break;
        }


        if (changedData)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_SetEventDungeonDeckInfoReq(_eventDungeonDetailInfo._event_no, _hero_no);
        }
        else
        {
            base._CloseWindow();
        }
    }

    #region 영웅 팝업 및 메뉴 선택
    /// <summary>
    /// 영웅 덱에서 영웅을 선택했을때
    /// </summary>
    void OnHandleSelectedHero(fcUI_EventDungeonDeckItem dragInfo)
    {
        // Closes menus on every other list hero and on every deck item. If dragInfo came from the
        // list, this also enters select mode.
        bool selectMode = CheckHeroGroupMenuClose(dragInfo);
        CheckPartyDeckMenuClose(null);

        if (dragInfo != null)
        {
            // Clicking the already selected hero closes its menu. Otherwise its menu opens, the
            // item is moved last among its siblings, and the scroll list focuses on it. Select
            // mode then follows whether the item ends up selected.
            if (dragInfo.IsSelected)
            {
                dragInfo.CloseMenu();
                SetPartySelectMode(false);
            }
            else
            {
                dragInfo.OpenMenu(false);
                dragInfo.transform.SetAsLastSibling();
                _scrollRect.SetFocusChildObject(dragInfo.gameObject, false);
            }

            SetPartySelectMode(dragInfo.IsSelected);
        }
    }

    /// <summary>
    /// Toggles a deck item's menu only outside select mode. While selecting, a click on a deck item
    /// only refreshes the deck view.
    /// </summary>
    void OnClickPartyDeck(fcUI_EventDungeonDeckItem dragInfo)
    {
        if (!_isPartySelectMode && dragInfo != null)
        {
            if (dragInfo.IsSelected)
            {
                dragInfo.CloseMenu();
            }
            else
            {
                dragInfo.OpenMenu(true);
                dragInfo.transform.SetAsLastSibling();
            }
        }

        UpdateDeckInfo();
    }

    void OnHandleClickedPartyHeroMenu(string strMenu, fcUI_EventDungeonDeckItem dragInfo)
    {
        // Messages that arrive while the popup is inactive, or without an item, are ignored.
        if (!gameObject.activeInHierarchy) return;
        if (dragInfo == null) return;

        // Any menu name containing "Information" takes no action.
        if (strMenu.Contains("Information"))
        {
        }
        else
        {
            switch (strMenu)
            {
                // Removes the hero from the deck (index -1), then refreshes the slots and the list
                // so the hero shows up in the list again.
                case "PartySelect":
                    dragInfo.CloseMenu();
                    SetOnOffHeroDeck(-1, dragInfo);
                    UpdateDeckInfo();
                    UpdateHeroDragList();//파티제외헤로만 표시

                    if (dragInfo.isJoinPartyHero)
                        OpenSelectHeroMenu(dragInfo, 1);
                    break;

            }
        }

        // Runs for every handled menu click, including after the reopen above.
        CloseSelectHeroMenu();
    }

    /// <summary>
    /// Shows the menu content, then finds the first active slot whose hero key matches and opens
    /// the menu at that slot's position. If no slot matches, the content stays shown without
    /// opening the menu.
    /// </summary>
    public void OpenSelectHeroMenu(fcUI_EventDungeonDeckItem heroSettingItem, int sortingorder)
    {
        fcUIUtil.SetActive(_rtMenuContent.gameObject, true);

        if (_heroMenu)
        {
            int selectIndex = -1;
            for(int i = 0; i < _lstHeroDeck.Length; ++i)
            {
                if(_lstHeroDeck[i].IsActiveSelf && _lstHeroDeck[i].hero_key == heroSettingItem.hero_key)
                {
                    selectIndex = i;
                    break;
                }
            }

            if (selectIndex != -1 && _lstDeckSlot.Length > selectIndex)
                _heroMenu.OpenMenu(heroSettingItem, _lstDeckSlot[selectIndex]._rectTransform.anchoredPosition3D, sortingorder);
        }
    }

    public void CloseSelectHeroMenu()
    {
        fcUIUtil.SetActive(_rtMenuContent.gameObject, false);
    }
    #endregion

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
        // Routes UI messages by sub type. For Click_Hero, _data_bool1 tells a deck item from a
        // list item. Refresh only runs while the popup is active and keeps the scroll position.
        // RestoreDeck and SetRestoreDeck take no action.
        switch ((fcUI_EventDungeonDeckSettingPopup.fcE_Sub_Type)ui_info._sub_type)
		{
            #region 영웅 설정 팝업 관련
            case fcE_Sub_Type.Click_Hero:
                bool isPartyDeck = ui_info._data_bool1;

                if (isPartyDeck)
                    OnClickPartyDeck((fcUI_EventDungeonDeckItem)ui_info._data_object);
                else
                    OnHandleSelectedHero((fcUI_EventDungeonDeckItem)ui_info._data_object);
                break;
            case fcE_Sub_Type.OpenMenu_Hero:
                OpenSelectHeroMenu((fcUI_EventDungeonDeckItem)ui_info._data_object, 1);
                break;
            case fcE_Sub_Type.CloseMenu_Hero:
                CloseSelectHeroMenu();
                break;
            case fcE_Sub_Type.Click_Menu:
                OnHandleClickedPartyHeroMenu(ui_info._data_string, (fcUI_EventDungeonDeckItem)ui_info._data_object);
                break;

            case fcE_Sub_Type.ResetScrollMovePosition:
                ResetScrollMovePosition();
                break;

            case fcE_Sub_Type.Refresh:
                if (IsActiveSelf)
                    _RefreshPopup(false);
                break;


            case fcE_Sub_Type.Cancel_PartyDeck:
                UpdateHeroDeck();
                break;

            case fcE_Sub_Type.RestoreDeck:
                break;
            case fcE_Sub_Type.SetRestoreDeck:
                break;
            #endregion

            case fcE_Sub_Type.CloseWindow:
                base._CloseWindow();
                break;
        }
    }
}
