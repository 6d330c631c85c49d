/*
 * Loads one page of presents for a single category. SetData keeps every entry with a nonzero
 * _present_no, sorted by number in descending order, along with the category and the view-more and
 * next-page bytes. On success, Update replaces the category's list when _is_next_page is 0 or
 * appends to it otherwise. It then stores the view-more byte and refreshes the present popup and
 * the lobby new tag. On failure, it shows a message box with an error text built from the result
 * code.
 */
using System;
using System.Collections.Generic;

public class alnoDex_Packet_GetPresentListByTypeAck : fcGameMessage
{
	public byte _result;

	/// <summary>
	/// Holds Max, which names no category, until SetData reads the real category.
	/// </summary>
	public PRESENT_CALL_TYPE _present_call_type = PRESENT_CALL_TYPE.Max;

	public List<PresentInfo> _lstPresentInfo = new List<PresentInfo>();

	public byte _is_view_more;

	public byte _is_next_page;

	public override void SetData(byte[] pData)
	{
		fcPacket_GetPresentListByTypeAck packet = new fcPacket_GetPresentListByTypeAck();
		packet.ByteToPacket(pData);
		this._result = packet._result;
		this._present_call_type = (PRESENT_CALL_TYPE)packet._present_call_type;
		foreach (PresentInfo current in packet._present_info)
		{
			if (current._present_no != 0UL)
			{
				this._lstPresentInfo.Add(current);
			}
		}
		this._is_view_more = packet._is_view_more;
		this._is_next_page = packet._is_next_page;
		this._lstPresentInfo.Sort(delegate(PresentInfo x, PresentInfo y)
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
	}

	public override bool Update()
	{
		if (this._result == 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.notifyPresentCount = 0;
			if (this._is_next_page == 0)
			{
				// The dictionary is indexed directly, so the category must already have an entry,
				// as GetPresentListAck creates; a missing key throws.
				fcSingleton<fcPlayerInfo>.Instance.dicPresentInfo[this._present_call_type].Clear();
			}
			fcSingleton<fcPlayerInfo>.Instance.dicPresentInfo[this._present_call_type].AddRange(this._lstPresentInfo);
			fcSingleton<fcPlayerInfo>.Instance.dicPresentViewMore[this._present_call_type] = this._is_view_more;
			// The count is only raised from 0 to 1, so an empty page never lowers a count that was
			// set earlier.
			if (fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.existPresentCount == 0)
			{
				fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.existPresentCount = ((this._lstPresentInfo.Count != 0) ? 1 : 0);
			}
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Present, 1, true, true);
			fcSingleton<fcUIManager>.Instance.UpdateNewTag(fcE_UI_Type.Slide_Hero_Lobby, 0);
			fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.isShowMore = false;
		}
		else
		{
			// The text key is built from the code: result 3 looks up SYSTEM_GetPresentError_3. If
			// that gives empty text, the fallback "SYSTEM_GetPresentError [3]" is built instead.
			fcGameText.SetText("SYSTEM_GetPresentError_" + this._result);
			if (fcGameText.p_temp_text.Length == 0)
			{
				fcGameText._temp_text.Append("SYSTEM_GetPresentError [{value}]");
				fcGameText._temp_text.Replace("{value}", this._result.ToString());
			}
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text, fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
		}
		return false;
	}
}
