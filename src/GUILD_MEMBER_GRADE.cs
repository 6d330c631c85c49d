/// <summary>
/// Byte guild ranks, valued 0 for member, 1 for staff and 2 for master.
/// </summary>
public enum GUILD_MEMBER_GRADE : byte
{
    GMG_MEMBER,
    GMG_STAFF,
    GMG_MASTER,
}
