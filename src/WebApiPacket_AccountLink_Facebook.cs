/*
 * Builds an authorized POST to the auth server's Facebook add path, sending the token as
 * InputToken and the player's access key as the bearer value.
 */
using SimpleJSON;

public class WebApiPacket_AccountLink_Facebook : WebApiPacket
{
	public	WebApiPacket_AccountLink_Facebook(string token) : base(MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Facebook/Add")
	{
		Authorized = true;
		_jsonClass["InputToken"] = token;
	}

	public override string		CreateAuthorizeParameter()
	{
		return	"Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}
