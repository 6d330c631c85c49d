/*
 * SetData copies the result, the item number and value, and the converted guild name out of the
 * packet, and Update acts on them. A nonzero result shows the matching error text, sends message 0
 * to Popup_ChangeNickName for cost and limit failures, and always sends message 1. A zero result
 * shows success, passes the item to RemoveItem, renames the player's guild, notifies the lobby and
 * guild views, sends message 0 and refreshes the inventory. Guild name replies drive the same
 * popup as nickname changes, and Update always returns false.
 */
using UnityEngine;

/// <summary>
/// Reply to a guild name change paid with an item; handled like ChangeGuildNameAck, and on success
/// the item count is stored as well.
/// </summary>
public class alnoDex_Packet_UseChangeGuildNameItemAck : fcGameMessage
{
	byte _result;
	ulong _item_no;
	uint _item_value;
	string _guild_name = string.Empty;

	public alnoDex_Packet_UseChangeGuildNameItemAck() { }

	public override void SetData(byte[] pData)
	{
		fcPacket_UseChangeGuildNameItemAck packet = new fcPacket_UseChangeGuildNameItemAck();
		packet.ByteToPacket(pData);
		_result = packet.result;
		_item_no = packet.item_no;
		_item_value = packet.item_value;
		_guild_name = fcNetManager.ConvertString(packet.guild_name);
	}

	public override bool Update()
	{
		if (_result != 0)
		{
			string text_key = null;
			bool reset_popup = false;
			switch ((CHANGE_GUILD_NAME_ACK_TYPE)_result)
			{
				// Duplicate and banned-word failures reuse the nickname error texts and send only
				// message 1.
				case CHANGE_GUILD_NAME_ACK_TYPE.DUPPLICATED:			text_key = "SYSTEM_CreateNickNameError_Duplicate"; break;
				case CHANGE_GUILD_NAME_ACK_TYPE.COST_NOT_SUFFICIENT:	text_key = "UI_ChangeName_Fail_2_1"; reset_popup = true; break;
				case CHANGE_GUILD_NAME_ACK_TYPE.COST_RUBY_NOT_ENOUGH:	text_key = "UI_ChangeName_Fail_2_2"; reset_popup = true; break;
				case CHANGE_GUILD_NAME_ACK_TYPE.UNAVAILABLE_WORD:		text_key = "SYSTEM_CreateNickNameError_InvalidWord"; break;
				case CHANGE_GUILD_NAME_ACK_TYPE.CHANGE_ABILITY_MAXED:	text_key = "UI_ChangeName_Fail_1_1"; reset_popup = true; break;
			}
			// A result code with no case here shows no message but still gets message 1 below.
			if (text_key != null)
			{
				fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText(text_key, true), fcE_MESSAGEBOX_TYPE.OK, null);
			}
			if (reset_popup)
			{
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 0);
			}

			// 인풋 활성화, 버튼 활성화
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 1);
			return false;
		}

		fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Success", true), fcE_MESSAGEBOX_TYPE.OK, null);

		// Item and guild name are updated before the notifications, so refreshed views read the
		// new state.
		fcSingleton<fcPlayerInfo>.Instance.RemoveItem(_item_no, _item_value);
		fcSingleton<fcGuildManager>.Instance.p_Player_guild.UpdateGuildName(_guild_name);

		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_Refresh));
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Guild_Info_Update));
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 0);
		alnoDex_Packet_SetItemAck.RefreshInventory();
		return false;
	}
}
