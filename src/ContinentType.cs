/// <summary>
/// Continent numbers; they start at 1.
/// </summary>
public enum ContinentType
{
    Continent_1 = 1,
}
