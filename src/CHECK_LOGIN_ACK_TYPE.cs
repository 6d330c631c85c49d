/// <summary>
/// Login check replies, where SECCESS is zero and later values name auth, capacity or version
/// failures.
/// </summary>
public enum CHECK_LOGIN_ACK_TYPE
{
    SECCESS = 0,

    FAIL_AUTH,
    GAMEPLAY_USER_COUNT_LIMITED,
    INVALID_CLIENT_VERSION,
    INVALID_DATA_VERSION,
}
