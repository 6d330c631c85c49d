/*
 * A recycled grid that lists owned heroes as deck cards. RefreshHeroInfoOwned restarts a coroutine
 * that sorts the heroes, stores their keys in sorted order and sizes the scroll for the full
 * count. It then fills up to instantiateItemCount cells, reusing existing cards or instantiating
 * the deck item prefab, and waits a frame per row of new cards unless preloading. When the base
 * grid recycles a cell, OnUpdateItem gives it the hero key stored at that data index.
 * AddScrollItem and DetachScrollItem keep the card component list in step with the base children,
 * and hide detached objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class fcUI_EventDungeonDeckScrollGroupItem : fcUI_ReuseGridLayoutGroup
{
    private fcUI_ScrollRect _scroll_rect;
    /// <summary>
    /// Kept so a new refresh can stop one that is still running before starting over.
    /// </summary>
    private Coroutine Refresh_Co = null;
    /// <summary>
    /// Data index of the next cell to fill during a refresh.
    /// </summary>
    private int startIndex = 0;
    private string _heroDragItemName = AssetName.Prefab.EVENT_DUNGEON_DECKSETTING_ITEM;
    private List<fcUI_HeroItemBase> _lstHeroDragInfo = new List<fcUI_HeroItemBase>();
    private Dictionary<fcE_HERO_CLASS, int> _dicClassSortPriority = new Dictionary<fcE_HERO_CLASS, int>();
    private List<ulong> _lstScrollHeroInfo = new List<ulong>();
    /// <summary>
    /// Hero keys in sorted order, looked up by data index in OnUpdateItem.
    /// </summary>
    private List<int> _lstScrollHeroData = new List<int>();
    public List<fcUI_HeroItemBase> p_lstHeroDragInfo
    {
        get
        {
            return this._lstHeroDragInfo;
        }
    }
    protected override void Awake()
    {
        base.Awake();
        this._dicClassSortPriority.Add(fcE_HERO_CLASS.Defender, 0);
        this._dicClassSortPriority.Add(fcE_HERO_CLASS.MeleeAttacker, 1);
        this._dicClassSortPriority.Add(fcE_HERO_CLASS.MeleeHybrider, 2);
        this._dicClassSortPriority.Add(fcE_HERO_CLASS.RangeAttacker, 3);
        this._dicClassSortPriority.Add(fcE_HERO_CLASS.RangeHybrider, 4);
        this._dicClassSortPriority.Add(fcE_HERO_CLASS.Supporter, 5);
    }
    public override void AddScrollItem(GameObject goChild)
    {
        // Since Prefab has active off, turn it on
        goChild.SetActive(true);

        // Unhide child(hideFlags were hidden while disconnecting parent-child relationships)
        goChild.hideFlags = HideFlags.None;
        // Reset so the grid's later anchoredPosition places the item from a known state.
        goChild.transform.position = Vector3.zero;
        goChild.transform.localScale = Vector3.one;

        // Register content child as scroll item
        base.AddScrollItem(goChild);

        // Save Component
        var i_heroDragInfo = goChild.GetComponent<fcUI_HeroItemBase>();
        // If the object has no card component, one is added, so every registered child has an
        // entry in _lstHeroDragInfo.
        if(i_heroDragInfo == null)
        {
            i_heroDragInfo = fcUIUtil.CreateComponent<fcUI_HeroItemBase>(goChild);
        }
        this._lstHeroDragInfo.Add(i_heroDragInfo);
    }
    /// <summary>
    /// Matches the object by the instance IDs of its RectTransform and its card component, then
    /// removes both entries.
    /// </summary>
    public override void DetachScrollItem(GameObject goChild)
    {
        var i_scrollItem = this._lstChildren.Find(child =>
        {
            return child.GetInstanceID() == goChild.GetComponent<RectTransform>().GetInstanceID();
        });

        var i_heroDragInfo = this._lstHeroDragInfo.Find(child =>
        {
            return child.GetInstanceID() == goChild.GetComponent<fcUI_HeroItemBase>().GetInstanceID();
        });

        this._lstHeroDragInfo.Remove(i_heroDragInfo);
        this._lstChildren.Remove(i_scrollItem);

        goChild.transform.SetParent(null);
        // The object stays inactive and hidden outside any parent until AddScrollItem clears these
        // flags again.
        goChild.hideFlags = HideFlags.HideInHierarchy;
        goChild.SetActive(false);
    }
    public void RefreshHeroInfoOwned(List<HeroInfo> lstHero, fcUI_ScrollRect scroll_rect, bool reverse = false, bool isPreload = false)
    {
        // Stopping the old coroutine keeps two refreshes from filling the same cells at once.
        if(this.Refresh_Co != null)
        {
            this.StopCoroutine(this.Refresh_Co);
        }
        this.Refresh_Co = this.StartCoroutine(this.RefreshHeroInfoOwned_Co(lstHero, scroll_rect, reverse, isPreload));
    }
    private IEnumerator RefreshHeroInfoOwned_Co(List<HeroInfo> lstHero, fcUI_ScrollRect scroll_rect, bool reverse, bool isPreload)
    {
        this._scroll_rect = scroll_rect;

        // Arrange by level-> grade-> hero value-> card acquisition quantity-> hero number. Do not filter. (Because it may be used for other content in the future)
        lstHero.Sort((HeroInfo x, HeroInfo y) =>
        {
            var i_x = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(x.hero_key, fcE_DATAINFO_TYPE.Hero);
            var i_y = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(y.hero_key, fcE_DATAINFO_TYPE.Hero);
            // When data is missing for either hero, the pair compares as equal and keeps no set
            // order.
            if(i_x == null || i_y == null)
            {
                return 0;
            }

            // level sort
            if (x.level > y.level)
			{
				return -1;
			}
			else if (x.level < y.level)
			{
				return 1;
			}

			// Reach sort
			if (x.grade > y.grade)
			{
				return -1;
			}
			else if (x.grade < y.grade)
			{
				return 1;
			}

			// tier sort
			if (i_x._heroRarity > i_y._heroRarity)
			{
				return -1;
			}
			else if (i_x._heroRarity < i_y._heroRarity)
			{
				return 1;
			}

			// Number of cards acquired
			if (x.card_cnt > y.card_cnt)
			{
				return -1;
			}
			else if (x.card_cnt < y.card_cnt)
			{
				return 1;
			}

            // index sort
			if (x.hero_key > y.hero_key)
			{
				return -1;
			}
			if (x.hero_key < y.hero_key)
			{
				return 1;
			}

			return 0;
        });

        // Reverse the order
        if(reverse == true)
        {
            // Reversing gives ascending order on the same keys.
            lstHero.Reverse();
        }
        
        this._lstScrollHeroInfo.Clear();
        this._lstScrollHeroData.Clear();

        // The key lists were already cleared, so if loading fails, OnUpdateItem finds no data and
        // leaves the cells as they are.
        GameObject goHeroDragInfoPrefab = fcResourceManager.LoadPrefab(this._heroDragItemName, fcE_Preload_Type.None, true);
        if(goHeroDragInfoPrefab == null)
        {
            yield break;
        }
        
        for(int i = 0; i < lstHero.Count; i++)
        {
            // Register data
            this._lstScrollHeroInfo.Add(lstHero[i].hero_no);
            this._lstScrollHeroData.Add((int)lstHero[i].hero_key);
        }

        // Total item count
        this.InitScrollItem(lstHero.Count);

        // With currentItemNo 20 and 12 children, filling starts at data index 8; with
        // currentItemNo 5, it starts at 0.
        this.startIndex = Mathf.Max(this.currentItemNo - this.lstChildren.Count, 0);
        // Never more cells than the grid creates, and never more than there are heroes.
        int count = (lstHero.Count > this.instantiateItemCount) ? this.instantiateItemCount : lstHero.Count;

        bool isNewItem = false;
        for(int i = 0; i < count; i++)
        {
            fcUI_HeroItemBase i_heroDragInfo = null;
            // An existing card is found by its index. If none matches, this pass fills nothing and
            // startIndex does not advance.
            if(i < this._lstHeroDragInfo.Count)
            {
                i_heroDragInfo = this._lstHeroDragInfo.Find(item => {
                    return item.index == this.startIndex;
                });
            }
            else
            {
                isNewItem = true;

                var i_goItem = GameObject.Instantiate(goHeroDragInfoPrefab);
                this.AddScrollItem(i_goItem);
                
                i_heroDragInfo = i_goItem.GetComponent<fcUI_HeroItemBase>();
                i_heroDragInfo.AttachDragHandler();
            }

            // Update
            if(i_heroDragInfo)
            {
                // A cell stays active only while startIndex still points inside the hero list.
                fcUIUtil.SetActive(i_heroDragInfo ,(lstHero.Count > this.startIndex));
                if(i_heroDragInfo.IsActiveSelf == true)
                {
                    // Initialization status setting
                    i_heroDragInfo.UpdateSelectStatus(false);

                    i_heroDragInfo.p_InstantiateItemCountMax = count;
                    // The first ten data indexes load synchronously, and later ones load
                    // asynchronously.
                    i_heroDragInfo.SetData((int)lstHero[this.startIndex].hero_key, false, (this.startIndex >= 10));
                    i_heroDragInfo.SetEffect();
                    i_heroDragInfo.AttachDragHandler();

                    // Prevent FS
                    if(isNewItem == true)
                    {
                        // Wait for the loading to be completed. Otherwise, FPS drop cannot be prevented
                        // In the case of Preload, wait until the preload is completed before calling this function. Because the prefab has already been loaded
                        if(isPreload == false)
                        {
                            // Yields once per row: with _constrainCount 4, new cards wait a frame
                            // at i = 0, 4 and 8.
                            if(i % this._constrainCount == 0)
                            {
                                yield return null;
                            }
                        }
                    }
                    // Position comes from the data index, not the loop index, so filling can start
                    // mid-list.
                    i_heroDragInfo.rectTransform.anchoredPosition = this.CalcItemPosition(this.startIndex, true);

                    this.startIndex++;
                }
            }
        }

        // Panel size covers every hero, not just the cells that exist.
        this._UpdatePanelSize(lstHero.Count);
    }
    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        // Force return due to first call due to Active: true
        base.OnUpdateItem(index, obj);
        
        // Update
        if(obj.IsActiveSelf == true)
        {
            // Indexes past the stored keys leave the cell as it was.
            if(this._lstScrollHeroData.Count > index)
            {
                obj.UpdateItem((ulong)this._lstScrollHeroData[index]);
            }
        }
    }
}
