/*
 * Builds request packets for the web authentication service. Each class fixes a POST endpoint
 * under fcVersionInfo.s_web_auth_url and fills _jsonClass with body fields in its constructor. The
 * login variants derive from WebApiPacket_WebAuthBase, which parses the shared login reply into
 * result, reason, account number, token and last world. Every other packet sets Authorized and
 * overrides CreateAuthorizeParameter to send a Bearer value built from the access key held in
 * fcPlayerInfo, so those calls depend on that key already being stored. The Get packets read back
 * only an unsigned AccountNo.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Shared base for the login endpoints. Subclasses pass only the path, and unlike the other packets
/// here this base neither sets Authorized nor supplies a Bearer value.
/// </summary>
public class WebApiPacket_WebAuthBase : WebApiPacket
{
	public WebApiPacket_WebAuthBase(string path) : base(WebApiPacket.MethodType.POST, fcVersionInfo.s_web_auth_url, path) { }

	public int result {get; private set;}
	public int reason {get; private set;}
	public long accountNo {get; private set;}
	public string accessKey {get; private set;}

	public int lastLoginWorldNo { get; private set; }
	
	/// <summary>
	/// Reads the login reply. Result, Reason and AccountNo go through Parse, which throws if a
	/// field is missing or not numeric, so a reply lacking one of them stops before the later
	/// fields are set.
	/// </summary>
	public override void Deserialize(JSONNode jsonNode)
	{
		result = int.Parse(jsonNode["Result"]);
		reason = int.Parse(jsonNode["Reason"]);
		accountNo = long.Parse(jsonNode["AccountNo"]);
		// The token is stored as accessKey without parsing. LastLoginWorldNo below uses AsInt,
		// which gives 0 instead of throwing when the value is absent.
		accessKey = jsonNode["Token"];
		// 추가 : 마지막으로 로그인한 월드번호
		lastLoginWorldNo = jsonNode["LastLoginWorldNo"].AsInt;
	}
}

public class WebApiPacket_WebAuthLogin : WebApiPacket_WebAuthBase
{
	public WebApiPacket_WebAuthLogin(string userId, string password) : base("Account/Valrelio/login")
	{
		_jsonClass["Username"] = userId;
		// The password argument is sent exactly as given under the PasswordHash key; no hashing
		// happens in this constructor.
		_jsonClass["PasswordHash"] = password;
	}
}

public class WebApiPacket_HasProvider : WebApiPacket
{
	public WebApiPacket_HasProvider(eProviderType type) : base(WebApiPacket.MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/HasProvider")
	{
		// Like every non-login packet in this file, it sets Authorized and overrides
		// CreateAuthorizeParameter.
		Authorized = true;
		// The provider enum is sent as its numeric text, so a member with value 2 becomes "2".
		_jsonClass["ProviderNo"] = ((int)type).ToString();
	}

	/// <summary>
	/// Reads p_access_key each time it is called, not at construction, so the key current at that
	/// moment produces the value "Bearer &lt;key&gt;".
	/// </summary>
	public override string CreateAuthorizeParameter()
	{
		return "Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}

public class WebApiPacket_WebAuthLogin_Google : WebApiPacket_WebAuthBase
{
	public WebApiPacket_WebAuthLogin_Google(string id_token) : base("Account/Google/login")
	{
		_jsonClass["id_token"] = id_token;
	}
}

public class WebApiPacket_AuthGetAccount_Google : WebApiPacket
{
	public WebApiPacket_AuthGetAccount_Google(string id_token)
		:base(WebApiPacket.MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Google/Get")
	{
		Authorized = true;
		_jsonClass["id_token"] = id_token;
	}

	public ulong AccountNo{ get; private set; }
	
	public override void Deserialize(JSONNode jsonNode)
	{
		// ulong.Parse throws on a missing, non-numeric or negative AccountNo. Login replies, by
		// contrast, parse AccountNo as a signed long.
		AccountNo = ulong.Parse(jsonNode["AccountNo"]);
	}

	public override string CreateAuthorizeParameter()
	{
		return "Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}

public class WebApiPacket_AuthTakeAccount_Google : WebApiPacket
{
	public WebApiPacket_AuthTakeAccount_Google(string id_token)
		:base(WebApiPacket.MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Google/Take")
	{
		Authorized = true;
		_jsonClass["id_token"] = id_token;
	}

	public override string CreateAuthorizeParameter()
	{
		return "Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}

public class WebApiPacket_MoveAccount_Google : WebApiPacket
{
	public WebApiPacket_MoveAccount_Google(ulong to_account) : base(WebApiPacket.MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Google/Move")
	{
		Authorized = true;
		// The target account number is sent as decimal text, so 12345 becomes "12345".
		_jsonClass["ToAccountNo"] = to_account.ToString();
	}

	public override string CreateAuthorizeParameter()
	{
		return "Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}

public class WebApiPacket_WebAuthLogin_Facebook : WebApiPacket_WebAuthBase
{
	public WebApiPacket_WebAuthLogin_Facebook(string token) : base("Account/Facebook/login")
	{
		_jsonClass["InputToken"] = token;
	}
}

public class WebApiPacket_AuthGetAccount_Facebook : WebApiPacket
{
	public WebApiPacket_AuthGetAccount_Facebook(string token) : base(WebApiPacket.MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Facebook/Get")
	{
		Authorized = true;
		_jsonClass["InputToken"] = token;
	}

	public ulong AccountNo{ get; private set; }
	
	public override void Deserialize(JSONNode jsonNode)
	{
		AccountNo = ulong.Parse(jsonNode["AccountNo"]);
	}
	
	public override string CreateAuthorizeParameter()
	{
		return "Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}

public class WebApiPacket_AccountAdd_Facebook : WebApiPacket
{
	public WebApiPacket_AccountAdd_Facebook(string token) : base(WebApiPacket.MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Facebook/Add")
	{
		Authorized = true;
		_jsonClass["InputToken"] = token;
	}

	public override string CreateAuthorizeParameter()
	{
		return "Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}

public class WebApiPacket_AccountDelete_Facebook : WebApiPacket
{
	/// <summary>
	/// Adds no body fields; the only account data sent is the Bearer value.
	/// </summary>
	public WebApiPacket_AccountDelete_Facebook() : base(WebApiPacket.MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Facebook/Delete")
	{
		Authorized = true;
	}

	public override string CreateAuthorizeParameter()
	{
		return "Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}

public class WebApiPacket_AccountAdd_Google : WebApiPacket
{
	public WebApiPacket_AccountAdd_Google(string token) : base(WebApiPacket.MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Google/Add")
	{
		Authorized = true;
		_jsonClass["id_token"] = token;
	}

	public override string CreateAuthorizeParameter()
	{
		return "Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}

public class WebApiPacket_AccountDelete_Google : WebApiPacket
{
	public WebApiPacket_AccountDelete_Google() : base(WebApiPacket.MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Google/Delete")
	{
		Authorized = true;
	}

	public override string CreateAuthorizeParameter()
	{
		return "Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}

public class WebApiPacket_WebAuthLogin_Kakao : WebApiPacket_WebAuthBase
{
	/// <summary>
	/// The Kakao login, lookup and add packets all send the same four fields: playerId,
	/// AccessToken, IdpCode and IdpId.
	/// </summary>
	public WebApiPacket_WebAuthLogin_Kakao(string player_id, string token, string idp_code, string idp_id) : base("Account/Kakao/login")
	{
		_jsonClass["playerId"] = player_id;
		_jsonClass["AccessToken"] = token;
		_jsonClass["IdpCode"] = idp_code;
		_jsonClass["IdpId"] = idp_id;
	}
}

public class WebApiPacket_AuthGetAccount_Kakao : WebApiPacket
{
	public WebApiPacket_AuthGetAccount_Kakao(string player_id, string token, string idp_code, string idp_id)
		:base(WebApiPacket.MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Kakao/Get")
	{
		Authorized = true;
		_jsonClass["playerId"] = player_id;
		_jsonClass["AccessToken"] = token;
		_jsonClass["IdpCode"] = idp_code;
		_jsonClass["IdpId"] = idp_id;
	}
	
	public ulong AccountNo{ get; private set; }
	
	public override void Deserialize(JSONNode jsonNode)
	{
		AccountNo = ulong.Parse(jsonNode["AccountNo"]);
	}
	
	public override string CreateAuthorizeParameter()
	{
		return "Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}

public class WebApiPacket_AccountAdd_Kakao : WebApiPacket
{
	public WebApiPacket_AccountAdd_Kakao(string player_id, string token, string idp_code, string idp_id) : base(WebApiPacket.MethodType.POST, fcVersionInfo.s_web_auth_url, "Account/Kakao/Add")
	{
		Authorized = true;
		_jsonClass["playerId"] = player_id;
		_jsonClass["AccessToken"] = token;
		_jsonClass["IdpCode"] = idp_code;
		_jsonClass["IdpId"] = idp_id;
	}

	public override string CreateAuthorizeParameter()
	{
		return "Bearer " + fcSingleton<fcPlayerInfo>.Instance.p_access_key;
	}
}
