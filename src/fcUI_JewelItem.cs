/*
 * A single jewel cell in a list that shows a grade frame, a slot icon and the holder's name, and
 * keeps a small per-cell action menu. A click only sends a select notification; the selected state
 * is shown when UpdateSelectStatus or SetData_Jewel is called. The menu state is a flag array over
 * Upgrade, Decomposition and DropInfo. ShowMenu decides which entries appear and tells the
 * inventory slide, CloseMenu clears the flags, and the height properties let a list make room for
 * the open entries. Binding data through SetData closes any open menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_JewelItem : fcUI_ItemBase
{
    public enum fcE_MenuType
    {
        Upgrade,
        Decomposition,
        DropInfo,

        Count
    }

    /// <summary>
    /// Height in pixels that each open menu entry adds.
    /// </summary>
    private const int MENUSIZE_Y = 81;

    [SerializeField]
    private Image       _imgGrade;          //장비 아이템 등급 프레임

    [SerializeField]
    private GameObject  _goSelect;          //장신구 아이템 선택 프레임

    [SerializeField]
    private GameObject  _goNewTag;          //장신구 아이템 New 표시

    [SerializeField]
    private Image       _imgSlotType;       //장신구 타입 아이콘

    [SerializeField]
    private Image       _nameBG;            // 장신구 보유자 시 배경

    [SerializeField]
    private Text        _heroName;          // 장신구 보유중인 용병 이름

    private int _rewardPlaceInfoCount;

    private fcJewelInfo                         _jewelInfo;                         //장신구 데이터
    public fcJewelInfo                          jewlInfo { get { return _jewelInfo; } }

    private bool _isOpenMenu;
    private fcE_ITEM_TYPE                       _itemType = fcE_ITEM_TYPE.Count;

    private bool[]          _lstIsOpenMenu      = new bool[(int)fcE_MenuType.Count];        //해당메뉴가 열렸는지 체크

    /// <summary>
    /// Row height plus the open menu height. A row 120 tall with two entries open gives 120 + 2 ×
    /// 81 = 282.
    /// </summary>
    public float preferredHeight
    {
        get
        {
            return this.rectTransform.rect.height + this.preferredOpenMenuHeight;
        }
    }

    public float preferredOpenMenuHeight
    {
        get
        {
            var height = 0f;
            for (var i = 0; i < this._lstIsOpenMenu.Length; ++i)
            {
                if (this._lstIsOpenMenu[i])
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
            var count = 0;
            for (var i = 0; i < this._lstIsOpenMenu.Length; ++i)
            {
                if (this._lstIsOpenMenu[i])
                {
                    count++;
                }
            }
            return count;
        }
    }

    //----------------------------------------------------------------
    public bool[] lstIsOpenMenu { get{ return _lstIsOpenMenu; } }







    //------------------------------------------------------------------------------------------------------------------
    protected override void _OnAwake()
    {
        base._OnAwake();

        // The object must carry a button. Its click sends a select notification rather than
        // selecting the cell directly.
        fcUIButton btn = this.gameObject.GetComponent<fcUIButton>();
        btn.onClick.AddListener(_OnHandleSelected);
        btn.soundNamePressRelease = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.COMMON_CONTENTS_SELECT);

        // The cell starts unselected.
        UpdateSelectStatus(false);
    }



    //------------------------------------------------------------------------------------------------------------------
    public override void SetData_Jewel(fcJewelInfo Jewelinfo, bool isNotify)
    {
        SetData(Jewelinfo);

        // When isNotify is true, the cell announces itself as the selected jewel and shows its
        // select frame; otherwise the frame is hidden.
        if (isNotify == true)
        {
            fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_JewelItem_Click( fcE_SyncSpecific.Jewel_UpdateSelectedItemInfo, this ) );
        }
        UpdateSelectStatus(isNotify);
    }
    //------------------------------------------------------------------------------------------------------------------
    public void SetData(fcJewelInfo info)
    {
        // A null input leaves the previous jewel and its display unchanged.
        if (info == null)
        {
            return;
        }

        _jewelInfo = info;

        base.SetData(_jewelInfo.p_Jewel_serial_no, fcE_DATAINFO_TYPE.Jewel);

        if (_imgGrade)
        {
            _imgGrade.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetItemGradeSpriteName(_jewelInfo.p_Grade));
        }

        _imgSlotType.sprite = _jewelInfo.p_JewelSlotIcon;

        // A HeroKey of 0 means no holder, so the name background is hidden and the name text is
        // not touched.
        _nameBG.gameObject.SetActive(_jewelInfo.p_HeroKey != 0);

        if (_jewelInfo.p_HeroKey != 0)
        {
            fcDataInfoHero hHero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_jewelInfo.p_HeroKey, fcE_DATAINFO_TYPE.Hero);
            _heroName.text = hHero._name;
        }

		// Any open menu is closed because it was opened for the earlier data.
		CloseMenu();
    }


    //------------------------------------------------------------------------------------------------------------------
    private void _SetData(fcDataInfoItem data, int amount)
    {
        this._itemType              = data._itemType;
        this._rewardPlaceInfoCount  = data.rewardPlaceInfoCount;
    }

    //------------------------------------------------------------------------------------------------------------------
    public override void UpdateSelectStatus(bool isSelect)
    {
        base.UpdateSelectStatus(isSelect);
    
        fcUIUtil.SetActive(_goSelect, isSelect);
    }

    //------------------------------------------------------------------------------------------------------------------
    private void _OnHandleSelected()
    {
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_JewelItem_Click(fcE_SyncSpecific.Jewel_SelectJewel, this));
    }   
    //------------------------------------------------------------------------------------------------------------------
    private void _OnHandleClickedMenu(string strMenu)
    {
        // The menu strings match the enum names, and every case ends by closing the menu. DropInfo
        // opens the reward place popup for the jewel's data, Decomposition focuses the break-jewel
        // slide, and Upgrade opens the upgrade popup with this jewel.
        switch (strMenu)
        {
        case "DropInfo":
            fcUI_RewardPlacePopup.RewardPlaceInfo RewardInfo = new fcUI_RewardPlacePopup.RewardPlaceInfo();
            RewardInfo._target_type = fcUI_Define.UI_RewardPlace.RewardTargetType.Jewel;
            RewardInfo._target_value = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoJewel>(this.jewlInfo.JewelData._key, fcE_DATAINFO_TYPE.Jewel);

            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_RewardPlace, RewardInfo, fcE_Canvas_SortOrder.Popup);
            break;
        case "Decomposition":
            fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Npc_BreakJewel);
            break;
        case "Upgrade":
            {
                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_JewelryUpgradePopup, _jewelInfo, fcE_Canvas_SortOrder.Popup);
            }
            break;
        }

        CloseMenu();
    }

    public void ShowMenu()
    {
        if( _isOpenMenu == false )
        {
            // Decomposition needs a nonzero key. Upgrade also needs a grade below Grade7, and
            // DropInfo needs at least one reward place entry.
            _SetMenuOpen(fcE_MenuType.Decomposition,    key != 0 );
            _SetMenuOpen(fcE_MenuType.Upgrade,          key != 0 && _jewelInfo.p_Grade < ITEM_GRADE_TYPE.Grade7);
            _SetMenuOpen(fcE_MenuType.DropInfo,         jewlInfo.JewelData.p_rewardPlaceInfoCount > 0);

            // OpenSelectMenu tells the inventory slide a menu opened for this cell, and CloseSelectMenu
            // tells it the menu closed. This is sent only when the state changes.
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenJewel, (int)fcUI_JewelPanel.fcE_Sub_Type.OpenSelectMenu, (object)this);

            // Set after the message, so repeated calls don't send it again.
            _isOpenMenu = true;
        }
    }

    public void CloseMenu()
    {
        // Only an open menu sends the close message, but the flags are cleared either way.
        if(_isOpenMenu == true )
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenJewel, (int)fcUI_JewelPanel.fcE_Sub_Type.CloseSelectMenu, (object)this);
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

    public override void Notify_Active(bool active)
    {
        // True toggles the menu and false always closes it; the group refresh passes false to
        // close menus on reused cells.
        if (active)
        {
            ToggleMenu();
        }
        else
        {
            CloseMenu();
        }
    }

    #region Get/Set
    private void _SetMenuOpen(fcE_MenuType type, bool active)
    {
        // Types outside the flag array are ignored.
        if( _lstIsOpenMenu.Length > (int)type)
        {
            _lstIsOpenMenu[(int)type] = active;
        }
    }
    #endregion

    public override void UpdateItem( ulong key)
    {
        // A recycled cell is bound by looking up the player's current jewel from the serial
        // number. If none is found, SetData keeps the old display.
        fcJewelInfo kinfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(key);
        SetData(kinfo);
        CloseMenu();
    }
}
