/// <summary>
/// Result codes of the chat block ack: 100 the block list is full, 101 already blocked.
/// </summary>
public enum BLOCK_RETURN_CODE : byte
{
    OK = 0,
    NOT_ENOUGH = 100,
    ALREADY_BLOCK = 101,
}
