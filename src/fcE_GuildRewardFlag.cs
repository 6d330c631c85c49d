/// <summary>
/// Three receipt states with no Count entry: Can_Receive 0, Already_Receive 1 and Not_participation
/// 2.
/// </summary>
public enum fcE_GuildRewardFlag
{
	Can_Receive,
	Already_Receive,
	Not_participation
}
