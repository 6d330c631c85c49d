/*
 * Draws one reward cell: an icon over a rarity frame with an amount label, plus optional hero
 * level and card gauge, item or jewel badges, a "new" tag, a special-jewel effect and a
 * reward-reason badge. The public SetData_* entry points resolve a reward to table data and hand
 * it to a typed SetData overload. Each overload records _rewardType, _key and _rarity and calls
 * SetActiveByItemSettingType, which toggles the anchor groups and amount text. The stored identity
 * is read later by the press-driven tooltip, the drop-info menu and the click callbacks. Awake
 * must run before any setter, because it caches the icon transform and the button.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The identity fields below describe what the cell currently shows. They are overwritten by
/// whichever setter ran last, and _ShowTooltip, _OnHandleClickedMenu and ShowMenu read them without
/// re-validating.
/// </summary>
public class fcUI_RewardCommonItem : fcMono
{
    /// <summary>
    /// Chooses which anchor group SetActiveByItemSettingType turns on. The value is kept in
    /// _itemSettingType, and _OnHandleClickedMenu uses it to pick the drop-info target. Exp and
    /// value-only rewards use None.
    /// </summary>
    public enum ItemSettingType
    {
        None = 0,
        Hero, //영웅
        Item, //아이템
        Equip, //장비
        Costume, //코스튬
        Jewel, //보석
    }

    [SerializeField]
    private GameObject _goMain;

    [SerializeField]
    private Image _imgFrame;

    [SerializeField]
    private Image _imgIcon;

    /// <summary>
    /// Cached in Awake from _imgIcon. Its sizeDelta is rewritten on every setup: 110x110 by
    /// default, 110x156 for heroes, and 90x90 for player buffs.
    /// </summary>
    private RectTransform _rtIcon;

    [SerializeField]
    private Image _imgGrade;

    [SerializeField]
    private GameObject _goHeroAnchor;

    [SerializeField]
    private Image _imgHeroType;

    [SerializeField]
    private GameObject _goHeroLevel;

    [SerializeField]
    private Text _txtHeroLevel;

    [SerializeField]
    private GameObject _goHeroGuage;

    [SerializeField]
    private Image _imgHeroGuage;

    [SerializeField]
    private Text _txtHeroGuage;

    [SerializeField]
    private GameObject _goItemAnchor;

    [SerializeField]
    private GameObject _goItemTypeBackground;

    [SerializeField]
    private Image _imgItemType;

    [SerializeField]
    private GameObject _goEquipAnchor;

    [SerializeField]
    private Image _imgAtkEquipType;

    [SerializeField]
    private Text _txtAmount;

    [SerializeField]
    private GameObject _goNewTag;

    [SerializeField]
    private Image _jewelSlotTypeBG;

    [SerializeField]
    private Image _jewelSlotType;

    /// <summary>
    /// Write-only. Does nothing when no amount Text is assigned.
    /// </summary>
    public Color amountTextColor
    {
        set
        {
            if ( _txtAmount )
            {
                _txtAmount.color = value;
            }
        }
    }

    private RectTransform _rectTransform;
    /// <summary>
    /// Looked up on first read and cached afterwards.
    /// </summary>
    public RectTransform rectTransform
    {
        get
        {
            if ( _rectTransform != null )
            {
                return _rectTransform;
            }
            _rectTransform = gameObject.GetComponent<RectTransform>();
            return _rectTransform;
        }
    }

    private CanvasGroup _canvasGroup;
    /// <summary>
    /// Stays null until AttachCanvasGroup adds a component, so SetActiveAlpha has no effect before
    /// that call.
    /// </summary>
    public CanvasGroup canvasGroup { get { return _canvasGroup; } }

    private fcUIButton _btn;
    private fcUI_ClickAction_Wave _btnWave;

    /// <summary>
    /// Starts at Count, which no tooltip case matches. A cell that was never filled therefore shows
    /// a generic tooltip with empty title and description.
    /// </summary>
    private fcE_REWARD_TYPE _rewardType = fcE_REWARD_TYPE.Count;
    public fcE_REWARD_TYPE p_rewardType { get { return _rewardType; } }

    private int _key;
    public int p_key { get { return _key; } }

    /// <summary>
    /// Keeps the count exactly as passed to SetActiveByItemSettingType, before SetActiveHeroSetting
    /// may zero its local copy. The player-buff tooltip reads it.
    /// </summary>
    private int _count;
    public int p_count { get { return _count; } }

    /// <summary>
    /// Becomes nonzero only through SetData_SerialNo. It enables the "new" tag, the hero level and
    /// gauge, and the serial-based tooltip. For PlayerBuff it also holds the buff's data key.
    /// </summary>
    private ulong _serial_no;
    public ulong p_Serial_no { get { return _serial_no; } }

    /// <summary>
    /// Stored as an int and cast back to HERO_RARITY_TYPE or ITEM_RARITY_TYPE depending on the
    /// reader. Exp and value-only rewards set it to 1.
    /// </summary>
    private int _rarity;
    private ItemSettingType _itemSettingType;

    public ItemSettingType p_itemSettingType { get { return _itemSettingType; } }

    /// <summary>
    /// Scratch value, filled and used only inside _ShowTooltip.
    /// </summary>
    private string _strRarity = string.Empty;
    private Vector3 _tooltipPos = Vector3.zero;
    /// <summary>
    /// Only SetData_Exp fills this, with "CardExp" or "Exp". Every SetActiveByItemSettingType call
    /// clears it, so it must be assigned after that call.
    /// </summary>
    private string _customTooltipString = string.Empty;
    /// <summary>
    /// Maps an index to a callback. On click, each callback receives its own index as its argument.
    /// </summary>
    private Dictionary<int, UnityAction<int>> _mainAction = new Dictionary<int, UnityAction<int>>();

    #region ### 장비 & 영웅 드롭 정보
    private GameObject _Menu;
    private GridLayoutGroup _menuGridLayoutGroup;
    private fcUIButton _btnDropInfo;
    /// <summary>
    /// Copied from hero, item or equipment data. ShowMenu shows the drop-info button only when this
    /// is above zero and _key is nonzero.
    /// </summary>
    private int _rewardPlaceInfoCount;
    #endregion

    #region ### 획득에 성공한 방법에 대한 이펙트 및 이미지
    private fcUI_RewardReasonInfo _rewardReasonInfo;
    /// <summary>
    /// Max means no reason is recorded. ShowRewardReasonAni shows the badge only for any other
    /// value.
    /// </summary>
    private REWARD_REASON _reward_reason = REWARD_REASON.Max; //사운드 플레이 재생에 확인용
    #endregion

    #region ### Effect
    /// <summary>
    /// Holds at most one effect instance. DestrouEffect destroys it before a new one is made.
    /// </summary>
    private fcEffectObject _effectobj;
    #endregion

    /// <summary>
    /// _btn is used without a null check, so the GameObject must carry an fcUIButton. Otherwise
    /// AddListener throws here.
    /// </summary>
    void Awake()
    {
        if ( _imgIcon )
        {
            _rtIcon = _imgIcon.GetComponent<RectTransform>();
        }
        _btn = gameObject.GetComponent<fcUIButton>();
        _btnWave = gameObject.GetComponent<fcUI_ClickAction_Wave>();
        _key = 0;
        _serial_no = 0;

        _btn.onClick.AddListener( _BtnCallBackAction );

        fcUIUtil.SetActive( _goNewTag, false );
    }

    /// <summary>
    /// Clears identity, the drop-info count, the "new" tag, the reason badge and the effect. It
    /// leaves _rewardType, _rarity, _count and all sprites as they were. Only SetData_RewardData,
    /// SetData_SerialNo and SetData_ItemKey call it. Calling a typed SetData, SetData_TypeRandom,
    /// SetData_Exp or SetData_Common directly keeps any earlier _key and _serial_no.
    /// </summary>
    void _ResetKey()
    {
        _key = 0;
        _serial_no = 0;
        _rewardPlaceInfoCount = 0;
        fcUIUtil.SetActive( _goNewTag, false );

        _reward_reason = REWARD_REASON.Max;
        fcUIUtil.SetActive( _rewardReasonInfo, false );
        DestrouEffect();
    }

    void DestrouEffect()
    {
        if(_effectobj != null )
        {
            Destroy(_effectobj.gameObject);
            _effectobj = null;
        }
    }

    #region ### 획득에 성공한 방법에 대한 이펙트 및 이미지
    /// <summary>
    /// Only three reasons create the badge. Any other reason leaves _reward_reason at whatever
    /// SetActiveByItemSettingType already set, which is Max. The badge prefab is created once under
    /// _goMain and reused. This method records the reason and sets the text; ShowRewardReasonAni is
    /// the call that switches the badge on.
    /// </summary>
    void _SetRewardReasonAni( REWARD_REASON reason )
    {
        switch ( reason )
        {
            case REWARD_REASON.Normal_GoldenFrog:
            case REWARD_REASON.EventContents:
            case REWARD_REASON.RegionBoss_Finder:
                _reward_reason = reason;
                if ( _rewardReasonInfo == null )
                {
                    GameObject new_item_image_object = null;
                    fcUIUtil.CreateUIInstanceObject( out new_item_image_object, fcResourceManager.LoadPrefab( "UIB_BonusAni" ), _goMain, string.Empty );
                    if ( new_item_image_object != null )
                    {
                        _rewardReasonInfo = new_item_image_object.GetComponent<fcUI_RewardReasonInfo>();
                    }
                }
                // Instantiation can fail and leave the field null, so the text is set only when a
                // component exists.
                if ( _rewardReasonInfo )
                {
                    _rewardReasonInfo.SetText( reason );
                }
                break;            
        }
    }
    #endregion

    #region 데이터 셋팅
    /// <summary>
    /// 보상 정보를 변경
    /// </summary>
    /// <param name="rewardData"></param>
    /// <param name="isShowCount"></param>
    public void SetData_RewardData( fcDataInfoReward rewardData, bool isShowCount = true )
    {
        // Runs first so a key or serial left from an earlier reward does not carry into this one.
        _ResetKey();

        // When isShowCount is false, every branch except PlayerBuff passes 0 as the count.
        // SetAmountText then hides the label, because it shows only counts above zero.
        switch ( rewardData._rewardType )
        {
            case fcE_REWARD_TYPE.Item_Key:
                fcDataInfoItem itemdata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( rewardData._rewardKey, fcE_DATAINFO_TYPE.Item );
                if ( itemdata != null )
                {
                    SetData( itemdata, isShowCount ? rewardData._rewardValue : 0 );
                }
                break;
            case fcE_REWARD_TYPE.Hero_Key:
                fcDataInfoHero herodata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( rewardData._rewardKey, fcE_DATAINFO_TYPE.Hero );
                if ( herodata != null )
                {
                    SetData( herodata, isShowCount ? rewardData._rewardValue : 0 );
                }
                break;
            case fcE_REWARD_TYPE.Equipment_Key:
                fcDataInfoEquipment equipmentdata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>( rewardData._rewardKey, fcE_DATAINFO_TYPE.Equipment );
                if ( equipmentdata != null )
                {
                    SetData( equipmentdata, isShowCount ? rewardData._rewardValue : 0 );
                }
                break;

            // Category rewards have no single table entry, so SetData_TypeRandom shows a category
            // icon on a rarity frame instead.
            case fcE_REWARD_TYPE.Hero_Region:
            case fcE_REWARD_TYPE.Hero_All:
            case fcE_REWARD_TYPE.Equipment_All:
            case fcE_REWARD_TYPE.Equipment_Weapon_All:
            case fcE_REWARD_TYPE.Equipment_Armor_All:
            case fcE_REWARD_TYPE.Equipment_Accessory1_All:
            case fcE_REWARD_TYPE.Equipment_Accessory2_All:
            case fcE_REWARD_TYPE.Jewel_All:
            case fcE_REWARD_TYPE.Jewel_Emerald_All:
            case fcE_REWARD_TYPE.Jewel_Topaz_All:
            case fcE_REWARD_TYPE.Jewel_Ruby_All:
            case fcE_REWARD_TYPE.Jewel_Sapphire_All:
                SetData_TypeRandom( rewardData, isShowCount );
                break;
            case fcE_REWARD_TYPE.PlayerBuff:
                var _playerbuffdata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerBuff>( rewardData._rewardKey, fcE_DATAINFO_TYPE.PlayerBuff );
                KeyValuePair<int, int> _result;
                // The reward value is turned into a pair, and the pair's Key is passed as the
                // count. The amount label stays hidden for buffs, but _count keeps the Key for the
                // tooltip description.
                fcSingleton<fcDataManager>.Instance._other_data.GetPlayerBuffTimeKey( rewardData._rewardValue, out _result );
                SetData( _playerbuffdata, _result.Key );
                break;
            case fcE_REWARD_TYPE.Costume_Key:
                fcDataInfoCostume costumedata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>( rewardData._rewardKey, fcE_DATAINFO_TYPE.Costume );
                SetData( costumedata, isShowCount ? rewardData._rewardValue : 0 );
                break;

            // Value-only rewards such as currencies are drawn on a common frame with a per-type
            // icon.
            default:
                SetData_Common( rewardData._rewardType, isShowCount ? rewardData._rewardValue : 0 );
                break;
        }
    }

    /// <summary>
    /// 시리얼 넘버로 정보 설정
    /// </summary>
    public void SetData_SerialNo( fcE_REWARD_TYPE rewardType, ulong serial_no, int count, REWARD_REASON reason = REWARD_REASON.Max )
    {
        _ResetKey();

        // Assigned before dispatch so that SetActiveByItemSettingType and SetActiveHeroSetting can
        // see it for the "new" tag and hero gauge.
        _serial_no = serial_no;

        //message = 시리얼 넘버가 0.
        if ( serial_no == 0 )
        {
            // A zero serial returns after the reset, with no SetData call. The sprites from the
            // previous reward stay on screen.
            return;
        }

        switch ( rewardType )
        {
            // Item, hero, equipment and jewel serials are resolved through the player's owned
            // inventory to a table key. If nothing matches, nothing is drawn.
            case fcE_REWARD_TYPE.Item_Key:
                ItemInfo iteminfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo( serial_no );
                if ( iteminfo != null )
                {
                    SetData( fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( ( int )iteminfo._key, fcE_DATAINFO_TYPE.Item ), count );
                }
                break;
            case fcE_REWARD_TYPE.Hero_Key:
                HeroInfo heroinfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo( serial_no );
                if ( heroinfo != null )
                {
                    SetData( fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( heroinfo.hero_key, fcE_DATAINFO_TYPE.Hero ), count );
                }
                break;
            case fcE_REWARD_TYPE.Equipment_Key:
                EquipmentInfo equipinfo = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo( serial_no );
                if ( equipinfo != null )
                {
                    SetData( fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>( equipinfo.key, fcE_DATAINFO_TYPE.Equipment ), count );
                }
                break;
            // For PlayerBuff and Costume, the serial value itself is cast to int and used as the
            // table key.
            case fcE_REWARD_TYPE.PlayerBuff:
                SetData( fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerBuff>( ( int )serial_no, fcE_DATAINFO_TYPE.PlayerBuff ), count );
                break;
            case fcE_REWARD_TYPE.Costume_Key:
                SetData( fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>( ( int )serial_no, fcE_DATAINFO_TYPE.Costume ), count );
                break;
            case fcE_REWARD_TYPE.Jewel_Key:
                fcJewelInfo jewelInfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo( serial_no );
                if ( jewelInfo != null )
                {
                    SetData( jewelInfo.JewelData, count );
                }
                break;
        }

        // Applied last because SetActiveByItemSettingType, called inside SetData, resets the
        // reason to Max and hides the badge.
        _SetRewardReasonAni( reason );
    }

    /// <summary>
    /// 코드값으로 정보 설정
    /// </summary>
    public void SetData_ItemKey( fcE_REWARD_TYPE rewardType, int itemKey, int count )
    {
        // _serial_no stays 0 after the reset. Heroes shown this way get the amount label instead
        // of the level and gauge, and never get a "new" tag. Only four reward types are handled;
        // any other type draws nothing beyond the reset.
        _ResetKey();

        //ignore = 정보가 없으면 패스
        if ( itemKey <= 0 )
        {
            return;
        }

        switch ( rewardType )
        {
            case fcE_REWARD_TYPE.Item_Key:
                SetData( fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( itemKey, fcE_DATAINFO_TYPE.Item ), count );
                break;
            case fcE_REWARD_TYPE.Hero_Key:
                SetData( fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( itemKey, fcE_DATAINFO_TYPE.Hero ), count );
                break;
            case fcE_REWARD_TYPE.Equipment_Key:
                SetData( fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>( itemKey, fcE_DATAINFO_TYPE.Equipment ), count );
                break;
            case fcE_REWARD_TYPE.PlayerBuff:
                SetData( fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerBuff>( itemKey, fcE_DATAINFO_TYPE.PlayerBuff ), count );
                break;
        }
    }

    /// <summary>
    /// 최종값으로 대체 하는 랜덤 보상
    /// </summary>
    /// <param name="itemData"></param>
    /// <param name="isShowCount"></param>
    public void SetData_TypeRandom( fcDataInfoReward rewardData, bool isShowCount = true, REWARD_REASON reason = REWARD_REASON.Max )
    {
        // _ResetKey is not called here, so _key and _serial_no keep their previous values. The
        // cell is laid out as an Item with no type badge. An empty icon name keeps the previous
        // icon sprite.
        DestrouEffect();
        _rewardType = rewardData._rewardType;

        SetActiveByItemSettingType( ItemSettingType.Item, false, isShowCount ? rewardData._rewardValue : 0 );
        string iconName = fcUIUtil.GetRewardIconName( rewardData );
        if ( iconName != string.Empty && _imgIcon )
        {
            _imgIcon.overrideSprite = fcResourceManager.Load<Sprite>( iconName );
        }

        //부위별 일경우는 등급이 정해 지지 않는 관계로 사용 하지 않아야 함.
        bool isHero = _rewardType == fcE_REWARD_TYPE.Hero_Region || _rewardType == fcE_REWARD_TYPE.Hero_All;
        if ( isHero )
        {
            // Hero categories take the hero rarity card background, which is set through the async
            // helper. All other categories load the item rarity background synchronously.
            fcUIUtil.UISpriteAsyncSet( fcUIUtil.GetHeroRarityCardBackgroundSpriteName( rewardData._heroOutputRarity ), _imgFrame );
            _rarity = ( int )rewardData._heroOutputRarity;
        }
        else
        {
            _imgFrame.overrideSprite = fcResourceManager.Load<Sprite>( fcUIUtil.GetItemRarityCardBackgroundSpriteName( rewardData._itemOutputRarity ) );
            // Whichever rarity is stored here, _ShowTooltip casts it to ITEM_RARITY_TYPE to fill
            // the {Rarity} placeholder.
            _rarity = ( int )rewardData._itemOutputRarity;
        }

        _SetRewardReasonAni(reason);
    }

    /// <summary>
    /// 경험치 정보 설정
    /// </summary>
    /// <param name="count"></param>
    public void SetData_Exp( bool isCardExp, int count )
    {
        // Exp uses NoGain as its reward type, so _ShowTooltip reaches the custom-text branch. The
        // frame is always the Common rarity background.
        DestrouEffect();
        _rewardType = fcE_REWARD_TYPE.NoGain;
        _rarity = 1;
        SetActiveByItemSettingType( ItemSettingType.None, false, count );

        if ( _imgFrame )
        {
            _imgFrame.overrideSprite = fcResourceManager.Load<Sprite>( fcUIUtil.GetItemRarityCardBackgroundSpriteName( ITEM_RARITY_TYPE.Common ) );
        }
        if ( isCardExp )
        {
            _imgIcon.overrideSprite = fcResourceManager.Load<Sprite>( AssetName.Ui_Global.SPRITE_ITEM_CARDEXP );
        }
        else
        {
            _imgIcon.overrideSprite = fcResourceManager.Load<Sprite>( AssetName.Ui_Global.SPRITE_ITEM_HEROEXP );
        }

        // This must come after SetActiveByItemSettingType, which clears it. With isCardExp true,
        // the tooltip text keys become "UI_ItemToolTip_Title_CardExp" and
        // "UI_ItemToolTip_Description_CardExp".
        _customTooltipString = ( isCardExp ? "CardExp" : "Exp" );
    }

    /// <summary>
    /// 값만 있는 정보 설정
    /// </summary>
    /// <param name="count"></param>
    public void SetData_Common( fcE_REWARD_TYPE type, int count, REWARD_REASON reason = REWARD_REASON.Max )
    {
        // The frame is always Common and _rarity is 1. The icon comes from a per-type lookup, and
        // an empty name keeps the previous icon sprite.
        DestrouEffect();
        _rewardType = type;
        _rarity = 1;
        SetActiveByItemSettingType( ItemSettingType.None, false, count );

        if ( _imgFrame )
        {
            _imgFrame.overrideSprite = fcResourceManager.Load<Sprite>( fcUIUtil.GetItemRarityCardBackgroundSpriteName( ITEM_RARITY_TYPE.Common ) );
        }

        if ( _imgIcon )
        {
            string iconName = fcUIUtil.GetCommonRewardTypeIconName( type );
            if ( iconName != string.Empty )
            {
                _imgIcon.overrideSprite = fcResourceManager.Load<Sprite>( iconName );
            }
        }
        // Comes after the layout call because that call clears any recorded reason.
        _SetRewardReasonAni( reason);
    }

    /// <summary>
    /// 코스튬 정보 설정
    /// </summary>
    /// <param name="itemData"></param>
    public void SetData( fcDataInfoCostume costumeData, int count )
    {
        // Costumes use their own rarity background lookup. _rarity is not updated here, so it
        // keeps its previous value.
        DestrouEffect();
        _rewardType = fcE_REWARD_TYPE.Costume_Key;
        _key = costumeData._key;

        SetActiveByItemSettingType( ItemSettingType.Costume, false, count );

        string icon = costumeData._icon;
        if ( icon != string.Empty && _imgIcon )
        {
            _imgIcon.overrideSprite = fcResourceManager.Load<Sprite>( icon );
        }
        if ( _imgFrame )
        {
            _imgFrame.overrideSprite = fcResourceManager.Load<Sprite>( fcUIUtil.GetHeroCostumeRarityBackgroundSpritename( costumeData._rarity ) );
        }
    }

    /// <summary>
    /// 영웅 정보 설정
    /// </summary>
    /// <param name="itemData"></param>
    public void SetData( fcDataInfoHero heroData, int count )
    {
        DestrouEffect();
        _rewardType = fcE_REWARD_TYPE.Hero_Key;
        _key = heroData._key;
        // Must be set before SetActiveByItemSettingType. SetActiveHeroSetting reads _rarity for
        // the level text colour and the upgrade-table lookup.
        _rarity = ( int )heroData._heroRarity;
        _rewardPlaceInfoCount = heroData.rewardPlaceInfoCount;

        // The true flag has no effect for Hero; only the Item and Equip branches read it.
        SetActiveByItemSettingType( ItemSettingType.Hero, true, count );

        if ( _imgIcon )
        {
            _imgIcon.overrideSprite = fcResourceManager.Load<Sprite>( heroData._icon );
        }
        if ( _imgFrame )
        {
            _imgFrame.overrideSprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroRarityCardBackgroundSpriteName(heroData._heroRarity));
        }
        if ( _imgHeroType )
        {
            //아이콘
            _imgHeroType.overrideSprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroClassCardIcon(heroData._heroClass));
        }
    }

    /// <summary>
    /// 아이템 정보 설정
    /// </summary>
    /// <param name="itemData"></param>
    public void SetData( fcDataInfoItem itemData, int count )
    {
        DestrouEffect();
        _rewardType = fcE_REWARD_TYPE.Item_Key;
        _key = itemData._key;
        _rarity = ( int )itemData._itemRarity;
        _rewardPlaceInfoCount = itemData.rewardPlaceInfoCount;

        if ( _imgIcon )
        {
            _imgIcon.overrideSprite = fcResourceManager.Load<Sprite>( itemData._icon );
        }
        if ( _imgFrame )
        {
            _imgFrame.overrideSprite = fcResourceManager.Load<Sprite>( fcUIUtil.GetItemRarityCardBackgroundSpriteName(itemData._itemRarity) );
        }

        // Only the UpgradeEquipment and OpenBox sub types get a corner badge. For every other sub
        // type the path stays empty, and the badge and its background stay hidden.
        string path = string.Empty;
        switch ( itemData._item_sub_type )
        {
            case fcE_ITEM_SUB_TYPE.UpgradeEquipment:
                path = AssetName.Ui_Global.SPRITE_ITEM_SUB_TYPE_MATERIAL;
                break;
            case fcE_ITEM_SUB_TYPE.OpenBox:
                path = AssetName.Ui_Global.SPRITE_ITEM_SUB_TYPE_OPENBOX;
                break;
        }

        bool isActiveType = path != string.Empty;
        fcUIUtil.SetActive( _imgItemType, isActiveType );
        // isActiveType turns the badge and its background on or off together, so they never
        // disagree.
        SetActiveByItemSettingType( ItemSettingType.Item, isActiveType, count );
        if ( _imgItemType && isActiveType )
        {
            _imgItemType.sprite = fcResourceManager.Load<Sprite>( path );
        }
    }

    /// <summary>
    /// 소재 아이템 정보 설정
    /// </summary>
    /// <param name="itemData"></param>
    public void SetData_Material( fcDataInfoItem itemData, int curCount, int maxCount )
    {
        // The count of 1 makes SetAmountText switch the label on. The two-number overload then
        // rewrites the text but never toggles visibility. For example, curCount 3 and maxCount 10
        // fill {currentValue} and {needValue} in the "UI_MaterialAmount" template.
        SetData( itemData, 1 );
        SetAmountText( curCount, maxCount );
    }

    /// <summary>
    /// 플레이어 버프 정보 설졍
    /// </summary>
    /// <param name="itemData"></param>
    public void SetData( fcDataInfoPlayerBuff buffData, int add_count )
    {
        // _rewardType must be set before the layout call. That call checks for PlayerBuff and
        // forces the amount to 0, which hides the label. _key and _rarity are left unchanged.
        _rewardType = fcE_REWARD_TYPE.PlayerBuff;
        SetActiveByItemSettingType( ItemSettingType.Item, false, add_count );

        if ( _imgIcon )
        {
            _imgIcon.overrideSprite = fcResourceManager.Load<Sprite>( buffData._buff_icon_res );
        }
        if ( _imgFrame )
        {
            _imgFrame.overrideSprite = fcResourceManager.Load<Sprite>("UI_HeroIconBG_Common");
        }
        // Runs after SetActiveByItemSettingType, which sets 110x110. The 90x90 size therefore wins
        // for buffs.
        if ( _rtIcon )
        {
            _rtIcon.sizeDelta = new Vector2( 90, 90 );
        }
    }

    /// <summary>
    /// 장비 정보 설정
    /// </summary>
    /// <param name="itemData"></param>
    public void SetData( fcDataInfoEquipment equipData, int count )
    {
        _rewardType = fcE_REWARD_TYPE.Equipment_Key;
        _key = equipData._key;
        _rarity = ( int )equipData._itemRarity;
        _rewardPlaceInfoCount = equipData.rewardPlaceInfoCount;

        // Passing false keeps the attack-type badge hidden.
        SetActiveByItemSettingType( ItemSettingType.Equip, false, count );

        if ( _imgIcon )
        {
            _imgIcon.overrideSprite = fcResourceManager.Load<Sprite>( equipData._icon );
        }
        if ( _imgFrame )
        {
            _imgFrame.overrideSprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetItemRarityCardBackgroundSpriteName(equipData._itemRarity));
        }
    }

    /// <summary>
    /// 보석 정보 설정
    /// </summary>
    /// <param name="jewelData"></param>
    public void SetData( fcDataInfoJewel jewelData, int count )
    {
        _rewardType = fcE_REWARD_TYPE.Jewel_Key;
        _key = jewelData._key;
        _rarity = ( int )jewelData._rarity;

        // Set without a null check, so _jewelSlotType must be assigned for jewels. The slot badge
        // and its background are shown by the layout call that follows.
        _jewelSlotType.sprite = fcUIUtil.GetCostumeTypeIconSprite( jewelData._slot_type );

        SetActiveByItemSettingType( ItemSettingType.Jewel, false, count );

        if ( _imgIcon )
        {
            _imgIcon.overrideSprite = fcResourceManager.Load<Sprite>( jewelData._iconName );
        }

        if ( _imgFrame )
        {
            _imgFrame.overrideSprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetItemRarityCardBackgroundSpriteName(jewelData._rarity));
        }

        //#. 특수 강화에 대한 이펙트 표현
        var _jewel_info = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo( _serial_no );
        if ( _jewel_info != null && _jewel_info.p_isGetSpecial )
        {
            Canvas _tmpParentCanvasComp = fcUIUtil.FindParentComponent<Canvas>( transform );
            fcUIListEffectInfo _effectInfo = null;
            if(fcSingleton<fcDataManager>.Instance._other_data.TryGetUIListEffectInfo_Jewel( _jewel_info.JewelData._rarity, out _effectInfo ) )
            {
                // The effect is chosen from the jewel's rarity. An empty resource name means no
                // effect. The old effect is destroyed first so only one instance exists.
                if(_effectInfo._resEff != string.Empty )
                {
                    DestrouEffect();
                    _effectobj = fcUIUtil.CreateScrollItemUIEffect( _effectInfo._resEff, gameObject );
                }
                
            }            
        }
    }

    /// <summary>
    /// 아이템 셋팅에 따른 ActiveSetting
    /// </summary>
    /// <param name="type"></param>
    /// <param name="isActiveType"></param>
    void SetActiveByItemSettingType( ItemSettingType type, bool isActiveType, int count )
    {
        // Central layout step. The grade image is always hidden. The anchors follow the type, the
        // count is stored, then the hero setup, icon size, amount label, "new" tag, jewel badges
        // and reason badge are handled in that order. Setters that record a reason must call
        // _SetRewardReasonAni after this.
        _itemSettingType = type;
        _count = count;

        fcUIUtil.SetActive( _imgGrade, false );
        fcUIUtil.SetActive( _goHeroAnchor, type == ItemSettingType.Hero );
        fcUIUtil.SetActive( _goItemAnchor, type == ItemSettingType.Item );
        fcUIUtil.SetActive( _goItemTypeBackground, type == ItemSettingType.Item && isActiveType );
        fcUIUtil.SetActive( _goEquipAnchor, type == ItemSettingType.Equip );

        // For an owned hero, this zeros the local count, so the SetAmountText call below hides the
        // label. _count has already kept the original value.
        SetActiveHeroSetting( type, ref count );

        if ( type == ItemSettingType.Item )
        {
            fcUIUtil.SetActive( _imgItemType, isActiveType );
        }
        else if ( type == ItemSettingType.Equip )
        {
            fcUIUtil.SetActive( _imgAtkEquipType, isActiveType );
        }

        if ( _rtIcon )
        {
            _rtIcon.sizeDelta = new Vector2(110, type == ItemSettingType.Hero ? 156 : 110);
        }

        if ( _rewardType == fcE_REWARD_TYPE.PlayerBuff )
        {
            SetAmountText( 0 );
        }
        else
        {
            SetAmountText( count );
        }
        

        _customTooltipString = string.Empty;
        bool isNewTag = false;
        // The "new" tag is checked only for serial-backed heroes and equipment. Every other case
        // leaves it hidden.
        if ( _serial_no > 0 )
        {
            if ( type == ItemSettingType.Hero )
            {
                //ignore = 새로운 영웅인지 체크
                int newhero_key = 0;
                // For serial 42, this reads the user-config entry "NEW_HERO_42". The tag shows
                // when the stored hero key equals _key.
                fcSingleton<fcUserConfig>.Instance.GetUserConfig( string.Format( "{0}_{1}", "NEW_HERO", _serial_no ), ref newhero_key );
                isNewTag = ( newhero_key == _key );
            }
            else if ( type == ItemSettingType.Equip )
            {
                //ignore = 새로운 장비인지 체크
                ulong equipment_no = 0;
                fcSingleton<fcUserConfig>.Instance.GetUserConfig( string.Format( "{0}_{1}", "NEW_EQUIP", equipment_no ), ref equipment_no );
                isNewTag = ( equipment_no == _serial_no );
            }
        }
        fcUIUtil.SetActive( _goNewTag, isNewTag );

        // The jewel slot badge and its background are shown only for Jewel.
        fcUIUtil.SetActive( _jewelSlotTypeBG, type == ItemSettingType.Jewel );
        fcUIUtil.SetActive( _jewelSlotType, type == ItemSettingType.Jewel );

        // Clears any reason recorded by an earlier setup. This is why reasons must be applied
        // after this call.
        _reward_reason = REWARD_REASON.Max;
        fcUIUtil.SetActive( _rewardReasonInfo, false );
    }

    /// <summary>
    /// 영웅 아이템 셋팅
    /// </summary>
    /// <param name="type"></param>
    /// <param name="count"></param>
    void SetActiveHeroSetting( ItemSettingType type, ref int count )
    {
        // The level and gauge replace the amount label only when _serial_no resolves to a hero the
        // player owns. Otherwise the label stays available for the count.
        if ( type == ItemSettingType.Hero )
        {
            bool isUpgradingBar = _serial_no != 0;
            if ( isUpgradingBar )
            {
                HeroInfo playerHero = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo( _serial_no );
                isUpgradingBar = playerHero != null;

                if ( playerHero != null )
                {
                    if ( _txtHeroLevel )
                    {
                        _txtHeroLevel.text = string.Format( "Lv.{0}", playerHero.level );
                        _txtHeroLevel.color = fcUIUtil.GetHeroRarityColor(( HERO_RARITY_TYPE )_rarity);
                    }

                    //최대는 뺌!
                    fcDataInfoHeroUpgrade upgradeData = null;
                    // At max grade there is no further upgrade, so no upgrade row is looked up and
                    // both branches below take the max-grade path.
                    if ( playerHero != null && playerHero.grade < fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade )
                    {
                        upgradeData = fcSingleton<fcDataManager>.Instance.GetHeroUpgradeData( ( HERO_RARITY_TYPE )_rarity, ( HERO_GRADE_TYPE )playerHero.grade );
                    }

                    if ( _txtHeroGuage )
                    {
                        if ( playerHero == null )
                        {
                            _txtHeroGuage.text = string.Empty;
                        }
                        else if ( playerHero.grade >= fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade )
                        {
                            fcGameText.SetText( "UI_HeroAmountSolo" );
                            fcGameText.Replace( "{value}", fcUIUtil.ConvertNumberAsciiType( NumberConvertType.Small, playerHero.card_cnt ) );
                            _txtHeroGuage.text = fcGameText.p_temp_text;
                        }
                        else if ( playerHero != null && upgradeData != null )
                        {
                            fcGameText.SetText( "UI_HeroAmountNormal" );
                            fcGameText.Replace( "{currentValue}", fcUIUtil.ConvertNumberAsciiType( NumberConvertType.Small, playerHero.card_cnt ) );
                            fcGameText.Replace( "{needValue}", fcUIUtil.ConvertNumberAsciiType( NumberConvertType.Small, upgradeData._heroCardNum ) );
                            _txtHeroGuage.text = fcGameText.p_temp_text;
                        }
                    }

                    if ( _imgHeroGuage )
                    {
                        if ( playerHero == null )
                        {
                            _imgHeroGuage.fillAmount = 0;
                            _imgHeroGuage.color = fcUIUtil.HERO_UPGRADE_OFF_COLOR;
                        }
                        else if ( playerHero.grade >= fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade )
                        {
                            _imgHeroGuage.fillAmount = 1;
                            _imgHeroGuage.color = fcUIUtil.HERO_UPGRADE_OFF_COLOR;
                        }
                        else if ( playerHero != null && upgradeData != null )
                        {
                            // The fill is card_cnt divided by the cards needed for the next grade,
                            // capped at 1. For example, 30 of 50 gives 0.6 in the off colour, and
                            // 60 of 50 caps at 1 and switches to the on colour.
                            _imgHeroGuage.fillAmount = Mathf.Min( 1.0f, ( float )playerHero.card_cnt / ( float )upgradeData._heroCardNum );
                            _imgHeroGuage.color = _imgHeroGuage.fillAmount == 1 ? fcUIUtil.HERO_UPGRADE_ON_COLOR : fcUIUtil.HERO_UPGRADE_OFF_COLOR;
                        }
                    }

                    //ignore : 보유중필터 중 하나일 때만 표시 하도록 한다.
                    count = 0;
                }
            }

            fcUIUtil.SetActive( _goHeroLevel, isUpgradingBar );
            fcUIUtil.SetActive( _goHeroGuage, isUpgradingBar );
            fcUIUtil.SetActive( _txtAmount, !isUpgradingBar );
        }
        else
        {
            // Non-hero types switch the label on here. SetAmountText then makes the final call
            // based on whether the count is above zero.
            fcUIUtil.SetActive( _txtAmount, true );
        }
    }

    /// <summary>
    /// 표시되는 숫자(관리자에서 셋팅한 값)
    /// </summary>
    /// <param name="count"></param>
    public void SetAmountText( int count, NumberConvertType type = NumberConvertType.Big )
    {
        // Zero or negative counts hide the label. Positive counts are formatted by
        // ConvertNumberAsciiType, Big by default, into the {value} slot of "UI_NormalItemAmount".
        bool isActive = ( count > 0 );
        fcUIUtil.SetActive( _txtAmount, isActive );
        if ( isActive )
        {
            fcGameText.SetText( "UI_NormalItemAmount" );
            fcGameText.Replace( "{value}", fcUIUtil.ConvertNumberAsciiType( type, count ) );
            _txtAmount.text = fcGameText.p_temp_text;
        }
    }

    /// <summary>
    /// 표시되는 숫자(관리자에서 셋팅한 값(좌/우))
    /// </summary>
    /// <param name="count"></param>
    public void SetAmountText( int curCount, int maxCount, NumberConvertType type = NumberConvertType.Small )
    {
        // Unlike the single-count overload, this never changes the label's active state. A
        // curCount of 0 is written as a literal "0" instead of going through the converter.
        fcGameText.SetText( "UI_MaterialAmount" );
        fcGameText.Replace( "{currentValue}", curCount == 0 ? "0" : fcUIUtil.ConvertNumberAsciiType( type, curCount ) );
        fcGameText.Replace( "{needValue}", fcUIUtil.ConvertNumberAsciiType( type, maxCount ) );
        _txtAmount.text = fcGameText.p_temp_text;
    }
    #endregion

    #region 배경화면 툴팁 셋팅용
    /// <summary>
    /// Adds listeners on every call, so calling it twice shows and closes the tooltip twice per
    /// press.
    /// </summary>
    public void AttachToolTip()
    {
        if ( _btn != null )
        {
            _btn.onPressDown.AddListener( _ShowTooltip );
            _btn.onPressUp.AddListener( _CloseTooltip );
        }
    }

    /// <summary>
    /// The position is computed once, when this is called, and reused for every later press. It is
    /// Vector3.zero until this or SetPosTooltipPos runs.
    /// </summary>
    public void SetPosTooltip( GameObject gotarget, Vector3 addPostion )
    {
        _tooltipPos = fcUI_PlayerTooltip.p_instance.CalcTooltipPosition( fcUI_PlayerTooltip.TooltipType.Item, gotarget, addPostion );
    }

    public void SetPosTooltipPos( Vector3 pos )
    {
        _tooltipPos = pos;
    }

    /// <summary>
    /// Hero, equipment, item and jewel use the player-tooltip lookup, by serial when one is set and
    /// by key otherwise. Costume has its own tooltip. Every other type builds title and description
    /// text and shows it through the generic Item_Key tooltip. A type with no case below shows
    /// empty strings.
    /// </summary>
    void _ShowTooltip()
    {
        if ( _rewardType == fcE_REWARD_TYPE.Hero_Key || _rewardType == fcE_REWARD_TYPE.Equipment_Key || _rewardType == fcE_REWARD_TYPE.Item_Key || _rewardType == fcE_REWARD_TYPE.Jewel_Key )
        {
            if ( _serial_no > 0 )
            {
                fcUI_PlayerTooltip.p_instance.ShowTooltip( _rewardType, _tooltipPos, _serial_no );
            }
            else
            {
                fcUI_PlayerTooltip.p_instance.ShowTooltip( _rewardType, _tooltipPos, _key );
            }
        }
        else if ( _rewardType == fcE_REWARD_TYPE.Costume_Key )
        {
            fcUI_PlayerTooltip.p_instance.ShowCostumeTooltip( _tooltipPos, _key );
        }
        else
        {
            string _title = string.Empty;
            string _description = string.Empty;

            switch ( _rewardType )
            {
                case fcE_REWARD_TYPE.Hero_All:
                case fcE_REWARD_TYPE.Equipment_All:
                case fcE_REWARD_TYPE.Equipment_Weapon_All:
                case fcE_REWARD_TYPE.Equipment_Armor_All:
                case fcE_REWARD_TYPE.Equipment_Accessory1_All:
                case fcE_REWARD_TYPE.Equipment_Accessory2_All:
                case fcE_REWARD_TYPE.Jewel_All:
                    {
                        _strRarity = fcUIUtil.GetRarityString( ( ITEM_RARITY_TYPE )_rarity );
                        // Formatting an enum gives its member name. Equipment_All, for example,
                        // reads the key "UI_RewardDrag_ToolTipTitle_Equipment_All", and {Rarity}
                        // is replaced with the rarity text.
                        _title = fcSingleton<fcGameText>.Instance.GetText( string.Format( "UI_RewardDrag_ToolTipTitle_{0}", _rewardType ), true );
                        _title = _title.Replace( "{Rarity}", _strRarity );

                        _description = fcSingleton<fcGameText>.Instance.GetText( string.Format( "UI_RewardDrag_ToolTipDescription_{0}", _rewardType ), true );
                        _description = _description.Replace( "{Rarity}", _strRarity );
                    }
                    break;
                case fcE_REWARD_TYPE.Jewel_Emerald_All:
                case fcE_REWARD_TYPE.Jewel_Topaz_All:
                case fcE_REWARD_TYPE.Jewel_Ruby_All:
                case fcE_REWARD_TYPE.Jewel_Sapphire_All:
                    {
                        _strRarity = fcUIUtil.GetRarityString( ( ITEM_RARITY_TYPE )_rarity );
                        // The jewel colour categories read keys with the "UI_RewardDrag_Title_"
                        // and "UI_RewardDrag_Description_" prefixes, not the ToolTip prefixes used
                        // just above.
                        _title = fcSingleton<fcGameText>.Instance.GetText( string.Format( "UI_RewardDrag_Title_{0}", _rewardType ), true );
                        _title = _title.Replace( "{Rarity}", _strRarity );

                        _description = fcSingleton<fcGameText>.Instance.GetText( string.Format( "UI_RewardDrag_Description_{0}", _rewardType ), true );
                        _description = _description.Replace( "{Rarity}", _strRarity );
                    }
                    break;
                case fcE_REWARD_TYPE.Gold:
                    _title = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Title_Gold", true );
                    _description = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Description_Gold", true );
                    break;
                case fcE_REWARD_TYPE.Carat:
                    _title = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Title_Carat", true );
                    _description = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Description_Carat", true );
                    break;
                case fcE_REWARD_TYPE.Mileage:
                    _title = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Title_Mileage", true );
                    _description = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Description_Mileage", true );
                    break;
                case fcE_REWARD_TYPE.Player_Point:
                    _title = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Title_TalentPoint", true );
                    _description = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Description_TalentPoint", true );
                    break;
                case fcE_REWARD_TYPE.Stamina_Normal:
                    _title = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Title_NormalStamina", true );
                    _description = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Description_NormalStamina", true );
                    break;
                case fcE_REWARD_TYPE.Stamina_Arena:
                    _title = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Title_ArenaStamina", true );
                    _description = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Description_ArenaStamina", true );
                    break;
                case fcE_REWARD_TYPE.Stamina_Outpost:
                    _title = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Title_OutpostStamina", true );
                    _description = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Description_OutpostStamina", true );
                    break;
                case fcE_REWARD_TYPE.Stamina_Adventure:
                    _title = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Title_AdventureStamina", true );
                    _description = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Description_AdventureStamina", true );
                    break;
                case fcE_REWARD_TYPE.Guild_Point:
                    _title = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Title_GuildPoint", true );
                    _description = fcSingleton<fcGameText>.Instance.GetText( "UI_ItemToolTip_Description_GuildPoint", true );
                    break;
                case fcE_REWARD_TYPE.NoGain:
                    // Only SetData_Exp leaves a custom string. Any other NoGain cell gets empty
                    // text.
                    if ( _customTooltipString != string.Empty )
                    {
                        _title = fcSingleton<fcGameText>.Instance.GetText( string.Format( "UI_ItemToolTip_Title_{0}", _customTooltipString ), true );
                        _description = fcSingleton<fcGameText>.Instance.GetText( string.Format( "UI_ItemToolTip_Description_{0}", _customTooltipString ), true );
                    }
                    break;
                case fcE_REWARD_TYPE.PlayerBuff:
                    {
                        // The buff row is found through _serial_no. The description is told
                        // whether the player's matching buff is enhanced and receives the stored
                        // _count.
                        var _PlayerBuff_Data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerBuff>( (int)_serial_no, fcE_DATAINFO_TYPE.PlayerBuff );
                        if( _PlayerBuff_Data != null )
                        {
                            _title = fcSingleton<fcGameText>.Instance.GetText( "UI_PlayerBuff_Name", true );
                            var _player_buff = fcSingleton<fcPlayerInfo>.Instance.GetPlayerBuff( _PlayerBuff_Data._key );
                            _description = _PlayerBuff_Data.GetDescription( _player_buff != null ? _player_buff._is_enhance : false, _count );
                        }
                    }
                    break;
            }

            fcUI_PlayerTooltip.p_instance.ShowTooltip( fcE_REWARD_TYPE.Item_Key, _tooltipPos, _title, _description );
        }
    }

    /// <summary>
    /// Adds the component only once; later calls reuse it.
    /// </summary>
    public void AttachCanvasGroup()
    {
        if ( _canvasGroup == null )
        {
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }
    }

    void _CloseTooltip()
    {
        fcUI_PlayerTooltip.p_instance.CloseTooltip( false );
    }
    #endregion

    #region UI 컨트롤 셋팅
    /// <summary>
    /// Disabling the components stops click handling and the wave effect. Listeners stay
    /// registered.
    /// </summary>
    public void SetEnableButton( bool enable )
    {
        if ( _btn )
        {
            _btn.enabled = enable;
        }

        if ( _btnWave )
        {
            _btnWave.enabled = enable;
        }
    }

    /// <summary>
    /// Changes only alpha; raycast and interactable settings are left alone.
    /// </summary>
    public void SetActiveAlpha( bool active )
    {
        if ( _canvasGroup )
        {
            _canvasGroup.alpha = active ? 1 : 0;
        }
    }

    /// <summary>
    /// A duplicate index is ignored, so the first callback registered for an index stays. No entry
    /// is ever removed.
    /// </summary>
    public void _MainBtnCallBack( UnityAction<int> action, int index )
    {
        if ( !_mainAction.ContainsKey( index ) )
        {
            _mainAction.Add( index, action );
        }
    }

    /// <summary>
    /// Each callback receives its own index, in the Dictionary's enumeration order.
    /// </summary>
    void _BtnCallBackAction()
    {
        //ignore : 메인 버튼확인
        foreach ( KeyValuePair<int, UnityAction<int>> action in _mainAction )
        {
            action.Value.Invoke( action.Key );
        }
    }
    #endregion

    #region 드래그, 드롭을 위한 메뉴 
    #region ### CallBack
    /// <summary>
    /// Only "DropInfo" opens anything. The popup target is built from _itemSettingType and _key.
    /// Types without a case, such as Costume or None, send the default target fields. The menu is
    /// closed, and destroyed, on every path.
    /// </summary>
    void _OnHandleClickedMenu( string strMenu )
    {
        if ( strMenu == "DropInfo" )
        {
            fcUI_RewardPlacePopup.RewardPlaceInfo info = new fcUI_RewardPlacePopup.RewardPlaceInfo();
            switch ( _itemSettingType )
            {
                case ItemSettingType.Item:
                    info._target_type = fcUI_Define.UI_RewardPlace.RewardTargetType.Item;
                    info._target_value = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( _key, fcE_DATAINFO_TYPE.Item );
                    break;
                case ItemSettingType.Equip:
                    info._target_type = fcUI_Define.UI_RewardPlace.RewardTargetType.Equipment;
                    info._target_value = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>( _key, fcE_DATAINFO_TYPE.Equipment );
                    break;
                case ItemSettingType.Hero:
                    info._target_type = fcUI_Define.UI_RewardPlace.RewardTargetType.Hero;
                    info._target_value = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( _key, fcE_DATAINFO_TYPE.Hero );
                    break;
                case ItemSettingType.Jewel:
                    info._target_type = fcUI_Define.UI_RewardPlace.RewardTargetType.Jewel;
                    info._target_value = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( _key, fcE_DATAINFO_TYPE.Item );
                    break;
            }
            fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Common_RewardPlace, info, fcE_Canvas_SortOrder.Popup );
        }

        //ignore : 메뉴닫기
        CloseMenu();
    }
    #endregion

    /// <summary>
    /// Builds the menu at most once per open. It is parented under the icon without keeping world
    /// position. It needs a parent Canvas and a child named "Menu" that has a Canvas.
    /// </summary>
    void _MakeMenu()
    {
        if ( _Menu != null )
        {
            return;
        }

        _Menu = fcResourceManager.LoadPrefabAndInstantiate( AssetName.Prefab.JEWEL_ITEM_MENU );
        _Menu.transform.SetParent( _imgIcon.transform, false );
        _menuGridLayoutGroup = _Menu.GetComponent<GridLayoutGroup>();

        Canvas parentCanvasComp = fcUIUtil.FindParentComponent<Canvas>( transform );

        Canvas menuCanvaseComp = fcUIUtil.FindComponent<Canvas>( _Menu, "Menu" );
        // Overriding the sort order to one above the parent Canvas draws the menu over
        // neighbouring cells in the same list.
        menuCanvaseComp.overrideSorting = true;
        menuCanvaseComp.sortingOrder = parentCanvasComp.sortingOrder + 1;

        int childCount = menuCanvaseComp.transform.childCount;
        Transform childTransform = menuCanvaseComp.transform;
        for ( int i = 0; i < childCount; ++i )
        {
            // Only Btn_DropInfo is kept and wired. Every other child of the menu canvas is hidden.
            if ( childTransform.GetChild( i ).name.Equals( "Btn_DropInfo" ) )
            {
                _btnDropInfo = childTransform.GetChild( i ).GetComponent<fcUIButton>();
                if ( _btnDropInfo )
                {
                    // Clears any listeners from the prefab so a click runs only
                    // _OnHandleClickedMenu.
                    _btnDropInfo.onClick.RemoveAllListeners();
                    fcUIUtil.SetGameTextToChild( _btnDropInfo.gameObject, "Text", "UI_ItemDragInfoMenu_DropInfo" );
                    _btnDropInfo.onClick.AddListener( () =>
                    {
                        _OnHandleClickedMenu( "DropInfo" );
                    } );
                }
            }
            else
            {
                childTransform.GetChild( i ).gameObject.SetActive( false );
            }
        }

        // The menu is built hidden. ShowMenu decides its visibility and the button state.
        fcUIUtil.SetActive( _Menu, false );
    }

    public void ShowMenu()
    {
        fcUIUtil.SetActive( _Menu, true );

        if ( _btnDropInfo != null )
        {
            // The button appears only for a known key with at least one reward place. A value-only
            // reward has _key 0, so its button stays hidden.
            _btnDropInfo.gameObject.SetActive( _key != 0 && _rewardPlaceInfoCount > 0 );
        }
    }

    /// <summary>
    /// The menu is destroyed, not just hidden, so the next ToggleMenu rebuilds it from the prefab.
    /// </summary>
    public void CloseMenu()
    {
        if ( _Menu != null )
        {
            fcUIUtil.SetActive( _Menu, false );
            Destroy( _Menu );
            _Menu = null;
            _menuGridLayoutGroup = null;
        }
    }

    /// <summary>
    /// A freshly built menu is inactive, so the first toggle shows it. Because CloseMenu destroys
    /// the menu, every toggle after a close rebuilds and shows it again.
    /// </summary>
    public void ToggleMenu()
    {
        if ( _Menu == null )
        {
            _MakeMenu();
        }

        if ( !_Menu.activeInHierarchy )
        {
            ShowMenu();
        }
        else
        {
            CloseMenu();
        }
    }

    /// <summary>
    /// A second true toggles the menu closed. A false always closes it.
    /// </summary>
    public void Notify_Active( bool active )
    {
        if ( active )
        {
            ToggleMenu();
        }
        else
        {
            CloseMenu();
        }
    }
    #endregion

    #region ### 보상 정보 획득 어니메이션 표기
    //### 보상 어니메이션은 정보 재설정 없이 처리
    //### 오퍼인 and Off 및 1Shot Animation.
    public void ShowRewardReasonAni()
    {
        if ( _rewardReasonInfo )
        {
            //ignore : Reset 처리 후 재호출을 위한 처리
            fcUIUtil.SetActive( _rewardReasonInfo, false );
            // The badge ends up visible only when a reason other than Max was recorded. Otherwise
            // it stays hidden after the off step.
            fcUIUtil.SetActive( _rewardReasonInfo, _reward_reason != REWARD_REASON.Max );
        }
    }
    #endregion
}
