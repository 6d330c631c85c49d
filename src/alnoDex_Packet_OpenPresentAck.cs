/*
 * Applies the result of opening a single present. On result 0, Update removes that present from
 * its category and sets existPresentCount to 1 if any category still holds a present, or 0
 * otherwise, then refreshes the lobby new tag. On failure, it shows an error text keyed by the
 * result code and sends message 3 to the present popup.
 */
using System;

public class alnoDex_Packet_OpenPresentAck : fcGameMessage
{
	private int _result;

	private byte _present_call_type;

	private ulong _present_no;

	public override void SetData(byte[] pData)
	{
		fcPacket_OpenPresentAck packet = new fcPacket_OpenPresentAck();
		packet.ByteToPacket(pData);
		this._present_call_type = packet._present_call_type;
		this._result = packet._result;
		this._present_no = packet._present_no;
	}

	public override bool Update()
	{
		if (this._result == 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.RemovePresentInfo((PRESENT_CALL_TYPE)this._present_call_type, this._present_no);
			bool presentLeft = false;
			// Every category is scanned, not only the one just changed, because any nonempty list
			// keeps the count at 1.
			foreach (System.Collections.Generic.List<PresentInfo> current in fcSingleton<fcPlayerInfo>.Instance.dicPresentInfo.Values)
			{
				if (current.Count > 0)
				{
					presentLeft = true;
				}
			}
			fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.existPresentCount = ((!presentLeft) ? 0 : 1);
			fcSingleton<fcUIManager>.Instance.UpdateNewTag(fcE_UI_Type.Slide_Hero_Lobby, 0);
		}
		else
		{
			// Result 7 looks up SYSTEM_OpenPresentError_7; if that gives empty text, the box shows
			// "SYSTEM_OpenPresentError [7]".
			fcGameText.SetText("SYSTEM_OpenPresentError_" + this._result);
			if (fcGameText.p_temp_text.Length == 0)
			{
				fcGameText._temp_text.Append("SYSTEM_OpenPresentError [{value}]");
				fcGameText._temp_text.Replace("{value}", this._result.ToString());
			}
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text, fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Present, 3, true, false);
		}
		return false;
	}
}
