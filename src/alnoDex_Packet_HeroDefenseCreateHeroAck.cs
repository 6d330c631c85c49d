/*
 * Spawns a hero in the hero defense battle. SetData copies the decoded hero info into a field this
 * message owns, and Update asks the battle manager to create a character from it.
 */
using UnityEngine;

public class alnoDex_Packet_HeroDefenseCreateHeroAck : fcGameMessage
{
    private BattleRoomHeroInfo hero_info = new BattleRoomHeroInfo();
    
    public alnoDex_Packet_HeroDefenseCreateHeroAck() { }

    public override void SetData(byte[] pData)
    {
        fcPacket_HeroDefenseCreateHeroAck ack = new fcPacket_HeroDefenseCreateHeroAck();
        ack.ByteToPacket(pData);
        
        hero_info.Copy(ack.hero_info);        
    }

    public override bool Update()
    {        
        fcCharacter character =  fcSingleton<fcBattleManager>.Instance.CreateChacter(hero_info);

        return false;
    }
}
