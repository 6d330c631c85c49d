/// <summary>
/// Mode of a chat block request and its ack: add to or remove from the block list.
/// </summary>
public enum BLOCK_PLAYER_MODE : byte
{
    ADD,
    REMOVE,
}
