/// <summary>
/// Deck slots: five normal decks, then adventure, arena, world boss and guild battle; Count is
/// nine.
/// </summary>
public enum HeroDeckType
{
	Normal1,
    Normal2,
    Normal3,
    Normal4,
    Normal5,
	Adventure,
    Arena,
    WorldBoss,
	GuildBattle,
    Count,
}
