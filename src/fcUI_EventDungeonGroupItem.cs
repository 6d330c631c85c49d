/*
 * Builds a vertical list of event-dungeon entries from a copy of the given infos, pooling item
 * objects whose index matches the info index. After layout it fills the coin and remaining-time
 * texts, and GroupUpdate can be called again to refresh only the countdown. Clicking an entry
 * requests that event's dungeon detail by event number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUI_EventDungeonGroupItem : fcMono
{
	[SerializeField] string _itemResourceName = "UX_EventDungeonItem";
	[SerializeField] float _spacing = 10f;

	List<GameObject> _lstItem = new List<GameObject>();
	List<EventDungeonInfo> _lstInfo = new List<EventDungeonInfo>();

	public void RefreshEventDungeonItem(fcUI_ScrollRect scrollRect, List<EventDungeonInfo> lstInfo)
	{
		// The infos are copied into a separate list, so GroupUpdate, UpdateCoin and the click
		// handlers keep working from this snapshot even if the caller's list changes.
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
				if (go == null)
					break;
				_lstItem.Add(go);
				// The listener is attached once, when the item is created, and it captures a
				// per-item copy of the index. A reused item keeps the same index, which matches
				// its slot.
				int index = i;
				fcUIButton button = go.GetComponent<fcUIButton>();
				if (button != null)
					button.onClick.AddListener(() => _OnHandle_Enter(index));
			}

			GameObject item = _lstItem[i];
			fcUIUtil.SetActive(item, true);
			fcDataInfoEventDungeon data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEventDungeon>(_lstInfo[i]._event_key, fcE_DATAINFO_TYPE.EventDungeon);
			fcUIUtil.SetTextToChild(item, "EventName", data != null ? data._name : string.Empty);

			RectTransform rt = item.GetComponent<RectTransform>();
			if (rt != null)
			{
				fcUIUtil.SetAnchorPreset(ref rt, fcUIUtil.AnchorType.Top_Center);
				rt.anchoredPosition3D = new Vector3(0f, posY - rt.rect.height * 0.5f, 0f);
				posY -= rt.rect.height + _spacing;
			}
		}
		for (int i = _lstInfo.Count; i < _lstItem.Count; i++)
			fcUIUtil.SetActive(_lstItem[i], false);

		UpdateCoin();
		GroupUpdate();
		if (scrollRect != null)
			scrollRect.UpdateContentObjectSize();
	}

	public void GroupUpdate()
	{
		for (int i = 0; i < _lstInfo.Count && i < _lstItem.Count; i++)
		{
			// Uses local DateTime.Now, so once the end time has passed the span is negative.
			TimeSpan remain = _lstInfo[i]._event_end_time - DateTime.Now;
			fcUIUtil.SetTextToChild(_lstItem[i], "RemainTime", fcUIUtil.GetTimeSpanText(remain));
		}
	}

	public void UpdateCoin()
	{
		for (int i = 0; i < _lstInfo.Count && i < _lstItem.Count; i++)
		{
			ulong event_no = _lstInfo[i]._event_no;
			// Coins come from the player's per-event detail list. An event without a detail shows
			// 0.
			EventDungeonDetailInfo detail = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeonDetail.Find(item => item._event_no == event_no);
			fcUIUtil.SetTextToChild(_lstItem[i], "CoinAmount", fcUIUtil.ConvertNumberToString(detail != null ? detail._coin : 0));
		}
	}

	void _OnHandle_Enter(int index)
	{
		// Guards against an index still held by a pooled item after the list shrank.
		if (index < _lstInfo.Count)
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventDungeonDetailInfoReq(_lstInfo[index]._event_no);
	}
}
