/// <summary>
/// Season states are numbered 0–2 explicitly from zero, with Count at 3.
/// </summary>
public enum fcE_GuildBattle_SesonState {
    Season_Start = 0,
    Season_End,
    DisconnectGuildBattle,
    Count,
}
