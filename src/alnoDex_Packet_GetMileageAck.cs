/*
 * Overwrites the player's mileage with the reply's value and refreshes the mileage display; unlike
 * the add-mileage reply, nothing is queued as a reward entry.
 */
using UnityEngine;

public class alnoDex_Packet_GetMileageAck : fcGameMessage
{
    uint    _mileage;

    public alnoDex_Packet_GetMileageAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetMileageAck packet = new fcPacket_GetMileageAck();
        packet.ByteToPacket(pData);

        _mileage = packet.mileage;
    }

    public override bool Update()
    {
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.mileage = _mileage;
        fcSingleton<fcUIManager>.Instance.RefreshPlayerMileage();

        return false;
    }
}
