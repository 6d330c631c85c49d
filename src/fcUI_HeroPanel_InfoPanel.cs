/*
 * Runs a hero info view made of up to four sub-panels, one per slot of the hero info type enum,
 * each built from a prefab the first time its type is shown. ShowHeroInfo records the selected
 * type and walks every slot. For each slot it creates a missing visible panel, pushes the hero to
 * all created panels, sets visibility and tells each panel whether it is the selected one.
 * CreateHeroInfo attaches the serialized scroll rects a panel type needs. GetTagCount works out
 * tag counts directly for story and costume, and asks the matching panel for other types.
 */
using UnityEngine;
using System.Collections.Generic;


public class fcUI_HeroPanel_InfoPanel : fcMono
{
    /// <summary>
    /// Values index _lstScrollRect, and Count equals that array's length of 4, so the serialized
    /// array has to follow this order.
    /// </summary>
    private enum UI_ScrollType
    {
        Equip,
        Exp,
        Costume,
        JewelCostume,
        Count
    }
    
    fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE _showInfoType;       

    /// <summary>
    /// Slot i holds the panel for the type whose value is i. Slots stay null until first shown, and
    /// types with value 4 or more never get a panel here.
    /// </summary>
    fcUI_HeroInfo_Base[] _lstHeroInfo = new fcUI_HeroInfo_Base[4];
    public fcUI_HeroInfo_Base[] p_lstHeroInfo { get { return _lstHeroInfo; } }

    public fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE ShowInfoType
    {
        get { return _showInfoType; }
    }

    [SerializeField]
    fcUI_ScrollRect[] _lstScrollRect = new fcUI_ScrollRect[4];

    void Awake()
    {
    }

    /// <summary>
    /// The initialized flag is forwarded to the panels' SetCharacter, but is forced to true
    /// whenever a panel has to be created.
    /// </summary>
    public void ShowHeroInfo(fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE infoType, HeroInfo hero_info, fcDataInfoHero hero_data, bool initialized = false, bool isUpdateExp = true)
    {
        _showInfoType = infoType;

        _ChangeHeroInfo(hero_info, hero_data, initialized);
    }

    void _ChangeHeroInfo(HeroInfo hero_info, fcDataInfoHero hero_data, bool initialized)
    {
        bool show = false;
        bool isSelected = false;

        for (int i = 0; i < _lstHeroInfo.Length; ++i)
        {
            // isSelected marks only the slot matching the chosen type, and show starts equal to
            // it.
            show = isSelected = (i == (int)_showInfoType);
            if (_showInfoType == fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Equipment)
            {
                // Choosing Equipment also keeps slot 0 visible, so two panels show at once.
                show |= (i == 0);
            }

            if (_lstHeroInfo[i] == null && show)
            {
                // Because the parameter itself is overwritten, every later slot in this loop also
                // gets true.
                initialized = true;    // 한번이라도 생성되면 초기화하는거로.
                CreateHeroInfo(i, (fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE)i);
            }

            if (_lstHeroInfo[i] != null)
            {
                if (show)
                {
                    // hero_info wins over hero_data, and with both null the panels keep their
                    // previous hero. UpdateSelectedHero reaches every created panel, hidden ones
                    // included, and runs once per shown slot.
                    if (hero_info != null)
                        UpdateSelectedHero(hero_info, initialized);
                    else if (hero_data != null)
                        UpdateSelectedHero(hero_data, initialized);
                }

                fcUIUtil.SetActive(_lstHeroInfo[i], show);
                if (isSelected)
                    _lstHeroInfo[i].UpdateDataByHeroPopupType();

                // Every created panel, shown or not, is told whether it is the selected one.
                _lstHeroInfo[i].SetActiveByHeroPopupType(isSelected);
            }
        }
    }

    void CreateHeroInfo(int index, fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE type)
    {
        // The prefab name is built from the enum name, e.g. Costume gives UI_HeroPreview_Costume.
        GameObject newObj = fcResourceManager.LoadPrefabAndInstantiate(string.Format("UI_HeroPreview_{0}", type));

        // Resetting local position and scale after parenting lines the new panel up with this
        // object.
        newObj.transform.SetParent(this.transform);
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.localScale = Vector3.one;

        _lstHeroInfo[index] = newObj.GetComponent<fcUI_HeroInfo_Base>();
        // Only Ability, Equipment and Costume get scroll rects. Costume links two, and other types
        // get none.
        switch (type)
        {
            case fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Ability:
                _lstHeroInfo[index].LinkScroll(_lstScrollRect[(int)UI_ScrollType.Exp]);
                break;
            case fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Equipment:
                _lstHeroInfo[index].LinkScroll(_lstScrollRect[(int)UI_ScrollType.Equip]);
                break;
            case fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Costume:
                _lstHeroInfo[index].LinkScroll(_lstScrollRect[(int)UI_ScrollType.Costume]);
                _lstHeroInfo[index].LinkScroll(_lstScrollRect[(int)UI_ScrollType.JewelCostume]);
                break;
        }
    }

    /// <summary>
    /// Pushes the hero to every created panel regardless of visibility. The overload below does the
    /// same with table data.
    /// </summary>
    public void UpdateSelectedHero(HeroInfo hero_info, bool isInitialized)
    {
        for (int i = 0; i < _lstHeroInfo.Length; ++i)
        {
            if (_lstHeroInfo[i] != null)
                _lstHeroInfo[i].SetCharacter(hero_info, isInitialized);
        }
    }
    public void UpdateSelectedHero(fcDataInfoHero hero_data, bool isInitialized)
    {
        for (int i = 0; i < _lstHeroInfo.Length; ++i)
        {
            if (_lstHeroInfo[i] != null)
                _lstHeroInfo[i].SetCharacter(hero_data, isInitialized);
        }
    }

    public int GetTagCount(fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE type, HeroInfo heroinfo)
    {
        // A null hero gives 0 for every type.
        if (heroinfo == null)
            return 0;

        switch (type)
        {
            case fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.HeroStory:
                return fcPlayerInfo.Instance.GetReceiveAbleHeroStoryCount(heroinfo);

            case fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Costume:
                // Starts by treating all five view parts (values 0 to 4) as empty.
                List<fcE_CostumeViewPart> lstUnEquiped = new List<fcE_CostumeViewPart>();
                for (int i = 0; i < 5; ++i)
                {
                    lstUnEquiped.Add((fcE_CostumeViewPart)i);
                }

                // 착용중인 코스튬 있으면 제외처리
                fcHeroEquipCostumeInfo info = fcPlayerInfo.Instance.GetHeroEquipCostuemInfo(heroinfo.hero_no);
                List<int> lstCostume = new List<int>();
                if (info != null)
                {
                    foreach(int costumekey in info.costume_key_list)
                    {
                        // A key of 0 is skipped, as are keys with no table entry or whose type
                        // converts to Count.
                        if (costumekey == 0)
                            continue;

                        fcDataInfoCostume cost = fcDataManager.Instance.GetDataInfo<fcDataInfoCostume>(costumekey, fcE_DATAINFO_TYPE.Costume);
                        if (cost == null)
                            continue;

                        fcE_CostumeViewPart viewType = fcUI_HeroInfo_Costume_Parts.fcCostumeItemView.ConvertViewType(cost._costume_type);
                        if (viewType == fcE_CostumeViewPart.Count)
                            continue;

                        lstCostume.Add(costumekey);
                        if (lstUnEquiped.Contains(viewType))
                            lstUnEquiped.Remove(viewType);
                    }
                }

                // 해당 파츠 못끼고있으면 리스트확인
                if (lstUnEquiped.Count > 0)
                {
                    // Counts empty parts for which the hero owns at least one costume of that part
                    // with _slot_no 0, so each part adds at most 1. Example: three parts equipped
                    // leaves two empty, and if only one of those has a matching owned costume the
                    // result is 1.
                    int iCount = 0;
                    List<CostumeInfo> lstAllCostume = fcPlayerInfo.Instance.GetHeroOwnCostumeInfos(heroinfo.hero_key);
                    // A null owned list leaves the count at 0.
                    if(lstAllCostume != null)
                    {
                        foreach(fcE_CostumeViewPart unequiped in lstUnEquiped)
                        {
                            List<CostumeInfo> lstFindCostume = lstAllCostume.FindAll( x =>
                            {
                                if (x._slot_no != 0)
                                    return false;

                                fcDataInfoCostume cost = fcDataManager.Instance.GetDataInfo<fcDataInfoCostume>(x._costume_key, fcE_DATAINFO_TYPE.Costume);
                                if (cost != null)
                                {
                                    fcE_CostumeViewPart viewType = fcUI_HeroInfo_Costume_Parts.fcCostumeItemView.ConvertViewType(cost._costume_type);
                                    if (viewType == unequiped)
                                        return true;
                                }

                                return false;
                            } );
                            if (lstFindCostume != null && lstFindCostume.Count > 0)
                                ++iCount;
                        }
                    }

                    return iCount;
                }
            
                // All five parts filled gives 0.
                return 0;
            default:
                // Other types ask their own panel, and give 0 if the index is past the array or
                // the panel was never created.
                if (_lstHeroInfo.Length > (int)type && _lstHeroInfo[(int)type] != null)
                    return _lstHeroInfo[(int)type].GetTagCount();
                break;
        }

        return 0;
    }

    public void CloseEquipmentScrollRect()
    {
        if(_lstScrollRect.Length > 0 && _lstScrollRect[(int)UI_ScrollType.Equip] != null)
        {
            // The 'as' cast gives null when the Equip slot holds another scroll rect type, and
            // Unity's bool check then skips the call.
            fcUI_EquipmentSlotScrollRect scrollRect = _lstScrollRect[(int)UI_ScrollType.Equip] as fcUI_EquipmentSlotScrollRect;
            if(scrollRect)
                scrollRect._OnHandleClickBackground();
        }
    }
}
