/*
 * Rebuilds the whole present box from one reply and opens the present popup. On result 0, SetData
 * passes each of the four category arrays to SetPresentInfo, which keeps entries with a nonzero
 * _present_no, sorts them by number in descending order and records the category's view-more byte.
 * Update then clears the player's present dictionaries and counters and copies each category in,
 * from Goods up to Max. It sets existPresentCount to 1 once any category holds an entry.
 */
using System;
using System.Collections.Generic;

public class alnoDex_Packet_GetPresentListAck : fcGameMessage
{
	public byte _result;

	public Dictionary<PRESENT_CALL_TYPE, List<PresentInfo>> _dicPresentInfo = new Dictionary<PRESENT_CALL_TYPE, List<PresentInfo>>();

	public Dictionary<PRESENT_CALL_TYPE, byte> _dicPresentViewMore = new Dictionary<PRESENT_CALL_TYPE, byte>();

	public override void SetData(byte[] pData)
	{
		fcPacket_GetPresentListAck packet = new fcPacket_GetPresentListAck();
		packet.ByteToPacket(pData);
		this._result = packet._result;
		if (this._result == 0)
		{
			this.SetPresentInfo(PRESENT_CALL_TYPE.Goods, packet._goods_present_info, packet._is_goods_view_more);
			this.SetPresentInfo(PRESENT_CALL_TYPE.Item, packet._item_present_info, packet._is_item_view_more);
			this.SetPresentInfo(PRESENT_CALL_TYPE.Equipment, packet._equipment_present_info, packet._is_equipment_view_more);
			this.SetPresentInfo(PRESENT_CALL_TYPE.Hero, packet._hero_present_info, packet._is_hero_view_more);
		}
	}

	public override bool Update()
	{
		if (this._result != 0)
		{
			return false;
		}
		// Both dictionaries are cleared first because Dictionary.Add below throws on a key that is
		// already present.
		fcSingleton<fcPlayerInfo>.Instance.dicPresentInfo.Clear();
		fcSingleton<fcPlayerInfo>.Instance.dicPresentViewMore.Clear();
		// notifyPresentCount is reset here, while existPresentCount is rebuilt by the loop below.
		fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.notifyPresentCount = 0;
		fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.existPresentCount = 0;
		for (PRESENT_CALL_TYPE callType = PRESENT_CALL_TYPE.Goods; callType < PRESENT_CALL_TYPE.Max; callType++)
		{
			List<PresentInfo> list = new List<PresentInfo>();
			if (this._dicPresentInfo.TryGetValue(callType, out list))
			{
				fcSingleton<fcPlayerInfo>.Instance.dicPresentInfo.Add(callType, list);
			}
			byte viewMore = 0;
			if (this._dicPresentViewMore.TryGetValue(callType, out viewMore))
			{
				fcSingleton<fcPlayerInfo>.Instance.dicPresentViewMore.Add(callType, viewMore);
			}
			// Once a category has set the count to 1, this check keeps later empty categories from
			// resetting it. For example, Goods empty, Item with 3 entries and Hero empty ends at
			// 1.
			if (fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.existPresentCount == 0)
			{
				fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.existPresentCount = ((list.Count != 0) ? 1 : 0);
			}
		}
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Present, null, fcE_Canvas_SortOrder.Popup);
		return false;
	}

	private void SetPresentInfo(PRESENT_CALL_TYPE type, PresentInfo[] lstPresentInfo, byte viewMoreCount)
	{
		// Add throws if the same type is set twice, so each category may be set only once per
		// message.
		this._dicPresentInfo.Add(type, new List<PresentInfo>());
		for (int i = 0; i < lstPresentInfo.Length; i++)
		{
			if (lstPresentInfo[i]._present_no > 0UL)
			{
				this._dicPresentInfo[type].Add(lstPresentInfo[i]);
			}
		}
		// The comparer returns -1 when x has the larger number, which gives descending order:
		// numbers 5, 9, 2 become 9, 5, 2.
		this._dicPresentInfo[type].Sort(delegate(PresentInfo x, PresentInfo y)
		{
			if (x._present_no > y._present_no)
			{
				return -1;
			}
			if (x._present_no < y._present_no)
			{
				return 1;
			}
			return 0;
		});
		this._dicPresentViewMore.Add(type, viewMoreCount);
	}
}
