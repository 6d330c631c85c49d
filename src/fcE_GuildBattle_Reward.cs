/// <summary>
/// Outcomes start at one, so zero has no named value; Count is 4.
/// </summary>
public enum fcE_GuildBattle_Reward {
    Win = 1,
    Defeat,
    Draw,
    Count,
}
