/*
 * A hero card in the event dungeon deck list. A tap messages the deck setting popup, and a
 * press-and-hold hands the card to the popup as a drag. A press starts a coroutine that waits 0.2
 * seconds and gives up if the parent slide panel is scrolling or the pointer has moved more than
 * 10 units. Otherwise it fills a progress slider over 0.5 seconds and then calls the popup's drag
 * start. While the hold runs, dragging on the slide panel and the popup is disabled and the slide
 * panel is locked; pointer-up restores both and resets the progress. A per-menu flag array records
 * which menus are open, and the card's preferred height grows with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class fcUI_EventDungeonDeckItem : fcUI_HeroItemBase, IDragItemHandler
{
    /// <summary>
    /// Height added per open menu, so a card whose rect is 200 high with PartySelect open reports a
    /// preferredHeight of 281.
    /// </summary>
    private const int MENUSIZE_Y = 81;
    /// <summary>
    /// Values index _lstIsOpenMenu, whose length is taken from Count, so any new menu type must sit
    /// before Count.
    /// </summary>
    public enum fcE_MenuType : int
    {
        PartySelect = 0,
        Count = 1,
    }
    [SerializeField]
    private CanvasGroup _canvasGroup;
    [SerializeField]
    private Image _imgSelected;
    [SerializeField]
    private GameObject _goHeroName;
    [SerializeField]
    private Text _txtHeroName;
    [SerializeField]
    private fcUIButton _btnMain;
    [SerializeField]
    private Slider _sldDragProgress;
    /// <summary>
    /// Hidden once the hold completes and shown again on pointer-up; while it is null, both steps
    /// are skipped.
    /// </summary>
    private fcEffectObject _infoEffect = null;
    /// <summary>
    /// Passed along with every Click_Hero and OpenMenu_Hero message, and decides whether OpenMenu
    /// notifies the popup at all.
    /// </summary>
    private bool _isJoinPartyHero = false;
    private bool _isPartySelectMode = false;
    /// <summary>
    /// When true, an accepted tap reloads this card synchronously with grayscale on, right after
    /// the popup has been told of the click.
    /// </summary>
    private bool _isAutoUpdateInfo_SelectEvent = false;
    /// <summary>
    /// Guards OpenMenu so it does its work once, and lets CloseMenu send CloseMenu_Hero only when a
    /// menu was really open.
    /// </summary>
    private bool _isOpenMenu = false;
    private bool[] _lstIsOpenMenu = new bool[(int)fcE_MenuType.Count];
    private int _cost = 0;
    private Vector2 _dragStartPos = Vector2.zero;
    /// <summary>
    /// Hold progress from 0 upward; IsDragging becomes true once it reaches 1.
    /// </summary>
    private float _dragPrograss = 0f;
    /// <summary>
    /// Set on pointer-up when a scroll drag ends over a selected card, so the click that follows
    /// the release is swallowed once by CheckSelectableHero.
    /// </summary>
    private bool _isDragOn = false;
    private Vector3 _originalPosition = Vector3.zero;
    /// <summary>
    /// Kept so ResetDragProgress can stop a hold that is still running.
    /// </summary>
    private Coroutine _coUpdateStartDragProgress = null;
    private bool _isReturnOriginalPosition = false;
    public bool isJoinPartyHero
    {
        get
        {
            return this._isJoinPartyHero;
        }
        set
        {
            this._isJoinPartyHero = value;
        }
    }
    public bool isAutoUpdateInfo_SelectEvent
    {
        set
        {
            this._isAutoUpdateInfo_SelectEvent = value;
        }
    }
    public bool[] lstIsOpenMenu
    {
        get
        {
            return this._lstIsOpenMenu;
        }
    }
    /// <summary>
    /// Rect height plus 81 for each open-menu flag that is set.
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
            float i_height = 0;
            for(int i = 0; i < this._lstIsOpenMenu.Length; i++)
            {
                if(this._lstIsOpenMenu[i])
                    i_height += MENUSIZE_Y;
            }
            return i_height;
        }
    }
    public int openMenuCount
    {
        get
        {
            int i_count = 0;
            for(int i = 0; i < this._lstIsOpenMenu.Length; i++)
            {
                if(this._lstIsOpenMenu[i])
                    i_count++;
            }
            return i_count;
        }
    }
    public int p_cost
    {
        get
        {
            return this._cost;
        }
    }
    /// <summary>
    /// Starts with raycasts on and routes the main button's click to the tap handler. All menus
    /// start closed.
    /// </summary>
    protected override void _OnAwake()
    {
        base._OnAwake();
        if(this._canvasGroup)
        {
            this._canvasGroup.blocksRaycasts = true;
        }
        if(this._btnMain)
        {
            this._btnMain.enabled = true;
            this._btnMain.soundNamePressRelease = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.HERO_HEROCARD_DRAG_1);
            this._btnMain.onClick.AddListener(()=>
            {
                this._OnHandler_SelectHero();
            });
        }

        // Menu
        this._isJoinPartyHero = false;
        this._isOpenMenu = false;
        fcUIUtil.SetActive(this._goHeroName, false);

        // _isOpenMenu is false at this point, so CloseMenu sends no popup message; it only clears
        // the flags and the selection and hides the name.
        this.CloseMenu();
    }
    /// <summary>
    /// Loads the hero through the base class, then restores full alpha in case a finished hold left
    /// the card hidden.
    /// </summary>
    public override void SetData(int heroKey, bool isGrayScale = false, bool isAsync = true)
    {
        base.SetData(heroKey, isGrayScale, isAsync);
        
        this.SetActiveAlpha(true);
        
        // The cost comes from the entry whose rarity matches the hero; with no match, _cost keeps
        // its previous value, which is 0 on a fresh card.
        var i_info = fcSingleton<fcDataManager>.Instance._other_data.p_LstHeroRarityCostInfo.Find(x=>x.p_Rarity == this.heroData._heroRarity);
        if(i_info != null)
        {
            this._cost = i_info.p_Cost;
        }

        if(this._txtHeroName)
        {
            this._txtHeroName.text = (this.heroData != null)? this.heroData._name : string.Empty;
        }

        for(int i = 0; i < this._lstIsOpenMenu.Length; i++)
        {
            this._lstIsOpenMenu[i] = false;
        }

        // Stops any hold coroutine, so a card that is reused for new data cannot go on to start a
        // drag for the old hero.
        this.ResetDragProgress();
    }
    public override void SetEffect(bool changeScaleRate = true)
    {
        base.SetEffect(changeScaleRate);
    }
    /// <summary>
    /// A tap is refused when there is no hero data or while returning to position. It is also
    /// refused once after a scroll-drag release; that case clears its flag, so only that single tap
    /// is lost.
    /// </summary>
    private bool CheckSelectableHero()
    {
        if(this.heroData == null == true)
        {
            return false;
        }
        if(this._isReturnOriginalPosition == true)
        {
            return false;
        }
        if(this._isDragOn == true)
        {
            this._isDragOn = false;
            return false;
        }
        return true;
    }
    public override void UpdateSelectStatus(bool isSelect)
    {
        base.UpdateSelectStatus(isSelect);

        fcUIUtil.SetActive(this._imgSelected, this.IsSelected);
    }
    /// <summary>
    /// Only the first call while the menu is closed shows the name, sets the PartySelect flag to
    /// isSubPartySlot and selects the card.
    /// </summary>
    public void OpenMenu(bool isSubPartySlot = false)
    {
        if(this._isOpenMenu == false)
        {
            fcUIUtil.SetActive(this._goHeroName, true);
            
            this.SetMenuOpen(fcE_MenuType.PartySelect, isSubPartySlot);

            this.UpdateSelectStatus(true);
            
            Canvas i_cv = fcUIUtil.FindParentComponent<Canvas>(this.transform);
            // Only cards in the party deck tell the popup that their menu opened; other cards
            // change local state only.
            if(this._isJoinPartyHero == true)
            {
                fcUIManager.SendUIMessage(fcE_UI_Type.Popup_EventDungeonDeckSettingPopup, (int)fcUI_EventDungeonDeckSettingPopup.fcE_Sub_Type.OpenMenu_Hero, this, this._isJoinPartyHero);
            }

            this._isOpenMenu = true;
        }

        // Runs even when the menu was already open, so any hold in progress is cancelled.
        this.ResetDragProgress();
    }
    public void SetPartySelectMode(bool isEnable)
    {
        this._isPartySelectMode = isEnable;

        this.UpdateSelectStatus(this._isPartySelectMode);

        if(this._isPartySelectMode == true)
        {
            this.CloseMenu();
        }
    }
    //----------------------------------------------------------------
    private void _OnHandler_SelectHero()
    {
        // The guard may consume the one-shot _isDragOn flag, in which case no message is sent.
        if(this.CheckSelectableHero() == false)
        {
            return;
        }

        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_EventDungeonDeckSettingPopup, (int)fcUI_EventDungeonDeckSettingPopup.fcE_Sub_Type.Click_Hero, this, this._isJoinPartyHero);

        if(this._isAutoUpdateInfo_SelectEvent == true)
        {
            this.SetData(this.hero_key, true, false);
        }
    }
    /// <summary>
    /// Sends the same Click_Hero message as a tap, but skips the CheckSelectableHero guard.
    /// </summary>
    public void OnHandle_PartySelect()
    {
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_EventDungeonDeckSettingPopup, (int)fcUI_EventDungeonDeckSettingPopup.fcE_Sub_Type.Click_Hero, this, this._isJoinPartyHero);
    }
    public override void Notify_Active(bool active)
    {
        if(active == true)
        {
            this.OpenMenu();
        }
        else
        {
            this.CloseMenu();
        }
    }
    /// <summary>
    /// The popup message depends on _isOpenMenu, but the flags, the selection and the name label
    /// are reset on every call.
    /// </summary>
    public void CloseMenu()
    {
        if(this._isOpenMenu == true)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_EventDungeonDeckSettingPopup, (int)fcUI_EventDungeonDeckSettingPopup.fcE_Sub_Type.CloseMenu_Hero, false);
        }

        for(int i = 0; i < this._lstIsOpenMenu.Length; i++)
        {
            this._lstIsOpenMenu[i] = false;
        }

        this.UpdateSelectStatus(false);

        fcUIUtil.SetActive(this._goHeroName, false);
        
        this._isOpenMenu = false;
    }
    /// <summary>
    /// Changes only visibility: alpha becomes 1 or 0, and raycast blocking is left as it was.
    /// </summary>
    public void SetActiveAlpha(bool active)
    {
        if(this._canvasGroup != null)
        {
            this._canvasGroup.alpha = ((active == true)? 1 : 0);
        }
        
        if(this._heroCommonInfo)
        {
            this._heroCommonInfo.SetActiveEffect(active);
        }
    }
    //----------------------------------------------------------------
    public override void UpdateItem(ulong key)
    {
        // For a selected card, the tap handler runs first, while the card still holds the old
        // hero. Only afterwards is the new key loaded with grayscale on and async loading.
        if(this.IsSelected)
        {
            this._OnHandler_SelectHero();
        }

        this.SetData((int)key, true, true);
        this.UpdateCanvasRenderAlpha();
    }
    //----------------------------------------------------------------
    public void OnHandler_DragAblePress(PointerEventData eventData)
    {
        // The start position is kept so the coroutine can measure how far the pointer moved during
        // the 0.2 second wait.
        this._dragStartPos = eventData.position;
        this._coUpdateStartDragProgress = this.StartCoroutine(this.UpdateStartDragProgress_Co(eventData));
    }
    public void OnHandler_PointUp(PointerEventData eventData)
    {
        this.SetActiveAlpha(true);
        if(this._infoEffect != null)
        {
            this._infoEffect.gameObject.SetActive(true);
        }

        this._isDragOn = false;

        var lstPopup = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_EventDungeonDeckSettingPopup>(fcE_UI_Type.Popup_EventDungeonDeckSettingPopup);
        // True only if the hold filled the progress to 1. Then the popup finishes the drop;
        // otherwise the release is treated as a tap or the end of a scroll.
        if(this.IsDragging() == true)
        {
            // Popup driven drag and drop concept
            if(lstPopup != null)
            {
                lstPopup.OnHandler_EndDrag(this);
            }
        }
        else
        {
            if(eventData.dragging == true || this.IsParentScrollDraggingState())
            {
                // A scroll that ended over a selected card sets the flag that swallows the click
                // that comes with this release.
                this._isDragOn = this.IsSelected;

                this.CloseMenu();

                if(lstPopup != null)
                {
                    lstPopup.UpdateHeroDeck();
                }
            }
        }

        // Resetting first stops any unfinished hold. Then dragging on the slide panel and the
        // popup is enabled again and the lock is lifted.
        this.ResetDragProgress();

        this.SetEnableDrag(true);
        this.SetLockDrag(false);
    }
    /// <summary>
    /// Only forwards the pointer position; the popup moves whatever it is dragging.
    /// </summary>
    public void OnHandler_Drag(Vector2 pos)
    {
        // Popup driven drag and drop concept
        var lstPopup = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_EventDungeonDeckSettingPopup>(fcE_UI_Type.Popup_EventDungeonDeckSettingPopup);
        if(lstPopup != null)
        {
            lstPopup.OnHandler_OnDrag(pos);
        }
    }
    public void ClearDragEvent()
    {
        this.SetLockDrag(false);
    }
    public bool IsDragging()
    {
        return this._dragPrograss >= 1;
    }
    private IEnumerator UpdateStartDragProgress_Co(PointerEventData eventData)
    {
        // The lock is lifted at the start, so the slide panel can scroll during the wait.
        this.SetLockDrag(false);

        // A short press released within 0.2 seconds is stopped here by ResetDragProgress on
        // pointer-up, so no drag begins.
        yield return new WaitForSeconds(0.2f);

        // Processing canceled due to drag scroll
        if(this.IsParentScrollDraggingState() == true)
        {
            yield break;
        }

        // Processing canceled due to given distance error
        if(Vector2.Distance(this._dragStartPos, eventData.position) > 10)
        {
            yield break;
        }

        // Close all menus when starting drag
        var hero_list_panel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_EventDungeonDeckSettingPopup>(fcE_UI_Type.Popup_EventDungeonDeckSettingPopup);
        if(hero_list_panel != null)
        {
            hero_list_panel.AllCloseHerosMenu();
        }

        // From here on, the slide panel and the popup stop dragging and the slide panel is locked,
        // so the hold cannot turn into a scroll.
        this.SetEnableDrag(false);
        this.SetLockDrag(true);

        fcUIUtil.SetActive(this._sldDragProgress, true);

        // Each frame adds deltaTime / 0.5, so at 60 fps progress gains about 0.033 per frame and
        // reaches 1 after roughly 30 frames.
        var delay = 0.5f;
        while(this._dragPrograss < 1)
        {
            this._dragPrograss += Time.deltaTime / delay;
            if(this._sldDragProgress)
            {
                this._sldDragProgress.value = this._dragPrograss;
            }
            yield return null;
        }

        // The last step usually overshoots, for example to 1.02, so the slider is pinned to
        // exactly 1.
        if(this._sldDragProgress)
        {
            this._sldDragProgress.value = 1;
        }

        // Change to drag mode
        hero_list_panel.OnHandler_StartDrag(this, this.index, eventData, this._isJoinPartyHero);
        
        // The card turns invisible while the popup drags it; pointer-up restores alpha and the
        // effect.
        this.SetActiveAlpha(false);
        if(this._infoEffect != null)
        {
            this._infoEffect.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Stops the hold coroutine and clears its handle, then sets the progress and slider back to 0
    /// and hides the slider.
    /// </summary>
    private void ResetDragProgress()
    {
        if(this._coUpdateStartDragProgress != null)
        {
            this.StopCoroutine(this._coUpdateStartDragProgress);
            this._coUpdateStartDragProgress = null;
        }

        this._dragPrograss = 0;
        if(this._sldDragProgress)
        {
            fcUIUtil.SetActive(this._sldDragProgress, false);
            this._sldDragProgress.value = 0;
        }
    }
    /// <summary>
    /// Applies the same setting to the main slide panel and to the popup, skipping whichever one is
    /// absent.
    /// </summary>
    private void SetEnableDrag(bool enable)
    {
        if(fcUI_MainSlidePanelView.instance != null)
        {
            fcUI_MainSlidePanelView.instance.SetEnableDrag(enable);
        }

        var lstPopup = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_EventDungeonDeckSettingPopup>(fcE_UI_Type.Popup_EventDungeonDeckSettingPopup);
        if(lstPopup != null)
        {
            lstPopup.SetEnableDrag(enable);
        }
    }
    public void SetEnableRaycast(bool isEnabled)
    {
        if(this._heroCommonInfo)
        {
            this._heroCommonInfo.SetEnableTouchRaycast(isEnabled);
        }

        if(this._canvasGroup)
        {
            this._canvasGroup.blocksRaycasts = isEnabled;
        }
    }
    /// <summary>
    /// Does nothing when there is no slide panel instance.
    /// </summary>
    private void SetLockDrag(bool isDrag)
    {
        if(fcUI_MainSlidePanelView.instance != null)
        {
            fcUI_MainSlidePanelView.instance.isLockDragging = isDrag;
        }
    }
    /// <summary>
    /// A type outside the array is ignored rather than throwing.
    /// </summary>
    private void SetMenuOpen(fcE_MenuType type, bool active)
    {
        if(this._lstIsOpenMenu.Length > (int)type)
        {
            this._lstIsOpenMenu[(int)type] = active;
        }
    }
    public void SetJoinPartyDeck(bool join)
    {
        this._isJoinPartyHero = join;
    }
    /// <summary>
    /// Reports not dragging when no slide panel instance exists.
    /// </summary>
    private bool IsParentScrollDraggingState()
    {
        return (fcUI_MainSlidePanelView.instance == null)? false : fcUI_MainSlidePanelView.instance.isDragging;
    }
}
