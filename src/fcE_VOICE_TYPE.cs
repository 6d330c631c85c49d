/// <summary>
/// Voice languages; NONE is 0 so an unset value means no voice, and Count stays last so it equals
/// the number of entries.
/// </summary>
public enum fcE_VOICE_TYPE
{
    NONE = 0,
    KOR,
    ENG,
    
    Count
} // enum fcE_VOICE_TYPE
