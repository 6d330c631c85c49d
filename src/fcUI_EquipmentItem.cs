/*
 * Shows one equipment entry: grade frame, level text, stat-type badge, a "new" tag and a selection
 * highlight. It also tracks which action menu rows (level up, upgrade, decomposition, drop info,
 * stat change) apply to the entry. Data arrives through SetData_Equipment or UpdateItem; both go
 * through _SetData, which also clears any open menu. ShowMenu works out the open rows from serial
 * number, grade, level, owning hero and drop-place count, then messages the equipment panel and
 * clears the new tag. Clicks are only forwarded as a select-equipment notification.
 */
using UnityEngine;
using UnityEngine.UI;
public class fcUI_EquipmentItem : fcUI_ItemBase 
{
    /// <summary>
    /// Height in UI units that each open menu row adds.
    /// </summary>
    private const int MENUSIZE_Y = 81;
    /// <summary>
    /// Count sizes _lstIsOpenMenu, so new rows must be placed before it.
    /// </summary>
    public enum fcE_MenuType
    {
        LevelUp = 0,
        Upgrade,
        Decomposition,
        DropInfo,
        StatChange,
        Count,
    }
    [SerializeField]
    private Image _imgGrade = null;
    [SerializeField]
    private GameObject _goSelect = null;
    [SerializeField]
    private GameObject _goNewTag = null;
    [SerializeField]
    private Image _imgAttackType = null;
    [SerializeField]
    private Text _txtLevel = null;

    private int _grade = 0;
    private int _level = 0;
    private ulong _hero_no = 0ul;
    private int _rewardPlaceInfoCount = 0;
    private ITEM_RARITY_TYPE _itemRarity = ITEM_RARITY_TYPE.Common;

    private bool _isOpenMenu = false;
    /// <summary>
    /// One open flag per menu type, indexed by the enum value.
    /// </summary>
    private bool[] _lstIsOpenMenu = new bool[(int)fcE_MenuType.Count];

    public GameObject p_ImgItemIconObject
    {
        get { return _itemCommonInfo.gameObject; }
    }

    public float preferredHeight
    {
        get
        {
            // Example: a 100-high item with two open rows gives 100 + 2 × 81 = 262.
            return rectTransform.rect.height + preferredOpenMenuHeight;
        }
    }

    public float preferredOpenMenuHeight
    {
        get
        {
            float total_height = 0.0f;
            for (int i = 0; i < _lstIsOpenMenu.Length; ++i)
            {
                if (_lstIsOpenMenu[i])
                {
                    total_height += MENUSIZE_Y;
                }
            }

            return total_height;
        }
    }

    public int openMenuCount
    {
        get
        {
            int openMenuCount = 0;
            for (int i = 0; i < _lstIsOpenMenu.Length; ++i)
            {
                if (_lstIsOpenMenu[i])
                {
                    openMenuCount += 1;
                }
            }

            return openMenuCount;
        }
    }

    public bool[] lstIsOpenMenu
    {
        get { return _lstIsOpenMenu; }
    }

    protected override void _OnAwake()
    {
        base._OnAwake();

        fcUIButton fc_button = gameObject.GetComponent<fcUIButton>();
        // The click only raises a notification; the highlight changes later through
        // UpdateSelectStatus.
        fc_button.onClick.AddListener(_OnHandleSelected);
        fc_button.soundNamePressRelease = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.COMMON_CONTENTS_SELECT);

        UpdateSelectStatus(false);
    }

    /// <summary>
    /// isNotify both sends the update-selected notification and turns on the highlight.
    /// </summary>
    public override void SetData_Equipment(EquipmentInfo equipment_info, bool isNotify)
	{
        _SetData(equipment_info);
        if (isNotify)
        {

            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_EquipmentItem_Click(fcE_SyncSpecific.Equipment_UpdateSelectedItemInfo, this));
        }

        UpdateSelectStatus(isNotify);
    }

    private void _SetData(EquipmentInfo equipment_info)
    {
        base.SetData(equipment_info.serial_no, fcE_DATAINFO_TYPE.Equipment);

        _hero_no = equipment_info.hero_no;
        _grade = equipment_info.grade;
        _level = equipment_info.level;

        var dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(equipment_info.key, fcE_DATAINFO_TYPE.Equipment);
        // Rarity and drop-place count are cached from the static table for later use by ShowMenu
        // and IsCanAttachEffect.
        _rewardPlaceInfoCount = dataInfo.rewardPlaceInfoCount;
        _itemRarity = dataInfo._itemRarity;
        
        if (_imgGrade)
        {
            _imgGrade.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetItemGradeSpriteName((ITEM_GRADE_TYPE)_grade));
        }

        // Level text appears only when the level is above zero, with "{value}" replaced by the
        // level.
        bool bActiveLv = (equipment_info.level > 0);
        fcUIUtil.SetActive(_txtLevel, bActiveLv);
        if (_txtLevel && bActiveLv)
        {
            string levelText = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerTalentDragInfo_AbilityValue");
            _txtLevel.text = levelText.Replace("{value}", equipment_info.level.ToString());
        }

        _SetStatTypeBadge(equipment_info);
        SetNewTag();
        // Any data change clears the menu flags, so rows worked out for the previous equipment do
        // not carry over.
        CloseMenu();
    }

    private void _SetStatTypeBadge(EquipmentInfo equipment_info)
    {
        if (_imgAttackType == null)
        {
            return;
        }

        // Only the first stat picks the badge: Attack or MagicAttack get a sprite, and any other
        // type hides it. Null info or an empty stat list also hides it.
        bool bActive = equipment_info != null && equipment_info._stat_info.Length > 0;
        fcUIUtil.SetActive(_imgAttackType, bActive);
        if (bActive)
        {
            var calcType = equipment_info._stat_info[0].type;
            switch ((EquipmentStatType)calcType)
            {
                case EquipmentStatType.Attack:
                    _imgAttackType.overrideSprite = fcResourceManager.Load<Sprite>("UI_Badge_Attack");
                    break;
                case EquipmentStatType.MagicAttack:
                    _imgAttackType.overrideSprite = fcResourceManager.Load<Sprite>("UI_Badge_MagicAttack");
                    break;
                default:
                    fcUIUtil.SetActive(_imgAttackType, false);
                    break;
            }
        }
    }

    public void ShowMenu()
    {
        if (_isOpenMenu == false)
        {
            // At or above max grade, neither level-up nor upgrade is offered. Otherwise level-up
            // shows while the level is below the max and upgrade shows only at exactly the max. A
            // serial_no of zero turns both off.
            bool is_max_grade = serial_no > 0ul && !(_grade < fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxUpGrade);

            if (is_max_grade)
            {
                _SetMenuOpen(fcE_MenuType.LevelUp, false);
                _SetMenuOpen(fcE_MenuType.Upgrade, false);
            }
            else
            {
                _SetMenuOpen(fcE_MenuType.LevelUp,     serial_no > 0ul && _level < fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxLevelUp);
                _SetMenuOpen(fcE_MenuType.Upgrade,     serial_no > 0ul && _level == fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxLevelUp);
            }

            // Decomposition needs a nonzero serial_no and _hero_no of zero. DropInfo needs a
            // drop-place count above zero, and then either serial_no zero or _hero_no zero.
            _SetMenuOpen(fcE_MenuType.Decomposition,   serial_no > 0ul && _hero_no == 0ul);
            _SetMenuOpen(fcE_MenuType.DropInfo,        _rewardPlaceInfoCount > 0 && ((serial_no == 0ul) || (serial_no > 0ul && _hero_no == 0ul)));
            // StatChange depends only on grade being 3 or more, even when serial_no is zero.
            _SetMenuOpen(fcE_MenuType.StatChange,      _grade >= 3);

            // The flags are set before this message, so this item, passed along with it, already
            // reports its open rows.
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenEquipment, (int)fcUI_EquipmentPanel.fcE_Sub_Type.OpenItemSelectMenu, (object)this);

            _isOpenMenu = true;
        }

        // Runs on every call, even when the menu was already open.
        TakeOffNewTag();
    }

    public void CloseMenu()
    {
        // The close message goes out only if the menu was open, but the flags are cleared either
        // way.
        if (_isOpenMenu)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenEquipment, (int)fcUI_EquipmentPanel.fcE_Sub_Type.CloseItemSelectMenu);
        }

        for (int i = 0; i < _lstIsOpenMenu.Length; ++i)
        {
            _lstIsOpenMenu[i] = false;
        }

        _isOpenMenu = false;
    }

    public void ToggleMenu()
    {
        if (_isOpenMenu == false)
        {
            ShowMenu();
        }
        else
        {
            CloseMenu();
        }
    }

    private void SetNewTag()
    {
        bool newTag = false;
        if (serial_no > 0ul)
        {
            ulong key = 0ul;
            // key starts at 0, so the config name is built with 0. The value read back into key
            // must equal serial_no for the tag to show.
            fcSingleton<fcUserConfig>.Instance.GetUserConfig(string.Format("{0}_{1}", "NEW_EQUIP", key), ref key);

            newTag = key == serial_no;
        }

        fcUIUtil.SetActive(_goNewTag, newTag);
    }

    private void TakeOffNewTag()
    {
        // Deletes the entry named with serial_no, but only while the tag is visible and serial_no
        // is nonzero.
        if (_goNewTag.activeSelf == true && serial_no > 0ul)
        {
            fcSingleton<fcUserConfig>.Instance.DeleteUserConfig(string.Format("{0}_{1}", "NEW_EQUIP", serial_no));

            fcUIUtil.SetActive(_goNewTag, false);
        }
    }

    public override void UpdateSelectStatus(bool isSelect)
    {
        base.UpdateSelectStatus(isSelect);

        fcUIUtil.SetActive(_goSelect, isSelect);
    }

    public void _OnHandleSelected()
    {
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_EquipmentItem_Click(fcE_SyncSpecific.Equipment_SelectEquipment, this));
    }

    /// <summary>
    /// Turns the click and wave components on or off when they are present; the object stays
    /// visible.
    /// </summary>
    public void SetEnableButton(bool isEnable)
    {
        fcUIButton button = gameObject.GetComponent<fcUIButton>();
        if (button)
        {
            button.enabled = isEnable;
        }

        fcUI_ClickAction_Wave wave = gameObject.GetComponent<fcUI_ClickAction_Wave>();
        if (wave)
        {
            wave.enabled = isEnable;
        }
    }

    private void _SetMenuOpen(fcE_MenuType type, bool active)
    {
        // Types at or beyond the array length, such as Count, are ignored.
        if(_lstIsOpenMenu.Length > (int)type)
        {
            _lstIsOpenMenu[(int)type] = active;
        }
    }

    public bool IsCanAttachEffect()
    {
        // A zero serial or key never gets the effect. Otherwise the grade is compared with the
        // threshold for this rarity, and a missing table entry gives false. Example: threshold 4
        // with grade 5 gives true.
        if (serial_no == 0ul || key == 0)
        {
            return false;
        }

        fcUIListEffectInfo item = null;
        if (fcSingleton<fcDataManager>.Instance._other_data.TryGetUIListEffectInfo_Equipment(_itemRarity, out item))
        {
            if (_grade >= item._grade)
            {
                return true;
            }
        }

        return false;
    }

    public override void Notify_Active(bool active)
    {
        // True toggles the menu and false closes it; the group item calls this with false after
        // placing each view.
        if (active)
        {
            ToggleMenu();
        }
        else
        {
            CloseMenu();
        }
    }
    public override void UpdateItem(ulong key)
    {
        // Looks the equipment up again from player info by serial number and re-applies it.
        EquipmentInfo equipment_info = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(key);

        _SetData(equipment_info);
        CloseMenu();
    }
}
