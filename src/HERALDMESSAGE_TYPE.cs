/// <summary>
/// Herald message kinds as sent in the herald notify ack.
/// </summary>
public enum HERALDMESSAGE_TYPE
{
    Null = (int)HERALD_MESSAGE_TYPE.None,
}
