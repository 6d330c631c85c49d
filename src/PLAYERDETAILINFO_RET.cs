/// <summary>
/// Result of the player detail info ack.
/// </summary>
public enum PLAYERDETAILINFO_RET
{
    SUCCESS = 0,
    FAIL = 1,
}
