/*
 * Follows the same flow as the guild item reply, with fewer failure cases. Only
 * COST_NOT_SUFFICIENT also sends message 0 to Popup_ChangeNickName. Success stores the new name in
 * playerBasicInfo and notifies only the lobby. Update always returns false.
 */
using UnityEngine;

/// <summary>
/// Reply to a nickname change paid with an item; handled like ChangeNickNameAck, and on success
/// the item count is stored as well.
/// </summary>
public class alnoDex_Packet_UseChangeNickNameItemAck : fcGameMessage
{
	byte _result;
	ulong _item_no;
	uint _item_value;
	string _nick_name = string.Empty;

	public alnoDex_Packet_UseChangeNickNameItemAck() { }

	public override void SetData(byte[] pData)
	{
		fcPacket_UseChangeNickNameItemAck packet = new fcPacket_UseChangeNickNameItemAck();
		packet.ByteToPacket(pData);
		_result = packet.result;
		_item_no = packet.item_no;
		_item_value = packet.item_value;
		_nick_name = fcNetManager.ConvertString(packet.nick_name);
	}

	public override bool Update()
	{
		if (_result != 0)
		{
			string text_key = null;
			switch ((CHANGE_NICK_NAME_ACK_TYPE)_result)
			{
				case CHANGE_NICK_NAME_ACK_TYPE.DUPPLICATED:			text_key = "SYSTEM_CreateNickNameError_Duplicate"; break;
				case CHANGE_NICK_NAME_ACK_TYPE.COST_NOT_SUFFICIENT:	text_key = "UI_ChangeName_Fail_1_1"; break;
				case CHANGE_NICK_NAME_ACK_TYPE.UNAVAILABLE_WORD:	text_key = "SYSTEM_CreateNickNameError_InvalidWord"; break;
			}
			// A result code with no case here shows no message but still gets message 1 below.
			if (text_key != null)
			{
				fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText(text_key, true), fcE_MESSAGEBOX_TYPE.OK, null);
			}
			if ((CHANGE_NICK_NAME_ACK_TYPE)_result == CHANGE_NICK_NAME_ACK_TYPE.COST_NOT_SUFFICIENT)
			{
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 0);
			}

			// 인풋 활성화, 버튼 활성화
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 1);
			return false;
		}

		fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Success", true), fcE_MESSAGEBOX_TYPE.OK, null);

		// The item and the name are stored before the lobby refresh, so refreshed views read the
		// new name.
		fcSingleton<fcPlayerInfo>.Instance.RemoveItem(_item_no, _item_value);
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name = _nick_name;

		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_Refresh));
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 0);
		alnoDex_Packet_SetItemAck.RefreshInventory();
		return false;
	}
}
