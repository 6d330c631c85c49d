/*
 * Shows the result of a guild search. A guild number of 0 in the reply gets a no-result message
 * box; otherwise the guild is passed to AddRecommentGuild and sent to the guild list popup with
 * sub-type 1.
 */
using UnityEngine;

public class alnoDex_Packet_GetSearchGuildAck : fcGameMessage 
{
    public fcPacket_GetSearchGuildAck _ack = new fcPacket_GetSearchGuildAck();

    public alnoDex_Packet_GetSearchGuildAck()
	{
	}

	public override void SetData (byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

	public override bool Update ()
	{
        if (_ack.info._guild_no == 0)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Search_NO_Result", true), fcE_MESSAGEBOX_TYPE.OK, null);
            return false;
        }

        fcSingleton<fcGuildManager>.Instance.AddRecommentGuild(_ack.info);

        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Guild_List, 1, _ack.info);

        return false;
	}
}
