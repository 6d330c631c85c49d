/*
 * Lists the active content events as a vertical stack of pooled items under this object.
 * RefreshContentsEventItem copies the event list, creates items only when more are needed, fills
 * name and description from event data, places each below the previous one, hides the rest, then
 * updates countdowns and the scroll content size; GroupUpdate can be called again and again to
 * refresh only the countdowns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_ContentEventGroupItem : fcMono
{
	[SerializeField] string _itemResourceName = "UX_ContentEventItem";
	[SerializeField] float _spacing = 10f;

	List<GameObject> _lstItem = new List<GameObject>();
	List<EventContentsInfo> _lstInfo = new List<EventContentsInfo>();
	RectTransform _tooltipAnchor = null;

	public void RefreshContentsEventItem(fcUI_ScrollRect scrollRect, List<EventContentsInfo> lstInfo, RectTransform tooltipAnchor)
	{
		_tooltipAnchor = tooltipAnchor;
		// The caller's list is copied, so later changes to it don't affect what GroupUpdate reads;
		// null gives an empty list.
		_lstInfo.Clear();
		if (lstInfo != null)
			_lstInfo.AddRange(lstInfo);

		GameObject prefab = null;
		float posY = 0f;
		for (int i = 0; i < _lstInfo.Count; i++)
		{
			if (i >= _lstItem.Count)
			{
				if (prefab == null)
					prefab = fcResourceManager.LoadPrefab(_itemResourceName);
				GameObject go = null;
				fcUIUtil.CreateUIInstanceObject(out go, prefab, gameObject);
				// If an item can't be created the loop stops, and the events after it get no item.
				if (go == null)
					break;
				_lstItem.Add(go);
			}

			GameObject item = _lstItem[i];
			fcUIUtil.SetActive(item, true);
			// Missing event data leaves name and description blank rather than skipping the item.
			fcDataInfoContentsEvent data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoContentsEvent>(_lstInfo[i]._event_key, fcE_DATAINFO_TYPE.ContentsEvent);
			fcUIUtil.SetTextToChild(item, "EventName", data != null ? data._eventName : string.Empty);
			fcUIUtil.SetTextToChild(item, "EventDesc", data != null ? data._eventDesc : string.Empty);

			RectTransform rt = item.GetComponent<RectTransform>();
			if (rt != null)
			{
				fcUIUtil.SetAnchorPreset(ref rt, fcUIUtil.AnchorType.Top_Center);
				// Items are anchored top-center and stacked downward: the centre sits half a
				// height below posY, then posY drops by the full height plus spacing. With heights
				// of 100 and spacing 10 the centres land at -50 and -160.
				rt.anchoredPosition3D = new Vector3(0f, posY - rt.rect.height * 0.5f, 0f);
				posY -= rt.rect.height + _spacing;
			}
		}
		for (int i = _lstInfo.Count; i < _lstItem.Count; i++)
			fcUIUtil.SetActive(_lstItem[i], false);

		GroupUpdate();
		if (scrollRect != null)
			scrollRect.UpdateContentObjectSize();
	}

	public void GroupUpdate()
	{
		// Bounded by both lists, since there may be fewer items than events after a failed
		// creation.
		for (int i = 0; i < _lstInfo.Count && i < _lstItem.Count; i++)
		{
			// Remaining time is the end time minus local now, so it turns negative once the event
			// has ended.
			TimeSpan remain = _lstInfo[i]._event_end_time - DateTime.Now;
			fcUIUtil.SetTextToChild(_lstItem[i], "RemainTime", fcUIUtil.GetTimeSpanText(remain));
		}
	}
}
