/*
 * Confirms a saved guild battle deck. A zero result shows the save complete message, any other
 * result returns without feedback, and no local deck data changes here.
 */
using UnityEngine;

public class alnoDex_Packet_SetGuildBattleDeckInfoAck : fcGameMessage
{
    public fcPacket_SetGuildBattleDeckInfoAck _ack	= new fcPacket_SetGuildBattleDeckInfoAck();

    public alnoDex_Packet_SetGuildBattleDeckInfoAck()
    { }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        if( _ack._result != 0 )
            return false;

        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattleDeck_Save_Complete"));

        return false;
    }
}
