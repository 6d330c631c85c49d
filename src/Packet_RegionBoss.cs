/// <summary>
/// Covers the region boss messages: notifications that a boss was created or died, starting a
/// fight, damage updates, the boss list, one boss's detail, rank lists and a reward request. A long
/// boss number, named region_boss_no or _region_boss_no, links the death notice, start, damage,
/// info, rank and reward messages. The list and rank acknowledgements each decode a fixed 10
/// entries, followed by a count and a relay_packet_state byte.
/// </summary>
public class fcPacket_NotifyCreateRegionBossAck : fcPacketBase_Ack
{
    /// <summary>
    /// This stays null until a notification is decoded. Each decode assigns a new RegionBossInfo,
    /// so an earlier reference keeps its old data.
    /// </summary>
    public RegionBossInfo _region_boss_info;

    public override fcPacketType type { get { return fcPacketType.Packet_NotifyCreateRegionBossAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        _region_boss_info = new RegionBossInfo();
        _region_boss_info.Deserialize(ref stream);
    }
}

public class fcPacket_NotifyDeadRegionBossAck : fcPacketBase_Ack
{
    public long _region_boss_no;

    public override fcPacketType type { get { return fcPacketType.Packet_NotifyDeadRegionBossAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _region_boss_no);
    }
}

public class fcPacket_StartRegionBossReq : fcPacketBase_Req
{
    public bool _is_restart;
    public bool _is_auto_play;
    public byte _hero_deck_index;
    public long region_boss_no;
    public byte preset_index;
    public byte battle_speed_type;

    public override fcPacketType type { get { return fcPacketType.Packet_StartRegionBossReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        // The fields go out in exactly this order, so reordering these lines changes the byte
        // layout the receiver reads.
        Serialize(ref stream, _is_restart);
        Serialize(ref stream, _is_auto_play);
        Serialize(ref stream, _hero_deck_index);
        Serialize(ref stream, region_boss_no);
        Serialize(ref stream, preset_index);
        Serialize(ref stream, battle_speed_type);
    }
}

public class fcPacket_StartRegionBossAck : fcPacketBase_Ack
{
    public byte _result;
    public ushort _stage_key;
    public bool _is_restart;
    public long _region_boss_no;
    public byte _play_cnt;
    public byte _battle_speed_type;

    public override fcPacketType type { get { return fcPacketType.Packet_StartRegionBossAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The reply does not mirror the request. After _result come _stage_key, then the echoed
        // _is_restart and _region_boss_no, then _play_cnt and _battle_speed_type.
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _stage_key);
        Deserialize(ref stream, ref _is_restart);
        Deserialize(ref stream, ref _region_boss_no);
        Deserialize(ref stream, ref _play_cnt);
        Deserialize(ref stream, ref _battle_speed_type);
    }
}

public class fcPacket_UpdateRegionBossPointAck : fcPacketBase_Ack
{
    public long _region_boss_no;
    public int _damage;
    public int _result_total_damage;

    public override fcPacketType type { get { return fcPacketType.Packet_UpdateRegionBossPointAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The payload is the boss number followed by two ints, _damage and then
        // _result_total_damage.
        Deserialize(ref stream, ref _region_boss_no);
        Deserialize(ref stream, ref _damage);
        Deserialize(ref stream, ref _result_total_damage);
    }
}

public class fcPacket_GetRegionBossInfoListReq : fcPacketBase_Req
{
    public override fcPacketType type { get { return fcPacketType.Packet_GetRegionBossInfoListReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

public class fcPacket_GetRegionBossInfoListAck : fcPacketBase_Ack
{
    public byte region_boss_info_list_cnt;
    public byte relay_packet_state;

    /// <summary>
    /// Unlike the region quest list, no constructor fills these ten slots; _ByteToPacket allocates
    /// each one as it reads.
    /// </summary>
    public RegionBossInfo[] _region_boss_info_list = new RegionBossInfo[10];

    public override fcPacketType type { get { return fcPacketType.Packet_GetRegionBossInfoListAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // Looping on Length ties the number of entries read to the array size, so changing the 10
        // above changes the wire layout.
        for (int i = 0; i < _region_boss_info_list.Length; i++)
        {
            _region_boss_info_list[i] = new RegionBossInfo();
            _region_boss_info_list[i].Deserialize(ref stream);
        }

        // The count and relay_packet_state trail the fixed block of entries.
        Deserialize(ref stream, ref region_boss_info_list_cnt);
        Deserialize(ref stream, ref relay_packet_state);
    }
}

public class fcPacket_GetRegionBossInfoReq : fcPacketBase_Req
{
    public long _region_boss_no;

    public override fcPacketType type { get { return fcPacketType.Packet_GetRegionBossInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _region_boss_no);
    }
}

public class fcPacket_GetRegionBossInfoAck : fcPacketBase_Ack
{
    public RegionBossDetailInfo _region_boss_detail_info = new RegionBossDetailInfo();

    public override fcPacketType type { get { return fcPacketType.Packet_GetRegionBossInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        _region_boss_detail_info.Deserialize(ref stream);
    }
}

public class fcPacket_GetRegionBossRankAck : fcPacketBase_Ack
{
    public long _region_boss_no;
    public byte _region_boss_rank_cnt;
    public byte relay_packet_state;

    public RegionBossRank[] _region_boss_rank = new RegionBossRank[10];

    public override fcPacketType type { get { return fcPacketType.Packet_GetRegionBossRankAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // Here the boss number comes before the rank entries, whereas in the list acknowledgement
        // the entries come first.
        Deserialize(ref stream, ref _region_boss_no);

        // The loop is bound to Length, so exactly 10 RegionBossRank entries are read, each into a
        // new instance.
        for (int i = 0; i < _region_boss_rank.Length; i++)
        {
            _region_boss_rank[i] = new RegionBossRank();
            _region_boss_rank[i].Deserialize(ref stream);
        }

        Deserialize(ref stream, ref _region_boss_rank_cnt);
        Deserialize(ref stream, ref relay_packet_state);
    }
}

public class fcPacket_GetRegionBossRewardReq : fcPacketBase_Req
{
    public long _region_boss_no;

    public override fcPacketType type { get { return fcPacketType.Packet_GetRegionBossRewardReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        // Only the boss number is sent.
        Serialize(ref stream, _region_boss_no);
    }
}
