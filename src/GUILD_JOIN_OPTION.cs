/// <summary>
/// Byte guild join mode: automatic acceptance as zero, or approval required.
/// </summary>
public enum GUILD_JOIN_OPTION : byte
{
    GJO_AUTO,
    GJO_APPROVAL,
}
