/// <summary>
/// Guild battle season states as fcE_GuildBattle_SesonState values; Prepare is the running season.
/// </summary>
public static class fcE_GuildBattle_SeasonState
{
    public const fcE_GuildBattle_SesonState Prepare = fcE_GuildBattle_SesonState.Season_Start;
}
