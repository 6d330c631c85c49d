/*
 * Lets the player pick up to five owned heroes, set how many cards of each to break, send the
 * break request, then play a per-slot break animation and show the rewards. The scroll rect lists
 * heroes filtered by the rarity toggles. Clicks arrive as sync events and fill the five
 * preallocated slot items in _lstSelectHero. _breakHeros keeps one hero_no and card-count entry
 * per chosen hero, and _lastSelectedHero marks the slot the slider edits. The reply comes back
 * through _BindFunction as two messages: a result that starts the animation, and a reward notice
 * the animation waits for before it resets the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class fcUI_Company_BreakHeroPanel : fcUIBase, fcUI_ISubPanel
{
    /// <summary>
    /// Sub-message kinds handled in _BindFunction: the break result, and the reward notice that
    /// lets the break animation finish.
    /// </summary>
    public enum fcE_Sub_Type
    {
        BreakHero,
        BreakHeroReward
    }
    
    [SerializeField]
    private GameObject _goHeroPosition           = null;
    /// <summary>
    /// Slot whose card count the slider shows and edits, or null when no hero is focused. While it
    /// is set, clicking a hero that is already chosen cancels that hero instead of focusing it.
    /// </summary>
    private fcUI_BreakHeroItem _lastSelectedHero = null;
    /// <summary>
    /// Five slot items built in _OnAwake. A slot with hero_no 0 is empty, and the first empty slot
    /// is the one the next chosen hero fills.
    /// </summary>
    private List<fcUI_BreakHeroItem> _lstSelectHero = new List<fcUI_BreakHeroItem>();

    [SerializeField]
    private Text   _txtAmountDescription = null;
    [SerializeField]
    private Text   _txtAmountValue       = null;
    [SerializeField]
    private Text   _txtHeroName          = null;
    
    [SerializeField]
    private fcUIButton _btnDiscomposition = null;
    [SerializeField]
    private Slider _sliderCardCount       = null;
    
    [SerializeField]
    private fcUI_Company_BreakHeroScrollRect _scrollRect = null;

    /// <summary>
    /// One flag per rarity, indexed by HERO_RARITY_TYPE: 1 means heroes of that rarity are listed
    /// and any other value hides them. Every entry starts at 1 in _OnAwake.
    /// </summary>
    private int[] _filterHeroRarity = new int[(int)HERO_RARITY_TYPE.Count];

    /// <summary>
    /// One entry per chosen hero holding the card count to break. It is cleared on every
    /// ResetSelectInput.
    /// </summary>
    private List<HeroBreakInfo> _breakHeros = new List<HeroBreakInfo>();
    /// <summary>
    /// Copy of the entries with a positive count, handed to the break request by ref.
    /// </summary>
    private List<HeroBreakInfo> _requestBreakHeros = new List<HeroBreakInfo>();

    /// <summary>
    /// Set when a successful break result arrives; _BreakAnimation exits at once unless it is set.
    /// </summary>
    private bool _breakAnimationOn = false;
    /// <summary>
    /// Set by the reward message. The animation polls it each frame until it becomes true and
    /// clears it at the end.
    /// </summary>
    private bool _receiveReward = false;
	
	// Implementation of fcUIBase.
    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Slide_Npc_BreakHero; } }

    // Implementation of base methods of fcUIBase.
    protected override void _OnAwake()
    {
        base._OnAwake();

        // Set UIText to the components (Initialize UIText).
        for ( int i = 0; i < _filterHeroRarity.Length; ++i )
            _filterHeroRarity[i] = 1;

        if ( _txtAmountDescription )
            _txtAmountDescription.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Company_BreakHeroPanel_AmountDescription" );

        // Setup discomposition button.
        if ( _btnDiscomposition )
        {
            fcUIUtil.SetGameTextToChild( _btnDiscomposition, "Text", "UI_Company_BreakHeroPanel_BreakHeroButton" );
            _btnDiscomposition.onClick.AddListener( _OnHandle_BreakHeroReq );
            // Stays disabled until some entry in _breakHeros has a count above zero.
            _btnDiscomposition.interactable = false;
        }

        // Setup HeroPositions
        if ( _goHeroPosition )
        {
            GridLayoutGroup grdLayoutGroup = _goHeroPosition.GetComponent<GridLayoutGroup>();
            // Exactly five slots are made, which caps how many heroes can be chosen at once, since
            // _OnHandleSelectHero gives up when no slot with hero_no 0 is left.
            for (int i = 0; i < 5; ++i)
            {
                GameObject    goInst   = null;
                fcUIUtil.CreateUIInstanceObject( out goInst, fcResourceManager.LoadPrefab( AssetName.Prefab.BREAKHERO_ITEM ), _goHeroPosition, string.Empty );
                fcUI_BreakHeroItem itemInst = fcUIUtil.CreateComponent<fcUI_BreakHeroItem>( goInst );
                itemInst.isAutoUpdateInfo_SelectEvent   = false;
                itemInst.isJoinPartyHero                = true;
                itemInst.AttachCanvasGroup();
                
                // Slots are scaled from the grid's cell size when the holder has a
                // GridLayoutGroup, and kept at unit scale otherwise.
                if ( grdLayoutGroup )
                    fcUIUtil.SetLocalScale( itemInst.rectTransform, grdLayoutGroup.cellSize );
                else
                    itemInst.rectTransform.localScale = Vector3.one;
                
                // Slots start hidden and only appear when a hero is placed into them.
                fcUIUtil.SetActive( itemInst, false );
                _lstSelectHero.Add( itemInst );
            }
        }

        GameObject goFilter = fcUIUtil.FindChild( this.gameObject, "Toggle_Filter" );
        if ( goFilter )
        {
            for (int i = 0; i < (int)HERO_RARITY_TYPE.Count; ++i)
            {
                HERO_RARITY_TYPE type = (HERO_RARITY_TYPE)i;
                fcUIToggle toggle = null;
                // Toggles are looked up by the name Filter_ plus the rarity name. A rarity with no
                // toggle is skipped and keeps its default flag of 1.
                fcUIUtil.FindComponent<fcUIToggle>( goFilter, string.Format( "Filter_{0}", type ), ref toggle, false );
                if ( toggle == null || toggle == default(fcUIToggle) )
                    continue;

                // The loop counter is copied because the listener lambda would otherwise capture
                // the single shared i and see its final value.
                int index = i;
                fcUIUtil.SetGameTextToChild( toggle.gameObject, "Text", string.Format( "UI_HeroPanel_Filter_{0}", type ) );
                toggle.isOn = ( _filterHeroRarity[i] == 1 );
                toggle.onValueChanged.AddListener( ( bool isOn ) =>
                {
                    _OnHandleChangeFilterHeroRarity( isOn, index );
                } );
            }
        }

        if ( _txtHeroName )
            _txtHeroName.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Company_BreakHeroPanel_SelectHeroNotice" );

        if ( _txtAmountValue )
            _txtAmountValue.text = string.Empty;

        if ( _sliderCardCount )
        {
            _sliderCardCount.minValue = 0.0f;
            _sliderCardCount.maxValue = 0.0f;
            _sliderCardCount.value    = 0.0f;
            // Zero range and no interaction until a hero is focused; _OnHandleSelectHero sets the
            // real range.
            _sliderCardCount.interactable = false;

            _sliderCardCount.onValueChanged.AddListener( _OnValueChanged_CardCount );
        }
    }

    // Implementation of abstract methods of fcSyncObserver.
    protected override void Inner_Bind()
    {
        base.Inner_Bind();

        // Click_Hero may add or cancel a hero, while Click_SelectedHero only refocuses (see
        // _SetLastSelectHero).
        Bind<fcSyncSendInfo_BreakHeroItem_Click>( fcE_SyncSpecific.Company_BreakHero_Click_Hero,           _OnHandleSelectHero );
        Bind<fcSyncSendInfo_BreakHeroItem_Click>( fcE_SyncSpecific.Company_BreakHero_Click_SelectedHero,   _SetLastSelectHero );
    }

    // Implementation of abstract methods of fcSyncObserver.
    protected override void Inner_UnBind()
    {
        base.Inner_UnBind();

        this.UnBind<fcSyncSendInfo_BreakHeroItem_Click>( fcE_SyncSpecific.Company_BreakHero_Click_Hero,         _OnHandleSelectHero );
        this.UnBind<fcSyncSendInfo_BreakHeroItem_Click>( fcE_SyncSpecific.Company_BreakHero_Click_SelectedHero, _SetLastSelectHero );
    }

    // Implementation of base methods of fcUIBase.
    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);
        // Each time the panel opens, earlier choices are dropped and the list is rebuilt.
        ResetSelectInput();
    }

    // Action events.
    private void _OnHandleChangeFilterHeroRarity( bool isOn, int filterIndex )
    {
        // Order matters. Slots whose rarity was just hidden are cancelled first, then the list is
        // rebuilt with the new filter, and then the remaining entries are checked against the new
        // list.
        _filterHeroRarity[filterIndex] = isOn ? 1 : 0;
        _DeselectRarityFilter();
        _scrollRect.RefreshHeroList( _filterHeroRarity );
        
        _UpdateSelectHerosStatus();
    }

    private void _DeselectRarityFilter()
    {
        foreach ( fcUI_BreakHeroItem item in _lstSelectHero )
        {
            if ( item.heroData == null ) continue;
            
            // For example, turning off the toggle at index 2 sets _filterHeroRarity[2] to 0, so
            // every slot holding a hero of that rarity is cancelled.
            if ( _filterHeroRarity[(int)item.heroData._heroRarity] != 1 )
                _CancelSelectedHero( item );
        }
    }
    
    /// <summary>
    /// Rebuilds the hero list with the current filter and re-marks the chosen heroes. Passing false
    /// keeps the scroll position, as the post-break refresh does.
    /// </summary>
    public void RefreshUI( bool isUpdatePosScroll = true )
    {
        if ( _scrollRect )
            _scrollRect.RefreshHeroList( _filterHeroRarity, isUpdatePosScroll );
        
        _UpdateSelectHerosStatus();
    }

    /// <summary>
    /// Clearing _lastSelectedHero before delegating makes an already chosen hero the focused one,
    /// rather than letting the toggle branch of _OnHandleSelectHero cancel it.
    /// </summary>
    private void _SetLastSelectHero( fcSyncSendInfo_BreakHeroItem_Click send_info )
    {
        if ( send_info.dragItem == null ) return;
        if ( _lastSelectedHero != null )
            _lastSelectedHero.UpdateSelectStatus( false );

        _lastSelectedHero = null;

        _OnHandleSelectHero( send_info.dragItem );
    }

    private void _OnHandleSelectHero( fcSyncSendInfo_BreakHeroItem_Click send_info )
    {
        _OnHandleSelectHero( send_info.dragItem );
    }

    /// <summary>
    /// Places the clicked hero into a slot or focuses its slot, then loads its count into the
    /// slider, name and amount text. A hero not yet in a slot takes the first empty slot and is
    /// flagged at its index in the group's selected list; if no slot is empty, nothing happens. A
    /// hero already in a slot is cancelled while another slot is focused, and otherwise becomes the
    /// focus.
    /// </summary>
    private void _OnHandleSelectHero( fcUI_BreakHeroItem dragInfo )
    {
        if ( dragInfo == null ) return;

        // Slots are matched by hero_no, so the click may come from the list item or from the slot
        // itself.
        fcUI_BreakHeroItem heroDragInfo = _lstSelectHero.Find( (child) => child.hero_no == dragInfo.hero_no );
        List<bool> lstSelect  = _scrollRect.GetGroupSelectedItemList();
        if ( heroDragInfo == null )
        {
            heroDragInfo = _lstSelectHero.Find( (child) => child.hero_no == 0 );
            if ( heroDragInfo != null )
            {
                if ( dragInfo != null && lstSelect.Count > dragInfo.index )
                    lstSelect[dragInfo.index] = true;

                heroDragInfo.Notify_Active( true );
                // Moving the new slot to the end of its parent places it after the slots already
                // in use.
                heroDragInfo.gameObject.transform.SetAsLastSibling();
            }
        }
        else if ( _lastSelectedHero != null )
        {
            if ( dragInfo != null && lstSelect.Count > dragInfo.index )
                lstSelect[dragInfo.index] = false;

            _CancelSelectedHero( heroDragInfo );
            return ;
        }
        
        if ( heroDragInfo != null )
        {
            if ( _lastSelectedHero != null )
            {
                _lastSelectedHero.UpdateSelectStatus( false );
            }
            _lastSelectedHero = heroDragInfo;
            _lastSelectedHero.SetData( dragInfo.hero_key );
            _lastSelectedHero.Notify_Active( true );
            _lastSelectedHero.SetEffect(false);
        }
        else
        {
            return;
        }

        if ( _lastSelectedHero == null )
            return;

        // A first selection has no entry (-1) and is recorded with one card, so a newly chosen
        // hero always counts toward enabling the break button.
        int count = _GetBreakHeroCount( _lastSelectedHero.hero_no );
        if ( count == -1 )
        {
            count = 1;
            _SetBreakHeroCount( _lastSelectedHero.hero_no, count );
        }

        // The range runs from 1 to the hero's owned card count. The value is assigned last, so the
        // slider ends on the stored count, for example 2 of 5 owned cards.
        if ( _sliderCardCount )
        {
            _sliderCardCount.minValue     = 1f;
            _sliderCardCount.maxValue     = (float)dragInfo.heroInfo.card_cnt;
            _sliderCardCount.value        = count;
            _sliderCardCount.interactable = true;
        }
        
        if ( _txtAmountValue )
        {
            // The amount text comes from a template whose {value} is replaced with the count, then
            // read back from the shared temp text.
            fcGameText.SetText( "UI_Company_BreakHeroPanel_CardCount" );
            fcGameText.Replace( "{value}", fcUIUtil.ConvertNumberToString( count ) );
            _txtAmountValue.text = fcGameText.p_temp_text;
        }

        if ( _txtHeroName )
            _txtHeroName.text = dragInfo.heroData._name;
        
        // Both the list item and its slot show the selected state.
        dragInfo.UpdateSelectStatus( true );
        _lastSelectedHero.UpdateSelectStatus( true );

        if ( _btnDiscomposition && _scrollRect )
            _btnDiscomposition.interactable = _IsEnableBreakHero();
    }

    /// <summary>
    /// Removes a hero's slot and count entry. If that slot was focused, focus moves to the entry
    /// that now sits at the removed index, or to the last entry when the removed one was last. For
    /// example, with entries A, B, C, cancelling B moves focus to C, and cancelling C moves it to
    /// B. When nothing is left, or the next hero is not in the current list, ResetSelectInput(true)
    /// clears every slot, every count and the slider without rebuilding the list.
    /// </summary>
    private void _CancelSelectedHero( fcUI_BreakHeroItem dragInfo )
    {
        if ( dragInfo == null )
            return;
        
        bool isRemoveSelect = ( ( dragInfo == _lastSelectedHero ) && ( _lastSelectedHero != null ) );
        int infoIDX         = _GetBreakHeroInfoIndex( dragInfo.hero_no );
        // A slot with no count entry is left untouched.
        if ( infoIDX == -1 )
            return ;
        
        _RemoveBreakHeroCount( dragInfo.hero_no );

        fcUI_BreakHeroItem item = _scrollRect.FindHeroDragInfo( dragInfo.hero_no );
        if ( item )
            item.UpdateSelectStatus( false );
        
        dragInfo.Reset();
        dragInfo.UpdateSelectStatus( false );
        fcUIUtil.SetActive( dragInfo, false );

        if ( isRemoveSelect )
        {
            ulong heroNO        = 0;
            if ( _breakHeros.Count > 0 )
            {
                if ( infoIDX >= _breakHeros.Count )
                    infoIDX = _breakHeros.Count - 1;
                heroNO     = _breakHeros[infoIDX]._hero_no;
            }
            if ( heroNO != 0 )
            {
                fcUI_BreakHeroItem nextItem = _scrollRect.FindHeroDragInfo( heroNO );
                if ( nextItem )
                {
                    // Cleared first so that _OnHandleSelectHero focuses the found slot instead of
                    // cancelling it.
                    _lastSelectedHero = null;
                    _OnHandleSelectHero( nextItem );
                }
                else
                {
                    ResetSelectInput( true );
                }
            }
            else
            {
                ResetSelectInput( true );
            }
        }
    }

    /// <summary>
    /// Stores the slider position, truncated to an int, as the focused hero's count, then refreshes
    /// the amount text and the break button.
    /// </summary>
    private void _OnValueChanged_CardCount( float value )
    {
        if ( _lastSelectedHero == null )
            return ;

        int result = (int)value;
        _SetBreakHeroCount( _lastSelectedHero.hero_no, result );
        
        if ( _txtAmountValue  )
        {
            fcGameText.SetText( "UI_Company_BreakHeroPanel_CardCount" );
            fcGameText.Replace( "{value}", fcUIUtil.ConvertNumberToString( (int)value ) );
            _txtAmountValue.text = fcGameText.p_temp_text;
        }

        if ( _btnDiscomposition && _scrollRect )
            _btnDiscomposition.interactable = _IsEnableBreakHero();
    }

    /// <summary>
    /// Sends only the entries with a positive count, and sends nothing when the button would be
    /// disabled. _requestBreakHeros is refilled on each press, so it holds just this request.
    /// </summary>
    private void _OnHandle_BreakHeroReq()
    {
        if ( _IsEnableBreakHero() == false )
            return ;

        List<HeroBreakInfo> lstBreakHero = _breakHeros.FindAll( (HeroBreakInfo child) => child._card_count > 0 );
        if ( lstBreakHero == null || lstBreakHero.Count == 0 )
            return ;

        _requestBreakHeros.Clear();
        _requestBreakHeros.AddRange( lstBreakHero );

        if ( _requestBreakHeros.Count > 0 )
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.BreakHeroReq( ref _requestBreakHeros );
        }
    }

    // Etc functions.
    public void ResetSelectInput( bool ignoreRefresHeroList = false )
    {
        // Returns the panel to its empty state: zero slider range, prompt text, every slot reset
        // and hidden, all counts dropped and no focus. The slider is zeroed while
        // _lastSelectedHero is still set, so its change handler may write a zero count, which the
        // Clear below discards. Pass true to skip the list rebuild when the caller refreshes the
        // list itself.
        if ( _sliderCardCount )
        {
            _sliderCardCount.minValue     = 0.0f;
            _sliderCardCount.maxValue     = 0.0f;
            _sliderCardCount.value        = 0.0f;
            _sliderCardCount.interactable = false;
        }

        if ( _txtHeroName )
            _txtHeroName.text   = fcSingleton<fcGameText>.Instance.GetText( "UI_Company_BreakHeroPanel_SelectHeroNotice" );

        if ( _txtAmountValue )
            _txtAmountValue.text = string.Empty;

        foreach ( fcUI_BreakHeroItem item in _lstSelectHero )
        {
            item.Reset();
            fcUIUtil.SetActive( item, false );
        }

        _breakHeros.Clear();
        _lastSelectedHero = null;

        if ( !ignoreRefresHeroList ) _scrollRect.RefreshHeroList( _filterHeroRarity );

        if ( _btnDiscomposition && _scrollRect )
            _btnDiscomposition.interactable = _IsEnableBreakHero();
    }

    /// <summary>
    /// Only a result of 0 starts the break animation; any other result leaves the selection as it
    /// is.
    /// </summary>
    private void _UpdateBreakHeroComplete( int result )
    {
        if ( result != 0 )
            return ;
        
        _breakAnimationOn = true;

        StartCoroutine( _BreakAnimation() );
    }
    
    private void _UpdateBreakHeroCompleteReward()
    {
        _receiveReward = true;
    }
    
    /// <summary>
    /// Blocks UI input, then, for each occupied slot in order, spawns a break effect, waits 0.12 s,
    /// plays the disassemble sound, waits 0.08 s and fades the slot out, so three heroes take about
    /// 0.6 s. It then waits frame by frame for the reward message before resetting the panel,
    /// refreshing the list at its current scroll position, showing the reward popup and releasing
    /// the block.
    /// </summary>
    private IEnumerator _BreakAnimation()
    {
        if( _breakAnimationOn == false )
            yield break;
        
        fcSingleton<fcUIManager>.Instance.UiBlock.SetBlock();
        List<fcEffectObject> templst = new List<fcEffectObject>();        
        for( int i = 0; i < _lstSelectHero.Count; ++i )
        {
            if ( _lstSelectHero[i] == null ) continue;
            if ( _lstSelectHero[i].hero_no == 0 ) continue;
            
            // Spawned effects are collected here and destroyed only after the reward popup is
            // shown.
            templst.Add( fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.Decomposition_Hero, _lstSelectHero[i].gameObject, 1 ) );
            yield return new WaitForSeconds( 0.12f );
            fcSingleton<fcSoundManager>.Instance.PlaySound( fcE_SOUND_TYPE.CRAFT_HEROCARD_DISASSEMBLE_1, true );
            yield return new WaitForSeconds( 0.08f );
            _lstSelectHero[i].SetActiveAlpha( false );
            _lstSelectHero[i].DestroyEffect();
        }
        
        while( true )
        {
            // 연결 택배로 이펙트보상을 받을때까지 대기시간.
            yield return null;
            
            if( _receiveReward == true )
                break;
        }
        
        yield return new WaitForSeconds( 0.2f );
        
        // The reset skips the list rebuild because RefreshUI(false) rebuilds the list next without
        // moving the scroll.
        ResetSelectInput(true);
        RefreshUI(false);
        
        fcSingleton<fcUIManager>.Instance.ShowRewardListPopup( ContentsRewardType.HeroBreak );

        fcSingleton<fcUIManager>.Instance.UiBlock.ReleaseBlock();
        // Both flags are cleared so the next break starts with a fresh wait.
        _receiveReward = false;
        _breakAnimationOn = false;
        
        for( int i = 0; i < templst.Count; ++i )
        {
            if( templst[i] != null )
                Destroy( templst[i].gameObject );
        }
        
        templst.Clear();
    }

    /// <summary>
    /// Updates an existing entry or adds a new one; the count is stored as a ushort.
    /// </summary>
    private void _SetBreakHeroCount( ulong hero_no, int count )
    {
        HeroBreakInfo heroInfo = _GetBreakHeroInfo( hero_no );
        if ( heroInfo != null )
            heroInfo._card_count = (ushort)count;
        else
            _breakHeros.Add( new HeroBreakInfo( hero_no, count ) );
    }

    private void _RemoveBreakHeroCount( ulong hero_no )
    {
        HeroBreakInfo heroInfo = _GetBreakHeroInfo( hero_no );
        if ( heroInfo != null )
            _breakHeros.Remove( heroInfo );
    }

    /// <summary>
    /// Position of the hero's entry in _breakHeros, or -1. _CancelSelectedHero uses it to pick the
    /// next hero to focus.
    /// </summary>
    private int _GetBreakHeroInfoIndex( ulong hero_no )
    {
        for ( int i = 0; i < _breakHeros.Count; ++i )
        {
            if ( _breakHeros[i]._hero_no == hero_no )
            {
                return i;
            }
        }

        return -1;
    }

    private HeroBreakInfo _GetBreakHeroInfo( ulong hero_no )
    {
        return _breakHeros.Find( (HeroBreakInfo child) => child._hero_no == hero_no );
    }

    /// <summary>
    /// Returns -1 rather than 0 for a hero with no entry, so a first selection can be told apart
    /// from a zero count.
    /// </summary>
    private int _GetBreakHeroCount( ulong hero_no )
    {
        HeroBreakInfo heroInfo = _GetBreakHeroInfo( hero_no );
        if ( heroInfo != null )
            return heroInfo._card_count;
        else
            return -1;
    }

    /// <summary>
    /// The break button is enabled as soon as any entry has a positive count.
    /// </summary>
    private bool _IsEnableBreakHero()
    {
        return ( _breakHeros.Find( ( HeroBreakInfo child ) => child._card_count > 0 ) != null );
    }

    /// <summary>
    /// After the list is rebuilt, marks the list items of chosen heroes as selected. It also
    /// cancels chosen heroes the list no longer shows, for example because their rarity is hidden
    /// or they have no cards left.
    /// </summary>
    private void _UpdateSelectHerosStatus()
    {
        if ( !_scrollRect )
            return ;

        // Heroes to cancel are collected first and cancelled after the loop, because
        // _CancelSelectedHero removes entries from _breakHeros and would break the enumeration.
        List<ulong> removeList = new List<ulong>();
        foreach ( HeroBreakInfo heroInfo in _breakHeros )
        {
            fcUI_BreakHeroItem item = _scrollRect.FindHeroDragInfo( heroInfo._hero_no );
            if ( item == null )
            {
                removeList.Add( heroInfo._hero_no );
                continue;
            }
            item.UpdateSelectStatus( true );
        }

        fcUI_BreakHeroItem selectedHero;
        foreach ( ulong hero_no in removeList )
        {
            selectedHero = _lstSelectHero.Find( ( fcUI_BreakHeroItem child ) => child.hero_no == hero_no );
            if ( selectedHero == null )
                continue;

            _CancelSelectedHero( selectedHero );
        }
        removeList = null;
    }

    // Implementation of fcUI_ISubPanel.
    public void Enter()
    {   
    }
    
    // Implementation of fcUI_ISubPanel.
    public void Leave()
    {
        // Leaving this sub-panel returns the slide view to its first tab.
        fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab( p_ui_type );
    }
    
    // Implementation of fcUI_ISubPanel.
    public void SlideCompletion()
    {
    }

    // Implementation of fcUIBase.
    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        // BreakHero carries the request result in _data_int1, while BreakHeroReward only raises
        // the flag the animation waits on.
        switch ((fcUI_Company_BreakHeroPanel.fcE_Sub_Type)ui_info._sub_type)
        {
            case fcUI_Company_BreakHeroPanel.fcE_Sub_Type.BreakHero :
                {
                    int result = ui_info._data_int1;
                    _UpdateBreakHeroComplete( result );
                }
                break;

            case fcUI_Company_BreakHeroPanel.fcE_Sub_Type.BreakHeroReward :
                {
                    _UpdateBreakHeroCompleteReward();
                }
                break;
        }
    }
}
