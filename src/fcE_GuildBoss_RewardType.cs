/// <summary>
/// None is at zero, Carat is 1 and Gold is 2; Count is 3.
/// </summary>
public enum fcE_GuildBoss_RewardType {
    None,
    Carat,
    Gold,
    Count,
}
