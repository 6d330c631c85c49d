/*
 * Applies the result of opening up to ten presents of one category at once. SetData copies ten
 * present numbers from the packet. On result 0, Update asks the player info to remove each of
 * them, recomputes existPresentCount across all categories and refreshes the lobby new tag. On
 * failure, it shows the same error text as a single open and sends message 3 to the present popup,
 * here with the last argument true.
 */
using System;

public class alnoDex_Packet_OpenPresentGroupAck : fcGameMessage
{
	private int _result;

	private byte _present_call_type;

	/// <summary>
	/// Ten slots. SetData reads packet indexes 0 through 9, so the packet's array must hold at
	/// least ten entries.
	/// </summary>
	private ulong[] _present_no = new ulong[10];

	public override void SetData(byte[] pData)
	{
		fcPacket_OpenPresentGroupAck packet = new fcPacket_OpenPresentGroupAck();
		packet.ByteToPacket(pData);
		this._result = packet._result;
		this._present_call_type = packet._present_call_type;
		for (int i = 0; i < 10; i++)
		{
			this._present_no[i] = packet._present_no[i];
		}
	}

	public override bool Update()
	{
		if (this._result == 0)
		{
			for (int i = 0; i < this._present_no.Length; i++)
			{
				// All ten slots are passed to RemovePresentInfo, whatever number each holds.
				fcSingleton<fcPlayerInfo>.Instance.RemovePresentInfo((PRESENT_CALL_TYPE)this._present_call_type, this._present_no[i]);
			}
			bool presentLeft = false;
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
			fcGameText.SetText("SYSTEM_OpenPresentError_" + this._result);
			if (fcGameText.p_temp_text.Length == 0)
			{
				fcGameText._temp_text.Append("SYSTEM_OpenPresentError [{value}]");
				fcGameText._temp_text.Replace("{value}", this._result.ToString());
			}
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text, fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Present, 3, true, true);
		}
		return false;
	}
}
