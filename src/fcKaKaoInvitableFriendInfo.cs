using Kakaogame.SDK;

/// <summary>
/// Invitable messenger friend wrapped from the SDK profile; _index is set by the manager in arrival
/// order.
/// </summary>
public class fcKaKaoInvitableFriendInfo
{


    public bool _recommendUser;
    public string _nickname = string.Empty;
    public string _thumbnailImgUrl = string.Empty;
    public KaTalk_OSType _talkOSType;
    public int _remaininginviteCount;
    public int _remainingGroupMessageCount;
    public bool _isAllowedMessage;
    public bool _isAppRegistered;
    public long _serviceUserId;

    public string _uuid = string.Empty;
    public string _ci = string.Empty;

    public int _index;

    /// <summary>
    /// Only the nickname is set; _kakaoProfile stays null, so SendInviteMessage_KaKao must not be
    /// given this object.
    /// </summary>
    public fcKaKaoInvitableFriendInfo( string testnick) 
    {
        _nickname = testnick;
    }


    public fcKaKaoInvitableFriendInfo( KGKakaoProfile KGProfile)
    {
        _nickname = string.Empty;
        _thumbnailImgUrl = string.Empty;
        _uuid = string.Empty;
        _ci = string.Empty;

        // bool	recommended 앱에 추천된 친구 여부
        _recommendUser = KGProfile.isRecommended;
        // String	nickname 카카오톡 사용자의 대화명 
        _nickname = KGProfile.nickname;
        // String	thumbnailImageUrl 카카오톡 사용자의 프로필 사진 URL
        _thumbnailImgUrl = KGProfile.thumbnailImageUrl;
        // KGKakaoProfile.KaTalk_OSType	kakaotalkOS 카카오톡 사용자의 단말기 종(Android/iOS)
        _talkOSType = (KaTalk_OSType)KGProfile.kakaoTalkOS;
        // int	remainingInviteCount 단말기 당일 초대 가능 건 수 
        _remaininginviteCount = KGProfile.remainingInviteCount;
        // int	remainingGroupMessageCount 당일 그룹 메시지 전송 가능 건 수
        _remainingGroupMessageCount = KGProfile.remainingGroupMessageCount;
        // bool	isAllowedMessage 메시지 API를 사용할 수 있는지의 여부
        _isAllowedMessage = KGProfile.isAllowedMessage;
        // bool	isAppRegistered 사용자가 서비스에 가입하여 친구 API를 이용할 수 있는지 여부
        _isAppRegistered = KGProfile.isAppRegistered;
        //  long	serviceUserId 서비스에서 사용자를 식별할 수 있는 ID
        _serviceUserId = KGProfile.serviceUserId;

        //uuid String	kakao에서 Service마다 유저를 식별되는 ID.
        _uuid = KGProfile.uuid;

        // Kept together with the raw profile because sending an invite passes the profile back to
        // the SDK.
        _ci = KGProfile.ci;

        _kakaoProfile = KGProfile;
    }
    public void PrintInfo()
    {
    }

    public Kakaogame.SDK.KGKakaoProfile _kakaoProfile;
}
