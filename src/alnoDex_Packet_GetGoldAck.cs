/*
 * Replaces the player's gold with the server's value and reports the change to the player status
 * display.
 */
using UnityEngine;

public class alnoDex_Packet_GetGoldAck : fcGameMessage
{
    uint _gold;
    
    public alnoDex_Packet_GetGoldAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetGoldAck packet = new fcPacket_GetGoldAck();
        packet.ByteToPacket(pData);

        _gold = packet.gold;
    }

    public override bool Update()
    {
        long before_gold = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;
        fcSingleton<fcPlayerInfo>.Instance.CurrentGold = _gold;

        // The long snapshot keeps the difference signed: 500 to 300 gives -200.
        fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddGold( fcSingleton<fcPlayerInfo>.Instance.CurrentGold - before_gold );
        return false;
    }
}
