/*
 * On a zero result, confirms the cancelled match registration and resets the guild battle state to
 * None. It also messages the guild main popup with sub-message 2 and the squad war apply popup.
 * Nonzero results do nothing.
 */
using UnityEngine;

public class alnoDex_Packet_UnregisterGuildBattleMatchAck : fcGameMessage
{
    public fcPacket_UnregisterGuildBattleMatchAck _ack	= new fcPacket_UnregisterGuildBattleMatchAck();

    public alnoDex_Packet_UnregisterGuildBattleMatchAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        if(_ack._result == 0)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Match_Registe_Cencel"));
            fcSingleton<fcGuildManager>.Instance.SetGuildBattleState((int)GuildBattleStateType.None);

            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Guild_Main, 2);
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_GuildBattle_GuildSquadWarApplyPopup);
        }
		
		return false;
	}
}
