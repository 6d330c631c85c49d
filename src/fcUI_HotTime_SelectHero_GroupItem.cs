/*
 * Keeps a recycled grid of hot-time hero entries. RefreshItemList sorts the given heroes, stores
 * their numbers in display order and binds them to a pool of item views, creating views from the
 * prefab only when the pool is short. While scrolling, OnUpdateItem rebinds a recycled view to the
 * hero number at its new index and restores its highlight from LstSelectHeroNo. AutoSet clears
 * every selection and then auto-selects up to ten eligible visible entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
//===================================================
//파일 설명  : 핫타임_히어로 선택 스크롤 아이템 그룹
//===================================================
public class fcUI_HotTime_SelectHero_GroupItem : fcUI_ReuseGridLayoutGroup
{
    [SerializeField] private fcUI_ScrollRect _scroll;
    [SerializeField] string _itemName = AssetName.Prefab.HOTTIME_SELECT_HERO_ITEM;
    /// <summary>
    /// Item views in the order AddScrollItem received them; a view is matched to data by its index
    /// field, not by its place in this list.
    /// </summary>
    List<fcUI_HotTime_SelectHeroItem> _lstitem = new List<fcUI_HotTime_SelectHeroItem>();
    /// <summary>
    /// Hero numbers in sorted display order; a scroll index maps straight into this list.
    /// </summary>
    List<ulong> _lstHeroNo = new List<ulong>();
    /// <summary>
    /// Selected hero numbers; cleared by AutoSet and RefreshItemList, and read by OnUpdateItem to
    /// restore the highlight after recycling.
    /// </summary>
    List<ulong> _lstSelectHeroNo = new List<ulong>();
    public List<ulong> LstSelectHeroNo
    {
        get
        {
            return _lstSelectHeroNo;
        }
    }
    protected override void Awake()
    {
        base.Awake();
    }
    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);
        var heroItem = goChild.GetComponent<fcUI_HotTime_SelectHeroItem>();
        if(heroItem == null)
        {
            return;
        }
        _lstitem.Add(heroItem);
    }

    //일괄 선택
    public void AutoSet()
    {
        // Every view is deselected first, hidden ones included, so no highlight survives the
        // reset.
        foreach(var heroItem in _lstitem)
        {
            heroItem.UpdateSelectStatus(false);
        }
        _lstSelectHeroNo.Clear();

        int Idx = 0;
        foreach (var heroItem in _lstitem)
        {            
            //활성화 안된에는 스킵
            if (!heroItem.gameObject.activeInHierarchy)
            {
                continue;
            }

            //스타트 기어등록된 히어로는 스킵
            if(fcSingleton<fcPlayerInfo>.Instance.p_LstStartGate_useHerokey.Contains((ushort)heroItem.hero_key))
            {
                continue;
            }
            heroItem.AutoSelect();
            Idx++;
            // Idx counts auto-selected heroes, so the loop stops after the tenth; with fewer
            // eligible views it simply runs out.
            if(Idx >= 10)
            {
                break;
            }
        }        
    }

    // 히어로 목록 초기화
    public void RefreshItemList(List<HeroInfo> lstHeroNo)
    {
        // Sorts the caller's list in place: higher grade first, then lower hero_key. Example:
        // (grade 3, key 5), (3, 2), (1, 1) ends as (3, 2), (3, 5), (1, 1).
        lstHeroNo.Sort
        (
            (HeroInfo x, HeroInfo y) =>
            {
                if (x.grade > y.grade)
                {
                    return -1;
                }
                else if (x.grade < y.grade)
                {
                    return 1;
                }
                else if (x.hero_key > y.hero_key)
                {
                    return 1;
                }
                else if (x.hero_key < y.hero_key)
                {
                    return -1;
                }
                return 0;
            }
        );

        var goitemPrefab = fcResourceManager.LoadPrefab(_itemName, fcE_Preload_Type.None);
        _lstHeroNo.Clear();
        _lstSelectHeroNo.Clear();
        for (int i = 0; i < lstHeroNo.Count; i++)
        {
            _lstHeroNo.Add(lstHeroNo[i].hero_no);
        }

        InitScrollItem(_lstHeroNo.Count);

        // First data index to bind, taken from the base scroll state and never below zero; e.g.
        // currentItemNo 12 with 8 children starts at 4.
        int iCurrentIndex = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        int iCount = (_lstHeroNo.Count > instantiateItemCount) ? instantiateItemCount : _lstHeroNo.Count;
        fcUI_HotTime_SelectHeroItem heroitem = null;
        for (int i = 0; i < iCount; i++)
        {
            // Existing views are reused by finding the one whose index matches; if none matches,
            // heroitem is null and nothing is bound, so iCurrentIndex does not move on this pass.
            if (i < _lstitem.Count)
            {
                heroitem = _lstitem.Find(item => item.index == iCurrentIndex);
            }
            else
            {
                GameObject goitem = GameObject.Instantiate(goitemPrefab);
                heroitem = goitem.GetComponent<fcUI_HotTime_SelectHeroItem>();
                heroitem.FindCanvasRenderer();
                AddScrollItem(goitem);
            }
            if (heroitem != null)
            {
                // Views past the end of the hero list are hidden instead of bound.
                heroitem.gameObject.SetActive(_lstHeroNo.Count > iCurrentIndex);
                if (heroitem.IsActiveSelf)
                {
                    heroitem.SetData(_lstHeroNo[iCurrentIndex]);
                    heroitem.UpdateSelectStatus(false);
                    iCurrentIndex++;
                }
            }

        }
        // Panel size follows the full hero count rather than the number of views, so the scroll
        // range covers every hero.
        _UpdatePanelSize(_lstHeroNo.Count);
        _scroll.UpdateContentObjectSize();
    }
    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

        // Rebinds a recycled view to the hero at its new index and sets its highlight from whether
        // that hero is in the selection list.
        if (obj.IsActiveSelf)
        {
            if (_lstHeroNo.Count > index)
            {
                obj.UpdateItem(_lstHeroNo[index]);
            }

            if (_lstHeroNo.Count > index)
            {
                var heroitem = _lstitem.Find(item => item.index == index);
                if (heroitem != null)
                {
                    heroitem.UpdateSelectStatus(_lstSelectHeroNo.Contains(heroitem.hero_no));
                }
            }
        }
    }
}
