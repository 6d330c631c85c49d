/*
 * Sets the player's hero defense battle deck. SetData and Update each clone the array, so neither
 * the packet nor player info shares storage with this message.
 */
using UnityEngine;

public class alnoDex_Packet_HeroDefenseDeckAck : fcGameMessage
{
    private ulong[] hero_no = new ulong[5];

    public alnoDex_Packet_HeroDefenseDeckAck() { }

    public override void SetData(byte[] pData)
    {
        fcPacket_HeroDefenseDeckAck ack = new fcPacket_HeroDefenseDeckAck();
        ack.ByteToPacket(pData);      

        hero_no = (ulong[])ack.hero_no.Clone();
    }

    public override bool Update()
    {
        fcSingleton<fcPlayerInfo>.Instance.heroDefenseBattleDeck = (ulong[])hero_no.Clone();

        return false;
    }
}
