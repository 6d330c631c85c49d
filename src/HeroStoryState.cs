/// <summary>
/// Two hero story states, collecting new or battle; Count is two.
/// </summary>
public enum HeroStoryState
{
	CollectNew,
	BattleHeroStory,

	Count,
}
