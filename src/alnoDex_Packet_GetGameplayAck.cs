/*
 * Handles the server's answer to a gameplay request. SetData copies the result, DNS name, numeric
 * address, port and gameplay number. On SECCESS, Update sets the login step to ConnectGameServer
 * and writes host, port and gameplay number into the shared game-server info. The queue codes do
 * nothing, and the three failure codes close the waiting message if one is open.
 */
using UnityEngine;
using System;
using System.Net;

//-------------------------------------------------------------------------------------------------
//-------------------------------------------------------------------------------------------------
/// <summary>
/// 로그인에 대한 응답
/// </summary>
public class alnoDex_Packet_GetGameplayAck : fcGameMessage
{
	//-------------------------------------------------------------------------------------------------
	private	byte					_result;
	/// <summary>
	/// Numeric IPv4 address, used only when the packet carries no DNS name.
	/// </summary>
	private	UInt32					_ip;
	private UInt16					_port;
    private UInt16                  _gameplay_no;
    /// <summary>
    /// Host name from the packet. If it stays empty, Update falls back to _ip.
    /// </summary>
    private string                  _dns = string.Empty;

    //-------------------------------------------------------------------------------------------------
    public					alnoDex_Packet_GetGameplayAck() {}

	//-------------------------------------------------------------------------------------------------
	public	override	void		SetData(byte[] pData)
	{
		fcPacket_GetGameplayAck	packet = new fcPacket_GetGameplayAck(); packet.ByteToPacket(pData);
		_result		            = packet.result;
        _dns                    = fcNetManager.ConvertString(packet.dns);
		_ip			            = packet.ip;
		_port		            = packet.port;
        _gameplay_no            = packet.gameplay_no;
	}
	
	//-------------------------------------------------------------------------------------------------
	public	override	bool	Update()
	{
        switch ((GET_GAMEPLAY_ACK_TYPE)_result)
        {
            case GET_GAMEPLAY_ACK_TYPE.SECCESS:
                {
                    // The login step and the address fields are set in the same Update call, so
                    // the next step finds host and port in place.
                    fcGameManager.loginStep = fcGameManager.LoginStep.ConnectGameServer;

                    // A non-empty DNS name takes priority over the numeric address.
                    if (string.Empty != _dns)
                    {
                        fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.gameServerIp = _dns;
                    }
                    else
                    {
                        // The uint widens to long, and IPAddress reads it in network byte order as
                        // stored in memory. On a little-endian machine, 0x0100007F becomes
                        // 127.0.0.1.
                        IPAddress _hostIP = new IPAddress(_ip);

                        fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.gameServerIp = _hostIP.ToString();
                    }

                    fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.gameServerPort = _port;
                    fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.gamePlayNo = _gameplay_no;
                }
                break;

            // The queue states leave the login step and the waiting message as they are.
            case GET_GAMEPLAY_ACK_TYPE.REGISTER_WAITING_QUEUE:
            case GET_GAMEPLAY_ACK_TYPE.ALREADY_REGISTERED_WAITING_QUEUE:
            case GET_GAMEPLAY_ACK_TYPE.LIMITED_WAITING_QUEUE:
                break;

            // This case and the two below each close the waiting message only if its instance
            // exists. None of them changes the login step.
            case GET_GAMEPLAY_ACK_TYPE.REGISTRATION_FAIL_WAITING_QUEUE:
                {
                    if (fcUI_WaitingMessageManager.instance != null)
                        fcUI_WaitingMessageManager.instance.Close();
                }
                break;

            case GET_GAMEPLAY_ACK_TYPE.TRYING_TO_CONNECT:
                {
                    if (fcUI_WaitingMessageManager.instance != null)
                        fcUI_WaitingMessageManager.instance.Close();
                }
                break;

            case GET_GAMEPLAY_ACK_TYPE.SYSTEM_ERROR:
                {
                    if (fcUI_WaitingMessageManager.instance != null)
                        fcUI_WaitingMessageManager.instance.Close();
                }
                break;
        }

		return false;
	}
}
