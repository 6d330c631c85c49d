/// <summary>
/// Hero voice line entry: a random count, a line type and a rarity (both default to Count), and a
/// sound resource name.
/// </summary>
public class fcHeroMentSound
{
    public int _random_count;
    public fcE_HeroMentSoundType _ment_type = fcE_HeroMentSoundType.Count;
    public string _sound_resource = string.Empty;
    public HERO_RARITY_TYPE _hero_rarity = HERO_RARITY_TYPE.Count;
}
