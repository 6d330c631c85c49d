/*
 * Lists the unequipped equipment of one chosen type in a scroll view, labels each type filter with
 * its unequipped count, and keeps one listed item selected with its details in an info panel.
 * Filter toggles found under "Toggle_Filter" rewrite the one-hot _filterEquipmentType array and
 * rebuild the list through RefreshEquipmentDragList. The list is also rebuilt when the UI opens,
 * or when a Refresh message arrives while the panel is active. Selection is a list of bool flags
 * taken from the scroll rect's group item: GetSelectedEquipmentDragInfo reads it, SetSelectItem
 * rewrites it, and SelectEquipmentDragInfo ties it to the highlight, the info panel and the scroll
 * focus. Sync messages bound in Inner_Bind select items and update or reset the info panel.
 * _BindFunction opens or closes an item's menu and grows the content margin when the menu would
 * run past the content.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class fcUI_EquipmentPanel : fcUIBase, fcUI_ISubPanel
{
    [SerializeField] fcUI_EquipmentScrollRect _scrollRectEquipment = null;
    [SerializeField] fcUI_EquipmentItemInfoPanel _equipmentInfoPanel = null;
    [SerializeField] Text _txtEmptyEqupiment = null;

    /// <summary>
    /// Vertical gap: negated, it is the default content margin; added to the menu bottom, it is
    /// used to test whether an open menu overflows the content.
    /// </summary>
    const float SIZEGAP_SCROLLY = 50f;

    /// <summary>
    /// One-hot filter state indexed by EQUIPMENT_TYPE: only the type whose entry is 1 is listed,
    /// and index 0 starts active.
    /// </summary>
    int[] _filterEquipmentType = new int[(int)EQUIPMENT_TYPE.Count];
    /// <summary>
    /// Unequipped item count per type, counted over every type regardless of the filter so each
    /// filter label can show its own total.
    /// </summary>
    int[] _EquipmentTypeCount = new int[(int)EQUIPMENT_TYPE.Count];
    /// <summary>
    /// Label of each filter toggle, filled in _OnAwake and rewritten on each list refresh.
    /// </summary>
    Text[] _filterText = new Text[(int)EQUIPMENT_TYPE.Count];

    public enum fcE_Sub_Type
    {
        Refresh,
        OpenItemSelectMenu,
        CloseItemSelectMenu,
    }

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Slide_Hero_InvenEquipment;
        }
    }

    protected override void _OnAwake()
    {
        if(_txtEmptyEqupiment)
            _txtEmptyEqupiment.text = fcSingleton<fcGameText>.Instance.GetText("UI_Hero_EmptyEquipment", true);

        for(int loop = 0; loop < _filterEquipmentType.Length; ++loop)
            _filterEquipmentType[loop] = 0;

        // Type 0 is the starting filter, and its toggle is switched on below to match.
        _filterEquipmentType[0] = 1;

        GameObject objFilterParent = fcUIUtil.FindChild(this.gameObject, "Toggle_Filter");
        if (objFilterParent)
        {
            // Only the first three types get toggles; if no child named Filter_ plus the type
            // string is found, that type gets no toggle and no label.
            for (int loop = 0; loop < 3; ++loop)
            {
                EQUIPMENT_TYPE slotType = (EQUIPMENT_TYPE)loop;

                var toggleFilter = default(fcUIToggle);

                string strConvertSlotType = fcUIUtil.ConvertStringEquipmentType(slotType);
                fcUIUtil.FindComponent<fcUIToggle>(objFilterParent, string.Format("Filter_{0}", strConvertSlotType), ref toggleFilter, false);
                if (toggleFilter == null)
                    continue;

                // Copy of the loop variable so each listener keeps its own index; a listener
                // capturing loop directly would see the value left after the loop ends.
                int filterIndex = loop;

                _filterText[loop] = fcUIUtil.FindComponent<Text>(toggleFilter.gameObject, "Text");

                // isOn is set before the listener is added, so this initial state does not trigger
                // a refresh.
                toggleFilter.isOn = (_filterEquipmentType[loop] == 1) ? true : false;
                toggleFilter.onValueChanged.AddListener(delegate (bool isOn)
                {
                    _OnHandleChangeFilterEquipmentType(isOn, filterIndex);
                });
            }
        }
    }

    private void _OnHandleChangeFilterEquipmentType(bool isOn, int filterIndex)
    {
        // Only a toggle turning on changes the filter and refreshes; the off event of the
        // previously active toggle does nothing.
        if (isOn == false)
            return;

        for (int loop = 0; loop < _filterEquipmentType.Length; ++loop)
            _filterEquipmentType[loop] = 0;

        _filterEquipmentType[filterIndex] = 1;
        RefreshEquipmentDragList();
    }

    protected override void Inner_Bind()
    {
        base.Inner_Bind();

        // Each Bind here has a matching UnBind in Inner_UnBind with the same key and handler.
        Bind<fcSyncSendInfo_EquipmentItem_Click>(fcE_SyncSpecific.Equipment_SelectEquipment, this.OnHandle_EquipmentDragInfo);

        Bind<fcSyncSendInfo_EquipmentItem_Click>(fcE_SyncSpecific.Equipment_UpdateSelectedItemInfo, this.UpdateSelectedItemInfo);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Equipment_SelectReset, this.SelectItemReset);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Equipment_Refresh, this.SelectRefresh);
    }

    protected override void Inner_UnBind()
    {
        base.Inner_UnBind();

        UnBind<fcSyncSendInfo_EquipmentItem_Click>(fcE_SyncSpecific.Equipment_SelectEquipment, this.OnHandle_EquipmentDragInfo);

        UnBind<fcSyncSendInfo_EquipmentItem_Click>(fcE_SyncSpecific.Equipment_UpdateSelectedItemInfo, this.UpdateSelectedItemInfo);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Equipment_SelectReset, this.SelectItemReset);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Equipment_Refresh, this.SelectRefresh);
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);

        RefreshEquipmentDragList();
    }
    
    void OnHandle_EquipmentDragInfo(fcSyncSendInfo_EquipmentItem_Click send_info)
    {
        OnHandle_EquipmentDragInfo(send_info.equipItem);
    }

    /// <summary>
    /// Highlights the displayed item whose index matches equipItem, dims the others, then makes
    /// equipItem the current selection; a null equipItem counts as index 0 for the highlight pass.
    /// </summary>
    void OnHandle_EquipmentDragInfo(fcUI_ItemBase equipItem)
    {
        if (CheckEquipmentGroup() == false)
            return;

        // Info : 전달받은 EquipmentDragInfo의 SelectedIndex의 정보.
        int selectedIndex = (equipItem == null) ? 0 : equipItem.index;

        // Info : 현재 UI에서 SelectedIndex가 True인것만 세팅.
        var lstIsSelected = _scrollRectEquipment.GetGroupSelectedItemList();
        var lstEquipmentDragInfo = _scrollRectEquipment.GetGroupEquipmentDragItemList();

        // The highlight pass runs only when the index falls inside the flag list, e.g. index 5
        // with 4 flags skips it and goes straight to selection.
        if (lstIsSelected.Count > selectedIndex)
        {
            var equipmentDragInfo = lstEquipmentDragInfo.Find(delegate (fcUI_ItemBase item) {
                return item.index == selectedIndex;
            });

            // Info : 현재 SelectedIndex 정보가 UI에 표시되고 있는 Index인지 없다면 (다음, 이전 페이지..) Null값
            int findIndex = (equipmentDragInfo == null) ? -1 : equipmentDragInfo.index;

            // Info : UI에 표시되고 있는 Index가 SelectedIndex와 다르면 Active False.
            for (int loop = 0; loop < lstEquipmentDragInfo.Count; ++loop)
            {
                // When the selected index is not on screen, findIndex is -1 and this loop dims the
                // displayed items.
                if (findIndex != lstEquipmentDragInfo[loop].index)
                    lstEquipmentDragInfo[loop].Notify_Active(false);
            }

            if (equipmentDragInfo)
                equipmentDragInfo.Notify_Active(true);
        }
        
        SelectEquipmentDragInfo(equipItem);
    }

    /// <summary>
    /// Reapplies the stored selection to the displayed items: the item at the first true flag is
    /// selected and the others are dimmed; reset true dims them all without touching the flags.
    /// </summary>
    public void SetSelectEquipmentInfo(bool reset = false)
    {
        if (CheckEquipmentGroup() == false)
            return;

        var lstSelect = _scrollRectEquipment.GetGroupSelectedItemList();
        var lstEquipmentDragInfo = _scrollRectEquipment.GetGroupEquipmentDragItemList();

        // FindIndex gives -1 when no flag is set, so no displayed item matches and all are dimmed.
        int findIndex = lstSelect.FindIndex(delegate (bool item) {
            return item == true;
        });

        for (int loop = 0; loop < lstEquipmentDragInfo.Count; ++loop)
        {
            if (lstEquipmentDragInfo[loop].index == findIndex && !reset)
                SelectEquipmentDragInfo(lstEquipmentDragInfo[loop]);
            else
                lstEquipmentDragInfo[loop].Notify_Active(false);
        }
    }

    void SelectEquipmentDragInfo(fcUI_ItemBase dragInfo)
    {
        // The previous selection must be read before SetSelectItem rewrites the flags, because
        // GetSelectedEquipmentDragInfo finds it through those flags.
        var beforeDragInfo = GetSelectedEquipmentDragInfo();
        if (beforeDragInfo != dragInfo)
        {
            if (beforeDragInfo)
                beforeDragInfo.UpdateSelectStatus(false);

            // After this block beforeDragInfo always equals dragInfo, so the calls below act on
            // the new item.
            beforeDragInfo = dragInfo;
        }

        if (dragInfo != null)
        {
            SetSelectItem(dragInfo.index);

            // As the last sibling the item draws over its neighbours, so its selected look is not
            // covered.
            beforeDragInfo.gameObject.transform.SetAsLastSibling();
            beforeDragInfo.UpdateSelectStatus(true);

            UpdateSelectedItemInfo(dragInfo.serial_no);
            _scrollRectEquipment.SetFocusChildObject(dragInfo.gameObject);
        }
    }

    void UpdateSelectedItemInfo(fcSyncSendInfo_EquipmentItem_Click send_info)
    {
        UpdateSelectedItemInfo(send_info.equipItem.serial_no);
    }

    void SelectItemReset(fcSyncSendInfo_Basic send_info)
    {
        if(_equipmentInfoPanel)
            _equipmentInfoPanel.Reset();
    }

    /// <summary>
    /// Looks up the player's equipment entry by serial number and passes it to the info panel as
    /// returned.
    /// </summary>
    void UpdateSelectedItemInfo(UInt64 serial_no)
    {
        if (_equipmentInfoPanel)
        {
            var equipmentInfo = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(serial_no);
            _equipmentInfoPanel.SetData(equipmentInfo);
        }
    }

    void SelectRefresh(fcSyncSendInfo_Basic sendinfo)
    {
        if (_equipmentInfoPanel)
            _equipmentInfoPanel.RefreshInfo();
    }

    /// <summary>
    /// Rebuilds the list for the active filter and rewrites every filter label.
    /// </summary>
    public void RefreshEquipmentDragList()
    {
        // Any open item menu is closed first, even when the panel is inactive and the rebuild
        // below is skipped.
        _CloseMenuItem(null);

        if (this.gameObject.activeInHierarchy == false)
            return;

        if(_scrollRectEquipment)
        {
            var equipmentList = new List<EquipmentInfo>();

            // Info : 전체 슬롯 정보가 필요하기때문에 개별슬롯 별로 전체 개수를 초기화.
            for (int loop = 0; loop < 3; ++loop)
                _EquipmentTypeCount[loop] = 0;

            // Walks the player's whole equipment dictionary; an entry whose key has no equipment
            // data is skipped and neither counted nor listed.
            var enumEquipmentInfo = fcSingleton<fcPlayerInfo>.Instance.dicEquipmentList.GetEnumerator();
            bool isSuccess = enumEquipmentInfo.MoveNext();

            while (isSuccess)
            {

                var curEquipmentInfo = enumEquipmentInfo.Current.Value;

                var equipmentInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(curEquipmentInfo.key, fcE_DATAINFO_TYPE.Equipment);
                if (equipmentInfo == null)
                {
                    isSuccess = enumEquipmentInfo.MoveNext();
                    continue;
                }

                // Only entries with hero_no 0 are counted, and the counting covers every type
                // because it happens before the filter check below.
                if(curEquipmentInfo.hero_no == 0)
                    ++_EquipmentTypeCount[(int)equipmentInfo._equipmentType];

                // Info : 현재 필터가 해당 타입으로 필터링 되어있으면..
                if (_filterEquipmentType[(int)equipmentInfo._equipmentType] != 1)
                {
                    isSuccess = enumEquipmentInfo.MoveNext();
                    continue;
                }

                // The list likewise holds only hero_no 0 entries, and only of the filtered type.
                if (curEquipmentInfo.hero_no == 0)
                    equipmentList.Add(curEquipmentInfo);

                isSuccess = enumEquipmentInfo.MoveNext();
            }

            // For 7 counted items a label reads the localized slot name, a line break and (7/50).
            for (EQUIPMENT_TYPE equipmentType = EQUIPMENT_TYPE.Equipment_Weapon; (int)equipmentType < (int)EQUIPMENT_TYPE.Count; ++equipmentType)
            {
                string strSlotType = fcUIUtil.ConvertStringEquipmentType(equipmentType);

                _filterText[(int)equipmentType].text = string.Format("{0}\n({1}/{2})",
                    fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_EquipmentSlotType{0}", strSlotType), true), 
                    _EquipmentTypeCount[(int)equipmentType],
                    50);
            }

            // The scroll position is reset before the group item is rebuilt from the filtered
            // list.
            _scrollRectEquipment.ResetMovePosition();
            _scrollRectEquipment.ownedEquipmentGroupItem.RefreshOwnedInventoryItem(equipmentList, _scrollRectEquipment, false);

			if (_txtEmptyEqupiment)
				_txtEmptyEqupiment.gameObject.SetActive (equipmentList.Count == 0);

            // Restores the default content margin after the rebuild.
            _SetPanelSizeByOpenMenu(false, 0f);
        }
    }

    /// <summary>
    /// Sets the content margin, menuHeight while a menu is open and -SIZEGAP_SCROLLY otherwise,
    /// then resizes the content for the group's maxCount items, passing isUpdateGroupItem on to the
    /// resize.
    /// </summary>
    void _SetPanelSizeByOpenMenu(bool isMenuOpen, float menuHeight, bool isUpdateGroupItem = true)
    {
        if(_scrollRectEquipment)
        {
            _scrollRectEquipment.contentMarginHeight = (isMenuOpen == true ? menuHeight : -SIZEGAP_SCROLLY);
            _scrollRectEquipment.UpdateContentObjectSize(_scrollRectEquipment.ownedEquipmentGroupItem, _scrollRectEquipment.ownedEquipmentGroupItem.maxCount, 1f, isUpdateGroupItem);
        }
    }

    /// <summary>
    /// Returns the displayed item whose index equals the first true flag, or null when no flag is
    /// set or that item is not displayed.
    /// </summary>
    fcUI_ItemBase GetSelectedEquipmentDragInfo()
    {
        if (CheckEquipmentGroup() == false)
            return null;

        var lstSelect = _scrollRectEquipment.GetGroupSelectedItemList();
        var lstEquipmentDragInfo = _scrollRectEquipment.GetGroupEquipmentDragItemList();

        int findIndex = lstSelect.FindIndex(delegate (bool item) {
            return item == true;
        });

        return lstEquipmentDragInfo.Find(delegate (fcUI_ItemBase item)
        {
            return item.index == findIndex;
        });
    }

    /// <summary>
    /// Sets the flag at selectedIndex and clears all others, so an index outside the list clears
    /// every flag. The flags are the list the scroll rect returns, which is the group item's
    /// lstSelectedItem.
    /// </summary>
    void SetSelectItem(int selectedIndex)
    {
        if (CheckEquipmentGroup() == false)
            return;

        var lstIsSelected = _scrollRectEquipment.GetGroupSelectedItemList();

        // Info : 현재 인덱스만 IsSelected 세팅.
        for (int loop = 0; loop < lstIsSelected.Count; ++loop)
            lstIsSelected[loop] = (loop == selectedIndex ? true : false);
    }

    /// <summary>
    /// Both the scroll rect and its group item must exist before any selection list is read.
    /// </summary>
    bool CheckEquipmentGroup()
    {
        if (_scrollRectEquipment == null)
            return false;

        if (_scrollRectEquipment.ownedEquipmentGroupItem == null)
            return false;

        return true;
    }

    /// <summary>
    /// A refresh passes a null item here.
    /// </summary>
    void _CloseMenuItem(fcUI_EquipmentItem equipmentItem)
    {
        if(_scrollRectEquipment.ownedEquipmentGroupItem)
            _scrollRectEquipment.ownedEquipmentGroupItem.CloseEquipmentMenu(equipmentItem);
    }

    #region Sub Panel Interface
    public void Enter()
    {
        return;
    }

    /// <summary>
    /// Leaving this tab sends the main slide view back to its first tab for this panel's UI type.
    /// </summary>
    public void Leave()
    {
        fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(p_ui_type);
    }

    public void SlideCompletion()
    {
        return;
    }
    #endregion

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.Refresh:
                {
                    // Refresh is ignored while the panel itself is inactive.
                    if (IsActiveSelf == true)
                        RefreshEquipmentDragList();
                }
                break;

            case fcE_Sub_Type.OpenItemSelectMenu:
                {
                    // OpenItemSelectMenu expects an fcUI_EquipmentItem in _data_object.
                    var item = ui_info._data_object as fcUI_EquipmentItem;

                    bool isResized = item.openMenuCount > 0;
                    if (isResized)
                    {
                        // menuHeight is how far the opened menu plus the gap reaches past the
                        // content: an item at y -400 with a 200 menu and 600 content gives
                        // 400+200+50-600 = 50, so the margin becomes 50; with 700 content it is
                        // -50 and nothing resizes.
                        float menuHeight = Mathf.Abs(item.rectTransform.anchoredPosition.y) + item.preferredOpenMenuHeight + SIZEGAP_SCROLLY - _scrollRectEquipment.content.sizeDelta.y;
                        isResized = menuHeight > 0;
                        if (isResized)
                            _SetPanelSizeByOpenMenu(true, menuHeight, false);
                    }

                    // The content grows before the menu opens, and the scroll to rate 1 comes
                    // after it.
                    if (_scrollRectEquipment.ownedEquipmentGroupItem)
                        _scrollRectEquipment.ownedEquipmentGroupItem.OpenEquipmentMenu(item);

                    if (isResized)
                        _scrollRectEquipment.SetAutoScrollRate(1f, false);
                }
                break;

            case fcE_Sub_Type.CloseItemSelectMenu:
                {
                    var item = ui_info._data_object as fcUI_EquipmentItem;

                    _CloseMenuItem(item);

                    // Closing restores the default margin without updating the group items.
                    _SetPanelSizeByOpenMenu(false, 0f, false);
                }
                break;
        }
    }
}
