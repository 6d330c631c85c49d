/// <summary>
/// Defines requests and acknowledgements for ranking boards, plus a base-info notification. The
/// outpost, arena, world boss and player level boards each come in a full variant and a buddy
/// variant, and there is also a notorious boss board. Each request serializes at most one selector,
/// a wday byte or a boss_key ushort, and several send no payload. Each ranking acknowledgement
/// reads a result byte, echoes its selector, then decodes a fixed number of entries: 100 for full
/// boards and 50 for buddy boards, whatever the sender filled. Every full board except the
/// notorious boss board ends with player_rank after the entries, and the buddy boards carry no
/// player_rank.
/// </summary>
public class fcPacket_NotifyRankingBoardBaseInfoAck : fcPacketBase_Ack
{
    public byte wday;
    public ushort boss_key;

    public override fcPacketType type { get { return fcPacketType.Packet_NotifyRankingBoardBaseInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // There is no result byte here, unlike the ranking acknowledgements. The payload is wday
        // followed directly by boss_key.
        Deserialize(ref stream, ref wday);
        Deserialize(ref stream, ref boss_key);
    }
}

public class fcPacket_GetOutpostRankingBoardInfoReq : fcPacketBase_Req
{
    /// <summary>
    /// This is the request's only payload, and the acknowledgement echoes it back in its own wday
    /// field.
    /// </summary>
    public byte wday;

    public override fcPacketType type { get { return fcPacketType.Packet_GetOutpostRankingBoardInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, wday);
    }
}

public class fcPacket_GetOutpostRankingBoardInfoAck : fcPacketBase_Ack
{
    public byte result;
    public byte wday;
    public int player_rank;
    /// <summary>
    /// The array is sized to 100, but its slots stay null until _ByteToPacket puts a new instance
    /// in each one.
    /// </summary>
    public OutpostRankingBoardInfo[] outpost_ranking_board_info = new OutpostRankingBoardInfo[100];

    public override fcPacketType type { get { return fcPacketType.Packet_GetOutpostRankingBoardInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref wday);

        // The count of 100 is fixed in code, not read from the stream, so the reader always
        // consumes exactly 100 entries. A shorter payload would shift player_rank and misread it.
        for (int i = 0; i < 100; i++)
        {
            // Each decode allocates a new instance per slot, so a reference to an entry taken from
            // an earlier decode keeps its old contents.
            outpost_ranking_board_info[i] = new OutpostRankingBoardInfo();
            outpost_ranking_board_info[i].Deserialize(ref stream);
        }

        // player_rank is declared before the array but read after it. The wire order follows these
        // reads, not the field order.
        Deserialize(ref stream, ref player_rank);
    }
}

/// <summary>
/// There is no selector, so the request carries no payload of its own.
/// </summary>
class fcPacket_GetArenaRankingBoardInfoReq : fcPacketBase_Req
{
    public override fcPacketType type { get { return fcPacketType.Packet_GetArenaRankingBoardInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

public class fcPacket_GetArenaRankingBoardInfoAck : fcPacketBase_Ack
{
    public byte result;
    public int player_rank;
    public ArenaRankingBoardInfo[] arena_ranking_board_info = new ArenaRankingBoardInfo[100];

    public override fcPacketType type { get { return fcPacketType.Packet_GetArenaRankingBoardInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);

        // The layout is the same fixed 100-entry block as the outpost board, except that no wday
        // sits between result and the entries.
        for (int i = 0; i < 100; i++)
        {
            arena_ranking_board_info[i] = new ArenaRankingBoardInfo();
            arena_ranking_board_info[i].Deserialize(ref stream);
        }

        Deserialize(ref stream, ref player_rank);
    }
}

public class fcPacket_GetWorldBossRankingBoardInfoReq : fcPacketBase_Req
{
    /// <summary>
    /// This selects the boss whose board is wanted, and the acknowledgement echoes it in its
    /// boss_key.
    /// </summary>
    public ushort boss_key;

    public override fcPacketType type { get { return fcPacketType.Packet_GetWorldBossRankingBoardInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, boss_key);
    }
}

public class fcPacket_GetWorldBossRankingBoardInfoAck : fcPacketBase_Ack
{
    public byte result;
    public ushort boss_key;
    public int player_rank;
    public WorldBossRankingBoardInfo[] world_boss_ranking_board_info = new WorldBossRankingBoardInfo[100];

    public override fcPacketType type { get { return fcPacketType.Packet_GetWorldBossRankingBoardInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        // The ushort boss_key comes between result and the entries, so it must be consumed before
        // the first WorldBossRankingBoardInfo.
        Deserialize(ref stream, ref boss_key);

        for (int i = 0; i < 100; i++)
        {
            world_boss_ranking_board_info[i] = new WorldBossRankingBoardInfo();
            world_boss_ranking_board_info[i].Deserialize(ref stream);
        }

        // player_rank trails the 100 entries here as well.
        Deserialize(ref stream, ref player_rank);
    }
}

public class fcPacket_GetPlayerLevelRankingBoardInfoReq : fcPacketBase_Req
{
    public override fcPacketType type { get { return fcPacketType.Packet_GetPlayerLevelRankingBoardInfoReq; } }

    /// <summary>
    /// There is no payload, the same as the arena request.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

public class fcPacket_GetPlayerLevelRankingBoardInfoAck : fcPacketBase_Ack
{
    public byte result;
    public int player_rank;
    public PlayerLevelRankingBoardInfo[] player_level_ranking_board_info = new PlayerLevelRankingBoardInfo[100];

    public override fcPacketType type { get { return fcPacketType.Packet_GetPlayerLevelRankingBoardInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);

        // The board uses the same 100-slot block; only the entry type differs from the arena
        // board.
        for (int i = 0; i < 100; i++)
        {
            player_level_ranking_board_info[i] = new PlayerLevelRankingBoardInfo();
            player_level_ranking_board_info[i].Deserialize(ref stream);
        }

        Deserialize(ref stream, ref player_rank);
    }
}

public class fcPacket_GetBuddyOutpostRankingBoardInfoReq : fcPacketBase_Req
{
    public byte wday;

    public override fcPacketType type { get { return fcPacketType.Packet_GetBuddyOutpostRankingBoardInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, wday);
    }
}

public class fcPacket_GetBuddyOutpostRankingBoardInfoAck : fcPacketBase_Ack
{
    public byte result;
    public byte wday;
    /// <summary>
    /// Buddy boards hold 50 slots instead of the 100 used by the full boards.
    /// </summary>
    public OutpostRankingBoardInfo[] outpost_ranking_board_info = new OutpostRankingBoardInfo[50];

    public override fcPacketType type { get { return fcPacketType.Packet_GetBuddyOutpostRankingBoardInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref wday);

        // Exactly 50 entries are read and nothing follows them. No buddy variant has a
        // player_rank.
        for (int i = 0; i < 50; i++)
        {
            outpost_ranking_board_info[i] = new OutpostRankingBoardInfo();
            outpost_ranking_board_info[i].Deserialize(ref stream);
        }
    }
}

public class fcPacket_GetBuddyArenaRankingBoardInfoReq : fcPacketBase_Req
{
    public override fcPacketType type { get { return fcPacketType.Packet_GetBuddyArenaRankingBoardInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

public class fcPacket_GetBuddyArenaRankingBoardInfoAck : fcPacketBase_Ack
{
    public byte result;
    public ArenaRankingBoardInfo[] arena_ranking_board_info = new ArenaRankingBoardInfo[50];

    public override fcPacketType type { get { return fcPacketType.Packet_GetBuddyArenaRankingBoardInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);

        // The arena buddy layout is result and then 50 entries, with no selector echoed.
        for (int i = 0; i < 50; i++)
        {
            arena_ranking_board_info[i] = new ArenaRankingBoardInfo();
            arena_ranking_board_info[i].Deserialize(ref stream);
        }
    }
}

public class fcPacket_GetBuddyWorldBossRankingBoardInfoReq : fcPacketBase_Req
{
    public ushort boss_key;

    public override fcPacketType type { get { return fcPacketType.Packet_GetBuddyWorldBossRankingBoardInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, boss_key);
    }
}

public class fcPacket_GetBuddyWorldBossRankingBoardInfoAck : fcPacketBase_Ack
{
    public byte result;
    public ushort boss_key;
    public WorldBossRankingBoardInfo[] world_boss_ranking_board_info = new WorldBossRankingBoardInfo[50];

    public override fcPacketType type { get { return fcPacketType.Packet_GetBuddyWorldBossRankingBoardInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        // boss_key is echoed before the 50 entries, in the same position as on the full world boss
        // board.
        Deserialize(ref stream, ref boss_key);

        for (int i = 0; i < 50; i++)
        {
            world_boss_ranking_board_info[i] = new WorldBossRankingBoardInfo();
            world_boss_ranking_board_info[i].Deserialize(ref stream);
        }
    }
}

public class fcPacket_GetBuddyPlayerLevelRankingBoardInfoReq : fcPacketBase_Req
{
    public override fcPacketType type { get { return fcPacketType.Packet_GetBuddyPlayerLevelRankingBoardInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

public class fcPacket_GetBuddyPlayerLevelRankingBoardInfoAck : fcPacketBase_Ack
{
    public byte result;
    public PlayerLevelRankingBoardInfo[] player_level_ranking_board_info = new PlayerLevelRankingBoardInfo[50];

    public override fcPacketType type { get { return fcPacketType.Packet_GetBuddyPlayerLevelRankingBoardInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);

        // The reader consumes 50 entries after result, and nothing trails them.
        for (int i = 0; i < 50; i++)
        {
            player_level_ranking_board_info[i] = new PlayerLevelRankingBoardInfo();
            player_level_ranking_board_info[i].Deserialize(ref stream);
        }
    }
}

public class fcPacket_GetNotoriousBossRankingBoardInfoReq : fcPacketBase_Req
{
    public override fcPacketType type { get { return fcPacketType.Packet_GetNotoriousBossRankingBoardInfoReq; } }

    /// <summary>
    /// There is no payload.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

public class fcPacket_GetNotoriousBossRankingBoardInfoAck : fcPacketBase_Ack
{
    public byte result;
    public NotoriousBossRankingBoardInfo[] notorious_boss_ranking_board_info = new NotoriousBossRankingBoardInfo[100];

    public override fcPacketType type { get { return fcPacketType.Packet_GetNotoriousBossRankingBoardInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);

        // The reader consumes 100 entries after result and then stops. Unlike the other full
        // boards, there is no trailing player_rank.
        for (int i = 0; i < 100; i++)
        {
            notorious_boss_ranking_board_info[i] = new NotoriousBossRankingBoardInfo();
            notorious_boss_ranking_board_info[i].Deserialize(ref stream);
        }
    }
}
