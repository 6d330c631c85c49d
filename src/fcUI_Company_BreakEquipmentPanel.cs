/*
 * Drives a panel where the player picks equipment not assigned to a hero (hero_no zero) and breaks
 * it down. The inventory list is rebuilt from the player's equipment, filtered by three
 * equipment-type toggles. Picking an entry fills one of ten pooled preview slots and records its
 * serial number in _breakEquipments; an entry can be picked by a click message, by a direct-select
 * message carrying a serial, or by a rarity shortcut. The break button copies that list into
 * _requestBreakEquipments and sends it, asking for confirmation first if any item is enhanced.
 * Server replies arrive through _BindFunction: a zero result starts the break animation, which
 * waits for a separate reward message before resetting the selection, refreshing the list and
 * showing the rewards.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class fcUI_Company_BreakEquipmentPanel : fcUIBase, fcUI_ISubPanel
{
    /// <summary>
    /// Values are cast from ui_info._sub_type in _BindFunction, so their order sets the numbers:
    /// BreakEquipment is 0 and BreakEquipmentReward is 1.
    /// </summary>
    public enum fcE_Sub_Type
    {
        BreakEquipment,
        BreakEquipmentReward,
    }
    
    /// <summary>
    /// Ten pooled preview slots built in _OnAwake. A slot whose serial_no is 0 counts as free, so
    /// at most ten items can be selected at once.
    /// </summary>
    private List<fcUI_Company_BreakEquipmentItem> _lstSelectEquipment = new List<fcUI_Company_BreakEquipmentItem>();
    [SerializeField]
    private GameObject _goEquipmentPosition;
    /// <summary>
    /// One entry per equipment type, indexed by (int)EQUIPMENT_TYPE. The toggle handler writes 1 or
    /// 0, while RefreshUI compares against fcE_Toggle_State.ON, so ON and 1 must agree.
    /// </summary>
    private int[] _filterEquipmentType = new int[3];

    /// <summary>
    /// The slot filled most recently. Picking an item that already has a slot deselects it only
    /// while this is set, and removing this slot passes the role on to another selected item.
    /// </summary>
    private fcUI_Company_BreakEquipmentItem _lastSelectedEquipment = null;

    [SerializeField]
    private GameObject _goTooltipAnchor;
    [SerializeField]
    private Text _txtEquipmentName;
    [SerializeField]
    private fcUIButton _btnDiscomposition;
    [SerializeField]
    private fcUIButton _btnPreviewReward;
    [SerializeField]
    private fcUI_Company_BreakEquipmentScrollRect _equipmentScrollRect;
    [SerializeField]
    private List<fcUIButton> _select_rarity_btn = new List<fcUIButton>();
    /// <summary>
    /// Set when a successful break result arrives and cleared when _BreakAnimation finishes.
    /// </summary>
    private bool _breakAnimationOn = false;
    /// <summary>
    /// Set by the reward message, which can arrive before or during the animation; _BreakAnimation
    /// polls it every frame.
    /// </summary>
    private bool _receiveReward = false;
    /// <summary>
    /// Selected serial numbers in selection order, kept free of duplicates by _AddBreakEquipmentNo.
    /// Both buttons are interactable only while this list is non-empty.
    /// </summary>
    private List<ulong> _breakEquipments = new List<ulong>();
    /// <summary>
    /// Snapshot passed by ref to BreakEquipmentReq. While it holds entries,
    /// _OnHandle_BreakEquipmentReq returns at once. Cancelling the confirmation empties it again.
    /// </summary>
    private List<ulong> _requestBreakEquipments = new List<ulong>();
    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Slide_Npc_BreakEquipment; }
    }

    public bool p_BreakAnimationOn
    {
        get
        {
            return _breakAnimationOn;
        }
    }
    
    protected override void _OnAwake()
    {
        for ( int i = 0; i < _filterEquipmentType.Length; ++i )
        {
            if ( i == 3 )
            {
                _filterEquipmentType[i] = (int)fcE_Toggle_State.OFF;
            }
            else
            {
                _filterEquipmentType[i] = (int)fcE_Toggle_State.ON;
            }
        }

        if (_goEquipmentPosition != null)
        {
            GridLayoutGroup grid = _goEquipmentPosition.GetComponent<GridLayoutGroup>();

            // The pool size of ten is what caps the selection, because every pick needs a slot
            // with serial_no 0.
            for (int i = 0; i < 10; ++i)
            {
                GameObject uiObj = null;
                fcUIUtil.CreateUIInstanceObject(out uiObj, fcResourceManager.LoadPrefab(AssetName.Prefab.BREAK_EQUIPMENT_ITEM), _goEquipmentPosition, string.Empty);

                fcUI_Company_BreakEquipmentItem breakItem = fcUIUtil.CreateComponent<fcUI_Company_BreakEquipmentItem>(uiObj);

                breakItem.p_isSelectedBreakEquipment = true;
                breakItem.AttachToolTip(_goTooltipAnchor);
                // Grid의 Scale값에 맞춰서 생산되는 것을 조정한다.
                // 고려해야할 것이 꽤 많았다.
                // Pivot 값에 따라서 위치가 달라진다던가, unanchored의 경우에는 부모의 position을 기준으로 한다던가..
                // 여러 요소가 개입되어 적절하지 않다 생각되어서 단순하게 LocalScale 조정하는 용도로만 사용..
                if (grid != null)
                {
                    fcUIUtil.SetLocalScale(breakItem.rectTransform, grid.cellSize);

                }
                else
                {
                    breakItem.rectTransform.localScale = Vector3.one;
                }
                // Slots stay hidden until a pick fills them; ResetSelectInput hides them again.
                fcUIUtil.SetActive(breakItem, false);

                _lstSelectEquipment.Add(breakItem);
            }
        }

        GameObject goToggleFilter = fcUIUtil.FindChild(gameObject, "Toggle_Filter");
        if (goToggleFilter != null)
        {
            for (int i = 0; i < 3; ++i)
            {
                EQUIPMENT_TYPE type = (EQUIPMENT_TYPE)i;
                fcUIToggle filter = null;
                string typeUIName = fcUIUtil.ConvertStringEquipmentType(type);
                // Each toggle is looked up by a child name built from the converted type string. A
                // missing toggle is skipped, and that filter keeps its default.
                fcUIUtil.FindComponent(goToggleFilter, string.Format("Filter_{0}", typeUIName), ref filter, false);

                if (filter == null)
                {
                    continue;
                }
                // Copied so each listener captures its own index. A C# for loop variable is shared
                // across iterations, so the lambdas would otherwise all see 3.
                int iIndex = i;
                fcUIUtil.SetGameTextToChild(filter.gameObject, "Text", string.Format("UI_EquipmentSlotType{0}", typeUIName));
                filter.isOn = _filterEquipmentType[i] == 1;
                filter.onValueChanged.AddListener((isOn) => { _OnHandleChangeFilterEquipmentType(isOn, iIndex); });
            }
        }
        
        if (_btnDiscomposition != null)
        {
            // 분해 버튼
            fcUIUtil.SetGameTextToChild(_btnDiscomposition, "Text", "UI_Company_BreakEquipment_BreakEquipmentButton");
            _btnDiscomposition.onClick.AddListener(this._OnHandle_BreakEquipmentReq);
            // Stays disabled until an item is selected.
            _btnDiscomposition.interactable = false;
        }

        if ( _btnPreviewReward != null )
        {
            fcUIUtil.SetGameTextToChild( _btnPreviewReward, "Text", "UI_Company_Break_PreviewButton" );
            _btnPreviewReward.onClick.AddListener( this._OnHandle_BreakEquipmentReward );
            _btnPreviewReward.interactable = false;
        }

        
        // Hooks four rarity buttons. _select_rarity_btn needs at least four entries, or indexing
        // throws ArgumentOutOfRangeException.
        for ( int i = 0; i < 4; ++i )
        {
            // Offset by one, so button 0 selects rarity value 1 and button 3 selects 4. The
            // variable is declared inside the loop, so each lambda keeps its own value.
            var rarity_type = ( ITEM_RARITY_TYPE )( i + 1 );
            _select_rarity_btn[i].onClick.AddListener(() => { _SelectRarity( rarity_type ); } );
        }
    }

    /// <summary>
    /// Clears the selection, rebuilds the list, then walks the shown items in list order and picks
    /// up to ten of the given rarity that have grade at most 1 and level 0. For example, if 14
    /// items match, the loop stops once iIndex reaches 10. iIndex counts attempts, including picks
    /// that returned early.
    /// </summary>
    void _SelectRarity( ITEM_RARITY_TYPE type )
    {
        ResetSelectInput();
        RefreshUI();

        var all_equipments = _equipmentScrollRect.ownedEquipmentGroupItem.lstEquipmentGroupItem;

        // 우선 등급
        int iIndex = 0;
        foreach ( var each in all_equipments )
        {
            if ( iIndex >= _lstSelectEquipment.Count )
            {
                break;
            }
            if ( each.p_Equipmentdata._itemRarity != type )
            {
                continue;
            }
            // Enhanced or upgraded items are skipped, so this shortcut never triggers the
            // enhanced-item confirmation.
            if ( each.p_Equipmentinfo.grade > 1 )
            {
                continue;
            }
            if ( each.p_Equipmentinfo.level > 0 )
            {
                continue;
            }
            OnHandle_SelectEquipmentList( each );
            iIndex++;
        }
    }

    protected override void Inner_Bind()
    {
        base.Inner_Bind();

        // Paired with the UnBind calls in Inner_UnBind, which must stay in step with these.
        Bind<fcSyncSendInfo_EquipmentItem_Click>(fcE_SyncSpecific.Equipment_SelectBreakEquipment, OnHandle_SelectEquipmentList);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Equipment_SelectBreakEquipment_Direct, OnHandle_SelectDirect);
    }

    protected override void Inner_UnBind()
    {
        base.Inner_UnBind();

        UnBind<fcSyncSendInfo_EquipmentItem_Click>(fcE_SyncSpecific.Equipment_SelectBreakEquipment, OnHandle_SelectEquipmentList);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Equipment_SelectBreakEquipment_Direct, OnHandle_SelectDirect);

    }

    void OnHandle_SelectDirect( fcSyncSendInfo_Basic sendinfo )
    {
        // The payload must be a boxed ulong, or the cast throws InvalidCastException. A serial
        // missing from the current filtered list is ignored.
        ulong findSerialno = ( ulong )sendinfo._data_object;

        List<fcEquipmentGroupItemInfo> groupItems = _equipmentScrollRect.ownedEquipmentGroupItem.lstEquipmentGroupItem;
        fcEquipmentGroupItemInfo select = groupItems.Find( x => x.p_Equipmentinfo.serial_no == findSerialno );
        if ( select == null )
        {
            return;
        }

        ResetSelectInput();
        RefreshUI();

        // Selection waits until the group item reports that its drag items have loaded.
        StartCoroutine( _delaySelectDirect( select ) );
    }

    /// <summary>
    /// Checks once per frame and gives up after about five seconds of accumulated deltaTime, then
    /// selects anyway.
    /// </summary>
    IEnumerator _delaySelectDirect( fcEquipmentGroupItemInfo select )
    {
        float tick = 0;
        while ( !_equipmentScrollRect.ownedEquipmentGroupItem.p_DragItemLoadComplete )
        {
            tick += Time.deltaTime;
            yield return null;

            if ( tick >= 5.0f )
            {
                break;
            }
        }

        OnHandle_SelectEquipmentList( select );
    }
    
    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);
        // Every open starts with an empty selection and a fresh list.
        ResetSelectInput();
        RefreshUI();
    }

    private void _OnHandleChangeFilterEquipmentType(bool isOn, int filterIndex)
    {
        _filterEquipmentType[filterIndex] = isOn ? 1 : 0;
        // Any filter change discards the current selection.
        ResetSelectInput();
        RefreshUI();
    }

    /// <summary>
    /// Collects equipment with hero_no 0 and a data entry whose type filter is on. It sizes the
    /// content to that count and scrolls to the top unless isUpdateScrollPos is false. It then
    /// rebuilds the list entries and re-highlights those still selected.
    /// </summary>
    public void RefreshUI(bool isUpdateScrollPos = true)
    {
        if (_equipmentScrollRect != null)
        {
            List<EquipmentInfo> filteredInventory = new List<EquipmentInfo>();
            foreach (EquipmentInfo eqInfo in fcSingleton<fcPlayerInfo>.Instance.dicEquipmentList.Values)
            {
                if (eqInfo.hero_no != 0)
                {
                    continue;
                }

                fcDataInfoEquipment entryInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(eqInfo.key, fcE_DATAINFO_TYPE.Equipment);
                if (entryInfo == null)
                {
                    continue;
                }

                // _equipmentType indexes a three-element array, so a value outside 0 to 2 throws
                // IndexOutOfRangeException.
                if (_filterEquipmentType[(int)entryInfo._equipmentType] != (int)fcE_Toggle_State.ON)
                {
                    continue;
                }
                filteredInventory.Add(eqInfo);
            }
            _equipmentScrollRect.UpdateContentObjectSize(_equipmentScrollRect.ownedEquipmentGroupItem, filteredInventory.Count);
            
            if (isUpdateScrollPos == true)
            {
                _equipmentScrollRect.ResetMovePosition();
            }

            _equipmentScrollRect.ownedEquipmentGroupItem.RefreshOwnedInventoryItem(filteredInventory, _equipmentScrollRect);

            // The rebuilt entries carry no highlight, so highlights are re-applied from
            // _breakEquipments.
            _UpdateSelectedEquipmentStatus();
        }
    }

    private void OnHandle_SelectEquipmentList( fcSyncSendInfo_EquipmentItem_Click send_info )
    {
        // The clicked item is cast with as, so any other item type arrives as null.
        OnHandle_SelectEquipmentList( send_info.equipItem as fcUI_Company_BreakEquipmentItem );
    }

    /// <summary>
    /// Selection keyed by group item info, used by the rarity shortcut and by direct select. It
    /// takes the first free slot, sets the list's flag at p_Index and shows the slot. It then
    /// un-highlights the previous last slot, fills the new one, highlights the matching list entry,
    /// records the serial and updates the notice and buttons.
    /// </summary>
    private void OnHandle_SelectEquipmentList(fcEquipmentGroupItemInfo GroupItemInfo)
    {
        // 그냥 단순하게 선택한 아이템을 보여준다.
        fcUI_Company_BreakEquipmentItem dragItemInfo = _lstSelectEquipment.Find(x => x.serial_no == GroupItemInfo.p_Equipmentinfo.serial_no);
        if (dragItemInfo != null)
        {
            // 기존에 선택된 장비라면..
            return;
        }

        fcUI_Company_BreakEquipmentItem dragItemInfo_reference = _lstSelectEquipment.Find(child => child.serial_no == GroupItemInfo.p_Equipmentinfo.serial_no);
        List<bool> selectFlags = _equipmentScrollRect.GetGroupSelectedItemList();

        if (dragItemInfo_reference == null)
        {
            // No free slot means ten items are already chosen, and the pick is ignored.
            dragItemInfo_reference = _lstSelectEquipment.Find(child => child.serial_no == 0);
            if (dragItemInfo_reference == null)
            {
                return;
            }

            // p_Index is bounds-checked against the flags list before writing.
            if (GroupItemInfo != null && selectFlags.Count > GroupItemInfo.p_Index)
            {
                selectFlags[GroupItemInfo.p_Index] = true;
            }

            // 데이터 셋팅.
            fcUIUtil.SetActive(dragItemInfo_reference, true);
            // Moving the slot to the end keeps the grid order the same as the selection order.
            dragItemInfo_reference.transform.SetAsLastSibling();
        }
        else
        {
            if (_lastSelectedEquipment != null)
            {
                if (GroupItemInfo != null && selectFlags.Count > GroupItemInfo.p_Index)
                {
                    selectFlags[GroupItemInfo.p_Index] = false;
                }
                _OnHandle_DeselectEquipmentList(dragItemInfo_reference);
                return;
            }
        }

        if ( dragItemInfo_reference == null )
        {
            return;
        }

        if (_lastSelectedEquipment != null)
        {
            if (_lastSelectedEquipment.serial_no != dragItemInfo_reference.serial_no)
            {
                _lastSelectedEquipment.UpdateSelectStatus(false);
            }
        }

        _lastSelectedEquipment = dragItemInfo_reference;
        _lastSelectedEquipment.SetData_Equipment(GroupItemInfo.p_Equipmentinfo, false);
        _lastSelectedEquipment.SetEffect();

        // Highlights the list entry that carries the same serial as the pick.
        List<fcUI_ItemBase> equipList = _equipmentScrollRect.GetGroupEquipmentDragItemList();
        fcUI_ItemBase selectedItem = equipList.Find(x => x.serial_no == GroupItemInfo.p_Equipmentinfo.serial_no);
        if(selectedItem != null)
            selectedItem.UpdateSelectStatus(true);


        _AddBreakEquipmentNo(GroupItemInfo.p_Equipmentinfo.serial_no);

        if (_txtEquipmentName != null)
        {
            // Hides the notice once something is selected; ResetSelectInput shows it again.
            _txtEquipmentName.transform.parent.gameObject.SetActive(false);
        }

        if (_btnDiscomposition != null)
        {
            _btnDiscomposition.interactable = _breakEquipments.Count > 0;
        }

        if ( _btnPreviewReward != null )
        {
            _btnPreviewReward.interactable = _breakEquipments.Count > 0;
        }
    }

    /// <summary>
    /// Same flow as the overload above, but keyed by a clicked list item. A click on one of the
    /// preview slots themselves is matched by instance ID and ignored. Equipment data is fetched
    /// from fcPlayerInfo by serial, and the flag index comes from dragInfo.index.
    /// </summary>
    private void OnHandle_SelectEquipmentList(fcUI_Company_BreakEquipmentItem dragInfo)
    {
        // 그냥 단순하게 선택한 아이템을 보여준다.
        fcUI_Company_BreakEquipmentItem dragItemInfo = _lstSelectEquipment.Find(x => x.gameObject.GetInstanceID() == dragInfo.gameObject.GetInstanceID());
        if (dragItemInfo != null)
        {
            // 기존에 선택된 장비라면..
            return;
        }

        fcUI_Company_BreakEquipmentItem dragItemInfo_reference = _lstSelectEquipment.Find(child => child.serial_no == dragInfo.serial_no);
        List<bool> selectFlags = _equipmentScrollRect.GetGroupSelectedItemList();

        if (dragItemInfo_reference == null)
        {
            dragItemInfo_reference = _lstSelectEquipment.Find(child => child.serial_no == 0);
            if (dragItemInfo_reference == null)
            {
                return;
            }

            if (dragInfo != null && selectFlags.Count > dragInfo.index)
            {
                selectFlags[dragInfo.index] = true;
            }

            // 데이터 셋팅.
            fcUIUtil.SetActive(dragItemInfo_reference, true);
            dragItemInfo_reference.transform.SetAsLastSibling();
        }
        else
        {
            if (_lastSelectedEquipment != null)
            {
                if (dragInfo != null && selectFlags.Count > dragInfo.index)
                {
                    selectFlags[dragInfo.index] = false;
                }
                _OnHandle_DeselectEquipmentList(dragItemInfo_reference);
                return;
            }
        }

        if (dragItemInfo_reference == null)
        {
            return;
        }

        if (_lastSelectedEquipment != null)
        {
            if (_lastSelectedEquipment.serial_no != dragItemInfo_reference.serial_no)
            {
                _lastSelectedEquipment.UpdateSelectStatus(false);
            }
        }

        _lastSelectedEquipment = dragItemInfo_reference;
        _lastSelectedEquipment.SetData_Equipment(fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(dragInfo.serial_no), false);
        _lastSelectedEquipment.SetEffect();

        dragInfo.UpdateSelectStatus( true );

        _AddBreakEquipmentNo(dragInfo.serial_no);

        if (_txtEquipmentName != null)
        {
            _txtEquipmentName.transform.parent.gameObject.SetActive(false);
        }

        if (_btnDiscomposition != null)
        {
            _btnDiscomposition.interactable = _breakEquipments.Count > 0;
        }

        if ( _btnPreviewReward != null )
        {
            _btnPreviewReward.interactable = _breakEquipments.Count > 0;
        }
    }

    /// <summary>
    /// Removes a slot's serial, un-highlights it in the list, clears the slot and hides it. If the
    /// removed slot was the last one, another selected item takes its place: the serial now at the
    /// same index, clamped to the end. For example, removing B from [A,B,C] at index 1 leaves [A,C]
    /// and picks C, while removing C at index 2 leaves [A,B] and picks B.
    /// </summary>
    private void _OnHandle_DeselectEquipmentList(fcUI_Company_BreakEquipmentItem dragInfo)
    {
        // Captured before the slot is cleared.
        bool isLast = dragInfo == _lastSelectedEquipment && _lastSelectedEquipment != null;

        int iIndex = _GetBreakEqupimentIndex(dragInfo.serial_no);
        // A serial that is not selected leaves everything unchanged.
        if (iIndex == -1)
        {
            return;
        }

        if (_equipmentScrollRect != null)
        {
            _equipmentScrollRect.SetUpdateSelectStatus(dragInfo.serial_no, false);
        }

        // 목록에서 지워준다.
        _RemoveBreakEquipmentNo(dragInfo.serial_no);

        dragInfo.Reset();
        dragInfo.UpdateSelectStatus( false );
        fcUIUtil.SetActive(dragInfo, false);

        if (isLast)
        {
            ulong serial_no = 0;
            if (_breakEquipments.Count > 0)
            {
                iIndex = Mathf.Min((_breakEquipments.Count - 1), iIndex);
                serial_no = _breakEquipments[iIndex];
            }

            if (serial_no != 0)
            {
                fcUI_ItemBase selectInfo = _equipmentScrollRect.FindEquipmentDragInfo(serial_no);
                if (selectInfo)
                {
                    // Cleared first so the next call fills and focuses the slot instead of taking
                    // the deselect branch.
                    _lastSelectedEquipment = null;
                    OnHandle_SelectEquipmentList(selectInfo as fcUI_Company_BreakEquipmentItem);
                }
                else
                {
                    // If the next item has no entry in the shown list, for example because it was
                    // filtered out, the whole selection is reset instead.
                    ResetSelectInput();
                    RefreshUI();
                }
            }
            else
            {
                // The last selected item was removed, so everything resets while keeping the
                // scroll position.
                ResetSelectInput();
                RefreshUI(false);
            }
        }

        if (_btnDiscomposition != null)
        {
            _btnDiscomposition.interactable = _breakEquipments.Count > 0;
        }

        if ( _btnPreviewReward != null )
        {
            _btnPreviewReward.interactable = _breakEquipments.Count > 0;
        }
    }

    /// <summary>
    /// Re-highlights every selected serial; serials with no list entry are skipped by
    /// SetUpdateSelectStatus.
    /// </summary>
    private void _UpdateSelectedEquipmentStatus()
    {
        if (_equipmentScrollRect != null)
        {
            for (int i = 0; i < _breakEquipments.Count; ++i)
            {
                _equipmentScrollRect.SetUpdateSelectStatus(_breakEquipments[i], true);
            }
        }
    }

    /// <summary>
    /// Linear search that returns the position in selection order, or -1.
    /// </summary>
    private int _GetBreakEqupimentIndex(ulong equipment_no)
    {
        for (int i = 0; i < _breakEquipments.Count; ++i)
        {
            if (_breakEquipments[i] == equipment_no)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// A repeated serial is ignored, which keeps the selection order stable.
    /// </summary>
    private void _AddBreakEquipmentNo(ulong equipment_no)
    {
        if (!_breakEquipments.Contains(equipment_no))
        {
            _breakEquipments.Add(equipment_no);
        }
    }

    /// <summary>
    /// List.Remove drops the first match and does nothing if the serial is absent.
    /// </summary>
    private void _RemoveBreakEquipmentNo(ulong equipment_no)
    {
        _breakEquipments.Remove(equipment_no);
    }

    /// <summary>
    /// Resets and hides all ten slots, empties the selection, restores the notice and disables both
    /// buttons. It does not touch list highlights, so callers follow it with RefreshUI.
    /// </summary>
    public void ResetSelectInput()
    {
        for (int i = 0; i < _lstSelectEquipment.Count; ++i)
        {
            _lstSelectEquipment[i].Reset();
            fcUIUtil.SetActive(_lstSelectEquipment[i], false);
        }
        _breakEquipments.Clear();
        _lastSelectedEquipment = null;
        if (_txtEquipmentName != null)
        {
            _txtEquipmentName.transform.parent.gameObject.SetActive(true);
            _txtEquipmentName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Compnay_BreakEquipment_SelectEquipmentNotice");
        }

        if (_btnDiscomposition != null)
        {
            _btnDiscomposition.interactable = _breakEquipments.Count > 0;
        }
        if ( _btnPreviewReward != null )
        {
            _btnPreviewReward.interactable = _breakEquipments.Count > 0;
        }
    }

    /// <summary>
    /// For each selected serial it looks up the equipment, its data entry, that entry's break-group
    /// list, and the row matching the item's grade and level, then collects the row's
    /// _rewardGroupKey. A miss at any step skips that item, and equal keys are added once per item.
    /// The popup opens even when no key was found.
    /// </summary>
    void _OnHandle_BreakEquipmentReward()
    {
        List<int> taget_reward_key = new List<int>();
        foreach ( var each in _breakEquipments )
        {
            var equipment = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo( each );
            if ( equipment == null )
            {
                continue;
            }

            var table = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>( equipment.key, fcE_DATAINFO_TYPE.Equipment );
            if ( table == null )
            {
                continue;
            }

            List<fcDataInfoEquipmentBreak> rewardInfo = null;
            if ( fcSingleton<fcDataManager>.Instance._dataEquipmentBreakKeyByBreakGroupKey.TryGetValue( table._breakGroupKey, out rewardInfo ) == false )
            {
                continue;
            }

            var reward = rewardInfo.Find( x => x._grade == equipment.grade && x._level == equipment.level );
            if ( reward == null )
            {
                continue;
            }

            taget_reward_key.Add( reward._rewardGroupKey );
        }

        fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Common_StageInfo_Reward, new fcStageRewardPopupInfo( taget_reward_key ), fcE_Canvas_SortOrder.Popup );
    }


    #region Handle : Button Callback
    /// <summary>
    /// Copies the selection into the request list. If any item has level above 0 or grade above 1,
    /// it asks OK/CANCEL first; otherwise it sends at once.
    /// </summary>
    private void _OnHandle_BreakEquipmentReq()
    {
        // Refuses an empty selection and any new send while an earlier request list is still held.
        if (_breakEquipments.Count == 0 || _requestBreakEquipments.Count > 0)
        {
            return;
        }

        _requestBreakEquipments.Clear();

        _requestBreakEquipments.AddRange(_breakEquipments);

        if (_requestBreakEquipments.Count > 0)
        {
            // 분해 요청
            bool isEnchanted = false;
            foreach (ulong serial_no in _requestBreakEquipments)
            {
                EquipmentInfo eqInfo = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(serial_no);
                if (eqInfo == null)
                {
                    continue;
                }

                if (eqInfo.level > 0 || eqInfo.grade > 1)
                {
                    // 강화가 되어있거나, 초월이 되어잇다면..
                    isEnchanted = true;
                    break;
                }
            }

            if (isEnchanted)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Company_BreakEquipment_EnchantedAsk"), fcE_MESSAGEBOX_TYPE.OKCANCEL, (type) =>
                {
                    if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
                    {
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.BreakEquipmentReq(ref _requestBreakEquipments);
                    }
                    else
                    {
                        // Cancelling empties the request list so a later press can send again.
                        _requestBreakEquipments.Clear();
                    }
                });
            }
            else
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.BreakEquipmentReq(ref _requestBreakEquipments);
            }
        }
    }
    #endregion

    /// <summary>
    /// Only result 0 starts the animation; other results leave the selection as it is.
    /// </summary>
    private void _UpdateBreakEquipmentComplete(int result)
    {
        if (result != 0)
        {
            return;
        }

        _breakAnimationOn = true;
        StartCoroutine(_BreakAnimation());
    }

    private void _UpdateBreakEquipmentCompleteReward()
    {
        _receiveReward = true;
    }

    /// <summary>
    /// Blocks UI input, then walks the slot children in sibling order. For each filled slot it
    /// spawns an effect, waits 0.17s, plays a sound, waits 0.03s and disables the slot, about 0.2s
    /// per item, so ten items take roughly two seconds. It then waits for the reward flag, pauses
    /// 0.2s, resets and refreshes keeping the scroll position, shows the rewards, releases the
    /// block, clears both flags and destroys the effects.
    /// </summary>
    private IEnumerator _BreakAnimation()
    {
        if (!_breakAnimationOn)
        {
            yield break;
        }

        fcSingleton<fcUIManager>.Instance.UiBlock.SetBlock();
        List<fcEffectObject> templst = new List<fcEffectObject>();

        for (int i = 0; i < _goEquipmentPosition.transform.childCount; ++i)
        {
            Transform child = _goEquipmentPosition.transform.GetChild(i);
            fcUI_Company_BreakEquipmentItem _equipment = child.GetComponent<fcUI_Company_BreakEquipmentItem>();
            if (_equipment == null)
            {
                continue;
            }
            if (_equipment.serial_no == 0)
            {
                continue;
            }
            templst.Add(fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.Decomposition_Equipment, _equipment.gameObject));
            yield return new WaitForSeconds(0.17f);
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.CRAFT_EQUIPMENT_DISASSEMBLE_1, true);
            yield return new WaitForSeconds(0.03f);
            _equipment.SetEnable(false);

            _equipment.DestroyEffect();
        }

        // Yields before checking, so at least one frame passes even if the reward already arrived.
        // The UI block is released only after this loop ends.
        while (true)
        {
            yield return null;
            if (_receiveReward)
            {
                break;
            }
        }

        yield return new WaitForSeconds(0.2f);

        ResetSelectInput();
        RefreshUI(false);

        fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(ContentsRewardType.EquipmentBreak);
        fcSingleton<fcUIManager>.Instance.UiBlock.ReleaseBlock();
        _receiveReward = false;
        _breakAnimationOn = false;

        for (int i = 0; i < templst.Count; ++i)
        {
            if (templst[i] != null)
            {
                Destroy(templst[i].gameObject);
            }
        }
        templst.Clear();
    }

    public void Enter()
    {

    }

    /// <summary>
    /// Closes any open tooltip and sends the main slide view back to its first tab.
    /// </summary>
    public void Leave()
    {
        fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
        fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(p_ui_type);
    }

    public void SlideCompletion()
    {

    }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        // BreakEquipment carries the server result in _data_int1; BreakEquipmentReward has no
        // payload here.
        switch ((fcE_Sub_Type)(ui_info._sub_type))
        {
            case fcE_Sub_Type.BreakEquipment:
                _UpdateBreakEquipmentComplete( ui_info._data_int1);
                break;
            case fcE_Sub_Type.BreakEquipmentReward:
                _UpdateBreakEquipmentCompleteReward();
                break;
        }
    }
}
