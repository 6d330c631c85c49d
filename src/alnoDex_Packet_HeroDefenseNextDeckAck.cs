/*
 * Receives the next hero defense card. SetData keeps the single hero number and Update appends it
 * to player info's next-card list, so repeated replies accumulate in arrival order.
 */
using UnityEngine;

public class alnoDex_Packet_HeroDefenseNextDeckAck : fcGameMessage
{
    private ulong hero_no;

    public alnoDex_Packet_HeroDefenseNextDeckAck() { }

    public override void SetData(byte[] pData)
    {
        fcPacket_HeroDefenseNextDeckAck ack = new fcPacket_HeroDefenseNextDeckAck();
        ack.ByteToPacket(pData);

        hero_no = ack.hero_no;
    }

    public override bool Update()
    {
        fcSingleton<fcPlayerInfo>.Instance.lstHeroDefenseBattleNextCard.Add(hero_no);

        return false;
    }
}
