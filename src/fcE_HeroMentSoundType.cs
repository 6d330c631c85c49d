/// <summary>
/// Five sound kinds run from CriticalMent at 0 through CharUpgrade at 4; Count is 5.
/// </summary>
public enum fcE_HeroMentSoundType {
    CriticalMent,
    CriticalHpMent,
    AwakeningSkillMent,    
    LobbyMent,
    CharUpgrade,
    Count
}
