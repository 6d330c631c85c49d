/*
 * Shows the player's unequipped jewels in a scroll list filtered to one of four jewel types, and
 * shows details for the selected jewel. Awake fills the tab labels and wires each type toggle to a
 * one-hot filter array. Opening the panel, a Refresh message or a filter change rebuilds the list
 * through RefreshJewelDragList. Selection lives in the group item's bool list and is kept in step
 * with each item's active and select state, and the info panel is filled from the selected jewel's
 * serial number. Open and close menu messages grow the scroll content margin so an item's opened
 * menu fits, then shrink it back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class fcUI_JewelPanel : fcUIBase, fcUI_ISubPanel
{
    public enum fcE_Sub_Type
    {
        Refresh,
        OpenSelectMenu,
        CloseSelectMenu,
    }

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Slide_Hero_InvenJewel; } }

    [SerializeField]
    fcUI_JewelScrollRect _scrollRectJewel;

    [SerializeField]
    fcUI_JewelInfoPanel _jewelInfoPanel;
    [SerializeField]
    Text _txtEmptyjewel;

    /// <summary>
    /// One-hot filter indexed by jewel type minus one: the single entry set to 1 is the type shown,
    /// and all others are 0.
    /// </summary>
    int[] _filterjewelType = new int[4];
    /// <summary>
    /// Per-type count of jewels with no costume key. It is rebuilt on every refresh and shown in
    /// every tab label, whatever the filter.
    /// </summary>
    int[] _jewelTypeCount = new int[4];
    Text[] _filterText = new Text[4];

    /// <summary>
    /// In the closed state the content margin is minus this gap; an opened menu also adds it to the
    /// height it needs.
    /// </summary>
    const float SIZEGAP_SCROLLY = 50.0f;

    protected override void _OnAwake()
    {
        if(_txtEmptyjewel)
        {
            _txtEmptyjewel.text = fcSingleton<fcGameText>.Instance.GetText("UI_Hero_EmptyJewel");
        }

        for(int i = 0; i < _filterjewelType.Length; ++i)
        {
            _filterjewelType[i] = 0;
        }
        // The first type tab starts selected.
        _filterjewelType[0] = 1;

        GameObject filterRoot = fcUIUtil.FindChild(gameObject, "Toggle_Filter");
        if (filterRoot)
        {
            for (int i = 0; i < 4; ++i)
            {
                // Toggle i is matched to jewel type i+1, so the filter index equals the type value
                // minus one.
                JewelType type = (JewelType)(i + 1);
                fcUIToggle button = null;
                fcUIUtil.FindComponent(filterRoot, string.Format("Filter_{0}", type), ref button);
                if (button == null)
                    continue;

                // Copied so each listener keeps its own index rather than the shared loop
                // variable.
                int typeIndex = i;
                _filterText[i] = fcUIUtil.FindComponent<Text>(button.gameObject, "Text");
                button.isOn = (_filterjewelType[i] == 1) ? true : false;
                button.onValueChanged.AddListener((bool isOn) =>
                {
                    _OnHandleChangeFilterEquipmentType(isOn, typeIndex);
                });
            }
        }

        // Labels are set here without counts; RefreshJewelDragList later rewrites them with
        // counts.
        for(JewelType type = JewelType.None; (int)type < 4;++type)
        {
            _filterText[(int)type].text = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_JewelType_{0}", (JewelType)(type + 1)));
        }
    }

    void _OnHandleChangeFilterEquipmentType(bool isOn, int filterIndex)
    {
        // Only the toggle being turned on changes the filter; an off event is ignored.
        if (!isOn)
            return;

        for (int i = 0; i < _filterjewelType.Length; ++i)
        {
            _filterjewelType[i] = 0;
        }
        _filterjewelType[filterIndex] = 1;

        RefreshJewelDragList();
    }

    protected override void Inner_Bind()
    {
        base.Inner_Bind();

        Bind<fcSyncSendInfo_JewelItem_Click>(fcE_SyncSpecific.Jewel_SelectJewel, OnHandle_JewelDragInfo);
        Bind<fcSyncSendInfo_JewelItem_Click>(fcE_SyncSpecific.Jewel_UpdateSelectedItemInfo, UpdateSelectedItemInfo);
    }

    protected override void Inner_UnBind()
    {
        base.Inner_UnBind();

        UnBind<fcSyncSendInfo_JewelItem_Click>(fcE_SyncSpecific.Jewel_SelectJewel, OnHandle_JewelDragInfo);
        UnBind<fcSyncSendInfo_JewelItem_Click>(fcE_SyncSpecific.Jewel_UpdateSelectedItemInfo, UpdateSelectedItemInfo);
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);
        RefreshJewelDragList();
    }


    void OnHandle_JewelDragInfo(fcSyncSendInfo_JewelItem_Click send_info)
    {
        OnHandle_JewelDragInfo(send_info.p_JewelItem);
    }

    void OnHandle_JewelDragInfo(fcUI_ItemBase equipItem)
    {
        if (!CheckEquipmentGroup())
            return;

        // A null item falls back to index 0.
        int selectedIndex = (equipItem == null) ? 0 : equipItem.index;
        List<bool> lstSelectedItem = _scrollRectJewel.GetGroupSelectedItemList();

        List<fcUI_ItemBase> lstEquipmentDragInfo = _scrollRectJewel.GetGroupJewelDragItemList(); ;
        // Items are re-highlighted only when the selection list has an entry for this index; the
        // selection below runs either way.
        if (lstSelectedItem.Count > selectedIndex)
        {
            fcUI_ItemBase findItem = lstEquipmentDragInfo.Find((item) => item.index == selectedIndex);
            // When no item has that index the result is -1, so the loop deactivates every item.
            int selectedefinditemindex = (findItem == null) ? -1 : findItem.index;
            for (int i = 0; i < lstEquipmentDragInfo.Count; i++)
            {
                if (selectedefinditemindex != lstEquipmentDragInfo[i].index)
                {
                    lstEquipmentDragInfo[i].Notify_Active(false);
                }
            }
            if (findItem)
            {
                findItem.Notify_Active(true);
            }
        }

        SelectEquipmentDragInfo(equipItem);
    }

    public void SetSelectEquipmentInfo(bool reset = false)
    {
        if (!CheckEquipmentGroup())
            return;

        List<bool> lstSelectedItem = _scrollRectJewel.GetGroupSelectedItemList();
        List<fcUI_ItemBase> lstEquipmentDragInfo = _scrollRectJewel.GetGroupJewelDragItemList(); ;
        // FindIndex gives -1 when no entry is true, so no item matches and every item is
        // deactivated; with reset set, every item is deactivated, including the selected one.
        int selectedIndex = lstSelectedItem.FindIndex((item) => { bool is_selected = true; return item == is_selected; });
        for (int i = 0; i < lstEquipmentDragInfo.Count; i++)
        {
            if ((lstEquipmentDragInfo[i].index == selectedIndex) && (!reset))
            {
                SelectEquipmentDragInfo(lstEquipmentDragInfo[i]);
            }
            else
            {
                lstEquipmentDragInfo[i].Notify_Active(false);
            }
        }
    }



    void SelectEquipmentDragInfo(fcUI_ItemBase dragInfo)
    {
        // The previous selection is derived from the bool list, so it must be read before
        // SetSelectItem overwrites that list.
        fcUI_ItemBase oldDragInfo = GetSelectedEquipmentDragInfo();

        if (oldDragInfo != dragInfo)
        {
            if (oldDragInfo)
                oldDragInfo.UpdateSelectStatus(false);

            oldDragInfo = dragInfo;
        }

        if (dragInfo != null)
        {
            SetSelectItem(dragInfo.index);

            // At this point oldDragInfo is the same object as dragInfo; moving it to the last
            // sibling draws it above its neighbours.
            oldDragInfo.gameObject.transform.SetAsLastSibling();
            oldDragInfo.UpdateSelectStatus(true);
            UpdateSelectedItemInfo(dragInfo.serial_no);
            // Passing false asks for an animated scroll rather than an immediate jump.
            _scrollRectJewel.SetFocusChildObject(dragInfo.gameObject, false);
        }
    }

    private void UpdateSelectedItemInfo(fcSyncSendInfo_JewelItem_Click send_info)
    {
        UpdateSelectedItemInfo(send_info.p_JewelItem.serial_no);
    }

    private void SelectItemReset(fcSyncSendInfo_Basic send_info)
    {
        if (_jewelInfoPanel)
        {
            _jewelInfoPanel.Reset();
        }
    }

    private void UpdateSelectedItemInfo(ulong serial_no)
    {
        if (_jewelInfoPanel)
        {
            _jewelInfoPanel.SetData(fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(serial_no));
        }
    }

    public void RefreshJewelDragList()
    {
        _CloseMenuItem(null);
        // An inactive panel keeps its old list; opening the panel or a Refresh message rebuilds it
        // later.
        if (gameObject.activeInHierarchy == false)
            return;

        if (_jewelInfoPanel)
        {
            _jewelInfoPanel.Reset();
        }

        List<fcJewelInfo> listJewelInfo = new List<fcJewelInfo>();

        if (_scrollRectJewel)
        {
			for(int i = 0; i < 4; ++i)
			{
				_jewelTypeCount[i] = 0;
			}

            foreach (fcJewelInfo jewelInfo in fcSingleton<fcPlayerInfo>.Instance.p_DicJewelInfo.Values)
            {
                if (jewelInfo.p_CurrentCostumeKey == 0)
                {
					// _jewel_type must be 1 to 4, because after subtracting one it indexes
					// four-slot arrays.
					_jewelTypeCount[(int)jewelInfo.JewelData._jewel_type - 1]++;
				}

                // Counting comes before this filter, so jewels of hidden types still count toward
                // their own tab.
                if(_filterjewelType[(int)jewelInfo.JewelData._jewel_type - 1] != 1)
                {
                    continue ;
                }

                if (jewelInfo.p_CurrentCostumeKey == 0)
                {
                    listJewelInfo.Add(jewelInfo);
                }
            }

            for (JewelType type = JewelType.None; (int)type < 4; ++type)
            {
                _filterText[(int)type].text = string.Format("{0}\n({1}/{2})", fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_JewelType_{0}", (JewelType)(type + 1))), _jewelTypeCount[(int)type], 100);
            }

            _scrollRectJewel.ResetMovePosition();
            _scrollRectJewel.ownedJewelGroupItem.RefreshOwnedInventoryItem(listJewelInfo, _scrollRectJewel, false);
        }

        if (_txtEmptyjewel)
        {
            _txtEmptyjewel.gameObject.SetActive(listJewelInfo.Count == 0);
        }
        // Restores the closed-menu margin, since any open menu was closed at the start.
        _SetPanelSizeByOpenMenu(false, 0.0f);
    }

    void _SetPanelSizeByOpenMenu(bool isMenuOpen, float menuHeight, bool isUpdateGroupItem = true)
    {
        if (_scrollRectJewel)
        {
            // When a menu is open the margin is the extra height it needs; when closed, the
            // content is SIZEGAP_SCROLLY shorter.
            _scrollRectJewel.contentMarginHeight = isMenuOpen ? menuHeight : -SIZEGAP_SCROLLY;
            _scrollRectJewel.UpdateContentObjectSize(_scrollRectJewel.ownedJewelGroupItem, _scrollRectJewel.ownedJewelGroupItem.maxCount, 1.0f, isUpdateGroupItem);
        }
    }
        
    fcUI_ItemBase GetSelectedEquipmentDragInfo()
    {
        if (!CheckEquipmentGroup())
            return null;

        List<bool> lstSelectedItem = _scrollRectJewel.GetGroupSelectedItemList();
        List<fcUI_ItemBase> lstEquipmentDragInfo = _scrollRectJewel.GetGroupJewelDragItemList();

        int selectedIndex = lstSelectedItem.FindIndex((item) => { bool is_selected = true; return item == is_selected; });
        return lstEquipmentDragInfo.Find((item) => item.index == selectedIndex);
    }

    void SetSelectItem(int selectedIndex)
    {
        if (!CheckEquipmentGroup())
            return;

        List<bool> lstSelectedItem = _scrollRectJewel.GetGroupSelectedItemList();
        for (int i = 0; i < lstSelectedItem.Count; i++)
        {
            lstSelectedItem[i] = (i == selectedIndex) ? true : false;
        }
    }

    /// <summary>
    /// Guard for the selection methods, so they do nothing until the scroll rect and its group item
    /// exist.
    /// </summary>
    bool CheckEquipmentGroup()
    {
        if (_scrollRectJewel == null)
            return false;
        if (_scrollRectJewel.ownedJewelGroupItem == null)
            return false;

        return true;
    }

    void _CloseMenuItem(fcUI_JewelItem jewelItem)
    {
        if (_scrollRectJewel.ownedJewelGroupItem)
        {
            _scrollRectJewel.ownedJewelGroupItem.CloseMenu(jewelItem);
        }
    }

    public void Enter()
    {
    }

    public void Leave()
    {
        // Leaving the slide sends the main slide view back to its first tab for this UI type.
        fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(p_ui_type);
    }
    public void SlideCompletion()
    {

    }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.Refresh:
                if (IsActiveSelf)
                {
                    RefreshJewelDragList();
                }
                break;
            case fcE_Sub_Type.OpenSelectMenu:
                {
                    fcUI_JewelItem item = ui_info._data_object as fcUI_JewelItem;
                    // Resizing is considered only when the item has menu entries.
                    bool resize = item.openMenuCount > 0;
                    if (resize)
                    {
                        // The extra height is the item's depth plus its opened menu height plus
                        // the gap, minus the current content height. For example, y = -400, a menu
                        // of 200, a gap of 50 and content of 600 give 50, so the margin becomes
                        // 50; a result of zero or less leaves the size alone.
                        float preferredSize = Mathf.Abs(item.rectTransform.anchoredPosition.y) + item.preferredOpenMenuHeight + SIZEGAP_SCROLLY - _scrollRectJewel.content.sizeDelta.y;
                        resize = preferredSize > 0.0f;
                        if (resize)
                        {
                            // Passes false for isUpdateGroupItem, whereas the close path passes
                            // true.
                            _SetPanelSizeByOpenMenu(true, preferredSize, false);
                        }
                    }

                    if (_scrollRectJewel.ownedJewelGroupItem)
                    {
                        _scrollRectJewel.ownedJewelGroupItem.OpenMenu(item);
                    }

                    if(resize)
                    {
                        // After the content grows, the view scrolls to the end (rate 1) so the
                        // opened menu is in view.
                        _scrollRectJewel.SetAutoScrollRate(1.0f, false);
                    }
                }
                break;
            case fcE_Sub_Type.CloseSelectMenu:
                {
                    fcUI_JewelItem item = ui_info._data_object as fcUI_JewelItem;
                    _CloseMenuItem(item);
                    _SetPanelSizeByOpenMenu(false, 0.0f, true);
                }
                break;
        }
    }
}
