/*
 * Lays out the experience item slots in a grid and keeps them in step with the item definitions
 * the player owns. RefreshExpItemList builds the ItemInfo list and reuses existing slots by index,
 * creating more from the prefab only when the list is longer. It hides the surplus slots and then
 * restarts the layout coroutine. AddScrollItem and DetachScrollItem keep _lstExpItem and the base
 * _lstChildren in step. Every slot gets SelestOff_ExpItemDragInfo as its select callback, so
 * selecting one slot clears every highlight before it shows its own.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_ExpItemGridLayout : fcUI_GridLayoutGroup 
{ 
    // Hero 경험치 정보.
    [SerializeField] string _dragResourceName = "UIH_ExpItem";
    /// <summary>
    /// Slots in creation order; list index i is reused for the item at index i on each refresh.
    /// </summary>
    List<fcUI_ExpItemDragInfo> _lstExpItem = new List<fcUI_ExpItemDragInfo>();

    //==========================================================================================
    //
    //===========================================================================================

    public string dragResourceName
    {
        set { _dragResourceName = value; }
        get { return _dragResourceName; }
    }

    //==========================================================================================
    //
    //===========================================================================================

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Drops the slot references after the base teardown.
        _lstExpItem.Clear();
    }

    //==========================================================================================
    //
    //===========================================================================================

    public override void AddScrollItem( GameObject goChild )
    {
        fcUI_ExpItemDragInfo expItem = goChild.GetComponent<fcUI_ExpItemDragInfo>();
        // Objects without the slot component are ignored and are not added to either list.
        if( expItem == null )
            return;

        _lstExpItem.Add( expItem );
        _lstChildren.Add( goChild.GetComponent< RectTransform >() );

        fcUIUtil.ChangeParent( goChild, _contentTransform.gameObject );
        // Clears any HideInHierarchy flag left by an earlier DetachScrollItem.
        goChild.hideFlags = 0;
        goChild.SetActive(true);
    }

    public override void DetachScrollItem( GameObject goChild )
    {
        // Both lookups match by instance ID, so the removed entries are this very object's
        // components.
        RectTransform rc = _lstChildren.Find(child => child.GetInstanceID() == goChild.GetComponent<RectTransform>().GetInstanceID());
        fcUI_ExpItemDragInfo expItem = _lstExpItem.Find(child => child.GetInstanceID() == goChild.GetComponent<fcUI_ExpItemDragInfo>().GetInstanceID());

        _lstExpItem.Remove( expItem );
        _lstChildren.Remove( rc );

        goChild.transform.SetParent(null);
        // Leaves the object unparented, hidden in the hierarchy and inactive; AddScrollItem can
        // bring it back.
        goChild.hideFlags = HideFlags.HideInHierarchy;
        goChild.SetActive(false);
    }

    //==========================================================================================
    //
    //===========================================================================================

    List<ItemInfo> GetExpPotionList(fcE_ITEM_TYPE expType)
    {
        List<fcDataInfoItem> serOriginalItem = (expType == fcE_ITEM_TYPE.ExpPotion)
												? fcSingleton<fcDataManager>.Instance._dataExpItem
												: fcSingleton<fcDataManager>.Instance._dataCardExpItem;

        // Sorts the data manager's own list in place, highest _expValue first; for example, values
        // 50, 500 and 100 become 500, 100, 50.
        serOriginalItem.Sort(
            delegate( fcDataInfoItem x, fcDataInfoItem y )
            {
                return (x._expValue > y._expValue) ? -1 : (x._expValue < y._expValue) ? 1 : 0; 
            }
        );
        List<ItemInfo> newItemExpItem   = new List<ItemInfo>();
        for (int i = 0; i < serOriginalItem.Count; i++ )
        {
            // Only item keys the player holds an ItemInfo for are kept, in the sorted order.
            ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(serOriginalItem[i]._key);
            if (itemInfo != null)
                newItemExpItem.Add(itemInfo);
        }
        return newItemExpItem;
    }

    public void RefreshExpItemList( HeroInfo hero_info, fcE_ITEM_TYPE expType )
    {
        List<ItemInfo> newItemList = GetExpPotionList(expType);
        if (lstChildren.Count > newItemList.Count)
        { 
            // With 5 children and 3 items, startIndex is 2 and children 2 to 4 are hidden; child 2
            // is shown again by the loop below. With 0 items, every child is hidden.
            int startIndex = Mathf.Max(newItemList.Count - 1, 0);
            for (int i = startIndex; i < lstChildren.Count; i++)
                lstChildren[i].gameObject.SetActive(false);
        }

        GameObject goExpPotionOrg = fcResourceManager.LoadPrefab(_dragResourceName);
        for (int i = 0; i < newItemList.Count; i++)
        {
            fcUI_ExpItemDragInfo expItemDragInfo = null;

            // Existing slots are reused by position; a new instance is made only past the end of
            // _lstExpItem.
            if( i < _lstExpItem.Count )
            {
                expItemDragInfo = _lstExpItem[i];
            }
            else
            {
                GameObject goExpPotion  = GameObject.Instantiate(goExpPotionOrg);
                expItemDragInfo         = goExpPotion.GetComponent<fcUI_ExpItemDragInfo>();
                // A prefab without the slot component still yields a working slot, because the
                // component is added here.
                if (expItemDragInfo == null)
                    expItemDragInfo = goExpPotion.AddComponent<fcUI_ExpItemDragInfo>();

                AddScrollItem(goExpPotion);
            }

            expItemDragInfo.gameObject.SetActive(true);
            // The item is assigned before the hero, and the select callback is set again on every
            // refresh.
            expItemDragInfo.SetData( newItemList[i], expType );
            expItemDragInfo.SetCallbackSelect(SelestOff_ExpItemDragInfo);
            expItemDragInfo.SetHeroInfo(hero_info);
        }

        // The layout coroutine is stopped and started by name, so one passed over the current
        // children replaces any run still in progress.
        StopCoroutine("UpdateChildrenPosition");
        StartCoroutine("UpdateChildrenPosition");
    }

    public fcUI_ExpItemDragInfo FindExpItemDragInfo(int itemKey)
    {
        // Returns the first slot whose item key matches, or null if none does.
        return _lstExpItem.Find(child => child.item_key == itemKey);
    }

    public void SelestOff_ExpItemDragInfo()
    {
        for(int i=0; i<_lstExpItem.Count; i++)
        {
            // Clears the highlight on every slot, hidden ones included.
            _lstExpItem[i].SelestOff();
        }
    }
}
