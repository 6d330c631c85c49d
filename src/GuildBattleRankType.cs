/// <summary>
/// Two guild battle ranking views, by ranking or by ratio; Count is two.
/// </summary>
public enum GuildBattleRankType
{
	Ranking,
	Ratio,

	Count,
}
