/*
 * Applies the server's answers on cancelling, accepting and rejecting friend requests and on
 * deleting friends to the local community info. Each class follows the same path: SetData decodes
 * the packet and keeps the result code and the other player's number, then Update switches on that
 * result. On success the matching entry is removed from, or moved between, the buddy lists, and
 * the friend popup, and sometimes the lobby, get refresh messages. Known failure codes show a text
 * box and unknown codes are ignored. A missing local entry is only logged.
 */
using UnityEngine;

// 친구 요청을 취소한다
public class alnoDex_Packet_DoRequestCancelBuddyAck : fcGameMessage
{
    int _result;        // 결과
    ulong _buddy_player_no;

    public alnoDex_Packet_DoRequestCancelBuddyAck()
    {}

    public override void SetData(byte[] pData)
    {
        fcPacket_DoRequestCancelBuddyAck ack = new fcPacket_DoRequestCancelBuddyAck();
        ack.ByteToPacket(pData);

        _result = ack._result;
        _buddy_player_no = ack._buddy_player_no;
    }

    /// <summary>
    /// ALREADY_FRIEND removes the local outgoing request the same way SUCCESS does and then also
    /// shows a message. Any other code leaves the lists untouched.
    /// </summary>
    public override bool Update()
    {
        switch (_result)
        {
            case (int)BUDDY_RETURN_CODE.SUCCESS:
                _RemoveBuddyInfo(_buddy_player_no);
                break;
            case (int)BUDDY_RETURN_CODE.ALREADY_FRIEND:     // 이미 친구인 유저는 요청을 취소할 수없습니다.
                _RemoveBuddyInfo(_buddy_player_no);
                fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Aleady_Friend");
                break;
            default:
                break;
        }

        return false;
    }


    /// <summary>
    /// Looks the player up in the DoRequest list. The _do_request flag is cleared on the found
    /// object itself before the entry is taken out of the list. The friend popup gets a refresh
    /// only when something was actually removed.
    /// </summary>
    private void _RemoveBuddyInfo(ulong player_no)
    {
        BuddyInfo removeInfo = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfo(fcE_Buddy_Type.DoRequest, player_no);
        if (removeInfo != null)
        {
            removeInfo._do_request = false;

            fcSingleton<fcPlayerInfo>.Instance.p_community_info.RemovBuddyInfo(fcE_Buddy_Type.DoRequest, player_no);
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcUI_FriendPopup.fcE_Sub_Type.RefreshCategory);
        }
        else
            fcDebug.LogError("[ERROR] Not Found Delete AddRequest GetBuddyInfo()");
    }
}


//fcPacketType.Packet_AcceptBuddyAck	 			= 908,	// 친구 신청을 (수락) 했습니다.
// 친구 신청을 승인
public class alnoDex_Packet_AcceptBuddyAck : fcGameMessage
{
    int _result;        // 결과
    ulong _buddy_player_no;

    public alnoDex_Packet_AcceptBuddyAck()
    {}

    public override void SetData(byte[] pData)
    {
        fcPacket_AcceptBuddyAck ack = new fcPacket_AcceptBuddyAck();
        ack.ByteToPacket(pData);

        _result = ack._result;
        _buddy_player_no = ack._buddy_player_no;
    }

    public override bool Update()
    {        
        switch (_result)
        {
            case (int)BUDDY_RETURN_CODE.SUCCESS:
                {
                    // The lookup has to happen before RemovBuddyInfo, because the same BuddyInfo
                    // object found here is the one added to the Friend list.
                    BuddyInfo target = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfo(fcE_Buddy_Type.Request, _buddy_player_no);
                    if (target != null)
                    {
                        fcSingleton<fcPlayerInfo>.Instance.p_community_info.AddBuddyInfo(fcE_Buddy_Type.Friend, target);
                        fcSingleton<fcPlayerInfo>.Instance.p_community_info.RemovBuddyInfo(fcE_Buddy_Type.Request, _buddy_player_no);

                        // After an accept, the popup's category view and request list are both
                        // refreshed, and the lobby is told to update its quest new tag.
                        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcUI_FriendPopup.fcE_Sub_Type.RefreshCategory);
                        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcUI_FriendPopup.fcE_Sub_Type.RefreshRequestFriend);
                        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_Lobby, (int)fcUI_Lobby.fcE_Sub_Type.UpdateQuestNewTag);
                    }
                    else
                        fcDebug.LogError("[ERROR] Not Found Accept GetBuddyInfo()");
                }
                break;

            // Both host friend limit codes map to the same "my friends full" text.
            case (int)BUDDY_RETURN_CODE.HOST_FRIENDOVER:
            case (int)BUDDY_RETURN_CODE.HOST_FRIENDOVER2:
                fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_My_Friend_Max");
                break;

            case (int)BUDDY_RETURN_CODE.TARGET_FRIENDOVER:
                fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Target_Friend_Max");
                break;

            // Any code not listed here shows nothing.
            case (int)BUDDY_RETURN_CODE.FAIL:
                fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Accept_Failed");
                break;

            default:
                break;
        }

        return false;
    }
}



//fcPacketType.Packet_AcceptCancelBuddyAck 			= 909,	// 친구 신청을 (거절) 했습니다.
// 친구 신청을 요청을 취소
public class alnoDex_Packet_AcceptCancelBuddyAck : fcGameMessage
{
    int _result;        // 결과
    ulong _buddy_player_no;

    public alnoDex_Packet_AcceptCancelBuddyAck()
    {}

    public override void SetData(byte[] pData)
    {
        fcPacket_AcceptCancelBuddyAck ack = new fcPacket_AcceptCancelBuddyAck();
        ack.ByteToPacket(pData);

        _result = ack._result;
        _buddy_player_no = ack._buddy_player_no;
    }

    public override bool Update()
    {        
        switch (_result)
        {
            case (int)BUDDY_RETURN_CODE.SUCCESS:
                {
                    // Rejecting only drops the entry from the Request list. Unlike accepting,
                    // nothing is added to the Friend list, but the same three refresh messages
                    // follow.
                    BuddyInfo target = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfo(fcE_Buddy_Type.Request, _buddy_player_no);
                    if (target != null)
                    {
                        fcSingleton<fcPlayerInfo>.Instance.p_community_info.RemovBuddyInfo(fcE_Buddy_Type.Request, _buddy_player_no);

                        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcUI_FriendPopup.fcE_Sub_Type.RefreshCategory);
                        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcUI_FriendPopup.fcE_Sub_Type.RefreshRequestFriend);
                        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_Lobby, (int)fcUI_Lobby.fcE_Sub_Type.UpdateQuestNewTag);
                    }
                    else
                        fcDebug.LogError("[ERROR] Not Found Cancel GetBuddyInfo()");
                }
                break;

            // Here ALREADY_FRIEND means the reject could not happen, so only a failure text is
            // shown and the lists stay as they are.
            case (int)BUDDY_RETURN_CODE.ALREADY_FRIEND:
                fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Reject_Failed");
                break;

            default:
                break;
        }

        return false;
    }
}



//fcPacketType.Packet_DeleteBuddyAck 					        = 911,	// 친구 삭제 완료
public class alnoDex_Packet_DeleteBuddyAck : fcGameMessage
{
    int _result;        // 결과
    ulong _buddy_player_no;

    public alnoDex_Packet_DeleteBuddyAck()
    {}

    public override void SetData(byte[] pData)
    {
        fcPacket_DeleteBuddyAck ack = new fcPacket_DeleteBuddyAck();
        ack.ByteToPacket(pData);

        _result = ack._result;
        _buddy_player_no = ack._buddy_player_no;
    }

    public override bool Update()
    {        
        switch (_result)
        {
            case (int)BUDDY_RETURN_CODE.SUCCESS:
                {
                    // Deleting looks in the Friend list, not the Request list, and afterwards only
                    // the category view is refreshed.
                    BuddyInfo target = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfo(fcE_Buddy_Type.Friend, _buddy_player_no);
                    if (target != null)
                    {
                        fcSingleton<fcPlayerInfo>.Instance.p_community_info.RemovBuddyInfo(fcE_Buddy_Type.Friend, _buddy_player_no);

                        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcUI_FriendPopup.fcE_Sub_Type.RefreshCategory);
                    }
                    else
                        fcDebug.LogError("[ERROR] Not Found Delete GetBuddyInfo()");
                }
                break;

            // The delete limit and an unknown player each have their own text; other codes do
            // nothing.
            case (int)BUDDY_RETURN_CODE.FRIENDDELETEOVER:
                fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Delete_OverCount");
                break;

            case (int)BUDDY_RETURN_CODE.NOTFOUNDPLAYER:
                fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Not_Found_User");
                break;

            default:
                break;
        }

        return false;
    }
}
