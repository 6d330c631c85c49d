/*
 * Pairs an empty request with an acknowledgement that reads, in order, a boss key, ten hero keys,
 * ten use counts and a bool flag. Each decoded reply therefore holds the data for a single
 * boss_key.
 */
using System;

public class fcPacket_GetFavoriteHeroRankWorldBossReq : fcPacketBase_Req
{

    public fcPacket_GetFavoriteHeroRankWorldBossReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetFavoriteHeroRankWorldBossReq); } }

    /// <summary>
    /// There is no payload; only the packet type distinguishes this request.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
    #endregion
}



public class fcPacket_GetFavoriteHeroRankWorldBossAck : fcPacketBase_Ack
{
    public int boss_key;
                              // Max: 10
    public int[] hero_key = new int[10];
                              // Max: 10
    public Int64[] use_cnt = new Int64[10];  // Max:10
    public bool send_complete;

    public fcPacket_GetFavoriteHeroRankWorldBossAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetFavoriteHeroRankWorldBossAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // boss_key is read first, and the two arrays that follow belong to it.
        this.Deserialize(ref stream, ref this.boss_key);
        this.Deserialize(ref stream, ref this.hero_key);
        this.Deserialize(ref stream, ref this.use_cnt);
        // The flag is the last field on the wire, so it is read after both ten-entry arrays.
        this.Deserialize(ref stream, ref this.send_complete);


    }
    #endregion

}
