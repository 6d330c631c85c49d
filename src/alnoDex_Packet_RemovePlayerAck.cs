/*
 * Handles the server telling the client that its player was removed. Update closes the connection
 * and picks a message text for a duplicate login or a kick; a duplicate login also logs out of the
 * platform SDK. It then shows a box whose confirm callback quits the game.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------------------
//-------------------------------------------------------------------------------------------------
/// <summary>
/// 계정을 로비서버에서 지우라는 응답
/// </summary>
public class alnoDex_Packet_RemovePlayerAck : fcGameMessage
{
    REMOVE_PLAYER_TYPE  remove_player_type;

    //-------------------------------------------------------------------------------------------------
    public				alnoDex_Packet_RemovePlayerAck() {}

    //-------------------------------------------------------------------------------------------------
    public	override	void	SetData(byte[] pData)
    {
        fcPacket_RemovePlayerAck	packet	= new fcPacket_RemovePlayerAck(); packet.ByteToPacket(pData);
        
        // The raw packet value is cast to REMOVE_PLAYER_TYPE without a range check.
        remove_player_type = (REMOVE_PLAYER_TYPE)packet.remove_player_type;
    }

    //-------------------------------------------------------------------------------------------------
    public	override	bool	Update()
    {
        // The connection is closed before any message is shown, whatever the removal type.
        fcSingleton<fcNetManager>.Instance.NetClose(fcE_NetCloseReason.None);

        // Stays empty for any type other than the two listed, and the box below is still shown.
        string msg = string.Empty;

        switch (remove_player_type)
        {
            // Only the duplicate-login case logs out of the platform before building the message.
            case REMOVE_PLAYER_TYPE.DuplicationLogin:
                // 중복 로그인 이므로 SDK 로그아웃.
                fcSingleton<fcGameManager>.Instance.LogoutPlatform();

                msg = fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LoginError_Overlap", true);
                break;

            case REMOVE_PLAYER_TYPE.KickPlayer:
                msg = fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LoginError_KickPlayer", true);
                break;
        }

        fcE_MESSAGEBOX_TYPE msgbox_type = fcE_MESSAGEBOX_TYPE.OK;

        // Quit runs only from the confirm callback, so the game stays open until the box is
        // answered.
        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(msg,
            msgbox_type, delegate(fcE_MESSAGEBOX_CONFIRM_TYPE type)
            {
                fcSingleton<fcGameManager>.Instance.Quit();
            });

        return false;
    }
}
