/*
 * Pairs an empty request with an acknowledgement that reads two ten-entry arrays: all ten hero
 * keys (int) first, then all ten use counts (Int64).
 */
using System;

public class fcPacket_GetFavoriteHeroRankArenaReq : fcPacketBase_Req
{

    public fcPacket_GetFavoriteHeroRankArenaReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetFavoriteHeroRankArenaReq); } }

    /// <summary>
    /// There is no payload; only the packet type distinguishes this request.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
    #endregion
}

public class fcPacket_GetFavoriteHeroRankArenaAck : fcPacketBase_Ack
{
                              // Max: 10
    public int[] hero_key = new int[10];
                              // Max: 10
    public Int64[] use_cnt = new Int64[10];  // Max:10

    public fcPacket_GetFavoriteHeroRankArenaAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetFavoriteHeroRankArenaAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The two arrays come back to back, not interleaved entry by entry, so hero_key must be
        // read before use_cnt.
        this.Deserialize(ref stream, ref this.hero_key);
        this.Deserialize(ref stream, ref this.use_cnt);
    }
    #endregion
}
