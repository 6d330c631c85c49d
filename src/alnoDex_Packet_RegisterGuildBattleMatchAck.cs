/*
 * Handles the reply to registering for a guild battle match. Nonzero results show a message only
 * for code 1. A zero result shows a confirmation, sets the guild battle state to Registe, and
 * messages the guild main popup and the squad war apply popup.
 */
using UnityEngine;

public class alnoDex_Packet_RegisterGuildBattleMatchAck : fcGameMessage
{
    public fcPacket_RegisterGuildBattleMatchAck _ack	= new fcPacket_RegisterGuildBattleMatchAck();

    public alnoDex_Packet_RegisterGuildBattleMatchAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        // The braceless if owns the whole switch and the else pairs with that if, so a zero result
        // never reaches the switch.
        if (_ack._result != 0)
            switch (_ack._result)
            {
                case 1: // ALREADY_APPLIED_BATTLEINFO
                    {
                        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Match_Registe_Already"));
                    }
                    break;
            }
        else
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Match_Registe_OK"));
            fcSingleton<fcGuildManager>.Instance.SetGuildBattleState((int)GuildBattleStateType.Registe);

            // The unregister handler sends the same two UI messages, but after setting the state
            // to None.
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Guild_Main, 2);
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_GuildBattle_GuildSquadWarApplyPopup);
        }
		return false;
	}
}
