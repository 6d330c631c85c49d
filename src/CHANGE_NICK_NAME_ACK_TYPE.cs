/// <summary>
/// ChangeNickNameAck result codes; 0 is success.
/// </summary>
public enum CHANGE_NICK_NAME_ACK_TYPE : byte
{
	SUCCESS = 0,
	DUPPLICATED,
	COST_NOT_SUFFICIENT,
	UNAVAILABLE_WORD,
}
