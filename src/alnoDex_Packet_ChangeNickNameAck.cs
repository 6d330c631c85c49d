/*
 * Shows the result of a nickname change request and, on success, stores the new name. SetData
 * keeps the result byte and the converted name. Update reports failures by code and sends
 * Popup_ChangeNickName a 1. On result 0 it shows the success text, writes the name to
 * playerBasicInfo and sends a lobby refresh.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------------------
//-------------------------------------------------------------------------------------------------
/// <summary>
/// 닉네임 변경에 대한 응답
/// </summary>
public class alnoDex_Packet_ChangeNickNameAck : fcGameMessage
{
    /// <summary>
    /// 0 means success, and other values are cast to CHANGE_NICK_NAME_ACK_TYPE in Update.
    /// </summary>
    byte result;
    string nick_name = string.Empty;

	//-------------------------------------------------------------------------------------------------
	public					alnoDex_Packet_ChangeNickNameAck() {}

	//-------------------------------------------------------------------------------------------------
	public	override		void	SetData(byte[] pData)
	{
		fcPacket_ChangeNickNameAck packet	= new fcPacket_ChangeNickNameAck(); packet.ByteToPacket(pData);
        result      = packet.result;
        nick_name   = fcNetManager.ConvertString(packet.nick_name);
    }
	
	//-------------------------------------------------------------------------------------------------
	public	override		bool	Update()
	{
        if (result != 0)
        {
            // Unlisted codes show no message but still get the UI message after the switch.
            switch((CHANGE_NICK_NAME_ACK_TYPE)result)
            {
                case CHANGE_NICK_NAME_ACK_TYPE.DUPPLICATED :
                    {
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
                            fcSingleton<fcGameText>.Instance.GetText("SYSTEM_CreateNickNameError_Duplicate", true),
                            fcE_MESSAGEBOX_TYPE.OK, null);
                    }
                    break;
                // Only this case sends Popup_ChangeNickName a 0 before the shared 1. Its text key
                // is the one the guild flow uses for CHANGE_ABILITY_MAXED.
                case CHANGE_NICK_NAME_ACK_TYPE.COST_NOT_SUFFICIENT :
                    {
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
                            fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Fail_1_1", true),
                            fcE_MESSAGEBOX_TYPE.OK, null);
                        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 0);
                    }
                    break;
                case CHANGE_NICK_NAME_ACK_TYPE.UNAVAILABLE_WORD :
                    {
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
                            fcSingleton<fcGameText>.Instance.GetText("SYSTEM_CreateNickNameError_InvalidWord", true),
                            fcE_MESSAGEBOX_TYPE.OK, null);
                    }
                    break;
            }
            
            // 인풋 활성화, 버튼 활성화
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 1);

            // Returning early keeps the stored player name unchanged on any failure.
            return false;
        }

        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
            fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Success", true),
            fcE_MESSAGEBOX_TYPE.OK, null);

        // The name from the server reply replaces the local player name before Hero_Lobby_Refresh
        // is sent, so the refreshed lobby reads the new name.
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name = nick_name;

        // 길드와 닉네임 최초 변경시 캐쉬아이템 획득 출력 후 Ui에 통보.
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_Refresh));
        // On success the popup gets only a 0, unlike the failure path, which ends with a 1.
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ChangeNickName, 0);

        return false;
    }
}
