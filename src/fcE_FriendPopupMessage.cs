/// <summary>
/// Messages to fcUI_FriendPopup; each value is the popup's own sub type.
/// </summary>
public enum fcE_FriendPopupMessage
{
    SpamInvite = (int)fcUI_FriendPopup.fcE_Sub_Type.SpamInviteRefresh,
    Recommend = (int)fcUI_FriendPopup.fcE_Sub_Type.RecommendInfoRefresh,
    KakaoInviteReward = (int)fcUI_FriendPopup.fcE_Sub_Type.KaKaoInviteRewardRefresh,
    KakaoInvite = (int)fcUI_FriendPopup.fcE_Sub_Type.KaKaoInviteUserRefresh,
}
