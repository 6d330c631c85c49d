/*
 * Overwrites the player's stored honor with the reply's value; no difference is computed and no
 * result code is checked.
 */
using UnityEngine;

public class alnoDex_Packet_GetHonorAck : fcGameMessage
{
    ushort  _honor;

    public alnoDex_Packet_GetHonorAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetHonorAck packet = new fcPacket_GetHonorAck();
        packet.ByteToPacket(pData);

        _honor = packet.honor;
    }

    public override bool Update()
    {
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.honor = _honor;
        return false;
    }
}
