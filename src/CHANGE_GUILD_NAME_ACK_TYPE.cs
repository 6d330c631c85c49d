/// <summary>
/// ChangeGuildNameAck result codes; 0 is success.
/// </summary>
public enum CHANGE_GUILD_NAME_ACK_TYPE : byte
{
	SUCCESS = 0,
	DUPPLICATED,
	COST_NOT_SUFFICIENT,
	COST_RUBY_NOT_ENOUGH,
	UNAVAILABLE_WORD,
	CHANGE_ABILITY_MAXED,
}
