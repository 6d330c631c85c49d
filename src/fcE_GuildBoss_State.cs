/// <summary>
/// The boss state values None, Start, Calculating and End take 0–3; Count is 4.
/// </summary>
public enum fcE_GuildBoss_State {
	None,
	Start,
	Calculating,
	End,
	Count,
}
