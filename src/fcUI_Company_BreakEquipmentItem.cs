/*
 * Shows one equipment icon that can be picked as material for breaking equipment. SetData fills
 * the grade sprite, stat-type badge and level text from an EquipmentInfo plus static equipment
 * data, and UpdateItem redraws it by looking the key up in the player info. A click posts a select
 * notification only while the selected flag is false, and that flag changes only through
 * p_isSelectedBreakEquipment. AttachToolTip ties press-down and press-up to showing and closing a
 * tooltip at a position worked out once, when it is attached. Reset and SetEnable clear the slot
 * and hide it through the canvas group.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

/// /////////////////////////////////////////////////////
/// 장비쪼개기 재료로 올릴 장비 아이콘 표시
/// /////////////////////////////////////////////////////
public class fcUI_Company_BreakEquipmentItem : fcUI_ItemBase
{
    /////////////////////////////////////////
    /// class fields
    // grade image
    [SerializeField]
    private Image _imgGrade;
    [SerializeField]
    private GameObject _goSelect;
    [SerializeField]
    private CanvasGroup _canvasGroup;
    [SerializeField]
    private Image _imgAttackType;
    [SerializeField]
    private Text _txtLevel;

    // 선택여부
    private bool _isSelectedBreakEquipment = false;
    // 장비 등급
    private int _grade = 0;
    // 장착된 영웅키
    private UInt64 _hero_no;
    
    // 아이템의 등급 - 투구, 갑옷, 장갑, 무기, 부츠에 적용해야 하므로
    ITEM_RARITY_TYPE _itemRarity = ITEM_RARITY_TYPE.Common;

    // 장비 툴팁 출력 위치
    Vector3 _tooltipPos = Vector3.zero;

    /////////////////////////////////////////
    /// properties
    public GameObject p_ImgItemIconObject
    {
        get { return _itemCommonInfo.gameObject; }
    }

    /// <summary>선택 여부</summary>
    public bool p_isSelectedBreakEquipment
    {
        set { _isSelectedBreakEquipment = value; }
    }
    public float preferredHeight
    {
        get { return rectTransform.rect.height; }
    }

    /////////////////////////////////////////
    /// protected, private functions
    protected override void _OnAwake()
    {
        base._OnAwake();

        fcUIButton btnSelect = gameObject.GetComponent<fcUIButton>();
        // Expects an fcUIButton on the same GameObject; its click runs the selection handler
        // below.
        btnSelect.onClick.AddListener( _OnHandleSelected );
        btnSelect.soundNamePressRelease = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.COMMON_CONTENTS_SELECT);

        // Starts deselected so the selection marker is hidden before any data is set.
        UpdateSelectStatus(false);
    }

    #region interface Functions
    /// 장비 데이터정보 셋팅
    public override void SetData_Equipment(EquipmentInfo equipment_info, bool isNotify)
    {
        SetData(equipment_info);

        UpdateSelectStatus(false);
    }
    #endregion

    /// <summary>
    /// 장비에 대한 정보 셋팅
    /// </summary>
    /// <param name="equipment_info"></param>
    public void SetData(EquipmentInfo equipment_info)
    {
        // A null info returns early and leaves whatever was shown before.
        if( equipment_info == null ) return;

        base.SetData( equipment_info.serial_no, fcE_DATAINFO_TYPE.Equipment );

        _hero_no = equipment_info.hero_no;
        _grade = equipment_info.grade;

        // 장비의 정적데이터 정보로부터 등급을 셋팅합니다
        fcDataInfoEquipment equipmentData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>( equipment_info.key, fcE_DATAINFO_TYPE.Equipment );
        // If no static data is found, _itemRarity keeps its previous value, which is Common on a
        // fresh item.
        if( equipmentData != null )
        {
            _itemRarity = equipmentData._itemRarity;
        }

        // 등급 이미지 출력
        if (_imgGrade)
        {
            // The integer grade is cast to ITEM_GRADE_TYPE to choose the sprite name.
            _imgGrade.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetItemGradeSpriteName((ITEM_GRADE_TYPE)_grade), fcE_Preload_Type.None, true);
        }

        // 공격타입 뱃지
        _SetStatTypeBadge(equipment_info);

        // A level of 0 or less hides the text; for level 3, "{value}" in the localized format is
        // replaced with "3".
        bool showLevel = equipment_info.level > 0;
        fcUIUtil.SetActive(_txtLevel, showLevel);
        if (_txtLevel && showLevel)
        {
            var textFormat = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerTalentDragInfo_AbilityValue", true);
            _txtLevel.text = textFormat.Replace("{value}", equipment_info.level.ToString());
        }
    }

    void _SetStatTypeBadge(EquipmentInfo equipment_info)
    {
        if (_imgAttackType == null)
        {
            return;
        }

        // Only the first stat entry picks the badge, so an item with no stats gets no badge.
        var showBadge = (equipment_info != null && equipment_info._stat_info.Length > 0);
        fcUIUtil.SetActive(_imgAttackType, showBadge);

        if (showBadge)
        {
            var baseStatType = (EquipmentStatType)equipment_info._stat_info[0].type;
            if (baseStatType == EquipmentStatType.Attack)
            {
                _imgAttackType.overrideSprite = fcResourceManager.Load<Sprite>("UI_Badge_Attack", fcE_Preload_Type.None, true);
            }
            else if (baseStatType == EquipmentStatType.MagicAttack)
            {
                _imgAttackType.overrideSprite = fcResourceManager.Load<Sprite>("UI_Badge_MagicAttack", fcE_Preload_Type.None, true);
            }
            else
            {
                // Stat types other than Attack and MagicAttack hide the badge that was just
                // activated.
                fcUIUtil.SetActive(_imgAttackType, false);
            }
        }
        
    }

    public void Reset()
    {
        // Setting serial_no to 0 also makes _ShowTooltip skip this slot.
        serial_no = 0;
        key = 0;

        SetEnable(true);

        UpdateSelectStatus(false);
    }

    public void SetEnable(bool isEnable)
    {
        if (_canvasGroup)
        {
            // Alpha 0 plus no raycasts hides the slot and blocks clicks while it keeps its place
            // in the layout.
            _canvasGroup.alpha = isEnable ? 1f : 0f;
            _canvasGroup.blocksRaycasts = isEnable;
        }
        this.enabled = isEnable;
    }

    /// <summary>
    /// 장비아이템 클릭 처리
    /// </summary>
    public void _OnHandleSelected()
    {
        // IsSeelected는 장비아이템이 선택될 때만 true로 셋팅되기 때문에, true인 경우는 다시 클릭한 경우임
        if( !_isSelectedBreakEquipment )
            fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_EquipmentItem_Click( fcE_SyncSpecific.Equipment_SelectBreakEquipment, this ) );
    }

    public void AttachToolTip(GameObject goTarget)
    {
        // Each call adds another pair of listeners, so calling it twice shows and closes the
        // tooltip twice.
        fcUIButton btnSelect = gameObject.GetComponent<fcUIButton>();
        btnSelect.onPressDown.AddListener( _ShowTooltip );
        btnSelect.onPressUp.AddListener( _CloseTooltip );

        // The position is fixed here; with no target, an offset of (0, 100, 0) is passed instead
        // of zero.
        _tooltipPos = fcUI_PlayerTooltip.p_instance.CalcTooltipPosition(fcUI_PlayerTooltip.TooltipType.Equip, goTarget, (goTarget == null) ? new Vector3(0f, 100f, 0f) : Vector3.zero, null);
    }

    private void _ShowTooltip()
    {
        // A serial_no of 0 marks an empty slot, which shows no tooltip.
        if( serial_no > 0 )
        {
            fcUI_PlayerTooltip.p_instance.ShowTooltip(fcE_REWARD_TYPE.Equipment_Key, _tooltipPos, serial_no);
        }
    }

    private void _CloseTooltip()
    {
        fcUI_PlayerTooltip.p_instance.CloseTooltip(false);
    }

    /// <summary> 선택 여부 갱신 </summary>
    public override void UpdateSelectStatus( bool isSelect )
    {
        base.UpdateSelectStatus( isSelect );

        // The base class keeps the shared select state, and this line toggles the marker object
        // for this icon.
        fcUIUtil.SetActive(_goSelect, isSelect);
    }

    public override void UpdateItem(UInt64 key)
    {
        // Looks up the player's current equipment by key; a missing entry returns null, so SetData
        // leaves the display as it was.
        EquipmentInfo equipment_info = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo( key );

        SetData(equipment_info);
    }
}
