/*
 * Drives the jewel-breaking panel: the player picks up to ten owned jewels from a filtered scroll
 * list into fixed slots, previews their rewards, and sends one break request for them. Picks
 * arrive from item clicks, sync messages, the rarity buttons or a direct serial lookup, and all of
 * them end in the OnHandle_SelectJewelList overloads. Those overloads claim a free slot, record
 * the serial in _breakJewels and highlight the matching list item. _breakJewels is the shared
 * state: RefreshUI re-highlights from it, deselection picks the next focus from it, and both
 * buttons are set to interactable from its count. The server answers through _BindFunction with a
 * result message and a reward notice; _BreakAnimation plays per-slot effects, waits until both
 * have arrived, then clears the selection and shows the reward list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Company_BreakJewelPanel : fcUIBase, fcUI_ISubPanel
{
    /// <summary>
    /// Sub types carried by fcUIMessage_Basic._sub_type; _BindFunction casts the raw value to this
    /// enum, so member order must match the values the sender uses.
    /// </summary>
    public enum fcE_Sub_Type
    {
        BreakJewel,         // 파괴 완료
        BreakJewelReward,   // 분해 보상 가이드
    }

    #region Inspector object
    /// <summary>
    /// Parent of the ten break slots created in _OnAwake; _BreakAnimation walks its children and
    /// skips any child without a fcUI_Company_BreakJewelItem.
    /// </summary>
    [SerializeField] private GameObject _goJewelPosition;
    /// <summary>
    /// Slot that currently holds focus; only it gets the selection effect, and removing it moves
    /// focus to a neighbouring entry of _breakJewels.
    /// </summary>
    private fcUI_Company_BreakJewelItem _lastSelectedJewel;

    [SerializeField] private GameObject _goTooltipAnchor;
    [SerializeField] private Text _txt_NameHelp;
    [SerializeField] private fcUIButton _btnDiscomposition;
    [SerializeField] private fcUIButton _btnPreviewReward;
    [SerializeField] private fcUI_Company_BreakJewelScrollRect _JewelScrollRect;
    #endregion Inspector object

    /// <summary>
    /// Fixed pool of ten slot items; a slot counts as free while its serial_no is 0, and once all
    /// are used further picks are silently dropped.
    /// </summary>
    private List<fcUI_Company_BreakJewelItem> _lstSelectJewel = new List<fcUI_Company_BreakJewelItem>();
    /// <summary>
    /// One on/off flag per jewel type, indexed by type value minus one (type 1 at index 0), as
    /// RefreshUI reads it.
    /// </summary>
    private int[] _filterEquipmentType = new int[4];
    /// <summary>
    /// Rarity shortcut buttons; _OnAwake reads indices 0 to 3, so the list needs at least four
    /// entries, mapped to rarity values 1 to 4.
    /// </summary>
    [SerializeField] private List<fcUIButton> _select_rarity_btn = new List<fcUIButton>();

    /// <summary>
    /// Set when a successful break result arrives; _BreakAnimation exits at once while it is false.
    /// </summary>
    private bool _breakAnimationOn = false;
    /// <summary>
    /// Set by the reward notice; _BreakAnimation polls it every frame before finishing and clears
    /// it at the end, so each break waits for its own notice.
    /// </summary>
    private bool _receiveReward = false;

    //==============================================================//

    private List<ulong> _breakJewels = new List<ulong>();
    /// <summary>
    /// Snapshot of _breakJewels handed to the break request; while it is non-empty
    /// _OnHandle_BreakJewelReq refuses to send again.
    /// </summary>
    private List<ulong> _requestBreakJewels = new List<ulong>();

    //==============================================================//

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Slide_Npc_BreakJewel; } }

    //==============================================================

    protected override void _OnAwake()
    {
        // Each of the four type filters starts enabled, so the first list shows every jewel type.
        for (int i = 0; i < _filterEquipmentType.Length; ++i)
        {
            // 1: 필터 켜짐, 0: 필터 꺼짐
            if (i == 4) {
                _filterEquipmentType[i] = 0;
            }

            else {
                _filterEquipmentType[i] = 1;
            }
        }

        // Builds ten hidden slots up front; selection only reuses them and never creates or
        // destroys slot objects.
        if (_goJewelPosition)
        {
            var gridLayoutGroup = _goJewelPosition.GetComponent<GridLayoutGroup>();

            for (int i = 0; i < 10; ++i)
            {
                GameObject goContent;
                fcUIUtil.CreateUIInstanceObject(out goContent, fcResourceManager.LoadPrefab(AssetName.Prefab.BREAK_JEWEL_ITEM), _goJewelPosition, string.Empty);

                var itemInfo = fcUIUtil.CreateComponent<fcUI_Company_BreakJewelItem>(goContent);
                itemInfo.p_isSelectedBreakJewel = true;
                itemInfo.AttachToolTip(_goTooltipAnchor);
                // Fits each slot to the grid cell size when a GridLayoutGroup is present,
                // otherwise keeps unit scale.
                if (gridLayoutGroup)
                    fcUIUtil.SetLocalScale(itemInfo.rectTransform, gridLayoutGroup.cellSize);
                else
                    itemInfo.rectTransform.localScale = Vector3.one;
                fcUIUtil.SetActive(itemInfo, false);

                _lstSelectJewel.Add(itemInfo);
            }
        }

        //================================================//

        var goToggle_Filter = fcUIUtil.FindChild(this.gameObject, "Toggle_Filter");
        if (goToggle_Filter)
        {
            for (int i = 0; i < 4; ++i) {
                // Toggle i drives jewel type i + 1 and is found by a child name built from that
                // type, so a missing toggle just leaves that filter at its default.
                JewelType eType = (JewelType)(i + 1);
                fcUIToggle ui_toggle = null;
                fcUIUtil.FindComponent<fcUIToggle>(goToggle_Filter, string.Format("Filter_{0}", eType.ToString()), ref ui_toggle);
                if (ui_toggle == null) {
                    continue;
                }

                // The lambda must capture this per-iteration copy; capturing the shared for-loop
                // variable would make every toggle report index 4 once the loop ends.
                int index = i;
                fcUIUtil.SetGameTextToChild(ui_toggle.gameObject, "Text", string.Format("UI_JewelType_{0}", eType.ToString()));
                ui_toggle.isOn = (_filterEquipmentType[i] == 1);
                ui_toggle.onValueChanged.AddListener(
                    (bool isOn) => { _OnHandleChangeFilterEquipmentType(isOn, index); });
            }
        }

        //================================================//

        if (_btnDiscomposition)
        {
            fcUIUtil.SetGameTextToChild(_btnDiscomposition, "Text", "UI_Company_BreakJewel_BreakJewelButton");
            _btnDiscomposition.onClick.AddListener(_OnHandle_BreakJewelReq);
            // Both action buttons start disabled until at least one jewel is selected.
            _btnDiscomposition.interactable = false;
        }

        if (_btnPreviewReward) {
            fcUIUtil.SetGameTextToChild(_btnPreviewReward, "Text", "UI_Company_Break_PreviewButton");
            _btnPreviewReward.onClick.AddListener(_OnHandle_BreakJewelReward);
            _btnPreviewReward.interactable = false;
        }

        // Add Click
        for (int i = 0; i < 4; ++i) {
            // eType is declared inside the loop body, so each button's lambda keeps its own rarity
            // value.
            ITEM_RARITY_TYPE eType = (ITEM_RARITY_TYPE)(i + 1);

            _select_rarity_btn[i].onClick.AddListener(() => {
                _SelectRarity(eType);
            });
        }
    }

    //========================================//

    private void _SelectRarity(ITEM_RARITY_TYPE type) {
        // Starts from an empty selection and a freshly filtered list, then auto-selects eligible
        // jewels of the given rarity in list order.
        ResetSelectInput();
        RefreshUI();

        // Walks the list exactly as RefreshUI just rebuilt it, so only jewels passing the type
        // filters and not on a costume are considered.
        List<fcJewelGroupItemInfo> groupItems = _JewelScrollRect.ownedJewelGroupItem.lstJewelGroupItem;

        int count = 0;
        foreach (var jewel in groupItems) {
            // Stops once as many jewels are picked as there are slots, ten.
            if (count >= _lstSelectJewel.Count) {
                break;
            }

            if (jewel.p_Jeweldata._rarity != type) {
                continue;
            }

            // 2등급이상 보석 진행 X
            if (jewel.p_Jewelinfo.p_Grade >= ITEM_GRADE_TYPE.Grade2) {
                continue;
            }

            // 특정보석 바로획득 보석
            if (jewel.p_Jewelinfo.p_isGetSpecial) {
                continue;
            }

            // 맴버에 장착중인 보석
            if (jewel.p_Jewelinfo.p_HeroInfo != null) {
                continue;
            }

            // 스킨에 장착중인 보석
            if (jewel.p_Jewelinfo.p_CurrentCostumeKey != 0) {
                continue;
            }

            // Goes through the same path as a manual pick, so slot, list highlight and
            // _breakJewels stay consistent.
            OnHandle_SelectJewelList(jewel);
            ++count;
        }
    }

    //========================================//

    protected override void Inner_Bind()
    {
        base.Inner_Bind();

        // Click messages from list items plus the direct-select message; Inner_UnBind must remove
        // exactly the same pairs.
        Bind<fcSyncSendInfo_JewelItem_Click>(fcE_SyncSpecific.Jewel_SelectBreakJewel, OnHandle_SelectJewelList);

        // 바로보기
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Jewel_SelectBreakJewel_Direct, OnHandel_SelectJewelDirect);
    }

    protected override void Inner_UnBind()
    {
        base.Inner_UnBind();

        UnBind<fcSyncSendInfo_JewelItem_Click>(fcE_SyncSpecific.Jewel_SelectBreakJewel, OnHandle_SelectJewelList);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Jewel_SelectBreakJewel_Direct, OnHandel_SelectJewelDirect);
    }

    private void OnHandel_SelectJewelDirect(fcSyncSendInfo_Basic sendinfo) {
        // Unboxing only works when _data_object holds a boxed ulong.
        ulong findSerialno = (ulong)sendinfo._data_object;
        var lstEquipmentGroup = _JewelScrollRect.ownedJewelGroupItem.lstJewelGroupItem;
        // Searches only the currently filtered list, so a jewel hidden by a filter or on a costume
        // is not selected and the current selection stays untouched.
        var findEquipment = lstEquipmentGroup.Find(x => x.p_Jewelinfo.p_Jewel_serial_no == findSerialno);
        if (findEquipment == null) {
            return;
        }

        // A direct view replaces any existing selection with this single jewel.
        ResetSelectInput();
        RefreshUI();

        OnHandle_SelectJewelList(findEquipment);
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);
        // Every opening starts with no slots filled and a rebuilt list.
        ResetSelectInput();
        RefreshUI();
    }

    //===========================================//

    private void _OnHandleChangeFilterEquipmentType(bool isOn, int filterIndex)
    {
        // Any filter change discards the whole selection before the list is rebuilt, so no
        // selected jewel stays hidden.
        _filterEquipmentType[filterIndex] = (isOn) ? 1 : 0;
        ResetSelectInput();
        RefreshUI();
    }

    /// <summary>
    /// Rebuilds the list from all owned jewels whose type filter is on and that are not on a
    /// costume; pass false to keep the scroll position, as after a break.
    /// </summary>
    public void RefreshUI(bool isUpdateScrollPos = true)
    {
        if (_JewelScrollRect)
        {
            var lstEquipment = new List<fcJewelInfo>();
            foreach (var jewelInfo in fcSingleton<fcPlayerInfo>.Instance.p_DicJewelInfo.Values) {
                // Indexes the filters by jewel type minus one, so only types 1 to 4 are in range.
                if (_filterEquipmentType[(int)jewelInfo.JewelData._jewel_type - 1] != 1) { continue; }

                if (jewelInfo.p_CurrentCostumeKey == 0) {
                    lstEquipment.Add(jewelInfo);
                }
            }

            // Content is resized for the new count before the items are refreshed, and selection
            // highlights are reapplied afterwards from _breakJewels.
            _JewelScrollRect.UpdateContentObjectSize(_JewelScrollRect.ownedJewelGroupItem, lstEquipment.Count, 1f);
            if (isUpdateScrollPos)
                _JewelScrollRect.ResetMovePosition();

            _JewelScrollRect.ownedJewelGroupItem.RefreshOwnedInventoryItem(lstEquipment, _JewelScrollRect, false);
            _UpdateSelectedJewelStatus();
        }
    }

    /// <summary>
    /// Select Equipment > Drag 처리 함수
    /// </summary>
    /// <param name="send_info"></param>
    private void OnHandle_SelectJewelList(fcSyncSendInfo_JewelItem_Click send_info)
    {
        // The cast makes overload resolution pick the fcUI_Company_BreakJewelItem version below.
        OnHandle_SelectJewelList(send_info.p_JewelItem as fcUI_Company_BreakJewelItem);
    }

    /// <summary>
    /// Select Equipment > Drag 처리 함수
    /// </summary>
    /// <param name="JewelItemInfo"></param>
    private void OnHandle_SelectJewelList(fcJewelGroupItemInfo JewelItemInfo) {
        // Selects from list data: a serial already shown in a slot is ignored; otherwise the first
        // free slot takes it, gets focus and the effect, and the serial is appended to
        // _breakJewels.
        var isExistItems = _lstSelectJewel.Find(x => x.serial_no == JewelItemInfo.p_Jewelinfo.p_Jewel_serial_no);
        if (isExistItems != null) {
            return;
        }

        var finditems = _lstSelectJewel.Find(child => child.serial_no == JewelItemInfo.p_Jewelinfo.p_Jewel_serial_no);
        var lstTemp = _JewelScrollRect.GetGroupSelectedItemList();

        if (finditems == null) {
            // With all ten slots in use the pick is dropped without feedback.
            finditems = _lstSelectJewel.Find(child => child.serial_no == 0);
            if (finditems == null) {
                return;
            }

            // lstTemp is the group's own selection list, so this write marks index p_Index there;
            // an index past its length is skipped.
            if (JewelItemInfo != null && lstTemp.Count > JewelItemInfo.p_Index) {
                lstTemp[JewelItemInfo.p_Index] = true;
            }

            fcUIUtil.SetActive(finditems, true);
            // Moving the slot to the end keeps slots in pick order inside the grid, which is also
            // the order _BreakAnimation plays them.
            finditems.transform.SetAsLastSibling();
        }

        // 똑같은 보석 두번 선택 > 해제로 변경
        else if (_lastSelectedJewel != null) {
            if (JewelItemInfo != null && lstTemp.Count > JewelItemInfo.p_Index) { // 예외처리 처리 범위 확인(200개 이상 으로 증가 했을 경우)
                lstTemp[JewelItemInfo.p_Index] = false;
            }
            _OnHandle_DeselectEquipmentList(finditems);
            return;
        }
        if (finditems == null) {
            return;
        }

        // Clears the previously focused slot's highlight so only one slot shows as focused.
        if (_lastSelectedJewel != null && _lastSelectedJewel.serial_no != finditems.serial_no) {
            _lastSelectedJewel.UpdateSelectStatus(false);
        }
        _lastSelectedJewel = finditems;
        // Fills the slot from the jewel info held by the list entry.
        _lastSelectedJewel.SetData_Jewel(JewelItemInfo.p_Jewelinfo, false);
        _lastSelectedJewel.SetEffect();

        // 스크롤 뷰 아이템 처리 
        var findSCROLLSELECT = _JewelScrollRect.GetGroupJewelItemList().Find(x => x.serial_no == JewelItemInfo.p_Jewelinfo.p_Jewel_serial_no);
        // The list item is highlighted only when it is present in the current list.
        if (findSCROLLSELECT != null) {
            findSCROLLSELECT.UpdateSelectStatus(true);
        }

        // Adding a serial that is already listed is a no-op.
        _AddBreakJewelNo(JewelItemInfo.p_Jewelinfo.p_Jewel_serial_no);

        // The hint panel hides once a slot is filled; ResetSelectInput shows it again.
        if (_txt_NameHelp) { _txt_NameHelp.transform.parent.gameObject.SetActive(false); }
        if (_btnDiscomposition) { _btnDiscomposition.interactable = (_breakJewels.Count > 0); }

        if (_btnPreviewReward) { _btnPreviewReward.interactable = (_breakJewels.Count > 0); }
    }

    /// <summary>
    /// Select Equipment > Drag 처리 함수
    /// </summary>
    /// <param name="dragInfo"></param>
    private void OnHandle_SelectJewelList(fcUI_Company_BreakJewelItem dragInfo) {
        // Same flow as the list-data overload but keyed by an item object; the instance-ID check
        // ignores a drag whose source is one of the slots themselves.
        var isExistItems = _lstSelectJewel.Find(x => x.gameObject.GetInstanceID() == dragInfo.gameObject.GetInstanceID());
        if (isExistItems != null) {
            return;
        }

        // A non-null result means this serial already sits in a slot.
        var finditems = _lstSelectJewel.Find(child => child.serial_no == dragInfo.serial_no);
        var lstTemp = _JewelScrollRect.GetGroupSelectedItemList();

        if (finditems == null) {
            finditems = _lstSelectJewel.Find(child => child.serial_no == 0);
            if (finditems == null) {
                return;
            }

            if (dragInfo != null && lstTemp.Count > dragInfo.index) {
                lstTemp[dragInfo.index] = true;
            }

            fcUIUtil.SetActive(finditems, true);
            finditems.transform.SetAsLastSibling();
        }

        // 똑같은 보석 두번 선택 > 해제로 변경
        else if (_lastSelectedJewel != null) {
            if (dragInfo != null && lstTemp.Count > dragInfo.index) { // 예외처리 처리 범위 확인(200개 이상 으로 증가 했을 경우)
                lstTemp[dragInfo.index] = false;
            }
            _OnHandle_DeselectEquipmentList(finditems);
            return;
        }
        if (finditems == null) {
            return;
        }

        if (_lastSelectedJewel != null && _lastSelectedJewel.serial_no != finditems.serial_no) {
            _lastSelectedJewel.UpdateSelectStatus(false);
        }
        _lastSelectedJewel = finditems;
        // Slot data is looked up in the player's jewel store by serial rather than taken from the
        // dragged item.
        _lastSelectedJewel.SetData_Jewel(fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(dragInfo.serial_no), false);
        _lastSelectedJewel.SetEffect();

        // Highlights the source item directly, since it is the list entry itself.
        dragInfo.UpdateSelectStatus(true);
        _AddBreakJewelNo(dragInfo.serial_no);

        if (_txt_NameHelp) { _txt_NameHelp.transform.parent.gameObject.SetActive(false); }
        if (_btnDiscomposition) { _btnDiscomposition.interactable = (_breakJewels.Count > 0); }

        if (_btnPreviewReward) { _btnPreviewReward.interactable = (_breakJewels.Count > 0); }
    }

    /// <summary>
    /// Empties one slot, drops its serial and list highlight, and when it was the focused slot
    /// moves focus to the serial now at the same position.
    /// </summary>
    private void _OnHandle_DeselectEquipmentList(fcUI_Company_BreakJewelItem dragInfo)
    {
        // Only removing the focused slot moves focus; other removals leave focus where it is.
        bool isCurrentOn = (dragInfo == _lastSelectedJewel && _lastSelectedJewel != null);

        int breakJewelIndex = _GetBreakJewelIndex(dragInfo.serial_no);
        // A serial that is not in _breakJewels ends here with the slot untouched.
        if (breakJewelIndex == -1) { return; }

        if (_JewelScrollRect)
            _JewelScrollRect.SetUpdateSelectStatus(dragInfo.serial_no, false);

        // Removal shifts later serials down, so breakJewelIndex now points at the entry that
        // followed the removed one.
        _RemoveBreakJewelNo(dragInfo.serial_no);

        dragInfo.Reset();
        dragInfo.UpdateSelectStatus(false);

        fcUIUtil.SetActive(dragInfo, false);
        if (isCurrentOn) // 현재 인벤토리에서 선택한 보석일 경우
        {
            ulong nextSelect = 0;
            if (_breakJewels.Count > 0)
            {
                // The clamp takes that next entry, or the new last one when the removed serial was
                // last; removing index 3 from four serials leaves three, and Min(2, 3) = 2 picks
                // the third.
                breakJewelIndex = Mathf.Min(_breakJewels.Count - 1, breakJewelIndex);
                nextSelect = _breakJewels[breakJewelIndex];
            }

            if (nextSelect != 0)
            {
                fcUI_ItemBase nextInfo = _JewelScrollRect.FindJewelInfo(nextSelect);
                if (nextInfo)
                {
                    // Clearing focus first makes the call below take the refocus path for a serial
                    // that already has a slot, instead of treating it as a second click on a
                    // focused jewel.
                    _lastSelectedJewel = null;
                    OnHandle_SelectJewelList(nextInfo as fcUI_Company_BreakJewelItem);
                }

                else
                {
                    // When the next serial is not in the visible list, the whole selection is
                    // dropped and the list rebuilt.
                    ResetSelectInput();
                    RefreshUI();
                }
            }

            else
            {
                // No serials remain, so only the slots and hint text are reset.
                ResetSelectInput();
            }
        }

        // Button state follows the remaining count after every removal.
        if (_btnDiscomposition) { _btnDiscomposition.interactable = (_breakJewels.Count > 0); }
        if (_btnPreviewReward) { _btnPreviewReward.interactable = (_breakJewels.Count > 0); }
    }

    /// <summary>
    /// Select Update
    /// </summary>
    private void _UpdateSelectedJewelStatus()
    {
        // Reapplies the highlight for each selected serial after the list items were refreshed.
        if (_JewelScrollRect)
        {
            for (int i = 0; i < _breakJewels.Count; ++i)
                _JewelScrollRect.SetUpdateSelectStatus(_breakJewels[i], true);
        }
    }

    //====================================================//

    /// <summary>
    /// 파
    /// 괴
    /// 
    /// 보
    /// 석
    /// index
    /// </summary>
    private int _GetBreakJewelIndex(ulong equipment_no) {
        // Linear search returning the position in pick order, or -1 when the serial is not
        // selected.
        for (int i = 0; i < _breakJewels.Count; ++i) {
            if (_breakJewels[i] == equipment_no) {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// 파
    /// 괴
    /// 
    /// 보
    /// 석
    /// 추
    /// 가
    /// </summary>
    private void _AddBreakJewelNo(ulong Jewel_no) {
        // Keeps serials unique and in pick order; that order decides the next focus after a
        // removal.
        if (!_breakJewels.Contains(Jewel_no)) {
            _breakJewels.Add(Jewel_no);
        }
    }

    /// <summary>
    /// 파
    /// 괴
    /// 
    /// 보
    /// 석
    /// 삭
    /// 제
    /// </summary>
    private void _RemoveBreakJewelNo(ulong Jewel_no) {
        // Removes the first matching serial; an absent serial is ignored.
        _breakJewels.Remove(Jewel_no);
    }

    //================================================//

    public void ResetSelectInput()
    {
        // Clears all ten slots and the serial list, drops focus and restores the hint; the buttons
        // end disabled since the list is now empty. It does not touch the scroll list, so most
        // callers follow it with RefreshUI.
        for (int i = 0; i < _lstSelectJewel.Count; ++i)
        {
            _lstSelectJewel[i].Reset();
            fcUIUtil.SetActive(_lstSelectJewel[i], false);
        }
        _breakJewels.Clear();
        _lastSelectedJewel = null;

        if (_txt_NameHelp) {
            _txt_NameHelp.transform.parent.gameObject.SetActive(true);
            _txt_NameHelp.text = fcSingleton<fcGameText>.Instance.GetText("UI_Compnay_BreakJewel_SelectJewelNotice");
        }

        if (_btnDiscomposition) {_btnDiscomposition.interactable = (_breakJewels.Count > 0);}
        if (_btnPreviewReward) { _btnPreviewReward.interactable = (_breakJewels.Count > 0); }
    }

    /// <summary>
    /// 분해 보상물 리스트
    /// </summary>
    private void _OnHandle_BreakJewelReward() {
        // Collects one reward group key per selected jewel, duplicates included, skips serials no
        // longer in the player's store, and opens the shared stage reward popup with them as a
        // preview.
        List<int> rewardGroupList = new List<int>();
        foreach (ulong serial_no in _breakJewels) {
            fcJewelInfo jewelInfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(serial_no);
            if (jewelInfo == null) {
                continue;
            }

            rewardGroupList.Add(jewelInfo.p_BreakRewardGroupKey);
        }

        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_StageInfo_Reward, new fcStageRewardPopupInfo(rewardGroupList), fcE_Canvas_SortOrder.Popup);
    }

    /// <summary>
    /// Sends one break request for the current selection; it needs at least one selected serial and
    /// no pending snapshot.
    /// </summary>
    private void _OnHandle_BreakJewelReq() {
        if (_breakJewels.Count == 0 || _requestBreakJewels.Count > 0) {
            return;
        }

        _requestBreakJewels.Clear();
        // Copies the selection so later UI changes do not alter the list being sent.
        _requestBreakJewels.AddRange(_breakJewels);

        if (_requestBreakJewels.Count > 0) {
            bool hasEnchantedJewel = false;
            foreach (ulong serial_Key in _requestBreakJewels) {
                fcJewelInfo jewelInfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(serial_Key);
                if (jewelInfo == null) {
                    continue;
                }

                // Any Grade2 or higher jewel asks for confirmation first; _SelectRarity never
                // picks these, but manual picks can.
                if (jewelInfo.p_Grade >= ITEM_GRADE_TYPE.Grade2) {
                    hasEnchantedJewel = true;
                    break;
                }
            }

            if (hasEnchantedJewel) {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(
                    fcSingleton<fcGameText>.Instance.GetText("UI_Company_BreakJewel_EnchantedAsk"),
                    fcE_MESSAGEBOX_TYPE.OKCANCEL,
                    (fcE_MESSAGEBOX_CONFIRM_TYPE type) => {
                        if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
                            // The snapshot list is passed by ref to the packet handler.
                            fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.BreakJewelReq(ref _requestBreakJewels);
                        }
                        else {
                            // Cancel empties the snapshot so the next button press can send again.
                            _requestBreakJewels.Clear();
                        }
                    }
                );
            }
            else {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.BreakJewelReq(ref _requestBreakJewels);
            }
        }
    }

    /// <summary>
    /// Only a result of 0 starts the break animation; any other value leaves slots and selection as
    /// they were.
    /// </summary>
    private void _UpdateBreakJewelComplete(int result) {
        if (result != 0) {
            return;
        }

        _breakAnimationOn = true;
        StartCoroutine(_BreakAnimation());
    }

    /// <summary>
    /// 타임라인에 보상처리가 포함되어있음. 보상 알림창 열림 여부 무시
    /// </summary>
    private void _UpdateBreakJewelCompleteReward() {
        // Only records the notice; _BreakAnimation waits on this flag whichever of the two
        // messages arrives first.
        _receiveReward = true;
    }

    private IEnumerator _BreakAnimation()
    {
        if (_breakAnimationOn == false)
            yield break;

        // Input stays blocked from here until ReleaseBlock near the end, so any exit added in
        // between must release it too.
        fcSingleton<fcUIManager>.Instance.UiBlock.SetBlock(0f); // 연출중 터치 되지 않도록 막음

        List<fcEffectObject> templst = new List<fcEffectObject>();
        // Plays each filled slot in sibling order, each taking 0.17 + 0.03 = 0.2 seconds, so ten
        // jewels take about two seconds.
        for (int i = 0; i < _goJewelPosition.transform.childCount; ++i)
        {
            var obj = _goJewelPosition.transform.GetChild(i);
            var each = obj.GetComponent<fcUI_Company_BreakJewelItem>();
            if (each == null) { continue; }
            // Free slots (serial 0) have nothing to break and are skipped.
            if (each.serial_no == 0) { continue; }

            // Effects are kept so they can be destroyed after the reward popup opens.
            templst.Add(fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.Decomposition_Equipment, each.gameObject, 1));
            yield return new WaitForSeconds(0.17f);

            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.CRAFT_EQUIPMENT_DISASSEMBLE_1, true);
            yield return new WaitForSeconds(0.03f);

            each.SetEnable(false);
            each.DestroyEffect();
        }

        // Polls once per frame until the reward notice is in; if it came before the result, the
        // loop ends after one frame.
        while (true) {
            yield return null;
            if (_receiveReward) {
                break;
            }
        }

        yield return new WaitForSeconds(0.2f);

        // 파
        // 괴
        // 완
        // 료
        ResetSelectInput();
        // Rebuilds the list without jumping back to the top.
        RefreshUI(false);

        fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(ContentsRewardType.JewelBreak);

        fcSingleton<fcUIManager>.Instance.UiBlock.ReleaseBlock(); // 파괴 완료했음. 터치 가능

        // Both flags are cleared so the next break waits for fresh messages.
        _receiveReward = false;
        _breakAnimationOn = false;

        // Entries already destroyed compare equal to null under Unity's object comparison and are
        // skipped.
        for (int i = 0; i < templst.Count; ++i) {
            if (templst[i] != null) {
                Destroy(templst[i].gameObject);
            }
        }
        templst.Clear();
    }

    //==================================================================//

    public void Enter() { }

    public void Leave()
    {
        // Leaving closes any open tooltip and returns the main slide view to its first tab.
        fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
        fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(p_ui_type);
    }

    public void SlideCompletion() { }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        // BreakJewel carries the result code in _data_int1, BreakJewelReward only signals that
        // rewards arrived; other sub types are ignored.
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
        case fcE_Sub_Type.BreakJewel:
            _UpdateBreakJewelComplete(ui_info._data_int1);
            break;

        case fcE_Sub_Type.BreakJewelReward:
            _UpdateBreakJewelCompleteReward();
            break;
        }
    }
}
