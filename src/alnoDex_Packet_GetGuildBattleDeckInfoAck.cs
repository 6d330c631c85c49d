/*
 * Stores the guild battle deck hero list from the server in the player info. Then it sends a party
 * deck toggle notification tagged with the guild battle delay lock type.
 */
using UnityEngine;

public class alnoDex_Packet_GetGuildBattleDeckInfoAck : fcGameMessage
{
    public fcPacket_GetGuildBattleDeckInfoAck _ack	= new fcPacket_GetGuildBattleDeckInfoAck();

    public alnoDex_Packet_GetGuildBattleDeckInfoAck()
    { }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        fcSingleton<fcPlayerInfo>.Instance.SetGuildBattleDeck(_ack.hero_no_list);

        // _data_int1 carries the lock type as an int. The leave and expel handlers send the same
        // notification after clearing the deck.
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Toggle_PartyDeck_GuildBattleDelay) { _data_int1 = (int)REQUEST_HERO_LIST_LOCK_TYPE.GUILD_BATTLE_DELAY });
        return false;
    }
}
