/// <summary>
/// Result byte of the talent reset ack; 0 is success.
/// </summary>
public enum ResultCode
{
    SUCCESS = 0,
}
