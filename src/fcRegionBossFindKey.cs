/// <summary>
/// Links a region boss key to its name, which starts as an empty string.
/// </summary>
public class fcRegionBossFindKey
{
    public int _boss_key;
    public string _boss_name = string.Empty;
}
