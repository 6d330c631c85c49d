/// <summary>
/// Five values numbered 0–4, starting from HeroPerStamina; Count is 5.
/// </summary>
public enum fcE_StarGateType {
    HeroPerStamina= 0,
    DailyPlayTime ,
    Grade ,
    Rarity ,
    SendPerCharacter ,
    Count
}
