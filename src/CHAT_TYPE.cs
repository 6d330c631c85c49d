/// <summary>
/// Byte chat channel kinds, where Count equals four, the number of kinds before it.
/// </summary>
public enum CHAT_TYPE : byte
{
    Channel,
    Whisper,
    Notice,
    Guild,

    Count,
}
