/// <summary>
/// Guild battle season states as fcE_GuildBattle_SesonState values; matches are pending while the
/// season runs.
/// </summary>
public static class GUILD_BATTLE_SEASON_STATE
{
    public const fcE_GuildBattle_SesonState SQUAD_WAR_SEASON_PENDING_MATCH = fcE_GuildBattle_SesonState.Season_Start;
}
