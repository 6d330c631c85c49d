/// <summary>
/// Recommendation reward tiers; tier numbers start at 1.
/// </summary>
public enum fcE_RecommendType
{
    None = 0,
    One,
    Two,
    Three,
}
