/// <summary>
/// Guild battle match states as set after match registration.
/// </summary>
public enum GuildBattleStateType
{
    None = (int)fcE_GuildBattle_MatchState.MatchAble,
    Registe = (int)fcE_GuildBattle_MatchState.Matching,
}
