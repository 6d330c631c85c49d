/*
 * Decodes the unregister reply for hero defense match info and discards it; Update changes no
 * state.
 */
using UnityEngine;

public class alnoDex_Packet_UnregisterHeroDefenseMatchInfoAck : fcGameMessage
{
    public alnoDex_Packet_UnregisterHeroDefenseMatchInfoAck() { }

    public override void SetData(byte[] pData)
    {
        fcPacket_RegisterHeroDefenseMatchInfoAck ack = new fcPacket_RegisterHeroDefenseMatchInfoAck();
        ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        return false;
    }
}
