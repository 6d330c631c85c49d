/// <summary>
/// Attendance categories stored in a byte, with None as zero and Max after Return.
/// </summary>
public enum ATTEND_TYPE : byte
{
    None = 0,
    Normal,
    New,
    Return,
    Max,
}
