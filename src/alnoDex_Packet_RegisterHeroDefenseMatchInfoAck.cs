/*
 * Decodes the registration reply for hero defense match info but keeps nothing from it, and Update
 * changes no state.
 */
using UnityEngine;

public class alnoDex_Packet_RegisterHeroDefenseMatchInfoAck : fcGameMessage
{
    public alnoDex_Packet_RegisterHeroDefenseMatchInfoAck() { }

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
