/*
 * Turns a list of reward group keys into pooled reward slots laid out on a grid.
 * SetRewardGroupKeyList resets the per-key count tables and runs _CollectRewardInfo for each key,
 * gathering deduplicated heroes, items, equipment, whole-category rewards and plain reward types.
 * _SetRewardScrollItem then sorts them, fills slots from _lstStageRewardDrag in a fixed category
 * order and hides the surplus. _AddScroll creates slots on demand and keeps them for reuse, and
 * _UpdateChildrenPosition places every child over several frames. The tooltip position must be set
 * before the keys, since it is copied into each slot while filling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fcUI_StageRewardDragGridLayout : fcUI_GridLayoutGroup
{
    protected readonly int _RESERVE_OBJECT_COUNT = 50;
    /// <summary>
    /// Pool of slot components indexed by fill order: slot ii is reused for the ii-th entry of each
    /// fill. It grows in _AddScroll and shrinks only through DetachScrollItem.
    /// </summary>
    protected List<fcUI_StageRewardDragInfo> _lstStageRewardDrag = new List<fcUI_StageRewardDragInfo>();

    /// <summary>
    /// Tie-break order for heroes of equal rarity, filled in Awake. A class missing from it sorts
    /// as 7, after all listed ones.
    /// </summary>
    Dictionary<fcE_HERO_CLASS, int> _dicClassSortPriority = new Dictionary<fcE_HERO_CLASS, int>();

    /// <summary>
    /// Handed to every slot's SetData while filling; changing it later does not update slots
    /// already filled.
    /// </summary>
    Vector3 _tooltipPos = Vector3.zero;

    /// <summary>
    /// Summed reward values per hero, item and equipment key, built only from rewards whose group
    /// rate is 1 to 100, and emptied again when counts are hidden. A key with no entry is shown
    /// without a count.
    /// </summary>
    Dictionary<int, int> _rewardHeroCount = new Dictionary<int, int>();
    Dictionary<int, int> _rewardItemCount = new Dictionary<int, int>();
    Dictionary<int, int> _rewardEquipmentCount = new Dictionary<int, int>();

    protected override void Awake()
    {
        base.Awake();
        _dicClassSortPriority.Add(fcE_HERO_CLASS.Defender, 0);
        _dicClassSortPriority.Add(fcE_HERO_CLASS.MeleeAttacker, 1);
        _dicClassSortPriority.Add(fcE_HERO_CLASS.MeleeHybrider, 2);
        _dicClassSortPriority.Add(fcE_HERO_CLASS.RangeAttacker, 3);
        _dicClassSortPriority.Add(fcE_HERO_CLASS.RangeHybrider, 4);
        _dicClassSortPriority.Add(fcE_HERO_CLASS.Supporter, 5);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _dicClassSortPriority = null;
    }

    /// <summary>
    /// Undoes what DetachScrollItem sets (inactive, hidden in hierarchy) before handing the child
    /// to the base class.
    /// </summary>
    public override void AddScrollItem(GameObject goChild)
    {
        goChild.SetActive(true);
        goChild.hideFlags = HideFlags.None;
        base.AddScrollItem(goChild);
    }

    /// <summary>
    /// Matches by instance ID against goChild's own RectTransform and slot component and drops both
    /// from their lists. It then parks the object unparented, hidden in the hierarchy and inactive.
    /// </summary>
    public override void DetachScrollItem(GameObject goChild)
    {
        RectTransform rtForRemove = _lstChildren.Find((child) =>
        {
            return (child.GetInstanceID() == goChild.GetComponent<RectTransform>().GetInstanceID());
        });

        fcUI_StageRewardDragInfo stageRewardDragInfo = _lstStageRewardDrag.Find((child) =>
        {
            return (child.GetInstanceID() == goChild.GetComponent<fcUI_StageRewardDragInfo>().GetInstanceID());
        });

        _lstStageRewardDrag.Remove(stageRewardDragInfo);
        _lstChildren.Remove(rtForRemove);
        goChild.transform.SetParent(null);
        goChild.hideFlags = HideFlags.HideInHierarchy;
        goChild.SetActive(false);
    }

    public void SetTooltipPos(Vector3 pos)
    {
        _tooltipPos = pos;
    }

    /// <summary>
    /// Null or empty input returns before anything is cleared, so the slots from the previous call
    /// stay as they were.
    /// </summary>
    public void SetRewardGroupKeyList(List<int> reward_group_list, bool showCount = false)
    {
        if ((reward_group_list == null) || (reward_group_list.Count == 0))
        {
            return;
        }

        List<fcDataInfoHero> heroLst = new List<fcDataInfoHero>();
        List<fcDataInfoItem> itemLst = new List<fcDataInfoItem>();
        List<fcDataInfoEquipment> equipmentLst = new List<fcDataInfoEquipment>();
        List<fcDataInfoReward> rewardLst = new List<fcDataInfoReward>();
        List<fcE_REWARD_TYPE> commonLst = new List<fcE_REWARD_TYPE>();


        // Counts must start empty on every call because _CollectRewardInfo adds onto existing
        // entries; without this a second call would add onto the first call's totals.
        _rewardHeroCount.Clear();
        _rewardItemCount.Clear();
        _rewardEquipmentCount.Clear();

        for (int ii = 0; ii < reward_group_list.Count; ii++)
        {
            // All groups share the same lists, so an entry found in several groups appears once
            // while its counts add up across groups.
            _CollectRewardInfo(reward_group_list[ii], heroLst, itemLst, equipmentLst, rewardLst, commonLst);
        }

        // With showCount false the tables are emptied after collection, so every slot below takes
        // the SetData overload without a count.
        if (!showCount)
        {
            _rewardHeroCount.Clear();
            _rewardItemCount.Clear();
            _rewardEquipmentCount.Clear();
        }

        _SetRewardScrollItem(heroLst, itemLst, equipmentLst, rewardLst, commonLst);
    }

    /// <summary>
    /// Returns false only when the group has no data, and the caller ignores the result. Each
    /// reward row lands in at most one list according to its type, deduplicated against what
    /// earlier rows and groups already added.
    /// </summary>
    private bool _CollectRewardInfo(int reward_group_key, List<fcDataInfoHero> hero_list, List<fcDataInfoItem> item_list, List<fcDataInfoEquipment> equip_list, List<fcDataInfoReward> reward_list, List<fcE_REWARD_TYPE> common_list)
    {
        List<fcDataInfoReward> lstRewardInfo = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(reward_group_key);
        if (lstRewardInfo == null)
        {
            return false;
        }

        foreach (fcDataInfoReward rewardData in lstRewardInfo)
        {
            // Rows with a group rate of zero or less, and NoGain rows, are never shown.
            if (rewardData._groupRate <= 0)
            {
                continue;
            }

            if (rewardData._rewardType == fcE_REWARD_TYPE.NoGain)
            {
                continue;
            }

            if (rewardData._rewardType == fcE_REWARD_TYPE.Hero_Key)
            {
                // A key with no hero data drops the row without effect.
                fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(rewardData._rewardKey, fcE_DATAINFO_TYPE.Hero);
                if (heroData != null)
                {
                    //그룹 확률이 100 이하인 경우, 나올 수 있는 값의 sum을 구한다. (그룹 확률이 동일한 것은 한 번만 나올 수 있다.)
                    if (rewardData._groupRate <= 100)
                    {
                        // Example: two rows for hero key 7 with values 3 and 2 and group rates 40
                        // and 60 give a count of 5. A row with rate 150 adds nothing, and if it is
                        // the hero's only row, the slot shows no count.
                        int rewardCount = 0;
                        if (!_rewardHeroCount.TryGetValue(heroData._key, out rewardCount))
                        {
                            _rewardHeroCount.Add(heroData._key, rewardData._rewardValue);
                        }
                        else
                        {
                            _rewardHeroCount[heroData._key] = _rewardHeroCount[heroData._key] + rewardData._rewardValue;
                        }
                    }

                    fcDataInfoHero findHero = hero_list.Find((child) => {
                        return (child._key == heroData._key);
                    });
                    if (findHero != null)
                    {
                        // Skips only the add; the count above was already updated.
                        continue;
                    }

                    hero_list.Add(heroData);
                }
            }
            else if (rewardData._rewardType == fcE_REWARD_TYPE.Hero_Region)
            {
                List<fcDataInfoHero> regionRewardHeroData = null;
                // Fills regionRewardHeroData from _rewardETC and _rewardKey; when the call reports
                // failure, the row adds nothing.
                if (fcSingleton<fcDataManager>.Instance.GetHeroDataListByStageRegion(rewardData._rewardETC, rewardData._rewardKey, ref regionRewardHeroData))
                {
                    foreach (fcDataInfoHero heroData in regionRewardHeroData)
                    {
                        if (heroData._isRegionReward == false)
                        {
                            continue;
                        }

                        //所定の得る可能なヒーロー レアリティ の場合add
                        if (heroData._heroRarity != rewardData._heroOutputRarity)
                        {
                            // Only heroes marked as region rewards and of the row's output rarity
                            // are kept, each counted and deduplicated like a Hero_Key row.
                            continue;
                        }

                        //그룹 확률이 100 이하인 경우, 나올 수 있는 값의 sum을 구한다. (그룹 확률이 동일한 것은 한 번만 나올 수 있다.)
                        if (rewardData._groupRate <= 100)
                        {
                            int rewardCount = 0;
                            if (!_rewardHeroCount.TryGetValue(heroData._key, out rewardCount))
                            {
                                _rewardHeroCount.Add(heroData._key, rewardData._rewardValue);
                            }
                            else
                            {
                                _rewardHeroCount[heroData._key] = _rewardHeroCount[heroData._key] + rewardData._rewardValue;
                            }
                        }

                        fcDataInfoHero findHero = hero_list.Find((child) => {
                            return (child._key == heroData._key);
                        });
                        if (findHero == null)
                        {
                            hero_list.Add(heroData);
                        }
                    }
                }
            }
            //hero all
            else if (rewardData._rewardType == fcE_REWARD_TYPE.Hero_All)
            {
                // Whole-hero rewards are kept once per hero output rarity, so two rows of the same
                // rarity show one slot and the first row seen wins.
                fcDataInfoReward findReward = reward_list.Find((child) => {
                    return ((child._rewardType == rewardData._rewardType) && (child._heroOutputRarity == rewardData._heroOutputRarity));
                });
                if (findReward == null)
                {
                    reward_list.Add(rewardData);
                }
            }
            //all : equip , all weapon , all armor
            else if (rewardData._rewardType == fcE_REWARD_TYPE.Equipment_All || 
                     rewardData._rewardType == fcE_REWARD_TYPE.Equipment_Weapon_All ||
                     rewardData._rewardType == fcE_REWARD_TYPE.Equipment_Armor_All ||
                     rewardData._rewardType == fcE_REWARD_TYPE.Equipment_Accessory1_All ||
                     rewardData._rewardType == fcE_REWARD_TYPE.Equipment_Accessory2_All)
            {
                // Each whole-equipment type is kept once per item output rarity; the first row
                // seen wins.
                fcDataInfoReward findReward = reward_list.Find((child) => {
                    return (child._rewardType == rewardData._rewardType) && (child._itemOutputRarity == rewardData._itemOutputRarity);
                });
                if (findReward == null)
                {
                    reward_list.Add(rewardData);
                }
            }
            else if (rewardData._rewardType == fcE_REWARD_TYPE.Item_Key)
            {
                fcDataInfoItem itemData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(rewardData._rewardKey, fcE_DATAINFO_TYPE.Item);
                if (itemData != null)
                {
                    //그룹 확률이 100 이하인 경우, 나올 수 있는 값의 sum을 구한다. (그룹 확률이 동일한 것은 한 번만 나올 수 있다.)
                    if (rewardData._groupRate <= 100)
                    {
                        int rewardCount = 0;
                        if (!_rewardItemCount.TryGetValue(itemData._key, out rewardCount))
                        {
                            _rewardItemCount.Add(itemData._key, rewardData._rewardValue);
                        }
                        else
                        {
                            _rewardItemCount[itemData._key] = _rewardItemCount[itemData._key] + rewardData._rewardValue;
                        }
                    }

                    // Same pattern as heroes: counts accumulate per row, while the entry itself is
                    // added once.
                    fcDataInfoItem findItem = item_list.Find((child) => {
                        return (child._key == itemData._key);
                    });
                    if (findItem == null)
                    {
                        item_list.Add(itemData);
                    }
                }
            }
            else if (rewardData._rewardType == fcE_REWARD_TYPE.Equipment_Key)
            {
                fcDataInfoEquipment equipmentData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(rewardData._rewardKey, fcE_DATAINFO_TYPE.Equipment);
                if (equipmentData != null)
                {
                    //그룹 확률이 100 이하인 경우, 나올 수 있는 값의 sum을 구한다. (그룹 확률이 동일한 것은 한 번만 나올 수 있다.)
                    if (rewardData._groupRate <= 100)
                    {
                        int rewardCount = 0;
                        if (!_rewardEquipmentCount.TryGetValue(equipmentData._key, out rewardCount))
                        {
                            _rewardEquipmentCount.Add(equipmentData._key, rewardData._rewardValue);
                        }
                        else
                        {
                            _rewardEquipmentCount[equipmentData._key] = _rewardEquipmentCount[equipmentData._key] + rewardData._rewardValue;
                        }
                    }

                    fcDataInfoEquipment findEquipment = equip_list.Find((child) => {
                        return (child._key == equipmentData._key);
                    });
                    if (findEquipment == null)
                    {
                        equip_list.Add(equipmentData);
                    }
                }
            }
            else if (common_list.Contains(rewardData._rewardType) == false)
            {
                // Any other type is shown by its type alone with count 0, once per type, whatever
                // its key or value.
                common_list.Add(rewardData._rewardType);
            }
        }

        return true;
    }  

    /// <summary>
    /// Sorts each list, then hands out slots by index in this order: plain types, items, heroes,
    /// equipment, whole-category rewards. scrollCount is therefore also the slot index.
    /// </summary>
    void _SetRewardScrollItem(List<fcDataInfoHero> hero_list, List<fcDataInfoItem> item_list, List<fcDataInfoEquipment> equip_list, List<fcDataInfoReward> reward_list, List<fcE_REWARD_TYPE> common_list)
    {        
        // Heroes sort by lower rarity value first, then by class priority. Example: for two heroes
        // of equal rarity, a Supporter (5) and a Defender (0), the Defender comes first.
        hero_list.Sort((x, y) =>
        {
            if (x._heroRarity < y._heroRarity)
            {
                return -1;
            }
            if (x._heroRarity > y._heroRarity)
            {
                return 1;
            }

            int xPriority = _dicClassSortPriority.ContainsKey(x._heroClass) ? _dicClassSortPriority[x._heroClass] : 7;
            int yPriority = _dicClassSortPriority.ContainsKey(y._heroClass) ? _dicClassSortPriority[y._heroClass] : 7;
            if (xPriority < yPriority)
            {
                return -1;
            }
            if (xPriority > yPriority)
            {
                return 1;
            }

            return 0;
        });

        // Equipment sorts by equipment type ascending, then higher rarity first, then key
        // ascending. A null entry compares equal to everything.
        equip_list.Sort((x, y) =>
        {
            if ((x != null) && (y != null))
            {
                if (x._equipmentType < y._equipmentType)
                {
                    return -1;
                }
                if (x._equipmentType > y._equipmentType)
                {
                    return 1;
                }

                if (x._itemRarity > y._itemRarity)
                {
                    return -1;
                }
                if (x._itemRarity < y._itemRarity)
                {
                    return 1;
                }

                if (x._key < y._key)
                {
                    return -1;
                }
                if (x._key > y._key)
                {
                    return 1;
                }
            }

            return 0;
        });

        // Items sort ExpPotion first, then Hardnium, then Material, then all other types, with key
        // ascending inside each group. Example: Material key 3 and ExpPotion key 9 put the potion
        // first despite its larger key.
        item_list.Sort((x, y) =>
        {
            if ((x != null) && (y != null))
            {
                if (x._itemType == fcE_ITEM_TYPE.ExpPotion)
                {
                    if (y._itemType != fcE_ITEM_TYPE.ExpPotion)
                    {
                        return -1;
                    }
                }
                else if (x._itemType == fcE_ITEM_TYPE.Hardnium)
                {
                    if (y._itemType == fcE_ITEM_TYPE.ExpPotion)
                    {
                        return 1;
                    }
                    else
                    {
                        if (y._itemType != fcE_ITEM_TYPE.Hardnium)
                        {
                            return -1;
                        }
                    }
                }
                else if (x._itemType == fcE_ITEM_TYPE.Material)
                {
                    if ((y._itemType == fcE_ITEM_TYPE.ExpPotion) || (y._itemType == fcE_ITEM_TYPE.Hardnium))
                    {
                        return 1;
                    }
                    else
                    {
                        if (y._itemType != fcE_ITEM_TYPE.Material)
                        {
                            return -1;
                        }
                    }
                }
                else if ((y._itemType == fcE_ITEM_TYPE.ExpPotion) || (y._itemType == fcE_ITEM_TYPE.Hardnium) || (y._itemType == fcE_ITEM_TYPE.Material))
                {
                    return 1;
                }

                if (x._key < y._key)
                {
                    return -1;
                }
                if (x._key > y._key)
                {
                    return 1;
                }
            }

            return 0;
        });

        // Every non-Hero_All row comes before every Hero_All row. Hero_All rows order by hero
        // output rarity; the rest order only by item output rarity, whatever their equipment type.
        reward_list.Sort((x, y) =>
        {
            if((x == null) || (y == null))
            {
                return 0;
            }

            if ((x._rewardType != fcE_REWARD_TYPE.Hero_All) && (y._rewardType == fcE_REWARD_TYPE.Hero_All))
            {
                return -1;
            }
            else if ((x._rewardType == fcE_REWARD_TYPE.Hero_All) && (y._rewardType != fcE_REWARD_TYPE.Hero_All))
            {
                return 1;
            }
            else if ((x._rewardType == fcE_REWARD_TYPE.Hero_All) && (y._rewardType == fcE_REWARD_TYPE.Hero_All))
            {
                return x._heroOutputRarity.CompareTo(y._heroOutputRarity);
            }

            return x._itemOutputRarity.CompareTo(y._itemOutputRarity);
        });

        // Counts the slots used so far and is the index passed to _AddScroll.
        int scrollCount = 0;
        foreach (fcE_REWARD_TYPE rewardType in common_list)
        {
            fcUI_StageRewardDragInfo dragInfo = _AddScroll(scrollCount);
            dragInfo.SetData(rewardType, _tooltipPos);
            scrollCount++;
        }

        foreach (fcDataInfoItem itemData in item_list)
        {
            fcUI_StageRewardDragInfo dragInfo = _AddScroll(scrollCount);

            int count = 0;
            // A key absent from the table (rate above 100, or counts hidden) uses the overload
            // without a count.
            if (_rewardItemCount.TryGetValue(itemData._key, out count))
            {
                dragInfo.SetData(itemData, _tooltipPos, count);
            }
            else
            {
                dragInfo.SetData(itemData, _tooltipPos);
            }
            scrollCount++;
        }

        foreach (fcDataInfoHero heroData in hero_list)
        {
            fcUI_StageRewardDragInfo dragInfo = _AddScroll(scrollCount);

            int count = 0;
            if (_rewardHeroCount.TryGetValue(heroData._key, out count))
            {
                dragInfo.SetData(heroData, _tooltipPos, count);
            }
            else
            {
                dragInfo.SetData(heroData, _tooltipPos);
            }
            scrollCount++;
        }

        foreach (fcDataInfoEquipment equipmentData in equip_list)
        {
            fcUI_StageRewardDragInfo dragInfo = _AddScroll(scrollCount);

            int count = 0;
            if (_rewardEquipmentCount.TryGetValue(equipmentData._key, out count))
            {
                dragInfo.SetData(equipmentData, _tooltipPos, count);
            }
            else
            {
                dragInfo.SetData(equipmentData, _tooltipPos);
            }
            scrollCount++;
        }

        foreach (fcDataInfoReward rewardData in reward_list)
        {
            fcUI_StageRewardDragInfo dragInfo = _AddScroll(scrollCount);
            dragInfo.SetData(rewardData, _tooltipPos);
            scrollCount++;
        }

        // Slots left over from a longer earlier fill are deactivated, not removed, so they stay in
        // _lstStageRewardDrag for reuse.
        if (scrollCount < _lstStageRewardDrag.Count)
        {
            for (int ii = scrollCount; ii < _lstStageRewardDrag.Count; ii++)
            {
                fcUIUtil.SetActive(_lstStageRewardDrag[ii], false);
            }
        }

        StartCoroutine("UpdateChildrenPosition");
    }

    /// <summary>
    /// Returns the pooled slot at index count if there is one. Otherwise it instantiates the prefab
    /// under this object and pools it. Either way the slot is activated. Returns null when the
    /// prefab fails to load.
    /// </summary>
    fcUI_StageRewardDragInfo _AddScroll(int count)
    {
        fcUI_StageRewardDragInfo stageRewardDragInfo = null;

        if (count < _lstStageRewardDrag.Count)
        {
            stageRewardDragInfo = _lstStageRewardDrag[count];
        }
        else
        {
            GameObject pfObj = fcResourceManager.LoadPrefab("UI_MissionRewardInfoItem", fcE_Preload_Type.None);
            if (pfObj != null)
            {
                GameObject obj = null;
                fcUIUtil.CreateUIInstanceObject(out obj, pfObj, gameObject);
                // A new object without the slot component is still added as a scroll child but is
                // not pooled.
                stageRewardDragInfo = obj.GetComponent<fcUI_StageRewardDragInfo>();
                if (stageRewardDragInfo != null)
                {
                    _lstStageRewardDrag.Add(stageRewardDragInfo);
                }

                // Goes through the override above, so the new object is active and visible before
                // the base adds it.
                AddScrollItem(obj);
            }
        }

        fcUIUtil.SetActive(stageRewardDragInfo, true);
        return stageRewardDragInfo;
    }

    /// <summary>
    /// Sets the busy flags and waits two frames. It then places each child in row-major order,
    /// yielding every 10 children, and finally sizes the panel and marks the pass done.
    /// </summary>
    protected override IEnumerator _UpdateChildrenPosition()
    {
        _isUpdateChildPosition = true;
        _isUpdateChildPositionDone = false;

        yield return null;

        Vector3 startPosition = Vector3.zero;
        // The start is the centre of the first cell inside the padding. Example: padding left 5
        // and top 5 with a 100 by 120 cell give (55, -65, 0).
        startPosition.Set(_rectOffset.left + (_cellSize.x * 0.5f), -((_cellSize.y * 0.5f) + _rectOffset.top), 0f);

        Vector3 position = Vector3.zero;

        RectTransform rt_child = null;
        int count = 0;

        yield return null;

        Vector3 scale = Vector3.one;

        for (int ii = 0; ii < _lstChildren.Count; ii++)
        {
            rt_child = _lstChildren[ii];
            fcUIUtil.SetAnchorPreset(ref rt_child, fcUIUtil.AnchorType.Top_Left);

            if (_constrainCount > 0)
            {
                // Column is count % _constrainCount and row is count / _constrainCount. Example:
                // constrain 4, a 100 by 120 cell and 10 by 10 spacing put child 5 at column 1, row
                // 1, offset (110, -130). With _constrainCount zero or less, the offset stays zero
                // and every child lands on the first cell.
                position.Set((_cellSize.x + _spacing.x) * (count % _constrainCount), -((_cellSize.y + _spacing.y) * (count / _constrainCount)), 0f);
            }

            //하얀사각형으로 인해 스케일 조정
            scale.x = scale.z = _cellSize.x / rt_child.rect.width;
            // Example: a cell 100 wide and a child rect 200 wide give x and z scale 0.5.
            scale.y = _cellSize.y / rt_child.rect.height;
            rt_child.localScale = scale;

            rt_child.anchoredPosition3D = startPosition + position;

            count++;

            // Spreads the work over frames; 25 children yield after the 10th and the 20th.
            if (count % 10 == 0)
            {
                yield return null;
            }
        }

        // Done is flagged only after the panel is resized, so anything waiting on it sees the
        // final size.
        _UpdatePanelSize(_lstChildren.Count);
        _isUpdateChildPosition = false;
        _isUpdateChildPositionDone = true;

        yield break;
    }
}
