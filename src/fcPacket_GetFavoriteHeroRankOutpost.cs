/*
 * Pairs an empty request with an acknowledgement holding two jagged tables of seven rows by ten
 * entries. The rows are allocated in the constructor, and then the whole hero_key table is read
 * before the whole use_cnt table.
 */
using System;

public class fcPacket_GetFavoriteHeroRankOutpostReq : fcPacketBase_Req
{

    public fcPacket_GetFavoriteHeroRankOutpostReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetFavoriteHeroRankOutpostReq); } }

    /// <summary>
    /// There is no payload; only the packet type distinguishes this request.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {

    }

    #endregion
}
public class fcPacket_GetFavoriteHeroRanOutpostAck : fcPacketBase_Ack
{
    public int[][] hero_key = new int[7][];
    public Int64[][] use_cnt = new Int64[7][];

    public fcPacket_GetFavoriteHeroRanOutpostAck()
    {
        // 7 rows × 10 slots gives 70 entries in each table, and every row exists before any read.
        for(int i = 0; i < 7; i++)
        {
            hero_key[i] = new int[10];
            use_cnt[i] = new Int64[10];
        }
    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetFavoriteHeroRankOutpostAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // hero_key is read in full before use_cnt, matching the wire order.
        this.Deserialize(ref stream, ref this.hero_key);
        this.Deserialize(ref stream, ref this.use_cnt);
    }

    #endregion


}
