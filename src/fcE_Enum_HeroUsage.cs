/// <summary>
/// Deck a hero list message is about.
/// </summary>
public enum fcE_Enum_HeroUsage
{
    WorldBossAttacker = (int)HeroDeckType.WorldBoss,
}
