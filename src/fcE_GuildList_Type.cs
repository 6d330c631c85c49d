/// <summary>
/// List kinds run from None at 0 to Ranking at 3, followed by Count at 4.
/// </summary>
public enum fcE_GuildList_Type {
    None,
    Join_Recommend,
    Join_Ranking,
    Ranking,
    Count
}
