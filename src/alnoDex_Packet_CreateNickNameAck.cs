/*
 * Handles the server's answer to creating a nickname. On failure Update shows a message for a
 * duplicate or unavailable name. On SUCCESS it sets the player name, closes the cutscene nickname
 * box and sends a tutorial completion request with 3.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------------------
//-------------------------------------------------------------------------------------------------
/// <summary>
/// 닉네임 생성에 대한 응답
/// </summary>
public class alnoDex_Packet_CreateNickNameAck : fcGameMessage
{
    /// <summary>
    /// Compared against CREATE_NICK_NAME_ACK_TYPE.SUCCESS rather than a literal 0.
    /// </summary>
    byte result;
    string nick_name = string.Empty;

	//-------------------------------------------------------------------------------------------------
	public					alnoDex_Packet_CreateNickNameAck() {}

	//-------------------------------------------------------------------------------------------------
	public	override		void	SetData(byte[] pData)
	{
		fcPacket_CreateNickNameAck packet	= new fcPacket_CreateNickNameAck(); packet.ByteToPacket(pData);
        result  = packet.result;
        nick_name = fcNetManager.ConvertString(packet.nick_name);
    }
	
	//-------------------------------------------------------------------------------------------------
	public	override		bool	Update()
	{
		// Any non-success code not covered by the switch returns without a message.
		if((CREATE_NICK_NAME_ACK_TYPE)result != CREATE_NICK_NAME_ACK_TYPE.SUCCESS)
        {
            // 닉네임 생성 결과 팝업
            switch((CREATE_NICK_NAME_ACK_TYPE)result)
            {
                case CREATE_NICK_NAME_ACK_TYPE.DUPPLICATED :
                    {
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
                            fcSingleton<fcGameText>.Instance.GetText("SYSTEM_CreateNickNameError_Duplicate", true), 
                            fcE_MESSAGEBOX_TYPE.OK, null);
                    }
                    break;
                case CREATE_NICK_NAME_ACK_TYPE.UNAVAILABLE_WORD :
                    {
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
                            fcSingleton<fcGameText>.Instance.GetText("SYSTEM_CreateNickNameError_InvalidWord", true),
                            fcE_MESSAGEBOX_TYPE.OK, null);
                    }
                    break;
            }
            return false;
        }
        else
        {
            // 닉네임 적용됨
            fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name = nick_name;
            // 닉네임 컷신 닫힘
            fcSingleton<fcCutsceneManager>.Instance.CloseNickNameBox();

            // Sent only after the name is stored and the box is closed. The value 3 is passed
            // unchanged to Packet_CompleteTutorialReq.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_CompleteTutorialReq(3);
        }
        return false;
    }
}
