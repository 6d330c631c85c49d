/// <summary>
/// Guest device logins for Android and iOS that differ only in path; each puts the device id under
/// UDID in the auth base's body.
/// </summary>
public class AndroidDeviceAuthLogin : WebApiPacket_WebAuthBase
{
    public AndroidDeviceAuthLogin(string udid)
        : base("Account/Android/login")
    {
        _jsonClass["UDID"] = udid;
    }
}
public class iOSDeviceAuthLogin : WebApiPacket_WebAuthBase
{
    public iOSDeviceAuthLogin(string udid)
        : base("Account/IOS/login")
    {
        _jsonClass["UDID"] = udid;
    }
}
