/*
 * Displays one jewel in a selection list for jewel breaking: a grade frame, a slot-type icon and,
 * when the jewel is tied to a hero, that hero's name. Pressing the item publishes a
 * Jewel_SelectBreakJewel sync event carrying the item, unless it has been flagged as already
 * selected. An optional press-and-hold tooltip shows the jewel at a position computed when the
 * tooltip is attached.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class fcUI_Company_BreakJewelItem : fcUI_ItemBase
{
    /// <summary>
    /// 외부 클래스 Attatch 해지가능한 Component 여기에 넣는다.
    /// <para> 내부 클래스는 private Or protected 해서 넣는다. 내부 Instance로 각각 실행해야 하기때문</para>
    /// </summary>
    #region UnityComponents
    [SerializeField]
    private Image                           _imgGrade           = null;
    [SerializeField]
    private GameObject                      _goSelect           = null;
    [SerializeField]
    private CanvasGroup                     _canvasGroup        = null;
    [SerializeField]
    private Image                           _slotType               = null;
    [SerializeField]
    private Image                           _nameBG                 = null;
    [SerializeField]
    private Text                            _heroName               = null;
    #endregion

    /// <summary>
    /// Check 목록들
    /// </summary>
    #region Checks
    private bool _isSelectedBreakJewel                  = false;
    #endregion
    
    /// <summary>
    /// Tooltip position, computed once in AttachToolTip and reused for every press.
    /// </summary>
    private Vector3                         _tooltipPos         = Vector3.zero;              

    #region Properties
    public GameObject p_ImgItemIconObject { get { return _itemCommonInfo.gameObject; } }
    /// <summary>
    /// Write-only flag set from outside; while it is true, clicks send no event.
    /// </summary>
    public bool p_isSelectedBreakJewel { set { _isSelectedBreakJewel = value; } }

    public float preferredHeight { get { return rectTransform.rect.height; } }
    #endregion

    ///////////////////////////////////////////////////////////////////////////////////////////////
    protected override void _OnAwake()
    {
        base._OnAwake();

        // Expects an fcUIButton on the same object; its click selects the item and its
        // press-release plays the common select sound.
        fcUIButton btnItem  = gameObject.GetComponent<fcUIButton>();
        btnItem.onClick.AddListener( _OnHandleSelected );
        btnItem.soundNamePressRelease = fcSingleton<fcSoundManager>.Instance.GetFileName( fcE_SOUND_TYPE.COMMON_CONTENTS_SELECT );

        UpdateSelectStatus( false );
    }
    
    public void SetData( fcJewelInfo jewelinfo )
    {
        // A null jewel leaves the current display unchanged.
        if ( jewelinfo == null ) return;
        base.SetData( jewelinfo.p_Jewel_serial_no, fcE_DATAINFO_TYPE.Jewel );

        // 등급 표시 이미지 변경.
        _imgGrade.sprite = fcResourceManager.Load<Sprite>( fcUIUtil.GetItemGradeSpriteName( jewelinfo.p_Grade ), fcE_Preload_Type.None, false );
        _slotType.sprite = jewelinfo.p_JewelSlotIcon;

        // The name strip is shown only for a nonzero hero key. If the hero data is missing, the
        // name text keeps whatever it had.
        _nameBG.gameObject.SetActive( jewelinfo.p_HeroKey != 0 );
        if( jewelinfo.p_HeroKey != 0 )
        {
            fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( jewelinfo.p_HeroKey, fcE_DATAINFO_TYPE.Hero );
            if( heroData != null )
            {
                _heroName.text = heroData._name;
            }
        }
    }

    /// <summary>
    /// isNotify is ignored; refilling the item always clears its selection mark.
    /// </summary>
    public override void SetData_Jewel(fcJewelInfo Jewelinfo, bool isNotify)
    {
        SetData(Jewelinfo);
        
        UpdateSelectStatus(false);
    }

    /// <summary>
    /// Clearing serial_no also stops the tooltip from showing; the item is then made visible and
    /// deselected again.
    /// </summary>
    public void Reset()
    {
        serial_no       = 0;
        key             = 0;
        _nameBG.gameObject.SetActive(false);

        SetEnable(true);
        
        UpdateSelectStatus( false );
    }

    /// <summary>
    /// Disabling hides the item with zero alpha, stops it taking raycasts and disables the
    /// component. Without a CanvasGroup, only the component is toggled.
    /// </summary>
    public void SetEnable( bool isEnable )
    {
        if ( _canvasGroup )
        {
            _canvasGroup.alpha            = ( isEnable ? 1.0f : 0.0f );
            _canvasGroup.blocksRaycasts   = isEnable;
        }

        this.enabled  = isEnable;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////

    public void _OnHandleSelected()
    {
        if ( _isSelectedBreakJewel == false )
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_JewelItem_Click(fcE_SyncSpecific.Jewel_SelectBreakJewel, this));
    }

    public void AttachToolTip( GameObject goTarget )
    {
        fcUIButton btnItem  = gameObject.GetComponent<fcUIButton>();
        btnItem.onPressDown.AddListener( _ShowTooltip );
        btnItem.onPressUp.AddListener( _CloseTooltip );

        // Without a target, an offset of (0, 100, 0) is passed to the position calculation.
        _tooltipPos     = fcUI_PlayerTooltip.p_instance.CalcTooltipPosition( fcUI_PlayerTooltip.TooltipType.Equip, goTarget, goTarget == null ? new Vector3( 0.0f, 100, 0 ) : Vector3.zero );
    }

    #region void _ShowTooltip()
    void _ShowTooltip()
    {
        // Nothing is shown for a reset item, whose serial_no is 0.
        if ( serial_no > 0 )
            fcUI_PlayerTooltip.p_instance.ShowTooltip( fcE_REWARD_TYPE.Jewel_Key, _tooltipPos, serial_no );
    }
    #endregion
    #region void _CloseTooltip()
    void _CloseTooltip()
    {
        fcUI_PlayerTooltip.p_instance.CloseTooltip();
    }
    #endregion

    /// <summary>
    /// Adds the item's own select marker to the base selection state.
    /// </summary>
    public override void UpdateSelectStatus( bool isSelect )
    {
        base.UpdateSelectStatus( isSelect );
        fcUIUtil.SetActive( _goSelect, isSelect );
    }

    /// <summary>
    /// Reloads the jewel by key from the player info; if the lookup gives null, SetData keeps the
    /// old display.
    /// </summary>
    public override void UpdateItem( ulong key )
    {
        fcJewelInfo jewelinfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo( key );
        SetData( jewelinfo );
    }
}
