/// <summary>
/// Sends an authorized POST to the auth server's Kakao delete path, with player id and token in the
/// body and the stored access key as a bearer header.
/// </summary>
public class WebApiPacket_AccountDelete_Kakao : WebApiPacket
{
	public WebApiPacket_AccountDelete_Kakao(string player_id, string token)
	: base(MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Kakao/Delete")
	{
		Authorized			= true;
		
        _jsonClass["playerId"]   = player_id;
        _jsonClass["AccessToken"]   = token;
	}

    public override string CreateAuthorizeParameter()
    {       
        return "Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
    }
}
