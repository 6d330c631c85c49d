/*
 * Displays a list of heroes in a reusable scrolling grid and keeps a small pool of item views that
 * are rebound as the grid scrolls. Each refresh method first stops any refresh coroutine still
 * running, then sorts the given list. It records each hero's number and key in lists that match
 * the sorted scroll positions. It then binds the visible window of views, or instantiates the
 * missing ones, and finally resizes the panel. OnUpdateItem uses those recorded lists to rebind
 * recycled views, and the Prev/Next lookups step through the same recorded order. An optional hero
 * setting menu is created in Awake and starts out hidden.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 보유한 캐릭터 UI 표현 클래스.
/// </summary>
public class fcUI_HeroGroupItem : fcUI_ReuseGridLayoutGroup
{
    /// <summary>
    /// Parent for the hero setting menu; when it is left unassigned no menu is created, and
    /// Open/CloseSelectHeroMenu skip the parts that need it.
    /// </summary>
    [SerializeField] private RectTransform _rtHeroMenu = null;
    [SerializeField] private string _heroDragItemName = AssetName.Prefab.HERO_SETTING_ITEM;
    private fcUI_HeroSettingMenu _heroMenu = null;
    /// <summary>
    /// Holds one entry per view added through AddScrollItem, and DetachScrollItem removes it; the
    /// refresh coroutines find views here by their index.
    /// </summary>
    private List<fcUI_HeroItemBase> _lstHeroDragInfo = new List<fcUI_HeroItemBase>();
    
    /// <summary>
    /// Lower values sort earlier in the not-owned list; a class with no entry is given 7, which
    /// places it after every listed class.
    /// </summary>
    private Dictionary<fcE_HERO_CLASS, int> _dicClassSortPriority = new Dictionary<fcE_HERO_CLASS, int>();
    public string heroDragItemName { get { return _heroDragItemName; } set { _heroDragItemName = value; } }

    private bool _isUsingClickHoldPopupInfo = false;
    public bool isUsingClickHoldPopupInfo { get { return _isUsingClickHoldPopupInfo; } set { _isUsingClickHoldPopupInfo = value; } }
    private fcUI_ScrollRect _scroll_rect = null;
    /// <summary>
    /// Lets a new refresh stop the previous one first, so at most one refresh coroutine runs at a
    /// time.
    /// </summary>
    private Coroutine Refresh_Co;
    /// <summary>
    /// Next list position to bind during the owned refresh; the not-owned refresh uses its own
    /// local variable of the same name.
    /// </summary>
    private int startIndex;
    public List<fcUI_HeroItemBase> lstHeroDragInfo { get { return _lstHeroDragInfo; } }

    // 스크롤에 있는 영웅 key (중복되어 존재할 수 있다)
    private List<ulong> _lstScrollHeroInfo = new List<ulong>();
    // 스크롤에 있는 영웅 key (중복되어 존재할 수 있다)
    private List<int> _lstScrollHeroData = new List<int>();

    /// <summary>
    /// Selection flag for each scroll position, reset to false on every owned refresh and applied
    /// to the matching view in OnUpdateItem.
    /// </summary>
    private List<bool> _lstSelectedItem = new List<bool>();
    public List<bool> lstSelectedItem
    {
        get
        {
            return _lstSelectedItem;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Example: Defender (0) sorts ahead of Supporter (5) when rarities are equal.
        _dicClassSortPriority.Add(fcE_HERO_CLASS.Defender, 0);
        _dicClassSortPriority.Add(fcE_HERO_CLASS.MeleeAttacker, 1);
        _dicClassSortPriority.Add(fcE_HERO_CLASS.MeleeHybrider, 2);
        _dicClassSortPriority.Add(fcE_HERO_CLASS.RangeAttacker, 3);
        _dicClassSortPriority.Add(fcE_HERO_CLASS.RangeHybrider, 4);
        _dicClassSortPriority.Add(fcE_HERO_CLASS.Supporter, 5);

        if (_rtHeroMenu)
        {
            // The menu is anchored at the parent's top-left corner, so its anchoredPosition is
            // measured from that corner.
            var goSelectHeroMenu = fcResourceManager.LoadPrefabAndInstantiate("UI_HeroSettingMenu");
            _heroMenu = goSelectHeroMenu.GetComponent<fcUI_HeroSettingMenu>();
            _heroMenu.p_rtTransform.SetParent(_rtHeroMenu);
            _heroMenu.p_rtTransform.anchorMin = new Vector2(0, 1);
            _heroMenu.p_rtTransform.anchorMax = new Vector2(0, 1);
        }

        CloseSelectHeroMenu();
    }

    protected override void OnDestroy()
    {
        _lstHeroDragInfo = null;
        _lstScrollHeroInfo = null;
        _lstScrollHeroData = null;

        base.OnDestroy();
    }

    /// <summary>
    /// Undoes the hidden, inactive state that DetachScrollItem leaves behind, registers the object
    /// with the base grid, and adds a fcUI_HeroItemBase component if the object lacks one, so every
    /// tracked view has one.
    /// </summary>
    public override void AddScrollItem(GameObject goChild)
    {
        goChild.SetActive(true);
        goChild.hideFlags = HideFlags.None;
        goChild.transform.position = Vector3.zero;
        goChild.transform.localScale = Vector3.one;

        base.AddScrollItem(goChild);

        var heroDragInfo = goChild.GetComponent<fcUI_HeroItemBase>();
        if (heroDragInfo == null)
        {
            heroDragInfo = fcUIUtil.CreateComponent<fcUI_HeroItemBase>(goChild);
        }
        _lstHeroDragInfo.Add(heroDragInfo);
    }

    public override void DetachScrollItem(GameObject goChild)
    {
        // Both entries are matched by instance ID and removed, and the object is then unparented,
        // hidden from the hierarchy and deactivated.
        RectTransform findChild = _lstChildren.Find(child => child.GetInstanceID() == goChild.GetComponent<RectTransform>().GetInstanceID());
        fcUI_HeroItemBase findHeroUI = _lstHeroDragInfo.Find(child => child.GetInstanceID() == goChild.GetComponent<fcUI_HeroItemBase>().GetInstanceID());
        _lstHeroDragInfo.Remove(findHeroUI);
        _lstChildren.Remove(findChild);

        goChild.transform.SetParent(null);
        goChild.hideFlags = HideFlags.HideInHierarchy;
        goChild.SetActive(false);
    }

    public void RefreshHeroInfoOwned(List<HeroInfo> lstHero, fcUI_Define.UI_HeroGroupItem.OwnedType ownedType, fcUI_ScrollRect scroll_rect, bool reverse = false,bool isPreload =false)
    {
        if (Refresh_Co != null)
        {
            StopCoroutine(Refresh_Co);
        }
        // StartCoroutine cannot run on an inactive object, so an inactive grid returns here after
        // the previous refresh has already been stopped.
        if (!gameObject.activeInHierarchy)
            return;

        Refresh_Co = StartCoroutine(RefreshHeroInfoOwned_Co(lstHero, ownedType, scroll_rect, reverse, isPreload));
    }

    /// <summary>
    /// Rebinds only the first view whose hero_no matches, using fresh player data; heroes not bound
    /// to a view are left as they are.
    /// </summary>
    public void UpdateHeroItem(ulong hero_no)
    {        
        for (int i = 0; i < _lstHeroDragInfo.Count; i++)
        {
            if (_lstHeroDragInfo[i] != null && _lstHeroDragInfo[i].hero_no == hero_no)
            {
                _lstHeroDragInfo[i].SetData(fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no), true);
                break;
            }
        }
    }

    private IEnumerator RefreshHeroInfoOwned_Co(List<HeroInfo> lstHero, fcUI_Define.UI_HeroGroupItem.OwnedType ownedType, fcUI_ScrollRect scroll_rect, bool reverse ,bool isPreload =false)
    {
        _scroll_rect = scroll_rect;

        // 레벨, 등급, 숫자 순으로 정렬
        lstHero.Sort((x, y) =>
        {
            fcDataInfoHero dataX = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(x.hero_key, fcE_DATAINFO_TYPE.Hero);
            fcDataInfoHero dataY = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(y.hero_key, fcE_DATAINFO_TYPE.Hero);
            if (dataX == null || dataY == null) return 0;
            if (ownedType == fcUI_Define.UI_HeroGroupItem.OwnedType.BreakHero)
            {
                bool isSelectedX = fcSingleton<fcPlayerInfo>.Instance.IsSelectedHeroDeck(x.hero_no);
                bool isSelectedY = fcSingleton<fcPlayerInfo>.Instance.IsSelectedHeroDeck(y.hero_no);

                if (isSelectedX && !isSelectedY)
                    return -1;
                else if (!isSelectedX && isSelectedY)
                    return 1;
            }

            if (x.level > y.level)
                return -1;
            else if (x.level < y.level)
                return 1;

            if (x.grade > y.grade)
                return -1;
            else if (x.grade < y.grade)
                return 1;

            if (dataX._heroRarity > dataY._heroRarity)
                return -1;
            else if (dataX._heroRarity < dataY._heroRarity)
                return 1;

            if (x.card_cnt > y.card_cnt)
                return -1;
            else if (x.card_cnt < y.card_cnt)
                return 1;

            if (x.hero_key > y.hero_key)
                return -1;
            else if (x.hero_key < y.hero_key)
                return 1;
            else
                return 0;
        });

        // Reversing flips the whole order, so deck heroes move to the end in BreakHero mode.
        if (reverse)
            lstHero.Reverse();

        // The three lists are rebuilt so they line up index by index with the sorted hero list.
        _lstScrollHeroInfo.Clear();
        _lstScrollHeroData.Clear();
        _lstSelectedItem.Clear();

        var goHeroDragInfoPrefab = fcResourceManager.LoadPrefab(_heroDragItemName);
        // When the prefab is missing the coroutine ends here, leaving the recorded lists empty and
        // the views unchanged.
        if (goHeroDragInfoPrefab == null)
            yield break;

        for (int i = 0; i < lstHero.Count; i++)
        {
            _lstScrollHeroInfo.Add(lstHero[i].hero_no);
            _lstScrollHeroData.Add((int)lstHero[i].hero_key);
            _lstSelectedItem.Add(false);
        }
        InitScrollItem(lstHero.Count);

        // First list position shown by the pooled views. Example: with currentItemNo 24 and 12
        // views it starts at 12; it is never below 0.
        startIndex = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        // Binds at most instantiateItemCount views, or fewer when the list is shorter.
        var count = lstHero.Count > instantiateItemCount ? instantiateItemCount : lstHero.Count;
        bool isNewItem = false;

        for (int i = 0; i < count; i++)
        {
            fcUI_HeroItemBase heroDragInfo = default(fcUI_HeroItemBase);
            // While enough views exist, the view whose index equals startIndex is reused; after
            // that, new views are instantiated from the prefab.
            if (i < _lstHeroDragInfo.Count)
            {
                heroDragInfo = _lstHeroDragInfo.Find(item => item.index == startIndex);
            }
            else
            {
                isNewItem = true;
                var goHeroDragInfo = Instantiate(goHeroDragInfoPrefab);
                AddScrollItem(goHeroDragInfo);
                heroDragInfo = goHeroDragInfo.GetComponent<fcUI_HeroItemBase>();
            }

            if (heroDragInfo)
            {
                // A view stays visible only while startIndex still points inside the list.
                fcUIUtil.SetActive(heroDragInfo, lstHero.Count > startIndex);
                if (heroDragInfo.IsActiveSelf)
                {
                    heroDragInfo.UpdateSelectStatus(false);
                    heroDragInfo.p_InstantiateItemCountMax = count;
                    heroDragInfo.SetData((int)lstHero[startIndex].hero_key,false,startIndex >=10);
                    heroDragInfo.SetEffect(true);

                    if (ownedType == fcUI_Define.UI_HeroGroupItem.OwnedType.Owned)
                    {
                        heroDragInfo.AttachDragHandler();
                    }

                    // Waits one frame at the start of each row of new views to spread the
                    // instantiation over several frames. Example: with _constrainCount 4 it waits
                    // at i = 0, 4 and 8. Preloading skips these waits.
                    if (isNewItem && !isPreload&& (i % _constrainCount == 0))
                        yield return null;

                    // Position is taken from the list position, and startIndex advances only for
                    // views that were shown.
                    heroDragInfo.rectTransform.anchoredPosition = CalcItemPosition(startIndex);
                    startIndex++;
                }
            }
        }

        // Sizes the content panel for the full list, not just the bound views.
        _UpdatePanelSize(lstHero.Count);
    }

    public void RefreshHeroInfoNotOwned(List<fcDataInfoCharacterBase> lstCharacter, int[] filter_rarity, bool isUpdatePosition, fcUI_ScrollRect scroll_rect, bool isPreload = false)
    {
        if (Refresh_Co != null)
        {
            StopCoroutine(Refresh_Co);
        }
        if (!gameObject.activeInHierarchy)
            return;

        Refresh_Co = StartCoroutine(RefreshHeroInfoNotOwned_Co(lstCharacter, filter_rarity,isUpdatePosition, scroll_rect , isPreload));
    }

    IEnumerator RefreshHeroInfoNotOwned_Co(List<fcDataInfoCharacterBase> lstCharacter, int[] filter_rarity, bool isUpdatePosition, fcUI_ScrollRect scroll_rect ,bool isPreload)
    {
        _scroll_rect = scroll_rect;
        var goHeroDragInfoPrefab = fcResourceManager.LoadPrefab(_heroDragItemName);
        if (!goHeroDragInfoPrefab)
            yield break;

        // With fewer characters than views, views from the last character's slot onward are hidden
        // first; the loop below shows again any view it binds.
        if (lstCharacter.Count < _lstChildren.Count)
        {
            var from = lstCharacter.Count > 0 ? lstCharacter.Count - 1 : 0;
            for (int i = from; i < _lstChildren.Count; i++)
            {
                _lstChildren[i].gameObject.SetActive(false);
            }
        }

        // Sorts by rarity descending, then by class priority ascending, then by key descending.
        lstCharacter.Sort((x, y) =>
        {
            if (x._heroRarity > y._heroRarity)
                return -1;
            else if (x._heroRarity < y._heroRarity)
                return 1;

            int classX = _dicClassSortPriority.ContainsKey(x._heroClass) ? _dicClassSortPriority[x._heroClass] : 7;
            int classY = _dicClassSortPriority.ContainsKey(y._heroClass) ? _dicClassSortPriority[y._heroClass] : 7;
            if (classX < classY)
                return -1;
            else if (classX > classY)
                return 1;

            if (x._key > y._key)
                return -1;
            else if (x._key < y._key)
                return 1;
            else
                return 0;
        });

        // Only the key list is rebuilt here; _lstScrollHeroInfo and _lstSelectedItem keep their
        // values from the last owned refresh, and GetHeroCount and FindPrev/NextHeroInfo read from
        // those.
        _lstScrollHeroData.Clear();
        // Sets the base item count directly instead of going through InitScrollItem as the owned
        // refresh does.
        maxCount = lstCharacter.Count;
        for (int i = 0; i < lstCharacter.Count; i++)
        {
            _lstScrollHeroData.Add(lstCharacter[i]._key);
        }

        var startIndex = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        var count = lstCharacter.Count > instantiateItemCount ? instantiateItemCount : lstCharacter.Count;
        bool isNew = false;
        for (int i = 0; i < count; i++)
        {
            fcUI_HeroItemBase heroDragInfo = default(fcUI_HeroItemBase);
            if (i < _lstHeroDragInfo.Count)
            {
                heroDragInfo = _lstHeroDragInfo.Find(item => item.index == startIndex);
            }
            else
            {
                var goHeroDragInfo = Instantiate(goHeroDragInfoPrefab);
                AddScrollItem(goHeroDragInfo);
                heroDragInfo = goHeroDragInfo.GetComponent<fcUI_HeroItemBase>();
                isNew = true;
            }

            if (heroDragInfo != null)
            {
                heroDragInfo.gameObject.SetActive(lstCharacter.Count > startIndex);
                if (heroDragInfo.IsActiveSelf)
                {
                    heroDragInfo.SetData(lstCharacter[startIndex]._key, true, true);
                    if (isNew && !isPreload && (i % _constrainCount == 0))
                        yield return null;

                }

                // Unlike the owned path, a view is positioned and startIndex advances even when
                // the view has been hidden.
                heroDragInfo.rectTransform.anchoredPosition = CalcItemPosition(startIndex);
                startIndex++;
            }
        }
        _UpdatePanelSize(lstCharacter.Count);
    }

    /// <summary>
    /// Only stops a running refresh; it binds nothing.
    /// </summary>
    public void RefreshHeroInfoDefenseBattleDeck(bool isUpdatePosition, fcUI_ScrollRect scroll_rect)
    {
        if(Refresh_Co != null)
        {
            StopCoroutine(Refresh_Co);
        }
    }

    public void OpenSelectHeroMenu(fcUI_HeroSettingItem heroSettingItem, int sortingorder)
    {
        if (_rtHeroMenu)
        {
            // The menu parent copies the content's size and position so the menu lines up with the
            // scrolled items.
            _rtHeroMenu.sizeDelta = contentTransform.sizeDelta;
            _rtHeroMenu.anchoredPosition3D = contentTransform.anchoredPosition3D;
            fcUIUtil.SetActive(_rtHeroMenu.gameObject, true);
        }

        if (_heroMenu)
            _heroMenu.OpenMenu(heroSettingItem, sortingorder);
    }

    public void CloseSelectHeroMenu()
    {
        if (_rtHeroMenu)
            fcUIUtil.SetActive(_rtHeroMenu.gameObject, false);
    }

    /// <summary>
    /// Searches only the pooled views, so it returns null for a hero that is not currently bound.
    /// </summary>
    public fcUI_HeroItemBase FindHeroDragInfoByHeroNo(ulong hero_no)
    {
        return _lstHeroDragInfo.Find(child => child.hero_no == hero_no);
    }

    /// <summary>
    /// Returns null when fewer than two heroes are recorded, when hero_no is missing, or when it is
    /// first; with duplicates the first match is used.
    /// </summary>
    public HeroInfo FindPrevHeroInfo(ulong hero_no)
    {
        if (_lstScrollHeroInfo.Count <= 1)
            return null;

        for (int i = 0; i < _lstScrollHeroInfo.Count; i++)
        {
            if (_lstScrollHeroInfo[i] == hero_no)
            {
                if (i > 0)
                    return fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_lstScrollHeroInfo[i - 1]);
                break;
            }
        }

        return null;
    }

    /// <summary>
    /// Same rules as FindPrevHeroInfo, returning null for the last entry instead of the first.
    /// </summary>
    public HeroInfo FindNextHeroInfo(ulong hero_no)
    {
        if (_lstScrollHeroInfo.Count <= 1)
            return null;

        for (int i = 0; i < _lstScrollHeroInfo.Count; i++)
        {
            if (_lstScrollHeroInfo[i] == hero_no)
            {
                if (i < _lstScrollHeroInfo.Count - 1)
                    return fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_lstScrollHeroInfo[i + 1]);
                break;
            }
        }

        return null;
    }

    /// <summary>
    /// Key-based version of FindPrevHeroInfo, reading the list that both refresh paths fill.
    /// </summary>
    public fcDataInfoCharacterBase FindPrevHeroData(int hero_key)
    {
        if (_lstScrollHeroData.Count <= 1)
            return null;

        for (int i = 0; i < _lstScrollHeroData.Count; i++)
        {
            if (_lstScrollHeroData[i] == hero_key)
            {
                if (i > 0)
                    return fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacterBase>(_lstScrollHeroData[i - 1], fcE_DATAINFO_TYPE.Hero);
                break;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the data for the key after the first match; returns null for the last entry or when
    /// the key is missing.
    /// </summary>
    public fcDataInfoCharacterBase FindNextHeroData(int hero_key)
    {
        if (_lstScrollHeroData.Count <= 1)
            return null;

        for (int i = 0; i < _lstScrollHeroData.Count; i++)
        {
            if (_lstScrollHeroData[i] == hero_key)
            {
                if (i < _lstScrollHeroData.Count - 1)
                    return fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacterBase>(_lstScrollHeroData[i + 1], fcE_DATAINFO_TYPE.Hero);
                break;
            }
        }

        return null;
    }

    public int FindHeroIndex(ulong hero_no)
    {
        // Returns -1 when the hero is not recorded.
        return _lstScrollHeroInfo.FindIndex(item => item == hero_no);
    }

    /// <summary>
    /// 영웅 카운트
    /// </summary>
    public int GetHeroCount()
    {
        return _lstScrollHeroInfo.Count;
    }

    /// <summary>
    /// Rebinds a recycled view after the base grid gives it a new index, using the key and
    /// selection flag recorded for that scroll position.
    /// </summary>
    public override void OnUpdateItem( int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

        if (obj.IsActiveSelf)
        {
            if (_lstScrollHeroData.Count > index)
            {
                // The recorded int key is widened to ulong for UpdateItem.
                obj.UpdateItem((ulong)_lstScrollHeroData[index]);
            }

            if (_lstSelectedItem.Count > index)
            {
                // The selection flag is applied to the pooled view whose index equals the scroll
                // position.
                var heroDragInfo = _lstHeroDragInfo.Find(item => item.index == index);
                if (heroDragInfo != null)
                {
                    heroDragInfo.UpdateSelectStatus(_lstSelectedItem[index]);
                }
            }
        }
    }
}
