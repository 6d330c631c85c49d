/*
 * Drives a recycled grid of inventory items with an item menu overlay. RefreshOwnedInventoryItem
 * restarts a coroutine that sorts the items, fills parallel lists of serial numbers and selection
 * flags, then binds pooled or newly created views, selecting index 0 and announcing it. While
 * scrolling, OnUpdateItem rebinds a view to the serial at its index and restores its highlight
 * from the flag list. OpenItemMenu and CloseItemMenu show and hide the overlay that covers the
 * content.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_InventoryGroupItem : fcUI_ReuseGridLayoutGroup
{
    /// <summary>
    /// 여기는 drag inventory을위한 스크롤
    /// </summary>
    

    [SerializeField] private RectTransform _rtItemMenu;
    /// <summary>
    /// Menu instance created in Awake under _rtItemMenu; stays null when _rtItemMenu is not set.
    /// </summary>
    private fcUI_ItemMenu _itemMenu;

    private string _dragResourceName = AssetName.Prefab.INVENTORY_ITEM;         // 드래그 인벤 아이템 프리팹 리소스

    private List<fcUI_InventoryItem> _lstItemDragInfo = new List<fcUI_InventoryItem>();        // 드래그 인벤 아이템 리스트
    private List<GameObject> _lstItemDragInfoPool = new List<GameObject>();                                           // 논리적 활성화 될 _lstItemDragInfo 풀

    fcUI_ScrollRect _scroll_rect;

    /// <summary>
    /// Running refresh coroutine, kept so a new refresh can stop one still in progress.
    /// </summary>
    Coroutine _refreshCoroutine;

    fcUI_ScrollItemActiveControl _item_active_control = new fcUI_ScrollItemActiveControl();

    /// <summary>
    /// 아이템 리스트 정보 및 셀렉 플래그
    /// </summary>
    List<ulong> _lstScrollItem = new List<ulong>();                                                               // 아이템정보
    /// <summary>
    /// Parallel to _lstScrollItem: entry i tells whether the item at scroll index i is selected.
    /// </summary>
    List<bool> _lstSelectedItem = new List<bool>();                                                              // 셀렉 정보

    public List<fcUI_InventoryItem> lstItemDragInfo { get { return _lstItemDragInfo; } }

    public int itemCount { get { return _lstItemDragInfo.Count; } }
    public List<bool> lstSelectedItem { get { return _lstSelectedItem; } }

    protected override void Awake()
    {
        base.Awake();

        if (_rtItemMenu)
        {
            var itemMenuObject = fcResourceManager.LoadPrefabAndInstantiate("UI_ItemMenu");
            _itemMenu = itemMenuObject.GetComponent<fcUI_ItemMenu>();
            _itemMenu.p_rtTransform.SetParent(_rtItemMenu);

            // Top-left anchors make the menu's position an offset from the top-left corner of
            // _rtItemMenu.
            _itemMenu.p_rtTransform.anchorMin = new Vector2(0, 1);
            _itemMenu.p_rtTransform.anchorMax = new Vector2(0, 1);
        }

        // The overlay starts hidden; OpenItemMenu shows it.
        fcUIUtil.SetActive(_rtItemMenu.gameObject, false);
    }
    protected override void OnDestroy()
    {
        _lstItemDragInfo = null;
        base.OnDestroy();
    }


    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);

        fcUI_InventoryItem item = goChild.GetComponent<fcUI_InventoryItem>();
        if (item == null) return;

        _lstItemDragInfo.Add(item);
    }

    // 스크롤 되지 않는 일반적인 방식의 inventory에는 사용하지 않음
    public override void DetachScrollItem(GameObject goChild)
    {
        // Child and view are matched by instance ID and removed from both lists, then the object
        // is unparented and deactivated.
        RectTransform child_rect = _lstChildren.Find(child => child.GetInstanceID() == goChild.GetComponent<RectTransform>().GetInstanceID());  // 자식이 되는 GameObject의 RectTransform
        fcUI_InventoryItem item = _lstItemDragInfo.Find(child => child.GetInstanceID() == goChild.GetComponent<fcUI_InventoryItem>().GetInstanceID());

        _lstItemDragInfo.Remove(item);
        _lstChildren.Remove(child_rect);

        goChild.transform.SetParent(null);
        goChild.SetActive(false);
    }

    // 보유한 인벤토리 정보에 맞는 아이템 목록 초기화 
    // 검색, 필터링에 결과에 따라 실시간적으로 갱신
    public void RefreshOwnedInventoryItem(List<ItemInfo> lstItemInfo, fcUI_ScrollRect scroll_rect)
    {
        // Stopping the previous run first means only one refresh writes the lists and views at a
        // time.
        if (_refreshCoroutine != null) StopCoroutine(_refreshCoroutine);
        _refreshCoroutine = StartCoroutine(RefreshOwnedInventoryItem_Co(lstItemInfo, scroll_rect));
    }


    IEnumerator RefreshOwnedInventoryItem_Co(List<ItemInfo> lstItemInfo, fcUI_ScrollRect scroll_rect)
    {
        _scroll_rect = scroll_rect;

        var goItemDragInfoPrefab = fcResourceManager.LoadPrefab(_dragResourceName, fcE_Preload_Type.None);

        // sorting : item_type순서로 항상 먼저 정렬
        lstItemInfo.Sort
        (
              (ItemInfo x, ItemInfo y) =>
              {
                  var item_data_x = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)x._key, fcE_DATAINFO_TYPE.Item);
                  var item_data_y = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)y._key, fcE_DATAINFO_TYPE.Item);

                  if(item_data_x == null || item_data_y == null)
                  {
                      return 0;
                  }

                  if (item_data_x._itemType > item_data_y._itemType)
                      return -1;
                  if (item_data_x._itemType < item_data_y._itemType)
                      return 1;
                  if (item_data_x._itemGrade > item_data_y._itemGrade)
                      return -1;
                  if (item_data_x._itemGrade < item_data_y._itemGrade)
                      return 1;
                  if (item_data_x._key < item_data_y._key)
                      return -1;
                  if (item_data_x._key > item_data_y._key)
                      return 1;

                  return 0;
              }
        );

        // Serial and selection lists are rebuilt together so they keep the same length and share
        // indexes.
        _lstScrollItem.Clear();
        _lstSelectedItem.Clear();

        for (int i = 0; i < lstItemInfo.Count; i++)
        {
            _lstScrollItem.Add(lstItemInfo[i]._serial_no);
            _lstSelectedItem.Add(false);
        }

        InitScrollItem(lstItemInfo.Count);       

        int iCurrentIndex = Mathf.Max(currentItemNo - lstChildren.Count, 0);       
        int iCount = (lstItemInfo.Count > instantiateItemCount) ? instantiateItemCount : lstItemInfo.Count;
        bool isNewItem = false;
        for (int i = 0; i < iCount; i++)
        {
            fcUI_InventoryItem itemDragInfo = null;
            if (i < _lstItemDragInfo.Count)
            {
                itemDragInfo = _lstItemDragInfo.Find(item => item.index == iCurrentIndex);

                // find index가 없을 시 LastIndex에서 index만 갱신
                if (itemDragInfo == null)
                {
                    itemDragInfo = _lstItemDragInfo.Find(item => item.index == GetLastIndexCurrentScroll());
                    itemDragInfo.index = iCurrentIndex;
                }
            }
            else
            {
                // New views are made only when the pool has fewer views than needed; the component
                // is added if the prefab lacks it.
                GameObject goitem = GameObject.Instantiate(goItemDragInfoPrefab);
                itemDragInfo = goitem.GetComponent<fcUI_InventoryItem>();

                if (itemDragInfo == null)
                {
                    itemDragInfo = goitem.AddComponent<fcUI_InventoryItem>();
                }

                itemDragInfo.FindCanvasRenderer();
                AddScrollItem(goitem);

                // Once set, isNewItem stays true for the rest of the pass, so later reused views
                // also take part in the frame spreading below.
                isNewItem = true;
            }

            if (itemDragInfo)
            {
                itemDragInfo.gameObject.SetActive(lstItemInfo.Count > iCurrentIndex);

                if (itemDragInfo.IsActiveSelf)
                {
                    itemDragInfo.SetData(lstItemInfo[iCurrentIndex]);

                    // Only the item at index 0 starts selected; its flag is written as well so
                    // OnUpdateItem restores the same highlight later.
                    bool isFirstSelect = iCurrentIndex == 0;
                    itemDragInfo.UpdateSelectStatus(isFirstSelect);
                    _lstSelectedItem[iCurrentIndex] = isFirstSelect;
                    if (isFirstSelect)
                    {
                        var syncSendInfo = new fcSyncSendInfo_Inventory_Click(fcE_SyncSpecific.Inventory_UpdateSelectedItemInfo, itemDragInfo);
                        fcSyncSendInfoExtend.Notify(syncSendInfo);   // 선택된 ItemInfo를 drag invetory UI로 알림
                    }

                    itemDragInfo.CloseMenu();

                    // After new views appear, the pass waits one frame every _constrainCount
                    // items; with 5 it yields at i = 0, 5, 10, spreading the work over frames.
                    if(isNewItem && (i % _constrainCount) == 0)
                    {
                        yield return null;
                    }

                    // Positioned after the possible yield, using the index the view now shows.
                    itemDragInfo.rectTransform.anchoredPosition = CalcItemPosition(iCurrentIndex);
                    iCurrentIndex++;
                }
            }
        }

        // Panel size uses the full item count so the scroll range covers every item.
        _UpdatePanelSize(lstItemInfo.Count);
    }

    /// <summary>
    /// 아이템 주머니 버튼
    /// </summary>
    public void OpenItemMenu(fcUI_InventoryItem item)
    {
        if (_rtItemMenu)
        {
            // The overlay copies the content's size and position so it lies over the scrolled
            // content.
            _rtItemMenu.sizeDelta = contentTransform.sizeDelta;
            _rtItemMenu.anchoredPosition3D = contentTransform.anchoredPosition3D;
        }

        fcUIUtil.SetActive(_rtItemMenu.gameObject, true);

        if (_itemMenu)
        {
            _itemMenu.OpenMenu(item);
        }
    }

    public void CloseItemMenu(fcUI_InventoryItem item)
    {
        // Hides the overlay and clears the item's menu flags; with a null item only the overlay is
        // hidden.
        fcUIUtil.SetActive(_rtItemMenu.gameObject, false);

        if (item)
        {
            item.CloseMenu();
        }
    }

    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

        // Rebinds a recycled view to the serial at its new index and restores its highlight from
        // _lstSelectedItem.
        if (obj.IsActiveSelf)
        {
            if (_lstScrollItem.Count > index)
            {
                obj.UpdateItem(_lstScrollItem[index]);

                fcUI_InventoryItem itembase = _lstItemDragInfo.Find(item => item.index == index);
                if (itembase != null)
                {
                    itembase.UpdateSelectStatus(_lstSelectedItem[index]);
                }
            }        
        }
    }
}
