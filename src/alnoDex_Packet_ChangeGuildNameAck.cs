/*
 * Shows the result of a guild name change request. SetData copies the result code and converts the
 * returned name with fcNetManager.ConvertString. Update treats a nonzero result as failure: it
 * shows a message for the matched code and sends Popup_ChangeNickName a 1. A zero result shows the
 * success text, updates the player's guild name and sends refresh notifications.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------------------
//-------------------------------------------------------------------------------------------------
/// <summary>
/// 길드명 변경에 대한 응답.
/// </summary>
public class alnoDex_Packet_ChangeGuildNameAck : fcGameMessage
{
    /// <summary>
    /// Raw result byte. 0 means success, and any other value is cast to CHANGE_GUILD_NAME_ACK_TYPE
    /// in Update.
    /// </summary>
    byte result;
    /// <summary>
    /// Converted guild name, used only on the success path. It stays empty until SetData runs.
    /// </summary>
    string guild_name = string.Empty; 

	//-------------------------------------------------------------------------------------------------
	public					alnoDex_Packet_ChangeGuildNameAck() {}

	//-------------------------------------------------------------------------------------------------
	public	override		void	SetData(byte[] pData)
	{
		fcPacket_ChangeGuildNameAck packet	= new fcPacket_ChangeGuildNameAck(); packet.ByteToPacket(pData);
        result      = packet.result;
        guild_name  = fcNetManager.ConvertString(packet.guild_name);
    }
	
	//-------------------------------------------------------------------------------------------------
	public	override		bool	Update()
	{
        if (result != 0)
        {
            // A code outside the listed cases shows no message but still reaches the UI message
            // and the return below the switch.
            switch ((CHANGE_GUILD_NAME_ACK_TYPE)result)
            {
                // A duplicate guild name reuses the nickname duplicate text key.
                case CHANGE_GUILD_NAME_ACK_TYPE.DUPPLICATED:
                    {
                        //이름 중복.
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
                            fcSingleton<fcGameText>.Instance.GetText("SYSTEM_CreateNickNameError_Duplicate", true),
                            fcE_MESSAGEBOX_TYPE.OK, null);
                    }
                    break;
                // This case, COST_RUBY_NOT_ENOUGH and CHANGE_ABILITY_MAXED first send
                // Popup_ChangeNickName a 0. The popup then gets the shared 1 after the switch, so
                // it receives 0 and then 1 in that order.
                case CHANGE_GUILD_NAME_ACK_TYPE.COST_NOT_SUFFICIENT:
                    {
                        //발행폐를 너무 많이 소모한 상황.
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
                            fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Fail_2_1", true),
                            fcE_MESSAGEBOX_TYPE.OK, null);
                        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 0);
                    }
                    break;
                case CHANGE_GUILD_NAME_ACK_TYPE.COST_RUBY_NOT_ENOUGH:
                    {
                        //루비 모잘람.
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
                            fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Fail_2_2", true),
                            fcE_MESSAGEBOX_TYPE.OK, null);
                        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 0);
                    }
                    break;
                // Shows the invalid-word text, the same key the nickname flows use. The popup gets
                // only the shared 1 sent after the switch.
                case CHANGE_GUILD_NAME_ACK_TYPE.UNAVAILABLE_WORD:
                    {
                        //이건 발생되면 안됨. 닉네임 체크 하는 것에 풀리스트에 대한 정책이 없음.
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
                            fcSingleton<fcGameText>.Instance.GetText("SYSTEM_CreateNickNameError_InvalidWord", true),
                            fcE_MESSAGEBOX_TYPE.OK, null);
                    }
                    break;
                case CHANGE_GUILD_NAME_ACK_TYPE.CHANGE_ABILITY_MAXED:
                    {
                        //변경 횟수.
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
                            fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Fail_1_1", true),
                            fcE_MESSAGEBOX_TYPE.OK, null);
                        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 0);
                    }
                    break;
            }

            // 인풋 활성화, 버튼 활성화
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 1);
            // Every failure ends here, so the local guild name is left unchanged.
            return false;
        }

        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
            fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Success", true),
            fcE_MESSAGEBOX_TYPE.OK, null);
        // The local guild record takes the name from the server reply after the success box is
        // requested.
        fcSingleton<fcGuildManager>.Instance.p_Player_guild.UpdateGuildName(guild_name);
        
        // 길드와 닉네임 최초 변경시 캐쉬아이템 획득 출력 후 Ui에 통보.
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_Refresh));
        // Guild_Info_Update is sent after the name update above, so listeners already see the new
        // guild name.
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Guild_Info_Update));

        // 길드 요청 UI갱신 통보.
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 0);

        return false;
    }
}
