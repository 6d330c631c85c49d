/// <summary>
/// Result byte of battle acks; 0 is success.
/// </summary>
public enum fcE_PACKET_RESULT
{
    SUCCESS = 0,
}
