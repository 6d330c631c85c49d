/*
 * Handles the boss reward claim reply and shows an error box for result 1.
 */
using UnityEngine;

public class alnoDex_Packet_ReceiveNotoriousRewardAck : fcGameMessage
{
    public fcPacket_ReceiveNotoriousRewardAck _ack	= new fcPacket_ReceiveNotoriousRewardAck();

    public alnoDex_Packet_ReceiveNotoriousRewardAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
		if( _ack.result == 1 )//일부만 지급 되었을때
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Reward_Get_Err1") );

		// This runs for every result, including failures and partial payment, so the guild main
		// popup is never left locked.
		fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Guild_Main, 1 );//결과값 받아오는 과정에서 막아놨던거 해제

		return false;
	}
}
