/*
 * Defines the event dungeon packets: requests the client writes into an fcByteStream, and
 * acknowledgements it reads back from one. Each Req class lays out its payload in _PacketToByte
 * and each Ack class in _ByteToPacket. Both do it only by the order of their Serialize or
 * Deserialize calls on one shared stream. Reordering, adding or removing a call therefore moves
 * every later field, and the other side must follow the same sequence. The type property returns
 * the fcPacketType tag that matches each class. Several Acks also contain nested info objects that
 * read themselves from the same stream, between or after the scalar fields.
 */
using System;


/// <summary>
/// Answer to starting an event dungeon; the result byte is read first, followed by the restart flag
/// and the event, stage and play values.
/// </summary>
public class fcPacket_StartEventDungeonAck : fcPacketBase_Ack
{
    public byte result;
    public bool is_restart;
    public UInt64 event_no;
    public UInt16 stage_key;
    public int point;
    public Int16 play_cnt;
    public byte battle_speed_type;

    public fcPacket_StartEventDungeonAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_StartEventDungeonAck;
        }
    }



    /// <summary>
    /// The seven reads follow the declaration order exactly, ending with battle_speed_type; each
    /// field's type picks the Deserialize overload that reads it.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref is_restart);
        Deserialize(ref stream, ref event_no);
        Deserialize(ref stream, ref stage_key);
        Deserialize(ref stream, ref point);
        Deserialize(ref stream, ref play_cnt);
        Deserialize(ref stream, ref battle_speed_type);
    }
}

/// <summary>
/// Result of finishing an event dungeon: one byte for the battle outcome, followed by two int point
/// values.
/// </summary>
public class fcPacket_FinishEventDungeonAck : fcPacketBase_Ack
{
    public byte battle_result;
    public int point;
    public int result_point;

    public fcPacket_FinishEventDungeonAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_FinishEventDungeonAck;
        }
    }



    /// <summary>
    /// Reads battle_result, then point, then result_point; keep this order in step with the sender.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref battle_result);
        Deserialize(ref stream, ref point);
        Deserialize(ref stream, ref result_point);
    }
}

public class fcPacket_EventDungeonDetailInfoListAck : fcPacketBase_Ack
{
    public byte event_dungeon_detail_info_cnt;
    public bool send_complete;
    /// <summary>
    /// Always 15 slots, created at construction, and every element is replaced each time the packet
    /// is read.
    /// </summary>
    public EventDungeonDetailInfo[] event_dungeon_detail_info = new EventDungeonDetailInfo[15];

    public fcPacket_EventDungeonDetailInfoListAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_EventDungeonDetailInfoListAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // All 15 entries are read without checking event_dungeon_detail_info_cnt, each into a new
        // object, so old contents are dropped. The count and the send_complete flag sit after the
        // array in the stream, so they are only known once all 15 slots have been consumed.
        for (int i = 0; i < 15; i++)
        {
            event_dungeon_detail_info[i] = new EventDungeonDetailInfo();
            event_dungeon_detail_info[i].Deserialize(ref stream);
        }

        Deserialize(ref stream, ref event_dungeon_detail_info_cnt);
        Deserialize(ref stream, ref send_complete);
    }
}

public class fcPacket_EventDungeonDetailInfoReq : fcPacketBase_Req
{
    public ulong event_no;

    public fcPacket_EventDungeonDetailInfoReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_EventDungeonDetailInfoReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, event_no);
    }
}

public class fcPacket_EventDungeonDetailInfoAck : fcPacketBase_Ack
{
    public byte result;
    /// <summary>
    /// Created once with the packet and filled in place by its own Deserialize, so the same object
    /// is overwritten if the packet is read again.
    /// </summary>
    public EventDungeonDetailInfo event_dungeon_detail_info = new EventDungeonDetailInfo();

    public fcPacket_EventDungeonDetailInfoAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_EventDungeonDetailInfoAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        // The nested info continues on the same stream immediately after the result byte.
        event_dungeon_detail_info.Deserialize(ref stream);


    }
}

public class fcPacket_SetEventDungeonDeckInfoReq : fcPacketBase_Req
{
    public ulong event_no;
    /// <summary>
    /// Five hero numbers, sent as one array immediately after event_no.
    /// </summary>
    public ulong[] hero_no = new ulong[5];

    public fcPacket_SetEventDungeonDeckInfoReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_SetEventDungeonDeckInfoReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, event_no);
        // The whole hero_no array goes to a single Serialize call instead of one call per element.
        Serialize(ref stream, hero_no);
    }
}

public class fcPacket_SetEventDungeonDeckInfoAck : fcPacketBase_Ack
{
    public byte result;
    public ulong event_no;
    /// <summary>
    /// Starts as a five-element array; it is passed by ref when read, so afterwards it holds
    /// whatever array Deserialize leaves there.
    /// </summary>
    public ulong[] hero_no = new ulong[5];

    public fcPacket_SetEventDungeonDeckInfoAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_SetEventDungeonDeckInfoAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref event_no);
        Deserialize(ref stream, ref hero_no);
    }
}

public class fcPacket_ReceiveEventDungeonRewardReq : fcPacketBase_Req
{
    public ulong event_no;
    /// <summary>
    /// A single byte chooses the reward, written after the 64-bit event number.
    /// </summary>
    public byte reward_index;

    public fcPacket_ReceiveEventDungeonRewardReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_ReceiveEventDungeonRewardReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, event_no);
        Serialize(ref stream, reward_index);
    }
}

public class fcPacket_ReceiveEventDungeonRewardAck : fcPacketBase_Ack
{
    public byte result;
    public ulong event_no;
    /// <summary>
    /// Four reward flags, read as one array between event_no and coin.
    /// </summary>
    public bool[] is_rewarded = new bool[4];
    public int coin;

    public fcPacket_ReceiveEventDungeonRewardAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_ReceiveEventDungeonRewardAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref event_no);
        Deserialize(ref stream, ref is_rewarded);
        Deserialize(ref stream, ref coin);
    }
}

/// <summary>
/// Point update during an event dungeon battle: the added amount and the resulting total, both
/// ints.
/// </summary>
public class fcPacket_BattleEventDungeonPointAck : fcPacketBase_Ack
{
    public int add_point;
    public int result_point;

    public fcPacket_BattleEventDungeonPointAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_BattleEventDungeonPointAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref add_point);
        Deserialize(ref stream, ref result_point);
    }
}

/// <summary>
/// Shop purchase request; the coin amount to consume is sent by the client together with the shop
/// key.
/// </summary>
public class fcPacket_PurchaseEventDungeonShopReq : fcPacketBase_Req
{
    public ulong event_no;
    public int shop_key;
    public int consume_coin;

    public fcPacket_PurchaseEventDungeonShopReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_PurchaseEventDungeonShopReq;
        }
    }

    /// <summary>
    /// Wire order is event_no, shop_key, consume_coin.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, event_no);
        Serialize(ref stream, shop_key);
        Serialize(ref stream, consume_coin);
    }
}

/// <summary>
/// Purchase answer: echoes event_no and shop_key, then costume_key, a 16-bit hero_key and the coin
/// balance value.
/// </summary>
public class fcPacket_PurchaseEventDungeonShopAck : fcPacketBase_Ack
{
    public byte result;
    public ulong event_no;
    public int shop_key;
    public int costume_key;
    public ushort hero_key;
    public int coin;

    public fcPacket_PurchaseEventDungeonShopAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_PurchaseEventDungeonShopAck;
        }
    }



    /// <summary>
    /// Six reads with result first; hero_key is the only 16-bit field here, between costume_key and
    /// coin.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref event_no);
        Deserialize(ref stream, ref shop_key);
        Deserialize(ref stream, ref costume_key);
        Deserialize(ref stream, ref hero_key);
        Deserialize(ref stream, ref coin);
    }
}
