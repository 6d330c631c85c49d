/*
 * Builds an authorized POST with no body fields to the auth server's Facebook delete path, using
 * the player's access key as the bearer value.
 */
using SimpleJSON;

public class WebApiPacket_AccountUnlink_Facebook : WebApiPacket
{
	public	WebApiPacket_AccountUnlink_Facebook() : base(MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Facebook/Delete")
	{
		Authorized = true;
	}

	public override string		CreateAuthorizeParameter()
	{
		return	"Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}
