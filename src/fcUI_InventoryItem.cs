/*
 * Shows one inventory item, with its amount, a sub-type icon and a selection frame, and keeps a
 * set of per-item menu flags. Clicking it raises an Inventory_SelectItem notification. ShowMenu
 * picks which menu buttons apply from the key, item type and reward place count and asks the
 * inventory panel to open the menu; CloseMenu clears the flags and asks it to close. The menu
 * height properties are derived from the same flags.
 */
using UnityEngine;

//===================================================
//파일 설명  : 인벤토리 아이템 
//===================================================
public class fcUI_InventoryItem : fcUI_ItemBase
{
    /// <summary>
    /// Height added for each open menu button.
    /// </summary>
    private const int MENUSIZE_Y = 81;
    public enum fcE_MenuType
    {
        Open = 0,           // 아이템 오픈 버튼
        GroupOpen,          // 그룹 오픈 버튼
        DropInfo,           // 드롭확인 버튼
        ShopTicket,         // 상점열기 버튼

        /// <summary>
        /// Count sizes _lstIsOpenMenu, giving one flag per menu type.
        /// </summary>
        Count,

    };

    [SerializeField] private UnityEngine.UI.Text _txtAmount;
    [SerializeField] private GameObject _goSelect;
    [SerializeField] private GameObject _goNewTag;
    [SerializeField] private UnityEngine.UI.Image _imgTypeIconBG;
    [SerializeField] private UnityEngine.UI.Image _imgTypeIcon;

    private int _rewardPlaceInfoCount;
    private int _amount;
    private bool _isOpenMenu;

    /// <summary>
    /// Holds Count until _SetData assigns the bound item's type.
    /// </summary>
    fcE_ITEM_TYPE _itemType = fcE_ITEM_TYPE.Count;
    
    private bool[] _lstIsOpenMenu = new bool[(int)fcE_MenuType.Count];

    public float preferredHeight
    {
        get
        {
            return rectTransform.rect.height + preferredOpenMenuHeight;
        }
    }

    /// <summary>
    /// Adds 81 per open flag; e.g. with Open and GroupOpen open it gives 162, and preferredHeight
    /// adds that to the item's own height.
    /// </summary>
    public float preferredOpenMenuHeight
    {
        get
        {
            float height = 0.0f;

            for (int i = 0; i < _lstIsOpenMenu.Length; i++)
            {
                if (_lstIsOpenMenu[i])
                {
                    height += MENUSIZE_Y;
                }
            }
            return height;
        }
    }

    public int openMenuCount
    {
        get
        {
            int count = 0;
            for (int i = 0; i < _lstIsOpenMenu.Length; i++)
            {
                count += (_lstIsOpenMenu[i]) ? 1 : 0;
            }
            return count;
        }
    }

    public bool[] lstIsOpenMenu
    {
        get { return _lstIsOpenMenu; }
    }

    public int p_amount { get { return _amount; } }

    protected override void _OnAwake()
    {
        base._OnAwake();
        // Expects an fcUIButton on the same object; its clicks go to _OnHandleSelected.
        fcUIButton btn = gameObject.GetComponent<fcUIButton>();
        btn.onClick.AddListener(_OnHandleSelected);
        btn.soundNamePressRelease = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.COMMON_CONTENTS_SELECT);
        UpdateSelectStatus(false);
    }

    public void SetData(ItemInfo info)
    {
        base.SetData(info._serial_no, fcE_DATAINFO_TYPE.Item);
        var data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)info._key, fcE_DATAINFO_TYPE.Item);
        // Amount comes from the info's _value, so the amount text shows only when that is above
        // zero.
        _SetData(data, (int)info._value);
    }

    public void SetData(fcDataInfoItem data)
    {
        base.SetData(data._key, fcE_DATAINFO_TYPE.Item);
        // Binds by data key with amount 0, which hides the amount text.
        _SetData(data, 0);
    }

    private void _SetData(fcDataInfoItem data, int amount)
    {
        _amount = amount;

        fcUIUtil.SetActive(_txtAmount, amount > 0);
        if (amount > 0)
        {
            fcGameText.SetText("UI_NormalItemAmount");
            fcGameText.Replace("{value}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, amount));
            _txtAmount.text = fcGameText.p_temp_text;
        }

        _itemType = data._itemType;
        _rewardPlaceInfoCount = data.rewardPlaceInfoCount;

        string sprite_type = string.Empty;
        // Only UpgradeEquipment and OpenBox get a sub-type icon; any other sub-type leaves
        // sprite_type empty, which hides the icon and its background.
        switch (data._item_sub_type)
        {
            case fcE_ITEM_SUB_TYPE.UpgradeEquipment:
                sprite_type = AssetName.Ui_Global.SPRITE_ITEM_SUB_TYPE_MATERIAL;
                break;
            case fcE_ITEM_SUB_TYPE.OpenBox:
                sprite_type = AssetName.Ui_Global.SPRITE_ITEM_SUB_TYPE_OPENBOX;
                break;
        }

        fcUIUtil.SetActive(_imgTypeIcon, sprite_type != string.Empty);
        fcUIUtil.SetActive(_imgTypeIconBG, sprite_type != string.Empty);

        if (_imgTypeIcon && sprite_type != string.Empty)
        {
            _imgTypeIcon.sprite = fcResourceManager.Load<Sprite>(sprite_type, fcE_Preload_Type.None);
        }

        // Rebinding resets the menu state, so menu flags never carry over to new data.
        _isOpenMenu = false;
        for (int i = 0; i < _lstIsOpenMenu.Length; i++)
        {
            _lstIsOpenMenu[i] = false;
        }

    }

    public override void UpdateSelectStatus(bool isSelect)
    {
        base.UpdateSelectStatus(isSelect);

        fcUIUtil.SetActive(_goSelect, isSelect);
    }

    private void _OnHandleSelected()
    {
        var syncSpecific = fcE_SyncSpecific.Inventory_SelectItem;

        var syncSendInfo = new fcSyncSendInfo_Inventory_Click(syncSpecific, this);
        fcSyncSendInfoExtend.Notify(syncSendInfo);
    }

    public void ShowMenu()
    {
        if (!_isOpenMenu)
        {
            // Each flag needs a nonzero key; Open and GroupOpen both follow RandomBox, DropInfo
            // needs at least one reward place, and ShopTicket follows the ShopTicket type.
            _SetMenuOpen(fcE_MenuType.Open, (key != 0 && _itemType == fcE_ITEM_TYPE.RandomBox));
            _SetMenuOpen(fcE_MenuType.GroupOpen, (key != 0 && _itemType == fcE_ITEM_TYPE.RandomBox));
            _SetMenuOpen(fcE_MenuType.DropInfo, (key != 0 && _rewardPlaceInfoCount > 0));
            _SetMenuOpen(fcE_MenuType.ShopTicket, (key != 0 && _itemType == fcE_ITEM_TYPE.ShopTicket));

            // The open message goes out only if at least one button applies, but _isOpenMenu is
            // set either way, so another ShowMenu does nothing until CloseMenu.
            if (_IsOpenMenuButton())
            {
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenMaterial, (int)fcUI_InventoryPanel.fcE_Sub_Type.OpenItemSelectMenu, (object)this);
            }

            _isOpenMenu = true;
        }
    }

    public void CloseMenu()
    {
        // The close message is sent only when the menu was marked open, while the flags are
        // cleared in every case.
        if (_isOpenMenu)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenMaterial, (int)fcUI_InventoryPanel.fcE_Sub_Type.CloseItemSelectMenu);
        }

        for (int i = 0; i < _lstIsOpenMenu.Length; i++)
        {
            _lstIsOpenMenu[i] = false;
        }
        _isOpenMenu = false;
    }

    public void ToggleMenu()
    {
        if (!_isOpenMenu)
        {
            ShowMenu();
        }
        else
        {
            CloseMenu();
        }
    }

    private void _SetMenuOpen(fcE_MenuType type, bool active)
    {
        // Ignores types beyond the flag array.
        if(_lstIsOpenMenu.Length > (int)type)
        {
            _lstIsOpenMenu[(int)type] = active;
        }
    }

    private bool _IsOpenMenuButton()
    {
        for(int i = 0; i < _lstIsOpenMenu.Length; i++)
        {
            if(_lstIsOpenMenu[i])
            {
                return true;
            }
        }

        return false;
    }

    public override void Notify_Active(bool active)
    {
        // Activation toggles the menu; deactivation always closes it.
        if(active)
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
        var itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(key);
        // The menu is closed before rebind, which clears the open flag, so the close message still
        // goes out and a recycled item never shows another item's menu.
        CloseMenu();
        SetData(itemInfo);
    }




}
