/*
 * Creates one jewel group item from a prefab under the scroll content at Awake and serves it to
 * the jewel panel. A scroll-to-item routine keeps a chosen jewel inside the visible area. The list
 * getters return new empty lists when no group exists, so callers can loop over them without null
 * checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUI_JewelScrollRect : fcUI_ScrollRect
{
	fcUI_JewelGroupItem _ownedJewelGroupItem;
	
	public fcUI_JewelGroupItem ownedJewelGroupItem{ get{ return _ownedJewelGroupItem; } }
    public int itemCount { get { return _ownedJewelGroupItem ? _ownedJewelGroupItem.itemCount : 0; } }

	protected override void Awake ()
	{
		_parentScrollRect = fcUI_MainSlidePanelView.instance;
        CreateEquipmentList();
	}

	public void CreateEquipmentList()
	{
		// Runs only once; later calls keep the existing group.
		if (null == _ownedJewelGroupItem)
		{
			GameObject resource = fcResourceManager.LoadPrefab("UX_JewelGroupItem_NoTitleBar");
			if (resource)
			{
                GameObject go = GameObject.Instantiate(resource);
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				_ownedJewelGroupItem = go.GetComponent<fcUI_JewelGroupItem> ();
				fcUIUtil.ChangeParent(go, content.gameObject);
                // The group's minimum width is 10 less than the default content width, and its
                // minimum height is 0.
                _ownedJewelGroupItem.minimumSize = new Vector2(defaultContentSize.x - 10.0f, 0.0f); ;
            }
        }
	}

	public override void ResetMovePosition ()
	{
		base.ResetMovePosition ();
		if (_ownedJewelGroupItem)
		{
			_ownedJewelGroupItem.ResetPosition();
		}
	}

	public override void SetFocusChildObject(GameObject childObject, bool isImmediately = false)
	{
		fcUI_JewelItem jewelItem = childObject.GetComponent<fcUI_JewelItem>();
		// Unity's bool conversion makes this true when the object has no jewel item component.
		if (false == jewelItem)
		{
			return;
		}

		// Gives the distance from the content top to the item's top edge, with 5 of padding; the
		// end adds the item's preferred height and 10. If the top is above the current scroll the
		// view scrolls up to it; if the end is below the visible bottom it scrolls so the end
		// meets the bottom; a fully visible item causes no scroll.
		float vStartPosition = fcUIUtil.ComputeRealLocalPositionRecursively(jewelItem.rectTransform, content).y * -1.0f - jewelItem.rectTransform.rect.height * 0.5f - 5.0f;
		float vEndPosition = vStartPosition + jewelItem.preferredHeight + 10.0f;
		if (contentScroll > vStartPosition)
		{
			SetAutoScrollRate(vStartPosition / contentScrollSize, isImmediately);
		}
		else if ((contentScroll + rectTransformBase.rect.height) < vEndPosition)
		{
			SetAutoScrollRate((vEndPosition - rectTransformBase.rect.height) / contentScrollSize, isImmediately);
		}
	}

	public List<bool> GetGroupSelectedItemList()
	{
		List<bool> lst = new List<bool>();
		if (_ownedJewelGroupItem != null)
		{
			lst = _ownedJewelGroupItem.lstSelectedItem;
		}

		return lst;
	}

	public List<fcUI_ItemBase> GetGroupJewelDragItemList()
	{
		List<fcUI_ItemBase> lst = new List<fcUI_ItemBase>();
		if (_ownedJewelGroupItem != null)
		{
			lst = _ownedJewelGroupItem.lstEquipmentDragInfo;
		}
		
		return lst;
	}
}
