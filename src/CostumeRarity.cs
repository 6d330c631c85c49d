/// <summary>
/// Costume rarity tiers from Common to Unique; None is zero and Count is five.
/// </summary>
public enum CostumeRarity
{
    None = 0,

    Common,
    Magic,
    Rare,
    Unique,

    Count,
}
