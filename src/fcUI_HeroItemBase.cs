/*
 * Base for draggable hero list items. On awake it instantiates the shared hero common info prefab
 * under _goHeroPosition and then hands data and effect calls to that component. The SetData
 * overloads find an owned hero by serial number or by key; a key the player does not own falls
 * back to showing the hero before it is gained. The hero properties return 0 or null when the
 * common info or its data is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_HeroItemBase : fcUI_DragItem, fcUI_IHeroInfo
{

    [SerializeField]
    GameObject _goHeroPosition = null;
    

    protected fcUI_HeroCommonInfo _heroCommonInfo;

    private bool _isSelected = false;

    /// <summary>
    /// Defaults to 10; in this class it is only read and written through p_InstantiateItemCountMax.
    /// </summary>
    private int _instantiateItemCountMax = 10;

    public GameObject GetEffectAttachObj()
    {
        return _heroCommonInfo.GetEffectAttachObj();
    }

    public fcEffectObject p_InfoEffect
    {
        get { return _heroCommonInfo.p_InfoEffect; }
    }

    public bool IsSelected
    {
        get { return _isSelected;  }
        set
        {
            _isSelected = value;
        }
    }

    /// <summary>
    /// Returns 0 when there is no hero info, as with a hero shown before it is gained.
    /// </summary>
    public ulong hero_no
    {
        get
        {
            if (_heroCommonInfo != null && _heroCommonInfo.heroInfo != null)
                return _heroCommonInfo.heroInfo.hero_no;

            return 0;
        }
    }

    /// <summary>
    /// Taken from the character data, so it is available even for heroes the player has not gained.
    /// </summary>
    public int hero_key
    {
        get
        {
            if (_heroCommonInfo != null && _heroCommonInfo.characterData != null)
                return _heroCommonInfo.characterData._key;
            return 0;
        }
    }

    public HeroInfo heroInfo
    {
        get
        {
            if (_heroCommonInfo != null && _heroCommonInfo.heroInfo != null)
                return _heroCommonInfo.heroInfo;
            return null;
        }
    }

    public fcDataInfoHero heroData
    {
        get
        {
            if (_heroCommonInfo != null && _heroCommonInfo.characterData != null)
                return _heroCommonInfo.characterData;
            return null;
        }
    }
    
    //=====================================================================
    // 인터페이스 구현부
    public HeroInfo p_hero_info
    {
        get { return heroInfo; }
        
    }
    // 인터페이스 구현부
    //=====================================================================

    public int p_InstantiateItemCountMax
    {
        get { return _instantiateItemCountMax; }
        set { _instantiateItemCountMax = value; }
    }

    protected override void _OnAwake()
    {
        base._OnAwake();

        CreateHeroCommonInfo();
    }

    private void CreateHeroCommonInfo()
    {
        // The prefab is created only when the holder has no children; otherwise _heroCommonInfo
        // stays null here and the SetData and effect calls do nothing.
        if (_goHeroPosition && _goHeroPosition.transform.childCount ==0 )
        {
            GameObject goHeroCommonInfo = fcResourceManager.LoadPrefabAndInstantiate(AssetName.Prefab.HERO_COMMON_INFO);

            if (goHeroCommonInfo != null)
            {
                // After reparenting, scale and position are reset so the info sits at the holder's
                // origin at its own size.
                goHeroCommonInfo.transform.SetParent(_goHeroPosition.transform);
                goHeroCommonInfo.transform.localScale = Vector3.one;
                goHeroCommonInfo.transform.localPosition = Vector3.zero;
                _heroCommonInfo = goHeroCommonInfo.GetComponent<fcUI_HeroCommonInfo>();

            }
        }
    }

    /// <summary>
    /// Does nothing when the player owns no hero with this serial number.
    /// </summary>
    public virtual void SetData( ulong hero_no )
    {
        var hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no);
        if (hero_info != null)
        {
            SetData(hero_info);
        }
    }

    /// <summary>
    /// isGrayScale is used only on the path for a hero not yet gained; an owned hero is shown
    /// through SetData(HeroInfo).
    /// </summary>
    public virtual void SetData( int heroKey, bool isGrayScale = false, bool isAsync = true)
    {
        var hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(heroKey);
        if (hero_info != null)
        {
            SetData(hero_info, isAsync);

        }
        else
        {
            SetData_BeforeGain(heroKey, isGrayScale, isAsync);
        }
    }
    
    /// <summary>
    /// Passes false for the common info's three display flags, so only isAsync changes between
    /// calls.
    /// </summary>
    public virtual void SetData(HeroInfo heroInfo, bool isAsync = true)
    {
        if(_heroCommonInfo != null)
        {
            _heroCommonInfo.SetData(heroInfo, false, false, false, isAsync);
        }
    }

    public virtual void SetData_BeforeGain(fcDataInfoHero characterBaseInfo, bool isGrayScale = false)
    {
        if(_heroCommonInfo != null)
        {
            _heroCommonInfo.SetHeroBaseData_Async(characterBaseInfo, isGrayScale, false);
        }
    }

    /// <summary>
    /// isAsync picks SetData_Async or the immediate SetData on the common info.
    /// </summary>
    public virtual void SetData_BeforeGain( int heroKey, bool isGrayScale = false, bool isAsync = true)
    {
        if (_heroCommonInfo != null)
        {
            if (isAsync)
                _heroCommonInfo.SetData_Async( heroKey, isGrayScale);
            else
                _heroCommonInfo.SetData(heroKey, isGrayScale);
        }
    }


    /// <summary>
    /// The common info always receives true here.
    /// </summary>
    public virtual void SetEffect(bool changeScaleRate = true)
    {
        if (_heroCommonInfo)
        {
            _heroCommonInfo.SetEffect(true);
        }
    }

    public virtual void DestroyEffect()
    {
        if (_heroCommonInfo)
        {
            _heroCommonInfo.DestroyEffect();
        }
    }


    /// <summary>
    /// Only records the flag; subclasses can override to update their visuals.
    /// </summary>
    public virtual void UpdateSelectStatus(bool isSelect)
    {
        IsSelected = isSelect;
    }

    /// <summary>
    /// Empty hook that subclasses override to react when the item is activated or deactivated.
    /// </summary>
    public virtual void Notify_Active( bool active)
    {

    }

}
