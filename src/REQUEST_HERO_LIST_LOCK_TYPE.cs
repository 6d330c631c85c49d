/// <summary>
/// Deck index sent with HeroPanel_Toggle_PartyDeck_GuildBattleDelay.
/// </summary>
public enum REQUEST_HERO_LIST_LOCK_TYPE
{
    GUILD_BATTLE_DELAY = (int)HeroDeckType.GuildBattle,
}
