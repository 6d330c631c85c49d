/// <summary>
/// Byte result codes for chat requests: Success is zero, and other values name size, room, lookup,
/// block or ban problems.
/// </summary>
public enum CHAT_RETURN_CODE : byte
{
    Success,
    UnknownChatType,
    InvalidChatSize,

    FullChatRoom,
    FailChatRoomJoin,

    NotFoundRoom,
    NotFoundPlayer,
    NotFoundGuild,

    BlockedPlayer,
    BlockedMe,
    CHAT_BAN,
}
