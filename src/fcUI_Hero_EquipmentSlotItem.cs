/*
 * Drives one equipment slot in a hero's equipment list. SetData_Equipment loads the item's grade,
 * level, rarity, type and first stat into the slot. A click on the slot raises a sync notice whose
 * kind depends on whether the slot is marked equipped. A menu of up to four buttons (level-up or
 * upgrade, unequip, stat change, show original stat) is wired once in _OnAwake and shown, hidden
 * or toggled through Notify_Active, ShowMenu and CloseMenu. Menu clicks go through
 * OnHandleClickedMenu by string key and open a popup, send a detach request, or flip the
 * original-stat flag and pass it to the registered callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Hero_EquipmentSlotItem : fcUI_ItemBase
{
    /// <summary>
    /// Receives true when the original stats should be shown and false to revert; it is invoked
    /// only from SetEquipmentStatUI.
    /// </summary>
    public delegate void CallBack(bool isAction);

    [SerializeField]
    private Image _imgGrade;

    [SerializeField]
    private Image _imgAttackType;

    [SerializeField]
    private Text _txtLevel;

    [SerializeField]
    private GameObject _goMenu;

    /// <summary>
    /// Taken from the menu object in _OnAwake; it stays null if _goMenu is unassigned or has no
    /// GridLayoutGroup.
    /// </summary>
    private GridLayoutGroup _menuGridLayoutGroup;

    private fcUIButton _btnUpgrade;
    private fcUIButton _btnUnequip;
    private fcUIButton _btnStatChange;
    private fcUIButton _btnShowOriginalStat;
    private Text _txtShowOriginalStat;

    /// <summary>
    /// Holds a single subscriber set by SetCallBack, so a later call replaces the earlier one.
    /// </summary>
    private CallBack _call_back;

    private int _grade;
    private ulong _hero_no;
    /// <summary>
    /// Chooses the show-original button label and the value given to the callback; the menu toggles
    /// it and CloseMenu resets it to false.
    /// </summary>
    private bool _isShowOriginalStat;
    /// <summary>
    /// Set from the isNotify argument of SetData_Equipment or from the setter; it decides which
    /// sync notice a slot click or an unequip sends.
    /// </summary>
    private bool _isEquipped;
    private ITEM_RARITY_TYPE _itemRarity = ITEM_RARITY_TYPE.Common;
    /// <summary>
    /// Holds Count until SetData_Equipment runs, and is passed to the inventory capacity checks
    /// before unequipping.
    /// </summary>
    private EQUIPMENT_TYPE _equipType = EQUIPMENT_TYPE.Count;

    /// <summary>
    /// Uses activeSelf, so it reports true while the menu object is switched on even under an
    /// inactive parent; it returns false when no menu is assigned.
    /// </summary>
    public bool IsActiveMenu
    {
        get
        {
            if (_goMenu == null)
            {
                return false;
            }

            return _goMenu.activeSelf;
        }
    }

    public CallBack call_back
    {
        get
        {
            return _call_back;
        }
    }

    /// <summary>
    /// Write-only; the new value reaches the button label only on the next SetData_Equipment or
    /// menu action.
    /// </summary>
    public bool isShowOriginalStat
    {
        set
        {
            _isShowOriginalStat = value;
        }
    }

    public bool isEquipped
    {
        get
        {
            return _isEquipped;
        }
        set
        {
            _isEquipped = value;
        }
    }

    /// <summary>
    /// Gives the slot rect height plus the grid's preferred height while the menu is visible in the
    /// hierarchy; the layout inputs are recalculated first so the grid's value matches the buttons
    /// currently active.
    /// </summary>
    public float preferredHeight
    {
        get
        {
            float height = rectTransform.rect.height;

            if (_goMenu.activeInHierarchy && _menuGridLayoutGroup)
            {
                _menuGridLayoutGroup.CalculateLayoutInputHorizontal();
                _menuGridLayoutGroup.CalculateLayoutInputVertical();
                height += _menuGridLayoutGroup.preferredHeight;
            }

            return height;
        }
    }

    /// <summary>
    /// Height of the common-info rect times this slot's vertical scale, e.g. an info rect 120 high
    /// at scale 0.5 gives 60; returns 0 when there is no common info.
    /// </summary>
    public float startMenuPosY
    {
        get
        {
            if (_itemCommonInfo == null)
            {
                return 0f;
            }

            return _itemCommonInfo.rectTransform.sizeDelta.y * rectTransform.localScale.y;
        }
    }

    /// <summary>
    /// Adds one grid row (cell height plus vertical spacing) per active button, e.g. cells of 40,
    /// spacing 10 and three active buttons give 150; unlike openMenuCount it does not check whether
    /// the menu itself is shown.
    /// </summary>
    public float preferredOpenMenuHeight
    {
        get
        {
            float rowHeight = _menuGridLayoutGroup.cellSize.y + _menuGridLayoutGroup.spacing.y;
            float height = 0f;

            if (_btnUpgrade != null && _btnUpgrade.gameObject.activeSelf)
            {
                height += rowHeight;
            }

            if (_btnUnequip != null && _btnUnequip.gameObject.activeSelf)
            {
                height += rowHeight;
            }

            if (_btnStatChange != null && _btnStatChange.gameObject.activeSelf)
            {
                height += rowHeight;
            }

            if (_btnShowOriginalStat != null && _btnShowOriginalStat.gameObject.activeSelf)
            {
                height += rowHeight;
            }

            return height;
        }
    }

    /// <summary>
    /// Returns 0 to 4 active buttons, or 0 whenever the menu object itself is switched off.
    /// </summary>
    public int openMenuCount
    {
        get
        {
            if (!_goMenu.activeSelf)
            {
                return 0;
            }

            int count = 0;

            if (_btnUpgrade != null && _btnUpgrade.gameObject.activeSelf)
            {
                count++;
            }

            if (_btnUnequip != null && _btnUnequip.gameObject.activeSelf)
            {
                count++;
            }

            if (_btnStatChange != null && _btnStatChange.gameObject.activeSelf)
            {
                count++;
            }

            if (_btnShowOriginalStat != null && _btnShowOriginalStat.gameObject.activeSelf)
            {
                count++;
            }

            return count;
        }
    }

    /// <summary>
    /// Finds the menu buttons by child name, sets their fixed labels and adds the unequip, stat
    /// change and show-original listeners once; the upgrade button gets its listener in
    /// SetData_Equipment because its action depends on the item's level and grade.
    /// </summary>
    protected override void _OnAwake()
    {
        base._OnAwake();

        if (_goMenu)
        {
            _menuGridLayoutGroup = _goMenu.GetComponent<GridLayoutGroup>();

            fcUIUtil.FindComponent<fcUIButton>(_goMenu, "Btn_Upgrade", ref _btnUpgrade, false);

            fcUIUtil.FindComponent<fcUIButton>(_goMenu, "Btn_UnEquip", ref _btnUnequip, false);
            if (_btnUnequip)
            {
                fcUIUtil.SetGameTextToChild(_btnUnequip, "Text", "UI_EquipmentDragInfoMenu_Unequip");
                _btnUnequip.onClick.AddListener(() => OnHandleClickedMenu("Unequip"));
            }

            fcUIUtil.FindComponent<fcUIButton>(_goMenu, "Btn_StatChange", ref _btnStatChange, false);
            if (_btnStatChange)
            {
                fcUIUtil.SetGameTextToChild(_btnStatChange, "Text", "UI_EquipmentDragInfoMenu_OptionChange");
                _btnStatChange.onClick.AddListener(() => OnHandleClickedMenu("StatChange"));
            }

            fcUIUtil.FindComponent<fcUIButton>(_goMenu, "Btn_ShowOriginalStat", ref _btnShowOriginalStat, false);
            if (_btnShowOriginalStat)
            {
                _txtShowOriginalStat = fcUIUtil.FindComponent<Text>(_btnShowOriginalStat.gameObject, "Text");
                _btnShowOriginalStat.onClick.AddListener(() => OnHandleClickedMenu("ShowOriginalStat"));
            }

            // The menu starts hidden, and ShowMenu later decides which buttons appear.
            fcUIUtil.SetActive(_goMenu, false);
        }

        // The slot object itself must carry an fcUIButton; its click runs _OnHandleSelected.
        fcUIButton slotButton = gameObject.GetComponent<fcUIButton>();
        slotButton.onClick.AddListener(_OnHandleSelected);

        // Passing false runs CloseMenu, so each slot starts with the menu closed and the
        // original-stat flag cleared.
        Notify_Active(false);
    }

    public void SetCallBack(CallBack call_back)
    {
        _call_back = call_back;
    }

    /// <summary>
    /// The base records serial number and data type first; the equipment table row then supplies
    /// rarity and type for the effect and capacity checks.
    /// </summary>
    public override void SetData_Equipment(EquipmentInfo equipment_info, bool isNotify)
    {
        base.SetData(equipment_info.serial_no, fcE_DATAINFO_TYPE.Equipment);

        _hero_no = equipment_info.hero_no;
        _grade = equipment_info.grade;

        fcDataInfoEquipment equipmentData = fcDataManager.Instance.GetDataInfo<fcDataInfoEquipment>(equipment_info.key, fcE_DATAINFO_TYPE.Equipment);
        _itemRarity = equipmentData._itemRarity;
        _equipType = equipmentData._equipmentType;

        if (_btnUpgrade)
        {
            // Listeners are cleared first because this method can run many times on one slot, and
            // each run would otherwise stack another handler.
            _btnUpgrade.onClick.RemoveAllListeners();

            int maxLevel = fcDataManager.Instance._other_data._equipmentMaxLevelUp;
            int maxGrade = fcDataManager.Instance._other_data._equipmentMaxUpGrade;

            // Below max level the button opens level-up; at exactly max level with grade below max
            // it opens grade upgrade; any other case leaves the button with no listener.
            if (equipment_info.level < maxLevel)
            {
                fcUIUtil.SetGameTextToChild(_btnUpgrade, "Text", "UI_EquipmentDragInfoMenu_LevelUp");
                _btnUpgrade.onClick.AddListener(() => OnHandleClickedMenu("LevelUp"));
            }
            else if (equipment_info.level == maxLevel && equipment_info.grade < maxGrade)
            {
                fcUIUtil.SetGameTextToChild(_btnUpgrade, "Text", "UI_EquipmentDragInfoMenu_Upgrade");
                _btnUpgrade.onClick.AddListener(() => OnHandleClickedMenu("Upgrade"));
            }
        }

        if (_imgGrade)
        {
            _imgGrade.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetItemGradeSpriteName((ITEM_GRADE_TYPE)_grade));
        }

        // Level 0 hides the level text; otherwise {value} in the format text is replaced by the
        // level, e.g. level 7 puts 7 in its place.
        bool hasLevel = equipment_info.level > 0;
        fcUIUtil.SetActive(_txtLevel, hasLevel);

        if (_txtLevel && hasLevel)
        {
            string levelFormat = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerTalentDragInfo_AbilityValue", true);
            _txtLevel.text = levelFormat.Replace("{value}", equipment_info.level.ToString());
        }

        _SetStatTypeBadge(equipment_info);

        // isNotify is only stored as the equipped flag here; nothing is sent.
        _isEquipped = isNotify;

        // The show-original button appears only for an item changed from its base state, meaning
        // grade above 1 or any level, e.g. grade 1 at level 0 hides it.
        fcUIUtil.SetActive(_btnShowOriginalStat, equipment_info.grade > 1 || equipment_info.level > 0);

        if (_txtShowOriginalStat)
        {
            _txtShowOriginalStat.text = fcSingleton<fcGameText>.Instance.GetText(_isShowOriginalStat ? "UI_EquipmentRevertStatusText" : "UI_EquipmentShowOriginalStatusText", true);
        }
    }

    /// <summary>
    /// Badges only the first stat entry: attack and magic attack get a sprite through
    /// overrideSprite, while any other type, an empty stat list or null info hides the badge.
    /// </summary>
    private void _SetStatTypeBadge(EquipmentInfo equipment_info)
    {
        if (_imgAttackType == null)
        {
            return;
        }

        bool hasStat = equipment_info != null && equipment_info._stat_info.Length > 0;
        fcUIUtil.SetActive(_imgAttackType, hasStat);

        if (!hasStat)
        {
            return;
        }

        EquipmentStatType statType = (EquipmentStatType)equipment_info._stat_info[0].type;

        if (statType == EquipmentStatType.Attack)
        {
            _imgAttackType.overrideSprite = fcResourceManager.Load<Sprite>("UI_Badge_Attack");
        }
        else if (statType == EquipmentStatType.MagicAttack)
        {
            _imgAttackType.overrideSprite = fcResourceManager.Load<Sprite>("UI_Badge_MagicAttack");
        }
        else
        {
            fcUIUtil.SetActive(_imgAttackType, false);
        }
    }

    /// <summary>
    /// True only for a bound item (nonzero serial and key) whose rarity has a list-effect entry and
    /// whose grade reaches that entry's grade, e.g. entry grade 4 and item grade 5 give true.
    /// </summary>
    public bool IsCanAttachEffect()
    {
        if (serial_no == 0 || key == 0)
        {
            return false;
        }

        fcUIListEffectInfo effectInfo = null;

        if (fcDataManager.Instance._other_data.TryGetUIListEffectInfo_Equipment(_itemRarity, out effectInfo) && _grade >= effectInfo._grade)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when the inventory can take one more item of this type and the item is bound and held
    /// by a hero (nonzero hero number).
    /// </summary>
    public bool isUnEquip()
    {
        return fcPlayerInfo.Instance.IsAbleGainEquipment(_equipType, 1) && serial_no != 0 && _hero_no != 0;
    }

    /// <summary>
    /// Equipped slots send the click together with this component; other slots send only the serial
    /// number.
    /// </summary>
    public void _OnHandleSelected()
    {
        if (_isEquipped)
        {
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_EquipmentItem_Click(fcE_SyncSpecific.HeroPanel_Click_EquipSelect, this));
        }
        else
        {
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_SelectItem_SerialNo(fcE_SyncSpecific.HeroPanel_Click_Equip_Item, serial_no));
        }
    }

    /// <summary>
    /// Keys match those wired in _OnAwake and SetData_Equipment, and an unknown key is ignored.
    /// LevelUp and Upgrade open the same popup and differ only in the bool given to the info
    /// object.
    /// </summary>
    public void OnHandleClickedMenu(string strMenu)
    {
        switch (strMenu)
        {
            case "LevelUp":
                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_InvenEquipment_Upgrade, new fcui_EquipmentUpgradeInfo(serial_no, true));
                break;

            case "Upgrade":
                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_InvenEquipment_Upgrade, new fcui_EquipmentUpgradeInfo(serial_no, false));
                break;

            case "StatChange":
                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_InvenEquipment_OptionChange, serial_no);
                break;

            case "Unequip":
                OnHandle_UnEquip();
                break;

            case "ShowOriginalStat":
                _isShowOriginalStat = !_isShowOriginalStat;
                SetEquipmentStatUI(_isShowOriginalStat);
                break;
        }
    }

    public void OnHandle_UnEquip()
    {
        // Needs room for one more item of this type; without it the limit message is shown and
        // nothing else happens.
        if (!fcPlayerInfo.Instance.IsAbleGainEquipment(_equipType, 1))
        {
            fcUIUtil.ShowLimitEquipmentErrMassege(_equipType, string.Empty);
            return;
        }

        // Tells the hero preview popup to update when it closes.
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.IsUpdateWhileCloseThisPopup, true);

        // The detach request goes out only for an item held by a hero, but the menu still closes
        // and the equipped notice is still sent either way.
        if (serial_no > 0 && _hero_no > 0)
        {
            fcNetManager.Instance.m_packetHandler_Equipment.DetachEquipmentReq(serial_no);
        }

        CloseMenu();

        if (_isEquipped)
        {
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_EquipmentItem_Click(fcE_SyncSpecific.HeroPanel_Click_EquipMenu, "Unequip", this));
        }
    }

    /// <summary>
    /// The label reads the field while the callback gets the parameter; every caller passes the
    /// field, so the two always agree.
    /// </summary>
    private void SetEquipmentStatUI(bool isOriginal)
    {
        if (_txtShowOriginalStat)
        {
            _txtShowOriginalStat.text = fcSingleton<fcGameText>.Instance.GetText(_isShowOriginalStat ? "UI_EquipmentRevertStatusText" : "UI_EquipmentShowOriginalStatusText", true);
        }

        if (_call_back != null)
        {
            _call_back(isOriginal);
        }
    }

    /// <summary>
    /// Unequip shows only for an item held by a hero, upgrade hides for empty slots and items at
    /// max grade, and stat change needs grade 3 or more. The show-original button keeps the state
    /// that SetData_Equipment gave it.
    /// </summary>
    public void ShowMenu()
    {
        fcUIUtil.SetActive(_goMenu, true);

        if (_btnUnequip != null)
        {
            _btnUnequip.gameObject.SetActive(serial_no > 0 && _hero_no != 0);
        }

        if (_btnUpgrade != null)
        {
            bool isMaxGrade = serial_no > 0 && _grade >= fcDataManager.Instance._other_data._equipmentMaxUpGrade;
            _btnUpgrade.gameObject.SetActive(!isMaxGrade && serial_no != 0);
        }

        if (_btnStatChange != null)
        {
            _btnStatChange.gameObject.SetActive(_grade >= 3);
        }
    }

    /// <summary>
    /// Resets the flag and calls the callback with false on every call, even when the menu was
    /// already closed.
    /// </summary>
    public void CloseMenu()
    {
        fcUIUtil.SetActive(_goMenu, false);
        _isShowOriginalStat = false;
        SetEquipmentStatUI(_isShowOriginalStat);
    }

    /// <summary>
    /// Uses activeInHierarchy, so a menu switched on under an inactive parent counts as closed and
    /// goes through ShowMenu again.
    /// </summary>
    public void ToggleMenu()
    {
        if (_goMenu.activeInHierarchy)
        {
            CloseMenu();
        }
        else
        {
            ShowMenu();
        }
    }

    /// <summary>
    /// true toggles the menu, while false always closes it.
    /// </summary>
    public override void Notify_Active(bool active)
    {
        if (active)
        {
            ToggleMenu();
        }
        else
        {
            CloseMenu();
        }
    }
}
