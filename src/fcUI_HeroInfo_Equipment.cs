/*
 * Runs a hero's equipment panel. On awake it creates one slot per equipment type under the scroll
 * content. SetCharacter fills those slots from the player's equipment data, plays an effect when
 * an equipped item changes, and sets a tip by attack type. Clicking a slot toggles its menu and
 * opens a list of owned items filtered to that type. Picking from the list, auto-equip and
 * auto-unequip all send attach or detach requests through the network manager. Most state changes
 * end in _SlotRectUpdate, which stacks the slots and resizes the content, and
 * _lastSelectEquipmentSlot tracks which slot the open list belongs to.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// _heroInfo and _heroBaseInfo are inherited fields; _heroBaseInfo is reassigned in SetCharacter
/// whenever a hero is given.
/// </summary>
public class fcUI_HeroInfo_Equipment : fcUI_HeroInfo_Base
{
    /// <summary>
    /// Owned-item list shown when a slot is clicked; LinkScroll can replace it after awake.
    /// </summary>
    [SerializeField]
    fcUI_EquipmentSlotScrollRect _equipmentSlotScrollRect;
    [SerializeField]
    fcUIButton _btn_auto_equip;
    [SerializeField]
    fcUIButton _btn_auto_Unequip;

    /// <summary>
    /// Shown and hidden together with the list; its button, if it has one, closes the list.
    /// </summary>
    [SerializeField]
    GameObject _goScrollEquipmentCover;
    /// <summary>
    /// Looked up on the cover object in _OnAwake rather than assigned in the inspector.
    /// </summary>
    fcUIButton _btnScrollEquipmentCover;

    [SerializeField]
    Text _txtEquipmentTip;

    /// <summary>
    /// Extra vertical gap added to each slot's step in _SlotRectUpdate.
    /// </summary>
    [SerializeField]
    float _spacingY;

    [SerializeField]
    fcUI_ScrollRect _scrollrect;

    [SerializeField]
    string _soundNameAttachEquipment = string.Empty;
    [SerializeField]
    string _soundNameDetachEquipment = string.Empty;

    /// <summary>
    /// Slot whose list or menu was opened last. A second click on the same slot while the list is
    /// open hides the list. Closing the list, a menu choice and the end of SetCharacter all reset
    /// it to null.
    /// </summary>
    fcUI_EquipmentSlot _lastSelectEquipmentSlot;

    /// <summary>
    /// Loaded once in _OnAwake and instantiated once per EQUIPMENT_TYPE.
    /// </summary>
    string _dragResourceName = "UIH_EquipmentItem";
    // 장비 장착 타입별 장비 슬롯
    Dictionary<EQUIPMENT_TYPE, fcUI_EquipmentSlot> _dicEquipmentSlot = new Dictionary<EQUIPMENT_TYPE, fcUI_EquipmentSlot>();

    /// <summary>
    /// Only the x value is read, for the horizontal start offset in _SlotRectUpdate. Slot height
    /// there comes from each slot's own sizeDelta.
    /// </summary>
    [SerializeField]
    Vector2 _cellSize = new Vector2(0, 170);
    /// <summary>
    /// Used twice: as the first slot's vertical start and as an extra gap after every slot.
    /// </summary>
    [SerializeField]
    float _cellOffset = 25;

    /// <summary>
    /// Effects spawned when an equipped item changes. They are destroyed on each SetCharacter with
    /// a hero and on disable.
    /// </summary>
    List<fcEffectObject> _equipEffects = new List<fcEffectObject>();

    /// <summary>
    /// Hero number last shown. Comparing it with the new hero tells a hero switch, which plays no
    /// effects, from a gear change on the same hero, which does.
    /// </summary>
    ulong _hero_num;

    Coroutine _scrollPosCorutine;
    /// <summary>
    /// Keeps ScrollNormalizePos looping; a user drag clears it.
    /// </summary>
    bool _scrollAutoMove;

    /// <summary>
    /// Serialized references left empty are looked up by child name. Only the cover and the
    /// auto-equip button have this fallback; the unequip button must be assigned.
    /// </summary>
    protected override void _OnAwake()
    {
        if (_goScrollEquipmentCover == null)
        {
            _goScrollEquipmentCover = fcUIUtil.FindChild(gameObject, "ScrollEquipmentCover");
        }

        if( _btn_auto_equip == null )
        {
            _btn_auto_equip = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_AutoEquip");
        }

        if (_btn_auto_equip)
        {
            _btn_auto_equip.onClick.AddListener(OnHandleAutoEquip);

            Text text = fcUIUtil.FindComponent<Text>(_btn_auto_equip.gameObject, "Text");
            if (text)
            {
                text.text = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlot_AutoEquip", true);
            }
        }

        if (_btn_auto_Unequip)
        {
            _btn_auto_Unequip.onClick.AddListener(OnHandleAutoUnEquip);

            Text text = fcUIUtil.FindComponent<Text>(_btn_auto_Unequip.gameObject, "Text");
            if (text)  {
                text.text = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlot_AutoUnequip", true);
            }
        }


        if ( _goScrollEquipmentCover )
        {
            _btnScrollEquipmentCover = _goScrollEquipmentCover.GetComponent<fcUIButton>();
            if (_btnScrollEquipmentCover)
            {
                _btnScrollEquipmentCover.onClick.AddListener(_OnHandleCloseScrollEquipment);
            }

            // The list starts closed, so the cover starts hidden.
            _goScrollEquipmentCover.SetActive(false);
        }

        if (_equipmentSlotScrollRect != null)
        {
            // Builds the list entries once and keeps the list hidden until a slot is clicked.
            _equipmentSlotScrollRect.CreateEquipmentList();
            _equipmentSlotScrollRect.gameObject.SetActive(false);
        }


        GameObject oPrefab = fcResourceManager.LoadPrefab(_dragResourceName);
        // Assumes EQUIPMENT_TYPE values run contiguously from Equipment_Weapon up to Count; every
        // loop in the class uses this range.
        for (EQUIPMENT_TYPE equipTypeIndex = EQUIPMENT_TYPE.Equipment_Weapon; equipTypeIndex < EQUIPMENT_TYPE.Count; ++equipTypeIndex)
        {
            // 드래그 게임오브젝트 생성
            GameObject oDragObject = null;
            // Each instance is parented under _scrollrect.content, so _scrollrect must be assigned
            // before awake.
            fcUIUtil.CreateUIInstanceObject(out oDragObject, oPrefab, _scrollrect.content.gameObject);

            // 드래그 설정
            fcUI_EquipmentSlot _equipmentSlot = oDragObject.GetComponent<fcUI_EquipmentSlot>();
            // Slots start inactive; SetCharacter activates each one it finds in the dictionary.
            fcUIUtil.SetActive(oDragObject, false);
            // An instance without fcUI_EquipmentSlot stays inactive and out of the dictionary, so
            // it is never positioned or filled.
            if( _equipmentSlot == null )
            {
                continue;
            }
            _equipmentSlot.equipmentType = equipTypeIndex;
            _equipmentSlot.SetData(null);
   
            // Each type is visited once, so Add never meets a duplicate key. _SlotRectUpdate
            // stacks slots in the dictionary's enumeration order.
            _dicEquipmentSlot.Add(equipTypeIndex, _equipmentSlot);
        }

        // A user drag on the slot scroll stops any running ScrollNormalizePos loop.
        _scrollrect.listenerBeginDrag.AddListener(_OnHandleBeginDrag);

        _SlotRectUpdate();
    }

    /// <summary>
    /// Each Bind must have a matching UnBind with the same event and handler. The close event goes
    /// to the overload that closes only when _data_bool1 is true.
    /// </summary>
    protected override void Inner_Bind()
    {
        Bind<fcSyncSnedInfo_EquipmentSlot_Click>(fcE_SyncSpecific.HeroPanel_Click_Equipped_Item, _OnHandleSelectEquipmentDragInfo);
        Bind<fcSyncSendInfo_EquipmentItem_Click>(fcE_SyncSpecific.HeroPanel_Click_EquipMenu, _OnHandleClickedEquipmentDragMenu);
        Bind<fcSyncSendInfo_SelectItem_SerialNo>(fcE_SyncSpecific.HeroPanel_Click_Equip_Item, _OnHandleSelectScrollEquipmentSlot);
        this.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Close_ScrollEquipment, _OnHandleCloseScrollEquipment);
        this.Bind<fcSyncSendinfo_UpdateEquipStatus>(fcE_SyncSpecific.HeroPanel_UpdateEquipStatus, _Notify_RefreshEquipStatus);
        this.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Click_ShowOriginalStatus, _OnHandle_ShowOriginalStatus);
    }
    protected override void Inner_UnBind()
    {
        UnBind<fcSyncSnedInfo_EquipmentSlot_Click>(fcE_SyncSpecific.HeroPanel_Click_Equipped_Item, _OnHandleSelectEquipmentDragInfo);
        UnBind<fcSyncSendInfo_EquipmentItem_Click>(fcE_SyncSpecific.HeroPanel_Click_EquipMenu, _OnHandleClickedEquipmentDragMenu);
        UnBind<fcSyncSendInfo_SelectItem_SerialNo>(fcE_SyncSpecific.HeroPanel_Click_Equip_Item, _OnHandleSelectScrollEquipmentSlot);
        this.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Close_ScrollEquipment, _OnHandleCloseScrollEquipment);
        this.UnBind<fcSyncSendinfo_UpdateEquipStatus>(fcE_SyncSpecific.HeroPanel_UpdateEquipStatus, _Notify_RefreshEquipStatus);
        this.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Click_ShowOriginalStatus, _OnHandle_ShowOriginalStatus);
    }

    void OnEnable()
    {
        // Re-lays out the slots when the panel reappears, but only after _OnAwake has created
        // them.
        if(_dicEquipmentSlot.Count > 0)
        {
            _SlotRectUpdate();
        }
    }

    void OnDisable()
    {
        // Closes the list and clears the selection, so the panel always reopens with the list
        // closed.
        _OnHandleCloseScrollEquipment();

        // Effects are parented under slot objects, so they are destroyed here rather than left on
        // the hidden panel.
        foreach (fcEffectObject fxObj in _equipEffects)
        {
            if (fxObj != null)
            {
                Destroy(fxObj.gameObject);
            }
        }
        _equipEffects.Clear();
    }

    
    /// <summary>
    /// Order matters. The list is closed first for a null hero, then the base call runs, then slots
    /// and tip are rebuilt, then layout, list refresh and scroll position follow, and the selection
    /// is cleared last.
    /// </summary>
    public override void SetCharacter(HeroInfo hero_info, bool isInitialized)
    {
        if (hero_info == null)
        {
            // Closing also clears _lastSelectEquipmentSlot, so the list refresh below, which reads
            // _heroInfo.hero_no, is skipped when there is no hero.
            _OnHandleCloseScrollEquipment();
        }

        base.SetCharacter(hero_info, isInitialized);

        if (isInitialized)
        {
            // A fresh initialization turns the original-stat view off again.
            _equipmentSlotScrollRect.ownedEquipmentGroupItem.isOriginalShowStat = false;
        }


        if (_heroInfo == null)
        {
            // With no hero, every slot is emptied but keeps its current active state.
            foreach (fcUI_EquipmentSlot _equipmentSlot in _dicEquipmentSlot.Values)
            {
                _equipmentSlot.SetData(null);
            }

            if (_txtEquipmentTip)
            {
                _txtEquipmentTip.text = string.Empty;
            }
        }
        else
        {
            _heroBaseInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(hero_info.hero_key, fcE_DATAINFO_TYPE.Hero);

            // Example: switching from hero 5 to hero 7 sets this to true and suppresses effects.
            // Refreshing hero 7 after a new weapon arrives leaves it false, so the weapon slot
            // plays ItemEquip.
            bool bSizeChanged = (_hero_num != _heroInfo.hero_no);
            _hero_num = _heroInfo.hero_no;

            foreach (fcEffectObject fxObj in _equipEffects)
            {
                if (fxObj != null)
                {
                    Destroy(fxObj.gameObject);
                }
            }
            _equipEffects.Clear();

            for (EQUIPMENT_TYPE equipTypeIndex = EQUIPMENT_TYPE.Equipment_Weapon; equipTypeIndex < EQUIPMENT_TYPE.Count; ++equipTypeIndex)
            {
                EquipmentInfo _equipInfo = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfoByEquipHero(_heroInfo, equipTypeIndex);

                fcUI_EquipmentSlot _equipmentSlot = null;
                if ( _dicEquipmentSlot.TryGetValue(equipTypeIndex, out _equipmentSlot) )
                {
                    // Read before SetData replaces the slot's data, so the old and new serials can
                    // be compared.
                    ulong prevSerial = _equipmentSlot.serial_no;

                    fcUIUtil.SetActive(_equipmentSlot, true);

                    _equipmentSlot.SetData(_equipInfo);
                    _equipmentSlot.dragInfo.isEquipped = true;

                    // An effect plays only when the slot now holds an item with a different
                    // serial; emptying a slot plays none.
                    if (bSizeChanged == false && _equipInfo != null && prevSerial != _equipInfo.serial_no)
                    {
                        _equipEffects.Add(fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ItemEquip, _equipmentSlot.dragInfo.gameObject, 1));
                    }

                    // If the list is open for this slot's type, the menu is toggled and the list
                    // stays visible only if the menu ends up active.
                    if (_equipmentSlotScrollRect.gameObject.activeInHierarchy &&
                        _lastSelectEquipmentSlot != null &&
                        _equipmentSlot.equipmentType == _lastSelectEquipmentSlot.equipmentType
                    )
                    {
                        _equipmentSlot.dragInfo.ToggleMenu();
                        fcUIUtil.SetActive(_equipmentSlotScrollRect, _equipmentSlot.dragInfo.IsActiveMenu);
                    }
                }
            }

            if (_heroBaseInfo != null)
            {
                if( _txtEquipmentTip )
                {
                    // The tip is chosen by attack type: physical or magic text, and empty for any
                    // other type.
                    if( _heroBaseInfo._attackType == HERO_ATTACK_TYPE.Attack )
                    {
                        _txtEquipmentTip.text = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlot_DmgTypeInfo_Physical", true);
                    }
                    else if( _heroBaseInfo._attackType == HERO_ATTACK_TYPE.MagicAttack )
                    {
                        _txtEquipmentTip.text = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlot_DmgTypeInfo_Magic", true);
                    }
                    else {
                        _txtEquipmentTip.text = string.Empty;
                    }
                }
            }
            else if (_txtEquipmentTip)
            {
                _txtEquipmentTip.text = string.Empty;
            }
        }

        // 리스트 업데이트 후 보정
        _SlotRectUpdate();

        // Reloads the open list so it reflects the hero's new equipment for the selected type.
        if (_equipmentSlotScrollRect.isActiveAndEnabled &&
            _lastSelectEquipmentSlot != null
        )
        {
            _equipmentSlotScrollRect.RefreshEquipmentList(_heroInfo.hero_no, _lastSelectEquipmentSlot.equipmentType);
        }

        if( _lastSelectEquipmentSlot != null )
        {
            // For Accessory1 the scroll position is (0,0) while the list is open and (0,1)
            // otherwise. This overrides the reset in _SlotRectUpdate.
            if( _lastSelectEquipmentSlot.equipmentType == EQUIPMENT_TYPE.Equipment_Accessory1 )
            {
                if( _equipmentSlotScrollRect.isActiveAndEnabled )
                {
                    _scrollrect.normalizedPosition = Vector2.zero;
                }
                else
                {
                    _scrollrect.normalizedPosition = Vector2.up;
                }
            }
        }


        // Always cleared, so the next slot click reopens the list rather than closing it.
        _lastSelectEquipmentSlot = null;
    }

    /// <summary>
    /// Adds enough content height to keep an open menu below the slot reachable, and returns
    /// whether the menu is open.
    /// </summary>
    bool _SetScrollSize(fcUI_EquipmentSlot equipmentSlot)
    {
        float contentMarginHeight = 0;

        bool bIsOpen = (equipmentSlot.dragInfo.openMenuCount > 0);

        if( bIsOpen )
        {
            // Example: anchored y -300, pivot y 0.5 and startMenuPosY 100 give -350. A 400-high
            // menu in a 600-high view then needs 350 + 400 - 600 = 150 of extra height.
            float distMenuTopPos = equipmentSlot.rectTransform.anchoredPosition.y - equipmentSlot.rectTransform.pivot.y * equipmentSlot.dragInfo.startMenuPosY;
            contentMarginHeight = Mathf.Abs(distMenuTopPos) + equipmentSlot.dragInfo.preferredOpenMenuHeight - _scrollrect.rectTransformBase.sizeDelta.y;
        }

        // A negative margin, meaning the menu already fits, is clamped to 0.
        _SlotRectUpdate(Mathf.Max(0,contentMarginHeight));

        return bIsOpen;
    }
    // 장비 슬롯 위치 재조정
    void _SlotRectUpdate(float contentMarginHeight = 0)
    {
        float currentHeight = 0;

        Vector3 _tempPivotVector3 = Vector3.zero;
        int cellInex = 0;

        // The z part of the start vector also becomes the slots' anchored z.
        Vector3 _cellStartPivot = new Vector3(_cellSize.x * (1 - _scrollrect.content.pivot.x), _cellOffset, _cellSize.y * (1 - _scrollrect.content.pivot.y));

        float _contentHeightLast = 0;
        foreach (fcUI_EquipmentSlot _ctrlData in _dicEquipmentSlot.Values)
        {
            RectTransform _rect = _ctrlData.rectTransform;

            fcUIUtil.SetAnchorPreset(ref _rect, fcUIUtil.AnchorType.Top_Left);
            _tempPivotVector3.Set(_rect.sizeDelta.x * _rect.pivot.x, -currentHeight, 0);

            _rect.localScale = Vector3.one;
            _rect.anchoredPosition3D = _cellStartPivot + _tempPivotVector3;

            currentHeight += _rect.sizeDelta.y * _rect.pivot.y + _spacingY + _cellOffset;

            _contentHeightLast = currentHeight;

            ++cellInex;
        }

        Vector2 _contentSize = _scrollrect.content.sizeDelta;
        _contentSize.y = Mathf.Max( _scrollrect.defaultContentSize.y, _contentHeightLast + contentMarginHeight );
        _scrollrect.content.sizeDelta = _contentSize;
        // Every layout resets the scroll to (1,1). Callers that want another position must set it
        // after calling this.
        _scrollrect.normalizedPosition = Vector2.one;
    }

    /// <summary>
    /// Closes the previous slot's menu only if that slot held an item (serial not 0).
    /// </summary>
    void _OnHandleSelectEquipmentSlot(fcUI_EquipmentSlot equipmentSlot)
    {
        if( _lastSelectEquipmentSlot != null && _lastSelectEquipmentSlot.dragInfo.serial_no != 0)
        {
            _lastSelectEquipmentSlot.dragInfo.CloseMenu();
        }

        if (_equipmentSlotScrollRect != null)
        {
            // The list opens for a different slot or when it is hidden. Clicking the same slot
            // while the list is open hides it.
            bool bActiveScroll = (_lastSelectEquipmentSlot != equipmentSlot || _equipmentSlotScrollRect.gameObject.activeInHierarchy == false);
            _equipmentSlotScrollRect.gameObject.SetActive(bActiveScroll);
            fcUIUtil.SetActive(_goScrollEquipmentCover, bActiveScroll);

            if (bActiveScroll)
            {
                _equipmentSlotScrollRect.RefreshEquipmentList(_heroInfo.hero_no, equipmentSlot.equipmentType);
            }
        }

        _lastSelectEquipmentSlot = equipmentSlot;
    }

    void _OnHandleSelectEquipmentDragInfo(fcSyncSnedInfo_EquipmentSlot_Click send_info)
    {
        _OnHandleSelectEquipmentDragInfo(send_info.slotItem);
    }
    /// <summary>
    /// Main slot-click handler. It resets the list, decides whether the list is shown, opens the
    /// slot's menu if it has an item, resizes the content and auto-scrolls to the slot.
    /// </summary>
    void _OnHandleSelectEquipmentDragInfo(fcUI_EquipmentSlot equipmentSlot)
    {
        if (_scrollrect)
        {
            // Stops leftover momentum and resets the list position before the list is reused.
            _equipmentSlotScrollRect.StopMovement();
            _equipmentSlotScrollRect.ResetMovePosition();
        }

        // The same slot keeps its menu here, so the ToggleMenu below can close it.
        if (_lastSelectEquipmentSlot != null && _lastSelectEquipmentSlot != equipmentSlot)
        {
            _lastSelectEquipmentSlot.dragInfo.CloseMenu();
        }
        
        bool bActiveScroll = false;
        if (_equipmentSlotScrollRect != null)
        {
            bActiveScroll = (_lastSelectEquipmentSlot != equipmentSlot || _equipmentSlotScrollRect.gameObject.activeInHierarchy == false);
            _equipmentSlotScrollRect.gameObject.SetActive(bActiveScroll);
            fcUIUtil.SetActive(_goScrollEquipmentCover, bActiveScroll);

            if (bActiveScroll)
            {
                _equipmentSlotScrollRect.RefreshEquipmentList(_heroInfo.hero_no, equipmentSlot.equipmentType);
            }
        }

        // Draws this slot and its menu above the others. The layout is unchanged, because
        // _SlotRectUpdate places slots by dictionary order, not sibling order.
        equipmentSlot.transform.SetAsLastSibling();

        bool bOpen = false;

        // An empty slot (serial 0) only opens the list; it has no menu to toggle.
        if (equipmentSlot.serial_no > 0)
        {
            equipmentSlot.dragInfo.ToggleMenu();

            bOpen = _SetScrollSize(equipmentSlot);
        }

        _lastSelectEquipmentSlot = equipmentSlot;

        
        // Scroll target: 0 for Weapon, 0.5 for Armor with an open menu (otherwise 0), and 1 for
        // every other type.
        float newPosNormal = 0;
        if (_lastSelectEquipmentSlot.equipmentType == EQUIPMENT_TYPE.Equipment_Weapon)
        {
            newPosNormal = 0;
        }
        else if (_lastSelectEquipmentSlot.equipmentType == EQUIPMENT_TYPE.Equipment_Armor)
        {
            newPosNormal = bOpen ? 0.5f : 0;
        }
        else
        {
            newPosNormal = 1;
        }

        if (_scrollrect)
        {
            _scrollrect.SetAutoScrollRate(newPosNormal, false);
        }

    }

    /// <summary>
    /// Moves the scroll toward targetPos a little each frame until it arrives or a drag clears
    /// _scrollAutoMove.
    /// </summary>
    IEnumerator ScrollNormalizePos(Vector2 targetPos)
    {
        Vector2 current = _scrollrect.normalizedPosition;

        _scrollAutoMove = true;
        while( _scrollAutoMove )
        {
            // The step is at most 3 times deltaTime. At 60 fps that is 0.05 a frame, so going from
            // 1 to 0 takes about 20 frames.
            _scrollrect.normalizedPosition = Vector2.MoveTowards(_scrollrect.normalizedPosition, targetPos, Time.deltaTime * 3);
            // Only y is checked. Within 0.009 the position snaps exactly to the target.
            if( System.Math.Abs(targetPos.y - _scrollrect.normalizedPosition.y ) <= 0.009f)
            {
                _scrollrect.normalizedPosition = targetPos;
                _scrollAutoMove = false;
                break;
            }
            yield return (null);
        }

        // Cleared however the loop ends, including when a drag stops it.
        _scrollPosCorutine = null;
    }

    void _OnHandleClickedEquipmentDragMenu(fcSyncSendInfo_EquipmentItem_Click send_info)
    {
        _OnHandleClickedEquipmentDragMenu(send_info.menu, send_info.equipItem);
    }
    /// <summary>
    /// strMenu is not examined. Any menu choice deactivates the item, closes the list and clears
    /// the selection.
    /// </summary>
    void _OnHandleClickedEquipmentDragMenu(string strMenu, fcUI_ItemBase dragInfo)
    {
        if( dragInfo )
        {
            dragInfo.Notify_Active(false);
        }

        _OnHandleCloseScrollEquipment();
        _lastSelectEquipmentSlot = null;
    }

    void _OnHandleSelectScrollEquipmentSlot(fcSyncSendInfo_SelectItem_SerialNo send_info)
    {
        _OnHandleSelectScrollEquipmentSlot(send_info._serial_no);
    }
    /// <summary>
    /// Handles a pick from the list. The list always closes, and a request is sent only if the item
    /// exists and is not already on this hero.
    /// </summary>
    void _OnHandleSelectScrollEquipmentSlot(ulong serial_no)
    {
        if (_equipmentSlotScrollRect == null)
        {
            return;
        }

        fcUIUtil.SetActive(_goScrollEquipmentCover, false);
        _equipmentSlotScrollRect.gameObject.SetActive(false);

        EquipmentInfo _equipmentInfo = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(serial_no);

        if (_equipmentInfo != null && _equipmentInfo.hero_no != _heroInfo.hero_no)
        {
            // The preview popup is told to refresh on close before the request; it stays set until
            // told otherwise.
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.IsUpdateWhileCloseThisPopup, true);
            // Equipping goes to the network manager; the slots refresh later, when SetCharacter
            // runs with the updated data.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.AttachEquipmentReq(serial_no, _heroInfo.hero_no);
        }

        _SlotRectUpdate();
    }

    /// <summary>
    /// Closes only when the event's bool flag is true; otherwise it does nothing.
    /// </summary>
    void _OnHandleCloseScrollEquipment(fcSyncSendInfo_Basic send_info)
    {
        if(send_info._data_bool1)
        {
            _OnHandleCloseScrollEquipment();
        }
    }
    /// <summary>
    /// Central close path. The list and the last slot are null-checked, so it can run when nothing
    /// is open.
    /// </summary>
    void _OnHandleCloseScrollEquipment()
    {
        fcUIUtil.SetActive(_goScrollEquipmentCover, false);

        if (_equipmentSlotScrollRect)
        {
            _equipmentSlotScrollRect.gameObject.SetActive(false);
        }
        if (_lastSelectEquipmentSlot)
        {
            _lastSelectEquipmentSlot.dragInfo.CloseMenu();
        }
        _lastSelectEquipmentSlot = null;

        _SlotRectUpdate();
    }

    /// <summary>
    /// Switches the list between original and current stat sizing. It then recomputes the content
    /// margin for the slot in _data_object and scrolls to it if its menu is open.
    /// </summary>
    void _OnHandle_ShowOriginalStatus(fcSyncSendInfo_Basic send_info)
    {
        bool show_origin_stat = send_info._data_bool1;
        if (_equipmentSlotScrollRect)
        {
            _equipmentSlotScrollRect.RefreshEquipmentListSizeByOriginalStat(show_origin_stat);
        }

        fcUI_EquipmentSlot _equipmentSlot = (fcUI_EquipmentSlot)send_info._data_object; 
        _SetScrollSize(_equipmentSlot);

        if(_equipmentSlot != null && _equipmentSlot.dragInfo.openMenuCount > 0)
        {
            float newPosNormal = 0;
            if (_equipmentSlot.equipmentType == EQUIPMENT_TYPE.Equipment_Weapon)
            {
                newPosNormal = 0;
            }
            else if (_equipmentSlot.equipmentType == EQUIPMENT_TYPE.Equipment_Armor)
            {
                // The menu is known to be open here, so Armor always targets 0.5.
                newPosNormal = 0.5f;
            }
            else
            {
                newPosNormal = 1;
            }

            if (_scrollrect)
            {
                _scrollrect.SetAutoScrollRate(newPosNormal, true);
            }
        }
    }

    /// <summary>
    /// Starts from the item the hero already wears and scans only unequipped items (hero_no 0) of
    /// the requested type. It returns the best-scoring candidate, or null when nothing beats the
    /// current item.
    /// </summary>
    EquipmentInfo GetBestItem(EQUIPMENT_TYPE equipment_type)
    {
        EquipmentInfo bestItem = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfoByEquipHero(_heroInfo, equipment_type);
        EquipmentInfo oldItem = bestItem;

        foreach (EquipmentInfo equipInfo in fcSingleton<fcPlayerInfo>.Instance.dicEquipmentList.Values)
        {
            // Items worn by any hero are skipped, so auto-equip never takes gear from another
            // hero.
            if(equipInfo.hero_no != 0)
            {
                continue;
            }

            fcDataInfoEquipment dataInfoEquip = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(equipInfo.key, fcE_DATAINFO_TYPE.Equipment);
            if(dataInfoEquip == null || dataInfoEquip._equipmentType != equipment_type )
            {
                continue;
            }

            bool bPass = true;

            for (int i = 0; i < equipInfo.stat_info.Count; i++)
            {
                // An item is rejected if it has any positive Attack stat and the hero is not a
                // physical attacker, or any positive MagicAttack stat and the hero is not a magic
                // attacker. Zero-valued stats are ignored.
                if( equipInfo.stat_info[i].value > 0)
                {
                    EquipmentStatType state = (EquipmentStatType)equipInfo.stat_info[i].type;
                    if (state == EquipmentStatType.Attack && _heroBaseInfo._attackType != HERO_ATTACK_TYPE.Attack ||
                        state == EquipmentStatType.MagicAttack && _heroBaseInfo._attackType != HERO_ATTACK_TYPE.MagicAttack
                        )
                    {
                        bPass = false;
                        break;
                    }
                }
            }

            if( bPass == false )
            {
                continue;
            }

            // The worn item is never filtered, so it stays the baseline even if it would fail the
            // stat check.
            if( bestItem == null )
            {
                bestItem = equipInfo;
            }
            else
            {
                float bestscore = fcUIUtil.GetEquipmentScore(bestItem);
                float currentscore = fcUIUtil.GetEquipmentScore(equipInfo);

                // Strictly greater, so on a tie the earlier item, starting with the worn one, is
                // kept.
                if( currentscore > bestscore)
                {
                    bestItem = equipInfo;
                }
            }
        }

        // Also covers an empty slot with no candidates (null equals null), which likewise yields
        // null.
        if( oldItem == bestItem )
        {
            return null;
        }
        return bestItem;
    }
    /// <summary>
    /// Collects at most one upgrade per type and sends a single request for one item or a list
    /// request for several.
    /// </summary>
    void OnHandleAutoEquip()
    {
        //장비 자동착용
        List<AttachEquipmentInfo> autoEquipList = new List<AttachEquipmentInfo>();
        for (EQUIPMENT_TYPE equipTypeIndex = EQUIPMENT_TYPE.Equipment_Weapon; equipTypeIndex < EQUIPMENT_TYPE.Count; ++equipTypeIndex)
        {
            EquipmentInfo bestItem = GetBestItem(equipTypeIndex);
            if(bestItem != null)
            {
                autoEquipList.Add(new AttachEquipmentInfo(bestItem.serial_no, _heroInfo.hero_no));
            }
        }
        // Sent before any request, even when no upgrade was found.
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.IsUpdateWhileCloseThisPopup, true);

        if (autoEquipList.Count == 1)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.AttachEquipmentReq(autoEquipList[0]._attach_equipment_no, autoEquipList[0]._attach_hero_no);
        }
        else if(autoEquipList.Count > 1 )
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.AttachEquipmentListReq(autoEquipList);
        }
    }


    // 장착중인지 확인
    bool UnEquipAble(EQUIPMENT_TYPE type)
    {
        if (_dicEquipmentSlot.ContainsKey(type) && 
            _dicEquipmentSlot[type] != null &&
            _dicEquipmentSlot[type].equipmentInfo != null &&
            _dicEquipmentSlot[type].equipmentInfo.hero_no > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Collects every detachable equipped item. If any type cannot take one more item, an error is
    /// shown and nothing is sent, not even items already collected.
    /// </summary>
    void OnHandleAutoUnEquip()
    {
        bool canUnEquip = true;
        List<ulong> autoUnEquipList = new List<ulong>();

        for (EQUIPMENT_TYPE equipTypeIndex = EQUIPMENT_TYPE.Equipment_Weapon; equipTypeIndex < EQUIPMENT_TYPE.Count; equipTypeIndex++)
        {
            if (UnEquipAble(equipTypeIndex) == false)
            {
                continue;
            }

            // Checked before isUnEquip, so a type that fails this check aborts the whole
            // operation.
            if (fcSingleton<fcPlayerInfo>.Instance.IsAbleGainEquipment(equipTypeIndex, 1))
            {
                if (_dicEquipmentSlot.ContainsKey(equipTypeIndex) && _dicEquipmentSlot[equipTypeIndex] && _dicEquipmentSlot[equipTypeIndex].isUnEquip())
                {
                    autoUnEquipList.Add(_dicEquipmentSlot[equipTypeIndex].dragInfo.serial_no);
                }
            }
            else
            {
                canUnEquip = false;
                fcUIUtil.ShowLimitEquipmentErrMassege(equipTypeIndex);
                break;
            }
        }

        if (canUnEquip)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.IsUpdateWhileCloseThisPopup, true);
            if (autoUnEquipList.Count > 0) 
            {
                if (autoUnEquipList.Count == 1)
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.DetachEquipmentReq(autoUnEquipList[0]);
                else
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.DetachEquipmentListReq(autoUnEquipList);
            }
        }
    }

    /// <summary>
    /// Ignored while the panel is hidden. Otherwise it plays a sound for each non-empty attach or
    /// detach list and asks the preview popup to refresh.
    /// </summary>
    void _Notify_RefreshEquipStatus(fcSyncSendinfo_UpdateEquipStatus send_info)
    {
        if (send_info != null)
        {
            if (gameObject.activeInHierarchy == false)
            {
                return;
            }

            if (send_info._detach_equipmentNo.Count > 0)
            {
                fcSingleton<fcSoundManager>.Instance.PlaySound(_soundNameAttachEquipment, true, fcE_SOUND_MIXER_GROUP.UI);
            }

            if (send_info._attach_equipmentNo.Count > 0)
            {
                fcSingleton<fcSoundManager>.Instance.PlaySound(_soundNameDetachEquipment, true, fcE_SOUND_MIXER_GROUP.UI);
            }

            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.Refresh, false, 1, true);
        }
    }

    /// <summary>
    /// Clearing the flag ends ScrollNormalizePos on its next loop check.
    /// </summary>
    void _OnHandleBeginDrag(fcUI_ScrollRect scrollRect)
    {
        _scrollAutoMove = false;
    }

    /// <summary>
    /// The given scroll must carry fcUI_EquipmentSlotScrollRect. Its entries are built immediately
    /// so it can be shown on the next slot click.
    /// </summary>
    public override void LinkScroll(fcUI_ScrollRect scroll)
    {
        _equipmentSlotScrollRect = scroll.GetComponent<fcUI_EquipmentSlotScrollRect>();
        _equipmentSlotScrollRect.CreateEquipmentList();
    }
}
