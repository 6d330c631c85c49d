/*
 * Pairs an empty request with an acknowledgement holding two jagged tables of eight rows by ten
 * entries. The acknowledgement's constructor allocates every row up front. _ByteToPacket then
 * reads the whole hero_key table before the whole use_cnt table.
 */
using System;

public class fcPacket_GetFavoriteHeroRankAdventureReq : fcPacketBase_Req
{

    public fcPacket_GetFavoriteHeroRankAdventureReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetFavoriteHeroRankAdventureReq); } }

    /// <summary>
    /// There is no payload; only the packet type distinguishes this request.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }

    #endregion
}
public class fcPacket_GetFavoriteHeroRankAdeventureAck : fcPacketBase_Ack
{
    const int MAX_REGION_SIZE = 8;               // Max: 8

    public int[][] hero_key = new int[MAX_REGION_SIZE][];
    public Int64[][] use_cnt = new Int64[MAX_REGION_SIZE][];

    public fcPacket_GetFavoriteHeroRankAdeventureAck()
    {
        // Rows are allocated here rather than during the read: 8 rows × 10 slots gives 80 entries
        // in each table.
        for (int i = 0; i < MAX_REGION_SIZE; i++)
        {
            hero_key[i] = new int[10];
            use_cnt[i] = new Int64[10];
        }
        
    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetFavoriteHeroRankAdventureAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The tables arrive one after the other, not interleaved by row.
        this.Deserialize(ref stream, ref this.hero_key);
        this.Deserialize(ref stream, ref this.use_cnt);
    }
    #endregion

}
