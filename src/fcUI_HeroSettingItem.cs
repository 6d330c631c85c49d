/*
 * Runs one hero card in the hero list. The card shows the hero's name, a selection highlight, a
 * new tag, a skill-up arrow and a cost label. A click plays a voice line or a card sound and
 * broadcasts a selection event. OpenMenu records which menu entries apply in _lstIsOpenMenu and
 * sends this item to the Slide_Hero_List panel, which reads those flags back. Press-and-hold
 * starts a coroutine that fills a progress slider and then hands the card to the settings panel as
 * a drag. Pointer-up ends or cancels that drag through the shared _dragPrograss and _isDragOn
 * state and the slide view's drag flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG.Tweening;

using UnityEngine.EventSystems;

public class fcUI_HeroSettingItem : fcUI_HeroItemBase, IDragItemHandler
{
    /// <summary>
    /// Values double as indices into _lstIsOpenMenu, and Count sizes that array to four entries.
    /// </summary>
    public enum fcE_MenuType
    {
        Advancement,
        PartySelect,
        HeroInformation,
        DropInfo,
        Count,
    }

    enum fcE_HeroDragInnerCanvas
    {
        SkillUp = 1,

        Count,
    }

    /// <summary>
    /// Height added to the card for every open menu entry; preferredOpenMenuHeight multiplies it by
    /// the open count.
    /// </summary>
    const int MENUSIZE_Y = 81;

    [SerializeField]
    CanvasGroup _canvasGroup;

    [SerializeField]
    GameObject _goNewTag;

    [SerializeField]
    Image _imgSelected;
    
    [SerializeField]
    GameObject  _goHeroName;
    [SerializeField]
    Text _txtHeroName;

    [SerializeField]
    fcUIButton _btnMain;

    [SerializeField]
    GameObject _goSkillLevelUp;
    Image _imgSkillLevelUp;

    [SerializeField]
    Slider _sldDragProgress;

    [SerializeField]
    Text _costValue;             // 영웅카드 등급에 따른 소모비용이 표시될 곳.

    fcEffectObject _infoEffect;

    /// <summary>
    /// Chooses the PartyHero or Hero sync event in click and menu notifications, and makes OpenMenu
    /// send 2 as the item kind.
    /// </summary>
    bool _isJoinPartyHero = false;
    bool _isPartySelectMode;

    /// <summary>
    /// When set, a selection click reloads the card through SetData(hero_key, true, false).
    /// </summary>
    bool     _isAutoUpdateInfo_SelectEvent;

    /// <summary>
    /// Derived in SetData from the icon name: "UI_Character_" is removed, then every "001" and
    /// "002" anywhere in the string, so "UI_Character_Knight001" becomes "Knight".
    /// </summary>
    string mentSoundName = string.Empty;
    
    //메뉴.
    bool[]           _lstIsOpenMenu   = new bool[(int)fcE_MenuType.Count];
    /// <summary>
    /// Returns the live array rather than a copy; fcUI_HeroSettingMenu reads it to decide which
    /// buttons to show.
    /// </summary>
    public bool[]    lstIsOpenMenu
    {
        get {   return _lstIsOpenMenu;   }
    }                   // 메뉴 열림정보.
    /// <summary>
    /// Makes OpenMenu build and send the open message only once, and lets CloseMenu send the close
    /// message only while the menu is open.
    /// </summary>
    bool             _isOpenMenu;        // 메뉴가 열려있는지 No.

    public bool isJoinPartyHero
    {
        get
        {
            return _isJoinPartyHero;
        }
        set
        {
            _isJoinPartyHero = value;
        }
    }

    public bool isAutoUpdateInfo_SelectEvent
    {
        set
        {
            _isAutoUpdateInfo_SelectEvent = value;
        }
    }

    /// <summary>
    /// Card rect height plus the open-menu height; for example, a 100-unit card with three open
    /// entries gives 100 + 3 * 81 = 343.
    /// </summary>
    public float preferredHeight
    {
        get
        {
            return rectTransform.rect.height + preferredOpenMenuHeight;
        }
    }

    /// <summary>
    /// Adds MENUSIZE_Y once for each true entry in _lstIsOpenMenu.
    /// </summary>
    public float preferredOpenMenuHeight
    {
        get
        {
            float height = 0f;
            for (int i = 0; i < _lstIsOpenMenu.Length; ++i)
            {
                if (_lstIsOpenMenu[i])
                    height += MENUSIZE_Y;
            }
            return height;
        }
    }

    /// <summary>
    /// Counts the true entries in _lstIsOpenMenu.
    /// </summary>
    public int openMenuCount
    {
        get
        {
            int count = 0;
            for (int i = 0; i < _lstIsOpenMenu.Length; ++i)
            {
                if (_lstIsOpenMenu[i])
                    ++count;
            }
            return count;
        }
    }

    ////////////////////////////////////////////////////////////
    // Overrided from fcUI_

    #region // Hero 카드 dragging 구현 추가 시도중.
    Vector2 _dragStartPos = Vector2.zero;
    Vector3 _originalPosition = Vector3.zero;

    private float _dragPrograss = 0.0f;
    /// <summary>
    /// Pointer-up sets this to IsSelected when the release ends a scroll, and CheckSelectableHero
    /// clears it as it rejects the next click, so exactly one click is swallowed.
    /// </summary>
    private bool _isDragOn = false;     // _OnHandler_SelectHero에서 OnHandler_PointUp으로 넘기기 위한 Flag.

    /// <summary>
    /// Kept so ResetDragProgress can stop a hold that is still pending or filling.
    /// </summary>
    Coroutine _coUpdateStartDragProgress;
    /// <summary>
    /// While true, CheckSelectableHero refuses selection.
    /// </summary>
    bool _isReturnOriginalPosition = false;
    #endregion // Hero 카드 dragging 구현 추가 시도중..

    /// <summary>
    /// Clears the main button's press sound because _OnHandler_SelectHero chooses its own sound.
    /// The card starts unselected, with its name and arrow hidden. CloseMenu sends nothing here
    /// because _isOpenMenu is already false.
    /// </summary>
    protected override void _OnAwake()
    {
        base._OnAwake();

        if (_canvasGroup)
            _canvasGroup.blocksRaycasts = true;

        if (_btnMain)
        {
            _btnMain.enabled = true;
            _btnMain.soundNamePressRelease = string.Empty;
            _btnMain.onClick.AddListener(_OnHandler_SelectHero);
        }

        if ( _goSkillLevelUp)
            _imgSkillLevelUp = _goSkillLevelUp.GetComponent<Image>();

        _isJoinPartyHero = false;
        _isOpenMenu = false;
        fcUIUtil.SetActive(_goHeroName, false );
        _SetArrowUp( false);
        CloseMenu();
    }

    #region // override...
    /// <summary>
    /// After the base load, the card is made visible, the new tag and arrow are hidden and the menu
    /// flags are cleared. SetActiveSkillUp then decides the arrow's final state, any pending drag
    /// is cancelled, and the new tag is restored from user config.
    /// </summary>
    public override void SetData(int heroKey, bool isGrayScale = false, bool isAsync = true)
    {
        base.SetData(heroKey, isGrayScale, isAsync);
        SetActiveAlpha(true);
        _SetArrowUp(false);

        fcUIUtil.SetActive(_goNewTag, false);

        if (_txtHeroName)
            _txtHeroName.text = heroData != null ? heroData._name : string.Empty;
        
        //메뉴.
        for (int i = 0; i < _lstIsOpenMenu.Length; ++i)
            _lstIsOpenMenu[i] = false;

        mentSoundName = string.Empty;
        
        if(_heroCommonInfo != null && _heroCommonInfo.characterData != null)
        {
            mentSoundName = _heroCommonInfo.characterData._icon.Replace("UI_Character_", string.Empty);

            mentSoundName = mentSoundName.Replace("001", string.Empty);
            mentSoundName = mentSoundName.Replace("002", string.Empty);
        }

        SetActiveSkillUp();
        ResetDragProgress();
        _SetNewTag();
    }
    #endregion

    /// <summary>
    /// The cost label's parent is hidden first. It is shown only when heroData exists, a cost entry
    /// matches its rarity and set is true, so the default call leaves it hidden.
    /// </summary>
    public void SetCostObject(bool @set = false)
    {
        if (_costValue == null)
            return;

        _costValue.transform.parent.gameObject.SetActive(false);

        if( heroData == null)
        {
            return;
        }

        var info = fcSingleton<fcDataManager>.Instance._other_data.p_LstHeroRarityCostInfo.Find(x => x.p_Rarity == heroData._heroRarity);
        if (info == null)
            return;

        _costValue.transform.parent.gameObject.SetActive(@set);

        // 보상 갯수 표시.!
        _costValue.text = info.p_Cost.ToString();
    }

    /// <summary>
    /// The do/while(false) block only lets break skip the remaining checks. The arrow shows when a
    /// hero story reward is receivable; otherwise it shows when any skill passes all three checks
    /// below. The purple sprite override is applied only in the story case and cleared to null
    /// otherwise.
    /// </summary>
    private void SetActiveSkillUp()
    {
        bool bFind = false;
        do
        {
            if (heroInfo == null || heroData == null)
                break;

            bFind = fcSingleton<fcPlayerInfo>.Instance.GetReceiveAbleHeroStoryCount(heroInfo) > 0;
            if (_imgSkillLevelUp)
            {
                _imgSkillLevelUp.overrideSprite = bFind ? fcResourceManager.Load<Sprite>("UI_ArrowPurple", fcE_Preload_Type.None, true)
                                                                  : null;
            }

            if (bFind)
                break;
            
            List<fcDataInfoSkill> lstSkillData = heroData.GetSkillDataList();
            for( int i=0; i<lstSkillData.Count; i++)
            {
                // The two calls differ only in the last argument, and both must return true for
                // the arrow to show.
                bool isUpgradePossible = fcUIUtil.IsPossibleHeroSkillLevelUp(lstSkillData[i]._key, this.hero_key, false);
                bool isSkillPointEnough = fcUIUtil.IsPossibleHeroSkillLevelUp(lstSkillData[i]._key, this.hero_key, true);
                bool isEnableSkillPerGrade = true;

                // 특수 스킬은 스킬 업그레이드를 하지 않으임..
                // 스킬 단계에 의해 스킬 업그레이드가 되지 않음..
                if (heroInfo != null)
                {
                    // Only used for special skills, where a count above zero passes the grade
                    // check; forcing the other two flags false means a special skill never turns
                    // the arrow on.
                    int costumeJewelCount = fcUIUtil.GetJewelSkillValue(heroInfo.hero_key, heroData.GetArrayNumSkillKey(lstSkillData[i]._key), CostumeType.Count);

                    var data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(lstSkillData[i]._key, fcE_DATAINFO_TYPE.Skill);
                    if (data != null && data.IsSpecialSkill())
                    {
                        isEnableSkillPerGrade = costumeJewelCount > 0;
                        isUpgradePossible = false;
                        isSkillPointEnough = false;
                    }
                    else
                    {
                        // Passes the skill's position from GetArrayNumSkillKey plus one, together
                        // with the hero's grade.
                        isEnableSkillPerGrade = fcUIUtil.IsEnableSkillPerGrade((HERO_GRADE_TYPE)heroInfo.grade, heroData.GetArrayNumSkillKey(lstSkillData[i]._key) + 1);
                    }
                }
                
                if ( isEnableSkillPerGrade && isUpgradePossible && isSkillPointEnough)
                {
                    bFind = true;
                    break;
                }
            }
        }
        while (false);
        
        _SetArrowUp(bFind);
    }
    
    // 선택 상태에 따른 효과 갱신.
    public override void UpdateSelectStatus( bool isSelect)
    {
        base.UpdateSelectStatus( isSelect);

        fcUIUtil.SetActive(_imgSelected, IsSelected);
    }

    /// <summary>
    /// Always clears the new tag and resets drag progress, even when the menu is already open. On
    /// first open, PartySelect follows the argument, Advancement needs the player to be able to
    /// upgrade, DropInfo needs at least one reward place, and HeroInformation is always on. It then
    /// selects the card and notifies the panel with this item, an item kind and the parent canvas
    /// sorting order.
    /// </summary>
    public void OpenMenu( bool isSubPartySlot = false)
    {
        _TakeOffNewTag();

        if (_isOpenMenu == false)
        {
            fcUIUtil.SetActive(_goHeroName, true);

            SetMenuOpen( fcE_MenuType.PartySelect, isSubPartySlot);

            // 승급버튼은 최초획득하지 않은 경우 표시하지 않음.
            SetMenuOpen( fcE_MenuType.Advancement, fcSingleton<fcPlayerInfo>.Instance.IsAbleHeroUpgrade( p_hero_info, heroData));
            
            // 드랍 정보는 정보가 있을 때만 버튼을 표시하도록 한다.
            SetMenuOpen( fcE_MenuType.DropInfo, heroData == null ? false : heroData.rewardPlaceInfoCount > 0);
            SetMenuOpen( fcE_MenuType.HeroInformation, true);
        
            UpdateSelectStatus( true);

            Canvas canvas = fcUIUtil.FindParentComponent<Canvas>(transform);
            fcUIMessage_Basic msgOpenMenu = new fcUIMessage_Basic( fcE_UI_Type.Slide_Hero_List);
            msgOpenMenu._sub_type = (int)fcUI_HeroSettingPanel.fcE_Sub_Type.OpenHeroSelectMenu;
            msgOpenMenu._data_object = this;

            // Item kind: 2 for a party hero, 1 when hero_no is 0, and 0 otherwise.
            if (_isJoinPartyHero)
                msgOpenMenu._data_int1 = 2;
            else
                msgOpenMenu._data_int1 = hero_no == 0ul ? 1 : 0;           // no equip 용병.
            
            msgOpenMenu._data_int2 = canvas.sortingOrder;

            fcSyncUIInfoExtend.Notify( msgOpenMenu);

            _isOpenMenu = true;
        }

        ResetDragProgress();
    }

    /// <summary>
    /// Clears every menu flag, deselects the card and hides the name, whether or not the menu was
    /// open.
    /// </summary>
    public void CloseMenu()
    {
        if (_isOpenMenu)
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.CloseHeroSelectMenu, false);

        for (int i = 0; i < _lstIsOpenMenu.Length; ++i)
            _lstIsOpenMenu[i] = false;

        UpdateSelectStatus( false);
        fcUIUtil.SetActive( _goHeroName, false);
        _isOpenMenu = false;
    }

    /// <summary>
    /// Entering party-select mode highlights the card and closes its menu; leaving the mode only
    /// deselects it.
    /// </summary>
    public void SetPartySelectMode( bool isEnable)
    {
        _isPartySelectMode = isEnable;
        UpdateSelectStatus( _isPartySelectMode);
        
        if( _isPartySelectMode)
            CloseMenu();
    }

    /// <summary>
    /// Alpha 0 hides the card while it is being dragged; the common info effects are toggled with
    /// it.
    /// </summary>
    public void SetActiveAlpha( bool active)
    {
        if( _canvasGroup != null)
            _canvasGroup.alpha = active ? 1 : 0;

        if (_heroCommonInfo)
            _heroCommonInfo.SetActiveEffect( active);
    }
    
    void _SetArrowUp(bool active)
    {
        fcUIUtil.SetActive(_goSkillLevelUp, active);
    }

    /// <summary>
    /// Shows the new tag when the config value stored under "NEW_HERO_{hero_no}" equals hero_key;
    /// for example, hero_no 57 reads "NEW_HERO_57".
    /// </summary>
    void _SetNewTag()
    {
        int iHeroKey = 0;
        fcSingleton<fcUserConfig>.Instance.GetUserConfig( string.Format( "{0}_{1}", "NEW_HERO", this.hero_no), ref iHeroKey);

        fcUIUtil.SetActive(_goNewTag, iHeroKey == hero_key);
    }

    /// <summary>
    /// Deletes the stored config entry only for a nonzero hero_no, but hides the tag in either
    /// case.
    /// </summary>
    void _TakeOffNewTag()
    {
        if( _goNewTag.activeSelf)
        {
            if( this.hero_no > (ulong)0)
                fcSingleton<fcUserConfig>.Instance.DeleteUserConfig( string.Format( "{0}_{1}", "NEW_HERO", this.hero_no));

            fcUIUtil.SetActive(_goNewTag, false);
        }
    }

    public override void SetEffect( bool changeScaleRate = true)
    {
        base.SetEffect( changeScaleRate);
    }

    /// <summary>
    /// Rejects the click when there is no hero data, while the card returns to its position, or
    /// once after a scroll release, clearing _isDragOn as it does.
    /// </summary>
    bool CheckSelectableHero()
    {
        if (heroData == null)
            return false;

        // 드래그 후 복귀중이면 선택되지 않는다
        if (_isReturnOriginalPosition)
            return false;

        if( _isDragOn)
        {
            _isDragOn = false;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Plays the hero's lobby voice line only when the card is not yet selected and a line was
    /// found; otherwise it plays the card sound. It then broadcasts the click with this item.
    /// </summary>
    void _OnHandler_SelectHero()
    {        
        if (!CheckSelectableHero()) return;
        
        string strSoundName = string.Empty;
        if (_heroCommonInfo != null && _heroCommonInfo.characterData != null)
            strSoundName = _heroCommonInfo.characterData._hero_prefab;
        string strMent = fcSingleton<fcDataManager>.Instance.GetHeroMentSound(fcE_HeroMentSoundType.LobbyMent, strSoundName, HERO_RARITY_TYPE.Common);
        if (IsSelected == false && strMent.Length > 0)
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(strMent, true, fcE_SOUND_MIXER_GROUP.NPC_Voice,1f,false);
        }
        else
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_HEROCARD_DRAG_1, true, 1.0f);
        }
        
        //영웅 선택.
        {
            fcSyncSendInfo_HeroItem_Click actSelect = new fcSyncSendInfo_HeroItem_Click((_isJoinPartyHero ? fcE_SyncSpecific.HeroPanel_Click_PartyHero : fcE_SyncSpecific.HeroPanel_Click_Hero),
                                                                                        string.Empty, this);
            fcSyncSendInfoExtend.Notify(actSelect);
        }

        // 팝업에서만 실제사용됨.
        if ( _isAutoUpdateInfo_SelectEvent)
            SetData(hero_key, true, false);
    }

    /// <summary>
    /// Opens the preview popup with the common info's hero info and character data.
    /// </summary>
    void _OnHandle_ShowInfoPopup()
    {        
        if(_heroCommonInfo != null)
        {
            fcUI_HeroPreviewManager.Info heroInfo = new fcUI_HeroPreviewManager.Info();
            heroInfo._hero_info = _heroCommonInfo.heroInfo;
            heroInfo._hero_data = _heroCommonInfo.characterData;
            heroInfo._is_initialized = true;

            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview, heroInfo, fcE_Canvas_SortOrder.Popup);
        }
    }

    /// <summary>
    /// 어떤 버튼이든 클릭되면 이 곳으로,,,( 외부에서만 호출 )
    /// </summary>
    public void OnHandle_ClickedMenu( string strMenu)
    {
        var actMenu = new fcSyncSendInfo_HeroItem_Click( ( _isJoinPartyHero ? fcE_SyncSpecific.HeroPanel_OpenMenu_PartyHero : fcE_SyncSpecific.HeroPanel_OpenMenu_Hero),
                                                         strMenu, this);
        fcSyncSendInfoExtend.Notify( actMenu);
    }

    /// <summary>
    /// Same as OnHandle_ClickedMenu with the fixed name "PartySelect".
    /// </summary>
    public void OnHandle_PartySelect()
    {
        var actMenu = new fcSyncSendInfo_HeroItem_Click( ( _isJoinPartyHero ? fcE_SyncSpecific.HeroPanel_OpenMenu_PartyHero : fcE_SyncSpecific.HeroPanel_OpenMenu_Hero),
                                                         "PartySelect", this);
        fcSyncSendInfoExtend.Notify( actMenu);
    }

    ///////////////////////////////////////////////////////////
    // IFCActive
    public override void Notify_Active( bool active)
    {
        if( active)
            OpenMenu();
        else
            CloseMenu();
    }

    /// <summary>
    /// A selected card re-runs the select handler first, which plays a sound and broadcasts the
    /// click, then reloads with the key narrowed to int.
    /// </summary>
    public override void UpdateItem(ulong key)
    {
        // 업데이트전에 선택된 상태라면 선택 처리를 해둬야 합니다.(?)
        if (IsSelected)
        {
            _OnHandler_SelectHero();
        }

        SetData((int)key, true, true);
        UpdateCanvasRenderAlpha();
    }

    #region // override...
    /// <summary>
    /// Records the press position that the hold coroutine compares against to tell a hold from a
    /// scroll.
    /// </summary>
    public void OnHandler_DragAblePress(PointerEventData eventData) {

        // 일정 시간이 지난 후부터 drag 가능.
        _dragStartPos = eventData.position;
        _coUpdateStartDragProgress = StartCoroutine(UpdateStartDragProgress_Co(eventData));
    }

    /// <summary>
    /// Restores visibility and clears _isDragOn. A completed hold ends the panel's drag. Otherwise,
    /// a release during a pointer or parent-scroll drag arms _isDragOn for a selected card, closes
    /// the menu and refreshes the deck. Drag progress is always reset and scrolling unlocked.
    /// </summary>
    public void OnHandler_PointUp(PointerEventData eventData) {

        SetActiveAlpha(true);
        if(_infoEffect != null)
            _infoEffect.gameObject.SetActive(true);

        _isDragOn = false;

        fcUI_HeroSettingPanel setting_panel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroSettingPanel>(fcE_UI_Type.Slide_Hero_List);

        if( IsDragging()) {
            if( setting_panel != null)
                setting_panel.OnHandler_EndDrag(this);
        }
        else {
            if (eventData.dragging || IsParentScrollDraggingState()) {
                _isDragOn = IsSelected;
                CloseMenu();

                if( setting_panel != null)
                    setting_panel.UpdateHeroDeck();
            }
        }
        
        ResetDragProgress();
        SetEnableDrag( true);
        SetLockDrag( false);
    }

    /// <summary>
    /// Passes the pointer position on to the settings panel during a drag.
    /// </summary>
    public void OnHandler_Drag(Vector2 pos) {
        
        fcUI_HeroSettingPanel setting_panel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroSettingPanel>(fcE_UI_Type.Slide_Hero_List);
        if( setting_panel != null)
            setting_panel.OnHandler_OnDrag(pos);
    }
    
    public void ClearDragEvent()
    {
        SetLockDrag(false);
    }

    /// <summary>
    /// True only once the hold coroutine has filled the progress to 1.
    /// </summary>
    public bool IsDragging()
    {
        return _dragPrograss >= 1.0f;
    }

    #region // private..
    /// <summary>
    /// Unlocks dragging, waits 0.2 s, and stops if the parent is scrolling or the pointer has moved
    /// more than 10 units. Otherwise it closes all hero menus, blocks scrolling and fills the
    /// slider before starting the panel's drag and hiding the card.
    /// </summary>
    IEnumerator UpdateStartDragProgress_Co(PointerEventData eventData) {

        SetLockDrag( false);

        yield return new WaitForSeconds(0.2f);

        if ( IsParentScrollDraggingState())
            yield break;

        // drag 시작 지점과 10 이상 차이난다면 스크롤로 간주
        if (Vector2.Distance(_dragStartPos, eventData.position) > 10.0f)
            yield break;

        fcUI_HeroSettingPanel hero_list_panel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroSettingPanel>(fcE_UI_Type.Slide_Hero_List);
        if( hero_list_panel != null)
            hero_list_panel.AllCloseHerosMenu();

        SetEnableDrag( false);
        SetLockDrag(true);

        fcUIUtil.SetActive(_sldDragProgress, true);

        float delay = 0.5f;
        while (_dragPrograss < 1.0f) {

            // Adds deltaTime / 0.5 per frame, so the slider fills in about half a second; at 60
            // fps each frame adds about 0.033, taking about 30 frames.
            _dragPrograss += (Time.deltaTime / delay );

            if (_sldDragProgress)
                _sldDragProgress.value = _dragPrograss;

            yield return null;
        }
        if (_sldDragProgress)
            _sldDragProgress.value = 1.0f;

        hero_list_panel.OnHandler_StartDrag( heroInfo, index, eventData, _isJoinPartyHero);
        SetActiveAlpha(false );

        if(_infoEffect != null)
            _infoEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops any pending hold, zeroes the progress and hides the slider; SetData, OpenMenu and
    /// pointer-up all call it.
    /// </summary>
    void ResetDragProgress()
    {
        if (_coUpdateStartDragProgress != null)
        {
            StopCoroutine(_coUpdateStartDragProgress);
            _coUpdateStartDragProgress = null;
        }

        _dragPrograss = 0f;

        if (_sldDragProgress)
        {
            fcUIUtil.SetActive(_sldDragProgress, false);
            _sldDragProgress.value = 0f;
        }
    }

    /// <summary>
    /// Applies the same enable flag to both the main slide view and the settings panel.
    /// </summary>
    void SetEnableDrag( bool enable) {
        
        if( fcUI_MainSlidePanelView.instance != null)
            fcUI_MainSlidePanelView.instance.SetEnableDrag( enable);

        fcUI_HeroSettingPanel setting_panel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroSettingPanel>(fcE_UI_Type.Slide_Hero_List);
        if( setting_panel != null)
            setting_panel.SetEnableDrag( enable);
    }

    /// <summary>
    /// Toggles raycasts on both the common info and the canvas group.
    /// </summary>
    public void SetEnableRaycast( bool isEnabled) {

        if (_heroCommonInfo)
            _heroCommonInfo.SetEnableTouchRaycast( isEnabled);

        if (_canvasGroup)
            _canvasGroup.blocksRaycasts = isEnabled;
    }

    void SetLockDrag( bool isDrag) {

        if( fcUI_MainSlidePanelView.instance != null)
            fcUI_MainSlidePanelView.instance.isLockDragging = isDrag;
    }
    #endregion // private...
    #endregion // override...

    /// <summary>
    /// Ignores a type outside the array, such as Count.
    /// </summary>
    void SetMenuOpen(fcE_MenuType type, bool active)
    {
        if (_lstIsOpenMenu.Length > (int)type)   
            _lstIsOpenMenu[(int)type] = active;
    }

    /// <summary>
    /// In popups the main button is disabled, so clicking the card no longer runs
    /// _OnHandler_SelectHero.
    /// </summary>
    public void SetJoinPartyDeck( bool join, bool isPopup)
    {
        _isJoinPartyHero = join;

        _btnMain.enabled = !isPopup;
    }

    /// <summary>
    /// Reports false when no slide view instance exists.
    /// </summary>
    bool IsParentScrollDraggingState()
    {
        return fcUI_MainSlidePanelView.instance == null ? false : fcUI_MainSlidePanelView.instance.isDragging;
    }
}
