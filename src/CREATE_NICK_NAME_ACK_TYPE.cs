/// <summary>
/// CreateNickNameAck result codes; 0 is success.
/// </summary>
public enum CREATE_NICK_NAME_ACK_TYPE : byte
{
	SUCCESS = 0,
	DUPPLICATED,
	UNAVAILABLE_WORD,
}
