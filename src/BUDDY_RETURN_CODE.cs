/// <summary>
/// Result codes of the friend (buddy) acks; 0 is success.
/// </summary>
public enum BUDDY_RETURN_CODE
{
    SUCCESS = 0,
    FAIL,
    ALREADY_FRIEND,
    NOTFOUNDPLAYER,
    HOST_FRIENDOVER,
    HOST_FRIENDOVER2,
    TARGET_FRIENDOVER,
    FRIENDDELETEOVER,
}
