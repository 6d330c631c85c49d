/// <summary>
/// Match states run from MatchAble at 0 to Battle_End at 4, and Count is 5.
/// </summary>
public enum fcE_GuildBattle_MatchState {
    MatchAble = 0,
    Matching,
    Battle_Progress,
    Battle_Finished,
    Battle_End,
    Count,
}
