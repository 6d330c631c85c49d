/*
 * Drives a hero costume tab: sync events are bound to handlers that equip, preview and exchange
 * costumes on a render view, refresh costume and jewel scroll lists, and send equip requests to
 * the network handler. Two dictionaries keyed by costume type track which drag-info entry occupies
 * each type, one for real equips and one for previews. The view, the costume list and both
 * dictionaries are reset together when the hero changes, the panel is disabled or the preview is
 * reset. SetCharacter only marks a hero change, and UpdateDataByHeroPopupType then acts on that
 * mark. Server acknowledgements look up the matching grid entry by hero key and costume key and
 * let that entry update itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUI_HeroInfo_Costume2 : fcUI_HeroInfo_Base {

    [SerializeField]
    fcUI_HeroRenderView_Costume _costumeView;
    [SerializeField]
    fcUI_HeroInfo_Costume_Parts _partsInfo;
    [SerializeField]
    fcUI_CostumeScrollRect _costumeScrollRect;
    /// <summary>
    /// Not serialized: it is assigned only in LinkScroll, when the linked scroll has no costume
    /// scroll rect, so OnDisable and the jewel handlers need LinkScroll to have run with such a
    /// scroll first.
    /// </summary>
    fcUI_JewelItemCostume_ScrollRect _jewelcostumeScrollRect;
    [SerializeField]
    UnityEngine.UI.Text            _txtCostumeTip;
    [SerializeField]
    fcUIButton                       _previewButton;
    [SerializeField]
    fcUIButton                       _previewResetButton;
    /// <summary>
    /// Holds at most one entry per costume type for what is really worn on the view.
    /// _EquipOn_Process replaces it and _EquipOff_Process removes it.
    /// </summary>
    Dictionary<CostumeType, fcUI_CostumeDragInfo> _dic_EquipInfo        = new Dictionary<CostumeType, fcUI_CostumeDragInfo>();
    /// <summary>
    /// Preview counterpart of _dic_EquipInfo. The two maps are passed to _EquipOff_Process in
    /// swapped order, so taking a costume off one layer puts the other layer's costume of that type
    /// back on the model.
    /// </summary>
    Dictionary<CostumeType, fcUI_CostumeDragInfo> _dic_previewEquipInfo = new Dictionary<CostumeType, fcUI_CostumeDragInfo>();
    /// <summary>
    /// Set when a different hero key arrives or no hero was held yet, and cleared only in
    /// UpdateDataByHeroPopupType after the maps are emptied.
    /// </summary>
    bool                                            _changeHero = false;

    #region Bind 

    /// <summary>
    /// Keep this list and Inner_UnBind paired entry for entry, with the same payload type, event
    /// and handler.
    /// </summary>
    protected override void Inner_Bind() {
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_PartsClick             , _PartsClick);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_PreviewEquip           , _PreviewEquip);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_Equip                  , _Equip);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_EquipReq               , _EquipOn_CostumeSendCheck);
        // Only the equip result uses the costume-specific payload; every other event carries its
        // data in the basic info's ints, bools or object.
        Bind       <fcSyncSendInfo_CostumeEquip>     (fcE_SyncSpecific.HeroPanel_Costume_EquipResult            , _OnNotifyEquipCostumeAck);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_ExchangeResult         , _OnNotifyExchangeCostumeAck);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_SetPlayerCostumeLevelExp, _OnNotifyCostumeLevelExpAck);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_ViewParts_Change       , _NotifyViewPart_Change);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_JewelUpdate            , _OnNotiry_EquipCostumeJewelEquipUpdate);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_JewelUpgradeRefresh    , _OnNotify_JewelRefresh);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_Refeash                , _OnNotify_Refeash);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_PreviewShow            , _OnNotify_PreviewShow);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_JewelClick             , _OnNotify_JewelOpenClick);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanal_Costume_JewelSelect            , _OnNotify_JewelSelectMenu);
        Bind       <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanal_Costume_Select                 , _OnNotify_CostumeSelect);
    }
    protected override void Inner_UnBind() {
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_PartsClick             , _PartsClick);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_PreviewEquip           , _PreviewEquip);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_Equip                  , _Equip);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_EquipReq               , _EquipOn_CostumeSendCheck);
        UnBind     <fcSyncSendInfo_CostumeEquip>     (fcE_SyncSpecific.HeroPanel_Costume_EquipResult            , _OnNotifyEquipCostumeAck);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_ExchangeResult         , _OnNotifyExchangeCostumeAck);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_SetPlayerCostumeLevelExp, _OnNotifyCostumeLevelExpAck);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_ViewParts_Change       , _NotifyViewPart_Change);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_JewelUpdate            , _OnNotiry_EquipCostumeJewelEquipUpdate);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_JewelUpgradeRefresh    , _OnNotify_JewelRefresh);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_Refeash                , _OnNotify_Refeash);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_PreviewShow            , _OnNotify_PreviewShow);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanel_Costume_JewelClick             , _OnNotify_JewelOpenClick);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanal_Costume_JewelSelect            , _OnNotify_JewelSelectMenu);
        UnBind     <fcSyncSendInfo_Basic>            (fcE_SyncSpecific.HeroPanal_Costume_Select                 , _OnNotify_CostumeSelect);
    }

    /// <summary>
    /// Any payload other than a HeroInfo is ignored. The model is reloaded for that hero, both maps
    /// are cleared to match the bare model, the list is reset, and only then does the preview popup
    /// open with the fresh character.
    /// </summary>
    void _OnNotify_PreviewShow(fcSyncSendInfo_Basic sendinfo)
    {
        HeroInfo hero_info=sendinfo._data_object as HeroInfo;
        if (hero_info != null)
        {
            _costumeView.LoadCharacterObject(hero_info.hero_key, true);
            _dic_previewEquipInfo.Clear();
            _dic_EquipInfo.Clear();
            _costumeScrollRect.SetData(hero_info,true);
            _OnClickPreview();
        }
    }
    void _OnNotify_Refeash(fcSyncSendInfo_Basic sendinfo) {
        // Uses the panel's current hero, not anything in the payload.
        _costumeScrollRect.RefreshCostumeList(_heroInfo);
    }
    #endregion
    #region Control

    protected override void _OnAwake() {
        base._OnAwake();
        // When no tip text is assigned the tip is skipped entirely, since _TipOnOff reaches
        // through the text's transform.
        if (_txtCostumeTip)
        {
            _txtCostumeTip.text = fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_Costume_Info", true);
            _TipOnOff(true);
        }
        _previewButton.onClick.AddListener(_OnClickPreview);
        _previewResetButton.onClick.AddListener(_OnClickPreviewReset);
    }
    void _TipOnOff(bool onOff)
    {
        // Toggles the text's parent object, so the whole tip container shows or hides rather than
        // the text alone.
        _txtCostumeTip.transform.parent.gameObject.SetActive(onOff);
    }

    void _OnClickPreview()
    {
        // Hands over the view's current character and hero data, so the popup shows whatever is
        // worn or previewed at that moment.
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview_Costume,
            new fcUI_HeroRenderView_CostumePreview.HeroPreviewInfo(_costumeView.p_character,_costumeView.p_heroData), fcE_Canvas_SortOrder.Popup);
    }

    void _OnClickPreviewReset()
    {
        // Reloading from the base key drops every worn and previewed part from the model, so both
        // maps are cleared to match before the list is reset.
        _costumeView.LoadCharacterObject(_heroBaseInfo._key, true);
        _dic_previewEquipInfo.Clear();
        _dic_EquipInfo.Clear();
        _costumeScrollRect.SetData(_heroInfo, true);
    }

    /// <summary>
    /// A null hero is ignored with no state change. The change check runs before base.SetCharacter
    /// so it compares against the hero held until now.
    /// </summary>
    public override void SetCharacter(HeroInfo hero_info, bool isInitialized) {
        if (null == hero_info) return;
        if (_heroInfo == null || _heroInfo.hero_key != hero_info.hero_key) {
            _changeHero = true;
        }

        base.SetCharacter(hero_info, isInitialized);

        // On a detected change the model is reloaded and the maps cleared here, but _changeHero
        // stays true so UpdateDataByHeroPopupType clears them again and resets the flag.
        if (_heroInfo != null && _changeHero) {
            _costumeView.LoadCharacterObject(_heroInfo.hero_key, false);
            _dic_previewEquipInfo.Clear();
            _dic_EquipInfo.Clear();
        }
    }

    public override void UpdateDataByHeroPopupType() {
        // When only base info exists, a placeholder HeroInfo with grade 1 and level 1 is built
        // from the base key so the parts and list controls still get a hero.
        if (null == _heroInfo && null == _heroBaseInfo) return;

        if (null == _heroInfo) {
            _heroInfo = new HeroInfo();
            // The cast keeps only the low 16 bits, so a base key of 70000 becomes 4464.
            _heroInfo.hero_key = (ushort)_heroBaseInfo._key;
            _heroInfo.grade = 1;
            _heroInfo.level = 1;
            _changeHero = true;
        }

        // The model is reloaded on every call; the maps are emptied only when a hero change was
        // flagged, and the flag is consumed here.
        _costumeView.LoadCharacterObject(_heroBaseInfo._key, false);
        if (_changeHero) {
            _dic_previewEquipInfo.Clear();
            _dic_EquipInfo.Clear();
            _changeHero = false;
        }
        _partsInfo.SetData(_heroInfo);
        _costumeScrollRect.SetData(_heroInfo, true);
        // Closes any open preview popup so it does not keep showing the previous state.
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_List_Preview_Costume);
    }

    /// <summary>
    /// Unity calls this when the panel is disabled. Both scroll rects are hidden and the model,
    /// maps and list are reset so the next opening starts with nothing previewed; _heroBaseInfo and
    /// the jewel scroll rect must be set by then.
    /// </summary>
    public void OnDisable() {
        _costumeScrollRect.gameObject.SetActive(false);
        _jewelcostumeScrollRect.gameObject.SetActive(false);

        _costumeView.LoadCharacterObject(_heroBaseInfo._key, true);
        _dic_previewEquipInfo.Clear();
        _dic_EquipInfo.Clear();
        _costumeScrollRect.SetData(_heroInfo, true);
    }
    #endregion
    #region Send&&Recive Check

    void _PartsClick(fcSyncSendInfo_Basic info) {
        _costumeScrollRect.gameObject.SetActive(true);
        // _data_int1 carries the view part, cast straight to fcE_CostumeViewPart.
        _costumeScrollRect.SelectParts((fcE_CostumeViewPart)info._data_int1);
    }

    void _OnNotify_JewelOpenClick(fcSyncSendInfo_Basic sendinfo) {
        _jewelcostumeScrollRect.gameObject.SetActive(true);
        // _data_int1 is passed through unchanged as the second argument, together with the current
        // hero.
        _jewelcostumeScrollRect.RefreshList(_heroInfo, sendinfo._data_int1);
    }
    void _OnNotify_JewelSelectMenu(fcSyncSendInfo_Basic sendinfo) {
        // A payload that is not a fcJewelInfo becomes null and is passed on as null.
        fcJewelInfo tmp = sendinfo._data_object as fcJewelInfo;
        _jewelcostumeScrollRect.SelectJewelToMenu(tmp);
    }

    /// <summary>
    /// Preview제외 착용시
    /// 각 인터페이스에 맞게 체크 필수
    /// </summary>
    /// <param name="info"></param>
    void _EquipOn_CostumeSendCheck(fcSyncSendInfo_Basic info) {
        // The payload must be a drag info, since its costume data is read at once. Only a request
        // is sent here and neither map is changed: if the real map already holds an entry of the
        // same type, an exchange request names the new and the old costume keys, otherwise a plain
        // equip request is sent. For example, a type value of 2 goes out as part 3.
        fcUI_CostumeDragInfo _data=info._data_object as fcUI_CostumeDragInfo;
        fcUI_CostumeDragInfo _exchange_data = null;
        CostumeType _type = _data.p_Costume_data._costume_type;

        //교체 패킷
        if (_dic_EquipInfo.TryGetValue(_type, out _exchange_data)) {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.ExchangeCostumeReq(_heroInfo.hero_key,_data.p_costume_key, _exchange_data.p_costume_key,
                (int)_data.p_Costume_data._costume_type + 1);//파츠번호는 슬롯에서 +1이다.
        }else {
            //장착 패킷
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.EquipCostumeReq(_heroInfo.hero_key, _data.p_costume_key, (int)_data.p_Costume_data._costume_type + 1);
        }
        return;
    }

    void EquipOn_Costume(fcUI_CostumeDragInfo info)
    {
        // Real-layer equip: the entry goes into _dic_EquipInfo and its non-preview UI state is
        // switched on.
        _EquipOn_Process(info, ref _dic_EquipInfo);
    }

    void EquipOff_Costume(fcUI_CostumeDragInfo info)
    {
        // Removes the entry from the real map, then puts the previewed costume of the same type
        // back on the model if there is one.
        _EquipOff_Process(info, ref _dic_EquipInfo,ref _dic_previewEquipInfo);
    }

    void EquipOn_PreviewCostume(fcUI_CostumeDragInfo info)
    {
        _EquipOn_Process(info, ref _dic_previewEquipInfo,true);
    }

    void EquipOff_PreviewCostume(fcUI_CostumeDragInfo info)
    {
        // Reverse of EquipOff_Costume: clears the preview, then restores the really worn costume
        // of that type.
        _EquipOff_Process(info, ref _dic_previewEquipInfo,ref _dic_EquipInfo, true);
    }

    void _OnNotify_CostumeSelect(fcSyncSendInfo_Basic sendinfo) {
        int p_costume_key = sendinfo._data_int1;
        // _data_int1 is the costume key of the grid cell to select.
        _costumeScrollRect.p_costumeGridLayout.SelectOne(p_costume_key);
    }

    void _resetSelect() {
        _costumeScrollRect.p_costumeGridLayout.ReSetSelect();
    }
    
    /// <summary>
    /// A slot number of 0 makes the call do nothing. An existing entry of the same type is taken
    /// off the model and its UI switched off before the dictionary slot is overwritten, so at most
    /// one entry per type is worn. The new item goes on with the hero's view option and the grid
    /// selection is cleared.
    /// </summary>
    void _EquipOn_Process(fcUI_CostumeDragInfo info, ref Dictionary<CostumeType, fcUI_CostumeDragInfo> dic,bool preview=false)
    {
        fcUI_CostumeDragInfo _exchange_data = null;
        int slotno = info.p_Equip_slot;//장착슬롯 정리
        if(0==slotno)
            return;

        CostumeType _type = info.p_Costume_data._costume_type;
        
        //교체처리

        if(dic.TryGetValue(_type,out _exchange_data))
        {
            // Takes off by the incoming item's slot number, since old and new share the costume
            // type.
            _costumeView.EquipOff(slotno);
            if(preview) _exchange_data.OnOffUI_Update_Preview(false);
            else        _exchange_data.OnOffUI_Update(false);
        }
        dic[_type] = info;
        _costumeView.EquipOn(info.p_Costume_prefer, _heroInfo.costume_view_option, _type);
        if(preview) info.OnOffUI_Update_Preview(true);
        else        info.OnOffUI_Update(true);
        _resetSelect();
    }
    /// <summary>
    /// Order matters: the first map's entry is taken off and removed, then the second map's entry
    /// of the same type, if any, is put back on. Example: with a coat really worn, removing a
    /// previewed coat brings the real coat back. The second map itself is never changed here.
    /// </summary>
    void _EquipOff_Process(fcUI_CostumeDragInfo info, ref Dictionary<CostumeType, fcUI_CostumeDragInfo> checkdic1, ref Dictionary<CostumeType, fcUI_CostumeDragInfo> checkdic2, bool preview = false) {
        fcUI_CostumeDragInfo _equip_data = null;
        int slot = info.p_Equip_slot;//장착슬롯 정리
        if (0 == slot)
            return;
        CostumeType _type = info.p_Costume_data._costume_type;
        if (checkdic1.TryGetValue(_type, out _equip_data)) {
            _costumeView.EquipOff(slot);

            if(preview) _equip_data.OnOffUI_Update_Preview(false);
            else        _equip_data.OnOffUI_Update(false);
            checkdic1.Remove(_type);
            
        }
        if (checkdic2.TryGetValue(_type, out _equip_data)) {
            _costumeView.EquipOn(_equip_data.p_Costume_prefer, _heroInfo.costume_view_option,_type);

            if(preview) _equip_data.OnOffUI_Update_Preview(false);
            else _equip_data.OnOffUI_Update(false);
        }
        _resetSelect();
    }

    void _PreviewEquip(fcSyncSendInfo_Basic info)
    {
        // _data_bool1 chooses the direction; the put-on sound plays only when equipping a preview.
        if (info._data_bool1)
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.PUTON_COSTUME, true, 1f, false);
            EquipOn_PreviewCostume         (info._data_object as fcUI_CostumeDragInfo);
        }
        else    EquipOff_PreviewCostume        (info._data_object as fcUI_CostumeDragInfo);
    }

    void _Equip(fcSyncSendInfo_Basic info)
    {
        // Same choice of direction as _PreviewEquip, on the real layer and without a sound.
        if (info._data_bool1) EquipOn_Costume        (info._data_object as fcUI_CostumeDragInfo);
        else                 EquipOff_Costume        (info._data_object as fcUI_CostumeDragInfo); 
    }

    void _OnNotifyEquipCostumeAck(fcSyncSendInfo_CostumeEquip info) {
        
        // The grid's entry list is searched by hero key and costume key; with no match the
        // acknowledgement is dropped silently.
        fcUI_CostumeDragInfo _data = _costumeScrollRect.p_costumeGridLayout.p_LstCostumeDragInfo.Find(x => x.p_Hero_info.hero_key == info._hero_key && x.p_costume_key == info._costume_key);
        if (_data == null) return;
        
        // Slot number 0 in the acknowledgement means the costume was removed; any other slot means
        // it was equipped.
        if (info._slot_no == 0) {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.PUTOFF_COSTUME, true, 1f, false);
            _data.OnHandle_Equip_Off();
        } else {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.PUTON_COSTUME, true, 1f, false);
            _data.OnHandle_Equip_On();
        }
    }

    void _OnNotifyExchangeCostumeAck(fcSyncSendInfo_Basic info) {
        // _data_int1 is the hero key and _data_int2 the costume key of the new costume; only that
        // entry is switched on, and no take-off sound plays for the replaced one.
        fcUI_CostumeDragInfo _data = _costumeScrollRect.p_costumeGridLayout.p_LstCostumeDragInfo.Find(x => x.p_Hero_info.hero_key == info._data_int1 && x.p_costume_key == info._data_int2);
        if(_data != null)
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.PUTON_COSTUME, true, 1f, false);
            _data.OnHandle_Equip_On();
        }
    }

    void _OnNotifyCostumeLevelExpAck(fcSyncSendInfo_Basic info) {

    }

    /// <summary>
    /// 특정 파츠의 뷰가 변경되었다.-별 수 변경됨.
    /// </summary>
    /// <param name="sendinfo"></param>
    void _NotifyViewPart_Change(fcSyncSendInfo_Basic sendinfo) {
        // Only a HeroInfo payload is handled, and heroes are matched by hero_no, so changes for
        // other heroes leave the list untouched. _heroInfo must already be set.
        HeroInfo _data = sendinfo._data_object as HeroInfo;
        if (_data == null) return;

        if (_heroInfo.hero_no == _data.hero_no) {
            _costumeScrollRect.p_costumeGridLayout.RefreshCostumeList(_heroInfo);
        }
    }

    /// <summary>
    /// 장비착용 체크 결과상 보옥제거를 확인했을때...
    /// 보옥에서 UI업데이트를 하고 뿐을 다른 코스튬들도 한번에 UI업데이트를 해야하는 경우..
    /// </summary>
    /// <param name="info"></param>
    void _OnNotiry_EquipCostumeJewelEquipUpdate(fcSyncSendInfo_Basic info) {
        // The one slot number in _data_int1 goes to both the parts info and the jewel grid before
        // the whole costume list is refreshed.
        int _slotno = info._data_int1;
        _partsInfo              .RefreshOne(_slotno);
        _jewelcostumeScrollRect .p_JewelcostumeGridLayout.RefreshJewelInfo(_slotno);
        _costumeScrollRect      .RefreshCostumeList(_heroInfo);
    }
    #endregion

    #region Other Class needs

    /// <summary>
    /// The branch depends on components: a scroll with a costume scroll rect replaces the
    /// serialized one and, if the render view has camera control, becomes its drag target. Any
    /// other scroll must carry a jewel costume scroll rect, which is activated at once.
    /// </summary>
    public override void LinkScroll(fcUI_ScrollRect scroll)
    {
        fcUI_CostumeScrollRect scr = scroll.GetComponent<fcUI_CostumeScrollRect>();
        if (scr != null)
        {
            _costumeScrollRect = scr;
            _costumeScrollRect.gameObject.SetActive(true);
            fcUI_HeroRenderView_CamControl view = _costumeView.GetComponent<fcUI_HeroRenderView_CamControl>();
            if (view != null)
            {
                view.SetDragObject(_costumeScrollRect.p_DragObject);
            }
        }
        else {
            _jewelcostumeScrollRect = scroll.GetComponent<fcUI_JewelItemCostume_ScrollRect>();
            _jewelcostumeScrollRect.gameObject.SetActive(true);
        }
    }

    public override int GetTagCount()
    {
        // This tab reports zero tags.
        return 0;
    }
    #endregion

    #region recevie data funcs

    void _OnNotify_JewelRefresh(fcSyncSendInfo_Basic sendinfo) {
        // The payload object must be a boxed ulong; unboxing any other type throws. That one jewel
        // is refreshed first, then every part.
        ulong jewelindex = (ulong)sendinfo._data_object;
        _jewelcostumeScrollRect.p_JewelcostumeGridLayout.RefreshJewelInfo(jewelindex);

        _partsInfo.RefreshAll();
    }
    #endregion
}
