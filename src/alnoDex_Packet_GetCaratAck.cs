/*
 * Replaces the player's purchase and reward carat with the server's values and shows the change in
 * the player status display; the reply carries no result code.
 */
using UnityEngine;

public class alnoDex_Packet_GetCaratAck : fcGameMessage
{
    uint _purchase_carat;
    uint _reward_carat;

    public alnoDex_Packet_GetCaratAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetCaratAck packet = new fcPacket_GetCaratAck();
        packet.ByteToPacket(pData);

        _purchase_carat = packet.purchase_carat;
        _reward_carat = packet.reward_carat;
    }

    public override bool Update()
    {
        long before_carat = fcSingleton<fcPlayerInfo>.Instance.CurrentCarat;

        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.purchase_carat = _purchase_carat;
        fcSingleton<fcPlayerInfo>.Instance.p_reward_carat = _reward_carat;

        // Subtracting the long snapshot keeps the result signed, so a drop shows as a negative
        // amount.
        fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddCarat( fcSingleton<fcPlayerInfo>.Instance.CurrentCarat - before_carat );
        return false;
    }
}
