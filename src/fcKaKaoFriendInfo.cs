/*
 * Wraps a Kakao SDK KGPlayer as a friend record. The constructor copies the player id and online
 * flag and wraps the IDP profile in fcKGIdpProfile, which copies the IDP access token, code and
 * user id.
 */
using Kakaogame.SDK;

public class fcKaKaoFriendInfo
{
    public string _playerId = string.Empty;
    public bool _isOnline;

    public fcKGIdpProfile _idpProfile;
    public fcKaKaoFriendInfo( KGPlayer kgplayer )
    {
        _playerId = kgplayer.playerId;
        _isOnline = kgplayer.isOnline;
        _idpProfile = new fcKGIdpProfile( kgplayer.idpProfile );
    }


    public void PrintInfo()
    {
        _idpProfile.PrintInfo();
    }
}


public class fcKGIdpProfile
{
    public string _idpAccessToken = string.Empty; // idpuId에 해당하는 IDP로 부터 발급된 AccessToken
    public string _idpCode = string.Empty;
    public string _idpUserId = string.Empty;

    public fcKGIdpProfile( KGIdpProfile idpinfo )
    {
        _idpAccessToken = idpinfo.idpAccessToken;
        _idpCode = idpinfo.idpCode;
        _idpUserId = idpinfo.idpUserId;
    }
    public void PrintInfo()
    {
    }
}
