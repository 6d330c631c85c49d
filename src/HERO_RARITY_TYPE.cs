/// <summary>
/// Hero rarity tiers Common to Unique after None, which is zero; Count is five.
/// </summary>
public enum HERO_RARITY_TYPE
{
    None = 0,
    Common,
    Magic,
    Rare,
    Unique,

    Count,
}
