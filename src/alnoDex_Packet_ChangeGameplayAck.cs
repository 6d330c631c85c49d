/*
 * Applies the server's answer to a gameplay change. SetData stores the new gameplay number in the
 * shared game-server info, and Update closes the current connection and sets the login step back
 * to ConnectLoadBalancer.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------------------
//-------------------------------------------------------------------------------------------------
public class alnoDex_Packet_ChangeGameplayAck : fcGameMessage
{
	//-------------------------------------------------------------------------------------------------
	public					alnoDex_Packet_ChangeGameplayAck() {}

	//-------------------------------------------------------------------------------------------------
	public	override		void	SetData(byte[] pData)
	{
		fcPacket_ChangeGameplayAck	packet	= new fcPacket_ChangeGameplayAck(); packet.ByteToPacket(pData);
        // The decoded number goes straight into the shared game-server info, so later login steps
        // read it from there.
        fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.gamePlayNo = packet.gameplay_no;                
	}
	
	//-------------------------------------------------------------------------------------------------
	public	override		bool	Update()
	{
        // Net
        fcSingleton<fcNetManager>.Instance.NetClose(fcE_NetCloseReason.None);

        // Closing first and then setting ConnectLoadBalancer restarts the login sequence at the
        // load-balancer step, not at the game-server step.
        fcGameManager.loginStep = fcGameManager.LoginStep.ConnectLoadBalancer;

		return false;
	}
}
