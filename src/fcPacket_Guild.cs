/*
 * Defines the guild and guild boss packets: requests the client writes into an fcByteStream, and
 * acknowledgements it reads back. Each Req class fixes its payload in _PacketToByte and each Ack
 * class in _ByteToPacket, in both cases by the sequence of Serialize or Deserialize calls. That
 * sequence does not always match the order in which the fields are declared. Names, notices and
 * introductions travel as char arrays whose lengths are set at declaration. Several Acks read a
 * fixed number of nested entries, 10 or 20, sometimes followed by count or completion bytes. A few
 * packets have empty bodies, so only their fcPacketType carries meaning.
 */
using System;


/// <summary>
/// Guild creation request. Most request classes in this file have no access modifier and so are
/// internal to the assembly, while every acknowledgement class is public.
/// </summary>
class fcPacket_CreateGuildReq : fcPacketBase_Req
{
    public ulong player_no;
    /// <summary>
    /// Fixed-length text buffers of 21, 25 and 76 chars. The same lengths recur below for player
    /// names (21), guild search names (25) and guild introductions (76), so a size change here
    /// should be made there too.
    /// </summary>
    public char[] guild_master_name = new char[21];
    public char[] guild_name = new char[25];
    public char[] default_introduce = new char[76];
    public UInt32 gold;
    public UInt32 before_gold;
    public byte language_type;

    public fcPacket_CreateGuildReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_CreateGuildReq;
        }
    }

    /// <summary>
    /// The two gold values are written before the three text buffers even though they are declared
    /// after them; the wire order is this call sequence, not the declaration order.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, gold);
        Serialize(ref stream, before_gold);
        Serialize(ref stream, guild_master_name);
        Serialize(ref stream, guild_name);
        Serialize(ref stream, default_introduce);
        Serialize(ref stream, language_type);
    }
}

/// <summary>
/// Answer to guild creation: echoed player number, result byte, a 32-bit unsigned gold value, then
/// the full nested GuildInfo.
/// </summary>
public class fcPacket_CreateGuildAck : fcPacketBase_Ack
{
    public ulong player_no;
    public byte result;
    public UInt32 result_gold;
    public GuildInfo info = new GuildInfo();

    public fcPacket_CreateGuildAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_CreateGuildAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref result_gold);
        // GuildInfo reads itself from the same stream, continuing after result_gold.
        info.Deserialize(ref stream);
    }
}

/// <summary>
/// Payload is player_no followed by guild_no; guild_no is a signed 64-bit value while player_no is
/// unsigned.
/// </summary>
class fcPacket_LoginGuildReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;

    public fcPacket_LoginGuildReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_LoginGuildReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
    }
}

/// <summary>
/// Same two-field payload and order as the login request; only the packet type differs.
/// </summary>
class fcPacket_LogoutGuildReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;

    public fcPacket_LogoutGuildReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_LogoutGuildReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
    }
}

/// <summary>
/// Guild info request with the same player_no, guild_no payload as login and logout.
/// </summary>
class fcPacket_GetGuildInfoReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;

    public fcPacket_GetGuildInfoReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_GetGuildInfoReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
    }
}

public class fcPacket_GetGuildInfoAck : fcPacketBase_Ack
{
    public ulong player_no;
    public GuildInfo info = new GuildInfo();
    /// <summary>
    /// Exactly 20 log slots, every one replaced on each read.
    /// </summary>
    public GuildLogInfo[] guild_log_info = new GuildLogInfo[20];

    public fcPacket_GetGuildInfoAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_GetGuildInfoAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        info.Deserialize(ref stream);

        // All 20 log entries are read after the guild info, each into a new object; this packet
        // reads no count field.
        for (int i = 0; i < 20; i++)
        {
            guild_log_info[i] = new GuildLogInfo();
            guild_log_info[i].Deserialize(ref stream);
        }
    }
}

/// <summary>
/// Guild recommendation filters: an int level limit and then a byte member-count limit, both
/// written after player_no.
/// </summary>
class fcPacket_GetRecommendGuildListReq : fcPacketBase_Req
{
    public ulong player_no;
    public int limit_level;
    public byte limit_member_cnt;

    public fcPacket_GetRecommendGuildListReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_GetRecommendGuildListReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, limit_level);
        Serialize(ref stream, limit_member_cnt);
    }
}

public class fcPacket_GetRecommendGuildListAck : fcPacketBase_Ack
{
    public ulong player_no;
    /// <summary>
    /// One entry of the same type as the list, read before the list.
    /// </summary>
    public RecommendGuildInfo request_join_guild_info = new RecommendGuildInfo();
    public RecommendGuildInfo[] info = new RecommendGuildInfo[10];

    public fcPacket_GetRecommendGuildListAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_GetRecommendGuildListAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        request_join_guild_info.Deserialize(ref stream);

        // Ten recommendation entries are read unconditionally, each into a new object, after
        // request_join_guild_info.
        for (int i = 0; i < 10; i++)
        {
            info[i] = new RecommendGuildInfo();
            info[i].Deserialize(ref stream);
        }
    }
}

/// <summary>
/// Search by guild name, using the same 25-char buffer length as the creation request.
/// </summary>
class fcPacket_GetSearchGuildReq : fcPacketBase_Req
{
    public ulong player_no;
    public char[] guild_name = new char[25];

    public fcPacket_GetSearchGuildReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_GetSearchGuildReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_name);
    }
}

/// <summary>
/// A search returns one RecommendGuildInfo, the same type as each entry of the recommendation list.
/// </summary>
public class fcPacket_GetSearchGuildAck : fcPacketBase_Ack
{
    public ulong player_no;
    public RecommendGuildInfo info = new RecommendGuildInfo();

    public fcPacket_GetSearchGuildAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_GetSearchGuildAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        info.Deserialize(ref stream);
    }
}

/// <summary>
/// Join request carrying the player's 21-char name buffer and a one-byte level after the player and
/// guild numbers.
/// </summary>
class fcPacket_JoinGuildReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;
    public char[] player_name = new char[21];
    public byte player_level;

    public fcPacket_JoinGuildReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_JoinGuildReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
        Serialize(ref stream, player_name);
        Serialize(ref stream, player_level);
    }
}

/// <summary>
/// Join answer echoing both numbers; guild_join_option is a byte, the same type that
/// SetGuildJoinOptionReq sends.
/// </summary>
public class fcPacket_JoinGuildAck : fcPacketBase_Ack
{
    public ulong player_no;
    public Int64 guild_no;
    public byte result;
    public byte guild_join_option;

    public fcPacket_JoinGuildAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_JoinGuildAck;
        }
    }



    /// <summary>
    /// Reads player_no, guild_no, result, guild_join_option, in that order.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref guild_no);
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref guild_join_option);
    }
}

/// <summary>
/// Leave request; gameplay_no is a 16-bit value written between guild_no and the name buffer, and
/// the grade byte comes last.
/// </summary>
class fcPacket_LeaveGuildReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;
    public Int16 gameplay_no;
    public char[] player_name = new char[21];
    public byte _guild_member_grade;

    public fcPacket_LeaveGuildReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_LeaveGuildReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
        Serialize(ref stream, gameplay_no);
        Serialize(ref stream, player_name);
        Serialize(ref stream, _guild_member_grade);
    }
}

/// <summary>
/// Leave answer echoing the request's fields plus result.
/// </summary>
public class fcPacket_LeaveGuildAck : fcPacketBase_Ack
{
    public ulong player_no;
    public Int64 guild_no;
    public Int16 gameplay_no;
    public byte result;
    public char[] player_name = new char[21];
    public byte guild_member_grade;

    public fcPacket_LeaveGuildAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_LeaveGuildAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref guild_no);
        Deserialize(ref stream, ref gameplay_no);
        // Here result comes in the middle, after gameplay_no and before player_name, so it is not
        // at the same position as in the request.
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref player_name);
        Deserialize(ref stream, ref guild_member_grade);
    }
}

/// <summary>
/// Cancel request whose only field is guild_no, with no player number.
/// </summary>
class fcPacket_CancelGuildReq : fcPacketBase_Req
{
    public Int64 guild_no;

    public fcPacket_CancelGuildReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_CancelGuildReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, guild_no);
    }
}

/// <summary>
/// Cancel answer with just player_no and result.
/// </summary>
public class fcPacket_CancelGuildAck : fcPacketBase_Ack
{
    public ulong player_no;
    public byte result;

    public fcPacket_CancelGuildAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_CancelGuildAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref result);
    }
}

/// <summary>
/// Accept request with two player numbers, player_no before guild_no and to_player_no after it.
/// </summary>
class fcPacket_AcceptGuildReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;
    public ulong to_player_no;

    public fcPacket_AcceptGuildReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_AcceptGuildReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
        Serialize(ref stream, to_player_no);
    }
}

/// <summary>
/// Accept answer echoing all three request fields, with result read last.
/// </summary>
public class fcPacket_AcceptGuildAck : fcPacketBase_Ack
{
    public ulong player_no;
    public Int64 guild_no;
    public ulong to_player_no;
    public byte result;

    public fcPacket_AcceptGuildAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_AcceptGuildAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref guild_no);
        Deserialize(ref stream, ref to_player_no);
        Deserialize(ref stream, ref result);
    }
}

/// <summary>
/// Reject request with the same three-field payload and order as the accept request.
/// </summary>
class fcPacket_RejectGuildReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;
    public ulong to_player_no;

    public fcPacket_RejectGuildReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_RejectGuildReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
        Serialize(ref stream, to_player_no);
    }
}

/// <summary>
/// Unlike the accept answer, the reject answer returns only player_no and result.
/// </summary>
public class fcPacket_RejectGuildAck : fcPacketBase_Ack
{
    public ulong player_no;
    public byte result;

    public fcPacket_RejectGuildAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_RejectGuildAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref result);
    }
}

/// <summary>
/// Secede request. gamePlay_no keeps its capital P, unlike gameplay_no in the leave packets, and is
/// written between guild_no and to_player_no.
/// </summary>
class fcPacket_SecedeGuildReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;
    public Int16 gamePlay_no;
    public ulong to_player_no;

    public fcPacket_SecedeGuildReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_SecedeGuildReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
        Serialize(ref stream, gamePlay_no);
        Serialize(ref stream, to_player_no);
    }
}

public class fcPacket_SecedeGuildAck : fcPacketBase_Ack
{
    public ulong player_no;
    public Int64 guild_no;
    public Int16 gamePlay_no;
    public byte result;
    public ulong to_player_no;

    public fcPacket_SecedeGuildAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_SecedeGuildAck;
        }
    }



    /// <summary>
    /// result is read after gamePlay_no and before to_player_no, not at either end.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref guild_no);
        Deserialize(ref stream, ref gamePlay_no);
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref to_player_no);
    }
}

/// <summary>
/// Grade change request that starts with guild_no and sends no player_no of its own.
/// </summary>
class fcPacket_ChangeGuildMemberGradeReq : fcPacketBase_Req
{
    public Int64 guild_no;
    public ulong to_player_no;
    public byte to_guild_member_grade;

    public fcPacket_ChangeGuildMemberGradeReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_ChangeGuildMemberGradeReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, guild_no);
        Serialize(ref stream, to_player_no);
        Serialize(ref stream, to_guild_member_grade);
    }
}

/// <summary>
/// The answer returns the grade byte after player_no and result.
/// </summary>
public class fcPacket_ChangeGuildMemberGradeAck : fcPacketBase_Ack
{
    public ulong player_no;
    public byte result;
    public byte guild_member_grade;

    public fcPacket_ChangeGuildMemberGradeAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_ChangeGuildMemberGradeAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref guild_member_grade);
    }
}

/// <summary>
/// Member list request: player_no, then guild_no.
/// </summary>
class fcPacket_GetGuildMemberListReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;

    public fcPacket_GetGuildMemberListReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_GetGuildMemberListReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
    }
}

public class fcPacket_GetGuildMemberListAck : fcPacketBase_Ack
{
    public ulong player_no;
    public byte result;
    /// <summary>
    /// Two double-precision values, named in seconds, read before the member entries.
    /// </summary>
    public double start_notorious_time_sec;
    public double finish_notorious_time_sec;
    /// <summary>
    /// At most ten member entries fit in one packet; the array is fixed at ten.
    /// </summary>
    public GuildMemberInfo[] info = new GuildMemberInfo[10];
    public byte info_cnt;
    public byte send_complete;

    public fcPacket_GetGuildMemberListAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_GetGuildMemberListAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref start_notorious_time_sec);
        Deserialize(ref stream, ref finish_notorious_time_sec);

        // All ten slots are read before info_cnt and send_complete, so those two bytes come last
        // in the packet. send_complete is a byte here, while the event dungeon detail list reads a
        // field of the same name as a bool.
        for (int i = 0; i < 10; i++)
        {
            info[i] = new GuildMemberInfo();
            info[i].Deserialize(ref stream);
        }

        Deserialize(ref stream, ref info_cnt);
        Deserialize(ref stream, ref send_complete);
    }
}

/// <summary>
/// Carries no payload; _ByteToPacket reads nothing, so the packet type alone is the message.
/// </summary>
public class fcPacket_DisconnectCommunityAck : fcPacketBase_Ack
{

    public fcPacket_DisconnectCommunityAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_DisconnectCommunityAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {

    }
}

/// <summary>
/// Writes the join option byte after player_no and guild_no.
/// </summary>
class fcPacket_SetGuildJoinOptionReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;
    public byte guild_join_option;

    public fcPacket_SetGuildJoinOptionReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_SetGuildJoinOptionReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
        Serialize(ref stream, guild_join_option);
    }
}

/// <summary>
/// Answer that echoes the join option back after result.
/// </summary>
public class fcPacket_SetGuildJoinOptionAck : fcPacketBase_Ack
{
    public ulong player_no;
    public byte result;
    public byte guild_join_option;

    public fcPacket_SetGuildJoinOptionAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_SetGuildJoinOptionAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref guild_join_option);
    }
}

/// <summary>
/// The 129-char notice is the largest text buffer in this file.
/// </summary>
class fcPacket_SetGuildNoticeReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;
    public char[] guild_notice = new char[129];

    public fcPacket_SetGuildNoticeReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_SetGuildNoticeReq;
        }
    }

    /// <summary>
    /// The notice buffer is written last, after the two numbers.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
        Serialize(ref stream, guild_notice);
    }
}

public class fcPacket_SetGuildNoticeAck : fcPacketBase_Ack
{
    public ulong player_no;
    public byte result;

    public fcPacket_SetGuildNoticeAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_SetGuildNoticeAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref result);
    }
}

/// <summary>
/// The introduction uses 76 chars, the same length as default_introduce in the creation request.
/// </summary>
class fcPacket_SetGuildIntroduceReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;
    public char[] guild_introduce = new char[76];

    public fcPacket_SetGuildIntroduceReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_SetGuildIntroduceReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
        Serialize(ref stream, guild_introduce);
    }
}

/// <summary>
/// Answer with only player_no and result, like the notice answer.
/// </summary>
public class fcPacket_SetGuildIntroduceAck : fcPacketBase_Ack
{
    public ulong player_no;
    public byte result;

    public fcPacket_SetGuildIntroduceAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_SetGuildIntroduceAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref result);
    }
}

public class fcPacket_GetGuildJoinRequestListAck : fcPacketBase_Ack
{
    /// <summary>
    /// Ten join-request slots, replaced on each read.
    /// </summary>
    public GuildJoinRequestMember[] guild_join_request_member = new GuildJoinRequestMember[10];

    public fcPacket_GetGuildJoinRequestListAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_GetGuildJoinRequestListAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {

        // The packet has no leading fields and no count: it is exactly ten GuildJoinRequestMember
        // entries read in sequence.
        for (int i = 0; i < 10; i++)
        {
            guild_join_request_member[i] = new GuildJoinRequestMember();
            guild_join_request_member[i].Deserialize(ref stream);
        }
    }
}

/// <summary>
/// Boss battle start request: a bool auto-play flag, then three one-byte indices and speed values
/// after the player and guild numbers.
/// </summary>
class fcPacket_StartNotoriousBossReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;
    public bool is_auto_play;
    public byte hero_deck_index;
    public byte preset_index;
    public byte battle_speed_type;

    public fcPacket_StartNotoriousBossReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_StartNotoriousBossReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
        Serialize(ref stream, is_auto_play);
        Serialize(ref stream, hero_deck_index);
        Serialize(ref stream, preset_index);
        Serialize(ref stream, battle_speed_type);
    }
}

public class fcPacket_StartNotoriousBossAck : fcPacketBase_Ack
{
    public ulong player_no;
    public byte result;
    public bool is_auto_play;
    public byte hero_deck_index;
    /// <summary>
    /// Private, yet still read from the stream. The read advances past it, so battle_speed_type and
    /// boss_info are taken from the right position.
    /// </summary>
    private byte preset_index;
    public byte battle_speed_type;
    public NotoriousBossInfo boss_info = new NotoriousBossInfo();

    public fcPacket_StartNotoriousBossAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_StartNotoriousBossAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref is_auto_play);
        Deserialize(ref stream, ref hero_deck_index);
        Deserialize(ref stream, ref preset_index);
        Deserialize(ref stream, ref battle_speed_type);
        // The nested boss info is the last thing read.
        boss_info.Deserialize(ref stream);
    }
}

/// <summary>
/// Carries no payload; _ByteToPacket reads nothing.
/// </summary>
public class fcPacket_FinishNotoriousBossAck : fcPacketBase_Ack
{

    public fcPacket_FinishNotoriousBossAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_FinishNotoriousBossAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {

    }
}

/// <summary>
/// player_no here is a signed Int64, unlike the ulong player_no in the other guild packets. The two
/// 64-bit sums are read before the nested boss info.
/// </summary>
public class fcPacket_SetNotoriousBossInfoAck : fcPacketBase_Ack
{
    public Int64 guild_no;
    public Int64 player_no;
    public Int64 sum_notorious_damage;
    public Int64 sum_notorious_reward;
    public NotoriousBossInfo boss_info = new NotoriousBossInfo();

    public fcPacket_SetNotoriousBossInfoAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_SetNotoriousBossInfoAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref guild_no);
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref sum_notorious_damage);
        Deserialize(ref stream, ref sum_notorious_reward);
        boss_info.Deserialize(ref stream);
    }
}

/// <summary>
/// Public, unlike most request classes in this file; sends player_no, then guild_no.
/// </summary>
public class fcPacket_ReceiveNotoriousRewardReq : fcPacketBase_Req
{
    public ulong player_no;
    public Int64 guild_no;

    public fcPacket_ReceiveNotoriousRewardReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_ReceiveNotoriousRewardReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
    }
}

/// <summary>
/// Reads result first, whereas most guild answers start with player_no. gold is a signed int here,
/// while CreateGuildAck uses an unsigned 32-bit result_gold.
/// </summary>
public class fcPacket_ReceiveNotoriousRewardAck : fcPacketBase_Ack
{
    public byte result;
    public ulong player_no;
    public Int64 guild_no;
    public int gold;

    public fcPacket_ReceiveNotoriousRewardAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_ReceiveNotoriousRewardAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref guild_no);
        Deserialize(ref stream, ref gold);
    }
}

/// <summary>
/// Carries no payload; _ByteToPacket reads nothing.
/// </summary>
public class fcPacket_NotifyNotoriousBerserkAck : fcPacketBase_Ack
{

    public fcPacket_NotifyNotoriousBerserkAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_NotifyNotoriousBerserkAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {

    }
}

/// <summary>
/// Request with an empty body; _PacketToByte writes nothing.
/// </summary>
class fcPacket_AttendGuildReq : fcPacketBase_Req
{

    public fcPacket_AttendGuildReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_AttendGuildReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

/// <summary>
/// Answer holding only the result byte.
/// </summary>
public class fcPacket_AttendGuildAck : fcPacketBase_Ack
{
    public byte result;

    public fcPacket_AttendGuildAck() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_AttendGuildAck;
        }
    }



    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
    }
}

/// <summary>
/// Another request with an empty body; _PacketToByte writes nothing, so only the packet type is
/// sent.
/// </summary>
class fcPacket_AddGuildPointReq : fcPacketBase_Req
{

    public fcPacket_AddGuildPointReq() { }

    public override fcPacketType type
    {
        get
        {
            return fcPacketType.Packet_AddGuildPointReq;
        }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}
