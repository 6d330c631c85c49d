/// <summary>
/// Arena league tier entry holding a rank limit and a message string that starts empty.
/// </summary>
public class fcArenaLeagueRank
{
    public int limitRank;
    public string msg = string.Empty;
}
