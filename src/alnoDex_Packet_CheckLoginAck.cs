/*
 * Handles the game server's answer to a login check. SetData keeps the result and a Kakao API
 * flag. Update saves that flag in the game-server info whatever the result. On success it records
 * the selected player as the last one played; on auth or version errors it shows a message whose
 * confirm callback logs out or quits the game.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------------------
//-------------------------------------------------------------------------------------------------
/// <summary>
/// GameServer 로그인에 대한 응답
/// </summary>
public class alnoDex_Packet_CheckLoginAck : fcGameMessage
{
	//-------------------------------------------------------------------------------------------------
	private	CHECK_LOGIN_ACK_TYPE	_result;
    /// <summary>
    /// Copied from the packet's use_kakao_api field and applied in Update before the result is
    /// looked at.
    /// </summary>
    private bool                    _use_kakao_api;

	//-------------------------------------------------------------------------------------------------
	public					    alnoDex_Packet_CheckLoginAck() {}

	//-------------------------------------------------------------------------------------------------
	public	override		void	SetData(byte[] pData)
	{
		fcPacket_CheckLoginAck	packet	= new fcPacket_CheckLoginAck(); packet.ByteToPacket(pData);
		_result			                = (CHECK_LOGIN_ACK_TYPE)packet.result;
        _use_kakao_api                  = packet.use_kakao_api;
	}
	
	//-------------------------------------------------------------------------------------------------
	public	override		bool	Update()
	{
        // Runs before the switch, so the flag is saved even for failed results.
        fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.SetUseKakaoApi_Server(_use_kakao_api);

        switch (_result)
        {
            case CHECK_LOGIN_ACK_TYPE.SECCESS:
                {
                    // A selected player number of 0 is skipped, so nothing is saved in that case.
                    if (fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._select_player_no != 0)
                    {
                        // Saved by account number and last world number, so the last player is
                        // kept separately for each account and world pair.
                        fcSingleton<fcUserConfig>.Instance.SetLastPlayer(
                            fcSingleton<fcPlayerInfo>.Instance.p_account_no,
                            fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_last_world_no,
                            fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._select_player_no
                            );
                    }
                }
                break;

            // LogOut(false) runs only inside the message box callback, after the user confirms.
            case CHECK_LOGIN_ACK_TYPE.FAIL_AUTH:
                // 계정 정보가 이상할 때 로그아웃
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Login_Error_FAIL_AUTH", true),
                    fcE_MESSAGEBOX_TYPE.OK, delegate(fcE_MESSAGEBOX_CONFIRM_TYPE type)
                    {
                        fcSingleton<fcGameManager>.Instance.LogOut(false);
                    });
                break;

            // This result takes no action in this handler.
            case CHECK_LOGIN_ACK_TYPE.GAMEPLAY_USER_COUNT_LIMITED:
                break;

            // Both version errors end in Quit from the confirm callback. The only difference
            // between the two cases is the text key.
            case CHECK_LOGIN_ACK_TYPE.INVALID_CLIENT_VERSION:
                {
                    fcE_MESSAGEBOX_TYPE msgbox_type = fcE_MESSAGEBOX_TYPE.OK;

                    fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Login_Error_INVALID_CLIENT_VERSION", true),
                        msgbox_type, delegate(fcE_MESSAGEBOX_CONFIRM_TYPE type)
                        {
                            fcSingleton<fcGameManager>.Instance.Quit();
                        });
                }
                break;

            case CHECK_LOGIN_ACK_TYPE.INVALID_DATA_VERSION:
                {
                    fcE_MESSAGEBOX_TYPE msgbox_type = fcE_MESSAGEBOX_TYPE.OK;

                    fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Login_Error_INVALID_DATA_VERSION", true),
                        msgbox_type, delegate(fcE_MESSAGEBOX_CONFIRM_TYPE type)
                        {
                            fcSingleton<fcGameManager>.Instance.Quit();
                        });
                }
                break;
        }
		// Every path returns false, including result values the switch does not list.
		return false;
	}
}
