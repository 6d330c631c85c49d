/// <summary>
/// Gives access to the HeroInfo a UI element holds.
/// </summary>
public interface fcUI_IHeroInfo
{
	HeroInfo p_hero_info { get; }
}
