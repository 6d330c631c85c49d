/// <summary>
/// Messages to the chat window (fcUI_ChatWindow).
/// </summary>
public enum SYSTEM_CHAT_REFRESH_TYPE
{
    /// <summary>
    /// Each member takes the value of a chat window sub-type, so a cast to
    /// fcUI_ChatWindow.fcE_Sub_Type gives that sub-type.
    /// </summary>
    SYSTEM_ROOM_JOIN = (int)fcUI_ChatWindow.fcE_Sub_Type.SetChatRoom,
    NEW_CHAT = (int)fcUI_ChatWindow.fcE_Sub_Type.Refresh_Chat,
    NEW_WHISPER_ALLOWED = (int)fcUI_ChatWindow.fcE_Sub_Type.ChatPlayerInfo,
    BLOCK_ADD_OR_REMOVE = (int)fcUI_ChatWindow.fcE_Sub_Type.Refresh_BlackList,
    HERALDMESSAGE_RECV = (int)fcUI_ChatWindow.fcE_Sub_Type.Refresh_Herald,
}
