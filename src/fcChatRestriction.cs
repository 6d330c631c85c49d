/// <summary>
/// Chat restriction settings as three integers: a check time, a check count and a restriction keep
/// time.
/// </summary>
public class fcChatRestriction
{
    public int _checkTime;
    public int _checkCount;
    public int _restriction_KeepTime;
}
