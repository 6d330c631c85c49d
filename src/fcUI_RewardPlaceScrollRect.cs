/*
 * Builds and stacks the reward place groups inside a scroll view. Entries arrive in a dictionary
 * keyed by group type. The special menu group comes first, followed by the stage entries for the
 * selected difficulty, split into one group per region and ordered by continent and then by region
 * key. Group items are reused by index from _lstGroupItem or created on demand, and each is filled
 * with SetData and given a fold state: the initial one, or the one it had before the rebuild.
 * UpdateContentObjectSize then stacks the groups vertically by their GetHeight and sizes the
 * content, and the scroll is reset only after CreateRewardPlaceList.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class fcUI_RewardPlaceScrollRect : fcUI_ScrollRect
{
    /// <summary>
    /// Set by CreateRewardPlaceList so that the next content resize scrolls back to the top; it is
    /// cleared after one use.
    /// </summary>
    bool _isResetScrollPosition = false;

    int _select_difficulty = 1;

    #region Override Methods
    Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>> _targetData;
    List<fcUI_RewardPlaceGroupItem> _lstGroupItem = new List<fcUI_RewardPlaceGroupItem>();

    public void CreateRewardPlaceList(Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>> targetData, int select_difficulty)
    {
        _isResetScrollPosition = true;
        _targetData = targetData;
        _select_difficulty = select_difficulty;
        
        // A fresh list resets the scroll and applies the initial fold state, in which only the
        // special menu group is open.
        _RefreshGroupItemList(true);
    }

    public void ChangeSelectDifficulty(int difficulty)
    {
        // Unlike CreateRewardPlaceList, this keeps the current scroll value and the fold states.
        _select_difficulty = difficulty;
        RefreshRewardPlacelist();
    }

    public void RefreshRewardPlacelist()
    {
        _RefreshGroupItemList();
    }

    void _UpdateContentSize()
    {
        UpdateContentObjectSize();

        if(_isResetScrollPosition)
        {
            _isResetScrollPosition = false;
            // The scroll is reset only after the size has been recomputed, so the reset applies to
            // the new content size.
            contentScroll = 0f;
        }
    }

    void _RefreshGroupItemList(bool isInitializeFold = false)
    {
        GameObject goItemPrefab = fcResourceManager.LoadPrefab(AssetName.Prefab.REWARDPLACE_GROUPITEM, fcE_Preload_Type.None, true);
        if (!goItemPrefab)
            return;
        
        // Order of groups on screen: the special menu first, then the stage groups.
        List<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType> _list_group_type = new List<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType>();
        _list_group_type.Add(fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.SpecialMenu);
        _list_group_type.Add(fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.NormalStage);

        // 지역별 보상 처리
        List<PlaceGroupInfo> _continent_place_group_list = new List<PlaceGroupInfo>();
        List<fcUI_RewardPlaceInfo> _normalstage_list = null;
        // Groups stage entries by continent and then by region key, creating one PlaceGroupInfo
        // per continent the first time that continent is seen.
        if(_targetData.TryGetValue(fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.NormalStage, out _normalstage_list))
        {
            for(int i = 0; i < _normalstage_list.Count; i++)
            {
                var rewardPlaceInfo = _normalstage_list[i];

                int continent = 0;
                int regionGroupKey = 0;

                if (rewardPlaceInfo.rewardPlaceType == fcUI_Define.UI_RewardPlace.RewardPlaceType.Mission)
                {
                    var stageInfo = rewardPlaceInfo.rewardPlaceValue as fcDataInfoStage;

                    // Mission entries of another difficulty are dropped here, so a region with no
                    // entries at this difficulty gets no group.
                    if (stageInfo._difficulty != _select_difficulty)
                            continue;

                    continent = stageInfo._continentGroupKey;
                    regionGroupKey = stageInfo._regionGroupKey;
                }
                else if (rewardPlaceInfo.rewardPlaceType == fcUI_Define.UI_RewardPlace.RewardPlaceType.RegionReward)
                {
                    var regionRewardInfo = rewardPlaceInfo.rewardPlaceValue as fcUI_RewardPlaceInfo_RegionReward;
                    continent = regionRewardInfo.p_stage_region._continent;
                    regionGroupKey = regionRewardInfo.p_stage_region._regionKey;
                }

                // Entries with region key 0 are left out, including entries of any type other than
                // Mission and RegionReward, which keep key 0.
                if (regionGroupKey == 0)
                    continue;
                
                var place_group = _continent_place_group_list.Find(item => item._continent == continent);
                if(place_group == null)
                {
                    place_group = new PlaceGroupInfo();
                    place_group._continent = continent;
                    _continent_place_group_list.Add(place_group);
                }

                List<fcUI_RewardPlaceInfo> region_place_list = null;
                // _region_sortorder records each region key once, when that region's list is first
                // created.
                if(!place_group._group_list.TryGetValue(regionGroupKey, out region_place_list))
                {
                    place_group._region_sortorder.Add(regionGroupKey);
                    region_place_list = new List<fcUI_RewardPlaceInfo>();
                    place_group._group_list.Add(regionGroupKey, region_place_list);
                }

                region_place_list.Add(rewardPlaceInfo);
            }
        }

        List<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType> fold_groupType = new List<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType>();
        List<int> fold_stageRegionKey = new List<int>();


        // On the first build only the special menu group is open. On later builds, open stage
        // groups are remembered by region key and other groups by group type, because a stage
        // group item can be bound to a different region after the rebuild.
        if (isInitializeFold)
        {
            fold_groupType.Add(fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.SpecialMenu);
        }
        else
        {
            // refresh or change difficluty
            for (int i = 0; i < _lstGroupItem.Count; i++)
            {
                if (_lstGroupItem[i].isUnfold)
                {
                    if (_lstGroupItem[i].groupType == fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.NormalStage)
                    {
                        fold_stageRegionKey.Add(_lstGroupItem[i].regionGroupKey);
                    }
                    else
                    {
                        fold_groupType.Add(_lstGroupItem[i].groupType);
                    }
                }
            }
        }

        // Continents and region keys are sorted in ascending order; continents seen as 2 and then
        // 1 are shown as 1 and then 2.
        _continent_place_group_list.Sort((PlaceGroupInfo x, PlaceGroupInfo y) =>
        {
            return x._continent.CompareTo(y._continent);
        });

        for (int i = 0; i < _continent_place_group_list.Count;i++)
        {
            _continent_place_group_list[i]._region_sortorder.Sort((int x, int y) =>
            {
                return x.CompareTo(y);
            });
        }
        
        // Hides all group items. Groups that are used again are turned back
        // on by _GetGroupItem.
        if (_lstGroupItem.Count > 0)
        {
            int removeIdx = 0;
            for (int i = removeIdx; i < _lstGroupItem.Count; i++)
            {
                fcUIUtil.SetActive(_lstGroupItem[i], false);
            }
        }

        // itemCount indexes _lstGroupItem across all groups: the special menu group takes index 0
        // when present, and each region group takes the next index.
        int itemCount = 0;
        for (int i = 0; i < _list_group_type.Count; i++)
        {
            var _group_type = _list_group_type[i];

            List<fcUI_RewardPlaceInfo> groupTarget = null;
            // A group type with no entries in the dictionary produces no group item.
            if(_targetData.TryGetValue(_group_type, out groupTarget) == false)
            {
                if (_lstGroupItem.Count > i)
                {
                    fcUIUtil.SetActive(_lstGroupItem[i], false);
                }

                continue;
            }

            fcUI_RewardPlaceGroupItem groupItem = null;

            if (_group_type == fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.NormalStage)
            {
                for(int j = 0; j < _continent_place_group_list.Count; j++)
                {
                    foreach (var regionKey in _continent_place_group_list [ j ]._region_sortorder)
                    {
                        List<fcUI_RewardPlaceInfo> groupTarget_normalstage = null;
                        if(_continent_place_group_list [ j ]._group_list.TryGetValue(regionKey, out groupTarget_normalstage) == false)
                            continue;

                        if (!_GetGroupItem(itemCount, out groupItem))
                            continue;

                        groupItem.SetData(_group_type, groupTarget_normalstage, _select_difficulty);
                        // The fold state follows the region key, so a region that was open before
                        // the rebuild stays open even if it now sits in another group item.
                        groupItem.SetContentFold(fold_stageRegionKey.Contains(regionKey));
                        // Input stays blocked until UpdateContentObjectSize has placed the groups
                        // and turned it back on.
                        groupItem.canvasGroup.blocksRaycasts = false;
                        itemCount++;
                    }
                }
            }
            else
            {
                if (!_GetGroupItem(itemCount, out groupItem))
                    continue;

                groupItem.SetData(_group_type, groupTarget, _select_difficulty);
                groupItem.SetContentFold(fold_groupType.Contains(_group_type));
                groupItem.canvasGroup.blocksRaycasts = false;
                itemCount++;
            }
        }

        _UpdateContentSize();
    }
    
    #region force set position
    /// <summary>
    /// Stacks every group item from the top down. Each item is placed at minus the height
    /// accumulated so far, and that height grows by GetHeight times pivot y. With pivot y 1, groups
    /// 50 and 120 high sit at 0 and -50, and the content becomes 170 high plus the margin.
    /// </summary>
    public override void UpdateContentObjectSize()
    {
        if (content == null)
            return;

        Vector2 calcContentSize = _defaultContentSize;
        float contentHeight = 0f;
        Vector3 offsetPos = Vector3.zero;

        foreach (fcUI_RewardPlaceGroupItem child in _lstGroupItem)
        {
            child.canvasGroup.alpha = 1f;
            child.canvasGroup.blocksRaycasts = true;

            offsetPos.y = -contentHeight;
            child.rectTransform.anchoredPosition3D = offsetPos;
            contentHeight += child.GetHeight() * child.rectTransform.pivot.y;
            // Width grows to the right edge of the widest group, taken as its x position plus half
            // its width, but never shrinks below the default content size.
            calcContentSize.x = Mathf.Max(calcContentSize.x, (child.rectTransform.anchoredPosition.x + (child.rectTransform.rect.width * 0.5f)));
            calcContentSize.y = Mathf.Max(calcContentSize.y, contentHeight);

        }

        if (content.transform.childCount > 0)
        {
            calcContentSize.y += _contentMarginHeight;
        }

        // save current content scroll
        float size = contentScroll;

        content.sizeDelta = calcContentSize;

        // reset prev contentscroll
        contentScroll = size;
    }
    #endregion
    #endregion

    #region Event Handler Methods
    /// <summary>
    /// group item update fold ui event handler
    /// </summary>
    /// <param name="obj">param is fold status, not need to compare from group item info</param>
    void _OnHandle_UpdateGroupItemFold(object obj)
    {
        // Handler registered by _GetGroupItem on the fold event of each group item.
        StopCoroutine("_UpdateContentSize");
        StartCoroutine("_UpdateContentSize");
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Returns the group item at index count, reusing an existing one or creating one under the
    /// content. It fails only when the prefab cannot be loaded, even when an existing item could be
    /// reused.
    /// </summary>
    bool _GetGroupItem(int count, out fcUI_RewardPlaceGroupItem target)
    {
        GameObject goItemPrefab = fcResourceManager.LoadPrefab(AssetName.Prefab.REWARDPLACE_GROUPITEM, fcE_Preload_Type.None, true);
        if (goItemPrefab == null)
        {
            target = null;
            return false;
        }

        if (count < _lstGroupItem.Count)
        {
            target = _lstGroupItem[count];
        }
        else
        {
            GameObject goNew = null;
            fcUIUtil.CreateUIInstanceObject(out goNew, goItemPrefab, content.gameObject);

            var newComponent = goNew.GetComponent<fcUI_RewardPlaceGroupItem>();
            // New groups report fold toggles to this list and stay transparent until the next
            // layout pass.
            newComponent.onlistener_UpdateFold.AddListener(_OnHandle_UpdateGroupItemFold);
            newComponent.canvasGroup.alpha = 0f;
            _lstGroupItem.Add(newComponent);

            target = newComponent;
        }
        // Turns reused items back on, since _RefreshGroupItemList hid them all beforehand.
        fcUIUtil.SetActive(target, true);

        return target != null;
    }
    #endregion

    #region Sort Info
    //지역정보정렬 [대륙, 지역, 아이템]
    class PlaceGroupInfo
    {
        /// <summary>
        /// One continent: _region_sortorder holds the display order of its region keys, and
        /// _group_list maps each key to that region's entries.
        /// </summary>
        public int _continent = 0;
        public List<int> _region_sortorder = new List<int>();
        public Dictionary<int, List<fcUI_RewardPlaceInfo>> _group_list = new Dictionary<int, List<fcUI_RewardPlaceInfo>>();
    }
    #endregion
}
