/// <summary>
/// Decodes the player number, then exactly ten GuildPointRankInfo entries. A new entry is allocated
/// for every slot each time a packet is decoded.
/// </summary>
public class fcPacket_GetGuildPointRankAck : fcPacketBase_Ack
{
    public ulong _player_no = 0;
    public GuildPointRankInfo[] info = new GuildPointRankInfo[10];

    public fcPacket_GetGuildPointRankAck() { }

    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildPointRankAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        for (int i = 0; i < 10; ++i)
        {
            info[i] = new GuildPointRankInfo();
            info[i].Deserialize(ref stream);
        }
    }
}
