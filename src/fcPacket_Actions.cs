/*
 * Defines the network messages for chat, chat blocking and rankings, game-master bans, company
 * production, equipment management, event attendance and event dungeons. Each request class writes
 * its fields into an fcByteStream in _PacketToByte, and each acknowledgement class reads its
 * fields back in _ByteToPacket, while the type property reports which fcPacketType the class
 * stands for. The sequence of Serialize and Deserialize calls is the byte layout, and it often
 * differs from the order the fields are declared in, so it has to stay as written. Arrays are
 * created at fixed lengths and the decode loops fill every slot, so a list reply carries its full
 * capacity whatever its count field holds.
 */
using System.Collections.Generic;

#region SendPacket

#region Chatting

/// <summary>
/// Decodes the reply to a chat player lookup: a result byte, two player numbers, then the name,
/// read in that order.
/// </summary>
public class fcPacket_GetChatPlayerInfoAck : fcPacketBase_Ack
{
    public byte _result;
    public ulong _player_no;
    public ulong _rev_player_no;
    /// <summary>
    /// Allocated at 21 characters before any decode, so the Deserialize call for the name is handed
    /// a buffer of that length rather than null.
    /// </summary>
    public char[] _name = new char[21];

    public fcPacket_GetChatPlayerInfoAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_GetChatPlayerInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _rev_player_no);
        Deserialize(ref stream, ref _name);
    }
}

/// <summary>
/// Shared body for outgoing chat messages in three fixed sizes; the subclasses only choose the text
/// capacity and the packet type, while this class owns the text buffer and the chat header.
/// </summary>
public class fcPacket_ChatBaseReq : fcPacketBase_Req
{
    public char[] _text;
    public ChatBaseInfo _chat_base_info = new ChatBaseInfo();

    /// <summary>
    /// textlength becomes the fixed capacity of _text; the subclasses pass 16, 32 or 64, and a new
    /// char array starts with every element as '\0', so characters past the message stay '\0'.
    /// </summary>
    public fcPacket_ChatBaseReq(int textlength)
    {
        _text = new char[textlength];
    }
    /// <summary>
    /// Picks the smallest sized request that can hold message and copies the characters in at index
    /// 0. Example: a 20-character message fails the 16 test, passes the 32 test, becomes a
    /// Chat32Req, and indices 20 to 31 stay '\0'. An empty string takes the 16 branch and gives an
    /// all-'\0' buffer. A null message throws at message.Length.
    /// </summary>
    public static fcPacket_ChatBaseReq Factory(string message)
    {
        fcPacket_ChatBaseReq pPacket = null;

        if (message.Length <= 16)
        {
            pPacket = new fcPacket_Chat16Req();
        }
        else if (message.Length <= 32)
        {
            pPacket = new fcPacket_Chat32Req();
        }
        else if (message.Length <= 64)
        {
            pPacket = new fcPacket_Chat64Req();
        }
        else
        {
            // Messages longer than 64 characters get no packet at all; nothing is truncated or
            // split here, so callers have to handle the null result.
            return null;
        }

        // 메시지 하나 글자씩 집어 넣는다.
        message.CopyTo(0, pPacket._text, 0, message.Length);

        return pPacket;
    }

    /// <summary>
    /// The base reports Packet_None; Factory only ever returns one of the three sized subclasses,
    /// and each overrides this with its own request type.
    /// </summary>
    public override fcPacketType type { get { return fcPacketType.Packet_None; } }

    /// <summary>
    /// The chat header is written before the text, so swapping these two calls would change the
    /// byte layout the receiver expects.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        _chat_base_info.Serialize(ref stream);
        Serialize(ref stream, _text);
    }
}

/// <summary>
/// Fixes the capacity at 16; Factory chooses it for messages of 0 to 16 characters.
/// </summary>
public class fcPacket_Chat16Req : fcPacket_ChatBaseReq
{
    public fcPacket_Chat16Req()
        : base(16)
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_Chat16Req; } }
}

/// <summary>
/// Fixes the capacity at 32; Factory chooses it for messages of 17 to 32 characters.
/// </summary>
public class fcPacket_Chat32Req : fcPacket_ChatBaseReq
{
    public fcPacket_Chat32Req()
        : base(32)
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_Chat32Req; } }
}

/// <summary>
/// Fixes the capacity at 64; Factory chooses it for messages of 33 to 64 characters.
/// </summary>
public class fcPacket_Chat64Req : fcPacket_ChatBaseReq
{
    public fcPacket_Chat64Req()
        : base(64)
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_Chat64Req; } }
}

#region Chat16

/// <summary>
/// Decodes an incoming chat message; which sized subclass is constructed decides the length of the
/// _text buffer handed to Deserialize, 16, 32 or 64 characters.
/// </summary>
public class fcPacket_ChatBaseAck : fcPacketBase_Ack
{
    public byte _result;
    public byte _type;
    public ulong _recv_player_no;
    public ulong _send_player_no;
    public char[] _text;

    public byte _auth_level;
    public char[] _name = new char[21];

    public fcPacket_ChatBaseAck(int textLength)
    {
        _text = new char[textLength];
    }

    public override fcPacketType type { get { return fcPacketType.Packet_None; } }
    /// <summary>
    /// The read order differs from the declaration order: the name comes before the text and
    /// _auth_level is read last. That order is the layout, so moving a line shifts every later
    /// field.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _type);
        Deserialize(ref stream, ref _recv_player_no);
        Deserialize(ref stream, ref _send_player_no);
        Deserialize(ref stream, ref _name);
        Deserialize(ref stream, ref _text);
        Deserialize(ref stream, ref _auth_level);
    }
}

/// <summary>
/// Reply variant with a 16-character text buffer, reported as Packet_Chat16Ack.
/// </summary>
public class fcPacket_Chat16Ack : fcPacket_ChatBaseAck
{
    public fcPacket_Chat16Ack()
        : base(16)
    {

    }
    public override fcPacketType type { get { return fcPacketType.Packet_Chat16Ack; } }
}
/// <summary>
/// Reply variant with a 32-character text buffer, reported as Packet_Chat32Ack.
/// </summary>
public class fcPacket_Chat32Ack : fcPacket_ChatBaseAck
{
    public fcPacket_Chat32Ack()
        : base(32)
    {

    }
    public override fcPacketType type { get { return fcPacketType.Packet_Chat32Ack; } }
}
/// <summary>
/// Reply variant with a 64-character text buffer, reported as Packet_Chat64Ack.
/// </summary>
public class fcPacket_Chat64Ack : fcPacket_ChatBaseAck
{
    public fcPacket_Chat64Ack()
        : base(64)
    {

    }
    public override fcPacketType type { get { return fcPacketType.Packet_Chat64Ack; } }
}

#endregion

#region BlockPlayer


/// <summary>
/// Sends a change to the chat block list: the _mode byte first, then the block player info, which
/// writes itself into the same stream.
/// </summary>
public class fcPacket_SetChatBlockPlayerReq : fcPacketBase_Req
{
    // ChatBlockPlayer Setting Mode
    public byte _mode;
    public fcChatBlockPlayerInfo _blockPlayerInfo = new fcChatBlockPlayerInfo();

    // Constructor

    public fcPacket_SetChatBlockPlayerReq()
    {
    }
    // Virtual Function

    public override fcPacketType type { get { return fcPacketType.Packet_SetChatBlockPlayerReq; } }
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _mode);
        _blockPlayerInfo.Serialize(ref stream);
    }
}

/// <summary>
/// Decodes the reply to a block-list change as result, the mode, then the block player info,
/// decoded into the object created with the packet.
/// </summary>
public class fcPacket_SetChatBlockPlayerAck : fcPacketBase_Ack
{
    public byte _result;
    public byte _mode;
    public fcChatBlockPlayerInfo _blockPlayerInfo = new fcChatBlockPlayerInfo();

    // Constructor
    public fcPacket_SetChatBlockPlayerAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_SetChatBlockPlayerAck; } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _mode);
        _blockPlayerInfo.Deserialize(ref stream);
    }
}

/// <summary>
/// Decodes the whole chat block list in one message: fifty entries followed by the count of
/// players.
/// </summary>
public class fcPacket_GetChatBlockPlayerListAck : fcPacketBase_Ack
{
    public byte _player_count;
    public fcChatBlockPlayerInfo[] _blockPlayerInfos = new fcChatBlockPlayerInfo[50];

    // Constructor

    public fcPacket_GetChatBlockPlayerListAck()
    {
    }
    // Virtual Function

    public override fcPacketType type { get { return fcPacketType.Packet_GetChatBlockPlayerListAck; } }
    /// <summary>
    /// All fifty slots are read whatever _player_count ends up holding, because the count arrives
    /// after the array and cannot bound the loop. Each decode replaces every slot with a new
    /// fcChatBlockPlayerInfo, so references taken from an earlier decode keep the old data.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for (int i = 0; i < 50; i++)
        {
            _blockPlayerInfos[i] = new fcChatBlockPlayerInfo();
            _blockPlayerInfos[i].Deserialize(ref stream);
        }
        Deserialize(ref stream, ref _player_count);
    }
}
#endregion

#region ChatPlayerRanking

/// <summary>
/// Asks for one player's ranking summary; the player number is the only field written.
/// </summary>
public class fcPacket_GetChatPlayerRankingInfoReq : fcPacketBase_Req
{
    public ulong _playerNo;

    // Constructor

    public fcPacket_GetChatPlayerRankingInfoReq()
    {
    }
    // Virtual Function
    public override fcPacketType type { get { return fcPacketType.Packet_GetChatPlayerRankingInfoReq; } }
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _playerNo);
    }
}

/// <summary>
/// Decodes the ranking reply as result, the player number, then four int ranks for player level,
/// arena, outpost and world boss, in that order.
/// </summary>
public class fcPacket_GetChatPlayerRankingInfoAck : fcPacketBase_Ack
{
    public byte _result;
    public ulong _playerNo;

    public int _player_level_rank;
    public int _arena_rank;
    public int _outpost_rank;
    public int _world_boss_rank;
    // Constructor
    public fcPacket_GetChatPlayerRankingInfoAck()
    {
    }
    // Virtual Function
    public override fcPacketType type { get { return fcPacketType.Packet_GetChatPlayerRankingInfoAck; } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _playerNo);
        Deserialize(ref stream, ref _player_level_rank);
        Deserialize(ref stream, ref _arena_rank);
        Deserialize(ref stream, ref _outpost_rank);
        Deserialize(ref stream, ref _world_boss_rank);
    }
}
#endregion

#endregion

#region Game Master Commands


/// <summary>
/// Game-master chat ban request; the three fields are written in declaration order, requester
/// first, target second, duration last as an int.
/// </summary>
public class fcPacket_SetChatBanReq : fcPacketBase_Req
{
    //Info
    public ulong _playerNo;          // 명령 요청자 playerNo
    public ulong _ban_player_no;     // 대상 playerNo
    public int _time;                // 제한시간(s단위)

    public fcPacket_SetChatBanReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_SetChatBanReq; } }
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _playerNo);
        Serialize(ref stream, _ban_player_no);
        Serialize(ref stream, _time);
    }
}

/// <summary>
/// Decodes the chat ban reply; the remaining time is read as a long, while the request sends its
/// duration as an int, so the two fields are not the same type.
/// </summary>
public class fcPacket_SetChatBanAck : fcPacketBase_Ack
{
    // For Display
    public byte _result;                            //결과
    public ulong _playerNo;                         //명령을 요청했던 플레이어 번호.
    public long _expire_remain_Time;                //남은 차단시간(s단위) (결과 실패시 0이다.)

    public fcPacket_SetChatBanAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_SetChatBanAck; } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _playerNo);
        Deserialize(ref stream, ref _expire_remain_Time);
    }
}

/// <summary>
/// Server ban request; it adds the target account number between the requester and the target
/// player number, and that position is part of the layout.
/// </summary>
public class fcPacket_SetServerBanReq : fcPacketBase_Req
{
    //Info
    public ulong _playerNo;          // 명령 요청자 playerNo
    public ulong _ban_account_no;     // 대상 account 번호 (psd)
    public ulong _ban_player_no;     // 대상 playerNo
    public int _time;                // 제한시간(s단위)

    public fcPacket_SetServerBanReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_SetServerBanReq; } }
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _playerNo);
        Serialize(ref stream, _ban_account_no);
        Serialize(ref stream, _ban_player_no);
        Serialize(ref stream, _time);
    }
}

/// <summary>
/// Decodes only the result and the requester number; unlike the chat ban reply, no remaining time
/// is read.
/// </summary>
public class fcPacket_SetServerBanAck : fcPacketBase_Ack
{
    public byte _result;                            //결과
    public ulong _playerNo;                         //명령을 요청했던 플레이어 번호.

    public fcPacket_SetServerBanAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_SetServerBanAck; } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _playerNo);
    }
}

#endregion

/// <summary>
/// Decodes one list of twenty company product entries, each freshly allocated; the decode reads
/// nothing besides those entries.
/// </summary>
public class fcPacket_GetCompanyProductListAck : fcPacketBase_Ack
{
    public bool send_complete;
    public CompanyProductInfo[] info = new CompanyProductInfo[20];

    public fcPacket_GetCompanyProductListAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_GetCompanyProductListAck; } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for (int i = 0; i < 20; i++)
        {
            info[i] = new CompanyProductInfo();
            info[i].Deserialize(ref stream);
        }
    }
}

//// 기업 제작 요청하기
// 입력 사항 - key 값, slot NO, 추가 금액 재료 아이템 sttic Key 수만큼 전송 0 이면 0 구분해서 보낼것!

internal class fcPacket_MakeCompanyProductReq : fcPacketBase_Req
{
    public int company_key;                 // 기업 제품 StaticKey
    public int slot_no;                     // 제품슬롯 번호
    public uint gold;                       // 제작시간을 줄이기 위해 사용하는 골드
    public int product_count;               // 추가재료 sttic 개수
    public SourceItemInfo[] source_info = new SourceItemInfo[4];    // 재료

    public fcPacket_MakeCompanyProductReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_MakeCompanyProductReq; } }
    /// <summary>
    /// Writes key, slot, gold and product_count, then all four source_info entries in index order,
    /// so the message carries four material entries whatever product_count holds.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, company_key);
        Serialize(ref stream, slot_no);
        Serialize(ref stream, gold);
        Serialize(ref stream, product_count);

        for (int i = 0; i < 4; i++)
        {
            source_info[i].Serialize(ref stream);
        }
    }
}
/// <summary>
/// Reply to a production request, carrying a result, gold, the production info and four material
/// entries.
/// </summary>
public class fcPacket_MakeCompanyProductAck : fcPacketBase_Ack
{
    public byte result;
    public uint gold;
    public CompanyProductInfo info = new CompanyProductInfo();          // 생산 정보
    public SourceItemInfo[] delete_info = new SourceItemInfo[4];    // 삭제 재료 정보
    public fcPacket_MakeCompanyProductAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_MakeCompanyProductAck; } }
    /// <summary>
    /// The read order is result, then the production info, then gold, which is not the declaration
    /// order; the four material entries follow, each newly allocated on every decode.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        info.Deserialize(ref stream);
        Deserialize(ref stream, ref gold);

        for (int i = 0; i < 4; i++)
        {
            delete_info[i] = new SourceItemInfo();
            delete_info[i].Deserialize(ref stream);
        }
    }
}

//// 기업 제작 완료여부 확인
internal class fcPacket_GetCompletedCompanyProductReq : fcPacketBase_Req
{
    public int product_key;             // 받아가려는 기업 아이템 Key

    public fcPacket_GetCompletedCompanyProductReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_GetCompletedCompanyProductReq; } }
    /// <summary>
    /// Sends only the product key of the finished item to collect.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, product_key);
    }
}
/// <summary>
/// Decodes the result byte followed by the product key the reply refers to.
/// </summary>
public class fcPacket_GetCompletedCompanyProductAck : fcPacketBase_Ack
{
    public byte result;
    public int product_key;
    public fcPacket_GetCompletedCompanyProductAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_GetCompletedCompanyProductAck; } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref product_key);
    }
}

//// 기업 아이템 완료하기 // 기간에 따라 캐럿 산출
//남은 시간을 기준으로 구매수와 지급수가 변동됨
// 입력사항 기업제품 key, 확성기로 구매수만큼 보낼것
internal class fcPacket_ImmediatelyCompleteCompanyProductReq : fcPacketBase_Req
{
    public int product_key;
    public uint carat;

    public fcPacket_ImmediatelyCompleteCompanyProductReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_ImmediatelyCompleteCompanyProductReq; } }
    /// <summary>
    /// Sends the product key followed by the carat amount, in that order.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, product_key);
        Serialize(ref stream, carat);
    }
}
/// <summary>
/// Reply to an immediate completion, carrying a result, the product key and three uint amounts.
/// </summary>
public class fcPacket_ImmediatelyCompleteCompanyProductAck : fcPacketBase_Ack
{
    public byte result;
    public int product_key;
    public uint purchase_carat;
    public uint reward_carat;
    public uint mileage;
    public fcPacket_ImmediatelyCompleteCompanyProductAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_ImmediatelyCompleteCompanyProductAck; } }
    /// <summary>
    /// Reads result and product key, then purchase_carat, reward_carat and mileage in that order;
    /// swapping any two of the uint reads would silently exchange their values.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref product_key);
        Deserialize(ref stream, ref purchase_carat);
        Deserialize(ref stream, ref reward_carat);
        Deserialize(ref stream, ref mileage);
    }
}

//// 장비 추가 패킷
public class fcPacket_AddEquipmentAck : fcPacketBase_Ack
{
    public uint reward_no;           // 리워드 번호
    public int contents_reward_type; // RewardTemplate.xlsx 파일의 ContentsRewardType
    public ushort reward_reason;       // 보상 사유
    public byte result;              // 결과 (0 success)
    public EquipmentInfo equipmentInfo = new EquipmentInfo();      // equipment 정보

    public fcPacket_AddEquipmentAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_AddEquipmetAck; } }
    /// <summary>
    /// The reward fields come before the result byte here, unlike most replies in this document,
    /// which read result first; the equipment info is decoded into the instance created with the
    /// packet.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref reward_no);
        Deserialize(ref stream, ref contents_reward_type);
        Deserialize(ref stream, ref reward_reason);
        Deserialize(ref stream, ref result);
        equipmentInfo.Deserialize(ref stream);
    }
}


// 장비 정보 리스트 패킷
//보유한 장비 리스트에 대한 패킷
public class fcPacket_GetEquipmentListAck : fcPacketBase_Ack
{
    public byte equipment_info_cnt;  // 장비 정보 개수
    public byte send_complete;       // 보내기 완료
    public EquipmentInfo[] equipment_info = new EquipmentInfo[20];  // 장비 정보

    public fcPacket_GetEquipmentListAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_GetEquipmentListAck; } }

    /// <summary>
    /// Reads twenty equipment entries, then the count and the send_complete byte; as in the other
    /// list replies, the count trails the array and does not limit the loop, and each decode
    /// allocates new entries.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for (int i = 0; i < 20; i++)
        {
            equipment_info[i] = new EquipmentInfo();
            equipment_info[i].Deserialize(ref stream);
        }
        Deserialize(ref stream, ref equipment_info_cnt);
        Deserialize(ref stream, ref send_complete);
    }
}

// 장비 장착 설정
public class fcPacket_AttachEquipmentReq : fcPacketBase_Req
{
    public AttachEquipmentInfo attach_equipment_info = new AttachEquipmentInfo();

    public fcPacket_AttachEquipmentReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_AttachEquipmentReq; } }
    /// <summary>
    /// The attach info writes itself; this request adds no fields of its own.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        attach_equipment_info.Serialize(ref stream);
    }
}

public class fcPacket_AttachEquipmentAck : fcPacketBase_Ack
{
    public byte result;
    /// <summary>
    /// Stays null until the first decode, since it is created inside _ByteToPacket rather than at
    /// construction.
    /// </summary>
    public AttachEquipmentInfo attach_equpment_info;
    public ulong detach_equipment_no; // 해제된 장비 no

    public fcPacket_AttachEquipmentAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_AttachEquipmentAck; } }
    /// <summary>
    /// Reads result, then the attach info into a newly created object, then the number of the
    /// equipment that was taken off.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        attach_equpment_info = new AttachEquipmentInfo();
        attach_equpment_info.Deserialize(ref stream);
        Deserialize(ref stream, ref detach_equipment_no);
    }
}

// 장비 장착 해제
public class fcPacket_DetachEquipmentReq : fcPacketBase_Req
{
    public ulong detach_equipment_no; // 해제 장비 번호

    public fcPacket_DetachEquipmentReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_DetachEquipmentReq; } }
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        // Sends the single equipment number to take off.
        Serialize(ref stream, detach_equipment_no);
    }
}

public class fcPacket_DetachEquipmentAck : fcPacketBase_Ack
{
    public byte result;
    public ulong detach_equipment_no; // 해제된 장비 no

    public fcPacket_DetachEquipmentAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_DetachEquipmentAck; } }
    /// <summary>
    /// Reads the result and the number of the equipment that was taken off, in that order.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref detach_equipment_no);
    }
}

// 장비 리스트 장착 설정
public class fcPacket_AttachEquipmentListReq : fcPacketBase_Req
{
    public AttachEquipmentInfo[] attach_equipment_info = new AttachEquipmentInfo[4];

    public fcPacket_AttachEquipmentListReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_AttachEquipmentListReq; } }
    /// <summary>
    /// Writes all four attach entries in index order, so the message carries four entries however
    /// many the caller filled in.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        for (int i = 0; i < 4; i++)
        {
            attach_equipment_info[i].Serialize(ref stream);
        }
    }
}

public class fcPacket_AttachEquipmentListAck : fcPacketBase_Ack
{
    public byte result;
    public AttachEquipmentInfo[] attach_equipment_info = new AttachEquipmentInfo[4];
    public ulong[] detach_equipment_no = new ulong[4];

    public fcPacket_AttachEquipmentListAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_AttachEquipmentListAck; } }
    /// <summary>
    /// Reads result, four freshly allocated attach entries, then the four detached equipment
    /// numbers in a single array call.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        for (int i = 0; i < 4; i++)
        {
            attach_equipment_info[i] = new AttachEquipmentInfo();
            attach_equipment_info[i].Deserialize(ref stream);
        }
        Deserialize(ref stream, ref detach_equipment_no);
    }
}

// 장비 리스트 장착 해제
public class fcPacket_DetachEquipmentListReq : fcPacketBase_Req
{
    public ulong[] detach_equipment_no = new ulong[4];    // 장비 번호 리스트

    public fcPacket_DetachEquipmentListReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_DetachEquipmentListReq; } }
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        // Writes the whole four-element array in one call; the array starts filled with zeros, so
        // slots the caller never set go out as 0.
        Serialize(ref stream, detach_equipment_no);
    }

}

public class fcPacket_DetachEquipmentListAck : fcPacketBase_Ack
{
    public byte result;
    public ulong[] detach_equipment_no = new ulong[4];

    public fcPacket_DetachEquipmentListAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_DetachEquipmentListAck; } }
    /// <summary>
    /// Reads result, then the detached numbers into the preallocated four-element array.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref detach_equipment_no);
    }
}

// 장비 파괴하기
public class fcPacket_BreakEquipmentReq : fcPacketBase_Req
{
    /// <summary>
    /// Holds up to ten equipment numbers; the array starts as ten zeros and the whole array is
    /// written, so unused slots are sent as 0.
    /// </summary>
    public ulong[] equipment_no = new ulong[10];    // 장비 번호 리스트

    public fcPacket_BreakEquipmentReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_BreakEquipmentReq; } }
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, equipment_no);
    }
}

public class fcPacket_BreakEquipmentAck : fcPacketBase_Ack
{
    public byte result;
    public ulong[] equipment_no           // 파괴된 장비 번호 리스트
        = new ulong[10];

    public fcPacket_BreakEquipmentAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_BreakEquipmentAck; } }
    /// <summary>
    /// Reads result, then the ten-element list of destroyed equipment numbers.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref equipment_no);
    }
}

// 장비 강화하기
public class fcPacket_EnhanceEquipmentReq : fcPacketBase_Req
{
    public ulong equipment_no;      // 장비 번호
    public uint cost_gold;          // 소모 골드
    public EquipmentEnhanceSourceInfo[] source_info = new EquipmentEnhanceSourceInfo[4];

    /// <summary>
    /// Creates all four material entries up front, so _PacketToByte has an object to call Serialize
    /// on in every slot, and all four are written even when fewer are in use.
    /// </summary>
    public fcPacket_EnhanceEquipmentReq()
    {
        for (int i = 0; i < 4; i++)
        {
            source_info[i] = new EquipmentEnhanceSourceInfo();
        }
    }

    public override fcPacketType type { get { return fcPacketType.Packet_EnhanceEquipmentReq; } }
    /// <summary>
    /// Writes the equipment number and gold cost, then the four material entries in array order.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, equipment_no);
        Serialize(ref stream, cost_gold);
        foreach (EquipmentEnhanceSourceInfo obj in source_info)
            obj.Serialize(ref stream);
    }
}

public class fcPacket_EnhanceEquipmentAck : fcPacketBase_Ack
{
    public byte result;
    public uint gold;
    public EquipmentInfo equipment_info = new EquipmentInfo();   // 장비 정보
    public EquipmentEnhanceSourceInfo[] source_info = new EquipmentEnhanceSourceInfo[4];    // 소모 재료 정보

    /// <summary>
    /// Unlike the list replies that allocate while decoding, this reply creates its four material
    /// entries once here, and _ByteToPacket calls Deserialize on these existing entries instead of
    /// creating new ones.
    /// </summary>
    public fcPacket_EnhanceEquipmentAck()
    {
        for (int i = 0; i < 4; i++)
        {
            source_info[i] = new EquipmentEnhanceSourceInfo();
        }
    }
    public override fcPacketType type { get { return fcPacketType.Packet_EnhanceEquipmentAck; } }
    /// <summary>
    /// Reads result, gold, the equipment info, then the four consumed material entries.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref gold);
        equipment_info.Deserialize(ref stream);
        foreach (EquipmentEnhanceSourceInfo obj in source_info)
            obj.Deserialize(ref stream);
    }
}

// 추가 스텟으로 교체
public class fcPacket_SetChangeAddStatEquipmentReq : fcPacketBase_Req
{
    public ulong equipment_no;      // 장비  번호
    public uint cost_gold;          // 소모 골드

    public fcPacket_SetChangeAddStatEquipmentReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_SetChangeAddStatEquipmentReq; } }
    /// <summary>
    /// First step of an added-stat change: sends the equipment number and the gold cost;
    /// ChangeAddStatEquipmentReq later sends the is_change flag for the same equipment number.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, equipment_no);
        Serialize(ref stream, cost_gold);
    }
}

public class fcPacket_SetChangeAddStatEquipmentAck : fcPacketBase_Ack
{
    public byte result;
    public uint result_gold;    // 현재 골드
    public EquipmentChangeAddStatInfo equipmentChange_info = new EquipmentChangeAddStatInfo(); // 장비 교체 임시 정보 리턴

    public fcPacket_SetChangeAddStatEquipmentAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_SetChangeAddStatEquipmentAck; } }
    /// <summary>
    /// Reads result and the current gold, then the change info into the instance created with the
    /// packet.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // 리턴 정보
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref result_gold);
        equipmentChange_info.Deserialize(ref stream);
    }
}

/// <summary>
/// Second step of the added-stat change: the equipment number followed by the is_change flag.
/// </summary>
public class fcPacket_ChangeAddStatEquipmentReq : fcPacketBase_Req
{
    public ulong equipment_no;      // 장비 번호
    public bool is_change;          // 교체 여부

    public fcPacket_ChangeAddStatEquipmentReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_ChangeAddStatEquipmentReq; } }
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, equipment_no);
        Serialize(ref stream, is_change);
    }
}

public class fcPacket_ChangeAddStatEquipmentAck : fcPacketBase_Ack
{
    public byte result;
    public bool is_change;
    public EquipmentInfo equipment_info = new EquipmentInfo();  // 장비 정보 리턴

    public fcPacket_ChangeAddStatEquipmentAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_ChangeAddStatEquipmentAck; } }
    /// <summary>
    /// Reads result, the is_change flag, then the equipment info into the instance created with the
    /// packet.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref is_change);
        equipment_info.Deserialize(ref stream);
    }
}

// 장비 레벨업
public class fcPacket_LevelUpEquipmentReq : fcPacketBase_Req
{
    public ulong equipment_no;      // 장비 번호
    public uint cost_gold;          // 소모 골드
    public EquipmentLevelUpSourceInfo[] source_info = new EquipmentLevelUpSourceInfo[4];    // 소모 장비 리스트

    /// <summary>
    /// Preallocates the four entries for the same reason as the enhance request: every slot is
    /// serialized, so each needs an object.
    /// </summary>
    public fcPacket_LevelUpEquipmentReq()
    {
        for (int i = 0; i < 4; i++)
        {
            source_info[i] = new EquipmentLevelUpSourceInfo();
        }
    }

    public override fcPacketType type { get { return fcPacketType.Packet_LevelUpEquipmentReq; } }
    /// <summary>
    /// Writes the equipment number and gold cost, then the four consumed entries in array order.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, equipment_no);
        Serialize(ref stream, cost_gold);
        foreach (EquipmentLevelUpSourceInfo obj in source_info)
            obj.Serialize(ref stream);
    }
}

public class fcPacket_LevelUpEquipmentAck : fcPacketBase_Ack
{
    public byte result;         // 처리 결과
    public ulong equipment_no;  // 장비 번호
    public byte level;          // 장비 영구 강화 레벨
    public uint gold;           // 소모 골드
    public EquipmentLevelUpSourceInfo[] source_info = new EquipmentLevelUpSourceInfo[4];    // 소모 장비 리스트

    public fcPacket_LevelUpEquipmentAck()
    {
        for (int i = 0; i < 4; i++)
        {
            source_info[i] = new EquipmentLevelUpSourceInfo();
        }
    }
    public override fcPacketType type { get { return fcPacketType.Packet_LevelUpEquipmentAck; } }
    /// <summary>
    /// Reads result, equipment number, level and gold, then calls Deserialize on the four entries
    /// created in the constructor.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref equipment_no);
        Deserialize(ref stream, ref level);
        Deserialize(ref stream, ref gold);

        foreach (EquipmentLevelUpSourceInfo obj in source_info)
            obj.Deserialize(ref stream);
    }
}

public class fcPacket_EventAttendInfoListAck : fcPacketBase_Ack
{
    public byte event_attend_info_cnt;  // 보조출석 정보갯수
    public EventAttendInfo[] event_attend_info = new EventAttendInfo[5]; // 보조출석 정보

    public fcPacket_EventAttendInfoListAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_EventAttendInfoListAck; } }
    /// <summary>
    /// The count is read before the five entries here, the reverse of the list replies that put the
    /// count after their array.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref event_attend_info_cnt);
        for (int i = 0; i < 5; i++)
        {
            event_attend_info[i] = new EventAttendInfo();
            event_attend_info[i].Deserialize(ref stream);
        }
    }
}

// 플레이어 보조 출석 정보 리스트
public class fcPacket_PlayerEventAttendInfoListReq : fcPacketBase_Req
{
    public fcPacket_PlayerEventAttendInfoListReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_PlayerEventAttendInfoListReq; } }
    /// <summary>
    /// No payload: the request body is empty, so the packet type alone identifies it.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

public class fcPacket_PlayerEventAttendInfoListAck : fcPacketBase_Ack
{
    public byte result;                     // 처리 결과
    public byte player_event_attend_info_cnt;       // 플레이어 보조 출석 정보갯수
    public PlayerEventAttendInfo[] player_event_attend_info = new PlayerEventAttendInfo[5]; // 플레이어 보조 출석 정보

    public fcPacket_PlayerEventAttendInfoListAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_PlayerEventAttendInfoListAck; } }
    /// <summary>
    /// Reads result and count, then all five player attendance entries, each newly allocated on
    /// every decode.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref player_event_attend_info_cnt);
        for (int i = 0; i < 5; i++)
        {
            player_event_attend_info[i] = new PlayerEventAttendInfo();
            player_event_attend_info[i].Deserialize(ref stream);
        }
    }
}

// 이벤트 정보리스트 확인
public class fcPacket_IsExistEventConnectReq : fcPacketBase_Req
{
    public fcPacket_IsExistEventConnectReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_IsExistEventConnectReq; } }
    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

public class fcPacket_NotifyEventContentsInfoListAck : fcPacketBase_Ack
{
    public byte event_cnt;  // 이벤트 총 개수    
    public long last_event_end_time;            // 이벤트 종료시간

    public fcPacket_NotifyEventContentsInfoListAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_NotifyEventContentsInfoListAck; } }
    /// <summary>
    /// Carries a byte count and one end time as a long; this notification holds no event entries
    /// itself.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref event_cnt);
        Deserialize(ref stream, ref last_event_end_time);
    }
}
// 진행중인 이벤트 정보 리스트
public class fcPacket_EventContentsInfoListReq : fcPacketBase_Req
{
    public fcPacket_EventContentsInfoListReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_EventContentsInfoListReq; } }
    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

public class fcPacket_EventContentsInfoListAck : fcPacketBase_Ack
{
    public EventContentsInfo[] event_contents_info = new EventContentsInfo[15]; // 이벤트 컨텐츠 정보

    public fcPacket_EventContentsInfoListAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_EventContentsInfoListAck; } }
    /// <summary>
    /// Reads exactly fifteen entries; this reply has no count field, so nothing in the decode marks
    /// how many entries are in use.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for (int i = 0; i < 15; i++)
        {
            event_contents_info[i] = new EventContentsInfo();
            event_contents_info[i].Deserialize(ref stream);
        }
    }
}

// 이벤트 던전
//이벤트 정보리스트 확인
public class fcPacket_NotifyEventDungeonInfoListAck : fcPacketBase_Ack
{
    public byte event_cnt;                      // 진행중인 이벤트 수
    public long last_event_end_time;            // 이벤트 종료시간

    public fcPacket_NotifyEventDungeonInfoListAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_NotifyEventDungeonInfoListAck; } }
    /// <summary>
    /// Same layout as the event contents notification: a byte count followed by a long end time.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref event_cnt);
        Deserialize(ref stream, ref last_event_end_time);
    }
}

//진행중인 이벤트 던전 정보 리스트
public class fcPacket_EventDungeonInfoListReq : fcPacketBase_Req
{
    public fcPacket_EventDungeonInfoListReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_EventDungeonInfoListReq; } }
    /// <summary>
    /// Another empty request; only its packet type is sent.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

public class fcPacket_EventDungeonInfoListAck : fcPacketBase_Ack
{
    public byte event_dungeon_info_cnt;     // 이벤트 던전 정보 갯수
    public byte relay_packet_state;         // 중계 패킷 상태 (0:Start, 1:Send, 2:Complete)

    public EventDungeonInfo[] event_dungeon_info = new EventDungeonInfo[15];  // 이벤트 던전 정보

    public fcPacket_EventDungeonInfoListAck()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_EventDungeonInfoListAck; } }
    /// <summary>
    /// Reads fifteen dungeon entries, then the count and the relay state byte; the relay state is
    /// stored as received, with no check against the values listed for it.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for (int i = 0; i < 15; i++)
        {
            event_dungeon_info[i] = new EventDungeonInfo();
            event_dungeon_info[i].Deserialize(ref stream);
        }
        Deserialize(ref stream, ref event_dungeon_info_cnt);
        Deserialize(ref stream, ref relay_packet_state);
    }
}

//이벤트 던전 시작
public class fcPacket_StartEventDungeonReq : fcPacketBase_Req
{
    public ulong event_no;               // 이벤트 번호
    public bool is_restart;             // 다시하기
    public bool is_auto_play;
    public byte preset_index;
    public byte battle_speed_type;    // base_template.battle_speed_sheet_key값  120 == normal, 121 == semi, 122 == max, 123 == start, 124 == end

    public fcPacket_StartEventDungeonReq()
    {
    }
    public override fcPacketType type { get { return fcPacketType.Packet_StartEventDungeonReq; } }
    /// <summary>
    /// Writes the event number, the two flags, the preset index and the speed key in that order;
    /// the speed key goes out as the raw byte with no range check.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, event_no);
        Serialize(ref stream, is_restart);
        Serialize(ref stream, is_auto_play);
        Serialize(ref stream, preset_index);
        Serialize(ref stream, battle_speed_type);
    }
}
#endregion
